/*
 * Drives one keystroke's worth of form handling through a numbered stage machine. The handling
 * cycles through START (record selection), SET (key-set screen), DATA (item input), JUDGE, and
 * PASSWORD item kinds. The first pass turns the incoming key and the current kind into a starting
 * stage. A `for(;;)` loop then runs that stage and every later one in declared order: current-item
 * setup, section jump, key check, error handling, program test, data end, and item selection. The
 * pass ends in the keyboard step, which either hands control back to the user or feeds a
 * Tab/Return and loops. State lives in the class fields: now_a/now_cnt/now_n,
 * record_cnt/line_cnt/column_cnt, and the modori_* fields. The modori_* fields let a call that
 * left for a program jump resume at the same stage on the next call.
 */
using System.Windows.Forms;

public partial class ii_program_l {

public void main_v (Keys keys_ni, bool shift_bi, int sw_ii) {
    // Each later stage block is guarded by `CONST >= sw`, so setting sw to a value runs that stage
    // and then every later stage unless a stage changes sw. A `continue` with a smaller value
    // re-enters earlier stages. KEYBOARD is the largest value, so it runs only the unguarded
    // keyboard part.
    const int INITIAL=1, SECTION_JUMP=2, ERROR=3, CHECK=4, NEXT=5, 
        CHECK_TEST=6, TEST=7, ERROR_END=8, DATA_END=9, 
        CONTROL_DATA=10, CANCEL_DATA=11, KEY_SET=12, SCROLL_NEXT=13, 
        SET_LINE_COLUMN=14, CONTROL_INPUT=15, CONTROL_SET_DATA=16, KEYBOARD=17;
    int cnt, pos_min;
    string wk_s;
    // Zero satisfies every guard, so leaving sw at 0 after the first pass runs the full sequence
    // starting from current-item setup.
    int sw = 0;
    // Reset on each call; only the CONTROL_INPUT and CONTROL_SET_DATA stages set it before
    // keyboard_v receives it.
    sw_caret_keep = 0;
    // A positive modori_prog means the previous call returned for a program jump; the saved kind
    // picks the stage to resume in, and the saved key is restored for DATA/SET/START.
    if (0 < modori_prog) {
        section_nld_kind_s = "";
        if (z_n.equal_b(modori_now_kind_s, "DATA", "SET", "START")) {
            keys_ni = modori_keys;
            sw = SECTION_JUMP;
        } else if (z_n.equal_b(modori_now_kind_s, "BEGIN")) {
            begin2_v(); return;
        } else if (z_n.ends_with_b(modori_now_kind_s, "TEST")) {
            // A kind ending in TEST was tagged by the program-test stage when it jumped, so the
            // test stage runs again.
            sw = CHECK_TEST;
        } else if (z_n.starts_with_b(modori_now_kind_s, "STOP")) {
            sw = ERROR_END;
        }
        // An unrecognised saved kind drops the resume, and the key is handled normally below.
        if (sw == 0) { modori_prog = 0; }
    }
    // The body ends in an unconditional break, so this runs at most once; it exists only so
    // branches can leave early with break.
    while (0 == sw) {
// 画面クリア
        if( 0 != z_mt_n.listbox_n.sw ) {
            z_mt_n.listbox_n.clear_v();
        }
//項目を飛ばす
        if (0 == sw_ii) {
            // sw_ii 0 proceeds only for an SQL return (sw_return_sql 2); otherwise it goes
            // straight to the next-item stage.
            if( 2 != z_n.sw_return_sql ) {
                sw = NEXT; break;
            }
            z_n.sw_return_sql = 0;
            if( z_n.equal_b( program_s, "NOT" )) {
                sw = NEXT; break;
            }
            // An SQL return reloads the SET screen in PAGE mode and is then treated as a Return
            // key.
            begin_set_b( set_start );
            page_s = "PAGE";
            keys_ni = Keys.Return;
        }
//セットデータ表示
        display_v(2);
//画面制御
        if (Keys.Return == keys_ni) {
            sw = INITIAL; break;
        } else if (Keys.Escape == keys_ni) {
            if(z_n.equal_b(program_s, "INPUT")
            && z_n.equal_b(now_kind_s, "DATA")) {
                sw = CANCEL_DATA; break;
            } else if(z_n.equal_b(now_kind_s, "JUDGE")) {
                //判定
                if(sw_set_input_b || z_n.equal_b( program_s, "NOT" )) {
                    display_v( "", 2, 1, 1, 'N' ); //メッセージ
                }
                if(z_n.equal_b(program_s, "INPUT")) {
                    data_cancel_v("DATA");
                    sw = KEY_SET; //項目設定へ
                    break;
                } else if(data_input_end_cnt != -1) {
                    begin_data_v();
                    sw = NEXT; 
                    break;
                }
            }
            // With program_c 'M', Escape sends the auto input "00" and then restarts current-item
            // processing.
            if(z_mt_n.program_c == 'M') {
                keyboard_n.auto_v(1, "00");
                sw = INITIAL; break;
            }
            // Any other Escape points sw_program at the last index of program_list_n.a and leaves
            // without the stage loop.
            z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - 1;
            return;
        } else if(z_n.equal_b(now_kind_s, "JUDGE")) {
            sw = CONTROL_INPUT; break;
        } else if(Keys.Tab == keys_ni && !shift_bi
        && z_n.equal_b(now_kind_s, "SET", "DATA")) {
            sw = INITIAL; break;
        }
        switch (now_kind_s) {
        case "SET":
            // SET keys are acted on only when no key was given or the current item is
            // set_input_start; otherwise sw stays 0.
            if (0 == (int)keys_ni
            ||  now_cnt == set_input_start) {
                if (Keys.Up == keys_ni) {
                    // Plain Up/Down scroll a page in PAGE mode; LINE mode or Shift scroll one
                    // line.
                    if (!z_n.equal_b(page_s, "LINE") && !shift_bi) {
                        scroll_y_page_up_v(1);
                    } else {
                        scroll_y_line_up_v(1);
                    }
                    if (z_n.SW_ABORT == z_mt_n.sw_err) { return; }
                    sw = CONTROL_INPUT;
                } else if (Keys.Down == keys_ni) {
                    if (!z_n.equal_b(page_s, "LINE") && !shift_bi) {
                        scroll_y_page_down_v(1);
                    } else {
                        scroll_y_line_down_v(1);
                    }
                    if (z_n.SW_ABORT == z_mt_n.sw_err) { return; }
                    sw = CONTROL_INPUT;
                } else if (Keys.Left == keys_ni) {
// PAGE/LINE
                    if (z_n.equal_b(program_s, "INPUT")) {
                        // INPUT programs move to the record list only when there is something to
                        // show: record_max under these control flags, otherwise the SQL column
                        // count.
                        if ( z_n.equal_b( 1, CONTROL_IX[C_2],CONTROL_IX[C_MAX] ) ) {
                             if ( 0 < record_max ) {
                                 sw = SCROLL_NEXT;
                             } else {
                                 sw = CONTROL_INPUT;
                             }
                        } else {
                             if ( 0 < sql_column_cnt_ix[0] ) {
                                 sw = SCROLL_NEXT;
                             } else {
                                 sw = CONTROL_INPUT;
                             }
                        }
                    } else if (z_n.equal_b(program_s, "OUTPUT")  && CONTROL_IX[C_0] == 1 ) {
                         if ( 0 < record_max ) {
                             sw = SCROLL_NEXT;
                         } else {
                             sw = CONTROL_INPUT;
                         }
                    } else {
                        // Programs without the record list use Left to toggle page_s between PAGE
                        // and LINE.
                        if (z_n.equal_b(page_s, "LINE")) {
                            page_s = "PAGE";
                        } else {
                            page_s = "LINE";
                        }
                        sw = CONTROL_INPUT;
                    }
                } else if (0 == (int)keys_ni) {
                    sw = CONTROL_INPUT;
                } else if (-1 != keyboard_start_cnt) {
                    now_cnt = keyboard_start_cnt;
                    sw = NEXT;
                }
            }
            break;
        case "DATA":
            // keyboard_start_cnt is -1 until the keyboard step records the first input item.
            if( Keys.Up == keys_ni && -1 != keyboard_start_cnt) {
               now_cnt = keyboard_start_cnt;
               sw = NEXT;
            } else if (Keys.Left == keys_ni
            || Keys.Tab  == keys_ni && shift_bi ) {
                // left_cnt is recorded by the keyboard step when moving forward, so Left or
                // Shift+Tab returns to the previously entered item.
                if(now_n.left_cnt != -1) {
                   now_cnt = now_n.left_cnt;
                }
                sw = CONTROL_INPUT;
            } else if (0 == (int)keys_ni) {
                sw = CONTROL_INPUT;
            }
            break;
        case "START":
            // With no key and no list-box click, START is treated as Return and runs the full
            // sequence.
            if (0 == (int)keys_ni  &&  !sw_click_program_b) {
                keys_ni = Keys.Return;
                break;
            }
            // The selection item is cleared and redisplayed with its default before moving the
            // cursor.
            now_n.data_s = "";
            display_v(0);  //ディフォルト文字列の設定
            if(Keys.Tab == keys_ni || Keys.Right == keys_ni) {
                if (1 < column_occurs) {
                    if( !shift_bi) {
                        // Tab wraps to column 1 from the last column, or earlier when the next
                        // column would run past record_max. For example, with column_occurs 3,
                        // column_cnt 3 gives 1; otherwise column_cnt becomes 2 from 1.
                        if( column_occurs == column_cnt
                        || (z_n.equal_b(program_s, "OUTPUT") || z_n.equal_b(1, CONTROL_IX[C_2],CONTROL_IX[C_MAX]))
                        && record_cnt + line_occurs > record_max ) {
                            column_cnt = 1;
                        } else {
                            ++column_cnt;
                        }
                    } else { //SHIFT_BIT ON
                        if( 1 < column_cnt ) {
                            --column_cnt;
                        } else {
                            // Shift+Tab from column 1 wraps to the last column that still holds
                            // the current row. For example, with record_cnt 5, line_occurs 10, and
                            // record_max 20, cnt 3 gives 25 > 20, then cnt 2 gives 15 and stops,
                            // so column_cnt becomes 2.
                            cnt = column_occurs;
                            if( z_n.equal_b(program_s, "OUTPUT") || z_n.equal_b( 1, CONTROL_IX[C_2],CONTROL_IX[C_MAX] )) {
                                for( ; record_cnt + line_occurs * (cnt-column_cnt) > record_max; 
                                    --cnt) {
                                }
                                // When no other column has data, this break leaves the switch with
                                // sw 0 and the position unchanged.
                                if( cnt == column_cnt ) { break; }
                            }
                            column_cnt = cnt;
                        }
                    }
                    set_record_cnt_v();
                }
                sw = SET_LINE_COLUMN;
                break;
            }
            // A click in the line box takes its line and column and recomputes record_cnt from
            // them.
            if( sw_click_program_b ) {  //linebox click
                sw_click_program_b = false;
                line_cnt = click_line_cnt;
                column_cnt = click_column_cnt;
                set_record_cnt_v();
                sw = SET_LINE_COLUMN;
                break;
            }
            if(Keys.Down == keys_ni) {
                // record_down_limit caps Down; otherwise the cursor steps down a line, then to the
                // next column's first line, then scrolls one SQL row while sql0_a has more rows.
                if(record_down_limit <= record_cnt) {
                   sw = CONTROL_INPUT;
                } else {
                    ++record_cnt;
                    if(line_cnt < line_occurs) {
                        ++line_cnt;
                    } else if(column_cnt < column_occurs) {
                        line_cnt = 1; ++column_cnt;
                    } else if(sql_cnt_ix[0]+sql_column_cnt_ix[0] < z_n.count(sql0_a)-1) {
                        scroll_y_line_down_v(0);
                        if( z_n.SW_ABORT == z_mt_n.sw_err ) { return; }
                    }
                    sw = SET_LINE_COLUMN;
                }
                break;
            } else if(Keys.Up == keys_ni) {
                // Up mirrors Down: previous line, then the previous column's last line, then
                // scroll up while sql_cnt_ix[0] is above 0.
                if(1 == record_cnt) {
                     sw = CONTROL_INPUT;
                } else {
                    --record_cnt;
                    if(1 < line_cnt) {
                        --line_cnt;
                    } else if(1 < column_cnt) {
                        line_cnt = line_occurs; --column_cnt;
                    } else if(0 < sql_cnt_ix[0]) {
                        scroll_y_line_up_v(0);
                        if( z_n.SW_ABORT == z_mt_n.sw_err ) { return; }
                    }
                    sw = SET_LINE_COLUMN;
                }
                break;
            } else if(Keys.Left == keys_ni) {
                //LINE->PAGE
                begin_set_b( set_start );
                page_s = "PAGE";
                sw = CONTROL_INPUT;
            } else if (Keys.Home == keys_ni) {
                set_record_cnt_first_v();
                sw = SET_LINE_COLUMN;
            } else if (Keys.End == keys_ni) {
                // End targets the last slot on the page. For example, with form_max 20, page_now
                // 2, and line_now 1, record_cnt is 20+1+19 = 40.
                record_cnt = form_max*(page_now-1) + line_now + form_max-1;
                if (record_cnt <= record_max 
                ||  z_n.equal_b(program_s,"INPUT")) {
                    line_cnt = line_occurs;
                    column_cnt = column_occurs;
                } else {
                    record_cnt = record_max - form_max*(page_now-1) - line_now;
                    line_cnt = (record_cnt % line_occurs) + 1;
                    column_cnt = (record_cnt / line_occurs) + 1;
                    record_cnt = record_max;
                }
                sw = SET_LINE_COLUMN;
            }
            break;
        case "PASSWORD":
            if (Keys.Up == keys_ni || Keys.Left == keys_ni) {
                // Up or Left from the password goes back to the PERSON item.
                now_cnt = PERSON;
                sw = CONTROL_INPUT;
            } else if (0 == (int)keys_ni) {
                sw = CONTROL_INPUT;
            }
            break;
        }
        // Whatever the kind, the first pass ends here; an unset sw of 0 runs every stage.
        break;
    }
//データ編集
    for (;;) {
// 次カレント設定
        if (INITIAL >= sw) {
            // A pending error skips setup and goes to the error-handling stage.
            if (z_n.SW_OFF != z_mt_n.sw_err) {
                sw = ERROR; continue;
            }
            z_n.err_s = "";
            display_msg_v( 0 );
            if (z_n.equal_b(now_kind_s, "START")) {
// 情報項目転送
                cnt = (record_cnt-1) * sql_column_cnt_ix[0];
                for(int i1 = 1; i1 < z_n.count(data_a); ++i1, ++cnt) {
                    ((ii_data_l)z_n.get_n(data_a, i1)).data_s = ( sql_column_cnt_ix[0] < i1
                        || z_n.count(sql0_a) <= cnt ) ? "": (string)z_n.get_n(sql0_a, cnt);
                }
//SQLセクション処理
                if (0 != section("SQL",SQL)) {
                    return;
                }
                // data_a[0] holds the chosen mode; modes "2" and "3" save the copied data before
                // it is edited.
                if(z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "2", "3")) {
                    data_save_v("DATA");
                }
                // Mode "1" with a C_1_TABLE flag runs table_1; a non-zero result cancels the move
                // and returns to input.
                if( z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "1")
                && CONTROL_IX[C_1_TABLE] != 0
                && 0 != z_mt_n.sql_n.table_1( program_name_key_s, table_s ) ) {
                    if (z_n.SW_ABORT == z_mt_n.sw_err) { return; }
                    skip_cnt = -1;
                    sw = CONTROL_INPUT;
                    continue;
                }
            }
// カレント設定
            z_n.x_s = z_mt_n.alias_s(w_sya_n, w_at_n, w_ast_n, w_amp_n, ((ii_data_l)z_n.get_n(now_a, now_cnt)));
            ((ii_data_l)z_n.get_n(now_a, now_cnt)).where_s = ( 0 == w_ast_n.i
                && !z_n.equal_b( z_n.trim_s(((ii_data_l)z_n.get_n(now_a, now_cnt)).data_s), "" ) )
                ? z_mt_n.set_where_s( (ii_data_l)z_n.get_n(now_a, now_cnt) ): "";
        }
//ジャンプ
        if (SECTION_JUMP >= sw) {
            // The current item's section runs from modori_prog, which is 0 unless resuming; a
            // program jump inside it sets sw_program -2.
            rc = section_n.section( modori_prog );
            modori_prog = 0;
            // The jump is remembered so the next call resumes at SECTION_JUMP with the same kind
            // and key.
            if (z_n.sw_program == -2) {
                modori_prog = z_n.prog_n.i;
                modori_now_kind_s = now_kind_s;
                modori_keys = keys_ni;
                return;
            } else if (0 != rc) {
                if (z_n.SW_ABORT == z_mt_n.sw_err) { return; }
                skip_cnt = -1;
                sw = CONTROL_INPUT;
                continue;
            } else if (z_n.equal_b(now_kind_s, "START")
            && z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "0")
            && z_n.SW_OFF == z_mt_n.sw_err
            &&  z_n.equal_b( z_mt_n.sw_exit, 0,1,2,3 )
            || z_n.sw_program == -2 )  {
                // On mode "0" from START without error, a negative sw_program or one past the last
                // program ends the form with -2.
                if (0 > z_n.sw_program
                || z_n.sw_program == z_n.count(z_mt_n.program_list_n.a) ){
                    z_mt_n.sw_exit = 0;
                    z_n.sw_program = -2;   return;
                }
            }
            // A non-zero section_color result ends the call.
            if(0 != section_color()) { return;}
        }
