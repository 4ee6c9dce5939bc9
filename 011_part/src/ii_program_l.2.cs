public partial class ii_program_l
{
/// <summary>
/// Reads the program lines stored in z_n.program_a and turns each one into state on this object:
/// conditional prefixes, comment blocks, COPY and NAME ranges, REPEAT loops, table and join
/// settings, control flags and WORK field definitions. Each line is a triple of file index,
/// sequence and text, and program_cnt advances by 3 per line. Returns true when the main lines and
/// all pending loops are done. On an error it fills z_n.err2_s with the failing line, sets
/// z_mt_n.sw_err to abort and returns false.
/// </summary>
public bool fetch_b()
{
	// The loop is a state machine. step_i names the stage to enter, and most blocks test c_STEPn
	// >= step_i, so setting step_i and continuing resumes at that stage and falls into the
	// following blocks until an else branch cuts the chain. Values of 21 and above are error exits
	// handled after the loop.
	int c_STEP1 = 1, c_STEP2 = 2, c_STEP3 = 3, c_STEP4 = 4, c_STEP5 = 5, c_STEP6 = 6, c_STEP7 = 7, c_STEP8 = 8, c_STEP9 = 9, c_STEP10 = 10, c_STEP11 = 11, c_STEP12 = 12, c_STEP13 = 13, c_STEP14 = 14, c_STEP15 = 15, c_STEP16 = 16, c_STEP17 = 17, c_STEP18 = 18, c_STEP19 = 19, c_STEP21 = 21, c_STEP22 = 22, c_STEP23 = 23, c_STEP24 = 24, c_STEP25 = 25, c_STEP26 = 26;
	string name_s = "";
	ii_zz_l dummy_n = new ii_zz_l();
	int l = 0;
	// These sign characters end the name in a "%name+" or "%name-" prefix.
	char[] chars_c = new char[]{ '+', '-' };
	string file_s = "", name_copy_s = "";
	int k = 0, j = 0, m, n, i, step_i;
	bool sw_b;
	int name_sw, h;
	ii_zz_l value_n;
	int section_sw;
	ii_zz_l flag1_n, flag2_n, flag3_n, flag4_n, table_n, set_table_n, set_dummy_n;
	z_n.prog_save_s = "";
	// Per-run state is reset before parsing, so values left by an earlier call do not carry into
	// this one.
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
	keyboard_start_cnt = -1;
	keyboard_cnt = -1;
	now_cnt = 0;
	sw_program_next = 0;
	// A value of -1 means none found yet. STEP13 sets data_key_cnt and the input-end counters to
	// the last index of data_a or set_a when a key or input field is defined.
	set_input_end_cnt = -1;
	data_input_end_cnt = -1;
	data_key_cnt = -1;
	set_input_start = 0;
	click_set_top = -1;
	click_set_bottom = -1;
	click_data_top = -1;
	click_data_bottom = -1;
	sw_x_scroll = 0;
	line_start = 4;
	line_occurs = 0;
	line_offset = 1;
	column_max = 0;
	column_occurs = 0;
	form_column_offset = 0;
	column_offset = 0;
	scroll_cnt_start = 0;
	scroll_x_line_top = z_n.max_value();
	scroll_y_line_top = z_n.max_value();
	record_max = 0;
	sw_y_scroll = 0;
	record_cnt = 1;
	record_start_cnt = 1;
	sw_set_input_b = false;
	sw_set_key_input_b = false;
	page_now = 0;
	page_max = 0;
	line_now = 1;
	form_y_max = z_n.Y_MAX;
	line_max = z_n.Y_MAX;
	scroll_cnt_max = z_n.X_MAX;
	form_right_max = z_n.X_MAX;
	form_x_max = z_n.X_MAX;
	column_max = z_n.X_MAX;
	program_s = "";
	w_data_dummy_s_n.s = "";
	wmi_s = "";
	code39_s = "";
	digit11_s = "";
	jan_s = "";
	full_size_s = "";
	page_s = "";
	z_n.sw_program = -1;
	m = 0;
	n = 0;
	i = 0;
	// In time-job mode ('T') the PROGRAM and PERMISSION lines are refused, so their setup is done
	// here instead: the menu permission, the ETC section at BEGIN, and program_s "NOT". The "NOT"
	// value lets commands that skip while program_s is empty be processed.
	if('T' == z_mt_n.program_c)
	{	job_permission_default_s = job_permission_s = sql_permission_s = z_n.menu_permission_s;
		sw_data = SW_ETC;
		section_data_n = w_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
		program_s = "NOT";
	}
	step_i = 0;
	while(true)
	{	if(c_STEP1 >= step_i)
		{	l = 0;
			// program_a_max bounds the main program. Rows appended later by an '@' COPY lie past
			// it and are reached only through an open COPY, so the end is declared only when no
			// COPY is open. A pending join is finalized before leaving, and STEP19 then decides
			// between looping back and returning true.
			if(0 == z_n.count(copy_end_a) && program_cnt >= z_n.program_a_max)
			{	if(!z_n.equal_b(join_cmd_s, ""))join_after_v();
				z_n.prog_s_n.s = seq_s = file_s = "";
				step_i = c_STEP19;
				continue;
			}
			// Past the last stored row, STEP14 and STEP15 advance and, if a COPY range has ended,
			// resume after its COPY line.
			if(program_cnt >= z_n.count(z_n.program_a))
			{	step_i = c_STEP14;
				continue;
			}

			// Each program line occupies three consecutive entries: file index, sequence number
			// and text.
			file_s = (string)z_n.get_n(z_n.program_a, program_cnt);
			seq_s = z_n.trim_s((string)z_n.get_n(z_n.program_a, program_cnt + 1));
			z_n.prog_s_n.s = z_n.trim_s((string)z_n.get_n(z_n.program_a, program_cnt + 2));

			// Loop counters are substituted into the text before parsing. "$$", "$-" and "$+" take
			// repeat0_cnt, or repeat2_cnt when repeat0_cnt is 0, and "##", "#-" and "#+" take
			// repeat_cnt. With repeat_cnt 3, "##" becomes 3, "#-" becomes 2 and "#+" becomes 4.
			if(0 != repeat0_cnt)
			z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.prog_s_n.s, "$$", "" + repeat0_cnt), "$-", "" + (repeat0_cnt - 1)), "$+", "" + (repeat0_cnt + 1));
			else
			if(0 != repeat2_cnt)
			z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.prog_s_n.s, "$$", "" + repeat2_cnt), "$-", "" + (repeat2_cnt - 1)), "$+", "" + (repeat2_cnt + 1));

			if(0 != repeat_cnt)
			z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.prog_s_n.s, "##", "" + repeat_cnt), "#-", "" + (repeat_cnt - 1)), "#+", "" + (repeat_cnt + 1));

			// "~~" becomes the menu permission, "~-" the part string and "~+" the two joined.
			z_n.prog_s_n.s = z_n.replace_s(z_n.prog_s_n.s, "~~", z_n.menu_permission_s);
			z_n.prog_s_n.s = z_n.replace_s(z_n.prog_s_n.s, "~+", "" + z_n.menu_permission_s + z_n.part_s);
			z_n.prog_s_n.s = z_n.replace_s(z_n.prog_s_n.s, "~-", z_n.part_s);
			// Parsing starts at the first character of the line; the prefix tests below move this
			// cursor forward.
			z_n.prog_n.i = 0;
		}
		if(c_STEP2 >= step_i)
		{	if(z_n.prog_left_b("*"))
			{	step_i = c_STEP14;
				continue;
			}
			if(z_n.prog_left_b("COMMENT_BEGIN"))
			{	sw_comment = 1;
				step_i = c_STEP14;
				continue;
			}
			if(z_n.prog_left_b("COMMENT2_BEGIN"))
			{	sw_comment2 = 1;
				step_i = c_STEP14;
				continue;
			}
			if(z_n.prog_left_b("COMMENT_END"))
			{	sw_comment = 0;
				sw_comment2 = 0;
				step_i = c_STEP14;
				continue;
			}
			if(z_n.prog_left_b("COMMENT2_END"))
			{	sw_comment2 = 0;
				step_i = c_STEP14;
				continue;
			}
			// Inside a comment block the line still goes through STEP3. Conditional prefixes in
			// front of COMMENT_END or COMMENT2_END are therefore evaluated and lead back here. At
			// the end of STEP3 the open comment sends the line to STEP14.
			if(1 == sw_comment || 1 == sw_comment2)
			{	step_i = c_STEP3;
				continue;
			}
			// A line starting with '=' continues the text of the current section. Everything after
			// the '=' is appended, with a new line, to section2_s, and for BEGIN_END also to the
			// END entry of etc_a. These lines are ignored before a PROGRAM line and are an error
			// when no section is open.
			if(z_n.prog_left_b("="))
			{	if(z_n.equal_b(program_s, ""))
				{	step_i = c_STEP14;
					continue;
				}
				if(SW_NON == sw_data)
				{	z_n.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)";
					step_i = c_STEP21;
					break;
				}
				section_data_n.section2_s += z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) + z_n.new_line_s();
				if(SW_BEGIN_END == sw_data)
				{	((ii_data_l)z_n.get_n(etc_a, END)).section2_s += z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) + z_n.new_line_s();
				}

				step_i = c_STEP14;
				continue;
			}
		}
		if(c_STEP3 >= step_i)
		{	if(z_n.prog_left_b("%"))
			{	k = z_n.index_any(z_n.prog_s_n.s, chars_c, z_n.prog_n.i);
				if(z_n.equal_b(k, -1, z_n.prog_n.i))
				{	step_i = c_STEP21;
					break;
				}
				name_copy_s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i, k - z_n.prog_n.i);
				if(z_mt_n.get_name_b(z_n.sw_a, name_copy_s))
				{	name_copy_s = z_mt_n.get_name_data_n.data_s;
					if(!z_n.equal_b(name_copy_s, "-"))name_copy_s = "+";
				}
				else name_copy_s = "+";
				z_n.prog_n.i = k + 1;

				if(z_n.get_c(z_n.prog_s_n.s, k) == z_n.get_c(name_copy_s, 0))
					step_i = c_STEP4;
				else
					step_i = c_STEP5;
			}
			else
			{	k = z_n.prog_n.i;
				while(z_n.length(z_n.prog_s_n.s) > k && '0' <= z_n.get_c(z_n.prog_s_n.s, k) && '9' >= z_n.get_c(z_n.prog_s_n.s, k))k++;
				if(k != z_n.prog_n.i)
				{	if(2 == (k = sw_check_b(k - z_n.prog_n.i, "" + z_n.to_string_s(repeat_cnt, k - z_n.prog_n.i), "")))
					{	step_i = c_STEP4;
						continue;
					}
					if(1 == k)
					{	step_i = c_STEP5;
						continue;
					}
				}

				// "$" followed by digits runs the same test against repeat0_cnt, or against
				// repeat2_cnt when repeat0_cnt is 0.
				if(z_n.prog_left_b("$"))
				{	k = z_n.prog_n.i;
					while(z_n.length(z_n.prog_s_n.s) > k && '0' <= z_n.get_c(z_n.prog_s_n.s, k) && '9' >= z_n.get_c(z_n.prog_s_n.s, k))k++;
					if(k != z_n.prog_n.i)
					{	if(0 != repeat0_cnt)
						{	if(2 == (k = sw_check_b(k - z_n.prog_n.i, "" + z_n.to_string_s(repeat0_cnt, k - z_n.prog_n.i), "")))
							{	step_i = c_STEP4;
								continue;
							}
						}
						else
						if(2 == (k = sw_check_b(k - z_n.prog_n.i, "" + z_n.to_string_s(repeat2_cnt, k - z_n.prog_n.i), "")))
						{	step_i = c_STEP4;
							continue;
						}
						if(1 == k)
						{	step_i = c_STEP5;
							continue;
						}
					}
				}
				// The remaining prefix kinds are tried in a fixed order, each with its own code
				// and compared value: 1 with os_c and db_c, 2 with lang_s, 3, 5 and 6 with
				// program_s, 4 with test_s, and 10 and 11 with "MENU_" plus menu_kind_s. The first
				// result of 2 or 1 chooses STEP4 or STEP5. With no prefix left, the line goes to
				// command parsing in STEP6, unless a comment is open or l is 1, in which case it
				// is skipped.
				if(2 == (k = sw_check_b(1, "" + z_n.os_c, "" + z_n.db_c)))
					step_i = c_STEP4;
				else
				if(1 == k)
					step_i = c_STEP5;
				else
				if(2 == (k = sw_check_b(2, z_n.lang_s, "")))
					step_i = c_STEP4;
				else
				if(1 == k)
					step_i = c_STEP5;
				else
				if(2 == (k = sw_check_b(3, program_s, "")))
					step_i = c_STEP4;
				else
				if(1 == k)
					step_i = c_STEP5;
				else
				if(2 == (k = sw_check_b(4, z_n.test_s, "")))
					step_i = c_STEP4;
				else
				if(1 == k)
					step_i = c_STEP5;
				else
				if(2 == (k = sw_check_b(5, program_s, "")))
					step_i = c_STEP4;
				else
				if(1 == k)
					step_i = c_STEP5;
				else
				if(2 == (k = sw_check_b(6, program_s, "")))
					step_i = c_STEP4;
				else
				if(1 == k)
					step_i = c_STEP5;
				else
				if(2 == (k = sw_check_b(10, "MENU_" + z_n.menu_kind_s, "")))
					step_i = c_STEP4;
				else
				if(1 == k)
					step_i = c_STEP5;
				else
				if(2 == (k = sw_check_b(11, "MENU_" + z_n.menu_kind_s, "")))
					step_i = c_STEP4;
				else
				if(1 == k)
					step_i = c_STEP5;
				else
				if(1 == sw_comment || 1 == sw_comment2 || 1 == l)
					step_i = c_STEP14;
				else
					step_i = c_STEP6;
			}
		}
		else
		if(c_STEP4 >= step_i)
		{	if(z_n.prog_left_b("|"))l = 2;
			else l = 0;
			// After a satisfied condition, a following '|' sets l to 2 so that later failing
			// alternatives in the same '|' chain do not drop the line; without '|', l returns to
			// 0. Spaces are skipped and the rest of the line is parsed again from STEP2.
			for(; z_n.prog_n.i < z_n.length(z_n.prog_s_n.s); z_n.prog_n.i++)
				if(' ' != z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i))break;
			step_i = c_STEP2;
		}
		else
		if(c_STEP5 >= step_i)
		{	if(z_n.prog_left_b("|"))
			{	if(0 == l)l = 1;
				// A failed condition followed by '|' moves on to the next alternative, setting l
				// to 1 unless an earlier alternative already succeeded (l is 2). Without '|', the
				// line still runs when l is 2 and is skipped otherwise. For "%A+|%B+ CMD", A false
				// and B true runs CMD, while both false reaches this branch with l at 1 and skips
				// the line.
				for(; z_n.prog_n.i < z_n.length(z_n.prog_s_n.s); z_n.prog_n.i++)
					if(' ' != z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i))break;
				step_i = c_STEP2;
			}
			else
			if(2 == l)
			{	l = 0;
				step_i = c_STEP2;
			}
			else
				step_i = c_STEP14;
		}
		else
		{	if(c_STEP6 >= step_i)
			{	sw_b = z_n.prog_word_b(w_s_n, "=");
				cmd_s = w_s_n.s;
				if(!sw_b)
				{	if(z_n.equal_b(program_s, ""))
					{	step_i = c_STEP14;
						continue;
					}

					step_i = c_STEP7;
					continue;
				}
				cmd_s = z_n.upper_s(cmd_s);

				// JOIN_KEY, JOIN_ON and JOIN_WHERE extend the join opened by the last INNER, LEFT,
				// RIGHT or FULL line; a COMMA join accepts none of them.
				if(z_n.equal_b(cmd_s, "JOIN_KEY"))
				{	if(z_n.equal_b(program_s, ""))
					{	step_i = c_STEP14;
						continue;
					}
					if(z_n.equal_b(join_cmd_s, "", "COMMA"))
					{	z_n.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
						step_i = c_STEP21;
						break;
					}
					// JOIN_KEY values accumulate over several lines as one comma list. The list
					// may not name more columns than the index chosen on the join line placed into
					// join_key_my_a.
					join_key_s += z_n.trim_s(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i));
					sx = z_n.split_sx(join_key_s, ',');
					if(z_n.count(sx) > z_n.count(join_key_my_a))
					{	z_n.err_s = "over (index) (" + z_n.count(sx) + ">" + z_n.count(join_key_my_a) + ")";
						step_i = c_STEP21;
						break;
					}

					step_i = c_STEP14;
					continue;
				}
				if(z_n.equal_b(cmd_s, "JOIN_ON", "JOIN_WHERE"))
				{	if(z_n.equal_b(program_s, ""))
					{	step_i = c_STEP14;
						continue;
					}
					if(z_n.equal_b(join_cmd_s, "", "COMMA"))
					{	z_n.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
						step_i = c_STEP21;
						break;
					}

					join_on_s = join_on_s + (z_n.equal_b(join_on_s, "") ? "" : z_n.new_line_s()) + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
					step_i = c_STEP14;
					continue;
				}
				// Any other command first closes a pending join, so join detail lines must come
				// straight after their join line.
				if(!z_n.equal_b(join_cmd_s, ""))join_after_v();
				// step_i stays at STEP6 when neither switch handles cmd_s, and such a command then
				// ends in the bad-command check of STEP7.
				step_i = c_STEP6;
				switch(cmd_s)
				{	case "COPY":
						if(!data_set_b(name_copy_s_n, 2))
						{	step_i = c_STEP21;
							break;
						}

						// COPY runs a named range of lines in place, with names coming from NAME
						// and NAME2. A name starting with '@' that is not yet defined is loaded
						// once from ZZZZZZ_ETC_TABLE. Its rows are appended to program_a after the
						// main program, and the range is cached in copy_etc_name_a,
						// copy_etc_start_a and copy_etc_end_a.
						if(z_n.equal_b(name_copy_s_n.s, ""))
						{	z_n.err_s = "COPY is null";
							step_i = c_STEP21;
							break;
						}
						if(-1 == (k = z_n.index(name_a, name_copy_s_n.s)))
						{	if(z_n.starts_with_b(name_copy_s_n.s, "@"))
							{	if(-1 == (k = z_n.index(z_n.copy_etc_name_a, name_copy_s_n.s)))
								{	if(0 != z_mt_n.sql_n.sql_dbo_zzzz("SELECT '9'," + z_mt_n.db_n.substr_s + "(ZZZZZZ_KEY2" + z_mt_n.db_n.from_s + "26" + z_mt_n.db_n.for_s + "5),ZZZZZZ_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE ZZZZZZ_KEY1='ZZZZZZ_COPY' AND " + ('F' == z_n.db_c ? "" : "R") + "TRIM(" + z_mt_n.db_n.substr_s + "(ZZZZZZ_KEY2" + z_mt_n.db_n.from_s + "1" + z_mt_n.db_n.for_s + "25))='" + z_n.replace_s(z_n.substring_s(name_copy_s_n.s, 1), "'", "''") + "' AND Z_CANCEL=' ' ORDER BY 2"))
									{	z_n.err_s = "bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_n.substring_s(name_copy_s_n.s, 1) + ")";
										step_i = c_STEP21;
										break;
									}

									if(0 == z_n.count(z_mt_n.sql_n.sql_a))
									{	z_n.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_n.substring_s(name_copy_s_n.s, 1) + ")";
										step_i = c_STEP21;
										break;
									}

									z_n.add_v(z_n.copy_etc_name_a, name_copy_s_n.s);
									z_n.add_v(z_n.copy_etc_start_a, z_n.count(z_n.program_a));
									for(k = 0; k < z_n.count(z_mt_n.sql_n.sql_a); k++)
									{	z_n.add_v(z_n.program_a, z_n.get_n(z_mt_n.sql_n.sql_a, k));
									}

									z_n.clear_v(z_mt_n.sql_n.sql_a);
									z_n.add_v(z_n.copy_etc_end_a, z_n.count(z_n.program_a));
									// k is set to the cache entry just added, so the code below
									// registers that entry in name_a.
									k = z_n.count(z_n.copy_etc_end_a) - 1;
								}

								z_n.add_v(name_a, z_n.get_n(z_n.copy_etc_name_a, k));
								z_n.add_v(name_start_a, z_n.get_n(z_n.copy_etc_start_a, k));
								z_n.add_v(name_end_a, z_n.get_n(z_n.copy_etc_end_a, k));
								k = z_n.count(name_end_a) - 1;
							}
							else
							{	z_n.err_s = "not found (NAME? =" + name_copy_s_n.s + ")";
								step_i = c_STEP21;
								break;
							}
						}

						// A range with no lines is skipped like a blank line.
						if((int)z_n.get_n(name_end_a, k) <= (int)z_n.get_n(name_start_a, k))
						{	step_i = c_STEP14;
							break;
						}

						// A COPY pushes its return point, the line after the COPY, onto
						// copy_save_a and the range end onto copy_end_a, then jumps to the range
						// start. STEP15 pops both when program_cnt reaches the end, so COPY lines
						// inside a copied range nest.
						z_n.add_v(copy_save_a, program_cnt + 3);
						z_n.add_v(copy_end_a, (int)z_n.get_n(name_end_a, k));
						program_cnt = (int)z_n.get_n(name_start_a, k);
						step_i = c_STEP1;
						break;
					case "DICTIONARY":
						if(z_n.equal_b(program_s, ""))
						{	step_i = c_STEP14;
							break;
						}

						if(!data_set_b(w_s_n))
						{	step_i = c_STEP21;
							break;
						}

						if(0 != z_mt_n.sql_n.set_dictionary(table_a, w_s_n.s, z_n.inp_out_s))
						{	step_i = c_STEP21;
							break;
						}

						step_i = c_STEP14;
						break;
					case "NAME":
						// NAME closes any open NAME2 range and any open NAME range at this line.
						// Each closed range stores its name, first line and exclusive end in the
						// parallel lists name_a, name_start_a and name_end_a, and a range with no
						// lines is an error. A new range starts at the line after this one; an
						// empty name only closes.
						if(0 != name2_start)
						{	if(name2_start == program_cnt)
							{	z_n.err_s = "program is null (NAME2=" + name2_name_n.s + ")";
								step_i = c_STEP21;
								break;
							}

							z_n.add_v(name_a, name2_name_n.s);
							z_n.add_v(name_start_a, name2_start);
							z_n.add_v(name_end_a, program_cnt);
							name2_start = 0;
						}

						if(0 != name_start)
						{	if(name_start == program_cnt)
							{	z_n.err_s = "program is null (NAME=" + name_name_n.s + ")";
								step_i = c_STEP21;
								break;
							}

							z_n.add_v(name_a, name_name_n.s);
							z_n.add_v(name_start_a, name_start);
							z_n.add_v(name_end_a, program_cnt);
							name_start = 0;
						}

						if(!data_set_b(name_name_n, 1))
						{	step_i = c_STEP21;
							break;
						}

						// Each name must be unique among everything already in name_a.
						if(-1 != z_n.index(name_a, name_name_n.s))
						{	z_n.err_s = "same (NAME) (NAME?=" + name_name_n.s + ")";
							step_i = c_STEP21;
							break;
						}

						if(!z_n.equal_b(name_name_n.s, ""))name_start = program_cnt + 3;
						step_i = c_STEP14;
						break;
					case "NAME2":
						// NAME2 lines are ignored while any COPY is open. Unlike NAME, a NAME2
						// line closes only an open NAME2 range.
						if(z_n.count(copy_save_a) > 0)
						{	step_i = c_STEP14;
							break;
						}

						if(0 != name2_start)
						{	if(name2_start == program_cnt)
							{	z_n.err_s = "program is null (NAME2=" + name2_name_n.s + ")";
								step_i = c_STEP21;
								break;
							}

							z_n.add_v(name_a, name2_name_n.s);
							z_n.add_v(name_start_a, name2_start);
							z_n.add_v(name_end_a, program_cnt);
							name2_start = 0;
						}

						if(!data_set_b(name2_name_n, 1))
						{	step_i = c_STEP21;
							break;
						}

						// A NAME2 name also may not equal the last NAME name.
						if(-1 != z_n.index(name_a, name2_name_n.s) || (!z_n.equal_b(name2_name_n.s, "") && z_n.equal_b(name_name_n.s, name2_name_n.s)))
						{	z_n.err_s = "find (same name) (NAME?=" + name2_name_n.s + ")";
							step_i = c_STEP21;
							break;
						}

						if(!z_n.equal_b(name2_name_n.s, ""))name2_start = program_cnt + 3;
						step_i = c_STEP14;
						break;
					case "PERMISSION":
					case "JOB_PERMISSION":
						if(z_n.equal_b(program_s, ""))
						{	step_i = c_STEP14;
							break;
						}

						if('M' == z_mt_n.program_c)
						{	z_n.err_s = "not use (i?_menu.txt)";
							step_i = c_STEP21;
							break;
						}

						if('T' == z_mt_n.program_c)
						{	z_n.err_s = "not use (time-job)";
							step_i = c_STEP21;
							break;
						}

						if(!data_set_b(w_s_n, 2))
						{	step_i = c_STEP21;
							break;
						}

						// Once check_permission_b accepts the value, it replaces the job, default
						// and SQL permission strings together.
						if(!z_mt_n.check_permission_b(w_s_n.s, cmd_s + "="))
						{	step_i = c_STEP21;
							break;
						}

						job_permission_default_s = job_permission_s = sql_permission_s = w_s_n.s;
						step_i = c_STEP14;
						break;
					case "FROM":
						if('M' == z_mt_n.program_c)
						{	z_n.err_s = "not use (i?_menu.txt)";
							step_i = c_STEP21;
							break;
						}

						if('J' == z_mt_n.program_c)
						{	z_n.err_s = "not use (MENU)";
							step_i = c_STEP21;
							break;
						}

						// FROM is allowed only once, and only before any TABLE or join line has
						// registered an alias. With at least two comma fields, it sets the main
						// alias and table through set_table_b.
						if(0 < z_n.count(keep_alias_a))
						{	z_n.err_s = "only one (FROM)";
							step_i = c_STEP21;
							break;
						}
						sx = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
						if(z_n.count(sx) > 1)
						{	table_alias_s = z_mt_n.alias_s(z_n.trim_s(sx[0]));
							table_s = z_n.trim_s(sx[1]);
							if(!set_table_b())
							{	step_i = c_STEP21;
								break;
							}

						}
						step_i = c_STEP14;
						break;
					case "PROGRAM":
						if('M' == z_mt_n.program_c)
						{	z_n.err_s = "not use (i?_menu.txt)";
							step_i = c_STEP21;
							break;
						}

						if('T' == z_mt_n.program_c)
						{	z_n.err_s = "not use (time-job)";
							step_i = c_STEP21;
							break;
						}

						// PROGRAM resets the permissions to the menu permission and takes its
						// first field as program_s, defaulting to menu_kind_s. Only OUTPUT, INPUT
						// and NOT are accepted, and the ETC section at BEGIN is opened for '='
						// lines.
						job_permission_default_s = job_permission_s = sql_permission_s = z_n.menu_permission_s;
						sx = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
						program_s = z_n.upper_s(z_n.trim_s(sx[0]));
						if(z_n.equal_b(program_s, ""))program_s = z_n.menu_kind_s;
						if(!z_n.equal_b(program_s, "OUTPUT", "INPUT", "NOT"))
						{	z_n.err_s = z_n.equal_err_s;
							step_i = c_STEP21;
							break;
						}
						sw_data = SW_ETC;
						section_data_n = w_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
						sel_s = z_n.inp_out_s;

						// OUTPUT sets Z_CANCEL_SELECT to "-" and Z_CANCEL_WHERE to "+"; INPUT and
						// NOT get the reverse. These entries in z_n.sw_a, like the ZZZZZZ_SQL ones
						// set to "+", are what "%name" prefixes look up.
						z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_SELECT", z_n.equal_b(program_s, "OUTPUT") ? "-" : "+");
						z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_WHERE", z_n.equal_b(program_s, "OUTPUT") ? "+" : "-");

						z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_SELECT", "+");
						z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_FROM", "+");
						z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_LEFT", "+");
						z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_WHERE", "+");
						z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_GROUP", "+");
						z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_HAVING", "+");
						z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_ORDER", "+");

						// Optional second and third fields give the main alias and table, as in
						// FROM.
						if(z_n.count(sx) > 2)
						{	table_alias_s = z_mt_n.alias_s(z_n.trim_s(sx[1]));
							table_s = z_n.trim_s(sx[2]);
							if(!set_table_b())
							{	step_i = c_STEP21;
								break;
							}

						}
						step_i = c_STEP14;
						break;
					case "REPEAT":
						// REPEAT loops nest with REPEAT0 outermost, REPEAT in the middle and
						// REPEAT2 innermost. A REPEAT line first closes an unfinished inner
						// REPEAT2 loop, then its own unfinished loop, by jumping back through
						// STEP18 or STEP16. Only when both are finished does it read a new range
						// with repeat_set_b.
						if(repeat2_cnt < repeat2_max)
						{	step_i = c_STEP18;
							break;
						}

						repeat2_cnt = 0;
						repeat2_max = 0;
						repeat2_start = 0;
						if(repeat_cnt < repeat_max)
						{	step_i = c_STEP16;
							break;
						}

						repeat_cnt = 0;
						repeat_max = 0;
						repeat_start = 0;
						if(!repeat_set_b(i_n, j_n))
						{	step_i = c_STEP21;
							break;
						}

						// The loop opens only when the maximum in i_n is not below the starting
						// count in j_n, and the body starts on the next line. With start 1 and
						// maximum 3, the body runs with repeat_cnt 1, 2 and 3, because each later
						// REPEAT line jumps back while repeat_cnt is below 3.
						if(i_n.i >= j_n.i)
						{	repeat_max = i_n.i;
							repeat_cnt = j_n.i;
							repeat_start = program_cnt + 3;
						}
						step_i = c_STEP14;
						break;
					case "REPEAT0":
						if(repeat2_cnt < repeat2_max)
						{	step_i = c_STEP18;
							break;
						}

						repeat2_cnt = 0;
						repeat2_max = 0;
						repeat2_start = 0;
						if(repeat_cnt < repeat_max)
						{	step_i = c_STEP16;
							break;
						}

						repeat_cnt = 0;
						repeat_max = 0;
						repeat_start = 0;
						// REPEAT0 closes REPEAT2, then REPEAT, then its own loop, in that order,
						// before opening a new one.
						if(repeat0_cnt < repeat0_max)
						{	step_i = c_STEP17;
							break;
						}

						repeat0_cnt = 0;
						repeat0_max = 0;
						repeat0_start = 0;
						if(!repeat_set_b(i_n, j_n))
						{	step_i = c_STEP21;
							break;
						}

						if(i_n.i >= j_n.i)
						{	repeat0_max = i_n.i;
							repeat0_cnt = j_n.i;
							repeat0_start = program_cnt + 3;
						}
						step_i = c_STEP14;
						break;
					case "REPEAT2":
						if(repeat2_cnt < repeat2_max)
						{	step_i = c_STEP18;
							break;
						}

						repeat2_cnt = 0;
						repeat2_max = 0;
						repeat2_start = 0;
						if(!repeat_set_b(i_n, j_n))
						{	step_i = c_STEP21;
							break;
						}

						if(i_n.i >= j_n.i)
						{	repeat2_max = i_n.i;
							repeat2_cnt = j_n.i;
							repeat2_start = program_cnt + 3;
						}
						step_i = c_STEP14;
						break;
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
						// Join lines need an alias from PROGRAM or FROM first, while TABLE adds a
						// table without a join. The fields are: alias, table, optional alias to
						// join to, and optional index number.
						if("TABLE" != cmd_s)
						{	if(z_n.equal_b(program_s, ""))
							{	step_i = c_STEP14;
								break;
							}

							join_cmd_s = cmd_s;
							if(z_n.equal_b(table_alias_s, ""))
							{	z_n.err_s = "not after(PROGRAM=...TABLE)";
								step_i = c_STEP21;
								break;
							}
						}

						if(z_n.equal_b(program_s, ""))
						{	step_i = c_STEP14;
							break;
						}

						sx = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
						if(z_n.count(sx) < 2)
						{	z_n.err_s = "not found (,)";
							step_i = c_STEP21;
							break;
						}

						w_s_n.s = z_mt_n.alias_s(z_n.trim_s(sx[0]));
						// Aliases starting with 'S' are refused, and every alias must be new in
						// keep_alias_a. The break in the search loop only leaves that loop, hence
						// the step_i test after it.
						if(z_n.starts_with_b(w_s_n.s, "S"))
						{	z_n.err_s = "bad (alias name S..) (" + w_s_n.s + ") ";
							step_i = c_STEP21;
							break;
						}

						for(k = 0; k < z_n.count(keep_alias_a); k++)
						if(z_n.equal_b(w_s_n.s, (string)z_n.get_n(keep_alias_a, k)))
						{	z_n.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
							step_i = c_STEP21;
							break;
						}
						if(c_STEP21 == step_i)break;
						z_n.add_v(keep_alias_a, w_s_n.s);
						z_n.add_v(keep_table_a, z_n.trim_s(sx[1]));
						if(0 != z_mt_n.sql_n.set_table(table_a, "&" + w_s_n.s, z_mt_n.edit_s(z_n.trim_s(sx[1])), z_n.inp_out_s, 0))
						{	step_i = c_STEP21;
							break;
						}

						if(!z_n.equal_b(join_cmd_s, ""))
						{	for(k = 0; k < z_n.count(join_alias_my_a); k++)
							if(z_n.equal_b(w_s_n.s, (string)z_n.get_n(join_alias_my_a, k)))
							{	z_n.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
								step_i = c_STEP21;
								break;
							}
							if(c_STEP21 == step_i)break;

							z_n.add_v(join_alias_my_a, w_s_n.s);
							join_table_s = z_n.trim_s(sx[1]);
							// The join target defaults to the first alias in join_alias_my_a;
							// otherwise it must already be listed there.
							w_s_n.s = z_n.count(sx) > 2 ? z_mt_n.alias_s(z_n.trim_s(sx[2])) : "";
							if(z_n.equal_b(w_s_n.s, ""))
								w_s_n.s = (string)z_n.get_n(join_alias_my_a, 0);
							else
							{	for(k = 0; k < z_n.count(join_alias_my_a); k++)
								if(z_n.equal_b(w_s_n.s, (string)z_n.get_n(join_alias_my_a, k)))
								{	break;
								}

								if(k == z_n.count(join_alias_my_a))
								{	z_n.err_s = "not found (alias name) (&" + w_s_n.s + ") ";
									step_i = c_STEP21;
									break;
								}

							}
							z_n.add_v(join_alias_other_a, w_s_n.s);
							// The index field defaults to "0", and "*" or a COMMA join takes no
							// index. Otherwise the field must be a number from 0 to 9. Every
							// three-item group in sql_n.index_a whose first item equals it adds
							// its third item to both key lists, and no match is an error.
							w_s_n.s = z_n.count(sx) > 3 ? z_n.trim_s(sx[3]) : "0";
							if(!z_n.equal_b(w_s_n.s, "*") && !z_n.equal_b(join_cmd_s, "COMMA"))
							{	if(z_n.equal_b(w_s_n.s, ""))w_s_n.s = "0";
								k = z_n.to_int(w_s_n.s, '+', 0, 0);
								if(!z_n.return_b)
								{	z_n.err_s = "bad (index not plus) index(" + w_s_n.s + ")";
									step_i = c_STEP21;
									break;
								}

								if(k > 9)
								{	z_n.err_s = "over (index) (" + w_s_n.s + ">9)";
									step_i = c_STEP21;
									break;
								}

								for(k = 0; k < z_n.count(z_mt_n.sql_n.index_a); k += 3)
								{	if(z_n.equal_b(w_s_n.s, (string)z_n.get_n(z_mt_n.sql_n.index_a, k)))
									{	z_n.add_v(join_key_my_a, z_n.get_n(z_mt_n.sql_n.index_a, k + 2));
										z_n.add_v(join_key_othor_a, z_n.get_n(z_mt_n.sql_n.index_a, k + 2));
									}
								}

								if(0 == z_n.count(join_key_my_a))
								{	z_n.err_s = "not found (index) (" + w_s_n.s + ")";
									step_i = c_STEP21;
									break;
								}

							}

						}
						step_i = c_STEP14;
						break;
					case "MINUS":
						if(!data_set_b(w_s_n, 2))
						{	step_i = c_STEP21;
							break;
						}

						z_mt_n.space_cut_v(w_s_n);
						// MINUS and PLUS take "%name" and store "-" or "+" for that name in
						// z_n.sw_a, which later "%name-" and "%name+" prefixes compare against. A
						// value shorter than two characters, or not starting with '%', aborts.
						if(z_n.length(w_s_n.s) < 2 || '%' != z_n.get_c(w_s_n.s, 0))
						{	step_i = c_STEP21;
							break;
						}

						z_mt_n.set_name_data_b(z_n.sw_a, z_n.substring_s(w_s_n.s, 1), "-");
						step_i = c_STEP14;
						break;
					case "PLUS":
						if(!data_set_b(w_s_n, 2))
						{	step_i = c_STEP21;
							break;
						}

						z_mt_n.space_cut_v(w_s_n);
						if(z_n.length(w_s_n.s) < 2 || '%' != z_n.get_c(w_s_n.s, 0))
						{	step_i = c_STEP21;
							break;
						}

						z_mt_n.set_name_data_b(z_n.sw_a, z_n.substring_s(w_s_n.s, 1), "+");
						step_i = c_STEP14;
						break;
					default:
						break;
				}
				// Errors leave the loop, and commands that chose another step continue there. Only
				// commands still at STEP6 reach the second switch, and those need a PROGRAM line
				// first.
				if(c_STEP21 <= step_i)break;
				if(c_STEP6 != step_i)continue;

				if(z_n.equal_b(program_s, ""))
				{	step_i = c_STEP14;
					continue;
				}

				switch(cmd_s)
				{	case "WORK":
						sw_data_save = sw_data;
						// WORK defines a field on a new ii_data_l kept in work_a. sw_data is saved
						// here and restored in STEP13 once the definition line is done.
						sw_data = SW_WORK;
						w_data_n = new ii_data_l(z_n);
						z_n.add_v(work_a, w_data_n);
						step_i = c_STEP8;
						break;
					case "CONTROL":
						// CONTROL reads the edited text up to a tab as a comma list of names from
						// CONTROL_SX and sets each matching CONTROL_IX entry to 1. The SQL options
						// also need menu_check_b and choose sel_s, or sel_test_s for C_SQL_TEST.
						// Blank items are ignored and an unknown one aborts.
						z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
						z_n.prog_word_b(w_s_n, "\t");
						sx = z_n.split_sx(z_n.upper_s(w_s_n.s), ',');
						for(k = 0; k < z_n.count(sx); k++)
						{	if(!z_n.equal_b(z_n.trim_s(sx[k]), ""))
							{	if(-1 == (j = z_n.index(CONTROL_SX, z_n.trim_s(sx[k]))))
								{	z_n.err_s = "bad (control) (" + z_n.trim_s(sx[k]) + ")";
									step_i = c_STEP21;
									break;
								}
								CONTROL_IX[j] = 1;
								if(z_n.equal_b(j, C_SQL_DBO, C_SQL_D, C_SQL_OUT, C_SQL_O, C_SQL_LOGIN, C_SQL_TEST))
								{	if(!z_mt_n.menu_check_b("CONTROL=" + z_n.trim_s(sx[k])))
									{	step_i = c_STEP21;
										break;
									}
									if(z_n.equal_b(j, C_SQL_DBO, C_SQL_D))sel_s = "DBO";
									else
									if(z_n.equal_b(j, C_SQL_OUT, C_SQL_O))sel_s = "OUT";
									else
									if(j == C_SQL_LOGIN)sel_s = "LOGIN";
									else
									if(j == C_SQL_TEST)sel_test_s = "TEST";
								}
							}
						}
						// The break inside the loop only leaves the for loop, so success is
						// decided here.
						if(c_STEP21 != step_i)step_i = c_STEP14;
						break;
					default:
						break;
				}
				if(c_STEP21 <= step_i)break;
			}
			if(c_STEP7 >= step_i)
			{	if(z_n.equal_b(cmd_s, "") || (0 < z_n.length(cmd_s) && '\0' == z_n.get_c(cmd_s, 0)))
				{	step_i = c_STEP14;
					continue;
				}

				z_n.err_s = "bad (command) (" + cmd_s + ")";
				step_i = c_STEP21;
				break;
			}
			if(c_STEP8 >= step_i)
			{	z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
				// The optional group is "{marks,alias,filler,color}". Without it, sx is split from
				// an empty string so that STEP9 reads blank fields.
				if(!z_n.prog_left_b("{"))
				{	sx = z_n.split_sx("", ',');
					step_i = c_STEP9;
					continue;
				}

				if(!z_n.prog_word_b(w_s_n, "}"))
				{	step_i = c_STEP21;
					break;
				}

				if(!z_mt_n.edit_b(w_s_n, w_s_n.s))
				{	step_i = c_STEP21;
					break;
				}

				sx = z_n.split_sx(w_s_n.s, ',');
			}
			if(c_STEP9 >= step_i)
			{	w_s_n.s = z_n.replace_s(z_n.upper_s(z_n.trim_s(sx[0])), " ", "");
				// Each mark kind may appear once: K or * for mark1, O N / ! # for mark2 (O also
				// sets color "L"), a comparison for mark3, G for mark4, and a digit 1 to 9 for
				// mark5. mark3 is one of '<', 'L', 'I', 'E', 'A', 'C', 'D', '=' or '>', or grows
				// to "<=", ">=" or "<>". "K<=3" gives mark1 K, mark3 "<=" and mark5 3. Any other
				// character or repeat goes to STEP25 with k on it.
				if(!z_n.equal_b(z_n.trim_s(sx[0]), ""))
				{	for(k = 0; z_n.length(w_s_n.s) > k; k++)
					{	if(z_n.equal_b(z_n.get_c(w_s_n.s, k), 'K', '*'))
						{	if(' ' == w_data_n.mark1_c)
								w_data_n.mark1_c = z_n.get_c(w_s_n.s, k);
							else
							{	step_i = c_STEP25;
								break;
							}

						}
						else
						if(z_n.equal_b(z_n.get_c(w_s_n.s, k), 'O', 'N', '/', '!', '#'))
						{	if(' ' == w_data_n.mark2_c)
							{	w_data_n.mark2_c = z_n.get_c(w_s_n.s, k);
								if('O' == z_n.get_c(w_s_n.s, k))
									w_data_n.org_color_v("L", z_n);
							}
							else
							{	step_i = c_STEP25;
								break;
							}

						}
						else
						if('=' == z_n.get_c(w_s_n.s, k))
						{	if(z_n.equal_b(w_data_n.mark3_s, "", "<", ">"))
								w_data_n.mark3_s += z_n.get_c(w_s_n.s, k);
							else
							{	step_i = c_STEP25;
								break;
							}

						}
						else
						if('>' == z_n.get_c(w_s_n.s, k))
						{	if(z_n.equal_b(w_data_n.mark3_s, "", "<"))
								w_data_n.mark3_s += z_n.get_c(w_s_n.s, k);
							else
							{	step_i = c_STEP25;
								break;
							}

						}
						else
						if(z_n.equal_b(z_n.get_c(w_s_n.s, k), '<', 'L', 'I', 'E', 'A', 'C', 'D'))
						{	if(z_n.equal_b(w_data_n.mark3_s, ""))
								w_data_n.mark3_s += z_n.get_c(w_s_n.s, k);
							else
							{	step_i = c_STEP25;
								break;
							}

						}
						else
						if('G' == z_n.get_c(w_s_n.s, k))
						{	if(z_n.equal_b(w_data_n.mark4_s, ""))
								w_data_n.mark4_s += z_n.get_c(w_s_n.s, k);
							else
							{	step_i = c_STEP25;
								break;
							}

						}
						else
						if('1' <= z_n.get_c(w_s_n.s, k) && '9' >= z_n.get_c(w_s_n.s, k))
						{	if(0 == w_data_n.mark5)
								w_data_n.mark5 = z_n.to_int(z_n.get_c(w_s_n.s, k));
							else
							{	step_i = c_STEP25;
								break;
							}

						}
						else
						{	step_i = c_STEP25;
							break;
						}
					}
				}

				if(c_STEP25 == step_i)
				{	break;
				}

				// Field 1 sets the alias, field 2 the filler (a failed to_int goes to STEP26) and
				// field 3 the color through org_color_v.
				if(1 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[1]), ""))
				{	w_data_n.alias_s = z_n.trim_s(sx[1]);

				}

				if(2 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[2]), ""))
				{	w_data_n.filler = z_n.to_int(z_n.trim_s(sx[2]), '+', 0, 1);
					if(!z_n.return_b)
					{	step_i = c_STEP26;
						break;
					}

				}

				if(3 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[3]), ""))
				{	w_data_n.org_color_v(z_n.trim_s(sx[3]), z_n);

				}

				// The data name is the text up to '{', or the rest of the line when no '{'
				// follows.
				if(!z_n.prog_word_b(w_s_n, "{"))
					if(z_n.length(z_n.prog_s_n.s) > z_n.prog_n.i)
					{	w_s_n.s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
						z_n.prog_n.i = z_n.length(z_n.prog_s_n.s);
					}

				w_s_n.s = z_n.upper_s(w_s_n.s);
				name_sw = 0;
				// name_sw becomes 1 after the first character, so digits are refused only at the
				// start, while '-' is refused anywhere. The error gives a 1-based position: "1AB"
				// fails at [1] and "A-B" at [2].
				for(h = 0; h < z_n.length(w_s_n.s); h++)
				{	if((0 == name_sw && '0' <= z_n.get_c(w_s_n.s, h) && '9' >= z_n.get_c(w_s_n.s, h)) || '-' == z_n.get_c(w_s_n.s, h))
					{	z_n.err_s = "bad (data name) [" + (h + 1) + "]='" + z_n.get_c(w_s_n.s, h) + "'";
						step_i = c_STEP21;
						break;
					}

					name_sw = 1;
				}

				if(c_STEP21 == step_i)
				{	break;
				}
				// Data names may not start with _ # & @ ! or ^.
				if(z_n.starts_with_b(w_s_n.s, "_") || z_n.starts_with_b(w_s_n.s, "#") || z_n.starts_with_b(w_s_n.s, "&") || z_n.starts_with_b(w_s_n.s, "@") || z_n.starts_with_b(w_s_n.s, "!") || z_n.starts_with_b(w_s_n.s, "^"))
				{	z_n.err_s = "bad (data name _..,#..,&..,@..,!..,^..) (" + w_s_n.s + ") ";
					step_i = c_STEP21;
					break;
				}

				// "$name" refers to an earlier data value and is allowed for every command except
				// DATA, where only program NOT allows it. set_old_data_data_b fills data_s, the
				// BEGIN section gets a "SET{name=$name};" statement, and the '$' is dropped from
				// the name.
				if(z_n.starts_with_b(w_s_n.s, "$"))
				{	w_s_n.s = z_n.trim_s(z_n.substring_s(w_s_n.s, 1));
					if((z_n.equal_b(program_s, "NOT") && z_n.equal_b(cmd_s, "DATA")) || !z_n.equal_b(cmd_s, "DATA"))
					{	sw_b = set_old_data_data_b(w_s_n.s);
						w_data_n.data_s = set_data_data_s;
						if(!sw_b)
						{	step_i = c_STEP22;
							break;
						}

						((ii_data_l)z_n.get_n(etc_a, BEGIN)).section1_s += "SET{" + w_s_n.s + "=$" + w_s_n.s + "};";
					}
					else
					{	step_i = c_STEP22;
						break;
					}

				}

				if(z_n.equal_b(w_s_n.s, ""))
				{	z_n.err_s = "data name is null";
					step_i = c_STEP21;
					break;
				}

				// find_name_b rejects a name that is already defined.
				if(find_name_b(w_s_n.s))
				{	z_n.err_s = "same (data name) \"" + w_s_n.s + "\"";
					step_i = c_STEP21;
					break;
				}

				w_data_n.name_s = w_s_n.s;
				name_s = z_n.dot_string_s(w_data_n.name_s);
				// The title drops a leading job permission prefix. When the name starts with
				// permission plus part, the cut is at 6, or at 7 when '_' sits at index 6;
				// otherwise it is at 4, or at 5 when '_' sits at index 4. With job_permission_s
				// "ABCD" and no part match, "ABCD_NAME" gets the title "NAME".
				if(z_n.length(name_s) > 3
				&& z_n.starts_with_b(name_s, job_permission_s))
				{	k = z_n.index(name_s, '_');
					if(z_n.length(name_s) > 5 && z_n.starts_with_b(name_s, job_permission_s + z_n.part_s))
					{	if(6 == k)k = 7; else k = 6;
					}
					else
					{	if(4 == k)k = 5; else k = 4;
					}
					w_data_n.title_s = z_n.substring_s(name_s, k);
				}
				else
					w_data_n.title_s = name_s;
				// The next group is "{length1,length2,type1,type2}". Items beginning with '$' are
				// replaced by the value set_data_b resolves, and a failed resolution aborts.
				if(!z_n.prog_word_b(w_s_n, "}"))
				{	step_i = c_STEP21;
					break;
				}

				if(!z_mt_n.edit_b(w_s_n, w_s_n.s))
				{	step_i = c_STEP21;
					break;
				}

				sx = z_n.split_sx(w_s_n.s, ',');
				for(k = 0; k < z_n.count(sx); k++)
				{	w_s_n.s = z_n.trim_s(sx[k]);
					if(!z_n.equal_b(w_s_n.s, "") && '$' == z_n.get_c(w_s_n.s, 0))
					{	value_n = new ii_zz_l();
						sw_b = set_data_b(value_n, dummy_n, w_s_n.s);
						sx[k] = value_n.s;
						if(!sw_b)
						{	step_i = c_STEP21;
							break;
						}
					}
				}

				if(c_STEP21 == step_i)
				{	break;
				}
				// Each conversion failure reported through z_n.return_b aborts.
				w_data_n.length1 = z_n.to_int(z_n.trim_s(sx[0]), '+', 0, 1);
				if(!z_n.return_b)
				{	step_i = c_STEP21;
					break;
				}

				if(1 < z_n.count(sx))
				{	w_data_n.length2 = z_n.to_int(z_n.trim_s(sx[1]), '+', 0, 1);
					if(!z_n.return_b)
					{	step_i = c_STEP21;
						break;
					}
				}

				if(2 < z_n.count(sx))
				{	w_data_n.type1_s = z_n.equal_b(z_n.trim_s(sx[2]), "") ? " " : z_n.trim_s(sx[2]);
					// A type1 longer than one character may not contain +, -, D, F, T or E, which
					// are used as single-character types.
					if(z_n.length(w_data_n.type1_s) > 1)
					{	if(-1 != z_n.index(w_data_n.type1_s, '+'))
						{	step_i = c_STEP23;
							break;
						}
						if(-1 != z_n.index(w_data_n.type1_s, '-'))
						{	step_i = c_STEP23;
							break;
						}
						if(-1 != z_n.index(w_data_n.type1_s, 'D'))
						{	step_i = c_STEP23;
							break;
						}
						if(-1 != z_n.index(w_data_n.type1_s, 'F'))
						{	step_i = c_STEP23;
							break;
						}
						if(-1 != z_n.index(w_data_n.type1_s, 'T'))
						{	step_i = c_STEP23;
							break;
						}
						if(-1 != z_n.index(w_data_n.type1_s, 'E'))
						{	step_i = c_STEP23;
							break;
						}

					}
				}

				if(3 < z_n.count(sx))
				{	w_s_n.s = z_n.trim_s(sx[3]);
					// The allowed type2 depends on type1: numeric '+' or '-' accepts C, Z or E,
					// and any other type accepts I, L, K, X, * or R.
					if(!z_n.equal_b(w_s_n.s, ""))
						if(z_n.equal_b(w_data_n.type1_s, "+", "-"))
						{	if(z_n.equal_b(w_s_n.s, "C", "Z", "E"))
								w_data_n.type2_c = z_n.get_c(w_s_n.s, 0);
							else
							{	step_i = c_STEP24;
								break;
							}

						}
						else
						{	if(z_n.equal_b(w_s_n.s, "I", "L", "K", "X", "*", "R"))
								w_data_n.type2_c = z_n.get_c(w_s_n.s, 0);
							else
							{	step_i = c_STEP24;
								break;
							}

						}
				}

				// The mark digit widens length1, and length0, the display width, starts equal to
				// it. A zero width skips the adjustments and goes to STEP10.
				w_data_n.length1 += w_data_n.mark5;
				w_data_n.length0 = w_data_n.length1;
				if(0 == w_data_n.length0)
				{	step_i = c_STEP10;
					continue;
				}

				// Widths over 80 are cut to 80 unless mark2 is 'N'; the numeric additions below
				// come after this cut.
				if('N' != w_data_n.mark2_c && 80 < w_data_n.length1)w_data_n.length0 = 80;
				switch(z_n.get_c(w_data_n.type1_s, 0))
				{	case '-':
					case '+':
					{	if('-' == z_n.get_c(w_data_n.type1_s, 0))w_data_n.length0++;
						if(0 < w_data_n.length2)w_data_n.length0++;
						if(!z_n.equal_b(w_data_n.type2_c, 'C', 'E'))w_data_n.length0 += (w_data_n.length1 - 1 - w_data_n.length2) / 3;
						if(w_data_n.length1 == w_data_n.length2)w_data_n.length0++;
						break;
					}
					case 'D':
					{	if(7 < w_data_n.length0 && 10 > w_data_n.length0)w_data_n.length0 = 10;
						break;
					}
					case 'E':
					case 'T':
					{	if(7 < w_data_n.length0 && 10 > w_data_n.length0)w_data_n.length0 = 10;
						if(11 < w_data_n.length0 && 14 > w_data_n.length0)w_data_n.length0 = 16;
						else
						if(13 < w_data_n.length0 && 17 > w_data_n.length0)w_data_n.length0 = 19;
						else
						if(16 < w_data_n.length0 && 23 > w_data_n.length0)w_data_n.length0 = 23;
						break;
					}
					default:
						break;
				}
			}
			if(c_STEP10 >= step_i)
			{	if(z_n.prog_left_b("{"))
				{	i = z_n.prog_n.i;
					if(z_n.prog_left_b("{"))
					{	step_i = c_STEP11;
						continue;
					}
					z_n.prog_n.i = i;
					if(!z_n.prog_word_b(w_s_n, "}"))
					{	step_i = c_STEP21;
						break;
					}
					w_data_n.check_s = w_s_n.s;
				}
				if(z_n.prog_left_b("{"))
				{	i = z_n.prog_n.i;
					if(z_n.prog_left_b("{"))
					{	step_i = c_STEP11;
						continue;
					}
					z_n.prog_n.i = i;
					if(!z_n.prog_word_b(w_s_n, "}"))
					{	step_i = c_STEP21;
						break;
					}
					w_data_n.check2_s = w_s_n.s;
				}
				if(z_n.prog_left_b("{"))
				{	i = z_n.prog_n.i;
					if(z_n.prog_left_b("{"))
					{	step_i = c_STEP11;
						continue;
					}
					z_n.prog_n.i = i;
					if(!z_n.prog_word_b(w_s_n, "}"))
					{	step_i = c_STEP21;
						break;
					}
					w_data_n.message_s = w_s_n.s;
				}
				if(z_n.prog_left_b("{"))
				{	i = z_n.prog_n.i;
					if(z_n.prog_left_b("{"))
					{	step_i = c_STEP11;
						continue;
					}
					z_n.prog_n.i = i;
					if(!z_n.prog_word_b(w_s_n, "}"))
					{	step_i = c_STEP21;
						break;
					}
					w_data_n.dictionary_check_s = w_s_n.s;
				}
				if(z_n.prog_left_b("{"))
				{	i = z_n.prog_n.i;
					if(z_n.prog_left_b("{"))
					{	step_i = c_STEP11;
						continue;
					}
					z_n.prog_n.i = i;
					if(!z_n.prog_word_b(w_s_n, "}"))
					{	step_i = c_STEP21;
						break;
					}
					w_data_n.dictionary_table_s = w_s_n.s;
				}
				if(z_n.prog_left_b("{"))
				{	i = z_n.prog_n.i;
					if(z_n.prog_left_b("{"))
					{	step_i = c_STEP11;
						continue;
					}
					z_n.prog_n.i = i;
					if(!z_n.prog_word_b(w_s_n, "}"))
					{	step_i = c_STEP21;
						break;
					}
					w_data_n.dictionary_left_s = w_s_n.s;
				}
				// After the six groups, one more "{{" test is made; otherwise the cursor is
				// restored and STEP13 finishes the line.
				i = z_n.prog_n.i;
				if(z_n.prog_left_b("{"))
					if(z_n.prog_left_b("{"))
					{	step_i = c_STEP11;
						continue;
					}
				z_n.prog_n.i = i;
				step_i = c_STEP13;
			}
			else
			{	if(c_STEP11 >= step_i)i = z_n.prog_n.i;
				if(c_STEP12 >= step_i)
				{	if(!z_n.prog_word_b(w_s_n, "}"))
					{	step_i = c_STEP21;
						break;
					}
					m = z_n.prog_n.i;
					if(!z_n.prog_left_b("}"))
					{	step_i = c_STEP12;
						continue;
					}
					w_data_n.section1_s = z_n.trim_s(z_n.substring_s(z_n.prog_s_n.s, i, m - i - 1));
				}
				if(c_STEP13 >= step_i)
				{	if(z_n.length(z_n.prog_s_n.s) > z_n.prog_n.i)w_data_n.title_s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
					// Names starting with "Z_" that have no mark1 default to mark1 '*' and, if
					// unset, mark2 'O'.
					if(' ' == w_data_n.mark1_c && z_n.starts_with_b(name_s, "Z_"))
					{	w_data_n.mark1_c = '*';
						if(' ' == w_data_n.mark2_c)
						{	w_data_n.mark2_c = 'O';
						}
					}
					// Key fields (mark1 'K', not WORK) are appended to the comma list
					// program_name_key_s, and for DATA, data_key_cnt records the last data_a
					// index. Plain DATA fields go to program_name_data_s and clear CONTROL_IX[C_3]
					// when it holds 2.
					if('K' == w_data_n.mark1_c && !z_n.equal_b(cmd_s, "WORK"))
					{	if(z_n.equal_b(cmd_s, "DATA"))data_key_cnt = z_n.count(data_a) - 1;
						program_name_key_s = program_name_key_s + program_name_key_sep_s + name_s;
						program_name_key_sep_s = ",";
					}
					else
					if(' ' == w_data_n.mark1_c && z_n.equal_b(cmd_s, "DATA"))
					{	program_name_data_s = program_name_data_s + program_name_data_sep_s + name_s;
						program_name_data_sep_s = ",";
						if(2 == CONTROL_IX[C_3])CONTROL_IX[C_3] = 0;
					}
					// Every DATA field is also appended to data_all_s and, through
					// set_alias_column_name_s, to data_all_sql_s.
					if(z_n.equal_b(cmd_s, "DATA"))
					{	data_all_s = data_all_s + (z_n.equal_b(data_all_s, "") ? "" : ",") + w_data_n.name_s;
						data_all_sql_s = data_all_sql_s + (z_n.equal_b(data_all_sql_s, "") ? "" : ",") + z_mt_n.set_alias_column_name_s(w_data_n.name_s);
					}
					// A mark2 of blank, '/', '!' or '#' makes the field count as input, so the
					// input-end counter moves to the last index of data_a or set_a.
					if(z_n.equal_b(w_data_n.mark2_c, ' ', '/', '!', '#'))
					{	if(z_n.equal_b(cmd_s, "DATA"))data_input_end_cnt = z_n.count(data_a) - 1;
						else
						if(z_n.equal_b(cmd_s, "SET"))set_input_end_cnt = z_n.count(set_a) - 1;
					}
					section_sw = 0;
					flag1_n = new ii_zz_l();
					flag2_n = new ii_zz_l();
					flag3_n = new ii_zz_l();
					flag4_n = new ii_zz_l();
					// alias_s returns the alias into z_n.x_s and is given four fresh holders whose
					// .i values the dictionary rules below read.
					z_n.x_s = z_mt_n.alias_s(flag1_n, flag2_n, flag3_n, flag4_n, w_data_n);
					value_n = new ii_zz_l();
					table_n = new ii_zz_l();
					set_table_n = new ii_zz_l();
					set_dummy_n = new ii_zz_l();
					// Dictionary fields (SECTION1, SECTION2 or LISTBOX...) drop their section text
					// and checks through section_sw 9 in two cases: the dictionary table equals
					// the program table and CONTROL C_SAME is off, or flag4 is 0. Otherwise the
					// table behind "&alias.TABLE" must equal the dictionary table.
					if(z_n.equal_b(w_data_n.dictionary_check_s, "SECTION1", "SECTION2") || z_n.starts_with_b(w_data_n.dictionary_check_s, "LISTBOX"))
					{	z_mt_n.edit_b(value_n, w_data_n.dictionary_table_s);
						z_mt_n.edit_b(table_n, table_s);
						if((z_n.equal_b(value_n.s, table_n.s) && 0 == CONTROL_IX[C_SAME]) || 0 == flag4_n.i)
						{	section_sw = 9;
							w_data_n.section1_s = "";
						}
						else
						if(set_data_b(set_table_n, set_dummy_n, "&" + z_n.x_s + ".TABLE"))
						{	z_mt_n.edit_b(table_n, set_table_n.s);
							if(!z_n.equal_b(value_n.s, table_n.s))
							{	z_n.err_s = "not equal (table name) (&" + z_n.x_s + ")!='" + z_n.dot_string_s(value_n.s) + "'";
								step_i = c_STEP21;
								break;
							}
							// When flag1 or flag3 is set, or mark2 is O or N, LISTBOX and O/N
							// fields lose section1_s. A SECTION2 "SQL_SET{...}" keeps only
							// "SQL_SET{" plus the text from its first '}', so "SQL_SET{A,B}X"
							// becomes "SQL_SET{}X".
							if(0 != flag3_n.i || 0 != flag1_n.i || z_n.equal_b(w_data_n.mark2_c, 'O', 'N'))
							{	if(z_n.starts_with_b(w_data_n.dictionary_check_s, "LISTBOX") || z_n.equal_b(w_data_n.mark2_c, 'O', 'N'))
									w_data_n.section1_s = "";
								else
								if(z_n.equal_b(w_data_n.dictionary_check_s, "SECTION2") && z_n.starts_with_b(w_data_n.section1_s, "SQL_SET{") && 7 < (n = z_n.index(w_data_n.section1_s, '}')))
									w_data_n.section1_s = z_n.substring_s(w_data_n.section1_s, 0, 8) + z_n.substring_s(w_data_n.section1_s, n);
							}
						}
					}
					else
					{	if(z_n.starts_with_b(z_n.trim_s(z_n.upper_s(w_data_n.check2_s)), "SELECT "))w_data_n.check2_s = "";
						if(0 != flag2_n.i)
						{	w_data_n.check2_s = w_data_n.check_s = w_data_n.section1_s = "";
						}
					}
					if(9 == section_sw)
					{	w_data_n.section1_s = w_data_n.check2_s = w_data_n.check_s = "";
					}
					if(z_n.equal_b(cmd_s, "WORK"))sw_data = sw_data_save;
				}
				// STEP14 moves on to the next line triple.
				if(c_STEP14 >= step_i)program_cnt += 3;
				if(c_STEP15 >= step_i)
				{	if(z_n.count(copy_end_a) > 0 && (int)z_n.get_n(copy_end_a, z_n.count(copy_end_a) - 1) <= program_cnt)
					{	program_cnt = (int)z_n.get_n(copy_save_a, z_n.count(copy_save_a) - 1);
						z_n.remove_v(copy_end_a, z_n.count(copy_end_a) - 1);
						z_n.remove_v(copy_save_a, z_n.count(copy_save_a) - 1);
						step_i = c_STEP15;
						continue;
					}
					step_i = c_STEP1;
				}
				else
				if(c_STEP16 >= step_i)
				{	repeat_cnt++;
					program_cnt = repeat_start;
					step_i = c_STEP1;
				}
				else
				if(c_STEP17 >= step_i)
				{	repeat0_cnt++;
					program_cnt = repeat0_start;
					step_i = c_STEP1;
				}
				else
				if(c_STEP18 >= step_i)
				{	repeat2_cnt++;
					program_cnt = repeat2_start;
					step_i = c_STEP1;
				}
				else
				if(c_STEP19 >= step_i)
				{	if(repeat2_cnt < repeat2_max)
						step_i = c_STEP18;
					else
					if(repeat_cnt < repeat_max)
						step_i = c_STEP16;
					else
					if(repeat0_cnt < repeat0_max)
						step_i = c_STEP17;
					else
						return true;
				}
			}
		}
	}
	// Steps 22 to 26 build err_s from the name, type, mark or filler that failed; STEP21 adds no
	// message of its own.
	if(c_STEP22 == step_i)z_n.err_s = "bad name \"" + w_s_n.s + "\"";
	else
	if(c_STEP23 == step_i)z_n.err_s = "bad type1 \"" + z_n.trim_s(sx[2]) + "\"";
	else
	if(c_STEP24 == step_i)z_n.err_s = "bad type2 \"" + z_n.trim_s(sx[3]) + "\"";
	else
	if(c_STEP25 == step_i)z_n.err_s = "bad mark \"" + z_n.get_c(sx[0], k) + "\"";
	else
	if(c_STEP26 == step_i)z_n.err_s = "not numeric or < 1 filler \"" + z_n.trim_s(sx[1]) + "\"";
	// err2_s locates the failing line: the program_name_a entry for the file index, the sequence
	// number padded to six digits with zeros, and the line text. A file index of 0 uses entry 9,
	// the file value given to rows loaded by an '@' COPY.
	if(c_STEP21 <= step_i)
	{	if(z_n.equal_b(file_s, ""))z_n.err2_s = "";
		else
		{	k = z_n.to_int(file_s);
			if(0 == k)k = 9;
			z_n.err2_s = (z_n.count(z_n.program_name_a) > k ? (string)z_n.get_n(z_n.program_name_a, k) : "") + " [" + z_n.pad_start_s(seq_s, 6, '0') + "] " + z_n.prog_s_n.s;
		}
		z_n.err3_s = "";
		z_mt_n.sw_err = z_n.SW_ABORT;
		return false;
	}
	return false;
}
}
