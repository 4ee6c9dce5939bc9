using System;
using System.Collections;
using System.Windows.Forms;

// The screen program: the menu ('M', a job ending in "00") and the job screens it starts ('J').
// Arguments as process_i passes them: lang, timeout_connect, option file <SERVER>_<SYSTEM>.I, job,
// REAL or TEST, then NAME=value pairs for the job's common data.
internal class ixmenu_l {
  static ii_z_l z_n;
  static ii_z_mt_l z_mt_n;
  static ii_form_l form_n;
  static int rc = 0;
  // What a signed-in program hands on to the job it starts (ii_z_mt_l.process_i).
  static readonly string[] ARG_SX = { "ZZZZZZ_ARG_PERSON", "ZZZZZZ_ARG_PERMISSION", "ZZZZZZ_ARG_PERSON_NAME",
    "ZZZZZZ_ARG_SECURITY", "ZZZZZZ_ARG_PASS" };

  [STAThread]
  public static void Main(string[] arg_sxi) {
    menu_v(arg_sxi, new ii_z_l("MENU"));
    Environment.Exit(rc);
  }

  public static void menu_v(string[] arg_sxi, ii_z_l z_ni) {
    z_n = z_ni;
    z_mt_n = new ii_z_mt_l(z_n);
    if (ii_version_l.version_b(arg_sxi, z_n)) { return; }
    z_mt_n.common_counter_v();
    if (5 > z_n.count(arg_sxi)) { z_n.err_s = "ARG. length=" + z_n.count(arg_sxi); err_v(); return; }
    z_n.lang_s = z_n.lang_system_s = z_n.upper_s(arg_sxi[0]);
    z_n.timeout_connect = z_n.to_int(arg_sxi[1], '+', 30, 0);
    if (!z_mt_n.option_b(arg_sxi[2])) { err_v(); return; }
    z_n.job_s = z_n.upper_s(arg_sxi[3]);
    z_n.test_s = z_n.equal_b(z_n.upper_s(arg_sxi[4]), "REAL") ? "REAL" : "TEST";
    ii_zz_l name_n = new ii_zz_l(), value_n = new ii_zz_l();
    string[] pass_sx = { "", "", "", "", "" };
    for (int i = 5; z_n.count(arg_sxi) > i; i++) {
      if (z_mt_n.name_value_b(name_n, value_n, arg_sxi[i])) {
        z_mt_n.common_set_data_n(name_n.s, value_n.s);
        int arg_i = z_n.index(ARG_SX, name_n.s);
        if (-1 != arg_i) { pass_sx[arg_i] = value_n.s; }
      }
    }
    form_n = new ii_form_l(z_n, z_mt_n);
    form_n.KeyDown += key_down_v;
    form_n.KeyPress += key_press_v;
    form_n.MouseClick += click_v;
    z_mt_n.program_list_n = new ii_program_list_l(z_n, z_mt_n);
    z_mt_n.program_c = z_n.ends_with_b(z_n.job_s, "00") ? 'M' : 'J';
    // The screen's texts are the _ETC_TABLE rows ZZZZZZ_<lang>, in the order of their KEY2.
    ArrayList a = new ArrayList();
    if (!z_mt_n.program_n.read_etc_b() || 0 != z_mt_n.sql_n.select_etc(a, z_n.lang_s)) { err_v(); return; }
    foreach (ii_data_l data_n in a) { z_n.add_v(z_n.lang_a, data_n.data_s); }
    // Sign-in: PERSON after its prompt at (2,4), PASSWORD (shown as '*') after its prompt.
    z_n.add_v(z_n.security_a, new ii_data_l("PERSON", "", " ", 2, 4 + z_mt_n.txt_person_cnt, 8, 8, 0, z_n));
    z_n.add_v(z_n.security_a, new ii_data_l("PASSWORD", "", " ", 2, 14 + z_mt_n.txt_person_cnt + z_mt_n.txt_password_cnt, 10, 10, 0, z_n));
    ((ii_data_l)z_n.get_n(z_n.security_a, 1)).type2_c = '*';
    if (!z_n.equal_b(pass_sx[3], "")) { pass_v(pass_sx); }
    if (!z_mt_n.read_program_b()) { err_v(); return; }
    z_n.title_s = z_n.job_name_s;
    // SEND's messages come to this computer's port SERVICE_PORT_NO+1, taken by one program at a time.
    if (!z_mt_n.socket_n.receive_b(z_n)) { z_mt_n.trace_v(0, z_n.err_s); }
    form_n.Shown += shown_v;
    Application.Run(form_n);
  }

  // The sign-in handed on: person, permission, name, security and a pass that pass_menu_s made from
  // the sender's time (HHmmss) and this job. A pass of the last 10 seconds signs the person in as
  // of today (pass_date_s), so that the job asks no second time; any other leaves the sign-in as it is.
  static void pass_v(string[] pass_sxi) {
    string person_s = z_n.person_s, permission_s = z_n.person_permission_s, date_s = z_mt_n.pass_date_s;
    string now_s = z_n.date_time_s(z_n.date_time_now_s(), 0), time_s = z_n.substring_s(now_s, 8, 6);
    z_n.person_s = pass_sxi[0];
    z_n.person_permission_s = pass_sxi[1];
    z_mt_n.pass_date_s = z_n.substring_s(now_s, 0, 8);
    for (int i = 0; 10 > i; time_s = z_n.before_one_sec_s(time_s), i++) {
      if (z_n.equal_b(z_n.trim_s(z_mt_n.pass_menu_s(pass_sxi[3], time_s) + z_n.job_s), pass_sxi[4])) {
        z_n.person_name_s = pass_sxi[2];
        z_n.person_security_s = pass_sxi[3];
        ((ii_data_l)z_n.get_n(z_n.security_a, 0)).data_s = z_n.person_s;
        return;
      }
    }
    z_n.person_s = person_s;
    z_n.person_permission_s = permission_s;
    z_mt_n.pass_date_s = date_s;
  }

