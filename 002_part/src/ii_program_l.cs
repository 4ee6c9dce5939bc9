/*
 * Holds the working state of one ii_program_l instance: parser switches and counters, scroll and
 * form geometry, SQL fragments, lists and helper objects, and keyword tables for control words.
 * Two methods build a string by normalizing a name, a REAL/TEST mode and an input/output flag,
 * then passing them with z_n.part_s and z_n.db_c to z_mt_n.db_n.db_s. The third method reads the
 * rest of the current program line from z_n, splits it at commas and evaluates up to two
 * expressions into counters. All three methods dereference z_n and z_mt_n, so both must be set
 * before any of them is called.
 */
using System.Collections;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Diagnostics.Contracts;
using System.Runtime.InteropServices;
using System.Management;
using System.Net.NetworkInformation;
using System.Security;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices.ComTypes;

using System.Security.Cryptography.X509Certificates;
using System.Data.SqlClient;

using FirebirdSql.Data.FirebirdClient;
using System.IO.Compression;


using System.Windows.Forms;

public partial class ii_program_l
{

    public ii_data_l set_data_data_n;
    public string set_data_data_s;
    public char set_data_type_c;
    public int find_name_i;
    public ii_data_l find_name_data_n;
    public string find_name_kind_s;

    /// <summary>
    /// Scratch array reused by repeat_set_b. Each call replaces it with the split pieces of the
    /// current line, so any other code reading sx sees the last split.
    /// </summary>
    private string[] sx;
    private string[] o_insert_update_sx;
    private int i;
    private int j;
    private ii_zz_l w_s_n;
    private ii_zz_l i_n;
    private ii_zz_l j_n;
    private string section_nld_kind_s;
    private string sql_select_s;
    public string find_char_s;
    public string find_char_not_s;
    public string find_char_last_s;
    public string find_char_last_not_s;
    public string find_count_s;
    public string find_repeat_s;
    public string find_string_s;
    public string find_string_not_s;
    public string find_string_last_s;
    public string find_string_last_not_s;

    public string restore_db_s;
    public string o_into_s;
    public string o_sql_s;
    public string o_where_s;
    public string continue_s;
    public string and_space_s;
    public string[] text_sx;
    public string[] opt_org_sx;
    public string[] o_table_sx;

    public bool sw_esc_b;

    public bool sw_click_program_b;

    public bool sw_resize_b;

    public bool sw_set_input_b;

    public bool sw_set_key_input_b;

    public bool sw_security_b;

    public bool sw_text_b;

    public int rc;

    public int save_now_cnt;

    public int now_cnt;

    public int exit_cnt;

    public int click_now_cnt;

    public int keyboard_cnt;

    public int keyboard_start_cnt;

    public int sw_program_next;

    public int sw_x_scroll;

    public int scroll_x_offset;
    public int scroll_x_offset_now;
    public int scroll_y_offset;
    public int scroll_y_offset_now;

    public int scroll_cnt;

    public int data_input_end_cnt;

    public int set_input_end_cnt;

    public int set_input_start;

    public int click_set_top;
    public int click_set_bottom;
    public int click_data_top;
    public int click_data_bottom;

    public int form_max;
    public int form_x_max;
    public int form_y_max;
    public int form_right_max;
    public int line_cnt;
    public int click_line_cnt;
    public int line_max;
    public int line_default;
    public int line_start;
    public int line_occurs;
    public int line_offset;
    public int column_cnt;
    public int click_column_cnt;
    public int column_max;
    public int column_occurs;
    public int cancel;

    public int data_key_cnt;
    public int form_column_offset;
    public int column_offset;
    public int scroll_cnt_start;
    public int scroll_cnt_max;
    public int scroll_x_line_top;
    public int scroll_y_line_top;

    public int sw_y_scroll;
    public int page_now;
    public int page_max;

    public int sw_msg;
    public int skip_cnt;

    public int line_now;

    public int record_cnt;
    public int record_start_cnt;

    public int y_maximum;

    public int y_largechange;

