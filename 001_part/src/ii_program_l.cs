// プログラムイベントファイルを読み込み、解析します。
public partial class ii_program_l
{
    /// <summary>
    /// Parses the event-program text in z_n.program_a as a state machine. sw names the current
    /// step; each case either sets sw and breaks back to the while loop, or goes straight on with
    /// goto case. Each source line fills three entries (file number, line number, text), so
    /// program_cnt moves in steps of 3. The method returns true only from repeat_set_sw, once all
    /// text and all open repeat loops are done. Every other exit leaves the loop with sw at
    /// error_sw or above, fills z_n.err2_s and returns false.
    /// </summary>
    public bool fetch_b()
    {
        // 状態
        const int again_sw = 1;          // 行取得
        const int prog_sw = 2;           // コメント・継続行
        const int check_sw = 3;          // 条件判定
        const int true_sw = 4;           // 条件成立
        const int false_sw = 5;          // 条件不成立
        const int cmd_sw = 6;            // コマンド
        const int cmd_err_sw = 7;        // コマンドエラー
        const int data_sw = 8;           // データ定義
        const int data_next_sw = 9;      // データ名・型
        const int check_message_sw = 10; // チェック・メッセージ
        const int section_sw = 11;       // セクション開始
        const int section2_sw = 12;      // セクション終了検索
        const int title_sw = 13;         // 表題・キー
        const int next_sw = 14;          // 次の行
        const int secure_sw = 15;        // COPY終了判定
        // The three repeat states each add one to their counter and move program_cnt back to the
        // first line after the REPEAT line that opened that loop.
        const int repeat_sw = 16;
        const int repeat0_sw = 17;
        const int repeat2_sw = 18;
        const int repeat_set_sw = 19;    // 繰返し判定
        // error_sw is the lowest terminal value, and the while condition stops on it or on any
        // larger value. error_sw keeps whatever message the failing step or callee left in
        // z_n.err_s. The bad_* states below build their own message after the loop from w_s_n or
        // the sx parts.
        const int error_sw = 21;
        const int bad_name_sw = 22;
        const int bad_type1_sw = 23;
        const int bad_type2_sw = 24;
        const int bad_mark_sw = 25;
        const int bad_filler_sw = 26;
        // 文字列型
        string arg_s = "";
        // データ型
        ii_zz_l arg2_n = new ii_zz_l();
        // arg_n receives the type character of a $-prefixed data name in the data-name step.
        // arg2_n is passed to get_data_b as its second result when $ length parts are resolved.
        ii_zz_l arg_n = new ii_zz_l();
        // 整数
        int again = 0;
        // 文字列配列型
        char[] arg_a = { '+', '-' };
        // 文字列型
        string sequence_s = "";
        // arg2_s first holds the switch name of a %name+ or %name- condition, then the sign that
        // switch currently has.
        string arg2_s = "";
        // 整数
        int index = 0;
        // index2 mostly holds the answer of sw_check_b: 2 means the condition at the cursor holds,
        // 1 means it fails, and any other value means the text there is not that kind of
        // condition. It is also reused as a first-character flag and as a CONTROL_SX position.
        int index2 = 0;
        // プログラムイベント初期化
        z_n.prog_save_s = "";
        // データセクション
        sw_data = SW_NON;
        // While sw_comment or sw_comment2 is 1, lines still pass through the condition checks but
        // are never run as commands. COMMENT_END clears both flags; COMMENT2_END clears only the
        // second.
        sw_comment = 0;
        sw_comment2 = 0;   // コメント2中
        column = 0;
        line = begin_line;
        name_start = 0;
        name2_start = 0;
        // There are three independent loop levels. REPEAT counts with the ## markers; REPEAT0 and
        // REPEAT2 share the $ markers, and REPEAT0 wins while its count is non-zero. For each
        // level, start is the program_cnt of the first body line, max the last count and cnt the
        // current one. A cnt of zero means that level is inactive.
        repeat_start = 0;
        repeat_max = 0;
        repeat_cnt = 0;
        repeat2_start = 0;
        repeat2_max = 0;
        repeat2_cnt = 0;
        repeat0_start = 0;
        repeat0_max = 0;
        repeat0_cnt = 0;
        // program_cnt indexes the first entry of the current line in z_n.program_a. It steps by 3,
        // jumps to a range start on COPY, and jumps back to a body start on repeat.
        program_cnt = 0;
        set_input_start = 0;
        // -1 in these counters means no matching field has been defined yet. The title step
        // overwrites data_key_cnt, data_input_end_cnt and set_input_end_cnt with entry indices.
        keyboard_start_cnt = keyboard_cnt = -1;
        now_cnt = 0;
        sw_program_next = 0;
        set_input_end_cnt = data_input_end_cnt = data_key_cnt = -1;
        set_input_start = 0;
        click_set_top = -1;
        click_set_bottom = -1;
        click_data_top = -1;
        click_data_bottom = -1;
        // 画面編集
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
        record_max = sw_y_scroll = 0;
        record_cnt = record_start_cnt = 1;
        sw_set_input_b = false;
        sw_set_key_input_b = false;
        page_now = 0;
        page_max = 0;
        line_now = 1;
        // Page height and every column limit start at the full screen size given by z_n.Y_MAX and
        // z_n.X_MAX.
        form_y_max = line_max = z_n.Y_MAX;
        column_max = form_x_max = form_right_max = scroll_cnt_max = z_n.X_MAX;
        // 文字列
        program_s = "";
        // These texts are cleared so that each call starts its parse from empty strings.
        w_data_dummy_s_n.s = "";
        wmi_s = "";
        code39_s = "";
        digit11_s = "";
        jan_s = "";
        full_size_s = "";
        page_s = "";
        // プログラムイベントファイル取得
        z_n.sw_program = -1;
        // i and j hold cursor positions while braces are probed and section text is cut out. i
        // also receives a brace position when an SQL_SET section is shortened.
        int i = 0;
        int j = 0;

        // 時間ジョブ
        if (z_mt_n.program_c == 'T') {
            job_permission_default_s = job_permission_s = sql_permission_s = z_n.menu_permission_s;
            sw_data = SW_ETC;
            section_data_n = w_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
            program_s = "NOT";
        }

        // Each pass of the loop runs one case. A case that wants the loop test first sets sw and
        // breaks.
        int sw = again_sw;
        while (sw < error_sw) {
            switch (sw) {
                case again_sw:  // 行取得
                    // again carries the OR state of | between the conditions of one line, so it
                    // must start at 0 for every new line.
                    again = 0;
                    // 最後の行
                    if (z_n.count(copy_end_a) == 0 && program_cnt >= z_n.program_a_max) {
                        if (!z_n.equal_b(join_cmd_s, "")) {
                            join_after_v();
                        }
                        sequence_s = seq_s = z_n.prog_s_n.s = "";
                        sw = repeat_set_sw;
                        break;
                    }
                    // While a COPY is active, program_cnt can pass the array end. next_sw then
                    // adds 3, and secure_sw pops the COPY once its end is passed.
                    if (program_cnt >= z_n.count(z_n.program_a)) {
                        sw = next_sw;
                        break;
                    }
                    // 0:ファイル番号
                    sequence_s = (string)z_n.get_n(z_n.program_a, program_cnt);
                    // 1:行番号
                    seq_s = z_n.trim_s((string)z_n.get_n(z_n.program_a, program_cnt + 1));
                    // 2:行
                    z_n.prog_s_n.s = z_n.trim_s((string)z_n.get_n(z_n.program_a, program_cnt + 2));
                    // 繰返し番号の展開
                    if (repeat0_cnt != 0) {
                        // $ markers take the REPEAT0 count when that loop is active, otherwise the
                        // REPEAT2 count. "$$" is replaced before "$-" and "$+". Example: with
                        // repeat0_cnt 3, "F$$ F$- F$+" becomes "F3 F2 F4".
                        z_n.prog_s_n.s = z_n.replace_s(
                                                z_n.replace_s(
                                                     z_n.replace_s(
                                                         z_n.prog_s_n.s,
                                                         "$$",
                                                         "" + repeat0_cnt),
                                                     "$-",
                                                     "" + (repeat0_cnt - 1)
                                                 ),
                                                 "$+",
                                                 "" + (repeat0_cnt + 1)
                                             );
                    } else if (repeat2_cnt != 0) {
                        z_n.prog_s_n.s = z_n.replace_s(
                                                z_n.replace_s(
                                                     z_n.replace_s(
                                                         z_n.prog_s_n.s,
                                                         "$$",
                                                         "" + repeat2_cnt),
                                                     "$-",
                                                     "" + (repeat2_cnt - 1)
                                                 ),
                                                 "$+",
                                                 "" + (repeat2_cnt + 1)
                                             );
                    }
                    // ## markers follow the REPEAT count independently of the $ markers, so a line
                    // inside both loops can use both. Example: with repeat_cnt 1, "#-" becomes "0"
                    // and "#+" becomes "2".
                    if (repeat_cnt != 0) {
                        z_n.prog_s_n.s = z_n.replace_s(
                                                z_n.replace_s(
                                                     z_n.replace_s(
                                                         z_n.prog_s_n.s,
                                                         "##",
                                                         "" + repeat_cnt),
                                                     "#-",
                                                     "" + (repeat_cnt - 1)
                                                ),
                                                "#+",
                                                "" + (repeat_cnt + 1)
                                             );
                    }

                    // ~~ inserts the menu permission, ~+ the permission followed by z_n.part_s,
                    // and ~- z_n.part_s alone. "~~" is replaced first, so its two tildes are never
                    // read as the start of "~+" or "~-".
                    z_n.prog_s_n.s = z_n.replace_s(z_n.prog_s_n.s, "~~", z_n.menu_permission_s);
                    z_n.prog_s_n.s = z_n.replace_s(z_n.prog_s_n.s, "~+", z_n.menu_permission_s + z_n.part_s);
                    z_n.prog_s_n.s = z_n.replace_s(z_n.prog_s_n.s, "~-", z_n.part_s);

                    // The z_n.prog_* helpers scan z_n.prog_s_n.s from z_n.prog_n.i and, as the
                    // steps below use them, leave the cursor after what they matched. The cursor
                    // starts at column 0 for each line. prog_sw is re-entered after every
                    // condition with the cursor further along.
                    z_n.prog_n.i = 0;
                    goto case prog_sw;
                case prog_sw: // コメント・継続行
                    // Comment markers are also recognised after a condition that held, because
                    // true_sw comes back here. So "%X+ COMMENT_BEGIN" opens a block only while
                    // switch X is on.
                    if (z_n.prog_left_b("*")) { // コメント
                        sw = next_sw;
                        break;
                    }
                    if (z_n.prog_left_b("COMMENT_BEGIN")) {
                        sw_comment = 1;
                        sw = next_sw;
                        break;
                    }
                    if (z_n.prog_left_b("COMMENT2_BEGIN")) {
                        sw_comment2 = 1;
                        sw = next_sw;
                        break;
                    }
                    if (z_n.prog_left_b("COMMENT_END")) {
                        sw_comment = 0;
                        sw_comment2 = 0;
                        sw = next_sw;
                        break;
                    }
                    if (z_n.prog_left_b("COMMENT2_END")) {
                        sw_comment2 = 0;
                        sw = next_sw;
                        break;
                    }
                    // Inside a comment block a line still goes through the condition checks, so a
                    // condition in front of COMMENT_END can act. While either flag is set,
                    // check_sw sends the line to next_sw instead of cmd_sw.
                    if (sw_comment == 1 || sw_comment2 == 1) {  // COMMENT_BEGIN～COMMENT_ENDの間
                        sw = check_sw;
                        break;
                    }

                    // =継続行
                    if (z_n.prog_left_b("=")) {
                        if (z_n.equal_b(program_s, "")) {
                            sw = next_sw;
                            break;
                        }
                        if (SW_NON == sw_data) {
                            z_n.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)";
                            sw = error_sw;
                            break;
                        }
                        section_data_n.section2_s = section_data_n.section2_s + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) + z_n.new_line_s();
                        if (SW_BEGIN_END == sw_data) {
                            ((ii_data_l)z_n.get_n(etc_a, END)).section2_s =
                                ((ii_data_l)z_n.get_n(etc_a, END)).section2_s +
                                z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) + z_n.new_line_s();
                        }
                        sw = next_sw;
                        break;
                    }
                    goto case check_sw;
                case check_sw: // 条件判定
                    // %スイッチ名[+-]
                    if (z_n.prog_left_b("%")) {
                        index = z_n.index_any(z_n.prog_s_n.s, arg_a, z_n.prog_n.i);
                        // Parsing stops if no sign follows the cursor, or if the sign sits right
                        // at the cursor so that the name would be empty.
                        if (z_n.equal_b(index, -1, z_n.prog_n.i)) {
                            // 符号(+,-)がありません
                            sw = error_sw;
                            break;
                        }
                        arg2_s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i, index - z_n.prog_n.i);
                        if (z_mt_n.get_name_b(z_n.sw_a, arg2_s)) {
                            arg2_s = z_mt_n.get_name_data_n.data_s;
                            if (!z_n.equal_b(arg2_s, "-")) {
                                arg2_s = "+";
                            }
                        } else {
                            arg2_s = "+";
                        }
                        // The cursor moves past the sign, so true_sw and false_sw see what follows
                        // the condition.
                        z_n.prog_n.i = index + 1;
                        if (z_n.get_c(z_n.prog_s_n.s, index) == z_n.get_c(arg2_s, 0)) {
                            sw = true_sw;
                        } else {
                            sw = false_sw;
                        }
                    } else {
                        // [0-9]+ -> 繰返し番号
                        index = z_n.prog_n.i;
                        while (z_n.length(z_n.prog_s_n.s) > index && '0' <= z_n.get_c(z_n.prog_s_n.s, index) && '9' >= z_n.get_c(z_n.prog_s_n.s, index))
                        {
                            index++;
                        }
                        if (index != z_n.prog_n.i) {
                            index2 = sw_check_b(index - z_n.prog_n.i, "" + z_n.to_string_s(repeat_cnt, index - z_n.prog_n.i), "");
                            if (2 == index2) {
                                sw = true_sw;
                                break;
                            }
                            if (1 == index2) {
                                sw = false_sw;
                                break;
                            }
                        }
                        // $[0-9]+ -> 繰返し番号
                        if (z_n.prog_left_b("$")) {
                            index = z_n.prog_n.i;
                            while (z_n.length(z_n.prog_s_n.s) > index && '0' <= z_n.get_c(z_n.prog_s_n.s, index) && '9' >= z_n.get_c(z_n.prog_s_n.s, index))
                            {
                                index++;
                            }
                            if (index != z_n.prog_n.i) {
                                if (repeat0_cnt != 0) {
                                    index2 = sw_check_b(index - z_n.prog_n.i, "" + z_n.to_string_s(repeat0_cnt, index - z_n.prog_n.i), "");
                                    if (2 == index2) {
                                        sw = true_sw;
                                        break;
                                    }
                                } else {
                                    index2 = sw_check_b(index - z_n.prog_n.i, "" + z_n.to_string_s(repeat2_cnt, index - z_n.prog_n.i), "");
                                    if (2 == index2) {
                                        sw = true_sw;
                                        break;
                                    }
                                }
                                if (1 == index2) {
                                    sw = false_sw;
                                    break;
                                }
                            }
                        }

                        // OS・DB、言語、プログラム種類、テスト、メニュー種類
                        if (2 == (index2 = sw_check_b(1, "" + z_n.os_c, "" + z_n.db_c))) {
                            sw = true_sw;
                        } else if (1 == index2) {
                            sw = false_sw;
                        } else if (2 == (index2 = sw_check_b(2, z_n.lang_s, ""))) {
                            sw = true_sw;
                        } else if (1 == index2) {
                            sw = false_sw;
                        } else if (2 == (index2 = sw_check_b(3, program_s, ""))) {
                            sw = true_sw;
                        } else if (1 == index2) {
                            sw = false_sw;
                        } else if (2 == (index2 = sw_check_b(4, z_n.test_s, ""))) {
                            sw = true_sw;
                        } else if (1 == index2) {
                            sw = false_sw;
                        } else if (2 == (index2 = sw_check_b(5, program_s, ""))) {
                            sw = true_sw;
                        } else if (1 == index2) {
                            sw = false_sw;
                        } else if (2 == (index2 = sw_check_b(6, program_s, ""))) {
                            sw = true_sw;
                        } else if (1 == index2) {
                            sw = false_sw;
                        } else if (2 == (index2 = sw_check_b(10, "MENU_" + z_n.menu_kind_s, ""))) {
                            sw = true_sw;
                        } else if (1 == index2) {
                            sw = false_sw;
                        } else if (2 == (index2 = sw_check_b(11, "MENU_" + z_n.menu_kind_s, ""))) {
                            sw = true_sw;
                        } else if (1 == index2) {
                            sw = false_sw;
                        } else if (sw_comment == 1 || sw_comment2 == 1 || again == 1) {
                            sw = next_sw;
                        } else {
                            sw = cmd_sw;
                        }
                    }
                    break;
                case true_sw:
                    // |
                    if (z_n.prog_left_b("|")) {
                        again = 2;
                    } else {
                        again = 0;
                    }
                    // Spaces between a condition and the next token are skipped before prog_sw
                    // looks at it.
                    while (z_n.prog_n.i < z_n.length(z_n.prog_s_n.s)) {
                        if (z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i) != ' ') {
                            break;
                        }
                        z_n.prog_n.i += 1;
                    }
                    sw = prog_sw;
                    break;
                case false_sw:
                    // |
                    if (z_n.prog_left_b("|")) {
                        if (again == 0) {
                            again = 1;
                        }
                        while (z_n.prog_n.i < z_n.length(z_n.prog_s_n.s)) {
                            if (z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i) != ' ') {
                                break;
                            }
                            z_n.prog_n.i += 1;
                        }
                        sw = prog_sw;
                    } else if (again == 2) {
                        again = 0;
                        sw = prog_sw;
                    } else {
                        sw = next_sw;
                    }
                    break;
                case cmd_sw:
                    // word=
                    bool word_b = z_n.prog_word_b(w_s_n, "=");
                    cmd_s = w_s_n.s;
                    if (!word_b) {
                        if (z_n.equal_b(program_s, "")) {
                            sw = next_sw;
                            break;
                        }
                        sw = cmd_err_sw;
                        break;
                    }
                    cmd_s = z_n.upper_s(cmd_s);
                    // JOIN_KEY=key1,key2...
                    if (z_n.equal_b(cmd_s, "JOIN_KEY")) {
                        if (z_n.equal_b(program_s, "")) {
                            sw = next_sw;
                            break;
                        }
                        if (z_n.equal_b(join_cmd_s, "", "COMMA")) {
                            z_n.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
                            sw = error_sw;
                            break;
                        }
                        join_key_s += z_n.trim_s(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i));
                        sx = z_n.split_sx(join_key_s, ',');
                        if (z_n.count(sx) > z_n.count(join_key_my_a)) {
                            z_n.err_s = "over (index) (" + z_n.count(sx) + ">" + z_n.count(join_key_my_a) + ")";
                            sw = error_sw;
                            break;
                        }
                        sw = next_sw;
                        break;
                    }
                    // JOIN_ON= JOIN_WHERE=
                    if (z_n.equal_b(cmd_s, "JOIN_ON", "JOIN_WHERE")) {
                        if (z_n.equal_b(program_s, "")) {
                            sw = next_sw;
                            break;
                        }
                        if (z_n.equal_b(join_cmd_s, "", "COMMA")) {
                            z_n.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
                            sw = error_sw;
                            break;
                        }
                        join_on_s =
                                join_on_s
                              + (!z_n.equal_b(join_on_s, "")
                                  ? z_n.new_line_s()
                                  : "")
                              + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                        sw = next_sw;
                        break;
                    }
                    // Any other command closes the open join, so a join's key and ON lines must
                    // follow its join command directly.
                    if (!z_n.equal_b(join_cmd_s, "")) {
                        join_after_v();
                    }
                    // sw is left at cmd_sw as a marker. Every known command in the next switch
                    // changes it; the default case keeps it, which passes the command on to those
                    // that need PROGRAM=.
                    sw = cmd_sw;
                    switch (cmd_s) {
                    // COPY=[@]名前
                    case "COPY":
                        // COPY works before and after PROGRAM=. The name is first looked up among
                        // the NAME= and NAME2= ranges. An @name not found there is looked up in
                        // the cache of shared parts, and loaded from the table if absent.
                        if (!data_set_b(name_copy_s_n, 2)) {
                            sw = error_sw;
                            break;
                        }
                        if (z_n.equal_b(name_copy_s_n.s, "")) {
                            z_n.err_s = "COPY is null";
                            sw = error_sw;
                            break;
                        }
                        index = z_n.index(name_a, name_copy_s_n.s);
                        if (index == -1) {
                            if (z_n.starts_with_b(name_copy_s_n.s, "@")) { // 登録済みの共通部品
                                index = z_n.index(z_n.copy_etc_name_a, name_copy_s_n.s);
                                if (index == -1) {
                                    // 共通部品をテーブルから読み込む
                                    if (0
                                        != z_mt_n.sql_n.sql_dbo_zzzz(
                                                "SELECT '9',"
                                                + z_mt_n.db_n.substr_s
                                                + "(ZZZZZZ_KEY2"
                                                + z_mt_n.db_n.from_s
                                                + "26"
                                                + z_mt_n.db_n.for_s
                                                + "5),"
                                                + "ZZZZZZ_ETC FROM "
                                                + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
                                                + "_ETC_TABLE WHERE ZZZZZZ_KEY1='ZZZZZZ_COPY' AND "
                                                + (z_n.db_c != 'F'
                                                   ? "R"
                                                   : "")
                                                + "TRIM("
                                                + z_mt_n.db_n.substr_s
                                                + "(ZZZZZZ_KEY2"
                                                + z_mt_n.db_n.from_s
                                                + "1"
                                                + z_mt_n.db_n.for_s
                                                + "25))='"
                                                + z_n.replace_s(z_n.substring_s(name_copy_s_n.s, 1), "'", "''")
                                                + "' AND "
                                                + "Z_CANCEL=' '"
                                                + " ORDER BY 2"  // キー順
                                                )) {
                                        z_n.err_s = "bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY("
                                                     + z_n.substring_s(name_copy_s_n.s, 1) + ")";
                                        sw = error_sw;
                                        break;
                                    }
                                    if (z_n.count(z_mt_n.sql_n.sql_a) == 0) {
                                        z_n.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY("
                                                     + z_n.substring_s(name_copy_s_n.s, 1) + ")";
                                        sw = error_sw;
                                        break;
                                    }
                                    // The rows are appended after the end of z_n.program_a, and
                                    // their start and end indices are cached under the @name. A
                                    // later COPY of the same part therefore reads the cache
                                    // instead of querying again.
                                    z_n.add_v(z_n.copy_etc_name_a, name_copy_s_n.s);
                                    z_n.add_v(z_n.copy_etc_start_a, z_n.count(z_n.program_a));
                                    index = 0;
                                    while (index < z_n.count(z_mt_n.sql_n.sql_a)) {
                                        z_n.add_v(z_n.program_a, z_n.get_n(z_mt_n.sql_n.sql_a, index));
                                        index++;
                                    }
                                    z_n.clear_v(z_mt_n.sql_n.sql_a);
                                    z_n.add_v(z_n.copy_etc_end_a, z_n.count(z_n.program_a));
                                    index = z_n.count(z_n.copy_etc_end_a) - 1;
                                }
                                // The part is also registered in name_a with its range, so index
                                // points at the new last entry of name_a, name_start_a and
                                // name_end_a, in the same shape as a NAME= range.
                                z_n.add_v(name_a, z_n.get_n(z_n.copy_etc_name_a, index));
                                z_n.add_v(name_start_a, z_n.get_n(z_n.copy_etc_start_a, index));
                                z_n.add_v(name_end_a, z_n.get_n(z_n.copy_etc_end_a, index));
                                index = z_n.count(name_end_a) - 1;
                            } else {
                                z_n.err_s = "not found (NAME? ="
                                             + name_copy_s_n.s + ")";
                                sw = error_sw;
                                break;
                            }
                        }
                        // 中身がない
                        if ((int)z_n.get_n(name_end_a, index) <= (int)z_n.get_n(name_start_a, index)) {
                            sw = next_sw;
                            break;
                        }
                        // copy_save_a and copy_end_a form a stack. The return point (the line
                        // after COPY) and the body end are pushed, and program_cnt jumps to the
                        // body start. secure_sw pops both once the end is reached, so a COPY
                        // inside a copied body nests.
                        z_n.add_v(copy_save_a, program_cnt + 3);
                        z_n.add_v(copy_end_a, (int)z_n.get_n(name_end_a, index));
                        program_cnt = (int)z_n.get_n(name_start_a, index);
                        sw = again_sw;
                        break;
                    // DICTIONARY=辞書名
                    case "DICTIONARY":
                        if (z_n.equal_b(program_s, "")) {
                            sw = next_sw;
                            break;
                        }
                        if (!data_set_b(w_s_n)) {
                            sw = error_sw;
                            break;
                        }
                        // DICTIONARY reads one name and lets z_mt_n.sql_n.set_dictionary load it
                        // into table_a for the current z_n.inp_out_s. A non-zero result stops the
                        // parse.
                        if (0 != z_mt_n.sql_n.set_dictionary(table_a, w_s_n.s, z_n.inp_out_s)) {
                            sw = error_sw;
                            break;
                        }
                        sw = next_sw;
                        break;
                    // NAME=名前
                    case "NAME":
                        // NAME= first closes any open NAME2= range, then the open NAME= range.
                        // Each range runs from the line after its NAME line up to, but not
                        // including, this line. Lines inside a range are still processed in place;
                        // the stored range only lets COPY replay them.
                        if (name2_start != 0) {
                            // NAME2= の中身がない
                            if (name2_start == program_cnt) {
                                z_n.err_s = "program is null (NAME2=" + name2_name_n.s + ")";
                                sw = error_sw;
                                break;
                            }
                            z_n.add_v(name_a, name2_name_n.s);
                            z_n.add_v(name_start_a, name2_start);
                            z_n.add_v(name_end_a, program_cnt);
                            name2_start = 0;
                        }
                        if (name_start != 0) {
                            // NAME= の中身がない
                            if (name_start == program_cnt) {
                                z_n.err_s = "program is null (NAME=" + name_name_n.s + ")";
                                sw = error_sw;
                                break;
                            }
                            z_n.add_v(name_a, name_name_n.s);
                            z_n.add_v(name_start_a, name_start);
                            z_n.add_v(name_end_a, program_cnt);
                            name_start = 0;
                        }
                        if (!data_set_b(name_name_n, 1)) {
                            sw = error_sw;
                            break;
                        }
                        if (z_n.index(name_a, name_name_n.s) != -1) {
                            z_n.err_s = "same (NAME) (NAME?=" + name_name_n.s + ")";
                            sw = error_sw;
                            break;
                        }
                        // An empty name only closes the open ranges and opens none.
                        if (!z_n.equal_b(name_name_n.s, "")) {
                            name_start = program_cnt + 3;
                        }
                        sw = next_sw;
                        break;
                    // NAME2=名前
                    case "NAME2":
                        // NAME2= is ignored while a COPY body is replayed, so replaying a part
                        // does not register its inner ranges a second time.
                        if (z_n.count(copy_save_a) > 0) {
                            sw = next_sw;
                            break;
                        }
                        // NAME2= closes only an open NAME2= range; an open NAME= range stays open
                        // around it. The new name may not equal any stored name, nor the name of
                        // the open NAME= range.
                        if (name2_start != 0) {
                            if (name2_start == program_cnt) {
                                z_n.err_s = "program is null (NAME2=" + name2_name_n.s + ")";
                                sw = error_sw;
                                break;
                            }
                            z_n.add_v(name_a, name2_name_n.s);
                            z_n.add_v(name_start_a, name2_start);
                            z_n.add_v(name_end_a, program_cnt);
                            name2_start = 0;
                        }
                        if (!data_set_b(name2_name_n, 1)) {
                            sw = error_sw;
                            break;
                        }
                        if (z_n.index(name_a, name2_name_n.s) != -1 || !z_n.equal_b(name2_name_n.s, "") && z_n.equal_b(name_name_n.s, name2_name_n.s)) {
                            z_n.err_s = "find (same name) (NAME?=" + name2_name_n.s + ")";
                            sw = error_sw;
                            break;
                        }
                        if (!z_n.equal_b(name2_name_n.s, "")) {
                            name2_start = program_cnt + 3;
                        }
                        sw = next_sw;
                        break;
                    // PERMISSION=権限
                    case "PERMISSION":
                    // PERMISSION and JOB_PERMISSION are refused in menu files ('M') and time jobs
                    // ('T'). The value must pass check_permission_b, and then replaces all three
                    // permission strings that PROGRAM= set from the menu.
                    case "JOB_PERMISSION":
                        if (z_n.equal_b(program_s, "")) {
                            sw = next_sw;
                            break;
                        }
                        if (z_mt_n.program_c == 'M') {
                            z_n.err_s = "not use (i?_menu.txt)";
                            sw = error_sw;
                            break;
                        }
                        if (z_mt_n.program_c == 'T') {
                            z_n.err_s = "not use (time-job)";
                            sw = error_sw;
                            break;
                        }
                        if (!data_set_b(w_s_n, 2)) {
                            sw = error_sw;
                            break;
                        }
                        if (!z_mt_n.check_permission_b(w_s_n.s, cmd_s + "=")) {
                            sw = error_sw;
                            break;
                        }
                        job_permission_default_s = job_permission_s = sql_permission_s = w_s_n.s;
                        sw = next_sw;
                        break;
                    // FROM=別名,テーブル
                    case "FROM":
                        // FROM is refused for 'M' and 'J', and is allowed only while no TABLE
                        // alias is stored. It needs "alias,table"; with fewer parts the line
                        // changes nothing.
                        if (z_mt_n.program_c == 'M') {
                            z_n.err_s = "not use (i?_menu.txt)";
                            sw = error_sw;
                            break;
                        }
                        if (z_mt_n.program_c == 'J') {
                            z_n.err_s = "not use (MENU)";
                            sw = error_sw;
                            break;
                        }
                        if (0 < z_n.count(keep_alias_a)) {
                            z_n.err_s = "only one (FROM)";
                            sw = error_sw;
                            break;
                        }
                        sx = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
                        if (1 < z_n.count(sx)) {
                            table_alias_s = z_mt_n.alias_s(z_n.trim_s(sx[0]));
                            table_s = z_n.trim_s(sx[1]);
                            // テーブル取得
                            if (!set_table_b()) {
                                sw = error_sw;
                                break;
                            }
                        }
                        sw = next_sw;
                        break;
                    // PROGRAM=種類[,別名,テーブル]
                    case "PROGRAM":
                        if (z_mt_n.program_c == 'M') {
                            z_n.err_s = "not use (i?_menu.txt)";
                            sw = error_sw;
                            break;
                        }
                        if (z_mt_n.program_c == 'T') {
                            z_n.err_s = "not use (time-job)";
                            sw = error_sw;
                            break;
                        }

                        // PROGRAM= resets the permissions to the menu's. It takes the kind, where
                        // empty means menu_kind_s, and accepts only OUTPUT, INPUT or NOT;
                        // z_n.equal_err_s supplies the message otherwise.
                        job_permission_default_s = job_permission_s = sql_permission_s = z_n.menu_permission_s;
                        sx = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
                        program_s = z_n.upper_s(z_n.trim_s(sx[0]));
                        if (z_n.equal_b(program_s, "")) {
                            program_s = z_n.menu_kind_s;
                        }
                        if (!z_n.equal_b(program_s, "OUTPUT", "INPUT", "NOT")) {
                            z_n.err_s = z_n.equal_err_s;
                            sw = error_sw;
                            break;
                        }
                        // PROGRAM= opens the BEGIN section of etc_a, so later = lines attach to
                        // it.
                        sw_data = SW_ETC;
                        section_data_n = w_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
                        sel_s = z_n.inp_out_s;
                        // OUTPUT turns Z_CANCEL_SELECT off and Z_CANCEL_WHERE on; INPUT and NOT do
                        // the reverse. Every ZZZZZZ_SQL_* part switch is set to +, so %name+
                        // conditions on them hold.
                        z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_SELECT", (!z_n.equal_b(program_s, "OUTPUT")
                                                                                ? "+"
                                                                                : "-")
                                              );
                        z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_WHERE", (!z_n.equal_b(program_s, "OUTPUT")
                                                                              ? "-"
                                                                              : "+")
                                              );
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_SELECT", "+");
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_FROM", "+");
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_LEFT", "+");
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_WHERE", "+");
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_GROUP", "+");
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_HAVING", "+");
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_ORDER", "+");
                        // With "kind,alias,table" the main table is read through set_table_b. With
                        // only a kind, no table is set.
                        if (2 < z_n.count(sx)) {
                            table_alias_s = z_mt_n.alias_s(z_n.trim_s(sx[1]));
                            table_s = z_n.trim_s(sx[2]);

                            // テーブル取得
                            if (!set_table_b()) {
                                sw = error_sw;
                                break;
                            }
                        }
                        sw = next_sw;
                        break;
                    // REPEAT=
                    case "REPEAT":
                        // A REPEAT= line first ends loops. If the inner REPEAT2 loop has counts
                        // left, it jumps back to that body; otherwise it clears REPEAT2. It then
                        // does the same for the REPEAT loop. Only when both are finished is the
                        // line's own range read, so one REPEAT= line closes the previous loop and
                        // may open the next.
                        if (repeat2_cnt < repeat2_max) {
                            sw = repeat2_sw;
                            break;
                        }
                        repeat2_cnt = repeat2_max = repeat2_start = 0;
                        if (repeat_cnt < repeat_max) {
                            sw = repeat_sw;
                            break;
                        }
                        repeat_cnt = repeat_max = repeat_start = 0;
                        // repeat_set_b fills i_n with the last count and j_n with the first. The
                        // loop opens only if last >= first, with its body starting at the next
                        // line. Example: last 3 and first 1 run the body with counts 1, 2 and 3,
                        // and the third arrival at a REPEAT= line clears the loop.
                        if (!repeat_set_b(i_n, j_n)) {
                            sw = error_sw;
                            break;
                        }
                        if (i_n.i >= j_n.i) {
                            repeat_max = i_n.i;
                            repeat_cnt = j_n.i;
                            repeat_start = program_cnt + 3;
                        }
                        sw = next_sw;
                        break;
                    // REPEAT0=
                    case "REPEAT0":
                        // REPEAT0 is the outermost level. Its line ends an open REPEAT2 loop, then
                        // REPEAT, then REPEAT0, in that order, before reading its own range.
                        if (repeat2_cnt < repeat2_max) {
                            sw = repeat2_sw;
                            break;
                        }
                        repeat2_cnt = repeat2_max = repeat2_start = 0;
                        if (repeat_cnt < repeat_max) {
                            sw = repeat_sw;
                            break;
                        }
                        repeat_cnt = repeat_max = repeat_start = 0;
                        if (repeat0_cnt < repeat0_max) {
                            sw = repeat0_sw;
                            break;
                        }
                        repeat0_cnt = repeat0_max = repeat0_start = 0;
                        if (!repeat_set_b(i_n, j_n)) {
                            sw = error_sw;
                            break;
                        }
                        if (i_n.i >= j_n.i) {
                            repeat0_max = i_n.i;
                            repeat0_cnt = j_n.i;
                            repeat0_start = program_cnt + 3;
                        }
                        sw = next_sw;
                        break;
                    // REPEAT2=
                    case "REPEAT2":
                        // REPEAT2 is the innermost level, and its line ends only an open REPEAT2
                        // loop.
                        if (repeat2_cnt < repeat2_max) {
                            sw = repeat2_sw;
                            break;
                        }
                        repeat2_cnt = repeat2_max = repeat2_start = 0;
                        if (!repeat_set_b(i_n, j_n)) {
                            sw = error_sw;
                            break;
                        }
                        if (i_n.i >= j_n.i) {
                            repeat2_max = i_n.i;
                            repeat2_cnt = j_n.i;
                            repeat2_start = program_cnt + 3;
                        }
                        sw = next_sw;
                        break;
                    // 結合
                    case "FULL":
                    case "FULL2":
                    case "LEFT":
                    case "LEFT2":
                    case "RIGHT":
                    case "RIGHT2":
                    case "INNER2":
                    case "INNER":
                    case "COMMA":
                        if (z_n.equal_b(program_s, "")) {
                            sw = next_sw;
                            break;
                        }

                        join_cmd_s = cmd_s;

                        if (z_n.equal_b(table_alias_s, "")) {
                            z_n.err_s = "not after(PROGRAM=...TABLE)";
                            sw = error_sw;
                            break;
                        }
                        goto case "TABLE";
                    // TABLE=別名,テーブル[,結合先別名[,インデックス]]
                    case "TABLE":
                        if (z_n.equal_b(program_s, "")) {
                            sw = next_sw;
                            break;
                        }
                        // TABLE needs at least "alias,table". The alias goes through
                        // z_mt_n.alias_s, may not start with S, and may not repeat an earlier
                        // TABLE alias. The table is then registered under "&" plus the alias
                        // through set_table.
                        sx = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
                        if (2 > z_n.count(sx)) {
                            z_n.err_s = "not found (,)";
                            sw = error_sw;
                            break;
                        }
                        w_s_n.s = z_mt_n.alias_s(z_n.trim_s(sx[0]));
                        // S..は使用不可
                        if (z_n.starts_with_b(w_s_n.s, "S")) {
                            z_n.err_s = "bad (alias name S..) (" + w_s_n.s + ") ";
                            sw = error_sw;
                            break;
                        }
                        // 同じ別名は使用できません
                        for (index = 0; index < z_n.count(keep_alias_a); ++index) {
                            if (z_n.equal_b(w_s_n.s, (string)z_n.get_n(keep_alias_a, index))) {
                                z_n.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
                                sw = error_sw;
                                break;
                            }
                        }
                        // The break inside the for loop only leaves the loop, so the error state
                        // is tested again to leave the command. The later alias loops and the
                        // CONTROL loop work the same way.
                        if (error_sw == sw) {
                            break;
                        }
                        z_n.add_v(keep_alias_a, w_s_n.s);
                        z_n.add_v(keep_table_a, z_n.trim_s(sx[1]));
                        // テーブル取得
                        if (0 != z_mt_n.sql_n.set_table(table_a,
                                                        "&" + w_s_n.s,
                                                        z_mt_n.edit_s(z_n.trim_s(sx[1])),
                                                        z_n.inp_out_s,
                                                        0)) {
                            sw = error_sw;
                            break;
                        }
                        // 結合
                        if (!z_n.equal_b(join_cmd_s, "")) {
                            for (index = 0; index < z_n.count(join_alias_my_a); ++index) {
                                if (z_n.equal_b(w_s_n.s, (string)z_n.get_n(join_alias_my_a, index))) {
                                    z_n.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
                                    sw = error_sw;
                                    break;
                                }
                            }
                            if (error_sw == sw) {
                                break;
                            }
                            z_n.add_v(join_alias_my_a, w_s_n.s);
                            join_table_s = z_n.trim_s(sx[1]);
                            w_s_n.s = (2 >= z_n.count(sx)
                                    ? ""
                                    : z_mt_n.alias_s(z_n.trim_s(sx[2])));
                            if (z_n.equal_b(w_s_n.s, "")) { // 結合先の別名がない場合は先頭
                                w_s_n.s = (string)z_n.get_n(join_alias_my_a, 0);
                            } else {
                                // 結合先の別名を探す
                                for (index = 0; index < z_n.count(join_alias_my_a); ++index) {
                                    if (z_n.equal_b(w_s_n.s, (string)z_n.get_n(join_alias_my_a, index))) {
                                        break;
                                    }
                                }
                                if (index == z_n.count(join_alias_my_a)) {
                                    z_n.err_s = "not found (alias name) (&" + w_s_n.s + ") ";
                                    sw = error_sw;
                                    break;
                                }
                            }
                            z_n.add_v(join_alias_other_a, w_s_n.s);
                            // The fourth part picks an index number, default 0. With "*" or a
                            // COMMA join no key columns are taken; otherwise the number must be
                            // unsigned and not above 9.
                            w_s_n.s = (3 >= z_n.count(sx)
                                    ? "0"
                                    : z_n.trim_s(sx[3]));
                            if (!z_n.equal_b(w_s_n.s, "*") && !z_n.equal_b(join_cmd_s, "COMMA")) {
                                if (z_n.equal_b(w_s_n.s, "")) {
                                    w_s_n.s = "0";
                                }
                                // 数値（符号なし）か
                                index = z_n.to_int(w_s_n.s, '+', 0, 0);
                                if (!z_n.return_b) {
                                    z_n.err_s = "bad (index not plus) index(" + w_s_n.s + ")";
                                    sw = error_sw;
                                    break;
                                }

                                // 9より大きいか
                                if (9 < index) {
                                    z_n.err_s = "over (index) (" + w_s_n.s + ">9)";
                                    sw = error_sw;
                                    break;
                                }
                                // 指定したインデックスの列を入れる
                                for (index = 0; index < z_n.count(z_mt_n.sql_n.index_a); index += 3) {
                                    if (z_n.equal_b(w_s_n.s, (string)z_n.get_n(z_mt_n.sql_n.index_a, index))) {
                                        z_n.add_v(join_key_my_a, z_n.get_n(z_mt_n.sql_n.index_a, index + 2));
                                        z_n.add_v(join_key_othor_a, z_n.get_n(z_mt_n.sql_n.index_a, index + 2));
                                    }
                                }
                                if (z_n.count(join_key_my_a) == 0) {
                                    z_n.err_s = "not found (index) (" + w_s_n.s + ")";
                                    sw = error_sw;
                                    break;
                                }
                            }
                        }
                        sw = next_sw;
                        break;
                    // MINUS=%スイッチ名
                    case "MINUS":
                        if (!data_set_b(w_s_n, 2)) {
                            sw = error_sw;
                            break;
                        }
                        z_mt_n.space_cut_v(w_s_n);
                        if (z_n.length(w_s_n.s) < 2 || z_n.get_c(w_s_n.s, 0) != '%') {
                            sw = error_sw;
                            break;
                        }
                        z_mt_n.set_name_data_b(z_n.sw_a, z_n.substring_s(w_s_n.s, 1), "-");
                        sw = next_sw;
                        break;
                    // PLUS=%スイッチ名
                    case "PLUS":
                        if (!data_set_b(w_s_n, 2)) {
                            sw = error_sw;
                            break;
                        }
                        z_mt_n.space_cut_v(w_s_n);
                        if (z_n.length(w_s_n.s) < 2 || z_n.get_c(w_s_n.s, 0) != '%') {
                            sw = error_sw;
                            break;
                        }
                        z_mt_n.set_name_data_b(z_n.sw_a, z_n.substring_s(w_s_n.s, 1), "+");
                        sw = next_sw;
                        break;
                    default:
                        break;
                    }
                    // A command handled above has changed sw, so only unknown commands go on from
                    // here.
                    if (cmd_sw != sw) {
                        break;
                    }
                    // Commands unknown to the first switch are ignored before PROGRAM=. WORK,
                    // CONTROL and unknown names are therefore checked only after it.
                    if (z_n.equal_b(program_s, "")) { // PROGRAM= より前
                        sw = next_sw;
                        break;
                    }

                    switch (cmd_s) {
                    // WORK=
                    case "WORK":
                        sw_data_save = sw_data;
                        sw_data = SW_WORK;
                        w_data_n = new ii_data_l(z_n);
                        z_n.add_v(work_a, w_data_n);
                        sw = data_sw;
                        break;
                    // CONTROL=値[,値...]
                    case "CONTROL":
                        // CONTROL reads up to a tab, uppercases and splits by commas. Empty items
                        // are skipped; every other item must be in CONTROL_SX, and its position is
                        // flagged with 1 in CONTROL_IX. The SQL items also need
                        // z_mt_n.menu_check_b, then choose sel_s (DBO, OUT or LOGIN) or set
                        // sel_test_s to TEST.
                        z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
                        z_n.prog_word_b(w_s_n, "\t");
                        sx = z_n.split_sx(z_n.upper_s(w_s_n.s), ',');
                        for (index = 0; index < z_n.count(sx); ++index) {
                            if (z_n.equal_b(z_n.trim_s(sx[index]), "")) {
                                continue;
                            }
                            index2 = z_n.index(CONTROL_SX, z_n.trim_s(sx[index]));
                            if (-1 == index2) {
                                z_n.err_s = "bad (control) (" + z_n.trim_s(sx[index]) + ")";
                                sw = error_sw;
                                break;
                            }
                            CONTROL_IX[index2] = 1;
                            if (z_n.equal_b(index2, C_SQL_DBO, C_SQL_D, C_SQL_OUT, C_SQL_O, C_SQL_LOGIN, C_SQL_TEST)) {
                                if (!z_mt_n.menu_check_b("CONTROL=" + z_n.trim_s(sx[index]))) {
                                    sw = error_sw;
                                    break;
                                }
                                if (z_n.equal_b(index2, C_SQL_DBO, C_SQL_D)) {
                                    sel_s = "DBO";
                                } else if (z_n.equal_b(index2, C_SQL_OUT, C_SQL_O)) {
                                    sel_s = "OUT";
                                } else if (C_SQL_LOGIN == index2) {
                                    sel_s = "LOGIN";
                                } else if (C_SQL_TEST == index2) {
                                    sel_test_s = "TEST";
                                }
                            }
                        }
                        if (error_sw == sw) {
                            break;
                        }
                        sw = next_sw;
                        break;
                    default:
                        break;
                    }
                    // Neither switch handled the command.
                    if (cmd_sw == sw) {
                        goto case cmd_err_sw;
                    }
                    break;
                case cmd_err_sw:
                    // コマンドエラー
                    if (z_n.equal_b(cmd_s, "") || 0 < z_n.length(cmd_s) && z_n.get_c(cmd_s, 0) == '\0') {
                        sw = next_sw;
                        break;
                    }
                    z_n.err_s = "bad (command) (" + cmd_s + ")";
                    sw = error_sw;
                    break;
                case data_sw:
                    // The definition line is edited by z_mt_n.edit_b before parsing. The leading
                    // "{...}" group is optional; without it, sx is built from an empty string
                    // instead.
                    z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);

                    // {印[,別名[,filler[,表示色]]]}
                    if (!z_n.prog_left_b("{")) {
                        sx = z_n.split_sx("", ',');
                        sw = data_next_sw;
                        break;
                    }
                    if (!z_n.prog_word_b(w_s_n, "}")) {
                        sw = error_sw;
                        break;
                    }
                    if (!z_mt_n.edit_b(w_s_n, w_s_n.s)) {
                        sw = error_sw;
                        break;
                    }
                    sx = z_n.split_sx(w_s_n.s, ',');
                    goto case data_next_sw;
                case data_next_sw:
                    // 印
                    w_s_n.s = z_n.replace_s(z_n.upper_s(z_n.trim_s(sx[0])), " ", "");
                    if (!z_n.equal_b(z_n.trim_s(sx[0]), "")) {
                        for (index = 0; z_n.length(w_s_n.s) > index; ++index) {
                            // mark1: K *
                            if (z_n.equal_b(z_n.get_c(w_s_n.s, index), 'K', '*')) {
                                if (w_data_n.mark1_c == ' ') {
                                    w_data_n.mark1_c = z_n.get_c(w_s_n.s, index);
                                } else {
                                    sw = bad_mark_sw;
                                    break;
                                }
                            // mark2: O N / ! #
                            } else if (z_n.equal_b(z_n.get_c(w_s_n.s, index), 'O', 'N', '/', '!', '#')) {
                                if (w_data_n.mark2_c == ' ') {
                                    w_data_n.mark2_c = z_n.get_c(w_s_n.s, index);
                                    // Mark O also sets the display colour to "L".
                                    if (z_n.get_c(w_s_n.s, index) == 'O') {
                                        w_data_n.org_color_v("L", z_n);
                                    }
                                } else {
                                    sw = bad_mark_sw;
                                    break;
                                }
                            // mark3: = > < L I E A C D
                            } else if (z_n.get_c(w_s_n.s, index) == '=') {
                                if (z_n.equal_b(w_data_n.mark3_s, "", "<", ">")) {
                                    w_data_n.mark3_s += z_n.get_c(w_s_n.s, index);
                                } else {
                                    sw = bad_mark_sw;
                                    break;
                                }
                            } else if (z_n.get_c(w_s_n.s, index) == '>') {
                                if (z_n.equal_b(w_data_n.mark3_s, "", "<")) {
                                    w_data_n.mark3_s += z_n.get_c(w_s_n.s, index);
                                } else {
                                    sw = bad_mark_sw;
                                    break;
                                }
                            } else if (z_n.equal_b(z_n.get_c(w_s_n.s, index), '<', 'L', 'I', 'E', 'A', 'C', 'D')) {
                                if (z_n.equal_b(w_data_n.mark3_s, "")) {
                                    w_data_n.mark3_s += z_n.get_c(w_s_n.s, index);
                                } else {
                                    sw = bad_mark_sw;
                                    break;
                                }
                            // mark4: G
                            } else if (z_n.get_c(w_s_n.s, index) == 'G') {
                                if (z_n.equal_b(w_data_n.mark4_s, "")) {
                                    w_data_n.mark4_s += z_n.get_c(w_s_n.s, index);
                                } else {
                                    sw = bad_mark_sw;
                                    break;
                                }
                            // mark5: 1-9
                            } else if ('1' <= z_n.get_c(w_s_n.s, index) && '9' >= z_n.get_c(w_s_n.s, index)) {
                                if (0 == w_data_n.mark5) {
                                    w_data_n.mark5 = z_n.to_int(z_n.get_c(w_s_n.s, index));
                                } else {
                                    sw = bad_mark_sw;
                                    break;
                                }
                            } else {
                                sw = bad_mark_sw;
                                break;
                            }
                        }
                    }
                    // The break inside the mark loop only leaves the loop. index stays on the
                    // rejected character for the message built after the main loop.
                    if (bad_mark_sw == sw) {
                        break;
                    }

                    // 別名
                    if (1 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[1]), "")) {
                        w_data_n.alias_s = z_n.trim_s(sx[1]);
                    }

                    // filler
                    if (2 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[2]), "")) {
                        w_data_n.filler = z_n.to_int(z_n.trim_s(sx[2]), '+', 0, 1);
                        if (!z_n.return_b) {
                            sw = bad_filler_sw;
                            break;
                        }
                    }

                    // 表示色
                    if (3 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[3]), "")) {
                        w_data_n.org_color_v(z_n.trim_s(sx[3]), z_n);
                    }

                    // データ名{
                    if (!z_n.prog_word_b(w_s_n, "{") && z_n.length(z_n.prog_s_n.s) > z_n.prog_n.i) {
                        w_s_n.s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                        z_n.prog_n.i = z_n.length(z_n.prog_s_n.s);
                    }

                    w_s_n.s = z_n.upper_s(w_s_n.s);
                    index2 = 0;
                    // The name may not start with a digit and may not contain a -. index2 becomes
                    // 1 after the first character. Example: "1AB" fails at position [1], and "A-B"
                    // fails at [2].
                    for (index = 0; z_n.length(w_s_n.s) > index; ++index) {
                        if ((0 == index2 && '0' <= z_n.get_c(w_s_n.s, index) && '9' >= z_n.get_c(w_s_n.s, index))
                         || z_n.get_c(w_s_n.s, index) == '-') {

                            z_n.err_s = "bad (data name) [" + (index + 1) + "]='" + z_n.get_c(w_s_n.s, index) + "'";
                            sw = error_sw;
                            break;
                        }
                        index2 = 1;
                    }
                    if (error_sw == sw) {
                        break;
                    }
                    // Names starting with _, #, &, @, ! or ^ are refused. A name starting with $
                    // is handled next.
                    if (z_n.starts_with_b(w_s_n.s, "_")
                     || z_n.starts_with_b(w_s_n.s, "#")
                     || z_n.starts_with_b(w_s_n.s, "&")
                     || z_n.starts_with_b(w_s_n.s, "@")
                     || z_n.starts_with_b(w_s_n.s, "!")
                     || z_n.starts_with_b(w_s_n.s, "^")
                    ) {
                        z_n.err_s = "bad (data name _..,#..,&..,@..,!..,^..) (" + w_s_n.s + ") ";
                        sw = error_sw;
                        break;
                    }

                    // $データ名
                    if (z_n.starts_with_b(w_s_n.s, "$")) {
                        w_s_n.s = z_n.trim_s(z_n.substring_s(w_s_n.s, 1));
                        if (z_n.equal_b(program_s, "NOT") && z_n.equal_b(cmd_s, "DATA")
                         || !z_n.equal_b(cmd_s, "DATA")
                        ) {
                            bool found_b = set_old_data_data_b(w_s_n.s);
                            w_data_n.data_s = set_data_data_s;
                            arg_n.c = set_data_type_c;
                            if (!found_b) {
                                sw = bad_name_sw;
                                break;
                            }
                            // 開始時の SET{} に追加
                            ii_data_l begin_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
                            begin_data_n.section1_s = begin_data_n.section1_s + "SET{" + w_s_n.s + "=$" + w_s_n.s + "};";
                        } else {
                            sw = bad_name_sw;
                            break;
                        }
                    }
                    if (z_n.equal_b(w_s_n.s, "")) {
                        z_n.err_s = "data name is null";
                        sw = error_sw;
                        break;
                    }
                    // find_name_b decides whether a field with this name already exists;
                    // duplicates are refused.
                    if (find_name_b(w_s_n.s)) {
                        // 同じ名前が見つかりました
                        z_n.err_s = "same (data name) \"" + w_s_n.s + "\"";
                        sw = error_sw;
                        break;
                    }
                    w_data_n.name_s = w_s_n.s;
                    // The title defaults to the dotted name with a permission prefix cut off.
                    // Example: with permission ABCD, "ABCD_NAME" has _ at 4 and yields "NAME", and
                    // "ABCDNAME" is also cut at 4. With part XY, "ABCDXY_NAME" has _ at 6 and
                    // yields "NAME". The cut positions are fixed and are not taken from the
                    // permission length.
                    arg_s = z_n.dot_string_s(w_data_n.name_s);
                    // 権限で始まる場合 PP_YYYY_SALES_DATE => SALES_DATE
                    if (z_n.length(arg_s) > 3 && z_n.starts_with_b(arg_s, job_permission_s)) {
                        index = z_n.index(arg_s, '_');
                        if (z_n.length(arg_s) > 5 && z_n.starts_with_b(arg_s, job_permission_s + z_n.part_s)) {
                            if (index == 6) {
                                index = 7;
                            } else {
                                index = 6;
                            }
                        } else if (index == 4) {
                            index = 5;
                        } else {
                            index = 4;
                        }
                        // データ表題
                        w_data_n.title_s = z_n.substring_s(arg_s, index);
                    } else {
                        w_data_n.title_s = arg_s;
                    }

                    // {長さ[,小数[,型[,型2]]]}
                    if (!z_n.prog_word_b(w_s_n, "}")) {
                        sw = error_sw;
                        break;
                    }
                    if (!z_mt_n.edit_b(w_s_n, w_s_n.s)) {
                        sw = error_sw;
                        break;
                    }
                    sx = z_n.split_sx(w_s_n.s, ',');
                    for (index = 0; z_n.count(sx) > index; ++index) {
                        w_s_n.s = z_n.trim_s(sx[index]);
                        if (!z_n.equal_b(w_s_n.s, "") && z_n.get_c(w_s_n.s, 0) == '$') {
                            ii_zz_l value_n = new ii_zz_l();
                            bool data_b = get_data_b(value_n, arg2_n, w_s_n.s);
                            sx[index] = value_n.s;
                            if (!data_b) {
                                sw = error_sw;
                                break;
                            }
                        }
                    }
                    if (error_sw == sw) {
                        break;
                    }
                    // Length and decimals must be unsigned numbers that z_n.to_int accepts, with
                    // the same limits as filler.
                    w_data_n.length1 = z_n.to_int(z_n.trim_s(sx[0]), '+', 0, 1);
                    if (!z_n.return_b) {
                        sw = error_sw;
                        break;
                    }
                    if (1 < z_n.count(sx)) {
                        w_data_n.length2 = z_n.to_int(z_n.trim_s(sx[1]), '+', 0, 1);
                        if (!z_n.return_b) {
                            sw = error_sw;
                            break;
                        }
                    }
                    if (2 < z_n.count(sx)) {
                        // An empty type becomes one space. A type of two or more characters may
                        // not contain +, -, D, F, T or E.
                        w_data_n.type1_s = (!z_n.equal_b(z_n.trim_s(sx[2]), "") ? z_n.trim_s(sx[2]) : " ");
                        if (1 < z_n.length(w_data_n.type1_s)) {
                            if (z_n.index(w_data_n.type1_s, '+') != -1) {
                                sw = bad_type1_sw;
                                break;
                            }
                            if (z_n.index(w_data_n.type1_s, '-') != -1) {
                                sw = bad_type1_sw;
                                break;
                            }
                            if (z_n.index(w_data_n.type1_s, 'D') != -1) {
                                sw = bad_type1_sw;
                                break;
                            }
                            if (z_n.index(w_data_n.type1_s, 'F') != -1) {
                                sw = bad_type1_sw;
                                break;
                            }
                            if (z_n.index(w_data_n.type1_s, 'T') != -1) {
                                sw = bad_type1_sw;
                                break;
                            }
                            if (z_n.index(w_data_n.type1_s, 'E') != -1) {
                                sw = bad_type1_sw;
                                break;
                            }
                        }
                    }

                    // The allowed type2 depends on type1. Signed numbers (+ or -) take C, Z or E;
                    // all other types take I, L, K, X, *, # or R.
                    if (3 < z_n.count(sx)) {
                        w_s_n.s = z_n.trim_s(sx[3]);
                        if (!z_n.equal_b(w_s_n.s, "")) {
                            if (z_n.equal_b(w_data_n.type1_s, "+", "-")) {
                                if (z_n.equal_b(w_s_n.s, "C", "Z", "E")) {
                                    w_data_n.type2_c = z_n.get_c(w_s_n.s, 0);
                                } else {
                                    sw = bad_type2_sw;
                                    break;
                                }
                            } else if (z_n.equal_b(w_s_n.s, "I", "L", "K", "X", "*", "#", "R")) {
                                w_data_n.type2_c = z_n.get_c(w_s_n.s, 0);
                            } else {
                                sw = bad_type2_sw;
                                break;
                            }
                        }
                    }

                    // 表示長
                    w_data_n.length1 += w_data_n.mark5;
                    w_data_n.length0 = w_data_n.length1;

                    if (0 == w_data_n.length0) {
                        sw = check_message_sw;
                        break;
                    }

                    // Widths above 80 are cut to 80 unless mark2 is N. The numeric additions below
                    // come after that cut.
                    if (w_data_n.mark2_c != 'N' && 80 < w_data_n.length1) {
                        w_data_n.length0 = 80;
                    }
                    switch (z_n.get_c(w_data_n.type1_s, 0)) {
                    // For numbers, - adds one for the sign. A decimal point adds one, thousands
                    // separators add (length1 - 1 - length2) / 3 unless type2 is C or E, and a
                    // length equal to the decimals adds one more. Example: "-", length 7, decimals
                    // 2 gives 7 + 1 + 1 + 4/3 = 10.
                    case '-':
                        w_data_n.length0++;
                        goto case '+';
                    case '+':
                        if (0 < w_data_n.length2) {
                            w_data_n.length0 += 1;
                        }
                        if (!z_n.equal_b(w_data_n.type2_c, 'C', 'E')) {
                            w_data_n.length0 += (w_data_n.length1 - 1 - w_data_n.length2) / 3;
                        }
                        if (w_data_n.length1 == w_data_n.length2) {
                            w_data_n.length0 += 1;
                        }
                        break;
                    // A D field of 8 or 9 characters is shown 10 wide.
                    case 'D':
                        if (7 < w_data_n.length0 && 10 > w_data_n.length0) {
                            w_data_n.length0 = 10;
                        }
                        break;
                    // E and T widths round up: 8-9 to 10, 12-13 to 16, 14-16 to 19, and 17-22 to
                    // 23.
                    case 'E':
                    case 'T':
                        if (7 < w_data_n.length0 && 10 > w_data_n.length0) {
                            w_data_n.length0 = 10;
                        }
                        if (11 < w_data_n.length0 && 14 > w_data_n.length0) {
                            w_data_n.length0 = 16;
                        } else if (13 < w_data_n.length0 && 17 > w_data_n.length0) {
                            w_data_n.length0 = 19;
                        } else if (16 < w_data_n.length0 && 23 > w_data_n.length0) {
                            w_data_n.length0 = 23;
                        }
                        break;
                    default:
                        break;
                    }
                    goto case check_message_sw;
                case check_message_sw:
                    // {チェック}{チェック2}{メッセージ}{辞書チェック}{辞書テーブル}{辞書左}
                    if (z_n.prog_left_b("{")) {
                        j = z_n.prog_n.i;
                        if (z_n.prog_left_b("{")) {
                            sw = section_sw;
                            break;
                        }
                        z_n.prog_n.i = j;
                        if (!z_n.prog_word_b(w_s_n, "}")) {
                            sw = error_sw;
                            break;
                        }
                        w_data_n.check_s = w_s_n.s;
                    }
                    if (z_n.prog_left_b("{")) {
                        j = z_n.prog_n.i;
                        if (z_n.prog_left_b("{")) {
                            sw = section_sw;
                            break;
                        }
                        z_n.prog_n.i = j;
                        if (!z_n.prog_word_b(w_s_n, "}")) {
                            sw = error_sw;
                            break;
                        }
                        w_data_n.check2_s = w_s_n.s;
                    }
                    if (z_n.prog_left_b("{")) {
                        j = z_n.prog_n.i;
                        if (z_n.prog_left_b("{")) {
                            sw = section_sw;
                            break;
                        }
                        z_n.prog_n.i = j;
                        if (!z_n.prog_word_b(w_s_n, "}")) {
                            sw = error_sw;
                            break;
                        }
                        w_data_n.message_s = w_s_n.s;
                    }
                    if (z_n.prog_left_b("{")) {
                        j = z_n.prog_n.i;
                        if (z_n.prog_left_b("{")) {
                            sw = section_sw;
                            break;
                        }
                        z_n.prog_n.i = j;
                        if (!z_n.prog_word_b(w_s_n, "}")) {
                            sw = error_sw;
                            break;
                        }
                        w_data_n.dictionary_check_s = w_s_n.s;
                    }
                    if (z_n.prog_left_b("{")) {
                        j = z_n.prog_n.i;
                        if (z_n.prog_left_b("{")) {
                            sw = section_sw;
                            break;
                        }
                        z_n.prog_n.i = j;
                        if (!z_n.prog_word_b(w_s_n, "}")) {
                            sw = error_sw;
                            break;
                        }
                        w_data_n.dictionary_table_s = w_s_n.s;
                    }
                    if (z_n.prog_left_b("{")) {
                        j = z_n.prog_n.i;
                        if (z_n.prog_left_b("{")) {
                            sw = section_sw;
                            break;
                        }
                        z_n.prog_n.i = j;
                        if (!z_n.prog_word_b(w_s_n, "}")) {
                            sw = error_sw;
                            break;
                        }
                        w_data_n.dictionary_left_s = w_s_n.s;
                    }
                    // After the groups, only "{{" opens a section. Otherwise the cursor goes back,
                    // and any text left becomes the title.
                    j = z_n.prog_n.i;
                    if (z_n.prog_left_b("{") && z_n.prog_left_b("{")) {
                        sw = section_sw;
                    } else {
                        z_n.prog_n.i = j;
                        sw = title_sw;
                    }
                    break;
                case section_sw:
                    // {{セクション}}
                    j = z_n.prog_n.i;
                    goto case section2_sw;
                case section2_sw:
                    // Text up to each "}" is read until a "}" is directly followed by another.
                    // section1_s gets everything from j to just before the closing pair, with
                    // inner single braces kept. Example: "{{A}B}}" gives "A}B".
                    if (!z_n.prog_word_b(w_s_n, "}")) {
                        sw = error_sw;
                        break;
                    }
                    i = z_n.prog_n.i;
                    if (!z_n.prog_left_b("}")) { // }} が見つかるまで
                        sw = section2_sw;
                        break;
                    }
                    w_data_n.section1_s = z_n.trim_s(z_n.substring_s(z_n.prog_s_n.s, j, i - j - 1));
                    goto case title_sw;
                case title_sw:
                    // 表題
                    if (z_n.length(z_n.prog_s_n.s) > z_n.prog_n.i) {
                        w_data_n.title_s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                    }
                    // Fields whose name starts with Z_ default to mark1 *, and to mark2 O if mark2
                    // is unset.
                    if (w_data_n.mark1_c == ' ' && z_n.starts_with_b(arg_s, "Z_")) {
                        w_data_n.mark1_c = '*';
                        if (w_data_n.mark2_c == ' ') {
                            w_data_n.mark2_c = 'O';
                        }
                    }
                    // Key fields outside WORK= are added to the comma list program_name_key_s. The
                    // separator variable is empty before the first name and "," after it. For
                    // DATA, the key index is the last entry of data_a.
                    if (w_data_n.mark1_c == 'K' && !z_n.equal_b(cmd_s, "WORK")) {  // キー
                        if (z_n.equal_b(cmd_s, "DATA")) {
                            data_key_cnt = z_n.count(data_a) - 1;
                        }
                        program_name_key_s = program_name_key_s + program_name_key_sep_s + arg_s;
                        program_name_key_sep_s = ",";
                    } else if (w_data_n.mark1_c == ' ' && z_n.equal_b(cmd_s, "DATA")) {
                        program_name_data_s = program_name_data_s + program_name_data_sep_s + arg_s;
                        program_name_data_sep_s = ",";
                        if (CONTROL_IX[C_3] == 2) {
                            CONTROL_IX[C_3] = 0;
                        }
                    }
                    // Each DATA field is also added to data_all_s by name, and to data_all_sql_s
                    // by its alias column name.
                    if (z_n.equal_b(cmd_s, "DATA")) {
                        data_all_s = data_all_s + (!z_n.equal_b(data_all_s, "") ? "," : "") + w_data_n.name_s;
                        data_all_sql_s = data_all_sql_s + (!z_n.equal_b(data_all_sql_s, "") ? "," : "") + z_mt_n.set_alias_column_name_s(w_data_n.name_s);
                    }
                    // mark2 blank, /, ! or # marks an input field. The last such field seen sets
                    // the last input index of data_a or set_a.
                    if (z_n.equal_b(w_data_n.mark2_c, ' ', '/', '!', '#')) {
                        if (z_n.equal_b(cmd_s, "DATA")) { // 最後の入力項目
                            data_input_end_cnt = z_n.count(data_a) - 1;
                        } else if (z_n.equal_b(cmd_s, "SET")) {
                            set_input_end_cnt = z_n.count(set_a) - 1;
                        }
                    }

                    // 辞書チェック
                    index = 0;
                    ii_zz_l alias1_n = new ii_zz_l();
                    ii_zz_l alias2_n = new ii_zz_l();
                    ii_zz_l alias3_n = new ii_zz_l();
                    ii_zz_l alias4_n = new ii_zz_l();
                    // z_mt_n.alias_s fills four flags in alias1_n to alias4_n and returns a name
                    // in z_n.x_s, which is used as "&name.TABLE".
                    z_n.x_s = z_mt_n.alias_s(alias1_n, alias2_n, alias3_n, alias4_n, w_data_n);
                    ii_zz_l dictionary_table_n = new ii_zz_l();
                    ii_zz_l table_n = new ii_zz_l();
                    ii_zz_l table_data_n = new ii_zz_l();
                    ii_zz_l table_type_n = new ii_zz_l();
                    // For a dictionary check of SECTION1, SECTION2, or one starting with SELECT or
                    // LISTBOX, both table names are edited first. The checks and the section are
                    // cleared when the dictionary table equals the main table while
                    // CONTROL_IX[C_SAME] is 0, or when the fourth flag is 0.
                    if (z_n.equal_b(w_data_n.dictionary_check_s, "SECTION1", "SECTION2")
                     || z_n.starts_with_b(w_data_n.dictionary_check_s, "SELECT")
                     || z_n.starts_with_b(w_data_n.dictionary_check_s, "LISTBOX")) {

                        z_mt_n.edit_b(dictionary_table_n, w_data_n.dictionary_table_s);
                        z_mt_n.edit_b(table_n, table_s);
                        if (z_n.equal_b(dictionary_table_n.s, table_n.s) && CONTROL_IX[C_SAME] == 0
                            || alias4_n.i == 0) {

                            index = 9;
                            w_data_n.section1_s = "";
                        } else if (get_data_b(table_data_n, table_type_n, "&" + z_n.x_s + ".TABLE")) {

                            z_mt_n.edit_b(table_n, table_data_n.s);
                            if (!z_n.equal_b(dictionary_table_n.s, table_n.s)) {
                                z_n.err_s = "not equal (table name) (&" + z_n.x_s + ")!='" + z_n.dot_string_s(dictionary_table_n.s) + "'";
                                sw = error_sw;
                                break;
                            }
                            if (alias3_n.i != 0 || alias1_n.i != 0 || z_n.equal_b(w_data_n.mark2_c, 'O', 'N')) {
                                if (z_n.starts_with_b(w_data_n.dictionary_check_s, "SELECT") || z_n.starts_with_b(w_data_n.dictionary_check_s, "LISTBOX") || z_n.equal_b(w_data_n.mark2_c, 'O', 'N')) {
                                    w_data_n.section1_s = "";
                                } else if (z_n.equal_b(w_data_n.dictionary_check_s, "SECTION2") && z_n.starts_with_b(w_data_n.section1_s, "SQL_SET{")) {
                                    if (7 < (i = z_n.index(w_data_n.section1_s, '}'))) {
                                        w_data_n.section1_s = z_n.substring_s(w_data_n.section1_s, 0, 8) + z_n.substring_s(w_data_n.section1_s, i);
                                    }
                                }
                            }
                        }
                    } else {
                        // Without such a dictionary check, a check2 starting with "SELECT " in any
                        // letter case is dropped, and flag 2 clears section1_s, check_s and
                        // check2_s.
                        if (z_n.starts_with_b(z_n.trim_s(z_n.upper_s(w_data_n.check2_s)), "SELECT ")) {
                            w_data_n.check2_s = "";
                        }
                        if (alias2_n.i != 0) {
                            w_data_n.section1_s = w_data_n.check_s = w_data_n.check2_s = "";
                        }
                    }

                    if (9 == index) {
                        w_data_n.check_s = w_data_n.check2_s = w_data_n.section1_s = "";
                    }

                    // WORK= 終了
                    if (z_n.equal_b(cmd_s, "WORK")) {
                        sw_data = sw_data_save;
                    }
                    goto case next_sw;
                case next_sw:
                    // 次の行
                    program_cnt += 3;
                    goto case secure_sw;
                case secure_sw:
                    // COPY の終わり
                    if (0 < z_n.count(copy_end_a)
                     && (int)z_n.get_n(copy_end_a, z_n.count(copy_end_a) - 1) <= program_cnt) {

                        program_cnt = (int)z_n.get_n(copy_save_a, z_n.count(copy_save_a) - 1);
                        z_n.remove_v(copy_end_a, z_n.count(copy_end_a) - 1);
                        z_n.remove_v(copy_save_a, z_n.count(copy_save_a) - 1);
                        sw = secure_sw;
                    } else {
                        sw = again_sw;
                    }
                    break;
                // The counter rises before the jump, so the body's markers show the new count.
                case repeat_sw:
                    repeat_cnt++;
                    program_cnt = repeat_start;
                    sw = again_sw;
                    break;
                case repeat0_sw:
                    repeat0_cnt++;
                    program_cnt = repeat0_start;
                    sw = again_sw;
                    break;
                case repeat2_sw:
                    repeat2_cnt++;
                    program_cnt = repeat2_start;
                    sw = again_sw;
                    break;
                // At the end of the text, unfinished loops continue innermost first: REPEAT2, then
                // REPEAT, then REPEAT0. A loop without a closing line therefore repeats the rest
                // of the text up to its last count. The parse succeeds only when every level is
                // done.
                case repeat_set_sw:
                    if (repeat2_cnt < repeat2_max) {
                        sw = repeat2_sw;
                    } else if (repeat_cnt < repeat_max) {
                        sw = repeat_sw;
                    } else if (repeat0_cnt < repeat0_max) {
                        sw = repeat0_sw;
                    } else {
                        return true;
                    }
                    break;
            }
        }

        // These states set their own message; error_sw keeps the message already in z_n.err_s.
        if (bad_name_sw == sw) {
            z_n.err_s = "bad name \"" + w_s_n.s + "\"";
        } else if (bad_type1_sw == sw) {
            z_n.err_s = "bad type1 \"" + z_n.trim_s(sx[2]) + "\"";
        } else if (bad_type2_sw == sw) {
            z_n.err_s = "bad type2 \"" + z_n.trim_s(sx[3]) + "\"";
        } else if (bad_mark_sw == sw) {
            z_n.err_s = "bad mark \"" + z_n.get_c(sx[0], index) + "\"";
        } else if (bad_filler_sw == sw) {
            z_n.err_s = "not numeric or < 1 filler \"" + z_n.trim_s(sx[1]) + "\"";
        }
        // エラー行
        if (z_n.equal_b(sequence_s, "")) {
            z_n.err2_s = "";
        } else {
            index = z_n.to_int(sequence_s);
            if (index == 0) {
                index = 9;
            }
            z_n.err2_s = (z_n.count(z_n.program_name_a) <= index ? "" : (string)z_n.get_n(z_n.program_name_a, index)) + " [" + z_n.pad_start_s(seq_s, 6, '0') + "] " + z_n.prog_s_n.s;
        }
        // z_mt_n.sw_err is set to z_n.SW_ABORT before false is returned.
        z_n.err3_s = "";
        z_mt_n.sw_err = z_n.SW_ABORT;
        return false;
    }
}
