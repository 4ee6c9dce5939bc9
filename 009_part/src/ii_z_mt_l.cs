/*
 * Holds the helpers shared by one job run on the shared context z_n. It builds SQL text for the
 * menu, program, time log, error and use tables, and fills ?name? templates from program_n. It
 * checks menu and person permissions and builds the argument line for a child process. The
 * constructor creates the SQL, URL, zip and socket helpers. option_b loads the settings file and
 * picks the database through set_db_soft_v. read_program_b then calls job_program_b to build
 * z_n.sql_program_s and runs it. program_n must be set before any method that reads it.
 * update_time keeps the last values it sent in the old_* fields, so each UPDATE writes only the
 * columns that changed.
 */
using System;

public class ii_z_mt_l
{
	public ii_program_list_l program_list_n = null;
	public ii_program_l program_n = null;

	public ii_sql_l sql_n = null;
	public ii_url_l url_n = null;
	public ii_zip_l zip_n = null;
	public ii_z_l z_n = null;
	/// <summary>
	/// Entry found or added by the last get_name_b call, or null after a failed lookup;
	/// set_name_data_b reads it right after its lookup.
	/// </summary>
	public ii_data_l get_name_data_n = new ii_data_l();
	public ii_db_l db_n = new ii_db_l();

	/// <summary>
	/// 'M' makes title_bar_v show title_s instead of job_name_s; 'F' makes get_tmp_file_s leave
	/// names without the temp path prefix.
	/// </summary>
	public char program_c = 'M';
	public int sw_err = 0;
	public int sw_exit = 0;
	public int sw_use_job = 0;

	public string window_s = "00";
	public string pass_date_s = "";
	public string restore_db_s = "";

	public ii_socket_l socket_n = null;

	public ii_cgi_l cgi_n = null;

	public string jobg_begin_time_s = "";
	public string jobg_begin_job_s = "";
	public string jobg_begin_menu_s = "";
	public string status_s = "";
	public string begin_time_s = "";
	public string end_time_s = "";
	public string message_s = "";
	public string jobg_job_s = "";
	/// <summary>
	/// Values last written by update_time; each starts empty, so an empty value is not written the
	/// first time.
	/// </summary>
	private string old_jobg_begin_time_s = "";
	private string old_jobg_begin_job_s = "";
	private string old_jobg_begin_menu_s = "";
	private string old_end_time_s = "";
	private string old_end_job_s = "";
	private string old_end_menu_s = "";
	/// <summary>
	/// Starts as "*" so that the first message, even an empty one, differs and is written.
	/// </summary>
	private string old_message_s = "*";
	private string now_time = "";
	/// <summary>
	/// Incremented inside the INSERT text of insert_time_log, so only calls that reach the insert
	/// count.
	/// </summary>
	private int countup = 0;

	// ---- screen: the window is set by the screen program; without one these stay null ----
	public ii_form_l form_n = null;
	public ii_form_l sc_n = null;
	public ii_listbox_l listbox_n = null;
	public ii_data_l mouse_paint_n = null;
	public readonly int BACKCOLOR = 0;
	// Indexes into z_n.lang_a; the person and password prompts are drawn txt_*_cnt wide.
	public readonly int txt_ok_0 = 0, txt_ok_1 = 1, txt_ok_2 = 2, txt_ok_3 = 3,
		txt_ng_1 = 4, txt_ng_data = 5, txt_ng_find = 6, txt_ng_none = 7, txt_ng_same = 8,
		txt_ng_xxxx = 9, txt_xx_1 = 10, txt_run = 11, txt_person = 12, txt_password = 13;
	public readonly int txt_person_cnt = 10, txt_password_cnt = 10;
	public int form_x_desktop;
	public int form_y_desktop;
	public int font_org_i = 0;
	public int sw_keyboard = 0;
	public int sw_on_keyboard = 0;
	public string time_s = "";

	public void title_bar_v()
	{
		if (null == form_n) return;
		// Example: program_c 'M' gives "system job title", any other value gives "system job
		// jobname".
		form_n.Text = z_n.system_name_s + " " + z_n.job_s + " "
			+ ('M' != program_c ? z_n.job_name_s : z_n.title_s);
	}
	// ---- end screen ----

	public ii_z_mt_l(ii_z_l z_ni)
	{
		set_v(z_ni);
	}

	private void set_v(ii_z_l z_ni)
	{
		// z_n is assigned first because every helper created below receives it.
		z_n = z_ni;
		listbox_n = new ii_listbox_l(z_n, this);
		form_x_desktop = z_n.X_MAX; form_y_desktop = z_n.Y_MAX;

		sql_n = new ii_sql_l(z_n, this);
		url_n = new ii_url_l(z_n);
		zip_n = new ii_zip_l(z_n);
		socket_n = new ii_socket_l();
	}

	public int insert_time_log(string start_time_si, string job_si, string mark_si, string log_si)
	{

		// now_time is refreshed even when the insert below is skipped.
		now_time = z_n.date_time_s(z_n.date_time_now_s(), 0);

		// A TEST run or a CGI run writes no time log and reports 0.
		if (z_n.equal_b(z_n.test_s, "TEST") || z_n.sw_cgi != 0)
		{
			return 0;
		}

		// The first four characters of job_si fill MENU0, log_si goes in as a national-character
		// literal, and the result of sql_dbo_zzzz is returned.
		return sql_n.sql_dbo_zzzz("INSERT INTO " + sql_n.m_real_dbo_zzzzzz_s() + "_I_TIME_LOG_TABLE("
				+ z_insert_name_s() + ",ZZZZZZ_NOW_TIME,ZZZZZZ_HH,ZZZZZZ_MIN,ZZZZZZ_MENU0"
					+ ",ZZZZZZ_COUNT,ZZZZZZ_BEGIN_TIME,ZZZZZZ_START_TIME,ZZZZZZ_JOB,ZZZZZZ_MARK,ZZZZZZ_LOG"
					+ ")VALUES(" + z_insert_value_s()

					+ ",'" + now_time + "'" + ",'" + z_n.hh_s + "'" + "," + sql_char_s(z_n.mm_s)
					+ ",'" + sql_string_s(z_n.substring_s(job_si, 0, 4)) + "'"

					+ "," + (countup = countup + 1)

					+ "," + sql_char_s(jobg_begin_time_s) + "," + sql_char_s(start_time_si)
					+ ",'" + sql_string_s(job_si) + "'" + "," + sql_char_s(mark_si)

					+ "," + sql_nchar_s(log_si) + ")");
	}