    public int file_record_cnt;
    public int file_column_cnt;
    public int sql_limit_org;
    public int order_count;
    public int output_record_cnt;
    public int output_column_cnt;

    public int random_i;

    public int[] sql_record_cnt_ix;
    public int[] sql_cnt_ix;
    public int[] sql_column_cnt_ix;
    public int[] sw_sql_ix;

    private ii_zz_l w_data_dummy_s_n;

    public string save_now_kind_s;
    public string now_kind_s;
    public string program_s;
    public string wmi_s;
    public string code_s;
    public string date_s;
    public string date_good_s;
    public string date_time_good_s;
    public string code39_s;
    public string digit11_s;
    public string jan_s;
    public string full_size_s;
    public string login_password_s;
    public string login_id_s;
    public string page_s;
    public string table_s;
    public string table_alias_s;
    public string table_edit_s;
    public string program_name_key_s;
    public string program_name_key_sep_s;
    public string program_name_data_s;
    public string program_name_data_sep_s;
    public string data_all_s;
    public string data_all_sql_s;
    public string edit_s;
    public string date_time_s;
    public string edit_error_s;
    public string having_s;
    public string environment_s;
    public string space_s;
    public string space_erase_s;
    public string next_s;
    public string where_and_s;
    public string order_by_s;
    public string group_by_s;
    public string cube_rollup_s;
    public string program_permission_s;
    public string upper_s;
    public string lower_s;
    public string o_o_s;
    public string arg_s;
    public string sql_permission_s;
    public string job_permission_s;
    public string job_permission_default_s;
    public string join_cmd_s;
    public string join_table_s;
    public string join_key_s;
    public string join_on_s;
    public string modori_now_kind_s;
    public string url_s;

    public ArrayList set_a;
    public ArrayList data_a;
    public ArrayList work_a;
    public ArrayList etc_a;
    public ArrayList form_a;
    public ArrayList form_data_a;
    public ArrayList name_a;
    public ArrayList name_start_a;
    public ArrayList name_end_a;
    public ArrayList save_now_a;
    public ArrayList now_a;
    public ArrayList Font_name_a;
    public ArrayList font_a;
    public ArrayList sql0_a;
    public ArrayList sql1_a;
    public ArrayList sql2_a;
    public ArrayList sql3_a;
    public ArrayList msg_a;
    public ArrayList table_a;
    public ArrayList join_alias_my_a;
    public ArrayList join_alias_other_a;
    public ArrayList join_key_my_a;
    public ArrayList join_key_othor_a;
    public ArrayList join_a;
    public ArrayList keep_table_a;
    public ArrayList keep_alias_a;

    /// <summary>
    /// START, PERSON and BEGIN all equal 0, and PASSWORD equals STOP_BEFORE at 1. These values only
    /// mean something within their own group. BEGIN through JUDGE run from 0 to 6 with no gaps.
    /// </summary>
    public readonly int START = 0;
    public readonly int PERSON = 0;
    public readonly int PASSWORD = 1;
    public readonly int BEGIN = 0;
    public readonly int STOP_BEFORE = 1;
    public readonly int STOP_AFTER = 2;
    public readonly int END = 3;
    public readonly int SQL = 4;
    public readonly int COLOR = 5;
    public readonly int JUDGE = 6;

    public ii_data_l data_n;
    public ii_data_l now_n;
    public ii_section_l section_n;
    public ii_read_l[] read_nx;
    public ii_write_l[] write_nx;

    public ii_dir_l dir_n;
    public ii_dir_l dir_dir_n;

    public ii_serialport_l[] serialport_nx;

    private ii_z_l z_n;
    private ii_z_mt_l z_mt_n;
    private ii_data_l section_data_n;
    private ii_data_l w_data_n;

    public int modori_prog;

    /// <summary>
    /// Together with SW_NON, SW_START, SW_BEGIN_END, SW_ETC, SW_DATA and SW_SET, this forms a set
    /// of seven distinct values from 0 to 6. Each name needs its own number so that comparisons can
    /// tell them apart.
    /// </summary>
    private readonly int SW_WORK = 6;

