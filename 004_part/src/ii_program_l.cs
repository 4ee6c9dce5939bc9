/*
 * Compiles a line-based script, stored as triples in z_n.program_a, into the data, SET, WORK, join
 * and section structures, then lays out the screen for the active PROGRAM section. fetch_b runs
 * one state machine: an integer step chooses where each pass of the loop resumes. The stages are
 * reading a line and substituting loop counters, checking condition prefixes, running a command,
 * parsing a DATA/SET/WORK field definition with its brace groups, and moving through COPY, NAME
 * and REPEAT jumps. When the script ends, it places SET labels, turns FORM lines with @-runs into
 * field positions, sizes a fixed or repeating list display, and may show the login prompt. Errors
 * put a message in z_n.err_s and the script location in err2_s, then return false.
 */
using System.Windows.Forms;

public partial class ii_program_l
{
    /// <summary>
    /// Returns true when the script has been read and the screen built, or when control passes on
    /// early: a TIME run, too few PROGRAM sections for the program list, the login prompt, or
    /// begin2_v. Returns false on a parse error or when form_data_b fails. Every field the parse
    /// fills is reset first, so the method can run again for the next program.
    /// </summary>
    public bool fetch_b()
    {
        // The step constants are positions in one long pass. A block below runs when its constant
        // is at least the current step, so setting step to a constant and continuing resumes at
        // that block and then falls through every later block in order. Their numeric order is the
        // control flow itself: renumbering them changes which blocks run. Initial step 0 runs
        // every block from the top.
        int step_read = 1;
        int step_line = 2;
        int step_switch = 3;
        int step_true = 4;
        int step_false = 5;
        int step_command = 6;
        int step_bad_command = 7;
        int step_data = 8;
        int step_mark = 9;
        int step_check = 10;
        int step_section_begin = 11;
        int step_section = 12;
        int step_data_end = 13;
        int step_next = 14;
        int step_copy_end = 15;
        int step_repeat = 16;
        int step_repeat0 = 17;
        int step_repeat2 = 18;
        int step_end = 19;
        int step_begin = 20;
        // Every value from step_error (21) to step_bad_filler (26) means failure. The specific
        // values choose a message after the loop, and then all of them share the step_error
        // reporting through the "step_error <= step" test.
        int step_error = 21;
        int step_bad_name = 22;
        int step_bad_type1 = 23;
        int step_bad_type2 = 24;
        int step_bad_mark = 25;
        int step_bad_filler = 26;
        string name_dot_s = "";
        ii_zz_l dummy_n = new ii_zz_l();
        ii_zz_l type_n = new ii_zz_l();
        // sw_or holds the state of condition prefixes joined by '|' on one line. 0 means nothing
        // is pending, 1 means an earlier alternative was false and another follows, and 2 means an
        // earlier alternative was true. It is cleared at the start of every line.
        int sw_or = 0;
        // A %name prefix ends at the first '+' or '-'. That sign is compared with the switch's
        // stored value to decide the condition.
        char[] sign_cx = new char[] { '+', '-' };
        // file_no_s and seq_s keep the first two parts of the current triple only so the error
        // path can report where the failing line came from.
        string file_no_s = "";
        string w_s = "";
        int i = 0;
        int j = 0;
        // From here to the local declarations, every field the parse fills is reset, so values
        // left from an earlier script cannot carry into this one.
        z_n.prog_save_s = "";
        // SW_NON means no section is open yet. '=' continuation lines are refused until a section
        // command changes sw_data.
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
        // -1 marks these indexes as not found yet. Later steps test for -1 before using them, for
        // example before marking the last input entry of data_a.
        keyboard_start_cnt = keyboard_cnt = -1;
        now_cnt = 0;
        sw_program_next = 0;
        data_input_end_cnt = data_key_cnt = set_input_end_cnt = -1;
        set_input_start = 0;
        // The click area bounds stay -1 until SET labels or the list layout set them. After SET
        // layout, a still-unset top is given the fixed value 2.
        click_set_top = -1;
        click_set_bottom = -1;
        click_data_top = -1;
        click_data_bottom = -1;
        sw_x_scroll = 0;
        // line_start is the first screen line of the list area. The list layout recomputes it
        // later from click_set_bottom.
        line_start = 4;
        line_occurs = 0;
        line_offset = 1;
        column_max = 0;
        column_occurs = 0;
        form_column_offset = 0;
        column_offset = 0;
        scroll_cnt_start = 0;
        // Both scroll tops begin at max_value(). They are lowered to 4 only by the fixed-display
        // layout or the scroll sizing near the end.
        scroll_x_line_top = z_n.max_value();
        scroll_y_line_top = z_n.max_value();
        sw_y_scroll = record_max = 0;
        record_start_cnt = record_cnt = 1;
        sw_set_input_b = false;
        sw_set_key_input_b = false;
        page_now = 0;
        page_max = 0;
        line_now = 1;
        // Height and width limits start at z_n.Y_MAX and z_n.X_MAX. form_high_v, form_width_v and
        // the layout code change them only when the form needs it.
        line_max = form_y_max = z_n.Y_MAX;
        column_max = form_right_max = form_x_max = scroll_cnt_max = z_n.X_MAX;
        program_s = "";
        w_data_dummy_s_n.s = "";
        wmi_s = "";
        code39_s = "";
        digit11_s = "";
        jan_s = "";
        full_size_s = "";
        page_s = "";
        // sw_program stays -1 unless the script runs out of PROGRAM sections before reaching the
        // one wanted. In that case it becomes the program list count minus one.
        z_n.sw_program = -1;
        int section_end = 0;
        int brace_pos = 0;
        int section_start = 0;
        string mark_s = "";
        string input_mark_s = "";
        string label_s = "";
        int k = 0;
        int pos = 0;
        int next_pos = 0;
        int label_length;
        int set_column = 1;
        int set_line = 4;
        // These four flags record whether the open section has already received CHECK, CHECK2,
        // TITLE or MESSAGE text. The first such command replaces the old text, and later ones
        // append. In MENU mode they are cleared each time a DATA or SET definition starts.
        int sw_check = 0;
        int sw_check2 = 0;
        int sw_title = 0;
        int sw_message = 0;
        sw_resize_b = false;
        sw_form = 0;
        sw_caret_keep = 0;
        // form_occurs_start stays -1 until FORM0 or the first form line holding a field marks
        // where the repeated part of the form begins. The list layout divides the form at this
        // index.
        form_occurs_start = -1;
        // data_start 1 makes the fixed display skip data_a[0], which ends up as the "_START"
        // entry. An INPUT program sets it to 0.
        data_start = 1;
        set_start = 0;
        // For program codes 'M' and 'T', the script is active from its first line with program_s
        // "NOT" and program_no 1. For other codes, program_s stays empty, so most commands are
        // skipped until the matching PROGRAM line sets it.
        if (z_n.equal_b(z_mt_n.program_c, 'M', 'T'))
        {
            program_no = 1;
            program_s = "NOT";
        }
        else
        {
            program_no = 0;
        }

        // A 'T' run takes its permissions from the menu and opens the BEGIN section at once, so
        // '=' lines can append to it without any section command.
        if (z_mt_n.program_c == 'T')
        {
            sql_permission_s = job_permission_s = job_permission_default_s = z_n.menu_permission_s;
            sw_data = SW_ETC;
            w_data_n = section_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
            program_s = "NOT";
        }

        // step starts at 0, below every constant, so the first pass runs every block from the read
        // stage onward.
        int step = 0;
        while (true)
        {
            // The read stage loads the triple at program_cnt: file number, sequence and script
            // text. It then substitutes loop counters and permission markers and rewinds the line
            // cursor.
            if (step_read >= step)
            {
                sw_or = 0;
                // The script is finished only when no COPY is being replayed and program_cnt has
                // passed program_a_max. A join that is still open is completed first. The location
                // strings are cleared so later errors are not blamed on a script line.
                if (z_n.count(copy_end_a) == 0 && program_cnt >= z_n.program_a_max)
                {
                    // join_after_v finishes the last INNER/LEFT/RIGHT/FULL/COMMA definition,
                    // because no further JOIN_KEY or JOIN_ON line can follow it.
                    if (!z_n.equal_b(join_cmd_s, ""))
                    {
                        join_after_v();
                    }

                    seq_s = z_n.prog_s_n.s = file_no_s = "";
                    step = step_end;
                    continue;
                }

                // Past the stored triples but not yet finished, for example while a COPY range is
                // open, the pass goes straight to step_next. There program_cnt moves on and the
                // COPY end check may jump back.
                if (program_cnt >= z_n.count(z_n.program_a))
                {
                    step = step_next;
                    continue;
                }

                // Each line takes three consecutive elements: file number, sequence and text. This
                // is why program_cnt always moves in steps of 3 and jump targets are stored as
                // program_cnt + 3.
                file_no_s = (string)z_n.get_n(z_n.program_a, program_cnt);
                seq_s = z_n.trim_s((string)z_n.get_n(z_n.program_a, program_cnt + 1));
                z_n.prog_s_n.s = z_n.trim_s((string)z_n.get_n(z_n.program_a, program_cnt + 2));
                // Inside a REPEAT0 loop, or else a REPEAT2 loop, "$$", "$-" and "$+" become the
                // counter, the counter minus one and the counter plus one. For example, with
                // repeat0_cnt 4, "A$$B$+" becomes "A4B5". With both counters at 0, the markers
                // stay as written.
                if (repeat0_cnt != 0)
                {
                    z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.prog_s_n.s, "$$", "" +
                        repeat0_cnt), "$-", "" + (repeat0_cnt - 1)), "$+", "" + (repeat0_cnt + 1));
                }
                else if (repeat2_cnt != 0)
                {
                    z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.prog_s_n.s, "$$", "" +
                        repeat2_cnt), "$-", "" + (repeat2_cnt - 1)), "$+", "" + (repeat2_cnt + 1));
                }

                // The REPEAT counter fills "##", "#-" and "#+" the same way, independent of the $
                // substitution. With repeat_cnt 3, "X#-" becomes "X2".
                if (repeat_cnt != 0)
                {
                    z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.prog_s_n.s, "##", ""
                        + repeat_cnt), "#-", "" + (repeat_cnt - 1)), "#+", "" + (repeat_cnt + 1));
                }

                // "~~" becomes menu_permission_s, "~+" becomes menu_permission_s followed by
                // part_s, and "~-" becomes part_s alone.
                z_n.prog_s_n.s =
                    z_n.replace_s(z_n.prog_s_n.s, "~~", z_n.menu_permission_s);
                z_n.prog_s_n.s =
                    z_n.replace_s(z_n.prog_s_n.s, "~+", z_n.menu_permission_s + z_n.part_s);
                z_n.prog_s_n.s =
                    z_n.replace_s(z_n.prog_s_n.s, "~-", z_n.part_s);
                // prog_n.i is the read cursor in the current line. prog_left_b and prog_word_b
                // move it forward, and the substring_s calls from prog_n.i take the rest of the
                // line. It must start at 0 for each new line.
                z_n.prog_n.i = 0;
            }

            if (step_line >= step)
            {
                // A line beginning with '*' is skipped outright. Because this test comes before
                // the comment markers, it works inside and outside comment blocks alike.
                if (z_n.prog_left_b("*"))
                {
                    step = step_next;
                    continue;
                }

                // There are two block comment kinds. COMMENT_END closes both, and COMMENT2_END
                // closes only the second. The markers are tested before the in-comment check
                // below, so an end marker is still seen inside a comment.
                if (z_n.prog_left_b("COMMENT_BEGIN"))
                {
                    sw_comment = 1;
                    step = step_next;
                    continue;
                }

                if (z_n.prog_left_b("COMMENT2_BEGIN"))
                {
                    sw_comment2 = 1;
                    step = step_next;
                    continue;
                }

                // COMMENT_END has to come after COMMENT_BEGIN in this chain only for readability.
                // The two names share no prefix, so the order does not change which test matches.
                if (z_n.prog_left_b("COMMENT_END"))
                {
                    sw_comment = 0;
                    sw_comment2 = 0;
                    step = step_next;
                    continue;
                }

                if (z_n.prog_left_b("COMMENT2_END"))
                {
                    sw_comment2 = 0;
                    step = step_next;
                    continue;
                }

                // Inside a comment, the line still goes through the condition stage. A prefix such
                // as "%X+" is therefore evaluated, and if it is true the rest of the line comes
                // back here, where a conditional end marker can close the comment. Anything else
                // reaching the command stage is skipped because sw_comment is set.
                if (sw_comment == 1 || sw_comment2 == 1)
                {
                    step = step_switch;
                    continue;
                }

                // A line starting with '=' continues the open section's second text block. The
                // text after the '=' is appended with a newline.
                if (z_n.prog_left_b("="))
                {
                    // With no active PROGRAM section, continuation lines are dropped rather than
                    // rejected, like most commands below.
                    if (z_n.equal_b(program_s, ""))
                    {
                        step = step_next;
                        continue;
                    }

                    // A continuation with no open section is an error. The break leaves the loop
                    // directly with step_error.
                    if (SW_NON == sw_data)
                    {
                        z_n.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)";
                        step = step_error;
                        break;
                    }

                    // section_data_n is the section chosen by the last DATA, SET, SQL, START,
                    // STOP_*, BEGIN*, END or COLOR command.
                    section_data_n.section2_s += z_n.substring_s(z_n.prog_s_n.s,
                        z_n.prog_n.i) + z_n.new_line_s();
                    // BEGIN_END opens BEGIN, but its continuation text is also copied into the END
                    // section, so both receive the same lines.
                    if (SW_BEGIN_END == sw_data)
                    {
                        ((ii_data_l)z_n.get_n(etc_a, END)).section2_s +=
                            z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) + z_n.new_line_s();
                    }

                    step = step_next;
                    continue;
                }
            }

            if (step_switch >= step)
            {
                // A "%name+" or "%name-" prefix tests a switch set by PLUS=, MINUS= or PROGRAM=.
                // Names never set count as "+", and any stored value other than "-" also counts as
                // "+".
                if (z_n.prog_left_b("%"))
                {
                    // i becomes the index of the first '+' or '-' after the cursor. The name is
                    // the text between the cursor and that sign.
                    i = z_n.index_any(z_n.prog_s_n.s, sign_cx, z_n.prog_n.i);
                    // This fails when no sign follows, or when the sign comes right at the cursor,
                    // leaving the name empty.
                    if (z_n.equal_b(i, -1, z_n.prog_n.i))
                    {
                        step = step_error;
                        break;
                    }

                    w_s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i, i - z_n.prog_n.i);
                    // get_name_b looks the name up in z_n.sw_a. Its stored value is then folded to
                    // just "+" or "-".
                    if (z_mt_n.get_name_b(z_n.sw_a, w_s))
                    {
                        w_s = z_mt_n.get_name_data_n.data_s;
                        if (!z_n.equal_b(w_s, "-"))
                        {
                            w_s = "+";
                        }
                    }
                    else
                    {
                        w_s = "+";
                    }

                    // The cursor moves past the sign, so the true or false handling sees only what
                    // follows the prefix.
                    z_n.prog_n.i = i + 1;
                    // For example, "%ABC-" with ABC never set compares '-' with the default "+",
                    // so the line takes the false path. After "MINUS=%ABC" the same prefix is
                    // true.
                    if (z_n.get_c(z_n.prog_s_n.s, i) == z_n.get_c(w_s, 0))
                    {
                        step = step_true;
                    }
                    else
                    {
                        step = step_false;
                    }
                }
                else
                {
                    // A run of digits at the cursor is a prefix tested against the REPEAT counter,
                    // formatted to as many characters as there are digits. sw_check_b returning 2
                    // means true and 1 means false. Any other value means it was not such a
                    // prefix, and the checks below go on.
                    i = z_n.prog_n.i;
                    while ((z_n.length(z_n.prog_s_n.s) > i && ('0' <= z_n.get_c(z_n.prog_s_n.s, i))
                        && ('9' >= z_n.get_c(z_n.prog_s_n.s, i))))
                    {
                        i++;
                    }

                    if (i != z_n.prog_n.i)
                    {
                        if ((i = sw_check_b(i - z_n.prog_n.i, "" + z_n.to_string_s(repeat_cnt,
                            i - z_n.prog_n.i), "")) == 2)
                        {
                            step = step_true;
                            continue;
                        }
                        else if (i == 1)
                        {
                            step = step_false;
                            continue;
                        }
                    }

                    // "$" followed by digits tests the REPEAT0 counter when a REPEAT0 loop is
                    // active, and otherwise the REPEAT2 counter, matching the order used for the
                    // $$ substitution.
                    if (z_n.prog_left_b("$"))
                    {
                        i = z_n.prog_n.i;
                        while ((z_n.length(z_n.prog_s_n.s) > i && ('0' <= z_n.get_c(z_n.prog_s_n.s,
                            i)) && ('9' >= z_n.get_c(z_n.prog_s_n.s, i))))
                        {
                            i++;
                        }

                        if (i != z_n.prog_n.i)
                        {
                            // If the REPEAT0 test is not true, its result is still left in i. The
                            // check after the else-if then turns a 1 into the false path.
                            if (repeat0_cnt != 0)
                            {
                                if ((i = sw_check_b(i - z_n.prog_n.i, "" + z_n.to_string_s(
                                    repeat0_cnt, i - z_n.prog_n.i), "")) == 2)
                                {
                                    step = step_true;
                                    continue;
                                }
                            }
                            else if ((i = sw_check_b(i - z_n.prog_n.i, "" + z_n.to_string_s(repeat2_cnt,
                                i - z_n.prog_n.i), "")) == 2)
                            {
                                step = step_true;
                                continue;
                            }

                            // Reached with i holding whichever sw_check_b result was computed
                            // last, so 1 means false for either counter.
                            if (i == 1)
                            {
                                step = step_false;
                                continue;
                            }
                        }
                    }

                    // The remaining kinds of prefix are tried in a fixed order, each with its own
                    // code and the value it is compared with. The first test that returns 1 or 2
                    // decides the line. The comparison values are the OS and DB codes, the
                    // language, the program kind, the test flag and the menu kind with "MENU_" in
                    // front.
                    if ((i = sw_check_b(1, "" + z_n.os_c, "" + z_n.db_c)) == 2)
                    {
                        step = step_true;
                    }
                    else if (i == 1)
                    {
                        step = step_false;
                    }
                    else if ((i = sw_check_b(2, z_n.lang_s, "")) == 2)
                    {
                        step = step_true;
                    }
                    else if (i == 1)
                    {
                        step = step_false;
                    }
                    else if ((i = sw_check_b(3, program_s, "")) == 2)
                    {
                        step = step_true;
                    }
                    else if (i == 1)
                    {
                        step = step_false;
                    }
                    else if ((i = sw_check_b(4, z_n.test_s, "")) == 2)
                    {
                        step = step_true;
                    }
                    else if (i == 1)
                    {
                        step = step_false;
                    }
                    else if ((i = sw_check_b(5, program_s, "")) == 2)
                    {
                        step = step_true;
                    }
                    else if (i == 1)
                    {
                        step = step_false;
                    }
                    else if ((i = sw_check_b(6, program_s, "")) == 2)
                    {
                        step = step_true;
                    }
                    else if (i == 1)
                    {
                        step = step_false;
                    }
                    else if ((i = sw_check_b(10, "MENU_" + z_n.menu_kind_s, "")) == 2)
                    {
                        step = step_true;
                    }
                    else if (i == 1)
                    {
                        step = step_false;
                    }
                    else if ((i = sw_check_b(11, "MENU_" + z_n.menu_kind_s, "")) == 2)
                    {
                        step = step_true;
                    }
                    else if (i == 1)
                    {
                        step = step_false;
                    }
                    else if (sw_comment == 1 || sw_comment2 == 1 || sw_or == 1)
                    {
                        // No prefix matched here. A line inside a comment, or a line whose last
                        // '|' alternative was false, is skipped. Any other line goes on to the
                        // command stage.
                        step = step_next;
                    }
                    else
                    {
                        step = step_command;
                    }
                }
            }
            else if (step_true >= step)
            {
                // After a true prefix, a following '|' sets sw_or to 2, so a later false
                // alternative does not cancel it. The leading spaces are then skipped and the rest
                // of the line is examined again from the line stage, which allows more prefixes or
                // a command.
                if (z_n.prog_left_b("|"))
                {
                    sw_or = 2;
                }
                else
                {
                    sw_or = 0;
                }

                // Skipping the spaces matters because the next stage matches keywords and prefixes
                // at the cursor exactly.
                while (z_n.prog_n.i < z_n.length(z_n.prog_s_n.s))
                {
                    if (z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i) != ' ')
                    {
                        break;
                    }

                    z_n.prog_n.i += 1;
                }

                step = step_line;
            }
            else if (step_false >= step)
            {
                // After a false prefix, a following '|' gives the next alternative a chance. sw_or
                // becomes 1 only if no earlier alternative was true. For example, "%A+|%B+|CMD"
                // runs CMD when either A or B is "+".
                if (z_n.prog_left_b("|"))
                {
                    // sw_or already at 2 is kept, so a true alternative that came before this
                    // false one still carries the line.
                    if (sw_or == 0)
                    {
                        sw_or = 1;
                    }

                    while (z_n.prog_n.i < z_n.length(z_n.prog_s_n.s))
                    {
                        if (z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i) != ' ')
                        {
                            break;
                        }

                        z_n.prog_n.i += 1;
                    }

                    step = step_line;
                }
                else if (sw_or == 2)
                {
                    // A false alternative that ends the chain after an earlier true one does not
                    // drop the line. The remainder is processed with sw_or cleared.
                    sw_or = 0;
                    step = step_line;
                }
                else
                {
                    step = step_next;
                }
            }
            else
            {
                // The command stage, entered when no prefix applies to the text at the cursor.
                if (step_command >= step)
                {
                    // In MENU mode, these bare keywords open fixed sections in data_a or etc_a.
                    // Following '=' lines and CHECK-style commands then write into those sections.
                    if (z_n.equal_b(z_n.main_program_s, "MENU") && !z_n.equal_b(program_s, ""))
                    {
                        if (z_n.prog_left_b("START"))
                        {
                            sw_data = SW_START;
                            w_data_n = section_data_n = (ii_data_l)z_n.get_n(data_a, START);
                            step = step_next;
                            continue;
                        }

                        if (z_n.prog_left_b("STOP_BEFORE"))
                        {
                            sw_data = SW_ETC;
                            w_data_n = section_data_n = (ii_data_l)z_n.get_n(etc_a, STOP_BEFORE);
                            step = step_next;
                            continue;
                        }

                        // STOP_AFTER is tested before STOP, and BEGIN_END before BEGIN. A prefix
                        // test on the shorter keyword would otherwise claim the longer one.
                        if (z_n.prog_left_b("STOP_AFTER") || z_n.prog_left_b("STOP"))
                        {
                            sw_data = SW_ETC;
                            w_data_n = section_data_n = (ii_data_l)z_n.get_n(etc_a, STOP_AFTER);
                            step = step_next;
                            continue;
                        }

                        if (z_n.prog_left_b("BEGIN_END"))
                        {
                            sw_data = SW_BEGIN_END;
                            w_data_n = section_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
                            step = step_next;
                            continue;
                        }

                        if (z_n.prog_left_b("BEGIN"))
                        {
                            sw_data = SW_ETC;
                            w_data_n = section_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
                            step = step_next;
                            continue;
                        }

                        if (z_n.prog_left_b("END"))
                        {
                            sw_data = SW_ETC;
                            w_data_n = section_data_n = (ii_data_l)z_n.get_n(etc_a, END);
                            step = step_next;
                            continue;
                        }

                        if (z_n.prog_left_b("COLOR"))
                        {
                            sw_data = SW_ETC;
                            w_data_n = section_data_n = (ii_data_l)z_n.get_n(etc_a, COLOR);
                            step = step_next;
                            continue;
                        }
                    }

                    // Commands have the form NAME=value, and prog_word_b reads the part before
                    // '='. A line with no '=' is an error once a PROGRAM section is active. Before
                    // that it is ignored.
                    if (!z_n.prog_word_b(w_s_n, "="))
                    {
                        // cmd_s keeps the word even on failure, so step_bad_command can report it
                        // or accept an empty or NUL-led word.
                        cmd_s = w_s_n.s;
                        if (!z_n.equal_b(program_s, ""))
                        {
                            step = step_bad_command;
                            continue;
                        }

                        step = step_next;
                        continue;
                    }

                    cmd_s = w_s_n.s;
                    cmd_s = z_n.upper_s(cmd_s);
                    // JOIN_KEY adds to the key list of the join just declared. It is only valid
                    // after INNER, LEFT, RIGHT or FULL (with or without the 2 suffix), not after
                    // COMMA or with no join.
                    if (z_n.equal_b(cmd_s, "JOIN_KEY"))
                    {
                        if (z_n.equal_b(program_s, ""))
                        {
                            step = step_next;
                            continue;
                        }

                        // join_cmd_s is cleared elsewhere once join_after_v has run. Its being
                        // empty here means no join is open.
                        if (z_n.equal_b(join_cmd_s, "", "COMMA"))
                        {
                            z_n.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
                            step = step_error;
                            break;
                        }

                        join_key_s += z_n.trim_s(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i));
                        sx = z_n.split_sx(join_key_s, ',');
                        // The key columns given so far may not outnumber the index key columns
                        // collected when the join was declared. For example, three names against
                        // two index keys fails.
                        if (z_n.count(sx) > z_n.count(join_key_my_a))
                        {
                            z_n.err_s = "over (index) (" + z_n.count(sx) + ">" + z_n.count(join_key_my_a) +
                                ")";
                            step = step_error;
                            break;
                        }

                        step = step_next;
                        continue;
                    }

                    // JOIN_ON and JOIN_WHERE text builds up in join_on_s, one line per command,
                    // with newlines only between pieces.
                    if (z_n.equal_b(cmd_s, "JOIN_ON", "JOIN_WHERE"))
                    {
                        if (z_n.equal_b(program_s, ""))
                        {
                            step = step_next;
                            continue;
                        }

                        if (z_n.equal_b(join_cmd_s, "", "COMMA"))
                        {
                            z_n.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
                            step = step_error;
                            break;
                        }

                        join_on_s = join_on_s + (!z_n.equal_b(join_on_s, "") ? z_n.new_line_s() : "") +
                            z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                        step = step_next;
                        continue;
                    }

                    // Any other command ends the open join, so JOIN_KEY, JOIN_ON and JOIN_WHERE
                    // lines must come right after their join line.
                    if (!z_n.equal_b(join_cmd_s, ""))
                    {
                        join_after_v();
                    }

                    // step is set to step_command before the first switch. If it still equals
                    // step_command afterwards, that switch did not handle the command, and the
                    // second switch is tried.
                    step = step_command;
                    // The commands in this switch either work before a PROGRAM section is active
                    // (COPY, NAME, NAME2, REPEAT*, FROM, PROGRAM, MINUS, PLUS) or check program_s
                    // themselves. Inside it, break leaves only the switch; the check after it
                    // turns an error step into a loop exit.
                    switch (cmd_s)
                    {
                        // COPY replays a named range of earlier triples as if they were written at
                        // this point. Control returns to the line after the COPY once the range
                        // has been read.
                        case "COPY":
                            if (!data_set_b(name_copy_s_n, 2))
                            {
                                step = step_error;
                                break;
                            }

                            if (z_n.equal_b(name_copy_s_n.s, ""))
                            {
                                z_n.err_s = "COPY is null";
                                step = step_error;
                                break;
                            }

                            // name_a, name_start_a and name_end_a are parallel lists. Index i
                            // gives the name and the program_cnt bounds of its range.
                            i = z_n.index(name_a, name_copy_s_n.s);
                            if (i == -1)
                            {
                                // A name starting with '@' that is not yet known is loaded from
                                // the database once. It is then cached in the copy_etc lists, so
                                // later COPY lines reuse the same triples.
                                if (z_n.starts_with_b(name_copy_s_n.s, "@"))
                                {
                                    i = z_n.index(z_n.copy_etc_name_a, name_copy_s_n.s);
                                    if (i == -1)
                                    {
                                        // The query takes the ETC table rows whose ZZZZZZ_KEY1 is
                                        // ZZZZZZ_COPY, whose first 25 characters of ZZZZZZ_KEY2,
                                        // trimmed, equal the name without its '@', and whose
                                        // Z_CANCEL is blank. Quotes in the name are doubled. Rows
                                        // are ordered by the second selected column. Any non-zero
                                        // status from sql_dbo_zzzz is an error.
                                        if (z_mt_n.sql_n.sql_dbo_zzzz("SELECT '9'," + z_mt_n.db_n.substr_s
                                            + "(ZZZZZZ_KEY2" + z_mt_n.db_n.from_s + "26" + z_mt_n.db_n.for_s +
                                            "5),ZZZZZZ_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() +
                                            "_ETC_TABLE WHERE ZZZZZZ_KEY1='ZZZZZZ_COPY' AND " + (z_n.db_c != 'F' ? "R" : "") + "TRIM("
                                            + z_mt_n.db_n.substr_s + "(ZZZZZZ_KEY2" + z_mt_n.db_n.from_s + "1"
                                            + z_mt_n.db_n.for_s + "25))='" + z_n.replace_s(z_n.substring_s(
                                            name_copy_s_n.s, 1), "'", "''") + "' AND Z_CANCEL=' ' ORDER BY 2") !=
                                            0)
                                        {
                                            z_n.err_s = "bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" +
                                                z_n.substring_s(name_copy_s_n.s, 1) + ")";
                                            step = step_error;
                                            break;
                                        }

                                        // An empty result counts as an error, so COPY of an
                                        // unknown '@' name fails instead of copying nothing.
                                        if (z_n.count(z_mt_n.sql_n.sql_a) == 0)
                                        {
                                            z_n.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_n.substring_s
                                                (name_copy_s_n.s, 1) + ")";
                                            step = step_error;
                                            break;
                                        }

                                        // The loaded elements are appended to z_n.program_a after
                                        // everything already there. The start and end indexes
                                        // recorded around them mark that slice for the copy_etc
                                        // cache.
                                        z_n.add_v(z_n.copy_etc_name_a, name_copy_s_n.s);
                                        z_n.add_v(z_n.copy_etc_start_a, z_n.count(z_n.program_a));
                                        for (i = 0; i < z_n.count(z_mt_n.sql_n.sql_a); i++)
                                        {
                                            z_n.add_v(z_n.program_a, z_n.get_n(z_mt_n.sql_n.sql_a,
                                                i));
                                        }

                                        z_n.clear_v(z_mt_n.sql_n.sql_a);
                                        z_n.add_v(z_n.copy_etc_end_a, z_n.count(z_n.program_a));
                                        // i is pointed at the cache entry just added, so the lines
                                        // below register that entry whether it was cached before
                                        // or loaded now.
                                        i = z_n.count(z_n.copy_etc_end_a) - 1;
                                    }

                                    // Adding the cached range to name_a means the next COPY of the
                                    // same '@' name is found by the first lookup.
                                    z_n.add_v(name_a, z_n.get_n(z_n.copy_etc_name_a, i));
                                    z_n.add_v(name_start_a, z_n.get_n(z_n.copy_etc_start_a, i));
                                    z_n.add_v(name_end_a, z_n.get_n(z_n.copy_etc_end_a, i));
                                    i = z_n.count(name_end_a) - 1;
                                }
                                else
                                {
                                    z_n.err_s = "not found (NAME? =" + name_copy_s_n.s + ")";
                                    step = step_error;
                                    break;
                                }
                            }

                            // An end not past its start means an empty range. The COPY line is
                            // then skipped instead of jumping.
                            if ((int)z_n.get_n(name_end_a, i) <= (int)z_n.get_n(name_start_a, i))
                            {
                                step = step_next;
                                break;
                            }

                            // copy_save_a and copy_end_a act as a stack, so COPY can nest. For
                            // example, a COPY at program_cnt 30 of a range 90 to 120 pushes 33 and
                            // 120. After the line at 117, step_next reaches 120, and the read goes
                            // back to 33.
                            z_n.add_v(copy_save_a, program_cnt + 3);
                            z_n.add_v(copy_end_a, (int)z_n.get_n(name_end_a, i));
                            program_cnt = (int)z_n.get_n(name_start_a, i);
                            step = step_read;
                            break;
                        // DICTIONARY reads a name and passes it with table_a to set_dictionary. A
                        // non-zero result stops the parse.
                        case "DICTIONARY":
                            if (z_n.equal_b(program_s, ""))
                            {
                                step = step_next;
                                break;
                            }

                            if (!data_set_b(w_s_n))
                            {
                                step = step_error;
                                break;
                            }

                            if (z_mt_n.sql_n.set_dictionary(table_a, w_s_n.s, z_n.inp_out_s) != 0)
                            {
                                step = step_error;
                                break;
                            }

                            step = step_next;
                            break;
                        // FORM, FORM0 and FORM1 each add one raw layout line to form_a. The '@'
                        // runs in it are turned into fields after the script ends.
                        case "FORM0":
                        case "FORM":
                        case "FORM1":
                            if (z_n.equal_b(program_s, ""))
                            {
                                step = step_next;
                                break;
                            }

                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            // Only the first FORM0 sets form_occurs_start. The form lines from
                            // that index on form the block repeated for each record in the list
                            // layout.
                            if (z_n.equal_b(cmd_s, "FORM0") && form_occurs_start == -1)
                            {
                                form_occurs_start = z_n.count(form_a);
                            }

                            // sw_form is set so that a FORM2 line right after can extend this same
                            // layout line.
                            z_n.add_v(form_a, z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i));
                            sw_form = 1;
                            step = step_next;
                            break;
                        // FORM2 appends its text to the last form_a entry and clears sw_form. A
                        // second FORM2 in a row is therefore an error.
                        case "FORM2":
                            if (z_n.equal_b(program_s, ""))
                            {
                                step = step_next;
                                break;
                            }

                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            // sw_form is not cleared by other commands, so a FORM2 placed after
                            // unrelated lines is still accepted if the last layout command was
                            // FORM, FORM0 or FORM1.
                            if (sw_form != 1)
                            {
                                z_n.err_s = "not after (FORM0=,FORM1=)";
                                step = step_error;
                                break;
                            }

                            z_n.set_v(form_a, z_n.count(form_a) - 1, (string)z_n.get_n(form_a,
                                z_n.count(form_a) - 1) + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i));
                            sw_form = 0;
                            step = step_next;
                            break;
                        // LINE sets line_default, which caps how many times the repeated form
                        // block is drawn in the list layout. Zero means no cap.
                        case "LINE":
                            if (z_n.equal_b(program_s, ""))
                            {
                                step = step_next;
                                break;
                            }

                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            if (!data_set_b(w_s_n, 2))
                            {
                                step = step_error;
                                break;
                            }

                            // A value that to_int rejects leaves z_n.return_b false, and the parse
                            // stops.
                            line_default = z_n.to_int(w_s_n.s, '0', 0, 1);
                            if (!z_n.return_b)
                            {
                                step = step_error;
                                break;
                            }

                            step = step_next;
                            break;
                        // NAME first closes any open NAME2 and NAME ranges at the current line,
                        // then may open a new one. The range stored for a name covers the lines
                        // after its NAME line up to the next NAME. NAME2 ranges are closed first,
                        // so they can nest inside NAME ranges.
                        case "NAME":
                            if (name2_start != 0)
                            {
                                if (name2_start == program_cnt)
                                {
                                    z_n.err_s = "program is null (NAME2=" + name2_name_n.s + ")";
                                    step = step_error;
                                    break;
                                }

                                z_n.add_v(name_a, name2_name_n.s);
                                z_n.add_v(name_start_a, name2_start);
                                z_n.add_v(name_end_a, program_cnt);
                                name2_start = 0;
                            }

                            // A range is empty when its start equals program_cnt, meaning NAME
                            // came on the very next line. That is an error rather than an empty
                            // COPY source.
                            if (name_start != 0)
                            {
                                if (name_start == program_cnt)
                                {
                                    z_n.err_s = "program is null (NAME=" + name_name_n.s + ")";
                                    step = step_error;
                                    break;
                                }

                                z_n.add_v(name_a, name_name_n.s);
                                z_n.add_v(name_start_a, name_start);
                                z_n.add_v(name_end_a, program_cnt);
                                name_start = 0;
                            }

                            // A NAME with an empty value only closes ranges. It opens nothing,
                            // which gives a way to end a named range without starting another.
                            if (!data_set_b(name_name_n, 1))
                            {
                                step = step_error;
                                break;
                            }

                            // A name already in name_a is rejected, so every COPY lookup finds
                            // exactly one range.
                            if (z_n.index(name_a, name_name_n.s) != -1)
                            {
                                z_n.err_s = "same (NAME) (NAME?=" + name_name_n.s + ")";
                                step = step_error;
                                break;
                            }

                            // The new range starts at the line after this one, which is why
                            // program_cnt + 3 is used.
                            if (!z_n.equal_b(name_name_n.s, ""))
                            {
                                name_start = program_cnt + 3;
                            }

                            step = step_next;
                            break;
                        // NAME2 closes only an open NAME2 range and leaves a surrounding NAME
                        // range open.
                        case "NAME2":
                            // While a COPY is being replayed, NAME2 lines in the copied text are
                            // ignored, so replaying a range does not define its names a second
                            // time.
                            if (z_n.count(copy_save_a) > 0)
                            {
                                step = step_next;
                                break;
                            }

                            if (name2_start != 0)
                            {
                                if (name2_start == program_cnt)
                                {
                                    z_n.err_s = "program is null (NAME2=" + name2_name_n.s + ")";
                                    step = step_error;
                                    break;
                                }

                                z_n.add_v(name_a, name2_name_n.s);
                                z_n.add_v(name_start_a, name2_start);
                                z_n.add_v(name_end_a, program_cnt);
                                name2_start = 0;
                            }

                            if (!data_set_b(name2_name_n, 1))
                            {
                                step = step_error;
                                break;
                            }

                            // The new NAME2 must differ from every registered name and from the
                            // NAME range still open, since that one is not in name_a yet.
                            if (z_n.index(name_a, name2_name_n.s) != -1 || !z_n.equal_b(name2_name_n.s, "")
                                && z_n.equal_b(name_name_n.s, name2_name_n.s))
                            {
                                z_n.err_s = "find (same name) (NAME?=" + name2_name_n.s + ")";
                                step = step_error;
                                break;
                            }

                            if (!z_n.equal_b(name2_name_n.s, ""))
                            {
                                name2_start = program_cnt + 3;
                            }

                            step = step_next;
                            break;
                        // PERMISSION and JOB_PERMISSION replace the job, SQL and default
                        // permission strings once check_permission_b accepts the value. Menu and
                        // time-job scripts may not use them.
                        case "PERMISSION":
                        case "JOB_PERMISSION":
                            if (z_n.equal_b(program_s, ""))
                            {
                                step = step_next;
                                break;
                            }

                            if (z_mt_n.program_c == 'M')
                            {
                                z_n.err_s = "not use (i?_menu.txt)";
                                step = step_error;
                                break;
                            }

                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            if (!data_set_b(w_s_n, 2))
                            {
                                step = step_error;
                                break;
                            }

                            if (!z_mt_n.check_permission_b(w_s_n.s, cmd_s + "="))
                            {
                                step = step_error;
                                break;
                            }

                            job_permission_default_s = job_permission_s = sql_permission_s =
                                w_s_n.s;
                            step = step_next;
                            break;
                        // FROM names the base table as "alias, table". It must come before any
                        // TABLE or join line, because those also add to keep_alias_a and would
                        // then trigger "only one (FROM)".
                        case "FROM":
                            if (z_mt_n.program_c == 'M')
                            {
                                z_n.err_s = "not use (i?_menu.txt)";
                                step = step_error;
                                break;
                            }

                            if (z_mt_n.program_c == 'J')
                            {
                                z_n.err_s = "not use (MENU)";
                                step = step_error;
                                break;
                            }

                            // keep_alias_a being non-empty means a base table or join table has
                            // already been declared.
                            if (0 < z_n.count(keep_alias_a))
                            {
                                z_n.err_s = "only one (FROM)";
                                step = step_error;
                                break;
                            }

                            // With fewer than two comma parts, FROM is accepted but declares
                            // nothing.
                            sx = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
                            if (1 < z_n.count(sx))
                            {
                                table_alias_s = z_mt_n.alias_s(z_n.trim_s(sx[0]));
                                table_s = z_n.trim_s(sx[1]);
                                if (!set_table_b())
                                {
                                    step = step_error;
                                    break;
                                }
                            }

                            step = step_next;
                            break;
                        // PROGRAM lines split the script into sections, and program_no counts
                        // them. Only the section whose number reaches the count of
                        // z_mt_n.program_list_n.a is activated. Earlier ones are skipped, and the
                        // one after it ends the parse.
                        case "PROGRAM":
                            if (z_mt_n.program_c == 'M')
                            {
                                z_n.err_s = "not use (i?_menu.txt)";
                                step = step_error;
                                break;
                            }

                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            // For example, with two entries in the list and program_no starting at
                            // 0, the first PROGRAM line moves it to 1 and is skipped. The second
                            // moves it to 2 and activates. The third finds 2 equal to 2, sets
                            // sw_program_next and jumps to the end stage.
                            if (program_no == z_n.count(z_mt_n.program_list_n.a))
                            {
                                sw_program_next = 1;
                                step = step_end;
                                break;
                            }

                            // program_no must be incremented before the comparison, so that the
                            // line reaching the list count is the one activated and not skipped.
                            program_no++;
                            if (program_no < z_n.count(z_mt_n.program_list_n.a))
                            {
                                step = step_next;
                                break;
                            }

                            // Activating a section resets all three permission strings to the menu
                            // permission. A PERMISSION line later in the section can still narrow
                            // them.
                            job_permission_default_s = job_permission_s = sql_permission_s =
                                z_n.menu_permission_s;
                            sx = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i),
                                ',');
                            // The first comma part is the program kind. If it is empty,
                            // menu_kind_s is used. Only OUTPUT, INPUT and NOT are accepted, and
                            // the error text comes from equal_err_s.
                            program_s = z_n.upper_s(z_n.trim_s(sx[0]));
                            if (z_n.equal_b(program_s, ""))
                            {
                                program_s = z_n.menu_kind_s;
                            }

                            // Any other kind fails here, with z_n.err_s set from the last equal_b
                            // comparison.
                            if (!z_n.equal_b(program_s, "OUTPUT", "INPUT", "NOT"))
                            {
                                z_n.err_s = z_n.equal_err_s;
                                step = step_error;
                                break;
                            }

                            // INPUT programs show data_a[0] in the fixed layout, so data_start
                            // drops to 0.
                            if (z_n.equal_b(program_s, "INPUT"))
                            {
                                data_start = 0;
                            }

                            sw_data = SW_ETC;
                            w_data_n = section_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
                            sel_s = z_n.inp_out_s;
                            // Z_CANCEL_SELECT and Z_CANCEL_WHERE are set opposite to each other:
                            // "-"/"+" for OUTPUT and "+"/"-" otherwise. The SQL clause switches
                            // are all set to "+". %name prefixes in the section can test these
                            // values.
                            z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_SELECT", !z_n.equal_b(program_s,
                                "OUTPUT") ? "+" : "-");
                            z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_WHERE", !z_n.equal_b(program_s, "OUTPUT") ? "-" :
                                "+");
                            z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_SELECT", "+");
                            z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_FROM", "+");
                            z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_LEFT", "+");
                            z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_WHERE", "+");
                            z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_GROUP", "+");
                            z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_HAVING", "+");
                            z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_ORDER", "+");
                            // A second and third part give the base table alias and name, the same
                            // as a FROM line.
                            if (2 < z_n.count(sx))
                            {
                                table_alias_s = z_mt_n.alias_s(z_n.trim_s(sx[1]));
                                table_s = z_n.trim_s(sx[2]);
                                if (!set_table_b())
                                {
                                    step = step_error;
                                    break;
                                }
                            }

                            step = step_next;
                            break;
                        // A REPEAT line is both the end of the current REPEAT loop and the start
                        // of the next. If a REPEAT2 loop inside it or the REPEAT loop itself is
                        // unfinished, control jumps back to its body. Only when both are done does
                        // the line read new bounds.
                        case "REPEAT":
                            if (repeat2_cnt < repeat2_max)
                            {
                                step = step_repeat2;
                                break;
                            }

                            repeat2_start = repeat2_max = repeat2_cnt = 0;
                            if (repeat_cnt < repeat_max)
                            {
                                step = step_repeat;
                                break;
                            }

                            repeat_start = repeat_max = repeat_cnt = 0;
                            if (!repeat_set_b(i_n, j_n))
                            {
                                step = step_error;
                                break;
                            }

                            // A loop is opened only when the value set in i_n is at least the one
                            // in j_n. The first becomes repeat_max and the second the starting
                            // counter. For example, 3 and 1 run the body with ## = 1, 2 and 3, and
                            // the REPEAT line reached with the counter at 3 reads new bounds.
                            if (i_n.i >= j_n.i)
                            {
                                repeat_max = i_n.i;
                                repeat_cnt = j_n.i;
                                repeat_start = program_cnt + 3;
                            }

                            step = step_next;
                            break;
                        // REPEAT0 is the outermost loop. Before continuing its own loop or reading
                        // new bounds, it first finishes or closes any open REPEAT2 and REPEAT
                        // loops inside it.
                        case "REPEAT0":
                            if (repeat2_cnt < repeat2_max)
                            {
                                step = step_repeat2;
                                break;
                            }

                            repeat2_start = repeat2_max = repeat2_cnt = 0;
                            if (repeat_cnt < repeat_max)
                            {
                                step = step_repeat;
                                break;
                            }

                            repeat_start = repeat_max = repeat_cnt = 0;
                            if (repeat0_cnt < repeat0_max)
                            {
                                step = step_repeat0;
                                break;
                            }

                            repeat0_start = repeat0_max = repeat0_cnt = 0;
                            if (!repeat_set_b(i_n, j_n))
                            {
                                step = step_error;
                                break;
                            }

                            if (i_n.i >= j_n.i)
                            {
                                repeat0_max = i_n.i;
                                repeat0_cnt = j_n.i;
                                repeat0_start = program_cnt + 3;
                            }

                            step = step_next;
                            break;
                        // REPEAT2 is the innermost loop and closes only itself. Its counter fills
                        // $$ only while no REPEAT0 loop is running.
                        case "REPEAT2":
                            if (repeat2_cnt < repeat2_max)
                            {
                                step = step_repeat2;
                                break;
                            }

                            repeat2_start = repeat2_max = repeat2_cnt = 0;
                            if (!repeat_set_b(i_n, j_n))
                            {
                                step = step_error;
                                break;
                            }

                            if (i_n.i >= j_n.i)
                            {
                                repeat2_max = i_n.i;
                                repeat2_cnt = j_n.i;
                                repeat2_start = program_cnt + 3;
                            }

                            step = step_next;
                            break;
                        // TABLE declares an extra table. The other keywords also start a join
                        // whose JOIN_KEY and JOIN_ON lines may follow. The value is "alias,
                        // table[, other alias[, index]]".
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
                            if (z_n.equal_b(program_s, ""))
                            {
                                step = step_next;
                                break;
                            }

                            // A join needs a base table alias, from FROM or PROGRAM, to join to.
                            if (!z_n.equal_b(cmd_s, "TABLE"))
                            {
                                join_cmd_s = cmd_s;
                                if (z_n.equal_b(table_alias_s, ""))
                                {
                                    z_n.err_s = "not after(PROGRAM=...TABLE)";
                                    step = step_error;
                                    break;
                                }
                            }

                            // At least an alias and a table are required. Parts 2 and 3 are
                            // optional.
                            sx = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
                            if (2 > z_n.count(sx))
                            {
                                z_n.err_s = "not found (,)";
                                step = step_error;
                                break;
                            }

                            w_s_n.s = z_mt_n.alias_s(z_n.trim_s(sx[0]));
                            // Aliases starting with "S" are refused.
                            if (z_n.starts_with_b(w_s_n.s, "S"))
                            {
                                z_n.err_s = "bad (alias name S..) (" + w_s_n.s + ") ";
                                step = step_error;
                                break;
                            }

                            // The break inside this loop leaves only the for loop. The step check
                            // after it carries the error out of the switch.
                            for (i = 0; i < z_n.count(keep_alias_a); i++)
                            {
                                if (z_n.equal_b(w_s_n.s, (string)z_n.get_n(keep_alias_a, i)))
                                {
                                    z_n.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
                                    step = step_error;
                                    break;
                                }
                            }

                            if (step_error == step)
                            {
                                break;
                            }

                            // The table is registered under "&alias". Later field definitions can
                            // then refer to "&alias.TABLE", as the dictionary check near the end
                            // does.
                            z_n.add_v(keep_alias_a, w_s_n.s);
                            z_n.add_v(keep_table_a, z_n.trim_s(sx[1]));
                            if (z_mt_n.sql_n.set_table(table_a, "&" + w_s_n.s, z_mt_n.edit_s(z_n.trim_s(
                                sx[1])), z_n.inp_out_s, 0) != 0)
                            {
                                step = step_error;
                                break;
                            }

                            // For a join, the alias must also be new among the join aliases. The
                            // table joined to defaults to the first join alias in the list, which
                            // is this alias itself on the first join. An explicit name must
                            // already be in the list.
                            if (!z_n.equal_b(join_cmd_s, ""))
                            {
                                for (i = 0; i < z_n.count(join_alias_my_a); i++)
                                {
                                    if (z_n.equal_b(w_s_n.s, (string)z_n.get_n(join_alias_my_a, i)))
                                    {
                                        z_n.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
                                        step = step_error;
                                        break;
                                    }
                                }

                                if (step_error == step)
                                {
                                    break;
                                }

                                z_n.add_v(join_alias_my_a, w_s_n.s);
                                join_table_s = z_n.trim_s(sx[1]);
                                // With only two parts, sx has no element 2, so the count is
                                // checked first and an empty name falls back to the default.
                                w_s_n.s = 2 >= z_n.count(sx) ? "" : z_mt_n.alias_s(z_n.trim_s(sx[2]));
                                if (z_n.equal_b(w_s_n.s, ""))
                                {
                                    w_s_n.s = (string)z_n.get_n(join_alias_my_a, 0);
                                }
                                else
                                {
                                    for (i = 0; i < z_n.count(join_alias_my_a); i++)
                                    {
                                        if (z_n.equal_b(w_s_n.s, (string)z_n.get_n(join_alias_my_a, i)))
                                        {
                                            break;
                                        }
                                    }

                                    if (i == z_n.count(join_alias_my_a))
                                    {
                                        z_n.err_s = "not found (alias name) (&" + w_s_n.s + ") ";
                                        step = step_error;
                                        break;
                                    }
                                }

                                z_n.add_v(join_alias_other_a, w_s_n.s);
                                // The index part defaults to "0". A "*" or a COMMA join skips the
                                // key lookup. Otherwise it must be a whole number from 0 to 9.
                                w_s_n.s = 3 >= z_n.count(sx) ? "0" : z_n.trim_s(sx[3]);
                                if (!z_n.equal_b(w_s_n.s, "*") && !z_n.equal_b(join_cmd_s, "COMMA"))
                                {
                                    if (z_n.equal_b(w_s_n.s, ""))
                                    {
                                        w_s_n.s = "0";
                                    }

                                    i = z_n.to_int(w_s_n.s, '+', 0, 0);
                                    if (!z_n.return_b)
                                    {
                                        z_n.err_s = "bad (index not plus) index(" + w_s_n.s + ")";
                                        step = step_error;
                                        break;
                                    }

                                    // Index numbers above 9 are refused before
                                    // z_mt_n.sql_n.index_a is searched.
                                    if (9 < i)
                                    {
                                        z_n.err_s = "over (index) (" + w_s_n.s + ">9)";
                                        step = step_error;
                                        break;
                                    }

                                    // index_a is read in groups of three. Each group whose first
                                    // element equals the index number gives its third element as a
                                    // key column for both sides of the join.
                                    for (i = 0; i < z_n.count(z_mt_n.sql_n.index_a); i += 3)
                                    {
                                        if (z_n.equal_b(w_s_n.s, (string)z_n.get_n(z_mt_n.sql_n.index_a,
                                            i)))
                                        {
                                            z_n.add_v(join_key_my_a, z_n.get_n(z_mt_n.sql_n.index_a, i + 2));
                                            z_n.add_v(join_key_othor_a, z_n.get_n(z_mt_n.sql_n.index_a, i + 2));
                                        }
                                    }

                                    // join_key_my_a is never cleared in this method. This check
                                    // fails only when no key has been collected at all, counting
                                    // earlier joins too.
                                    if (z_n.count(join_key_my_a) == 0)
                                    {
                                        z_n.err_s = "not found (index) (" + w_s_n.s + ")";
                                        step = step_error;
                                        break;
                                    }
                                }
                            }

                            step = step_next;
                            break;
                        // MINUS=%name sets switch name to "-", so prefixes "%name-" become true
                        // and "%name+" false. The value must start with '%' and have at least one
                        // character after it.
                        case "MINUS":
                            if (!data_set_b(w_s_n, 2))
                            {
                                step = step_error;
                                break;
                            }

                            z_mt_n.space_cut_v(w_s_n);
                            if (z_n.length(w_s_n.s) < 2 || z_n.get_c(w_s_n.s, 0) != '%')
                            {
                                step = step_error;
                                break;
                            }

                            z_mt_n.set_name_data_b(z_n.sw_a, z_n.substring_s(w_s_n.s, 1), "-");
                            step = step_next;
                            break;
                        // PLUS=%name sets the switch to "+", with the same format rules as MINUS.
                        case "PLUS":
                            if (!data_set_b(w_s_n, 2))
                            {
                                step = step_error;
                                break;
                            }

                            z_mt_n.space_cut_v(w_s_n);
                            if (z_n.length(w_s_n.s) < 2 || z_n.get_c(w_s_n.s, 0) != '%')
                            {
                                step = step_error;
                                break;
                            }

                            z_mt_n.set_name_data_b(z_n.sw_a, z_n.substring_s(w_s_n.s, 1), "+");
                            step = step_next;
                            break;
                    }

                    // Any failure from the first switch ends the loop here, since a break inside
                    // the switch only left the switch.
                    if (step_error <= step)
                    {
                        break;
                    }

                    // A changed step means the first switch handled the command. The loop resumes
                    // at the chosen stage.
                    if (step_command != step)
                    {
                        continue;
                    }

                    // Commands in the second switch need an active PROGRAM section. Without one,
                    // they are skipped silently.
                    if (z_n.equal_b(program_s, ""))
                    {
                        step = step_next;
                        continue;
                    }

                    // This switch holds the section commands. DATA, SET and WORK fall straight
                    // into field parsing with step_data, in this same pass. A command matched by
                    // neither switch keeps step_command and falls into step_bad_command below.
                    switch (cmd_s)
                    {
                        // WORK adds a field to work_a. It does not change section_data_n, so
                        // CHECK-style lines after it still go to the enclosing DATA or SET
                        // section. The saved sw_data is restored when the definition ends.
                        case "WORK":
                            sw_data_save = sw_data;
                            sw_data = SW_WORK;
                            z_n.add_v(work_a, w_data_n = new ii_data_l(z_n));
                            step = step_data;
                            break;
                        // CHECK and CHECK1 text goes to the current section. In OUTPUT programs it
                        // is kept only for SET sections. Setting it clears check2_s, so one
                        // section holds either CHECK or CHECK2 text, whichever came last.
                        case "CHECK":
                        case "CHECK1":
                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            if (!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK))
                            {
                                z_n.err_s = "not after (DATA=,SET=)";
                                step = step_error;
                                break;
                            }

                            // The first CHECK in a section empties any earlier check_s, and later
                            // CHECK lines append without separators.
                            if (sw_check == 0)
                            {
                                sw_check = 1;
                                section_data_n.check_s = "";
                            }

                            // In OUTPUT programs, DATA and WORK check text is dropped here,
                            // although the flag above has already cleared check_s.
                            if (!z_n.equal_b(program_s, "OUTPUT") || SW_SET == sw_data)
                            {
                                section_data_n.check_s += z_n.substring_s(z_n.prog_s_n.s,
                                    z_n.prog_n.i);
                                section_data_n.check2_s = "";
                            }

                            step = step_next;
                            break;
                        // CHECK2 builds up the second check form and clears check_s. The two kinds
                        // exclude each other in the same way.
                        case "CHECK2":
                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            if (!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK))
                            {
                                z_n.err_s = "not after (DATA=,SET=)";
                                step = step_error;
                                break;
                            }

                            if (sw_check2 == 0)
                            {
                                sw_check2 = 1;
                                section_data_n.check2_s = "";
                            }

                            if (!z_n.equal_b(program_s, "OUTPUT") || SW_SET == sw_data)
                            {
                                // Pieces are joined with one space unless the new piece starts
                                // with ',' or nothing is stored yet. For example, "A", then "B",
                                // then ",C" gives "A B,C".
                                section_data_n.check2_s +=
                                    (!z_n.starts_with_b(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ",") &&
                                    !z_n.equal_b(section_data_n.check2_s, "") ? " " : "") +
                                    z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                                section_data_n.check_s = "";
                            }

                            step = step_next;
                            break;
                        // CLICK text builds up on the current section without separators.
                        case "CLICK":
                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            if (!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK))
                            {
                                z_n.err_s = "not after (DATA=,SET=)";
                                step = step_error;
                                break;
                            }

                            section_data_n.click_s += z_n.substring_s(z_n.prog_s_n.s,
                                z_n.prog_n.i);
                            step = step_next;
                            break;
                        // DATA opens a new data_a entry, which becomes both the field being
                        // defined and the section that following CHECK, TITLE and '=' lines write
                        // to.
                        case "DATA":
                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            sw_data = SW_DATA;
                            z_n.add_v(data_a, w_data_n = section_data_n =
                                new ii_data_l(z_n));
                            step = step_data;
                            break;
                        // INPUT text builds up on the current section without separators.
                        case "INPUT":
                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            if (!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK))
                            {
                                z_n.err_s = "not after (DATA=,SET=)";
                                step = step_error;
                                break;
                            }

                            section_data_n.input_s += z_n.substring_s(z_n.prog_s_n.s,
                                z_n.prog_n.i);
                            step = step_next;
                            break;
                        // SET opens a new set_a entry the same way DATA does for data_a. Entries
                        // from index 1 on are laid out as labelled fields at the end.
                        case "SET":
                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            sw_data = SW_SET;
                            z_n.add_v(set_a, w_data_n = section_data_n =
                                new ii_data_l(z_n));
                            step = step_data;
                            break;
                        // SQL adds its line to sql_s and makes the SQL entry of etc_a the open
                        // section, so following '=' lines extend it.
                        case "SQL":
                            if (z_mt_n.program_c == 'M')
                            {
                                z_n.err_s = "not use (i?_menu.txt)";
                                step = step_error;
                                break;
                            }

                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            sql_s = sql_s + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i)
                                + z_n.new_line_s();
                            sw_data = SW_ETC;
                            w_data_n = section_data_n = (ii_data_l)z_n.get_n(etc_a, SQL);
                            step = step_next;
                            break;
                        // SQL_SELECT lines build up in sql_select_s, with newlines only between
                        // pieces.
                        case "SQL_SELECT":
                            if (z_mt_n.program_c == 'M')
                            {
                                z_n.err_s = "not use (i?_menu.txt)";
                                step = step_error;
                                break;
                            }

                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            sql_select_s = sql_select_s + (!z_n.equal_b(sql_select_s, "")
                                ? z_n.new_line_s() : "") + z_n.substring_s(z_n.prog_s_n.s,
                                z_n.prog_n.i);
                            step = step_next;
                            break;
                        // CONTROL takes a comma list of option names, ignoring case, up to a tab.
                        // Each name must be in CONTROL_SX, and its slot in CONTROL_IX is set to 1.
                        case "CONTROL":
                            z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
                            z_n.prog_word_b(w_s_n, "\t");
                            sx = z_n.split_sx(z_n.upper_s(w_s_n.s), ',');
                            for (i = 0; z_n.count(sx) > i; i++)
                            {
                                if (z_n.equal_b(z_n.trim_s(sx[i]), ""))
                                {
                                    continue;
                                }

                                // An unknown option stops the parse. The break leaves only the for
                                // loop, and the check after it carries the error out.
                                if ((j = z_n.index(CONTROL_SX, z_n.trim_s(sx[i]))) == -1)
                                {
                                    z_n.err_s = "bad (control) (" + z_n.trim_s(sx[i]) + ")";
                                    step = step_error;
                                    break;
                                }

                                // CONTROL_IX is read later for C_SAME, C_HIGH, C_0, C_2, C_3 and
                                // C_MAX. Setting a slot to 1 here turns that behaviour on for the
                                // rest of the parse.
                                CONTROL_IX[j] = 1;
                                // The SQL target options also need menu_check_b approval. They
                                // choose sel_s ("DBO", "OUT" or "LOGIN") or set sel_test_s, and
                                // the last one listed wins.
                                if (z_n.equal_b(j, C_SQL_DBO, C_SQL_D, C_SQL_OUT, C_SQL_O,
                                    C_SQL_LOGIN, C_SQL_TEST))
                                {
                                    if (!z_mt_n.menu_check_b("CONTROL=" + z_n.trim_s(sx[
                                        i])))
                                    {
                                        step = step_error;
                                        break;
                                    }

                                    if (z_n.equal_b(j, C_SQL_DBO, C_SQL_D))
                                    {
                                        sel_s = "DBO";
                                        continue;
                                    }

                                    if (z_n.equal_b(j, C_SQL_OUT, C_SQL_O))
                                    {
                                        sel_s = "OUT";
                                        continue;
                                    }

                                    if (j == C_SQL_LOGIN)
                                    {
                                        sel_s = "LOGIN";
                                        continue;
                                    }

                                    if (j == C_SQL_TEST)
                                    {
                                        sel_test_s = "TEST";
                                        continue;
                                    }
                                }
                            }

                            // Any error from the option loop ends the command here, before
                            // step_next.
                            if (step_error == step)
                            {
                                break;
                            }

                            step = step_next;
                            break;
                        // MESSAGE text replaces the section's message on first use and is appended
                        // after that.
                        case "MESSAGE":
                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            if (!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK))
                            {
                                z_n.err_s = "not after (DATA=,SET=)";
                                step = step_error;
                                break;
                            }

                            if (sw_message == 0)
                            {
                                sw_message = 1;
                                section_data_n.message_s = "";
                            }

                            section_data_n.message_s += z_n.substring_s(z_n.prog_s_n.s,
                                z_n.prog_n.i);
                            step = step_next;
                            break;
                        // TITLE text builds up in the same way. After each piece, the whole title
                        // is passed through edit_b again, and the result replaces it.
                        case "TITLE":
                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            if (!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK))
                            {
                                z_n.err_s = "not after (DATA=,SET=)";
                                step = step_error;
                                break;
                            }

                            if (sw_title == 0)
                            {
                                sw_title = 1;
                                section_data_n.title_s = "";
                            }

                            section_data_n.title_s += z_n.substring_s(z_n.prog_s_n.s,
                                z_n.prog_n.i);
                            // edit_b writes into a separate holder, because the title field cannot
                            // be passed as the holder itself.
                            ii_zz_l title_n = new ii_zz_l();
                            title_n.s = section_data_n.title_s;
                            z_mt_n.edit_b(title_n, section_data_n.title_s);
                            section_data_n.title_s = title_n.s;
                            step = step_next;
                            break;
                        // SELECT is allowed only in DATA and SET sections, not WORK. Its lines
                        // build up with newlines between them.
                        case "SELECT":
                            if (z_mt_n.program_c == 'T')
                            {
                                z_n.err_s = "not use (time-job)";
                                step = step_error;
                                break;
                            }

                            if (!z_n.equal_b(sw_data, SW_DATA, SW_SET))
                            {
                                z_n.err_s = "not after (DATA=,SET=)";
                                step = step_error;
                                break;
                            }

                            section_data_n.select_s = section_data_n.select_s +
                                (!z_n.equal_b(section_data_n.select_s, "") ? z_n.new_line_s() : "")
                                + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                            step = step_next;
                            break;
                    }

                    // A step below step_command would mean going back to an earlier stage.
                    // Otherwise the pass falls through to the stages below in the same iteration.
                    if (step_command > step)
                    {
                        continue;
                    }

                    if (step_error <= step)
                    {
                        break;
                    }
                }

                // Reached for a word with no '=' in an active section, or an unknown command. An
                // empty word, or one starting with a NUL character, is skipped instead of
                // reported.
                if (step_bad_command >= step)
                {
                    if (z_n.equal_b(cmd_s, "") || 0 < z_n.length(cmd_s) && z_n.get_c(cmd_s,
                        0) == 0)
                    {
                        step = step_next;
                        continue;
                    }

                    z_n.err_s = "bad (command) (" + cmd_s + ")";
                    step = step_error;
                    break;
                }

                // Field definition stage for DATA, SET and WORK. The value is "{mark, alias,
                // filler, color} NAME {length1, length2, type1, type2}
                // {check}{check2}{message}{dictionary}... {{section}} title", with the first brace
                // group optional.
                if (step_data >= step)
                {
                    // In MENU mode, each DATA or SET starts with fresh CHECK/CHECK2/TITLE/MESSAGE
                    // flags. A WORK inside a section keeps them.
                    if (z_n.equal_b(z_n.main_program_s, "MENU") && !z_n.equal_b(cmd_s,
                        "WORK"))
                    {
                        sw_check = sw_check2 = sw_title = sw_message = 0;
                    }

                    z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
                    // Without a leading '{', an empty list stands in for the attribute group, and
                    // the name is read next.
                    if (!z_n.prog_left_b("{"))
                    {
                        sx = z_n.split_sx("", ',');
                        step = step_mark;
                        continue;
                    }

                    // prog_word_b fails when no '}' closes the group. That ends the parse with
                    // whatever message it left.
                    if (!z_n.prog_word_b(w_s_n, "}"))
                    {
                        step = step_error;
                        break;
                    }

                    if (!z_mt_n.edit_b(w_s_n, w_s_n.s))
                    {
                        step = step_error;
                        break;
                    }

                    // sx holds up to four attribute parts: mark letters, alias, filler and color.
                    // Missing trailing parts are simply not applied.
                    sx = z_n.split_sx(w_s_n.s, ',');
                }

                // The mark part is uppercased with spaces removed, then read one character at a
                // time. Each category may be given only once, and a repeated or unknown character
                // jumps to step_bad_mark.
                if (step_mark >= step)
                {
                    // Letters are uppercased first, so lowercase marks such as "k" are accepted.
                    w_s_n.s = z_n.replace_s(z_n.upper_s(z_n.trim_s(sx[0])), " ", "");
                    if (!z_n.equal_b(z_n.trim_s(sx[0]), ""))
                    {
                        for (i = 0; z_n.length(w_s_n.s) > i; i++)
                        {
                            // 'K' or '*' sets mark1_c. 'K' later marks the field as a key.
                            if (z_n.equal_b(z_n.get_c(w_s_n.s, i), 'K', '*'))
                            {
                                if (w_data_n.mark1_c == ' ')
                                {
                                    w_data_n.mark1_c = z_n.get_c(w_s_n.s, i);
                                }
                                else
                                {
                                    step = step_bad_mark;
                                    break;
                                }
                            }
                            else if (z_n.equal_b(z_n.get_c(w_s_n.s, i), 'O', 'N', '/', '!', '#'))
                            {
                                // 'O', 'N', '/', '!' or '#' set mark2_c. 'O' also applies color
                                // "L". 'N' fields get no form placeholder and are skipped by the
                                // SET layout.
                                if (w_data_n.mark2_c == ' ')
                                {
                                    w_data_n.mark2_c = z_n.get_c(w_s_n.s, i);
                                    if (z_n.get_c(w_s_n.s, i) == 'O')
                                    {
                                        w_data_n.org_color_v("L", z_n);
                                    }
                                }
                                else
                                {
                                    step = step_bad_mark;
                                    break;
                                }
                            }
                            else if (z_n.get_c(w_s_n.s, i) == '=')
                            {
                                // '=' may follow nothing, '<' or '>', so mark3_s can be "=", "<="
                                // or ">=".
                                if (z_n.equal_b(w_data_n.mark3_s, "", "<", ">"))
                                {
                                    w_data_n.mark3_s += z_n.get_c(w_s_n.s, i);
                                }
                                else
                                {
                                    step = step_bad_mark;
                                    break;
                                }
                            }
                            else if (z_n.get_c(w_s_n.s, i) == '>')
                            {
                                // '>' may stand alone or follow '<', giving ">" or "<>".
                                if (z_n.equal_b(w_data_n.mark3_s, "", "<"))
                                {
                                    w_data_n.mark3_s += z_n.get_c(w_s_n.s, i);
                                }
                                else
                                {
                                    step = step_bad_mark;
                                    break;
                                }
                            }
                            else if (z_n.equal_b(z_n.get_c(w_s_n.s, i), '<', 'L', 'I', 'E', 'A', 'C', 'D'))
                            {
                                // These single-character comparisons and letters need mark3_s to
                                // be empty. "<" can still be extended by a later '=' or '>'.
                                if (z_n.equal_b(w_data_n.mark3_s, ""))
                                {
                                    w_data_n.mark3_s += z_n.get_c(w_s_n.s, i);
                                }
                                else
                                {
                                    step = step_bad_mark;
                                    break;
                                }
                            }
                            else if (z_n.get_c(w_s_n.s, i) == 'G')
                            {
                                // 'G' sets mark4_s, once only.
                                if (z_n.equal_b(w_data_n.mark4_s, ""))
                                {
                                    w_data_n.mark4_s += z_n.get_c(w_s_n.s, i);
                                }
                                else
                                {
                                    step = step_bad_mark;
                                    break;
                                }
                            }
                            else if ('1' <= z_n.get_c(w_s_n.s, i) && '9' >= z_n.get_c(w_s_n.s, i))
                            {
                                // A digit from 1 to 9 sets mark5, which is added to length1 below.
                                // For example, "K<=3" gives mark1 'K', mark3 "<=" and mark5 3.
                                if (w_data_n.mark5 == 0)
                                {
                                    w_data_n.mark5 = z_n.to_int(z_n.get_c(w_s_n.s, i));
                                }
                                else
                                {
                                    step = step_bad_mark;
                                    break;
                                }
                            }
                            else
                            {
                                step = step_bad_mark;
                                break;
                            }
                        }
                    }

                    // A bad mark leaves the loop at once, with i still pointing at the offending
                    // character for the message after the loop.
                    if (step_bad_mark == step)
                    {
                        break;
                    }

                    // In MENU DATA sections, the last key field whose mark3 is not C, or any field
                    // marked A or D, becomes order_count.
                    if (z_n.equal_b(z_n.main_program_s, "MENU") && SW_DATA == sw_data)
                    {
                        if (w_data_n.mark1_c == 'K' && !z_n.equal_b(w_data_n.mark3_s, "C")
                            || z_n.equal_b(w_data_n.mark3_s, "A", "D"))
                        {
                            order_count = z_n.count(data_a) - 1;
                        }
                    }

                    if (1 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[1]), ""))
                    {
                        w_data_n.alias_s = z_n.trim_s(sx[1]);
                    }

                    // The filler is the number of extra columns left after the field in the SET
                    // layout. A value that to_int rejects gives the "not numeric or < 1" message.
                    if (2 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[2]), ""))
                    {
                        w_data_n.filler = z_n.to_int(z_n.trim_s(sx[2]), '+', 0, 1);
                        if (!z_n.return_b)
                        {
                            step = step_bad_filler;
                            break;
                        }
                    }

                    // The fourth part is a color name passed to org_color_v. It is applied after
                    // any 'O' mark color, so it takes precedence.
                    if (3 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[3]), ""))
                    {
                        w_data_n.org_color_v(z_n.trim_s(sx[3]), z_n);
                    }

                    // The name runs up to the next '{'. With no '{' left, the rest of the line
                    // becomes the name, and the cursor moves to the end.
                    if (!z_n.prog_word_b(w_s_n, "{") && z_n.length(z_n.prog_s_n.s) > z_n.prog_n.i)
                    {
                        w_s_n.s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                        z_n.prog_n.i = z_n.length(z_n.prog_s_n.s);
                    }

                    w_s_n.s = z_n.upper_s(w_s_n.s);
                    int not_first = 0;
                    // A name may not start with a digit or contain '-' anywhere. For example,
                    // "1QTY" fails at position 1, and "QTY-2" fails at position 4.
                    for (int char_i = 0; char_i < z_n.length(w_s_n.s); char_i++)
                    {
                        if (not_first == 0 && '0' <= z_n.get_c(w_s_n.s, char_i) && '9' >= z_n.get_c(
                            w_s_n.s, char_i)
                            || z_n.get_c(w_s_n.s, char_i) == '-')
                        {
                            z_n.err_s = "bad (data name) [" + (char_i + 1) + "]='" + z_n.get_c(
                                w_s_n.s, char_i) + "'";
                            step = step_error;
                            break;
                        }

                        not_first = 1;
                    }

                    if (step_error == step)
                    {
                        break;
                    }

                    // These leading characters are refused in names. '$' is handled separately
                    // below.
                    if (z_n.starts_with_b(w_s_n.s, "_") || z_n.starts_with_b(w_s_n.s, "#")
                        || z_n.starts_with_b(w_s_n.s, "&") || z_n.starts_with_b(w_s_n.s,
                        "@") || z_n.starts_with_b(w_s_n.s, "!") || z_n.starts_with_b(
                        w_s_n.s, "^"))
                    {
                        z_n.err_s = "bad (data name _..,#..,&..,@..,!..,^..) (" + w_s_n.s +
                            ") ";
                        step = step_error;
                        break;
                    }

                    // "$NAME" reuses an existing field of the same name through
                    // set_old_data_data_b, taking its value and type. It also adds
                    // "SET{NAME=$NAME};" to the BEGIN section so the value is filled in when that
                    // section runs.
                    if (z_n.starts_with_b(w_s_n.s, "$"))
                    {
                        w_s_n.s = z_n.trim_s(z_n.substring_s(w_s_n.s, 1));
                        // For DATA, the $ form is allowed only in NOT programs. For SET and WORK,
                        // it is always allowed.
                        if (z_n.equal_b(program_s, "NOT") && z_n.equal_b(cmd_s, "DATA") || !z_n.equal_b(cmd_s, "DATA"))
                        {
                            bool found_b = set_old_data_data_b(w_s_n.s);
                            w_data_n.data_s = set_data_data_s;
                            type_n.c = set_data_type_c;
                            if (!found_b)
                            {
                                step = step_bad_name;
                                break;
                            }

                            ((ii_data_l)z_n.get_n(etc_a, BEGIN)).section1_s += "SET{" + w_s_n.s + "=$" + w_s_n.s + "};";
                        }
                        else
                        {
                            step = step_bad_name;
                            break;
                        }
                    }

                    // After stripping '$', the name must not be empty.
                    if (z_n.equal_b(w_s_n.s, ""))
                    {
                        z_n.err_s = "data name is null";
                        step = step_error;
                        break;
                    }

                    // find_name_b catches a name already defined in this program, so every field
                    // name is unique.
                    if (find_name_b(w_s_n.s))
                    {
                        z_n.err_s = "same (data name) \"" + w_s_n.s + "\"";
                        step = step_error;
                        break;
                    }

                    // name_dot_s is the display form of the name, used for the default title and
                    // the key and data name lists.
                    w_data_n.name_s = w_s_n.s;
                    name_dot_s = z_n.dot_string_s(w_data_n.name_s);
                    // If the name starts with the job permission, the prefix is dropped from the
                    // default title, along with one '_' right after it. For example, with job
                    // permission "ABCD", "ABCD_QTY" and "ABCDQTY" both get the title "QTY". With
                    // permission + part_s in front, the cut moves two characters further.
                    if (z_n.length(name_dot_s) > 3 && z_n.starts_with_b(name_dot_s, job_permission_s))
                    {
                        i = z_n.index(name_dot_s, '_');
                        if (z_n.length(name_dot_s) > 5 && z_n.starts_with_b(name_dot_s, job_permission_s + z_n.part_s))
                        {
                            if (i == 6)
                            {
                                i = 7;
                            }
                            else
                            {
                                i = 6;
                            }
                        }
                        else if (i == 4)
                        {
                            i = 5;
                        }
                        else
                        {
                            i = 4;
                        }

                        w_data_n.title_s = z_n.substring_s(name_dot_s, i);
                    }
                    else
                    {
                        w_data_n.title_s = name_dot_s;
                    }

                    // The second brace group holds the size and type, and it is required.
                    if (!z_n.prog_word_b(w_s_n, "}"))
                    {
                        step = step_error;
                        break;
                    }

                    if (!z_mt_n.edit_b(w_s_n, w_s_n.s))
                    {
                        step = step_error;
                        break;
                    }

                    sx = z_n.split_sx(w_s_n.s, ',');
                    // A part starting with '$' is replaced by the value get_data_b finds for it,
                    // so sizes can come from other fields. A lookup that fails ends the parse.
                    for (i = 0; z_n.count(sx) > i; i++)
                    {
                        w_s_n.s = z_n.trim_s(sx[i]);
                        if (!z_n.equal_b(w_s_n.s, "") && z_n.get_c(w_s_n.s, 0) == '$')
                        {
                            ii_zz_l data_n = new ii_zz_l();
                            bool get_b = get_data_b(data_n, dummy_n, w_s_n.s);
                            sx[i] = data_n.s;
                            if (!get_b)
                            {
                                step = step_error;
                                break;
                            }
                        }
                    }

                    if (step_error == step)
                    {
                        break;
                    }

                    // length1 is the number of digits or characters, length2 the number of
                    // decimals, type1 the kind and type2 the display style. Only length1 is
                    // required.
                    w_data_n.length1 = z_n.to_int(z_n.trim_s(sx[0]), '+', 0, 1);
                    if (!z_n.return_b)
                    {
                        step = step_error;
                        break;
                    }

                    if (1 < z_n.count(sx))
                    {
                        w_data_n.length2 = z_n.to_int(z_n.trim_s(sx[1]), '+', 0, 1);
                        if (!z_n.return_b)
                        {
                            step = step_error;
                            break;
                        }
                    }

                    // An empty type part becomes a single space. A type longer than one character
                    // may not contain any of the single-character kinds +, -, D, F, T or E.
                    if (2 < z_n.count(sx))
                    {
                        w_data_n.type1_s = !z_n.equal_b(z_n.trim_s(sx[2]), "") ? z_n.trim_s(
                            sx[2]) : " ";
                        if (1 < z_n.length(w_data_n.type1_s))
                        {
                            if (z_n.index(w_data_n.type1_s, '+') != -1)
                            {
                                step = step_bad_type1;
                                break;
                            }

                            if (z_n.index(w_data_n.type1_s, '-') != -1)
                            {
                                step = step_bad_type1;
                                break;
                            }

                            if (z_n.index(w_data_n.type1_s, 'D') != -1)
                            {
                                step = step_bad_type1;
                                break;
                            }

                            if (z_n.index(w_data_n.type1_s, 'F') != -1)
                            {
                                step = step_bad_type1;
                                break;
                            }

                            if (z_n.index(w_data_n.type1_s, 'T') != -1)
                            {
                                step = step_bad_type1;
                                break;
                            }

                            if (z_n.index(w_data_n.type1_s, 'E') != -1)
                            {
                                step = step_bad_type1;
                                break;
                            }
                        }
                    }

                    // Numeric types '+' and '-' accept only the styles C, Z and E. Other types
                    // accept I, L, K, X, *, # and R. Anything else fails with step_bad_type2.
                    if (3 < z_n.count(sx))
                    {
                        w_s_n.s = z_n.trim_s(sx[3]);
                        if (!z_n.equal_b(w_s_n.s, ""))
                        {
                            if (z_n.equal_b(w_data_n.type1_s, "+", "-"))
                            {
                                if (z_n.equal_b(w_s_n.s, "C", "Z", "E"))
                                {
                                    w_data_n.type2_c = z_n.get_c(w_s_n.s, 0);
                                }
                                else
                                {
                                    step = step_bad_type2;
                                    break;
                                }
                            }
                            else if (z_n.equal_b(w_s_n.s, "I", "L", "K", "X", "*", "#", "R"))
                            {
                                w_data_n.type2_c = z_n.get_c(w_s_n.s, 0);
                            }
                            else
                            {
                                step = step_bad_type2;
                                break;
                            }
                        }
                    }

                    // The mark digit widens the field. length0, the display width, starts from the
                    // result.
                    w_data_n.length1 += w_data_n.mark5;
                    w_data_n.length0 = w_data_n.length1;
                    // A zero length skips all width adjustments. It is filled in later from a form
                    // placeholder or the SET layout.
                    if (w_data_n.length0 == 0)
                    {
                        step = step_check;
                        continue;
                    }

                    // The display width is capped at 80 unless the field is marked 'N'. For
                    // example, length1 200 shows 80 columns.
                    if (w_data_n.mark2_c != 'N' && 80 < w_data_n.length1)
                    {
                        w_data_n.length0 = 80;
                    }

                    // Numeric width adds 1 for a '-' sign and 1 for a decimal point. It adds one
                    // separator per three integer digits after the first, unless the style is C or
                    // E, and 1 more when every digit is a decimal. For example, '+' with length1 7
                    // and length2 2 gives 7 + 1 + (7 - 1 - 2) / 3 = 9. With '-', it gives 10.
                    switch (z_n.get_c(w_data_n.type1_s, 0))
                    {
                        case '-':
                        case '+':
                            if (z_n.get_c(w_data_n.type1_s, 0) == '-')
                            {
                                w_data_n.length0++;
                            }

                            if (0 < w_data_n.length2)
                            {
                                w_data_n.length0 += 1;
                            }

                            if (!z_n.equal_b(w_data_n.type2_c, 'C', 'E'))
                            {
                                w_data_n.length0 += (w_data_n.length1 - 1 - w_data_n.length2) /
                                    3;
                            }

                            if (w_data_n.length1 == w_data_n.length2)
                            {
                                w_data_n.length0 += 1;
                            }

                            break;
                        // Type D widths of 8 or 9 become 10. Other widths stay as given.
                        case 'D':
                            if (7 < w_data_n.length0 && 10 > w_data_n.length0)
                            {
                                w_data_n.length0 = 10;
                            }

                            break;
                        // Types E and T widen in steps: 8–9 to 10, 12–13 to 16, 14–16 to 19 and
                        // 17–22 to 23. A width raised to 10 by the first test is below every later
                        // range, so it stays 10.
                        case 'E':
                        case 'T':
                            if (7 < w_data_n.length0 && 10 > w_data_n.length0)
                            {
                                w_data_n.length0 = 10;
                            }

                            if (11 < w_data_n.length0 && 14 > w_data_n.length0)
                            {
                                w_data_n.length0 = 16;
                            }
                            else if (13 < w_data_n.length0 && 17 > w_data_n.length0)
                            {
                                w_data_n.length0 = 19;
                            }
                            else if (16 < w_data_n.length0 && 23 > w_data_n.length0)
                            {
                                w_data_n.length0 = 23;
                            }

                            break;
                    }
                }

                // Up to six optional single-brace groups follow, in fixed order: check, check2,
                // message, dictionary check, dictionary table and dictionary left. A "{{" at any
                // point starts the section body instead and skips the groups after it.
                if (step_check >= step)
                {
                    // After one '{', the position is saved. If a second '{' follows, it is a
                    // section. Otherwise the cursor goes back to just after the first '{', and the
                    // group is read up to '}'.
                    if (z_n.prog_left_b("{"))
                    {
                        section_start = z_n.prog_n.i;
                        if (z_n.prog_left_b("{"))
                        {
                            step = step_section_begin;
                            continue;
                        }

                        z_n.prog_n.i = section_start;
                        if (!z_n.prog_word_b(w_s_n, "}"))
                        {
                            step = step_error;
                            break;
                        }

                        w_data_n.check_s = w_s_n.s;
                    }

                    if (z_n.prog_left_b("{"))
                    {
                        section_start = z_n.prog_n.i;
                        if (z_n.prog_left_b("{"))
                        {
                            step = step_section_begin;
                            continue;
                        }

                        z_n.prog_n.i = section_start;
                        if (!z_n.prog_word_b(w_s_n, "}"))
                        {
                            step = step_error;
                            break;
                        }

                        w_data_n.check2_s = w_s_n.s;
                    }

                    if (z_n.prog_left_b("{"))
                    {
                        section_start = z_n.prog_n.i;
                        if (z_n.prog_left_b("{"))
                        {
                            step = step_section_begin;
                            continue;
                        }

                        z_n.prog_n.i = section_start;
                        if (!z_n.prog_word_b(w_s_n, "}"))
                        {
                            step = step_error;
                            break;
                        }

                        w_data_n.message_s = w_s_n.s;
                    }

                    if (z_n.prog_left_b("{"))
                    {
                        section_start = z_n.prog_n.i;
                        if (z_n.prog_left_b("{"))
                        {
                            step = step_section_begin;
                            continue;
                        }

                        z_n.prog_n.i = section_start;
                        if (!z_n.prog_word_b(w_s_n, "}"))
                        {
                            step = step_error;
                            break;
                        }

                        w_data_n.dictionary_check_s = w_s_n.s;
                    }

                    if (z_n.prog_left_b("{"))
                    {
                        section_start = z_n.prog_n.i;
                        if (z_n.prog_left_b("{"))
                        {
                            step = step_section_begin;
                            continue;
                        }

                        z_n.prog_n.i = section_start;
                        if (!z_n.prog_word_b(w_s_n, "}"))
                        {
                            step = step_error;
                            break;
                        }

                        w_data_n.dictionary_table_s = w_s_n.s;
                    }

                    if (z_n.prog_left_b("{"))
                    {
                        section_start = z_n.prog_n.i;
                        if (z_n.prog_left_b("{"))
                        {
                            step = step_section_begin;
                            continue;
                        }

                        z_n.prog_n.i = section_start;
                        if (!z_n.prog_word_b(w_s_n, "}"))
                        {
                            step = step_error;
                            break;
                        }

                        w_data_n.dictionary_left_s = w_s_n.s;
                    }

                    // After the groups, "{{" still opens a section. Anything else, including a
                    // single '{', leaves the cursor where it was, and the rest of the line becomes
                    // the title.
                    section_start = z_n.prog_n.i;
                    if (z_n.prog_left_b("{") && z_n.prog_left_b("{"))
                    {
                        step = step_section_begin;
                    }
                    else
                    {
                        z_n.prog_n.i = section_start;
                        step = step_data_end;
                    }
                }
                else
                {
                    // section_start marks the first character after "{{". Further step_section
                    // passes keep it, so the body can contain single braces.
                    if (step_section_begin >= step)
                    {
                        section_start = z_n.prog_n.i;
                    }

                    // The body is read one '}' at a time until a '}' is immediately followed by
                    // another.
                    if (step_section >= step)
                    {
                        if (!z_n.prog_word_b(w_s_n, "}"))
                        {
                            step = step_error;
                            break;
                        }

                        // section_end is the position just after the '}' that was read, so one
                        // character less leaves that brace out.
                        section_end = z_n.prog_n.i;
                        if (!z_n.prog_left_b("}"))
                        {
                            step = step_section;
                            continue;
                        }

                        // For example, "{{A{B} C}}" reads up to the '}' after B, sees ' ' next and
                        // continues. It then stops at "}}" with "A{B} C" as section1_s.
                        w_data_n.section1_s = z_n.trim_s(z_n.substring_s(z_n.prog_s_n.s, section_start,
                            section_end - section_start - 1));
                    }

                    // Any text after the groups or section becomes the title and replaces the
                    // default derived from the name.
                    if (step_data_end >= step)
                    {
                        if (z_n.length(z_n.prog_s_n.s) > z_n.prog_n.i)
                        {
                            w_data_n.title_s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                        }

                        // Fields whose display name starts with "Z_" and have no mark become '*'
                        // fields. They also become 'O' fields when no other mark2 was given.
                        if (w_data_n.mark1_c == ' ' && z_n.starts_with_b(name_dot_s, "Z_"))
                        {
                            w_data_n.mark1_c = '*';
                            if (w_data_n.mark2_c == ' ')
                            {
                                w_data_n.mark2_c = 'O';
                            }
                        }

                        // Key fields (mark 'K') outside WORK are added to program_name_key_s as a
                        // comma list. A DATA key also becomes data_key_cnt, so the last DATA key
                        // wins.
                        if (w_data_n.mark1_c == 'K' && !z_n.equal_b(cmd_s, "WORK"))
                        {
                            if (z_n.equal_b(cmd_s, "DATA"))
                            {
                                data_key_cnt = z_n.count(data_a) - 1;
                            }

                            program_name_key_s = program_name_key_s + program_name_key_sep_s + name_dot_s;
                            program_name_key_sep_s = ",";
                        }
                        else if (w_data_n.mark1_c == ' ' && z_n.equal_b(cmd_s, "DATA"))
                        {
                            // Unmarked DATA fields are added to program_name_data_s. A C_3 control
                            // value of 2 is reset to 0, while a value of 1 from CONTROL= is left
                            // alone.
                            program_name_data_s = program_name_data_s + program_name_data_sep_s
                                + name_dot_s;
                            program_name_data_sep_s = ",";
                            if (CONTROL_IX[C_3] == 2)
                            {
                                CONTROL_IX[C_3] = 0;
                            }
                        }

                        // Every DATA field is added to the plain and SQL comma lists, the SQL one
                        // through set_alias_column_name_s.
                        if (z_n.equal_b(cmd_s, "DATA"))
                        {
                            data_all_s = data_all_s + (!z_n.equal_b(data_all_s, "") ? "," : "")
                                + w_data_n.name_s;
                            data_all_sql_s = data_all_sql_s + (!z_n.equal_b(data_all_sql_s, "") ? "," : "")
                                + z_mt_n.set_alias_column_name_s(w_data_n.name_s);
                        }

                        // Fields marked blank, '/', '!' or '#' are input fields. The index of the
                        // last such DATA or SET entry is kept so the layout can give it the end
                        // mark.
                        if (z_n.equal_b(w_data_n.mark2_c, ' ', '/', '!', '#'))
                        {
                            if (z_n.equal_b(cmd_s, "DATA"))
                            {
                                data_input_end_cnt = z_n.count(data_a) - 1;
                            }
                            else if (z_n.equal_b(cmd_s, "SET"))
                            {
                                set_input_end_cnt = z_n.count(set_a) - 1;
                            }
                        }

                        // alias_s splits the field's alias into four holders. Their i values are
                        // tested below, so a non-zero i turns on the matching rule.
                        int sw_clear = 0;
                        ii_zz_l alias1_n = new ii_zz_l();
                        ii_zz_l alias2_n = new ii_zz_l();
                        ii_zz_l alias3_n = new ii_zz_l();
                        ii_zz_l alias4_n = new ii_zz_l();
                        z_n.x_s = z_mt_n.alias_s(alias1_n, alias2_n, alias3_n, alias4_n, w_data_n);
                        ii_zz_l dictionary_table_n = new ii_zz_l();
                        ii_zz_l table_name_n = new ii_zz_l();
                        ii_zz_l alias_table_n = new ii_zz_l();
                        ii_zz_l alias_type_n = new ii_zz_l();
                        // For fields checked against a dictionary (SECTION1, SECTION2, or text
                        // starting with SELECT or LISTBOX), the section text is kept only when it
                        // applies to another table through the field's alias.
                        if (z_n.equal_b(w_data_n.dictionary_check_s, "SECTION1",
                            "SECTION2") || z_n.starts_with_b(w_data_n.dictionary_check_s, "SELECT") ||
                            z_n.starts_with_b(w_data_n.dictionary_check_s, "LISTBOX"))
                        {
                            z_mt_n.edit_b(dictionary_table_n, w_data_n.dictionary_table_s);
                            z_mt_n.edit_b(table_name_n, table_s);
                            // If the dictionary table equals the program's own table while C_SAME
                            // is off, or alias4_n.i is 0, sw_clear 9 clears the section and,
                            // further down, both check texts.
                            if (z_n.equal_b(dictionary_table_n.s, table_name_n.s) && CONTROL_IX[C_SAME] == 0 || alias4_n.i
                                == 0)
                            {
                                sw_clear = 9;
                                w_data_n.section1_s = "";
                            }
                            else if (get_data_b(alias_table_n, alias_type_n, "&" + z_n.x_s + ".TABLE"))
                            {
                                // Otherwise, when "&alias.TABLE" resolves, that table must equal
                                // the dictionary table, or the parse fails with both names in the
                                // message.
                                z_mt_n.edit_b(table_name_n, alias_table_n.s);
                                if (!z_n.equal_b(dictionary_table_n.s, table_name_n.s))
                                {
                                    z_n.err_s = "not equal (table name) (&" + z_n.x_s +
                                        ")!='" + z_n.dot_string_s(dictionary_table_n.s) + "'";
                                    step = step_error;
                                    break;
                                }

                                // For a non-zero alias1 or alias3 value, or an 'O' or 'N' field,
                                // SELECT and LISTBOX checks and O/N fields lose their section. A
                                // SECTION2 "SQL_SET{...}" section keeps only its frame.
                                if (alias3_n.i != 0 || alias1_n.i != 0 || z_n.equal_b(w_data_n.mark2_c,
                                    'O', 'N'))
                                {
                                    if (z_n.starts_with_b(w_data_n.dictionary_check_s, "SELECT")
                                        || z_n.starts_with_b(w_data_n.dictionary_check_s, "LISTBOX") ||
                                        z_n.equal_b(w_data_n.mark2_c, 'O', 'N'))
                                    {
                                        w_data_n.section1_s = "";
                                    }
                                    else if (z_n.equal_b(w_data_n.dictionary_check_s, "SECTION2")
                                        && z_n.starts_with_b(w_data_n.section1_s, "SQL_SET{"))
                                    {
                                        // The text between "SQL_SET{" and the first '}' is cut
                                        // out. For example, "SQL_SET{A=B}X" becomes "SQL_SET{}X".
                                        // A '}' at index 7 or earlier leaves the text unchanged.
                                        if (7 < (brace_pos = z_n.index(w_data_n.section1_s, '}')))
                                        {
                                            w_data_n.section1_s = z_n.substring_s(w_data_n.section1_s, 0, 8)
                                                + z_n.substring_s(w_data_n.section1_s, brace_pos);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a dictionary check, a CHECK2 starting with "SELECT " is
                            // dropped. A non-zero alias2 value drops both checks and the section.
                            if (z_n.starts_with_b(z_n.trim_s(z_n.upper_s(w_data_n.check2_s)), "SELECT "))
                            {
                                w_data_n.check2_s = "";
                            }

                            if (alias2_n.i != 0)
                            {
                                w_data_n.check2_s = w_data_n.check_s = w_data_n.section1_s = "";
                            }
                        }

                        if (sw_clear == 9)
                        {
                            w_data_n.check2_s = w_data_n.check_s = w_data_n.section1_s =
                                "";
                        }

                        // The mode saved by WORK is restored here, at the end of the WORK
                        // definition.
                        if (z_n.equal_b(cmd_s, "WORK"))
                        {
                            sw_data = sw_data_save;
                        }
                    }

                    // step_next moves to the next triple. The stages below choose the next target.
                    if (step_next >= step)
                    {
                        program_cnt += 3;
                    }

                    // When the innermost COPY has reached its end, the read goes back to its saved
                    // return point and pops both stacks. step stays at step_copy_end, so several
                    // COPY ranges ending at the same triple unwind one per iteration.
                    if (step_copy_end >= step)
                    {
                        if (z_n.count(copy_end_a) > 0 && (int)z_n.get_n(copy_end_a,
                            z_n.count(copy_end_a) - 1) <= program_cnt)
                        {
                            program_cnt =
                                (int)z_n.get_n(copy_save_a, z_n.count(copy_save_a) - 1);
                            z_n.remove_v(copy_end_a, z_n.count(copy_end_a) - 1);
                            z_n.remove_v(copy_save_a, z_n.count(copy_save_a) - 1);
                            step = step_copy_end;
                        }
                        else
                        {
                            step = step_read;
                        }
                    }
                    else if (step_repeat >= step)
                    {
                        // Jump back for the next REPEAT pass. The read stage substitutes the
                        // incremented counter into every line of the body.
                        repeat_cnt++;
                        program_cnt = repeat_start;
                        step = step_read;
                    }
                    else if (step_repeat0 >= step)
                    {
                        repeat0_cnt++;
                        program_cnt = repeat0_start;
                        step = step_read;
                    }
                    else if (step_repeat2 >= step)
                    {
                        repeat2_cnt++;
                        program_cnt = repeat2_start;
                        step = step_read;
                    }
                    else
                    {
                        // At the end of the script, unfinished loops are resumed first, innermost
                        // first. The end of the script therefore closes a loop just as a REPEAT
                        // line would.
                        if (step_end >= step)
                        {
                            if (repeat2_cnt < repeat2_max)
                            {
                                step = step_repeat2;
                                continue;
                            }

                            if (repeat_cnt < repeat_max)
                            {
                                step = step_repeat;
                                continue;
                            }

                            if (repeat0_cnt < repeat0_max)
                            {
                                step = step_repeat0;
                                continue;
                            }

                            // TIME runs stop after parsing, with no screen layout.
                            if (z_n.equal_b(z_n.main_program_s, "TIME"))
                            {
                                return true;
                            }

                            // If the script ran out before the PROGRAM section the list asks for,
                            // sw_program is set to the last list index, and the method returns
                            // without layout.
                            if (program_no < z_n.count(z_mt_n.program_list_n.a))
                            {
                                z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - 1;
                                return true;
                            }

                            // SET layout: entries from index 1 on are placed as "title" + key mark
                            // + input mark, followed by the field. Key fields get "+" and others
                            // "*". Input fields get "#" and display-only ones "=". 'N' fields are
                            // not placed.
                            for (i = 1; i < z_n.count(set_a); i++)
                            {
                                w_data_n = (ii_data_l)z_n.get_n(set_a, i);
                                // A key field that is not display-only ('O') means the SET area
                                // needs key input.
                                if (w_data_n.mark1_c == 'K' && w_data_n.mark2_c != 'O')
                                {
                                    sw_set_key_input_b = true;
                                }

                                if (w_data_n.mark1_c == 'K')
                                {
                                    mark_s = "+";
                                }
                                else
                                {
                                    mark_s = "*";
                                }

                                // set_input_start records the first input entry only, since
                                // set_start stays 1 after it.
                                if (z_n.equal_b(w_data_n.mark2_c, ' ', '!', '/', '#'))
                                {
                                    sw_set_input_b = true;
                                    input_mark_s = "#";
                                    if (set_start == 0)
                                    {
                                        set_input_start = i;
                                    }

                                    set_start = 1;
                                }
                                else
                                {
                                    // 'N' fields with no length get 80 but no position and no
                                    // label.
                                    if (w_data_n.mark2_c == 'N')
                                    {
                                        if (w_data_n.length0 == 0)
                                        {
                                            w_data_n.length0 = 80;
                                        }

                                        continue;
                                    }

                                    input_mark_s = "=";
                                }

                                ii_zz_l edit_n = new ii_zz_l();
                                z_mt_n.edit_b(edit_n, w_data_n.title_s);
                                w_data_n.title_s = edit_n.s;
                                label_s = w_data_n.title_s + mark_s + input_mark_s;
                                label_length = z_n.form_length(label_s);
                                // Numeric SET fields default to style 'Z', and style 'C' is shown
                                // as 'E'.
                                if (z_n.equal_b(w_data_n.type1_s, "+", "-"))
                                {
                                    if (w_data_n.type2_c == ' ')
                                    {
                                        w_data_n.type2_c = 'Z';
                                    }
                                    else if (w_data_n.type2_c == 'C')
                                    {
                                        w_data_n.type2_c = 'E';
                                    }
                                }

                                // A zero-length field fills the rest of the line up to column 80,
                                // or a whole line minus the label when it would not fit. For
                                // example, at column 31 with a 9-column label, j = 80 - 40 = 40.
                                if (w_data_n.length0 == 0)
                                {
                                    j = 80 - (set_column + label_length);
                                    if (1 > j)
                                    {
                                        j = 79 - label_length;
                                    }

                                    w_data_n.length0 = j;
                                    w_data_n.length1 = j;
                                }

                                if (click_set_top == -1)
                                {
                                    click_set_top = set_line;
                                }

                                // The label moves to a new line when label plus field would pass
                                // column 80. A field so long that label plus field reaches 81 is
                                // not counted here; it wraps by itself after the label.
                                if (80 < set_column + label_length + (81 <= label_length + w_data_n.length0 ? 0 : w_data_n.length0))
                                {
                                    set_line++;
                                    set_column = 1;
                                }

                                display_v(label_s, set_line, set_column, label_length, 'N');
                                set_column += label_length;
                                if (80 < set_column + w_data_n.length0)
                                {
                                    set_line++;
                                    set_column = 1;
                                }

                                if (13 < set_line)
                                {
                                    z_n.err_s = "over (display 10 line SET=)";
                                    step = step_error;
                                    break;
                                }

                                // The field starts one column after its label unless it wrapped to
                                // column 1. For example, a 5-column label at column 1 with a
                                // 6-column field puts the field at column 7, and the next label at
                                // 6 + 6 + 1 + filler, which is 13 with no filler.
                                w_data_n.line = set_line;
                                w_data_n.column = set_column + (set_column == 1 ? 0 : 1);
                                set_column += w_data_n.length0;
                                set_column += 1 + w_data_n.filler;
                                click_set_bottom = set_line;
                            }

                            if (step_error == step)
                            {
                                break;
                            }

                            if (click_set_top == -1)
                            {
                                click_set_bottom = click_set_top = 2;
                            }

                            // The last DATA input field and the last SET input field with a blank
                            // mark2 get the end marks '/' and '#'.
                            if (data_input_end_cnt != -1 && ((ii_data_l)z_n.get_n(data_a,
                                data_input_end_cnt)).mark2_c == ' ')
                            {
                                ((ii_data_l)z_n.get_n(data_a, data_input_end_cnt)).mark2_c = '/';
                            }

                            if (set_input_end_cnt != -1 && ((ii_data_l)z_n.get_n(set_a,
                                set_input_end_cnt)).mark2_c == ' ')
                            {
                                ((ii_data_l)z_n.get_n(set_a, set_input_end_cnt)).mark2_c = '#';
                            }

                            // INPUT forms start their first field line at column 13 at least, and
                            // OUTPUT forms with CONTROL C_0 at column 2. Only the first field line
                            // is shifted.
                            bool first_b = true;
                            int indent = 0;
                            if (z_n.equal_b(program_s, "INPUT"))
                            {
                                indent = 13;
                            }
                            else if (z_n.equal_b(program_s, "OUTPUT") && CONTROL_IX[C_0] == 1)
                            {
                                indent = 2;
                            }

                            i = j = k = 0;
                            // Each form_a line is scanned for '@' runs. The text between runs
                            // becomes form_data_a literal entries, and each run is taken by the
                            // next data_a entry that is not 'N', in definition order, starting
                            // after data_a[0].
                            for (; i < z_n.count(form_a); i++)
                            {
                                int form_column = 1;
                                pos = 0;
                                int field_length;
                                string form_s = z_n.replace_s((string)z_n.get_n(form_a, i), '\t',
                                    ' ');
                                w_s = "";
                                pos = next_pos = 0;
                                // Each '@' run is replaced by a tab followed by one character
                                // whose code is the run length. For example, "Qty @@@@@ x" becomes
                                // "Qty ", a tab, the character with code 5, then " x". Later code
                                // reads the length back with get_c.
                                while (pos < z_n.length(form_s))
                                {
                                    if ((next_pos = z_n.index(form_s, '@', pos)) == -1)
                                    {
                                        w_s += z_n.substring_s(form_s, pos);
                                        break;
                                    }

                                    for (j = next_pos; j < z_n.length(form_s); j++)
                                    {
                                        if (z_n.get_c(form_s, j) != '@')
                                        {
                                            break;
                                        }
                                    }

                                    w_s = w_s + z_n.substring_s(form_s, pos, next_pos - pos) + '\t' + (char)(
                                        j - next_pos);
                                    pos = j;
                                }

                                // edit_b runs after the '@' encoding, so edited text cannot create
                                // new placeholders.
                                ii_zz_l form_edit_n = new ii_zz_l();
                                z_mt_n.edit_b(form_edit_n, w_s);
                                w_s = form_edit_n.s;
                                // The second pass walks the encoded line one segment at a time.
                                // next_pos is the next tab, or the line end when none is left.
                                pos = next_pos = 0;
                                while (pos < z_n.length(w_s))
                                {
                                    if ((next_pos = z_n.index(w_s, '\t', pos)) == -1)
                                    {
                                        next_pos = z_n.length(w_s);
                                    }
                                    else
                                    {
                                        // Without FORM0, the first line holding a field starts the
                                        // repeated part of the form.
                                        if (form_occurs_start == -1)
                                        {
                                            form_occurs_start = i;
                                        }

                                        // On the first field of the whole form, data_a[0] takes
                                        // this form line. If an indent is set, the line is padded
                                        // so its first non-space character lands at the indent.
                                        if (first_b)
                                        {
                                            first_b = false;
                                            if (0 < indent)
                                            {
                                                ((ii_data_l)z_n.get_n(data_a, 0)).line = i;
                                                // For example, an indent of 13 with the first
                                                // non-space at index 2 adds 11 spaces in front and
                                                // shifts next_pos by 11 so it still points at the
                                                // tab.
                                                for (int space_i = 0; space_i < z_n.length(w_s); space_i++)
                                                {
                                                    if (z_n.get_c(w_s, space_i) == ' ')
                                                    {
                                                        continue;
                                                    }

                                                    if (space_i < indent)
                                                    {
                                                        space_i = indent - space_i;
                                                        w_s = z_n.pad_end_s("", space_i, ' ') + w_s;
                                                        next_pos += space_i;
                                                    }

                                                    break;
                                                }

                                                indent = 0;
                                            }
                                        }
                                    }

                                    // Leading spaces only move the column. They are not part of
                                    // the literal text.
                                    while (z_n.length(w_s) > pos && z_n.get_c(w_s, pos) == ' ')
                                    {
                                        pos++;
                                        form_column++;
                                    }

                                    // A literal is stored with its line and start column. The
                                    // column then moves by its form_length, plus one when the text
                                    // runs right up to the field, which leaves a gap.
                                    if (pos < next_pos)
                                    {
                                        ii_data_l form_n = new ii_data_l(z_n);
                                        form_n.data_s = z_n.substring_s(w_s, pos, next_pos - pos);
                                        form_n.line = i;
                                        form_n.column = form_column;
                                        // The gap is added before the text width, and only when
                                        // the literal does not already end with a space.
                                        if (0 < next_pos && z_n.get_c(w_s, next_pos - 1) != ' ')
                                        {
                                            form_column++;
                                        }

                                        form_column += z_n.form_length(form_n.data_s);
                                        form_n.data_s = z_n.trim_end_s(form_n.data_s);
                                        form_n.length0 = z_n.form_length(form_n.data_s);
                                        form_n.length1 = z_n.form_length(form_n.data_s);
                                        form_n.org_color_v("N", z_n);
                                        if (0 < form_n.length0)
                                        {
                                            z_n.add_v(form_data_a, form_n);
                                        }

                                        if (form_x_max < form_column)
                                        {
                                            form_width_v(form_column);
                                        }
                                    }

                                    // A segment that ends at the line end has no field after it,
                                    // so the line is finished.
                                    if (next_pos == z_n.length(w_s))
                                    {
                                        break;
                                    }

                                    // k moves to the next data entry that is not 'N'. When the
                                    // data entries run out, the remaining placeholders are
                                    // ignored.
                                    k++;
                                    while (k < z_n.count(data_a) && ((ii_data_l)z_n.get_n(data_a,
                                        k)).mark2_c == 'N')
                                    {
                                        k++;
                                    }

                                    if (k >= z_n.count(data_a))
                                    {
                                        break;
                                    }

                                    if (((ii_data_l)z_n.get_n(data_a, k)).line == 0)
                                    {
                                        ((ii_data_l)z_n.get_n(data_a, k)).line = i;
                                    }

                                    if (((ii_data_l)z_n.get_n(data_a, k)).column == 0)
                                    {
                                        ((ii_data_l)z_n.get_n(data_a, k)).column = form_column;
                                    }

                                    // field_length is the run length stored after the tab.
                                    field_length = z_n.get_c(w_s, next_pos + 1);
                                    if (((ii_data_l)z_n.get_n(data_a, k)).length0 == 0)
                                    {
                                        ((ii_data_l)z_n.get_n(data_a, k)).length0 = field_length;
                                        ((ii_data_l)z_n.get_n(data_a, k)).length1 =
                                            ((ii_data_l)z_n.get_n(data_a, k)).length0;
                                        // A numeric field sized only by its placeholder reserves
                                        // room for its sign, decimal point and separators. For
                                        // example, 9 '@' with type '+' and 2 decimals gives
                                        // sign_length 1 + (9 - 1 - 2) / 4 = 2 and length1 7, which
                                        // the earlier width rule expands back to 9.
                                        if (z_n.equal_b(z_n.get_c(((ii_data_l)z_n.get_n(data_a,
                                            k)).type1_s, 0), '+', '-'))
                                        {
                                            int sign_length = 0;
                                            if (z_n.get_c(((ii_data_l)z_n.get_n(data_a, k)).type1_s,
                                                0) == '-')
                                            {
                                                sign_length++;
                                            }

                                            if (0 < ((ii_data_l)z_n.get_n(data_a, k)).length2)
                                            {
                                                sign_length++;
                                            }

                                            if (!z_n.equal_b(((ii_data_l)z_n.get_n(data_a,
                                                k)).type2_c, 'C', 'E'))
                                            {
                                                sign_length += (((ii_data_l)z_n.get_n(data_a, k)).length1
                                                    - sign_length - ((ii_data_l)z_n.get_n(data_a,
                                                    k)).length2) / 4;
                                            }

                                            ((ii_data_l)z_n.get_n(data_a, k)).length1 =
                                                ((ii_data_l)z_n.get_n(data_a, k)).length1 -
                                                sign_length;
                                        }
                                    }

                                    // The cursor skips the tab and its length character.
                                    pos = next_pos + 2;
                                    form_column += ((ii_data_l)z_n.get_n(data_a, k)).length0;
                                    // The column moves by the field width. When the placeholder is
                                    // longer, the extra '@' columns are added too. When the field
                                    // is wider, spaces after the placeholder absorb the overflow,
                                    // and one gap column is added only if text still follows.
                                    if (field_length > ((ii_data_l)z_n.get_n(data_a, k)).length0)
                                    {
                                        form_column += field_length - ((ii_data_l)z_n.get_n(data_a, k)).length0;
                                    }
                                    else
                                    {
                                        j = ((ii_data_l)z_n.get_n(data_a, k)).length0 - field_length;
                                        for (; 0 < j && pos < z_n.length(w_s); j--, pos++)
                                        {
                                            if (z_n.get_c(w_s, pos) != ' ')
                                            {
                                                break;
                                            }
                                        }

                                        if (pos < z_n.length(w_s) && z_n.get_c(w_s, pos) != ' ')
                                        {
                                            form_column++;
                                        }
                                    }

                                    if (form_x_max < form_column)
                                    {
                                        form_width_v(form_column);
                                    }
                                }
                            }

                            // Data entries left without a placeholder each get a new empty form
                            // line. Their column is the indent + 1 for the first and 1 for the
                            // rest, since indent is cleared after the first.
                            if (z_n.count(form_a) != 0)
                            {
                                k++;
                                for (; k < z_n.count(data_a); k++)
                                {
                                    if (((ii_data_l)z_n.get_n(data_a, k)).mark2_c != 'N')
                                    {
                                        if (first_b)
                                        {
                                            first_b = false;
                                            ((ii_data_l)z_n.get_n(data_a, 0)).line = i;
                                            if (form_occurs_start == -1)
                                            {
                                                form_occurs_start = i;
                                            }
                                        }

                                        if (((ii_data_l)z_n.get_n(data_a, k)).line == 0)
                                        {
                                            ((ii_data_l)z_n.get_n(data_a, k)).line = i;
                                        }

                                        if (((ii_data_l)z_n.get_n(data_a, k)).column == 0)
                                        {
                                            ((ii_data_l)z_n.get_n(data_a, k)).column = indent + 1;
                                        }

                                        indent = 0;
                                        z_n.add_v(form_a, "");
                                        i++;
                                    }
                                }
                            }

                            // With no FORM lines at all, ii_format_l.format builds the layout
                            // instead.
                            if (z_n.count(form_a) == 0)
                            {
                                ii_format_l.format(z_n, z_mt_n);
                            }
                            else if (z_mt_n.program_c == 'M' || z_n.equal_b(program_s, "NOT"))
                            {
                                // Menus and NOT programs use a fixed layout. Literals and data
                                // fields are displayed once at line_offset + line_start - 1, and
                                // the form height follows the form line count unless C_HIGH keeps
                                // it.
                                scroll_y_line_top = 4;
                                for (i = 0; z_n.count(form_data_a) > i; i++)
                                {
                                    display_v(1, (ii_data_l)z_n.get_n(form_data_a, i), line_offset
                                        + line_start - 1, column_offset);
                                }

                                // line_max is the last screen line, with the form starting at
                                // line_start. form_high_v grows the form for taller layouts.
                                line_max = line_start + z_n.count(form_a) - 1;
                                if (line_max > form_y_max)
                                {
                                    form_high_v(line_max);
                                }
                                else if (CONTROL_IX[C_HIGH] == 0)
                                {
                                    form_y_max = line_max;
                                    sw_resize_b = true;
                                }

                                for (i = data_start; z_n.count(data_a) > i; i++)
                                {
                                    display_v(1, (ii_data_l)z_n.get_n(data_a, i), line_offset +
                                        line_start - 1, column_offset);
                                }
                            }
                            else
                            {
                                // Other programs use the repeating list layout. The header part of
                                // the form is drawn once, the part from form_occurs_start on is
                                // drawn once per visible record, and a row of '=' marks each end
                                // of the list area.
                                sw_y_scroll = 2;
                                sw_resize_b = true;
                                y_largechange = y_maximum = 0;
                                if (line_start == -1)
                                {
                                    line_offset = 1;
                                    line_start = 3;
                                }
                                else
                                {
                                    // line_offset is the number of form lines in one repeated
                                    // record.
                                    line_offset = z_n.count(form_a) - form_occurs_start;
                                    if (4 > click_set_bottom)
                                    {
                                        line_start = 5;
                                    }
                                    else
                                    {
                                        line_start = click_set_bottom + 2;
                                    }

                                    click_data_top = line_start - 1;
                                    if (line_offset != 0 && !z_n.equal_b(program_s, "NOT"))
                                    {
                                        // The visible record count is the usable height divided by
                                        // the record height. For example, a height of 30 with
                                        // click_data_top 6, a 2-line header and 3-line records
                                        // gives (30 - 6 - 1 - 2) / 3 = 7. A LINE=5 value would cap
                                        // it at 5.
                                        line_occurs = ((CONTROL_IX[C_HIGH] != 0 ? form_y_max :
                                            z_mt_n.form_y_desktop) - click_data_top - 1 - form_occurs_start) /
                                            line_offset;
                                        if (line_default != 0 && line_occurs > line_default)
                                        {
                                            line_occurs = line_default;
                                        }
                                    }

                                    // Form lines before form_occurs_start are the header, drawn
                                    // only once.
                                    if (0 < form_occurs_start)
                                    {
                                        form_display_v(0, form_occurs_start - 1, line_start);
                                    }

                                    // At least one record is drawn even when the height leaves no
                                    // room, or for NOT programs where no count was computed.
                                    if (line_occurs == 0)
                                    {
                                        line_occurs = 1;
                                    }

                                    // k moves down one record per copy. After the loop it marks
                                    // where the bottom separator goes.
                                    k = line_start;
                                    for (i = 0; i < line_occurs; i++)
                                    {
                                        form_display_v(form_occurs_start, z_n.count(form_a), k);
                                        k += line_offset;
                                    }

                                    // The separators span the full width z_n.X_MAX in the
                                    // background color. form_y_max ends one line below the bottom
                                    // one.
                                    w_s_n.s = z_n.pad_end_s("", z_n.X_MAX, '=');
                                    paint_list_n.add_v(w_s_n.s, click_data_top, 1, z_n.X_MAX,
                                        z_n.font_s, z_n.Font_n, z_n.Brush_nx[z_mt_n.BACKCOLOR],
                                        z_n, z_mt_n);
                                    k += form_occurs_start;
                                    form_y_max = k + 1;
                                    click_data_bottom = k;
                                    paint_list_n.add_v(w_s_n.s, click_data_bottom, 1, z_n.X_MAX,
                                        z_n.font_s, z_n.Font_n, z_n.Brush_nx[z_mt_n.BACKCOLOR],
                                        z_n, z_mt_n);
                                    column_occurs = 1;
                                }
                            }

                            // form_data_b failing returns false directly, without the error
                            // location set at the end of this method.
                            if (!form_data_b(0))
                            {
                                return false;
                            }

                            // Every placed SET field, except 'N' and zero-width ones, gets a blank
                            // paint entry at its position in its own font and color.
                            for (int set_i = 1; z_n.count(set_a) > set_i; set_i++)
                            {
                                w_data_n = (ii_data_l)z_n.get_n(set_a, set_i);
                                if (w_data_n.mark2_c != 'N' && w_data_n.length0 != 0)
                                {
                                    paint_list_n.add_v("", w_data_n.line, w_data_n.column,
                                        w_data_n.length0, w_data_n.font_s, w_data_n.Font_n,
                                        w_data_n.org_Brush_n, z_n, z_mt_n);
                                }
                            }

                            // form_max is the number of records shown at once, and the row buffers
                            // below are sized from it.
                            form_max = line_occurs * column_occurs;
                            record_limit = record_down_limit = 0;
                            z_n.clear_v(sql0_a);
                            // INPUT programs keep one message slot, initially -1, per visible
                            // record, and three empty strings per data entry per record in sql0_a.
                            // record_down_limit follows record_limit unless C_2 or C_MAX is set.
                            if (z_n.equal_b(program_s, "INPUT"))
                            {
                                ((ii_data_l)z_n.get_n(data_a, 0)).column = 12;
                                z_n.clear_v(msg_a);
                                record_limit = form_max;
                                if (CONTROL_IX[C_2] == 0 && CONTROL_IX[C_MAX] == 0)
                                {
                                    record_down_limit = record_limit;
                                }

                                // sql0_a has form_max × count(data_a) × 3 entries. Code that
                                // indexes it must use the same layout.
                                for (i = 0; form_max > i; i++)
                                {
                                    z_n.add_v(msg_a, -1);
                                    for (j = 0; z_n.count(data_a) > j; j++)
                                    {
                                        z_n.add_v(sql0_a, "");
                                        z_n.add_v(sql0_a, "");
                                        z_n.add_v(sql0_a, "");
                                    }
                                }
                            }
                            else
                            {
                                ((ii_data_l)z_n.get_n(data_a, 0)).column = 1;
                            }

                            ((ii_data_l)z_n.get_n(data_a, 0)).length0 = 1;
                            ((ii_data_l)z_n.get_n(data_a, 0)).length1 = 1;
                            ((ii_data_l)z_n.get_n(data_a, 0)).title_s = "_START";
                            // In scroll mode 1, the large change is the visible height and the
                            // scroll maximum is rounded up to a whole number of pages, minus one.
                            // For example, line_max 50, top 4 and form_y_max 30 give a page of 27
                            // and a maximum of 47, rounded to 54 - 1 = 53.
                            if (sw_y_scroll == 1)
                            {
                                sw_resize_b = true;
                                scroll_y_line_top = 4;
                                if (CONTROL_IX[C_HIGH] == 0)
                                {
                                    form_y_max = z_mt_n.form_y_desktop;
                                }

                                y_largechange = form_max = form_y_max - scroll_y_line_top + 1;
                                y_maximum = line_max - scroll_y_line_top + 1;
                                y_maximum = (y_maximum / y_largechange + (y_maximum %
                                    y_largechange == 0 ? 0 : 1)) * y_largechange - 1;
                                scroll_cnt_start = 0;
                                scroll_cnt_max = line_max - form_y_max;
                            }

                            // The form is resized only when a layout step above changed its size.
                            if (sw_resize_b)
                            {
                                z_mt_n.sc_n.resize_v(1);
                            }

                            z_mt_n.title_bar_v();
                            // The header shows a reversed "****[ TEST ]****" banner in test mode
                            // and the person's name otherwise. head_c keeps that style for the job
                            // or title text next to it.
                            if (z_n.equal_b(z_n.test_s, "TEST"))
                            {
                                display_v("****[ TEST ]****", 1, 1, 16, 'R');
                                z_n.head_c = 'R';
                            }
                            else
                            {
                                display_v(z_n.person_name_s, 1, 1, 16, 'N');
                                z_n.head_c = 'N';
                            }

                            // Non-menu programs show the job name in parentheses. Menus show the
                            // title in brackets, at column 28, up to 32 columns.
                            display_v(z_mt_n.program_c != 'M' ? "(" + z_n.job_name_s + ")"
                                : "[" + z_n.title_s + "]", 1, 28, 32, z_n.head_c);
                            // The login check runs only for the first program of a non-menu,
                            // non-'F' run whose menu security is not "X".
                            if (!z_n.equal_b(z_n.menu_security_s, "X") && z_mt_n.program_c !=
                                'M' && z_mt_n.program_c != 'F' && program_no == 1)
                            {
                                // A stored pass date that is empty or differs from today's (the
                                // first 8 characters of date_time_s) clears person_security_s,
                                // which forces a new login.
                                if (z_n.equal_b(z_mt_n.pass_date_s, "") || !z_n.equal_b(
                                    z_mt_n.pass_date_s, z_n.substring_s(z_n.date_time_s(
                                    z_n.date_time_now_s(), 0), 0, 8)))
                                {
                                    z_n.person_security_s = "";
                                }

                                // Under any security except "A", a remembered login that
                                // password_b accepts skips the prompt and goes straight to
                                // begin2_v.
                                if (!z_n.equal_b(z_n.menu_security_s, "A") && !z_n.equal_b(
                                    z_n.person_security_s, "") && password_b(1))
                                {
                                    step = step_begin;
                                    continue;
                                }

                                column = line = 0;
                                display_v((string)z_n.get_n(z_n.lang_a, z_mt_n.txt_person),
                                    2, 4, z_mt_n.txt_person_cnt, 'N');
                                display_v((string)z_n.get_n(z_n.lang_a, z_mt_n.txt_password), 2, 14 + z_mt_n.txt_person_cnt,
                                    z_mt_n.txt_password_cnt, 'N');
                                // now_a, now_kind_s and now_n select what display_v(2) and main_v
                                // work on. The password is cleared before the person field becomes
                                // current.
                                now_a = z_n.security_a;
                                now_kind_s = "PASSWORD";
                                now_n = (ii_data_l)z_n.get_n(z_n.security_a, PASSWORD);
                                now_n.data_s = "";
                                display_v(2);
                                now_cnt = PERSON;
                                now_n = (ii_data_l)z_n.get_n(now_a, now_cnt);
                                now_n.data_s = z_n.person_s;
                                display_v(2);
                                main_v(Keys.None, false, 0);
                                return true;
                            }
                        }

                        // Reached either by falling through after the header, or with step_begin
                        // from a remembered login.
                        if (step_begin >= step)
                        {
                            begin2_v();
                            return true;
                        }
                    }
                }
            }
        }

        // The specific failure steps choose a message here. step_error itself keeps the message
        // set where the failure happened.
        if (step_bad_name == step)
        {
            z_n.err_s = "bad name \"" + w_s_n.s + "\"";
        }
        else if (step_bad_type1 == step)
        {
            z_n.err_s = "bad type1 \"" + z_n.trim_s(sx[2]) + "\"";
        }
        else if (step_bad_type2 == step)
        {
            z_n.err_s = "bad type2 \"" + z_n.trim_s(sx[3]) + "\"";
        }
        else if (step_bad_mark == step)
        {
            z_n.err_s = "bad mark \"" + z_n.get_c(sx[0], i) + "\"";
        }
        else if (step_bad_filler == step)
        {
            z_n.err_s = "not numeric or < 1 filler \"" + z_n.trim_s(sx[2]) + "\"";
        }

        // Every failure records where it happened: the program name for the file number, the
        // sequence padded to six digits with zeros, and the line text. For example, file "3" and
        // sequence "12" give "name [000012] text". A file number that to_int turns into 0 uses
        // entry 9.
        if (step_error <= step)
        {
            if (z_n.equal_b(file_no_s, ""))
            {
                z_n.err2_s = "";
            }
            else
            {
                i = z_n.to_int(file_no_s);
                if (i == 0)
                {
                    i = 9;
                }

                z_n.err2_s = (z_n.count(z_n.program_name_a) <= i ? "" : (string)
                    z_n.get_n(z_n.program_name_a, i)) + " [" + z_n.pad_start_s(seq_s,
                    6, '0') + "] " + z_n.prog_s_n.s;
            }

            z_n.err3_s = "";
            z_mt_n.sw_err = z_n.SW_ABORT;
            return false;
        }

        // Any loop exit that is not in the error range also reports failure, without setting the
        // error location.
        return false;
    }
}
