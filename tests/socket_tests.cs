using System.IO;
using Xunit;

// The service listens on one fixed port: test classes that start it must not overlap.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// SEND and the screen program's receiving side, and SERVER_GET with the service down; this machine's name (loopback).
public class socket_tests {
    [Fact]
    public void send_reaches_the_receiving_program_or_ends_with_an_error() {
        ii_z_l z_n = new ii_z_l("TIME"), z_r = new ii_z_l("MENU");
        ii_socket_l socket_n = new ii_socket_l(), receive_n = new ii_socket_l();
        z_n.system_s = "SYS"; z_n.person_s = "P1"; z_n.lang_s = "JA"; z_n.job_s = "ZTST500101";

        Assert.Equal(5, socket_n.send("99", "NOBODY.invalid", "BEGIN", z_n));
        Assert.StartsWith("connect(NOBODY.invalid)", z_n.err_s);

        Assert.True(receive_n.receive_b(z_r));
        Assert.Equal(0, socket_n.send("07", "", "A B\tC", z_n));   // "": the option file's server, this machine
        Assert.Equal(new string[] { "07", "A B\tC", "SYS", "P1", "JA", "ZTST500101", z_n.computer_s },
            new string[] { z_r.receive_sw_s, z_r.receive_s, z_r.receive_system_s, z_r.receive_person_s,
                           z_r.receive_lang_s, z_r.receive_job_s, z_r.receive_computer_name_s });
        receive_n.receive_cancel();
        Assert.Equal("", z_r.receive_sw_s);
    }

    [Fact]
    public void client_with_the_service_down_ends_with_an_error() {
        socket_client_tests t_n = new socket_client_tests(null);
        Assert.Equal(5, t_n.client_i("SERVER_GET", "PAY", "get.bin"));
        Assert.StartsWith("connect(" + t_n.z_n.server_name_s + ")", t_n.z_n.err_s);

        string tmp_s = socket_time_job_tests.time_job_s(Path.Combine(Path.GetTempPath(), "ii_time_" + System.Guid.NewGuid().ToString("N")));
        Assert.Contains("(ERROR):connect(" + t_n.z_n.server_name_s + ")", File.ReadAllText(tmp_s + "_TRACE.TXT"));
        Assert.False(File.Exists(tmp_s + "get.bin"));
    }
}

// SERVER_GET, SERVER_PUT and SERVER_BAT as the scripts call them, against the running service.
public class socket_client_tests : IClassFixture<service_fixture> {
    service_fixture f_n;
    public ii_z_l z_n = new ii_z_l("TIME");
    ii_z_mt_l z_mt_n;

    public socket_client_tests(service_fixture f_ni) {
        f_n = f_ni;
        z_n.os_drive_s = Path.GetTempPath() + "ii_client";      // the runner's own TMP, apart from the service's
        z_mt_n = new ii_z_mt_l(z_n);
        z_mt_n.program_list_n = new ii_program_list_l(z_n, z_mt_n);
        z_mt_n.program_c = 'T';
        z_n.lang_system_s = "EN"; z_n.system_s = "SYS"; z_n.job_s = "ZTST500101"; z_n.hh_s = "06"; z_n.mm_s = "30";
    }

    public int client_i(string proc_si, string name_si, string data_si) {
        return z_mt_n.socket_n.client(proc_si, name_si, data_si, z_n, z_mt_n);
    }

    byte[] data_yx(int seed_i) {
        byte[] data_yx = new byte[3000];
        new System.Random(seed_i).NextBytes(data_yx);
        return data_yx;
    }

    [Fact]
    public void get_brings_the_stored_file_byte_for_byte() {
        Directory.CreateDirectory(f_n.path_s("PAY_TEST"));
        File.WriteAllBytes(f_n.path_s("PAY_TEST", "get.bin"), data_yx(1));
        Assert.Equal(0, client_i("SERVER_GET", "PAY", "get.bin"));
        Assert.Equal(data_yx(1), File.ReadAllBytes(z_n.get_tmp_path_s(z_n.dir_s) + "get.bin"));

        Assert.Equal(5, client_i("SERVER_GET", "PAY", "missing.bin"));
        Assert.Contains("missing.bin", z_n.err_s);
    }

    [Fact]
    public void put_stores_the_file_in_the_service_tmp() {
        File.WriteAllBytes(z_n.get_tmp_path_s(z_n.dir_s) + "put.bin", data_yx(2));
        Assert.Equal(0, client_i("SERVER_PUT", "TMP", "put.bin"));
        Assert.Equal(data_yx(2), File.ReadAllBytes(f_n.path_s("TMP", "TIME", "put.bin")));
    }

