using System;
using System.Diagnostics;
using System.IO;
using Xunit;

// The time-job runner started as a process (mono ixtime.exe) from the test folder (CodeBase: not
// the shadow copy), on a drive of its own.
public class ixtime_tests {
    static readonly string bin_s = Path.GetDirectoryName(new Uri(typeof(ixtime_l).Assembly.CodeBase).LocalPath);

    static string run_s(params string[] arg_sx) {
        return run_s(Path.Combine(Path.GetTempPath(), "ii_time_" + Guid.NewGuid().ToString("N")), arg_sx);
    }

    static string run_s(string drive_si, string[] arg_sx) {
        process_s(drive_si, "mono", Path.Combine(bin_s, "ixtime.exe") + " " + string.Join(" ", arg_sx));
        return Path.Combine(drive_si, "I", "TMP");
    }

    // file_si with the command line arg_si on drive_si, and the environment pairs NAME=value: its output.
    static string process_s(string drive_si, string file_si, string arg_si, params string[] env_sxi) {
        Directory.CreateDirectory(Path.Combine(drive_si, "I", "BIN"));
        Directory.CreateDirectory(Path.Combine(drive_si, "I", "TMP"));
        ProcessStartInfo info_n = new ProcessStartInfo(file_si, arg_si);
        info_n.UseShellExecute = false;
        info_n.RedirectStandardError = info_n.RedirectStandardOutput = true;
        info_n.EnvironmentVariables["I_DRIVE"] = drive_si;
        foreach (string s in env_sxi) info_n.EnvironmentVariables[s.Substring(0, s.IndexOf('='))] = s.Substring(s.IndexOf('=') + 1);
        using (Process process_n = Process.Start(info_n)) {
            string out_s = process_n.StandardOutput.ReadToEnd() + process_n.StandardError.ReadToEnd();
            process_n.WaitForExit();
            Assert.True(0 == process_n.ExitCode, out_s);
            return out_s;
        }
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

    // The setup key stays in force: setup/option_file.sh with a key that pwd64_s refuses writes no
    // option file, the runner then stops naming it, and one with a check field of no setup key too.
    [Fact]
    public void setup_with_a_refused_key_writes_no_option_file_and_the_runner_stops() {
        string drive_s = Path.Combine(Path.GetTempPath(), "ii_time_" + Guid.NewGuid().ToString("N")), dir_s = bin_s;
        while (!File.Exists(Path.Combine(dir_s, "setup", "option_file.sh"))) dir_s = Path.GetDirectoryName(dir_s);
        string out_s = process_s(drive_s, "bash", Path.Combine(dir_s, "setup", "option_file.sh") + " DEMO P15 \"\" a b",
            "I_SETUP_KEY=NOT THE KEY ISSUED", "IXTIME_EXE=" + Path.Combine(bin_s, "ixtime.exe"));
        Assert.Contains("not the one issued for the product", out_s);
        string file_s = Path.Combine(drive_s, "I", "BIN", new ii_z_l("TIME").server_name_s + "_DEMO.I");
        Assert.False(File.Exists(file_s), out_s);
        string[] arg_sx = { "JA", "30", "600", "TEST", "DEMO", "-", "10", "00", "DEMO5001", "ALL", "-" };
        Assert.Contains(file_s, File.ReadAllText(Path.Combine(run_s(drive_s, arg_sx), "TIME", "ERROR_.TXT")));
        File.WriteAllText(file_s, "JA\tSRV\tDEMO\tP15\tSETUP\t\tDEMO\t\t\t\t" + "".PadRight(15) + "32" + "".PadRight(15) + "\n");
        Assert.Contains(file_s + " Error", File.ReadAllText(Path.Combine(run_s(drive_s, arg_sx), "TIME", "ERROR_.TXT")));
    }
}
