using System;
using System.Collections;
using System.Globalization;
using System.IO;

public partial class ii_z_l {
    // (j) the machine and the program
    public string main_program_s = "", dir_s = "", os_drive_s = "", os_ver_s = "", computer_s = "",
        exe_name_s = "", exe_path_s = "", exe_param_s = "", iv_s = "I21", service_name_s = "", server_name_s = "";
    public char os_c = 'U';
    public readonly int BUFFER_SIZE = 1024, SERVICE_PORT_NO = 20021;
    public readonly char FRAMEWORK_C = '4';

    // The argument is the program: "TIME", "SRVC", "MENU" ...
    public ii_z_l(string main_program_si) {
        main_program_s = main_program_si;
        os_c = PlatformID.Win32NT == Environment.OSVersion.Platform ? 'W' : 'U';
        dir_s = "" + Path.DirectorySeparatorChar;
        os_drive_s = 'W' == os_c ? Path.GetPathRoot(Environment.SystemDirectory).TrimEnd('\\')
                                 : (environment_s("I_DRIVE") ?? "");
        os_ver_s = Environment.OSVersion.ToString();
        computer_s = server_name_s = upper_s(machine_name_s());
        // the service is installed as ixsrvc_l, the runner is ixtime_l
        service_name_s = "ix" + lower_s(main_program_s) + "_l";
        string[] arg_sx = Environment.GetCommandLineArgs();
        exe_name_s = (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(ii_z_l).Assembly).Location;
        exe_path_s = Path.GetDirectoryName(exe_name_s) + dir_s;
        // the parameter after the language, which process_i passes again
        exe_param_s = 2 < count(arg_sx) ? arg_sx[2] : "";
    }

    // (a) strings and arrays
    public bool equal_b(string s_si, params string[] s_sxi) {
        if (null == s_si) return false;
        foreach (string s in s_sxi) if (s_si == s) return true;
        return false;
    }
    public bool equal_b(char c_ci, params char[] c_cxi) {
        foreach (char c in c_cxi) if (c_ci == c) return true;
        return false;
    }
    public bool equal_b(int i_ii, params int[] i_ixi) {
        foreach (int i in i_ixi) if (i_ii == i) return true;
        return false;
    }

    // Out of range gives "" or the rest of the text, never an error.
    public string substring_s(string s_si, int start_ii, int length_ii = int.MaxValue) {
        if (null == s_si) return "";
        if (0 > start_ii) start_ii = 0;
        if (start_ii >= s_si.Length || 0 >= length_ii) return "";
        return s_si.Substring(start_ii, Math.Min(length_ii, s_si.Length - start_ii));
    }
    public char get_c(string s_si, int i_ii) {
        return (null == s_si || 0 > i_ii || i_ii >= s_si.Length) ? '\0' : s_si[i_ii];
    }
    public int count(ArrayList a_ai) { return null == a_ai ? 0 : a_ai.Count; }
    public int count(string[] s_sxi) { return null == s_sxi ? 0 : s_sxi.Length; }
    public int length(string s_si) { return null == s_si ? 0 : s_si.Length; }
    public int length(byte[] s_yxi) { return null == s_yxi ? 0 : s_yxi.Length; }
    public bool starts_with_b(string s_si, string head_si) {
        return null != s_si && null != head_si && s_si.StartsWith(head_si, StringComparison.Ordinal);
    }
    public string trim_s(string s_si) { return null == s_si ? "" : s_si.Trim(); }
    public string upper_s(string s_si) { return null == s_si ? "" : s_si.ToUpperInvariant(); }
    public string lower_s(string s_si) { return null == s_si ? "" : s_si.ToLowerInvariant(); }
    public string replace_s(string s_si, string old_si, string new_si) {
        if (null == s_si) return "";
        return 0 == length(old_si) ? s_si : s_si.Replace(old_si, new_si ?? "");
    }
    public string replace_s(string s_si, char old_ci, char new_ci) {
        return null == s_si ? "" : s_si.Replace(old_ci, new_ci);
    }
    public string[] split_sx(string s_si, char c_ci) { return (s_si ?? "").Split(c_ci); }

    // (b) conversion
    public System.Text.Encoding Encoding_n(string encoding_si) {
        try {
            return equal_b(trim_s(encoding_si), "") ? System.Text.Encoding.Default
                                                    : System.Text.Encoding.GetEncoding(trim_s(encoding_si));
        } catch (Exception) {
            return null;
        }
    }
    public string to_utf8_s(byte[] s_yxi, int start_ii, int count_ii) {
        return 0 >= count_ii ? "" : System.Text.Encoding.UTF8.GetString(s_yxi, start_ii, count_ii);
    }
    public byte[] to_utf8_yx(string s_si) { return System.Text.Encoding.UTF8.GetBytes(s_si ?? ""); }