  // The window is up: the first program starts, and messages are looked for every 300 ms.
  static void shown_v(object o_ni, EventArgs e_ni) {
    if (!z_mt_n.program_n.fetch_b()) { err_v(); form_n.fin_v(); return; }
    host_v();
    Timer timer_n = new Timer();
    timer_n.Interval = 300;
    timer_n.Tick += receive_v;
    timer_n.Start();
  }

  // Keys go to the list box while it is shown, else to the field's editor; a key that ends the
  // field goes on to main_v.
  static void key_down_v(object o_ni, KeyEventArgs e_ni) {
    ii_program_l program_n = z_mt_n.program_n;
    if (null == program_n) { return; }
    e_ni.Handled = true;
    if (0 != z_mt_n.listbox_n.sw ? z_mt_n.listbox_n.key_down_b(e_ni.KeyData)
        : 0 == program_n.keyboard_n.key_down_v(e_ni.KeyCode, e_ni.Shift, e_ni.Control)) {
      program_n.main_v(e_ni.KeyCode, e_ni.Shift, 1);
      host_v();
    }
  }

  // The character a key typed, whatever the layout or input method, goes to the list box while it
  // is shown, else to the field's editor.
  static void key_press_v(object o_ni, KeyPressEventArgs e_ni) {
    ii_program_l program_n = z_mt_n.program_n;
    if (null == program_n) { return; }
    e_ni.Handled = true;
    if (0 != z_mt_n.listbox_n.sw) { z_mt_n.listbox_n.key_press_v(e_ni.KeyChar); }
    else { program_n.keyboard_n.key_press_v(e_ni.KeyChar); }
  }

  // A click on a field of the page whose data has a CLICK section runs that section, the field
  // (mouse_paint_n) drawn again after it; what it leaves goes on as after a key, through main_v and
  // host_v. The field being typed in keeps its typing and caret (main_v's sw_ii 2), unless it is
  // the one clicked: that one is entered again with what the section left in it.
  static void click_v(object o_ni, MouseEventArgs e_ni) {
    ii_program_l program_n = z_mt_n.program_n;
    if (null == program_n || 0 != z_mt_n.listbox_n.sw) { return; }
    ii_data_l data_n = form_n.click_data_n(e_ni.X, e_ni.Y);
    if (null == data_n) { return; }
    z_mt_n.mouse_paint_n = data_n;
    program_n.section_n.section("CLICK", data_n, 0);
    program_n.display_v(2, data_n, program_n.now_kind_s);
    if (z_n.SW_ABORT != z_mt_n.sw_err && -1 == z_n.sw_program) {
      program_n.main_v(Keys.None, false, data_n == program_n.keyboard_n.data_n ? 0 : 2);
    }
    host_v();
  }

  // A message that has arrived (receive_sw_s) ends the field whose section waits in RECEIVE{} or
  // RECEIVE_BEEP{}, as Return would: the section runs with its _RECEIVE values and clears it.
  static void receive_v(object o_ni, EventArgs e_ni) {
    ii_program_l program_n = z_mt_n.program_n;
    if (null == program_n || null == program_n.now_n || z_n.equal_b(z_n.receive_sw_s, "") || 0 != z_mt_n.listbox_n.sw) { return; }
    foreach (string s in z_n.split_sx(program_n.now_n.section1_s + program_n.now_n.section2_s, ';')) {
      if (z_n.equal_b(z_n.trim_s(s), "RECEIVE{}", "RECEIVE_BEEP{}")) { key_down_v(form_n, new KeyEventArgs(Keys.Return)); return; }
    }
  }

  // After each call into the program: an abort closes the screen, sw_program -2 opens the next
  // PROGRAM block, 0 and up closes programs down to that many and takes back the one left.
  static void host_v() {
    for (;;) {
      if (z_n.SW_ABORT == z_mt_n.sw_err) { err_v(); form_n.fin_v(); return; }
      if (-2 == z_n.sw_program) {
        z_mt_n.program_list_n.add_last_v();
        if (!z_mt_n.program_n.fetch_b()) { err_v(); form_n.fin_v(); return; }
        continue;
      }
      if (0 > z_n.sw_program) { return; }
      int i = z_n.sw_program;
      z_n.sw_program = -1;
      while (z_n.count(z_mt_n.program_list_n.a) > i) { z_mt_n.program_list_n.del_last_v(); }
      if (null == z_mt_n.program_n) { form_n.fin_v(); return; }
      form_n.resize_v(0);
      z_mt_n.title_bar_v();
      // A program left by a jump goes on with its section; one that finished starts again.
      if (0 < z_mt_n.program_n.modori_prog) { z_mt_n.program_n.main_v(Keys.None, false, 0); }
      else { z_mt_n.program_n.begin2_v(); }
    }
  }

  // The error goes to ERROR_<job>.TXT in the temporary folder, as ixtime_l writes it.
  static void err_v() {
    rc = 9;
    string s = z_n.set_form_length_s(z_n.err_s + " " + z_n.err2_s + " " + z_n.err3_s, 200);
    z_mt_n.trace_v(1, "(ERROR):" + s);
    z_n.log_file_v(0, "ERROR(" + z_n.job_s + ")" + s, "ERROR_" + z_n.job_s + ".TXT");
    Console.Error.WriteLine(s);
  }
}
