/*
 * Turns a textual data reference into its value string and a one-character type code, written into
 * s_ni and type_c_ni. It returns false on failure, with z_n.err_s set directly or through the
 * set_data_err helpers. An empty or single-quoted name is answered at once. Otherwise an optional
 * bracket slice is parsed, numeric and 0X literals are recognised, and a one-pass while loop
 * dispatches on the leading character: '_' built-ins, '^', '@', '&', '$', '#' and '!' lookups,
 * with data_a, set_a and work_a searched last. A fall-through cascade on the step value then fills
 * in the result, the type, the slice and any '@' suffix. Several built-ins keep state in fields
 * between calls, so the order in which names are resolved changes the output.
 */
using System;

public partial class ii_program_l {

	/// <summary>
	/// The name is s1_si followed by s2_si, but only s2_si is passed to set_data_err_b. sw_ii
	/// matters only for '#' names: when it is 1, a '#' name that is not found is an error rather
	/// than an empty result. Both outputs are cleared before any early return.
	/// </summary>
	private bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii) {
		string full_name_s = string.Concat(s1_si, s2_si);
		s_ni.s = "";
		type_c_ni.c = ' ';
		ii_data_l hit_data_n = new ii_data_l();
		ii_zz_l pos_from_ni = new ii_zz_l();
		ii_zz_l pos_length_ni = new ii_zz_l();
		// A value of -1 in pos_from_ni means no bracket slice was given, and the slice step at the
		// end is skipped. pos_length_ni stays -1 when the bracket holds no length part.
		pos_from_ni.i = -1;
		pos_length_ni.i = -1;
		// pos_mode is 1 by default and becomes 0 only when the bracket separates the start and the
		// length with ";;" instead of ";".
		int pos_mode = 1;
		string result_s = "";
		string suffix_s = "";
		string key_s;
		ii_zz_l scan_ni = new ii_zz_l();
		ii_zz_l word_ni = new ii_zz_l();
		ii_zz_l delim_ni = new ii_zz_l();
		hit_data_n = new ii_data_l();
		// dot_pos works as a selector for the & comparison forms. -5 means the column name is
		// passed through set_alias_column_name_s. 0 is later replaced by the index of the last
		// '.'. -9 drops the column part from the result entirely.
		int dot_pos = -5;
		string value_mode_s = "";
		string like_kind_s = "";
		string compare_s = "";
		string compare2_s = "";

		// An empty name resolves to an empty string and counts as success.
		if (z_n.equal_b(full_name_s, "")) {
			s_ni.s = "";
			return true;
		}
		// A name wrapped in single quotes is a literal, and doubled quotes inside it are
		// collapsed. For example, 'it''s' yields it's. The length test above 1 stops a lone quote
		// from counting as both delimiters.
		if (z_n.length(full_name_s) > 1 && '\'' == z_n.get_c(full_name_s, 0) && '\'' == z_n.get_c(full_name_s, z_n.length(full_name_s) - 1)) {
			s_ni.s = z_n.replace_s(z_n.substring_s(full_name_s, 1, z_n.length(full_name_s) - 2), "''", "'");
			return true;
		}

		// Names are matched in upper case. Literals detected below still use full_name_s, so their
		// case and spacing are kept.
		key_s = z_n.trim_s(z_n.upper_s(full_name_s));
		// The step values form an ordered state machine. 0 and step_bracket mean the name is still
		// unresolved. step_search sends it to the data lists. step_set_data and step_found take
		// the value from a lookup. step_number and step_text mark a computed value. step_result
		// applies the slice and the suffix. step_literal is above step_result, so a literal skips
		// every later stage, including slicing and '@' suffixes.
		int step_bracket = 1;
		int step_search = 2;
		int step_set_data = 3;
		int step_found = 4;
		int step_number = 5;
		int step_text = 6;
		int step_result = 7;
		int step_literal = 8;
		int step = 0;
		bool found_b;
		ii_zz_l edit_ni;
		int link_sw;
		int under_ix;
		int i;

		// A '[' at index 0 does not start a bracket, because the test is 0 < index. Such a name
		// goes through the literal and lookup paths unchanged.
		scan_ni.i = z_n.index(full_name_s, '[');
		if (0 < scan_ni.i) {
			key_s = z_n.upper_s(z_n.trim_s(z_n.substring_s(full_name_s, 0, scan_ni.i)));
			scan_ni.i++;
			// When only blanks come before '[', the whole text is used as the key again and the
			// bracket is not parsed.
			if (z_n.equal_b(key_s, "")) {
				key_s = z_n.trim_s(z_n.upper_s(full_name_s));
				scan_ni.i = 0;
			}
			else {
				// word_b reads from scan_ni up to ';' or ']' into word_ni and reports the
				// delimiter it stopped at in delim_ni. A false result ends the lookup with false.
				if (!z_n.word_b(word_ni, scan_ni, delim_ni, full_name_s, ";]", 1)) return false;
				if (';' == delim_ni.c) {
					while (z_n.length(full_name_s) > scan_ni.i && ' ' > z_n.get_c(full_name_s, scan_ni.i)) scan_ni.i++;
					if (z_n.length(full_name_s) > scan_ni.i && ';' == z_n.get_c(full_name_s, scan_ni.i)) {
						pos_mode = 0;
						scan_ni.i++;
					}
				}
				// compute_b turns the text before ';' or ']' into the start value, and a start of
				// 0 is rejected with an error. NAME[3;2] gives start 3 and length 2. NAME[3]
				// leaves the length at -1.
				if (!compute_b(pos_from_ni, word_ni.s)) return false;
				if (0 == pos_from_ni.i) {
					z_n.err_s = "bad (position) (" + word_ni.s + ") ";
					return false;
				}
				if (';' == delim_ni.c) {
					if (!z_n.word_b(word_ni, scan_ni, delim_ni, full_name_s, "]", 1)) return false;
					if (!compute_b(pos_length_ni, word_ni.s)) return false;
				}
				// step_bracket keeps the literal checks below from running on a name that carried
				// a bracket, and it still lets the dispatch loop resolve key_s.
				step = step_bracket;
			}
		}

		// Literal detection runs only when no bracket was parsed. It tries decimal first and then
		// double, and each conversion reports success through z_n.return_b. A numeric literal
		// comes back unchanged with type '-'.
		if (0 == step) {
			int hex_value = 0;
			z_n.to_decimal_d(full_name_s, '-', z_n.decimal_d(0), 0);
			if (z_n.return_b) {
				s_ni.s = full_name_s;
				type_c_ni.c = '-';
				step = step_literal;
			}
			else {
				z_n.to_double_o(full_name_s, 0d, 0);
				if (z_n.return_b) {
					s_ni.s = full_name_s;
					type_c_ni.c = '-';
					step = step_literal;
				}
				else {
					result_s = z_n.upper_s(full_name_s);
					// A 0X form of 3 to 6 characters builds one character from up to four hex
					// digits. Parsing stops at the first character for which z_n.hex gives -1. For
					// example, 0X41 gives 4*16+1 = 65, which is 'A'. The type stays ' '.
					if (z_n.starts_with_b(result_s, "0X") && 3 <= z_n.length(result_s) && 6 >= z_n.length(result_s)) {
						for (i = 2; z_n.length(result_s) > i; i++) {
							if (-1 == z_n.hex(z_n.get_c(result_s, i))) break;
							hex_value = hex_value * 16 + z_n.hex(z_n.get_c(result_s, i));
						}
						s_ni.s = z_n.to_string_s((char)hex_value);
						step = step_literal;
					}
				}
			}
		}

		// The loop runs at most once. Every path ends in a break or a return, so break is used
		// here to jump straight to the result cascade below.
		while (step <= step_bracket) {
			// Everything from the first '@' after index 0 becomes a suffix that is applied after
			// the value is found. For example, #NAME@LENGTH splits into #NAME and @LENGTH.
			// Starting the search at 1 keeps a leading '@' as the fix_a lookup prefix. Because the
			// bracket was cut off earlier, a suffix has to come before '[', as in
			// NAME@LENGTH[1;2].
			if (z_n.length(key_s) > 2 && -1 != (i = z_n.index(key_s, '@', 1))) {
				suffix_s = z_n.upper_s(z_n.substring_s(key_s, i));
				key_s = z_n.upper_s(z_n.substring_s(key_s, 0, i));
			}
			// Built-in names begin with '_'. A case that sets step_number makes the type '+' in
			// the cascade. step_text leaves the type as it is, so a case that sets its own type,
			// such as _COUNTER, keeps it.
			if (z_n.starts_with_b(key_s, "_")) {
				switch (key_s) {
				case "_": result_s = " "; step = step_text; break;
				case "_A": result_s = "@"; step = step_text; break;
				// An empty and_space_s gives an empty string. Otherwise the text is wrapped as "
				// AND(...)".
				case "_AND_SPACE": result_s = z_n.equal_b(and_space_s, "") ? "" : " AND(" + and_space_s + ")"; step = step_text; break;
				case "_ARG": result_s = arg_s; step = step_text; break;
				case "_C": result_s = z_mt_n.db_n.c_s; step = step_text; break;
				case "_CGI_INFO": result_s = z_n.cgi_info_s; step = step_text; break;
				case "_CGI_INFO_BEGIN": result_s = z_n.cgi_info_begin_s; step = step_text; break;
				case "_CGI_INFO_JOB": result_s = z_n.cgi_info_job_s; step = step_text; break;
				case "_CGI_INFO_END": result_s = z_n.cgi_info_end_s; step = step_text; break;
				case "_CHECK_TYPE": result_s = z_mt_n.db_n.CHECK_TYPE_S; step = step_text; break;
				case "_CHECK1_TYPE": result_s = z_mt_n.db_n.CHECK_TYPE_S; step = step_text; break;
				case "_CHECK2_TYPE1":
					result_s = string.Concat(z_n.CHECK2_TYPE1_CHAR_S, ",", z_n.CHECK2_TYPE1_NCHAR_S, ",", z_n.CHECK2_TYPE1_DECIMAL_S, ",", z_n.CHECK2_TYPE1_DATETIME_S, ",", z_n.CHECK2_TYPE1_FLOAT_S);
					step = step_text;
					break;
				case "_CHECK2_TYPE1_CHAR": result_s = z_n.CHECK2_TYPE1_CHAR_S; step = step_text; break;
				case "_CHECK2_TYPE1_NCHAR": result_s = z_n.CHECK2_TYPE1_NCHAR_S; step = step_text; break;
				case "_CHECK2_TYPE1_DECIMAL": result_s = z_n.CHECK2_TYPE1_DECIMAL_S; step = step_text; break;
				case "_CHECK2_TYPE1_FLOAT": result_s = z_n.CHECK2_TYPE1_FLOAT_S; step = step_text; break;
				case "_CHECK2_TYPE1_DATETIME": result_s = z_n.CHECK2_TYPE1_DATETIME_S; step = step_text; break;
				case "_CHECK2_TYPE1_INT": result_s = z_n.CHECK2_TYPE1_INT_S; step = step_text; break;
				case "_CHECK2_TYPE2_CHAR": result_s = z_n.CHECK2_TYPE2_CHAR_S; step = step_text; break;
				case "_CHECK2_TYPE2_NCHAR": result_s = z_n.CHECK2_TYPE2_NCHAR_S; step = step_text; break;
				case "_CHECK2_TYPE2_DECIMAL": result_s = z_n.CHECK2_TYPE2_DECIMAL_S; step = step_text; break;
				case "_C(":
				case "_CL": result_s = z_mt_n.db_n.cl_s; step = step_text; break;
				case "_CODE": result_s = code_s; step = step_text; break;
				case "_CODE39": result_s = code39_s; step = step_text; break;
				// _COMPUTER is the upper-cased machine name with '-' replaced by '_'.
				// _COMPUTER_NAME is only upper-cased.
				case "_COMPUTER": result_s = z_n.replace_s(z_n.upper_s(z_n.machine_name_s()), '-', '_'); step = step_text; break;
				case "_COMPUTER_NAME": result_s = z_n.upper_s(z_n.machine_name_s()); step = step_text; break;
				// The value and the type character come from the first entry of z_n.common_a. That
				// entry must exist and have a non-empty type1_s.
				case "_COUNTER":
					result_s = ((ii_data_l)z_n.get_n(z_n.common_a, 0)).data_s;
					type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(z_n.common_a, 0)).type1_s, 0);
					step = step_text;
					break;
				case "_C)":
				case "_CR": result_s = z_mt_n.db_n.cr_s; step = step_text; break;
				case "_CURSOR_BEGIN": result_s = z_mt_n.db_n.cursor_begin9_s; step = step_text; break;
				case "_CURSOR_CURSOR": result_s = z_mt_n.db_n.cursor_cursor_s; step = step_text; break;
				case "_CURSOR_END": result_s = z_mt_n.db_n.cursor_end0_s; step = step_text; break;
				case "_CURSOR_FETCH": result_s = z_mt_n.db_n.cursor_fetch_s; step = step_text; break;
				case "_CURSOR_LOOP": result_s = z_mt_n.db_n.cursor_loop_s; step = step_text; break;
				case "_CURSOR_START": result_s = z_mt_n.db_n.cursor_start_s; step = step_text; break;
				case "_CURSOR_STOP": result_s = z_mt_n.db_n.cursor_stop_s; step = step_text; break;
				case "_DATE": result_s = date_s; step = step_text; break;
				case "_DATE_GOOD": result_s = date_good_s; step = step_text; break;
				case "_DATETIME": result_s = date_time_s; step = step_text; break;
				case "_DATETIME_GOOD": result_s = date_time_good_s; step = step_text; break;
				case "_DIGIT11": result_s = digit11_s; step = step_text; break;
				case "_DB": result_s = "" + z_n.db_c; step = step_text; break;
				case "_DB_ERROR": result_s = z_n.db_error_s; step = step_text; break;
				case "_DB_HEADER":
					// When db_c is 'D', the header is only the first character of real_test_s.
					// Otherwise it is "I", a separator, system_s, a separator and that character,
					// where the separator is '_' for 'I' and user_sep_s for other values. For 'P'
					// the whole header is lower-cased.
					result_s = ('D' == z_n.db_c ? "" : "I" + ('I' == z_n.db_c ? "_" : z_mt_n.db_n.user_sep_s) + z_n.system_s + ('I' == z_n.db_c ? "_" : z_mt_n.db_n.user_sep_s)) + z_n.substring_s(z_n.real_test_s, 0, 1);
					if ('P' == z_n.db_c) result_s = z_n.lower_s(result_s);
					step = step_text;
					break;
				case "_DB_I_ERROR": result_s = z_n.db_i_error_s; step = step_text; break;
				case "_DB_SOFT": result_s = z_n.db_soft_s; step = step_text; break;
				case "_DRIVES": result_s = z_n.drives_s(); step = step_text; break;
				case "_E": result_s = z_mt_n.db_n.e_s; step = step_text; break;
				case "_EC": result_s = z_mt_n.db_n.ec_s; step = step_text; break;
				case "_EDIT": result_s = edit_s; step = step_text; break;
				case "_EDIT_ERROR": result_s = edit_error_s; step = step_text; break;
				case "_ENVIRONMENT": result_s = environment_s; step = step_text; break;
				case "_ERROR": result_s = z_n.err_s; step = step_text; break;
				case "_EXE_NAME": result_s = z_n.exe_name_s; step = step_text; break;
				case "_EXE_OPTION": result_s = z_n.exe_option_s; step = step_text; break;
				case "_EXE_PARAM": result_s = z_n.exe_param_s; step = step_text; break;
				case "_EXE_PATH": result_s = z_n.exe_path_s; step = step_text; break;
				// The _FIND_ family, _FOR and _FROM use step_number, so their type becomes '+'
				// even though _FOR and _FROM return database text.
				case "_FIND_CHAR": result_s = find_char_s; step = step_number; break;
				case "_FIND_CHAR_NOT": result_s = find_char_not_s; step = step_number; break;
				case "_FIND_CHAR_LAST": result_s = find_char_last_s; step = step_number; break;
				case "_FIND_CHAR_LAST_NOT": result_s = find_char_last_not_s; step = step_number; break;
				case "_FIND_COUNT": result_s = find_count_s; step = step_number; break;
				case "_FIND_REPEAT": result_s = find_repeat_s; step = step_number; break;
				case "_FIND_STRING": result_s = find_string_s; step = step_number; break;
				case "_FIND_STRING_NOT": result_s = find_string_not_s; step = step_number; break;
				case "_FIND_STRING_LAST": result_s = find_string_last_s; step = step_number; break;
				case "_FIND_STRING_LAST_NOT": result_s = find_string_last_not_s; step = step_number; break;
				case "_FOR": result_s = z_mt_n.db_n.for_s; step = step_number; break;
				case "_FROM": result_s = z_mt_n.db_n.from_s; step = step_number; break;
				case "_PART": result_s = z_n.part_s; step = step_text; break;
				case "_SETUP": result_s = z_n.setup_s; step = step_text; break;
				case "_SPACE": result_s = space_s; step = step_text; break;
				case "_SPACE_ERASE": result_s = space_erase_s; step = step_text; break;
				case "_SQL": result_s = z_n.sql_s; step = step_text; break;
				case "_SQL_FILE": result_s = z_n.job_s + z_n.hh_s + z_n.mm_s; step = step_text; break;
				case "_SQL_FILE_COUNT": result_s = "" + file_record_cnt; step = step_number; break;
				case "_SQL_FILE_COLUMN": result_s = "" + file_column_cnt; step = step_number; break;
				case "_SQL_OLD": result_s = z_n.sql_old_s; step = step_text; break;
				case "_FRAMEWORK": result_s = "" + z_n.FRAMEWORK_C; step = step_text; break;
				case "_FROM_WORK": result_s = ""; step = step_number; break;
				case "_FROM_COUNT": result_s = "" + z_n.count(join_a); step = step_number; break;
				// Each '*' in from_dual_s is replaced by system_s followed by the first character
				// of real_test_s.
				case "_FROM_DUAL": result_s = z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1)); step = step_text; break;
				case "_FULL_SIZE": result_s = full_size_s; step = step_text; break;
				case "_FUNC_BEGIN": result_s = z_mt_n.db_n.func_begin_s; step = step_text; break;
				case "_FUNC_END": result_s = z_mt_n.db_n.func_end_s; step = step_text; break;
				case "_FUNC_RETURNS": result_s = z_mt_n.db_n.func_returns_s; step = step_text; break;
				case "_HAVING": result_s = having_s; step = step_text; break;
				case "_HHMM": result_s = z_n.hh_s + z_n.mm_s; step = step_text; break;
				case "_ICHART":
				case "_IPRINT":
					// The file name is built from the key without its leading '_'. For example,
					// _IPRINT gives the bin path, then IPRINT, os_c, FRAMEWORK_C and ".EXE".
					result_s = z_n.get_bin_path_s() + z_n.substring_s(key_s, 1) + z_n.os_c + z_n.FRAMEWORK_C + ".EXE";
					step = step_text;
					break;
				case "_ICHART2":
				case "_IPRINT2": result_s = ""; step = step_text; break;
				case "_INP_OUT": result_s = z_n.inp_out_s; step = step_text; break;
				case "_INSTANCE": result_s = z_n.instance_s; step = step_text; break;
				case "_I": result_s = z_n.get_bin_path_s(); step = step_text; break;
				case "_IDB_L": result_s = z_n.lower_s("I_" + z_n.system_s + "_" + z_n.real_test_s); step = step_text; break;
				case "_IV": result_s = z_n.iv_s; step = step_text; break;
				case "_JAN": result_s = jan_s; step = step_text; break;
				case "_JOB": result_s = z_n.job_s; step = step_text; break;
				case "_JOB_CGI": result_s = z_n.job_cgi_s; step = step_text; break;
				case "_JOB_NAME": result_s = z_n.job_name_s; step = step_text; break;
				case "_JOB_PERMISSION": result_s = job_permission_s; step = step_text; break;
				case "_SQL_PERMISSION": result_s = sql_permission_s; step = step_text; break;
				case "_L": result_s = "{"; step = step_text; break;
				case "_LANG": result_s = z_n.lang_s; step = step_text; break;
				case "_LANG_SYSTEM": result_s = z_n.lang_system_s; step = step_text; break;
				case "_LOCK1": result_s = z_mt_n.db_n.lock1_s; step = step_text; break;
				case "_LOCK2": result_s = z_mt_n.db_n.lock2_s; step = step_text; break;
				case "_LOGIN_ID": result_s = login_id_s; step = step_text; break;
				case "_LOGIN_ID_ADMIN": result_s = z_mt_n.db_n.admin_s; step = step_text; break;
				case "_LOWER": result_s = lower_s; step = step_text; break;
				case "_M":
				case "_MM":
				// These cases differ only in what they pass to _pmx_s. _M, _MM and _MX use
				// real_test_s and no third part. The _REAL and _TEST variants pass four characters
				// cut from the key: substring(3,4) of _M_TEST is TEST, and substring(4,4) of
				// _MM_REAL is REAL.
				case "_MX": result_s = _pmx_s(key_s, z_n.real_test_s, "", job_permission_s); step = step_text; break;
				case "_M_REAL":
				case "_M_TEST": result_s = _pmx_s(key_s, z_n.substring_s(key_s, 3, 4), "", job_permission_s); step = step_text; break;
				case "_MM_REAL":
				case "_MM_TEST": result_s = _pmx_s(key_s, z_n.substring_s(key_s, 4, 4), "", job_permission_s); step = step_text; break;
				case "_MENU_KIND": result_s = z_n.menu_kind_s; step = step_text; break;
				case "_MENU_PERMISSION": result_s = z_n.menu_permission_s; step = step_text; break;
				case "_MENU_SECURITY": result_s = z_n.menu_security_s; step = step_text; break;
				case "_N": result_s = z_mt_n.db_n.n_s; step = step_text; break;
				case "_NEXT": result_s = next_s; step = step_text; break;
				case "_NEW_LINE": result_s = z_n.new_line_s(); step = step_text; break;
				case "_NOW_DATE": result_s = z_mt_n.db_n.now_date_s; step = step_text; break;
				case "_NOW0": result_s = z_mt_n.db_n.now0_s; step = step_text; break;
				case "_NOW8": result_s = z_mt_n.db_n.now8_s; step = step_text; break;
				case "_NOW17": result_s = z_mt_n.db_n.now17_s; step = step_text; break;
				case "_O": result_s = o_o_s; step = step_text; break;
				case "_O_INSERT":
				case "_O_INSERT2":
				case "_O_UPDATE_ADD":
				case "_O_UPDATE_ADD2":
				case "_O_UPDATE_CHANGE":
				case "_O_UPDATE_CHANGE2": result_s = o_insert_update_s(key_s); step = step_text; break;
				case "_O_DATA": result_s = z_mt_n.db_n.o_data_s; step = step_text; break;
				case "_O_DATA_SQL": result_s = z_mt_n.db_n.o_data_sql_s; step = step_text; break;
				case "_O_DEFAULT": result_s = z_mt_n.db_n.o_default_s; step = step_text; break;
				case "_O_ELSE": result_s = z_mt_n.db_n.o_end_s + "  ELSE BEGIN "; step = step_text; break;
				case "_O_END": result_s = z_mt_n.db_n.o_end_s; step = step_text; break;
				case "_O_END_IF": result_s = z_mt_n.db_n.o_end_if_s; step = step_text; break;
				case "_O_EQUAL": result_s = z_mt_n.db_n.o_equal_s; step = step_text; break;
				case "_O_FD": result_s = z_mt_n.db_n.o_fd_s; step = step_text; break;
				case "_O_FROM": result_s = z_mt_n.db_n.o_from_s; step = step_text; break;
				case "_O_FS": result_s = z_mt_n.db_n.o_fs_s; step = step_text; break;
				case "_O_IF": result_s = z_mt_n.db_n.o_if_s; step = step_text; break;
				case "_O_IF_END": result_s = z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s; step = step_text; break;
				case "_O_IN1": result_s = z_mt_n.db_n.o_in1_s; step = step_text; break;
				case "_O_IN2": result_s = z_mt_n.db_n.o_in2_s; step = step_text; break;
				case "_O_INTO": result_s = o_into_s; step = step_text; break;
				case "_O_NEW": result_s = z_mt_n.db_n.o_new_s; step = step_text; break;
				case "_O_OLD": result_s = z_mt_n.db_n.o_old_s; step = step_text; break;
				case "_O_DECLARE": result_s = z_mt_n.db_n.o_declare_s; step = step_text; break;
				case "_O_SET": result_s = z_mt_n.db_n.o_set_s; step = step_text; break;
				case "_O_SQL": result_s = o_sql_s; step = step_text; break;
				case "_O_THEN": result_s = z_mt_n.db_n.o_then_s; step = step_text; break;
				case "_O_WD": result_s = z_mt_n.db_n.o_wd_s; step = step_text; break;
				case "_O_WHERE": result_s = o_where_s + " AND Z_CANCEL=' '"; step = step_text; break;
				case "_O_WHERE2": result_s = o_where_s; step = step_text; break;
				case "_O_WS": result_s = z_mt_n.db_n.o_ws_s; step = step_text; break;
				case "_OBJECT_AS": result_s = z_mt_n.db_n.object_as_s; step = step_text; break;
				case "_OBJECT_BEGIN": result_s = z_mt_n.db_n.object_begin_s; step = step_text; break;
				case "_OBJECT_END": result_s = z_mt_n.db_n.object_end_s; step = step_text; break;
				case "_OBJECT_MAIN": result_s = z_mt_n.db_n.object_main_s; step = step_text; break;
				// When order_count is 0, the count is one less than the number of data_a entries.
				// This matches the other numbered forms, which address data_a from index 1.
				case "_ORDER_COUNT": result_s = "" + (0 == order_count ? z_n.count(data_a) - 1 : order_count); step = step_number; break;
				case "_OS": result_s = "" + z_n.os_c; step = step_text; break;
				case "_OS_DRIVE": result_s = z_n.os_drive_s; step = step_text; break;
				case "_OS_VERSION": result_s = z_n.os_ver_s; step = step_text; break;
				case "_P": result_s = z_n.dir_s; step = step_text; break;
				case "_PASS_DAY": result_s = z_n.equal_b(z_mt_n.pass_date_s, "") ? "" : z_n.substring_s(z_mt_n.pass_date_s, 6, 2); step = step_text; break;
				case "_PASSWORD": result_s = z_n.password_s; step = step_text; break;
				case "_PASSWORD64_CHECK": result_s = z_n.password64_check_s; step = step_text; break;
				case "_PASSWORD_LINK": result_s = z_n.password_s; step = step_text; break;
				case "_PAGE_SW": result_s = z_n.page_sw_s; step = step_text; break;
				case "_PATH": result_s = z_n.get_tmp_path_s(""); step = step_text; break;
				case "_PERMISSION":
					// The person and security values are refused with "not ready" until
					// sw_security_b is set. The same guard appears in _PERSON, _SECURITY,
					// _PERSON_NAME and _PERSON_ADMIN.
					if (!sw_security_b) {
						z_n.err_s = "not ready (" + key_s + ")";
						return false;
					}
					result_s = z_n.person_permission_s;
					step = step_text;
					break;
				case "_PERSON":
					if (!sw_security_b) {
						z_n.err_s = "not ready (" + key_s + ")";
						return false;
					}
					result_s = z_n.person_s;
					step = step_text;
					break;
				case "_SECURITY":
					if (!sw_security_b) {
						z_n.err_s = "not ready (" + key_s + ")";
						return false;
					}
					result_s = z_n.person_security_s;
					step = step_text;
					break;
				case "_PERSON_NAME":
					if (!sw_security_b) {
						z_n.err_s = "not ready (" + key_s + ")";
						return false;
					}
					result_s = z_n.person_name_s;
					step = step_text;
					break;
				case "_PROC": result_s = z_mt_n.db_n.proc_s; step = step_text; break;
				case "_PROC_L": result_s = z_mt_n.db_n.proc_l_s; step = step_text; break;
				case "_PROC_R": result_s = z_mt_n.db_n.proc_r_s; step = step_text; break;
				case "_PROGRAM_COUNT": result_s = "" + sql_record_cnt_ix[3]; step = step_number; break;
				case "_PROGRAM_NO": result_s = "" + z_n.count(z_mt_n.program_list_n.a); step = step_number; break;
				case "_Q": result_s = "?"; step = step_text; break;
				case "_R": result_s = "}"; step = step_text; break;
				// random_i is passed to z_mt_n.random_s, and the result is typed as a number.
				case "_RANDOM": result_s = z_mt_n.random_s(random_i); step = step_number; break;
				case "_READ1_DATA": result_s = read_nx[0].data_s; step = step_text; break;
				case "_READ2_DATA": result_s = read_nx[1].data_s; step = step_text; break;
				case "_REAL_TEST": result_s = z_n.real_test_s; step = step_text; break;
				case "_REAL_TEST_L": result_s = z_n.lower_s(z_n.real_test_s); step = step_text; break;
				case "_RECEIVE_LANG": result_s = z_n.receive_lang_s; step = step_text; break;
				case "_RECEIVE_SYSTEM": result_s = z_n.receive_system_s; step = step_text; break;
				case "_RECEIVE_JOB": result_s = z_n.receive_job_s; step = step_text; break;
				case "_RECEIVE_PERSON": result_s = z_n.receive_person_s; step = step_text; break;
				case "_RECEIVE_COMPUTER_NAME": result_s = z_n.receive_computer_name_s; step = step_text; break;
				case "_RECEIVE": result_s = z_n.receive_s; step = step_text; break;
				case "_RECEIVE_SW": result_s = z_n.receive_sw_s; step = step_text; break;
				case "_REGISTRY": result_s = z_n.registry_s; step = step_text; break;
				case "_REPEAT": result_s = z_mt_n.db_n.repeat_s; step = step_text; break;
				case "_S": result_s = "#"; step = step_text; break;
				case "_PERSON_ADMIN":
					if (!sw_security_b) {
						z_n.err_s = "not ready (" + key_s + ")";
						return false;
					}
					if ((z_n.equal_b(z_n.person_security_s, "PERSON", "ADMIN") && z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s)) || z_n.equal_b(z_n.person_security_s, "GUEST")) result_s = z_n.person_security_s;
					else result_s = "";
					step = step_number;
					break;
				case "_SERVER": result_s = z_n.replace_s(z_n.server_name_s, '-', '_'); step = step_text; break;
				case "_SERVER_NAME": result_s = z_n.server_name_s; step = step_text; break;
				case "_SET": result_s = z_n.set_s; step = step_text; break;
				case "_SET1": result_s = z_mt_n.db_n.set1_s ?? ""; step = step_text; break;
				case "_SET2": result_s = z_mt_n.db_n.set2_s ?? ""; step = step_text; break;
				case "_SPLIT_COUNT": result_s = "" + z_n.split_count; step = step_number; break;
				case "_SQL_1_UPDATE": result_s = "" + z_n.db_record_cnt; step = step_number; break;
				case "_SQL_CHAR_SET": result_s = z_mt_n.db_n.sql_char_set_s; step = step_text; break;
				case "_SQL_COUNT": result_s = "" + sql_record_cnt_ix[0]; step = step_number; break;
				case "_SQL_COUNT_123": result_s = "" + z_n.sql_count_123; step = step_number; break;
				case "_SQL_COLUMN": result_s = "" + sql_column_cnt_ix[0]; step = step_number; break;
				case "_SQL_DATETIME": result_s = z_mt_n.db_n.sql_date_time_s; step = step_text; break;
				case "_SQL_LENGTH": result_s = z_mt_n.db_n.sql_length_s; step = step_number; break;
				case "_SQL_NCHAR": result_s = z_mt_n.db_n.sql_nchar_s; step = step_text; break;
				case "_SQL_NULL": result_s = z_mt_n.db_n.sql_null_s; step = step_text; break;
				case "_SQL_NVARCHAR": result_s = z_mt_n.db_n.sql_nvarchar_s; step = step_text; break;
				case "_SQL_REPEAT_COUNT": result_s = "" + sql_record_cnt_ix[5]; step = step_number; break;
				case "_SQL_REPEAT_COLUMN": result_s = "" + sql_column_cnt_ix[5]; step = step_number; break;
				case "_SQL_SET_COUNT": result_s = "" + sql_record_cnt_ix[4]; step = step_number; break;
				case "_SQL_SET_COLUMN": result_s = "" + sql_column_cnt_ix[4]; step = step_number; break;
				case "_SQL_VARCHAR": result_s = z_mt_n.db_n.sql_varchar_s; step = step_text; break;
				case "_SQL1_COUNT": result_s = "" + sql_record_cnt_ix[1]; step = step_number; break;
				case "_SQL1_COLUMN": result_s = "" + sql_column_cnt_ix[1]; step = step_number; break;
				case "_SQL2_COUNT": result_s = "" + sql_record_cnt_ix[2]; step = step_number; break;
				case "_SQL2_COLUMN": result_s = "" + sql_column_cnt_ix[2]; step = step_number; break;
				// _START reads data_a entry 0, the one index that the numbered forms below
				// exclude.
				case "_START": result_s = ((ii_data_l)z_n.get_n(data_a, 0)).data_s; step = step_text; break;
				case "_STRING_0_9": result_s = "0123456789"; step = step_text; break;
				case "_STRING_A_Z": result_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; step = step_text; break;
				case "_SUBSTR": result_s = z_mt_n.db_n.substr_s; step = step_text; break;
				case "_SYSTEM": result_s = z_n.system_s; step = step_text; break;
				case "_SYSTEM_L": result_s = z_n.lower_s(z_n.system_s); step = step_text; break;
				case "_SYSTEM_NAME": result_s = z_n.system_name_s; step = step_text; break;
				case "_T": result_s = table_alias_s; step = step_text; break;
				case "_TILDE": result_s = "~"; step = step_text; break;
				case "_TT": result_s = "~~"; step = step_text; break;
				case "_TABLE":
					// An empty table_s is an error. Otherwise the table text is expanded through
					// z_mt_n.edit_b before it is returned.
					if (z_n.equal_b(table_s, "")) return set_data_err_b(s2_si);
					z_mt_n.edit_b(word_ni, table_s);
					result_s = word_ni.s;
					step = step_text;
					break;
				case "_TIMEOUT_CONNECT": result_s = "" + z_n.timeout_connect; step = step_number; break;
				case "_TIMEOUT_SQL": result_s = "" + z_n.timeout_sql; step = step_number; break;
				case "_TMP": result_s = z_n.get_tmp_path_s(z_n.dir_s) ?? ""; step = step_text; break;
				case "_TODAY": result_s = z_mt_n.sql_n.sql_date_s(); step = step_text; break;
				case "_TODAY_CLIENT": result_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 8); step = step_text; break;
				case "_TODAY_TIME": result_s = z_mt_n.sql_n.sql_time_s(); step = step_text; break;
				case "_TODAY_TIME_CLIENT": result_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 17); step = step_text; break;
				case "_TRIM": result_s = z_n.trim_trim_s; step = step_text; break;
				case "_UPPER": result_s = upper_s; step = step_text; break;
				case "_URL": result_s = url_s; step = step_text; break;
				case "_USER": result_s = z_n.user_name_s(); step = step_text; break;
				case "_USER_DOMAIN": result_s = System.Environment.UserDomainName; step = step_text; break;
				case "_UTF8_GET": result_s = z_n.to_string_s(z_mt_n.db_n.utf8_get); step = step_number; break;
				case "_UTF8_SET": result_s = z_n.to_string_s(z_mt_n.db_n.utf8_set); step = step_number; break;
				case "_VERSION1": result_s = "" + ii_version_l.VERSION1; step = step_number; break;
				case "_VERSION2": result_s = "" + ii_version_l.VERSION2; step = step_number; break;
				case "_W":
				case "_WW":
				case "_WX": result_s = _pmx_s(key_s, z_n.real_test_s, z_n.inp_out_s, job_permission_s); step = step_text; break;
				case "_W_I":
				case "_W_INP":
				case "_W_O":
				// This call passes its first two arguments in the same order as the sibling _W
				// cases.
				case "_W_OUT": result_s = _pmx_s(key_s, z_n.real_test_s, z_n.substring_s(key_s, 3, 1), job_permission_s); step = step_text; break;
				case "_W_REAL":
				// substring(3,4) of _W_REAL or _W_TEST picks the four letters after "_W_", and the
				// third _pmx_s argument falls back to z_n.inp_out_s.
				case "_W_TEST": result_s = _pmx_s(key_s, z_n.substring_s(key_s, 3, 4), z_n.inp_out_s, job_permission_s); step = step_text; break;
				case "_W_REAL_I":
				case "_W_REAL_INP":
				case "_W_REAL_O":
				case "_W_REAL_OUT":
				case "_W_TEST_I":
				case "_W_TEST_INP":
				case "_W_TEST_O":
				// For these keys, substring(3,4) takes the REAL or TEST part and substring(8,1)
				// takes its first letter after the next '_'. For example, _W_TEST_OUT gives TEST
				// and O, so _INP and _I pass the same character.
				case "_W_TEST_OUT": result_s = _pmx_s(key_s, z_n.substring_s(key_s, 3, 4), z_n.substring_s(key_s, 8, 1), job_permission_s); step = step_text; break;
				case "_WW_I":
				case "_WW_INP":
				case "_WW_O":
				case "_WW_OUT": result_s = _pmx_s(key_s, z_n.real_test_s, z_n.substring_s(key_s, 4, 1), job_permission_s); step = step_text; break;
				case "_WW_REAL":
				case "_WW_TEST": result_s = _pmx_s(key_s, z_n.substring_s(key_s, 4, 4), z_n.inp_out_s, job_permission_s); step = step_text; break;
				case "_WW_REAL_I":
				case "_WW_REAL_INP":
				case "_WW_REAL_O":
				case "_WW_REAL_OUT":
				case "_WW_TEST_I":
				case "_WW_TEST_INP":
				case "_WW_TEST_O":
				case "_WW_TEST_OUT": result_s = _pmx_s(key_s, z_n.substring_s(key_s, 4, 4), z_n.substring_s(key_s, 9, 1), job_permission_s); step = step_text; break;
				// Returns the current joining word and then switches it to "AND". After _WHERE##
				// or _WHERE1 set it to "WHERE", the first use yields WHERE and later uses yield
				// AND.
				case "_WHERE_AND":
					result_s = where_and_s;
					where_and_s = "AND";
					step = step_text;
					break;
				case "_WINDOW": result_s = z_mt_n.window_s; step = step_text; break;
				case "_WMI": result_s = wmi_s; step = step_text; break;
				case "_WORK": result_s = z_mt_n.work_s(); step = step_text; break;
				case "_WORK_TABLE": result_s = z_mt_n.work_table_s(); step = step_text; break;
				case "_X": result_s = z_n.x_s; step = step_text; break;
				case "_YEN": result_s = "\\"; step = step_text; break;
				case "_Z_ALL_NAME": result_s = z_mt_n.z_all_name_s(""); step = step_text; break;
				case "_Z_ALL_NAME_VALUE": result_s = z_mt_n.z_all_name_s("'"); step = step_text; break;
				case "_Z_CREATE": result_s = z_mt_n.z_create_s(); step = step_text; break;
				case "_Z_INSERT_NAME": result_s = z_mt_n.z_insert_name_s(); step = step_text; break;
				case "_Z_INSERT_VALUE": result_s = z_mt_n.z_insert_value_s(); step = step_text; break;
				case "_Z_UPDATE_ADD": result_s = z_mt_n.z_update_s("ADD", "", ""); step = step_text; break;
				case "_Z_UPDATE_CANCEL": result_s = z_mt_n.z_update_s("CANCEL", "", ""); step = step_text; break;
				case "_Z_UPDATE_CHANGE": result_s = z_mt_n.z_update_s("CHANGE", "", ""); step = step_text; break;
				default:
					// Keys that end in ')' are treated as function forms. The prefix fixes how
					// many characters to strip, the minimum argument count, the date handling and
					// whether the insert and update builder is used. An unknown prefix breaks out
					// of the switch with step unchanged, so the key falls through to the pattern
					// checks after it.
					if (z_n.ends_with_b(key_s, ")")) {
						int prefix_len = 0;
						int date_mode = 0;
						int param_count = 1;
						int insert_update_sw = 0;
						// Negative param_count values (-1 for _O_IF, -2 for _O_SET, -5 for _O_SQL)
						// select the alias-rewriting path. date_mode -1 marks _CONTINUE, and
						// date_mode 1 sends the first argument through func_date_s.
						if (z_n.starts_with_b(key_s, "_CONCAT(")) { prefix_len = 8; param_count = 2; }
						else if (z_n.starts_with_b(key_s, "_CONTINUE(")) { prefix_len = 10; date_mode = -1; }
						else if (z_n.starts_with_b(key_s, "_DATE(")) { prefix_len = 6; date_mode = 1; }
						else if (z_n.starts_with_b(key_s, "_DAY_CHAR(")) { prefix_len = 10; param_count = 2; }
						else if (z_n.starts_with_b(key_s, "_DAY_DATE(")) { prefix_len = 10; param_count = 2; date_mode = 1; }
						else if (z_n.starts_with_b(key_s, "_FIND(")) { prefix_len = 6; param_count = 2; }
						else if (z_n.starts_with_b(key_s, "_FUNC(")) { prefix_len = 6; }
						else if (z_n.starts_with_b(key_s, "_L(")) { prefix_len = 3; }
						else if (z_n.starts_with_b(key_s, "_P(")) { prefix_len = 3; }
						else if (z_n.starts_with_b(key_s, "_R(")) { prefix_len = 3; param_count = 3; }
						else if (z_n.starts_with_b(key_s, "_INPUT(")) { prefix_len = 7; param_count = 3; }
						else if (z_n.starts_with_b(key_s, "_MOD(")) { prefix_len = 5; }
						else if (z_n.starts_with_b(key_s, "_O_IF(")) { prefix_len = 6; param_count = -1; }
						else if (z_n.starts_with_b(key_s, "_O_INSERT(")) { prefix_len = 10; param_count = 1; insert_update_sw = 1; }
						else if (z_n.starts_with_b(key_s, "_O_INSERT2(")) { prefix_len = 11; param_count = 1; insert_update_sw = 1; }
						else if (z_n.starts_with_b(key_s, "_O_INTO(")) { prefix_len = 8; param_count = 2; }
						else if (z_n.starts_with_b(key_s, "_O_SET(")) { prefix_len = 7; param_count = -2; }
						else if (z_n.starts_with_b(key_s, "_O_SQL(")) { prefix_len = 7; param_count = -5; }
						else if (z_n.starts_with_b(key_s, "_O_UPDATE_ADD(")) { prefix_len = 14; param_count = 1; insert_update_sw = 1; }
						else if (z_n.starts_with_b(key_s, "_O_UPDATE_ADD2(")) { prefix_len = 15; param_count = 1; insert_update_sw = 1; }
						else if (z_n.starts_with_b(key_s, "_O_UPDATE_CHANGE(")) { prefix_len = 17; param_count = 1; insert_update_sw = 1; }
						else if (z_n.starts_with_b(key_s, "_O_UPDATE_CHANGE2(")) { prefix_len = 18; param_count = 1; insert_update_sw = 1; }
						else if (z_n.starts_with_b(key_s, "_SUBSTR(")) { prefix_len = 8; param_count = 3; }
						else if (z_n.starts_with_b(key_s, "_TRUNC(")) { prefix_len = 7; param_count = 2; }
						else if (z_n.starts_with_b(key_s, "_WEEK_CHAR(")) { prefix_len = 11; }
						else if (z_n.starts_with_b(key_s, "_WEEK_DATE(")) { prefix_len = 11; date_mode = 1; }
						else break;

						// args_s is the text between the prefix and the final ')'. For example,
						// _SUBSTR(A;1;2) gives A;1;2.
						string args_s = z_n.substring_s(key_s, prefix_len, z_n.length(key_s) - prefix_len - 1);
						// _L and _P return their argument directly, without splitting it. _L(ABC)
						// gives abc, and _P(ABC) gives Abc. _R( has the same prefix length and
						// goes on to the split path.
						if (3 == prefix_len) {
							if (z_n.starts_with_b(key_s, "_L(")) {
								result_s = z_n.lower_s(args_s);
								step = step_text;
								break;
							}
							if (z_n.starts_with_b(key_s, "_P(")) {
								result_s = z_n.upper_s(z_n.substring_s(args_s, 0, 1)) + z_n.lower_s(z_n.substring_s(args_s, 1));
								step = step_text;
								break;
							}
						}
						ii_zz_l sub_type_ni;
						// An argument written as (NAME), with no ';' and no blank inside, is first
						// resolved as a data name, and its value replaces the argument text. A
						// lookup failure turns into a "not found" error.
						if (z_n.starts_with_b(args_s, "(") && z_n.ends_with_b(args_s, ")") && -1 == z_n.index(args_s, ';') && -1 == z_n.index(args_s, ' ')) {
							ii_zz_l sub_ni = new ii_zz_l();
							sub_type_ni = new ii_zz_l();
							if (get_data_b(sub_ni, sub_type_ni, z_n.substring_s(args_s, 1, z_n.length(args_s) - 2))) args_s = sub_ni.s;
							else {
								z_n.err_s = string.Concat("not found (data name) ", args_s, " (", key_s, ")");
								return false;
							}
						}
						// _CONTINUE(...) produces nothing and stores its text in continue_s. The
						// next function form prepends that text and clears it. For example,
						// _CONTINUE(A;B) followed by _CONCAT(C) yields the arguments A;BC.
						if (-1 == date_mode) {
							continue_s += args_s;
							result_s = "";
							step = step_text;
						}
						else {
							args_s = continue_s + args_s;
							continue_s = "";
							int ix;
							string alias_prefix_s;
							// The alias-rewriting path does not split on ';'. It scans for a C.,
							// F. or W. prefix that stands at the start of the text or right after
							// one of the separator characters.
							if (param_count < 0) {
								string last_word_s = "";
								string built_s = "";
								alias_prefix_s = "";
								string separators_s = " ()+-*/%=<>!,;:";
								int copy_from = 0;
								int dot_skip = 0;
								// _O_SQL clears o_sql_s first, so afterwards it holds only this
								// call's text with a leading blank. _O_SET also turns each "(=)"
								// into o_from_s before scanning.
								if (-5 == param_count) o_sql_s = "";
								if (-2 == param_count) args_s = z_n.replace_s(args_s, "(=)", z_mt_n.db_n.o_from_s);
								for (ix = 1; ix < z_n.length(args_s); ix++) {
									if ('.' != z_n.get_c(args_s, ix)) continue;
									dot_skip = 0;
									alias_prefix_s = "";
									// The loop starts at index 1 because the prefix letter sits
									// before the dot, and dot_skip is set to 1 only for a valid
									// prefix. A dot after any other letter, or one not preceded by
									// a separator, is copied as it stands.
									if (!(z_n.equal_b(z_n.to_upper_c(z_n.get_c(args_s, ix - 1)), 'C', 'F', 'W') && (1 == ix || -1 != z_n.index(separators_s, z_n.get_c(args_s, ix - 2))))) continue;
									dot_skip = 1;
									// F. becomes o_fd_s and W. becomes o_wd_s, except for _O_SQL
									// (-5), which uses o_fs_s and o_ws_s. C. gets an empty prefix,
									// so it is simply removed.
									if ('F' == z_n.to_upper_c(z_n.get_c(args_s, ix - 1))) alias_prefix_s = -5 < param_count ? z_mt_n.db_n.o_fd_s : z_mt_n.db_n.o_fs_s;
									else if ('W' == z_n.to_upper_c(z_n.get_c(args_s, ix - 1))) alias_prefix_s = -5 < param_count ? z_mt_n.db_n.o_wd_s : z_mt_n.db_n.o_ws_s;
									// The letter before the dot is left out of the copied text,
									// and copy_from then moves past the dot.
									built_s = built_s + z_n.substring_s(args_s, copy_from, ix - dot_skip - copy_from) + alias_prefix_s;
									copy_from = ix + 1;
									// A prefix with nothing after it reuses the word that followed
									// the previous prefix. For example, _O_SET(F.X=W.) builds
									// o_fd_s X = o_wd_s X. The word itself is copied later with
									// the rest of the text from copy_from.
									if (ix + 1 == z_n.length(args_s) || -1 != z_n.index(separators_s, z_n.get_c(args_s, ix + 1))) built_s += last_word_s;
									else {
										int end_ix;
										for (end_ix = copy_from; end_ix < z_n.length(args_s); end_ix++) {
											if (-1 != z_n.index(separators_s, z_n.get_c(args_s, end_ix))) break;
										}
										last_word_s = z_n.substring_s(args_s, copy_from, end_ix - copy_from);
									}
								}
								built_s += z_n.substring_s(args_s, copy_from);
								// _O_IF wraps the rewritten text as o_if_s ... o_then_s " BEGIN",
								// and _O_SET produces o_set_s ... ";". _O_SQL returns the text as
								// it is and appends it to o_sql_s.
								if (-1 == param_count) result_s = z_mt_n.db_n.o_if_s + built_s + z_mt_n.db_n.o_then_s + " BEGIN";
								else if (-2 == param_count) result_s = z_mt_n.db_n.o_set_s + built_s + ";";
								else {
									result_s = built_s;
									o_sql_s = o_sql_s + " " + built_s;
								}
								step = step_text;
							}
							else {
								// Arguments are split on ';', and fewer than param_count parts is
								// an error. Extra parts are kept: _FUNC and _CONCAT use all of
								// them, and _O_INTO reads them in pairs.
								string[] parts_sx = z_n.split_sx(args_s, ';');
								int part_count = z_n.count(parts_sx);
								if (part_count < param_count) {
									z_n.err_s = "under (parameter count) (" + part_count + "<" + param_count + ")(" + key_s + ")";
									return false;
								}
								string[] values_sx = new string[part_count];
								for (ix = 0; ix < part_count; ix++) {
									parts_sx[ix] = z_n.trim_s(parts_sx[ix]);
									// A part in parentheses or double quotes is resolved as a data
									// name. A double-quoted part is then escaped with sql_string_s
									// and wrapped in single quotes as an SQL string.
									if ((z_n.starts_with_b(parts_sx[ix], "(") && z_n.ends_with_b(parts_sx[ix], ")")) || (z_n.starts_with_b(parts_sx[ix], "\"") && z_n.ends_with_b(parts_sx[ix], "\""))) {
										ii_zz_l part_ni = new ii_zz_l();
										sub_type_ni = new ii_zz_l();
										if (get_data_b(part_ni, sub_type_ni, z_n.substring_s(parts_sx[ix], 1, z_n.length(parts_sx[ix]) - 2))) values_sx[ix] = part_ni.s;
										else {
											z_n.err_s = string.Concat("not found (data name) ", parts_sx[ix], " (", key_s, ")");
											return false;
										}
										if (z_n.starts_with_b(parts_sx[ix], "\"") && z_n.ends_with_b(parts_sx[ix], "\"")) values_sx[ix] = "'" + z_mt_n.sql_string_s(values_sx[ix]) + "'";
									}
									else values_sx[ix] = parts_sx[ix];
									// A part that starts with '.' gets table_alias_s in front, so
									// .QTY becomes the alias followed by .QTY. _R( is left out
									// because its arguments are plain replacement text.
									if (!z_n.starts_with_b(key_s, "_R(") && z_n.starts_with_b(values_sx[ix], ".")) values_sx[ix] = table_alias_s + values_sx[ix];
								}
								// The insert and update forms hand their values over in the
								// o_insert_update_sx field. The name passed on is the key without
								// its '('. For example, _O_INSERT2(A) passes _O_INSERT2, the same
								// name as the bare built-in.
								if (0 != insert_update_sw) {
									o_insert_update_sx = values_sx;
									result_s = o_insert_update_s(z_n.substring_s(key_s, 0, prefix_len - 1));
									step = step_text;
								}
								else {
									// A prefix length of 3 can only be _R here, because _L and _P
									// returned earlier. _R(TEXT;A;B) replaces A with B in TEXT. A
									// length of 5 is _MOD, wrapped in the mod1 to mod3 pieces.
									if (3 == prefix_len) result_s = z_n.replace_s(values_sx[0], values_sx[1], values_sx[2]);
									else if (5 == prefix_len) result_s = z_mt_n.db_n.mod1_s + values_sx[0] + z_mt_n.db_n.mod2_s + values_sx[1] + z_mt_n.db_n.mod3_s;
									else if (6 == prefix_len) {
										if (0 == date_mode) {
											// _FUNC writes the first part as a function name and
											// joins the rest with commas. For example,
											// _FUNC(MAX;A;B) gives MAX(A,B).
											if (1 == param_count) {
												result_s = values_sx[0] + "(";
												for (ix = 1; ix < part_count; ix++) result_s = result_s + (1 == ix ? "" : ",") + values_sx[ix];
												result_s += ")";
											}
											else {
												// _FIND places its two arguments between find1_s,
												// find2_s and find3_s. They are swapped when db_c is
												// 'D', 'M' or 'P'.
												result_s = z_mt_n.db_n.find1_s + (!z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ? values_sx[0] : values_sx[1]) + z_mt_n.db_n.find2_s + (z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ? values_sx[0] : values_sx[1]) + z_mt_n.db_n.find3_s;
											}
										}
										else result_s = func_date_s(values_sx[0], 0);
									}
									else if (7 == prefix_len) {
										if (3 == param_count) {
											// _INPUT(NAME;10;Label) builds an HTML text input. The
											// label comes first, the field name is lower-cased,
											// the value is read from "#NAME", and size and
											// maxlength both come from the second part.
											result_s = string.Concat(values_sx[2], " <input type=\"text\" name=\"", z_n.lower_s(values_sx[0]), "\" value=\"", get_data_s("#" + values_sx[0]), "\" size=\"", values_sx[1], "\" maxlength=\"", values_sx[1], "\">");
										}
										else {
											// _TRUNC gives trunc_s(A,B), with ",1" added as a
											// third argument when db_c is 'M'.
											result_s = z_mt_n.db_n.trunc_s + "(" + values_sx[0] + "," + values_sx[1] + ('M' == z_n.db_c ? ",1" : "") + ")";
										}
									}
									else if (8 == prefix_len) {
										if (3 == param_count) {
											result_s = z_mt_n.db_n.substr_s + "(" + values_sx[0] + z_mt_n.db_n.from_s + values_sx[1] + z_mt_n.db_n.for_s + values_sx[2] + ")";
										}
										else if (z_n.starts_with_b(key_s, "_CONCAT(")) {
											// _CONCAT joins all parts with c_s between cl_s and
											// cr_s, so it accepts more than two.
											result_s = z_mt_n.db_n.cl_s + values_sx[0];
											for (ix = 1; ix < part_count; ix++) result_s = result_s + z_mt_n.db_n.c_s + values_sx[ix];
											result_s += z_mt_n.db_n.cr_s;
										}
										else {
											// _O_INTO reads the parts as pairs of name and value.
											// A W. or F. prefix on the name picks o_ws_s or
											// o_fs_s, and W. is the default. A missing or empty
											// value falls back to the name itself.
											o_into_s = "";
											result_s = "";
											for (ix = 0; ix < part_count; ix += 2) {
												alias_prefix_s = z_mt_n.db_n.o_ws_s;
												if (z_n.starts_with_b(z_n.upper_s(values_sx[ix]), "W.")) values_sx[ix] = z_n.substring_s(values_sx[ix], 2);
												else if (z_n.starts_with_b(z_n.upper_s(values_sx[ix]), "F.")) {
													values_sx[ix] = z_n.substring_s(values_sx[ix], 2);
													alias_prefix_s = z_mt_n.db_n.o_fs_s;
												}
												// For 'M', each pair is written as prefix name =
												// value. Other databases list only the values and
												// collect the names into o_into_s as INTO prefix
												// name, ...
												result_s = result_s + (z_n.equal_b(result_s, "") ? "" : ",") + ('M' == z_n.db_c ? alias_prefix_s + values_sx[ix] + "=" : "") + (ix + 1 < part_count && !z_n.equal_b(values_sx[ix + 1], "") ? values_sx[ix + 1] : values_sx[ix]);
												if ('M' != z_n.db_c) o_into_s = o_into_s + (z_n.equal_b(o_into_s, "") ? "INTO " : ",") + alias_prefix_s + values_sx[ix];
											}
											// Outside 'D' and 'M', the INTO clause is appended to
											// the result at once. For example,
											// _O_INTO(W.A;1;F.B;2) gives 1,2 INTO o_ws_s A,o_fs_s
											// B. For 'D', o_into_s is kept and the _O_INTO
											// built-in can use it later.
											if ('D' != z_n.db_c && 'M' != z_n.db_c) {
												result_s = result_s + " " + o_into_s;
												o_into_s = "";
											}
										}
									}
									else if (10 == prefix_len) {
										// _DAY_CHAR and _DAY_DATE place the dated first argument
										// and the second argument between day1_s and day3_s,
										// swapping their order when db_c is 'D' or 'M'. _WEEK
										// forms wrap func_date_s output in week1_s and week2_s.
										result_s = z_mt_n.db_n.day1_s + (!z_n.equal_b(z_n.db_c, 'D', 'M') ? func_date_s(values_sx[0], date_mode) : values_sx[1]) + z_mt_n.db_n.day2_s + (z_n.equal_b(z_n.db_c, 'D', 'M') ? func_date_s(values_sx[0], date_mode) : values_sx[1]) + z_mt_n.db_n.day3_s;
									}
									else result_s = z_mt_n.db_n.week1_s + func_date_s(values_sx[0], date_mode) + z_mt_n.db_n.week2_s;
									step = step_text;
								}
							}
						}
					}
					break;
				}
				// Any case that set a step leaves the loop here. Underscore names the switch did
				// not resolve go on to the pattern checks below.
				if (step_bracket < step) break;

				i = 1;
				if (0 < z_n.index(key_s, '&')) {
					dot_pos = -5;
					if (!(i < z_n.length(key_s))) return set_data_err_b(s2_si);
					if (z_n.equal_b(z_n.get_c(key_s, i), 'L', 'I', 'E')) {
						value_mode_s = "?";
						compare_s = " LIKE ";
						like_kind_s = "" + z_n.get_c(key_s, i);
					}
					else if ('N' == z_n.get_c(key_s, i)) dot_pos = 0;
					else if ('V' == z_n.get_c(key_s, i)) value_mode_s = "?";
					else return set_data_err_b(s2_si);
					i++;
					if (!(i < z_n.length(key_s))) return set_data_err_b(s2_si);
					if ('R' == z_n.get_c(key_s, i)) {
						if (-5 == dot_pos) {
							dot_pos = 0;
							i++;
						}
						else return set_data_err_b(s2_si);
					}
					// C sets dot_pos to -9, so only the operator and the value appear in the
					// result, with no column text.
					if ('C' == z_n.get_c(key_s, i)) {
						dot_pos = -9;
						i++;
					}
					if (i > z_n.length(key_s)) return set_data_err_b(s2_si);
					// When LIKE was not chosen, the operator letters map to E =, G >, GE >=, L <,
					// LE <= and LG <>. Without an operator letter, compare_s stays empty.
					if (z_n.equal_b(compare_s, "")) {
						if ('E' == z_n.get_c(key_s, i)) {
							compare_s = "=";
							i++;
						}
						else if ('G' == z_n.get_c(key_s, i)) {
							compare_s = ">";
							i++;
							if (i < z_n.length(key_s) && 'E' == z_n.get_c(key_s, i)) {
								compare2_s = "=";
								i++;
							}
						}
						else if ('L' == z_n.get_c(key_s, i)) {
							compare_s = "<";
							i++;
							if (i < z_n.length(key_s)) {
								if ('E' == z_n.get_c(key_s, i)) {
									compare2_s = "=";
									i++;
								}
								else if ('G' == z_n.get_c(key_s, i)) {
									compare2_s = ">";
									i++;
								}
							}
						}
					}
					// The operator must be followed by '&'. Everything after it is the column
					// name, and it is also the text for the value.
					if (!(i < z_n.length(key_s))) return set_data_err_b(s2_si);
					if ('&' != z_n.get_c(key_s, i)) return set_data_err_b(s2_si);
					i++;
					string column_s = z_n.substring_s(key_s, i);
					string compare_value_s = z_n.substring_s(key_s, i);
					if (0 == dot_pos) dot_pos = z_n.last_index(column_s, '.');
					int data_found = 0;
					// In the looked-up modes, a $NAME value is read from the old data first. After
					// that data_a, set_a and work_a are tried in order, and a missing name is an
					// error. In the other modes the value text is passed through
					// set_alias_column_name_s.
					if (z_n.equal_b(value_mode_s, "?")) {
						if (z_n.starts_with_b(column_s, "$") && set_old_data_data_b(z_n.substring_s(column_s, 1))) data_found = 1;
						if (0 == data_found) {
							if (set_data_data_b(column_s, data_a)) data_found = 1;
							else if (set_data_data_b(column_s, set_a)) data_found = 1;
							else if (set_data_data_b(column_s, work_a)) data_found = 1;
							else return set_data_err_b(s2_si);
						}
					}
					else compare_value_s = z_mt_n.set_alias_column_name_s(compare_value_s);
					if (1 == data_found) {
						hit_data_n = set_data_data_n;
						compare_value_s = set_data_data_s;
						type_c_ni.c = set_data_type_c;
						// The value is formatted by sql_data_s from the found item and the LIKE
						// letter.
						compare_value_s = z_mt_n.sql_data_s(hit_data_n, like_kind_s);
					}
					if (-5 == dot_pos) column_s = z_mt_n.set_alias_column_name_s(column_s);
					// The column part depends on dot_pos. -5 becomes 0 after aliasing, so the
					// whole aliased name is used. A last-dot index moves past the dot, and a name
					// with no dot gives -1+1 = 0, which is the whole name. For example, _VE&QTY
					// gives aliased QTY, then =, then the formatted value.
					string column_part_s = -9 == dot_pos ? "" : z_n.substring_s(column_s, -1 <= dot_pos ? ++dot_pos : 0);
					result_s = column_part_s + compare_s + compare2_s + compare_value_s;
					step = step_result;
					break;
				}
				// _A_ followed by one letter gives that letter's position, so _A_C gives 3 as a
				// number. This check must come before the _A check below, which would otherwise
				// catch it.
				if (z_n.starts_with_b(key_s, "_A_")) {
					result_s = "";
					if (z_n.length(key_s) == 4 && 'A' <= z_n.get_c(key_s, 3) && 'Z' >= z_n.get_c(key_s, 3)) {
						result_s = z_n.to_string_s(z_n.get_c(key_s, 3) - 'A' + 1);
						step = step_number;
						break;
					}
					return set_data_err_b(s2_si);
				}
				// _A followed by 1 to 26 gives the matching capital letter, so _A3 gives C. Any
				// other suffix is an error. A bare _A was already answered by the switch.
				if (z_n.starts_with_b(key_s, "_A") && 2 < z_n.length(key_s)) {
					result_s = "";
					i = z_n.to_int(z_n.substring_s(key_s, 2), '-', 0, 1);
					if (z_n.length(key_s) > 2 && z_n.return_b && 0 < i && 27 > i) {
						result_s = ((char)('A' + i - 1)).ToString();
						step = step_text;
						break;
					}
					return set_data_err_b(s2_si);
				}
				// _NAME<n> returns the name of data_a entry n, where n must be from 1 to count-1.
				// _NAME## and _NAME$$ give an empty string.
				if (z_n.starts_with_b(key_s, "_NAME")) {
					if (z_n.equal_b(key_s, "_NAME##", "_NAME$$")) {
						result_s = "";
						step = step_text;
						break;
					}
					i = z_n.to_int(z_n.substring_s(key_s, 5), '-', 0, 1);
					if (!(z_n.length(key_s) > 5 && z_n.return_b)) return set_data_err_b(s2_si);
					if (1 > i || z_n.count(data_a) <= i) {
						z_n.err_s = "bad number count[" + i + "]";
						return false;
					}
					result_s = ((ii_data_l)z_n.get_n(data_a, i)).name_s;
					step = step_text;
					break;
				}
				if (z_n.starts_with_b(key_s, "_SELECT")) {
					if (z_n.equal_b(key_s, "_SELECT##", "_SELECT$$")) {
						result_s = "SELECT ' '";
						step = step_text;
						break;
					}
					i = z_n.to_int(z_n.substring_s(key_s, 7), '-', 0, 1);
					if (!(z_n.length(key_s) > 7 && z_n.return_b)) return set_data_err_b(s2_si);
					if (1 > i || z_n.count(data_a) <= i) {
						z_n.err_s = "bad number count[" + i + "]";
						return false;
					}
					// _SELECT1 opens the list with SELECT, plus the edited sql_select_s when one
					// is set. Higher numbers add a comma and the select text of entry n.
					result_s = (z_n.equal_b(key_s, "_SELECT1") ? "SELECT " + (z_n.equal_b(sql_select_s, "") ? "" : z_mt_n.edit_s(sql_select_s) + " ") : ",") + select_s((ii_data_l)z_n.get_n(data_a, i));
					step = step_text;
					break;
				}
				if (z_n.starts_with_b(key_s, "_O_TABLE")) {
					// _O_TABLE<n> is 1-based into o_table_sx. A number outside the table yields
					// ????? rather than an error.
					i = z_n.to_int(z_n.substring_s(key_s, 8), '-', 0, 1) - 1;
					if (0 > i || z_n.count(o_table_sx) <= i) result_s = "?????";
					else result_s = o_table_sx[i];
					step = step_text;
					break;
				}
				edit_ni = new ii_zz_l();
				if (z_n.starts_with_b(key_s, "_TEXT")) {
					result_s = "";
					i = z_n.to_int(z_n.substring_s(key_s, 5), '-', 0, 1);
					// Only _TEXT1 to _TEXT6 are accepted, so text_sx must have at least seven
					// slots. The text is expanded by edit_b.
					if (z_n.length(key_s) > 5 && z_n.return_b && 0 < i && 7 > i) {
						z_mt_n.edit_b(edit_ni, text_sx[i]);
						result_s = edit_ni.s;
						step = step_text;
						break;
					}
					return set_data_err_b(s2_si);
				}
				if (z_n.starts_with_b(key_s, "_EXE_PARAMETER")) {
					result_s = "";
					i = z_n.to_int(z_n.substring_s(key_s, 14), '-', 0, 1);
					// _EXE_PARAMETER<n> is 1-based, and a missing or out-of-range parameter gives
					// an empty string.
					if (z_n.return_b && 0 < i && z_n.parameter_sx != null && i - 1 < z_n.count(z_n.parameter_sx)) result_s = z_n.parameter_sx[i - 1];
					step = step_text;
					break;
				}
				if (z_n.starts_with_b(key_s, "_ORDER_BY")) {
					// This check comes before _ORDER, which shares its prefix. _ORDER_BY1 starts
					// the clause with ORDER BY 1, later ones add a comma and the text after the
					// prefix, and the ## and $$ forms give a blank.
					result_s = z_n.equal_b(key_s, "_ORDER_BY1") ? "ORDER BY 1" : z_n.equal_b(key_s, "_ORDER_BY##", "_ORDER_BY$$") ? " " : "," + z_n.substring_s(key_s, 9);
					step = step_text;
					break;
				}
				if (z_n.starts_with_b(key_s, "_ORDER")) {
					if (z_n.equal_b(key_s, "_ORDER##", "_ORDER$$")) {
						result_s = " ";
						order_by_s = "ORDER BY ";
						step = step_text;
						break;
					}
					i = z_n.to_int(z_n.substring_s(key_s, 6), '-', 0, 1);
					if (z_n.length(key_s) > 6 && z_n.return_b) {
						// _ORDER1 restarts the clause and puts cube_rollup_s in front, which
						// closes a CUBE( or ROLLUP( opened by _GROUP1. An item marked C is
						// skipped, and one marked D gets DESC. For example, after a CUBE group,
						// _ORDER1 gives ") ORDER BY 1" and a D-marked _ORDER2 gives ",2 DESC".
						if (1 == i) order_by_s = cube_rollup_s + "ORDER BY ";
						string desc_s = "";
						if (z_n.count(data_a) > i) {
							if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark3_s, "C")) {
								result_s = "";
								step = step_text;
								break;
							}
							if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark3_s, "D")) desc_s = " DESC";
						}
						result_s = order_by_s + z_n.substring_s(key_s, 6) + desc_s;
						order_by_s = ",";
						step = step_text;
						break;
					}
				}
				if (z_n.starts_with_b(key_s, "_GROUP")) {
					if (z_n.equal_b(key_s, "_GROUP##", "_GROUP$$")) {
						result_s = " ";
						group_by_s = "GROUP BY ";
						step = step_text;
						break;
					}
					i = z_n.to_int(z_n.substring_s(key_s, 6), '-', 0, 1);
					if (z_n.length(key_s) > 6 && z_n.return_b) {
						// _GROUP1 resets the clause. For db_c 'I', 'M' or 'O', the C_CUBE or
						// C_ROLLUP control opens CUBE( or ROLLUP(, and _ORDER1 closes it later.
						// The header stays pending until an item marked G is written, so the first
						// grouped item carries it even when that item is not entry 1.
						if (1 == i) {
							cube_rollup_s = "";
							group_by_s = "GROUP BY ";
							if (z_n.equal_b(z_n.db_c, 'I', 'M', 'O')) {
								if (1 == CONTROL_IX[C_CUBE]) {
									group_by_s += "CUBE(";
									cube_rollup_s = ") ";
								}
								else if (1 == CONTROL_IX[C_ROLLUP]) {
									group_by_s += "ROLLUP(";
									cube_rollup_s = ") ";
								}
							}
						}
						// Only items with mark4 "G" are grouped. An index past data_a gives an
						// empty result.
						if (z_n.count(data_a) <= i || !z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark4_s, "G")) {
							result_s = "";
							step = step_text;
							break;
						}
						result_s = group_by_s + select_s((ii_data_l)z_n.get_n(data_a, i));
						group_by_s = ",";
						step = step_text;
						break;
					}
				}
				if (z_n.starts_with_b(key_s, "_SQL_VALUE_")) {
					i = z_n.to_int(z_n.substring_s(key_s, 11), '-', 0, 1);
					if (!(z_n.length(key_s) > 11 && z_n.return_b)) return set_data_err_b(s2_si);
					if (1 > i) {
						z_n.err_s = "bad _SQL_VALUE_[" + i + "]";
						return false;
					}
					if (z_n.count(sql0_a) < i) result_s = "";
					else result_s = (string)z_n.get_n(sql0_a, --i);
					// sql0_a is read row by row, with sql_column_cnt_ix[0] values per row, to find
					// the data_a entry whose type applies. For example, with 3 columns,
					// _SQL_VALUE_5 uses index 4 and takes its type from entry 1+4%3 = 2. With no
					// column count, no type is set.
					i = 0 != sql_column_cnt_ix[0] ? 1 + i % sql_column_cnt_ix[0] : z_n.count(data_a);
					if (z_n.count(data_a) > i) type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(data_a, i)).type1_s, 0);
					step = step_text;
					break;
				}
				// The _MP_, _MX_, _WP_ and _WX_ forms are told apart by length and '_' positions.
				// _MP_ABCD has length 8, and _MP_TEST_ABCD has length 13. _W forms also allow 10
				// (_WP_O_ABCD), 12 (_WP_OUT_ABCD), 15 (_WP_TEST_O_ABCD) and 17
				// (_WP_TEST_OUT_ABCD). _M forms with other lengths are errors.
				if (z_n.starts_with_b(key_s, "_MP_") || z_n.starts_with_b(key_s, "_MX_") || z_n.starts_with_b(key_s, "_WP_") || z_n.starts_with_b(key_s, "_WX_")) {
					if (8 == z_n.length(key_s)) {
						result_s = _pmx_s(key_s, z_n.real_test_s, z_n.inp_out_s, z_n.substring_s(key_s, 4, 4));
						step = step_text;
						break;
					}
					if (13 == z_n.length(key_s) && '_' == z_n.get_c(key_s, 8)) {
						result_s = _pmx_s(key_s, z_n.substring_s(key_s, 4, 4), z_n.inp_out_s, z_n.substring_s(key_s, 9, 4));
						step = step_text;
						break;
					}
					if ('M' == z_n.get_c(key_s, 2)) return set_data_err_b(s2_si);
					if (10 == z_n.length(key_s) && '_' == z_n.get_c(key_s, 5)) {
						result_s = _pmx_s(key_s, z_n.real_test_s, z_n.substring_s(key_s, 4, 1), z_n.substring_s(key_s, 6, 4));
						step = step_text;
						break;
					}
					if (12 == z_n.length(key_s) && '_' == z_n.get_c(key_s, 7)) {
						result_s = _pmx_s(key_s, z_n.real_test_s, z_n.substring_s(key_s, 4, 3), z_n.substring_s(key_s, 8, 4));
						step = step_text;
						break;
					}
					if (15 == z_n.length(key_s) && '_' == z_n.get_c(key_s, 8) && '_' == z_n.get_c(key_s, 10)) {
						result_s = _pmx_s(key_s, z_n.substring_s(key_s, 4, 4), z_n.substring_s(key_s, 9, 1), z_n.substring_s(key_s, 11, 4));
						step = step_text;
						break;
					}
					if (17 == z_n.length(key_s) && '_' == z_n.get_c(key_s, 8) && '_' == z_n.get_c(key_s, 12)) {
						result_s = _pmx_s(key_s, z_n.substring_s(key_s, 4, 4), z_n.substring_s(key_s, 9, 3), z_n.substring_s(key_s, 13, 4));
						step = step_text;
						break;
					}
					return set_data_err_b(s2_si);
				}
				// The first item of a union list and the ## and $$ forms give nothing, so the
				// connector appears only between items. This check comes before _UNION because
				// they share a prefix.
				if (z_n.starts_with_b(key_s, "_UNION_ALL")) {
					if (z_n.equal_b(key_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$")) result_s = "";
					else result_s = "UNION ALL";
					step = step_text;
					break;
				}
				if (z_n.starts_with_b(key_s, "_UNION")) {
					if (z_n.equal_b(key_s, "_UNION1", "_UNION##", "_UNION$$")) result_s = "";
					else result_s = "UNION";
					step = step_text;
					break;
				}
				if (z_n.starts_with_b(key_s, "_FROM")) {
					if (z_n.equal_b(key_s, "_FROM##", "_FROM$$")) {
						result_s = " ";
						step = step_text;
						break;
					}
					i = z_n.to_int(z_n.substring_s(key_s, 5), '-', 0, 1);
					if (z_n.length(key_s) > 5 && z_n.return_b) {
						// _FROM<n> is 1-based into join_a, up to its count. z_n.x_s is set from
						// the matching join_alias_my_a entry before the join text goes through
						// edit_b.
						if (1 > i || z_n.count(join_a) < i) {
							z_n.err_s = "over (_FROM" + i + " > _FROM_COUNT(" + z_n.count(join_a) + "))";
							return false;
						}
						z_n.x_s = z_mt_n.alias_s((string)z_n.get_n(join_alias_my_a, i - 1));
						result_s = (string)z_n.get_n(join_a, i - 1);
						z_mt_n.edit_b(edit_ni, result_s);
						result_s = edit_ni.s;
						step = step_text;
						break;
					}
				}
				if (z_n.starts_with_b(key_s, "_WHERE")) {
					if (z_n.equal_b(key_s, "_WHERE##", "_WHERE$$")) {
						result_s = " ";
						where_and_s = "WHERE";
						step = step_text;
						break;
					}
					i = z_n.to_int(z_n.substring_s(key_s, 6), '-', 0, 1);
					if (z_n.length(key_s) > 6 && z_n.return_b) {
						if (1 > i || z_n.count(set_a) <= i) {
							z_n.err_s = "over (_WHERE" + i + " > _SET_COUNT(" + (z_n.count(set_a) - 1) + "))";
							return false;
						}
						// _WHERE<n> indexes set_a from 1. _WHERE1 resets the word to WHERE. A
						// blank condition adds nothing and leaves the word unchanged. For example,
						// if set_a[1] is blank and set_a[2] is A=1, _WHERE1 gives "" and _WHERE2
						// gives " WHERE(A=1)".
						if (1 == i) where_and_s = "WHERE";
						if (z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(set_a, i)).where_s), "")) result_s = "";
						else {
							result_s = string.Concat(" ", where_and_s, z_n.equal_b(where_and_s, "AND") ? "  " : "", "(", z_n.trim_s(((ii_data_l)z_n.get_n(set_a, i)).where_s), ")");
							where_and_s = "AND";
						}
						step = step_text;
						break;
					}
				}
				if (z_n.starts_with_b(key_s, "_LEFT")) {
					if (z_n.equal_b(key_s, "_LEFT##", "_LEFT$$")) {
						result_s = " ";
						step = step_text;
						break;
					}
					i = z_n.to_int(z_n.substring_s(key_s, 5), '-', 0, 1);
					if (z_n.length(key_s) > 5 && z_n.return_b) {
						if (1 > i || z_n.count(data_a) <= i) {
							z_n.err_s = "over (_LEFT" + i + " > _DATA_COUNT(" + (z_n.count(data_a) - 1) + "))";
							return false;
						}
						ii_data_l left_data_n = (ii_data_l)z_n.get_n(data_a, i);
						ii_zz_l alias1_ni = new ii_zz_l();
						ii_zz_l alias2_ni = new ii_zz_l();
						ii_zz_l alias3_ni = new ii_zz_l();
						ii_zz_l alias4_ni = new ii_zz_l();
						z_n.x_s = z_mt_n.alias_s(alias1_ni, alias2_ni, alias3_ni, alias4_ni, left_data_n);
						// A join is written only when alias_s reports a non-zero fourth value and
						// zero for the other three. The item's dictionary_check_s must also start
						// with SECTION2, SELECT2 or LISTBOX2. Otherwise the result is empty.
						if (alias3_ni.i != 0 || alias4_ni.i == 0 || alias2_ni.i != 0 || 0 != alias1_ni.i) {
							result_s = "";
							step = step_text;
							break;
						}
						if (!z_n.starts_with_b(left_data_n.dictionary_check_s, "SECTION2") && !z_n.starts_with_b(left_data_n.dictionary_check_s, "SELECT2") && !z_n.starts_with_b(left_data_n.dictionary_check_s, "LISTBOX2")) {
							result_s = "";
							step = step_text;
							break;
						}
						// The join text uses ?_X? for the joined table alias, and z_n.x_s has just
						// been set from alias_s before edit_b processes the text.
						result_s = string.Concat("LEFT OUTER JOIN ", left_data_n.dictionary_table_s, " ?_X?", z_n.new_line_s(), " ON  ", z_mt_n.set_alias_s(z_n.trim_s(left_data_n.name_s)), ".", z_n.dot_string_s(left_data_n.name_s), "=?_X?.", left_data_n.dictionary_left_s);
						z_mt_n.edit_b(edit_ni, result_s);
						result_s = edit_ni.s;
						step = step_text;
						break;
					}
				}
				// The last underscore pattern is _<n>, the aliased column name of data_a entry n.
				// For example, _3 uses entry 3. Underscore names matched by nothing above continue
				// to the prefix checks and the general data search.
				i = z_n.to_int(z_n.substring_s(key_s, 1), '-', 0, 1);
				if (z_n.length(key_s) > 1 && z_n.return_b) {
					if (1 > i || z_n.count(data_a) <= i) {
						z_n.err_s = "bad (data count[" + i + "])";
						return false;
					}
					result_s = z_mt_n.set_alias_column_name_s(((ii_data_l)z_n.get_n(data_a, i)).name_s);
					step = step_text;
					break;
				}
			}
			i = 0;
			// A one-character name skips the prefix handling and goes straight to the data-list
			// search.
			if (z_n.length(key_s) < 2) {
				step = step_search;
				break;
			}
			link_sw = 0;
			// ^NAME is rewritten to an @ZZZZZZ_LINK_ name built from the first character of
			// real_test_s and job_permission_s. ^NAME_X uses the text after '_' in place of
			// job_permission_s, unless '_' comes right after '^' or ends the name. The rewritten
			// key then takes the '@' path, and a hit there returns I_, then system_s, then the
			// stored value.
			if (z_n.starts_with_b(key_s, "^")) {
				link_sw = 1;
				under_ix = z_n.index(key_s, '_');
				if (2 > under_ix || under_ix + 1 == z_n.length(key_s)) {
					key_s = "@ZZZZZZ_LINK_" + z_n.substring_s(key_s, 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + '_' + job_permission_s;
				}
				else {
					key_s = "@ZZZZZZ_LINK_" + z_n.substring_s(key_s, 1, under_ix - 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + '_' + z_n.substring_s(key_s, under_ix + 1);
				}
			}
			if (z_n.starts_with_b(key_s, "@")) {
				if ('F' == z_mt_n.program_c) {
					z_n.err_s = "bad (data name file-job @..) (" + s2_si + ")";
					return false;
				}
				// find_name_i is both the start index for find_name_b and how it reports where the
				// match was found. The found item comes back in find_name_data_n.
				find_name_i = i;
				found_b = find_name_b(z_n.substring_s(key_s, 1), z_n.fix_a);
				i = find_name_i;
				hit_data_n = find_name_data_n;
				if (found_b) {
					if (1 == link_sw) {
						result_s = "I_" + z_n.system_s + "_" + hit_data_n.data_s;
						step = step_text;
						break;
					}
					step = step_found;
					break;
				}
				// When the C_ERROR control is set, an unknown '@' name gives an empty text instead
				// of an error.
				if (0 != CONTROL_IX[C_ERROR]) {
					result_s = "";
					step = step_text;
					break;
				}
				return set_data_err_b(s2_si);
			}
			if (z_n.starts_with_b(key_s, "&")) {
				find_name_i = i;
				// &.X is searched in table_a as '&' followed by table_alias_s and .X, so the
				// leading-dot form is qualified with the current table alias.
				found_b = find_name_b(z_n.starts_with_b(key_s, "&.") ? "&" + table_alias_s + z_n.substring_s(key_s, 1) : key_s, table_a);
				i = find_name_i;
				hit_data_n = find_name_data_n;
				if (found_b) {
					step = step_found;
					break;
				}
				return set_data_err_b(s2_si);
			}
			if (z_n.starts_with_b(key_s, "$")) {
				if ('T' == z_mt_n.program_c) {
					z_n.err_s = "bad (data name time-job $..) (" + s2_si + ")";
					return false;
				}
				// A '$' name is looked up in the old data. Its value and type are copied from
				// set_data_data_s and set_data_type_c before success is checked.
				found_b = set_old_data_data_b(z_n.substring_s(key_s, 1));
				result_s = set_data_data_s;
				type_c_ni.c = set_data_type_c;
				if (found_b) {
					step = step_text;
					break;
				}
				if (z_n.equal_b(key_s, "$_SQL_COUNT", "$_SQL_COLUMN") || z_n.starts_with_b(key_s, "$_SQL_VALUE_")) {
					if (z_n.equal_b(key_s, "$_SQL_COUNT", "$_SQL_COLUMN")) {
						result_s = "0";
						step = step_number;
					}
					else {
						result_s = "";
						step = step_text;
					}
					// When $_SQL_COUNT, $_SQL_COLUMN or $_SQL_VALUE_n is not stored, it is read
					// from an earlier program in program_list_n. The scan runs backwards from the
					// next-to-last entry and skips programs named NOT. Only the first eligible
					// program is used, and defaults of 0 or empty apply if none qualifies.
					for (int program_ix = z_n.count(z_mt_n.program_list_n.a) - 2; 0 <= program_ix; program_ix--) {
						ii_program_l program_n = (ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, program_ix);
						if (z_n.equal_b(program_n.program_s, "NOT")) continue;
						if (z_n.starts_with_b(key_s, "$_SQL_VALUE_")) {
							i = z_n.to_int(z_n.substring_s(key_s, 12), '-', 0, 1);
							if (!(z_n.length(key_s) > 12 && z_n.return_b)) return set_data_err_b(s2_si);
							if (1 > i) return set_data_err_b(s2_si);
							if (!(z_n.count(program_n.sql0_a) < i)) result_s = (string)z_n.get_n(program_n.sql0_a, --i);
							i = 0 != program_n.sql_column_cnt_ix[0] ? 1 + i % program_n.sql_column_cnt_ix[0] : z_n.count(program_n.data_a);
							if (z_n.count(program_n.data_a) > i) type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(program_n.data_a, i)).type1_s, 0);
							break;
						}
						if (z_n.equal_b(key_s, "$_SQL_COUNT")) {
							result_s = "" + program_n.sql_record_cnt_ix[0];
							step = step_number;
							break;
						}
						if (z_n.equal_b(key_s, "$_SQL_COLUMN")) {
							result_s = "" + program_n.sql_column_cnt_ix[0];
							step = step_number;
							break;
						}
					}
					break;
				}
				return set_data_err_b(s2_si);
			}
			if (z_n.starts_with_b(key_s, "#")) {
				// '#' names are refused for program_c 'T' unless sw_cgi is non-zero. They are
				// searched in z_n.common_a.
				if ('T' == z_mt_n.program_c && 0 == z_n.sw_cgi) {
					z_n.err_s = "bad (data name time-job #..) (" + s2_si + ")";
					return false;
				}
				find_name_i = i;
				found_b = find_name_b(key_s, z_n.common_a);
				i = find_name_i;
				hit_data_n = find_name_data_n;
				if (found_b) {
					step = step_found;
					break;
				}
				// When sw_ii is 1, a missing '#' name is an error. Otherwise it resolves to an
				// empty text.
				if (1 == sw_ii) {
					z_n.err_s = "not found (data name) (#" + s2_si + ")";
					return false;
				}
				result_s = "";
				step = step_text;
				break;
			}
			if (z_n.starts_with_b(key_s, "!")) {
				if ('T' == z_mt_n.program_c) {
					z_n.err_s = "bad (data name time-job !..) (" + s2_si + ")";
					return false;
				}
				// '!' names give an empty text. They are rejected for program_c 'T' and while
				// now_kind_s starts with STOP.
				if (z_n.starts_with_b(now_kind_s, "STOP")) {
					z_n.err_s = "bad (data name STOP.. !..) (" + s2_si + ")";
					return false;
				}
				result_s = "";
				step = step_text;
				break;
			}
			// Names with none of the handled prefixes leave the loop with step still below
			// step_search, so they go on to the data-list search.
			break;
		}

		// Each stage below runs when step is at or below it and then raises step, so one resolved
		// value falls through every later stage. Plain names are searched in data_a, then set_a,
		// then work_a, and the first hit wins.
		if (step <= step_search) {
			if (set_data_data_b(key_s, data_a)) step = step_set_data;
			else if (set_data_data_b(key_s, set_a)) step = step_set_data;
			else if (set_data_data_b(key_s, work_a)) step = step_set_data;
			else return set_data_err_b(s2_si);
		}
		if (step <= step_set_data) {
			hit_data_n = set_data_data_n;
			result_s = set_data_data_s;
			type_c_ni.c = set_data_type_c;
			step = step_result;
		}
		// An item found by find_name_b supplies its data_s and the first character of type1_s, or
		// ' ' when type1_s is empty.
		if (step <= step_found) {
			result_s = hit_data_n.data_s;
			type_c_ni.c = 1 > z_n.length(hit_data_n.type1_s) ? ' ' : z_n.get_c(hit_data_n.type1_s, 0);
			step = step_result;
		}
		// Computed numbers get type '+'. Computed texts drop hit_data_n, so the item suffixes
		// below are refused for them.
		if (step <= step_number) type_c_ni.c = '+';
		if (step <= step_text) hit_data_n = null;
		if (step <= step_result) {
			// Without a bracket the value is returned whole. Otherwise z_n.set_unicode_s receives
			// the start, the length (-1 when none was given) and pos_mode. The suffix is applied
			// after this, so NAME@LENGTH[1;2] measures the sliced text.
			if (-1 == pos_from_ni.i) {
				s_ni.s = result_s;
			}
			else {
				s_ni.s = z_n.set_unicode_s(result_s, pos_from_ni.i, pos_length_ni.i, pos_mode);
			}
			if (!z_n.equal_b(suffix_s, "")) {
				// The suffixes in this first group work on the value text alone, so they are valid
				// for any resolved name, computed built-ins included. The counting suffixes and
				// @CODE set type '+', and most others reset it to ' '.
				if (z_n.equal_b(suffix_s, "@COUNT")) {
					s_ni.s = z_n.to_string_s(z_n.unicode_length(s_ni.s));
					type_c_ni.c = '+';
				}
				else if (z_n.equal_b(suffix_s, "@FORM_LENGTH")) {
					s_ni.s = z_n.to_string_s(z_n.form_length(s_ni.s));
					type_c_ni.c = '+';
				}
				else if (z_n.equal_b(suffix_s, "@LENGTH")) {
					s_ni.s = z_n.to_string_s(z_n.length(s_ni.s));
					type_c_ni.c = '+';
				}
				else if (z_n.equal_b(suffix_s, "@LOWER")) {
					s_ni.s = z_n.lower_s(s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@UPPER")) {
					s_ni.s = z_n.upper_s(s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@ARG")) {
					s_ni.s = z_n.arg_set_s(s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@CODE")) {
					// @CODE returns "1" for an empty value. Otherwise it returns z_n.kind_code of
					// the first character.
					s_ni.s = z_n.equal_b(s_ni.s, "") ? "1" : "" + z_n.kind_code(z_n.get_c(s_ni.s, 0));
					type_c_ni.c = '+';
				}
				else if (z_n.equal_b(suffix_s, "@CODE39")) {
					s_ni.s = z_n.code39_s(s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@DATE_GOOD")) {
					s_ni.s = z_n.date_good_s(s_ni.s, 0);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@DATETIME")) {
					s_ni.s = z_n.date_time_edit_s(s_ni.s, 2);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@DATETIME_GOOD")) {
					s_ni.s = z_n.date_time_good_s(s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@DIGIT11")) {
					s_ni.s = z_n.digit11_s(s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@EDIT_ERROR")) {
					z_mt_n.edit_b(s_ni, s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@FULL_SIZE")) {
					s_ni.s = z_n.full_size_s(s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@JAN")) {
					s_ni.s = z_n.jan_s(s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@NEXT")) {
					s_ni.s = z_n.next_s(s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@SPACE")) {
					string raw_s = s_ni.s;
					s_ni.s = "";
					// @SPACE replaces every character below space with a blank. It is the only
					// suffix in this group that leaves the type code unchanged.
					for (i = 0; i < z_n.length(raw_s); i++) s_ni.s = s_ni.s + (' ' > z_n.get_c(raw_s, i) ? ' ' : z_n.get_c(raw_s, i));
				}
				else if (z_n.equal_b(suffix_s, "@SPACE_ERASE")) {
					s_ni.s = z_n.replace_s(s_ni.s, " ", "");
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b(suffix_s, "@TRIM")) {
					s_ni.s = z_n.trim_s(s_ni.s);
					type_c_ni.c = ' ';
				}
				else {
					// The remaining suffixes read fields of the found item, so they need
					// hit_data_n. That holds only for names resolved through a lookup or the &
					// comparison form. Built-in texts and unknown suffixes are reported through
					// set_data_err2_b.
					if (null == hit_data_n) return set_data_err2_b(suffix_s);
					if (z_n.equal_b(suffix_s, "@LENGTH0")) {
						s_ni.s = z_n.to_string_s(hit_data_n.length0);
						type_c_ni.c = '+';
					}
					else if (z_n.equal_b(suffix_s, "@LENGTH1")) {
						s_ni.s = z_n.to_string_s(hit_data_n.length1);
						type_c_ni.c = '+';
					}
					else if (z_n.equal_b(suffix_s, "@LENGTH2")) {
						s_ni.s = z_n.to_string_s(hit_data_n.length2);
						type_c_ni.c = '+';
					}
					else if (z_n.equal_b(suffix_s, "@MARK1")) {
						s_ni.s = z_n.to_string_s(hit_data_n.mark1_c);
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b(suffix_s, "@MARK2")) {
						s_ni.s = z_n.to_string_s(hit_data_n.mark2_c);
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b(suffix_s, "@MARK3")) {
						s_ni.s = hit_data_n.mark3_s;
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b(suffix_s, "@MARK4")) {
						s_ni.s = hit_data_n.mark4_s;
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b(suffix_s, "@OLD")) {
						// @OLD returns data_save_s and takes the type from the item's type1_s in
						// the same way as a normal lookup.
						s_ni.s = hit_data_n.data_save_s;
						type_c_ni.c = 1 > z_n.length(hit_data_n.type1_s) ? ' ' : z_n.get_c(hit_data_n.type1_s, 0);
					}
					else if (z_n.equal_b(suffix_s, "@SELECT")) {
						s_ni.s = hit_data_n.select_s;
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b(suffix_s, "@TITLE")) {
						s_ni.s = hit_data_n.title_s;
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b(suffix_s, "@TYPE1")) {
						s_ni.s = hit_data_n.type1_s;
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b(suffix_s, "@TYPE2")) {
						s_ni.s = z_n.to_string_s(hit_data_n.type2_c);
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b(suffix_s, "@WHERE")) {
						s_ni.s = hit_data_n.where_s;
						type_c_ni.c = ' ';
					}
					else return set_data_err2_b(suffix_s);
				}
			}
		}
		// Literal names (step_literal) reach this point without any slice or suffix, because their
		// value was set before the cascade.
		return true;
	}
}