    // (c) date and time: date_time_s(..., 0) is the 17-character stamp yyyyMMddHHmmssfff
    public string date_time_now_s() {
        return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }
    public string date_time_s(DateTime DateTime_ni, int mode_ii) {
        return DateTime_ni.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
    }
    public string date_time_s(string s_si, int mode_ii) {
        DateTime DateTime_n;
        return DateTime.TryParse(s_si, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime_n)
            ? date_time_s(DateTime_n, mode_ii) : "";
    }
    // "HHmmss" one second earlier; 000000 gives 235959.
    public string before_one_sec_s(string hhmmss_si) {
        DateTime DateTime_n;
        if (!DateTime.TryParseExact(hhmmss_si, "HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime_n))
            return hhmmss_si;
        return DateTime_n.AddSeconds(-1).ToString("HHmmss", CultureInfo.InvariantCulture);
    }

    // (d) files, paths, processes
    public string environment_s(string name_si) { return Environment.GetEnvironmentVariable(name_si); }
    public string machine_name_s() { return Environment.MachineName; }
    public void sleep_v(int milli_ii) { System.Threading.Thread.Sleep(milli_ii); }

    // The installation root <drive>/I, without a separator at the end.
    public string server_file_path_s() { return os_drive_s + dir_s + "I"; }
    // The root of the SHARE names, which have no _REAL/_TEST folder of their own.
    public string server_i_file_path_s() { return server_file_path_s(); }
    public string get_bin_path_s() { return server_file_path_s() + dir_s + "BIN" + dir_s; }

    // The temporary folder of a program (made when missing) followed by tail_si; null when it can't be made.
    public string get_tmp_path_s(string tail_si, string program_si = null) {
        string path_s = server_file_path_s() + dir_s + "TMP" + dir_s + (program_si ?? main_program_s);
        try {
            Directory.CreateDirectory(path_s);
        } catch (Exception e) {
            err_s = message_s(e);
            return null;
        }
        return path_s + tail_si;
    }

    public void log_file_v(int level_ii, string message_si, string file_si) {
        string path_s = get_tmp_path_s(dir_s);
        if (null == path_s) return;
        lock (this) {
            try {
                File.AppendAllText(path_s + file_si, date_time_s(date_time_now_s(), 0) + " " + level_ii + " "
                    + message_si + Environment.NewLine);
            } catch (Exception) {
            }
        }
    }

    // false when the text holds "..", so that no path can leave its folder.
    public bool dot_dot_check_b(string s_si) {
        if (-1 == (s_si ?? "").IndexOf("..", StringComparison.Ordinal)) return true;
        err_s = "../ found(" + s_si + ")";
        return false;
    }

    public bool delete_file_b(string file_si, string err_si) {
        try {
            File.Delete(file_si);
        } catch (Exception e) {
            err_s = err_si + message_s(e);
            return false;
        }
        return true;
    }

    // Runs <name>.BAT (cmd.exe) or <name>.sh (/bin/sh) from the BIN folder; command_si is the name
    // and its arguments. The output goes to <work>.TXT in the TIME temporary folder, which
    // SERVER_GET TMP can fetch.
    public int server_bat(string work_si, string command_si) {
        int i = (command_si ?? "").IndexOf(' ');
        string name_s = -1 == i ? command_si : substring_s(command_si, 0, i),
            arg_s = -1 == i ? "" : substring_s(command_si, i + 1);
        string bat_s = get_bin_path_s() + name_s + ('W' == os_c ? ".BAT" : ".sh");
        if (!File.Exists(bat_s)) {
            err_s = "not found(" + bat_s + ")";
            return 5;
        }
        string out_s = get_tmp_path_s(dir_s, "TIME");
        return run('W' == os_c ? "cmd.exe" : "/bin/sh",
            ('W' == os_c ? "/c \"\"" + bat_s + "\" " : "'" + bat_s + "' ") + arg_s, true,
            null == out_s ? null : out_s + work_si + ".TXT");
    }

    // Starts file_si with args_si; waits for its end when wait_bi. 0 = OK, 5 = error in err_s.
    int run(string file_si, string args_si, bool wait_bi, string out_si) {
        try {
            System.Diagnostics.ProcessStartInfo info_n = new System.Diagnostics.ProcessStartInfo(file_si, args_si);
            info_n.UseShellExecute = false;
            info_n.RedirectStandardOutput = info_n.RedirectStandardError = wait_bi;
            using (System.Diagnostics.Process process_n = System.Diagnostics.Process.Start(info_n)) {
                if (!wait_bi) return 0;
                System.Threading.Tasks.Task<string> out_n = process_n.StandardOutput.ReadToEndAsync();
                string error_s = process_n.StandardError.ReadToEnd();
                process_n.WaitForExit();
                if (null != out_si) File.WriteAllText(out_si, out_n.Result + error_s);
                if (0 == process_n.ExitCode) return 0;
                err_s = "rc=" + process_n.ExitCode + " " + trim_s(error_s);
                return 5;
            }
        } catch (Exception e) {
            err_s = file_si + " " + message_s(e);
            return 5;
        }
    }

    // Part 2 holds these; here only so that the service builds on its own.
    public string err_s = "", lang_system_s = "", setup_s = "", system_s = "", test_s = "";
    public string message_s(Exception e) { return e.Message; }
}
