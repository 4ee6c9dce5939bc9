using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

// The command families Files and folders, Text, Outside programs and System values: the shipped
// groups DEMO6101-6401 and job screens DEMO610201, DEMO630201 (setup/pg_commands1.sql) and scripts of
// mistaken operands, run by ixtime.exe or the screen program ixmenu.exe (TEST) against PostgreSQL.
public class ixtime_commands1_tests : IClassFixture<ixtime_db_fixture> {
    ixtime_db_fixture f_n;
    public ixtime_commands1_tests(ixtime_db_fixture f_ni) { f_n = f_ni; }

    string file_s(string tmp_si, string file_si) { return File.ReadAllText(Path.Combine(tmp_si, file_si)).TrimStart('\uFEFF'); }

    // The sample group at 06:<mm_si>; its TIME folder.
    string group_s(string mm_si, string group_si) { return f_n.run_s("TEST", "06", mm_si, group_si, "ALL"); }

    // The error a run ended with, from its trace, its drive's path left out.
    string error_s(string tmp_si) {
        return File.ReadAllLines(Path.Combine(tmp_si, "_TRACE.TXT")).First(s => s.StartsWith("(ERROR):")).Substring(8).Split('[')[0].Trim()
            .Replace(Path.GetDirectoryName(Path.GetDirectoryName(Path.GetDirectoryName(tmp_si))), "");
    }

    // Each line as the script of a step of its own of group_si, the runs at once; their errors.
    string[] error_sx(string group_si, params string[] line_sxi) {
        for (int i = 0; i < line_sxi.Length; i++) f_n.job_v(group_si + (i + 1).ToString("D2"), "INPUT", line_sxi[i]);
        return Enumerable.Range(1, line_sxi.Length).Select(i => Task.Run(() => f_n.run_s("TEST", "00", "00", group_si + i.ToString("D2"), "ONE")))
            .ToArray().Select(t => error_s(t.Result)).ToArray();
    }

    // The job screen job_si in the screen program (under xvfb-run) on a fresh drive; its TMP/MENU
    // folder once the files name_sxi are there (programs it started may write them later).
    string screen_s(string job_si, params string[] name_sxi) {
        f_n.run_s(new[] { "VERSION", "VERSION" });
        string bin_s = Path.GetDirectoryName(new Uri(typeof(ixtime_l).Assembly.CodeBase).LocalPath), tmp_s = Path.Combine(f_n.drive_s, "I", "TMP", "MENU");
        ProcessStartInfo info_n = new ProcessStartInfo("xvfb-run", "-a -s \"-screen 0 1024x768x24\" mono " + Path.Combine(bin_s, "ixmenu.exe")
            + " EN 30 " + Path.GetFileName(Directory.GetFiles(Path.Combine(f_n.drive_s, "I", "BIN"), "*.I")[0]) + " " + job_si + " TEST");
        info_n.UseShellExecute = false;
        info_n.EnvironmentVariables["I_DRIVE"] = f_n.drive_s;
        using (Process p_n = Process.Start(info_n)) Assert.True(p_n.WaitForExit(60000) && 0 == p_n.ExitCode, job_si);
        for (int i = 0; 40 > i && !name_sxi.All(s => File.Exists(Path.Combine(tmp_s, s))); i++) Thread.Sleep(250);
        return tmp_s;
    }

