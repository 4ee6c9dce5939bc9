using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

// The command families Tables, Mail, Serial ports and Web, through the shipped groups DEMO7001-7004
// (setup/pg_commands2.sql) and short scripts, run by ixtime.exe against PostgreSQL; the local
// services as setup/commands2.sh makes them (exim4 on port 25 with the user iimail, socat, gcc,
// python3). A mistaken operand ends the run with the command's own error.
[Collection("ixtime_db")]
public class ixtime_commands2_tests : IClassFixture<ixtime_db_fixture> {
    ixtime_db_fixture f_n;
    public ixtime_commands2_tests(ixtime_db_fixture f_ni) { f_n = f_ni; }

    static string root_s(string file_si) {
        string dir_s = Path.GetDirectoryName(new Uri(typeof(ixtime_l).Assembly.CodeBase).LocalPath);
        while (!File.Exists(Path.Combine(dir_s, file_si))) dir_s = Path.GetDirectoryName(dir_s);
        return Path.Combine(dir_s, file_si);
    }

    static Process start_n(string file_si, string arg_si) {
        ProcessStartInfo info_n = new ProcessStartInfo(file_si, arg_si);
        info_n.UseShellExecute = false;
        info_n.RedirectStandardOutput = info_n.RedirectStandardError = true;
        return Process.Start(info_n);
    }

    // The run's (ERROR) line: a script that fails at its only command.
    string error_s(string job_si, string line_si) {
        f_n.script_v(job_si, line_si);
        string trace_s = f_n.read_s("_TRACE.TXT");
        return trace_s.Substring(trace_s.IndexOf("(ERROR):") + 8);
    }

    void setting_v(string key_si, string value_si) {
        f_n.sql_s("UPDATE " + ixtime_db_fixture.test_s + "ZZ_ETC_TABLE SET ZZZZZZ_ETC=@p0 WHERE ZZZZZZ_KEY1='ZZZZZZ_@' AND ZZZZZZ_KEY2=@p1",
            value_si, key_si);
    }

    [Fact]
    public void table_commands_make_fill_copy_and_grant_tables_and_write_system_stays_refused() {
        f_n.run_s("TEST", "07", "01", "DEMO7001", "ALL");
        Assert.Equal("A1\tAPPLE\t3\nKEY WCCODE\tINDEX1 WCNAME\tTITLE ITEM NAME\tDECIMAL(9,2)\nZ9\t0\nA1\t6\tB2\t20\n70\t01\t01\tDEMO TABLES\n",
            f_n.read_s("DEMO7001.TXT"));
        string t_s = ixtime_db_fixture.test_s, t2_s = (t_s + "_ITEM2_TABLE").ToLowerInvariant();
        Assert.Equal("A1\tAPPLE\t1.50\t6\tFalse\nB2\tBANANA\t0.25\t20\tFalse\nC3\tCHERRY\t4.00\t1\tTrue",
            f_n.sql_s("SELECT WCCODE,WCNAME,W2PRICE,W0QTY,Z_CANCEL<>' ' FROM " + t_s + "_ITEM_TABLE ORDER BY 1"));
        Assert.Equal("3\tzzzz_item2_table0,zzzz_item2_table1\tnumeric(9,2)\tTrue\tFalse", f_n.sql_s("SELECT (SELECT COUNT(*) FROM " + t2_s
            + "),(SELECT STRING_AGG(INDEXNAME,',' ORDER BY 1) FROM PG_INDEXES WHERE SCHEMANAME||'.'||TABLENAME=@p0),"
            + "(SELECT FORMAT_TYPE(ATTTYPID,ATTTYPMOD) FROM PG_ATTRIBUTE WHERE ATTRELID=@p0::REGCLASS AND ATTNAME='w2price'),"
            + "HAS_TABLE_PRIVILEGE(@p1,@p2,'SELECT'),HAS_TABLE_PRIVILEGE(@p1,@p0,'SELECT')",
            t2_s, "i_" + ixtime_db_fixture.sys_s + "_t_o_demo", t_s + "_ITEM_VIEW"));
        Assert.StartsWith("OPERAND4 {9}error", error_s("TABL700101", "=PROGRAM{?_M?_ITEM_TABLE}{WCCODE}{W0QTY}{9};"));
        Assert.StartsWith("NOT WRITE SYSTEM", error_s("TABL700101", "=WRITE_SYSTEM{" + new string('K', 64) + "};"));
    }

