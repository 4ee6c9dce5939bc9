using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The time-job runner started as a process (mono ixtime.exe) from the test folder (CodeBase: not
// the shadow copy), on a drive of its own.
public class ixtime_tests {
    static string run_s(params string[] arg_sx) {
        string drive_s = Path.Combine(Path.GetTempPath(), "ii_time_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(drive_s, "I", "BIN"));
        Directory.CreateDirectory(Path.Combine(drive_s, "I", "TMP"));
        string exe_s = Path.Combine(Path.GetDirectoryName(new Uri(typeof(ixtime_l).Assembly.CodeBase).LocalPath), "ixtime.exe");
        ProcessStartInfo info_n = new ProcessStartInfo("mono", exe_s + " " + string.Join(" ", arg_sx));
        info_n.UseShellExecute = false;
        info_n.RedirectStandardError = info_n.RedirectStandardOutput = true;
        info_n.EnvironmentVariables["I_DRIVE"] = drive_s;
        using (Process process_n = Process.Start(info_n)) {
            string out_s = process_n.StandardOutput.ReadToEnd() + process_n.StandardError.ReadToEnd();
            process_n.WaitForExit();
            Assert.True(0 == process_n.ExitCode, out_s);
        }
        return Path.Combine(drive_s, "I", "TMP");
    }

    [Fact]
    public void version_version_writes_the_version_file() {
        Assert.Equal(ii_version_l.VERSION1 + "\t" + ii_version_l.VERSION2,
            File.ReadAllText(Path.Combine(run_s("VERSION", "VERSION"), "VERSION_TIME.TXT")).Trim());
    }

    [Fact]
    public void no_arguments_ends_with_its_error() {
        Assert.Contains("ERROR(CGI)ARG. length=0", File.ReadAllText(Path.Combine(run_s(), "TIME", "ERROR_CGI.TXT")));
    }

    [Fact]
    public void a_missing_option_file_ends_with_its_error() {
        string tmp_s = run_s("JA", "30", "600", "TEST", "DEMO", "-", "10", "00", "DEMO5001", "ALL", "-");
        string err_s = File.ReadAllText(Path.Combine(tmp_s, "TIME", "ERROR_.TXT"));
        Assert.Contains(Path.Combine(Path.GetDirectoryName(tmp_s), "BIN", new ii_z_l("TIME").server_name_s + "_DEMO.I"), err_s);
    }
}