    private readonly int SW_NON = 0;

    private readonly int SW_BEGIN_END = 2;

    private readonly int SW_ETC = 3;

    public ii_data_l msg_data_n;

    private int sw_data;
    private int sw_comment;
    private int sw_comment2;
    private int name_start;
    private int name2_start;
    private int repeat_start;
    private int repeat_max;
    private int repeat_cnt;
    private int repeat2_start;
    private int repeat2_max;
    private int repeat2_cnt;
    private int repeat0_start;
    private int repeat0_max;
    private int repeat0_cnt;
    private int program_cnt;
    public int column;
    public int begin_line;
    public int line;
    public int record_max;

    private ArrayList copy_end_a;
    private ArrayList copy_save_a;

    private string cmd_s;
    private string seq_s;
    private ii_zz_l name_name_n;
    private ii_zz_l name2_name_n;

    /// <summary>
    /// Control words, 32 entries. The position of each word equals the value of its C_ constant
    /// below; for example, "SQL_LOGIN" sits at position 20 and C_SQL_LOGIN is 20. Inserting or
    /// reordering an entry shifts every later position and breaks that match.
    /// </summary>
    private readonly string[] CONTROL_SX = { "0", "1", "2", "3", "BEGIN_ENTER", "ERROR", "ERROR_SQL", "IF_ERROR", "JUDGE", "MAX", "PROGRAM", "PROGRAM_ERROR", "PROGRAM_TEST", "SAME", "SCROLL", "SMTP", "SQL_DBO", "SQL_D", "SQL_OUT", "SQL_O", "SQL_LOGIN", "SQL_TEST", "WIDTH", "HIGH", "2_KEY", "1_TABLE", "1_PROGRAM", "2_PROGRAM", "3_PROGRAM", "RESTORE_DB", "ROLLUP", "CUBE" };
    /// <summary>
    /// Sized 32 to give one slot per CONTROL_SX entry, so any C_ constant is a valid index into
    /// both arrays. A new control word needs a larger array here as well as a new constant.
    /// </summary>
    public readonly int[] CONTROL_IX = new int[32];
    public readonly int C_0 = 0;

    public readonly int C_1 = 1;
    public readonly int C_2 = 2;

    public readonly int C_3 = 3;
    public readonly int C_BEGIN_ENTER = 4;

    public readonly int C_ERROR = 5;

    public readonly int C_ERROR_SQL = 6;

    public readonly int C_IF_ERROR = 7;

    public readonly int C_JUDGE = 8;

    public readonly int C_MAX = 9;

    public readonly int C_PROGRAM = 10;

    public readonly int C_PROGRAM_ERROR = 11;

    public readonly int C_PROGRAM_TEST = 12;

    public readonly int C_SAME = 13;

    public readonly int C_SCROLL = 14;

    public readonly int C_SMTP = 15;

    public readonly int C_SQL_DBO = 16;
    public readonly int C_SQL_D = 17;

    public readonly int C_SQL_OUT = 18;


    public readonly int C_SQL_O = 19;

    public readonly int C_SQL_LOGIN = 20;
    public readonly int C_SQL_TEST = 21;
    public readonly int C_WIDTH = 22;
    public readonly int C_HIGH = 23;
    public readonly int C_2_KEY = 24;
    public readonly int C_1_TABLE = 25;
    public readonly int C_1_PROGRAM = 26;
    public readonly int C_2_PROGRAM = 27;
    public readonly int C_3_PROGRAM = 28;
    public readonly int C_RESTORE_DB = 29;
    public readonly int C_ROLLUP = 30;
    public readonly int C_CUBE = 31;

    public string sel_s;
    public string sel_test_s;

    private int sw_data_save;
    private ii_zz_l name_copy_s_n;
    private int sw_tran;

    private Keys modori_keys;

    private bool sw_data_first_b;

    public ii_keyboard_l keyboard_n;

    private int sw_caret_keep;

    private int sw_form;

    private int form_occurs_start;
    private int set_start;
    private int data_start;
    private int program_no;
    private int record_limit;
    private int record_down_limit;
    private string sql_s;