	public int update_time(string status_si, string message_si)
	{
		// CGI runs update no table; an "ERROR" status aborts through cgi_n instead, so cgi_n must
		// be set for such runs.
		if (z_n.sw_cgi != 0)
		{
			if (z_n.equal_b(status_si, "ERROR"))
			{
				cgi_n.abort_v(message_si);
			}
			return 0;
		}

		//===============================================================
		string s;
		// STATUS is always set, and column names carry test_s; for example, test_s "REAL" gives
		// ZZZZZZ_REAL_STATUS.
		s = "UPDATE " + sql_n.m_real_dbo_zzzzzz_s() + "_I_TIME_TABLE " + "SET ZZZZZZ_" + z_n.test_s + "_STATUS="
											+ sql_char_s(status_si);

		// Each block adds a column only when its value differs from the one last sent, then
		// records the new value.
		if (!z_n.equal_b(old_jobg_begin_time_s, jobg_begin_time_s))
		{
			old_jobg_begin_time_s = jobg_begin_time_s;
			s = s + ",ZZZZZZ_" + z_n.test_s + "_BEGIN_TIME=" + sql_char_s(jobg_begin_time_s);
		}
		if (!z_n.equal_b(old_jobg_begin_job_s, jobg_begin_job_s))
		{
			old_jobg_begin_job_s = jobg_begin_job_s;
			s = s + ",ZZZZZZ_" + z_n.test_s + "_BEGIN_JOB=" + sql_char_s(jobg_begin_job_s);
		}
		if (!z_n.equal_b(old_jobg_begin_menu_s, jobg_begin_menu_s))
		{
			old_jobg_begin_menu_s = jobg_begin_menu_s;
			s = s + ",ZZZZZZ_" + z_n.test_s + "_BEGIN_MENU=" + sql_nchar_s(jobg_begin_menu_s);
		}

		if (!z_n.equal_b(old_end_time_s, end_time_s))
		{
			old_end_time_s = end_time_s;
			s = s + ",ZZZZZZ_" + z_n.test_s + "_END_TIME=" + sql_char_s(end_time_s);
		}
		if (!z_n.equal_b(old_end_job_s, z_n.job_s))
		{
			old_end_job_s = z_n.job_s;
			s = s + ",ZZZZZZ_" + z_n.test_s + "_END_JOB=" + sql_char_s(z_n.job_s);
		}
		if (!z_n.equal_b(old_end_menu_s, z_n.job_name_s))
		{
			old_end_menu_s = z_n.job_name_s;
			s = s + ",ZZZZZZ_" + z_n.test_s + "_END_MENU=" + sql_nchar_s(z_n.job_name_s);
		}
		if (!z_n.equal_b(old_message_s, message_si))
		{
			old_message_s = message_si;
			s = s + ",ZZZZZZ_" + z_n.test_s + "_MESSAGE=" + sql_nchar_s(message_si);
		}

		// The row is chosen by the current hour and minute held in z_n.hh_s and z_n.mm_s.
		return sql_n.sql_dbo_zzzz(s
				+ " WHERE ZZZZZZ_HH=" + sql_char_s(z_n.hh_s) + " AND ZZZZZZ_MIN=" + sql_char_s(z_n.mm_s));
	}

	public void time_send_v(string start_time_si, string job_si, string mark_si, string log_si)
	{
		insert_time_log(start_time_si, job_si, mark_si, log_si);
		// Outside CGI, the log text is also sent on the socket with code "99", followed by a 3000
		// wait through z_n.sleep_v.
		if (z_n.sw_cgi != 0)
		{
			return;
		}
		socket_n.send("99", "", log_si, z_n);
		z_n.sleep_v(3000);
	}

	public string get_tmp_file_s(string si)
	{
		// Example: "a.txt" becomes the temp path plus "a.txt"; "c:\a.txt" or "x/a.txt" is returned
		// unchanged.
		return (program_c != 'F' && z_n.index_any(si, new char[] { ':', '\\', '/' }) == -1
					? z_n.get_tmp_path_s(z_n.dir_s) : "") + si;
	}

	public bool menu_check_b(string op_si)
	{
		// Passes when the menu permission is "ZZZZ". Otherwise it passes only when the main
		// program is "MENU" and the security is "A". A failure names op_si in z_n.err_s.
		if (!z_n.equal_b(z_n.menu_permission_s, "ZZZZ"))
		{
			if (z_n.equal_b(z_n.main_program_s, "MENU"))
			{
				if (!z_n.equal_b(z_n.menu_security_s, "A"))
				{
					z_n.err_s = "(" + op_si + ") _MENU_SECURITY!='A'";
					return false;
				}
			}
			else
			{
				z_n.err_s = "(" + op_si + ") _MENU_PERMISSION!='ZZZZ'";
				return false;
			}
		}
		return true;
	}

	public bool check_permission_b(string permission_si, string op_s)
	{
		// Requires a menu permission of "ZZZZ" and a four-character permission_si. Under the
		// "MENU" main program, security "X" fails. A permission other than "ZZZZ" fails unless
		// equal_b matches person_permission_s against "ZZZZ" or permission_si.
		if (!z_n.equal_b(z_n.menu_permission_s, "ZZZZ"))
		{
			z_n.err_s = "(" + op_s + ") _MENU_PERMISSION!='ZZZZ'";
			return false;
		}
		else if (z_n.length(permission_si) != 4)
		{
			z_n.err_s = "(" + op_s + ") @LENGTH!=4 (" + permission_si + ")";
			return false;
		}
		else if (z_n.equal_b(z_n.main_program_s, "MENU"))
		{
			if (z_n.equal_b(z_n.menu_security_s, "X"))
			{
				z_n.err_s = "(" + op_s + ") _MENU_SECURITY='X'";
				return false;
			}
			else if (!z_n.equal_b(permission_si, "ZZZZ")
					&& !z_n.equal_b(z_n.person_permission_s, "ZZZZ", permission_si))
			{
				z_n.err_s = "(" + op_s + ") _PERSON_PERMISSION!='" + permission_si + "'";
				return false;
			}
		}
		return true;
	}

	public bool read_program_b()
	{
		// The lists are cleared first, so that a failure part way leaves no rows from an earlier
		// job.
		z_n.clear_v(z_n.program_name_a);
		z_n.clear_v(z_n.program_a);
		z_n.program_a_max = 0;
		z_n.clear_v(z_n.copy_etc_name_a);
		z_n.clear_v(z_n.copy_etc_start_a);
		z_n.clear_v(z_n.copy_etc_end_a);

		if (!job_program_b())
		{
			return false;
		}

		if (sql_n.sql_dbo_zzzz(z_n.program_a, z_n.sql_program_s) != 0)
		{
			return false;
		}

		// A query that succeeds with no rows still counts as a failure.
		if (z_n.count(z_n.program_a) == 0)
		{
			z_n.err_s = "program is null";
			return false;
		}

		z_n.program_a_max = z_n.count(z_n.program_a);
		return true;
	}

	public string alias_s(string alias_si)
	{
		int i1_i = 0;
		int i2_i = 0;
		if (z_n.starts_with_b(alias_si, "&"))
			i1_i = 1;
		if (z_n.ends_with_b(alias_si, "."))
			i2_i = 1;

		// Strips one leading '&' and one trailing '.'; for example, "&T1." gives "T1".
		return z_n.substring_s(alias_si, i1_i, z_n.length(alias_si) - i1_i - i2_i);
	}

