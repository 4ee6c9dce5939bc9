/*
 * Drives one program screen's run: sizing the form, starting input, and reading query rows from
 * sql0_a into the on-screen fields page by page. It also writes edits back to sql0_a and to the
 * database, scrolls the form, and looks up fields by name. begin2_v runs the BEGIN section and
 * picks DATA or SET editing. run_sql_b loads rows and sets up paging, then form_data_b fills every
 * row slot from sql0_a. The scroll methods move record_start_cnt and either repaint or refill
 * through form_data_b. program_i wraps the database change in the STOP_BEFORE/STOP_AFTER sections
 * and a transaction, and data_save_v and data_cancel_v keep a snapshot of field values and
 * brushes.
 */
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

public partial class ii_program_l {

	private void form_high_v(int i_ii) {
		// When height control is off, a request taller than the desktop is clamped and turns on
		// vertical scrolling; one that fits sets the height and returns with scrolling left off.
		// Example: desktop 40, request 50 gives form_y_max 40 and sw_y_scroll 1. When the control
		// is on, only scrolling is enabled.
		if (CONTROL_IX[C_HIGH] == 0) {
			if (z_mt_n.form_y_desktop < i_ii) {
				form_y_max = z_mt_n.form_y_desktop;
				sw_resize_b = true;
			} else {
				form_y_max = i_ii;
				sw_resize_b = true;
				return;
			}
		}
		sw_y_scroll = 1;
	}

	private void form_width_v(int i_ii) {
		// Same rule as form_high_v, for width; scrolling also records the requested width in
		// form_right_max.
		if (CONTROL_IX[C_WIDTH] == 0) {
			if (z_mt_n.form_x_desktop < i_ii) {
				form_x_max = z_mt_n.form_x_desktop;
				sw_resize_b = true;
			} else {
				form_x_max = i_ii;
				sw_resize_b = true;
				return;
			}
		}
		sw_x_scroll = 1;
		form_right_max = i_ii;
	}

	/// <summary>
	/// Shows each form_data_a entry whose line is in begin_ii..end_ii inclusive, shifted down by
	/// line_ii; the loop counter is the class field i.
	/// </summary>
	private void form_display_v(int begin_ii, int end_ii, int line_ii) {
		i = 0;
		while (z_n.count(form_data_a) > i) {
			if (((ii_data_l)z_n.get_n(form_data_a, i)).line >= begin_ii && ((ii_data_l)z_n.get_n(form_data_a, i)).line <= end_ii) {
				display_v(((ii_data_l)z_n.get_n(form_data_a, i)).data_s, line_ii + ((ii_data_l)z_n.get_n(form_data_a, i)).line, ((ii_data_l)z_n.get_n(form_data_a, i)).column, z_n.form_length(((ii_data_l)z_n.get_n(form_data_a, i)).data_s), 'N');
			}
			i++;
		}
	}

	public void begin2_v() {
		line = begin_line;
		// The BEGIN section is run starting from begin_line; a failure aborts the whole run.
		if (section("BEGIN", BEGIN) != 0) {
			z_mt_n.sw_err = z_n.SW_ABORT;
			return;
		}
		if (z_n.sw_program == -2) {
			return;
		}
		// Returns without starting input when sw_program is -2, or is non-negative but differs
		// from the program list count.
		if (0 <= z_n.sw_program && z_n.sw_program != z_n.count(z_mt_n.program_list_n.a)) {
			return;
		}
		// Mode 'M' or program NOT edits the DATA fields directly; otherwise editing starts in the
		// SET fields, first showing set entry 0 when set_start is 0.
		if (z_mt_n.program_c == 'M' || z_n.equal_b(program_s, "NOT")) {
			begin_data_v();
			data_save_v("DATA");
		} else {
			if (set_start == 0) {
				display_v(0, (ii_data_l)z_n.get_n(set_a, 0), "SET");
			}
			begin_set_b(1);
		}
		// Keys.None is sent when the begin-enter control is off and the program is NOT, the list
		// has one program, or set_input_end_cnt is not -1; otherwise an Enter is fed in.
		main_v(CONTROL_IX[C_BEGIN_ENTER] == 0 && (z_n.equal_b(program_s, "NOT") || z_n.count(z_mt_n.program_list_n.a) == 1 || set_input_end_cnt != -1) ? Keys.None : Keys.Enter, false, 0);
	}

	private void begin_data_v() {
		now_kind_s = "DATA";
		now_cnt = data_start;
		keyboard_start_cnt = -1;
		now_a = data_a;
		line = line_offset + ((1 <= line_start) ? (line_start - 1) : 0);
		column = column_offset;
	}

	private void begin_set_b(int start_ii) {
		now_kind_s = "SET";
		now_cnt = start_ii;
		keyboard_start_cnt = -1;
		now_a = set_a;
		keyboard_cnt = set_input_start;
		// Snapshots the SET values so data_cancel_v can restore them.
		line = column = 0;
		data_save_v("SET");
	}