//データ項目の更新
        if (ERROR >= sw && data_key_cnt == now_cnt
        && z_n.equal_b(now_kind_s, "DATA")
        && z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "2", "")
        && CONTROL_IX[C_2] == 0
        && CONTROL_IX[C_2_KEY] == 0
        && !z_n.equal_b(table_s, "")
        && !z_n.equal_b( ((ii_data_l)z_n.get_n(now_a, now_cnt)).mark2_c ,  'O','N' ) ) {
            // The key check runs Z_CANCEL. A failed query is an error, and so is a non-zero
            // db_record_cnt whose first result is "", which shows the not-found text from lang_a.
            if (0 != z_mt_n.sql_n.sql_usr( get_sql_select_s("Z_CANCEL",0), z_n.inp_out_s ) ) {
                z_mt_n.sw_err = z_n.SW_ERROR;
            } else if (0 != z_n.db_record_cnt
            && z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), "")) {
                z_n.err_s = z_n.substring_s((string)z_n.get_n(z_n.lang_a, z_mt_n.txt_ng_find), 1);
                z_mt_n.sw_err = z_n.SW_ERROR;
            }
        }
//エラー処理
        if (CHECK >= sw) {
            // An error returns to the item being typed when there is one, cancels INPUT data
            // entry, and otherwise becomes an abort.
            if (z_n.SW_ERROR == z_mt_n.sw_err) {
                skip_cnt = -1;
                if( keyboard_cnt != -1 ) {
                    sw = CONTROL_SET_DATA; continue;
                } else if(z_n.equal_b(program_s, "INPUT")
                && z_n.equal_b(now_kind_s, "DATA")) {
                    sw = CANCEL_DATA; continue;
                } else {
                    z_mt_n.sw_err = z_n.SW_ABORT;
                }
            }
            // Any error left, or any sw_program other than -1, ends the call with sw_exit cleared.
            if (z_n.SW_OFF != z_mt_n.sw_err
            ||  z_n.sw_program != -1 ) {
                z_mt_n.sw_exit = 0;
                return;
            }
            if (0 <= z_n.sw_program
            && z_n.sw_program != z_n.count( z_mt_n.program_list_n.a )) {
                return;
            }
            // Leaving START: modes "2"/"3" go to the DATA items, and mode "1" goes to the JUDGE
            // item with only option 1 offered.
            if(z_n.equal_b(now_kind_s, "START")) {
                keyboard_cnt = -1;
                if(z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "2", "3")) {
//SET画面
                    if( sw_y_scroll != 0 ) {
                        z_mt_n.sc_n.y_scroll_n.set_max_large_v( 0, 0 );
                    }
                    now_kind_s = "DATA";  //SET画面へ
                    if( 0 == z_mt_n.sw_exit ) {
                        ++now_cnt;
                    } else {
                        now_cnt = exit_cnt;
                    }
                    keyboard_start_cnt = -1;
                } else if(z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "1")) {
//判定画面
                    data_save_v("DATA");
                    if( sw_y_scroll != 0 ) {
                        z_mt_n.sc_n.y_scroll_n.set_max_large_v( 0, 0 );
                    }
                    // JUDGE lives in etc_a, so now_a is switched along with now_cnt and now_n.
                    now_a = etc_a; now_kind_s = "JUDGE";
                    line = 0; column = 0;
                    now_n = (ii_data_l)z_n.get_n(etc_a, JUDGE);
                    now_cnt = JUDGE;
                    now_n.check2_s = "1,"+z_n.lang_find_s("STOP_1");
                    now_n.data_s = "";
                    if(sw_set_input_b || z_n.equal_b(program_s, "NOT")) {
                        display_v("", 2, 1, 1, 'W'); //メッセージ
                    }
                }
                z_mt_n.sw_exit = 0;
                sw = NEXT;
                continue;
            }
            // sw_exit chooses the next item. 0 advances one item. 1 jumps to exit_cnt and drops
            // the key if already there. 2 jumps and reprocesses the target from INITIAL. 3 jumps
            // for detail display.
            if (0 == z_mt_n.sw_exit) {
                ++now_cnt;
            } else if (1 == z_mt_n.sw_exit) {  //枠を抜ける
                // A repeat exit to the same item clears the key so the item is not skipped again.
                if (now_cnt == exit_cnt) {
                    keys_ni = Keys.None; //cntリセット
                }
                now_cnt = exit_cnt;
                z_mt_n.sw_exit = 0;
            } else if (2 == z_mt_n.sw_exit) {  //枠を抜ける
                now_cnt = exit_cnt;
                z_mt_n.sw_exit = 0;
                now_n = (ii_data_l)z_n.get_n(now_a, now_cnt);
                z_mt_n.trace_v(0, "*=*=*("+ now_kind_s +"="
                + now_n.name_s +")*=*=*(SECTION,EXIT2)");
                sw = INITIAL; continue;
            } else if (3 == z_mt_n.sw_exit) { //明細表示
                // sw_exit stays 3 so the keyboard step shows exit_cnt even if its mark2_c would
                // otherwise skip it.
                now_cnt = exit_cnt;
            }
        }
