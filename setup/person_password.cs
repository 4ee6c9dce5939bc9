// Setup tool, not part of the build: prints the stored password of a person of
// _I_SECURITY_TABLE, ii_password_l.pwd_s(person, setup, password) as password_b compares it.
// ii_password_l is internal to ixtime.exe, so pwd_s is reached by reflection.
// Arguments: person setup password
using System;

class person_password_l {
  static void Main(string[] arg_sxi) {
    Console.Write((string)typeof(ii_z_l).Assembly.GetType("ii_password_l").GetMethod("pwd_s")
      .Invoke(null, new object[] { arg_sxi[0], arg_sxi[1], arg_sxi[2], new ii_z_l("MENU") }));
  }
}
