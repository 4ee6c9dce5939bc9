using System.IO;
using Xunit;

// The shipped groups (setup/pg_sample.sql) run by ixtime.exe against PostgreSQL.
public class ixtime_job_tests : IClassFixture<ixtime_db_fixture> {
    ixtime_db_fixture f_n;
    public ixtime_job_tests(ixtime_db_fixture f_ni) { f_n = f_ni; }

    string time_s(string mm_si, string col_si) {
        return f_n.sql_s("SELECT " + col_si + " FROM " + ixtime_db_fixture.m_s + "_I_TIME_TABLE WHERE ZZZZZZ_HH='06' AND ZZZZZZ_MIN=@p0", mm_si);
    }

    string log_s(string mm_si) {
        return f_n.sql_s("SELECT ZZZZZZ_JOB,ZZZZZZ_MARK FROM " + ixtime_db_fixture.m_s + "_I_TIME_LOG_TABLE WHERE ZZZZZZ_HH='06'"
            + " AND ZZZZZZ_MIN=@p0 AND ZZZZZZ_MARK<>' ' ORDER BY ZZZZZZ_COUNT", mm_si);
    }

    [Fact]
    public void a_real_group_runs_its_steps_on_postgresql() {
        f_n.sql_s("UPDATE " + ixtime_db_fixture.real_s + "_SAMPLE_TABLE SET W0CNT=0 WHERE WCKEY LIKE 'A%'");
        f_n.sql_s("DELETE FROM " + ixtime_db_fixture.m_s + "_I_TIME_LOG_TABLE WHERE ZZZZZZ_HH='06' AND ZZZZZZ_MIN='30'");
        string tmp_s = f_n.run_s("REAL", "06", "30", "DEMO5001", "ALL");
        Assert.Equal("A001,1,RUN AT 0630\nA002", File.ReadAllText(Path.Combine(tmp_s, "DEMO5001.CSV")).Substring(0, 23));
        Assert.Equal("A001\t1\tRUN AT 0630\nA002\t7\tTOTAL OF 5 ROWS\nB001\t1\tCHECKED 1\nB002\t2\tCHECKED 2\nB003\t3\tCHECKED 3",
            f_n.sql_s("SELECT WCKEY,W0CNT,WCNOTE FROM " + ixtime_db_fixture.real_s + "_SAMPLE_TABLE ORDER BY 1"));
        Assert.Equal("\tDEMO500101\tDEMO5001", time_s("30", "ZZZZZZ_REAL_STATUS,ZZZZZZ_REAL_BEGIN_JOB,ZZZZZZ_REAL_END_JOB"));
        Assert.Equal("DEMO5001\tBEGIN\nDEMO500101\tSTART\nDEMO500101\tSTOP\nDEMO500102\tSTART\nDEMO500102\tSTOP\nDEMO5001\tEND", log_s("30"));
    }

    [Fact]
    public void slash_finds_the_group_by_its_time_and_trace_runs_one_step() {
        f_n.sql_s("UPDATE " + ixtime_db_fixture.test_s + "_SAMPLE_TABLE SET WCNOTE='X' WHERE WCKEY='A002'");
        string tmp_s = f_n.run_s("TEST", "06", "30", "/", "TRACE", "XPC1");
        Assert.StartsWith("TIME_TRACE(DEMO5001  )", File.ReadAllText(Path.Combine(tmp_s, "_TRACE_PC1.TXT")));
        Assert.True(File.Exists(Path.Combine(tmp_s, "DEMO5001.CSV")));
        Assert.Equal("X", f_n.sql_s("SELECT WCNOTE FROM " + ixtime_db_fixture.test_s + "_SAMPLE_TABLE WHERE WCKEY='A002'"));
        Assert.Equal("\tDEMO5001", time_s("30", "ZZZZZZ_TEST_STATUS,ZZZZZZ_TEST_END_JOB"));
    }

    [Fact]
    public void a_failing_step_ends_the_group_with_its_error() {
        f_n.sql_s("DELETE FROM " + ixtime_db_fixture.m_s + "_I_TIME_LOG_TABLE WHERE ZZZZZZ_HH='06' AND ZZZZZZ_MIN='40'");
        string tmp_s = f_n.run_s("REAL", "06", "40", "DEMO5002", "ALL");
        Assert.Equal("STEP 01", File.ReadAllText(Path.Combine(tmp_s, "DEMO5002.TXT")).Trim());
        Assert.StartsWith("ERROR\tDEMO500202\t(19)42P01: relation", time_s("40", "ZZZZZZ_REAL_STATUS,ZZZZZZ_REAL_END_JOB,ZZZZZZ_REAL_MESSAGE"));
        Assert.StartsWith("(ERROR):(19)42P01", File.ReadAllText(Path.Combine(tmp_s, "_TRACE.TXT")));
        Assert.Equal("DEMO5002\tBEGIN\nDEMO500201\tSTART\nDEMO500201\tSTOP\nDEMO500202\tSTART\nDEMO500202\tERROR", log_s("40"));
        f_n.run_s("TEST", "06", "40", "DEMO5009", "ALL");
        Assert.Equal("ERROR\tJOB NOT FOUND(DEMO5009  )", time_s("40", "ZZZZZZ_TEST_STATUS,ZZZZZZ_TEST_MESSAGE"));
    }
}
