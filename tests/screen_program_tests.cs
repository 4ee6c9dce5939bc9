using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

// Xvfb of each test's own, in which menu_n starts the screen program ixmenu.exe on a fresh drive
// holding the fixture's option file, in a UTF-8 locale as the README starts it; Dispose ends both.
// X's input method takes its Compose table from the drive's file Compose (compose_s).
public abstract class screen_host_l : IDisposable {
    protected ixtime_db_fixture f_n;
    protected string compose_s;
    Process x_n;
    string display_s;
    System.Collections.Generic.List<Process> menu_a = new System.Collections.Generic.List<Process>();

    protected screen_host_l(ixtime_db_fixture f_ni) {
        f_n = f_ni;
        f_n.run_s(new[] { "VERSION", "VERSION" });    // a fresh drive holding the option file
        compose_s = Path.Combine(f_n.drive_s, "Compose");
        x_n = start_n("Xvfb", "-displayfd 1 -screen 0 1024x768x24 -nolisten tcp", true);
        display_s = ":" + x_n.StandardOutput.ReadLine();
    }

    public void Dispose() {
        foreach (Process p_n in menu_a) if (!p_n.HasExited) p_n.Kill();
        x_n.Kill();
    }

    protected Process start_n(string file_si, string arg_si, bool out_bi = false) {
        ProcessStartInfo info_n = new ProcessStartInfo(file_si, arg_si);
        info_n.UseShellExecute = false;
        info_n.RedirectStandardOutput = out_bi;
        info_n.EnvironmentVariables["I_DRIVE"] = f_n.drive_s;
        info_n.EnvironmentVariables["LANG"] = "C.UTF-8";
        info_n.EnvironmentVariables["XCOMPOSEFILE"] = compose_s;
        if (null != display_s) info_n.EnvironmentVariables["DISPLAY"] = display_s;
        return Process.Start(info_n);
    }

    // mono ixmenu.exe with the arguments process_i gives a job: lang, timeout, option file, job, TEST,
    // then the NAME=value pairs of arg_si.
    protected Process menu_n(string job_si, string arg_si = "") {
        string bin_s = Path.GetDirectoryName(new Uri(typeof(ixtime_l).Assembly.CodeBase).LocalPath);
        menu_a.Add(start_n("mono", Path.Combine(bin_s, "ixmenu.exe") + " EN 30 "
            + Path.GetFileName(Directory.GetFiles(Path.Combine(f_n.drive_s, "I", "BIN"), "*.I")[0]) + " " + job_si + " TEST" + arg_si));
        return menu_a[menu_a.Count - 1];
    }
}

// The screen program on the samples of setup/pg_screen.sql (TEST run), with keys that xdotool
// sends to its window.
public class screen_program_tests : screen_host_l, IClassFixture<ixtime_db_fixture> {
    static readonly string customer_s = ixtime_db_fixture.test_s + "_CUSTOMER";

    public screen_program_tests(ixtime_db_fixture f_ni) : base(f_ni) {
        f_n.sql_s("DELETE FROM " + customer_s + "_TABLE WHERE CUSTNO IN('C00055','C00088')");
        f_n.sql_s("DELETE FROM " + customer_s + "_LOG_TABLE WHERE CUSTNO='C00088'");
        f_n.sql_s("UPDATE " + ixtime_db_fixture.m_s + "_I_SECURITY_TABLE SET ZZZZZZ_ERROR_COUNT=0");
    }

    // Keys for the window of job_si, once it is there and has started: key names (Tab, shift+Tab,
    // Return ...) and "=text" for the characters of a text.
    void keys_v(string job_si, string keys_si) {
        string s = "";
        foreach (string t in keys_si.Split(' '))
            s += " " + (t.StartsWith("=") ? string.Join(" ", Array.ConvertAll(t.Substring(1).ToCharArray(), c => c.ToString())) : t);
        Process p_n = start_n("xdotool", "search --sync --onlyvisible --name " + job_si + " windowfocus --sync sleep 2 key --delay 60" + s);
        Assert.True(p_n.WaitForExit(60000) && 0 == p_n.ExitCode, "xdotool" + s);
    }

    // Waits until the SQL reads want_si.
    void wait_v(string want_si, string sql_si) {
        string s = null;
        for (int i = 0; 40 > i && want_si != (s = f_n.sql_s(sql_si)); i++) Thread.Sleep(500);
        string trace_s = Path.Combine(f_n.drive_s, "I", "TMP", "MENU", "_TRACE.TXT");
        Assert.True(want_si == s, s + "\n" + (File.Exists(trace_s) ? File.ReadAllText(trace_s) : ""));
    }

    const string sign_in_s = "=DEMO Tab =demo Return ";
    static readonly string errors_s = "SELECT ZZZZZZ_ERROR_COUNT FROM " + ixtime_db_fixture.m_s + "_I_SECURITY_TABLE WHERE ZZZZZZ_PERSON='DEMO'";

    [Fact]
    public void the_menu_starts_a_job_whose_sign_in_refuses_a_wrong_password() {
        Process menu_n = this.menu_n("DEMO600100");
        keys_v("DEMO600100", "=01 Return");
        keys_v("DEMO600101", "=DEMO Tab =wrong Return");
        wait_v("1", errors_s);
        keys_v("DEMO600101", "Tab =demo Return");
        wait_v("0", errors_s);
        keys_v("DEMO600101", "Escape");
        keys_v("DEMO600100", "Escape");
        Assert.True(menu_n.WaitForExit(20000) && 0 == menu_n.ExitCode);
    }

