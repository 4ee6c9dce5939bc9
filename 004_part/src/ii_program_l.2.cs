/*
 * Builds SQL pieces from the program's data fields: key WHERE clauses, INSERT column and value
 * lists, and UPDATE SET lists. It also checks a person's password and job or group permission
 * against the security tables, keeps per-computer values in a keep table, and evaluates small
 * integer expressions over named data. Several methods swap shared state (now_kind_s, now_a,
 * now_cnt, trace and test switches) before running a section and restore it afterwards. Errors
 * travel through z_n.err_s and the message field. Query results come back in z_mt_n.sql_n.sql_a,
 * which later steps read by column index.
 */
using System.Data.Odbc;
using System.Drawing.Text;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Windows.Forms;

public partial class ii_program_l
{
    /// <summary>
    /// Records the field as the current one and returns its select expression: a blank select_s
    /// falls back to an alias column built from the field's name, otherwise the trimmed select_s is
    /// passed through edit_s.
    /// </summary>
    private string select_s(ii_data_l i_n)
    {
        this.now_n = i_n;
        return (z_n.equal_b(z_n.trim_s(i_n.select_s), "") ? z_mt_n.set_alias_column_name_s(i_n.name_s) : z_mt_n.edit_s(z_n.trim_s(i_n.select_s)));
    }
    /// <summary>
    /// Builds the column part of an INSERT or UPDATE from o_insert_update_sx: for si starting with
    /// "_O_INSERT" it returns "(A,B,...) VALUES(pA,pB,...)", otherwise "SET A=pA,B=pB,...", where p
    /// is o_ws_s, or o_fs_s for names written with "F.". For example ["W.A","F.B"] with "_O_INSERT"
    /// gives "(A,B,&lt;names&gt;) VALUES(&lt;ws&gt;A,&lt;fs&gt;B,&lt;values&gt;)", the last items
    /// coming from z_insert_name_s and z_insert_value_s.
    /// </summary>
    private string o_insert_update_s(string si)
    {
        string si2 = "";
        string s_s = "";
        string s_s2 = "";
        for (int i = 0; i < z_n.count(o_insert_update_sx); i++)
        {
            si2 = z_mt_n.db_n.o_ws_s;
            // The prefix test is case-insensitive, and the two-character prefix is cut from the
            // array entry itself, so the array holds the bare names after the call.
            if (z_n.starts_with_b(z_n.upper_s(o_insert_update_sx[i]), "W."))
            {
                o_insert_update_sx[i] = z_n.substring_s(o_insert_update_sx[i], 2);
            }
            else if (z_n.starts_with_b(z_n.upper_s(o_insert_update_sx[i]), "F."))
            {
                o_insert_update_sx[i] = z_n.substring_s(o_insert_update_sx[i], 2);
                si2 = z_mt_n.db_n.o_fs_s;
            }
            // For inserts the name list and value list grow in step; the first item opens each
            // with "(" or " VALUES(", later items add a comma.
            if (z_n.starts_with_b(si, "_O_INSERT"))
            {
                string s_s3 = s_s;
                s_s = s_s3 + (z_n.equal_b(s_s, "") ? "(" : ",") + o_insert_update_sx[i];
                s_s3 = s_s2;
                s_s2 = s_s3 + (z_n.equal_b(s_s2, "") ? " VALUES(" : ",") + si2 + o_insert_update_sx[i];
            }
            else
            {
                string s_s3 = s_s;
                s_s = s_s3 + (z_n.equal_b(s_s, "") ? "SET " : ",") + o_insert_update_sx[i] + "=" + si2 + o_insert_update_sx[i];
            }
        }
        // Only these exact kinds add the standard columns: an si that merely starts with
        // "_O_INSERT" still gets its parentheses closed but no z_insert columns.
        if (z_n.equal_b(si, "_O_UPDATE_ADD"))
        {
            s_s = s_s + "," + z_mt_n.z_update_s("ADD", "", "");
        }
        else if (z_n.equal_b(si, "_O_UPDATE_CHANGE"))
        {
            s_s = s_s + "," + z_mt_n.z_update_s("CHANGE", "", "");
        }
        else if (z_n.equal_b(si, "_O_INSERT"))
        {
            s_s = s_s + "," + z_mt_n.z_insert_name_s();
            s_s2 = s_s2 + "," + z_mt_n.z_insert_value_s();
        }
        return s_s + (z_n.starts_with_b(si, "_O_INSERT") ? ")" + s_s2 + ")" : "");
    }
    /// <summary>
    /// Sets the shared error text and returns false, so a caller can report and fail in one
    /// statement.
    /// </summary>
    private bool set_data_err_b(string s_si)
    {
        z_n.err_s = "not found (data name) (" + s_si + ") ";
        return false;
    }
    private bool set_data_err2_b(string property_s)
    {
        z_n.err_s = "not found (property name) (" + property_s + ") ";
        return false;
    }
    /// <summary>
    /// Looks at the program text at z_n.prog_n.i for a + or - that follows the first i_ii
    /// characters, skipping spaces. It returns 0 when the text ends inside those characters, an '='
    /// appears among them, or the next non-space character is anything else. Otherwise it moves the
    /// position past the sign and returns 1 or 2.
    /// </summary>
    private int sw_check_b(int i_ii, string s1_si, string s2_si)
    {
        int i = 0;
        for (i = 0; i < i_ii; i++)
        {
            if (z_n.length(z_n.prog_s_n.s) <= z_n.prog_n.i + i || z_n.get_c(z_n.prog_s_n.s, (z_n.prog_n.i + i)) == '=')
            {
                return 0;
            }
        }
        char c = ' ';
        for (i = 0; z_n.prog_n.i + i_ii + i < z_n.length(z_n.prog_s_n.s); i++)
        {
            if (z_n.equal_b(z_n.get_c(z_n.prog_s_n.s, (z_n.prog_n.i + i_ii + i)), ' '))
            {
                continue;
            }
            if (z_n.equal_b(c = z_n.get_c(z_n.prog_s_n.s, (z_n.prog_n.i + i_ii + i)), '+', '-'))
            {
                // When prog_left_b accepts s1_si, or a non-empty s2_si, the position moves by the
                // skipped spaces plus one and '+' gives 2, '-' gives 1; otherwise the position
                // also skips the i_ii characters and the mapping is reversed, '-' giving 2 and '+'
                // giving 1.
                if (z_n.prog_left_b(s1_si) || !z_n.equal_b(s2_si, "") && z_n.prog_left_b(s2_si))
                {
                    z_n.prog_n.i += (1 + i);
                    return (c != '+' ? 1 : 2);
                }
                z_n.prog_n.i += (1 + i + i_ii);
                return (c != '-' ? 1 : 2);
            }
            break;
        }
        return 0;
    }
    /// <summary>
    /// Searches for name_si in the enclosing programs, from the second-to-last entry of the program
    /// list back to the first, trying data_a, set_a, work_a and table_a in that order; the first
    /// hit returns true with the result left by set_data_data_b. An empty name gives false; a list
    /// of one program gives true with the three result fields still cleared.
    /// </summary>
    private bool set_old_data_data_b(string name_si)
    {
        this.set_data_data_n = null;
        this.set_data_data_s = "";
        this.set_data_type_c = ' ';
        if (z_n.length(name_si) > 0)
        {
            if (z_n.count(z_mt_n.program_list_n.a) == 1)
            {
                return true;
            }
            for (int i = z_n.count(z_mt_n.program_list_n.a) - 2; 0 <= i; i--)
            {
                // A name of the form "&.X" is rewritten with that program's table alias, so
                // "&.CODE" with alias T1 becomes "&T1.CODE"; other names pass unchanged.
                string s_s = (!z_n.starts_with_b(name_si, "&.") ? name_si : "&" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).table_alias_s + z_n.substring_s(name_si, 1));
                if (set_data_data_b(s_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).data_a))
                {
                    return true;
                }
                if (set_data_data_b(s_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).set_a))
                {
                    return true;
                }
                if (set_data_data_b(s_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).work_a))
                {
                    return true;
                }
                if (set_data_data_b(s_s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).table_a))
                {
                    return true;
                }
            }
        }
        return false;
    }
    public bool now_kind_b()
    {
        return z_n.equal_b(this.now_kind_s, "DATA", "SET", "PASSWORD", "START");
    }
    public void display_msg_v(string s_si)
    {
        this.msg_data_n.data_s = s_si;
        display_msg_v(-1);
    }
    /// <summary>
    /// Paints the message field by mode: 0 clears it, -1 shows the text already set, and any other
    /// value shows the current field's message when the error switch is off, or else the error
    /// text. The colour letters are 'N' for empty text, 'L' for a message and 'R' for an error.
    /// Nothing is painted while the kind is PASSWORD.
    /// </summary>
    public void display_msg_v(int sw_ii)
    {
        ii_zz_l zz_n = new ii_zz_l();
        if (z_n.equal_b(this.now_kind_s, "PASSWORD"))
        {
            return;
        }
        if (sw_ii == 0)
        {
            this.msg_data_n.org_Brush_n = z_n.Brush_n('N');
            this.msg_data_n.data_s = "";
        }
        else if (sw_ii == -1)
        {
            this.msg_data_n.org_Brush_n = z_n.Brush_n((!z_n.equal_b(this.msg_data_n.data_s, "") ? 'L' : 'N'));
        }
        else if (z_n.SW_OFF == z_mt_n.sw_err)
        {
            // edit_b expands message_s into zz_n, and that result becomes the text shown.
            z_mt_n.edit_b(zz_n, this.now_n.message_s);
            this.msg_data_n.data_s = zz_n.s;
            this.msg_data_n.org_Brush_n = z_n.Brush_n((!z_n.equal_b(this.msg_data_n.data_s, "") ? 'L' : 'N'));
        }
        else
        {
            this.msg_data_n.org_Brush_n = z_n.Brush_n('R');
            this.msg_data_n.data_s = z_n.err_s;
            // The database error, when present, and the general error are both written to the
            // trace before painting.
            if (!z_n.equal_b(z_n.db_error_s, ""))
            {
                z_mt_n.trace_v(1, "*?(DB_ERROR)?*" + z_n.db_error_s);
            }
            z_mt_n.trace_v(1, "*?(ERROR)?*" + z_n.err_s);
        }
        display_v(0, this.msg_data_n, 2, 4);
    }
    /// <summary>
    /// Builds a SELECT of s_si over the edited table name, kept in table_edit_s, with a WHERE of
    /// the key fields joined by AND, for example "SELECT X FROM T WHERE A=1 AND B=2". When lock_ii
    /// is 1, the database's lock1_s goes after the table and lock2_s at the end.
    /// </summary>
    private string get_sql_select_s(string s_si, int lock_ii)
    {
        ii_zz_l zz_n = new ii_zz_l();
        z_mt_n.edit_b(zz_n, this.table_s);
        this.table_edit_s = zz_n.s;
        return "SELECT " + s_si + " FROM " + this.table_edit_s + (lock_ii != 1 ? "" : z_mt_n.db_n.lock1_s) + " WHERE" + sql_data_all_s(" AND ", 'K', 1, "") + (lock_ii != 1 ? "" : z_mt_n.db_n.lock2_s);
    }
    /// <summary>
    /// Returns one "name=value" piece, or a bare value when name_ii is not 1, preceded by the
    /// separator held in sep_s_ni, then stores sep_si there for the next call; so the first piece
    /// gets the starting separator and later pieces get sep_si.
    /// </summary>
    private string sql_data_s(ii_zz_l sep_s_ni, ii_data_l data_ni, string sep_si, int name_ii, string chg_si)
    {
        string s_s = sep_s_ni.s;
        // For a CHANGE in an INPUT program, a field whose value equals its saved value, or that
        // compare_save_b matches, yields nothing and leaves the separator untouched, so only
        // changed fields enter the SET list.
        if (z_n.equal_b(chg_si, "CHANGE") && z_n.equal_b(this.program_s, "INPUT"))
        {
            if (z_n.equal_b(data_ni.data_s, data_ni.data_save_s))
            {
                return "";
            }
            if (data_ni.compare_save_b(data_ni.data_s, z_n))
            {
                return "";
            }
        }
        sep_s_ni.s = sep_si;
        // Type "E" fields with empty data are compared with " IS " instead of "=".
        string s_s2 = (z_n.equal_b(data_ni.type1_s, "E") && z_n.equal_b(data_ni.data_s, "") ? " IS " : "=");
        return s_s + (name_ii != 1 ? "" : z_n.dot_string_s(data_ni.name_s) + s_s2) + z_mt_n.sql_data_s(data_ni, "");
    }
    /// <summary>
    /// Joins the pieces of each field whose mark1_c equals mark_ci, starting from index 1 in each
    /// list. For 'K' the key fields of set_a come first, then those of data_a; the shared zz_n
    /// carries the separator across both loops, starting as a single space.
    /// </summary>
    public string sql_data_all_s(string sep_si, char mark_ci, int name_ii, string chg_si)
    {
        int i;
        string s_s = "";
        ii_zz_l zz_n = new ii_zz_l();
        zz_n.s = " ";
        if (mark_ci == 'K')
        {
            for (i = 1; z_n.count(this.set_a) > i; i++)
            {
                if (((ii_data_l)z_n.get_n(this.set_a, i)).mark1_c == 'K')
                {
                    s_s += sql_data_s(zz_n, (ii_data_l)z_n.get_n(this.set_a, i), sep_si, name_ii, chg_si);
                }
            }
        }
        for (i = 1; z_n.count(this.data_a) > i; i++)
        {
            if (mark_ci == ((ii_data_l)z_n.get_n(this.data_a, i)).mark1_c)
            {
                s_s += sql_data_s(zz_n, (ii_data_l)z_n.get_n(this.data_a, i), sep_si, name_ii, chg_si);
            }
        }
        return s_s;
    }
    /// <summary>
    /// Checks a person's password and the right to run the current job. With sw_ii other than 1 it
    /// first checks the password: exactly one uncancelled PERSON, ADMIN or GUEST row, no status
    /// date or limit, at most four errors, and a matching encoded password. Then, unless
    /// security_check_b already allows the menu, a job row or else a group row for the job must
    /// exist with a blank status. Success stamps use time and computer, clears the error count and
    /// sets sw_security_b.
    /// </summary>
    public bool password_b(int sw_ii)
    {
        int i = 0;
        string s_s = "";
        string s_s2 = "";
        // On screen the person and password come from the security fields; otherwise from
        // person_cgi_s and password_cgi_s, upper-cased.
        if (z_n.sw_cgi == 0)
        {
            s_s = ((ii_data_l)z_n.get_n(z_n.security_a, PERSON)).data_s;
            s_s2 = ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).data_s;
        }
        else
        {
            s_s = z_n.upper_s(z_n.person_cgi_s);
            s_s2 = z_n.upper_s(z_n.password_cgi_s);
        }
        string s_s3 = "";
        // SET fragment reused by every UPDATE below, stamping the use time and this computer's
        // name.
        string s_s4 = "ZZZZZZ_USE_DATE17=" + z_mt_n.db_n.now17_s + ",ZZZZZZ_USE_COMPUTER=" + z_mt_n.sql_char_s(z_n.computer_s);
        if (sw_ii != 1)
        {
            // Columns read later by index: 0 stored password, 1 security mark, 2 person name, 3
            // permission, 4 status (begin date still ahead, end date already passed, 'LIMIT' when
            // the password limit date has passed, else blank), 5 error count. For database kind
            // 'D' the password and permission are cast to VARCHAR(16) and VARCHAR(4).
            if (z_mt_n.sql_n.sql_dbo_zzzz("SELECT " + (z_n.db_c != 'D' ? "" : "CAST(") + "ZZZZZZ_PASSWORD" + (z_n.db_c != 'D' ? "" : " AS VARCHAR(16))") + ",ZZZZZZ_SECURITY_MARK,ZZZZZZ_PERSON_NAME," + (z_n.db_c != 'D' ? "" : "CAST(") + "ZZZZZZ_PERMISSION" + (z_n.db_c != 'D' ? "" : " AS VARCHAR(4))") + ",CASE WHEN ZZZZZZ_BEGIN_DATE>" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_BEGIN_DATE  WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_END_DATE WHEN ZZZZZZ_PASSWORD_LIMIT_DATE!=' ' AND ZZZZZZ_PASSWORD_LIMIT_DATE<" + z_mt_n.db_n.now8_s + " THEN 'LIMIT' ELSE ' ' END,ZZZZZZ_ERROR_COUNT FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_s) + " AND ZZZZZZ_SECURITY_MARK IN('PERSON','ADMIN','GUEST') AND Z_CANCEL=' '") != 0)
            {
                return false;
            }
            if (z_n.db_record_cnt != 1)
            {
                return false;
            }
            // i is the stored error count from column 5.
            i = z_n.to_int((string)z_n.get_n(z_mt_n.sql_n.sql_a, 5), '+', 5, 0);
            if (z_n.sw_cgi == 0)
            {
                // Shows the status beside the password field: "Change Password" for LIMIT,
                // "Person" with the date for a date status, in red when any status is set.
                display_v((!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "LIMIT") ? (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "") ? "" : "Person " + z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), 1)) : "Change Password"), 2, 10 + ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt, 17, (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "") ? 'R' : 'N'));
                // At five errors or an expired password, job ZZZZ010121 is started in REAL mode
                // for this person.
                if (i == 5 || z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "LIMIT"))
                {
                    z_mt_n.process_i("ZZZZ010121", "ZZZZZZ_ARG_PERSON=" + z_n.arg_set_s(s_s), "REAL");
                }
                // Shows the stored count as "n/5", red from five on, blank when zero.
                display_v((i <= 0 ? "" : (string)z_n.get_n(z_mt_n.sql_n.sql_a, 5) + "/5"), 2, 6 + ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt, 3, (i >= 5 ? 'R' : 'N'));
            }
            // Five or more errors, or any status, refuse the login before the password is
            // compared.
            if (i > 4)
            {
                return false;
            }
            if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), ""))
            {
                return false;
            }
            // The entered password is encoded by ii_password_l.pwd_s with the person and setup_s,
            // then compared with the stored value padded with spaces to 16 characters.
            s_s3 = ii_password_l.pwd_s(s_s, z_n.setup_s, s_s2, z_n);
            string si = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 0);
            while (z_n.length(si) < 16)
            {
                si += " ";
            }
            if (!z_n.equal_b(s_s3, si))
            {
                // The count stops rising at 5, and the screen shows the new count, for example
                // 3/5 after the third failure.
                if (i < 5)
                {
                    z_mt_n.sql_n.sql_dbo_zzzz("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE SET " + s_s4 + ",ZZZZZZ_ERROR_COUNT=ZZZZZZ_ERROR_COUNT+1 WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_s));
                }
                if (z_n.sw_cgi == 0)
                {
                    display_v("" + ((i++) + 1) + "/5", 2, 6 + ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt, 3, (i >= 5 ? 'R' : 'N'));
                }
                return false;
            }
            i = 0;
            // A match loads the mark, name and permission into z_n, where security_check_b reads
            // them.
            z_n.person_security_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 1);
            z_n.person_name_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 2);
            z_n.person_permission_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 3);
            if (!z_n.equal_b(z_n.person_s, s_s))
            {
                z_n.person_s = s_s;
            }
            if (z_n.sw_cgi == 0)
            {
                display_v(z_n.person_name_s, 1, 1, 16, 'N');
            }
            // pass_date_s keeps the first eight characters of the formatted current date and time.
            z_mt_n.pass_date_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 8);
        }
        // When the person's mark and permission do not already cover the menu, the job table is
        // asked for this person and job; column 0 is the begin or end date status, blank when
        // valid.
        if (!this.security_check_b())
        {
            if (z_mt_n.sql_n.sql_dbo_zzzz("SELECT CASE WHEN ZZZZZZ_BEGIN_DATE>" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_BEGIN_DATE  WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_END_DATE ELSE ' ' END FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_s) + " AND ZZZZZZ_JOB=" + z_mt_n.sql_char_s(z_n.job_s) + " AND Z_CANCEL=' '") != 0)
            {
                return false;
            }
            if (1 > z_n.db_record_cnt)
            {
                // With no job row, the person's groups linked to the job are tried; the first row
                // after ORDER BY 1 decides, and its column 1 names the group whose row is stamped.
                if (z_mt_n.sql_n.sql_dbo_zzzz("SELECT CASE WHEN ZZZZZZ_BEGIN_DATE>" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_BEGIN_DATE  WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<" + z_mt_n.db_n.now8_s + " THEN ZZZZZZ_END_DATE ELSE ' ' END,G2.ZZZZZZ_GROUP FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE G2," + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_J_TABLE G3 WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_s) + " AND ZZZZZZ_JOB=" + z_mt_n.sql_char_s(z_n.job_s) + " AND G2.ZZZZZZ_GROUP=G3.ZZZZZZ_GROUP AND G2.Z_CANCEL=' ' AND G3.Z_CANCEL=' ' ORDER BY 1") != 0)
                {
                    return false;
                }
                // No job row and no group row refuse the login.
                if (1 > z_n.db_record_cnt)
                {
                    return false;
                }
                if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), ""))
                {
                    if (z_n.sw_cgi == 0)
                    {
                        display_v("Group " + z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), 1), 2, 10 + ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt, 17, 'R');
                    }
                    return false;
                }
                z_mt_n.sql_n.sql_dbo_zzzz("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE SET " + s_s4 + " WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_s) + " AND ZZZZZZ_GROUP=" + z_mt_n.sql_char_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 1)));
            }
            else
            {
                if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), ""))
                {
                    if (z_n.sw_cgi == 0)
                    {
                        display_v("Job " + z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), 1), 2, 10 + ((ii_data_l)z_n.get_n(z_n.security_a, PASSWORD)).column + z_mt_n.txt_password_cnt, 17, 'R');
                    }
                    return false;
                }
                z_mt_n.sql_n.sql_dbo_zzzz("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE SET " + s_s4 + "  WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_s) + " AND ZZZZZZ_JOB=" + z_mt_n.sql_char_s(z_n.job_s));
            }
        }
        // Reached only after every check passed: the error count returns to 0.
        z_mt_n.sql_n.sql_dbo_zzzz("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE SET " + s_s4 + ",ZZZZZZ_ERROR_COUNT=0 WHERE ZZZZZZ_PERSON=" + z_mt_n.sql_char_s(s_s));
        // Removes paint list entry 2 and sets sw_security_b, then reports success.
        this.paint_list_n.remove_v(2, z_n);
        this.sw_security_b = true;
        return true;
    }
    /// <summary>
    /// Allows the menu without the job tables in two cases. First, an ADMIN, or a PERSON on a menu
    /// with security "P" (&amp;&amp; binds before ||), passes when the menu permission is "ZZZZ" or
    /// equals the person's. Second, when test_s is "TEST", any non-GUEST passes when either
    /// permission is "ZZZZ" or both are equal, provided the menu security is not "A" or the person
    /// is ADMIN.
    /// </summary>
    private bool security_check_b()
    {
        if (z_n.equal_b(z_n.person_security_s, "ADMIN") || z_n.equal_b(z_n.menu_security_s, "P") && z_n.equal_b(z_n.person_security_s, "PERSON"))
        {
            if (z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s))
            {
                return true;
            }
        }
        if (z_n.equal_b(z_n.test_s, "TEST") && !z_n.equal_b(z_n.person_security_s, "GUEST"))
        {
            if (z_n.equal_b(z_n.person_permission_s, "ZZZZ", z_n.menu_permission_s) || z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s))
            {
                if (!z_n.equal_b(z_n.menu_security_s, "A") || z_n.equal_b(z_n.person_security_s, "ADMIN"))
                {
                    return true;
                }
            }
        }
        return false;
    }
    public void display_time_v()
    {
        // Shows the database time, formatted and cut to 16 characters, and keeps it in
        // z_mt_n.time_s.
        z_mt_n.time_s = z_n.substring_s(z_n.date_time_edit_s(z_mt_n.sql_n.sql_time_s(), 1), 0, 16);
        display_v(z_mt_n.time_s, 1, 0x3e, 0x10, 'N');
    }
    public void set_record_cnt_first_v()
    {
        set_record_cnt_v(0);
    }
    public void set_record_cnt_v()
    {
        set_record_cnt_v(1);
    }
    /// <summary>
    /// Computes the absolute record number as form_max*(page_now-1)+line_now. Mode 0 also resets
    /// line_cnt and column_cnt to 1; mode 1 adds the offset inside a multi-column block. For
    /// form_max 20, page_now 3, line_now 5, line_cnt 2, column_cnt 3 and line_occurs 4: 40+5 = 45,
    /// plus 1+2*4 gives 54.
    /// </summary>
    private void set_record_cnt_v(int sw_ii)
    {
        this.record_cnt = this.form_max * (this.page_now - 1) + this.line_now;
        if (sw_ii == 0)
        {
            this.line_cnt = (this.column_cnt = 1);
        }
        else
        {
            this.record_cnt += (this.line_cnt - 1) + (this.column_cnt - 1) * this.line_occurs;
        }
    }
    /// <summary>
    /// Runs the COLOR section only while the kind is DATA, SQL or START, else returns 0. Kind,
    /// real_test_s and sw_trace_s are saved, tracing is switched off for the run, and all three are
    /// restored afterwards, so coloring leaves the caller's state as it was.
    /// </summary>
    public int section_color()
    {
        if (!z_n.equal_b(this.now_kind_s, "DATA", "SQL", "START"))
        {
            return 0;
        }
        string s_s = this.now_kind_s;
        string s_s2 = z_n.real_test_s;
        string s_s3 = z_n.sw_trace_s;
        this.now_kind_s = "COLOR";
        z_n.sw_trace_s = "0";
        int result = this.section_n.section("COLOR", (ii_data_l)z_n.get_n(this.etc_a, this.COLOR), 0);
        this.now_kind_s = s_s;
        z_n.real_test_s = s_s2;
        z_n.sw_trace_s = s_s3;
        return result;
    }
    /// <summary>
    /// Maps a click position to form coordinates under scrolling, returning false for a point
    /// outside. With vertical scroll, points above scroll_y_line_top stay as they are; others lose
    /// scroll_y_offset and are rejected if they then land above that line, e.g. top 5, offset 3, y
    /// 6 gives 3 and false. The x offset applies only below click_set_bottom, and x beyond
    /// form_x_max is rejected.
    /// </summary>
    public bool scroll_set_b(ii_zz_l x_ni, ii_zz_l y_ni)
    {
        if (1 == this.sw_y_scroll)
        {
            if (y_ni.i < this.scroll_y_line_top)
            {
                return true;
            }
            y_ni.i -= this.scroll_y_offset;
            if (y_ni.i < this.scroll_y_line_top)
            {
                return false;
            }
        }
        if (0 == this.sw_x_scroll || y_ni.i <= this.click_set_bottom)
        {
            return true;
        }
        x_ni.i -= this.scroll_x_offset;
        if (x_ni.i > this.form_x_max)
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reads the keep value and Z_CANCEL for this computer and name_si into sql_a, returning the
    /// query's status code.
    /// </summary>
    public int get_keep(string name_si)
    {
        return z_mt_n.sql_n.sql_dbo_zzzz_real_test("SELECT ZZZZZZ_KEEP,Z_CANCEL FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_KEEP_TABLE WHERE ZZZZZZ_COMPUTER=" + z_mt_n.sql_char_s(z_n.computer_s) + " AND ZZZZZZ_NAME=" + z_mt_n.sql_nchar_s(name_si));
    }
    /// <summary>
    /// Stores a named value for this computer; names over 30 and values over 80 by form_length are
    /// refused. A row exists when sql_a holds two columns after get_keep; otherwise a new row is
    /// inserted. An existing row is updated with z_update_s kind CHANGE when Z_CANCEL is blank and
    /// ADD when it is set.
    /// </summary>
    public bool set_keep_b(string name_si, string data_si)
    {
        if (z_n.form_length(name_si) > 30)
        {
            z_n.err_s = "over (from length(NAME)>30) (!" + name_si + ")";
            return false;
        }
        if (z_n.form_length(data_si) > 80)
        {
            z_n.err_s = "over (from length(VALUE)>80) (!" + name_si + ")";
            return false;
        }
        get_keep(name_si);
        if (2 != z_n.count(z_mt_n.sql_n.sql_a))
        {
            if (0 != z_mt_n.sql_n.sql_dbo_zzzz_real_test("INSERT INTO " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_KEEP_TABLE(" + z_mt_n.z_insert_name_s() + ",ZZZZZZ_COMPUTER,ZZZZZZ_NAME,ZZZZZZ_KEEP)VALUES(" + z_mt_n.z_insert_value_s() + "," + z_mt_n.sql_char_s(z_n.computer_s) + "," + z_mt_n.sql_nchar_s(name_si) + "," + z_mt_n.sql_nchar_s(data_si) + ")"))
            {
                return false;
            }
        }
        else if (0 != z_mt_n.sql_n.sql_dbo_zzzz_real_test("UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_KEEP_TABLE SET " + z_mt_n.z_update_s(z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 1), "") ? "CHANGE" : "ADD", "", "") + ",ZZZZZZ_KEEP=" + z_mt_n.sql_nchar_s(data_si) + " WHERE ZZZZZZ_COMPUTER=" + z_mt_n.sql_char_s(z_n.computer_s) + " AND ZZZZZZ_NAME=" + z_mt_n.sql_nchar_s(name_si)))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Evaluates one named value or "A op B" with a single operator from + - * / %, where A and B
    /// are data names resolved through get_data_b and read as integers. The result goes to i_ni.i;
    /// errors set err_s and return false. For example "A/B" with A=7, B=2 gives 3, "A%B" gives 1,
    /// and "A-B" with A=3, B=5 gives -2, which is refused.
    /// </summary>
    public bool compute_b(ii_zz_l i_ni, string s_si)
    {
        char[] arg_ch = new char[5]
        {
            '+',
            '-',
            '*',
            '/',
            '%'
        };
        int i = 0;
        int i2 = 0;
        int i3 = 0;
        string[] s_sx = new string[2]
        {
            "",
            ""
        };
        ii_zz_l zz_n = new ii_zz_l();
        ii_zz_l zz_n2 = new ii_zz_l();
        if ((i = z_n.index_any(s_si, arg_ch)) != -1)
        {
            // A second operator anywhere after the first is refused, so "A+B+C" fails.
            if (z_n.index_any(z_n.substring_s(s_si, i + 1), arg_ch) != -1)
            {
                z_n.err_s = "only one (+-*/%)";
                return false;
            }
            s_sx = z_n.split_sx(s_si, z_n.get_c(s_si, i));
            if (!get_data_b(zz_n, zz_n2, s_sx[0]))
            {
                z_n.err_s = "not found (data name) (" + s_sx[0] + ") ";
                return false;
            }
            i2 = z_n.to_int(z_n.trim_s(zz_n.s), '-', 0, 0);
            if (!z_n.return_b)
            {
                z_n.err_s = "not numeric (" + z_n.trim_s(zz_n.s) + ")";
                return false;
            }
            if (!get_data_b(zz_n, zz_n2, s_sx[1]))
            {
                z_n.err_s = "not found (data name) (" + s_sx[1] + ") ";
                return false;
            }
            i3 = z_n.to_int(z_n.trim_s(zz_n.s), '-', 0, 0);
            if (!z_n.return_b)
            {
                z_n.err_s = "not numeric (" + z_n.trim_s(zz_n.s) + ")";
                return false;
            }
            if (z_n.get_c(s_si, i) == '+')
            {
                i2 += i3;
            }
            else if (z_n.get_c(s_si, i) == '-')
            {
                i2 -= i3;
            }
            else if (z_n.get_c(s_si, i) == '*')
            {
                i2 *= i3;
            }
            else if (i3 == 0)
            {
                z_n.err_s = "divide by zero (" + s_si + ")";
                return false;
            }
            else if (z_n.get_c(s_si, i) == '%')
            {
                i2 %= i3;
            }
            else
            {
                i2 /= i3;
            }
        }
        else
        {
            if (!get_data_b(zz_n, zz_n2, s_si))
            {
                z_n.err_s = "not found (data name) (" + s_si + ") ";
                return false;
            }
            i2 = z_n.to_int(z_n.trim_s(zz_n.s), '-', 0, 0);
            if (!z_n.return_b)
            {
                z_n.err_s = "not numeric (" + z_n.trim_s(zz_n.s) + ")";
                return false;
            }
        }
        // Negative results are refused; zero is allowed.
        if (0 > i2)
        {
            z_n.err_s = "not plus (" + s_si + "=" + i2 + ")";
            return false;
        }
        i_ni.i = i2;
        return true;
    }
    /// <summary>
    /// Runs the section of kind kind_si with now_a pointed at etc_a and now_cnt at cnt_ii,
    /// restoring the previous three values afterwards so sections can nest.
    /// </summary>
    public int section(string kind_si, int cnt_ii)
    {
        this.save_now_kind_s = this.now_kind_s;
        this.save_now_a = this.now_a;
        this.save_now_cnt = this.now_cnt;
        this.now_kind_s = kind_si;
        this.now_a = this.etc_a;
        this.now_cnt = cnt_ii;
        // The trace line, with program depth and kind, is written only when the kind differs from
        // the last section run here.
        if (!z_n.equal_b(this.section_nld_kind_s, this.now_kind_s))
        {
            z_mt_n.trace_v(0, "*=(" + z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a)) + "," + this.now_kind_s + ")=*");
            this.section_nld_kind_s = this.now_kind_s;
        }
        // z_n.set_s is "S" only for SET sections.
        z_n.set_s = (!z_n.equal_b(this.now_kind_s, "SET") ? "" : "S");
        // modori_prog is the saved position handed to the section and is used up by this call;
        // when the run ends with sw_program -2, the current program position and kind are kept so
        // the next call resumes there.
        int result = this.section_n.section(this.modori_prog);
        this.modori_prog = 0;
        if (z_n.sw_program == -2)
        {
            this.modori_prog = z_n.prog_n.i;
            this.modori_now_kind_s = kind_si;
        }
        this.now_kind_s = this.save_now_kind_s;
        this.now_a = this.save_now_a;
        this.now_cnt = this.save_now_cnt;
        return result;
    }
    /// <summary>
    /// Turns the 1-based counters into positions: for line_start 3, line_offset 2, line_cnt 4,
    /// column_offset 10 and column_cnt 2, line is 9 and column is 10.
    /// </summary>
    public void set_line_column_v()
    {
        this.line = this.line_start + this.line_offset * (this.line_cnt - 1);
        this.column = this.column_offset * (this.column_cnt - 1);
    }
    /// <summary>
    /// Checks the environment before a program runs: init_sw_b and init_fix_b must succeed, fixed
    /// item ZZZZZZ_VERSION1 must equal ii_version_l.VERSION1 exactly, and for any job outside the
    /// four listed, ZZZZZZ_VERSION2 may not exceed ii_version_l.VERSION2, so a lower stored value
    /// is accepted.
    /// </summary>
    public bool read_etc_b()
    {
        this.find_name_i = 0;
        int result = 0;
        if (!z_mt_n.init_sw_b())
        {
            return false;
        }
        if (!z_mt_n.init_fix_b())
        {
            return false;
        }
        // find_name_b leaves the found item in find_name_data_n.
        if (!find_name_b("ZZZZZZ_VERSION1", z_n.fix_a))
        {
            z_n.err_s = "not found (data name) (@ZZZZZZ_VERSION1)";
            return false;
        }
        result = z_n.to_int(this.find_name_data_n.data_s, '+', 0, 0);
        if (!z_n.return_b)
        {
            z_n.err_s = "not numeric (@ZZZZZZ_VERSION1)";
            return false;
        }
        if (result != ii_version_l.VERSION1)
        {
            z_n.err_s = "not equal (@ZZZZZZ_VERSION1(" + result + ") != " + ii_version_l.VERSION1 + ")";
            return false;
        }
        if (!z_n.equal_b(z_n.job_s, "ZZZZ010511", "ZZZZ010531", "ZZZZ010121", "ZZZZ010137"))
        {
            if (!find_name_b("ZZZZZZ_VERSION2", z_n.fix_a))
            {
                z_n.err_s = "not found (data name) (@ZZZZZZ_VERSION2)";
                return false;
            }
            result = z_n.to_int(this.find_name_data_n.data_s, '+', 0, 0);
            if (!z_n.return_b)
            {
                z_n.err_s = "not numeric (@ZZZZZZ_VERSION2)";
                return false;
            }
            if (result > ii_version_l.VERSION2)
            {
                z_n.err_s = "over (version) (@ZZZZZZ_VERSION2(" + result + ") > " + ii_version_l.VERSION2 + ") old version ok (ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531)";
                return false;
            }
        }
        return true;
    }
}