    [Fact]
    public void files_are_written_read_loaded_listed_packed_and_a_time_job_may_not_copy() {
        string tmp_s = group_s("41", "DEMO6101");
        Assert.Equal("K1\t1\tVALUE 1\nK2\t2\tVALUE 2\nK3\t3\tVALUE 3\nSUM\t6\tVALUE 3\n", file_s(tmp_s, "D6101.TXT"));
        Assert.Equal("K1,1,VALUE 1,DEMO610102\nK2,2,VALUE 2,DEMO610102\nK3,3,VALUE 3,DEMO610102\nSUM,6,VALUE 3,DEMO610102\n",
            file_s(tmp_s, "DEMO6101020641D6101.CSV"));
        Assert.Equal("1\t2", file_s(tmp_s, "D6101.LST").Substring(0, 3));
        Assert.Equal(new[] { "ONE.TXT", "TWO.TXT" }, Directory.GetFiles(Path.Combine(tmp_s, "D6101")).Select(Path.GetFileName).OrderBy(s => s));
        Assert.False(File.Exists(Path.Combine(tmp_s, "D6101.zip")));
        f_n.script_v("CMD1500101", "=WRITE1_OPEN{E.TXT}{OT}{UTF-8};",
            "=IF_ERROR_ERASE_FILE{SUB/E.TXT}WRITE1{_ERROR};IF_ERROR_WRITE2_OPEN{SUB/X}{OT}{}WRITE1{_ERROR};",
            "=IF_ERROR_WRITE2_OPEN{E.TXT}{NEW}{}WRITE1{_ERROR};IF_ERROR_READ2_OPEN{X.TXT}{}WRITE1{_ERROR};",
            "=IF_ERROR_ZIP{X}WRITE1{_ERROR};IF_ERROR_INSERT_FILE{?_M?_FILE_TABLE}{WCX}{E.TXT}{}WRITE1{_ERROR};WRITE1_CLOSE{};");
        tmp_s = Path.Combine(f_n.drive_s, "I", "TMP", "TIME") + Path.DirectorySeparatorChar;
        Assert.Equal("ERASE_FILE/(SUB/E.TXT) '/' found\nFile name (:/\\) found\n(NULL) or ADD or OT\nCould not find file \"" + tmp_s
            + "X.TXT\"\nnot directory (" + tmp_s + "X)\nIF_ERROR_INSERT_FILE{} Table data name (WCX) not found\n", f_n.read_s("E.TXT"));
        // A blank name in INSERT_FILE's column list skips that column of the file; _NOW8 is the
        // engine's date as yyyymmdd.
        f_n.script_v("CMD1500102", "=WRITE1_OPEN{F.TXT}{OT}{UTF-8};WRITE1{'K8','SKIPPED','NOTE 8'};WRITE1_CLOSE{};DBO_SQL{DELETE FROM ?_M?_FILE_TABLE};",
            "=INSERT_FILE{?_M?_FILE_TABLE}{WCKEY,,WCNOTE}{F.TXT}{UTF-8};DBO_SQL{UPDATE ?_M?_FILE_TABLE SET WCNOTE=WCNOTE||?_NOW8?};");
        Assert.Equal("K8\tNOTE 8" + f_n.sql_s("SELECT TO_CHAR(CURRENT_DATE,'YYYYMMDD')"),
            f_n.sql_s("SELECT WCKEY,WCNOTE FROM " + ixtime_db_fixture.test_s + "_FILE_TABLE"));
        // A record that a full disk refuses fails its write, and is not lost at the close.
        ii_write_l write_n = new ii_write_l(new ii_z_l("TIME"));
        Assert.True(write_n.open_b("/dev/full", "OT", ""));
        Assert.False(write_n.write_b("K9"));
        Assert.Equal(new[] { "TIME JOB command (COPY_FILE)error", "TIME JOB command (MAKE_DIR)error" },
            error_sx("CMD15002", "=COPY_FILE{B.TXT}{A.TXT};", "=MAKE_DIR{D};"));
        tmp_s = screen_s("DEMO610201", "D6102.CSV");
        Assert.Equal("COPIED BY COPY_FILE\n", file_s(tmp_s, "D6102.CPY"));
        Assert.Equal("ONE,1\nTWO,2\n", file_s(tmp_s, "D6102.CSV"));
    }

