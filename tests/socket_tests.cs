using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

// The service and the screen program listen on fixed ports: test classes must not overlap.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// SERVER_GET, SERVER_BAT and SERVER_PUT in scripts, against the service started as its README
// starts it (the fixture's option file names this machine as the server).
[Collection("ixtime_db")]
public class server_script_tests : screen_host_l, IClassFixture<ixtime_db_fixture>, IClassFixture<service_fixture> {
    service_fixture s_n;
    public server_script_tests(ixtime_db_fixture f_ni, service_fixture s_ni) : base(f_ni) { s_n = s_ni; }

    [Fact]
    public void server_get_in_a_time_job_brings_the_file_byte_for_byte() {
        byte[] data_yx = new byte[3000];
        new Random(1).NextBytes(data_yx);
        Directory.CreateDirectory(s_n.path_s("PAY_TEST"));
        File.WriteAllBytes(s_n.path_s("PAY_TEST", "get.bin"), data_yx);
        f_n.script_v("SOCK500101", "=SERVER_GET{PAY}{get.bin};");
        Assert.Equal(data_yx, File.ReadAllBytes(Path.Combine(f_n.drive_s, "I", "TMP", "TIME", "get.bin")));
    }

    [Fact]
    public void server_bat_in_a_time_job_runs_the_batch_with_the_step_and_its_arguments() {
        File.WriteAllText(s_n.path_s("BIN", "echo3.sh"), "echo \"$@\" > \"$I_DRIVE/I/bat3.txt\"\n");
        f_n.script_v("SOCK500102", "=SERVER_BAT{echo3}{a1 a2};");
        Assert.Equal("I21 EN TEST " + ixtime_db_fixture.system_s + " ZZZZ__ITSOCK5001020000 a1 a2\n", File.ReadAllText(s_n.path_s("bat3.txt")));
    }

    // A job screen ('J', no sign-in) sends from its BEGIN section and ends; a time job ('T') is refused.
    [Fact]
    public void server_put_sends_from_a_job_screen_and_not_from_a_time_job() {
        f_n.job_v("SOCK600101", "NOT", "PROGRAM=NOT", "BEGIN", "=WRITE1_OPEN{put.txt}{OT}{UTF-8};", "=WRITE1{'FROM A SCREEN'};",
            "=WRITE1_CLOSE{};", "=SERVER_PUT{put.txt};", "=EXIT{_END};");
        f_n.sql_s("UPDATE " + ixtime_db_fixture.m_s + "_I_MENU_TABLE SET ZZZZZZ_SECURITY='X' WHERE ZZZZZZ_MENU0='SOCK'");
        Process menu_n = this.menu_n("SOCK600101");
        Assert.True(menu_n.WaitForExit(60000) && 0 == menu_n.ExitCode);
        Assert.Equal("FROM A SCREEN\n", File.ReadAllText(s_n.path_s("TMP", "TIME", "put.txt")));
        File.Delete(s_n.path_s("TMP", "TIME", "put.txt"));
        f_n.script_v("SOCK500103", "=SERVER_PUT{put.txt};");
        Assert.Contains("(ERROR):TIME JOB command (SERVER_PUT)error", f_n.read_s("_TRACE.TXT"));
        Assert.False(File.Exists(s_n.path_s("TMP", "TIME", "put.txt")));
    }
}

// SEND and the runner's BEGIN/END/ERROR notices reaching the sample screen DEMO600103
// (setup/pg_screen.sql), whose RECEIVE_BEEP section logs each message to MESSAGES.TXT; SEND to
// nobody; SERVER_GET with the service down.
[Collection("ixtime_db")]
public class socket_tests : screen_host_l, IClassFixture<ixtime_db_fixture> {
    public socket_tests(ixtime_db_fixture f_ni) : base(f_ni) { }
    static readonly string to_s = "\t" + ixtime_db_fixture.system_s + "\t (TIME)\tEN\t", from_s = "\t" + new ii_z_l("TIME").computer_s + "\t";

    // Runs group_si (TEST, at 06:mm_si) with DEMO600103 up: the first count_ii messages of the tests' system.
    string[] messages_sx(string mm_si, string group_si, int count_ii) {
        service_fixture.port_free_v(new ii_z_l("TIME").SERVICE_PORT_NO + 1);
        menu_n("DEMO600103");
        string file_s = Path.Combine(f_n.drive_s, "I", "TMP", "MENU", "MESSAGES.TXT");
        Assert.True(start_n("xdotool", "search --sync --name DEMO600103").WaitForExit(60000));
        f_n.run_s("TEST", "06", mm_si, group_si, "ALL");
        string[] s_sx = new string[0];
        for (int i = 0; 40 > i && count_ii > s_sx.Length; i++, Thread.Sleep(500))
            if (File.Exists(file_s)) s_sx = Array.FindAll(File.ReadAllLines(file_s), s => s.Contains(to_s));
        Assert.True(count_ii <= s_sx.Length, string.Join("\n", s_sx));
        return s_sx;
    }

    [Fact]
    public void a_time_jobs_send_runs_the_receive_section_of_the_screen_with_its_values() {
        Assert.Equal(new[] { "99" + to_s + "DEMO500301" + from_s + "ALL", "01" + to_s + "DEMO500301" + from_s + "HELLO FROM DEMO500301 AT 0650",
            "99" + to_s + "DEMO5003  " + from_s + "ALL" }, messages_sx("50", "DEMO5003", 3));
    }

    [Fact]
    public void a_failing_group_sends_its_begin_and_its_error() {
        string[] s_sx = messages_sx("40", "DEMO5002", 2);
        Assert.Equal("99" + to_s + "DEMO500201" + from_s + "ALL", s_sx[0]);
        Assert.StartsWith("99" + to_s + "DEMO500202" + from_s + "(19)42P01: relation", s_sx[1]);
    }

    [Fact]
    public void a_send_to_nobody_ends_with_its_error() {
        f_n.script_v("SOCK500104", "=SEND{07}{NOBODY.invalid}{X};");
        Assert.Contains("(ERROR):connect(NOBODY.invalid)", f_n.read_s("_TRACE.TXT"));
    }

    // IF_ERROR_ takes the first failure (JUMP), the second ends the step with its error.
    [Fact]
    public void server_get_with_the_service_down_ends_with_its_error_or_the_scripts_handling() {
        f_n.script_v("SOCK500105", "=IF_ERROR_SERVER_GET{PAY}{get.bin}JUMP{DOWN};", "=EXIT{};", "=DOWN:",
            "=WRITE1_OPEN{DOWN.TXT}{OT}{UTF-8};", "=WRITE1{'DOWN'};", "=WRITE1_CLOSE{};", "=SERVER_GET{PAY}{get.bin};");
        Assert.Equal("DOWN\n", f_n.read_s("DOWN.TXT"));
        Assert.Contains("(ERROR):connect(" + new ii_z_l("TIME").server_name_s + ")", f_n.read_s("_TRACE.TXT"));
        Assert.False(File.Exists(Path.Combine(f_n.drive_s, "I", "TMP", "TIME", "get.bin")));
    }
}
