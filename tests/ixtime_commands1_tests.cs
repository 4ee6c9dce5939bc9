using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

// The command families Files and folders, Text, Outside programs and System values: the shipped
// groups DEMO6101-6401 (setup/pg_commands1.sql) and scripts of mistaken operands, run by ixtime.exe
// (TEST) against PostgreSQL.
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
        Assert.Equal(new[] { "TIME JOB command (COPY_FILE)error", "TIME JOB command (MAKE_DIR)error" },
            error_sx("CMD15002", "=COPY_FILE{B.TXT}{A.TXT};", "=MAKE_DIR{D};"));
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
    }

    [Fact]
    public void bat_server_runs_its_batch_and_a_time_job_may_start_no_program() {
        string tmp_s = group_s("43", "DEMO6301");
        Assert.Equal("ZZZZ__ITDEMO6301010643\tI21 EN TEST " + ixtime_db_fixture.system_s + " ZZZZ__ITDEMO6301010643\n", file_s(tmp_s, "D6301.TXT"));
        Assert.Equal(new[] { "not found(/I/BIN/NONE.sh)", "TIME JOB command (COMMAND)error",
            "TIME JOB command (EXE)error", "TIME JOB command (EXE_WAIT)error", "TIME JOB command (ICHART)error", "TIME JOB command (IPRINT)error" },
            error_sx("CMD15004", "=BAT_SERVER{NONE}{};", "=COMMAND{true};", "=EXE{true}{};", "=EXE_WAIT{true}{};", "=ICHART{C}{}{};", "=IPRINT{P}{}{};"));
    }

    [Fact]
    public void environment_is_read_wmi_answers_blank_and_a_time_job_may_not_touch_the_registry() {
        string tmp_s = group_s("44", "DEMO6401");
        Assert.Equal("_ENVIRONMENT\t" + f_n.drive_s + "\n_WMI\t\n", file_s(tmp_s, "D6401.TXT"));
        Assert.Equal(new[] { "(SET{_REGISTRY=...})error", "(SET{_REGISTRY_WRITE=...})error" },
            error_sx("CMD15005", "=SET{_REGISTRY='SOFTWARE'+'X'};", "=SET{_REGISTRY_WRITE='X'+'1'};"));
    }
}