    [Fact]
    public void text_names_split_and_replace_give_their_values_and_rows() {
        string tmp_s = group_s("42", "DEMO6201");
        Assert.Equal("_DATE\t20240229\n_DATETIME\t2024-02-29 13:45:06.000\n_DATE_GOOD\t\n_CODE39\t*ABC-12*\n_JAN\t4901234567894\n"
            + "_DIGIT11\t123455\n_FULL_SIZE\tＡ１　ｂ\n_NEXT\tA10\n_UPPER\tABC\n_LOWER\tdef\n_SPACE_ERASE\tab\n_FIND_CHAR\t2\t3\t5\t5\n"
            + "_FIND_STRING\t3\t3\t5\t3\t2\n_EDIT\tT=ABCABC F=2\n", file_s(tmp_s, "D6201.TXT"));
        Assert.Equal("5\tA\tB C\t'D,E'\t\tF\n2\tA,B\tC,'D,E',,F\n3\tABCD\tEFGH\tIJ\n4\tＡ\tＢ\tＣD\tE\n", file_s(tmp_s, "D6201.SPL"));
        Assert.Equal("K1,NEW,LIVE\nK2,SAME,CANCEL\nK3,GONE,CANCEL\nK4,BACK,LIVE\nK5,ADDED,LIVE\n", file_s(tmp_s, "DEMO6201030642D6201.CSV"));
        f_n.script_v("CMD1500301",
            "=DBO_SQL{UPDATE ?_M?_TEXT_TABLE SET WCNOTE='OLD'};DBO_SQL{UPDATE ?_M?_TEXT_IN_TABLE SET Z_CANCEL=' '};",
            "=REPLACE_PART_CHANGE{?_M?_TEXT_TABLE}{?_M?_TEXT_IN_TABLE}{WCKEY}{WCNOTE}{?_M?_TEXT_TABLE.WCKEY<>'K4'}{};",
            "=REPLACE_PART_ADD2{?_M?_TEXT_TABLE}{?_M?_TEXT_IN_TABLE}{WCKEY}{WCNOTE}{}{};",
            "=WRITE1_OPEN{E.TXT}{OT}{UTF-8};IF_ERROR_REPLACE_ALL{?_M?_TEXT_TABLE}{?_M?_TEXT_IN_TABLE}{}{}{}{}WRITE1{_ERROR};",
            "=IF_ERROR_SPLIT_FORM{WCX}{ABC}{0}WRITE1{_ERROR};SET{WCQ=0X3F};IF_ERROR_SET{_EDIT=WCQ+'WCNO'+WCQ}WRITE1{_ERROR};",
            "=WRITE1_CLOSE{};SPLIT_CHAR{}{A B}{};");
        Assert.Equal("K1\tNEW\tTrue\nK2\tSAME\tTrue\nK3\tOLD\tFalse\nK4\tOLD\tTrue\nK5\tADDED\tTrue\nK6\tNOT\tTrue",
            f_n.sql_s("SELECT WCKEY,WCNOTE,Z_CANCEL=' ' FROM " + ixtime_db_fixture.test_s + "_TEXT_TABLE ORDER BY 1"));
        Assert.Equal("KEYS NAME IS NULL\nlength==0 found\nbad (data name time-job $..) (WCNO)\n", f_n.read_s("E.TXT"));
        Assert.Equal("OPERAND1 IS NULL", error_s(Path.Combine(f_n.drive_s, "I", "TMP", "TIME")));
        // _SQL_VALUE_1 is blank before any OUTPUT has given it columns.
        f_n.script_v("CMD1500302", "=WRITE1_OPEN{E.TXT}{OT}{UTF-8};WRITE1{'V',_SQL_VALUE_1};WRITE1_CLOSE{};");
        Assert.Equal("V\t\n", f_n.read_s("E.TXT"));
    }

    [Fact]
    public void bat_server_runs_its_batch_a_job_screen_the_others_and_a_time_job_may_start_no_program() {
        string tmp_s = group_s("43", "DEMO6301");
        Assert.Equal("ZZZZ__ITDEMO6301010643\tI21 EN TEST " + ixtime_db_fixture.system_s + " ZZZZ__ITDEMO6301010643\n", file_s(tmp_s, "D6301.TXT"));
        Assert.Equal(new[] { "not found(/I/BIN/NONE.sh)", "TIME JOB command (COMMAND)error",
            "TIME JOB command (EXE)error", "TIME JOB command (EXE_WAIT)error", "TIME JOB command (ICHART)error", "TIME JOB command (IPRINT)error" },
            error_sx("CMD15004", "=BAT_SERVER{NONE}{};", "=COMMAND{true};", "=EXE{true}{};", "=EXE_WAIT{true}{};", "=ICHART{C}{}{};", "=IPRINT{P}{}{};"));
        tmp_s = screen_s("DEMO630201", "D6302.EXE", "IPRINTU4.OUT", "ICHARTU4.OUT");
        Assert.Equal("COMMAND DEMO630201\nEXE_WAIT\n", file_s(tmp_s, "D6302.TXT"));
        Assert.Equal("EXE\n", file_s(tmp_s, "D6302.EXE"));
        Assert.Equal("PRINT " + tmp_s + "/DEMO63020100IPRINT1.TXT " + tmp_s + "/DEMO63020100IPRINT2.TXT\n== DEMO63020100IPRINT1.TXT\nROW\t1\n"
            + "== DEMO63020100IPRINT2.TXT\nTITLE=DEMO6302\nLINE=1\n", file_s(tmp_s, "IPRINTU4.OUT"));
        Assert.EndsWith("ICHART3.TXT\n== DEMO63020100ICHART1.TXT\nCHART.CHART_TYPE=LINE\n== DEMO63020100ICHART2.TXT\n1\t2\n"
            + "== DEMO63020100ICHART3.TXT\n3\t4\n", file_s(tmp_s, "ICHARTU4.OUT"));
    }

    [Fact]
    public void environment_is_read_wmi_answers_blank_and_a_time_job_may_not_touch_the_registry() {
        string tmp_s = group_s("44", "DEMO6401");
        Assert.Equal("_ENVIRONMENT\t" + f_n.drive_s + "\n_WMI\t\n", file_s(tmp_s, "D6401.TXT"));
        Assert.Equal(new[] { "(SET{_REGISTRY=...})error", "(SET{_REGISTRY_WRITE=...})error" },
            error_sx("CMD15005", "=SET{_REGISTRY='SOFTWARE'+'X'};", "=SET{_REGISTRY_WRITE='X'+'1'};"));
    }
}
