/*
 * Part of the partial class ii_program_l. It declares the class's shared state (public counters,
 * strings, ArrayLists and readonly codes) and three helpers that work on that state. _pmx_wp_s and
 * _pmx_s normalize a name and two mode flags, then pass them with job_permission_s and values from
 * z_n to z_mt_n.db_n.db_s. repeat_set_b reads the rest of the current program line and evaluates
 * up to two comma-separated items through compute_b. join_after_v turns the pending join command,
 * table, keys and ON text into one SQL JOIN clause, appends it to join_a, and clears the pending
 * values for the next join.
 */
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.InteropServices;

public partial class ii_program_l {
	public ii_data_l set_data_data_n;

	public string set_data_data_s;

	public char set_data_type_c;

	public int find_name_i;

	public ii_data_l find_name_data_n;

	public string find_name_kind_s;

	/// <summary>
	/// Scratch array that both repeat_set_b and join_after_v fill with comma-split text, so each
	/// call replaces its contents.
	/// </summary>
	private string[] sx;
	private string[] o_insert_update_sx;
	/// <summary>
	/// Loop counters kept as fields. join_after_v leaves i at the key count and j at the last index
	/// of join_alias_my_a.
	/// </summary>
	private int i;
	private int j;
	/// <summary>
	/// Text holder in which join_after_v builds its JOIN clause; its string is replaced on each
	/// call.
	/// </summary>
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

	public string find_string_s;

	public string find_string_not_s;

	public string find_string_last_s;

	public string find_string_last_not_s;

	public string restore_db_s;

	public string o_into_s;

	public string o_sql_s;

	public string o_where_s;

	public string continue_s;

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

	public System.Collections.ArrayList set_a;

	public System.Collections.ArrayList data_a;

	public System.Collections.ArrayList work_a;

	public System.Collections.ArrayList etc_a;

	public System.Collections.ArrayList form_a;

	public System.Collections.ArrayList form_data_a;

	public System.Collections.ArrayList name_a;

	public System.Collections.ArrayList name_start_a;

	public System.Collections.ArrayList name_end_a;

	public System.Collections.ArrayList save_now_a;

	public System.Collections.ArrayList now_a;

	public System.Collections.ArrayList Font_name_a;

	public System.Collections.ArrayList font_a;

	public System.Collections.ArrayList sql0_a;

	public System.Collections.ArrayList sql1_a;

	public System.Collections.ArrayList sql2_a;

	public System.Collections.ArrayList sql3_a;

	public System.Collections.ArrayList msg_a;

	public System.Collections.ArrayList table_a;

	/// <summary>
	/// join_after_v reads only the last entry of join_alias_my_a and the entry at that same index
	/// of join_alias_other_a, and never clears either list.
	/// </summary>
	public System.Collections.ArrayList join_alias_my_a;

	public System.Collections.ArrayList join_alias_other_a;

	/// <summary>
	/// Entries here are matched by index: entry n of join_key_my_a is compared with entry n of
	/// join_key_othor_a. join_after_v clears both lists after use.
	/// </summary>
	public System.Collections.ArrayList join_key_my_a;

	public System.Collections.ArrayList join_key_othor_a;

	public System.Collections.ArrayList join_a;

	public System.Collections.ArrayList keep_table_a;

	public System.Collections.ArrayList keep_alias_a;

	public readonly int START;

	public readonly int PERSON;

	public readonly int PASSWORD;

	public readonly int BEGIN;

	public readonly int STOP_BEFORE;

	public readonly int STOP_AFTER;

	public readonly int END;

	public readonly int SQL;

	public readonly int COLOR;

	public readonly int JUDGE;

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

	private int modori_prog;

	private readonly int SW_WORK;

	private readonly int SW_NON;

	private readonly int SW_BEGIN_END;

	private readonly int SW_ETC;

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

	private System.Collections.ArrayList copy_end_a;
	private System.Collections.ArrayList copy_save_a;
	private string cmd_s;
	private string seq_s;
	private ii_zz_l name_name_n;
	private ii_zz_l name2_name_n;
	private readonly string[] CONTROL_SX;

	public readonly int[] CONTROL_IX;

	public readonly int C_0;

	public readonly int C_1;

	public readonly int C_2;

	public readonly int C_3;

	public readonly int C_BEGIN_ENTER;

