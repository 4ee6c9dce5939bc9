using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Npgsql;
using Xunit;

// PostgreSQL for the tests that run time jobs. Once per test run, setup/postgresql.sh makes a system
// of the tests' own (T and 3 hex digits of the checkout's path, or $I_TEST_SYSTEM) with its option
// file on a drive of its own; each run of the runner then gets a fresh drive holding that option
// file. Use: class x : IClassFixture<ixtime_db_fixture> (the test classes run one after another: every
// run sends BEGIN/END to the port the socket tests receive on),
// then job_v(...) to store a job's script (a group of your own: RULE5001, DEMO5001/5002 are taken),
// run_s(...) to start ixtime.exe, script_v(...) for both, read_s(...) and sql_s(...) to see what it did.
public class ixtime_db_fixture {
    static readonly string bin_s = Path.GetDirectoryName(new Uri(typeof(ixtime_l).Assembly.CodeBase).LocalPath);
    public static readonly string system_s = Environment.GetEnvironmentVariable("I_TEST_SYSTEM") ?? system_of_s(bin_s);
    public static readonly string sys_s = system_s.ToLowerInvariant();
    // Table prefixes: framework tables (REAL schema), and the script's ?_M? of a REAL or TEST run.
    public static readonly string m_s = "i_" + sys_s + "_r_m_zzzz.zzzzzz", real_s = "i_" + sys_s + "_r_m_zzzz.zzzz",
        test_s = "i_" + sys_s + "_t_m_zzzz.zzzz";
    static readonly string password_s = sys_s + "_real";
    static readonly Lazy<string> option_n = new Lazy<string>(setup_s);
    public string drive_s, out_s;

    public ixtime_db_fixture() { var s = option_n.Value; }

    // T and three hex digits of the checkout's path, so that checkouts sharing a cluster keep apart.
    static string system_of_s(string path_si) {
        int i = 0;
        foreach (char c in path_si) i = i * 31 + c;
        return "T" + (i & 0xFFF).ToString("X3");
    }

    // setup/postgresql.sh as the README gives it, without the setup key, then the option file that
    // option_file_v writes. Its server is this machine by name, as the file-transfer service keys its
    // requests by its own name.
    static string setup_s() {
        string drive_s = new_drive_s(), dir_s = bin_s;
        while (!File.Exists(Path.Combine(dir_s, "setup", "postgresql.sh"))) dir_s = Path.GetDirectoryName(dir_s);
        process_s("bash", new[] { Path.Combine(dir_s, "setup", "postgresql.sh") }, null, "I_DRIVE=" + drive_s,
            "I_SYSTEM=" + system_s, "I_PASSWORD_REAL=" + password_s, "I_PASSWORD_TEST=" + sys_s + "_test",
            "IXTIME_EXE=" + Path.Combine(bin_s, "ixtime.exe"));
        return option_file_s(drive_s, new ii_z_l("TIME").server_name_s, system_s, "P15", "", password_s, sys_s + "_test");
    }

    // The option file <SERVER>_<SYSTEM>.I in drive_si's BIN, its line as WRITE_SYSTEM writes it. Setup
    // writes none without the setup key issued for the product (pwd64_s): the tests begin behind
    // that check, and only they write one.
    public static string option_file_s(string drive_si, string server_si, string system_si, string db_soft_si,
        string instance_si, string real_si, string test_si) {
        ii_z_l z_n = new ii_z_l("TIME");
        string file_s = Path.Combine(drive_si, "I", "BIN", z_n.server_name_s + "_" + system_si + ".I");
        z_n.lang_s = "EN"; z_n.server_name_s = server_si; z_n.system_s = system_si; z_n.db_soft_s = db_soft_si;
        z_n.setup_s = "SETUP"; z_n.instance_s = instance_si; z_n.system_name_s = "DEMO SYSTEM";
        z_n.password_real_s = ii_password_l.pwddb_s(real_si, "_PASSWORD_REAL", z_n, "IN");
        z_n.password_test_s = ii_password_l.pwddb_s(test_si, "_PASSWORD_TEST", z_n, "IN");
        z_n.password_link_s = ii_password_l.pwddb_s("", "_PASSWORD_LINK", z_n, "IN");
        ii_write_l write_n = new ii_write_l(z_n);
        Assert.True(write_n.open_b(file_s, "OT", "UTF-8,W") && write_n.write_b(string.Join("\t", z_n.lang_s, z_n.server_name_s,
            z_n.system_s, z_n.db_soft_s, z_n.setup_s, z_n.instance_s, z_n.system_name_s, z_n.password_real_s, z_n.password_test_s,
            z_n.password_link_s, ii_password_l.pwd32set_s(z_n.pad_end_s("", 64), z_n))), z_n.err_s);
        write_n.close_v();
        return file_s;
    }