	private string update_s(string s_si) {
		string sql_data_all_s = "";
		// CANCEL writes no data columns, only the z_update_s part.
		if (!z_n.equal_b(s_si, "CANCEL")) {
			sql_data_all_s = this.sql_data_all_s(",", ' ', 1, s_si);
		}
		// A CHANGE with an empty column list sets the "same" message and returns "", which
		// program_change detects through sw_msg.
		if (z_n.equal_b(s_si, "CHANGE") && z_n.equal_b(sql_data_all_s, "")) {
			sw_msg = z_mt_n.txt_ng_same;
			return "";
		}
		// The WHERE clause joins the key ('K') columns with AND, so only the current key's row is
		// updated.
		return " UPDATE " + table_edit_s + " SET " + (!z_n.equal_b(s_si, "CANCEL") ? (sql_data_all_s + program_name_data_sep_s) : "") + z_mt_n.z_update_s(s_si, "", "") + " WHERE " + this.sql_data_all_s(" AND ", 'K', 1, "");
	}

	private int program_change(int sw_ii) {
		int del_i;
		int sql_cnt_i;
		int rtn_i = 0;
		// In interactive INPUT mode the stored values must still match the ones selected: fields
		// whose mark1_c is blank are compared, in order, with sql_a from index 1, and sql_a
		// advances only for those fields.
		if (z_n.equal_b(program_s, "INPUT") && sw_ii == 0) {
			del_i = 1;
			sql_cnt_i = 1;
			for (; del_i < z_n.count(data_a); del_i++) {
				if (((ii_data_l)z_n.get_n(data_a, del_i)).mark1_c == ' ') {
					if (!((ii_data_l)z_n.get_n(data_a, del_i)).compare_save_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, sql_cnt_i++), z_n)) {
						sw_msg = z_mt_n.txt_ng_data;
						return 1;
					}
				}
			}
		}
		// -1 is a sentinel, so a message set by update_s shows that nothing changed.
		sw_msg = -1;
		string sql_s = update_s("CHANGE");
		if (sw_msg != -1) {
			// With nothing changed, interactive mode fails; otherwise rtn_i stays 0 and no SQL
			// runs, so the OK message below is reported.
			if (sw_ii == 0) {
				return 1;
			}
		} else {
			rtn_i = z_mt_n.sql_n.sql_usr(sql_s, z_n.inp_out_s);
		}
		if (rtn_i == 0) {
			sw_msg = z_mt_n.txt_ok_3;
		} else {
			sw_msg = z_mt_n.txt_ng_xxxx;
		}
		return rtn_i;
	}

	private int program_cancel() {
		int rtn_i = z_mt_n.sql_n.sql_usr(update_s("CANCEL"), z_n.inp_out_s);
		if (rtn_i == 0) {
			sw_msg = z_mt_n.txt_ok_1;
		} else {
			sw_msg = z_mt_n.txt_ng_xxxx;
		}
		return rtn_i;
	}

	private int program_add_v() {
		int rtn_i;
		string sql_s;
		// db_record_cnt comes from the select program_i runs first: no row means INSERT of key
		// columns, data columns and z_insert fields, while an existing row is reused through an
		// UPDATE "ADD".
		if (z_n.db_record_cnt == 0) {
			sql_s = "INSERT INTO " + table_edit_s + "(" + program_name_key_s + program_name_data_sep_s + program_name_data_s + "," + z_mt_n.z_insert_name_s() + ")VALUES(" + sql_data_all_s(",", 'K', 0, "") + program_name_data_sep_s + sql_data_all_s(",", ' ', 0, "") + "," + z_mt_n.z_insert_value_s() + ")";
		} else {
			sql_s = update_s("ADD");
		}
		rtn_i = z_mt_n.sql_n.sql_usr(sql_s, z_n.inp_out_s);
		if (rtn_i == 0) {
			sw_msg = z_mt_n.txt_ok_2;
		} else {
			sw_msg = z_mt_n.txt_ng_xxxx;
		}
		return rtn_i;
	}

	private int program_i(int sw_ii, string real_test_si) {
		int rtn_i;
		string v_sub_program_s = ((ii_data_l)z_n.get_n(data_a, 0)).data_s;
		z_n.err_s = "";
		z_n.real_test_s = real_test_si;
		// The stages run in this order, and each runs when its constant is at least priority_i.
		// Setting priority_i higher therefore skips every earlier stage, e.g. RETURN1 reaches only
		// the rollback.
		int STOP_BEFORE_ON = 1;
		int BEGIN_TRANSACTION = 2;
		int BREAK = 3;
		int STOP_AFTER_ON = 4;
		int COMMIT_TRANSACTION = 5;
		int RETURN0 = 6;
		int RETURN1 = 7;
		int priority_i = 0;
		// When resuming (modori_prog > 0), a STOP_BEFORE kind re-enters at the STOP_BEFORE stage;
		// any other kind goes straight to STOP_AFTER, skipping the database update.
		if (modori_prog > 0) {
			if (z_n.starts_with_b(modori_now_kind_s, "STOP_BEFORE")) {
				priority_i = STOP_BEFORE_ON;
			} else {
				priority_i = STOP_AFTER_ON;
			}
		}
		if (priority_i == 0) {
			// With an empty STOP_BEFORE section that stage is skipped; otherwise a transaction is
			// opened first so the section's work shares it.
			if (z_n.equal_b(((ii_data_l)z_n.get_n(etc_a, STOP_BEFORE)).section1_s, "") && z_n.equal_b(((ii_data_l)z_n.get_n(etc_a, STOP_BEFORE)).section2_s, "")) {
				priority_i = BEGIN_TRANSACTION;
			} else {
				if (z_mt_n.sql_n.sql_usr("BEGIN TRANSACTION", z_n.inp_out_s) != 0) {
					priority_i = RETURN1;
				} else {
					sw_tran = 1;
				}
			}
		}
		if (STOP_BEFORE_ON >= priority_i) {
			if (section("STOP_BEFORE", STOP_BEFORE) != 0) {
				sw_msg = z_mt_n.txt_ng_xxxx;
				priority_i = RETURN1;
			} else {
				// sw_program -2 set by the section returns 0 at once, bypassing the commit,
				// rollback and data_to_sql0_v steps below.
				if (z_n.sw_program == -2) {
					return 0;
				}
				// Reassigns real_test_s after the section so later steps see the caller's value.
				z_n.real_test_s = real_test_si;
			}
		}
		if (BEGIN_TRANSACTION >= priority_i) {
			// A single-pass loop: every exit is a break with priority_i naming the next stage to
			// run.
			for (; ; ) {
				// With no table, no key name, or program control on, the update is skipped but the
				// OK message and STOP_AFTER still run.
				if (z_n.equal_b(table_s, "") || z_n.equal_b(program_name_key_s, "") || CONTROL_IX[C_PROGRAM] != 0) {
					priority_i = BREAK;
					break;
				}
				if (CONTROL_IX[C_1_PROGRAM] != 0 && z_n.equal_b(v_sub_program_s, "1")) {
					priority_i = BREAK;
					break;
				}
				if (CONTROL_IX[C_2_PROGRAM] != 0 && z_n.equal_b(v_sub_program_s, "2")) {
					priority_i = BREAK;
					break;
				}
				if (CONTROL_IX[C_3_PROGRAM] != 0 && z_n.equal_b(v_sub_program_s, "3")) {
					priority_i = BREAK;
					break;
				}
				if (z_n.equal_b(v_sub_program_s, "3", "2", "1")) {
					z_mt_n.trace_v(0, " ===(PROGRAM(" + v_sub_program_s + ")[" + z_n.real_test_s + "])===");
				}
				if (sw_tran == 0 && z_mt_n.sql_n.sql_usr("BEGIN TRANSACTION", z_n.inp_out_s) != 0) {
					priority_i = RETURN1;
					break;
				}
				sw_tran = 1;
				// Reads Z_CANCEL (plus the data columns for a change) of the current key's row; a
				// failed select stops only interactive runs.
				if (z_mt_n.sql_n.sql_usr(get_sql_select_s("Z_CANCEL" + (z_n.equal_b(v_sub_program_s, "3") && !z_n.equal_b(program_name_data_s, "") ? ("," + program_name_data_s) : ""), 1), z_n.inp_out_s) != 0 && sw_ii == 0) {
					priority_i = RETURN1;
					break;
				}
				if (z_n.equal_b(v_sub_program_s, "2")) {
					// Adding fails interactively when a row exists and its Z_CANCEL is empty, i.e.
					// an active row is already there.
					if (z_n.db_record_cnt != 0 && 0 < z_n.count(z_mt_n.sql_n.sql_a) && z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), "") && sw_ii == 0) {
						sw_msg = z_mt_n.txt_ng_find;
						priority_i = RETURN0;
						break;
					}
				} else {
					// No row found: interactive runs report "none". Otherwise a cancel is skipped,
					// a change becomes an add, and anything else does nothing.
					if (z_n.equal_b(0, z_n.db_record_cnt, z_n.count(z_mt_n.sql_n.sql_a))) {
						if (sw_ii == 0) {
							sw_msg = z_mt_n.txt_ng_none;
							priority_i = RETURN0;
							break;
						} else if (z_n.equal_b(v_sub_program_s, "1")) {
							priority_i = BREAK;
							break;
						} else if (z_n.equal_b(v_sub_program_s, "3")) {
							v_sub_program_s = "2";
						} else {
							v_sub_program_s = "";
						}
					} else {
						// A non-empty Z_CANCEL marks the row as cancelled, with the same
						// interactive failure and fallbacks as a missing row.
						if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), "")) {
							if (sw_ii == 0) {
								sw_msg = z_mt_n.txt_ng_1;
								priority_i = RETURN0;
								break;
							} else if (z_n.equal_b(v_sub_program_s, "1")) {
								priority_i = BREAK;
								break;
							} else if (z_n.equal_b(v_sub_program_s, "3")) {
								v_sub_program_s = "2";
							} else {
								v_sub_program_s = "";
							}
						}
					}
				}
				if (z_n.equal_b(v_sub_program_s, "3")) {
					rtn_i = program_change(sw_ii);
				} else if (z_n.equal_b(v_sub_program_s, "1")) {
					rtn_i = program_cancel();
				} else if (z_n.equal_b(v_sub_program_s, "2")) {
					rtn_i = program_add_v();
				} else {
					rtn_i = 0;
				}
				// The called method has already set sw_msg, so only the stage needs changing.
				if (rtn_i != 0) {
					priority_i = RETURN0;
					break;
				}
				break;
			}
		}
		if (BREAK >= priority_i) {
			// The message uses the first data field's own value, not v_sub_program_s, so a change
			// turned into an add still reports the change.
			if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "2")) {
				sw_msg = z_mt_n.txt_ok_2;
			} else if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "3")) {
				sw_msg = z_mt_n.txt_ok_3;
			} else if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "1")) {
				sw_msg = z_mt_n.txt_ok_1;
			} else if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "0")) {
				sw_msg = z_mt_n.txt_ok_0;
			}
			// An empty STOP_AFTER section goes straight to commit; otherwise a transaction is made
			// sure to be open first.
			if (z_n.equal_b(((ii_data_l)z_n.get_n(etc_a, STOP_AFTER)).section1_s, "") && z_n.equal_b(((ii_data_l)z_n.get_n(etc_a, STOP_AFTER)).section2_s, "")) {
				priority_i = COMMIT_TRANSACTION;
			} else {
				if (sw_tran == 0 && z_mt_n.sql_n.sql_usr("BEGIN TRANSACTION", z_n.inp_out_s) != 0) {
					priority_i = RETURN1;
				} else {
					sw_tran = 1;
				}
			}
		}
		if (STOP_AFTER_ON >= priority_i) {
			if (section("STOP_AFTER", STOP_AFTER) != 0) {
				sw_msg = z_mt_n.txt_ng_xxxx;
				priority_i = RETURN1;
			} else {
				if (z_n.sw_program == -2) {
					return 0;
				}
				z_n.real_test_s = real_test_si;
			}
		}
		if (COMMIT_TRANSACTION >= priority_i) {
			if (sw_tran == 1) {
				z_mt_n.sql_n.sql_usr("COMMIT TRANSACTION", z_n.inp_out_s);
				sw_tran = 0;
			}
			// Copies the screen values back into sql0_a so the grid shows what was saved.
			data_to_sql0_v();
			return 0;
		}
		// Only RETURN0 can get here with this true, since lower values returned above; its sw_msg
		// text fills err_s unless a section already set one.
		if (RETURN0 >= priority_i && z_n.equal_b(z_n.err_s, "")) {
			z_n.err_s = z_n.substring_s((string)z_n.get_n(z_n.lang_a, sw_msg), 1);
		}
		if (sw_tran == 1) {
			z_mt_n.sql_n.sql_usr("ROLLBACK TRANSACTION", z_n.inp_out_s);
			sw_tran = 0;
		}
		data_to_sql0_v();
		return 1;
	}

	private void data_to_sql0_v() {
		if (z_n.equal_b(program_s, "INPUT")) {
			int i_i;
			// Writes data_a[i] to sql0_a at (record_cnt - 1) * columns + i - 1. Example: record 3
			// with 4 columns writes data_a[1..4] into sql0_a[8..11].
			int sql_cnt_i = (record_cnt - 1) * sql_column_cnt_ix[0];
			i_i = 1;
			while (sql_column_cnt_ix[0] >= i_i && z_n.count(data_a) > i_i) {
				z_n.set_v(sql0_a, sql_cnt_i, ((ii_data_l)z_n.get_n(data_a, i_i)).data_s);
				i_i++;
				sql_cnt_i++;
			}
		}
	}

	private bool run_sql_b() {
		int i;
		int sql_free_cnt_i = 0;
		ii_zz_l copy_ii = new ii_zz_l();
		string sql_s = "";
		where_and_s = "WHERE";
		order_by_s = "ORDER BY ";
		group_by_s = "GROUP BY ";
		// sql_limit_org applies to this one run and is then cleared.
		z_n.sql_limit = sql_limit_org;
		sql_limit_org = 0;
		if (!z_mt_n.edit_b(copy_ii, this.sql_s)) {
			z_mt_n.sw_err = z_n.SW_ERROR;
			return false;
		}
		int multiline_i = 0;
		// Each run of consecutive new lines is reduced to one, and trailing ones are dropped.
		// Example: "a\n\n\nb\n\n" becomes "a\nb\n".
		for (; ; ) {
			i = z_n.index(copy_ii.s, z_n.new_line_s(), sql_free_cnt_i);
			if (i != -1) {
				sql_s += z_n.substring_s(copy_ii.s, sql_free_cnt_i, i - sql_free_cnt_i + z_n.length(z_n.new_line_s()));
				while (z_n.starts_with_b(z_n.substring_s(copy_ii.s, i), z_n.new_line_s())) {
					i += z_n.length(z_n.new_line_s());
					if (i >= z_n.length(copy_ii.s)) {
						multiline_i = 1;
						break;
					}
				}
				if (multiline_i == 1) {
					break;
				}
				sql_free_cnt_i = i;
			} else {
				sql_s += z_n.substring_s(copy_ii.s, sql_free_cnt_i);
				break;
			}
		}
		sql_cnt_ix[0] = 0;
		// A non-zero output_record_cnt skips the select and reuses the given counts, with no
		// affected rows and no cancel column.
		if (output_record_cnt == 0) {
			display_time_v();
			display_msg_v((string)z_n.get_n(z_n.lang_a, z_mt_n.txt_run));
			if (z_mt_n.sql_n.sql_sel(sql0_a, sel_s, sel_test_s, sql_s) != 0) {
				if (CONTROL_IX[C_ERROR_SQL] == 0) {
					z_mt_n.sw_err = z_n.SW_ABORT;
				} else {
					z_mt_n.sw_err = z_n.SW_ERROR;
				}
			}
		} else {
			z_n.db_record_cnt = output_record_cnt;
			z_n.db_column_cnt = output_column_cnt;
			z_n.db_affected_cnt = 0;
			z_n.db_cancel = -1;
		}
		display_msg_v("");
		if (z_n.SW_OFF != z_mt_n.sw_err) {
			return false;
		}
		sql_record_cnt_ix[0] = z_n.db_record_cnt;
		sql_column_cnt_ix[0] = z_n.db_column_cnt;
		z_n.sql_count_123 = z_n.db_affected_cnt;
		page_now = 1;
		line_now = 1;
		// page_max is the record count divided by form_max, rounded up. Example: 23 rows and
		// form_max 10 give 3 pages, division_i 7 and record_limit 30.
		page_max = z_n.db_record_cnt / form_max;
		z_n.clear_v(msg_a);
		// msg_a gets a placeholder at index 0, since row numbers start at 1.
		z_n.add_v(msg_a, 0);
		cancel = z_n.db_cancel;
		record_start_cnt = record_cnt = 1;
		if (z_n.db_record_cnt % form_max != 0) {
			page_max++;
		}
		record_down_limit = record_limit = record_max = z_n.db_record_cnt;
		int division_i = form_max - record_max % form_max;
		record_limit += division_i;
		line_cnt = column_cnt = 1;
		// INPUT without these controls adds an extra page for new rows and pads sql0_a with
		// form_max * columns * 3 empty strings, e.g. 120 for 10 rows of 4 columns.
		if (z_n.equal_b(program_s, "INPUT") && CONTROL_IX[C_2] == 0 && CONTROL_IX[C_MAX] == 0) {
			record_limit += form_max;
			record_down_limit = record_limit;
			page_max++;
			if (1 > division_i) {
				record_limit++;
				page_max++;
			}
			sql_free_cnt_i = form_max * sql_column_cnt_ix[0] * 3;
			division_i = 0;
			for (; sql_free_cnt_i > division_i; division_i++) {
				z_n.add_v(sql0_a, "");
			}
		}
		if (!form_data_b(1)) {
			return false;
		}
		if (z_n.equal_b(page_s, "")) {
			page_s = "PAGE";
		}
		// Example: 3 pages of 10 give a large change of 10 and a maximum of 29; one page gives 1
		// and 0.
		y_largechange = 2 <= page_max ? form_max : 1;
		y_maximum = ((1 <= page_max) ? page_max : 1) * y_largechange - 1;
		z_mt_n.sc_n.y_scroll_n.set_max_large_v(y_maximum, y_largechange);
		return true;
	}

	public void scroll_x_page_down_v() {
		scroll_x_check_b(scroll_x_offset + form_x_max + 1);
	}

	public void scroll_x_page_up_v() {
		scroll_x_v(scroll_x_offset - form_x_max - 1);
	}

	public void scroll_x_line_down_v() {
		scroll_x_check_b(scroll_x_offset + 1);
	}

	public void scroll_x_line_up_v() {
		scroll_x_v(scroll_x_offset - 1);
	}

	public void scroll_x_check_b(int i_ii) {
		// Acts only while the view's right edge is within the bar maximum, and caps the target so
		// the view ends at the maximum. Example: maximum 100 and width 39 cap any request at 61.
		if (scroll_x_offset + form_x_max + 1 <= z_mt_n.sc_n.x_scroll_n.get_max()) {
			int jj_i = z_mt_n.sc_n.x_scroll_n.get_max() - form_x_max;
			scroll_x_v((i_ii >= jj_i) ? jj_i : i_ii);
		}
	}

	public void scroll_x_v(int i_ii) {
		if (sw_x_scroll == 0) {
			return;
		}
		// The offset is kept in 0..maximum, and a repaint happens only when it changes.
		if (0 > i_ii) {
			i_ii = 0;
		} else {
			if (z_mt_n.sc_n.x_scroll_n.get_max() < i_ii) {
				i_ii = z_mt_n.sc_n.x_scroll_n.get_max();
			}
		}
		if (i_ii != scroll_x_offset) {
			z_mt_n.sc_n.x_scroll_n.set_value_v(scroll_x_offset = i_ii);
			paint_list_n.on_paint_v(z_n, z_mt_n);
		}
	}

	public void scroll_y_page_down_v(int sw_ii) {
		scroll_y_v(record_start_cnt + form_max, sw_ii);
	}

	public void scroll_y_page_up_v(int sw_ii) {
		scroll_y_v(record_start_cnt - form_max, sw_ii);
	}

	public void scroll_y_line_down_v(int sw_ii) {
		scroll_y_v(record_start_cnt + 1, sw_ii);
	}

	public void scroll_y_line_up_v(int sw_ii) {
		scroll_y_v(record_start_cnt - 1, sw_ii);
	}

	public void scroll_y_v(int i_ii, int sw_ii) {
		// i_ii is a 1-based record number; control_i is capped at maximum - large + 1. Example:
		// maximum 29 and large 10 let record 21 at most be the top row.
		if (sw_y_scroll == 0 || z_mt_n.sc_n.y_scroll_n.get_max() == 0) {
			return;
		}
		if (1 > i_ii) {
			i_ii = 1;
		}
		int control_i = i_ii - 1;
		if (0 > control_i) {
			control_i = 0;
		} else {
			if (control_i > z_mt_n.sc_n.y_scroll_n.get_max() - z_mt_n.sc_n.y_scroll_n.get_large() + 1) {
				control_i = z_mt_n.sc_n.y_scroll_n.get_max() - z_mt_n.sc_n.y_scroll_n.get_large() + 1;
			}
		}
		if (record_start_cnt == control_i + 1) {
			return;
		}
		// For sw_ii 2 in START mode, a Left key is processed before the top row moves.
		if (sw_ii == 2 && z_n.equal_b(now_kind_s, "START")) {
			main_v(Keys.Left, false, 1);
		}
		record_start_cnt = control_i + 1;
		// Scroll mode 1 only shifts the painted form; other modes refill the rows from sql0_a
		// below.
		if (sw_y_scroll == 1) {
			z_mt_n.sc_n.y_scroll_n.set_value_v(scroll_y_offset = control_i);
			z_mt_n.form_n.repaint_v();
			return;
		}
		// A non-zero sw_ii also moves the cursor to the new top record's first field.
		if (sw_ii != 0) {
			record_cnt = record_start_cnt;
			line_cnt = column_cnt = 1;
		}
		sql_cnt_ix[0] = (record_start_cnt - 1) * sql_column_cnt_ix[0];
		page_now = (1 >= form_max) ? record_start_cnt : (record_start_cnt / form_max + 1);
		line_now = record_start_cnt - form_max * (page_now - 1);
		form_data_b(1);
		display_page_v();
		z_mt_n.sc_n.y_scroll_n.set_value_v(control_i);
	}

	public bool form_data_b(int sw_ii) {
		int div_i;
		int column_i;
		int sub_sql_cnt_i;
		int sql_cnt_j_i;
		int save_sql_cnt_i = sql_cnt_ix[0];
		// sql_row_i is the 1-based record number of the first slot, and save_sql_cnt_i is its
		// first value in sql0_a.
		int sql_row_i = form_max * (page_now - 1) + line_now;
		int kind_i = -1;
		string save_kind_s = now_kind_s;
		int save_cnt_i = now_cnt;
		int save_line_i = line;
		int save_column_i = column;
		// Saves the cursor state because the SQL section runs below change it. now_a is restored
		// from this shallow ArrayList copy.
		ArrayList save_a = new ArrayList(now_a);
		z_n.page_sw_s = "";
		column_i = column = 0;
		// Fills the column_occurs by line_occurs grid of row slots, one record per slot, stepping
		// by line_offset and column_offset.
		while (column_occurs > column_i) {
			div_i = 0;
			line = line_start;
			while (line_occurs > div_i) {
				if (z_n.equal_b(program_s, "INPUT")) {
					if (sw_ii == 0) {
						kind_i = -1;
					} else {
						// The INPUT status label is cached in msg_a. Uncached rows show txt_xx_1
						// when their cancel column holds a value, blank past record_max (-1), and
						// blank for other existing rows (-2).
						if (z_n.count(msg_a) > sql_row_i) {
							kind_i = (int)z_n.get_n(msg_a, sql_row_i);
						} else {
							if (cancel != -1 && save_sql_cnt_i + cancel < z_n.count(sql0_a) && !z_n.equal_b((string)z_n.get_n(sql0_a, save_sql_cnt_i + cancel), "")) {
								kind_i = z_mt_n.txt_xx_1;
							} else if (record_max < sql_row_i) {
								kind_i = -1;
							} else {
								kind_i = -2;
							}
						}
					}
					display_v((0 <= kind_i) ? z_n.substring_s((string)z_n.get_n(z_n.lang_a, kind_i), 1) : "", line + ((ii_data_l)z_n.get_n(data_a, 0)).line, 1 + column, 10, 'L');
					if (z_n.count(msg_a) <= sql_row_i) {
						z_n.add_v(msg_a, kind_i);
					}
					display_v("", line + ((ii_data_l)z_n.get_n(data_a, 0)).line, column + 12, 1, 'W');
				}
				if (z_n.equal_b(program_s, "OUTPUT") && CONTROL_IX[C_0] != 0) {
					display_v("", line + ((ii_data_l)z_n.get_n(data_a, 0)).line, column + 1, 1, 'W');
				}
				for (sql_cnt_j_i = 1; z_n.count(data_a) > sql_cnt_j_i; sql_cnt_j_i++) {
					w_data_n = (ii_data_l)z_n.get_n(data_a, sql_cnt_j_i);
					// A field is blanked when sw_ii is 0, its index exceeds the column count,
					// sql0_a is too short, or the slot is past record_max without a status.
					if (sw_ii == 0 || sql_column_cnt_ix[0] < sql_cnt_j_i || z_n.count(sql0_a) < save_sql_cnt_i + sql_cnt_j_i || record_max < sql_row_i && 0 > kind_i) {
						w_data_n.data_s = "";
						sub_sql_cnt_i = 0;
					} else {
						w_data_n.data_s = (string)z_n.get_n(sql0_a, save_sql_cnt_i + sql_cnt_j_i - 1);
						sub_sql_cnt_i = 1;
					}
					if (w_data_n.mark2_c != 'N' && w_data_n.length0 != 0) {
						display_v(sub_sql_cnt_i, w_data_n, line, column);
					}
				}
				// The SQL section and colouring run only for slots holding a real record; their
				// failure returns false before the saved cursor state is restored.
				if (sw_ii != 0 && record_max >= sql_row_i) {
					if (section("SQL", SQL) != 0) {
						return false;
					}
					now_kind_s = "SQL";
					if (section_color() != 0) {
						return false;
					}
				}
				save_sql_cnt_i += sql_column_cnt_ix[0];
				sql_row_i++;
				div_i++;
				line += line_offset;
			}
			column_i++;
			column += column_offset;
		}
		now_kind_s = save_kind_s;
		now_cnt = save_cnt_i;
		now_a = save_a;
		line = save_line_i;
		column = save_column_i;
		return true;
	}

	private bool data_set_b(ii_zz_l s_ni) {
		ii_zz_l w_ii = new ii_zz_l();
		// After z_n.prog_word_b with a tab, an empty value is accepted as is; otherwise it is
		// edited, a leading '$' is resolved through set_data_b, and the result is uppercased.
		z_n.prog_word_b(s_ni, "\t");
		if (z_n.equal_b(s_ni.s, "")) {
			return true;
		}
		if (!z_mt_n.edit_b(s_ni, s_ni.s)) {
			return false;
		}
		if (z_n.equal_b(s_ni.s, "")) {
			return true;
		}
		if (z_n.get_c(s_ni.s, 0) == '$' && !set_data_b(s_ni, w_ii, s_ni.s)) {
			return false;
		}
		s_ni.s = z_n.upper_s(s_ni.s);
		return true;
	}

	public void data_save_v(string s_si) {
		int i = 0;
		ArrayList array_x_pos_a = !z_n.equal_b(s_si, "SET") ? data_a : set_a;
		// For DATA, brushes are first reset to clones of their original brushes and recoloured by
		// section_color.
		if (z_n.equal_b(s_si, "DATA")) {
			for (i = 0; z_n.count(data_a) > i; i++) {
				((ii_data_l)z_n.get_n(array_x_pos_a, i)).Brush_n = (System.Drawing.Brush)((ii_data_l)z_n.get_n(array_x_pos_a, i)).org_Brush_n.Clone();
			}
			section_color();
		}
		// The snapshot clones the brush so later colour changes to Brush_n leave the saved one
		// alone.
		for (i = 0; z_n.count(array_x_pos_a) > i; i++) {
			((ii_data_l)z_n.get_n(array_x_pos_a, i)).data_save_s = ((ii_data_l)z_n.get_n(array_x_pos_a, i)).data_s;
			((ii_data_l)z_n.get_n(array_x_pos_a, i)).save_Brush_n = (System.Drawing.Brush)((ii_data_l)z_n.get_n(array_x_pos_a, i)).Brush_n.Clone();
		}
	}

	public void data_cancel_v(string s_si) {
		int left_i = 0;
		ArrayList width_a = !z_n.equal_b(s_si, "SET") ? data_a : set_a;
		// Restores from index 1, so entry 0 keeps its current value; each field is redisplayed,
		// then all are recoloured.
		for (left_i = 1; z_n.count(width_a) > left_i; left_i++) {
			((ii_data_l)z_n.get_n(width_a, left_i)).data_s = ((ii_data_l)z_n.get_n(width_a, left_i)).data_save_s;
			((ii_data_l)z_n.get_n(width_a, left_i)).Brush_n = (System.Drawing.Brush)((ii_data_l)z_n.get_n(width_a, left_i)).save_Brush_n.Clone();
			display_v(2, (ii_data_l)z_n.get_n(width_a, left_i), now_kind_s);
		}
		section_color();
	}

	public bool end_b() {
		if (section("END", END) != 0) {
			return false;
		}
		return true;
	}

	public bool exit_b(string s_si, string cmd_si) {
		// Only in SET, DATA or START mode: the search starts at the current field and succeeds if
		// the name is found elsewhere, or anywhere for EXIT.
		if (z_n.equal_b(now_kind_s, "SET", "DATA", "START")) {
			find_name_i = now_cnt;
			if (find_name_b(s_si, now_a)) {
				if (find_name_i != now_cnt || z_n.equal_b(cmd_si, "EXIT")) {
					exit_cnt = find_name_i;
					return true;
				}
			}
		}
		z_n.err_s = "not found (data name) " + cmd_si + "[" + s_si + "]";
		return false;
	}

	public bool find_name_b(string s_si) {
		// Searches DATA from index 1, then SET, WORK and TABLE from index 0. After a full miss,
		// find_name_i is -1 and the kind is left as "TABLE".
		find_name_i = 1;
		find_name_kind_s = "DATA";
		if (find_name_b(s_si, data_a)) {
			return true;
		}
		find_name_i = 0;
		find_name_kind_s = "SET";
		if (find_name_b(s_si, set_a)) {
			return true;
		}
		find_name_i = 0;
		find_name_kind_s = "WORK";
		if (find_name_b(s_si, work_a)) {
			return true;
		}
		find_name_i = 0;
		find_name_kind_s = "TABLE";
		if (find_name_b(s_si, table_a)) {
			return true;
		}
		return false;
	}

	public bool find_name_b(string s_si, ArrayList a_ai) {
		// The caller sets find_name_i as the start index; the name is uppercased and the first
		// exact match wins.
		s_si = z_n.upper_s(s_si);
		while (z_n.count(a_ai) > find_name_i) {
			if (z_n.equal_b(((ii_data_l)z_n.get_n(a_ai, find_name_i)).name_s, s_si)) {
				find_name_data_n = (ii_data_l)z_n.get_n(a_ai, find_name_i);
				return true;
			}
			find_name_i++;
		}
		find_name_i = -1;
		find_name_data_n = null;
		return false;
	}

	public int offset_x_i(int line_ii) {
		// The horizontal offset applies only in scroll mode 1, below click_set_bottom.
		if (sw_x_scroll == 1 && line_ii > click_set_bottom) {
			return scroll_x_offset;
		}
		return 0;
	}

	public int offset_y_i(int line_ii, int column_ii) {
		if (sw_y_scroll == 1 && line_ii >= scroll_y_line_top) {
			return scroll_y_offset;
		}
		return 0;
	}

	public bool set_data_data_b(string name_si, ArrayList a_ai) {
		for (int i = 0; z_n.count(a_ai) > i; i++) {
			// Unlike find_name_b, the name is not uppercased and the scan always starts at index
			// 0; the type is the first character of type1_s, or a space when it is empty.
			if (z_n.equal_b(((ii_data_l)z_n.get_n(a_ai, i)).name_s, name_si)) {
				set_data_data_n = (ii_data_l)z_n.get_n(a_ai, i);
				set_data_data_s = set_data_data_n.data_s;
				set_data_type_c = 1 <= z_n.length(set_data_data_n.type1_s) ? z_n.get_c(set_data_data_n.type1_s, 0) : ' ';
				return true;
			}
		}
		set_data_data_n = null;
		set_data_data_s = "";
		set_data_type_c = ' ';
		return false;
	}

	public bool set_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s_si) {
		return set_data_b(s_ni, type_c_ni, s_si, 0);
	}

}
