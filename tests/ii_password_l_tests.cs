using Xunit;

public class ii_password_l_tests {
    [Fact]
    public void db_password_round_trip_and_option_file_check_field() {
        ii_z_l z_n = new ii_z_l("SRVC");
        z_n.setup_s = "SETUP1";
        string pwd_s = "Pa'ss w\u00f6rd";
        string db_s = ii_password_l.pwddb_s(pwd_s, "_PASSWORD_REAL", z_n, "IN");
        Assert.NotEqual(pwd_s, db_s);
        Assert.DoesNotContain("\t", db_s);
        Assert.Equal(pwd_s, ii_password_l.pwddb_s(db_s, "_PASSWORD_REAL", z_n, "OUT"));
        Assert.NotEqual(pwd_s, ii_password_l.pwddb_s(db_s, "_PASSWORD_TEST", z_n, "OUT"));

        // The setup key check stays in force: a text that no key issuer made is refused.
        string key_s = "KEY BODY".PadRight(64);
        Assert.Equal("NG", ii_password_l.pwd64_s(key_s, z_n));

        // WRITE_SYSTEM writes lang_s as field 0; option_b reads it back into lang_system_s.
        z_n.lang_s = z_n.lang_system_s = "JA";
        z_n.server_name_s = "SRV";
        z_n.system_s = "SYS";
        z_n.password_real_s = db_s;
        string s32_s = ii_password_l.pwd32set_s(key_s, z_n);
        Assert.Equal(32, s32_s.Length);
        Assert.True(ii_password_l.pwd32check_b(s32_s, z_n));
        z_n.system_s = "SYT";
        Assert.False(ii_password_l.pwd32check_b(s32_s, z_n));
    }
}