    [Fact]
    public void smtp_sends_to_each_address_through_the_server_of_the_settings() {
        string subject_s = "T" + Guid.NewGuid().ToString("N"), box_s = "/var/mail/iimail";
        f_n.script_v("MAIL700101", "=SMTP{}{}{iimail@localhost;IIMAIL@LOCALHOST}{job@localhost}{" + subject_s + "}{BODY TEXT};");
        string mail_s = "";
        for (int i = 0; i < 50 && 2 > mail_s.Split(new[] { subject_s }, StringSplitOptions.None).Length - 1; i++, Thread.Sleep(200))
            mail_s = File.Exists(box_s) ? File.ReadAllText(box_s) : "";
        Assert.Contains("Subject: *(TEST)*" + subject_s, mail_s);
        Assert.Equal(2, mail_s.Split(new[] { "Subject: *(TEST)*" + subject_s }, StringSplitOptions.None).Length - 1);
        Assert.Contains("*(TEST)*BODY TEXT", mail_s);
        Assert.StartsWith("PORT NOT NUMERIC", error_s("MAIL700101", "=SMTP{}{x25}{iimail@localhost}{job@localhost}{S}{B};"));
    }

    [Fact]
    public void serial_port_commands_write_to_and_read_from_a_pseudo_terminal() {
        string dir_s = Path.Combine(Path.GetTempPath(), "ii_serial_" + Guid.NewGuid().ToString("N")), tty_s = Path.Combine(dir_s, "tty");
        Directory.CreateDirectory(dir_s);
        using (Process gcc_n = start_n("gcc", "-shared -fPIC -o " + dir_s + "/modem.so " + root_s("stubs/pty_modem_lines.c") + " -ldl"))
            gcc_n.WaitForExit();
        using (Process socat_n = start_n("socat", "PTY,link=" + tty_s + ",raw,echo=0 EXEC:cat,pty,raw,echo=0"))
            try {
                for (int i = 0; i < 50 && !File.Exists(tty_s); i++) Thread.Sleep(100);
                setting_v("ZZZZZZ_SERIAL_PORT", tty_s);
                f_n.run_s(new[] { "EN", "30", "600", "TEST", ixtime_db_fixture.system_s, "-", "07", "03", "DEMO7003", "ALL", "-" },
                    null, "LD_PRELOAD=" + dir_s + "/modem.so");
                Assert.Equal("DEMO7003 PING\tOK\n", f_n.read_s("DEMO7003.TXT"));
            } finally { socat_n.Kill(); }
        Assert.StartsWith("not open serialport", error_s("SERI700101", "=SERIALPORT1_READ{WCX}{1};"));
        Assert.StartsWith("(Parity=ODDS)(EVEN,MARK,NONE,ODD,SPACE) error", error_s("SERI700101", "=SERIALPORT1_OPEN{" + tty_s + ",9600,ODDS}{};"));
    }

    [Fact]
    public void url_saves_a_page_and_an_index_from_the_web_server_of_the_settings() {
        TcpListener listener_n = new TcpListener(IPAddress.Loopback, 0);
        listener_n.Start();
        int port_i = ((IPEndPoint)listener_n.LocalEndpoint).Port;
        listener_n.Stop();
        string www_s = Path.GetDirectoryName(root_s("setup/www/demo7004.html"));
        using (Process http_n = start_n("python3", "-m http.server " + port_i + " --bind 127.0.0.1 --directory " + www_s))
            try {
                for (int i = 0; i < 50; i++, Thread.Sleep(100))
                    try { new TcpClient("127.0.0.1", port_i).Close(); break; } catch (SocketException) { }
                setting_v("ZZZZZZ_WEB_URL", "http://127.0.0.1:" + port_i + "/");
                string tmp_s = f_n.run_s("TEST", "07", "04", "DEMO7004", "ALL");
                Assert.Equal(File.ReadAllText(Path.Combine(www_s, "demo7004.html")), File.ReadAllText(Path.Combine(tmp_s, "demo7004.html")));
                Assert.Contains("demo7004.html", File.ReadAllText(Path.Combine(tmp_s, "INDEX.HTML")));
                Assert.StartsWith("GetResponse():The remote server returned an error: (404)",
                    error_s("WEBP700101", "=URL{?@ZZZZZZ_WEB_URL?missing.html}{};"));
            } finally { http_n.Kill(); }
    }
}