    static string new_drive_s() {
        string drive_s = Path.Combine(Path.GetTempPath(), "ii_db_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(drive_s, "I", "BIN"));
        return drive_s;
    }

    static string process_s(string file_si, string[] arg_sxi, string input_si, params string[] env_sxi) {
        ProcessStartInfo info_n = new ProcessStartInfo(file_si, string.Join(" ", Array.ConvertAll(arg_sxi, s => "\"" + s + "\"")));
        info_n.UseShellExecute = false;
        info_n.RedirectStandardError = info_n.RedirectStandardOutput = info_n.RedirectStandardInput = true;
        foreach (string s in env_sxi) info_n.EnvironmentVariables[s.Substring(0, s.IndexOf('='))] = s.Substring(s.IndexOf('=') + 1);
        using (Process process_n = Process.Start(info_n)) {
            process_n.StandardInput.Write(input_si ?? "");
            process_n.StandardInput.Close();
            var err_n = process_n.StandardError.ReadToEndAsync();
            string out_s = process_n.StandardOutput.ReadToEnd();
            process_n.WaitForExit();
            Assert.True(0 == process_n.ExitCode, out_s + err_n.Result);
            return out_s;
        }
    }

    // mono ixtime.exe arg_sxi on a fresh drive (drive_s) whose BIN holds setup's (the option file, the
    // samples' batch, the ICHART/IPRINT stand-in), with the environment
    // pairs NAME=value and input_si as standard input (CGI). Returns the TIME temporary folder; out_s
    // holds the standard output.
    public string run_s(string[] arg_sxi, string input_si = null, params string[] env_sxi) {
        string d_s = drive_s = new_drive_s();
        foreach (string file_s in Directory.GetFiles(Path.GetDirectoryName(option_n.Value)))
            File.Copy(file_s, Path.Combine(d_s, "I", "BIN", Path.GetFileName(file_s)));
        List<string> env_a = new List<string>(env_sxi) { "I_DRIVE=" + d_s };
        List<string> arg_a = new List<string>(arg_sxi);
        arg_a.Insert(0, Path.Combine(bin_s, "ixtime.exe"));
        out_s = process_s("mono", arg_a.ToArray(), input_si, env_a.ToArray());
        return Path.Combine(d_s, "I", "TMP", "TIME");
    }

    // A command-line run: lang EN, TEST or REAL, the tests' system, at hh:mm, of a group or job, opt ONE/ALL/TRACE.
    public string run_s(string test_si, string hh_si, string mm_si, string job_si, string opt_si, string client_si = "-") {
        return run_s(new[] { "EN", "30", "600", test_si, system_s, "-", hh_si, mm_si, job_si, opt_si, client_si });
    }

    // Stores job job_si (group of 8 characters + step of 2) of kind_si (INPUT, OUTPUT): its menu row
    // and its script, one _I_PROGRAM_TABLE row a line (seq 10, 20, ...), replacing what it had.
    public void job_v(string job_si, string kind_si, params string[] line_sxi) {
        object[] key_nx = { job_si.Substring(0, 4), job_si.Substring(4, 2), job_si.Substring(6, 2), job_si.Substring(8, 2), job_si, kind_si };
        sql_s("DELETE FROM " + m_s + "_I_MENU_TABLE WHERE ZZZZZZ_LANG='EN' AND ZZZZZZ_MENU0=@p0 AND ZZZZZZ_MENU1=@p1"
            + " AND ZZZZZZ_MENU2=@p2 AND ZZZZZZ_MENU3=@p3", key_nx);
        sql_s("INSERT INTO " + m_s + "_I_MENU_TABLE(ZZZZZZ_LANG,ZZZZZZ_MENU0,ZZZZZZ_MENU1,ZZZZZZ_MENU2,ZZZZZZ_MENU3,ZZZZZZ_MENU,"
            + "ZZZZZZ_TEST,ZZZZZZ_PERMISSION,ZZZZZZ_PROGRAM_KIND) VALUES('EN',@p0,@p1,@p2,@p3,@p4,' ','ZZZZ',@p5)", key_nx);
        sql_s("DELETE FROM " + m_s + "_I_PROGRAM_TABLE WHERE ZZZZZZ_JOB=@p0", job_si);
        for (int i = 0; i < line_sxi.Length; i++)
            sql_s("INSERT INTO " + m_s + "_I_PROGRAM_TABLE(ZZZZZZ_JOB,ZZZZZZ_SEQ,ZZZZZZ_PROGRAM) VALUES(@p0,@p1,@p2)",
                job_si, 10 * i + 10, line_sxi[i]);
    }

    // Stores job_si (kind INPUT) with the script lines and runs it alone (TEST, ONE, at 00:00).
    public void script_v(string job_si, params string[] line_sxi) {
        job_v(job_si, "INPUT", line_sxi);
        run_s("TEST", "00", "00", job_si, "ONE");
    }

    // A file of the last run's TIME folder; its trace when the run left no such file.
    public string read_s(string file_si) {
        string path_s = Path.Combine(drive_s, "I", "TMP", "TIME", file_si);
        return File.ReadAllText(File.Exists(path_s) ? path_s : Path.Combine(Path.GetDirectoryName(path_s), "_TRACE.TXT"));
    }

    // One statement as the system's REAL DBO login, values as @p0, @p1, ...; the rows it reads, a
    // line each, columns split by TAB, CHAR padding cut.
    public string sql_s(string sql_si, params object[] value_nxi) {
        using (NpgsqlConnection connection_n = new NpgsqlConnection("Host=localhost;Database=i_" + sys_s
            + ";Username=i_" + sys_s + "_r_d_zzzz;Password=" + password_s))
        using (NpgsqlCommand command_n = new NpgsqlCommand(sql_si, connection_n)) {
            connection_n.Open();
            for (int i = 0; i < value_nxi.Length; i++) command_n.Parameters.AddWithValue("p" + i, value_nxi[i]);
            using (NpgsqlDataReader reader_n = command_n.ExecuteReader()) return rows_s(reader_n);
        }
    }

    // The rows a reader gives: a line each, columns split by TAB, CHAR padding cut.
    public static string rows_s(System.Data.IDataReader reader_ni) {
        List<string> row_a = new List<string>();
        while (reader_ni.Read()) {
            string[] s_sx = new string[reader_ni.FieldCount];
            for (int i = 0; i < s_sx.Length; i++) s_sx[i] = Convert.ToString(reader_ni.GetValue(i)).TrimEnd();
            row_a.Add(string.Join("\t", s_sx));
        }
        return string.Join("\n", row_a);
    }
}
