// Setup tool, not part of the build: writes the option file <SERVER>_<SYSTEM>.I that
// ii_z_mt_l.option_b reads, into <root>/BIN of this machine, one line as the WRITE_SYSTEM command
// writes it (lang, server, system, db_soft, setup, instance, system_name, the three passwords
// encoded with ii_password_l.pwddb_s, the check field of ii_password_l.pwd32set_s). As WRITE_SYSTEM,
// it writes the file only for the product's setup key that ii_password_l.pwd64_s accepts; for any
// other key it writes none, says why and exits with 9.
// ii_password_l is internal to ixtime.exe, so its functions are reached by reflection.
// Arguments: lang server system db_soft setup instance system_name real test link setup_key
using System;
using System.Reflection;

class option_file_l {
  static void Main(string[] arg_sxi) {
    ii_z_l z_n = new ii_z_l("TIME");
    Type password_n = typeof(ii_z_l).Assembly.GetType("ii_password_l");
    string file_s = z_n.get_bin_path_s() + z_n.server_name_s + "_" + z_n.upper_s(arg_sxi[2]) + ".I";
    z_n.lang_s = arg_sxi[0];
    z_n.server_name_s = arg_sxi[1];
    z_n.system_s = arg_sxi[2];
    z_n.db_soft_s = arg_sxi[3];
    z_n.setup_s = arg_sxi[4];
    z_n.instance_s = arg_sxi[5];
    z_n.system_name_s = arg_sxi[6];
    z_n.password_real_s = pwddb_s(password_n, arg_sxi[7], "_PASSWORD_REAL", z_n);
    z_n.password_test_s = pwddb_s(password_n, arg_sxi[8], "_PASSWORD_TEST", z_n);
    z_n.password_link_s = pwddb_s(password_n, arg_sxi[9], "_PASSWORD_LINK", z_n);
    string key_s = z_n.pad_end_s(10 < z_n.count(arg_sxi) ? arg_sxi[10] : "", 64);
    if (!z_n.equal_b((string)password_n.GetMethod("pwd64_s").Invoke(null, new object[] { key_s, z_n }), "OK")) {
      Console.Error.WriteLine(file_s + " not written: the setup key is not the one issued for the product (pwd64_s)");
      Environment.Exit(9);
    }
    string check_s = (string)password_n.GetMethod("pwd32set_s").Invoke(null, new object[] { key_s, z_n });
    ii_write_l write_n = new ii_write_l(z_n);
    if (!write_n.open_b(file_s, "OT", "UTF-8,W")
     || !write_n.write_b(z_n.lang_s + "\t" + z_n.server_name_s + "\t" + z_n.system_s + "\t" + z_n.db_soft_s
        + "\t" + z_n.setup_s + "\t" + z_n.instance_s + "\t" + z_n.system_name_s + "\t" + z_n.password_real_s
        + "\t" + z_n.password_test_s + "\t" + z_n.password_link_s + "\t" + check_s)) {
      Console.Error.WriteLine(file_s + " " + z_n.err_s);
      Environment.Exit(9);
    }
    write_n.close_v();
    Console.WriteLine(file_s);
  }

  static string pwddb_s(Type password_ni, string s_si, string name_si, ii_z_l z_ni) {
    return (string)password_ni.GetMethod("pwddb_s").Invoke(null, new object[] { s_si, name_si, z_ni, "IN" });
  }
}
