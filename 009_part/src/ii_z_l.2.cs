using System;
using System.Collections;
using System.Drawing;

public partial class ii_z_l {
    // (e) script-parser state. program_a holds three entries per script line (position, sequence,
    // text); prog_s_n.s is the line being parsed, prog_n.i the cursor in it and prog_c_n.c the
    // delimiter that ended the last word.
    public ii_zz_l prog_n = new ii_zz_l(), prog_s_n = new ii_zz_l(), prog_c_n = new ii_zz_l();
    public ArrayList program_a = new ArrayList(), program_name_a = new ArrayList(),
        copy_etc_name_a = new ArrayList(), copy_etc_start_a = new ArrayList(), copy_etc_end_a = new ArrayList(),
        sw_a = new ArrayList(), fix_a = new ArrayList(), common_a = new ArrayList();
    public int program_a_max = 0, sw_program = -1, split_count = 0;
    public string prog_save_s = "", sql_program_s = "", x_s = "", set_s = "", trim_trim_s = "";
    // _EXE_PARAMETERn: the arguments the program was started with, the program name left out.
    static string[] args_sx = Environment.GetCommandLineArgs();
    public string[] parameter_sx = (string[])new ArrayList(args_sx).GetRange(1, args_sx.Length - 1).ToArray(typeof(string));

    /// <summary>
    /// When the script line continues at the cursor with s_si, moves the cursor past it and returns
    /// true; otherwise the cursor stays. Case and blanks count; an empty s_si never matches.
    /// </summary>
    public bool prog_left_b(string s_si) {
        int i = prog_n.i;
        if (0 == length(s_si) || 0 > i || length(prog_s_n.s) < i + length(s_si)
            || 0 != String.CompareOrdinal(prog_s_n.s, i, s_si, 0, length(s_si))) return false;
        prog_n.i = i + length(s_si);
        return true;
    }

    /// <summary>
    /// Reads the script line from the cursor up to the first character of s_si: the trimmed word
    /// goes to s_ni.s, the delimiter to prog_c_n.c and the cursor moves just past it.
    /// </summary>
    public bool prog_word_b(ii_zz_l s_ni, string s_si) {
        return word_b(s_ni, prog_n, prog_c_n, prog_s_n.s, s_si, 0);
    }

    /// <summary>
    /// Reads s_si from i_ni.i up to the first character of c_si. Blanks before the word are passed
    /// over; the word is trimmed. Found: word in s_ni.s, delimiter in c_ni.c, i_ni.i just past it.
    /// Not found: the trimmed rest in s_ni.s, c_ni.c ' ', i_ni.i on the rest, err_s set, false.
    /// With sw_ii 1 a delimiter inside single quotes does not end the word ('a,b' stays whole).
    /// </summary>
    public bool word_b(ii_zz_l s_ni, ii_zz_l i_ni, ii_zz_l c_ni, string s_si, string c_si, int sw_ii) {
        int i = i_ni.i, quote_i = 0;
        if (0 > i) i = 0;
        for (; length(s_si) > i && ' ' == s_si[i]; i++) { }
        i_ni.i = i;
        for (; length(s_si) > i; i++) {
            if (1 == sw_ii && '\'' == s_si[i]) quote_i = 1 - quote_i;
            else if (0 == quote_i && -1 != c_si.IndexOf(s_si[i])) {
                s_ni.s = trim_s(s_si.Substring(i_ni.i, i - i_ni.i));
                c_ni.c = s_si[i];
                i_ni.i = i + 1;
                return true;
            }
        }
        s_ni.s = length(s_si) > i_ni.i ? trim_s(s_si.Substring(i_ni.i)) : "";
        c_ni.c = ' ';
        err_s = "not found (" + c_si + ") (" + s_ni.s + ")";
        return false;
    }

    // (f) error / status. sw_err and section results: SW_OFF is a normal end (sw_err starts at 0),
    // SW_ERROR the error a section reports as 5, SW_ABORT the hard error a section reports as 9.
    public string err_s = "", err2_s = "", err3_s = "", err11_s = "", err21_s = "";
    public readonly string equal_err_s = "not equal (value)";
    public bool return_b = false;
    public readonly int SW_OFF = 0, SW_ON = 1, SW_ERROR = 5, SW_ABORT = 9;

    /// <summary>The exception's message and those of its inner exceptions, on one line.</summary>
    public string message_s(Exception e_ni) {
        string s = e_ni.Message;
        for (Exception e = e_ni.InnerException; null != e; e = e.InnerException) s += " / " + e.Message;
        return replace_s(replace_s(s, '\r', ' '), '\n', ' ');
    }