    private readonly int SW_DATA = 4;
    private readonly int SW_SET = 5;
    private readonly int SW_START = 1;

    public ii_paint_list_l paint_list_n;

    private ii_zz_l w_sya_n;
    private ii_zz_l w_at_n;
    private ii_zz_l w_ast_n;
    private ii_zz_l w_amp_n;

    /// <summary>
    /// Shortcut for _pmx_s with the fixed name "_WP". It takes the mode and the input/output flag
    /// from z_n and the permission from job_permission_s.
    /// </summary>
    public string _pmx_wp_s()
    {

        return _pmx_s("_WP", z_n.real_test_s, z_n.inp_out_s, job_permission_s);

    }

    /// <summary>
    /// Normalizes three of its four arguments and returns the string that db_s builds from them.
    /// permission_si passes through untouched.
    /// </summary>
    public string _pmx_s(string s_si, string real_test_si, string inp_out_si, string permission_si)
    {

        // A name shorter than 3 characters gets a leading underscore, as does a name whose
        // character at position 2 fails the equal_b test against 'M' and 'W'. For example, "WP"
        // has length 2 and becomes "_WP". Because the length check comes first and ||
        // short-circuits, get_c is never asked for position 2 of a short string.
        if (z_n.length(s_si) < 3 || !z_n.equal_b(z_n.get_c(s_si, 2), 'M', 'W'))
        {

            s_si = "_" + s_si;

        }

        // Anything that equal_b does not match to "REAL" is replaced by "TEST", so only two modes
        // reach db_s.
        if (!z_n.equal_b(real_test_si, "REAL"))
        {

            real_test_si = "TEST";

        }

        // Values that equal_b matches to "OUT" or "O" are kept as given, so both spellings reach
        // db_s. Every other value becomes "I".
        if (!z_n.equal_b(inp_out_si, "OUT", "O"))
        {

            inp_out_si = "I";

        }

        // The normalized values go to db_s together with z_n.part_s, z_n.db_c and z_n itself, and
        // the result is returned as is.
        return z_mt_n.db_n.db_s(s_si, real_test_si, inp_out_si, permission_si, z_n.part_s, z_n.db_c, z_n);

    }

    /// <summary>
    /// Reads the text of the current program line from position z_n.prog_n.i onward as a
    /// comma-separated list. It evaluates the first two items into i_ni.i and j_ni.i with
    /// compute_b. It returns false as soon as an evaluation fails, and items after the second are
    /// ignored.
    /// </summary>
    private bool repeat_set_b(ii_zz_l i_ni, ii_zz_l j_ni)
    {

        // edit_b runs on z_n.prog_s_n with its own text before the substring is taken. The
        // position in z_n.prog_n.i therefore applies to whatever text edit_b leaves in prog_s_n.s.
        // The bool result of edit_b is not checked.
        z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);

        ii_zz_l a = new ii_zz_l();

        // Copying the tail into a fresh ii_zz_l lets space_cut_v work on it without altering
        // z_n.prog_s_n.s.
        a.s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);

        z_mt_n.space_cut_v(a);

        // Example: a tail of "3, 10" splits into "3" and " 10". Each piece is trimmed before
        // evaluation, so spaces after the commas do not matter.
        sx = z_n.split_sx(a.s, ',');

        // The defaults 0 and 1 are set before parsing, so a line with no second part still leaves
        // j_ni at 1.
        i_ni.i = 0;
        j_ni.i = 1;

        // The first item is always evaluated. If compute_b rejects it, false is returned and
        // j_ni.i stays at its default of 1.
        if (!compute_b(i_ni, z_n.trim_s(sx[0]))) return false;

        // The second item is evaluated only when the split produced more than one piece. For
        // example, a tail of "5" alone sets i_ni from "5" and leaves j_ni.i at 1.
        if (1 < z_n.count(sx))
            if (!compute_b(j_ni, z_n.trim_s(sx[1]))) return false;

        // Reached only when every evaluated item succeeded.
        return true;

    }

}
