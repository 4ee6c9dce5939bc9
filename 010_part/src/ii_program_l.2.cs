/* ii_program.cs : 共通プログラム部品を記述するクラス                         */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
public partial class ii_program_l
{
    /// <summary>
    /// Rejects an alias that starts with "S", defaults an empty alias to "X1", and registers the
    /// table. It records the alias in the join lists (with an empty partner alias), adds a FROM
    /// clause, and stores the alias and table in the keep lists. The table is then passed to
    /// set_table under the alias with "&amp;" in front. A nonzero result from set_table makes this
    /// return false; the error text is left to that call.
    /// </summary>
    private bool set_table_b()
    {
        if (z_n.starts_with_b(table_alias_s, "S"))
        {
            z_n.err_s = "bad (alias name S..) (" + table_alias_s + ")";
            return false;
        }
        if (z_n.equal_b(table_alias_s, ""))
        {
            table_alias_s = "X1";
        }
        z_n.add_v(join_alias_my_a, table_alias_s);
        z_n.add_v(join_alias_other_a, "");
        z_n.add_v(join_a, "FROM " + table_s + " " + table_alias_s);
        z_n.add_v(keep_alias_a, table_alias_s);
        z_n.add_v(keep_table_a, table_s);
        if (z_mt_n.sql_n.set_table(table_a, "&" + table_alias_s, z_mt_n.edit_s(table_s), z_n.inp_out_s, 0) != 0)
        {
            return false;
        }
        // When the first value set by set_table is "0", the name Z_CANCEL_WHERE is set to "-" in
        // sw_a.
        if (z_n.equal_b(z_mt_n.sql_n.z_value_sx[0], "0"))
        {
            z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_WHERE", "-");
        }
        return true;
    }
    /// <summary>
    /// With CONTROL_IX[C_HIGH] at 0 the form height follows the request. A height that fits the
    /// desktop becomes form_y_max and returns without turning on vertical scrolling. A taller one
    /// is cut to the desktop height and does turn it on. When C_HIGH is nonzero, the size is left
    /// alone and scrolling is always turned on.
    /// </summary>
    public void form_high_v(int i_ii)
    {
        if (CONTROL_IX[C_HIGH] == 0)
        {
            if (z_mt_n.form_y_desktop < i_ii)
            {
                form_y_max = z_mt_n.form_y_desktop;
                sw_resize_b = true;
            }
            else
            {
                form_y_max = i_ii;
                sw_resize_b = true;
                return;
            }
        }
        sw_y_scroll = 1;
    }
    /// <summary>
    /// Works like form_high_v for the width. It also keeps the full requested width in
    /// form_right_max whenever horizontal scrolling is turned on, including the capped case.
    /// </summary>
    public void form_width_v(int i_ii)
    {
        if (CONTROL_IX[C_WIDTH] == 0)
        {
            if (z_mt_n.form_x_desktop < i_ii)
            {
                form_x_max = z_mt_n.form_x_desktop;
                sw_resize_b = true;
            }
            else
            {
                form_x_max = i_ii;
                sw_resize_b = true;
                return;
            }
        }
        sw_x_scroll = 1;
        form_right_max = i_ii;
    }
    private void form_display_v(int begin_ii, int end_ii, int line_ii)
    {
        for (i = 0; z_n.count(form_data_a) > i; i++)
        {
            if (((ii_data_l)z_n.get_n(form_data_a, i)).line >= begin_ii
                && ((ii_data_l)z_n.get_n(form_data_a, i)).line <= end_ii)
            {
                display_v(((ii_data_l)z_n.get_n(form_data_a, i)).data_s, line_ii + ((ii_data_l)z_n.get_n(form_data_a, i)).line, ((ii_data_l)z_n.get_n(form_data_a, i)).column, z_n.form_length(((ii_data_l)z_n.get_n(form_data_a, i)).data_s), 'N');
            }
        }
    }
    public void begin2_v()
    {
        // The BEGIN section runs first. If it fails, the whole run is aborted before any field
        // gets focus.
        line = begin_line;
        if (section("BEGIN", BEGIN) != 0)
        {
            z_mt_n.sw_err = z_n.SW_ABORT;
            return;
        }
        if (z_n.sw_program == -2)
        {
            return;
        }
        // A non-negative sw_program that differs from the number of programs in program_list_n.a
        // stops the start-up here, after BEGIN has run.
        if (0 <= z_n.sw_program &&
            z_n.sw_program != z_n.count(z_mt_n.program_list_n.a))
        {
            return;
        }
        // Program type 'M' and program "NOT" start directly in the data area and snapshot it. Any
        // other program starts in the SET area, first drawing set item 0 when set_start is 0.
        if (z_mt_n.program_c == 'M' ||
            z_n.equal_b(program_s, "NOT"))
        {
            begin_data_v();
            data_save_v("DATA");
        }
        else
        {
            if (set_start == 0)
            {
                display_v(0, (ii_data_l)z_n.get_n(set_a, 0), "SET");
            }
            begin_set_b(1);
        }
        // The key given to main_v is 13 (Enter) unless C_BEGIN_ENTER is 0 and at least one of
        // these holds: the program is "NOT", only one program is in the list, or set_input_end_cnt
        // is not -1. In that case 0 is given.
        main_v((System.Windows.Forms.Keys)
            (CONTROL_IX[C_BEGIN_ENTER] == 0 &&
            (z_n.equal_b(program_s, "NOT") ||
            z_n.count(z_mt_n.program_list_n.a) == 1 ||
            set_input_end_cnt != -1) ? 0 : 13),
            false, 0);
    }
    private void begin_data_v()
    {
        now_kind_s = "DATA";
        now_cnt = data_start;
        keyboard_start_cnt = -1;
        now_a = data_a;
        line = line_offset + (0 >= line_start ? 0 : line_start - 1);
        column = column_offset;
    }
    private void begin_set_b(int start_ii)
    {
        now_kind_s = "SET";
        now_cnt = start_ii;
        keyboard_start_cnt = -1;
        now_a = set_a;
        // Unlike the data area, the SET area starts at line and column 0. Keyboard input resumes
        // at set_input_start, and the SET values are snapshotted so a later cancel can restore
        // them.
        keyboard_cnt = set_input_start;
        line = column = 0;
        data_save_v("SET");
    }
    /* --------------------------------    sql文  -------------------------- */
    private string update_s(string s_si)
    {
        string s_so;
        s_so = "";
        // Builds an UPDATE for the edit table. CANCEL writes no data columns and uses only the
        // z_update_s part. Other modes put the column list from sql_data_all_s first, then
        // program_name_data_sep_s. The WHERE part joins the key ('K') columns with " AND ".
        if (!z_n.equal_b(s_si, "CANCEL"))
        {
            s_so = sql_data_all_s(",", ' ', 1, s_si);
        }
        // A CHANGE with no column list means nothing was changed. In that case sw_msg is set to
        // txt_ng_same and "" is returned. Callers detect this through sw_msg, not through the
        // empty string.
        if (z_n.equal_b(s_si, "CHANGE") &&
            z_n.equal_b(s_so, ""))
        {
            sw_msg = z_mt_n.txt_ng_same;
            return "";
        }
        return "UPDATE " + table_edit_s + " SET " +
            (!z_n.equal_b(s_si, "CANCEL") ?
                s_so + program_name_data_sep_s : "") +
            z_mt_n.z_update_s(s_si, "", "") +
            " WHERE " + sql_data_all_s(" AND ", 'K', 1, "");
    }
    private int program_change(int sw_ii)
    {
        int    i1_i,i2_i,program_cnt_i;
        string sql_s;
        // Returns 0 when the change was written. It returns 1 when the saved screen values no
        // longer match the fetched row, or when nothing was changed and sw_ii is 0. Otherwise it
        // returns sql_usr's result.
        program_cnt_i = 0;
        /* キー項目以外が変更されているかチェックする */
        if (z_n.equal_b(program_s, "INPUT") && sw_ii == 0)
        {
            // Index 0 of data_a holds the program code, so the check starts at item 1. sql_a index
            // 0 is the first selected column (Z_CANCEL in program_i's select), so the fetched
            // values are also read from index 1. i2_i moves forward only for items whose mark1_c
            // is blank. Those items must therefore appear in the same order as the selected data
            // columns.
            i1_i = 1;
            i2_i = 1;
            for (; i1_i < z_n.count(data_a); i1_i++)
            {
                if (((ii_data_l)z_n.get_n(data_a, i1_i)).mark1_c
                     == ' ')
                {
                    if (!((ii_data_l)z_n.get_n(data_a, i1_i)).compare_save_b
                            ((string)z_n.get_n(z_mt_n.sql_n.sql_a,
                            i2_i++), z_n))
                    {
                        sw_msg = z_mt_n.txt_ng_data;
                        return 1;
                    }
                }
            }
        }
        // sw_msg is set to -1 as a marker. If update_s changes it, no change was found. With sw_ii
        // nonzero that case falls through with a count of 0 and is reported as txt_ok_3.
        sw_msg = -1;
        sql_s = update_s("CHANGE");
        if (sw_msg != -1)
        {
            if (sw_ii == 0)
            {
                return 1;
            }
        }
        else
        {
            program_cnt_i = z_mt_n.sql_n.sql_usr(sql_s, z_n.inp_out_s);
        }
        if (program_cnt_i == 0)
        {
            sw_msg = z_mt_n.txt_ok_3;
        }
        else
        {
            sw_msg = z_mt_n.txt_ng_xxxx; /* エラー */
        }
        return program_cnt_i;
    }
    private int program_cancel()
    {
        // Writes the cancel UPDATE. A zero result from sql_usr counts as success and sets
        // txt_ok_1; any other result sets the generic error text.
        int cnt_i = z_mt_n.sql_n.sql_usr(update_s("CANCEL"), z_n.inp_out_s);
        if (cnt_i == 0)
        {
            sw_msg = z_mt_n.txt_ok_1;
        }
        else
        {
            sw_msg = z_mt_n.txt_ng_xxxx;
        }
        return cnt_i;
    }
    private int program_add_v()
    {/* z_n.db_record_cnt はカーソルの判定なし */
        int cnt_i;
        string sql_s;
        // With no row found, a full INSERT is built. The key names, the separator, the data names
        // and the z_insert names are matched by the key values ('K'), the separator, the data
        // values and the z_insert values in the same order. When a row already exists, it is
        // updated in "ADD" mode instead.
        if (z_n.db_record_cnt == 0)
        {
            sql_s = "INSERT INTO " + table_edit_s +
                    "(" + program_name_key_s +
                    program_name_data_sep_s + program_name_data_s +
                    "," + z_mt_n.z_insert_name_s() +
                    ")VALUES(" + sql_data_all_s(",", 'K', 0, "") +
                    program_name_data_sep_s + sql_data_all_s(",", ' ', 0, "") +
                    "," + z_mt_n.z_insert_value_s() + ")";
        }
        else
        {
            sql_s = update_s("ADD");
        }
        cnt_i = z_mt_n.sql_n.sql_usr(sql_s, z_n.inp_out_s);
        if (cnt_i == 0)
        {
            sw_msg = z_mt_n.txt_ok_2;
        }
        else
        {
            sw_msg = z_mt_n.txt_ng_xxxx;
        }
        return cnt_i;
    }
    /// <summary>
    /// Runs one add, cancel or change with its STOP_BEFORE and STOP_AFTER sections inside a
    /// transaction, and returns 0 on success or 1 on failure. sw_i chooses the first stage to run:
    /// 1 STOP_BEFORE, 2 database work, 3 result message, 4 STOP_AFTER, 5 commit. 6 only sets the
    /// error text, and 7 goes straight to rollback. Each block runs when its number is at least
    /// sw_i, so 0 runs everything.
    /// </summary>
    private int program_i(int sw_ii, string real_test_si)
    {
        int    info_cnt_i;
        string program_s;
        // This local program_s hides the field of the same name. Here it holds the code in data
        // item 0: "1" cancel, "2" add, "3" change.
        program_s = ((ii_data_l)z_n.get_n(data_a, 0)).data_s;
        z_n.err_s = "";
        z_n.real_test_s = real_test_si;
        int sw1_i = 1;
        int sw2_i = 2;
        int sw3_i = 3;
        int sw4_i = 4;
        int sw5_i = 5;
        int sw6_i = 6;
        int sw7_i = 7;
        int sw_i = 0;
        /* 戻りだった場合 STOP_BEFORE以外はSTOP_BEFOREは実行しない */
        if (modori_prog > 0)
        {
            if (z_n.starts_with_b(modori_now_kind_s, "STOP_BEFORE"))
            {
                sw_i = sw1_i;
            }
            else
            {
                sw_i = sw4_i;
            }
        }
        if (sw_i == 0)
        {
            // An empty STOP_BEFORE section skips that stage. A non-empty one opens the transaction
            // first so the section's own SQL belongs to it. A failed BEGIN TRANSACTION jumps to
            // stage 7.
            if (z_n.equal_b(((ii_data_l)
                z_n.get_n(etc_a, STOP_BEFORE)).section1_s, "")
             && z_n.equal_b(((ii_data_l)
                z_n.get_n(etc_a, STOP_BEFORE)).section2_s, ""))
            {
                sw_i = sw2_i;
            }
            else
            {
                if (z_mt_n.sql_n.sql_usr("BEGIN TRANSACTION", z_n.inp_out_s)
                     != 0)
                {
                    sw_i = sw7_i;
                }
                else
                {
                    sw_tran = 1;
                }
            }
        }
        if (sw1_i >= sw_i)
        {
            if (section("STOP_BEFORE", STOP_BEFORE) != 0)
            {
                sw_msg = z_mt_n.txt_ng_xxxx;
                sw_i = sw7_i;
            }
            else
            {
                // A sw_program of -2 after the section returns 0 at once, before the commit or
                // rollback steps. real_test_s is set again because running the section may change
                // it.
                if (z_n.sw_program == -2)
                {
                    return 0;
                }
                z_n.real_test_s = real_test_si;
            }
        }
        if (sw2_i >= sw_i)
        {   /* USE TABLE ALIAS 文が正しいとする */
            // The loop body runs once. Each break leaves the database stage with sw_i set to the
            // next stage (3 skip, 6 error, 7 rollback).
            while (true)
            { /* break するための仮想ループ */
                // The database work is skipped, and only the success message is shown, when no
                // table or key name is set or when a C_PROGRAM control (or the one matching the
                // code) is nonzero.
                if (z_n.equal_b(table_s, "") ||
                    z_n.equal_b(program_name_key_s, "") ||
                    CONTROL_IX[C_PROGRAM] != 0)
                {
                    sw_i = sw3_i;
                    break;
                }
                /* 機能別プログラムなし */
                if (CONTROL_IX[C_1_PROGRAM] != 0 && z_n.equal_b(program_s, "1"))
                {
                    sw_i = sw3_i;
                    break;
                }
                if (CONTROL_IX[C_2_PROGRAM] != 0 && z_n.equal_b(program_s, "2"))
                {
                    sw_i = sw3_i;
                    break;
                }
                if (CONTROL_IX[C_3_PROGRAM] != 0 && z_n.equal_b(program_s, "3"))
                {
                    sw_i = sw3_i;
                    break;
                }
                if (z_n.equal_b(program_s, "1", "2", "3"))
                { /* 追加・訂正・削除 */
                    z_mt_n.trace_v(0, "*==(PROGRAM(" + program_s + ")[" + 
                        z_n.real_test_s + "])==*");
                }
                /* OPENチェック・カレント取得 */
                if (sw_tran == 0 && z_mt_n.sql_n.sql_usr("BEGIN TRANSACTION",
                        z_n.inp_out_s) != 0)
                {
                    sw_i = sw7_i;
                    break;
                }
                sw_tran = 1;
                // Selects the current row, with Z_CANCEL as the first column. For a change,
                // program_name_data_s columns are added so program_change can compare them. A
                // failed select stops the run only when sw_ii is 0.
                if (z_mt_n.sql_n.sql_usr(get_sql_select_s("Z_CANCEL" +
                        ((z_n.equal_b(program_s, "3") &&
                        !z_n.equal_b(program_name_data_s, "")) ? 
                        "," + program_name_data_s : ""),1),
                        z_n.inp_out_s) != 0)
                {
                    if (sw_ii == 0)
                    {
                        sw_i = sw7_i;
                        break;
                    }
                }
                // For an add, a found row whose Z_CANCEL value is empty is refused with
                // txt_ng_find when sw_ii is 0. When sw_ii is nonzero, the add goes ahead and
                // program_add_v turns it into an UPDATE.
                if (z_n.equal_b(program_s, "2"))
                {
                    if (z_n.db_record_cnt != 0 &&
                        0 < z_n.count(z_mt_n.sql_n.sql_a) &&
                        z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0),
                        ""))
                    {
                        if (sw_ii == 0)
                        {
                            sw_msg = z_mt_n.txt_ng_find;
                            sw_i = sw6_i;
                            break;
                        }
                    }
                }
                else
                {
                    // A cancel or change needs an existing row. With none, sw_ii 0 gives
                    // txt_ng_none. Otherwise a cancel is skipped, a change becomes an add ("2"),
                    // and any other code becomes "", which does nothing.
                    if (z_n.equal_b(0, z_n.db_record_cnt, 
                        z_n.count(z_mt_n.sql_n.sql_a)))
                    {
                        if (sw_ii == 0)
                        {
                            sw_msg = z_mt_n.txt_ng_none;
                            sw_i = sw6_i;
                            break;
                        }
                        else
                        {
                            if (z_n.equal_b(program_s, "1"))
                            {
                                sw_i = sw3_i;
                                break;
                            }
                            else
                            {
                                if (z_n.equal_b(program_s, "3"))
                                {
                                    program_s = "2";
                                }
                                else
                                {
                                    program_s = "";
                                }
                            }
                        }
                    }
                    else
                    {
                        // A non-empty Z_CANCEL on the found row is handled like a missing row.
                        // That means txt_ng_1 when sw_ii is 0, and otherwise the same skip or
                        // switch to add.
                        if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,
                                0), ""))
                        {
                            if (sw_ii == 0)
                            {
                                sw_msg = z_mt_n.txt_ng_1;
                                sw_i = sw6_i;
                                break;
                            }
                            else
                            {
                                if (z_n.equal_b(program_s, "1"))
                                {
                                    sw_i = sw3_i;
                                    break;
                                }
                                else
                                {
                                    if (z_n.equal_b(program_s, "3"))
                                    {
                                        program_s = "2";
                                    }
                                    else
                                    {
                                        program_s = "";
                                    }
                                }
                            }
                        }
                    }
                }
                // Dispatches on the code, which may have been remapped above. Codes other than
                // "1", "2" and "3" count as success with nothing written.
                if (z_n.equal_b(program_s, "3"))
                {
                    info_cnt_i = program_change(sw_ii);
                }
                else
                {
                    if (z_n.equal_b(program_s, "1"))
                    {
                        info_cnt_i = program_cancel();
                    }
                    else
                    {
                        if (z_n.equal_b(program_s, "2"))
                        {
                            info_cnt_i = program_add_v();
                        }
                        else
                        {
                            info_cnt_i = 0;
                        }
                    }
                }
                if (info_cnt_i != 0)
                {
                    sw_i = sw6_i;
                    break;
                }
                break;
            }
        }
        if (sw3_i >= sw_i)
        {
            // The OK message follows the code in data item 0, not the remapped local. A change
            // that became an add is therefore still reported as txt_ok_3.
            if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "2"))
            {
                sw_msg = z_mt_n.txt_ok_2;
            }
            else if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "3"))
            {
                sw_msg = z_mt_n.txt_ok_3;
            }
            else if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "1"))
            {
                sw_msg = z_mt_n.txt_ok_1;
            }
            else if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "0"))
            {
                sw_msg = z_mt_n.txt_ok_0;
            }
            // As with STOP_BEFORE, an empty STOP_AFTER section jumps to the commit stage.
            // Otherwise a transaction is ensured before the section runs.
            if (z_n.equal_b(((ii_data_l)
                    z_n.get_n(etc_a, STOP_AFTER)).section1_s, "")
                && z_n.equal_b(((ii_data_l)
                    z_n.get_n(etc_a, STOP_AFTER)).section2_s, ""))
            {
                sw_i = sw5_i;
            }
            else
            {
                if (sw_tran == 0 &&
                    z_mt_n.sql_n.sql_usr("BEGIN TRANSACTION", z_n.inp_out_s)
                        != 0)
                {
                    sw_i = sw7_i;
                }
                else
                {
                    sw_tran = 1;
                }
            }
            // The result message is drawn from begin_line.
            line = begin_line;  /* 処理結果表示位置 */
        }
        if (sw4_i >= sw_i)
        {
            if (section("STOP_AFTER", STOP_AFTER) != 0)
            {
                sw_msg = z_mt_n.txt_ng_xxxx;
                sw_i = sw7_i;
            }
            else
            {
                if (z_n.sw_program == -2)
                {
                    return 0;
                }
                z_n.real_test_s = real_test_si;
            }
        }
        if (sw5_i >= sw_i)
        {   /* commit・出力を実施して正常 */
            // Commits only a transaction this method opened or inherited (sw_tran 1). sw_tran is
            // then cleared so a later run starts fresh. The screen values are then copied back
            // into the list.
            if (sw_tran == 1)
            {
                z_mt_n.sql_n.sql_usr("COMMIT TRANSACTION", z_n.inp_out_s);
                sw_tran = 0;
            }
            data_to_sql0_v();
            return 0;
        }
        // Failures that come straight to stage 7 keep whatever err_s the failing call left. Stage
        // 6 failures fill an empty err_s from the sw_msg text, skipping its first character.
        if (sw6_i >= sw_i && z_n.equal_b(z_n.err_s, ""))
        { /* 表示のみでわかるように実施していない */
            z_n.err_s = z_n.substring_s((string)
                z_n.get_n(z_n.lang_a, sw_msg), 1);
        }
        if (sw_tran == 1)
        {
            z_mt_n.sql_n.sql_usr("ROLLBACK TRANSACTION", z_n.inp_out_s);
            sw_tran = 0;
        }
        data_to_sql0_v();
        return 1;
    }
    private void data_to_sql0_v()
    {   /* 正常に "sql_n.sql_sel"した場合一覧情報の退避をする */
        // For "INPUT" only, copies data items 1..sql_column_cnt_ix[0] into sql0_a at the slot row
        // of the current record. For example, record_cnt 3 with 4 columns writes sql0_a[8..11].
        if (z_n.equal_b(program_s, "INPUT"))
        {
            int i1_i,s2_i;
            s2_i = (record_cnt - 1) * sql_column_cnt_ix[0];
            i1_i = 1;
            while (sql_column_cnt_ix[0] >= i1_i
                && z_n.count(data_a) > i1_i)
            {
                z_n.set_v(sql0_a, s2_i, ((ii_data_l)z_n.get_n(data_a, i1_i)).data_s);
                i1_i++;
                s2_i++;
            }
        }
    }
    private bool run_sql_b()
    {
        int ix0,ix,h;
        ii_zz_l line_data_n = new ii_zz_l();
        string sql_text_s;
        // Edits the SQL text, runs it into sql0_a (unless a record count is preset), then resets
        // paging, the list state and the scrollbar for the new result.
        h = 0;
        sql_text_s = "";
        where_and_s = "WHERE";
        order_by_s = "ORDER BY ";
        group_by_s = "GROUP BY ";

        /* 初期設定 */
        z_n.sql_limit = sql_limit_org;
        // The stored limit is used for this run only, then cleared.
        sql_limit_org = 0;
        z_n.err2_s = "SQL=";
        z_n.err21_s = "";
        /* ==(次レイヤー(SQL))== */
        z_mt_n.trace_v(0,"*=("+z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a))+",SQL=)=*");
        if (!z_mt_n.edit_b(line_data_n, sql_s))
        {
            z_mt_n.sw_err = z_n.SW_ERROR;
            return false;
        }
        // Copies the edited SQL line by line, keeping one newline per line and dropping runs of
        // blank lines. For example, "A\n\n\nB" becomes "A\nB". Trailing newlines stop the copy
        // after the first of them, so "A\n\n" becomes "A\n".
        ix0 = 0;
        while (true)
        {
            ix = z_n.index(line_data_n.s, z_n.new_line_s(), ix0);
            if (ix != -1)
            {
                sql_text_s += z_n.substring_s(line_data_n.s, ix0, ix - ix0 + z_n.length(z_n.new_line_s()));
                while (z_n.starts_with_b(z_n.substring_s(line_data_n.s, ix), z_n.new_line_s()))
                {
                    ix += z_n.length(z_n.new_line_s());
                    if (ix >= z_n.length(line_data_n.s))
                    {
                        h = 1;
                        break;
                    }
                }
                if (h == 1)
                {
                    break;
                }
                ix0 = ix;
            }
            else
            {
                sql_text_s += z_n.substring_s(line_data_n.s, ix0);
                break;
            }
        }

        sql_cnt_ix[0] = 0;
        // A nonzero output_record_cnt skips the query and reuses the preset record and column
        // counts. In that case the cancel column is set to -1, so no row is marked as cancelled.
        if (output_record_cnt == 0)
        {
            display_time_v();
            display_msg_v((string)z_n.get_n(z_n.lang_a, z_mt_n.txt_run));

            if (z_n.equal_b(CONTROL_IX[C_RESTORE_DB], 1))
            {
                z_mt_n.restore_db_s = restore_db_s;
            }
            // A failed select aborts the run when C_ERROR_SQL is 0, and only flags an error
            // otherwise.
            if (z_mt_n.sql_n.sql_sel(sql0_a, sel_s, sel_test_s,sql_text_s) != 0)
            {
                if (CONTROL_IX[C_ERROR_SQL] == 0)
                {
                    z_mt_n.sw_err = z_n.SW_ABORT;
                }
                else
                {
                    z_mt_n.sw_err = z_n.SW_ERROR;
                }
            }
        }
        else
        {
            z_n.db_record_cnt   = output_record_cnt;
            z_n.db_column_cnt   = output_column_cnt;
            z_n.db_affected_cnt = 0;
            z_n.db_cancel = -1;
        }
        display_msg_v("");
        if (z_n.SW_OFF != z_mt_n.sw_err)
        {
            return false;
        }
        sql_record_cnt_ix[0] = z_n.db_record_cnt;
        sql_column_cnt_ix[0] = z_n.db_column_cnt;
        z_n.sql_count_123    = z_n.db_affected_cnt;
        page_now  = 1;
        line_now  = 1;
        // page_max is the record count divided by form_max, rounded up. For example, 25 records
        // with form_max 10 give 2, then 3 after the remainder check.
        page_max  = z_n.db_record_cnt / form_max;
        z_n.clear_v(msg_a);
        // msg_a index 0 is a placeholder so that display row n uses index n.
        z_n.add_v(msg_a, 0);
        cancel = z_n.db_cancel;
        record_start_cnt = record_cnt = 1;
        if (z_n.db_record_cnt % form_max != 0)
        {
            page_max++;
        }
        record_down_limit = record_limit = record_max = z_n.db_record_cnt;
        /* 一覧で表示された行数を面数に加える */
        h = form_max - record_max % form_max;/* 表示行の余りの行数は面数にしない */
        record_limit += h;
        line_cnt = column_cnt = 1;
        // An INPUT list without the C_2 and C_MAX controls gets an extra page of blank rows for
        // new entries. It appends form_max × columns × 3 empty strings to sql0_a, for example 120
        // for form_max 10 and 4 columns.
        if (z_n.equal_b(program_s, "INPUT") &&
                CONTROL_IX[C_2] == 0 && CONTROL_IX[C_MAX] == 0)
        {
            record_limit += form_max;
            record_down_limit = record_limit;
            page_max += 1;
            if (1 > h)
            {
                record_limit += 1;
                page_max += 1;
            }
            ix = form_max * sql_column_cnt_ix[0] * 3;
            h = 0;
            while (ix > h)
            {
                z_n.add_v(sql0_a, "");
                h++;
            }
        }
        /* 一覧明細の表示 */
        if (!form_data_b(1))
        {
            return false;
        }
        if (z_n.equal_b(page_s, ""))
        {
            page_s = "PAGE";
        }
        // The scrollbar moves a page at a time when there are two or more pages. With page_max 3
        // and form_max 10 this gives maximum 29 and large change 10.
        y_largechange = (2 <= page_max ? form_max : 1);
        y_maximum = (1 <= page_max ? page_max : 1) * y_largechange - 1;
        z_mt_n.sc_n.y_scroll_n.set_max_large_v(y_maximum, y_largechange);
        return true;
    }
    /* ----------------------------- スクロール処理 ---------------------------- */
    public void scroll_x_page_down_v()
    {
        // Moving a whole view width means form_x_max + 1 columns, because form_x_max is the last
        // visible offset.
        scroll_x_check_b(scroll_x_offset + form_x_max + 1);
    }
    public void scroll_x_page_up_v()
    {
        scroll_x_v(scroll_x_offset - form_x_max - 1);
    }
    public void scroll_x_line_down_v()
    {
        scroll_x_check_b(scroll_x_offset + 1);
    }
    public void scroll_x_line_up_v()
    {
        scroll_x_v(scroll_x_offset - 1);
    }
    public void scroll_x_check_b(int i_ii)
    {/* スクロールバーの判定 */
        // Scrolls only when the content extends past the current view. The target is capped so the
        // last view ends at the scrollbar maximum. For example, maximum 200 and form_x_max 79 cap
        // the offset at 121.
        if (scroll_x_offset + form_x_max + 1 <= z_mt_n.sc_n.x_scroll_n.get_max())
        {
            int max_i = z_mt_n.sc_n.x_scroll_n.get_max() - form_x_max;
            scroll_x_v(i_ii >= max_i ? max_i : i_ii);
        }
    }
    public void scroll_x_v(int i_ii)
    {
        // Horizontal scrolling is active only after form_width_v has turned it on. Offsets are
        // clamped to 0..maximum, and the form is repainted only when the offset actually changes.
        if (sw_x_scroll == 0)
        {
            return;
        }
        if (0 > i_ii)
        {
            i_ii = 0;
        }
        else
        {
            if (z_mt_n.sc_n.x_scroll_n.get_max() < i_ii)
            {// 最大を超えた場合は最大行の位置にしてしまう
                i_ii = z_mt_n.sc_n.x_scroll_n.get_max();
            }
        }
        if (i_ii != scroll_x_offset)
        {
            z_mt_n.sc_n.x_scroll_n.set_value_v(scroll_x_offset = i_ii);
            paint_list_n.on_paint_v(z_n, z_mt_n);
        }
    }
    public void scroll_y_page_down_v(int sw_ii)
    {
        scroll_y_v(record_start_cnt + form_max, sw_ii);
    }
    public void scroll_y_page_up_v(int sw_ii)
    {
        scroll_y_v(record_start_cnt - form_max, sw_ii);
    }
    public void scroll_y_line_down_v(int sw_ii)
    {
        scroll_y_v(record_start_cnt + 1, sw_ii);
    }
    public void scroll_y_line_up_v(int sw_ii)
    {
        scroll_y_v(record_start_cnt - 1, sw_ii);
    }
    public void scroll_y_v(int i_ii, int sw_ii)
    { /* sw_ii = 0:上から置き換える 1:ダイレクト移動 2: ENTERからスクロール */
        // record_start_cnt is 1-based, and the scrollbar value is one less. The value is capped at
        // maximum − large change + 1. For example, 29 and 10 give a highest start record of 21.
        // Moving to the current start does nothing.
        if (sw_y_scroll == 0 || z_mt_n.sc_n.y_scroll_n.get_max() == 0)
        {
            return;
        }
        if (1 > i_ii)
        {
            i_ii = 1;
        }
        int value_i = i_ii - 1;
        if (0 > value_i)
        {
            value_i = 0;
        }
        else if (value_i >
            z_mt_n.sc_n.y_scroll_n.get_max() - z_mt_n.sc_n.y_scroll_n.get_large() + 1)
        {
            value_i =
            z_mt_n.sc_n.y_scroll_n.get_max() - z_mt_n.sc_n.y_scroll_n.get_large() + 1;
        }
        if (record_start_cnt == value_i + 1)
        {
            return;
        }
        // An Enter-driven scroll while in START mode first sends Left to main_v.
        if (sw_ii == 2)
        {
            if (z_n.equal_b(now_kind_s, "START"))
            {
                main_v(Keys.Left, false, 1);
            }
        }
        record_start_cnt = value_i + 1;
        // With sw_y_scroll 1, the whole form scrolls by scroll_y_offset and is simply repainted.
        // Any other nonzero mode scrolls the list itself: the start record sets the sql0_a offset,
        // page and line, and the rows are redrawn.
        if (sw_y_scroll == 1)
        {
            z_mt_n.sc_n.y_scroll_n.set_value_v(scroll_y_offset = value_i);
            z_mt_n.form_n.repaint_v();
        }
        else
        {
            /* 一覧の同一列の先頭行に戻す */
            if (sw_ii != 0)
            {
                record_cnt = record_start_cnt;
                line_cnt = column_cnt = 1;
            }
            sql_cnt_ix[0] = (record_start_cnt - 1) * sql_column_cnt_ix[0];
            if (1 >= form_max)
            {
                page_now = record_start_cnt;
            }
            else
            {
                page_now = record_start_cnt / form_max + 1;
            }
            line_now = record_start_cnt - form_max * (page_now - 1);
            form_data_b(1);
            display_page_v();
            z_mt_n.sc_n.y_scroll_n.set_value_v(value_i);
        }
    }
    public bool form_data_b(int sw_ii)
    { /* sw_ii=0:blank sw_ii=1:通常表示 sw_ii=2:スクロールバー更新のみ */
        // Draws the list grid of column_occurs × line_occurs rows from sql0_a, beginning at
        // sql_cnt_ix[0] and display row display_cnt_i. Each row advances by one record's worth of
        // columns. The current kind, position, item list, line and column are saved here because
        // the per-row SQL section changes them. They are put back when the drawing completes.
        int cnt_i,i1_i,i2_i;
        int sql0_cnt_i, display_cnt_i;
        int msg_i;
        string  now_kind_s;
        int     now_cnt;
        int     line_s;
        int     column_s;
        System.Collections.ArrayList now_a;

        sql0_cnt_i = sql_cnt_ix[0];
        display_cnt_i = form_max * (page_now - 1) + line_now;
        msg_i = -1;
        now_kind_s = this.now_kind_s;
        now_cnt    = this.now_cnt;
        line_s     = line;
        column_s   = column;
        now_a      = (System.Collections.ArrayList)this.now_a.Clone();

        z_n.page_sw_s = "";
        cnt_i = column = 0;
        while (column_occurs > cnt_i)
        {
            i1_i = 0;
            line = line_start;
            while (line_occurs > i1_i)
            {
                // The INPUT message column comes from msg_a when the row is already cached.
                // Otherwise a non-empty cancel-column value shows txt_xx_1. -1 (row past the last
                // record) and -2 (an existing or blank row) both draw as empty, but they differ in
                // whether data is shown. New codes are appended only in row order.
                if (z_n.equal_b(program_s, "INPUT"))
                {
                    if (0 == sw_ii)
                    {
                        msg_i = -1;
                    }
                    else if (z_n.count(msg_a) > display_cnt_i)
                    {
                        msg_i = (int)z_n.get_n(msg_a, display_cnt_i);
                    }
                    else if (-1 == cancel || sql0_cnt_i + cancel >=
                             z_n.count(sql0_a) ||
                             z_n.equal_b((string)z_n.get_n(sql0_a,
                                sql0_cnt_i + cancel), ""))
                    {
                        if (record_max < display_cnt_i)
                        {
                            msg_i = -1;
                        }
                        else
                        {
                            msg_i = -2;
                        }
                    }
                    else
                    {
                        msg_i = z_mt_n.txt_xx_1;   /* 対象件数の表示 */
                    }
                    display_v(0 <= msg_i ? z_n.substring_s((string)
                        z_n.get_n(z_n.lang_a, msg_i), 1) 
                        : "", line + ((ii_data_l)
                        z_n.get_n(data_a, 0)).line, 1 + column, 10, 'L');
                    if (z_n.count(msg_a) <= display_cnt_i)
                    {
                        z_n.add_v(msg_a, msg_i);
                    }
                    display_v("", line + ((ii_data_l)
                        z_n.get_n(data_a, 0)).line, 
                        column + 12, 1, 'W');
                }
                if (z_n.equal_b(program_s, "OUTPUT"))
                {
                    if (CONTROL_IX[C_0] != 0)
                    {
                        display_v("", line + ((ii_data_l)
                            z_n.get_n(data_a, 0)).line, 
                            column + 1, 1, 'W');
                    }
                }
                for (i2_i = 1; z_n.count(data_a) > i2_i; i2_i++)
                {
                    w_data_n = (ii_data_l)z_n.get_n(data_a, i2_i);

                    // A field is blanked in four cases: when blanking is requested, when it has no
                    // matching column, when sql0_a is too short, or when the row is past the
                    // records with no message. Otherwise it takes the row's value.
                    if (sw_ii == 0 ||
                        sql_column_cnt_ix[0] < i2_i ||
                        z_n.count(sql0_a) < sql0_cnt_i + i2_i ||
                        (record_max < display_cnt_i && 0 > msg_i))
                    { /* Can't be displayed. */
                        w_data_n.data_s = "";
                        cnt_i = 0;
                    }
                    else
                    {
                        w_data_n.data_s = (string)
                            z_n.get_n(sql0_a, sql0_cnt_i + i2_i - 1);
                        cnt_i = 1;
                    }
                    if (!z_n.equal_b(w_data_n.mark2_c, 'N') &&
                        0 != w_data_n.length0)
                    {
                        display_v(cnt_i, w_data_n, line, column);
                    }
                }
                // The SQL section and its color overrides run for each row that holds a record,
                // and only when the rows are being drawn normally.
                if (sw_ii != 0 && record_max >= display_cnt_i)
                {
                    if (section("SQL", SQL) != 0)
                    {
                        return false;
                    }
                    /* 例外フィールド色変更 */
                    this.now_kind_s = "SQL";
                    if (section_color() != 0)
                    {
                        return false;
                    }
                }
                sql0_cnt_i += sql_column_cnt_ix[0];
                display_cnt_i++;
                i1_i++;
                line += line_offset;
            }
            cnt_i++;
            column += column_offset;
        }
        this.now_kind_s = now_kind_s;
        this.now_cnt    = now_cnt;
        this.now_a      = now_a;
        this.line       = line_s;
        this.column     = column_s;
        return true;
    }
    /* ----------------------------- データ処理 ローカル ------------------------- */
    private bool data_set_b(ii_zz_l s_ni)
    {
        // Prepares a value text. It splits words at tabs and edits the text; sw_ii 2 also trims,
        // and any nonzero sw_ii cuts spaces. It then edits again, resolves a leading '$' through
        // set_data_b, and finally upper-cases the result. Empty text after either edit counts as
        // success.
        return data_set_b(s_ni, 0);
    }
    private bool data_set_b(
        ii_zz_l s_ni,
        int     sw_ii)
    { /* 例外 */
        ii_zz_l h_n = new ii_zz_l();
        z_n.prog_word_b(s_ni, "\t");
        z_mt_n.edit_b(s_ni, s_ni.s);
        if (sw_ii != 0)
        {
            if (sw_ii == 2)
            {
                s_ni.s = z_n.trim_s(s_ni.s);
            }
            z_mt_n.space_cut_v(s_ni);
        }
        if (z_n.equal_b(s_ni.s, ""))
        {
            return true;
        }
        if (!z_mt_n.edit_b(s_ni, s_ni.s))
        {
            return false;
        }
        if (z_n.equal_b(s_ni.s, ""))
        {
            return true;
        }
        if (z_n.get_c(s_ni.s, 0) == '$' && !set_data_b(s_ni, h_n, s_ni.s))
        {
            return false;
        }
        s_ni.s = z_n.upper_s(s_ni.s);
        return true;
    }
    public void data_save_v(string s_si)
    {
        ArrayList a_i;
        // "DATA" first resets every data item to its original brush and reapplies the section
        // colors. The snapshot then holds the colored state. Every item, including item 0, gets
        // its value and brush copied.
        if (z_n.equal_b(s_si, "SET"))
        {
            a_i = set_a;
        }
        else
        {
            a_i = data_a;
            if (z_n.equal_b(s_si, "DATA"))
            {/* 色を元に戻す */
                for (int int_i = 0; z_n.count(data_a) > int_i; int_i++)
                {
                    ((ii_data_l)z_n.get_n(a_i, int_i)).Brush_n =
                            (Brush)((ii_data_l)z_n.get_n(a_i, int_i)).org_Brush_n.Clone();
                }
                section_color(); // 戻においてdef[]で指定した色
            }
        }
        for (int int_i = 0; z_n.count(a_i) > int_i; int_i++)
        {
            ((ii_data_l)z_n.get_n(a_i, int_i)).data_save_s =
                ((ii_data_l)z_n.get_n(a_i, int_i)).data_s;
            ((ii_data_l)z_n.get_n(a_i, int_i)).save_Brush_n =
                (Brush)((ii_data_l)z_n.get_n(a_i, int_i)).Brush_n.Clone();
        }
    }
    public void data_cancel_v(string s_si)
    {
        ArrayList a_i;
        if (z_n.equal_b(s_si, "SET"))
        {
            a_i = set_a;
        }
        else
        {
            a_i = data_a;
        }
        // Restores values and brushes from the last data_save_v snapshot and redraws each item,
        // starting at item 1. The section colors are then applied again.
        for (int int_i = 1; z_n.count(a_i) > int_i; int_i++)
        {
            ((ii_data_l)z_n.get_n(a_i, int_i)).data_s =
                ((ii_data_l)z_n.get_n(a_i, int_i)).data_save_s;
            ((ii_data_l)z_n.get_n(a_i, int_i)).Brush_n =
                (Brush)((ii_data_l)z_n.get_n(a_i, int_i)).save_Brush_n.Clone();
            display_v(2, (ii_data_l)z_n.get_n(a_i, int_i), now_kind_s);
        }
        section_color();
    }
    public bool end_b()
    {
        if (section("END", END) != 0)
        {
            return false;
        }
        return true;
    }
    public bool exit_b(string s_si, string cmd_si)
    {
        // Looks for the name from the current position onward in the current list. The jump
        // succeeds when it lands on another item, or on the same item for an EXIT command.
        if (z_n.equal_b(now_kind_s, "SET", "DATA", "START"))
        {
            find_name_i = now_cnt;
            if (find_name_b(s_si, now_a))
            {
                if (find_name_i != now_cnt || z_n.equal_b(cmd_si, "EXIT"))
                {
                    exit_cnt = find_name_i;
                    return true;
                }
            }
        }
        z_n.err_s = "not found (data name) "
            + cmd_si + "[" + s_si + "]";
        return false;
    }
    public bool find_name_b(string s_si)
    {
        // Searches data items from 1, since item 0 is the program code, then SET, WORK and TABLE
        // items from 0. find_name_kind_s tells the caller which list matched.
        find_name_i = 1;
        find_name_kind_s = "DATA";
        if (find_name_b(s_si, data_a))
        {
            return true;
        }
        find_name_i = 0;
        find_name_kind_s = "SET";
        if (find_name_b(s_si, set_a))
        {
            return true;
        }
        find_name_i = 0;
        find_name_kind_s = "WORK";
        if (find_name_b(s_si, work_a))
        {
            return true;
        }
        find_name_i = 0;
        find_name_kind_s = "TABLE";
        if (find_name_b(s_si, table_a))
        {
            return true;
        }
        return false;
    }
    public bool find_name_b(string s_si, System.Collections.ArrayList a_ai)
    {
        // Scans from the caller's find_name_i and compares against the upper-cased name. On a miss
        // it leaves find_name_i at -1 and find_name_data_n at null.
        s_si = z_n.upper_s(s_si);
        while (z_n.count(a_ai) > find_name_i)
        {
            if (z_n.equal_b(((ii_data_l)z_n.get_n(a_ai, find_name_i)).name_s, s_si))
            {
                find_name_data_n = (ii_data_l)z_n.get_n(a_ai, find_name_i);
                return true;
            }
            find_name_i++;
        }
        find_name_i = -1;
        find_name_data_n = null;
        return false;
    }
    public int offset_x_i(int line_ii)
    { /* 水平スクロール項目判定 */
        // Only lines below click_set_bottom take the horizontal offset.
        if (sw_x_scroll == 1 && line_ii > click_set_bottom)
        {
            return scroll_x_offset;
        }
        return 0;
    }
    public int offset_y_i(int line_ii, int column_ii)
    { /* 垂直スクロール項目判定 */
        // Only lines from scroll_y_line_top down take the vertical offset.
        if (sw_y_scroll == 1 && line_ii >= scroll_y_line_top)
        {
            return scroll_y_offset;
        }
        return 0;
    }
    public bool set_data_data_b(string name_si, ArrayList a_ai)
    {
        // Takes the first item whose name matches, with its value and the first character of
        // type1_s (' ' if that is empty). On a miss, all three are cleared.
        for (int int_i = 0; z_n.count(a_ai) > int_i; int_i++)
        {
            if (z_n.equal_b(((ii_data_l)z_n.get_n(a_ai, int_i)).name_s, name_si))
            {
                set_data_data_n = (ii_data_l)z_n.get_n(a_ai, int_i);
                set_data_data_s = set_data_data_n.data_s;
                set_data_type_c =
                    (1 <= z_n.length(set_data_data_n.type1_s) ?
                     z_n.get_c(set_data_data_n.type1_s, 0) : ' ');
                return true;
            }
        }
        set_data_data_n = null;
        set_data_data_s = "";
        set_data_type_c = ' ';
        return false;
    }
    public string func_date_s(string si, int sw_date) {
        // sw_date 1 returns the text as it is. Otherwise the text is wrapped by the database date
        // parts: date1, text, then date2 plus text and date3 plus text when those parts are set,
        // then date4. For example, parts "A(", "", "", ")" with text c give "A(c)".
        if (sw_date == 1) {
            return( si );
        }
        return( z_mt_n.db_n.date1_s + si +
            ( !z_n.equal_b(z_mt_n.db_n.date2_s, "")
            ? z_mt_n.db_n.date2_s + si : "") +
            ( !z_n.equal_b(z_mt_n.db_n.date3_s, "")
            ? z_mt_n.db_n.date3_s + si : "") +
            z_mt_n.db_n.date4_s);
    }
    public bool set_data_b(
        ii_zz_l s_ni,
        ii_zz_l type_c_ni,
        string  s_si)
    { /* 例外 */
        return set_data_b(s_ni, type_c_ni, s_si, 0);
    }
    public bool set_data_b(
        ii_zz_l s_ni,
        ii_zz_l type_c_ni,
        string  s_si,
        int     sw_ii)
    { // sw_ii: 0:Dictionary上からセット 1:親からセット     2:amp_をセット
        // Tries the name without a prefix first. Names starting with one of the listed marks or a
        // space get no second try. When more than one program is listed, it retries once with a
        // "$" prefix.
        if (set_data_b(s_ni, type_c_ni, "", s_si, sw_ii))
        {
            return true;
        }
        if (z_n.equal_b(z_n.get_c(s_si, 0), '$', '%', '_', '#', '!', '@', '^', ' '))
        { // $%_#!@^ は対象外
            return false;
        }
        return z_n.count(z_mt_n.program_list_n.a) > 1 &&
            set_data_b(s_ni, type_c_ni, "$", s_si, sw_ii);
    }
}