	public readonly int C_ERROR;

	public readonly int C_ERROR_SQL;

	public readonly int C_IF_ERROR;

	public readonly int C_JUDGE;

	public readonly int C_MAX;

	public readonly int C_PROGRAM;

	public readonly int C_PROGRAM_ERROR;

	public readonly int C_PROGRAM_TEST;

	public readonly int C_SAME;

	public readonly int C_SCROLL;

	public readonly int C_SMTP;

	public readonly int C_SQL_DBO;

	public readonly int C_SQL_D;

	public readonly int C_SQL_OUT;

	public readonly int C_SQL_O;

	public readonly int C_SQL_LOGIN;

	public readonly int C_SQL_TEST;

	public readonly int C_WIDTH;

	public readonly int C_HIGH;

	public readonly int C_2_KEY;

	public readonly int C_1_TABLE;

	public readonly int C_1_PROGRAM;

	public readonly int C_2_PROGRAM;

	public readonly int C_3_PROGRAM;

	public readonly int C_RESTORE_DB;

	public readonly int C_ROLLUP;

	public readonly int C_CUBE;

	public string sel_s;

	public string sel_test_s;

	private int sw_data_save;
	private ii_zz_l name_copy_s_n;

	/// <summary>
	/// Passes the name "_WP". Because its third character is 'P', _pmx_s turns it into "__WP".
	/// </summary>
	public string _pmx_wp_s() {
		return _pmx_s("_WP", z_n.real_test_s, z_n.inp_out_s, job_permission_s);
	}

	/// <summary>
	/// Normalizes the inputs before the lookup. A name shorter than three characters, or whose
	/// third character fails the 'M'/'W' check, gets a leading underscore, so "_WP" becomes "__WP"
	/// while "__M" is kept. Any real_test_si other than REAL becomes TEST, and any inp_out_si other
	/// than OUT or O becomes I. permission_si is passed on unchanged.
	/// </summary>
	public string _pmx_s(string s_si, string real_test_si, string inp_out_si, string permission_si) {
		if (z_n.length(s_si) < 3 || !z_n.equal_b(z_n.get_c(s_si, 2), 'M', 'W')) s_si = "_" + s_si;
		if (!z_n.equal_b(real_test_si, "REAL")) real_test_si = "TEST";
		if (!z_n.equal_b(inp_out_si, "OUT", "O")) inp_out_si = "I";
		return z_mt_n.db_n.db_s(s_si, real_test_si, inp_out_si, permission_si, z_n.part_s, z_n.db_c, z_n);
	}

	/// <summary>
	/// Reads the current program line from index z_n.prog_n.i of z_n.prog_s_n.s as up to two
	/// comma-separated items and evaluates them into i_ni and j_ni. It returns false as soon as one
	/// evaluation fails, and any items after the second are ignored. For "n , 2", the trimmed texts
	/// "n" and "2" go to compute_b with i_ni and j_ni respectively.
	/// </summary>
	private bool repeat_set_b(ii_zz_l i_ni, ii_zz_l j_ni) {
		// edit_b runs on the line before the substring is taken, so the items are read from the
		// edited text.
		z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
		ii_zz_l a = new ii_zz_l();
		a.s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
		z_mt_n.space_cut_v(a);
		sx = z_n.split_sx(a.s, ',');
		i_ni.i = 0;
		// j_ni stays 1 when the line holds only one item.
		j_ni.i = 1;
		if (!compute_b(i_ni, z_n.trim_s(sx[0]))) return false;
		else {
			if (1 < z_n.count(sx)) if (!compute_b(j_ni, z_n.trim_s(sx[1]))) return false;
			return true;
		}
	}

