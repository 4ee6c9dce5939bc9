public partial class ii_program_l {
	/// <summary>
	/// Stores i_n in now_n before either call. A non-blank select_s is trimmed and passed to
	/// edit_s; a blank one falls back to set_alias_column_name_s on name_s.
	/// </summary>
	private string select_s(ii_data_l i_n) {
		now_n = i_n;

		return (!z_n.equal_b(z_n.trim_s(i_n.select_s), "") ? z_mt_n.edit_s(z_n.trim_s(i_n.select_s)) : z_mt_n.set_alias_column_name_s(i_n.name_s));
	}
	/// <summary>
	/// Builds an insert or update fragment from o_insert_update_sx. For each name, a "W." or "F."
	/// prefix (either case) is stripped in the array itself and picks o_ws_s or o_fs_s as the value
	/// prefix; o_ws_s is the default. For example, insert with "F.X","Y" gives "(X,Y" plus "
	/// VALUES(" + o_fs_s + "X," + o_ws_s + "Y".
	/// </summary>
	private string o_insert_update_s(string si) {
		string s1 = "";
		string holder_s = "";
		string holder2_s = "";
		for (int i = 0; i < z_n.count(o_insert_update_sx); i++) {
			s1 = z_mt_n.db_n.o_ws_s;
			if (z_n.starts_with_b(z_n.upper_s(o_insert_update_sx[i]), "W.")) {
				o_insert_update_sx[i] = z_n.substring_s(o_insert_update_sx[i], 2);
			} else if (z_n.starts_with_b(z_n.upper_s(o_insert_update_sx[i]), "F.")) {
				o_insert_update_sx[i] = z_n.substring_s(o_insert_update_sx[i], 2);
				s1 = z_mt_n.db_n.o_fs_s;
			}
			if (z_n.starts_with_b(si, "_O_INSERT")) {
				holder_s += (!z_n.equal_b(holder_s, "") ? "," : "(") + o_insert_update_sx[i];
				holder2_s += (!z_n.equal_b(holder2_s, "") ? "," : " VALUES(") + s1 + o_insert_update_sx[i];
			} else {
				// For any si that does not start with "_O_INSERT", each name becomes
				// name=prefix+name after a single "SET ".
				holder_s += (!z_n.equal_b(holder_s, "") ? "," : "SET ") + o_insert_update_sx[i] + "=" + s1 + o_insert_update_sx[i];
			}
		}

		// Only these three exact si values add an extra item. Another si that starts with
		// "_O_INSERT" gets the brackets but no extra name and value.
		if (z_n.equal_b(si, "_O_UPDATE_ADD")) {
			holder_s += "," + z_mt_n.z_update_s("ADD", "", "");
		} else if (z_n.equal_b(si, "_O_UPDATE_CHANGE")) {
			holder_s += "," + z_mt_n.z_update_s("CHANGE", "", "");
		} else if (z_n.equal_b(si, "_O_INSERT")) {
			holder_s += "," + z_mt_n.z_insert_name_s();   holder2_s += "," + z_mt_n.z_insert_value_s();
		}

		return holder_s + (!z_n.starts_with_b(si, "_O_INSERT") ? "" : ")" + holder2_s + ")");
	}
	/// <summary>
	/// Both error helpers set err_s and return false, so a caller can write return
	/// set_data_err_b(...).
	/// </summary>
	private bool set_data_err_b(string s_si) {
		z_n.err_s = ("not found (data name) (" + s_si + ") ");   return false;
	}
	private bool set_data_err2_b(string property_s) {
		z_n.err_s = ("not found (property name) (" + property_s + ") ");   return false;
	}
	/// <summary>
	/// Scans the program text at the cursor z_n.prog_n.i. All of the next i_ii characters must
	/// exist and none may be '=', or the result is 0. After them, spaces are skipped, and a '+' or
	/// '-' moves the cursor and gives 1 or 2. Any other character, or the end of the text, gives 0
	/// with the cursor unchanged.
	/// </summary>
	private int sw_check_b(int i_ii, string s1_si, string s2_si) {
		int i = 0;

		for (i = 0; i < i_ii; i++) {
			if (z_n.length(z_n.prog_s_n.s) <= z_n.prog_n.i + i || z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i + i) == '=') {
				return 0;
			}
		}

		i = 0;
		for (; z_n.prog_n.i + i_ii + i < z_n.length(z_n.prog_s_n.s); i++) {
			if (z_n.equal_b(z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i + i_ii + i), ' ')) {
				continue;
			}

			char ic;
			if (z_n.equal_b(ic = z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i + i_ii + i), '+', '-')) {
				// The meaning of the sign depends on prog_left_b. When it holds, '+' gives 2 and
				// the cursor moves only 1+i. Otherwise '-' gives 2 and the cursor also skips the
				// i_ii characters. Example with i_ii=2 and text "ab +", no match: i=1, the cursor
				// moves 4 to just past '+', and the result is 1.
				if (z_n.prog_left_b(s1_si) || (!z_n.equal_b(s2_si, "") && z_n.prog_left_b(s2_si))) {
					z_n.prog_n.i += 1 + i;   return (ic != '+' ? 1 : 2);
				} else {
					z_n.prog_n.i += 1 + i + i_ii;   return (ic != '-' ? 1 : 2);
				}
			} else {
				break;
			}
		}

		return 0;
	}
	private bool set_old_data_data_b(string name_si) {
		// The three outputs are cleared first, so a failed lookup, or the single-entry case,
		// leaves them empty.
		set_data_data_n = null;   set_data_data_s = "";   set_data_type_c = ' ';

		if (z_n.length(name_si) > 0) {
			if (z_n.count(z_mt_n.program_list_n.a) == 1) {
				return true;
			}

			// Searches from the entry below the top of the program stack down to the bottom. In
			// each entry it tries data_a, set_a, work_a and then table_a, and the first match
			// wins. A name "&.COL" is rewritten with that entry's alias, so alias T1 gives
			// "&T1.COL".
			for (int i = z_n.count(z_mt_n.program_list_n.a) - 2; 0 <= i; i--) {
				string holder_s = (!z_n.starts_with_b(name_si, "&.") ? name_si : "&" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).table_alias_s + z_n.substring_s(name_si, 1));

				if (set_data_data_b(holder_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).data_a)) {
					return true;
				} else if (set_data_data_b(holder_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).set_a)) {
					return true;
				} else if (set_data_data_b(holder_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).work_a)) {
					return true;
				} else if (set_data_data_b(holder_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).table_a)) {
					return true;
				}
			}
		}

		return false;
	}
	/// <summary>
	/// Credentials come from security_a when sw_cgi is 0, and from the upper-cased CGI values
	/// otherwise. With sw_ii equal to 1 the password check is skipped, and only the job check and
	/// use stamps run.
	/// </summary>
	public bool password_b(int sw_ii) {
		string person_s; string password_s;

		if (z_n.sw_cgi == 0) {
			person_s = ((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s;   password_s = ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).data_s;
		} else {
			person_s = z_n.upper_s(z_n.person_cgi_s);   password_s = z_n.upper_s(z_n.password_cgi_s);
		}

		string perlword_s = "";

		string update_s = "ZZZZZZ_USE_DATE17=" + z_mt_n.db_n.now17_s + ",ZZZZZZ_USE_COMPUTER=" + z_mt_n.sql_char_s(z_n.computer_s);

		if (sw_ii != 1) {
			// The query must succeed and return exactly one row. Its fifth column is non-blank
			// when the begin date is still ahead, the end date has passed or the password limit
			// has passed, and that column must then compare equal to empty.
			if (0 != z_mt_n.sql_n.sql_dbo_zzzz("SELECT " + (z_n.db_c != 'D' ? "" : "CAST(") + "ZZZZZZ_PASSWORD" + (z_n.db_c != 'D' ? "" : " AS VARCHAR(16))") + ",ZZZZZZ_SECURITY_MARK,ZZZZZZ_PERSON_NAME," + (z_n.db_c != 'D' ? "" : "CAST(") + "ZZZZZZ_PERMISSION" + (z_n.db_c != 'D' ? "" : " AS VARCHAR(4))") + ",CASE WHEN ZZZZZZ_BEGIN_DATE>" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_BEGIN_DATE " + " WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_END_DATE" + " WHEN ZZZZZZ_PASSWORD_LIMIT_DATE!=' ' AND ZZZZZZ_PASSWORD_LIMIT_DATE<" + z_mt_n.db_n.now8_s + " THEN 'LIMIT' ELSE ' ' END,ZZZZZZ_ERROR_COUNT FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE" + " WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(person_s) + " AND ZZZZZZ_SECURITY_MARK IN('PERSON','ADMIN','GUEST') AND Z_CANCEL=' '") || z_n.db_record_cnt != 1) {
				return false;
			}

			if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "")) {
				return false;
			}

			perlword_s = ii_password_l.pwd_s(person_s, z_n.setup_s, password_s, z_n);
			string good_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 0);
			// The stored value is right-padded with spaces to 16 characters before the compare;
			// for example, "ABC" gets 13 spaces.
			for (; z_n.length(good_s) < 16; good_s += " ") {
				;
			}
			if (!z_n.equal_b(perlword_s, good_s)) {
				return false;
			}

			// These values feed security_check_b, which runs next.
			z_n.person_security_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 1);
			z_n.person_name_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 2);
			z_n.person_permission_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 3);

			if (!z_n.equal_b(z_n.person_s, person_s)) {
				z_n.person_s = person_s;
			}
		}

		// If the person has no blanket right, a direct person-and-job row is tried first. Only
		// when there is none is the group route through the two group tables used, and only the
		// first row of that ordered result is checked. The date column of the chosen row must be
		// empty, and then that row gets the use stamp.
		if (!security_check_b()) {
			if (0 != z_mt_n.sql_n.sql_dbo_zzzz("SELECT CASE WHEN ZZZZZZ_BEGIN_DATE>" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_BEGIN_DATE " + " WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_END_DATE ELSE ' ' END" + " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE" + " WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(person_s) + " AND ZZZZZZ_JOB=" + z_mt_n.sql_char_s(z_n.job_s) + " AND Z_CANCEL=' '")) {
				return false;
			}

			if (1 > z_n.db_record_cnt) {
				if (0 != z_mt_n.sql_n.sql_dbo_zzzz("SELECT CASE WHEN ZZZZZZ_BEGIN_DATE>" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_BEGIN_DATE " + " WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_END_DATE ELSE ' ' END,G2.ZZZZZZ_GROUP" + " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE G2," + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_J_TABLE G3" + " WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(person_s) + " AND ZZZZZZ_JOB=" + z_mt_n.sql_char_s(z_n.job_s) + " AND G2.ZZZZZZ_GROUP=G3.ZZZZZZ_GROUP AND G2.Z_CANCEL=' ' AND G3.Z_CANCEL=' ' ORDER BY 1")) {
					return false;
				}

				if (1 > z_n.db_record_cnt) {
					return false;
				} else if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), "")) {
					return false;
				}

				z_mt_n.sql_n.sql_dbo_zzzz("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE" + " SET " + update_s + " WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(person_s) + " AND ZZZZZZ_GROUP=" + z_mt_n.sql_char_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 1)));
			} else if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), "")) {
				return false;
			} else {
				z_mt_n.sql_n.sql_dbo_zzzz("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE" + " SET " + update_s + "  WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(person_s) + " AND ZZZZZZ_JOB=" + z_mt_n.sql_char_s(z_n.job_s));
			}
		}

		// On success the error count is reset to 0 and the use stamp is written to the person row.
		z_mt_n.sql_n.sql_dbo_zzzz("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE" + " SET " + update_s + ",ZZZZZZ_ERROR_COUNT=0" + " WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(person_s));

		sw_security_b = true;

		return true;
	}
	private bool security_check_b() {
		// ADMIN, or PERSON on a menu whose security is "P", passes when the menu permission is
		// ZZZZ or equals the person's permission.
		if ((z_n.equal_b(z_n.person_security_s, "ADMIN")) || (z_n.equal_b(z_n.menu_security_s, "P") && z_n.equal_b(z_n.person_security_s, "PERSON"))) {
			if (z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s)) {
				return true;
			}
		}

		// When test_s is "TEST", any non-GUEST passes if either permission is ZZZZ or the two
		// match, except on a menu whose security is "A", which still requires ADMIN.
		if (z_n.equal_b(z_n.test_s, "TEST") && !z_n.equal_b(z_n.person_security_s, "GUEST")) {
			if (z_n.equal_b(z_n.person_permission_s, "ZZZZ", z_n.menu_permission_s) || z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s)) {
				if (!z_n.equal_b(z_n.menu_security_s, "A") || z_n.equal_b(z_n.person_security_s, "ADMIN")) {
					return true;
				}
			}
		}

		return false;
	}
	/// <summary>
	/// Evaluates one data name, or two names joined by exactly one of + - * / %. Each operand is
	/// looked up with get_data_b and must parse as an integer. A negative result is rejected; for
	/// example, A-B with A=3 and B=5 fails with "not plus (A-B=-2)". On success the value goes into
	/// i_ni.i.
	/// </summary>
	public bool compute_b(ii_zz_l i_ni, string s_si) {
		char[] chars = { '+', '-', '*', '/', '%' };
		int i = 0;   int i1 = 0;   int i2 = 0;
		string[] values = { "", "" };
		ii_zz_l i_n = new ii_zz_l();   ii_zz_l holder_n = new ii_zz_l();

		if ((i = z_n.index_any(s_si, chars)) != -1) {
			if (z_n.index_any(z_n.substring_s(s_si, i + 1), chars) != -1) {
				z_n.err_s = ("only one (+-*/%)");   return false;
			}

			values = z_n.split_sx(s_si, z_n.get_c(s_si, i));
			if (!get_data_b(i_n, holder_n, values[0])) {
				z_n.err_s = ("not found (data name) (" + values[0] + ") ");   return false;
			}

			i1 = z_n.to_int(z_n.trim_s(i_n.s), '-', 0, 0);
			if (!z_n.return_b) {
				z_n.err_s = ("not numeric (" + z_n.trim_s(i_n.s) + ")");   return false;
			}

			if (!get_data_b(i_n, holder_n, values[1])) {
				z_n.err_s = ("not found (data name) (" + values[1] + ") ");   return false;
			}

			i2 = z_n.to_int(z_n.trim_s(i_n.s), '-', 0, 0);
			if (!z_n.return_b) {
				z_n.err_s = ("not numeric (" + z_n.trim_s(i_n.s) + ")");   return false;
			}

			if (z_n.get_c(s_si, i) == '+') {
				i1 = i1 + i2;
			} else if (z_n.get_c(s_si, i) == '-') {
				i1 = i1 - i2;
			} else if (z_n.get_c(s_si, i) == '*') {
				i1 = i1 * i2;
			} else if (i2 == 0) {
				z_n.err_s = ("divide by zero (" + s_si + ")");   return false;
			} else if (z_n.get_c(s_si, i) == '%') {
				i1 = i1 % i2;
			} else {
				i1 = i1 / i2;
			}
		} else {
			if (!get_data_b(i_n, holder_n, s_si)) {
				z_n.err_s = ("not found (data name) (" + s_si + ") ");   return false;
			}

			i1 = z_n.to_int(z_n.trim_s(i_n.s), '-', 0, 0);
			if (!z_n.return_b) {
				z_n.err_s = ("not numeric (" + z_n.trim_s(i_n.s) + ")");   return false;
			}
		}

		if (0 > i1) {
			z_n.err_s = ("not plus (" + s_si + "=" + i1 + ")");   return false;
		}

		i_ni.i = i1;

		return true;
	}
	public int section(string kind_si, int cnt_ii) {
		// The caller's kind, list and count are restored from the locals, not from save_now_*. A
		// nested section call overwrites save_now_*, but that cannot change what this call
		// restores.
		save_now_kind_s = now_kind_s;   save_now_a = now_a;   save_now_cnt = now_cnt;
		var caller_kind_s = now_kind_s;   var caller_a = now_a;   var caller_cnt = now_cnt;
		now_kind_s = kind_si;   now_a = etc_a;   now_cnt = cnt_ii;

		// A trace line with the stack depth and kind is written only when the kind differs from
		// the last one traced.
		if (!z_n.equal_b(section_nld_kind_s, now_kind_s)) {
			z_mt_n.trace_v(0, "*=(" + z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a)) + "," + now_kind_s + ")=*");
			section_nld_kind_s = now_kind_s;
		}

		z_n.set_s = (z_n.equal_b(now_kind_s, "SET") ? "S" : "");

		// The stored resume position is handed over once and then cleared. If sw_program is -2
		// afterwards, the cursor and kind are saved for the next call.
		int i = section_n.section(modori_prog);   modori_prog = 0;

		if (z_n.sw_program == -2) {
			modori_prog = z_n.prog_n.i;   modori_now_kind_s = kind_si;
		}

		now_kind_s = caller_kind_s;   now_a = caller_a;   now_cnt = caller_cnt;

		return i;
	}
	public void set_line_column_v() {
		line = line_start + line_offset * (line_cnt - 1);   column = column_offset * (column_cnt - 1);
	}
	/// <summary>
	/// Runs init_sw_b and then init_fix_b, then reads each version from find_name_data_n right
	/// after a successful find_name_b. VERSION1 must equal ii_version_l.VERSION1 exactly.
	/// </summary>
	public bool read_etc_b() {
		find_name_i = 0;
		int version1_i = 0;

		if (!z_mt_n.init_sw_b()) {
			return false;
		} else if (!z_mt_n.init_fix_b()) {
			return false;
		} else if (!find_name_b("ZZZZZZ_VERSION1", z_n.fix_a)) {
			z_n.err_s = "not found (data name) (@ZZZZZZ_VERSION1)";   return false;
		}

		version1_i = z_n.to_int(find_name_data_n.data_s, '+', 0, 0);
		if (!z_n.return_b) {
			z_n.err_s = ("not numeric (@ZZZZZZ_VERSION1)");   return false;
		} else if (version1_i != ii_version_l.VERSION1) {
			z_n.err_s = ("not equal (@ZZZZZZ_VERSION1(" + version1_i + ") != " + ii_version_l.VERSION1 + ")");   return false;
		}

		// For jobs other than these four, VERSION2 must be present and no greater than
		// ii_version_l.VERSION2. Lower values are accepted.
		if (!z_n.equal_b(z_n.job_s, "ZZZZ010511", "ZZZZ010531", "ZZZZ010121", "ZZZZ010137")) {
			if (!find_name_b("ZZZZZZ_VERSION2", z_n.fix_a)) {
				z_n.err_s = "not found (data name) (@ZZZZZZ_VERSION2)";   return false;
			}

			version1_i = z_n.to_int(find_name_data_n.data_s, '+', 0, 0);
			if (!z_n.return_b) {
				z_n.err_s = ("not numeric (@ZZZZZZ_VERSION2)");   return false;
			} else if (version1_i > ii_version_l.VERSION2) {
				z_n.err_s = ("over (version) (@ZZZZZZ_VERSION2(" + version1_i + ") > " + ii_version_l.VERSION2 + ") old version ok (ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531)");   return false;
			}
		}

		return true;
	}
}
