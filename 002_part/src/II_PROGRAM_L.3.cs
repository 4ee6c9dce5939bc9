/*
 * Reads a line-based job script and turns it into the field, section, SQL and screen definitions
 * of ii_program_l, then lays out the screen. fetch_b walks z_n.program_a as triples of file index,
 * sequence text and line text. For each line it expands counter and permission tokens, tests
 * condition prefixes such as %NAME+ or digit runs, and dispatches commands like PROGRAM=, DATA=,
 * SET=, FORM=, COPY=, REPEAT= and the join commands. Control runs in one while loop whose numbered
 * jump values act as labels, so setting jump and continuing resumes at that step and falls through
 * every later step. Results go into shared fields such as data_a, set_a, form_a, etc_a, table_a
 * and the join and permission strings, which the layout code at the end and members such as
 * form_data_b, display_v and main_v read. On error, z_n.err_s and z_n.err2_s describe the line and
 * the method returns false.
 */
using System.Windows.Forms;
using System.IO.Compression;
using System.Security.Cryptography;

public partial class ii_program_l
{
	public bool fetch_b()
	{
		// Entry points of the loop below. Each block is guarded by 'label >= jump', so a jump
		// value starts at that block and falls through every later one in order. Values from
		// to_error upward end the loop and also select the error text that is written after it.
		int to_read = 1;
		int to_line = 2;
		int to_switch = 3;
		int to_sw_on = 4;
		int to_sw_off = 5;
		int to_command = 6;
		int to_bad_command = 7;
		int to_data = 8;
		int to_mark = 9;
		int to_check = 10;
		int to_section_start = 11;
		int to_section = 12;
		int to_title = 13;
		int to_next = 14;
		int to_copy_end = 15;
		int to_repeat = 16;
		int to_repeat0 = 17;
		int to_repeat2 = 18;
		int to_end = 19;
		int to_begin2 = 20;
		int to_error = 21;
		int to_bad_name = 22;
		int to_bad_type1 = 23;
		int to_bad_type2 = 24;
		int to_bad_mark = 25;
		int to_bad_filler = 26;
		// Dotted form of the current data name. It is kept after to_mark so that to_title can test
		// it for a Z_ prefix and append it to the key and data name lists.
		string alias_s = "";
		ii_zz_l get_type_n = new ii_zz_l ();
		ii_zz_l data_type_n = new ii_zz_l ();
		// Per-line state of '|' chains in condition prefixes: 0 means no chain, 1 means a failed
		// condition followed by '|', and 2 means a passed condition followed by '|'. It is reset
		// for every line at to_read.
		int sw_bar = 0;
		// The two characters that end the name in a %NAME switch test.
		char[] sign_cx = { '+', '-' };
		string file_s = "";
		string work_s = "";
		int i = 0;
		int j = 0;
		int close_i = 0;
		int brace_i = 0;
		int section_start = 0;
		string key_mark_s = "";
		string input_mark_s = "";
		string label_s = "";
		int data_i = 0;
		int set_i = 0;
		int start_i = 0;
		int end_i = 0;
		int label_len = 0;
		// Cursor for laying out SET fields: columns run from 1 to 80, rows start at 4, and row 13
		// is the last one allowed.
		int set_column = 1;
		int set_line = 4;
		int sw_check = 0;
		int sw_check2 = 0;
		int sw_title = 0;
		int sw_message = 0;
		int jump = 0;
		bool result_b = false;
		ii_zz_l edit_n = null;
		// Set after the first character of a data name, so that only the first character is barred
		// from being a digit.
		int sw_not_first = 0;
		int k = 0;
		// Becomes 9 when a dictionary field's table matches the program table, which tells the end
		// of to_title to drop the field's section and check texts.
		int sw_section_clear = 0;
		ii_zz_l alias1_n = null;
		ii_zz_l alias2_n = null;
		ii_zz_l alias3_n = null;
		ii_zz_l alias4_n = null;
		ii_zz_l table_edit_n = null;
		ii_zz_l table_data_n = null;
		ii_zz_l table_type_n = null;
		ii_zz_l line_edit_n = null;
		// Stays true until the first @ field of the form is met; that field fixes the row of
		// data_a entry 0 and applies indent.
		bool sw_first_b = false;
		// Minimum starting column for the first form line that holds a field: 13 for INPUT
		// programs, 2 for OUTPUT with control C_0, otherwise 0.
		int indent = 0;
		int col = 0;
		int field_len = 0;
		string form_s = "";
		ii_data_l form_data_n = null;
		int sign_len = 0;
		int line_i = 0;


		// Every call rebuilds the whole definition. Scan state, loop counters, scroll and form
		// limits, record counters and the text buffers are therefore reset before the first line
		// is read.
		z_n.prog_save_s = "";


		sw_data = SW_NON;
		sw_comment = 0;
		sw_comment2 = 0;
		column = 0;

		line = begin_line;

		name_start = 0;
		name2_start = 0;
		repeat_start = 0;
		repeat_max = 0;
		repeat_cnt = 0;
		repeat2_start = 0;
		repeat2_max = 0;
		repeat2_cnt = 0;
		repeat0_start = 0;
		repeat0_max = 0;
		repeat0_cnt = 0;

		program_cnt = 0;
		set_input_start = 0;
		keyboard_start_cnt = keyboard_cnt = -1;
		now_cnt = 0;
		sw_program_next = 0;
		// -1 means no DATA or SET entry has yet been marked as the last input field or as the key.
		// The layout step indexes data_a and set_a with these only when they are not -1.
		data_input_end_cnt = data_key_cnt = set_input_end_cnt = -1;
		set_input_start = 0;
		// -1 lets the SET layout detect its first shown field and record that row as
		// click_set_top.
		click_set_top = click_set_bottom = click_data_top = click_data_bottom = -1;
		sw_x_scroll = 0;
		line_start = 4;
		line_occurs = 0;
		line_offset = 1;
		column_max = column_occurs = form_column_offset = column_offset = 0;
		scroll_cnt_start = 0;
		scroll_cnt_max = form_right_max = z_n.X_MAX;
		scroll_x_line_top = scroll_y_line_top = z_n.max_value();
		form_x_max = column_max = z_n.X_MAX;
		form_y_max = line_max = z_n.Y_MAX;
		record_max = sw_y_scroll = 0;
		record_start_cnt = record_cnt = 1;
		sw_set_input_b = false;
		sw_set_key_input_b = false;


		program_s = "";
		w_data_dummy_s_n.s = "";
		wmi_s = "";
		code39_s = "";
		digit11_s = "";
		jan_s = "";
		full_size_s = "";
		page_s = "";

		z_n.sw_program = -1;

		close_i = 0;
		brace_i = 0;
		section_start = 0;
		key_mark_s = "";
		input_mark_s = "";
		label_s = "";
		data_i = 0;
		start_i = 0;
		end_i = 0;
		set_column = 1;
		set_line = 4;
		sw_check = 0;
		sw_check2 = 0;
		sw_title = 0;
		sw_message = 0;


		sw_resize_b = false;
		sw_form = 0;
		sw_caret_keep = 0;

		page_now = 0;
		page_max = 0;
		line_now = 1;
		form_occurs_start = -1;
		data_start = 1;
		set_start = 0;


		// Menu and time-job scripts ('M' or 'T') need no PROGRAM= line. program_s becomes NOT at
		// once, so commands gated on a non-empty program_s are active from the start, and
		// program_no begins at 1 in the PROGRAM= count.
		if ( z_n.equal_b ( z_mt_n.program_c , 'M' , 'T' ) == true )
		{
			program_no = 1;
			program_s = "NOT";
		}
		else
		{
			program_no = 0;

		}


		// A time job takes its three permissions from the menu and sends '=' lines to the BEGIN
		// entry of etc_a until a section command switches the target.
		if ( z_mt_n.program_c == 'T' )
		{
			job_permission_default_s = job_permission_s = sql_permission_s = z_n.menu_permission_s;
			sw_data = SW_ETC;
			w_data_n = section_data_n = (ii_data_l) z_n.get_n( etc_a , BEGIN );
			program_s = "NOT";
		}

		jump = 0;

		// Each pass handles one step of one line. continue re-enters the loop at the step named by
		// jump, and the loop is left only by break on errors or by return.
		while ( true )
		{
			if ( to_read >= jump )
			{
				// The '|' chain state never carries over from one line to the next.
				sw_bar = 0;
				// Reading ends once program_cnt reaches program_a_max while no COPY block is open.
				// A join still open from INNER=, LEFT= and similar commands is first closed by
				// join_after_v, and then the end step runs.
				if ( z_n.count ( copy_end_a ) == 0 && program_cnt >= z_n.program_a_max )
				{
					if ( z_n.equal_b ( join_cmd_s , "" ) == false ) join_after_v ();
					file_s = seq_s = z_n.prog_s_n.s = "";
					jump = to_end;
					continue;
				}

				// Past the rows actually loaded but still below program_a_max, the line is passed
				// to to_next, where the COPY end check can return to a saved position.
				if ( program_cnt >= z_n.count ( z_n.program_a ) )
				{
					jump = to_next;
					continue;
				}
				// Each script line takes three consecutive entries: file index, sequence text and
				// line text. program_cnt points at the first of the three, which is why every
				// advance and every saved position moves in steps of 3.
				file_s = (string) z_n.get_n ( z_n.program_a , program_cnt );
				seq_s = z_n.trim_s ( (string) z_n.get_n ( z_n.program_a , program_cnt + 1 ) );
				z_n.prog_s_n.s = z_n.trim_s ( (string) z_n.get_n ( z_n.program_a , program_cnt + 2 ) );
				// Counter tokens: $$, $- and $+ take the REPEAT0 counter while it runs, otherwise
				// the REPEAT2 counter; ##, #- and #+ take the REPEAT counter. With repeat_cnt 3,
				// 'A##B#+' becomes 'A3B4'. A counter of 0 means no loop is running, so its tokens
				// stay as written.
				if ( repeat0_cnt != 0 ) z_n.prog_s_n.s = z_n.replace_s ( z_n.replace_s ( z_n.replace_s ( z_n.prog_s_n.s , "$$" , repeat0_cnt + "" ) , "$-" , ( repeat0_cnt - 1 ) + "" ) , "$+" , ( repeat0_cnt + 1 ) + "" );
				else if ( repeat2_cnt != 0 ) z_n.prog_s_n.s = z_n.replace_s ( z_n.replace_s ( z_n.replace_s ( z_n.prog_s_n.s , "$$" , repeat2_cnt + "" ) , "$-" , ( repeat2_cnt - 1 ) + "" ) , "$+" , ( repeat2_cnt + 1 ) + "" );
				if ( repeat_cnt != 0 ) z_n.prog_s_n.s = z_n.replace_s ( z_n.replace_s ( z_n.replace_s ( z_n.prog_s_n.s , "##" , repeat_cnt + "" ) , "#-" , ( repeat_cnt - 1 ) + "" ) , "#+" , ( repeat_cnt + 1 ) + "" );
				// Permission tokens: ~~ becomes menu_permission_s, ~+ becomes that permission
				// followed by part_s, and ~- becomes part_s alone.
				z_n.prog_s_n.s = z_n.replace_s ( z_n.prog_s_n.s , "~~" , z_n.menu_permission_s );
				z_n.prog_s_n.s = z_n.replace_s ( z_n.prog_s_n.s , "~+" , z_n.menu_permission_s + z_n.part_s );
				z_n.prog_s_n.s = z_n.replace_s ( z_n.prog_s_n.s , "~-" , z_n.part_s );
				// The parse cursor restarts at column 0 for the new line text. The prog_ helpers
				// read and move it, and several steps below save and restore it.
				z_n.prog_n.i = 0;
			}

			// Line step: comment markers, block comment state and '=' continuation lines are
			// handled before any condition prefix is tested. A passed condition comes back here to
			// test the rest of the line.
			if ( to_line >= jump )
			{
				// A line starting with * is skipped whole.
				if ( z_n.prog_left_b ( "*" ) == true )
				{
					jump = to_next;
					continue;
				}

				// COMMENT_BEGIN and COMMENT2_BEGIN open two separate block comments. COMMENT_END
				// closes both of them, while COMMENT2_END closes only the second.
				if ( z_n.prog_left_b ( "COMMENT_BEGIN" ) == true )
				{
					sw_comment = 1;
					jump = to_next;
					continue;
				}

				if ( z_n.prog_left_b ( "COMMENT2_BEGIN" ) == true )
				{
					sw_comment2 = 1;
					jump = to_next;
					continue;
				}

				if ( z_n.prog_left_b ( "COMMENT_END" ) == true )
				{
					sw_comment = 0;
					sw_comment2 = 0;
					jump = to_next;
					continue;
				}

				if ( z_n.prog_left_b ( "COMMENT2_END" ) == true )
				{
					sw_comment2 = 0;
					jump = to_next;
					continue;
				}

				// Inside a block comment the line still goes through condition testing, so a
				// conditioned COMMENT_END can be reached. The command fallback then sends such
				// lines to to_next, and '=' lines are never collected.
				if ( sw_comment == 1 || sw_comment2 == 1 )
				{
					jump = to_switch;
					continue;
				}

				// '=' continues the current section: the rest of the line plus a newline goes to
				// section2_s of the entry chosen by the last DATA=, SET=, SQL= or section keyword.
				// Before PROGRAM= (empty program_s) it is ignored; with no section chosen yet it
				// is an error.
				if ( z_n.prog_left_b ( "=" ) == true )
				{
					if ( z_n.equal_b ( program_s, "" ) == true )
					{
						jump = to_next;
						continue;
					}

					if ( sw_data == SW_NON )
					{
						z_n.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)";
						jump = to_error;
						break;
					}
					section_data_n.section2_s += z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) + z_n.new_line_s ();
					// BEGIN_END copies each continuation into the END entry too, so both sections
					// receive the same text.
					if ( sw_data == SW_BEGIN_END )
					{
						( (ii_data_l) z_n.get_n ( etc_a , END ) ).section2_s += z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) + z_n.new_line_s ();
					}
					jump = to_next;
					continue;
				}
			}


			// Condition prefixes. %NAME+ or %NAME- compares the written sign with the value of
			// switch NAME in z_n.sw_a; a stored value other than '-', or a missing name, counts as
			// '+'. So %X- passes only after something such as MINUS=%X has stored '-', and %X+
			// passes otherwise.
			if ( to_switch >= jump )
			{

				if ( z_n.prog_left_b ( "%" ) == true )
				{
					// The switch name runs from the cursor to the next '+' or '-'. No sign at all,
					// or a sign right at the cursor (an empty name), is an error.
					i = z_n.index_any ( z_n.prog_s_n.s , sign_cx , z_n.prog_n.i );
					if ( z_n.equal_b ( i , -1 , z_n.prog_n.i ) == true )
					{
						jump = to_error;
						break;
					}

					work_s = z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i , i - z_n.prog_n.i );
					if ( z_mt_n.get_name_b ( z_n.sw_a , work_s ) == true )
					{
						work_s = z_mt_n.get_name_data_n.data_s;
						if ( z_n.equal_b ( work_s , "-" ) == false ) work_s = "+";
					}
					else
					{
						work_s = "+";
					}

					// The cursor moves past the sign, so the on and off steps see what follows the
					// condition.
					z_n.prog_n.i = i + 1;
					if ( z_n.get_c ( z_n.prog_s_n.s , i ) == z_n.get_c ( work_s , 0 ) )
					{
						jump = to_sw_on;
					}
					else
					{
						jump = to_sw_off;
					}
				}
				else
				{
					// A leading digit run tests the REPEAT counter: sw_check_b gets the run's
					// length and the counter converted by to_string_s with that length. A result
					// of 2 passes, 1 fails, and any other value lets the line go on to the next
					// kind of test.
					i = z_n.prog_n.i;
					while ( z_n.length ( z_n.prog_s_n.s ) > i && z_n.get_c ( z_n.prog_s_n.s , i ) >= '0' && z_n.get_c ( z_n.prog_s_n.s , i ) <= '9' ) i++;
					if ( i != z_n.prog_n.i )
					{
						i = sw_check_b ( i - z_n.prog_n.i , z_n.to_string_s ( repeat_cnt , i - z_n.prog_n.i ) + "" , "" );
						if ( i == 2 )
						{
							jump = to_sw_on;
							continue;
						}
						if ( i == 1 )
						{
							jump = to_sw_off;
							continue;
						}
					}


					// $ followed by digits makes the same test against the REPEAT0 counter while
					// it runs, otherwise against the REPEAT2 counter.
					if ( z_n.prog_left_b ( "$" ) == true )
					{
						i = z_n.prog_n.i;
						while ( z_n.length ( z_n.prog_s_n.s ) > i && z_n.get_c ( z_n.prog_s_n.s , i ) >= '0' && z_n.get_c ( z_n.prog_s_n.s , i ) <= '9' ) i++;
						if ( i != z_n.prog_n.i )
						{
							if ( repeat0_cnt != 0 )
							{
								i = sw_check_b ( i - z_n.prog_n.i , z_n.to_string_s ( repeat0_cnt , i - z_n.prog_n.i ) + "" , "" );
								if ( i == 2 )
								{
									jump = to_sw_on;
									continue;
								}
							}
							else
							{
								i = sw_check_b ( i - z_n.prog_n.i , z_n.to_string_s ( repeat2_cnt , i - z_n.prog_n.i ) + "" , "" );
								if ( i == 2 )
								{
									jump = to_sw_on;
									continue;
								}
							}
							if ( i == 1 )
							{
								jump = to_sw_off;
								continue;
							}
						}
					}


					// Remaining conditions are tried in order against the platform and database
					// characters, the language, program_s, test_s and the menu kind; sw_check_b's
					// first argument selects the kind of prefix. A line that matches none of them
					// is a command, unless a block comment is open or a failed '|' chain (sw_bar
					// 1) suppresses it.
					if ( ( i = sw_check_b ( 1 , "" + z_n.os_c , "" + z_n.db_c ) ) == 2 ) jump = to_sw_on;
					else if ( i == 1 ) jump = to_sw_off;
					else if ( ( i = sw_check_b ( 2 , z_n.lang_s , "" ) ) == 2 ) jump = to_sw_on;
					else if ( i == 1 ) jump = to_sw_off;
					else if ( ( i = sw_check_b ( 3 , program_s , "" ) ) == 2 ) jump = to_sw_on;
					else if ( i == 1 ) jump = to_sw_off;
					else if ( ( i = sw_check_b ( 4 , z_n.test_s , "" ) ) == 2 ) jump = to_sw_on;
					else if ( i == 1 ) jump = to_sw_off;
					else if ( ( i = sw_check_b ( 5 , program_s , "" ) ) == 2 ) jump = to_sw_on;
					else if ( i == 1 ) jump = to_sw_off;
					else if ( ( i = sw_check_b ( 6 , program_s , "" ) ) == 2 ) jump = to_sw_on;
					else if ( i == 1 ) jump = to_sw_off;
					else if ( ( i = sw_check_b ( 10 , "MENU_" + z_n.menu_kind_s , "" ) ) == 2 ) jump = to_sw_on;
					else if ( i == 1 ) jump = to_sw_off;
					else if ( ( i = sw_check_b ( 11 , "MENU_" + z_n.menu_kind_s , "" ) ) == 2 ) jump = to_sw_on;
					else if ( i == 1 ) jump = to_sw_off;
					else if ( sw_comment == 1 || sw_comment2 == 1 || sw_bar == 1 ) jump = to_next;
					else jump = to_command;
				}
			}
			else if ( to_sw_on >= jump )
			{
				// A passed condition: a following '|' marks the rest of an OR chain as already
				// satisfied (sw_bar 2); otherwise the chain state clears. Spaces are skipped and
				// the remainder is tested again from the line step, so conditions can be stacked.
				if ( z_n.prog_left_b ( "|" ) == true ) sw_bar = 2;
				else sw_bar = 0;
				for ( ; z_n.prog_n.i < z_n.length ( z_n.prog_s_n.s ) ; z_n.prog_n.i++ ) if ( z_n.get_c ( z_n.prog_s_n.s , z_n.prog_n.i ) != ' ' )
					{
						break;
					}

				jump = to_line;
			}
			else if ( to_sw_off >= jump )
			{
				// A failed condition followed by '|' leaves the decision to the next condition;
				// sw_bar becomes 1 unless an earlier member already passed. For '%A+|%B+ CMD': if
				// A fails and B passes, CMD runs; if A passes and B fails, sw_bar resets to 0 and
				// CMD runs; if both fail, the line is skipped.
				if ( z_n.prog_left_b ( "|" ) == true )
				{
					if ( sw_bar == 0 ) sw_bar = 1;
					for ( ; z_n.prog_n.i < z_n.length ( z_n.prog_s_n.s ) ; z_n.prog_n.i++ ) if ( z_n.get_c ( z_n.prog_s_n.s , z_n.prog_n.i ) != ' ' )
						{
							break;
						}

					jump = to_line;
				}
				else if ( sw_bar == 2 )
				{
					sw_bar = 0;
					jump = to_line;
				}
				else jump = to_next;
			}
			else
			{
				if ( to_command >= jump )
				{
					// In a menu script, once a program kind is set, bare section keywords pick the
					// etc_a or data_a entry that later '=' lines feed. BEGIN_END is tested before
					// BEGIN, and STOP_AFTER before STOP, so that the longer keyword is taken
					// first.
					if ( z_n.equal_b ( z_n.main_program_s , "MENU" ) == true && z_n.equal_b ( program_s , "" ) == false )
					{
						if ( z_n.prog_left_b ( "START" ) == true )
						{
							sw_data = SW_START;
							w_data_n = section_data_n = (ii_data_l) z_n.get_n ( data_a , START );
							jump = to_next;
							continue;
						}
						else if ( z_n.prog_left_b ( "STOP_BEFORE" ) == true )
						{
							sw_data = SW_ETC;
							w_data_n = section_data_n = (ii_data_l) z_n.get_n ( etc_a , STOP_BEFORE );
							jump = to_next;
							continue;
						}
						else if ( z_n.prog_left_b ( "STOP_AFTER" ) == true || z_n.prog_left_b ( "STOP" ) == true )
						{
							sw_data = SW_ETC;
							w_data_n = section_data_n = (ii_data_l) z_n.get_n ( etc_a , STOP_AFTER );
							jump = to_next;
							continue;
						}
						else if ( z_n.prog_left_b ( "BEGIN_END" ) == true )
						{
							sw_data = SW_BEGIN_END;
							w_data_n = section_data_n = (ii_data_l) z_n.get_n ( etc_a , BEGIN );
							jump = to_next;
							continue;
						}
						else if ( z_n.prog_left_b ( "BEGIN" ) == true )
						{
							sw_data = SW_ETC;
							w_data_n = section_data_n = (ii_data_l) z_n.get_n ( etc_a , BEGIN );
							jump = to_next;
							continue;
						}
						else if ( z_n.prog_left_b ( "END" ) == true )
						{
							sw_data = SW_ETC;
							w_data_n = section_data_n = (ii_data_l) z_n.get_n ( etc_a , END );
							jump = to_next;
							continue;
						}
						else if ( z_n.prog_left_b ( "COLOR" ) == true )
						{
							sw_data = SW_ETC;
							w_data_n = section_data_n = (ii_data_l) z_n.get_n ( etc_a , COLOR );
							jump = to_next;
							continue;
						}
					}


					// A command is the word before '='. A line without '=' is ignored before
					// PROGRAM=; otherwise it goes to to_bad_command, which lets blank lines
					// through and rejects anything else.
					if ( z_n.prog_word_b ( w_s_n , "=" ) == false )
					{
						cmd_s = w_s_n.s;
						if ( z_n.equal_b ( program_s, "" ) == true )
						{
							jump = to_next;
							continue;
						}

						jump = to_bad_command;
						continue;

					}

					// Commands are matched without regard to case, by upper-casing the word.
					cmd_s = z_n.upper_s ( w_s_n.s );

					// JOIN_KEY lines build up a comma list that may hold at most as many items as
					// the index columns found by the join command. They are accepted only after a
					// join command other than COMMA=.
					if ( z_n.equal_b ( cmd_s , "JOIN_KEY" ) == true )
					{
						if ( z_n.equal_b ( program_s , "" ) == true )
						{
							jump = to_next;
							continue;
						}
						if ( z_n.equal_b ( join_cmd_s , "" , "COMMA" ) == true )
						{
							z_n.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
							jump = to_error;
							break;
						}
						join_key_s += z_n.trim_s ( z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) );
						sx = z_n.split_sx ( join_key_s , ',' );
						if ( z_n.count ( sx ) > z_n.count ( join_key_my_a ) )
						{
							z_n.err_s = "over (index) (" + z_n.count ( sx ) + ">" + z_n.count ( join_key_my_a ) + ")";
							jump = to_error;
							break;
						}

						jump = to_next;
						continue;
					}

					// JOIN_ON and JOIN_WHERE lines are gathered into join_on_s, one per text line.
					if ( z_n.equal_b ( cmd_s , "JOIN_ON" , "JOIN_WHERE" ) == true )
					{
						if ( z_n.equal_b ( program_s , "" ) == true )
						{
							jump = to_next;
							continue;
						}
						if ( z_n.equal_b ( join_cmd_s , "" , "COMMA" ) == true )
						{
							z_n.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
							jump = to_error;
							break;
						}
						join_on_s += ( z_n.equal_b ( join_on_s , "" ) == true ? "" : z_n.new_line_s () ) + z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i );
						jump = to_next;
						continue;
					}

					// Any other command closes the open join, so JOIN_KEY and JOIN_ON lines must
					// follow their join command directly.
					if ( z_n.equal_b ( join_cmd_s , "" ) == false ) join_after_v ();
					// to_command also serves as the "not handled" value: each case in the first
					// switch replaces it, and only lines still at to_command go on to the second
					// switch.
					jump = to_command;

					switch ( cmd_s )
					{
					// COPY=name replays a block of lines recorded by NAME= or NAME2=. For a name
					// starting with @, it replays lines loaded once from the ETC table and cached
					// in copy_etc_name_a, copy_etc_start_a and copy_etc_end_a.
					case "COPY":
						if ( data_set_b ( name_copy_s_n , 2 ) == false )
						{
							jump = to_error;
							break;
						}
						if ( z_n.equal_b ( name_copy_s_n.s , "" ) == true )
						{
							z_n.err_s = "COPY is null";
							jump = to_error;
							break;
						}
						if ( ( i = z_n.index ( name_a , name_copy_s_n.s ) ) == -1 )
						{
							if ( z_n.starts_with_b ( name_copy_s_n.s , "@" ) == true )
							{
								if ( ( i = z_n.index ( z_n.copy_etc_name_a , name_copy_s_n.s ) ) == -1 )
								{
									// The query returns three columns per row, ordered by
									// sequence: a file value of '9', a five-character sequence and
									// the text, which matches the triple layout. Single quotes in
									// the name are doubled inside the literal. A nonzero return
									// from sql_dbo_zzzz counts as a failed query.
									if ( z_mt_n.sql_n.sql_dbo_zzzz ( "SELECT '9'," + z_mt_n.db_n.substr_s + "(ZZZZZZ_KEY2" + z_mt_n.db_n.from_s + "26" + z_mt_n.db_n.for_s + "5),ZZZZZZ_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s ()
										+ "_ETC_TABLE WHERE ZZZZZZ_KEY1='ZZZZZZ_COPY' AND " + ( z_n.db_c == 'F' ? "" : "R" ) + "TRIM(" + z_mt_n.db_n.substr_s + "(ZZZZZZ_KEY2" + z_mt_n.db_n.from_s + "1" + z_mt_n.db_n.for_s + "25))='"
										+ z_n.replace_s ( z_n.substring_s ( name_copy_s_n.s , 1 ) , "'" , "''" ) + "' AND Z_CANCEL=' ' ORDER BY 2" ) != 0 )
									{
										z_n.err_s = "bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_n.substring_s ( name_copy_s_n.s , 1 ) + ")";
										jump = to_error;
										break;
									}
									if ( z_n.count ( z_mt_n.sql_n.sql_a ) == 0 )
									{
										z_n.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_n.substring_s ( name_copy_s_n.s , 1 ) + ")";
										jump = to_error;
										break;
									}
									// The loaded rows are appended to program_a, so their start
									// and end are triple positions that COPY can jump to like any
									// named block.
									z_n.add_v ( z_n.copy_etc_name_a , name_copy_s_n.s );
									z_n.add_v ( z_n.copy_etc_start_a , z_n.count ( z_n.program_a ) );
									for ( i = 0 ; i < z_n.count ( z_mt_n.sql_n.sql_a ) ; i++ ) z_n.add_v ( z_n.program_a , z_n.get_n ( z_mt_n.sql_n.sql_a , i ) );
									z_n.clear_v ( z_mt_n.sql_n.sql_a );
									z_n.add_v ( z_n.copy_etc_end_a , z_n.count ( z_n.program_a ) );
									i = z_n.count ( z_n.copy_etc_end_a ) - 1;
								}
								// The cached block is also registered in name_a, so later COPY
								// lines find it in the first lookup.
								z_n.add_v ( name_a , z_n.get_n ( z_n.copy_etc_name_a , i ) );
								z_n.add_v ( name_start_a , z_n.get_n ( z_n.copy_etc_start_a , i ) );
								z_n.add_v ( name_end_a , z_n.get_n ( z_n.copy_etc_end_a , i ) );
								i = z_n.count ( name_end_a ) - 1;
							}
							else
							{
								z_n.err_s = "not found (NAME? =" + name_copy_s_n.s + ")";
								jump = to_error;
								break;
							}
						}
						// An empty block is skipped. Otherwise the return point (the line after
						// COPY) and the block end are pushed, and reading jumps to the block
						// start; to_copy_end pops both when program_cnt reaches the end, which
						// lets COPY blocks nest.
						if ( (int) z_n.get_n ( name_end_a , i ) <= (int) z_n.get_n ( name_start_a , i ) )
						{
							jump = to_next;
							break;
						}
						z_n.add_v ( copy_save_a , program_cnt + 3 );
						z_n.add_v ( copy_end_a , (int) z_n.get_n ( name_end_a , i ) );
						program_cnt = (int) z_n.get_n ( name_start_a , i );
						jump = to_read;
						break;

					// DICTIONARY= passes its value to sql_n.set_dictionary along with table_a; a
					// nonzero result is an error.
					case "DICTIONARY":
						if ( z_n.equal_b ( program_s , "" ) == true )
						{
							jump = to_next;
							break;
						}
						if ( data_set_b ( w_s_n ) == false )
						{
							jump = to_error;
							break;
						}
						if ( z_mt_n.sql_n.set_dictionary ( table_a , w_s_n.s , z_n.inp_out_s ) != 0 )
						{
							jump = to_error;
							break;
						}
						jump = to_next;
						break;

					// FORM lines are collected for the layout step. The first FORM0 marks the form
					// line where the repeating record block starts.
					case "FORM0":
					case "FORM":
					case "FORM1":
						if ( z_n.equal_b ( program_s , "" ) == true )
						{
							jump = to_next;
							break;
						}
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}
						if ( z_n.equal_b ( cmd_s , "FORM0" ) == true && form_occurs_start == -1 ) form_occurs_start = z_n.count ( form_a );
						z_n.add_v ( form_a , z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) );
						sw_form = 1;
						jump = to_next;
						break;

					// FORM2 extends the last FORM, FORM0 or FORM1 line. sw_form allows only one
					// extension per line.
					case "FORM2":
						if ( z_n.equal_b ( program_s , "" ) == true )
						{
							jump = to_next;
							break;
						}
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}
						if ( sw_form != 1 )
						{
							z_n.err_s = "not after (FORM0=,FORM1=)";
							jump = to_error;
							break;
						}
						z_n.set_v ( form_a , z_n.count ( form_a ) - 1 , (string) z_n.get_n ( form_a , z_n.count ( form_a ) - 1 ) + z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) );
						sw_form = 0;
						jump = to_next;
						break;

					// LINE= sets line_default, the upper limit on how many record blocks the
					// screen shows.
					case "LINE":
						if ( z_n.equal_b ( program_s , "" ) == true )
						{
							jump = to_next;
							break;
						}
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}
						if ( data_set_b ( w_s_n , 2 ) == false )
						{
							jump = to_error;
							break;
						}
						line_default = z_n.to_int ( w_s_n.s , '0' , 0 , 1 );
						if ( z_n.return_b == false )
						{
							jump = to_error;
							break;
						}
						jump = to_next;
						break;

					// NAME= closes any open NAME2 and NAME block at the current line and starts a
					// new block at the next line. With NAME=A at triple 30 and the next NAME= at
					// triple 60, A is recorded as 33 up to 60, excluding both NAME lines. An empty
					// name only closes blocks.
					case "NAME":
						if ( name2_start != 0 )
						{
							if ( name2_start == program_cnt )
							{
								z_n.err_s = "program is null (NAME2=" + name2_name_n.s + ")";
								jump = to_error;
								break;
							}
							z_n.add_v ( name_a , name2_name_n.s );
							z_n.add_v ( name_start_a , name2_start );
							z_n.add_v ( name_end_a , program_cnt );
							name2_start = 0;
						}
						if ( name_start != 0 )
						{
							if ( name_start == program_cnt )
							{
								z_n.err_s = "program is null (NAME=" + name_name_n.s + ")";
								jump = to_error;
								break;
							}
							z_n.add_v ( name_a , name_name_n.s );
							z_n.add_v ( name_start_a , name_start );
							z_n.add_v ( name_end_a , program_cnt );
							name_start = 0;
						}
						if ( data_set_b ( name_name_n , 1 ) == false )
						{
							jump = to_error;
							break;
						}
						if ( z_n.index ( name_a , name_name_n.s ) != -1 )
						{
							z_n.err_s = "same (NAME) (NAME?=" + name_name_n.s + ")";
							jump = to_error;
							break;
						}
						if ( z_n.equal_b ( name_name_n.s , "" ) == false ) name_start = program_cnt + 3;
						jump = to_next;
						break;

					// NAME2 blocks work the same way, with three differences: they are ignored
					// while a COPY replays, they close only the previous NAME2 block, and they may
					// not reuse the name of the open NAME block.
					case "NAME2":
						if ( z_n.count ( copy_save_a ) > 0 )
						{
							jump = to_next;
							break;
						}
						if ( name2_start != 0 )
						{
							if ( name2_start == program_cnt )
							{
								z_n.err_s = "program is null (NAME2=" + name2_name_n.s + ")";
								jump = to_error;
								break;
							}
							z_n.add_v ( name_a , name2_name_n.s );
							z_n.add_v ( name_start_a , name2_start );
							z_n.add_v ( name_end_a , program_cnt );
							name2_start = 0;
						}
						if ( data_set_b ( name2_name_n , 1 ) == false )
						{
							jump = to_error;
							break;
						}
						if ( z_n.index ( name_a , name2_name_n.s ) != -1 || ( z_n.equal_b ( name2_name_n.s , "" ) == false && z_n.equal_b ( name_name_n.s , name2_name_n.s ) == true ) )
						{
							z_n.err_s = "find (same name) (NAME?=" + name2_name_n.s + ")";
							jump = to_error;
							break;
						}
						if ( z_n.equal_b ( name2_name_n.s , "" ) == false ) name2_start = program_cnt + 3;
						jump = to_next;
						break;

					// PERMISSION= and JOB_PERMISSION= replace all three permission strings once
					// check_permission_b accepts the value. They are refused in menu and time-job
					// scripts.
					case "PERMISSION":
					case "JOB_PERMISSION":
						if ( z_n.equal_b ( program_s , "" ) == true )
						{
							jump = to_next;
							break;
						}
						if ( z_mt_n.program_c == 'M' )
						{
							z_n.err_s = "not use (i?_menu.txt)";
							jump = to_error;
							break;
						}
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}
						if ( data_set_b ( w_s_n , 2 ) == false )
						{
							jump = to_error;
							break;
						}
						if ( z_mt_n.check_permission_b ( w_s_n.s , cmd_s + "=" ) == false )
						{
							jump = to_error;
							break;
						}
						job_permission_default_s = job_permission_s = sql_permission_s = w_s_n.s;
						jump = to_next;
						break;

					// FROM=alias,table sets the program's main table through set_table_b. It is
					// refused for 'M' and 'J' scripts and when keep_alias_a already holds an
					// alias; a value without a comma does nothing.
					case "FROM":
						if ( z_mt_n.program_c == 'M' )
						{
							z_n.err_s = "not use (i?_menu.txt)";
							jump = to_error;
							break;
						}
						if ( z_mt_n.program_c == 'J' )
						{
							z_n.err_s = "not use (MENU)";
							jump = to_error;
							break;
						}
						if ( z_n.count ( keep_alias_a ) > 0 )
						{
							z_n.err_s = "only one (FROM)";
							jump = to_error;
							break;
						}
						sx = z_n.split_sx ( z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) , ',' );
						if ( z_n.count ( sx ) > 1 )
						{
							table_alias_s = z_mt_n.alias_s ( z_n.trim_s ( sx [ 0 ] ) );
							table_s = z_n.trim_s ( sx [ 1 ] );
							if ( set_table_b () == false )
							{
								jump = to_error;
								break;
							}
						}
						jump = to_next;
						break;

					// PROGRAM= lines are counted in program_no, and only the one whose count
					// equals the size of program_list_n.a is parsed. Lines before it run with
					// program_s empty, so most commands are skipped. With a list of two, the first
					// PROGRAM= is skipped, the second is parsed, and a third ends reading with
					// sw_program_next set.
					case "PROGRAM":
						if ( z_mt_n.program_c == 'M' )
						{
							z_n.err_s = "not use (i?_menu.txt)";
							jump = to_error;
							break;
						}
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}
						if ( program_no == z_n.count ( z_mt_n.program_list_n.a ) )
						{
							sw_program_next = 1;
							jump = to_end;
							break;
						}
						program_no++;
						if ( program_no < z_n.count ( z_mt_n.program_list_n.a ) )
						{
							jump = to_next;
							break;
						}
						// Parsing a program resets the permissions to the menu's, takes the kind
						// (OUTPUT, INPUT or NOT, with an empty kind meaning menu_kind_s), and
						// starts '=' collection in BEGIN.
						job_permission_default_s = job_permission_s = sql_permission_s = z_n.menu_permission_s;
						sx = z_n.split_sx ( z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) , ',' );
						program_s = z_n.upper_s ( z_n.trim_s ( sx [ 0 ] ) );
						if ( z_n.equal_b ( program_s , "" ) == true ) program_s = z_n.menu_kind_s;
						if ( z_n.equal_b ( program_s , "OUTPUT" , "INPUT" , "NOT" ) == false )
						{
							z_n.err_s = z_n.equal_err_s;
							jump = to_error;
							break;
						}
						// INPUT programs set data_start to 0, so the single-display loop at the
						// end starts with entry 0 instead of entry 1.
						if ( z_n.equal_b ( program_s , "INPUT" ) == true ) data_start = 0;
						sw_data = SW_ETC;
						w_data_n = section_data_n = (ii_data_l) z_n.get_n ( etc_a , BEGIN );
						sel_s = z_n.inp_out_s;
						// Default switches for the SQL pieces: for OUTPUT, Z_CANCEL_SELECT is '-'
						// and Z_CANCEL_WHERE '+'; for other kinds the reverse. All ZZZZZZ_SQL_
						// switches start as '+', and %NAME tests and PLUS=/MINUS= read and change
						// them.
						z_mt_n.set_name_data_b ( z_n.sw_a , "Z_CANCEL_SELECT" , z_n.equal_b ( program_s , "OUTPUT" ) == true ? "-" : "+" );
						z_mt_n.set_name_data_b ( z_n.sw_a , "Z_CANCEL_WHERE" , z_n.equal_b ( program_s , "OUTPUT" ) == true ? "+" : "-" );
						z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_SELECT" , "+" );
						z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_FROM" , "+" );
						z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_LEFT" , "+" );
						z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_WHERE" , "+" );
						z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_GROUP" , "+" );
						z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_HAVING" , "+" );
						z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_ORDER" , "+" );
						// Optional second and third fields give the main alias and table.
						if ( z_n.count ( sx ) > 2 )
						{
							table_alias_s = z_mt_n.alias_s ( z_n.trim_s ( sx [ 1 ] ) );
							table_s = z_n.trim_s ( sx [ 2 ] );
							if ( set_table_b () == false )
							{
								jump = to_error;
								break;
							}
						}
						jump = to_next;
						break;

					// A REPEAT line both closes and opens loops. If an inner REPEAT2 loop or the
					// REPEAT loop still has rounds left, this line acts as its end and jumps back.
					// Once that loop is finished, the line clears it and opens a new one through
					// repeat_set_b, with the body starting at the next line. i_n holds the last
					// count and j_n the first.
					case "REPEAT":
						if ( repeat2_cnt < repeat2_max )
						{
							jump = to_repeat2;
							break;
						}
						repeat2_start = repeat2_max = repeat2_cnt = 0;
						if ( repeat_cnt < repeat_max )
						{
							jump = to_repeat;
							break;
						}
						repeat_start = repeat_max = repeat_cnt = 0;
						if ( repeat_set_b ( i_n , j_n ) == false )
						{
							jump = to_error;
							break;
						}
						// No loop opens when the first count is above the last. With first 1 and
						// last 3, the body runs with counter 1, 2 and 3; the closing REPEAT line
						// then finds 3 < 3 false, resets the loop and reads its own bounds.
						if ( i_n.i >= j_n.i )
						{
							repeat_max = i_n.i;
							repeat_cnt = j_n.i;
							repeat_start = program_cnt + 3;
						}
						jump = to_next;
						break;

					// REPEAT0 is the outermost level: it first closes running REPEAT2 and REPEAT
					// loops, then handles its own.
					case "REPEAT0":
						if ( repeat2_cnt < repeat2_max )
						{
							jump = to_repeat2;
							break;
						}
						repeat2_start = repeat2_max = repeat2_cnt = 0;
						if ( repeat_cnt < repeat_max )
						{
							jump = to_repeat;
							break;
						}
						repeat_start = repeat_max = repeat_cnt = 0;
						if ( repeat0_cnt < repeat0_max )
						{
							jump = to_repeat0;
							break;
						}
						repeat0_start = repeat0_max = repeat0_cnt = 0;
						if ( repeat_set_b ( i_n , j_n ) == false )
						{
							jump = to_error;
							break;
						}
						if ( i_n.i >= j_n.i )
						{
							repeat0_max = i_n.i;
							repeat0_cnt = j_n.i;
							repeat0_start = program_cnt + 3;
						}
						jump = to_next;
						break;

					// REPEAT2 is the innermost level and checks only its own loop.
					case "REPEAT2":
						if ( repeat2_cnt < repeat2_max )
						{
							jump = to_repeat2;
							break;
						}
						repeat2_start = repeat2_max = repeat2_cnt = 0;
						if ( repeat_set_b ( i_n , j_n ) == false )
						{
							jump = to_error;
							break;
						}
						if ( i_n.i >= j_n.i )
						{
							repeat2_max = i_n.i;
							repeat2_cnt = j_n.i;
							repeat2_start = program_cnt + 3;
						}
						jump = to_next;
						break;

					// TABLE= and the join commands add 'alias,table[,other alias[,index]]' to
					// table_a under '&' plus the alias. Aliases starting with S and repeated
					// aliases are refused. A join also needs a main alias from PROGRAM= or FROM=,
					// and it records which alias it joins to.
					case "FULL":
					case "FULL2":
					case "LEFT":
					case "LEFT2":
					case "RIGHT":
					case "RIGHT2":
					case "INNER2":
					case "INNER":
					case "COMMA":
					case "TABLE":
						if ( z_n.equal_b ( program_s , "" ) == true )
						{
							jump = to_next;
							break;
						}
						if ( z_n.equal_b ( cmd_s , "TABLE" ) == false )
						{
							join_cmd_s = cmd_s;
							if ( z_n.equal_b ( table_alias_s , "" ) == true )
							{
								z_n.err_s = "not after(PROGRAM=...TABLE)";
								jump = to_error;
								break;
							}
						}
						sx = z_n.split_sx ( z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) , ',' );
						if ( z_n.count ( sx ) < 2 )
						{
							z_n.err_s = "not found (,)";
							jump = to_error;
							break;
						}
						w_s_n.s = z_mt_n.alias_s ( z_n.trim_s ( sx [ 0 ] ) );
						if ( z_n.starts_with_b ( w_s_n.s , "S" ) == true )
						{
							z_n.err_s = "bad (alias name S..) (" + w_s_n.s + ") ";
							jump = to_error;
							break;
						}
						// The break inside the loop only leaves the for statement; the jump test
						// after it leaves the switch.
						for ( i = 0 ; i < z_n.count ( keep_alias_a ) ; i++ ) if ( z_n.equal_b ( w_s_n.s , (string) z_n.get_n ( keep_alias_a , i ) ) == true )
							{
								z_n.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
								jump = to_error;
								break;
							}
						if ( jump == to_error ) break;
						z_n.add_v ( keep_alias_a , w_s_n.s );
						z_n.add_v ( keep_table_a , z_n.trim_s ( sx [ 1 ] ) );
						if ( z_mt_n.sql_n.set_table ( table_a , "&" + w_s_n.s , z_mt_n.edit_s ( z_n.trim_s ( sx [ 1 ] ) ) , z_n.inp_out_s , 0 ) != 0 )
						{
							jump = to_error;
							break;
						}
						if ( z_n.equal_b ( join_cmd_s , "" ) == false )
						{
							for ( i = 0 ; i < z_n.count ( join_alias_my_a ) ; i++ ) if ( z_n.equal_b ( w_s_n.s , (string) z_n.get_n ( join_alias_my_a , i ) ) == true )
								{
									z_n.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
									jump = to_error;
									break;
								}
							if ( jump == to_error ) break;
							z_n.add_v ( join_alias_my_a , w_s_n.s );
							join_table_s = z_n.trim_s ( sx [ 1 ] );
							// The other side of the join defaults to the first alias in
							// join_alias_my_a. A named other side must already be in that list.
							w_s_n.s = z_n.count ( sx ) > 2 ? z_mt_n.alias_s ( z_n.trim_s ( sx [ 2 ] ) ) : "";
							if ( z_n.equal_b ( w_s_n.s , "" ) == true ) w_s_n.s = (string) z_n.get_n ( join_alias_my_a , 0 );
							else
							{
								for ( i = 0 ; i < z_n.count ( join_alias_my_a ) ; i++ ) if ( z_n.equal_b ( w_s_n.s , (string) z_n.get_n ( join_alias_my_a , i ) ) == true )
									{
										break;
									}
								if ( i == z_n.count ( join_alias_my_a ) )
								{
									z_n.err_s = "not found (alias name) (&" + w_s_n.s + ") ";
									jump = to_error;
									break;
								}
							}
							z_n.add_v ( join_alias_other_a , w_s_n.s );
							// Index field: a missing or empty index means 0, and '*' or a COMMA
							// join takes no key. A number from 0 to 9 is looked up in
							// sql_n.index_a, read in groups of three with the column at offset 2,
							// and each match goes into both key lists. Finding no match is an
							// error.
							w_s_n.s = z_n.count ( sx ) > 3 ? z_n.trim_s ( sx [ 3 ] ) : "0";
							if ( z_n.equal_b ( w_s_n.s , "*" ) == false && z_n.equal_b ( join_cmd_s , "COMMA" ) == false )
							{
								if ( z_n.equal_b ( w_s_n.s , "" ) == true ) w_s_n.s = "0";
								i = z_n.to_int ( w_s_n.s , '+' , 0 , 0 );
								if ( z_n.return_b == false )
								{
									z_n.err_s = "bad (index not plus) index(" + w_s_n.s + ")";
									jump = to_error;
									break;
								}
								if ( i > 9 )
								{
									z_n.err_s = "over (index) (" + w_s_n.s + ">9)";
									jump = to_error;
									break;
								}
								for ( i = 0 ; i < z_n.count ( z_mt_n.sql_n.index_a ) ; i += 3 ) if ( z_n.equal_b ( w_s_n.s , (string) z_n.get_n ( z_mt_n.sql_n.index_a , i ) ) == true )
									{
										z_n.add_v ( join_key_my_a , z_n.get_n ( z_mt_n.sql_n.index_a , i + 2 ) );
										z_n.add_v ( join_key_othor_a , z_n.get_n ( z_mt_n.sql_n.index_a , i + 2 ) );
									}
								if ( z_n.count ( join_key_my_a ) == 0 )
								{
									z_n.err_s = "not found (index) (" + w_s_n.s + ")";
									jump = to_error;
									break;
								}
							}
						}
						jump = to_next;
						break;

					// MINUS=%NAME and PLUS=%NAME set switch NAME to '-' or '+' for later %NAME
					// tests. After spaces are cut, the value must be % followed by at least one
					// character.
					case "MINUS":
						if ( data_set_b ( w_s_n , 2 ) == false )
						{
							jump = to_error;
							break;
						}
						z_mt_n.space_cut_v ( w_s_n );
						if ( z_n.length ( w_s_n.s ) < 2 || z_n.get_c ( w_s_n.s , 0 ) != '%' )
						{
							jump = to_error;
							break;
						}
						z_mt_n.set_name_data_b ( z_n.sw_a , z_n.substring_s ( w_s_n.s , 1 ) , "-" );
						jump = to_next;
						break;

					case "PLUS":
						if ( data_set_b ( w_s_n , 2 ) == false )
						{
							jump = to_error;
							break;
						}
						z_mt_n.space_cut_v ( w_s_n );
						if ( z_n.length ( w_s_n.s ) < 2 || z_n.get_c ( w_s_n.s , 0 ) != '%' )
						{
							jump = to_error;
							break;
						}
						z_mt_n.set_name_data_b ( z_n.sw_a , z_n.substring_s ( w_s_n.s , 1 ) , "+" );
						jump = to_next;
						break;
					}

					// A jump of to_error or above leaves the loop, a handled command continues at
					// its new step, and only unmatched lines go on.
					if ( jump >= to_error ) break;
					if ( jump != to_command ) continue;

					// The second group of commands applies only inside a program.
					if ( z_n.equal_b ( program_s , "" ) == true )
					{
						jump = to_next;
						continue;
					}

					switch ( cmd_s )
					{
					// WORK= defines a working field like DATA=, but in work_a and without changing
					// section_data_n. sw_data is saved here and restored at the end of to_title.
					case "WORK":
						sw_data_save = sw_data;
						sw_data = SW_WORK;
						z_n.add_v ( work_a , w_data_n = new ii_data_l ( z_n ) );
						jump = to_data;
						break;

					// CHECK, CHECK2, CLICK, INPUT, MESSAGE and TITLE lines attach to
					// section_data_n, the last DATA= or SET= entry, and require sw_data to be
					// DATA, SET or WORK.
					case "CHECK":
					case "CHECK1":
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}

						if ( z_n.equal_b ( sw_data , SW_DATA , SW_SET , SW_WORK ) == false )
						{
							z_n.err_s = "not after (DATA=,SET=)";
							jump = to_error;
							break;
						}
						// The first CHECK since the flags were cleared empties check_s, so the
						// section does not keep older text. The flags are cleared only in menu
						// scripts, at to_data.
						if ( sw_check == 0 )
						{
							sw_check = 1;
							section_data_n.check_s = "";
						}
						// For OUTPUT programs, only SET sections keep CHECK text. CHECK and CHECK2
						// exclude each other: storing one empties the other.
						if ( z_n.equal_b ( program_s , "OUTPUT" ) == false || sw_data == SW_SET )
						{
							section_data_n.check_s += z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i );
							section_data_n.check2_s = "";
						}
						jump = to_next;
						break;

					case "CHECK2":
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}

						if ( z_n.equal_b ( sw_data , SW_DATA , SW_SET , SW_WORK ) == false )
						{
							z_n.err_s = "not after (DATA=,SET=)";
							jump = to_error;
							break;
						}
						if ( sw_check2 == 0 )
						{
							sw_check2 = 1;
							section_data_n.check2_s = "";
						}
						if ( z_n.equal_b ( program_s , "OUTPUT" ) == false || sw_data == SW_SET )
						{
							// CHECK2 pieces are joined with a space, unless the new piece starts
							// with a comma.
							section_data_n.check2_s += ( z_n.starts_with_b ( z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) , "," ) == false && z_n.equal_b ( section_data_n.check2_s , "" ) == false ? " " : "" ) + z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i );
							section_data_n.check_s = "";
						}
						jump = to_next;
						break;

					case "CLICK":
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}

						if ( z_n.equal_b ( sw_data , SW_DATA , SW_SET , SW_WORK ) == false )
						{
							z_n.err_s = "not after (DATA=,SET=)";
							jump = to_error;
							break;
						}

						// CLICK and INPUT texts build up with no separator between pieces.
						section_data_n.click_s += z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i );
						jump = to_next;
						break;

					// DATA= and SET= open a new entry in data_a or set_a. That entry also becomes
					// the target of later section lines, and its definition is then parsed at
					// to_data.
					case "DATA":
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}

						sw_data = SW_DATA;
						z_n.add_v ( data_a , w_data_n = section_data_n = new ii_data_l ( z_n ) );
						jump = to_data;
						break;

					case "INPUT":
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}

						if ( z_n.equal_b ( sw_data , SW_DATA , SW_SET , SW_WORK ) == false )
						{
							z_n.err_s = "not after (DATA=,SET=)";
							jump = to_error;
							break;
						}

						section_data_n.input_s += z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i );
						jump = to_next;
						break;

					case "SET":
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}

						sw_data = SW_SET;
						z_n.add_v ( set_a , w_data_n = section_data_n = new ii_data_l ( z_n ) );
						jump = to_data;
						break;

					case "SQL":
						if ( z_mt_n.program_c == 'M' )
						{
							z_n.err_s = "not use (i?_menu.txt)";
							jump = to_error;
							break;
						}

						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}

						// SQL= adds its text to sql_s and sends '=' continuations into the SQL
						// entry of etc_a.
						sql_s += z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) + z_n.new_line_s ();
						sw_data = SW_ETC;
						w_data_n = section_data_n = (ii_data_l) z_n.get_n ( etc_a , SQL );
						jump = to_next;
						break;

					case "SQL_SELECT":
						if ( z_mt_n.program_c == 'M' )
						{
							z_n.err_s = "not use (i?_menu.txt)";
							jump = to_error;
							break;
						}

						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}

						// SQL_SELECT lines are joined with newlines into sql_select_s.
						sql_select_s = sql_select_s + ( z_n.equal_b ( sql_select_s , "" ) == true ? "" : z_n.new_line_s () ) + z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i );
						jump = to_next;
						break;

					// CONTROL= takes a comma list, up to a tab, of names from CONTROL_SX and sets
					// the matching CONTROL_IX flags to 1. SQL-source names must pass menu_check_b
					// and then either choose sel_s (DBO, OUT or LOGIN) or set sel_test_s.
					case "CONTROL":
						z_mt_n.edit_b ( z_n.prog_s_n , z_n.prog_s_n.s );
						z_n.prog_word_b ( w_s_n , "\t" );
						sx = z_n.split_sx ( z_n.upper_s ( w_s_n.s ) , ',' );

						for ( i = 0 ; z_n.count ( sx ) > i ; i++ )
						{
							if ( z_n.equal_b ( z_n.trim_s ( sx [ i ] ) , "" ) == true )
							{
								continue;
							}
							j = z_n.index ( CONTROL_SX , z_n.trim_s ( sx [ i ] ) );
							if ( j == -1 )
							{
								z_n.err_s = "bad (control) (" + z_n.trim_s ( sx [ i ] ) + ")";
								jump = to_error;
								break;
							}
							CONTROL_IX [ j ] = 1;
							if ( z_n.equal_b ( j , C_SQL_DBO , C_SQL_D , C_SQL_OUT , C_SQL_O , C_SQL_LOGIN , C_SQL_TEST ) == true )
							{

								if ( z_mt_n.menu_check_b ( "CONTROL=" + z_n.trim_s ( sx [ i ] ) ) == false )
								{
									jump = to_error;
									break;
								}

								if ( z_n.equal_b ( j , C_SQL_DBO , C_SQL_D ) == true )
								{
									sel_s = "DBO";
								}
								else if ( z_n.equal_b ( j , C_SQL_OUT , C_SQL_O ) == true )
								{
									sel_s = "OUT";
								}
								else if ( j == C_SQL_LOGIN )
								{
									sel_s = "LOGIN";
								}
								else if ( j == C_SQL_TEST )
								{
									sel_test_s = "TEST";
								}
							}
						}
						if ( jump == to_error ) break;
						jump = to_next;
						break;

					// MESSAGE text builds up without separators; the first MESSAGE since the flags
					// were cleared empties it.
					case "MESSAGE":
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}

						if ( z_n.equal_b ( sw_data , SW_DATA , SW_SET , SW_WORK ) == false )
						{
							z_n.err_s = "not after (DATA=,SET=)";
							jump = to_error;
							break;
						}
						if ( sw_message == 0 )
						{
							sw_message = 1;
							section_data_n.message_s = "";
						}

						section_data_n.message_s += z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i );
						jump = to_next;
						break;

					case "TITLE":
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}


						if ( z_n.equal_b ( sw_data , SW_DATA , SW_SET , SW_WORK ) == false )
						{
							z_n.err_s = "not after (DATA=,SET=)";
							jump = to_error;
							break;
						}
						// TITLE text builds up, and edit_b is run again on the whole title after
						// each piece.
						if ( sw_title == 0 )
						{
							sw_title = 1;
							section_data_n.title_s = "";
						}

						section_data_n.title_s += z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i );

						edit_n = new ii_zz_l ();
						edit_n.s = section_data_n.title_s;
						z_mt_n.edit_b ( edit_n , section_data_n.title_s );
						section_data_n.title_s = edit_n.s;

						jump = to_next;
						break;

					// SELECT lines are allowed only for DATA and SET, and are joined with
					// newlines.
					case "SELECT":
						if ( z_mt_n.program_c == 'T' )
						{
							z_n.err_s = "not use (time-job)";
							jump = to_error;
							break;
						}

						if ( z_n.equal_b ( sw_data , SW_DATA , SW_SET ) == false )
						{
							z_n.err_s = "not after (DATA=,SET=)";
							jump = to_error;
							break;
						}

						section_data_n.select_s += ( z_n.equal_b ( section_data_n.select_s , "" ) == true ? "" : z_n.new_line_s () ) + z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i );
						jump = to_next;
						break;
					}

					// Steps below to_command continue directly. to_next and to_data fall through
					// to their blocks, and a jump still at to_command reaches the bad-command
					// check.
					if ( jump < to_command ) continue;
					if ( jump >= to_error ) break;
				}

				// Unmatched command: an empty word or one starting with NUL is a blank line and is
				// skipped; anything else is an error that names the word.
				if ( to_bad_command >= jump )
				{
					if ( z_n.equal_b ( cmd_s , "" ) == true || ( z_n.length ( cmd_s ) > 0 && z_n.get_c ( cmd_s , 0 ) == '\0' ) )
					{
						jump = to_next;
						continue;
					}

					z_n.err_s = "bad (command) (" + cmd_s + ")";
					jump = to_error;
					break;
				}

				// Field definition, read in this order: an optional '{marks,alias,filler,color}'
				// group, the name, a '{length,decimals,type1,type2}' group, optional check groups
				// or a '{{section}}', and the title.
				if ( to_data >= jump )
				{
					// In menu scripts, each DATA= or SET= starts with fresh CHECK, CHECK2, MESSAGE
					// and TITLE flags; WORK= leaves them as they are.
					if ( z_n.equal_b ( z_n.main_program_s, "MENU"  ) == true && z_n.equal_b ( cmd_s , "WORK" ) == false )
					{
						sw_message = sw_title = sw_check2 = sw_check = 0;
					}

					z_mt_n.edit_b ( z_n.prog_s_n , z_n.prog_s_n.s );
					// Without a leading brace, the attribute list is split from an empty string
					// and the definition goes straight to to_mark.
					if ( z_n.prog_left_b ( "{" ) == false )
					{
						sx = z_n.split_sx ( "" , ',' );
						jump = to_mark;
						continue;
					}

					if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
					{
						jump = to_error;
						break;
					}

					if ( z_mt_n.edit_b ( w_s_n , w_s_n.s ) == false )
					{
						jump = to_error;
						break;
					}
					sx = z_n.split_sx ( w_s_n.s , ',' );
				}

				// Each mark character fills one slot, once: K or * for mark1, O N / ! # for mark2
				// (O also sets color L), a comparison or kind letter for mark3, G for mark4 and a
				// digit 1 to 9 for mark5. A second value for a filled slot, or any other
				// character, is a bad mark. Spaces are removed and case is ignored.
				if ( to_mark >= jump )
				{
					w_s_n.s = z_n.replace_s ( z_n.upper_s ( z_n.trim_s ( sx [ 0 ] ) ) , " " , "" );
					if ( z_n.equal_b ( z_n.trim_s ( sx [ 0 ] ) , "" ) == false )
					{
						for ( i = 0 ; z_n.length ( w_s_n.s ) > i ; i++ )
						{
							if ( z_n.equal_b ( z_n.get_c ( w_s_n.s , i ) , 'K' , '*' ) == true )
							{
								if ( w_data_n.mark1_c == ' ' ) w_data_n.mark1_c = z_n.get_c ( w_s_n.s , i );
								else
								{
									jump = to_bad_mark;
									break;
								}
							}
							else if ( z_n.equal_b ( z_n.get_c ( w_s_n.s , i ) , 'O' , 'N' , '/' , '!' , '#' ) == true )
							{
								if ( w_data_n.mark2_c == ' ' )
								{
									w_data_n.mark2_c = z_n.get_c ( w_s_n.s , i );
									if ( z_n.get_c ( w_s_n.s , i ) == 'O' ) w_data_n.org_color_v ( "L" , z_n );
								}
								else
								{
									jump = to_bad_mark;
									break;
								}
							}

							else if ( z_n.get_c ( w_s_n.s , i ) == '=' )
							{
								// mark3 builds comparisons from up to two characters: '<' then '='
								// gives '<=', '<' then '>' gives '<>', and '>' then '=' gives
								// '>='. L, I, E, A, C and D are accepted only on their own.
								if ( z_n.equal_b ( w_data_n.mark3_s , "" , "<" , ">" ) == true ) w_data_n.mark3_s += z_n.get_c ( w_s_n.s , i );
								else
								{
									jump = to_bad_mark;
									break;
								}
							}
							else if ( z_n.get_c ( w_s_n.s , i ) == '>' )
							{
								if ( z_n.equal_b ( w_data_n.mark3_s , "" , "<" ) == true ) w_data_n.mark3_s += z_n.get_c ( w_s_n.s , i );
								else
								{
									jump = to_bad_mark;
									break;
								}
							}
							else if ( z_n.equal_b ( z_n.get_c ( w_s_n.s , i ) , '<' , 'L' , 'I' , 'E' , 'A' , 'C' , 'D' ) == true )
							{
								if ( z_n.equal_b ( w_data_n.mark3_s , "" ) == true ) w_data_n.mark3_s += z_n.get_c ( w_s_n.s , i );
								else
								{
									jump = to_bad_mark;
									break;
								}
							}

							else if ( z_n.get_c ( w_s_n.s , i ) == 'G' )
							{
								if ( z_n.equal_b ( w_data_n.mark4_s , "" ) == true ) w_data_n.mark4_s += z_n.get_c ( w_s_n.s , i );
								else
								{
									jump = to_bad_mark;
									break;
								}
							}

							else if ( z_n.get_c ( w_s_n.s , i ) >= '1' && z_n.get_c ( w_s_n.s , i ) <= '9' )
							{
								if ( w_data_n.mark5 == 0 ) w_data_n.mark5 = z_n.to_int ( z_n.get_c ( w_s_n.s , i ) );
								else
								{
									jump = to_bad_mark;
									break;
								}
							}

							else
							{
								jump = to_bad_mark;
								break;
							}
						}
					}
					if ( jump == to_bad_mark ) break;

					// Menu scripts record in order_count the last DATA entry that is a key (unless
					// mark3 is C) or that carries mark3 A or D.
					if ( z_n.equal_b ( z_n.main_program_s, "MENU"  ) == true )
					if ( sw_data == SW_DATA && ( ( w_data_n.mark1_c == 'K' && z_n.equal_b ( w_data_n.mark3_s , "C" ) == false ) || z_n.equal_b ( w_data_n.mark3_s , "A" , "D" ) == true ) )
						{
							order_count = z_n.count ( data_a ) - 1;
						}

					// The second attribute names the field's alias, and the fourth sets its color
					// through org_color_v.
					if ( z_n.count ( sx ) > 1 && z_n.equal_b ( z_n.trim_s ( sx [ 1 ] ) , "" ) == false )
					{
						w_data_n.alias_s = z_n.trim_s ( sx [ 1 ] );
					}
					if ( z_n.count ( sx ) > 2 && z_n.equal_b ( z_n.trim_s ( sx [ 2 ] ) , "" ) == false )
					{
						// Filler adds blank columns after the field in the SET layout. The error
						// text written after the loop describes a rejected value as not numeric or
						// below 1.
						w_data_n.filler = z_n.to_int ( z_n.trim_s ( sx [ 2 ] ) , '+' , 0 , 1 );
						if ( z_n.return_b == false )
						{
							jump = to_bad_filler;
							break;
						}

					}

					if ( z_n.count ( sx ) > 3 && z_n.equal_b ( z_n.trim_s ( sx [ 3 ] ) , "" ) == false ) w_data_n.org_color_v ( z_n.trim_s ( sx [ 3 ] ) , z_n );


					// The data name is the text up to the next '{'. When no brace follows, the
					// name is the rest of the line and the cursor moves to the end.
					if ( z_n.prog_word_b ( w_s_n , "{" ) == false ) if ( z_n.length ( z_n.prog_s_n.s ) > z_n.prog_n.i )
						{
							w_s_n.s = z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i );
							z_n.prog_n.i = z_n.length ( z_n.prog_s_n.s );
						}

					w_s_n.s = z_n.upper_s ( w_s_n.s );
					sw_not_first = 0;
					// Data names may not start with a digit or contain '-'. The error gives the
					// 1-based position, so '1AB' fails at [1] and 'A-B' at [2].
					for ( k = 0 ; k < z_n.length ( w_s_n.s ) ; k++ )
					{
						if ( ( sw_not_first == 0 && ( z_n.get_c ( w_s_n.s , k ) >= '0' && z_n.get_c ( w_s_n.s , k ) <= '9' ) ) || z_n.get_c ( w_s_n.s , k ) == '-' )
						{
							z_n.err_s = "bad (data name) [" + ( k + 1 ) + "]='" + z_n.get_c ( w_s_n.s , k ) + "'";
							jump = to_error;
							break;
						}
						sw_not_first = 1;
					}
					if ( jump == to_error ) break;

					if ( z_n.starts_with_b ( w_s_n.s , "_" ) == true || z_n.starts_with_b ( w_s_n.s , "#" ) == true || z_n.starts_with_b ( w_s_n.s , "&" ) == true || z_n.starts_with_b ( w_s_n.s , "@" ) == true

						|| z_n.starts_with_b ( w_s_n.s , "!" ) == true || z_n.starts_with_b ( w_s_n.s , "^" ) == true
					)
					{
						z_n.err_s = "bad (data name _..,#..,&..,@..,!..,^..) (" + w_s_n.s + ") ";
						jump = to_error;
						break;
					}

					// $NAME reuses an existing field's data and type through set_old_data_data_b
					// and adds 'SET{NAME=$NAME};' to the BEGIN section. It is allowed for SET= and
					// WORK=, and for DATA= only in NOT programs.
					if ( z_n.starts_with_b ( w_s_n.s , "$" ) == true )
					{
						w_s_n.s = z_n.trim_s ( z_n.substring_s ( w_s_n.s , 1 ) );
						if ( ( z_n.equal_b ( program_s , "NOT" ) == true && z_n.equal_b ( cmd_s , "DATA" ) == true ) || z_n.equal_b ( cmd_s , "DATA" ) == false )
						{
							result_b = set_old_data_data_b ( w_s_n.s );
							w_data_n.data_s = set_data_data_s;
							data_type_n.c = set_data_type_c;
							if ( result_b == false )
							{
								jump = to_bad_name;
								break;
							}
							( (ii_data_l) z_n.get_n ( etc_a , BEGIN ) ).section1_s += "SET{" + w_s_n.s + "=$" + w_s_n.s + "};";
						}
						else
						{
							jump = to_bad_name;
							break;
						}
					}
					if ( z_n.equal_b ( w_s_n.s , "" ) )
					{
						z_n.err_s = "data name is null";
						jump = to_error;
						break;
					}

					// Names must be unique among the definitions that find_name_b searches.
					if ( find_name_b ( w_s_n.s ) == true )
					{

						z_n.err_s = "same (data name) \"" + w_s_n.s + "\"";
						jump = to_error;
						break;

					}

					w_data_n.name_s = w_s_n.s;
					alias_s = z_n.dot_string_s ( w_data_n.name_s );

					// The default title is the dotted name with a leading job permission prefix
					// cut off at fixed offsets. After permission plus part_s, the title starts at
					// 7 if '_' is at 6, else at 6; otherwise it starts at 5 if '_' is at 4, else
					// at 4. With permission ABCD and no part_s match, both ABCD_NAME and ABCDNAME
					// give NAME.
					if ( z_n.length ( alias_s ) > 3 && z_n.starts_with_b ( alias_s , job_permission_s ) == true )
					{
						i = z_n.index ( alias_s , '_' );
						if ( z_n.length ( alias_s ) > 5 && z_n.starts_with_b ( alias_s , job_permission_s + z_n.part_s ) == true )
							if ( i == 6 ) i = 7;
							else i = 6;

						else if ( i == 4 ) i = 5;
						else i = 4;
						w_data_n.title_s = z_n.substring_s ( alias_s , i );
					}
					else
					{
						w_data_n.title_s = alias_s;
					}

					// Size group: length, decimals, type1 and type2, separated by commas. A piece
					// starting with $ is first replaced by the value get_data_b finds for it.
					if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
					{
						jump = to_error;
						break;
					}

					if ( z_mt_n.edit_b ( w_s_n , w_s_n.s ) == false )
					{
						jump = to_error;
						break;
					}
					sx = z_n.split_sx ( w_s_n.s , ',' );
					for ( i = 0 ; z_n.count ( sx ) > i ; i++ )
					{
						w_s_n.s = z_n.trim_s ( sx [ i ] );
						if ( z_n.equal_b ( w_s_n.s , "" ) == false && z_n.get_c ( w_s_n.s , 0 ) == '$' )
						{
							edit_n = new ii_zz_l ();
							result_b = get_data_b ( edit_n , get_type_n , w_s_n.s );
							sx [ i ] = edit_n.s;
							if ( result_b == false )
							{
								jump = to_error;
								break;
							}
						}
					}
					if ( jump == to_error ) break;

					// length1 is the digit or character count and length2 the number of decimals;
					// a parse failure in either is an error.
					w_data_n.length1 = z_n.to_int ( z_n.trim_s ( sx [ 0 ] ) , '+' , 0 , 1 );
					if ( z_n.return_b == false )
					{
						jump = to_error;
						break;
					}

					if ( z_n.count ( sx ) > 1 )
					{
						w_data_n.length2 = z_n.to_int ( z_n.trim_s ( sx [ 1 ] ) , '+' , 0 , 1 );
						if ( z_n.return_b == false )
						{
							jump = to_error;
							break;
						}

					}

					if ( z_n.count ( sx ) > 2 )
					{
						// An empty type1 becomes a single space. A type1 longer than one character
						// may not contain + - D F T E, since those letters are accepted only
						// alone.
						w_data_n.type1_s = z_n.equal_b ( z_n.trim_s ( sx [ 2 ] ) , "" ) == true ? " " : z_n.trim_s ( sx [ 2 ] );
						if ( z_n.length ( w_data_n.type1_s ) > 1 )
						{
							if ( z_n.index ( w_data_n.type1_s , '+' ) != -1 )
							{
								jump = to_bad_type1;
								break;
							}
							if ( z_n.index ( w_data_n.type1_s , '-' ) != -1 )
							{
								jump = to_bad_type1;
								break;
							}
							if ( z_n.index ( w_data_n.type1_s , 'D' ) != -1 )
							{
								jump = to_bad_type1;
								break;
							}
							if ( z_n.index ( w_data_n.type1_s , 'F' ) != -1 )
							{
								jump = to_bad_type1;
								break;
							}
							if ( z_n.index ( w_data_n.type1_s , 'T' ) != -1 )
							{
								jump = to_bad_type1;
								break;
							}
							if ( z_n.index ( w_data_n.type1_s , 'E' ) != -1 )
							{
								jump = to_bad_type1;
								break;
							}
						}

					}

					// Which type2 values are allowed depends on type1: the numeric types + and -
					// accept C, Z or E, and other types accept I L K X * # R. A blank type2 is
					// left unchanged.
					if ( z_n.count ( sx ) > 3 )
					{
						w_s_n.s = z_n.trim_s ( sx [ 3 ] );
						if ( z_n.equal_b ( w_s_n.s , "" ) == false ) if ( z_n.equal_b ( w_data_n.type1_s , "+" , "-" ) == true )
								if ( z_n.equal_b ( w_s_n.s , "C" , "Z" , "E" ) == true ) w_data_n.type2_c = z_n.get_c ( w_s_n.s , 0 );
								else
								{
									jump = to_bad_type2;
									break;
								}
							else if ( z_n.equal_b ( w_s_n.s , "I" , "L" , "K" , "X" , "*" , "#" , "R" ) == true ) w_data_n.type2_c = z_n.get_c ( w_s_n.s , 0 );
							else
							{
								jump = to_bad_type2;
								break;
							}
					}

					// length0 is the display width, worked out from length1 plus the mark digit. A
					// width of 0 skips the calculation; the SET layout or the form's @ run
					// supplies the width later.
					w_data_n.length1 += w_data_n.mark5;
					w_data_n.length0 = w_data_n.length1;
					if ( w_data_n.length0 == 0 )
					{
						jump = to_check;
						continue;
					}

					// Widths are capped at 80 unless mark2 is N.
					if ( w_data_n.mark2_c != 'N' && w_data_n.length1 > 80 ) w_data_n.length0 = 80;
					switch ( z_n.get_c ( w_data_n.type1_s , 0 ) )
					{
					// Signed numbers: '-' adds a sign column, decimals add one column, group
					// columns add (length1 - 1 - length2) / 3 unless type2 is C or E, and a number
					// made only of decimals adds one more. '+' with length1 7 and length2 2 gives
					// 7 + 1 + 1 = 9.
					case '-':
					case '+':
						if ( z_n.get_c ( w_data_n.type1_s , 0 ) == '-' ) w_data_n.length0++;
						if ( w_data_n.length2 > 0 ) w_data_n.length0 += 1;
						if ( z_n.equal_b ( w_data_n.type2_c , 'C' , 'E' ) == false ) w_data_n.length0 += ( w_data_n.length1 - 1 - w_data_n.length2 ) / 3;
						if ( w_data_n.length1 == w_data_n.length2 ) w_data_n.length0 += 1;
						break;
					// Date and time widths are rounded up to fixed sizes. For D, E and T, 8 or 9
					// become 10; for E and T, 12 to 13 become 16, 14 to 16 become 19, and 17 to 22
					// become 23.
					case 'D':
						if ( w_data_n.length0 > 7 && w_data_n.length0 < 10 ) w_data_n.length0 = 10;
						break;
					case 'E':
					case 'T':
						if ( w_data_n.length0 > 7 && w_data_n.length0 < 10 ) w_data_n.length0 = 10;
						if ( w_data_n.length0 > 11 && w_data_n.length0 < 14 ) w_data_n.length0 = 16;
						else if ( w_data_n.length0 > 13 && w_data_n.length0 < 17 ) w_data_n.length0 = 19;
						else if ( w_data_n.length0 > 16 && w_data_n.length0 < 23 ) w_data_n.length0 = 23;
						break;
					}
				}


				// Up to six single-brace groups follow in a fixed order: check, check2, message,
				// dictionary check, dictionary table and dictionary left. At any of these points a
				// '{{' starts the section instead and ends the optional groups.
				if ( to_check >= jump )
				{
					if ( z_n.prog_left_b ( "{" ) == true )
					{
						// The cursor after the first '{' is saved, so that when no second '{'
						// follows it can be restored and the group read up to '}'.
						section_start = z_n.prog_n.i;
						if ( z_n.prog_left_b ( "{" ) == true )
						{
							jump = to_section_start;
							continue;
						}
						z_n.prog_n.i = section_start;
						if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
						{
							jump = to_error;
							break;
						}
						w_data_n.check_s = w_s_n.s;
					}

					if ( z_n.prog_left_b ( "{" ) == true )
					{
						section_start = z_n.prog_n.i;
						if ( z_n.prog_left_b ( "{" ) == true )
						{
							jump = to_section_start;
							continue;
						}
						z_n.prog_n.i = section_start;
						if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
						{
							jump = to_error;
							break;
						}
						w_data_n.check2_s = w_s_n.s;
					}

					if ( z_n.prog_left_b ( "{" ) == true )
					{
						section_start = z_n.prog_n.i;
						if ( z_n.prog_left_b ( "{" ) == true )
						{
							jump = to_section_start;
							continue;
						}
						z_n.prog_n.i = section_start;
						if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
						{
							jump = to_error;
							break;
						}
						w_data_n.message_s = w_s_n.s;
					}



					if ( z_n.prog_left_b ( "{" ) == true )
					{
						section_start = z_n.prog_n.i;
						if ( z_n.prog_left_b ( "{" ) == true )
						{
							jump = to_section_start;
							continue;
						}
						z_n.prog_n.i = section_start;
						if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
						{
							jump = to_error;
							break;
						}
						w_data_n.dictionary_check_s = w_s_n.s;
					}

					if ( z_n.prog_left_b ( "{" ) == true )
					{
						section_start = z_n.prog_n.i;
						if ( z_n.prog_left_b ( "{" ) == true )
						{
							jump = to_section_start;
							continue;
						}
						z_n.prog_n.i = section_start;
						if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
						{
							jump = to_error;
							break;
						}
						w_data_n.dictionary_table_s = w_s_n.s;
					}

					if ( z_n.prog_left_b ( "{" ) == true )
					{
						section_start = z_n.prog_n.i;
						if ( z_n.prog_left_b ( "{" ) == true )
						{
							jump = to_section_start;
							continue;
						}
						z_n.prog_n.i = section_start;
						if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
						{
							jump = to_error;
							break;
						}
						w_data_n.dictionary_left_s = w_s_n.s;
					}

					// No more single groups: look for a '{{' section, and if there is none,
					// restore the cursor and go on to the title.
					section_start = z_n.prog_n.i;
					if ( z_n.prog_left_b ( "{" ) == true ) if ( z_n.prog_left_b ( "{" ) == true )
						{
							jump = to_section_start;
							continue;
						}
					z_n.prog_n.i = section_start;
					jump = to_title;
				}
				else
				{
					// Section text runs from just after '{{' to the first '}}'. A lone '}' inside
					// counts as content, so to_section repeats until a '}' is directly followed by
					// another. The length close_i - section_start - 1 leaves out the first closing
					// brace, and the text is trimmed.
					if ( to_section_start >= jump )
						section_start = z_n.prog_n.i;
					if ( to_section >= jump )
					{
						if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
						{
							jump = to_error;
							break;
						}
						close_i = z_n.prog_n.i;
						if ( z_n.prog_left_b ( "}" ) == false )
						{
							jump = to_section;
							continue;
						}
						w_data_n.section1_s = z_n.trim_s ( z_n.substring_s ( z_n.prog_s_n.s , section_start , close_i - section_start - 1 ) );
					}

					// Any text left on the line replaces the default title.
					if ( to_title >= jump )
					{
						if ( z_n.length ( z_n.prog_s_n.s ) > z_n.prog_n.i ) w_data_n.title_s = z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i );

						// Names starting with Z_ that have no mark1 get mark1 '*', and also mark2
						// 'O' if mark2 is blank.
						if ( w_data_n.mark1_c == ' ' && z_n.starts_with_b ( alias_s , "Z_" ) )
						{
							w_data_n.mark1_c = '*';
							if ( w_data_n.mark2_c == ' ' ) w_data_n.mark2_c = 'O';
						}


						// Key fields of DATA and SET are appended to the comma list
						// program_name_key_s, and data_key_cnt tracks the last DATA key. Unmarked
						// DATA fields go to program_name_data_s, and each of them turns a
						// CONTROL_IX[C_3] value of 2 into 0.
						if ( w_data_n.mark1_c == 'K' && z_n.equal_b ( cmd_s , "WORK" ) == false )
						{
							if ( z_n.equal_b ( cmd_s , "DATA" ) == true ) data_key_cnt = z_n.count ( data_a ) - 1;
							program_name_key_s += program_name_key_sep_s + alias_s;
							program_name_key_sep_s = ",";
						}

						else if ( w_data_n.mark1_c == ' ' && z_n.equal_b ( cmd_s , "DATA" ) == true )
						{
							program_name_data_s += program_name_data_sep_s + alias_s;
							program_name_data_sep_s = ",";
							if ( CONTROL_IX [ C_3 ] == 2 ) CONTROL_IX [ C_3 ] = 0;
						}
						// Every DATA name is also added to data_all_s, and in column form from
						// set_alias_column_name_s to data_all_sql_s.
						if ( z_n.equal_b ( cmd_s , "DATA" ) == true )
						{
							data_all_s += ( z_n.equal_b ( data_all_s , "" ) == true ? "" : "," ) + w_data_n.name_s;
							data_all_sql_s += ( z_n.equal_b ( data_all_sql_s , "" ) == true ? "" : "," ) + z_mt_n.set_alias_column_name_s ( w_data_n.name_s );
						}


						// The last DATA field and the last SET field that accept input (mark2
						// blank, /, ! or #) are remembered. After reading, a blank mark2 on them
						// becomes '/' or '#'.
						if ( z_n.equal_b ( w_data_n.mark2_c , ' ' , '/' , '!' , '#' ) == true )
							if ( z_n.equal_b ( cmd_s , "DATA" ) == true ) data_input_end_cnt = z_n.count ( data_a ) - 1;
							else if ( z_n.equal_b ( cmd_s , "SET" ) == true ) set_input_end_cnt = z_n.count ( set_a ) - 1;


						sw_section_clear = 0;
						alias1_n = new ii_zz_l ();
						alias2_n = new ii_zz_l ();
						alias3_n = new ii_zz_l ();
						alias4_n = new ii_zz_l ();
						// alias_s returns the field's alias in z_n.x_s and sets flags in alias1_n
						// to alias4_n; these flags decide below which section and check texts are
						// kept.
						z_n.x_s = z_mt_n.alias_s ( alias1_n , alias2_n , alias3_n , alias4_n , w_data_n );

						edit_n = new ii_zz_l ();
						table_edit_n = new ii_zz_l ();
						table_data_n = new ii_zz_l ();
						table_type_n = new ii_zz_l ();

						// Dictionary-backed fields: section1 and the check texts are cleared when
						// the dictionary table equals the program's table with control C_SAME off,
						// or when alias4_n.i is 0. && binds tighter than ||, so the alias4 test
						// stands alone.
						if ( z_n.equal_b ( w_data_n.dictionary_check_s , "SECTION1" , "SECTION2" ) == true || z_n.starts_with_b ( w_data_n.dictionary_check_s , "SELECT" ) == true || z_n.starts_with_b ( w_data_n.dictionary_check_s , "LISTBOX" ) == true )
						{
							z_mt_n.edit_b ( edit_n , w_data_n.dictionary_table_s );
							z_mt_n.edit_b ( table_edit_n , table_s );
							if ( z_n.equal_b ( edit_n.s , table_edit_n.s ) == true && CONTROL_IX [ C_SAME ] == 0 || alias4_n.i == 0 )
							{
								sw_section_clear = 9;

								w_data_n.section1_s = "";
							}
							else
							{
								// Otherwise the table registered for the alias must match the
								// dictionary table. When alias flag 1 or 3 is set, or mark2 is O
								// or N, SELECT, LISTBOX and O/N fields lose section1. SECTION2
								// fields keep 'SQL_SET{' but lose what precedes the first '}', so
								// 'SQL_SET{A=B};X' becomes 'SQL_SET{};X'.
								if ( get_data_b ( table_data_n , table_type_n , "&" + z_n.x_s + ".TABLE" ) == true )
								{
									z_mt_n.edit_b ( table_edit_n , table_data_n.s );
									if ( z_n.equal_b ( edit_n.s , table_edit_n.s ) == false )
									{
										z_n.err_s = "not equal (table name) (&" + z_n.x_s + ")!='" + z_n.dot_string_s ( edit_n.s ) + "'";
										jump = to_error;
										break;
									}
									if ( alias3_n.i != 0 || alias1_n.i != 0 || z_n.equal_b ( w_data_n.mark2_c , 'O' , 'N' ) == true )
										if ( z_n.starts_with_b ( w_data_n.dictionary_check_s , "SELECT" ) == true || z_n.starts_with_b ( w_data_n.dictionary_check_s , "LISTBOX" ) == true
											|| z_n.equal_b ( w_data_n.mark2_c , 'O' , 'N' ) == true )
										{
											w_data_n.section1_s = "";
										}
										else if ( z_n.equal_b ( w_data_n.dictionary_check_s, "SECTION2"  ) == true )
											if ( z_n.starts_with_b ( w_data_n.section1_s , "SQL_SET{" ) == true ) if ( ( brace_i = z_n.index ( w_data_n.section1_s , '}' ) ) > 7 ) w_data_n.section1_s = z_n.substring_s ( w_data_n.section1_s , 0 , 8 ) + z_n.substring_s ( w_data_n.section1_s , brace_i );
								}
							}

						}
						else
						{
							// Plain fields drop a CHECK2 that starts with SELECT, and when
							// alias2_n is set they also drop section1 and both check texts.
							if ( z_n.starts_with_b ( z_n.trim_s ( z_n.upper_s ( w_data_n.check2_s ) ) , "SELECT " ) ) w_data_n.check2_s = "";
							if ( alias2_n.i != 0 )
							{
								w_data_n.section1_s = w_data_n.check_s = w_data_n.check2_s = "";
							}

						}

						if ( sw_section_clear == 9 )
						{
							w_data_n.section1_s = w_data_n.check_s = w_data_n.check2_s = "";
						}

						// Ends a WORK definition by restoring the section type it interrupted.
						if ( z_n.equal_b ( cmd_s , "WORK" ) == true ) sw_data = sw_data_save;


					}

					// to_next: move on to the next triple.
					if ( to_next >= jump ) program_cnt += 3;
					// to_copy_end: when the innermost COPY block's end is reached, reading resumes
					// after its COPY line. Looping back here handles several nested blocks that
					// end together.
					if ( to_copy_end >= jump )
					{
						if ( z_n.count ( copy_end_a ) > 0 ) if ( (int) z_n.get_n ( copy_end_a , z_n.count ( copy_end_a ) - 1 ) <= program_cnt )
							{
								program_cnt = (int) z_n.get_n ( copy_save_a , z_n.count ( copy_save_a ) - 1 );

								z_n.remove_v ( copy_end_a , z_n.count ( copy_end_a ) - 1 );
								z_n.remove_v ( copy_save_a , z_n.count ( copy_save_a ) - 1 );
								jump = to_copy_end;
								continue;
							}
						jump = to_read;
					}
					else if ( to_repeat >= jump )
					{
						// Loop-back steps bump their counter and restart at the first line of the
						// loop body.
						repeat_cnt++;
						program_cnt = repeat_start;
						jump = to_read;
					}

					else if ( to_repeat0 >= jump )
					{
						repeat0_cnt++;
						program_cnt = repeat0_start;
						jump = to_read;
					}

					else if ( to_repeat2 >= jump )
					{
						repeat2_cnt++;
						program_cnt = repeat2_start;
						jump = to_read;
					}
					else
					{
						// End of script: unfinished loops run again first, starting with the
						// innermost level.
						if ( to_end >= jump )
						{
							if ( repeat2_cnt < repeat2_max )
							{
								jump = to_repeat2;
								continue;
							}

							if ( repeat_cnt < repeat_max )
							{
								jump = to_repeat;
								continue;
							}

							if ( repeat0_cnt < repeat0_max )
							{
								jump = to_repeat0;
								continue;
							}

							// Time jobs need no screen, so they return as soon as the script has
							// been read.
							if ( z_n.equal_b ( z_n.main_program_s, "TIME"  ) == true )
							{
								return true;
							}

							// If there were fewer PROGRAM= lines than the list asks for, the last
							// list index is recorded in z_n.sw_program and the method stops.
							if ( program_no < z_n.count ( z_mt_n.program_list_n.a ) )
							{
								z_n.sw_program = z_n.count ( z_mt_n.program_list_n.a ) - 1;
								return true;
							}

							// Lays out SET fields from entry 1 onward on 80-column rows starting
							// at row 4. Each label is the title, then '+' for key fields or '*'
							// otherwise, then '#' for input fields or '=' for shown-only ones;
							// mark2 N fields are not shown. At column 1, a 6-wide label and a
							// 10-wide field fit: the label is drawn at 1, the field at 8, and the
							// next item starts at 18.
							for ( i = 1 ; i < z_n.count ( set_a ) ; i++ )
							{
								w_data_n = (ii_data_l) z_n.get_n ( set_a , i );
								// Any key field whose mark2 is not O makes the key enterable.
								if ( w_data_n.mark1_c == 'K' && w_data_n.mark2_c != 'O' ) sw_set_key_input_b = true;
								if ( w_data_n.mark1_c == 'K' ) key_mark_s = "+";
								else key_mark_s = "*";

								if ( z_n.equal_b ( w_data_n.mark2_c , ' ' , '!' , '/' , '#' ) == true )
								{
									sw_set_input_b = true;
									input_mark_s = "#";
									// set_input_start records the first SET entry that accepts
									// input.
									if ( set_start == 0 ) set_input_start = i;
									set_start = 1;
								}
								else if ( w_data_n.mark2_c == 'N' )

								{
									if ( w_data_n.length0 == 0 ) w_data_n.length0 = 80;
									continue;

								}
								else input_mark_s = "=";

								line_edit_n = new ii_zz_l ();
								z_mt_n.edit_b ( line_edit_n , w_data_n.title_s );
								w_data_n.title_s = line_edit_n.s;

								label_s = w_data_n.title_s + key_mark_s + input_mark_s;
								label_len = z_n.form_length ( label_s );
								// Numeric SET fields default type2 to Z, and a type2 of C becomes
								// E.
								if ( z_n.equal_b ( w_data_n.type1_s , "+" , "-" ) == true )
									if ( w_data_n.type2_c == ' ' ) w_data_n.type2_c = 'Z';
									else if ( w_data_n.type2_c == 'C' ) w_data_n.type2_c = 'E';

								// A field with no width takes the rest of its row: 80 minus the
								// column after the label, or 79 minus the label width when that
								// leaves nothing.
								if ( w_data_n.length0 == 0 )
								{
									j = 80 - ( set_column + label_len );
									if ( j < 1 ) j = 79 - label_len;
									w_data_n.length0 = j;
									w_data_n.length1 = j;
								}

								if ( click_set_top == -1 ) click_set_top = set_line;
								// The row wraps before the label when label and field would pass
								// column 80. A field so wide that label plus field reach 81 is
								// left out of this test and wraps on its own after the label.
								if ( 80 < set_column + label_len + ( 81 > label_len + w_data_n.length0 ? w_data_n.length0 : 0 ) )
								{
									set_line++;
									set_column = 1;
								}
								display_v ( label_s , set_line , set_column , label_len , 'N' );
								set_column += label_len;
								if ( 80 < set_column + w_data_n.length0 )
								{
									set_line++;
									set_column = 1;
								}
								// Rows 4 to 13 allow ten rows of SET fields; going past row 13 is
								// an error.
								if ( set_line > 13 )
								{
									z_n.err_s = "over (display 10 line SET=)";
									jump = to_error;
									break;
								}

								w_data_n.line = set_line;
								// The field starts one column after the label, except at the start
								// of a row.
								w_data_n.column = set_column + ( set_column == 1 ? 0 : 1 );
								set_column += w_data_n.length0;
								set_column += 1 + w_data_n.filler;
								click_set_bottom = set_line;
							}
							if ( jump == to_error ) break;

							// When no SET fields are shown, the click area is row 2.
							if ( click_set_top == -1 ) click_set_bottom = click_set_top = 2;


							if ( data_input_end_cnt != -1 ) if ( ( (ii_data_l) z_n.get_n ( data_a , data_input_end_cnt ) ).mark2_c == ' ' ) ( (ii_data_l) z_n.get_n ( data_a , data_input_end_cnt ) ).mark2_c = '/';
							if ( set_input_end_cnt != -1 ) if ( ( (ii_data_l) z_n.get_n ( set_a , set_input_end_cnt ) ).mark2_c == ' ' ) ( (ii_data_l) z_n.get_n ( set_a , set_input_end_cnt ) ).mark2_c = '#';


							// Parses the FORM lines. Tabs become spaces, then each run of '@'
							// becomes a tab followed by a character whose code is the run length,
							// so 'AB @@@@ C' yields 'AB ', a tab, code 4 and ' C'. Literal text
							// between runs becomes form_data_a entries, and each run places the
							// next DATA entry after entry 0, skipping mark2 N entries.
							sw_first_b = true;
							indent = 0;
							if ( z_n.equal_b ( program_s, "INPUT"  ) == true ) indent = 13;
							else if ( z_n.equal_b ( program_s, "OUTPUT"  ) == true && CONTROL_IX [ C_0 ] == 1 ) indent = 2;

							for ( i = j = data_i = 0 ; i < z_n.count ( form_a ) ; i++ )
							{
								col = 1;
								start_i = 0;
								form_s = z_n.replace_s ( (string) z_n.get_n ( form_a , i ) , '\t' , ' ' );
								work_s = "";
								for ( start_i = end_i = 0 ; start_i < z_n.length ( form_s ) ; start_i = j )
								{
									end_i = z_n.index ( form_s , '@' , start_i );
									if ( end_i == -1 )
									{
										work_s += z_n.substring_s ( form_s , start_i );
										break;

									}
									for ( j = end_i ; j < z_n.length ( form_s ) ; j++ ) if ( z_n.get_c ( form_s , j ) != '@' )
										{
											break;
										}

									work_s += z_n.substring_s ( form_s , start_i , end_i - start_i ) + '\t' + (char) ( j - end_i );
								}

								line_edit_n = new ii_zz_l ();
								z_mt_n.edit_b ( line_edit_n , work_s );
								work_s = line_edit_n.s;

								for ( start_i = end_i = 0 ; start_i < z_n.length ( work_s ) ; )
								{
									if ( ( end_i = z_n.index ( work_s , '\t' , start_i ) ) == -1 ) end_i = z_n.length ( work_s );
									else
									{
										// The first @ run also fixes the start of the repeating
										// block if no FORM0 did.
										if ( form_occurs_start == -1 ) form_occurs_start = i;
										if ( sw_first_b == true )
										{
											sw_first_b = false;
											// If the first line holding a field begins left of
											// indent, it is shifted right: text starting at column
											// 0 with indent 13 gets 13 leading spaces, and end_i
											// moves with it.
											if ( indent > 0 )
											{
												( (ii_data_l) z_n.get_n ( data_a , 0 ) ).line = i;
												for ( k = 0 ; k < z_n.length ( work_s ) ; k++ )
												{
													if ( z_n.get_c ( work_s , k ) == ' ' )
													{
													}
													else
													{
														if ( k < indent )
														{
															k = indent - k;
															work_s = z_n.pad_end_s ( "" , k , ' ' ) + work_s;
															end_i += k;
														}
														break;
													}
												}
												indent = 0;
											}

										}
									}

									// col counts screen columns while leading spaces are skipped.
									while ( z_n.length ( work_s ) > start_i && z_n.get_c ( work_s , start_i ) == ' ' )
									{
										start_i++;
										col++;
									}

									// Literal text is stored with trailing spaces cut and its
									// width taken from form_length, and the form widens when a row
									// outgrows form_x_max.
									if ( start_i < end_i )
									{
										form_data_n = new ii_data_l ( z_n );

										form_data_n.data_s = z_n.substring_s ( work_s , start_i , end_i - start_i );
										form_data_n.line = i;
										form_data_n.column = col;
										// Text that ends in a non-space right before a field takes
										// one extra column as a separator.
										if ( end_i > 0 && z_n.get_c ( work_s , end_i - 1 ) != ' ' ) col++;
										col += z_n.form_length ( form_data_n.data_s );
										form_data_n.data_s = z_n.trim_end_s ( form_data_n.data_s );
										form_data_n.length0 = z_n.form_length ( form_data_n.data_s );
										form_data_n.length1 = z_n.form_length ( form_data_n.data_s );
										form_data_n.org_color_v ( "N" , z_n );
										if ( form_data_n.length0 > 0 ) z_n.add_v ( form_data_a , form_data_n );

										if ( col > form_x_max ) form_width_v ( col );

									}

									// The line is done when no tab remains. Otherwise move to the
									// next shown DATA entry, and stop once data_a runs out.
									if ( end_i == z_n.length ( work_s ) ) break;
									data_i++;
									while ( data_i < z_n.count ( data_a ) && ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).mark2_c == 'N' ) data_i++;
									if ( data_i >= z_n.count ( data_a ) ) break;
									// Positions that are already set take priority over the form.
									if ( ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).line == 0 ) ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).line = i;
									if ( ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).column == 0 ) ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).column = col;
									// The character after the tab is the length of the @ run.
									field_len = z_n.get_c ( work_s , end_i + 1 );
									// A field with no width takes it from the run; numeric fields
									// then remove sign, point and group columns from length1. '-'
									// with 10 @ and 2 decimals gives sign_len 1 + 1 + (10 - 2 - 2)
									// / 4 = 3 and length1 7, which the width formula at to_mark
									// turns back into 10.
									if ( ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length0 == 0 )
									{
										( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length0 = field_len;
										( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length1 = ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length0;
										if ( z_n.equal_b ( z_n.get_c ( ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).type1_s , 0 ) , '+' , '-' ) )
										{
											sign_len = 0;
											if ( z_n.get_c ( ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).type1_s , 0 ) == '-' ) sign_len++;
											if ( ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length2 > 0 ) sign_len++;
											if ( z_n.equal_b ( ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).type2_c , 'C' , 'E' ) == false ) sign_len += ( ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length1 - sign_len - ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length2 ) / 4;
											( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length1 = ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length1 - sign_len;
										}
									}
									// Skip the tab and the length character. A run wider than the
									// field leaves its extra columns blank. A field wider than the
									// run uses up to that many following spaces, and a non-space
									// reached after them costs one separator column.
									start_i = end_i + 2;
									col += ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length0;
									if ( field_len > ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length0 ) col += field_len - ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length0;
									else
									{
										for ( j = ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).length0 - field_len ; j > 0 && start_i < z_n.length ( work_s ) ; j-- , start_i++ )
											if ( z_n.get_c ( work_s , start_i ) != ' ' )
											{
												break;
											}

										if ( start_i < z_n.length ( work_s ) && z_n.get_c ( work_s , start_i ) != ' ' ) col++;
									}
									if ( col > form_x_max ) form_width_v ( col );
								}
							}

							// Each DATA entry left without an @ run gets a new empty form line;
							// the first of them is placed at column indent + 1.
							if ( z_n.count ( form_a ) > 0 )
							{
								data_i++;
								for ( ; data_i < z_n.count ( data_a ) ; data_i++ )
									if ( ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).mark2_c != 'N' )
									{
										if ( sw_first_b == true )
										{
											sw_first_b = false;
											( (ii_data_l) z_n.get_n ( data_a , 0 ) ).line = i;
											if ( form_occurs_start == -1 ) form_occurs_start = i;
										}
										if ( ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).line == 0 ) ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).line = i;
										if ( ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).column == 0 ) ( (ii_data_l) z_n.get_n ( data_a , data_i ) ).column = indent + 1;
										indent = 0;
										z_n.add_v ( form_a , "" );
										i++;
									}

							}

							// With no FORM lines, ii_format_l.format builds the layout. Menu and
							// NOT programs show the form once, while INPUT and OUTPUT programs
							// repeat the record block down the screen.
							if ( z_n.count ( form_a ) == 0 )
							{
								ii_format_l.format ( z_n , z_mt_n );
							}
							else if ( z_mt_n.program_c == 'M' || z_n.equal_b ( program_s, "NOT"  ) == true )
							{
								// Single display: the form starts at line_start, and the window
								// either grows through form_high_v or, unless control C_HIGH is
								// set, shrinks to fit.
								scroll_y_line_top = 4;
								for ( i = 0 ; z_n.count ( form_data_a ) > i ; i++ )
								{
									display_v ( 1 , (ii_data_l) z_n.get_n ( form_data_a , i ) , line_offset + line_start - 1 , column_offset );
								}
								line_max = line_start + z_n.count ( form_a ) - 1;
								if ( line_max > form_y_max ) form_high_v ( line_max );
								else if ( CONTROL_IX [ C_HIGH ] == 0 )
								{
									form_y_max = line_max;
									sw_resize_b = true;
								}


								for ( i = data_start ; z_n.count ( data_a ) > i ; i++ )
								{
									display_v ( 1 , (ii_data_l) z_n.get_n ( data_a , i ) , line_offset + line_start - 1 , column_offset );
								}
							}
							else
							{

								// line_offset is the number of form lines in one record, counted
								// from form_occurs_start to the end. The data area begins two rows
								// below the SET area, and no higher than row 5.
								sw_y_scroll = 2;
								sw_resize_b = true;
								y_largechange = y_maximum = 0;
								if ( line_start == -1 )
								{
									line_offset = 1;
									line_start = 3;
								}
								else
								{
									line_offset = z_n.count ( form_a ) - form_occurs_start;
									if ( click_set_bottom < 4 )
									{
										line_start = 5;
									}
									else
									{
										line_start = click_set_bottom + 2;
									}
									click_data_top = line_start - 1;
									if ( line_offset != 0 && z_n.equal_b ( program_s, "NOT"  ) == false )
									{
										// The number of records that fit in the window: with
										// height 40, click_data_top 4, form_occurs_start 1 and
										// line_offset 3, it is (40 - 4 - 1 - 1) / 3 = 11. The
										// result is capped by LINE= and is at least 1.
										line_occurs = ( ( CONTROL_IX [ C_HIGH ] == 0 ? z_mt_n.form_y_desktop : form_y_max ) - click_data_top - 1 - form_occurs_start ) / line_offset;
										if ( line_default != 0 && line_occurs > line_default ) line_occurs = line_default;
									}

									// Lines before form_occurs_start form a header drawn once; the
									// record block is then drawn line_occurs times, line_offset
									// rows apart.
									if ( form_occurs_start > 0 ) form_display_v ( 0 , form_occurs_start - 1 , line_start );
									if ( line_occurs == 0 ) line_occurs = 1;
									for ( line_i = line_start , i = 0 ; i < line_occurs ; i++ )
									{
										form_display_v ( form_occurs_start , z_n.count ( form_a ) , line_i );
										line_i += line_offset;
									}

									// Rows of '=' across X_MAX columns mark the top and the bottom
									// of the data area.
									w_s_n.s = z_n.pad_end_s ( "" , z_n.X_MAX , '=' );
									paint_list_n.add_v ( w_s_n.s , click_data_top , 1 , z_n.X_MAX , z_n.font_s , z_n.Font_n , z_n.Brush_nx [ z_mt_n.BACKCOLOR ] , z_n , z_mt_n );
									line_i += form_occurs_start;
									form_y_max = line_i + 1;
									click_data_bottom = line_i;
									paint_list_n.add_v ( w_s_n.s , click_data_bottom , 1 , z_n.X_MAX , z_n.font_s , z_n.Font_n , z_n.Brush_nx [ z_mt_n.BACKCOLOR ] , z_n , z_mt_n );
									column_occurs = 1;

								}

							}



							// form_data_b(0) runs once the layout is in place, and a false result
							// from it is returned at once.
							if ( form_data_b ( 0 ) == false ) return false;

							// Every shown SET field with a width gets an empty paint entry at its
							// position, in its color.
							for ( set_i = 1 ; z_n.count ( set_a ) > set_i ; set_i++ )
							{
								w_data_n = (ii_data_l) z_n.get_n ( set_a , set_i );

								if ( w_data_n.mark2_c != 'N' && w_data_n.length0 != 0 )
								{
									paint_list_n.add_v ( "" , w_data_n.line , w_data_n.column , w_data_n.length0 , w_data_n.font_s , w_data_n.Font_n , w_data_n.org_Brush_n , z_n , z_mt_n );
								}

							}
							// form_max is the number of record slots on the screen.
							form_max = line_occurs * column_occurs;
							record_down_limit = record_limit = 0;
							z_n.clear_v ( sql0_a );

							// INPUT programs get one msg_a slot (-1) per record and three empty
							// sql0_a strings per DATA entry per record. Without controls C_2 and
							// C_MAX, the downward record limit equals the slot count. Entry 0 of
							// data_a becomes a one-column '_START' field, at column 12 for INPUT
							// and at column 1 otherwise.
							if ( z_n.equal_b ( program_s, "INPUT"  ) == true )
							{
								( (ii_data_l) z_n.get_n ( data_a , 0 ) ).column = 12;

								z_n.clear_v ( msg_a );
								record_limit = form_max;
								if ( CONTROL_IX [ C_2 ] == 0 && CONTROL_IX [ C_MAX ] == 0 ) record_down_limit = record_limit;

								for ( i = 0 ; form_max > i ; i++ )
								{
									z_n.add_v ( msg_a , -1 );
									for ( j = 0 ; z_n.count ( data_a ) > j ; j++ )
									{
										z_n.add_v ( sql0_a , "" );
										z_n.add_v ( sql0_a , "" );
										z_n.add_v ( sql0_a , "" );
									}
								}
							}
							else ( (ii_data_l) z_n.get_n ( data_a , 0 ) ).column = 1;
							( (ii_data_l) z_n.get_n ( data_a , 0 ) ).length0 = 1;
							( (ii_data_l) z_n.get_n ( data_a , 0 ) ).length1 = 1;
							( (ii_data_l) z_n.get_n ( data_a , 0 ) ).title_s = "_START";

							// Page-scrolled layout: one page is the rows from scroll_y_line_top to
							// form_y_max, and y_maximum is rounded up to whole pages minus one.
							// With form_y_max 30 and line_max 60, a page is 27 rows and y_maximum
							// becomes 3 * 27 - 1 = 80.
							if ( sw_y_scroll == 1 )
							{
								sw_resize_b = true;
								scroll_y_line_top = 4;
								if ( CONTROL_IX [ C_HIGH ] == 0 ) form_y_max = z_mt_n.form_y_desktop;
								y_largechange = form_max = form_y_max - scroll_y_line_top + 1;
								y_maximum = line_max - scroll_y_line_top + 1;
								y_maximum = ( y_maximum / y_largechange + ( ( ( y_maximum % y_largechange ) == 0 ) ? 0 : 1 ) ) * y_largechange - 1;
								scroll_cnt_start = 0;

								scroll_cnt_max = line_max - form_y_max;
							}

							// The window is resized if any step above asked for it, before the
							// title bar and the header are drawn.
							if ( sw_resize_b == true ) z_mt_n.sc_n.resize_v ( 1 );
							z_mt_n.title_bar_v ();
							// Row 1 shows either a TEST banner in color R or the person's name,
							// followed at column 28 by the title for menus or the job name
							// otherwise; head_c keeps the color used.
							if ( z_n.equal_b ( z_n.test_s, "TEST"  ) == true )
							{
								display_v ( "****[ TEST ]****" , 1 , 1 , 16 , 'R' );
								z_n.head_c = 'R';
							}
							else
							{
								display_v ( z_n.person_name_s , 1 , 1 , 16 , 'N' );
								z_n.head_c = 'N';
							}

							display_v ( z_mt_n.program_c == 'M' ? "[" + z_n.title_s + "]" : "(" + z_n.job_name_s + ")" , 1 , 28 , 32 , z_n.head_c );

							// Password prompt for the first program of a job when menu security is
							// not X. A stored pass date that is empty or differs from today's date
							// clears person_security_s. Unless security is A, a remaining
							// person_security_s together with a passing password_b(1) skips the
							// prompt and starts the job.
							if ( z_n.equal_b ( z_n.menu_security_s, "X"  ) == false && z_mt_n.program_c != 'M' && z_mt_n.program_c != 'F' && program_no == 1 )
							{
								if ( z_n.equal_b ( z_mt_n.pass_date_s , "" ) == true || z_n.equal_b ( z_mt_n.pass_date_s , z_n.substring_s ( z_n.date_time_s ( z_n.date_time_now_s () , 0 ) , 0 , 8 ) ) == false ) z_n.person_security_s = "";
								if ( z_n.equal_b ( z_n.menu_security_s, "A"  ) == false && z_n.equal_b ( z_n.person_security_s , "" ) == false ) if ( password_b ( 1 ) == true )
									{
										jump = to_begin2;
										continue;
									}

								// Otherwise the person and password prompts are drawn on row 2,
								// and input is pointed at z_n.security_a, starting with the PERSON
								// entry filled from z_n.person_s; main_v then takes over.
								line = column = 0;
								display_v ( (string) z_n.get_n ( z_n.lang_a , z_mt_n.txt_person ) , 2 , 4 , z_mt_n.txt_person_cnt , 'N' );
								display_v ( (string) z_n.get_n ( z_n.lang_a , z_mt_n.txt_password ) , 2 , 14 + z_mt_n.txt_person_cnt , z_mt_n.txt_password_cnt , 'N' );

								now_a = z_n.security_a;
								now_kind_s = "PASSWORD";
								now_n = (ii_data_l) z_n.get_n ( z_n.security_a , PASSWORD );

								now_n.data_s = "";
								display_v ( 2 );
								now_cnt = PERSON;
								now_n = (ii_data_l) z_n.get_n ( now_a , now_cnt );
								now_n.data_s = z_n.person_s;
								display_v ( 2 );

								main_v ( Keys.None , false , 0 );
								return true;
							}
						}

						if ( to_begin2 >= jump )
						{
							// to_begin2: starts the job itself.
							begin2_v ();
							return true;
						}
					}
				}
			}


		}



		// Error texts for the specific bad-input jumps. to_error itself keeps the text that was
		// set where the error was raised.
		if ( jump == to_bad_name ) z_n.err_s = "bad name \"" + w_s_n.s + "\"";
		else if ( jump == to_bad_type1 ) z_n.err_s = "bad type1 \"" + z_n.trim_s ( sx [ 2 ] ) + "\"";
		else if ( jump == to_bad_type2 ) z_n.err_s = "bad type2 \"" + z_n.trim_s ( sx [ 3 ] ) + "\"";
		else if ( jump == to_bad_mark ) z_n.err_s = "bad mark \"" + z_n.get_c ( sx [ 0 ] , i ) + "\"";
		else if ( jump == to_bad_filler ) z_n.err_s = "not numeric or < 1 filler \"" + z_n.trim_s ( sx [ 2 ] ) + "\"";


		// err2_s locates the failing line as program name, six-digit sequence and line text; for
		// example, sequence 42 is shown as 000042. A file value that converts to 0 is looked up at
		// index 9, the same file value the @ COPY query gives its rows. The abort flag is set for
		// the caller.
		if ( jump >= to_error )
		{
			if ( z_n.equal_b ( file_s , "" ) == true )
			{
				z_n.err2_s = "";
			}
			else
			{
				i = z_n.to_int ( file_s );
				if ( i == 0 ) i = 9;
				z_n.err2_s = ( z_n.count ( z_n.program_name_a ) > i ? (string) z_n.get_n ( z_n.program_name_a , i ) : "" ) + " [" + z_n.pad_start_s ( seq_s , 6 , '0' ) + "] " + z_n.prog_s_n.s;
			}
			z_n.err3_s = "";
			z_mt_n.sw_err = z_n.SW_ABORT;

			return false;
		}
		return false;
	}
}