    // (g) DB-related. db_c ' ' means no product chosen yet ("not ready"). COMMIT commits, any other
    // value but NOT_TRANSACTION rolls back, NOT_TRANSACTION leaves the transaction as it is.
    public char db_c = ' ';
    public string db_soft_s = "", instance_s = "", db_error_s = "", db_i_error_s = "", sql_s = "", sql_old_s = "",
        password_real_s = "", password_test_s = "", password_link_s = "";
    public int db_record_cnt = 0, db_column_cnt = 0, db_affected_cnt = 0, db_cancel = -1, sql_limit = 0,
        sql_count_123 = 0, sw_return_sql = 0, timeout_connect = 30, timeout_sql = 600;
    public readonly int COMMIT = 1, ROLLBACK = 0, NOT_TRANSACTION = -1;
    // type1 and type2 codes that mean national characters: '/' is the nchar type1 (type_s), and
    // type2 'I' goes with it (a dictionary field of type1 '/' drops its type2 'I').
    public readonly string TYPE1_NCHAR_S = "/", TYPE2_NCHAR_S = "I";
    // CHECK2 lists ("code,text" pairs) of the type codes a dictionary entry may take per column kind.
    public readonly string CHECK2_TYPE1_CHAR_S = "H,CHAR", CHECK2_TYPE1_NCHAR_S = "/,NCHAR",
        CHECK2_TYPE1_DECIMAL_S = "+,DECIMAL +,-,DECIMAL -", CHECK2_TYPE1_DATETIME_S = "E,DATETIME",
        CHECK2_TYPE1_FLOAT_S = "F,FLOAT", CHECK2_TYPE1_INT_S = "+,INT +,-,INT -",
        CHECK2_TYPE2_CHAR_S = "X,X,L,L,K,K,*,*,R,R", CHECK2_TYPE2_NCHAR_S = "I,I",
        CHECK2_TYPE2_DECIMAL_S = "Z,Z,C,C,E,E";

    /// <summary>
    /// The kind of a SQL column type: " " character, "/" national character, "E" date and time,
    /// "-" any number.
    /// </summary>
    public string type_s(string s_si) {
        string s = upper_s(trim_s(s_si ?? ""));
        if (-1 != index(s, "CHAR")) return starts_with_b(s, "N") || starts_with_b(s, "M") ? "/" : " ";
        return equal_b(s, "DATE", "DATETIME", "TIMESTAMP") ? "E" : "-";
    }

    // (h) session / user / system.
    public string real_test_s = "TEST", test_s = "TEST", job_s = "", job_name_s = "", inp_out_s = "OUT",
        person_s = "", person_name_s = "", person_permission_s = "", person_security_s = "", password_s = "",
        password64_check_s = "", menu_permission_s = "", menu_security_s = "", menu_kind_s = "", part_s = "",
        system_s = "", system_name_s = "", setup_s = "", lang_s = "", lang_system_s = "", hh_s = "", mm_s = "",
        cgi_info_s = "", cgi_info_begin_s = "", cgi_info_job_s = "", cgi_info_end_s = "", page_sw_s = "",
        person_cgi_s = "", password_cgi_s = "", receive_s = "", receive_sw_s = "", receive_lang_s = "",
        receive_system_s = "", receive_job_s = "", receive_person_s = "", receive_computer_name_s = "";
    public int sw_cgi = 0, sw_setup = 0;
    // security_a: the sign-in fields; lang_a: the texts of the screen, each "<class character><text>",
    // keyed texts as "<class character><key>=<text>".
    public ArrayList security_a = new ArrayList(), lang_a = new ArrayList();

    /// <summary>The text stored in lang_a under key_si, or key_si itself when there is none.</summary>
    public string lang_find_s(string key_si) {
        foreach (object n in lang_a) {
            string s = n as string;
            if (null != s && starts_with_b(substring_s(s, 1), key_si + "=")) return substring_s(s, 2 + length(key_si));
        }
        return key_si;
    }

    // (i) UI / drawing: a character grid of X_MAX columns and Y_MAX lines. Colours are letters:
    // N normal, W background, R error, L output-only fields and messages.
    public readonly int X_MAX = 80, Y_MAX = 25;
    public char head_c = 'N', input_c = ' ';
    public string title_s = "", font_s = "Courier New", font_org_s = "Courier New";
    readonly string COLOR_S = "NWRL";
    readonly Color[] COLOR_NX = { Color.Black, Color.White, Color.Red, Color.Blue };
    Brush[] brush_nx;
    Font font_n;

    /// <summary>One brush per colour letter, in the order of COLOR_S; made on first use.</summary>
    public Brush[] Brush_nx {
        get {
            if (null == brush_nx) {
                Brush[] nx = new Brush[COLOR_NX.Length];
                for (int i = 0; COLOR_NX.Length > i; i++) nx[i] = new SolidBrush(COLOR_NX[i]);
                brush_nx = nx;
            }
            return brush_nx;
        }
    }

    /// <summary>The brush of colour letter c_ci; an unknown letter gives the normal brush.</summary>
    public Brush Brush_n(char c_ci) {
        int i = COLOR_S.IndexOf(c_ci);
        return Brush_nx[-1 == i ? 0 : i];
    }

    /// <summary>The grid font (font_s, 12 points); made on first use.</summary>
    public Font Font_n {
        get { if (null == font_n) font_n = new Font(font_s, 12F); return font_n; }
    }
}