	public string set_alias_s(string name_si)
	{
		// Example: "SA.COL" (two parts, the first starting with S) gives "A", and "X.T.COL" gives
		// "T". A name without a dot, or with an empty part in that place, falls back to
		// program_n.table_alias_s.
		string[] as_a = z_n.split_sx(name_si, '.');
		string s1_s = "";

		if (1 < z_n.count(as_a))
		{
			if (2 == z_n.count(as_a) && z_n.starts_with_b(z_n.trim_s(as_a[0]), "S"))
			{
				s1_s = z_n.substring_s(z_n.trim_s(as_a[0]), 1);
			}
			else
			{
				s1_s = z_n.trim_s(as_a[z_n.count(as_a) - 2]);
			}
		}

		return !z_n.equal_b(s1_s, "") ? s1_s : program_n.table_alias_s;
	}

	public string set_alias_column_name_s(string name_si)
	{
		string s1_s = "";
		s1_s = set_alias_s(name_si);
		// The dot is added only when there is an alias; for example, alias "T" and name "COL" give
		// "T." plus dot_string_s("COL").
		return s1_s + (!z_n.equal_b(s1_s, "") ? "." : "") + z_n.dot_string_s(name_si);
	}

	public string set_column_names_s(string names_si)
	{
		names_si = z_n.trim_s(names_si);
		if (z_n.equal_b(names_si, ""))
		{
			return "";
		}

		// Each comma-separated part goes through dot_string_s and is joined back with commas;
		// blank input gives "".
		string[] a_a = z_n.split_sx(names_si, ',');
		string s1_s = "";
		string s2_s = "";

		for (int i1_i = 0; i1_i < z_n.count(a_a); i1_i++)
		{
			s1_s = s1_s + s2_s + z_n.dot_string_s(a_a[i1_i]);
			s2_s = ",";
		}
		return s1_s;
	}

	public string alias_s(ii_zz_l sya_ni, ii_zz_l at_ni, ii_zz_l ast_ni, ii_zz_l amp_ni, ii_data_l data_ni)
	{
		// The counters are reset, so they reflect only this alias.
		sya_ni.i = ast_ni.i = at_ni.i = amp_ni.i = 0;
		{
			int i1_i;
			// Leading marks are counted until the first other character; for example, "@*T." gives
			// at 1, ast 1 and returns "T".
			for (i1_i = 0; z_n.length(data_ni.alias_s) > i1_i; i1_i++)
			{
				if (z_n.get_c(data_ni.alias_s, i1_i) == '@')
				{
					at_ni.i++;
				}
				else if (z_n.get_c(data_ni.alias_s, i1_i) == '*')
				{
					ast_ni.i++;
				}
				else if (z_n.get_c(data_ni.alias_s, i1_i) == '&')
				{
					amp_ni.i++;
				}
				else if (z_n.get_c(data_ni.alias_s, i1_i) == '#')
				{
					sya_ni.i++;
				}
				else
				{
					break;
				}
			}

			string s1_s = z_n.substring_s(data_ni.alias_s, i1_i,
								z_n.length(data_ni.alias_s) - i1_i - (!z_n.ends_with_b(data_ni.alias_s, ".") ? 0 : 1));
			// An alias made only of marks falls back to the alias derived from the column name.
			if (z_n.equal_b(s1_s, ""))
			{
				s1_s = set_alias_s(data_ni.name_s);
			}

			return !z_n.equal_b(s1_s, "") ? s1_s : set_alias_s(data_ni.name_s);
		}
	}

	public string set_where_s(ii_data_l data_ni)
	{
		string s1_s;
		string s2_s = "";
		string s3_s = data_ni.data_s;

		// The operator is chosen by type: '+', '-' or 'F' use ">=", 'E' uses ">=", and any other
		// type uses LIKE with mode "L" (trailing %).
		if (z_n.equal_b(z_n.get_c(data_ni.type1_s, 0), '+', '-', 'F'))
		{
			s1_s = ">=";
			if (z_n.equal_b(s3_s, ""))
			{
				s3_s = "0";
			}
		}
		else if (z_n.get_c(data_ni.type1_s, 0) == 'E')
		{
			if (z_n.length(s3_s) < 8)
			{
				s3_s = "17530101";
			}
			if (z_n.db_c == 'I')
			{
				s3_s = z_n.substring_s(s3_s, 0, 4) + "-" + z_n.substring_s(s3_s, 4, 2) + "-"
										+ z_n.substring_s(s3_s, 6, 2) + " 00:00:00";
			}
			s1_s = ">=";
		}
		else
		{
			s1_s = " LIKE ";
			s2_s = "L";
		}
		// Overrides apply in order. mark2 'O' forces "=", and a non-empty mark3 is used verbatim
		// as the operator. mark3 "L", "I" or "E" switches back to LIKE and becomes the % mode
		// passed to sql_data_s.
		if (data_ni.mark2_c == 'O')
		{
			s1_s = "=";
			s2_s = "";
		}
		if (!z_n.equal_b(data_ni.mark3_s, ""))
		{
			s1_s = data_ni.mark3_s;
			s2_s = "";
		}
		if (z_n.equal_b(data_ni.mark3_s, "L", "I", "E"))
		{
			s1_s = " LIKE ";
			s2_s = data_ni.mark3_s;
		}

		// The left side is edit_s(select_s) when select_s is set, otherwise the aliased column;
		// the right side is built from data_ni.data_s.
		return (!z_n.equal_b(data_ni.select_s, "") ? edit_s(data_ni.select_s) : set_alias_column_name_s(data_ni.name_s))
										+ s1_s + sql_data_s(data_ni, s2_s);
	}

	public string check_and_s(string check_si, string check63_si, string check64_si,
								string check65_si, string check66_si)
	{
		// check63 is dropped when check_si starts with SECTION2 or LISTBOX2; the joined text is
		// trimmed, and empty text gives "".
		string s1_s = z_n.trim_s((!z_n.starts_with_b(check_si, "SECTION2")
												&& !z_n.starts_with_b(check_si, "LISTBOX2") ? check63_si : "")
														+ check64_si + check65_si + check66_si);
		return !z_n.equal_b(s1_s, "") ? " AND(" + s1_s + ")" + z_n.new_line_s() : "";
	}

	public void common_counter_v()
	{
		// The lengths and type below go to entry 0, which is the new "_COUNTER" entry only when
		// common_a was empty before.
		z_n.add_v(z_n.common_a, new ii_data_l("_COUNTER", z_n));

		((ii_data_l)z_n.get_n(z_n.common_a, 0)).length0 = 3;
		((ii_data_l)z_n.get_n(z_n.common_a, 0)).length1 = 3;
		((ii_data_l)z_n.get_n(z_n.common_a, 0)).type1_s = "+";
	}

	public ii_data_l common_set_data_n(string s1_si, string s2_si)
	{
		int i1_i;

		// The first entry whose name matches gets the new data.
		for (i1_i = 0; z_n.count(z_n.common_a) > i1_i; i1_i++)
		{
			if (z_n.equal_b(s1_si, ((ii_data_l)z_n.get_n(z_n.common_a, i1_i)).name_s))
			{
				((ii_data_l)z_n.get_n(z_n.common_a, i1_i)).data_s = s2_si;
				break;
			}
		}

		// Reaching the end means no match, so a new entry is appended and its index is returned.
		if (z_n.count(z_n.common_a) <= i1_i)
		{
			z_n.add_v(z_n.common_a, new ii_data_l(s1_si, s2_si, "", z_n));

			i1_i = z_n.count(z_n.common_a) - 1;
		}

		return (ii_data_l)z_n.get_n(z_n.common_a, i1_i);
	}

