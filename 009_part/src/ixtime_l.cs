/*
 * Runs one scheduled job, or a run of consecutive jobs, either from the command line or as a CGI
 * request. Main hands the arguments to time_v. It fills the shared ii_z_l and ii_z_mt_l objects
 * with language, timeouts, test mode, system, time and a ten-character job code. It then queries
 * the menu table and runs each matching job's BEGIN section, logging START and STOP around it. The
 * static fields carry the state that the err_v, err9_v, err99_v and fin_v exit paths read.
 * ii_cgi_l parses the request and wraps the output in an HTML page, and ii_data_l describes one
 * field with its lengths and checks.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
internal class ixtime_l {
  /// <summary>
  /// Shared index, used both for the job argument's length and for stepping through query rows.
  /// </summary>
  static int i = 0;
  /// <summary>
  /// Set to 9 only by argument and setup failures; err99_v writes the error log file only when it
  /// is non-zero, so failures ending through err_v leave no such file.
  /// </summary>
  static int rc = 0;
  /// <summary>
  /// True once a menu3 part is known; it switches the menu query from "&gt; '00'" to a comparison
  /// on that part.
  /// </summary>
  static bool sw_menu3_b = false;
  /// <summary>
  /// Flat list of menu query results: each row adds two entries, menu3 then the job name, so it is
  /// walked in steps of two.
  /// </summary>
  static ArrayList menu_a = new ArrayList();
  static ArrayList time_a = new ArrayList();
  static ii_z_l z_n;
  static ii_z_mt_l z_mt_n;
  /// <summary>
  /// jobg_s keeps the whole job code so job_s can be restored after the loop; step_s is the prefix
  /// placed before "=" on menu3.
  /// </summary>
  static string work_s,jobg_s="" ,step_s="";
  /// <summary>
  /// Placeholders kept when the job argument is too short; opt_s defaults to running every job from
  /// the start.
  /// </summary>
  static string menu0_s="????" ,menu1_s="??" ,menu2_s="??" ,menu3_s="  "
   ,opt_s="ALL";
  /// <summary>
  /// end_s and net_send_s turn to "ERROR" in err_v, and fin_v reads them; a non-empty client_s
  /// means a message is sent.
  /// </summary>
  static string end_s=" " ,client_s="";
  static string net_send_s="End" ,time_job_s="??-??", w_err_s="";

  public ixtime_l() { }
  public static void Main(string[] arg_sxi) {
    time_v(    arg_sxi,    new ii_z_l("TIME"));
  }
  /// <summary>
  /// Argument positions: 0 language, 1 connect timeout, 2 SQL timeout, 3 REAL or test, 4 system, 6
  /// hour, 7 minute, 8 job code or "/", 9 option, 10 client with one leading character. Position 5
  /// is not read. With fewer than two arguments the CGI branch runs first.
  /// </summary>
  public static void time_v(
    string[] arg_sxi,
    ii_z_l z_ni       ) {
    z_n         = z_ni;
    z_mt_n      = new ii_z_mt_l(z_n); // require z_n
    bool begin_b = true;

   // Taken before anything else, so that the END and ERROR messages can report when the group
   // began.
   z_mt_n.jobg_begin_time_s
    = z_n.date_time_s(z_n.date_time_now_s(),0);

    // return if version
    if (ii_version_l.version_b(arg_sxi,z_n)) {
      fine_v();    return;
    }
    z_n.person_s = " (TIME)";

    z_mt_n.common_counter_v();

    // Fewer than two arguments means a CGI call; exactly one argument is the system name, and that
    // system's option file must exist.
    if (2 <= z_n.count(arg_sxi)) {} // Skip --------------------
    else { // ------------------------------
    z_n.job_s  = "CGI";

      if (z_n.count(arg_sxi) == 1) {
        z_n.system_s = arg_sxi[0];
        if (!z_mt_n.option_b(z_n.server_name_s+"_"+z_n.system_s+".I")) {
          rc = 9;    err9_v();    return;
        }
      }

    if (z_n.count(arg_sxi) == 0) {
      z_n.err_s = "ARG. length=0"; rc = 9;    err9_v();    return;
    }
    // A non-empty PATH_INFO starts the CGI page and takes the job from the path and form data;
    // when it is empty, the run falls through with job_s still "CGI".
    string path_info_s = z_n.environment_s("PATH_INFO");
    if (path_info_s == null) {path_info_s = "";}
    if (!z_n.equal_b(path_info_s ,"")) {
      z_mt_n.cgi_n = new ii_cgi_l(z_n,z_mt_n);
      if (!z_mt_n.cgi_n.begin_b(path_info_s,arg_sxi)) {
        fin_v();    return;}
    }

    } // --------------------
    z_mt_n.program_list_n = new ii_program_list_l(z_n,z_mt_n);
    z_mt_n.program_c = 'T';

    // Language comes from argument 0 only outside CGI; in CGI it comes from the path.
    if (!(z_n.sw_cgi == 0
       && 0 < z_n.count(arg_sxi))) {} // Skip --------------------
    else { // arg-------------------
    z_n.lang_s = z_n.lang_system_s = z_n.upper_s(arg_sxi[0]);
    } // arg------------------
    if (!(1 < z_n.count(arg_sxi))) {} // Skip --------------------
    else { // ------------------------------
    z_n.timeout_connect = z_n.to_int(arg_sxi[1],'+',30 ,0);
    } // --------------------
    if (!(2 < z_n.count(arg_sxi))) {} // Skip --------------------
    else { // ------------------------------
    z_n.timeout_sql = z_n.to_int(arg_sxi[2],'+',600 ,0);
    } // --------------------
    if (!(3 < z_n.count(arg_sxi))) {} // Skip --------------------
    else { // ------------------------------
    z_n.test_s = z_n.upper_s(arg_sxi[3]);
    } // --------------------
    // Anything other than REAL, including a missing argument, runs in test mode.
    if (!z_n.equal_b(z_n.test_s ,"REAL")) {z_n.test_s = "TEST";}
    if (!(4 < z_n.count(arg_sxi))) {} // Skip --------------------
    else { // ------------------------------
    z_n.system_s = z_n.upper_s(arg_sxi[4]);
    } // --------------------
    if (true) {
      string option_s=z_n.server_name_s+"_"+z_n.system_s+".I";
      // Outside CGI the file named server_system.I must exist; for example, server "S1" and system
      // "ABC" give "S1_ABC.I".
      if (z_n.sw_cgi == 0 && !z_mt_n.option_b(option_s)) {
        rc = 9;    err9_v();    return;
      }

    if (!(6 < z_n.count(arg_sxi))) {} // Skip --------------------
    else { // ------------------------------
    z_n.hh_s = z_n.upper_s(arg_sxi[6]);
    } // --------------------
    if (!(7 < z_n.count(arg_sxi))) {} // Skip --------------------
    else { // ------------------------------
    z_n.mm_s = z_n.upper_s(arg_sxi[7]);
    } // --------------------
    if (!(8 < z_n.count(arg_sxi))) {} // Skip --------------------
    else { // ------------------------------
    // A job of "/" is looked up in the time table by hour and minute. Exactly one uncancelled row
    // must match, and in test mode rows marked TEST also count. The first entry of the result
    // replaces the argument.
    if (z_n.equal_b(arg_sxi[8] ,"/")) {
      work_s = "SELECT "+ z_mt_n.db_n.cl_s
        +"ZZZZZZ_MENU0"+ z_mt_n.db_n.c_s
        +"ZZZZZZ_MENU1"+ z_mt_n.db_n.c_s
        +"ZZZZZZ_MENU2"+ z_mt_n.db_n.cr_s
        +" FROM "   + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_TIME_TABLE"
        +" WHERE ZZZZZZ_HH='"   + sql_s(z_n.hh_s) + "'"
        +" AND  ZZZZZZ_MIN='"   + sql_s(z_n.mm_s) + "'"
        +" AND ZZZZZZ_TEST IN(' '"
        +(!z_n.equal_b(z_n.test_s,"TEST") ? ")"
          :               ",'TEST')")
        +" AND Z_CANCEL=' '";
      if (z_mt_n.sql_n.sql_dbo_zzzz(time_a,work_s)!=0) {
        z_n.job_s = "????????";    err_v();    return;
      }
      if (z_n.db_record_cnt != 1) {
        z_n.job_s = "????????";
        z_n.err_s = "TIME ("+ z_n.hh_s +":"+ z_n.mm_s +") Error";
        err_v();    return;
      }
      arg_sxi[8] = (string)z_n.get_n(time_a,0);
    } // jobg
    // The first four characters form menu0, padded on the left with Z when shorter. For example,
    // "XY" gives "ZZXY", and "ABCD5001" gives menu0 "ABCD", menu1 "50" and menu2 "01", with menu3
    // left blank.
    i = z_n.length(arg_sxi[8]);
    if (3 < i) {menu0_s = z_n.upper_s(z_n.substring_s(arg_sxi[8]
                      ,0,4));
    } else if (i == 3) { menu0_s = "Z"  + z_n.upper_s(arg_sxi[8]);
    } else if (i == 2) { menu0_s = "ZZ" + z_n.upper_s(arg_sxi[8]);
    } else if (i == 1) { menu0_s = "ZZZ"+ z_n.upper_s(arg_sxi[8]);}
    // Each two-character part is taken only when the code is long enough to hold all of it;
    // otherwise the placeholder stays.
    if (5 < i) {menu1_s = z_n.upper_s(z_n.substring_s(arg_sxi[8],4,2));}
    if (7 < i) {menu2_s = z_n.upper_s(z_n.substring_s(arg_sxi[8],6,2));}
    if (9 < i) {
      menu3_s = z_n.upper_s(z_n.substring_s(arg_sxi[8],8,2));
      sw_menu3_b = true;
    }
    z_mt_n.jobg_job_s = arg_sxi[8];
    } // --------------------
    if (!(9 < z_n.count(arg_sxi))) {} // Skip --------------------
    else { // ------------------------------
    opt_s = z_n.upper_s(arg_sxi[9]);
    } // --------------------
    // The first character is dropped, so "/PC01" gives client "PC01" and the trace file
    // "_TRACE_PC01.TXT".
    if (!(10 < z_n.count(arg_sxi)
       && !z_n.equal_b(arg_sxi[10] ,"-","--"))) {} // Skip --------------------
    else { // ------------------------------
    client_s
      = z_n.upper_s(z_n.substring_s(arg_sxi[10],1));
    z_n.trace_file_s = "_TRACE_" + client_s+ ".TXT";
    } // --------------------
    // Outside CGI the four parts rebuild job_s. In CGI, job_s was set by job_b and is split back
    // into parts, with option ONE for REAL and TRACE otherwise.
    if (z_n.sw_cgi == 0) {
      jobg_s = z_n.job_s = menu0_s + menu1_s + menu2_s + menu3_s;
      time_job_s = z_n.hh_s+"-"+z_n.mm_s; // for err_v().
    } else {      menu0_s = z_n.substring_s(z_n.job_s ,0,4);
      menu1_s       = z_n.substring_s(z_n.job_s ,4,2);
      menu2_s       = z_n.substring_s(z_n.job_s ,6,2);
      menu3_s       = z_n.substring_s(z_n.job_s ,8,2);
      sw_menu3_b    = true;
      opt_s         = !z_n.equal_b(z_n.test_s,"TEST") ? "ONE" : "TRACE";
    }

    // A failed read ends through err9_v, so only the error log file and the page close follow.
    if (!z_mt_n.program_n.read_etc_b()) {rc = 9;    err9_v();    return;}

    if (z_n.equal_b(opt_s ,"TRACE") || z_n.equal_b(z_n.test_s,"TEST")) {
      z_n.sw_trace_s = "1";
      z_mt_n.trace_v(0,"TIME_TRACE("+ z_n.job_s +")");
    }
    // ALL and AT give ">", which with "=" makes ">=", so every job from menu3 onward runs. ONE and
    // TRACE give "=", which runs exactly one job. Any other option ends with an error message.
    if (z_n.equal_b(opt_s ,"ALL","AT")) {
      step_s = ">";
    } else if (z_n.equal_b(opt_s, "ONE", "TRACE")) {
      step_s = "";
    } else {
      if (z_n.equal_b(opt_s, "TIME", "RUN")) {
        z_n.err_s = "STATUS(" + opt_s + ") Error";
        step_s = "*";
      } else if (z_n.equal_b(opt_s, "START_TIME")) {
        z_n.err_s = "[START TIME < NOW+2]";
      } else {
        z_n.err_s = "OPTION("+ opt_s+ ") Error";
      }
      err_v();
      return;
    }

    // Compared as characters: "50" passes, while "49" is refused.
    if (z_n.get_c(menu1_s ,0) < '5') {z_n.err_s = "menu1<'50'";    err_v();    return;}

    // With no menu3 given, every row above '00' matches. TRACE drops the test filter; otherwise
    // blank rows match, plus TEST rows in test mode. Cancelled rows never match.
    work_s      = "SELECT ZZZZZZ_MENU3,ZZZZZZ_MENU FROM "
      + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
      + "_I_MENU_TABLE WHERE ZZZZZZ_LANG='"+sql_s(z_n.lang_system_s)+"'"
      +" AND ZZZZZZ_MENU0='"+ sql_s(menu0_s) +"'"
      +" AND  ZZZZZZ_MENU1='"+ sql_s(menu1_s) +"'"
      +" AND  ZZZZZZ_MENU2='"+ sql_s(menu2_s) +"'"
      +" AND  ZZZZZZ_MENU3"
      +(!sw_menu3_b
        ? ">'00'"
        : step_s +"='"+ sql_s(menu3_s) +"' ")
      +(!z_n.equal_b(opt_s,"TRACE")
        ? " AND ZZZZZZ_TEST IN(' '"
      +(!z_n.equal_b(z_n.test_s,"TEST") ? ")"
        :               ",'TEST')")     : "")
      +" AND Z_CANCEL=' '";
    // Zero rows is an error, because the loop below reads at least one pair.
    if (z_mt_n.sql_n.sql_dbo_zzzz(menu_a,work_s) != 0) {
      err_v();    return;}
    if (z_n.db_record_cnt == 0) {
      z_n.err_s = "JOB NOT FOUND("+ z_n.job_s +")";    err_v();    return;}

    // Adding one entry here lets each iteration replace the last entry with the current job.
    z_mt_n.program_list_n.add_last_v();

    // Each iteration runs one job. The code is rebuilt with the row's menu3, and the first job's
    // code and name are kept as the group start. BEGIN is sent once, and START and STOP are logged
    // around reading, fetching and running the BEGIN section. Any failure ends through err_v and
    // skips later rows.
    for (i=0; i<z_n.count(menu_a); i += 2) {
    z_mt_n.begin_time_s = z_n.date_time_s(z_n.date_time_now_s(),0);
    z_mt_n.program_list_n.del_last_v();
    z_mt_n.program_list_n.add_last_v();
    z_n.real_test_s = z_n.test_s;
    z_n.job_s      = menu0_s
              + menu1_s
              + menu2_s
              + z_n.get_n(menu_a,i); // <-menu3_s
    z_n.job_name_s = (string)z_n.get_n(menu_a,i+1);
    if (z_n.equal_b(z_mt_n.jobg_begin_job_s ,"")) {
      z_mt_n.jobg_begin_job_s = z_n.job_s;
      z_mt_n.jobg_begin_menu_s = z_n.job_name_s;
    }
    z_mt_n.update_time("RUN","");

    // Executed only the first time ----------
    if (begin_b) {
      begin_b = false;
      z_mt_n.time_send_v("",z_mt_n.jobg_job_s ,"BEGIN",opt_s);
    } // ----------
    z_mt_n.insert_time_log("",z_n.job_s,"START",z_n.job_name_s);

    if (!z_mt_n.read_program_b()) {err_v();    return;}
    if (!z_mt_n.program_n.fetch_b()) {err_v();    return;}

    if (0 != z_mt_n.program_n.section("BEGIN",z_mt_n.program_n.BEGIN)) {
      err_v();    return;}

    z_mt_n.use_job(1);
    z_mt_n.insert_time_log(z_mt_n.begin_time_s,z_n.job_s,"STOP" ,z_n.job_name_s);

    // Only ALL and AT go on to the next row.
    if (!z_n.equal_b(opt_s ,"ALL", "AT")) {break;}
    }

    // Restores the whole job code for the END message.
    z_n.job_s      = jobg_s;
    z_mt_n.update_time("","");
    z_mt_n.time_send_v(z_mt_n.jobg_begin_time_s,z_n.job_s ,"END"
    ,opt_s);
    z_n.err_s = "";    fin_v();
    } // get job
  }

  /// <summary>
  /// Doubles single quotes so the value can sit inside a quoted SQL literal; for example, O'K
  /// becomes O''K. Null is returned unchanged.
  /// </summary>
  private static string sql_s(string si) {
    return si == null ? si : si.Replace("'", "''");
  }

  /// <summary>
  /// Error exit once a job has started. It records the end time and an ERROR status with the joined
  /// messages, passed through set_form_length_s with 200. It then traces them, sends an ERROR
  /// message for the group and closes through fin_v. rc is left as it is.
  /// </summary>
  private static void err_v() {
    z_mt_n.end_time_s = z_n.date_time_s(z_n.date_time_now_s(),0);

    w_err_s = z_n.set_form_length_s(
      z_n.err_s +" "+ z_n.err2_s +" "+ z_n.err3_s,200);
    z_mt_n.update_time("ERROR", w_err_s);
    end_s       = "ERROR";
    net_send_s  = "ERROR";
    z_mt_n.trace_v(1,"(ERROR):"+w_err_s);
    z_mt_n.time_send_v(z_mt_n.jobg_begin_time_s,z_n.job_s ,"ERROR",w_err_s);
    fin_v();
  }

  /// <summary>
  /// Closing step for paths past setup. When a client is named, it builds a MSG command carrying
  /// the status, server, system, time, job and error text, and runs it only when os_c is 'W'.
  /// </summary>
  private static void fin_v() {
    if (!z_n.equal_b(client_s,"")) { // with client
      if (!z_n.equal_b(end_s,"ERROR")) {
        z_n.err_s = z_n.err2_s = z_n.err3_s = "";}
      work_s = "MSG * /SERVER:"+ client_s +" /TIME:0 (I) "
        + net_send_s +" "+ z_n.server_name_s +"/"+ z_n.system_s
        +" "+ time_job_s +"/"+ z_n.job_s +" "+ w_err_s;
      // Redirection and chaining characters of the command shell become '?', and the command is
      // then cut to 120 characters.
      work_s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.replace_s(work_s
          ,'>','?') ,'<','?') ,'|','?') ,'&','?');
      if (120 < z_n.length(work_s)) {
        work_s = z_n.substring_s(work_s,0,120);}
      if (z_n.os_c == 'W') {z_n.command(work_s);}
    }
    err99_v();
  }

  /// <summary>
  /// Error exit before any job runs: it only forms the message, skipping the status update and the
  /// sent message.
  /// </summary>
  private static void err9_v() {
    w_err_s = z_n.set_form_length_s(
      z_n.err_s +" "+ z_n.err2_s +" "+ z_n.err3_s,200);
    err99_v();
  }

  /// <summary>
  /// Writes "ERROR_&lt;job&gt;.TXT" only when rc is non-zero.
  /// </summary>
  private static void err99_v() {
    if (rc != 0) {
      z_n.log_file_v(0,"ERROR("+ z_n.job_s+ ")"+ w_err_s,
        "ERROR_"+ z_n.job_s +".TXT");}
    fine_v();
  }

  /// <summary>
  /// Closes the HTML page only when cgi_n is set.
  /// </summary>
  private static void fine_v() {
    if (z_mt_n.cgi_n != null) {z_mt_n.cgi_n.end_v();}
  }
}
/// <summary>
/// z_n.sw_cgi tracks the page: 0 nothing written, 1 head written, 2 body open, 3 closed. Each step
/// checks it, so the head, body and close each happen once.
/// </summary>
public class ii_cgi_l {
  ii_z_l z_n;
  ii_z_mt_l z_mt_n;
  public ii_cgi_l(
    ii_z_l    z_ni,
    ii_z_mt_l z_mt_ni){
    z_n       = z_ni;
    z_mt_n    = z_mt_ni;
  }
  public void console_write_v(string si) {
    System.Console.WriteLine(si);
  }
  // return false if error
  public bool begin_b(string s_si , string[] arg_sxi) {
    // The writer is set to AutoFlush, so each Console write reaches the output at once and in
    // order.
    if (z_n.sw_cgi == 0) {
    z_n.sw_cgi = 1;
    System.IO.StreamWriter sw = new System.IO.StreamWriter(
      System.Console.OpenStandardOutput());
    sw.AutoFlush = true;
    System.Console.SetOut(sw);
    // The blank line ends the HTTP header block.
    console_write_v("Content-Type: text/html;");
    console_write_v("");

    console_write_v(
      "<!DOCTYPE html><html><head><meta charset=\"UTF-8\">");
    console_write_v("<style type=\"text/css\"><!--");
    console_write_v(".bold,.BOLD{font-weight:bold}");
    console_write_v(".black,.BLACK{color:white;background:black}");
    console_write_v(".silver,.SILVER{color:black;background:silver}");
    console_write_v(".gray,.GRAY{color:white;background:gray}");
    console_write_v(".white,.WHITE{color:black;background:white}");
    console_write_v(".maroon,.MAROON{color:white;background:maroon}");
    console_write_v(".red,.RED{color:white;background:red}");
    console_write_v(".purple,PURPLE{color:white;background:purple}");
    console_write_v(".fuchsia,.FUCHSIA{color:black;background:fuchsia}");
    console_write_v(".green,.GREEN{color:white;background:green}");
    console_write_v(".lime,.LIME{color:black;background:lime}");
    console_write_v(".olive,.OLIVE{color:white;background:olive}");
    console_write_v(".yellow,.YELLOW{color:black;background:yellow}");
    console_write_v(".navy,.NAVY{color:white;background:navy}");
    console_write_v(".blue,.BLUE{color:white;background:blue}");
    console_write_v(".teal,.TEAL{color:white;background:teal}");
    console_write_v(".aqua,.AQUA{color:black;background:aqua}");
    console_write_v("--></style>");
    }
    string why_s = "???";
    z_n.person_s = " (CGI)";
    // check parameter------------------------------------
    if (z_n.count(arg_sxi) != 1) {
      abort_v("(CGI) ....exe SYSTEM_NAME");    return false;}
    z_n.system_s = z_n.upper_s(arg_sxi[0]);
    // check path_info------------------------------------
    z_n.cgi_info_s = s_si;
    // slash is the index just after the last '/', and dot is the last '.'. The name between them
    // needs at least 18 characters: an eight-character prefix such as "real_EN_" and a
    // ten-character job. For example, "/x/real_EN_ABCD801234.htm" gives job "ABCD801234", end
    // ".htm", REAL and language EN.
    int slash = z_n.last_index(s_si ,'/');
    slash++;
    int dot   = z_n.last_index(s_si,'.');
    // The loop body runs once, and each break leaves with why_s set. A path without a dot leaves
    // why_s as "???". Only the path that reaches the end returns true.
    while (true) {
      if (dot == -1) {break;}
      if (slash+ 18 > dot) {why_s = "length(over 18)";    break;}
      z_n.cgi_info_begin_s = z_n.substring_s(s_si,0,slash+8);
      z_n.cgi_info_job_s    = z_n.upper_s(z_n.substring_s(s_si,slash+8,10));
      z_n.cgi_info_end_s    = z_n.substring_s(s_si ,dot);
      if (z_n.equal_b("real_" ,z_n.substring_s(z_n.cgi_info_begin_s ,slash ,5))) {z_n.test_s = "REAL";}
      else if (z_n.equal_b("test_" ,z_n.substring_s(z_n.cgi_info_begin_s ,slash ,5))) {z_n.test_s = "TEST";}
      else {why_s = "real_/test_";    break;}

      if (z_n.get_c(z_n.cgi_info_begin_s,slash+7) != '_') {
        why_s = "not(_,8)";    break;}
      z_n.lang_s = z_n.upper_s(z_n.substring_s(z_n.cgi_info_begin_s ,slash+5,2));
      if (!job_b(z_n.cgi_info_job_s)) {why_s = "not found job";    break;}
      // query string read----------------------
      string x_s = "";
      // GET uses QUERY_STRING. Any other method reads CONTENT_LENGTH characters from standard
      // input one at a time; a read exception is ignored and the text read so far is kept.
      string method_s = z_n.environment_s("REQUEST_METHOD");
      if (method_s == null) {method_s = "";}
      if (z_n.equal_b(method_s ,"GET")) { // _URL----------
      x_s         = z_n.environment_s("QUERY_STRING"); //query value
      if (x_s     == null) {x_s  = "";}
      } else { // not GET --------------------
      string len_s      = z_n.environment_s("CONTENT_LENGTH");
      if (len_s         == null) {len_s  = "";}
      if (!z_n.equal_b(len_s ,"")) {int len = z_n.to_int(len_s);
        try {
          for   (int i=0; i < len; ++i) {x_s = (x_s +("" +(char)System.Console.Read()));} // Console.ReadLine()can't be used when reading dataquery<- Console.Read()
        } catch   (Exception) {} // not ERROR
      }
      } // not GET --------------
      // URL decode--------------------
      if (!z_n.equal_b(x_s ,"")) {string[] name_value_sa = z_n.split_sx(x_s ,'&');
      ii_zz_l nz_l        = new ii_zz_l();
      ii_zz_l vz_l        = new ii_zz_l();
        for   (int i=0; i < z_n.count(name_value_sa); ++i) {
        if (!z_mt_n.name_value_b(nz_l,vz_l,name_value_sa[i])) {abort_v("NAME=VALUE["+ name_value_sa[i]+"]"+ "");    return false;}
        if (!decode_b(nz_l,nz_l.s)) {abort_v("ENCODE NAME["+ name_value_sa[i]+"]");    return false;}
        if (!decode_b(vz_l,vz_l.s)) {abort_v("ENCODE VALUE["+ name_value_sa[i]+"]");    return false;}
        if (z_n.index(nz_l.s ,'=') == -1) { // Not Multiple
          if (!common_set_data_n(z_n.upper_s(nz_l.s),vz_l.s)) {return false;}
        } else { // Multiple
        string[] name_sa = z_n.split_sx(nz_l.s ,',');
          for (int i2=0; i2 < z_n.count(name_sa); ++i2) {
          z_mt_n.name_value_b(nz_l,vz_l,name_sa[i2]);
          if (!common_set_data_n(nz_l.s,vz_l.s)) {return false;}
          }
        }
        }
      }
      return true;
    }
    abort_v("PATH_INFO("+ why_s +")");    return false;
  }
  // return false if KEY error occured
  private bool common_set_data_n(string name_si ,string value_si) {
    if (        z_n.equal_b(name_si ,"_JOB")) {value_si = z_n.upper_s(value_si);
    if (!job_b(value_si)) {abort_v("_JOB["+ value_si+ "]");    return false;}
    z_n.job_s = value_si;
    } else {z_mt_n.common_set_data_n(name_si ,value_si);}
    return true;
  }
  /// <summary>
  /// Needs exactly ten characters: four letters A to Z whose first is not W, X or Y, then "80",
  /// then four digits. For example, "ABCD801234" passes and is stored in job_s, while "WBCD801234"
  /// and "ABCD811234" fail.
  /// </summary>
  public bool job_b(string s_si) {
    int i = 0;
    if (10 != z_n.length(s_si)){return false;}
    if ('V' < z_n.get_c(s_si,0) && 'Z' > z_n.get_c(s_si,0)) {return false;}
    for (i = 0; i < 4; ++i) {
    if ('A' > z_n.get_c(s_si,i) || 'Z' < z_n.get_c(s_si,i)) {return false;}
    }
    if ('8' != z_n.get_c(s_si,4) || '0' != z_n.get_c(s_si,5)) {return false;}
    for (i=6; i < 10; ++i) {
    if ('0' > z_n.get_c(s_si,i) || '9' < z_n.get_c(s_si,i)) {return false;}
    }
    z_n.job_s = s_si;    return true;
  }
  /// <summary>
  /// Percent escapes and '+' become bytes, which are read as UTF-8 and trimmed; for example,
  /// "a+b%21" gives "a b!". A '%' without two characters after it returns false, and other
  /// characters are cast to byte.
  /// </summary>
  private bool decode_b(ii_zz_l zz_ni ,string s_si) {
    int i       = 0;
    System.Text.Encoding enc_y = System.Text.Encoding.GetEncoding("UTF-8");
    ArrayList dst_a = new ArrayList(); // byte
    while       (i < z_n.length(s_si)) {
    if       (z_n.get_c(s_si ,i) != '%') {
    z_n.add_v(dst_a,(byte)(z_n.get_c(s_si ,i) == '+' ? ' ' : z_n.get_c(s_si,i)));
    ++i;
    } else {i += 3;
    if (i <= z_n.length(s_si)) {z_n.add_v(dst_a,(byte)(z_n.to_int(z_n.substring_s(s_si,i-2,2),16)));
    } else {return false;}
    }
    }
    byte[] dst_ya  = new byte[z_n.count(dst_a)];
    for   (i       = 0; i < z_n.count(dst_a); ++i) {dst_ya[i] = (byte)(z_n.get_n(dst_a,i));
    }
    zz_ni.s = z_n.trim_s(enc_y.GetString(dst_ya));
    return true;
  }
  /// <summary>
  /// Shows the banner whenever test_s is not REAL.
  /// </summary>
  public void test_v() {
    if (!z_n.equal_b(z_n.test_s,"REAL")) {
    console_write_v("<div class=\"purple\">");
    console_write_v("*(test)*(test)*(test)*(test)*(test)*(test)*(test)*(test)*(test)*(test)*<br>");
    console_write_v("*(test)*(test)*(test)*(test)*(test)*(test)*(test)*(test)*(test)*(test)*</div>");
    }
  }
  /// <summary>
  /// Moves the page from state 1 to 2 once, so head output must be written before the first call.
  /// </summary>
  public void body_v() {
    if (z_n.sw_cgi == 1) {z_n.sw_cgi = 2;
    console_write_v("</head><body>");
    test_v();
    }
  }
  /// <summary>
  /// Opens the body if needed, then closes the page once (state 2 to 3), repeating the test banner
  /// at the bottom.
  /// </summary>
  public void end_v() {
    body_v();
    if (z_n.sw_cgi == 2) {z_n.sw_cgi = 3;
    test_v();
    console_write_v("</body></html>");
    }
  }
  public void error_v(string s_si) {
    body_v();
    console_write_v("<br><div class=\"red\">"+ s_si +"</div>");
  }
  /// <summary>
  /// The message is HTML-encoded here and also sent to the error log; error_v writes its text
  /// without encoding.
  /// </summary>
  public void abort_v(string s_si) {
    body_v();
    console_write_v("<div class=\"red\">");
    console_write_v("********************************************************************************<br>");
    console_write_v("**********************( program error )********************************************<br>");
    console_write_v(System.Net.WebUtility.HtmlEncode(s_si) +"<br>");
    console_write_v("********************************************************************************<br>");
    console_write_v("********************************************************************************</div>");
    z_mt_n.error_log_v(s_si);
  }
}
// ---------- ii_data_l ----------
public class ii_data_l {
  /// <summary>
  /// The font and brushes come from the ii_z_l passed to the constructors; the remaining fields
  /// hold layout, value and checks.
  /// </summary>
  public string font_s;
  public string data_s    = "";
  /// <summary>
  /// The value that compare_save_b compares against.
  /// </summary>
  public string data_save_s = "";
  public string name_s    = "";
  public string title_s   = "";
  public string select_s  = "";
  public string section1_s= "";
  public string section2_s= "";
  public string check_s   = "";
  public string check2_s  = "";
  public string click_s   = "";
  public string message_s = "";
  /// <summary>
  /// Its first character selects set_i's handling: '+' or '-' for decimal, 'F' for float, anything
  /// else for text. Constructors turn an empty type into " ".
  /// </summary>
  public string type1_s   = " ";
  public string alias_s   = "";
  public string where_s   = "";
  public int    line   = 0;
  public int    column = 0;
  /// <summary>
  /// length1 is the overall length limit, where zero means no limit, and length2 is the number of
  /// decimals allowed.
  /// </summary>
  public int    length0= 0;
  public int    length1= 0;
  public int    length2= 0;
  public int    filler = 1;
  public int    left_cnt=(-1);
  public char     mark1_c =' ';
  public char     mark2_c =' ';
  public string   mark3_s ="";
  public string   mark4_s ="";
  public int      mark5=0;
  // for   Dictionary ----------
  public string dictionary_check_s = "";
  public string dictionary_table_s = "";
  public string dictionary_left_s  = "";
  public string input_s = "";
  public char   type2_c    = ' ';
  // ----------
  public System.Drawing.Font  Font_n;
  public System.Drawing.Brush Brush_n;
  public System.Drawing.Brush org_Brush_n;
  public System.Drawing.Brush save_Brush_n;
  public ii_data_l() {}
  public ii_data_l(ii_z_l z_ni) {init_v(z_ni);}
  /// <summary>
  /// Each constructor that takes an ii_z_l runs init_v before setting values, and the name is
  /// upper-cased.
  /// </summary>
  public ii_data_l(
      string s_si,
      ii_z_l z_ni
                   ) {
    init_v(z_ni);
    name_s	     = z_ni.upper_s(s_si);
  }
  public ii_data_l(
      string s1_si,
      string s2_si,
      string s_si,
    ii_z_l z_ni
                   ) {
    init_v(z_ni);

    name_s	     = z_ni.upper_s(s1_si);
    data_s	     = s2_si;
    type1_s	     = (!z_ni.equal_b(s_si,"") ? s_si : " ");
  }
  public ii_data_l(
      string s1_si,
      string s2_si,
      string s_si,
    int line_ii,
    int column_ii,
    int length0_ii,
    int length1_ii,
    int length2_ii,
    ii_z_l z_ni
                   ) {
    init_v(z_ni);

    name_s	     = z_ni.upper_s(s1_si);
    data_s	     = s2_si;
    type1_s	     = (!z_ni.equal_b(s_si,"") ? s_si : " ");
    line	     = line_ii;
    column	     = column_ii;
    length0	     = length0_ii;
    length1	     = length1_ii;
    length2	     = length2_ii;
  }
  // A field starts as an input field ('W') in the program's font.
  private void init_v(ii_z_l z_ni) {
    font_s = z_ni.font_s;
    Font_n = z_ni.Font_n;
    org_color_v("W", z_ni);
  }
  // The colour code (first character) picks the brush; the current and saved brushes follow it.
  public void org_color_v(
      string s_si,
    ii_z_l z_ni
                          ) {
    org_Brush_n  = z_ni.Brush_n(z_ni.get_c(s_si, 0));
    save_Brush_n = Brush_n = org_Brush_n;
  }
  /// <summary>
  /// Returns true only when z_ni.compare reports s_si equal to data_save_s under the field's type
  /// character.
  /// </summary>
  public bool compare_save_b(
      string s_si,
    ii_z_l z_ni
                               ) {
    ii_zz_l zz_l = new ii_zz_l();
    if (z_ni.compare(zz_l,s_si,z_ni.get_c(type1_s,0) ,0,1,0,data_save_s) ==    0) {return true;}
    return false;
  }
  // return 5 if err(error message)
  private int under_flow(string s_si,ii_z_l z_ni) {
    z_ni.err_s  = "under flow["+ name_s +"="+ s_si +"]"+ length2;return 5;
  }
  /// <summary>
  /// Returns 0 on success, 5 when the value was cut or too long, and 9 on a parse failure or
  /// overflow. The while loop is only a block left by break or return.
  /// </summary>
  public int set_i(
      string s_si,ii_z_l z_ni) {
    int dot_i   = 0;
    int i       = 0;
    while (true) {
    if (                        z_ni.equal_b(type1_s ,"+" ,"-")) { // decimal
      decimal d = z_ni.to_decimal_d(s_si,z_ni.get_c(type1_s,0),z_ni.decimal_d(0),1);
      if (!z_ni.return_b) {return 9;}
      data_s    = z_ni.numeric_revision_s(z_ni.to_string_s(d));
      // Without a point, dot_i is the whole length, which is the integer digit count.
      if (                   (dot_i=z_ni.index(data_s,'.')) == -1) {dot_i = z_ni.length(data_s);break;} // <- Not decimal
      // With no decimals allowed, the fraction is dropped and 5 is kept as the result.
      if (                    0 == length2) { // <- DECIMAL(12)
        data_s = z_ni.substring_s(data_s,0,dot_i);i = under_flow(s_si,z_ni);break;
      }else {                         if (length2 >= (z_ni.length(data_s)-(dot_i+1))) {break;}
        data_s  = z_ni.substring_s(data_s,0,dot_i+length2+1);i = under_flow(s_si,z_ni);break;}
    } else {               if (z_ni.equal_b(type1_s ,"F")) { // float
      double d  = z_ni.to_double_o(s_si,1,0); // default=1 !!
      if (!z_ni.return_b) {return 9;}
      data_s    = z_ni.to_string_s(d);break;}}
    // Text types are stored as given. With a length1, the form of s_si from set_form_length_s must
    // equal s_si itself, otherwise 5 is returned.
    data_s	     = s_si;
    if (0 == length1) {return 0;}
    data_s	     = z_ni.set_form_length_s(s_si,length1);
    if (!z_ni.equal_b(s_si ,data_s)) {z_ni.err_s = "length over["+ name_s +"="+ s_si +"]"+ length1;    return 5;}
    return 0;
    }
    // Integer digits plus length2, less one for a leading '-', must not exceed length1. With
    // length1 5 and length2 2, "123.4" gives 5 and passes, while "1234.5" gives 6 and returns 9,
    // replacing any earlier 5.
    if (0 != length2) {dot_i += length2;}
    if (z_ni.starts_with_b(s_si ,"-")) {dot_i--;}
    if (0 != length1 &&		dot_i > length1) {z_ni.err_s = "over flow["+ name_s +"="+ s_si +"]"+ length1;    return 9;}
    return i;
  }
}
