public partial class ii_program_l {

	/// <summary>
	/// Processes one key for the current field, then loops through the field steps until a field
	/// needs a key or control leaves. keys_ni and shift_bi are the key and the Shift state. With
	/// sw_ii 0 the key is ignored and the judge step reruns, unless z_n.sw_return_sql is 2, which
	/// reloads SET with a simulated Return. Fields such as now_cnt, now_kind_s and modori_prog
	/// carry state into the next call.
	/// </summary>
	public void main_v(System.Windows.Forms.Keys keys_ni, bool shift_bi, int sw_ii) {
		// The step values follow the order of the loop's blocks, each guarded by step <= its
		// value, so a step resumes at its block and falls through every later one; renumbering
		// changes the flow. Step 0 runs the whole chain, and STEP_KEYBOARD skips to the per-field
		// keyboard part.
		const int STEP_SECTION_BEFORE = 1;
		const int STEP_SECTION = 2;
		const int STEP_CANCEL_CHECK = 3;
		const int STEP_NEXT = 4;
		const int STEP_JUDGE = 5;
		const int STEP_TEST = 6;
		const int STEP_GET = 7;
		const int STEP_ERROR = 8;
		const int STEP_END = 9;
		const int STEP_SECTION_CALL = 10;
		const int STEP_INPUT = 11;
		const int STEP_START = 12;
		const int STEP_SET_START = 13;
		const int STEP_LINE_COLUMN = 14;
		const int STEP_KEYS_NONE = 15;
		const int STEP_KEYBOARD_ERROR = 16;
		const int STEP_KEYBOARD = 17;

		int i, cnt;
		string s;
		int step = 0;
		// Set for DATA, and for SET away from its start field, so both share the field-to-field
		// key handling after the switch.
		bool sw_data_keys_b = false;

		// Only the keyboard-error path copies sw_ii here, so a normal pass starts without keeping
		// the caret.
		sw_caret_keep = 0;
		// A positive modori_prog means an earlier call returned with z_n.sw_program at -2 after
		// saving its place. The saved kind chooses where to resume: DATA, SET and START rerun the
		// section with the saved key, a kind ending in TEST reruns the test program, and one
		// starting with STOP reruns the error program.
		if (modori_prog > 0) {  // 戻ってきた。
			section_nld_kind_s = "";
			if (z_n.equal_b(modori_now_kind_s, "DATA", "SET", "START")) {  // セレクト式。
				keys_ni = modori_keys;
				step = STEP_SECTION;
			}
			else if (z_n.equal_b(modori_now_kind_s, "BEGIN")) {
				begin2_v();
				return;
			}
			else if (z_n.ends_with_b(modori_now_kind_s, "TEST")) {
				step = STEP_TEST;
			}
			else if (z_n.starts_with_b(modori_now_kind_s, "STOP")) {
				step = STEP_ERROR;
			}
			else {
				// Any other saved kind drops the resume and handles the key as new.
				modori_prog = 0;
			}
		}

		if (0 == step) {
			// Runs once; the for only lets each branch break out with its step.
			for (;;) {
				if (0 != z_mt_n.listbox_n.sw) {
					z_mt_n.listbox_n.clear_v();  // リスボックスが使われていたら消す。
				}

				if (0 == sw_ii) {
					// With sw_return_sql 2 the flag is reset and, except for a NOT program, SET is
					// reloaded as if Return had been pressed.
					if (2 != z_n.sw_return_sql) {
						step = STEP_JUDGE;
						break;
					}
					z_n.sw_return_sql = 0;
					if (z_n.equal_b(program_s, "NOT")) {
						step = STEP_JUDGE;
						break;
					}
					begin_set_b(set_start);
					page_s = "PAGE";
					keys_ni = System.Windows.Forms.Keys.Return;
				}

				display_v(2);

				if (System.Windows.Forms.Keys.Return == keys_ni) {
					step = STEP_SECTION_BEFORE;
					break;
				}
				else if (System.Windows.Forms.Keys.Escape == keys_ni) {
					// Escape in an INPUT program's DATA cancels the entry. In JUDGE, INPUT cancels
					// and goes back to START, and other programs restart data entry when
					// data_input_end_cnt is not -1.
					if (z_n.equal_b(program_s, "INPUT") && z_n.equal_b(now_kind_s, "DATA")) {
						step = STEP_INPUT;
						break;
					}
					else if (z_n.equal_b(now_kind_s, "JUDGE")) {
						if (sw_set_input_b || z_n.equal_b(program_s, "NOT")) {
							display_v("", 2, 1, 1, 'N');
						}
						if (z_n.equal_b(program_s, "INPUT")) {
							data_cancel_v("DATA");
							step = STEP_START;
							break;
						}
						else if (-1 != data_input_end_cnt) {
							begin_data_v();
							step = STEP_JUDGE;
							break;
						}
					}
					// With program_c 'M', Escape auto-enters "00" and runs the section; otherwise
					// sw_program is set to the last program list index and the call ends.
					if ('M' == z_mt_n.program_c) {
						keyboard_n.auto_v(1, "00");
						step = STEP_SECTION_BEFORE;
						break;
					}
					z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - 1;
					return;
				}
				else if (z_n.equal_b(now_kind_s, "JUDGE")) {
					step = STEP_KEYS_NONE;
					break;
				}
				else if (System.Windows.Forms.Keys.Tab == keys_ni && !shift_bi
				 && z_n.equal_b(now_kind_s, "SET", "DATA")) {
					step = STEP_SECTION_BEFORE;
					break;
				}
				break;
			}
		}

		if (0 == step) {
			switch (now_kind_s) {
			case "SET":
				// These keys act only with no key or on SET's first input field; on other SET
				// fields the key goes to the DATA handling.
				if (System.Windows.Forms.Keys.None == keys_ni || now_cnt == set_input_start) {
					if (System.Windows.Forms.Keys.Up == keys_ni) {
						// Up and Down scroll a page, unless page_s is LINE or Shift is held, which
						// scroll one line.
						if (!z_n.equal_b(page_s, "LINE") && !shift_bi) {
							scroll_y_page_up_v(1);
						}
						else {
							scroll_y_line_up_v(1);
						}
						if (z_n.SW_ABORT == z_mt_n.sw_err) {
							return;
						}
						step = STEP_KEYS_NONE;
					}
					else if (System.Windows.Forms.Keys.Down == keys_ni) {
						if (!z_n.equal_b(page_s, "LINE") && !shift_bi) {
							scroll_y_page_down_v(1);
						}
						else {
							scroll_y_line_down_v(1);
						}
						if (z_n.SW_ABORT == z_mt_n.sw_err) {
							return;
						}
						step = STEP_KEYS_NONE;
					}
					else if (System.Windows.Forms.Keys.Left == keys_ni) {
						// For INPUT, and for OUTPUT with C_0 at 1, Left goes to START only if
						// there are records: record_max above 0 when C_2 or C_MAX is 1, else a
						// positive SQL column count. Other programs toggle page_s between LINE and
						// PAGE.
						if (z_n.equal_b(program_s, "INPUT")) {
							if (z_n.equal_b(1, CONTROL_IX[C_2], CONTROL_IX[C_MAX])) {
								if (0 < record_max) {
									step = STEP_SET_START;  // SETへ。
								}
							}
							else if (0 < sql_column_cnt_ix[0]) {
								step = STEP_SET_START;  // SETへ。
							}
						}
						else if (z_n.equal_b(program_s, "OUTPUT") && 1 == CONTROL_IX[C_0]) {
							if (0 < record_max) {
								step = STEP_SET_START;  // SETへ。
							}
						}
						else if (z_n.equal_b(page_s, "LINE")) {
							page_s = "PAGE";
						}
						else {
							page_s = "LINE";
						}
						if (0 == step) {
							step = STEP_KEYS_NONE;
						}
					}
					else if (System.Windows.Forms.Keys.None == keys_ni) {
						step = STEP_KEYS_NONE;
					}
					else if (-1 != keyboard_start_cnt) {
						now_cnt = keyboard_start_cnt;
						step = STEP_JUDGE;
					}
				}
				else {
					sw_data_keys_b = true;
				}
				break;

			case "DATA":
				sw_data_keys_b = true;
				break;

			case "START":
				// In START, no key and no click count as Return; step stays 0, so the whole chain
				// runs from the section step.
				if (System.Windows.Forms.Keys.None == keys_ni && !sw_click_program_b) {
					keys_ni = System.Windows.Forms.Keys.Return;
					break;
				}
				now_n.data_s = "";
				display_v(0);
				// Tab and Right move one column forward. They wrap to column 1 after the last
				// column, or, for OUTPUT or when C_2 or C_MAX is 1, when the next column would
				// start past record_max. Shift moves back.
				if (System.Windows.Forms.Keys.Tab == keys_ni || System.Windows.Forms.Keys.Right == keys_ni) {
					if (1 < column_occurs) {
						if (!shift_bi) {
							if (column_cnt == column_occurs
							 || ( z_n.equal_b(program_s, "OUTPUT")
							 || z_n.equal_b(1, CONTROL_IX[C_2], CONTROL_IX[C_MAX]) )
							   && record_cnt + line_occurs > record_max
							) {
								column_cnt = 1;
							}
							else {
								column_cnt++;
							}
						}
						else if (1 < column_cnt) {
							column_cnt--;
						}
						else {
							// From column 1, Shift goes to the last column that still holds a
							// record. With record_cnt 2, line_occurs 10, column_occurs 3 and
							// record_max 15: cnt 3 gives 22 > 15, cnt 2 gives 12, so column 2. If
							// that is the current column, the switch is left with step unchanged.
							cnt = column_occurs;
							if (z_n.equal_b(program_s, "OUTPUT")
							 || z_n.equal_b(1, CONTROL_IX[C_2], CONTROL_IX[C_MAX])) {
								cnt = column_occurs;
								while (record_cnt + line_occurs * (cnt - column_cnt) > record_max) {
									cnt--;
								}
								if (cnt == column_cnt) {
									break;
								}
							}
							column_cnt = cnt;
						}
						// Recomputes record_cnt from the new line and column.
						set_record_cnt_v();
					}
					step = STEP_LINE_COLUMN;
				}
				else if (sw_click_program_b) {
					sw_click_program_b = false;
					line_cnt = click_line_cnt;
					column_cnt = click_column_cnt;
					set_record_cnt_v();
					step = STEP_LINE_COLUMN;
				}
				else if (System.Windows.Forms.Keys.Down == keys_ni) {
					// Down stops at record_down_limit. Otherwise it moves down a line, then to the
					// top of the next column, and at the last slot scrolls one line while sql0_a
					// has rows beyond those shown.
					if (record_down_limit <= record_cnt) {
						step = STEP_KEYS_NONE;
						break;
					}
					record_cnt++;
					if (line_cnt < line_occurs) {
						line_cnt++;
					}
					else if (column_cnt < column_occurs) {
						line_cnt = 1;
						column_cnt++;
					}
					else if (sql_cnt_ix[0] + sql_column_cnt_ix[0] < z_n.count(sql0_a) - 1) {
						scroll_y_line_down_v(0);
						if (z_n.SW_ABORT == z_mt_n.sw_err) {
							return;
						}
					}
					step = STEP_LINE_COLUMN;
				}
				else if (System.Windows.Forms.Keys.Up == keys_ni) {
					// Up mirrors Down: it stops at record 1, goes up a line or to the bottom of
					// the previous column, or scrolls up while earlier SQL rows exist.
					if (1 == record_cnt) {
						step = STEP_KEYS_NONE;
						break;
					}
					record_cnt--;
					if (1 < line_cnt) {
						line_cnt--;
					}
					else if (1 < column_cnt) {
						line_cnt = line_occurs;
						column_cnt--;
					}
					else if (0 < sql_cnt_ix[0]) {
						scroll_y_line_up_v(0);
						if (z_n.SW_ABORT == z_mt_n.sw_err) {
							return;
						}
					}
					step = STEP_LINE_COLUMN;
				}
				else if (System.Windows.Forms.Keys.Left == keys_ni) {
					begin_set_b(set_start);
					page_s = "PAGE";
					step = STEP_KEYS_NONE;
				}
				else if (System.Windows.Forms.Keys.Home == keys_ni) {
					set_record_cnt_first_v();
					step = STEP_LINE_COLUMN;
				}
				else if (System.Windows.Forms.Keys.End == keys_ni) {
					record_cnt
					 = form_max * (page_now - 1) + line_now + form_max - 1;
					if (record_cnt <= record_max || z_n.equal_b(program_s, "INPUT")) {
						line_cnt = line_occurs;
						column_cnt = column_occurs;
					}
					else {
						record_cnt = record_max
						 - form_max * (page_now - 1) - line_now;
						line_cnt = record_cnt % line_occurs + 1;
						column_cnt = record_cnt / line_occurs + 1;
						record_cnt = record_max;
					}
					step = STEP_LINE_COLUMN;
				}
				break;

			case "PASSWORD":
				// In PASSWORD, Up or Left returns to the PERSON field.
				if (System.Windows.Forms.Keys.Up == keys_ni
				 || System.Windows.Forms.Keys.Left == keys_ni) {
					now_cnt = PERSON;
					step = STEP_KEYS_NONE;
				}
				else if (System.Windows.Forms.Keys.None == keys_ni) {
					step = STEP_KEYS_NONE;
				}
				break;
			}

			if (sw_data_keys_b) {
				// In DATA, Up returns to the first field typed in this pass and reruns the judge
				// step. Left or Shift+Tab goes to the field recorded before this one, or stays put
				// when none was recorded.
				if (System.Windows.Forms.Keys.Up == keys_ni && -1 != keyboard_start_cnt) {
					now_cnt = keyboard_start_cnt;
					step = STEP_JUDGE;
				}
				else if (System.Windows.Forms.Keys.Left == keys_ni || System.Windows.Forms.Keys.Tab == keys_ni && shift_bi) {
					if (-1 != now_n.left_cnt) {
						now_cnt = now_n.left_cnt;
					}
					step = STEP_KEYS_NONE;
				}
				else if (System.Windows.Forms.Keys.None == keys_ni) {
					step = STEP_KEYS_NONE;
				}
			}
		}

		// Each pass starts at the block named by step and ends by returning, by continue with a
		// new step, or by break when a field waits for keys.
		for (;;) {
			if (step <= STEP_SECTION_BEFORE) {
				// A pending error skips the section and goes straight to the cancel check.
				if (z_n.SW_OFF != z_mt_n.sw_err) {
					step = STEP_CANCEL_CHECK;
					continue;
				}
				z_n.err_s = "";
				display_msg_v(0);
				if (z_n.equal_b(now_kind_s, "START")) {
					// Copies the chosen record into DATA fields 1 onward from the flat sql0_a
					// list, whose row starts at (record_cnt - 1) * column count; record_cnt 3 with
					// 4 columns starts at index 8. Fields past the column count or past the list
					// end get "".
					cnt = (record_cnt - 1) * sql_column_cnt_ix[0];
					i = 1;
					while (z_n.count(data_a) > i) {  // DATAへ設定。
						((ii_data_l)z_n.get_n(data_a, i)).data_s
						 = sql_column_cnt_ix[0] >= i && z_n.count(sql0_a) > cnt
						 ? (string)z_n.get_n(sql0_a, cnt)
						 : "";
						i++;
						cnt++;
					}
					if (0 != section("SQL", SQL)) {
						return;
					}
					// DATA field 0 holds the START choice code. Codes 2 and 3 save the loaded
					// data; code 1 with C_1_TABLE calls table_1, whose failure reopens the field.
					if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "2", "3")) {
						data_save_v("DATA");
					}

					if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "1")
					 && 0 != CONTROL_IX[C_1_TABLE]) {
						if (0 != z_mt_n.sql_n.table_1(program_name_key_s, table_s)) {
							if (z_n.SW_ABORT == z_mt_n.sw_err) {
								return;
							}
							skip_cnt = -1;
							step = STEP_KEYS_NONE;
							continue;
						}
					}
				}

				// The where text is built only when w_ast_n.i is 0 and the field holds non-blank
				// data; otherwise it is cleared.
				z_n.x_s = z_mt_n.alias_s(w_sya_n, w_at_n, w_ast_n, w_amp_n, (ii_data_l)z_n.get_n(now_a, now_cnt));
				((ii_data_l)z_n.get_n(now_a, now_cnt)).where_s
				 = w_ast_n.i == 0
				 && !z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(now_a, now_cnt)).data_s), "")
				 ? z_mt_n.set_where_s((ii_data_l)z_n.get_n(now_a, now_cnt))
				 : "";
			}

			if (step <= STEP_SECTION) {
				// modori_prog is passed once, then cleared. A z_n.sw_program of -2 after the
				// section saves the program number, kind and key, so the next call resumes at
				// STEP_SECTION.
				rc = section_n.section(modori_prog);
				modori_prog = 0;
				if (-2 == z_n.sw_program) {
					modori_prog = z_n.prog_n.i;  // セクション
					modori_now_kind_s = now_kind_s;
					modori_keys = keys_ni;
					return;
				}
				else if (0 != rc) {
					if (z_n.SW_ABORT == z_mt_n.sw_err) {
						return;
					}
					skip_cnt = -1;
					step = STEP_KEYS_NONE;
					continue;
				}
				else if ((z_n.equal_b(now_kind_s, "START")
				  && z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "0")
				  && z_n.SW_OFF == z_mt_n.sw_err
				  && z_n.equal_b(z_mt_n.sw_exit, 0, 1, 2, 3)
				 || -2 == z_n.sw_program)
				  && (0 > z_n.sw_program || z_n.sw_program == z_n.count(z_mt_n.program_list_n.a))) {
					z_mt_n.sw_exit = 0;
					z_n.sw_program = -2;
					return;
				}
				else if (0 != section_color()) {
					return;
				}
			}

			if (step <= STEP_CANCEL_CHECK) {
				// Applies on the DATA key field of a table program with choice 2 or none, no C_2
				// or C_2_KEY flag, and mark2 not O or N. A Z_CANCEL select then checks the key; a
				// failed query, or rows whose first value is empty, raises an error using the
				// lang_a text at txt_ng_find from its second character.
				if (data_key_cnt == now_cnt && z_n.equal_b(now_kind_s, "DATA")
				 && z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "2", "")
				 && CONTROL_IX[C_2] == 0 && CONTROL_IX[C_2_KEY] == 0 && !z_n.equal_b(table_s, "")
				 && !z_n.equal_b(((ii_data_l)z_n.get_n(now_a, now_cnt)).mark2_c, 'O', 'N')) {
					if (0 != z_mt_n.sql_n.sql_usr(get_sql_select_s("Z_CANCEL", 0), z_n.inp_out_s)) {
						z_mt_n.sw_err = z_n.SW_ERROR;
					}
					else if (z_n.db_record_cnt != 0 && z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), "")) {
						z_n.err_s = z_n.substring_s((string)z_n.get_n(z_n.lang_a, z_mt_n.txt_ng_find), 1);
						z_mt_n.sw_err = z_n.SW_ERROR;
					}
				}
			}

			if (step <= STEP_NEXT) {
				// On error, the field being typed reopens through STEP_KEYBOARD_ERROR, an INPUT
				// DATA entry is cancelled, and any other case becomes an abort.
				if (z_n.SW_ERROR == z_mt_n.sw_err) {
					skip_cnt = -1;
					if (-1 != keyboard_cnt) {
						step = STEP_KEYBOARD_ERROR;
						continue;
					}
					else if (z_n.equal_b(program_s, "INPUT") && z_n.equal_b(now_kind_s, "DATA")) {
						step = STEP_INPUT;
						continue;
					}
					else {
						z_mt_n.sw_err = z_n.SW_ABORT;
					}
				}
				// Any remaining error, or any sw_program other than -1, ends the call.
				if (z_n.SW_OFF != z_mt_n.sw_err || -1 != z_n.sw_program) {
					z_mt_n.sw_exit = 0;
					return;
				}
				else if (0 <= z_n.sw_program && z_n.sw_program != z_n.count(z_mt_n.program_list_n.a)) {
					return;
				}
				else if (z_n.equal_b(now_kind_s, "START")) {
					keyboard_cnt = -1;
					if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "2", "3")) {
						if (0 != sw_y_scroll) {
							z_mt_n.sc_n.y_scroll_n.set_max_large_v(0, 0);
						}
						now_kind_s = "DATA";
						if (0 == z_mt_n.sw_exit) {
							now_cnt++;
						}
						else {
							now_cnt = exit_cnt;
						}
						keyboard_start_cnt = -1;
					}
					else if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "1")) {
						data_save_v("DATA");
						if (0 != sw_y_scroll) {
							z_mt_n.sc_n.y_scroll_n.set_max_large_v(0, 0);
						}
						now_a = etc_a;
						now_kind_s = "JUDGE";
						line = 0;
						column = 0;
						now_n = (ii_data_l) z_n.get_n(etc_a, JUDGE);
						now_cnt = JUDGE;
						now_n.check2_s = "1," + z_n.lang_find_s("STOP_1");
						now_n.data_s = "";
						if (sw_set_input_b || z_n.equal_b(program_s, "NOT")) {
							display_v("", 2, 1, 1, 'W');
						}
					}
					z_mt_n.sw_exit = 0;
					step = STEP_JUDGE;
					continue;
				}
				else if (0 == z_mt_n.sw_exit) {
					now_cnt++;
				}
				else if (1 == z_mt_n.sw_exit) {
					if (now_cnt == exit_cnt) {
						keys_ni = System.Windows.Forms.Keys.None;
					}
					now_cnt = exit_cnt;
					z_mt_n.sw_exit = 0;
				}
				else if (2 == z_mt_n.sw_exit) {
					now_cnt = exit_cnt;
					z_mt_n.sw_exit = 0;
					now_n = (ii_data_l)z_n.get_n(now_a, now_cnt);
					z_mt_n.trace_v(0, "*=("
					 + z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a))
					 + "," + now_kind_s + "=" + now_n.name_s
					 + ")(SECTION,EXIT2)=*");
					step = STEP_SECTION_BEFORE;  // SET,DATA,STARTへ。
					continue;
				}
				else if (3 == z_mt_n.sw_exit) {
					now_cnt = exit_cnt;
				}
			}

			if (step <= STEP_JUDGE) {  // JUDGE処理。
				// While fields remain, the current one goes to the keyboard part.
				if (now_cnt < z_n.count(now_a)) {
					step = STEP_KEYBOARD;
					continue;
				}
				else if (z_n.equal_b(now_kind_s, "DATA") && z_n.equal_b(program_s, "NOT")
				 && !z_n.equal_b(table_s, "") && 0 == CONTROL_IX[C_PROGRAM]) {
					now_a = etc_a;
					now_kind_s = "JUDGE";
					line = 0;
					column = 0;
					now_n = (ii_data_l) z_n.get_n(etc_a, JUDGE);
					now_cnt = JUDGE;
					if (0 == CONTROL_IX[C_2]) {
						now_n.check2_s = "2," + z_n.lang_find_s("STOP_2");
						((ii_data_l)z_n.get_n(data_a, 0)).data_s = "2";
					}
					else if (0 == CONTROL_IX[C_3]) {
						now_n.check2_s = "3," + z_n.lang_find_s("STOP_3");
						((ii_data_l)z_n.get_n(data_a, 0)).data_s = "3";
					}
					else if (0 == CONTROL_IX[C_1]) {
						now_n.check2_s = "1," + z_n.lang_find_s("STOP_1");
						((ii_data_l)z_n.get_n(data_a, 0)).data_s = "1";
					}
					else {
						((ii_data_l)z_n.get_n(data_a, 0)).data_s = "";
					}

					now_n.data_s = "";
					// With C_JUDGE 0, the JUDGE field is shown and run through the judge step
					// again.
					if (0 == CONTROL_IX[C_JUDGE]) {
						display_v(0);
						step = STEP_JUDGE;
						continue;
					}
				}

				// 取得直前の処理
				if (!z_n.equal_b(now_kind_s, "JUDGE", "DATA") || z_n.equal_b(program_s, "OUTPUT")) {
					step = STEP_SECTION_CALL;
					continue;
				}
				rc = 0;

				if (z_n.equal_b(now_kind_s, "JUDGE")) {
					if (sw_set_input_b || z_n.equal_b(program_s, "NOT")) {
						display_v("", 2, 1, 1, 'N');
					}
				}
				// The test program runs only with C_PROGRAM_TEST set and both test_s and
				// real_test_s equal to REAL; otherwise rc stays 0 and control jumps to STEP_GET.
				if (0 == CONTROL_IX[C_PROGRAM_TEST] || !z_n.equal_b(z_n.test_s, "REAL")
				 || !z_n.equal_b(z_n.real_test_s, "REAL")) {
					step = STEP_GET;
					continue;
				}
			}

			if (step <= STEP_TEST) {
				rc = program_i(1, "TEST");
				if (-2 == z_n.sw_program) {
					// The appended _TEST lets the resume check at the top restart at STEP_TEST.
					modori_now_kind_s += "_TEST";
					return;
				}
				else if (z_n.SW_OFF != rc) {  // 正常終了以外。
					if (z_n.SW_ABORT == z_mt_n.sw_err) {
						return;
					}
				}
			}

			if (step <= STEP_GET) {
				// A nonzero rc from the test program skips the error program.
				if (0 != rc) {
					step = STEP_END;
					continue;
				}
			}

			if (step <= STEP_ERROR) {
				rc = program_i
				 (CONTROL_IX[C_PROGRAM_ERROR], z_n.test_s);
				if (-2 == z_n.sw_program) {
					return;
				}
				else if (0 != rc) {  // 正常終了以外。
					if (z_n.SW_ABORT == z_mt_n.sw_err) {
						return;
					}
					// A failing error program that set no error flag of its own is turned into
					// SW_ERROR.
					if (z_n.SW_OFF == z_mt_n.sw_err) {
						z_mt_n.sw_err = z_n.SW_ERROR;
					}
				}
			}

			if (step <= STEP_END) {
				// The START choice is cleared after each run. INPUT returns to START,
				// sw_program_next hands over with sw_program -2 from data_start, and a
				// data_input_end_cnt of -1 moves to the last program. Otherwise data entry
				// restarts with DATA saved.
				if ('J' == z_mt_n.program_c) {
					z_mt_n.sw_use_job = 1;
				}
				((ii_data_l)z_n.get_n(data_a, 0)).data_s = "";
				if (z_n.equal_b(program_s, "INPUT")) {
					step = STEP_START;
					continue;
				}
				else if (0 != sw_program_next) {
					z_n.sw_program = -2;
					now_cnt = data_start;
					return;
				}
				else if (-1 == data_input_end_cnt) {
					z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - 1;
					return;
				}
				begin_data_v();
				data_save_v("DATA");
				step = STEP_KEYBOARD;
				continue;
			}

			if (step <= STEP_SECTION_CALL) {
				// A wrong password returns to PERSON; a right one finishes through begin2_v.
				if (z_n.equal_b(now_kind_s, "PASSWORD")) {
					if (!password_b(0)) {
						now_cnt = PERSON;
						step = STEP_KEYBOARD;
						continue;
					}
					begin2_v();
					return;
				}
				else if (z_n.equal_b(now_kind_s, "SET")
				 && System.Windows.Forms.Keys.None != keys_ni) {  // SQL
					if (!run_sql_b()) {
						if (z_n.SW_ABORT == z_mt_n.sw_err) {
							return;
						}
					}
					if ('J' == z_mt_n.program_c) {
						z_mt_n.sw_use_job = 1;
					}
					begin_set_b(set_start);
					keys_ni = System.Windows.Forms.Keys.None;
					step = STEP_KEYBOARD;
				}
				else {
					now_cnt = set_start;
					step = STEP_KEYS_NONE;
				}
				continue;
			}

			if (step <= STEP_INPUT) {
				// Falls through to STEP_START after cancelling DATA.
				data_cancel_v("DATA");
			}

			// Returns to START at field 0 and restores the scroll range.
			if (step <= STEP_START) {
				now_kind_s = "START";
				now_a = data_a;
				now_cnt = 0;
				if (0 != sw_y_scroll) {
					z_mt_n.sc_n.y_scroll_n.set_max_large_v
					 (y_maximum, y_largechange);
				}
				step = STEP_LINE_COLUMN;
			}

			// Cancels SET and opens START with LINE paging; choice 0 is offered only when C_0 is
			// nonzero.
			if (step <= STEP_SET_START) {
				data_cancel_v("SET");
				now_kind_s = "START";
				now_a = data_a;
				now_cnt = 0;
				if (0 != CONTROL_IX[C_0]) {
					((ii_data_l)z_n.get_n(now_a, 0)).check2_s
					 = "0," + z_n.lang_find_s("START_0");
				}
				page_s = "LINE";
			}

			if (step <= STEP_LINE_COLUMN) {  // 行カウンタ、桁カウンタからカウンタ。
				set_line_column_v();
			}

			// Clearing the key makes the field wait for input instead of auto-advancing.
			if (step <= STEP_KEYS_NONE) {
				keys_ni = System.Windows.Forms.Keys.None;
				step = STEP_KEYBOARD;
			}

			if (step <= STEP_KEYBOARD_ERROR) {  // 連続入力中にエラーを検出したとき
				z_mt_n.sw_exit = 0;
				now_cnt = keyboard_cnt;
				sw_caret_keep = sw_ii;
				// Down becomes Tab, so the auto-advance test below, which reacts to Down, does not
				// resubmit the field in error.
				if (System.Windows.Forms.Keys.Down == keys_ni) {
					keys_ni = System.Windows.Forms.Keys.Tab;
					shift_bi = false;
				}
			}

			// Loads, traces and aliases the field that now_cnt points to.
			keyboard_n.caret_v(0);
			z_mt_n.sw_keyboard = z_mt_n.sw_on_keyboard = 0;
			now_n = (ii_data_l)z_n.get_n(now_a, now_cnt);
			z_mt_n.trace_v(0, "*=("
			 + z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a))
			 + "," + now_kind_s + "=" + now_n.name_s + ")=*");
			z_n.x_s = z_mt_n.alias_s(w_sya_n, w_at_n, w_ast_n, w_amp_n, now_n);
			section_nld_kind_s = "";
			z_n.set_s
			 =  z_n.equal_b(now_kind_s, "SET") ? "S" : "";
			// Fields whose mark2 is not blank, !, / or # take no keys and go straight to the
			// section, unless sw_exit is 3.
			if (!z_n.equal_b(((ii_data_l)z_n.get_n(now_a, now_cnt)).mark2_c, ' ', '!', '/', '#')
			 && 3 != z_mt_n.sw_exit) {
				step = STEP_SECTION_BEFORE;
				continue;
			}
			else if ('K' == ((ii_data_l)z_n.get_n(now_a, now_cnt)).mark1_c
			 && z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "3")) {
				step = STEP_NEXT;
				continue;
			}

			// The test reads as (mark2 / or # with Down) or program_c M; either drops the key, so
			// no auto-advance happens.
			if (z_n.equal_b(now_n.mark2_c, '/', '#')
			 && System.Windows.Forms.Keys.Down == keys_ni || 'M' == z_mt_n.program_c) {
				keys_ni = System.Windows.Forms.Keys.None;
			}
			display_msg_v(1);
			// Remembers the previous field for Left, and the first field of the pass for Up.
			if (keyboard_cnt < now_cnt) {
				now_n.left_cnt = keyboard_cnt;
			}
			if (-1 == keyboard_start_cnt) {
				keyboard_start_cnt = now_cnt;
			}
			keyboard_cnt = now_cnt;
			z_mt_n.sw_err = z_n.SW_OFF;
			z_n.err_s = "";

			// An sw_exit set during the field setup reruns the section at exit_cnt.
			if (0 != z_mt_n.sw_exit) {
				now_cnt = exit_cnt;
				z_mt_n.sw_exit = 0;
				step = STEP_SECTION_BEFORE;
				continue;
			}

			if (2 == sw_y_scroll) {
				// The scroll value is the zero-based row of the current line, clamped to the bar's
				// range; page_now 2, line_occurs 10 and line_now 3 give 12.
				i = (page_now - 1) * line_occurs + line_now - 1;
				if (0 > i) {
					i = 0;
				}
				else if (z_mt_n.sc_n.y_scroll_n.get_max() < i) {
					i = z_mt_n.sc_n.y_scroll_n.get_max();
				}
				z_mt_n.sc_n.y_scroll_n.set_value_v(i);
			}

			display_page_v();

			// sw_msg holds a pending lang_a index. INPUT stores it per record in msg_a and shows
			// its text, from the second character, on the record's row; other programs show it in
			// the message field. Both then clear it.
			if (-1 != sw_msg) {
				if (z_n.equal_b(program_s, "INPUT")) {
					z_n.set_v(msg_a, record_cnt, sw_msg);
					display_v
					 (z_n.substring_s((string)z_n.get_n(z_n.lang_a, sw_msg), 1),
					 line + ((ii_data_l)z_n.get_n(data_a, 0)).line, 1 + column,
					 10, 'L');
					sw_msg = -1;
				}
				else {
					msg_data_n.data_s
					 = z_n.substring_s((string)z_n.get_n(z_n.lang_a, sw_msg), 1);
					display_msg_v(-1);
					sw_msg = -1;
				}
			}

			if (z_n.equal_b(now_kind_s, "START")
			 && z_n.equal_b(program_s, "INPUT")) {
				now_n.check2_s = "";
				s = "";
				// The INPUT START choices depend on the record's msg_a entry. Choice 0 needs C_0
				// nonzero, and choices 1 and 3 need their flag at 0; all three also need an entry
				// of -2 or a lang_a text starting with '2'. Choice 2 needs only C_2 at 0. s adds
				// the comma between choices.
				if (z_n.count(msg_a) > record_cnt) {
					if (-2 == (int)z_n.get_n(msg_a, record_cnt) ||
					 -1 < (int)z_n.get_n(msg_a, record_cnt)
					 && '2' == z_n.get_c((string)z_n.get_n(z_n.lang_a, (int)z_n.get_n(msg_a, record_cnt)), 0)) {
						if (0 != CONTROL_IX[C_0]) {
							now_n.check2_s += "0," + z_n.lang_find_s("START_0");
							s = ",";
						}
						if (0 == CONTROL_IX[C_1]) {
							now_n.check2_s += s + "1," + z_n.lang_find_s("START_1");
							s = ",";
						}
					}
					if (0 == CONTROL_IX[C_2]) {
						now_n.check2_s += s + "2," + z_n.lang_find_s("START_2");
						s = ",";
					}
					if (-2 == (int)z_n.get_n(msg_a, record_cnt) ||
					 -1 < (int)z_n.get_n(msg_a, record_cnt)
					 && '2' == z_n.get_c((string)z_n.get_n(z_n.lang_a, (int)z_n.get_n(msg_a, record_cnt)), 0)) {
						if (0 == CONTROL_IX[C_3]) {
							now_n.check2_s += s + "3," + z_n.lang_find_s("START_3");
							s = ",";
						}
					}
				}
			}

			// A listbox result of 9 sets SW_ON.
			if (9 == z_mt_n.listbox_n.listbox(line, column, keys_ni)) {
				z_mt_n.sw_err = z_n.SW_ON;
			}
			keyboard_n.keyboard_v(now_n, line, column, 0, sw_caret_keep, now_kind_s);
			z_mt_n.sc_n.keyboard_scroll_v();
			// Applies when listbox state is 2, its offset equals its item count and the first item
			// is not "\0". That item then fills a DATA or SET field automatically if it fits
			// length1 and reaches length2, or if length2 is 0 or less, or the type is +, - or F.
			if (2 == z_mt_n.listbox_n.sw
			 && z_n.count(z_mt_n.listbox_n.data_a) == z_mt_n.listbox_n.offset
			 && !z_n.equal_b((string)z_n.get_n(z_mt_n.listbox_n.data_a, 0), "\0")
			 && z_n.equal_b(now_kind_s, "DATA", "SET")
			 && (now_n.length1 >= z_n.length((string)z_n.get_n(z_mt_n.listbox_n.data_a, 0))
			 && (now_n.length2 <= 0
			 || z_n.length((string)z_n.get_n(z_mt_n.listbox_n.data_a, 0)) >= now_n.length2
			 || z_n.equal_b(now_n.type1_s, "+", "-", "F")))) {
				keyboard_n.caret_v(0);
				keyboard_n.auto_v
				 (1, (string)z_n.get_n(z_mt_n.listbox_n.data_a, 0));
			}

			// Auto-advance on Down in DATA or SET, Return in SET or START or on the first DATA
			// field of a NOT program, a skip_cnt beyond the field, or a set sw_exit. The field is
			// submitted with a simulated Tab, or with Return for that first NOT field.
			if (z_n.equal_b(now_kind_s, "DATA", "SET")
			 && System.Windows.Forms.Keys.Down == keys_ni
			 || (z_n.equal_b(now_kind_s, "SET", "START")
			 || z_n.equal_b(now_kind_s, "DATA")
			 && z_n.equal_b(program_s, "NOT") && sw_data_first_b)
			 && System.Windows.Forms.Keys.Return == keys_ni
			 || skip_cnt > now_cnt || 0 != z_mt_n.sw_exit) {
				z_mt_n.sw_exit = 0;
				System.Windows.Forms.Keys keys_test = System.Windows.Forms.Keys.Tab;

				if (z_n.equal_b(now_kind_s, "DATA")
				 && z_n.equal_b(program_s, "NOT") && sw_data_first_b) {
					keys_test = System.Windows.Forms.Keys.Return;
					sw_data_first_b = false;
					keyboard_n.caret_v(0);
					z_mt_n.form_n.repaint_v();
				}
				if (0 != z_mt_n.listbox_n.sw) {
					// A refused key ends the call with skip_cnt reset, redrawing the listbox when
					// no error is set.
					if (!z_mt_n.listbox_n.key_down_b(keys_ni)) {
						if (z_n.SW_OFF == z_mt_n.sw_err) {
							z_mt_n.listbox_n.listbox
							 (line, column, System.Windows.Forms.Keys.None);
						}
						skip_cnt = -1;
						return;
					}
				}
				else if (0 != keyboard_n.key_down_v(keys_test, false, false)) {
					skip_cnt = -1;
					return;
				}
				display_v(2);
				z_mt_n.sw_on_keyboard = z_mt_n.sw_keyboard = 0;
				step = STEP_SECTION_BEFORE;  // キーボード入力始めへ。
			}
			else {
				// Otherwise the field waits: the loop ends unless sw_exit asks for another section
				// run.
				if (z_n.equal_b(now_kind_s, "DATA")) {
					sw_data_first_b = false;
				}
				skip_cnt = -1;
				if (0 != z_mt_n.sw_exit) {
					z_mt_n.sw_exit = 0;
					step = STEP_SECTION_BEFORE;
				}
				else {
					break;
				}
			}
		}

		// Commits and closes the SQL work once the loop ends.
		z_mt_n.sql_n.sql_close_v(z_n.COMMIT, 1);

		// A sw_return_sql of 2 set during this call re-enters with Return and sw_ii 0, taking the
		// reload path at the top.
		if (2 == z_n.sw_return_sql) {
			main_v(System.Windows.Forms.Keys.Return, false, 0);
		}
	}
}