	public bool name_value_b(ii_zz_l name_ni, ii_zz_l value_ni, string s_si)
	{
		int i_i;

		// The split is at the first '='; for example, " a = b=c " gives "A" and "b=c" with true.
		// Without '=', the whole trimmed, upper-cased text is the name, the value is "" and the
		// result is false.
		if ((i_i = z_n.index(s_si, '=')) == -1)
		{
			name_ni.s = z_n.upper_s(z_n.trim_s(s_si));
			value_ni.s = "";

			return false;
		}
		name_ni.s = z_n.upper_s(z_n.trim_s(z_n.substring_s(s_si, 0, i_i)));
		value_ni.s = z_n.trim_s(z_n.substring_s(s_si, i_i + 1));

		return true;
	}

	public string edit_s(string s_si)
	{
		ii_zz_l s_n = new ii_zz_l();
		// The success flag is dropped; on failure, unresolved ?name? text stays in the result and
		// z_n.err_s holds the reason.
		edit_b(s_n, s_si);
		return s_n.s;
	}

	public bool edit_b(ii_zz_l s_ni, string s_si)
	{
		// Copies s_si and replaces each ?name? with the value from program_n.set_data_b. Only the
		// first error message is kept, and it goes to z_n.err_s.
		bool bl_b = true;
		int last_position_i = 0, position_i, sw_amp_i = 0;
		string name_s = "", error_s = "";
		s_ni.s = "";
		ii_zz_l value_n = new ii_zz_l(), name_n = new ii_zz_l();

		for (position_i = 0; z_n.length(s_si) > position_i; position_i++)
		{
			if (z_n.get_c(s_si, position_i) == '\'')
			{
				// Each quote flips the in-quotes state; a doubled '' flips twice, so the state
				// ends unchanged.
				if (sw_amp_i == 0)
				{
					sw_amp_i = 1;
				}
				else
				{
					sw_amp_i = 0;
				}
			}
			else if (z_n.get_c(s_si, position_i) == '?')
			{
				// Copies the literal text between the previous placeholder and this '?'.
				s_ni.s = s_ni.s + z_n.substring_s(s_si, last_position_i, position_i - last_position_i);
				last_position_i = position_i;

				// position_i jumps to the closing '?', and the loop continues after it.
				if ((position_i = z_n.index(s_si, '?', last_position_i + 1)) == -1)
				{
					// With no closing '?', the break leaves last_position_i on the opening '?', so
					// the tail is copied verbatim below.
					if (z_n.equal_b(error_s, ""))
					{
						error_s = "? not Even";
					}
					bl_b = false;
					break;
				}
				name_s = z_n.substring_s(s_si, last_position_i + 1, position_i - last_position_i - 1);

				// An empty or unknown name keeps the original ?name? text in the output.
				if (z_n.equal_b(name_s, "") || !program_n.set_data_b(value_n, name_n, name_s))
				{
					if (z_n.equal_b(error_s, ""))
					{
						if (z_n.equal_b(name_s, ""))
						{
							error_s = "data name is space";
						}
						else
						{
							error_s = z_n.err_s;
						}
					}
					bl_b = false;//error
					s_ni.s = s_ni.s
							+ z_n.substring_s(s_si, last_position_i, position_i - last_position_i + 1); //cancel edit in
				}
				else
				{
					// An empty numeric value ('+' or '-') becomes "0".
					if (z_n.equal_b(value_n.s, "") && z_n.equal_b(name_n.c, '+', '-'))
					{
						value_n.s = "0";
					}
					// An empty value between quotes becomes " ", so that '?X?' with X empty yields
					// ' ' rather than ''.
					if (z_n.equal_b(value_n.s, "") && 0 < z_n.length(s_ni.s)
										&& z_n.get_c(s_ni.s, z_n.length(s_ni.s) - 1) == '\'' && position_i + 1 < z_n.length(s_si)
												&& z_n.get_c(s_si, position_i + 1) == '\'')
					{
						value_n.s = " ";
					}
					// Inside quotes the value is escaped with sql_string_s; outside it is inserted
					// raw.
					s_ni.s = s_ni.s + (sw_amp_i != 1 ? value_n.s : sql_string_s(value_n.s));
				}
				last_position_i = position_i + 1;

				if (last_position_i >= z_n.length(s_si))
				{
					break;
				}
			}
		} //for(position_i=0;...

		if (last_position_i < z_n.length(s_si))
		{
			s_ni.s = s_ni.s + z_n.substring_s(s_si, last_position_i);
		}
		if (!bl_b)
		{
			z_n.err_s = error_s;
		}

		return bl_b;
	}

	public bool init_fix_b()
	{
		// Loads z_n.fix_a through select_etc with the "@" marker; any non-zero result is a
		// failure.
		if (sql_n.select_etc(z_n.fix_a, "@") != 0)
		{
			return false;
		}
		return true;
	}

	public bool set_name_data_b(System.Collections.ArrayList a_ai, string name_si, string data_si)
	{
		// Returns true when an entry is added or its data changes, and false when the existing
		// entry already holds data_si.
		if (get_name_b(a_ai, name_si))
		{
			if (z_n.equal_b(data_si, get_name_data_n.data_s))
			{
				return false;
			}
			get_name_data_n.data_s = data_si;
			return true;
		}

		z_n.add_v(a_ai, new ii_data_l(name_si, data_si, "", z_n));

		return true;
	}

	public bool get_name_add_b(System.Collections.ArrayList a_ai, string name_si)
	{
		return get_name_b(a_ai, name_si, 1);
	}

	public bool get_name_b(System.Collections.ArrayList a_ai, string name_si)
	{
		return get_name_b(a_ai, name_si, 0);
	}

	private bool get_name_b(System.Collections.ArrayList a_ai, string name_si, int sw_ii)
	{
		// The first entry with a matching name wins and becomes get_name_data_n.
		for (int i1_i = 0; z_n.count(a_ai) > i1_i; i1_i++)
		{
			if (z_n.equal_b(name_si, ((ii_data_l)z_n.get_n(a_ai, i1_i)).name_s))
			{
				get_name_data_n = (ii_data_l)z_n.get_n(a_ai, i1_i);
				return true;
			}
		}

		// With sw_ii 1, a missing name is appended with empty data and made current.
		if (sw_ii == 1)
		{
			z_n.add_v(a_ai, get_name_data_n = new ii_data_l(name_si, "", "", z_n));
			return true;
		}

		get_name_data_n = null;
		return false;
	}

	public bool init_sw_b()
	{
		// Loads z_n.sw_a through select_etc with the "%" marker.
		if (sql_n.select_etc(z_n.sw_a, "%") != 0)
		{
			return false;
		}
		return true;
	}

