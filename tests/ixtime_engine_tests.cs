using System;
using System.Data;
using System.Data.Odbc;
using System.Diagnostics;
using System.IO;
using FirebirdSql.Data.FirebirdClient;
using MySql.Data.MySqlClient;
using Xunit;

// The sample group DEMO5001 run (REAL) by ixtime.exe on the engines beside PostgreSQL, each made by
// its setup script for a system of these tests' own on a drive of its own: the same rows, file and
// time-table records as on PostgreSQL. A test is skipped only where its server is not installed.
public class ixtime_engine_tests {
    public class server_fact : FactAttribute {
        public server_fact(params string[] file_sxi) {
            foreach (string s in file_sxi) if (!File.Exists(s)) Skip = s + " is not installed";
        }
    }
    static readonly string bin_s = Path.GetDirectoryName(new Uri(typeof(ixtime_l).Assembly.CodeBase).LocalPath);

    static void process_v(string file_si, string arg_si, params string[] env_sxi) {
        ProcessStartInfo info_n = new ProcessStartInfo(file_si, arg_si);
        info_n.UseShellExecute = false;
        info_n.RedirectStandardError = info_n.RedirectStandardOutput = true;
        foreach (string s in env_sxi) info_n.EnvironmentVariables[s.Substring(0, s.IndexOf('='))] = s.Substring(s.IndexOf('=') + 1);
        using (Process process_n = Process.Start(info_n)) {
            var err_n = process_n.StandardError.ReadToEndAsync();
            string out_s = process_n.StandardOutput.ReadToEnd();
            process_n.WaitForExit();
            Assert.True(0 == process_n.ExitCode, file_si + " " + arg_si + "\n" + out_s + err_n.Result);
        }
    }

    static string sql_s(IDbConnection connection_ni, string sql_si) {
        using (IDbCommand command_n = connection_ni.CreateCommand()) {
            command_n.CommandText = sql_si;
            using (IDataReader reader_n = command_n.ExecuteReader()) return ixtime_db_fixture.rows_s(reader_n);
        }
    }

