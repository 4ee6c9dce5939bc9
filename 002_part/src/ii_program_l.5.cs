/*
 * Builds SQL fragments from a program's field lists, checks sign-ins against the security tables,
 * and shows status text in the message area. select_s, o_insert_update_s, get_sql_select_s and
 * sql_data_all_s compose SELECT, INSERT/UPDATE and WHERE text from ii_data_l entries in set_a and
 * data_a. The constructor seeds those lists with fixed first entries, "_DUMMY" in set_a and
 * "_START" in data_a; the SQL loops start at index 1 and so skip them. password_b reads the
 * person's security row, compares the password and tracks failed tries, then calls
 * security_check_b to decide whether job or group rows must also allow access. display_msg_v
 * writes either normal text or z_n.err_s into msg_data_n.
 */
using System;
using System.Collections;
using System.Windows.Forms;

public partial class ii_program_l
{
    string select_s(ii_data_l i_n)
    {
        // now_n is set before anything else, so later code that reads now_n sees this field even
        // when the SQL text comes from its name. A blank select text falls back to the alias
        // column name built from name_s.
        now_n = i_n;
        return (z_n.equal_b(z_n.trim_s(i_n.select_s), "") ? z_mt_n.set_alias_column_name_s(i_n.name_s) : z_mt_n.edit_s(z_n.trim_s(i_n.select_s)));
    }
    /// <summary>
    /// Builds the column part of an INSERT or UPDATE from o_insert_update_sx. For "_O_INSERT" with
    /// entries {"W.A","F.B"} the result is "(A,B,&lt;names&gt;)
    /// VALUES(&lt;ws&gt;A,&lt;fs&gt;B,&lt;values&gt;)". For an update it is "SET
    /// A=&lt;ws&gt;A,B=&lt;fs&gt;B" plus the ADD or CHANGE extra.
    /// </summary>
    string o_insert_update_s(string si)
    {
        string s = "", s1 = "", s2 = "";
        for (int i = 0; i < z_n.count(o_insert_update_sx); i++)
        {
            // The source prefix is reset on every entry, so an "F." choice does not carry over to
            // the next column. Entries without a prefix use o_ws_s.
            s = z_mt_n.db_n.o_ws_s;
            // The prefix test is case-insensitive. The array entry is rewritten in place without
            // its two-character prefix, so a later call sees the bare name.
            if (z_n.starts_with_b(z_n.upper_s(o_insert_update_sx[i]), "W."))
                o_insert_update_sx[i] = z_n.substring_s(o_insert_update_sx[i], 2);
            else if (z_n.starts_with_b(z_n.upper_s(o_insert_update_sx[i]), "F."))
            {
                o_insert_update_sx[i] = z_n.substring_s(o_insert_update_sx[i], 2);
                s = z_mt_n.db_n.o_fs_s;
            }
            // Any si starting with "_O_INSERT" gets the parenthesised form. Only the exact value
            // "_O_INSERT" adds the extra name and value lists below.
            if (z_n.starts_with_b(si, "_O_INSERT"))
            {
                s1 = s1 + (z_n.equal_b(s1, "") ? "(" : ",") + o_insert_update_sx[i];
                s2 = s2 + (z_n.equal_b(s2, "") ? " VALUES(" : ",") + s + o_insert_update_sx[i];
            }
            else
                s1 = s1 + (z_n.equal_b(s1, "") ? "SET " : ",") + o_insert_update_sx[i] + "=" + s + o_insert_update_sx[i];
        }
        if (z_n.equal_b(si, "_O_UPDATE_ADD"))
            s1 += "," + z_mt_n.z_update_s("ADD", "", "");
        else if (z_n.equal_b(si, "_O_UPDATE_CHANGE"))
            s1 += "," + z_mt_n.z_update_s("CHANGE", "", "");
        else if (z_n.equal_b(si, "_O_INSERT"))
        {
            s1 += "," + z_mt_n.z_insert_name_s();
            s2 += "," + z_mt_n.z_insert_value_s();
        }
        // Only the insert form closes the column list and appends the VALUES list. Other values of
        // si return the SET text alone.
        return s1 + (z_n.starts_with_b(si, "_O_INSERT") ? ")" + s2 + ")" : "");
    }
    bool set_data_err_b(string s_si)
    {
        // Sets the error text and returns false, so the message can be set and the failure
        // returned in one expression.
        z_n.err_s = "not found (data name) (" + s_si + ") ";
        return false;
    }
    bool set_data_err2_b(string property_s)
    {
        z_n.err_s = "not found (property name) (" + property_s + ") ";
        return false;
    }
    /// <summary>
    /// Returns 0, 1 or 2 rather than a bool, and may move the cursor z_n.prog_n.i. It returns 0 if
    /// any of the i_ii characters at the cursor is '=' or lies past the end of the text. After that
    /// it skips spaces and looks for '+' or '-'.
    /// </summary>
    int sw_check_b(int i_ii, string s1_si, string s2_si)
    {
        int i_i = 0;
        for (i_i = 0; i_i < i_ii; i_i++)
        {
            if (z_n.length(z_n.prog_s_n.s) <= z_n.prog_n.i + i_i || z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i + i_i) == '=')
                return 0;
        }
        char s = ' ';
        // Example with i_ii=2 and text "ab +" at the cursor: "ab" passes, the space is skipped,
        // and '+' is found at i_i=1.
        for (i_i = 0; z_n.prog_n.i + i_ii + i_i < z_n.length(z_n.prog_s_n.s); i_i++)
        {
            if (z_n.equal_b(z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i + i_ii + i_i), ' '))
                continue;
            if (z_n.equal_b(s = z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i + i_ii + i_i), '+', '-'))
            {
                // With the left test true, the cursor moves 1+i_i (2 in the example) and '+' gives
                // 2. Otherwise the cursor moves past the token, spaces and sign (4 in the example)
                // and the mapping flips, so '+' gives 1.
                if (z_n.prog_left_b(s1_si) || (!z_n.equal_b(s2_si, "") && z_n.prog_left_b(s2_si)))
                {
                    z_n.prog_n.i += 1 + i_i;
                    return '+' == s ? 2 : 1;
                }
                z_n.prog_n.i += 1 + i_i + i_ii;
                return '-' == s ? 2 : 1;
            }
            // Any other character ends the search, returning 0 with the cursor unchanged.
            break;
        }
        return 0;
    }
    bool set_old_data_data_b(string name_si)
    {
        // The three result fields are cleared first, so every return path leaves no stale match
        // behind.
        set_data_data_n = null;
        set_data_data_s = "";
        set_data_type_c = ' ';
        if (z_n.length(name_si) > 0)
        {
            // A list holding a single program returns true with the fields still cleared.
            if (1 == z_n.count(z_mt_n.program_list_n.a))
                return true;
            // Walks from the second-to-last program back to the first, skipping the last entry.
            // The first hit wins.
            for (int i = z_n.count(z_mt_n.program_list_n.a) - 2; i >= 0; i--)
            {
                // A name such as "&.X" is rewritten with that program's alias, e.g. alias "X1"
                // gives "&X1.X". Other names are used as given.
                string s = (z_n.starts_with_b(name_si, "&.") ? "&" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).table_alias_s + z_n.substring_s(name_si, 1) : name_si);
                // The lookup order is data_a, set_a, work_a, then table_a.
                if (set_data_data_b(s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).data_a))
                    return true;
                if (set_data_data_b(s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).set_a))
                    return true;
                if (set_data_data_b(s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).work_a))
                    return true;
                if (set_data_data_b(s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).table_a))
                    return true;
            }
        }
        return false;
    }
    // (DATA) (SET) (PASSWORD) (START) HANTEi

    public bool now_kind_b()
    {
        return z_n.equal_b(now_kind_s, "DATA", "SET", "PASSWORD", "START");
    }
    public void display_msg_v(string s_si)
    {
        msg_data_n.data_s = s_si;
        // -1 keeps the text just stored and picks the brush code from whether it is empty.
        display_msg_v(-1);
    }
    public void display_msg_v(int sw_ii)
    {
        ii_zz_l zz_n = new ii_zz_l();
        // In PASSWORD mode nothing is shown and msg_data_n is left untouched.
        if (z_n.equal_b(now_kind_s, "PASSWORD"))
            return;
        // 0 clears the message. Any other value besides -1 either shows now_n.message_s, when
        // sw_err is off, or shows z_n.err_s with brush 'R' and writes it to the trace.
        if (0 == sw_ii)
        {
            msg_data_n.org_Brush_n = z_n.Brush_n('N');
            msg_data_n.data_s = "";
        }
        else if (-1 == sw_ii)
            msg_data_n.org_Brush_n = z_n.Brush_n
                (z_n.equal_b(msg_data_n.data_s, "") ? 'N' : 'L');
        else if (z_n.SW_OFF == z_mt_n.sw_err)
        {
            z_mt_n.edit_b(zz_n, now_n.message_s);
            msg_data_n.data_s = zz_n.s;
            msg_data_n.org_Brush_n = z_n.Brush_n
                (z_n.equal_b(msg_data_n.data_s, "") ? 'N' : 'L');
        }
        else
        {
            msg_data_n.org_Brush_n = z_n.Brush_n('R');
            msg_data_n.data_s = z_n.err_s;
            if (!z_n.equal_b(z_n.db_error_s, ""))
            {
                // Any DB error text is traced before the general error text.
                z_mt_n.trace_v(1, "*?(DB_ERROR)?*" + z_n.db_error_s);
            }
            z_mt_n.trace_v(1, "*?(ERROR)?*" + z_n.err_s);
        }
        display_v(0, msg_data_n, 2, 4);
    }
    string get_sql_select_s(string s_si, int lock_ii)
    {
        ii_zz_l ii_zz_n = new ii_zz_l();
        // table_s is edited and stored in table_edit_s as a side effect, so the field holds the
        // last edited table name.
        z_mt_n.edit_b(ii_zz_n, table_s);
        table_edit_s = ii_zz_n.s;
        // The key conditions are ANDed after "WHERE". sql_data_all_s starts with a single space,
        // giving "WHERE A=... AND B=...". lock_ii==1 wraps the WHERE text with the two database
        // lock fragments.
        return "SELECT " + s_si + " FROM " + table_edit_s + (1 == lock_ii ? z_mt_n.db_n.lock1_s : "") + " WHERE" + sql_data_all_s(" AND ", 'K', 1, "") + (1 == lock_ii ? z_mt_n.db_n.lock2_s : "");
    }
    string sql_data_s(ii_zz_l sep_s_ni, ii_data_l data_ni, string sep_si, int name_ii, string chg_si)
    {
        // sep_s_ni is shared across calls. The first emitted field takes its initial " ", and
        // every later field takes sep_si.
        string s = sep_s_ni.s;
        // When the mode is CHANGE in an INPUT program, unchanged fields return "" before the
        // separator is consumed. The next changed field therefore still gets the leading space.
        if (z_n.equal_b(chg_si, "CHANGE") && z_n.equal_b(program_s, "INPUT"))
        {
            if (z_n.equal_b(data_ni.data_s, data_ni.data_save_s))
                return "";
            if (data_ni.compare_save_b(data_ni.data_s, z_n))
                return "";
        }
        sep_s_ni.s = sep_si;
        // With name_ii==1 the dotted name is prefixed with "=", or with " IS " when type1_s is "E"
        // and the data is empty. With name_ii 0 only the value text is returned.
        return s + (1 == name_ii ? z_n.dot_string_s(data_ni.name_s) + (z_n.equal_b(data_ni.type1_s, "E") && z_n.equal_b(data_ni.data_s, "") ? " IS " : "=") : "") + z_mt_n.sql_data_s(data_ni, "");
    }
    public string sql_data_all_s(string sep_si, char mark_ci, int name_ii, string chg_si)
    {
        int i;
        string s = "";
        ii_zz_l sep_s_ni = new ii_zz_l();
        sep_s_ni.s = " ";
        // Key selection also takes set_a entries marked 'K', ahead of those in data_a. Both loops
        // start at 1, skipping the seeded first entries.
        if ('K' == mark_ci)
            for (i = 1; z_n.count(set_a) > i; i++)
                if ('K' == ((ii_data_l)z_n.get_n(set_a, i)).mark1_c)
                    s += sql_data_s(sep_s_ni, (ii_data_l)z_n.get_n(set_a, i), sep_si, name_ii, chg_si);
        for (i = 1; z_n.count(data_a) > i; i++)
            if (mark_ci == ((ii_data_l)z_n.get_n(data_a, i)).mark1_c)
                s += sql_data_s(sep_s_ni, (ii_data_l)z_n.get_n(data_a, i), sep_si, name_ii, chg_si);
        return s;
    }
    public ii_program_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni, ii_program_l program_ni)
    {
        z_n = z_ni;
        z_mt_n = z_mt_ni;
        find_char_s = find_char_not_s = find_char_last_s = find_char_last_not_s = find_count_s = "";
        find_string_s = find_string_not_s = find_string_last_s = find_string_last_not_s = "";
        restore_db_s = o_into_s = o_sql_s = o_where_s = continue_s = "";
        sw_esc_b = sw_text_b = true;
        line_offset = 1;
        sw_msg = skip_cnt = -1;
        sql_record_cnt_ix = new int[6];
        sql_cnt_ix = new int[6];
        sql_column_cnt_ix = new int[6];
        sw_sql_ix = new int[6];
        w_data_dummy_s_n = new ii_zz_l();
        program_s = wmi_s = date_s = date_good_s = date_time_good_s = code39_s = digit11_s = jan_s = full_size_s = "";
        code_s = "1";
        login_password_s = login_id_s = page_s = table_s = table_edit_s = "";
        // The default alias is the one set_old_data_data_b splices into "&." names.
        table_alias_s = "X1";
        program_name_key_s = program_name_key_sep_s = program_name_data_s = program_name_data_sep_s = data_all_s = data_all_sql_s = "";
        edit_s = date_time_s = edit_error_s = having_s = environment_s = space_s = space_erase_s = next_s = cube_rollup_s = "";
        where_and_s = "WHERE";
        order_by_s = "ORDER BY ";
        group_by_s = "GROUP BY ";
        program_permission_s = "ZZZY";
        sql_permission_s = job_permission_s = job_permission_default_s = "ZZZZ";
        upper_s = lower_s = o_o_s = arg_s = join_cmd_s = join_table_s = join_key_s = join_on_s = modori_now_kind_s = url_s = "";
        sql_s = sql_select_s = sel_test_s = "";
        set_a = new ArrayList(); data_a = new ArrayList(); work_a = new ArrayList(); etc_a = new ArrayList(); form_a = new ArrayList(); form_data_a = new ArrayList();
        name_a = new ArrayList(); name_start_a = new ArrayList(); name_end_a = new ArrayList(); copy_end_a = new ArrayList(); copy_save_a = new ArrayList();
        save_now_a = new ArrayList(); now_a = new ArrayList(); Font_name_a = new ArrayList(); font_a = new ArrayList();
        sql0_a = new ArrayList(); sql1_a = new ArrayList(); sql2_a = new ArrayList(); sql3_a = new ArrayList(); msg_a = new ArrayList();
        table_a = new ArrayList(); join_alias_my_a = new ArrayList(); join_alias_other_a = new ArrayList(); join_key_my_a = new ArrayList();
        join_key_othor_a = new ArrayList(); join_a = new ArrayList(); keep_table_a = new ArrayList(); keep_alias_a = new ArrayList();
        w_s_n = new ii_zz_l(); i_n = new ii_zz_l(); j_n = new ii_zz_l();
        name_name_n = new ii_zz_l(); name2_name_n = new ii_zz_l(); name_copy_s_n = new ii_zz_l();
        w_sya_n = new ii_zz_l(); w_at_n = new ii_zz_l(); w_ast_n = new ii_zz_l(); w_amp_n = new ii_zz_l();
        read_nx = new ii_read_l[2]; write_nx = new ii_write_l[2]; serialport_nx = new ii_serialport_l[2];
        // Choice 3 stays off until fetch_b meets a plain DATA field (or CONTROL=3 keeps it off).
        CONTROL_IX[C_3] = 2;
        sw_sql_ix[3] = sw_sql_ix[2] = sw_sql_ix[1] = sw_sql_ix[0] = sw_sql_ix[4] = 0;
        text_sx = new string[9];
        opt_org_sx = new string[9];
        z_n.err11_s = "";
        z_n.err21_s = "";
        // Two read, write and serial-port slots are made. The serial ports are left null.
        for (int i = 0; 2 > i; i++)
        {
            read_nx[i] = new ii_read_l(z_n);
            write_nx[i] = new ii_write_l(z_n);
            serialport_nx[i] = null;
        }
        dir_n = new ii_dir_l(z_n);
        dir_dir_n = new ii_dir_l(z_n);
        section_n = new ii_section_l(z_n, z_mt_n);
        // The order of adds to etc_a fixes each entry's index. The JUDGE entry below is reached
        // through the JUDGE index, so this order must stay in step with it.
        z_n.add_v(etc_a, new ii_data_l(" BEGIN", z_n));
        keyboard_n = new ii_keyboard_l(z_n, z_mt_n);
        paint_list_n = new ii_paint_list_l(z_mt_n);
        // data_a[0] is the "_START" entry with length 1. sql_data_all_s starts at index 1 and
        // skips it.
        z_n.add_v(data_a, new ii_data_l("_START", z_n));
        ((ii_data_l)z_n.get_n(data_a, 0)).length0 = ((ii_data_l)z_n.get_n(data_a, 0)).length1 = 1;
        ((ii_data_l)z_n.get_n(data_a, 0)).title_s = "_START";
        z_n.add_v(etc_a, new ii_data_l(" STOP_BEFORE", z_n));
        z_n.add_v(etc_a, new ii_data_l(" STOP_AFTER", z_n));
        z_n.add_v(etc_a, new ii_data_l("_END", z_n));
        z_n.add_v(etc_a, new ii_data_l(" SQL", z_n));
        z_n.add_v(etc_a, new ii_data_l(" COLOR", z_n));
        z_n.add_v(etc_a, new ii_data_l(" JUDGE", "", "9", 2, 1, 1, 1, 0, z_n));
        ((ii_data_l)z_n.get_n(etc_a, JUDGE)).title_s = " JUDGE";
        z_n.add_v(set_a, new ii_data_l("_DUMMY", "", "!", 2, 1, 2, 2, 0, z_n));

        msg_data_n = new ii_data_l(z_n);
        // The message field is 77 wide. display_msg_v reuses this one object for every message.
        msg_data_n.length0 = msg_data_n.length1 = 77;

        // A parent program passes on its login id, password and security flag, so a child program
        // does not repeat the sign-in.
        if (null != program_ni)
        {
            login_password_s = program_ni.login_password_s;
            login_id_s = program_ni.login_id_s;
            sw_security_b = program_ni.sw_security_b;
        }
    }
    // (PERSON) (PASSWORD) USER KANRi
    public bool password_b(int sw_ii)
    {
        int i_i = 0;
        string s_sx0 = "", s_sx1 = "";
        // In normal mode the person and password come from the security_a fields. In CGI mode they
        // come from the CGI values, upper-cased.
        if (0 == z_n.sw_cgi)
        {
            s_sx0 = ((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s;
            s_sx1 = ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).data_s;
        }
        else
        {
            s_sx0 = z_n.upper_s(z_n.person_cgi_s);
            s_sx1 = z_n.upper_s(z_n.password_cgi_s);
        }
        string s_s = "";
        // Stamps the current time and computer name. It is added to every UPDATE below.
        string clear_s = "ZZZZZZ_USE_DATE17=" + z_mt_n.db_n.now17_s + ",ZZZZZZ_USE_COMPUTER=" + z_mt_n.sql_char_s(z_n.computer_s);
        // sw_ii==1 skips the password check and goes straight to the job/group check, using the
        // person values already stored.
        if (1 != sw_ii)
        {
            // The columns are 0 password, 1 security mark, 2 name, 3 permission, 4 date status and
            // 5 error count. The date status is the begin date if it is still ahead, the end date
            // if it has passed, "LIMIT" if the password limit has passed, or blank. For db_c 'D'
            // the password and permission are cast to fixed VARCHAR widths.
            if (0 != z_mt_n.sql_n.sql_dbo_zzzz("SELECT " + ('D' == z_n.db_c ? "CAST(" : "") + "ZZZZZZ_PASSWORD" + ('D' == z_n.db_c ? " AS VARCHAR(16))" : "") + ",ZZZZZZ_SECURITY_MARK,ZZZZZZ_PERSON_NAME,"
                + ('D' == z_n.db_c ? "CAST(" : "") + "ZZZZZZ_PERMISSION" + ('D' == z_n.db_c ? " AS VARCHAR(4))" : "")
                + ",CASE WHEN ZZZZZZ_BEGIN_DATE>" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_BEGIN_DATE "
                + " WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_END_DATE"
                + " WHEN ZZZZZZ_PASSWORD_LIMIT_DATE!=' ' AND ZZZZZZ_PASSWORD_LIMIT_DATE<" + z_mt_n.db_n.now8_s + " THEN 'LIMIT' ELSE ' ' END"
                + ",ZZZZZZ_ERROR_COUNT FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_sx0) + " AND ZZZZZZ_SECURITY_MARK IN('PERSON','ADMIN','GUEST') AND Z_CANCEL=' '"
                )) return false;
            // Exactly one matching person row is required. A missing or duplicate row fails.
            if (1 != z_n.db_record_cnt) return false;
            i_i = z_n.to_int((string)z_n.get_n(z_mt_n.sql_n.sql_a, 5), '+', 5, 0);
            if (0 == z_n.sw_cgi)
            {
                display_v(z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "LIMIT") ? "Change Password" : (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "") ? "Person " + z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), 1) : ""), 2, 10 + ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt, 17, (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "") ? 'N' : 'R'));
                // At 5 failed tries, or when the password limit has passed, process ZZZZ010121
                // runs for this person. More than 4 tries refuses sign-in. CGI mode does not show
                // the count.
                if (5 == i_i || z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "LIMIT")) z_mt_n.process_i("ZZZZ010121", "ZZZZZZ_ARG_PERSON=" + z_n.arg_set_s(s_sx0), "REAL");
                display_v(i_i > 0 ? (string)z_n.get_n(z_mt_n.sql_n.sql_a, 5) + "/5" : "", 2, 6 + ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt, 3, (i_i < 5 ? 'N' : 'R'));
            }
            // A count above 4 or any non-blank date status fails before the password is compared.
            if (4 < i_i) return false;
            if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "")) return false;
            // The value from ii_password_l.pwd_s is compared to the stored column padded to 16
            // characters.
            s_s = ii_password_l.pwd_s(s_sx0, z_n.setup_s, s_sx1, z_n);
            string s3 = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 0);
            while (z_n.length(s3) < 16) s3 += " ";
            if (!z_n.equal_b(s_s, s3))
            {
                // The stored count is increased only while below 5. The on-screen count is
                // increased locally to show the try just made.
                if (5 > i_i) z_mt_n.sql_n.sql_dbo_zzzz("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE SET " + clear_s + ",ZZZZZZ_ERROR_COUNT=ZZZZZZ_ERROR_COUNT+1 WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_sx0));
                if (0 == z_n.sw_cgi)
                {
                    i_i++;
                    display_v((i_i + "").Trim() + "/5", 2, 6 + ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt, 3, (i_i < 5 ? 'N' : 'R'));
                }
                return false;
            }
            i_i = 0;
            // On success the mark, name and permission are kept in z_n for security_check_b and
            // later use.
            z_n.person_security_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 1);
            z_n.person_name_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 2);
            z_n.person_permission_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 3);
            if (!z_n.equal_b(z_n.person_s, s_sx0))
            {
                z_n.person_s = s_sx0;
            }
            if (0 == z_n.sw_cgi) display_v(z_n.person_name_s, 1, 1, 16, 'N');
            // pass_date_s keeps the first eight characters of the formatted current time.
            z_mt_n.pass_date_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 8);
        }
        // When the person's own security and permission are not enough, a job row for this person
        // and job must allow access.
        if (!security_check_b())
        {
            if (0 != z_mt_n.sql_n.sql_dbo_zzzz("SELECT CASE WHEN ZZZZZZ_BEGIN_DATE>" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_BEGIN_DATE "
                + " WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_END_DATE ELSE ' ' END"
                + " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_sx0) + " AND ZZZZZZ_JOB=" + z_mt_n.sql_char_s(z_n.job_s) + " AND Z_CANCEL=' '"
                )) return false;
            // With no job row, group rows joined on ZZZZZZ_GROUP are tried. Only the first row
            // after ORDER BY 1 is checked.
            if (1 > z_n.db_record_cnt)
            {
                if (0 != z_mt_n.sql_n.sql_dbo_zzzz("SELECT CASE WHEN ZZZZZZ_BEGIN_DATE>" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_BEGIN_DATE "
                    + " WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_END_DATE ELSE ' ' END,G2.ZZZZZZ_GROUP"
                    + " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE G2," + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_J_TABLE G3"
                    + " WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_sx0) + " AND ZZZZZZ_JOB=" + z_mt_n.sql_char_s(z_n.job_s) + " AND G2.ZZZZZZ_GROUP=G3.ZZZZZZ_GROUP"
                    + " AND G2.Z_CANCEL=' ' AND G3.Z_CANCEL=' ' ORDER BY 1"
                    )) return false;
                if (1 > z_n.db_record_cnt) return false;
                // A non-blank date status on the group row refuses access and shows the date.
                // Otherwise that group row is stamped.
                if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), ""))
                {
                    if (0 == z_n.sw_cgi) display_v("Group " + z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), 1), 2, 10 + ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt, 17, 'R');
                    return false;
                }
                z_mt_n.sql_n.sql_dbo_zzzz("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE SET " + clear_s + " WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_sx0) + " AND ZZZZZZ_GROUP=" + z_mt_n.sql_char_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 1)));
            }
            else
            {
                if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), ""))
                {
                    if (0 == z_n.sw_cgi) display_v("Job " + z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), 1), 2, 10 + ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt, 17, 'R');
                    return false;
                }
                z_mt_n.sql_n.sql_dbo_zzzz("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE SET " + clear_s + "  WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_sx0) + " AND ZZZZZZ_JOB=" + z_mt_n.sql_char_s(z_n.job_s));
            }
        }
        // Every successful path clears the error count to 0 and stamps the person row. It then
        // removes paint entry 2 and sets sw_security_b.
        z_mt_n.sql_n.sql_dbo_zzzz("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE SET " + clear_s + ",ZZZZZZ_ERROR_COUNT=0 WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_sx0));
        paint_list_n.remove_v(2, z_n);
        sw_security_b = true;
        return true;
    }
    bool security_check_b()
    {
        // ADMIN, or PERSON on a menu marked "P", passes when the menu permission matches "ZZZZ" or
        // the person's permission.
        if (z_n.equal_b(z_n.person_security_s, "ADMIN") || (z_n.equal_b(z_n.menu_security_s, "P") && z_n.equal_b(z_n.person_security_s, "PERSON")))
            if (z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s))
                return true;
        // In TEST mode the permissions may match in either direction. GUEST is still refused, and
        // menus marked "A" still need ADMIN.
        if (z_n.equal_b(z_n.test_s, "TEST")
            && (z_n.equal_b(z_n.person_permission_s, "ZZZZ", z_n.menu_permission_s) || z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s))
                && !z_n.equal_b(z_n.person_security_s, "GUEST")
                && (!z_n.equal_b(z_n.menu_security_s, "A") || z_n.equal_b(z_n.person_security_s, "ADMIN")))
            return true;
        return false;
    }
    // DATE TIME
    public void display_time_v()
    {
        // Keeps the first 16 characters of the database time after editing. The result is stored
        // in z_mt_n.time_s and drawn at the top line.
        z_mt_n.time_s = z_n.substring_s(z_n.date_time_edit_s(z_mt_n.sql_n.sql_time_s(), 1), 0, 16);
        display_v(z_mt_n.time_s, 1, 62, 16, 'N');
    }
    public void set_record_cnt_first_v()
    {
        // These two wrappers pass 0 and 1 to the int overload.
        set_record_cnt_v(0);
    }
    public void set_record_cnt_v()
    {
        set_record_cnt_v(1);
    }

}