	/// <summary>
	/// Builds one JOIN clause from the pending join state and appends it to join_a. Example:
	/// join_cmd_s "LEFT2", table "T2", last aliases "b" and "x", one key pair k/k2 and an empty
	/// join_on_s. This gives "LEFT OUTER JOIN T2 b" and then " ON  b.k=x.k2", each on its own line.
	/// The trailing 2 also drops the Z_CANCEL condition.
	/// </summary>
	private void join_after_v() {
		// Connector for the next condition: " ON  " before the first one and " AND " before every
		// later one. With no keys, the ON text or the Z_CANCEL check therefore opens the
		// condition.
		string a = " ON  ";
		sx = z_n.split_sx(join_key_s, ',');
		i = 0;
		// Each non-blank item of join_key_s overwrites the entry at the same index of
		// join_key_othor_a; a blank item leaves that entry as it was.
		for (; i < z_n.count(sx); i++) if (!z_n.equal_b(z_n.trim_s(sx[i]), "")) {
			z_n.remove_v(join_key_othor_a, i);
			z_n.insert_v(join_key_othor_a, i, z_n.trim_s(sx[i]));
		}
		// Only the most recent alias pair is used. j indexes the last entry of join_alias_my_a and
		// also selects the entry at that index from join_alias_other_a.
		j = z_n.count(join_alias_my_a) - 1;
		string c = (string)z_n.get_n(join_alias_my_a, j);
		// A trailing "2" is stripped to form the keyword, but join_cmd_s keeps it, so the later
		// check can still skip the Z_CANCEL condition.
		w_s_n.s = z_n.ends_with_b(join_cmd_s, "2") ? z_n.substring_s(join_cmd_s, 0, z_n.length(join_cmd_s) - 1) : join_cmd_s;
		// af, al, am and an all refer to the same object as w_s_n, so each step appends to the
		// clause built so far.
		ii_zz_l af = w_s_n;
		string[] f = new string[5];
		// COMMA gives a plain comma join. INNER gives "INNER JOIN", and any other command, such as
		// LEFT, gives "LEFT OUTER JOIN".
		f[0] = z_n.equal_b(join_cmd_s, "COMMA") ? "," : w_s_n.s + (!z_n.equal_b(w_s_n.s, "INNER") ? " OUTER" : "") + " JOIN ";
		f[1] = join_table_s;
		f[2] = " ";
		f[3] = c;
		f[4] = z_n.new_line_s();
		af.s = string.Concat(f);
		// A COMMA join gets no condition, so the key lists and join_on_s are not used for it,
		// though they are still cleared at the end.
		if (!z_n.equal_b(join_cmd_s, "COMMA")) {
			i = 0;
			string o;
			// Adds one equality per key pair. The left side is qualified by the last
			// join_alias_my_a entry and the right side by the join_alias_other_a entry at that
			// same index.
			for (; i < z_n.count(join_key_my_a); i++) {
				ii_zz_l al = w_s_n;
				o = al.s;
				f = new string[10];
				f[0] = o;
				f[1] = a;
				f[2] = (string)z_n.get_n(join_alias_my_a, j);
				f[3] = ".";
				f[4] = (string)z_n.get_n(join_key_my_a, i);
				f[5] = "=";
				f[6] = (string)z_n.get_n(join_alias_other_a, j);
				f[7] = ".";
				f[8] = (string)z_n.get_n(join_key_othor_a, i);
				f[9] = z_n.new_line_s();
				al.s = string.Concat(f);
				a = " AND ";
			}
			// Extra free-form condition, wrapped in parentheses and added only when it is not
			// blank after trimming.
			if (!z_n.equal_b(z_n.trim_s(join_on_s), "")) {
				ii_zz_l am = w_s_n;
				o = am.s;
				f = new string[6];
				f[0] = o;
				f[1] = a;
				f[2] = "(";
				f[3] = join_on_s;
				f[4] = ")";
				f[5] = z_n.new_line_s();
				am.s = string.Concat(f);
				a = " AND ";
			}
			// Without the 2 suffix, the join also requires Z_CANCEL of the joined alias to be a
			// single space.
			if (!z_n.ends_with_b(join_cmd_s, "2")) {
				ii_zz_l an = w_s_n;
				o = an.s;
				f = new string[5];
				f[0] = o;
				f[1] = a;
				f[2] = (string)z_n.get_n(join_alias_my_a, j);
				f[3] = ".Z_CANCEL=' '";
				f[4] = z_n.new_line_s();
				an.s = string.Concat(f);
			}
		}
		// Stores the finished clause and resets the per-join inputs. The alias lists are kept, so
		// later joins still see earlier aliases.
		z_n.add_v(join_a, w_s_n.s);
		join_cmd_s = "";
		join_key_s = "";
		join_on_s = "";
		z_n.clear_v(join_key_my_a);
		z_n.clear_v(join_key_othor_a);
	}
}