    // setup/<script_si> for system_si (passwords <sys>_real, <sys>_test) and the option file of its
    // db_soft_si and instance_si (ixtime_db_fixture.option_file_s), then the group at 06:30;
    // connection_s reaches the system as its REAL DBO login, m_si and s_si are the prefixes of the
    // framework tables and of the script's REAL tables (?_M?).
    static void group_v(string script_si, string system_si, string db_soft_si, string instance_si,
        Func<string, IDbConnection> connection_ni, string connection_si, string m_si, string s_si) {
        string drive_s = Path.Combine(Path.GetTempPath(), "ii_engine_" + Guid.NewGuid().ToString("N")), dir_s = bin_s;
        while (!File.Exists(Path.Combine(dir_s, "setup", script_si))) dir_s = Path.GetDirectoryName(dir_s);
        string sys_s = system_si.ToLowerInvariant();
        process_v("bash", Path.Combine(dir_s, "setup", script_si), "I_DRIVE=" + drive_s, "I_SYSTEM=" + system_si,
            "I_PASSWORD_REAL=" + sys_s + "_real", "I_PASSWORD_TEST=" + sys_s + "_test", "IXTIME_EXE=" + Path.Combine(bin_s, "ixtime.exe"));
        ixtime_db_fixture.option_file_s(drive_s, "localhost", system_si, db_soft_si, instance_si, sys_s + "_real", sys_s + "_test");
        using (IDbConnection c_n = connection_ni(connection_si.Replace("{SYS}", system_si).Replace("{pw}", sys_s + "_real"))) {
            c_n.Open();
            sql_s(c_n, "UPDATE " + s_si + "_SAMPLE_TABLE SET W0CNT=0,WCNOTE='LAST TOTAL' WHERE WCKEY LIKE 'A%'");
            sql_s(c_n, "DELETE FROM " + m_si + "_I_TIME_LOG_TABLE WHERE ZZZZZZ_HH='06' AND ZZZZZZ_MIN='30'");
            process_v("mono", Path.Combine(bin_s, "ixtime.exe") + " EN 30 600 REAL " + system_si + " - 06 30 DEMO5001 ALL -", "I_DRIVE=" + drive_s);
            Assert.Equal("A001,1,RUN AT 0630\nA002,0,LAST TOTAL\nB001,1,LOADED\nB002,2,LOADED\nB003,3,LOADED\n",
                File.ReadAllText(Path.Combine(drive_s, "I", "TMP", "TIME", "DEMO5001.CSV")));
            Assert.Equal("A001\t1\tRUN AT 0630\nA002\t7\tTOTAL OF 5 ROWS\nB001\t1\tCHECKED 1\nB002\t2\tCHECKED 2\nB003\t3\tCHECKED 3",
                sql_s(c_n, "SELECT WCKEY,W0CNT,WCNOTE FROM " + s_si + "_SAMPLE_TABLE ORDER BY 1"));
            Assert.Equal("\tDEMO500101\tDEMO LOAD\tDEMO5001\tDEMO CHECK", sql_s(c_n, "SELECT ZZZZZZ_REAL_STATUS,ZZZZZZ_REAL_BEGIN_JOB,"
                + "ZZZZZZ_REAL_BEGIN_MENU,ZZZZZZ_REAL_END_JOB,ZZZZZZ_REAL_END_MENU FROM " + m_si + "_I_TIME_TABLE WHERE ZZZZZZ_HH='06' AND ZZZZZZ_MIN='30'"));
            Assert.Equal("DEMO5001\tBEGIN\tALL\nDEMO500101\tSTART\tDEMO LOAD\nDEMO500101\t\tDEMO5001 01: wrote DEMO5001.CSV\n"
                + "DEMO500101\tSTOP\tDEMO LOAD\nDEMO500102\tSTART\tDEMO CHECK\nDEMO500102\t\tDEMO5001 02: total 7 in 5 rows\n"
                + "DEMO500102\tSTOP\tDEMO CHECK\nDEMO5001\tEND\tALL", sql_s(c_n, "SELECT ZZZZZZ_JOB,ZZZZZZ_MARK,ZZZZZZ_LOG FROM " + m_si
                + "_I_TIME_LOG_TABLE WHERE ZZZZZZ_HH='06' AND ZZZZZZ_MIN='30' ORDER BY ZZZZZZ_COUNT"));
        }
        Directory.Delete(drive_s, true);
    }

    [server_fact("/usr/sbin/mariadbd")]
    public void the_group_runs_on_mariadb() {
        group_v("mariadb.sh", "TSTL", "MRDB", "", s => new MySqlConnection(s), "Server=localhost;Database=mysql;User ID=I_{SYS}_R_D_ZZZZ;Password={pw}",
            "i_tstl_r_m_zzzz.ZZZZZZ", "i_tstl_r_m_zzzz.ZZZZ");
    }

    [server_fact("/usr/sbin/firebird")]
    public void the_group_runs_on_firebird() {
        group_v("firebird.sh", "TSTD", "D30", "/var/lib/firebird/3.0/data", s => new FbConnection(s), "DataSource=localhost;Database=/var/lib/firebird/3.0/data/I/DATABASE_DAT_D/"
            + "I_{SYS}.FDB;User=I_{SYS}_R_D_ZZZZ;Password={pw};Charset=UTF8", "RDZZZZZZ", "RDZZZZ");
    }

    [server_fact("/usr/bin/pg_ctlcluster", "/usr/lib/x86_64-linux-gnu/odbc/psqlodbcw.so")]
    public void the_group_runs_through_odbc() {
        group_v("odbc.sh", "TSTX", "X", "", s => new OdbcConnection(s), "DSN=DEFAULT;Server=localhost;Database={SYS};UID=I_{SYS}_R_D_ZZZZ;Password='{pw}'",
            "I_TSTX_R_M_ZZZZ.ZZZZZZ", "I_TSTX_R_M_ZZZZ.ZZZZ");
    }
}