	public bool job_program_b()
	{
		z_n.sql_program_s = "";
		string s_s = "";
		// Reads the menu row for job_s split 4+2+2+2 into MENU0 to MENU3, in the current language,
		// not cancelled. A REAL run accepts only rows with a blank TEST. For db_c 'D', PERMISSION
		// is cast to VARCHAR(4).
		string job_program_sql_s = "SELECT ZZZZZZ_COPY1,ZZZZZZ_COPY2,ZZZZZZ_COPY3,ZZZZZZ_COPY4,ZZZZZZ_COPY5,"

				+ (z_n.db_c != 'D' ? "" : "CAST(") + "ZZZZZZ_PERMISSION" + (z_n.db_c != 'D' ? "" : " AS VARCHAR(4))")

					+ ",ZZZZZZ_PART,ZZZZZZ_SECURITY,ZZZZZZ_PROGRAM_KIND,ZZZZZZ_MENU FROM " + sql_n.m_real_dbo_zzzzzz_s()
						+ "_I_MENU_TABLE WHERE ZZZZZZ_LANG=" + sql_char_s(z_n.lang_s)

						+ " AND ZZZZZZ_MENU0='" + sql_string_s(z_n.substring_s(z_n.job_s, 0, 4)) + "' AND ZZZZZZ_MENU1='"
						+ sql_string_s(z_n.substring_s(z_n.job_s, 4, 2)) + "'" + " AND ZZZZZZ_MENU2='" + sql_string_s(z_n.substring_s(z_n.job_s, 6, 2))
						+ "'" + " AND ZZZZZZ_MENU3='" + sql_string_s(z_n.substring_s(z_n.job_s, 8, 2)) + "'"

						+ (!z_n.equal_b(z_n.test_s, "REAL") ? "" : " AND ZZZZZZ_TEST=' '")
						+ " AND Z_CANCEL=' '";

		if (sql_n.sql_dbo_zzzz(job_program_sql_s) != 0)
		{
			return false;
		}
		if (z_n.db_record_cnt == 0)
		{
			z_n.err_s = "not found menu (" + z_n.job_s + ")";
			return false;
		}

		ii_program_l pg_n;
		pg_n = program_n;
		// program_n must already be set. Permission, part, security, kind and name come from
		// columns 5 to 9 of this first row only.
		pg_n.job_permission_default_s = z_n.menu_permission_s = (string)z_n.get_n(sql_n.sql_a, 5);

		z_n.part_s = (string)z_n.get_n(sql_n.sql_a, 6);
		z_n.menu_security_s = (string)z_n.get_n(sql_n.sql_a, 7);
		z_n.menu_kind_s = (string)z_n.get_n(sql_n.sql_a, 8);
		// Any kind other than "INPUT" counts as "OUT".
		z_n.inp_out_s = !z_n.equal_b(z_n.menu_kind_s, "INPUT") ? "OUT" : "INP";
		z_n.job_name_s = (string)z_n.get_n(sql_n.sql_a, 9);

		z_n.add_v(z_n.program_name_a, z_n.job_s);

		int i4_i = 0;
		// COPY2 "ZZZZZZZZZZ" makes the row redirect to the job named in COPY1. The loop adds that
		// name and reads its row. The sixth read in a chain fails with the "over (5)" error.
		while (z_n.equal_b((string)z_n.get_n(sql_n.sql_a, 1), "ZZZZZZZZZZ"))
		{
			string cj1_s = z_n.trim_s((string)z_n.get_n(sql_n.sql_a, 0));
			z_n.add_v(z_n.program_name_a, cj1_s);
			job_program_sql_s = "SELECT ZZZZZZ_COPY1,ZZZZZZ_COPY2,ZZZZZZ_COPY3,ZZZZZZ_COPY4,ZZZZZZ_COPY5,"

					+ (z_n.db_c != 'D' ? "" : " CAST(") + "ZZZZZZ_PERMISSION" + (z_n.db_c != 'D' ? "" : " AS VARCHAR(4))")

						+ ",ZZZZZZ_PART,ZZZZZZ_SECURITY,ZZZZZZ_PROGRAM_KIND,ZZZZZZ_MENU FROM " + sql_n.m_real_dbo_zzzzzz_s()
							+ "_I_MENU_TABLE WHERE ZZZZZZ_LANG=" + sql_char_s(z_n.lang_s)

							+ " AND ZZZZZZ_MENU0='" + sql_string_s(z_n.substring_s(cj1_s, 0, 4)) + "'" + " AND ZZZZZZ_MENU1='"
							+ sql_string_s(z_n.substring_s(cj1_s, 4, 2)) + "'" + " AND ZZZZZZ_MENU2='" + sql_string_s(z_n.substring_s(cj1_s, 6, 2))
							+ "'" + " AND ZZZZZZ_MENU3='" + sql_string_s(z_n.substring_s(cj1_s, 8, 2)) + "'"

							+ (!z_n.equal_b(z_n.test_s, "REAL") ? "" : " AND ZZZZZZ_TEST=' '")
							+ " AND Z_CANCEL=' '";

			if (sql_n.sql_dbo_zzzz(job_program_sql_s) != 0)
			{
				return false;
			}

			if (z_n.db_record_cnt == 0)
			{
				z_n.err_s = "not found copy menu (" + cj1_s + "(" + z_n.job_s + "))";
				return false;
			}

			if (5 <= i4_i)
			{
				z_n.err_s = "over (5) menu 'ZZZZZZZZZZ'(" + cj1_s + "(" + z_n.job_s + "))";
				return false;
			}
			i4_i++;
		}

		// COPY1 to COPY5 of the final row follow the job names in program_name_a.
		for (int i1_i = 0; i1_i < 5; i1_i++)
		{
			z_n.add_v(z_n.program_name_a, z_n.trim_s((string)z_n.get_n(sql_n.sql_a, i1_i)));
		}

		for (int i1_i = 0; i1_i < z_n.count(z_n.program_name_a); i1_i++)
		{
			if (!z_n.equal_b((string)z_n.get_n(z_n.program_name_a, i1_i), ""))
			{
				// Each non-empty name adds a UNION branch tagged with its list index. ORDER BY 1,2
				// then sorts by that tag and by SEQ, and programs starting with '*' are left out.
				z_n.sql_program_s = z_n.sql_program_s + s_s + "SELECT '" + i1_i + "',ZZZZZZ_SEQ,ZZZZZZ_PROGRAM FROM "
										+ sql_n.m_real_dbo_zzzzzz_s() + "_I_PROGRAM_TABLE WHERE ZZZZZZ_JOB='" + sql_string_s((string)z_n.get_n(z_n.program_name_a, i1_i))
										+ "' AND Z_CANCEL=' ' AND ZZZZZZ_PROGRAM NOT LIKE '*%'";
				s_s = " UNION ";
			}
		}

		z_n.sql_program_s = z_n.sql_program_s + " ORDER BY 1,2";

		return true;
	}

