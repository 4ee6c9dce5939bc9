/*
 * Part of the program object: it builds SQL text from data items, checks logins and job or group
 * rights against the security tables, shows messages, the time and record counters, evaluates
 * one-operator integer expressions, stores per-computer keep values, runs sections while saving
 * and restoring the current kind, and checks version numbers. Most checks report failure by
 * putting text in z_n.err_s and returning false or a nonzero code. After each sql_dbo_zzzz call
 * the columns of the fetched row are read from z_mt_n.sql_n.sql_a and the row count from
 * z_n.db_record_cnt. ii_program_list_l keeps a stack of program objects, and its last entry is the
 * current one in z_mt_n.program_n.
 */
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.OleDb;
using Oracle.DataAccess.Client;
using System.IO.Compression;
using System.IO.Ports;
using System.Management;
using System.Net.Sockets;

public partial class ii_program_l {
    
    /// <summary>
    /// Records i_n as the current item; a non-blank select_s is passed through edit_s, otherwise an
    /// aliased column expression is built from the item's name.
    /// </summary>
    string select_s(ii_data_l i_n) {
        now_n = i_n;
        return !z_n.equal_b(z_n.trim_s(i_n.select_s), "") ? z_mt_n.edit_s(z_n.trim_s(i_n.select_s)):z_mt_n.set_alias_column_name_s(i_n.name_s);
    }
    
    /// <summary>
    /// Builds the column part of an INSERT or UPDATE from o_insert_update_sx. Example with
    /// {"W.A","F.B"} and "_O_INSERT": "(A,B,&lt;insert names&gt;)
    /// VALUES(&lt;ws&gt;A,&lt;fs&gt;B,&lt;insert values&gt;)"; with an update kind: "SET
    /// A=&lt;ws&gt;A,B=&lt;fs&gt;B,&lt;update columns&gt;".
    /// </summary>
    string o_insert_update_s(string si) {
        string s;
        string o_ds = "";
        string o_is = "";
        string o_vs = "";
        for (int i = 0; i < z_n.count(o_insert_update_sx); i++) {
            // Without a prefix the value side uses o_ws_s, the same as "W.".
            s = z_mt_n.db_n.o_ws_s;
            // The prefix test is done on the upper-cased name, so "w." and "f." also match; the
            // stripped name is written back into the array, so later reads no longer see the
            // prefix.
            if (z_n.starts_with_b(z_n.upper_s(o_insert_update_sx[i]), "W.")) {
                o_insert_update_sx[i] = z_n.substring_s(o_insert_update_sx[i], 2);
            } else if (z_n.starts_with_b(z_n.upper_s(o_insert_update_sx[i]), "F.")) {
                o_insert_update_sx[i] = z_n.substring_s(o_insert_update_sx[i], 2);
                s = z_mt_n.db_n.o_fs_s;
            }
            // Any kind starting with "_O_INSERT" gets the parenthesised list form, but only the
            // exact "_O_INSERT" appends the standard insert columns below.
            if (z_n.starts_with_b(si, "_O_INSERT")) {
                o_is = o_is + ((!z_n.equal_b(o_is, "")) ? "," : "(") + o_insert_update_sx[i];
                o_vs = o_vs + ((!z_n.equal_b(o_vs, "")) ? "," : " VALUES(") + s + o_insert_update_sx[i];
            } else {
                o_is = o_is + ((!z_n.equal_b(o_is, "")) ? "," : "SET ") + o_insert_update_sx[i] + "=" + s + o_insert_update_sx[i];
            }
        }
        if (z_n.equal_b(si, "_O_UPDATE_ADD")) {
            o_is = o_is + "," + z_mt_n.z_update_s("ADD", "", "");
        } else if (z_n.equal_b(si, "_O_UPDATE_CHANGE")) {
            o_is = o_is + "," + z_mt_n.z_update_s("CHANGE", "", "");
        } else if (z_n.equal_b(si, "_O_INSERT")) {
            o_is = o_is + "," + z_mt_n.z_insert_name_s();
            o_vs = o_vs + "," + z_mt_n.z_insert_value_s();
        }
        // The final ")" closes the name list, and the VALUES list is appended and closed only for
        // insert kinds.
        return o_is + ((!z_n.starts_with_b(si, "_O_INSERT")) ? "" : ")" + o_vs + ")");
    }
    