//TEST_JUDGE前の処理
        if (NEXT >= sw) {
            // While items remain, the next one is handed to the keyboard step.
            if (now_cnt < z_n.count( now_a )) {
                sw = KEYBOARD; continue;
            } else if (z_n.equal_b( now_kind_s, "DATA" )
            && z_n.equal_b( program_s, "NOT" )
            && !z_n.equal_b( table_s, "" )
            && CONTROL_IX[C_PROGRAM] == 0
            ) {
                // After the last DATA item of a NOT program with a table, JUDGE is set up offering
                // the first of modes 2, 3, 1 whose control flag is 0, and data_a[0] is preset to
                // that mode.
                now_a = etc_a; now_kind_s = "JUDGE";
                line = 0; column = 0;
                now_n = (ii_data_l)z_n.get_n(etc_a, JUDGE);
                now_cnt = JUDGE;
                if( CONTROL_IX[C_2] == 0 ) {
                    now_n.check2_s = "2,"+z_n.lang_find_s("STOP_2");
                    ((ii_data_l)z_n.get_n(data_a,0)).data_s = "2";
                } else if( CONTROL_IX[C_3] == 0 ) {
                    now_n.check2_s = "3,"+z_n.lang_find_s("STOP_3");
                    ((ii_data_l)z_n.get_n(data_a,0)).data_s = "3";
                } else if( CONTROL_IX[C_1] == 0 ) {
                    now_n.check2_s = "1,"+z_n.lang_find_s("STOP_1");
                    ((ii_data_l)z_n.get_n(data_a,0)).data_s = "1";
                } else {
                    ((ii_data_l)z_n.get_n(data_a,0)).data_s = "";
                }
                now_n.data_s = "";
                // With C_JUDGE 0 the JUDGE item is shown for input; otherwise it is skipped and
                // the program test below runs at once.
                if( CONTROL_IX[C_JUDGE] == 0 ) {
                    display_v( 0 );  //ディフォルト文字列の設定
                    sw = NEXT;  continue;
                }
            } //判定スキップ
            // Kinds other than JUDGE/DATA, and all OUTPUT programs, go to CONTROL_DATA for
            // PASSWORD or SET handling.
            if (!z_n.equal_b(now_kind_s, "JUDGE", "DATA")
            ||  z_n.equal_b(program_s, "OUTPUT") ) { //テスト
                sw = CONTROL_DATA; continue;
            } else {
                 rc = 0;
                 if (z_n.equal_b(now_kind_s, "JUDGE")) {
                    //判定
                    if(sw_set_input_b || z_n.equal_b( program_s, "NOT" )) {
                        display_v( "", 2, 1, 1, 'N' ); //メッセージ
                    }
                 }
                // The test program runs only when C_PROGRAM_TEST is set and both test_s and
                // real_test_s are "REAL"; otherwise rc stays 0 and the test is skipped.
                if (0 == CONTROL_IX[C_PROGRAM_TEST]
                ||  !z_n.equal_b( z_n.test_s, "REAL" )
                ||  !z_n.equal_b( z_n.real_test_s, "REAL" )) { 
                    sw = TEST; continue;
                }
            }
        }