	public void error_log_v(string msg_si)
	{
		// The trace always gets the message with CR and LF turned into spaces; only REAL runs also
		// write it to the error table.
		trace_v(0, z_n.replace_s(z_n.replace_s(msg_si, '\r', ' '), '\n', ' '));
		if (!z_n.equal_b(z_n.test_s, "REAL"))
		{
			return;
		}

		int i1_i;
		ii_zz_l j_n = new ii_zz_l();

		i1_i = 0;

		// Walks the message, summing z_n.form_length, and stops at the first character that would
		// take the total past 49998. j_n.i then marks how much of msg_si is stored.
		for (j_n.i = 0; j_n.i < z_n.length(msg_si); j_n.i++)
		{
			if (49998 < i1_i + z_n.form_length(j_n, z_n.get_c(msg_si, j_n.i)))
			{
				break;
			}

			i1_i = i1_i + z_n.form_length(j_n, z_n.get_c(msg_si, j_n.i));
		}

		sql_n.sql_dbo_zzzz("INSERT INTO " + sql_n.m_real_dbo_zzzzzz_s() + "_I_ERROR_TABLE(" + z_insert_name_s()
				+ ",ZZZZZZ_TIME,ZZZZZZ_JOB,ZZZZZZ_COMPUTER,ZZZZZZ_ERROR" + ") VALUES(" + z_insert_value_s()

				+ "," + db_n.now17_s + "," + sql_char_s(z_n.job_s) + "," + sql_char_s(z_n.computer_s) + ","
				+ sql_nchar_s(z_n.substring_s(msg_si, 0, j_n.i)) + ")");

	}

	public bool option_b(string s2_si)
	{
		string[] a_a;
		ii_read_l read_n = new ii_read_l(z_n);

		// exe_option_s is recorded before the file is read, so it is set even when option_b fails.
		z_n.exe_option_s = z_n.exe_param_s + " " + s2_si;

		// Open and read failures return false without setting z_n.err_s here.
		if (!read_n.open_b(z_n.get_bin_path_s() + s2_si, ""))
		{
			return false;
		}
		if (read_n.read() != 0)
		{
			read_n.close_v();
			return false;
		}
		read_n.close_v();

		a_a = z_n.split_sx(read_n.data_s, '\t');

		// Exactly eleven tab-separated fields are required. The three password fields are kept
		// untrimmed, and the last field must pass pwd32check_b. Any other outcome sets err_s to
		// the file path plus " Error".
		if (z_n.count(a_a) == 11)
		{
			z_n.lang_system_s = z_n.trim_s(a_a[0]);
			z_n.server_name_s = z_n.trim_s(a_a[1]);
			z_n.system_s = z_n.trim_s(a_a[2]);
			set_db_soft_v(z_n.trim_s(a_a[3]));
			z_n.setup_s = z_n.trim_s(a_a[4]);
			z_n.instance_s = z_n.trim_s(a_a[5]);
			z_n.system_name_s = z_n.trim_s(a_a[6]);
			z_n.password_real_s = a_a[7];
			z_n.password_test_s = a_a[8];
			z_n.password_link_s = a_a[9];
			if (ii_password_l.pwd32check_b(a_a[10], z_n))
			{
				return true;
			}
		}

		z_n.err_s = z_n.get_bin_path_s() + s2_si + " Error";

		return false;
	}

	public void java_exe_name_v()
	{
	}

