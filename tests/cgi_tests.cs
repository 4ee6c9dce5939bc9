using Xunit;

// The CGI page: ixtime.exe <SYSTEM> started as a web server starts it, running the shipped step
// DEMO800101 (setup/pg_cgi.sql).
public class cgi_tests : IClassFixture<ixtime_db_fixture> {
    ixtime_db_fixture f_n;
    public cgi_tests(ixtime_db_fixture f_ni) { f_n = f_ni; }

    string cgi_s(string path_si, string query_si, string body_si = null) {
        f_n.run_s(new[] { ixtime_db_fixture.system_s }, body_si, "PATH_INFO=" + path_si,
            "REQUEST_METHOD=" + (body_si == null ? "GET" : "POST"), body_si == null ? "QUERY_STRING=" + query_si
            : "CONTENT_LENGTH=" + body_si.Length);
        Assert.StartsWith("Content-Type: text/html;\n\n<!DOCTYPE html>", f_n.out_s);
        Assert.EndsWith("</body></html>\n", f_n.out_s);
        return f_n.out_s;
    }

    [Fact]
    public void get_prints_the_step_page_with_the_query_as_common_data() {
        string s = cgi_s("/cgi/test_EN_DEMO800101.html", "NAME=J%C3%BCrgen+M");
        Assert.Contains("<title>demo page</title>\n</head><body>\n<div class=\"purple\">\n*(test)*", s);
        Assert.Contains("<h1>demo page</h1><p>hello Jürgen M (Jürgen M)</p>\n<p>demo5001 runs: ", s);
    }

    [Fact]
    public void post_reads_the_body_and_its_job_in_real() {
        string s = cgi_s("/cgi/real_EN_DEMO800199.html", null, "NAME=Ann+Lee&_JOB=DEMO800101");
        Assert.Contains("<p>hello Ann Lee (Ann Lee)</p>", s);
        Assert.DoesNotContain("*(test)*", s);
    }

    [Fact]
    public void a_refused_path_or_a_failing_step_ends_in_the_red_box() {
        string s = cgi_s("/cgi/test_EN_DEMO500101.html", "NAME=X");
        Assert.Contains("<div class=\"red\">", s);
        Assert.Contains("PATH_INFO(not found job)", s);
        Assert.DoesNotContain("hello", s);
        f_n.sql_s("DELETE FROM " + ixtime_db_fixture.m_s + "_I_ERROR_TABLE WHERE ZZZZZZ_JOB='DEMO800101'");
        Assert.Contains("DEMO8001 01: failed as asked", cgi_s("/cgi/real_EN_DEMO800101.html", "FAIL=1"));
        Assert.Contains("DEMO8001 01: failed as asked", f_n.sql_s("SELECT ZZZZZZ_ERROR FROM " + ixtime_db_fixture.m_s
            + "_I_ERROR_TABLE WHERE ZZZZZZ_JOB='DEMO800101'"));
    }
}