//プログラムテスト
        if (CHECK_TEST >= sw) {
            // A jump during the test returns. On resume, the saved kind gains "_TEST", which the
            // entry check routes back here.
            rc = program_i( 1, "TEST" );  //1:TEST
            if (z_n.sw_program == -2) {
                modori_now_kind_s += "_TEST";
                return; //JUMPで
            } else if (z_n.SW_OFF != rc && z_n.SW_ABORT == z_mt_n.sw_err ) {
                return;
            }
        }
        // A non-zero test result skips the C_PROGRAM_ERROR program and goes straight to data end.
        if (TEST >= sw
        && 0 != rc) {
            sw = DATA_END; continue;
        }
        if (ERROR_END >= sw) {
            // A non-zero result without an abort becomes SW_ERROR, which the next pass through
            // error handling picks up.
            rc = program_i( CONTROL_IX[C_PROGRAM_ERROR], z_n.test_s );
            if(z_n.sw_program == -2) { return; } //JUMPで
            if(rc != 0) {
                if (z_n.SW_ABORT == z_mt_n.sw_err) { return; }
                if (z_n.SW_OFF == z_mt_n.sw_err) {
                    z_mt_n.sw_err = z_n.SW_ERROR;
                }
            }
        }
//次項目 
        if (DATA_END >= sw) {
            //データ設定
            if (z_mt_n.program_c == 'J') {
                z_mt_n.sw_use_job = 1;
            }
            ((ii_data_l)z_n.get_n(data_a, 0)).data_s = "";
            // After data end, INPUT reopens record selection. Otherwise sw_program_next jumps to
            // the next program, data_input_end_cnt -1 finishes the form, and any other case starts
            // a new data entry.
            if (z_n.equal_b(program_s, "INPUT")) {
                sw = KEY_SET; continue; //項目設定へ
            } else if (sw_program_next != 0) {
                z_n.sw_program = -2;
                now_cnt = data_start;
                return;
            } else if(data_input_end_cnt == -1) {
                z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - 1;
                return;
            }
            begin_data_v();
            data_save_v("DATA");
            sw = KEYBOARD;
            continue;
        } else if (CONTROL_DATA >= sw) { //PASSWORD or START
            // A wrong password asks again at PERSON; a correct one runs begin2_v and ends the
            // call.
            if (z_n.equal_b(now_kind_s, "PASSWORD")) {
                if(!password_b(0)) {
                    now_cnt = PERSON;
                    sw = KEYBOARD; continue;
                } else {
                    begin2_v();
                    return;
                }
            }
            // A key on the SET screen writes the key set with run_sql_b and reloads it; only an
            // abort ends the call.
            if (z_n.equal_b(now_kind_s, "SET") && 0 != (int)keys_ni ) {
            //キーセットファイル更新
                if(!run_sql_b() && z_n.SW_ABORT == z_mt_n.sw_err) { return; }
                if (z_mt_n.program_c == 'J') {
                    z_mt_n.sw_use_job = 1;
                }
                begin_set_b( set_start );
                keys_ni = Keys.None;
                sw = KEYBOARD; continue;
            }
            // Without a key, SET input restarts at set_start.
            now_cnt = set_start;
            sw = CONTROL_INPUT;
            continue;
        }