    bool set_data_err_b(string s_si) {
        // Returns false so the call can stand as the result of a failing lookup.
        z_n.err_s = "not found (data name) (" + s_si + ") ";
        return false;
    }
    
    bool set_data_err2_b(string property_s) {
        z_n.err_s = "not found (property name) (" + property_s + ") ";
        return false;
    }
    
    /// <summary>
    /// Looks past the current cursor z_n.prog_n.i in the program text for a '+' or '-' after i_ii
    /// characters and spaces. It returns 0 if any of those i_ii characters lies past the end or is
    /// '=', or if the first non-space character is anything else. When s1_si, or a non-empty s2_si,
    /// passes prog_left_b, the cursor moves 1+i on and '-' gives 1, '+' gives 2; otherwise it moves
    /// 1+i+i_ii on and '+' gives 1, '-' gives 2.
    /// </summary>
    int sw_check_b(int i_ii, string s1_si, string s2_si) {
        int i;
        for (i = 0; i < i_ii; i++) if (z_n.length(z_n.prog_s_n.s) <= z_n.prog_n.i + i || z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i + i) == '=') return 0;
        char c = ' ';
        // i counts spaces skipped after the i_ii characters, so the sign's offset is i_ii+i.
        for (i = 0; z_n.prog_n.i + i_ii + i < z_n.length(z_n.prog_s_n.s); i++) {
            if (z_n.equal_b(z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i + i_ii + i), ' ')) continue;
            if (z_n.equal_b(c = z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i + i_ii + i), '+', '-')) {
                if (z_n.prog_left_b(s1_si) || !z_n.equal_b(s2_si, "") && z_n.prog_left_b(s2_si)) {
                    z_n.prog_n.i = z_n.prog_n.i + 1 + i;
                    return c != '+' ? 1 : 2;
                }
                z_n.prog_n.i = z_n.prog_n.i + 1 + i + i_ii;
                return c != '-' ? 1 : 2;
            } else break;
        }
        return 0;
    }
    
    /// <summary>
    /// Clears the found-item fields, then looks for name_si in the older programs on the stack,
    /// newest first, trying data_a, set_a, work_a and table_a in that order; the first hit wins. An
    /// empty name gives false; a stack of one program gives true without a search.
    /// </summary>
    bool set_old_data_data_b(string name_si) {
        int i;
        string name_s;
        set_data_data_n = null;
        set_data_data_s = "";
        set_data_type_c = ' ';
        if (z_n.length(name_si) > 0) {
            if (z_n.count(z_mt_n.program_list_n.a) == 1) return true;
            for (i = z_n.count(z_mt_n.program_list_n.a) - 2; 0 <= i; i--) {
                // "&." names are rewritten per program with that program's alias: "&.COL" with
                // alias "T" becomes "&T.COL".
                name_s = !z_n.starts_with_b(name_si, "&.") ? name_si : "&" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).table_alias_s + z_n.substring_s(name_si, 1);
                if (set_data_data_b(name_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).data_a)) return true;
                if (set_data_data_b(name_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).set_a)) return true;
                if (set_data_data_b(name_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).work_a)) return true;
                if (set_data_data_b(name_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).table_a)) return true;
            }
        }
        return false;
    }
    
    public bool now_kind_b() {
        return z_n.equal_b(now_kind_s, "DATA", "SET", "PASSWORD", "START");
    }
    
    /// <summary>
    /// Stores the text, then shows it with mode -1, which colours it 'L' when non-empty and 'N'
    /// when empty.
    /// </summary>
    public void display_msg_v(string s_si) {
        msg_data_n.data_s = s_si;
        display_msg_v(-1);
    }
    
    /// <summary>
    /// sw_ii selects the message: 0 clears it, -1 shows the stored text, and any other value shows
    /// the item's edited message_s when z_mt_n.sw_err is off, or else shows z_n.err_s in 'R' and
    /// traces it. Nothing is shown while the kind is PASSWORD.
    /// </summary>
    public void display_msg_v(int sw_ii) {
        ii_zz_l v_ni = new ii_zz_l();
        if (z_n.equal_b(now_kind_s, "PASSWORD")) return;
        if (sw_ii == 0) {
            msg_data_n.org_Brush_n = z_n.Brush_n('N');
            msg_data_n.data_s = "";
        } else if (sw_ii == -1) {
            msg_data_n.org_Brush_n = z_n.Brush_n(!z_n.equal_b(msg_data_n.data_s, "") ? 'L' : 'N');
        } else if (z_n.SW_OFF == z_mt_n.sw_err) {
            z_mt_n.edit_b(v_ni, now_n.message_s);
            msg_data_n.data_s = v_ni.s;
            msg_data_n.org_Brush_n = z_n.Brush_n(!z_n.equal_b(msg_data_n.data_s, "") ? 'L' : 'N');
        } else {
            msg_data_n.org_Brush_n = z_n.Brush_n('R');
            msg_data_n.data_s = z_n.err_s;
            if (!z_n.equal_b(z_n.db_error_s, "")) z_mt_n.trace_v(1, "*?(DB_ERROR)?*" + z_n.db_error_s);
            z_mt_n.trace_v(1, "*?(ERROR)?*" + z_n.err_s);
        }
        // Every mode except the PASSWORD return ends with the message line being redrawn.
        display_v(0, msg_data_n, 2, 4);
    }

    /// <summary>
    /// The edited table name is kept in table_edit_s as well as used here. The WHERE clause holds
    /// every key-marked item joined by " AND ", e.g. "SELECT X FROM T WHERE K1=.. AND K2=..".
    /// lock_ii 1 adds lock1_s after the table and lock2_s at the end.
    /// </summary>
    string get_sql_select_s(string s_si, int lock_ii) {
        ii_zz_l v_ni = new ii_zz_l();
        z_mt_n.edit_b(v_ni, table_s);
        table_edit_s = v_ni.s;
        return "SELECT " + s_si + " FROM " + table_edit_s + ((lock_ii != 1) ? "" : z_mt_n.db_n.lock1_s) + " WHERE" + sql_data_all_s(" AND ", 'K', 1, "") + ((lock_ii != 1)? "":z_mt_n.db_n.lock2_s);
    }
    
    /// <summary>
    /// sep_s_ni carries the separator between calls: the current text is put before this item, then
    /// replaced by sep_si for the next one. So the first item gets " " and later ones get sep_si.
    /// In CHANGE mode of an INPUT program, unchanged items return "" and leave the separator
    /// untouched.
    /// </summary>
    string sql_data_s(ii_zz_l sep_s_ni, ii_data_l data_ni, string sep_si, int name_ii, string chg_si) {
        string s = sep_s_ni.s;
        if (z_n.equal_b(chg_si, "CHANGE") && z_n.equal_b(program_s, "INPUT")) {
            if (z_n.equal_b(data_ni.data_s, data_ni.data_save_s)) return "";
            if (data_ni.compare_save_b(data_ni.data_s, z_n)) return "";
        }
        sep_s_ni.s = sep_si;
        // An empty value of a type1_s "E" item is compared with " IS " instead of "=".
        string c = !z_n.equal_b(data_ni.type1_s, "E") || !z_n.equal_b(data_ni.data_s, "") ? "=" : " IS ";
        // With name_ii other than 1 only the value text is returned, with no column name or
        // operator.
        return s + ((name_ii != 1) ? "" : z_n.dot_string_s(data_ni.name_s) + c) + z_mt_n.sql_data_s(data_ni, "");
    }
    
    /// <summary>
    /// Both loops start at index 1, so entry 0 of set_a and data_a is never included. For 'K' the
    /// key items of set_a come before those of data_a, and one separator holder spans both lists so
    /// the joining stays continuous.
    /// </summary>
    public string sql_data_all_s(string sep_si, char mark_ci, int name_ii, string chg_si) {
        int i;
        string o_ss = "";
        ii_zz_l ws_ni = new ii_zz_l();
        ws_ni.s = " ";
        if (mark_ci == 'K') {
            for (i = 1; z_n.count(set_a) > i; i++) if (((ii_data_l)z_n.get_n(set_a, i)).mark1_c == 'K') o_ss = o_ss + sql_data_s(ws_ni, (ii_data_l)z_n.get_n(set_a, i), sep_si, name_ii, chg_si);
        }
        for (i = 1; z_n.count(data_a) > i; i++) if (mark_ci == ((ii_data_l)z_n.get_n(data_a, i)).mark1_c) o_ss = o_ss + sql_data_s(ws_ni, (ii_data_l)z_n.get_n(data_a, i), sep_si, name_ii, chg_si);
        return o_ss;
    }
    
    /// <summary>
    /// Logs a person in. With sw_ii other than 1 it first checks the password row, then the job
    /// right, then resets the error count and marks security as passed. sw_ii 1 skips the password
    /// step.
    /// </summary>
    bool password_b(int sw_ii) {
        int i;
        string pwd_s, person_before_ws;
        string computer_ws = "ZZZZZZ_USE_DATE17=" + z_mt_n.db_n.now17_s + ",ZZZZZZ_USE_COMPUTER=" + z_mt_n.sql_char_s(z_n.computer_s);
        if (sw_ii != 1) {
            // Row columns in sql_a: 0 stored password, 1 security mark, 2 person name, 3
            // permission, 4 date status (future begin date, past end date, 'LIMIT' for an expired
            // password limit, else blank), 5 error count. The query must succeed and find exactly
            // one row.
            if (z_mt_n.sql_n.sql_dbo_zzzz("SELECT " + ((z_n.db_c != 'D') ? "" : "CAST(") + "ZZZZZZ_PASSWORD" + ((z_n.db_c != 'D') ? "" : " AS VARCHAR(16))") + ",ZZZZZZ_SECURITY_MARK,ZZZZZZ_PERSON_NAME," + ((z_n.db_c != 'D') ? "" : "CAST(") + "ZZZZZZ_PERMISSION" + ((z_n.db_c != 'D') ? "" : " AS VARCHAR(4))") + ",CASE WHEN ZZZZZZ_BEGIN_DATE>" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_BEGIN_DATE " +
                " WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_END_DATE" +
                " WHEN ZZZZZZ_PASSWORD_LIMIT_DATE!=' ' AND ZZZZZZ_PASSWORD_LIMIT_DATE<" + z_mt_n.db_n.now8_s + " THEN 'LIMIT' ELSE ' ' END,ZZZZZZ_ERROR_COUNT"+
                " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE WHERE ZZZZZZ_PERSON="+z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s)+" AND ZZZZZZ_SECURITY_MARK IN('PERSON','ADMIN','GUEST') AND Z_CANCEL=' '") != 0) return false;
            if (z_n.db_record_cnt != 1) return false;
            // Shows "Change Password" for LIMIT, "Person " with the date for a begin or end date,
            // nothing otherwise; any non-empty status is drawn in 'R'.
            display_v(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "LIMIT") ? (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "") ? "":"Person "+z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4),1)) : "Change Password",2,10+((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt,17, !z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "") ? 'R' : 'N');
            i = z_n.to_int((string)z_n.get_n(z_mt_n.sql_n.sql_a, 5), '+', 5, 0);
            // An error count of 5, or an expired password, starts job ZZZZ010121 with the person
            // as argument.
            if (i == 5 || z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "LIMIT")) {
                z_mt_n.process_i("ZZZZ010121", "ZZZZZZ_ARG_PERSON=" + z_n.arg_set_s(((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s), "REAL");
            }
            display_v((i <= 0) ? "" : (string)z_n.get_n(z_mt_n.sql_n.sql_a, 5) + "/5", 2, 6 + ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt, 3, i >= 5 ? 'R':'N');
            // Counts above 4 and any date status end the login here, after the display above.
            if (i > 4) return false;
            if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "")) return false;
            // The entered password is turned into the stored form with the person and setup_s. The
            // stored value is padded with spaces to 16 characters before the exact comparison.
            pwd_s = ii_password_l.pwd_s(((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s, z_n.setup_s, ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).data_s, z_n);
            person_before_ws = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 0); 
            for (; z_n.length(person_before_ws) < 16; person_before_ws += " ");
            if (!z_n.equal_b(pwd_s, person_before_ws)) {
                if (i < 5) {
                    // A wrong password stamps the use date and computer and adds one to the stored
                    // error count; the shown count is raised locally to match.
                    z_mt_n.sql_n.sql_dbo_zzzz(
                        "UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE SET " + computer_ws + ",ZZZZZZ_ERROR_COUNT=ZZZZZZ_ERROR_COUNT+1" +
                        " WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s));
                }
                i++;
                display_v(""+i+"/5",2,6+((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt,3,i>=5?'R':'N');
                return false;
            }
            // On a match the person's security mark, name and permission become the session
            // values, and the name is drawn on row 1.
            i = 0;
            z_n.person_security_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 1);
            z_n.person_name_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 2);
            z_n.person_permission_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 3);
            if (!z_n.equal_b(z_n.person_s, ((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s)) z_n.person_s = ((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s;
            display_v(z_n.person_name_s, 1, 1, 16, 'N');
            // pass_date_s keeps the first 8 characters of the current date-time.
            z_mt_n.pass_date_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 8);
        }

        // Without a right from security_check_b, a row for this person and job must exist in the
        // job table, or else a group holding the job. In either case the date status must be
        // blank, and the matching row is stamped with the use date and computer.
        if (!security_check_b()) {
            if (z_mt_n.sql_n.sql_dbo_zzzz("SELECT CASE WHEN ZZZZZZ_BEGIN_DATE>" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_BEGIN_DATE " +
                    " WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_END_DATE" +
                    " ELSE ' ' END" +
                " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s) + " AND ZZZZZZ_JOB=" + z_mt_n.sql_char_s(z_n.job_s) + " AND Z_CANCEL=' '") != 0) return false;
            if (1 > z_n.db_record_cnt) {
                if (z_mt_n.sql_n.sql_dbo_zzzz("SELECT CASE WHEN ZZZZZZ_BEGIN_DATE>" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_BEGIN_DATE " +
                        " WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_END_DATE" +
                        " ELSE ' ' END,G2.ZZZZZZ_GROUP"+
                    " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE G2," + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_J_TABLE G3 WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s) +
                        " AND ZZZZZZ_JOB=" + z_mt_n.sql_char_s(z_n.job_s) + " AND G2.ZZZZZZ_GROUP=G3.ZZZZZZ_GROUP" +
                        " AND G2.Z_CANCEL=' ' AND G3.Z_CANCEL=' ' ORDER BY 1") != 0) return false;
                if (1 > z_n.db_record_cnt) return false;
                if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), "")) {
                    display_v("Group "+z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0),1),2,10+((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt,17,'R');
                    return false;
                }
                z_mt_n.sql_n.sql_dbo_zzzz(
                    "UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE SET " + computer_ws + " WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s) +
                        " AND ZZZZZZ_GROUP=" + z_mt_n.sql_char_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 1)));
            } else {
                if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), "")) {
                    display_v("Job "+z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0),1),2,10+((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt,17,'R');
                    return false;
                }
                z_mt_n.sql_n.sql_dbo_zzzz(
                    "UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE SET " + computer_ws+
                        "  WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s) + " AND ZZZZZZ_JOB=" + z_mt_n.sql_char_s(z_n.job_s));
            }
        }
        
        // Reached only after every check passed: the error count returns to 0 and the password
        // paint layer is removed.
        z_mt_n.sql_n.sql_dbo_zzzz("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE SET " + computer_ws + ",ZZZZZZ_ERROR_COUNT=0 WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s));

        paint_list_n.remove_v(2, z_n);
        sw_security_b = true;
        return true;
    }
    
    /// <summary>
    /// Grants the job when the person is ADMIN, or is PERSON on a "P" menu, and the menu permission
    /// is "ZZZZ" or equal to the person's. In TEST mode a non-GUEST also passes when either
    /// permission is "ZZZZ" or they are equal, unless the menu is "A" and the person is not ADMIN.
    /// </summary>
    bool security_check_b() {
        if (z_n.equal_b(z_n.person_security_s, "ADMIN") || z_n.equal_b(z_n.menu_security_s, "P") && z_n.equal_b(z_n.person_security_s, "PERSON")) {
            if (z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s)) return true;
        }
        if (z_n.equal_b(z_n.test_s, "TEST") && !z_n.equal_b(z_n.person_security_s, "GUEST")) {
            if (z_n.equal_b(z_n.person_permission_s, "ZZZZ", z_n.menu_permission_s) || z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s)) {
                if (!z_n.equal_b(z_n.menu_security_s, "A") || z_n.equal_b(z_n.person_security_s, "ADMIN")) return true;
            }
        }
        return false;
    }
    
    public void display_time_v() {
        // The database time is edited and cut to 16 characters, then drawn at row 1, column 62.
        z_mt_n.time_s = z_n.substring_s(z_n.date_time_edit_s(z_mt_n.sql_n.sql_time_s(), 1), 0, 16);
        display_v(z_mt_n.time_s, 1, 62, 16, 'N');
    }
    
    public void set_record_cnt_first_v() {
        set_record_cnt_v(0);
    }

    public void set_record_cnt_v() {
        set_record_cnt_v(1);
    }

    /// <summary>
    /// Example: form_max 20, page_now 3, line_now 5 gives 45. With sw_ii 1, line_cnt 2, column_cnt
    /// 3 and line_occurs 4 it becomes 45+1+8=54. sw_ii 0 keeps 45 and resets both counters to 1.
    /// </summary>
    void set_record_cnt_v(int sw_ii) {
        record_cnt = form_max * (page_now - 1) + line_now;
        if (sw_ii == 0) {
            line_cnt = column_cnt = 1;
        } else record_cnt += line_cnt - 1 + (column_cnt - 1) * line_occurs;
    }
    
    /// <summary>
    /// Runs the COLOR section only for DATA, SQL and START kinds and returns 0 otherwise. The kind
    /// is set to COLOR and tracing is turned off for the run; the kind, real_test_s and sw_trace_s
    /// are then put back.
    /// </summary>
    public int section_color() {
        if (!z_n.equal_b(now_kind_s, "DATA", "SQL", "START")) return 0;
        string save_now_kind_ws = now_kind_s;
        string real_test_ws = z_n.real_test_s;
        string sw_trace_ws = z_n.sw_trace_s;
        now_kind_s = "COLOR";
        z_n.sw_trace_s = "0";
        int i = section_n.section("COLOR", (ii_data_l)z_n.get_n(etc_a,COLOR),0);
        now_kind_s = save_now_kind_ws;
        z_n.real_test_s = real_test_ws;
        z_n.sw_trace_s = sw_trace_ws;
        return i;
    }
    
    /// <summary>
    /// Turns screen coordinates into scrolled ones in place. Example: top 5, offset 10, y 12 gives
    /// 2, which is above the top, so false. y stays changed even on false. x is shifted only below
    /// click_set_bottom when x scrolling is on, and false means it lands past form_x_max.
    /// </summary>
    public bool scroll_set_b(ii_zz_l x_ni, ii_zz_l y_ni) {
        if (sw_y_scroll == 1) {
            if (y_ni.i < scroll_y_line_top) return true;
            if ((y_ni.i = y_ni.i - scroll_y_offset) < scroll_y_line_top) return false;
        }
        if (sw_x_scroll == 0 || y_ni.i <= click_set_bottom) return true;
        if ((x_ni.i = x_ni.i - scroll_x_offset) > form_x_max) return false;
        return true;
    }

    /// <summary>
    /// Returns the query status; a found row puts the keep value and the cancel mark into sql_a.
    /// </summary>
    public int get_keep(string name_si) {
        int sw;
        sw = z_mt_n.sql_n.sql_dbo_zzzz_real_test("SELECT ZZZZZZ_KEEP,Z_CANCEL" +
            " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_KEEP_TABLE" +
            " WHERE ZZZZZZ_COMPUTER=" + z_mt_n.sql_char_s(z_n.computer_s) +
            " AND ZZZZZZ_NAME=" + z_mt_n.sql_nchar_s(name_si));
        return sw;
    }
    
    public bool set_keep_b(string name_si, string data_si) {
        int i;
        // Names over 30 and values over 80 in form_length are refused before any database access.
        if (z_n.form_length(name_si) > 30) {
            z_n.err_s = "over (from length(NAME)>30) (!" + name_si + ")";
            return false;
        }
        if (z_n.form_length(data_si) > 80) {
            z_n.err_s = "over (from length(VALUE)>80) (!" + name_si + ")";
            return false;
        }
        i = get_keep(name_si);
        // When sql_a does not hold the two selected columns, no row is taken to exist and one is
        // inserted. Otherwise the row is updated as ADD when its cancel mark is set, else as
        // CHANGE.
        if (z_n.count(z_mt_n.sql_n.sql_a) != 2) {
            if (z_mt_n.sql_n.sql_dbo_zzzz_real_test("INSERT INTO " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_KEEP_TABLE(" + z_mt_n.z_insert_name_s() + ",ZZZZZZ_COMPUTER,ZZZZZZ_NAME,ZZZZZZ_KEEP)VALUES(" +
                z_mt_n.z_insert_value_s() + "," + z_mt_n.sql_char_s(z_n.computer_s)+","+z_mt_n.sql_nchar_s(name_si)+"," + z_mt_n.sql_nchar_s(data_si) + ")") != 0) return false;
        } else if (z_mt_n.sql_n.sql_dbo_zzzz_real_test("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_KEEP_TABLE SET " + z_mt_n.z_update_s(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 1), "") ? "ADD" : "CHANGE", "", "") +
            ",ZZZZZZ_KEEP=" + z_mt_n.sql_nchar_s(data_si) +
            " WHERE ZZZZZZ_COMPUTER=" + z_mt_n.sql_char_s(z_n.computer_s) +
            " AND ZZZZZZ_NAME=" + z_mt_n.sql_nchar_s(name_si)) != 0) return false;
        return true;
    }
    
    /// <summary>
    /// Evaluates a data name, or "name op name" with exactly one of + - * / %, into i_ni.i. Example
    /// "A*B" with values 6 and 7 gives 42. Operands must resolve through set_data_b and parse as
    /// integers. A leading '-' counts as the operator, so "-A" fails with an empty left name.
    /// </summary>
    public bool compute_b(ii_zz_l i_ni, string s_si) {
        char[] op_cxs = { '+', '-', '*', '/', '%' };
        int op_int;
        int i1 = 0, i2 = 0;
        string[] ss = { "", "" };
        ii_zz_l s_n = new ii_zz_l();
        ii_zz_l i_dn = new ii_zz_l();
        if ((op_int = z_n.index_any(s_si, op_cxs)) != -1) {
            // A second operator anywhere after the first is refused, so "A+B-C" gives the "only
            // one" error.
            if (z_n.index_any(z_n.substring_s(s_si, op_int + 1), op_cxs) != -1) {
                z_n.err_s = "only one (+-*/%)";
                return false;
            }
            ss = z_n.split_sx(s_si, z_n.get_c(s_si, op_int));
            if (!set_data_b(s_n, i_dn, ss[0])) {
                z_n.err_s = "not found (data name) (" + ss[0] + ") ";
                return false;
            }
            i1 = z_n.to_int(z_n.trim_s(s_n.s), '-', 0, 0);
            if (!z_n.return_b) {
                z_n.err_s = "not numeric (" + z_n.trim_s(s_n.s) + ")";
                return false;
            }
            if (!set_data_b(s_n, i_dn, ss[1])) {
                z_n.err_s = "not found (data name) (" + ss[1] + ") ";
                return false;
            }
            i2 = z_n.to_int(z_n.trim_s(s_n.s), '-', 0, 0);
            if (!z_n.return_b) {
                z_n.err_s = "not numeric (" + z_n.trim_s(s_n.s) + ")";
                return false;
            }
            if (i2 == 0 && (z_n.get_c(s_si, op_int) == '/' || z_n.get_c(s_si, op_int) == '%')) {
                z_n.err_s = "zero divide (" + s_si + ")";
                return false;
            }
            if (z_n.get_c(s_si, op_int) == '+') {
                i1 += i2;
            } else if (z_n.get_c(s_si, op_int) == '-') {
                i1 -= i2;
            } else if (z_n.get_c(s_si, op_int) == '*') {
                i1 *= i2;
            } else if (z_n.get_c(s_si, op_int) == '/') {
                // Integer division truncates, so 7/2 gives 3. A zero right operand with '/' or '%'
                // is refused above.
                i1 /= i2;
            } else {
                i1 %= i2;
            }
        } else {
            if (!set_data_b(s_n, i_dn, s_si)) {
                z_n.err_s = "not found (data name) (" + s_si + ") ";
                return false;
            }
            i1 = z_n.to_int(z_n.trim_s(s_n.s), '-', 0, 0);
            if (!z_n.return_b) {
                z_n.err_s = "not numeric (" + z_n.trim_s(s_n.s) + ")";
                return false;
            }
        }
        // Negative results are refused: "A-B" with 3 and 5 gives -2 and fails.
        if (0 > i1) {
            z_n.err_s = "not plus (" + s_si + "=" + i1 + ")";
            return false;
        }
        i_ni.i = i1;
        return true;
    }
    
    /// <summary>
    /// Runs a section with the kind, etc_a and cnt_ii as the current state, then restores the
    /// previous values from the save_ fields. modori_prog passes a resume position and is cleared
    /// after use. When sw_program is -2 the cursor and kind are kept for the next resume.
    /// </summary>
    public int section(string kind_si, int cnt_ii){
        save_now_kind_s = now_kind_s;
        save_now_a = now_a;
        save_now_cnt = now_cnt;
        now_kind_s = kind_si;
        now_a = etc_a;
        now_cnt = cnt_ii;
        if (!z_n.equal_b(section_nld_kind_s,now_kind_s)) {
            // The trace line names the stack depth and kind, and appears only when the kind
            // differs from the last traced one.
            z_mt_n.trace_v(0,"*=("+z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a))+","+now_kind_s+")=*");
            section_nld_kind_s = now_kind_s;
        }
        z_n.set_s = !z_n.equal_b(now_kind_s, "SET") ? "" : "S";
        int sw  = section_n.section(modori_prog);
        modori_prog = 0;
        if (z_n.sw_program == -2) {
            modori_prog = z_n.prog_n.i;
            modori_now_kind_s = kind_si;
        }
        now_kind_s = save_now_kind_s;
        now_a = save_now_a;
        now_cnt = save_now_cnt;
        return sw;
    }

    public void set_line_column_v() {
        line = line_start + line_offset * (line_cnt - 1);
        column = column_offset * (column_cnt - 1);
    }
    
    public bool read_etc_b() {
        int version = 0;
        find_name_i = 0;
        if (!z_mt_n.init_sw_b()) return false;
        if (!z_mt_n.init_fix_b()) return false;
        if (!find_name_b("ZZZZZZ_VERSION1", z_n.fix_a)) {
            z_n.err_s = "not found (data name) (@ZZZZZZ_VERSION1)";
            return false;
        }
        version = z_n.to_int(find_name_data_n.data_s, '+', 0, 0);
        if (!z_n.return_b) {
            z_n.err_s = "not numeric (@ZZZZZZ_VERSION1)";
            return false;
        }
        if (version != ii_version_l.VERSION1) {
            z_n.err_s = "not equal (@ZZZZZZ_VERSION1(" + version + ") != " + ii_version_l.VERSION1 + ")";
            return false;
        }
        if (!z_n.equal_b(z_n.job_s, "ZZZZ010511", "ZZZZ010531", "ZZZZ010121", "ZZZZ010137")) {
            if (!find_name_b("ZZZZZZ_VERSION2", z_n.fix_a)) {
                z_n.err_s = "not found (data name) (@ZZZZZZ_VERSION2)";
                return false;
            }
            version = z_n.to_int(find_name_data_n.data_s, '+', 0, 0);
            if (!z_n.return_b) {
                z_n.err_s = "not numeric (@ZZZZZZ_VERSION2)";
                return false;
            }
            if (version > ii_version_l.VERSION2) {
                z_n.err_s = "over (version) (@ZZZZZZ_VERSION2(" + version + ") > " + ii_version_l.VERSION2 + ") old version ok (ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531)";
                return false;
            }
        }

        return true;
    }
}