    [Fact]
    public void bat_runs_the_batch_with_the_step_and_its_arguments() {
        File.WriteAllText(f_n.path_s("BIN", "echo3.sh"), "echo \"$@\" > \"$I_DRIVE/I/bat3.txt\"\n");
        Assert.Equal(0, client_i("SERVER_BAT", "echo3", "a1 a2"));
        Assert.Equal("I21 EN TEST SYS ZZZZ__OTZTST5001010630 a1 a2\n", File.ReadAllText(f_n.path_s("bat3.txt")));
        Assert.Equal(5, client_i("SERVER_BAT", "nobat", ""));
        Assert.StartsWith("not found(", z_n.err_s);
    }
}

// A time job running SERVER_GET (system SCKT on PostgreSQL, made by setup/postgresql.sh), with the service up and down.
public class socket_time_job_tests : IClassFixture<service_fixture> {
    service_fixture f_n;
    public socket_time_job_tests(service_fixture f_ni) { f_n = f_ni; }

    static string run_s(string file_s, string arg_s, string drive_s, string in_s = null) {
        System.Diagnostics.ProcessStartInfo info_n = new System.Diagnostics.ProcessStartInfo(file_s, arg_s);
        info_n.UseShellExecute = false;
        info_n.RedirectStandardOutput = info_n.RedirectStandardError = info_n.RedirectStandardInput = true;
        info_n.EnvironmentVariables["I_DRIVE"] = drive_s;
        using (System.Diagnostics.Process process_n = System.Diagnostics.Process.Start(info_n)) {
            process_n.StandardInput.Write(in_s ?? "");
            process_n.StandardInput.Close();
            string out_s = process_n.StandardOutput.ReadToEnd() + process_n.StandardError.ReadToEnd();
            process_n.WaitForExit();
            Assert.True(0 == process_n.ExitCode, out_s);
        }
        return drive_s + "/I/TMP/TIME/";
    }

    // One step SCKT500101: =SERVER_GET{PAY}{get.bin}; run as the group SCKT5001 in TEST; gives the TIME folder.
    public static string time_job_s(string drive_s, [System.Runtime.CompilerServices.CallerFilePath] string test_s = "") {
        string bin_s = Path.GetDirectoryName(new System.Uri(typeof(ixtime_l).Assembly.CodeBase).LocalPath);
        Directory.CreateDirectory(drive_s + "/I/BIN");
        run_s("env", "I_SYSTEM=SCKT I_DB_HOST=" + new ii_z_l("TIME").server_name_s + " IXTIME_EXE=" + bin_s + "/ixtime.exe bash "
            + Path.GetDirectoryName(test_s) + "/../setup/postgresql.sh", drive_s);
        run_s("runuser", "-u postgres -- psql -X -q -v ON_ERROR_STOP=1 -d i_sckt", drive_s,
            "DELETE FROM i_sckt_r_m_zzzz.ZZZZZZ_I_MENU_TABLE WHERE ZZZZZZ_MENU0='SCKT';"
            + "INSERT INTO i_sckt_r_m_zzzz.ZZZZZZ_I_MENU_TABLE(ZZZZZZ_LANG,ZZZZZZ_MENU0,ZZZZZZ_MENU1,ZZZZZZ_MENU2,ZZZZZZ_MENU3,"
            + "ZZZZZZ_MENU,ZZZZZZ_TEST,ZZZZZZ_PERMISSION,ZZZZZZ_SECURITY,ZZZZZZ_PROGRAM_KIND) VALUES ('EN','SCKT','50','01','01','GET',' ','ZZZZ',' ','INPUT');"
            + "DELETE FROM i_sckt_r_m_zzzz.ZZZZZZ_I_PROGRAM_TABLE WHERE ZZZZZZ_JOB='SCKT500101';"
            + "INSERT INTO i_sckt_r_m_zzzz.ZZZZZZ_I_PROGRAM_TABLE(ZZZZZZ_JOB,ZZZZZZ_SEQ,ZZZZZZ_PROGRAM) VALUES ('SCKT500101',10,'=SERVER_GET{PAY}{get.bin};');");
        return run_s("mono", bin_s + "/ixtime.exe EN 30 600 TEST SCKT - 06 30 SCKT5001 ALL -", drive_s);
    }

    [Fact]
    public void server_get_in_a_time_job_brings_the_file() {
        Directory.CreateDirectory(f_n.path_s("PAY_TEST"));
        File.WriteAllBytes(f_n.path_s("PAY_TEST", "get.bin"), new byte[] { 1, 2, 3, 0, 255 });
        Assert.Equal(new byte[] { 1, 2, 3, 0, 255 }, File.ReadAllBytes(time_job_s(f_n.drive_s) + "get.bin"));
    }
}