//項目設定
//cancelボタン
        if (CANCEL_DATA >= sw) {
            // Cancel drops the entered data and continues into KEY_SET.
            data_cancel_v("DATA");
        }
        // KEY_SET sets sw to SET_LINE_COLUMN, so the SCROLL_NEXT block below is skipped for it.
        if (KEY_SET >= sw) {
            now_kind_s = "START";
            now_a = data_a;
            now_cnt = 0;
            if( sw_y_scroll != 0 ) {
                z_mt_n.sc_n.y_scroll_n.set_max_large_v( y_maximum, y_largechange );
            }
            sw = SET_LINE_COLUMN;
        }
        // Reached from SET Left: the SET screen is cancelled and record selection opens in LINE
        // mode, offering option 0 when C_0 is set.
        if (SCROLL_NEXT >= sw) {
            data_cancel_v("SET");
            now_kind_s = "START";
            now_a = data_a;
            now_cnt = 0;
            if( CONTROL_IX[C_0] != 0 ) {
                ((ii_data_l)z_n.get_n(now_a, 0)).check2_s = "0,"+z_n.lang_find_s("START_0");
            }
            page_s = "LINE";
        }
        if (SET_LINE_COLUMN >= sw) {
            set_line_column_v();
        }
        if (CONTROL_INPUT >= sw) {
            // sw_ii 2 (a click on another field) keeps what is being typed in this one.
            if (2 == sw_ii) { sw_caret_keep = z_mt_n.sw_on_keyboard; }
            keys_ni = Keys.None;
            sw = KEYBOARD;
        }
        // Error return to the item in keyboard_cnt; a Down key becomes a plain Tab so the field is
        // re-entered rather than skipped.
        if (CONTROL_SET_DATA >= sw) {
            z_mt_n.sw_exit = 0;  //渡りの場合、処理中で変更する変数
            now_cnt = keyboard_cnt;
            sw_caret_keep = sw_ii;
            if (Keys.Down == keys_ni) {
                keys_ni = Keys.Tab; //cntセット
                shift_bi = false;
            }
        }
        // Keyboard and caret state are reset before the next item is shown.
        keyboard_n.caret_v(0);
        z_mt_n.sw_keyboard = 0;
        z_mt_n.sw_on_keyboard = 0;
        now_n = (ii_data_l)z_n.get_n(now_a, now_cnt);
        z_mt_n.trace_v(0, "*=*=*("+ now_kind_s +"="
            + now_n.name_s +")*=*=*");
        section_nld_kind_s = "";
        z_n.x_s = z_mt_n.alias_s(w_sya_n, w_at_n, w_ast_n, w_amp_n, now_n);
        z_n.set_s = z_n.equal_b(now_kind_s, "SET") ? "S" : "";

        // Only items with mark2_c ' ', '!', '/', or '#' take input; others are processed from
        // INITIAL and passed over, except during an sw_exit 3 display.
        if( !z_n.equal_b( ((ii_data_l)z_n.get_n(now_a, now_cnt)).mark2_c , ' ','!','/','#' ) 
        &&  3 != z_mt_n.sw_exit
        ) {
            sw = INITIAL; continue;
        }
        // Items with mark1_c 'K' are skipped in mode "3" by going straight to error handling,
        // which advances now_cnt.
        if( 'K' == ((ii_data_l)z_n.get_n(now_a, now_cnt)).mark1_c 
        &&  z_n.equal_b(((ii_data_l)z_n.get_n(data_a,0)).data_s,"3")) { 
            sw = CHECK;   continue; //3開始はskip 
        }
        // Down is dropped on '/' and '#' items, and always for program_c 'M', so the item is not
        // skipped.
        if(z_n.equal_b(now_n.mark2_c, '/', '#') && Keys.Down == keys_ni
        || z_mt_n.program_c == 'M') {
            keys_ni = Keys.None;
        }
        display_msg_v(1);
        // Moving forward records the previous item as this item's left_cnt for Left and Shift+Tab
        // in DATA.
        if(keyboard_cnt < now_cnt) { now_n.left_cnt = keyboard_cnt; }
        if(-1 == keyboard_start_cnt) { keyboard_start_cnt = now_cnt; }
        keyboard_cnt = now_cnt;
        z_mt_n.sw_err = z_n.SW_OFF;
        z_n.err_s = "";
        // A section shown by display_msg_v can request an exit, which redirects to exit_cnt before
        // input.
        if( 0 != z_mt_n.sw_exit ) {
            now_cnt = exit_cnt;
            z_mt_n.sw_exit = 0;
            sw = INITIAL;
            continue;
        }
        if( 2 == sw_y_scroll ) {
            // The scroll bar follows the current row. For example, with page_now 3, line_occurs
            // 10, and line_now 4, the value is 23, clamped to 0..get_max().
            pos_min = (page_now-1) * line_occurs + line_now - 1;
            if( 0 > pos_min ) {
                pos_min = 0;
            } else if( z_mt_n.sc_n.y_scroll_n.get_max() < pos_min ) {
                pos_min = z_mt_n.sc_n.y_scroll_n.get_max();
            }
            z_mt_n.sc_n.y_scroll_n.set_value_v( pos_min );
        }
        display_page_v();
        // sw_msg indexes lang_a. INPUT stores it per record in msg_a and shows it beside the row;
        // other programs show it in the message area; -1 means no message.
        if( -1 != sw_msg ) {
          if( z_n.equal_b( program_s, "INPUT" )) {
            z_n.set_v(msg_a, record_cnt, sw_msg);
            display_v(z_n.substring_s((string)z_n.get_n(z_n.lang_a, sw_msg), 1),
                line + ((ii_data_l)z_n.get_n(data_a, 0)).line,
                1 + column, 10, 'L');
            sw_msg = -1;
          } else {
            msg_data_n.data_s = z_n.substring_s((string)z_n.get_n(z_n.lang_a, sw_msg),1);
            display_msg_v( -1 );
            sw_msg = -1;
          }
        }
        if(z_n.equal_b(now_kind_s, "START")
        && z_n.equal_b(program_s, "INPUT")) {
            // The START options for INPUT are rebuilt as "code,text" pairs joined by ",", with
            // wk_s supplying the separator after the first pair.
            now_n.check2_s = "";
            wk_s = "";
            if( z_n.count(msg_a) > record_cnt ) {
                // Options 0 and 1, and later option 3, are offered only when the record's message
                // is -2 or a lang_a text whose first character is '2'.
                if( -2 == (int)z_n.get_n(msg_a, record_cnt) || -1 < (int)z_n.get_n(msg_a, record_cnt) 
                && '2' == z_n.get_c( (string)z_n.get_n( z_n.lang_a, (int)z_n.get_n(msg_a, record_cnt) ) ,0 ) ) {
                    if( CONTROL_IX[C_0] != 0 ) {
                        now_n.check2_s += "0,"+z_n.lang_find_s("START_0");
                        wk_s = ",";
                    }
                    if( CONTROL_IX[C_1] == 0 ) {
                        now_n.check2_s += wk_s+"1,"+z_n.lang_find_s("START_1");
                        wk_s = ",";
                    }
                }
                if( CONTROL_IX[C_2] == 0) {
                    now_n.check2_s += wk_s+"2,"+z_n.lang_find_s("START_2");
                    wk_s = ",";
                }
                if( -2 == (int)z_n.get_n(msg_a, record_cnt) || -1 < (int)z_n.get_n(msg_a, record_cnt) 
                && '2' == z_n.get_c( (string)z_n.get_n( z_n.lang_a, (int)z_n.get_n(msg_a, record_cnt) ) ,0 ) ) {
                    if( CONTROL_IX[C_3] == 0 ) {
                        now_n.check2_s += wk_s+"3,"+z_n.lang_find_s("START_3");
                        wk_s = ",";
                    }
                }
            }
        }
        // A listbox result of 9 marks the item as in error with SW_ON.
        if( 9 == z_mt_n.listbox_n.listbox( line, column, keys_ni ) ) {
            z_mt_n.sw_err = z_n.SW_ON;
        }
        keyboard_n.keyboard_v(now_n, line, column, 0, sw_caret_keep, now_kind_s);
        z_mt_n.sc_n.keyboard_scroll_v();
        // When the list box is at its end and its first entry fits the item's lengths, that entry
        // is typed automatically.
        if( 2 == z_mt_n.listbox_n.sw && z_n.count(z_mt_n.listbox_n.data_a) == z_mt_n.listbox_n.offset 
        && !z_n.equal_b( (string)z_n.get_n(z_mt_n.listbox_n.data_a,0), "\0" )
        && z_n.equal_b(now_kind_s, "DATA", "SET") 
        && now_n.length1 >= z_n.length( (string)z_n.get_n(z_mt_n.listbox_n.data_a,0))) {
            //データ入力のタブ移動
            if( 0 >= now_n.length2 || z_n.length( (string)z_n.get_n(z_mt_n.listbox_n.data_a,0))
                >= now_n.length2 || z_n.equal_b(now_n.type1_s, "+", "-", "F")) {
                keyboard_n.caret_v(0);
                keyboard_n.auto_v(1, (string)z_n.get_n(z_mt_n.listbox_n.data_a,0));
            }
        }
        // These keys advance without waiting: Down in DATA/SET, Return in SET/START or on the
        // first DATA item of a NOT program, a pending skip_cnt past this item, or a section exit.
        if (z_n.equal_b(now_kind_s, "DATA", "SET") && Keys.Down == keys_ni
        ||  (z_n.equal_b(now_kind_s, "SET", "START")
             ||  z_n.equal_b(now_kind_s, "DATA") && z_n.equal_b(program_s, "NOT")&& sw_data_first_b )
             && Keys.Return == keys_ni
        ||  skip_cnt > now_cnt || z_mt_n.sw_exit != 0) {  //跳び越えの場合
            z_mt_n.sw_exit = 0;
            // Tab is sent to move on; the first DATA item of a NOT program sends Return once and
            // repaints.
            Keys keys_wi = Keys.None;
            keys_wi = Keys.Tab;
            if (z_n.equal_b(now_kind_s, "DATA") && z_n.equal_b(program_s, "NOT") && sw_data_first_b) {
                keys_wi = Keys.Return;
                sw_data_first_b = false;
                keyboard_n.caret_v(0);
                z_mt_n.form_n.repaint_v();
            }
            // The list box gets the key first; when it does not take the key down, the call ends,
            // refreshing the box if there is no error.
            if(0 != z_mt_n.listbox_n.sw) {  //list_box
                if(!z_mt_n.listbox_n.key_down_b(keys_ni)) {
                    if(z_n.SW_OFF == z_mt_n.sw_err) {
                        z_mt_n.listbox_n.listbox( line, column, Keys.None );
                    }
                    skip_cnt = -1; return;
                }
            } else if(0 != keyboard_n.key_down_v(keys_wi, false, false)) {
                skip_cnt = -1; return;
            }
            display_v(2);  //セットデータ表示
            z_mt_n.sw_on_keyboard = 
            z_mt_n.sw_keyboard = 0;
            sw = INITIAL;
        } else {
//ファーストフラグ消去
            if (z_n.equal_b(now_kind_s, "DATA")) {
                // Input now waits for the user, so the first-DATA flag and skip_cnt are cleared
                // and the loop exits.
                sw_data_first_b = false;
            }
            skip_cnt = -1;
            if (0 != z_mt_n.sw_exit) {
                z_mt_n.sw_exit = 0;
                sw = INITIAL;
                continue;
            }
            break;
        }
    }
    // After the loop, the SQL session is closed with COMMIT.
    z_mt_n.sql_n.sql_close_v(z_n.COMMIT, 1);
    if(z_n.sw_return_sql == 2) { //sql return用
        // An SQL return requested during this call re-enters once with Return. That pass takes the
        // sw_ii 0 branch, which clears sw_return_sql, so it does not repeat, and reloads the SET screen.
        main_v( Keys.Return, false, 0 );
    }
} //main_v

//表示のみ、入力データは設定なし
public void display_page_v() {
    msg_data_n.org_Brush_n = z_n.Brush_n('N');
    msg_data_n.data_s = "{" + (!z_n.equal_b(page_s, "") ?
        page_s + " " + page_now+"("+line_now+")/"+page_max+" "+record_cnt+"/"+record_max : "") + "}"
        + "{" + now_n.length1+","+(now_n.length2 != 0 ? z_n.to_string_s(now_n.length2) : "")+","
        + now_n.type1_s + (now_n.type2_c != ' ' ? ","+z_n.to_string_s(now_n.type2_c) : "")  + "}"
        + "{"+z_mt_n.edit_s(now_n.check_s)+"}"
        + now_n.title_s;
    display_v(0, msg_data_n, 3, 1);
}

/// <summary>
/// DATA and START items are drawn at the current line and column offset; any other kind is drawn
/// from 0,0.
/// </summary>
public void display_v( int edit_ii, ii_data_l data_ni, string kind_si ) {
    display_v( edit_ii, data_ni,
        !z_n.equal_b(kind_si, "DATA", "START") ? 0 : line,
        !z_n.equal_b(kind_si, "DATA", "START") ? 0 : column );
}
}