/// <summary>
/// Stack of program objects. The constructor pushes the first entry, and the last entry is always
/// mirrored in z_mt_n.program_n.
/// </summary>
public class ii_program_list_l {
    public ArrayList a = new ArrayList();
    ii_z_l z_n;
    ii_z_mt_l z_mt_n;

    public ii_program_list_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        z_n = z_ni;
        z_mt_n = z_mt_ni;
        add_last_v();
    }
    
    /// <summary>
    /// Closes the read and write handlers and serial ports at index 0 and 1 of the current program
    /// before popping it. The new last entry, or null when the stack is empty, then becomes
    /// current.
    /// </summary>
    public void del_last_v() {
        if (0 < z_n.count(a)) {
            // handler削除
            for (int i = 0; 2 > i; i++) {
                z_mt_n.program_n.read_nx[i].close_v();
                z_mt_n.program_n.write_nx[i].close_v();
                if (z_mt_n.program_n.serialport_nx[i] != null) z_mt_n.program_n.serialport_nx[i].close_v();
                z_mt_n.program_n.serialport_nx[i] = null;
            }
            z_n.remove_v(a, z_n.count(a) - 1);
            z_mt_n.mouse_paint_n = null;
            z_mt_n.socket_n.receive_cancel();
        }
        z_mt_n.program_n = (0 >= z_n.count(a)) ? null : (ii_program_l)z_n.get_n(a, z_n.count(a) - 1);
    }
    
    public void add_last_v() {
        // The previous last entry, or null for the first push, is passed to the new program, which
        // then becomes current; mouse painting is cleared and socket receiving is cancelled.
        z_mt_n.program_n = new ii_program_l(z_n, z_mt_n, (0 >= z_n.count(a)) ? null : (ii_program_l)z_n.get_n(a, z_n.count(a) - 1));
        z_n.add_v(a, z_mt_n.program_n);
        z_mt_n.mouse_paint_n = null;
        z_mt_n.socket_n.receive_cancel();
    }
}