	public int process_i(string s1_si, string s2_si, string test_si)
	{
		// When os_c is 'U', "mono" is run with the exe name as its first argument. The arguments
		// are lang, options, s1_si and test_si, then the person arguments when person_security_s
		// is set, and s2_si last.
		return z_n.process(z_n.os_c != 'U' ? z_n.exe_name_s : "mono",
				(z_n.os_c != 'U' ? "" : z_n.exe_name_s + " ")
					+ z_n.lang_s + " " + z_n.exe_option_s + " " + s1_si + " " + test_si + " "

					+ (!z_n.equal_b(z_n.person_security_s, "") ? "ZZZZZZ_ARG_PERSON=" + z_n.arg_set_s(z_n.person_s)
							+ " ZZZZZZ_ARG_PERMISSION=" + z_n.arg_set_s(z_n.person_permission_s) + " ZZZZZZ_ARG_PERSON_NAME="
							+ z_n.arg_set_s(z_n.person_name_s) + " ZZZZZZ_ARG_SECURITY=" + z_n.person_security_s
							+ " ZZZZZZ_ARG_PASS=" + z_n.arg_set_s(pass_menu_s(z_n.person_security_s,
							z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 8, 6)) + s1_si)
								+ " "
								: "")

					+ s2_si, false);
	}

	public string pass_menu_s(string i1_s, string i2_s)
	{
		// The inner pwd15_s covers computer, system, and person plus pass_date_s plus i2_s; the
		// outer covers permission plus i1_s, setup_s and the inner result.
		return ii_password_l.pwd15_s(z_n.person_permission_s + i1_s, z_n.setup_s, ii_password_l.pwd15_s(z_n.computer_s,
				z_n.system_s, z_n.person_s + pass_date_s + i2_s, z_n), z_n);
	}

	public void set_db_soft_v(string db_soft_si)
	{
		z_n.db_soft_s = db_soft_si;
		// An empty name gives 'M', a MYSQL or MRDB prefix gives 'L', and SYMF gives 'F'; otherwise
		// the first character is used, so "ORACLE" gives 'O'.
		z_n.db_c = z_n.length(z_n.db_soft_s) != 0
							? !z_n.starts_with_b(z_n.db_soft_s, "MYSQL") && !z_n.starts_with_b(z_n.db_soft_s, "MRDB") ? !z_n
										.starts_with_b(z_n.db_soft_s, "SYMF") ? z_n.get_c(z_n.db_soft_s, 0) : 'F' : 'L' : 'M';

		set_db_v();
	}

	public void set_db_v()
	{
		// db_n is reconfigured for the new database, then sql_n is closed with z_n.COMMIT.
		db_n.set_b(z_n.db_c, z_n.system_s, z_n.db_soft_s, z_n);
		sql_n.sql_close_v(z_n.COMMIT, 0);
	}

	public void set_password_v(ii_zz_l s_ni)
	{
		// Runs only for job ZZZZ010540 in a REAL run on a machine whose upper-cased name equals
		// server_name_s.
		if (z_n.equal_b(z_n.job_s, "ZZZZ010540") && z_n.equal_b(z_n.test_s, "REAL")
								&& z_n.equal_b(z_n.server_name_s, z_n.upper_s(z_n.machine_name_s())))
		{
			// The markers *REAL*, *TEST* and *LINK* are replaced with the results of pwddb_s for
			// the stored passwords.
			s_ni.s = z_n.replace_s(s_ni.s, "*REAL*", ii_password_l.pwddb_s(z_n.password_real_s, "_PASSWORD_REAL", z_n, "OUT"));
			s_ni.s = z_n.replace_s(s_ni.s, "*TEST*", ii_password_l.pwddb_s(z_n.password_test_s, "_PASSWORD_TEST", z_n, "OUT"));
			s_ni.s = z_n.replace_s(s_ni.s, "*LINK*", ii_password_l.pwddb_s(z_n.password_link_s, "_PASSWORD_LINK", z_n, "OUT"));
		}
	}

	public string sql_nchar_s(string s_si)
	{
		return db_n.n_s + sql_char_s(s_si);
	}

	public string sql_string_s(string s_si)
	{
		// Quotes are doubled; for P90, P8* or db_c 'L', backslashes are doubled too, so a'b\c
		// becomes a''b\\c.
		return !z_n.equal_b(z_n.db_soft_s, "P90") && !z_n.starts_with_b(z_n.db_soft_s, "P8") && z_n.db_c != 'L' ? z_n
					.replace_s(s_si, "'", "''") : z_n.replace_s(z_n.replace_s(s_si, "'", "''"), "\\", "\\\\");
	}

	public string sql_data_s(ii_data_l data_ni, string s_si)
	{
		// s_si is the LIKE mode: "L" adds a trailing %, "I" adds % at both ends, and "E" adds a
		// leading %.
		int i_i = 0;
		string s1_s = "'";
		string s2_s = data_ni.data_s;
		// Numeric types without a mode are unquoted. An empty value, or one made only of 0, +, -
		// and '.', becomes 0; for example, "-0.00" gives 0, while "0012" stays as it is.
		if (z_n.equal_b(s_si, "") && z_n.equal_b(data_ni.type1_s, "+", "-", "F"))
		{
			s1_s = "";
			if (z_n.equal_b(data_ni.data_s, ""))
			{
				s2_s = "0";
			}
			for (i_i = 0; i_i < z_n.length(s2_s); i_i++)
			{
				if (z_n.get_c(s2_s, i_i) != '0' && z_n.get_c(s2_s, i_i) != '+' && z_n.get_c(s2_s, i_i) != '-'
										&& z_n.get_c(s2_s, i_i) != '.')
				{
					break;
				}
			} //for
			if (i_i == z_n.length(s2_s))
			{
				s2_s = "0";
			}
		} //if:type_c
		else if (z_n.equal_b(data_ni.type1_s, "E"))
		{
			// Dates go through date_time_edit_s with mode 2 and are quoted.
			s2_s = z_n.date_time_edit_s(s2_s, 2);
			s1_s = "'";
		}
		else if (z_n.equal_b(s_si, "") && z_n.equal_b(data_ni.data_s, ""))
		{
			s2_s = " ";
		}
		else
		{
			s2_s = sql_string_s(s2_s);
		}
		//end_of_if
		return (z_n.equal_b(s1_s, "'") && !z_n.equal_b(sql_nchar_s(data_ni), "") ? db_n.n_s : "") + s1_s
									+ (!z_n.equal_b(s_si, "I", "E") ? "" : "%") + s2_s + (!z_n.equal_b(s_si, "L", "I") ? "" : "%")
									+ s1_s;
	}

	public string sql_nchar_s(ii_data_l data_ni)
	{
		// Returns db_n.n_s when the first character of type1 is in TYPE1_NCHAR_S or type2_c is in
		// TYPE2_NCHAR_S, and "" otherwise.
		return z_n.index(z_n.TYPE1_NCHAR_S, z_n.get_c(data_ni.type1_s, 0)) != -1
								|| z_n.index(z_n.TYPE2_NCHAR_S, data_ni.type2_c) != -1 ? db_n.n_s : "";
	}

	public string sql_permission_s()
	{
		// Returns "ZZZZ" when reading job_permission_s throws, for example when program_n is null.
		try
		{
			return program_n.job_permission_s;
		}
		catch (Exception)
		{
			return "ZZZZ";
		}
	}

	public void trace_v(int sw_ii, string s_si)
	{
		// Writes when sw_trace_s is "1", or when it is "0" and sw_ii is 1. The first write uses
		// the current trace_add_s mode, and every later write appends.
		if (z_n.equal_b(z_n.sw_trace_s, "1") || z_n.equal_b(z_n.sw_trace_s, "0") && sw_ii == 1)
		{
			z_n.write_b(z_n.get_tmp_path_s(z_n.dir_s) + z_n.trace_file_s, z_n.trace_add_s, "UTF-8,W", s_si);
			z_n.trace_add_s = "ADD";
		}
	}

	public int use_job(int sw_ii)
	{
		// Runs when forced by sw_ii or when sw_use_job is pending, and clears the pending flag
		// even for TEST runs.
		if (sw_ii == 0 && sw_use_job == 0)
		{
			return 0;
		}

		sw_use_job = 0;

		if (z_n.equal_b(z_n.test_s, "TEST"))
		{
			return 0;
		}

		string tn_s, tw_s;
		tn_s = sql_n.m_real_dbo_zzzzzz_s() + "_I_USE_TABLE";
		tw_s = " WHERE ZZZZZZ_YEAR_MONTH=" + db_n.sql_yyyymm_s + " AND ZZZZZZ_JOB=" + sql_char_s(z_n.job_s)
							+ " AND ZZZZZZ_COMPUTER=" + sql_char_s(z_n.computer_s) + " AND ZZZZZZ_PERSON=" + sql_char_s(!z_n.equal_b(z_n.person_s, "") ? z_n.person_s : "?");

		// Inserts a zero-count row for this month, job, computer and person, with "?" for an empty
		// person. It is guarded by NOT EXISTS except for db_c 'L'. The "*" in from_dual_s becomes
		// system_s plus the first character of real_test_s.
		if (sql_n.sql_dbo_zzzz("INSERT INTO  " + tn_s + "(Z_ADD,ZZZZZZ_YEAR_MONTH,ZZZZZZ_JOB,ZZZZZZ_COMPUTER,ZZZZZZ_PERSON,ZZZZZZ_USE)"
								+ "SELECT " + db_n.now17_s + "," + db_n.sql_yyyymm_s + "," + sql_char_s(z_n.job_s) + ","
								+ sql_char_s(z_n.computer_s) + "," + sql_char_s(!z_n.equal_b(z_n.person_s, "") ? z_n.person_s : "?") + ",0 "
									+ z_n.replace_s(db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1))

									+ (z_n.db_c != 'L' ? " WHERE NOT EXISTS(SELECT ZZZZZZ_YEAR_MONTH FROM " + tn_s + tw_s + ")"
											: "")) != 0)
		{
			return 5;
		}

		// The count is then incremented and the row un-cancelled; either SQL failure returns 5.
		if (sql_n.sql_dbo_zzzz("UPDATE " + tn_s + " SET ZZZZZZ_USE=ZZZZZZ_USE+1,Z_CANCEL=' '" + tw_s) != 0)
		{
			return 5;
		}

		return 0;
	}

	public string z_create_s()
	{
		// Audit column definitions: Z_CANCEL, Z_CHANGE and Z_ADD are CHAR(17), each _PERSON is
		// CHAR(8), then LAST_COMPUTER CHAR(15) and LAST_JOB CHAR(10), all defaulting to ' ' NOT
		// NULL.
		return z_create_s("CANCEL") + "," + z_create_s("CHANGE") + "," + z_create_s("ADD") + ",Z_LAST_COMPUTER"
							+ z_char_s("15") + ",Z_LAST_JOB" + z_char_s("10");
	}

	private string z_char_s(string s_si)
	{
		return " CHAR(" + s_si + ") DEFAULT ' ' NOT NULL";
	}

	public string z_insert_name_s()
	{
		// Gives Z_ADD,Z_ADD_PERSON,Z_LAST_COMPUTER,Z_LAST_JOB, matching the order of
		// z_insert_value_s: time, person, computer, job.
		return z_z_s("ADD", "") + "," + z_last_s("");
	}

	public string z_insert_value_s()
	{
		return db_n.now17_s + "," + sql_char_s(z_n.person_s) + "," + sql_char_s(z_n.computer_s) + "," + sql_char_s(z_n.job_s);
	}

	public string z_update_s(string s_si, string head_si, string out_alias_si)
	{
		int i_i = 0;
		string s1_s = "=";

		// "ADD_CHANGE1" yields the column list only, "ADD_CHANGE2" the values only, and other
		// "ADD_CHANGE" modes yield col=value pairs. Any other s_si, such as "CHANGE", sets
		// Z_CHANGE to now and Z_CHANGE_PERSON to the person.
		if (z_n.equal_b(s_si, "ADD_CHANGE1"))
		{
			i_i = 1;
			s1_s = "";
		}
		else if (z_n.equal_b(s_si, "ADD_CHANGE2"))
		{
			i_i = 2;
			s1_s = "";
		}
		else if (z_n.starts_with_b(s_si, "ADD_CHANGE"))
		{
			i_i = 3;
		}

		return (i_i != 0 ? (i_i != 2 ? out_alias_si + "Z_ADD" : "") + s1_s
							+ (i_i != 1 ? "CASE WHEN " + head_si + "Z_CANCEL=' ' THEN " + head_si + "Z_ADD ELSE " + db_n.now17_s
														+ " END" : "")
														+ "," + (i_i != 2 ? out_alias_si + "Z_ADD_PERSON" : "") + s1_s
														+ (i_i != 1 ? "CASE WHEN " + head_si + "Z_CANCEL=' ' THEN " + head_si + "Z_ADD_PERSON ELSE "
																+ sql_char_s(z_n.person_s) + " END" : "")
																+ "," + (i_i != 2 ? out_alias_si + "Z_CHANGE" : "") + s1_s
																+ (i_i != 1 ? "CASE WHEN " + head_si + "Z_CANCEL=' ' THEN " + db_n.now17_s + " ELSE "
																		+ head_si + "Z_CHANGE END" : "") + ","
																		+ (i_i != 2 ? out_alias_si + "Z_CHANGE_PERSON" : "") + s1_s
																		+ (i_i != 1 ? "CASE WHEN " + head_si + "Z_CANCEL=' ' THEN " + sql_char_s(z_n.person_s)
																				+ " ELSE " + head_si + "Z_CHANGE_PERSON END" : "") + ","
																				+ (i_i != 2 ? out_alias_si + "Z_CANCEL" : "") + s1_s
																				+ (i_i != 1 ? "CAST(' ' AS CHAR(17))" : "") : out_alias_si + "Z_" + s_si + "=" + db_n.now17_s
																				+ "," + out_alias_si + "Z_" + s_si + "_PERSON=" + sql_char_s(z_n.person_s)

																				+ (!z_n.equal_b(s_si, "ADD") ? ""
																						: "," + out_alias_si + "Z_CHANGE=CAST(' ' AS CHAR(17))," + out_alias_si + "Z_CANCEL=CAST(' ' AS CHAR(17))"))

																						+ "," + (i_i != 2 ? out_alias_si + "Z_LAST_COMPUTER" : "") + s1_s
																						+ (i_i != 1 ? sql_char_s(z_n.computer_s) : "") + "," + (i_i != 2 ? out_alias_si + "Z_LAST_JOB" : "")
																						+ s1_s + (i_i != 1 ? sql_char_s(z_n.job_s) : "");
	}

	private string z_last_s(string sep_si)
	{
		// sep_si wraps each name; for example, a double-quote sep gives
		// "Z_LAST_COMPUTER","Z_LAST_JOB".
		return sep_si + "Z_LAST_COMPUTER" + sep_si + "," + sep_si + "Z_LAST_JOB" + sep_si;
	}

	private string z_z_s(string s_si, string sep_si)
	{
		return sep_si + "Z_" + s_si + sep_si + "," + sep_si + "Z_" + s_si + "_PERSON" + sep_si;
	}

	public string z_all_name_s(string sep_si)
	{
		// Eight names in the order CANCEL, CHANGE, ADD, then the two LAST columns.
		return z_z_s("CANCEL", sep_si) + "," + z_z_s("CHANGE", sep_si) + "," + z_z_s("ADD", sep_si) + ","
							+ z_last_s(sep_si);
	}

	private string z_create_s(string s_si)
	{
		return "Z_" + s_si + " " + z_char_s("17") + ",Z_" + s_si + "_PERSON" + z_char_s("8");
	}

	// "User ID=..;Password=..;" of a connection string, each value quoted by the connection
	// string rules where it holds a ';' or a quote, so that it cannot add or change a setting.
	public string connection_user_s(string user_id_si, string passwd_si)
	{
		System.Text.StringBuilder s_n = new System.Text.StringBuilder();
		System.Data.Common.DbConnectionStringBuilder.AppendKeyValuePair(s_n, "User ID", user_id_si);
		System.Data.Common.DbConnectionStringBuilder.AppendKeyValuePair(s_n, "Password", passwd_si);
		return s_n + ";";
	}

	public string sql_char_s(string s_si)
	{
		// An empty string becomes ' ' (a single space), never ''.
		return "'" + (!z_n.equal_b(s_si, "") ? sql_string_s(s_si) : " ") + "'";
	}

	public void space_cut_v(ii_zz_l s_ni)
	{
		int i_i = 0;
		// Keeps the text before the first space; text without a space is unchanged.
		if ((i_i = z_n.index(s_ni.s, ' ')) != -1)
		{
			s_ni.s = z_n.substring_s(s_ni.s, 0, i_i);
		}
	}

	public string bat_param_s()
	{
		// Each field is separated by spaces, with a leading and a trailing space.
		return " " + z_n.iv_s + " " + z_n.lang_system_s + " " + z_n.real_test_s + " " + z_n.system_s + " "
							+ work_s() + " ";
	}

	public string work_s()
	{
		// Joins the permission, "__", the first letter of inp_out_s ("I" or "O"), "T", then the
		// job and the current hour and minute.
		return program_n.job_permission_s + "__" + z_n.substring_s(z_n.inp_out_s, 0, 1) + "T" + z_n.job_s
					+ z_n.hh_s + z_n.mm_s;
	}

	public string work_table_s()
	{
		// window_s ("00" unless changed) ends the name, after "M" and the computer name.
		return program_n._pmx_wp_s() + "M" + z_n.computer_s + window_s;
	}
}