    [Fact]
    public void keys_type_into_fields_and_move_between_them() {
        menu_n("DEMO600101");
        // A refused number, a list box choice, Shift+Tab back to it, Up to another choice, the
        // caret moved left within a field.
        keys_v("DEMO600101", sign_in_s + "=B1 Tab BackSpace BackSpace =C00055 Tab =FIRST Tab"
            + " Down Down Return =12 shift+Tab Up Tab =34 Left Left =9 Return Return");
        wait_v("C00055\tFIRST\tA\t934", "SELECT CUSTNO,CUSTNAME,RANK,CREDIT FROM " + customer_s + "_TABLE WHERE CUSTNO='C00055'");
        Assert.Contains("*?(ERROR)?*CUSTOMER NO STARTS WITH C", File.ReadAllText(Path.Combine(f_n.drive_s, "I", "TMP", "MENU", "_TRACE.TXT")));
    }

    // A name of Latin, Greek and full-width letters, typed through X's input method (Multi_key 1
    // composes it), reaches the field as Windows Forms gives its characters and is saved.
    [Fact]
    public void characters_of_any_script_reach_the_field_and_are_saved() {
        string name_s = "J\u00fcrgen \u00f1 \u03a9 \u6771\u4eac\uff21";
        File.WriteAllText(compose_s, "<Multi_key> <1> : \"" + name_s + "\"\n");
        menu_n("DEMO600101");
        keys_v("DEMO600101", sign_in_s + "=C00055 Tab Multi_key 1 Tab =B Tab =5 Return Return");
        wait_v(name_s, "SELECT CUSTNAME FROM " + customer_s + "_TABLE WHERE CUSTNO='C00055'");
    }

    // A pass that pass_menu_s did not make leaves the sign-in to the job (a wrong password is counted);
    // the sign-in of DEMO600104, a menu with one, is handed on to the job it starts (EXE_I), which
    // then saves with no second sign-in.
    [Fact]
    public void a_menus_sign_in_is_handed_on_and_a_wrong_pass_asks_again() {
        Process job_n = menu_n("DEMO600101", " ZZZZZZ_ARG_PERSON=DEMO ZZZZZZ_ARG_PERMISSION=ZZZZ ZZZZZZ_ARG_PERSON_NAME=DEMO"
            + " ZZZZZZ_ARG_SECURITY=ADMIN ZZZZZZ_ARG_PASS=NOT_A_PASS_DEMO600101");
        keys_v("DEMO600101", "=DEMO Tab =wrong Return");
        wait_v("1", errors_s);
        keys_v("DEMO600101", "Escape");
        Assert.True(job_n.WaitForExit(20000));
        menu_n("DEMO600104");
        keys_v("DEMO600104", sign_in_s + "=01 Return");
        keys_v("DEMO600101", "=C00088 Tab =HANDED Tab =A Tab =1 Return Return");
        wait_v("HANDED", "SELECT CUSTNAME FROM " + customer_s + "_TABLE WHERE CUSTNO='C00088'");
    }

    // A click on CLICK HERE of DEMO600105 (columns 38-40 of its last line, as a script without FORM
    // lines lays it out) runs the field's CLICK section: each adds one and appends it and the note.
    [Fact]
    public void a_click_runs_the_click_section_of_the_field() {
        menu_n("DEMO600105");
        // The first click comes while HELLO is still being typed: NOTE keeps it, and Tab enters it.
        keys_v("DEMO600105", "=HELLO");
        Process p_n = start_n("xdotool", "search --sync --onlyvisible --name DEMO600105 getwindowgeometry --shell", true);
        string[] geometry_sx = p_n.StandardOutput.ReadToEnd().Split('\n');
        int w = int.Parse(Array.Find(geometry_sx, t => t.StartsWith("WIDTH=")).Substring(6)),
            h = int.Parse(Array.Find(geometry_sx, t => t.StartsWith("HEIGHT=")).Substring(7));
        string file_s = Path.Combine(f_n.drive_s, "I", "TMP", "MENU", "CLICKS.TXT");
        foreach (string s in new[] { "1\t", "2\t" }) {
            if ("2\t" == s) keys_v("DEMO600105", "Tab");
            p_n = start_n("xdotool", "search --sync --onlyvisible --name DEMO600105 mousemove --window %1 " + (375 * w / 800)
                + " " + (h - 3) + " click 1");
            Assert.True(p_n.WaitForExit(30000) && 0 == p_n.ExitCode);
            for (int i = 0; 40 > i && !(File.Exists(file_s) && File.ReadAllText(file_s).Contains(s)); i++) Thread.Sleep(500);
        }
        Assert.Equal("1\t\n2\tHELLO\n", File.ReadAllText(file_s));
    }

    [Fact]
    public void the_judge_saves_a_new_record_and_updates_it() {
        Process menu_n = this.menu_n("DEMO600101");
        string row_s = "SELECT CUSTNAME,RANK,CREDIT,(SELECT COUNT(*) FROM " + customer_s + "_LOG_TABLE L WHERE L.CUSTNO=C.CUSTNO)"
            + " FROM " + customer_s + "_TABLE C WHERE CUSTNO='C00088'";
        // CREDIT 0 becomes 1000 in STOP_BEFORE; STOP_AFTER logs; the log list opens and Esc closes it.
        keys_v("DEMO600101", sign_in_s + "=C00088 Tab =NEW Tab =C Tab =0 Return Return");
        wait_v("NEW\tC\t1000\t1", row_s);
        keys_v("DEMO600101", "Escape =C00088 Tab =OLD Tab =B Tab =2500 Return Return");
        wait_v("OLD\tB\t2500\t2", row_s);
        keys_v("DEMO600101", "Escape Escape");
        Assert.True(menu_n.WaitForExit(20000) && 0 == menu_n.ExitCode);
    }
}
