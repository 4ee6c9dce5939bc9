/*
 * Runs one section of the script language held in an ii_data_l entry. It picks the click, input or
 * section text, expands the $$, $- and $+ counter tokens, then reads commands of the form
 * NAME{op1}{op2}... one at a time and performs each one: assignments, conditions and jumps, SQL,
 * files, serial ports, processes, sockets and mail. Control is a single state machine: section_i
 * holds a state constant, and the skip, next, counter and command steps are chained so that a
 * lower state falls through every later step in order. return_i carries the statement mode between
 * commands (normal, skipping, after an IF, or after a failed IF_ERROR_ command), and a ';' closes
 * a statement. Operands are edited one at a time by prog_edit1_b and prog_edit2_b, and each
 * command is handled in the switch for its operand count. States above SECTION_LOOP_END leave the
 * loop and cascade through error messages to a return value of 0, 1 or 9, after shared settings
 * such as job_permission_s and real_test_s are restored.
 */
using System;
using System.Collections;
using System.Net.Mail;
using Microsoft.Win32;
using System.Management;

public partial class ii_section_l
{
    /// <summary>
    /// Returns 0 when the section reaches its end or an EXIT, 1 after any error or abort state, and
    /// 9 when LINK_SET cannot resolve its target name. kind_si chooses which text of data_ni runs:
    /// "CLICK", "INPUT", or otherwise the two section strings joined. The kind "?" is the only one
    /// that allows EXIT{+1} and also clears receive_sw_s on return, and "COLOR" lifts the SET
    /// restriction on DATA items. prog_i is the starting offset in the expanded text.
    /// </summary>
    public int section(string kind_si, ii_data_l data_ni, int prog_i)
    {
        // Each state value is also a threshold. The SKIP, NEXT, COUNTER and COMMAND steps are
        // separate ifs, so a lower state runs its own step and then every following one: SKIP (1)
        // marks skip mode, NEXT reloads the counter, COUNTER re-expands the text and COMMAND reads
        // the next command. States up to SECTION_LOOP_END keep the loop running. Higher states
        // leave it and cascade the same way through the error and end handling after the loop.
        const int
            SECTION_SKIP = 1,
            SECTION_NEXT = 2,
            SECTION_COUNTER = 3,
            SECTION_COMMAND = 4,
            SECTION_IF_RESULT = 5,
            SECTION_CLIENT = 6,
            SECTION_SQL_FETCH = 8,
            SECTION_TRACE = 9,
            SECTION_RESULT = 10,
            SECTION_OPERAND1 = 11,
            SECTION_OPERAND2 = 12,
            SECTION_OPERAND3 = 13,
            SECTION_OPERAND4 = 14,
            SECTION_COMMAND_ERROR = 15,
            SECTION_LOOP_END = 16,
            SECTION_SET_ERROR = 18,
            SECTION_JOB_ERROR = 19,
            SECTION_SYNTAX_ERROR = 20,
            SECTION_TABLE_NAME = 21,
            SECTION_OBJECT_NAME = 22,
            SECTION_MENU_NOT_USE = 23,
            SECTION_ABORT = 24,
            SECTION_ABORT_KEEP = 25,
            SECTION_ERROR = 26,
            SECTION_ERROR_INFO = 27,
            SECTION_FAIL = 28,
            SECTION_END = 29,
            SECTION_RETURN = 30;
        // Steps of the SET parser. A step value runs its own block and the blocks of every larger
        // step: SET_NAME resolves the target, SET_PLUS seeds the value for "+=", SET_VALUE reads
        // and applies the value, and SET_TRACE logs it. Starting at SET_PLUS reuses the target
        // already resolved, and SET_TRACE + 1 skips the trace.
        const int
            SET_NAME = 1,
            SET_PLUS = 2,
            SET_VALUE = 3,
            SET_TRACE = 4;
        // IF_LEFT evaluates a new left operand. IF_RIGHT keeps the previous left value and parses
        // only a new operator and right operand; this happens when a condition after ',' starts
        // with an empty name.
        const int
            IF_LEFT = 1,
            IF_RIGHT = 2;
        // States of the SPLIT_CHAR scanner. SPLIT_START checks for the end of the text, SPLIT_SCAN
        // walks characters until a separator or the end, and SPLIT_STORE writes the field that was
        // just cut out.
        const int
            SPLIT_START = 0,
            SPLIT_SCAN = 1,
            SPLIT_STORE = 2;

        // Receives the kind character that set_data_b reports for the operand it evaluates. The
        // value is copied into cmp_c_sx right after each call, because the next call overwrites
        // it.
        ii_zz_l group_1_n = new ii_zz_l();
        // The result list that SECTION_SQL_FETCH reads from: sql1_a, sql2_a or sql3_a, depending
        // on the command. Rows are flattened column by column, so the row of an entry follows from
        // the column count kept in sql_column_cnt_ix.
        ArrayList sql_list_a = new ArrayList();
        // Fields of the current CSV line, filled by csv_in_v while INSERT_FILE reads its input
        // file.
        ArrayList csv_a = new ArrayList();
        // Type codes for the columns named in INSERT_FILE, one for each name in opt2_s. A blank
        // entry belongs to an empty name, and the CSV field at that place is skipped.
        ArrayList type_a = new ArrayList();
        // Label names found by the label scan, upper-cased and kept in text order.
        ArrayList label_a = new ArrayList();
        // Parallel to label_a: for each label, the text position just after its ':'. JUMP and BACK
        // move the read position here.
        ArrayList label_i_a = new ArrayList();
        // Two kind characters for IF: slot 0 comes from the left operand and slot 1 from the right
        // operand. sw_list_blank selects the slot that compare receives.
        char[] cmp_c_sx;
        // sw_tag_b false means the label table must be rebuilt before the next command.
        // sw_password64_b enables _PASSWORD and is set only by a successful _PASSWORD64_CHECK in
        // this same call. sw_q_program_b lets an inner loop or switch ask for a 'continue' of the
        // main loop after its own break.
        bool
            sw_tag_b = false,
            sw_password64_b = false,
            sw_not_b = false,
            sw_q_program_b;
        // Scratch integers shared by the command cases, and most are reset by the case that uses
        // them. repeat_i, sw_fix, sql_no_i, file_no_i and column_i carry values from a command
        // into the later states that finish it, such as SQL_FETCH and RESULT.
        int
            i_i = 0,
            j_i = 0,
            k_i = 0,
            l_i = 0,
            from_i = 0,
            width_i = 0,
            read_i = 0,
            print_i = 0,
            sw_fix = 0,
            reserv_i = 0,
            quote_i = 0,
            found_i = 0,
            sql_no_i = 0,
            file_no_i = 0,
            column_i = 0,
            set_fix_i = 0,
            sw_list_blank = 0,
            step_i = 0,
            repeat_i = 0,
            greater_i = 0,
            equal_i = 0,
            less_i = 0;
        // Working strings for single commands. set_err_s keeps a SET failure message so it can be
        // reported once the whole brace list is done. client1_s and client2_s carry the two names
        // into SECTION_CLIENT.
        string
            values_s = "",
            columns_s = "",
            s_s = "",
            set_err_s = "",
            client1_s = "",
            client2_s = "",
            select_s = "",
            sep_s = "",
            property_s = "",
            key_s = "",
            match_s = "",
            error_s = "",
            sql_s = "",
            print_arg_s = "",
            files_s = "",
            data_name_s = "";
        // Split results: IPRINT/ICHART options, INSERT_FILE column names, SQL_CURSOR declarations
        // and UPDATE column names.
        string[]
            name_sx,
            print_sx,
            cursor_sx,
            update_sx;
        // The statement mode between commands. CONTINUE_NORMAL runs commands and SKIP_NORMAL skips
        // them up to the next ';'. CONTINUE_IF and SKIP_IF follow an IF, and IF_ERROR follows a
        // failed IF_ERROR_ command. Every command case tests this value first.
        int return_i = CONTINUE_NORMAL;

        // Two slots, each overwritten with a kind from set_data_b before compare reads it.
        cmp_c_sx = "  ".ToCharArray();
        // Clears slots 1 to 6 of the operand text arrays, one for each possible operand, so texts
        // from an earlier section are not published again.
        for (i_i = 1; 7 > i_i; i_i++)
        {
            z_mt_n.program_n.text_sx[i_i] = "";
            z_mt_n.program_n.opt_org_sx[i_i] = "";
        }
        // The read position in the program text. The counter step below may move it when the
        // expanded counter changes width.
        z_n.prog_n.i = prog_i;

        // where_n holds the raw word being parsed, group_n the left or target value, value_n the
        // right or assigned value, and jan_n the result shown in trace lines.
        ii_zz_l where_n = new ii_zz_l();
        ii_zz_l group_n = new ii_zz_l();
        ii_zz_l value_n = new ii_zz_l();
        ii_zz_l jan_n = new ii_zz_l();

        // prog_cmd marks where the current command starts. After an error the tail copies the text
        // from there into err3_s.
        prog_cmd = 0;

        // Chooses the script text by kind. Any kind other than CLICK and INPUT runs section1_s
        // followed by section2_s.
        if (z_n.equal_b(kind_si, "CLICK"))
            s_s = data_ni.click_s;
        else if (z_n.equal_b(kind_si, "INPUT"))
            s_s = data_ni.input_s;
        else
            s_s = data_ni.section1_s + data_ni.section2_s;

        int section_i;
        // An empty script goes straight to the end state and returns 0 without touching the
        // counter.
        if (z_n.equal_b(s_s, ""))
            section_i = SECTION_END;
        else
        {
            // Starts the counter at 1, both in the counter field and in the first entry of
            // common_a, which the NEXT step reads back. sw_counter_b forces the first expansion.
            counter = 1;
            sw_counter_b = true;
            ((ii_data_l)(z_n.get_n(z_n.common_a, 0))).data_s = "1";
            section_i = SECTION_COUNTER;
        }

        // Runs while the state is a loop state (1 to 16). The constants above 16 are handled once,
        // after the loop.
        while (SECTION_LOOP_END >= section_i)
        {
            // Reset on every pass, so a request left over from an earlier inner loop cannot
            // redirect this pass.
            sw_q_program_b = false;
            // Entered after a successful command under IF_ERROR handling, after READ*_NEXT,
            // DIR*_NEXT or SQL*_NEXT returns a row, and after an empty JUMP. Later commands are
            // then passed over until a ';' restores normal mode.
            if (SECTION_SKIP >= section_i)
                return_i = SKIP_NORMAL;

            if (SECTION_NEXT >= section_i)
            {
                // The counter is reread from common_a only when sw_counter_b is true again,
                // because the counter step clears the flag after each expansion. Otherwise the
                // text stays expanded as it was.
                if (sw_counter_b)
                {
                    // The first common entry is the place where the running counter value is kept
                    // between passes.
                    counter = z_n.to_int(((ii_data_l)(z_n.get_n(z_n.common_a, 0))).data_s, '+', 1, 0);
                }
            }
            if (SECTION_COUNTER >= section_i)
            {
                if (sw_counter_b)
                {
                    // The widths of counter, counter-1 and counter+1 decide how much the expanded
                    // text grows or shrinks at each $ token.
                    sw_counter_b = false;
                    counter_len_0 = z_n.length(counter.ToString());
                    counter_len_m = z_n.length((counter - 1).ToString());
                    counter_len_p = z_n.length((counter + 1).ToString());
                    // If a position is already set and any of the three widths changed, the saved
                    // position refers to the old expansion and must be moved. Example: the text
                    // "A$$;B" with counter 9 gives "A9;B", where position 3 is the 'B'; with
                    // counter 10 the loop below moves the position to 4, the 'B' in "A10;B".
                    if (z_n.prog_n.i != 0 && (counter_len_0 != counter_len_old_0 || counter_len_m != counter_len_old_m || counter_len_p != counter_len_old_p))
                    {
                        i_i = j_i = k_i = 0;
                        // Walks the raw text (i_i), the old expansion (j_i) and the new expansion
                        // (k_i) together until the old position is reached. Each $$, $- or $+
                        // token moves i_i past both characters and moves j_i and k_i by the old
                        // and new expanded widths of that token.
                        for (; j_i < z_n.prog_n.i; i_i++, j_i++, k_i++)
                            if ('$' == z_n.get_c(s_s, i_i) && i_i + 1 < z_n.length(s_s))
                                if ('$' == z_n.get_c(s_s, i_i + 1))
                                {
                                    i_i++; j_i += counter_len_old_0 - 1; k_i += counter_len_0 - 1;
                                }
                                else if ('-' == z_n.get_c(s_s, i_i + 1))
                                {
                                    i_i++; j_i += counter_len_old_m - 1; k_i += counter_len_m - 1;
                                }
                                else if ('+' == z_n.get_c(s_s, i_i + 1))
                                {
                                    i_i++; j_i += counter_len_old_p - 1; k_i += counter_len_p - 1;
                                }
                        // k_i is now the same place in the new expansion.
                        z_n.prog_n.i = k_i;
                        // Labels were recorded at positions in the old expansion, so clearing
                        // sw_tag_b makes the command step rescan them.
                        sw_tag_b = false;
                    }

                    // Expands the tokens in the order $$, $-, $+ into prog_s_n.s, the text that
                    // every later step reads. The raw s_s is kept so the next counter change can
                    // expand it again.
                    z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(s_s, "$$", counter.ToString()), "$-", (counter - 1).ToString()), "$+", (counter + 1).ToString());
                    // Widths saved for the next remapping.
                    counter_len_old_0 = counter_len_0;
                    counter_len_old_m = counter_len_m;
                    counter_len_old_p = counter_len_p;
                }
            }
            if (SECTION_COMMAND >= section_i)
            {
                // Builds the label table once for each expansion. It scans the whole text from
                // position 0, records each 'NAME:' with the position after the colon, and passes
                // over {...} so that a colon inside an operand is not taken as a label.
                if (!sw_tag_b)
                {
                    // Remembers the current read position, because the scan uses the same position
                    // field.
                    i_i = z_n.prog_n.i;
                    z_n.clear_v(label_a); z_n.clear_v(label_i_a);
                    z_n.prog_n.i = 0;
                    while (z_n.prog_word_b(cmd_s_n, "{}:;*"))
                    {
                        // A word that ends at ':' is a label definition.
                        if (':' == z_n.prog_c_n.c)
                            if (!z_n.equal_b(cmd_s_n.s, ""))
                            {
                                z_n.add_v(label_a, z_n.upper_s(cmd_s_n.s));
                                z_n.add_v(label_i_a, z_n.prog_n.i);
                            }
                            else
                            {
                                // A ':' with no name before it is an error. sw_q_program_b carries
                                // the abort out of the scanning loop.
                                z_n.err_s = "TAG is null";
                                section_i = SECTION_ABORT;
                                sw_q_program_b = true;
                                break;
                            }
                        // Operand text is skipped up to its '}'.
                        if ('{' == z_n.prog_c_n.c)
                            z_n.prog_word_b(cmd_s_n, "}");
                    }
                    if (sw_q_program_b)
                        continue;
                    z_n.err_s = "";
                    // The table now matches the current expansion. It stays valid until the
                    // counter step clears sw_tag_b.
                    sw_tag_b = true;
                    // Restores the read position that the scan moved.
                    z_n.prog_n.i = i_i;
                }

                prog_cmd = z_n.prog_n.i;

                // Reads the next command word up to '{', ':', ';' or '*'. A false result with only
                // blanks or a line break left ends the section normally; any other leftover text
                // is a syntax error.
                if (!z_n.prog_word_b(cmd_s_n, "{:;*"))
                {
                    if (z_n.equal_b(cmd_s_n.s, "", z_n.new_line_s()))
                        section_i = SECTION_END;
                    else
                        section_i = SECTION_SYNTAX_ERROR;
                    continue;
                }

                // Commands are not case-sensitive: the word is upper-cased before the prefix tests
                // and the dispatch.
                cmd_s_n.s = z_n.upper_s(cmd_s_n.s);
                // Per-command flags. sw_continue is set by a CONTINUE_ prefix. sw_if_error starts
                // from the C_IF_ERROR control, so turning that control on makes every command act
                // as if it had the IF_ERROR_ prefix.
                sw_continue = 0;
                sw_if_error = z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR];

                // A word ending at ':' is a label, and one ending at '*' is passed over in the
                // same way; neither is executed.
                if (z_n.equal_b(z_n.prog_c_n.c, ':', '*'))
                {
                    section_i = SECTION_NEXT;
                    continue;
                }

                // A ';' closes the statement. The position after it is kept in cnt_back_null,
                // which is where an empty BACK{} returns to.
                if (';' == z_n.prog_c_n.c)
                {
                    cnt_back_null = z_n.prog_n.i;
                    // An empty JUMP{} set sw_jump_null. The first ';' after it only clears the
                    // flag and skipping goes on, so the statement after the JUMP is skipped as
                    // well; the next ';' restores normal mode.
                    if (1 == sw_jump_null)
                        sw_jump_null = 0;
                    else
                    {
                        // An IF result must be used by a command in the same statement. An IF that
                        // is directly followed by ';' aborts, even in skip mode.
                        if (z_n.equal_b(return_i, CONTINUE_IF, SKIP_IF))
                        {
                            z_n.err_s = "IF...{...}; SEMICOLON found ";
                            section_i = SECTION_ABORT;
                            continue;
                        }

                        // A failed IF_ERROR_ command with no handler command before the ';'
                        // becomes an error. The ERROR state is used when the C_ERROR control is
                        // on; otherwise the section aborts.
                        if (z_n.equal_b(return_i, IF_ERROR))
                        {
                            if (0 == z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_ERROR])
                            {
                                section_i = SECTION_ABORT;
                                continue;
                            }
                            section_i = SECTION_ERROR;
                            continue;
                        }

                        // Any other mode, including skip mode, ends at the ';'.
                        return_i = CONTINUE_NORMAL;
                    }
                }

                // A handler command follows the failed IF_ERROR_ command in the same statement, so
                // it runs normally.
                if (z_n.equal_b(return_i, IF_ERROR))
                    return_i = CONTINUE_NORMAL;

                // Only '{' starts a command. Text that ended at ';' must be blank or a line break;
                // otherwise that text becomes the abort message.
                if (!('{' == z_n.prog_c_n.c))
                {
                    if (z_n.equal_b(cmd_s_n.s, "", "\n"))
                        section_i = SECTION_NEXT;
                    else
                    {
                        z_n.err_s = cmd_s_n.s;
                        section_i = SECTION_ABORT;
                    }
                    continue;
                }

                // A '{' with no command name before it.
                if (z_n.equal_b(cmd_s_n.s, ""))
                {
                    z_n.err_s = "command is space {" + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                    section_i = SECTION_ABORT;
                    continue;
                }

                // The command right after an IF uses its result: a true IF lets it run, and a
                // false IF switches the rest of the statement to skipping.
                if (CONTINUE_IF == return_i)
                    return_i = CONTINUE_NORMAL;
                else
                    if (SKIP_IF == return_i)
                        return_i = SKIP_NORMAL;

                // If the previous command left sw_text_b set, its original operand texts are
                // published in text_sx before this command overwrites opt_org_sx.
                if (z_mt_n.program_n.sw_text_b)
                    for (l_i = 1; 7 > l_i; l_i++)
                        z_mt_n.program_n.text_sx[l_i] = z_mt_n.program_n.opt_org_sx[l_i];

                // Edits the first operand, passing true for HEAD and BODY. A failure aborts only
                // in normal mode. In skip or IF modes the operand still has to be read past, and
                // the command is not run anyway.
                if (!prog_edit1_b(z_n.equal_b(cmd_s_n.s, "HEAD", "BODY")))
                    if (CONTINUE_NORMAL == return_i)
                    {
                        section_i = SECTION_ABORT; continue;
                    }

                // opt1_s is the edited value, and opt_org_sx[1] keeps the text as it was written.
                opt1_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[1] = prog_edit_org_s_n.s;
                // err21_s shows the command with its edited operand for diagnostics.
                z_n.err21_s = cmd_s_n.s + "{" + opt1_s + "}";

                // err11_s is not updated for ERROR, BACK, JUMP or *_CLOSE. An ERROR{} with an
                // empty operand therefore reports the last other command instead of itself or a
                // jump.
                if (!z_n.equal_b(cmd_s_n.s, "ERROR", "BACK", "JUMP")
                    && !z_n.ends_with_b(cmd_s_n.s, "_CLOSE"))
                    z_n.err11_s = cmd_s_n.s + "{" + prog_edit_org_s_n.s + "}";

                // The command is traced only when it will run.
                if (CONTINUE_NORMAL == return_i)
                    z_mt_n.trace_v(0, cmd_s_n.s + "{" + opt1_s + "}");

                // cmd2_s is the dispatch name once prefixes are removed. cmd_s_n.s keeps the full
                // word for messages.
                cmd2_s = cmd_s_n.s;

                // The IF_ERROR_ prefix (9 characters) is removed and sw_if_error is set, so
                // IF_ERROR_SQL runs as SQL. The prefix is kept when the rest starts with IF or
                // ends in _NEXT, BACK, EXIT, EXIT2, EXIT3 or JUMP, so those combinations are not
                // accepted as prefixed forms.
                if (9 < z_n.length(cmd2_s)
                    && z_n.starts_with_b(cmd2_s, "IF_ERROR_")
                    && !z_n.starts_with_b(cmd2_s, "IF_ERROR_IF")
                    && !z_n.ends_with_b(cmd2_s, "_NEXT")
                    && !z_n.ends_with_b(cmd2_s, "BACK")
                    && !z_n.ends_with_b(cmd2_s, "EXIT")
                    && !z_n.ends_with_b(cmd2_s, "EXIT2")
                    && !z_n.ends_with_b(cmd2_s, "EXIT3")
                    && !z_n.ends_with_b(cmd2_s, "JUMP"))
                {
                    sw_if_error = 1;
                    cmd2_s = z_n.substring_s(cmd2_s, 9);
                }
                else
                    if (9 < z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s, "CONTINUE_"))
                    {
                        // CONTINUE_ (also 9 characters) sets sw_continue. A success then continues
                        // with the next command even when IF_ERROR handling is on, and a failure
                        // takes the normal error path instead of IF_ERROR mode.
                        sw_continue = 1;
                        cmd2_s = z_n.substring_s(cmd2_s, 9);
                    }

                // The prefixes DBO_, LOGIN_ and OUT_ choose the user that is passed as usr_s to
                // SQL calls. The remaining command must pass menu_check_b. Without a prefix, usr_s
                // comes from inp_out_s.
                if (4 < z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s, "DBO_"))
                {
                    usr_s = "DBO"; cmd2_s = z_n.substring_s(cmd2_s, 4);
                    if (!z_mt_n.menu_check_b(cmd2_s + "{"))
                    {
                        section_i = SECTION_ABORT; continue;
                    }
                }
                else
                    if (6 < z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s, "LOGIN_"))
                    {
                        usr_s = "LOGIN"; cmd2_s = z_n.substring_s(cmd2_s, 6);
                        if (!z_mt_n.menu_check_b(cmd2_s + "{"))
                        {
                            section_i = SECTION_ABORT; continue;
                        }
                    }
                    else
                        if (4 < z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s, "OUT_"))
                        {
                            usr_s = "OUT"; cmd2_s = z_n.substring_s(cmd2_s, 4);
                            if (!z_mt_n.menu_check_b(cmd2_s + "{"))
                            {
                                section_i = SECTION_ABORT; continue;
                            }
                        }
                        else
                            usr_s = z_n.inp_out_s;

                if (z_n.starts_with_b(cmd2_s, "REPLACE"))
                {
                    // For REPLACE* commands, o_o_s becomes the prefix that replaces '*O*.' in
                    // operand 5. It is opt1_s for db_c 'P' and the last dot part of opt1_s for 'F'
                    // (for example, "A.B.T" gives "T."); otherwise it is "O.".
                    z_mt_n.program_n.o_o_s = ('P' == z_n.db_c ? opt1_s : "O") + ".";
                    if ('F' == z_n.db_c)
                    {
                        print_sx = z_n.split_sx(opt1_s, '.');
                        z_mt_n.program_n.o_o_s = print_sx[z_n.count(print_sx) - 1] + ".";
                    }
                }

                if (z_n.equal_b(cmd2_s, ""))
                {
                    z_n.err_s = "command is space " + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                    section_i = SECTION_ABORT;
                    continue;
                }

                // Defaults for every command. sw_fix 0 means success. file_no_i 1 and sql_no_i 2
                // select the second slot, and the *1 forms change them below. sw_text_b true
                // publishes this command's operands for the next command unless the case clears
                // it.
                sw_fix = 0;
                file_no_i = 1;
                sql_no_i = 2;
                z_mt_n.program_n.sw_text_b = true;

                // Commands that need only the first operand. A case either runs and sets the next
                // state with continue, or falls to default so that the second operand is edited
                // and the next switch is tried.
                switch (cmd2_s)
                {
                    case "SET":
                        // SET keeps its operands out of text_sx.
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // set_fix_i and set_err_s hold a failure while the remaining assignments
                        // still run. The failure is reported when '}' is reached.
                        set_fix_i = z_n.SW_OFF;
                        set_err_s = "";
                        // Reads the first target name up to '+' or '='. edit_c then holds the
                        // character where reading stopped.
                        if (!edit_word_b(group_n, "+="))
                        {
                            section_i = SECTION_ABORT;
                            continue;
                        }
                        // Starts at SET_NAME, so the first assignment always resolves a target.
                        step_i = 0;
                        while (true)
                        {
                            if (SET_NAME >= step_i)
                            {
                                property_s = "";
                                // Names in RESERV_SX are system settings, handled by the second
                                // switch below. reserv_i keeps the index, so later steps know that
                                // a setting is being assigned and not a data item.
                                if (-1 != (reserv_i = z_n.index(RESERV_SX, z_n.upper_s(group_n.s))))
                                {
                                    step_i = SET_PLUS;
                                    continue;
                                }
                                // Names in RESERV2_SX are accepted only in 'F' programs. Elsewhere
                                // the SET ends in SECTION_SET_ERROR, which names the target in its
                                // message.
                                if (-1 != (reserv_i = z_n.index(RESERV2_SX, z_n.upper_s(group_n.s))))
                                {
                                    if ('F' == z_mt_n.program_c)
                                    {
                                        step_i = SET_PLUS;
                                        continue;
                                    }
                                    section_i = SECTION_SET_ERROR;
                                    sw_q_program_b = true;
                                    break;
                                }

                                // A '@' after the first character splits "NAME@PROP" into a key
                                // and a property. A leading '@' stays part of the name because the
                                // search starts at index 1.
                                if (!z_n.equal_b(group_n.s, "") && -1 != (i_i = z_n.index(group_n.s, '@', 1)))
                                {
                                    property_s = z_n.substring_s(group_n.s, i_i);
                                    key_s = z_n.substring_s(group_n.s, 0, i_i);
                                }
                                else key_s = group_n.s;

                                // _DATA targets data_ni, the item whose section is running, and
                                // takes the kind of the current program entry.
                                if (z_n.equal_b(key_s, "_DATA"))
                                {
                                    w_data_n = data_ni;
                                    w_kind_s = z_mt_n.program_n.now_kind_s;
                                }
                                else
                                    if (!w_set_name_b(key_s))
                                    {
                                        section_i = SECTION_ABORT;
                                        sw_q_program_b = true;
                                        break;
                                    }

                                // Outside DATA, START, SQL and STOP* entries, a DATA item may only
                                // have a property set, not its value. This does not apply when
                                // program_s is NOT or kind_si is COLOR.
                                if (!z_n.equal_b(z_mt_n.program_n.program_s, "NOT")
                                    && z_n.equal_b(w_kind_s, "DATA")
                                    && !z_n.equal_b(z_mt_n.program_n.now_kind_s, "DATA", "START", "SQL")
                                    && !z_n.starts_with_b(z_mt_n.program_n.now_kind_s, "STOP")
                                    && !z_n.equal_b(kind_si, "COLOR"))
                                    if (z_n.equal_b(property_s, ""))
                                    {
                                        z_n.err_s = "(" + w_data_n.name_s + ")error(SET{...=)";
                                        section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                    }
                                // The trace shows the resolved item name instead of the key as
                                // written.
                                group_n.s = w_data_n.name_s;
                            }

                            if (SET_PLUS >= step_i)
                            {
                                value_n.s = "";
                                // For "NAME+=..." the value starts from the item's current data,
                                // so the pieces read next are appended to it.
                                if ('+' == edit_c)
                                {
                                    if (!edit_left_b("=")) { section_i = SECTION_ABORT; sw_q_program_b = true; break; }
                                    value_n.s = w_data_n.data_s;
                                }
                            }

                            if (SET_VALUE >= step_i)
                            {
                                // Reads one value piece up to '+', ',' or '}'.
                                if (!edit_word_b(where_n, "+,}"))
                                {
                                    section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                }

                                // Evaluates the piece with set_data_b, which replaces where_n.s
                                // with its value.
                                if (!set_data_b(where_n, group_1_n, where_n.s)) { section_i = SECTION_ABORT; sw_q_program_b = true; break; }

                                cmp_c_sx[0] = group_1_n.c;

                                // A '+' joins pieces: "X=AB+CD" gives ABCD. For the settings in
                                // the next switch, the pieces before the last '+' stay in
                                // value_n.s and the last piece stays in where_n.s, which gives
                                // those settings two arguments.
                                if ('+' == edit_c)
                                {
                                    value_n.s += where_n.s; step_i = SET_VALUE; continue;
                                }

                                // Settings that take two arguments. Each one finishes at
                                // SET_TRACE. An error uses break, which leaves only this switch,
                                // so sw_q_program_b is tested right after it.
                                switch (z_n.upper_s(group_n.s))
                                {
                                    case "_PART":
                                        // _PART accepts exactly two characters and only in 'F'
                                        // programs.
                                        if ('F' != z_mt_n.program_c || 2 != z_n.length(where_n.s))
                                        { section_i = SECTION_ABORT; sw_q_program_b = true; break; }
                                        z_n.part_s = where_n.s; jan_n.s = where_n.s; step_i = SET_TRACE; continue;
                                    case "_JOB_PERMISSION":
                                        // A permission that the check rejects leads to
                                        // SECTION_ERROR instead of an abort.
                                        if (!z_mt_n.check_permission_b(where_n.s, cmd2_s + "{" + z_n.upper_s(group_n.s) + "="))
                                        {
                                            section_i = SECTION_ERROR; sw_q_program_b = true; break;
                                        }
                                        z_mt_n.program_n.job_permission_s = where_n.s; jan_n.s = where_n.s; step_i = SET_TRACE; continue;
                                    case "_SQL_PERMISSION":
                                        if (!z_mt_n.check_permission_b(where_n.s, cmd2_s + "{" + z_n.upper_s(group_n.s) + "="))
                                        {
                                            section_i = SECTION_ERROR; sw_q_program_b = true; break;
                                        }
                                        z_mt_n.program_n.sql_permission_s = where_n.s; jan_n.s = where_n.s; step_i = SET_TRACE; continue;
                                    case "_WMI":
                                        // Reads a WMI property, where value_n.s is the object path
                                        // and where_n.s the property name. A missing property or a
                                        // null value throws, and either case gives an empty
                                        // result.
                                        try
                                        {
                                            ManagementObject t_mo = new ManagementObject(value_n.s);
                                            jan_n.s = t_mo[where_n.s].ToString();
                                        }
                                        catch (Exception)
                                        {
                                            jan_n.s = "";
                                        }

                                        z_mt_n.program_n.wmi_s = jan_n.s; step_i = SET_TRACE; continue;
                                    case "_REGISTRY":
                                        try
                                        {
                                            // Reads a value under HKEY_LOCAL_MACHINE, where
                                            // value_n.s is the subkey and where_n.s the value
                                            // name. A missing key or value gives an empty result.
                                            // An exception records the error and empties
                                            // value_n.s, so registry_key_s is cleared as well.
                                            RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(value_n.s);
                                            jan_n.s = z_n.registry_s = null == registryKey ? null : registryKey.GetValue(where_n.s)?.ToString();
                                            if (null == (object)jan_n.s)
                                            {
                                                jan_n.s = z_n.registry_s = "";
                                            }
                                        }
                                        catch (Exception ex0)
                                        { set_fix_i = z_n.SW_ERROR; set_err_s = ex0.Message; value_n.s = ""; }

                                        // registry_key_s keeps the subkey for a later
                                        // _REGISTRY_WRITE.
                                        z_n.registry_key_s = value_n.s; step_i = SET_TRACE; continue;
                                    case "_REGISTRY_WRITE":
                                        // _REGISTRY_WRITE needs sw_setup 1. value_n.s is the value
                                        // name and where_n.s the data, written under the subkey of
                                        // the last _REGISTRY.
                                        if (1 != z_n.sw_setup)
                                        {
                                            z_n.err_s = "NOT SETUP";
                                            section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                        }
                                        // The trace shows "name+data".
                                        jan_n.s = value_n.s + "+" + where_n.s;
                                        i_i = 0; object object_0;
                                        // Data that parses as a 32-bit integer is stored as an
                                        // int, so SetValue writes a DWORD; anything else is stored
                                        // as a string. "42" becomes 42, while "4x" and an empty
                                        // string stay text.
                                        try { object_0 = Convert.ToInt32(where_n.s); }
                                        catch (Exception) { object_0 = where_n.s; }
                                        try
                                        {
                                            // CreateSubKey opens or creates the key. A failure is
                                            // recorded in set_err_s, and the SET goes on with its
                                            // next assignment.
                                            RegistryKey registryKey = Registry.LocalMachine.CreateSubKey(z_n.registry_key_s);
                                            registryKey.SetValue(value_n.s, object_0);
                                        }
                                        catch (Exception ex1) { set_fix_i = z_n.SW_ERROR; set_err_s = ex1.Message; }
                                        step_i = SET_TRACE; continue;
                                    case "_UPPER":
                                        // _UPPER and _LOWER convert both parts and join them, so
                                        // "ab+cd" gives "ABCD".
                                        jan_n.s = z_mt_n.program_n.upper_s = z_n.upper_s(value_n.s) + z_n.upper_s(where_n.s); step_i = SET_TRACE; continue;
                                    case "_LOWER":
                                        jan_n.s = z_mt_n.program_n.lower_s = z_n.lower_s(value_n.s) + z_n.lower_s(where_n.s); step_i = SET_TRACE; continue;
                                    case "_PERSON":
                                        z_n.person_s = where_n.s; jan_n.s = where_n.s; step_i = SET_TRACE; continue;
                                    case "_PASSWORD":
                                        // _PASSWORD computes a value only after a successful
                                        // _PASSWORD64_CHECK in this call, or for two fixed job_s
                                        // values. Otherwise it stores an empty string.
                                        if (sw_password64_b || z_n.equal_b(z_n.job_s, "ZZZZ010121", "ZZZZ010124"))
                                            jan_n.s = z_n.password_s = ii_password_l.pwd_s(value_n.s, z_n.setup_s, where_n.s, z_n);
                                        else
                                            jan_n.s = z_n.password_s = "";

                                        step_i = SET_TRACE; continue;
                                    case "_LANG_SYSTEM":
                                        // _LANG_SYSTEM joins both parts.
                                        jan_n.s = z_n.lang_system_s = value_n.s + where_n.s; step_i = SET_TRACE; continue;
                                    case "_FIND_CHAR":
                                        // _FIND_CHAR gives the 1-based position of the first
                                        // character of value_n.s that occurs in where_n.s, or 0 if
                                        // there is none. "ABC" with "CX" gives 3, and an empty
                                        // text gives 0.
                                        for (i_i = 0; z_n.length(value_n.s) > i_i; i_i++)
                                        {
                                            for (j_i = 0; z_n.length(where_n.s) > j_i; j_i++)
                                                if (z_n.get_c(value_n.s, i_i) == z_n.get_c(where_n.s, j_i))
                                                    break;
                                            if (z_n.length(where_n.s) > j_i)
                                                break;
                                        }
                                        // Running off the end means no match; -1 plus 1 gives 0.
                                        if (z_n.length(value_n.s) == i_i)
                                            i_i = -1;
                                        jan_n.s = z_mt_n.program_n.find_char_s = z_n.to_string_s(i_i + 1); step_i = SET_TRACE; continue;
                                    case "_FIND_CHAR_NOT":
                                        // _FIND_CHAR_NOT gives the position of the first character
                                        // not found in where_n.s. "AAB" with "A" gives 3. A text
                                        // whose characters are all in the set gives 0.
                                        for (i_i = 0; z_n.length(value_n.s) > i_i; i_i++)
                                        {
                                            for (j_i = 0; z_n.length(where_n.s) > j_i; j_i++)
                                                if (z_n.get_c(value_n.s, i_i) == z_n.get_c(where_n.s, j_i))
                                                    break;
                                            if (z_n.length(where_n.s) == j_i)
                                                break;
                                        }
                                        if (z_n.length(value_n.s) == i_i)
                                            i_i = -1;
                                        jan_n.s = z_mt_n.program_n.find_char_not_s = z_n.to_string_s(i_i + 1); step_i = SET_TRACE; continue;
                                    case "_FIND_CHAR_LAST":
                                        // Scans backwards. When nothing matches, the loop leaves
                                        // i_i at -1, which gives 0. "ABCA" with "A" gives 4.
                                        for (i_i = z_n.length(value_n.s) - 1; 0 <= i_i; i_i--)
                                        {
                                            for (j_i = 0; z_n.length(where_n.s) > j_i; j_i++)
                                                if (z_n.get_c(value_n.s, i_i) == z_n.get_c(where_n.s, j_i))
                                                    break;
                                            if (z_n.length(where_n.s) > j_i)
                                                break;
                                        }
                                        jan_n.s = z_mt_n.program_n.find_char_last_s = z_n.to_string_s(i_i + 1); step_i = SET_TRACE; continue;
                                    case "_FIND_CHAR_LAST_NOT":
                                        // _FIND_CHAR_LAST_NOT gives the last character not in the
                                        // set, or 0 if there is none. "ABAA" with "A" gives 2.
                                        for (i_i = z_n.length(value_n.s) - 1; 0 <= i_i; i_i--)
                                        {
                                            for (j_i = 0; z_n.length(where_n.s) > j_i; j_i++)
                                                if (z_n.get_c(value_n.s, i_i) == z_n.get_c(where_n.s, j_i))
                                                    break;
                                            if (z_n.length(where_n.s) == j_i)
                                                break;
                                        }
                                        jan_n.s = z_mt_n.program_n.find_char_last_not_s = z_n.to_string_s(i_i + 1); step_i = SET_TRACE; continue;
                                    case "_FIND_COUNT":
                                        // Counts non-overlapping matches by restarting after each
                                        // one: "AAAA" with "AA" gives 2. An empty text or pattern
                                        // gives 0.
                                        i_i = 0;
                                        if (!z_n.equal_b(where_n.s, "") && !z_n.equal_b(value_n.s, ""))
                                            for (j_i = 0; 0 <= (j_i = z_n.index(value_n.s, where_n.s, j_i)); j_i += z_n.length(where_n.s))
                                                i_i++;
                                        jan_n.s = z_mt_n.program_n.find_count_s = i_i.ToString(); step_i = SET_TRACE; continue;
                                    case "_FIND_STRING":
                                        // The 1-based index of the first match. No match makes the
                                        // index -1, so the result is 0, the same as for empty
                                        // inputs.
                                        jan_n.s = z_mt_n.program_n.find_string_s = z_n.to_string_s(z_n.equal_b(where_n.s, "") || z_n.equal_b(value_n.s, "") ? 0 : z_n.index(value_n.s, where_n.s) + 1); step_i = SET_TRACE; continue;
                                    case "_FIND_STRING_NOT":
                                        // _FIND_STRING_NOT steps through value_n.s in blocks of
                                        // the pattern length and returns the first block that
                                        // differs. An empty text gives 0, and an empty or longer
                                        // pattern gives 1.
                                        if (z_n.equal_b(value_n.s, ""))
                                            i_i = -1;
                                        else if (z_n.equal_b(where_n.s, "") || z_n.length(where_n.s) > z_n.length(value_n.s))
                                            i_i = 0;
                                        else
                                        {
                                            // j_i is the last start at which a full block still
                                            // fits. "ABABA" with "AB" gives j_i 4, so the loop
                                            // stops at index 4 and the result is 5. "ABAB" matches
                                            // to the end, i_i equals the length, and the result is
                                            // 0.
                                            j_i = z_n.length(value_n.s) - z_n.length(where_n.s) + 1;
                                            for (i_i = 0; j_i > i_i; i_i += z_n.length(where_n.s))
                                                if (!z_n.equal_b(z_n.substring_s(value_n.s, i_i, z_n.length(where_n.s)), where_n.s))
                                                    break;
                                            if (z_n.length(value_n.s) == i_i)
                                                i_i = -1;
                                            else
                                                if (z_n.length(value_n.s) < i_i)
                                                i_i -= z_n.length(where_n.s);
                                        }

                                        jan_n.s = z_mt_n.program_n.find_string_not_s = z_n.to_string_s(i_i + 1); step_i = SET_TRACE; continue;
                                    case "_FIND_STRING_LAST":
                                        // Same as _FIND_STRING, but for the last match.
                                        jan_n.s = z_mt_n.program_n.find_string_last_s = z_n.to_string_s(z_n.equal_b(where_n.s, "") || z_n.equal_b(value_n.s, "") ? 0 : z_n.last_index(value_n.s, where_n.s) + 1); step_i = SET_TRACE; continue;
                                    case "_FIND_STRING_LAST_NOT":
                                        // _FIND_STRING_LAST_NOT steps backwards in blocks of the
                                        // pattern length, starting at the end. An empty pattern
                                        // gives the text length, and a pattern longer than the
                                        // text gives 1.
                                        if (z_n.equal_b(where_n.s, ""))
                                            i_i = z_n.length(value_n.s) - 1;
                                        else
                                            if (z_n.length(where_n.s) > z_n.length(value_n.s))
                                            i_i = 0;
                                        else
                                        {
                                            // "ABXAB" with "AB" matches at index 3, differs at
                                            // index 1, and gives 2. "ABAB" matches back to the
                                            // start and leaves i_i at minus the pattern length,
                                            // which gives 0. A shorter leftover at the front, as
                                            // in "XABAB", gives 1.
                                            i_i = z_n.length(value_n.s) - z_n.length(where_n.s);
                                            for (; 0 <= i_i; i_i -= z_n.length(where_n.s))
                                                if (z_n.substring_s(value_n.s, i_i, z_n.length(where_n.s)) != where_n.s)
                                                    break;
                                            if (0 == (i_i) + (z_n.length(where_n.s)))
                                                i_i = -1;
                                            else if (0 > i_i)
                                                i_i = 0;
                                        }

                                        // An empty text gives 0, whatever the pattern.
                                        jan_n.s = z_mt_n.program_n.find_string_last_not_s = z_n.to_string_s(z_n.equal_b(value_n.s, "") ? 0 : i_i + 1); step_i = SET_TRACE; continue;
                                }

                                if (sw_q_program_b) break;

                                // All other assignments use all pieces joined.
                                value_n.s += where_n.s;

                                // reserv_i -1 means an ordinary data item.
                                if (-1 == reserv_i)
                                {
                                    if (z_n.equal_b(property_s, ""))
                                    {
                                        // Without a property, the value is stored with
                                        // w_data_set_b, and only the first failure is kept. The
                                        // step moves past SET_TRACE, so no trace line is written
                                        // here.
                                        if (w_data_set_b(value_n.s) != 0 && z_n.SW_OFF == set_fix_i)
                                        {
                                            set_fix_i = z_n.SW_ERROR;
                                            set_err_s = z_n.err_s;
                                        }
                                        step_i = SET_TRACE + 1;
                                        continue;
                                    }
                                    // By default the trace shows the value as it was assigned.
                                    jan_n.s = value_n.s;
                                    switch (z_n.upper_s(property_s))
                                    {
                                        case "@MARK2":
                                            // @MARK2 accepts only blank, '/', '!' or 'O', and not
                                            // at all on an item whose mark is already 'N'. An
                                            // empty value becomes a single space.
                                            if ('N' == w_data_n.mark2_c || !z_n.equal_b(value_n.s, "", " ", "/", "!", "O"))
                                            {
                                                z_n.err_s = "SET{..@MARK2='" + value_n.s + "'error";
                                                section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                            }
                                            jan_n.s = z_n.equal_b(value_n.s, "") ? " " : value_n.s;
                                            w_data_n.mark2_c = z_n.get_c(jan_n.s, 0);
                                            step_i = SET_TRACE;
                                            continue;
                                        case "@MARK3":
                                            // @MARK3 takes a comparison operator or blank, and a
                                            // single space is stored as empty.
                                            if (!z_n.equal_b(value_n.s, "", " ", "=", "<", ">", "<=", ">=", "<>"))
                                            {
                                                z_n.err_s = "SET{..@MARK3='" + value_n.s + "' error";
                                                section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                            }
                                            jan_n.s = z_n.equal_b(value_n.s, " ") ? "" : value_n.s;
                                            w_data_n.mark3_s = jan_n.s;
                                            step_i = SET_TRACE;
                                            continue;
                                        case "@MARK4":
                                            // @MARK4 takes blank or 'G', and a single space is
                                            // stored as empty.
                                            if (!z_n.equal_b(value_n.s, "", " ", "G"))
                                            {
                                                z_n.err_s = "SET{..@MARK4='" + value_n.s + "' error";
                                                section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                            }
                                            jan_n.s = z_n.equal_b(value_n.s, " ") ? "" : value_n.s;
                                            w_data_n.mark4_s = jan_n.s;
                                            step_i = SET_TRACE;
                                            continue;
                                        case "@TYPE1":
                                            // For @TYPE1, an empty value becomes a space.
                                            jan_n.s = z_n.equal_b(value_n.s, "") ? " " : value_n.s;
                                            w_data_n.type1_s = jan_n.s;
                                            step_i = SET_TRACE;
                                            continue;
                                        case "@TYPE2":
                                            jan_n.s = z_n.equal_b(value_n.s, "") ? " " : value_n.s;
                                            // When TYPE1 starts with '+' or '-', TYPE2 may change
                                            // only within the pair ' '/'Z' or within 'C'/'E'. For
                                            // example, 'Z' to ' ' passes and 'Z' to 'C' fails.
                                            // Other items accept ' ', 'I', 'L', 'R', 'K', '*' or
                                            // 'X'.
                                            if (z_n.find_char_b(z_n.get_c(w_data_n.type1_s, 0), "+-"))
                                            {
                                                if ((!z_n.find_char_b(w_data_n.type2_c, " Z") || !z_n.find_char_b(z_n.get_c(jan_n.s, 0), " Z"))
                                                     && (!z_n.find_char_b(w_data_n.type2_c, "CE") || !z_n.find_char_b(z_n.get_c(jan_n.s, 0), "CE")))
                                                {
                                                    z_n.err_s = "SET{..@TYPE2='" + jan_n.s + "' error";
                                                    section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                                }
                                            }
                                            else
                                                if (!z_n.find_char_b(z_n.get_c(jan_n.s, 0), " ILRK*X"))
                                            {
                                                z_n.err_s = "SET{..@TYPE2='" + jan_n.s + "' error";
                                                section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                            }
                                            // Only the first character is stored.
                                            w_data_n.type2_c = z_n.get_c(jan_n.s, 0);
                                            step_i = SET_TRACE;
                                            continue;
                                        case "@LENGTH0":
                                            // @LENGTH0 and @LENGTH1 apply only to names starting
                                            // with 'W'. A non-numeric value aborts, as reported
                                            // through return_b.
                                            if (!z_n.starts_with_b(w_data_n.name_s, "W"))
                                            {
                                                z_n.err_s = "(" + w_data_n.name_s + "@LENGTH0)error(W...)";
                                                section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                            }
                                            w_data_n.length0 = z_n.to_int(value_n.s, '+', 0, 1);
                                            if (!z_n.return_b)
                                            {
                                                section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                            }
                                            step_i = SET_TRACE;
                                            continue;
                                        case "@LENGTH1":
                                            if (!z_n.starts_with_b(w_data_n.name_s, "W"))
                                            {
                                                z_n.err_s = "(" + w_data_n.name_s + "@LENGTH1)error(W...)";
                                                section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                            }
                                            w_data_n.length1 = z_n.to_int(value_n.s, '+', 0, 1);
                                            if (!z_n.return_b)
                                            {
                                                section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                            }
                                            step_i = SET_TRACE;
                                            continue;
                                        case "@LENGTH2":
                                            // @LENGTH2 is refused when TYPE1 is '+' or '-'.
                                            // Otherwise the value is converted like the other
                                            // lengths.
                                            if (z_n.equal_b(w_data_n.type1_s, "+", "-"))
                                            {
                                                z_n.err_s = "(" + w_data_n.name_s + "@LENGTH2)error(TYPE1!='+','-')";
                                                section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                            }
                                            w_data_n.length2 = z_n.to_int(value_n.s, '+', 0, 1);
                                            if (!z_n.return_b)
                                            {
                                                section_i = SECTION_ABORT; sw_q_program_b = true; break;
                                            }
                                            step_i = SET_TRACE;
                                            continue;
                                        case "@COLOR":
                                            // @COLOR is accepted but only traced.
                                            step_i = SET_TRACE;
                                            continue;
                                        case "@WHERE":
                                            // @WHERE and @SELECT store the text as given.
                                            w_data_n.where_s = value_n.s;
                                            step_i = SET_TRACE;
                                            continue;
                                        case "@SELECT":
                                            w_data_n.select_s = value_n.s;
                                            step_i = SET_TRACE;
                                            continue;
                                        default:
                                            // Any other property name aborts the section.
                                            z_n.err_s = "(.." + property_s + ")error(propaty)";
                                            section_i = SECTION_ABORT;
                                            sw_q_program_b = true;
                                            break;
                                    }
                                }
                                else
                                    switch (z_n.upper_s(group_n.s))
                                    {
                                        case "_CODE":
                                            // For _CODE, an empty value gives "1"; otherwise the
                                            // result is the kind code of the first character.
                                            jan_n.s = z_mt_n.program_n.code_s = z_n.equal_b(value_n.s, "") ? "1" : z_n.kind_code(z_n.get_c(value_n.s, 0)).ToString(); break;
                                        case "_CODE39":
                                            jan_n.s = z_mt_n.program_n.code39_s = z_n.code39_s(value_n.s); break;
                                        case "_DIGIT11":
                                            jan_n.s = z_mt_n.program_n.digit11_s = z_n.digit11_s(value_n.s); break;
                                        case "_DATE":
                                            // _DATE and _DATE_GOOD store the same date_good_s
                                            // result in different fields.
                                            jan_n.s = z_mt_n.program_n.date_s = z_n.date_good_s(value_n.s, 0); break;
                                        case "_DATE_GOOD":
                                            jan_n.s = z_mt_n.program_n.date_good_s = z_n.date_good_s(value_n.s, 0); break;
                                        case "_DATETIME":
                                            jan_n.s = z_mt_n.program_n.date_time_s = z_n.date_time_edit_s(value_n.s, 2); break;
                                        case "_DATETIME_GOOD":
                                            jan_n.s = z_mt_n.program_n.date_time_good_s = z_n.date_time_good_s(value_n.s); break;
                                        case "_EDIT":
                                            // _EDIT records a failed edit as the SET error but
                                            // still stores the result. _EDIT_ERROR ignores the
                                            // result of edit_b.
                                            if (!z_mt_n.edit_b(jan_n, value_n.s)) { set_fix_i = z_n.SW_ERROR; set_err_s = z_n.err_s; }
                                            z_mt_n.program_n.edit_s = jan_n.s; break;
                                        case "_EDIT_ERROR":
                                            z_mt_n.edit_b(jan_n, value_n.s); z_mt_n.program_n.edit_error_s = jan_n.s; break;
                                        case "_ENVIRONMENT":
                                            z_mt_n.program_n.environment_s = jan_n.s = z_n.environment_s(value_n.s); break;
                                        case "_ESC":
                                            // _ESC and _RETURN_SQL turn on only for "1"; any other
                                            // value turns them off.
                                            z_mt_n.program_n.sw_esc_b = z_n.equal_b(value_n.s, "1");
                                            jan_n.s = value_n.s; break;
                                        case "_FULL_SIZE":
                                            jan_n.s = z_mt_n.program_n.full_size_s = z_n.full_size_s(value_n.s); break;
                                        case "_RETURN_SQL":
                                            z_n.sw_return_sql = z_n.equal_b(value_n.s, "1") ? 1 : 0;
                                            jan_n.s = value_n.s; break;
                                        case "_SPACE":
                                            jan_n.s = "";
                                            // _SPACE replaces every control character below ' '
                                            // with a space, so A, tab, B becomes "A B".
                                            for (k_i = 0; k_i < z_n.length(value_n.s); k_i++)
                                                jan_n.s += ' ' > z_n.get_c(value_n.s, k_i) ? ' ' : z_n.get_c(value_n.s, k_i);
                                            z_mt_n.program_n.space_s = jan_n.s; break;
                                        case "_SPACE_ERASE":
                                            // _SPACE_ERASE removes every space.
                                            z_mt_n.program_n.space_erase_s = jan_n.s = z_n.replace_s(value_n.s, " ", ""); break;
                                        case "_HAVING":
                                            value_n.s = z_n.trim_s(value_n.s);
                                            // _HAVING trims the value and adds "HAVING " unless
                                            // the value is empty or already starts with it.
                                            // "SUM(X)>0" becomes "HAVING SUM(X)>0".
                                            jan_n.s = z_mt_n.program_n.having_s = (z_n.equal_b(value_n.s, "") || z_n.starts_with_b(value_n.s, "HAVING ") ? "" : "HAVING ") + value_n.s; break;
                                        case "_JAN":
                                            jan_n.s = z_mt_n.program_n.jan_s = z_n.jan_s(value_n.s); break;
                                        case "_NEXT":
                                            jan_n.s = z_mt_n.program_n.next_s = z_n.next_s(value_n.s); break;
                                        case "_REAL_TEST":
                                            // "ALTER" switches test_s and real_test_s between REAL
                                            // and TEST and reloads settings with init_fix_b, but
                                            // only for one fixed job_s. Other values need one of
                                            // the listed job prefixes, sw_setup 1, or the listed
                                            // menu permission. "REAL" takes effect only while
                                            // test_s is REAL; anything else selects TEST.
                                            if (z_n.equal_b(value_n.s, "ALTER"))
                                            {
                                                if (z_n.equal_b(z_n.job_s, "ZZZZ010220"))
                                                {
                                                    if (z_n.equal_b(z_n.test_s, "REAL"))
                                                    { jan_n.s = z_n.real_test_s = z_n.test_s = "TEST"; }
                                                    else
                                                    { jan_n.s = z_n.real_test_s = z_n.test_s = "REAL"; }
                                                    z_mt_n.init_fix_b();
                                                }
                                            }
                                            else
                                                if (z_n.starts_with_b(z_n.job_s, "ZZZZ01") || z_n.starts_with_b(z_n.job_s, "ZZZZ99") || 1 == z_n.sw_setup || z_n.equal_b(z_n.menu_permission_s, "ZZZZ"))
                                                {
                                                    if (z_n.equal_b(value_n.s, "REAL"))
                                                    {
                                                        if (z_n.equal_b(z_n.test_s, "REAL")) { jan_n.s = z_n.real_test_s = "REAL"; }
                                                    }
                                                    else
                                                    { jan_n.s = z_n.real_test_s = "TEST"; }
                                                }
                                            break;
                                        case "_SQL_LIMIT":
                                            // _SQL_LIMIT is held in sql_limit_org until the next
                                            // SQL1, SQL2, IPRINT, ICHART, SQL_FILE or SQL_FILE2
                                            // copies it to sql_limit and resets it to 0. It
                                            // therefore applies to a single query.
                                            z_mt_n.program_n.sql_limit_org = z_n.to_int(value_n.s, '+', 0, 0);
                                            jan_n.s = value_n.s; break;
                                        case "_TRACE":
                                            // _TRACE only switches between "0" and "1". A value
                                            // equal to the current state, or any other value,
                                            // changes nothing and traces empty.
                                            if (z_n.equal_b(z_n.sw_trace_s, "0") && z_n.equal_b(value_n.s, "1"))
                                            { jan_n.s = z_n.sw_trace_s = "1"; }
                                            else
                                                if (z_n.equal_b(z_n.sw_trace_s, "1") && z_n.equal_b(value_n.s, "0"))
                                            { jan_n.s = z_n.sw_trace_s = "0"; }
                                            else jan_n.s = "";
                                            break;
                                        case "_TRIM":
                                            // _TRIM stores the trimmed value without setting
                                            // jan_n.
                                            z_n.trim_trim_s = z_n.trim_s(value_n.s); break;
                                        case "_JOB":
                                            // _JOB may be set only in 'M' and 'F' programs.
                                            if (z_n.equal_b(z_mt_n.program_c, 'M', 'F'))
                                            { jan_n.s = z_n.job_s = value_n.s; }
                                            else
                                            {
                                                z_n.err_s = "_JOBerror(NOT Menu,File)";
                                                section_i = SECTION_ABORT; sw_q_program_b = true;
                                            }
                                            break;
                                        case "_ARG":
                                            z_mt_n.program_n.arg_s = jan_n.s = z_n.arg_set_s(value_n.s); break;
                                        case "_SETUP":
                                            // _SETUP changes the setup text only with sw_setup 1;
                                            // otherwise the assignment is ignored.
                                            if (1 == z_n.sw_setup)
                                            { jan_n.s = z_n.setup_s = value_n.s; }
                                            break;
                                        case "_DB_SOFT":
                                            jan_n.s = value_n.s; z_mt_n.set_db_soft_v(jan_n.s); break;
                                        case "_INSTANCE":
                                            // Changing the instance first stores it, then calls
                                            // sql_close_v with COMMIT.
                                            jan_n.s = z_n.instance_s = value_n.s;
                                            z_mt_n.sql_n.sql_close_v(z_n.COMMIT, 0);
                                            break;
                                        case "_LOGIN_PASSWORD":
                                            jan_n.s = z_mt_n.program_n.login_password_s = value_n.s; break;
                                        case "_LOGIN_ID":
                                            jan_n.s = z_mt_n.program_n.login_id_s = value_n.s; break;
                                        case "_SERVER_NAME":
                                            jan_n.s = z_n.server_name_s = value_n.s;
                                            // _SERVER_NAME and _SYSTEM call set_db_v after storing
                                            // the name.
                                            z_mt_n.set_db_v();
                                            break;
                                        case "_SYSTEM":
                                            jan_n.s = z_n.system_s = value_n.s;
                                            z_mt_n.set_db_v();
                                            // _SYSTEM also rebuilds exe_option_s so that it ends
                                            // in server_system.I. Server "S1" and system "AB" give
                                            // "S1_AB.I", the same file name that WRITE_SYSTEM
                                            // writes.
                                            z_n.exe_option_s = z_n.exe_param_s + " " + z_n.server_name_s + "_" + z_n.system_s + ".I";
                                            break;
                                        case "_SYSTEM_NAME":
                                            jan_n.s = z_n.system_name_s = value_n.s; break;
                                        case "_PASSWORD_LINK":
                                            // The three password settings need sw_setup 1. Each
                                            // passes the setting name, kept in group_n.s, to
                                            // pwddb_s. Without setup the trace shows an empty
                                            // value and nothing is stored.
                                            if (1 == z_n.sw_setup)
                                            { jan_n.s = z_n.password_link_s = ii_password_l.pwddb_s(value_n.s, group_n.s, z_n, "IN"); }
                                            else
                                                jan_n.s = "";
                                            break;
                                        case "_PASSWORD_REAL":
                                            if (1 == z_n.sw_setup)
                                            { jan_n.s = z_n.password_real_s = ii_password_l.pwddb_s(value_n.s, group_n.s, z_n, "IN"); }
                                            else
                                                jan_n.s = "";
                                            break;
                                        case "_PASSWORD_TEST":
                                            if (1 == z_n.sw_setup)
                                            { jan_n.s = z_n.password_test_s = ii_password_l.pwddb_s(value_n.s, group_n.s, z_n, "IN"); }
                                            else
                                                jan_n.s = "";
                                            break;
                                        case "_PASSWORD64_CHECK":
                                            // _PASSWORD64_CHECK pads the value to 64 characters
                                            // and checks it only with sw_setup 1 and a non-empty
                                            // value; otherwise the result is "NG". "OK" enables
                                            // _PASSWORD for the rest of this call.
                                            jan_n.s = z_n.password64_check_s = 1 == z_n.sw_setup && !z_n.equal_b(value_n.s, "") ? ii_password_l.pwd64_s((z_n.pad_end_s(value_n.s, 64)), z_n) : "NG";
                                            if (z_n.equal_b(z_n.password64_check_s, "OK")) sw_password64_b = true;
                                            break;
                                        case "_X":
                                            jan_n.s = z_n.x_s = value_n.s; break;
                                        case "_SET":
                                            jan_n.s = z_n.set_s = value_n.s; break;
                                        default:
                                            // A reserved name that has no case here.
                                            z_n.err_s = "PROGRAM MISS (" + z_n.upper_s(group_n.s) + ")";
                                            section_i = SECTION_ABORT;
                                            sw_q_program_b = true;
                                            break;
                                    }

                                if (sw_q_program_b) break;
                            }

                            // The trace shows the name, the property and the stored value.
                            if (SET_TRACE >= step_i)
                                z_mt_n.trace_v(0, group_n.s + z_n.upper_s(property_s) + "=" + jan_n.s);

                            // '}' ends the SET. A recorded failure becomes the command result, and
                            // the state moves to SECTION_RESULT.
                            if ('}' == edit_c)
                            {
                                sw_fix = set_fix_i;
                                z_n.err_s = set_err_s;
                                section_i = SECTION_RESULT;
                                sw_q_program_b = true;
                                break;
                            }

                            // Otherwise a ',' was read and the next name follows. An empty name
                            // restarts at SET_PLUS with the item and property of the previous
                            // assignment.
                            if (!edit_word_b(group_n, "+="))
                            {
                                section_i = SECTION_ABORT;
                                sw_q_program_b = true;
                                break;
                            }

                            if (z_n.equal_b(group_n.s, ""))
                                step_i = SET_PLUS;
                            else
                                step_i = SET_NAME;
                        }
                        // Reached only after the SET loop has chosen a new state.
                        continue;
                    case "IF":
                    case "IF_NOT":
                        z_mt_n.program_n.sw_text_b = false;
                        // A skipped IF still sets SKIP_IF, so the command it guards is skipped as
                        // well.
                        if (CONTINUE_NORMAL != return_i)
                        { return_i = SKIP_IF; section_i = SECTION_NEXT; continue; }

                        sw_not_b = false;
                        // A '!' before the left name that is not part of "!=" is kept as a '!'
                        // prefix on the name text given to set_data_b.
                        if (z_n.length(edit_s) > edit + 2 && '!' == z_n.get_c(edit_s, edit) && '=' != z_n.get_c(edit_s, edit + 1))
                        {
                            edit++;
                            sw_not_b = true;
                        }

                        // The left name ends at the first operator character.
                        if (!edit_word_b(where_n, "=><!/%"))
                        {
                            section_i = SECTION_ABORT;
                            continue;
                        }
                        if (sw_not_b)
                            where_n.s = "!" + where_n.s;

                        step_i = 0;
                        while (true)
                        {
                            if (IF_LEFT >= step_i)
                            {
                                // Evaluates the left operand into group_n; cmp_c_sx[0] gets its
                                // kind.
                                if (!set_data_b(group_n, group_1_n, where_n.s)) { section_i = SECTION_ABORT; sw_q_program_b = true; break; }

                                cmp_c_sx[0] = group_1_n.c;
                                sw_list_blank = 0;

                                // When the left name (after an optional '$') starts with '#', '!'
                                // or '@' and has more than one character, the comparison uses the
                                // kind of the right operand instead.
                                if (1 < z_n.length(where_n.s))
                                {
                                    if ('$' == z_n.get_c(where_n.s, 0)) j_i = 1; else j_i = 0;
                                    if (z_n.equal_b(z_n.get_c(where_n.s, j_i), '#', '!', '@'))
                                        sw_list_blank = 1;
                                }
                            }

                            greater_i = equal_i = less_i = 0;
                            match_s = "";
                            // After '!': "!<" means greater or equal, "!>" equal or less, "!="
                            // greater or less, "!/" does not start with, and "!%" does not end
                            // with; anything else aborts. Without '!': '=' means equal, '/' starts
                            // with, '%' ends with, '<', "<>" and "<=" as written, and '>' with
                            // "><" or ">=".
                            if ('!' == edit_c)
                            {
                                if (edit_left_b("<"))
                                { greater_i = equal_i = 1; }
                                else if (edit_left_b(">"))
                                { equal_i = less_i = 1; }
                                else if (edit_left_b("="))
                                { greater_i = less_i = 1; }
                                else if (edit_left_b("/"))
                                { match_s = "/"; }
                                else if (edit_left_b("%"))
                                { match_s = "%"; }
                                else
                                {
                                    section_i = SECTION_ABORT;
                                    sw_q_program_b = true;
                                    break;
                                }
                            }
                            else if ('=' == edit_c)
                                equal_i = 1;
                            else if ('/' == edit_c)
                            { equal_i = 1; match_s = "/"; }
                            else if ('%' == edit_c)
                            { equal_i = 1; match_s = "%"; }
                            else if ('<' == edit_c)
                            {
                                less_i = 1;
                                if (edit_left_b(">")) greater_i = 1;
                                else if (edit_left_b("=")) equal_i = 1;
                            }
                            else
                            {
                                // The last branch handles '>', because the word ended at one of
                                // "=><!/%".
                                greater_i = 1;
                                if (edit_left_b("<")) less_i = 1;
                                else if (edit_left_b("=")) equal_i = 1;
                            }

                            // The right operand ends at ',' (another condition follows) or '}'.
                            if (!edit_word_b(where_n, ",}")) { section_i = SECTION_ABORT; sw_q_program_b = true; break; }

                            if (!set_data_b(value_n, group_1_n, where_n.s)) { section_i = SECTION_ABORT; sw_q_program_b = true; break; }
                            // The kind of the right operand, used when sw_list_blank is 1.
                            cmp_c_sx[1] = group_1_n.c;

                            if (z_n.equal_b(match_s, ""))
                            {
                                ii_zz_l compare_n = new ii_zz_l();
                                compare_n.s = jan_n.s;
                                // compare returns 0 for true, 9 for an error, and another value
                                // for false. jan_n carries the operator text into and out of
                                // compare for the trace.
                                sw_fix = z_n.compare(compare_n, group_n.s, cmp_c_sx[sw_list_blank], greater_i, equal_i, less_i, value_n.s);
                                jan_n.s = compare_n.s;
                            }
                            else
                            {
                                // Prefix and suffix tests, where 0 means true. When equal_i is 0,
                                // in the '!' forms, the result is inverted.
                                if (z_n.equal_b(match_s, "/"))
                                    if (z_n.starts_with_b(group_n.s, value_n.s))
                                        sw_fix = 0;
                                    else
                                        sw_fix = 1;
                                else
                                    if (z_n.ends_with_b(group_n.s, value_n.s))
                                    sw_fix = 0;
                                else
                                    sw_fix = 1;

                                if (0 == equal_i)
                                    if (0 == sw_fix)
                                        sw_fix = 1;
                                    else
                                        sw_fix = 0;
                                // The trace shows "/", "%", "!/" or "!%".
                                jan_n.s = (0 == equal_i ? "!" : "") + match_s;
                            }

                            // Each condition is traced with its kind, both values and the outcome.
                            z_mt_n.trace_v(0, "" + cmp_c_sx[sw_list_blank] + "\"" + group_n.s + "\"" + jan_n.s + (0 == sw_fix ? "(True)" : "(False)") + "\"" + value_n.s + "\"");

                            // Conditions after ',' are combined with OR. The first true one ends
                            // the IF with CONTINUE_IF, reaching '}' with none true gives SKIP_IF,
                            // and 9 aborts.
                            if (0 == sw_fix)
                            {
                                return_i = CONTINUE_IF;
                                section_i = SECTION_IF_RESULT;
                                sw_q_program_b = true;
                                break;
                            }

                            if (9 == sw_fix)
                            {
                                section_i = SECTION_ABORT;
                                sw_q_program_b = true;
                                break;
                            }

                            if ('}' == edit_c)
                            {
                                return_i = SKIP_IF;
                                section_i = SECTION_IF_RESULT;
                                sw_q_program_b = true;
                                break;
                            }

                            // The next condition may start with '!' like the first one.
                            sw_not_b = false;
                            if (z_n.length(edit_s) > edit + 2 && '!' == z_n.get_c(edit_s, edit) && '=' != z_n.get_c(edit_s, edit + 1))
                            {
                                edit++;
                                sw_not_b = true;
                            }

                            if (!edit_word_b(where_n, "=><!/%"))
                            {
                                section_i = SECTION_ABORT;
                                sw_q_program_b = true;
                                break;
                            }

                            if (sw_not_b)
                                where_n.s = "!" + where_n.s;

                            // An empty left name, as in "IF{A=1,=2}", keeps A as the left value:
                            // the IF is true when A is 1 or 2.
                            if (!z_n.equal_b(where_n.s, "")) step_i = IF_LEFT; else step_i = IF_RIGHT;
                        }
                        continue;
                    case "JUMP":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT; continue;
                        }

                        // An empty JUMP{} skips; see the handling of ';' above.
                        if (z_n.equal_b(opt1_s, ""))
                        { section_i = SECTION_SKIP; sw_jump_null = 1; continue; }

                        // Label names are stored upper-cased, so the target is upper-cased too.
                        opt1_s = z_n.upper_s(opt1_s);
                        // Searches labels in text order and takes the first one with that name
                        // after the current position, so JUMP only moves forward. If there is no
                        // such label, the section aborts.
                        for (i_i = 0; z_n.count(label_a) > i_i; i_i++)
                            if (z_n.equal_b(opt1_s, (string)z_n.get_n(label_a, i_i)) && (int)(z_n.get_n(label_i_a, i_i)) > z_n.prog_n.i)
                            {
                                z_n.prog_n.i = (int)(z_n.get_n(label_i_a, i_i));
                                section_i = SECTION_NEXT;
                                sw_q_program_b = true;
                                break;
                            }

                        if (sw_q_program_b)
                            continue;

                        z_n.err_s = "TAG (" + opt1_s + ":) not found";
                        section_i = SECTION_ABORT;
                        continue;
                    case "BACK":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i)
                        { section_i = SECTION_NEXT; continue; }

                        // An empty BACK{} returns to the position after the last ';' passed, which
                        // is the start of the current statement.
                        if (z_n.equal_b(opt1_s, ""))
                        { section_i = SECTION_NEXT; z_n.prog_n.i = cnt_back_null; continue; }

                        opt1_s = z_n.upper_s(opt1_s);
                        // Searches from the last label backwards for one before the current
                        // position, which is the nearest preceding label of that name.
                        for (i_i = z_n.count(label_a) - 1; 0 <= i_i; i_i--)
                            if (z_n.equal_b(opt1_s, (string)z_n.get_n(label_a, i_i)) && (int)(z_n.get_n(label_i_a, i_i)) < z_n.prog_n.i)
                            {
                                z_n.prog_n.i = (int)(z_n.get_n(label_i_a, i_i));
                                section_i = SECTION_NEXT;
                                sw_q_program_b = true;
                                break;
                            }

                        if (sw_q_program_b)
                            continue;

                        z_n.err_s = "TAG (" + opt1_s + ":) not found";
                        section_i = SECTION_ABORT;
                        continue;
                    case "COMPUTE":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // compute receives 1 for COMPUTE_CUT and 0 for COMPUTE.
                        sw_fix = compute(0);
                        section_i = SECTION_RESULT;
                        continue;
                    case "COMPUTE_CUT":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        sw_fix = compute(1);
                        section_i = SECTION_RESULT;
                        continue;
                    case "EXIT":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i)
                        { section_i = SECTION_NEXT; continue; }

                        // An empty EXIT{} simply ends the section.
                        if (z_n.equal_b(opt1_s, ""))
                        { section_i = SECTION_END; continue; }

                        opt1_s = z_n.upper_s(opt1_s);

                        // EXIT{_END} sets sw_program to the last index of program_list_n.a.
                        if (z_n.equal_b(opt1_s, "_END"))
                        { z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - 1; section_i = SECTION_END; continue; }

                        // A leading sign is skipped for the conversion and then chooses the form.
                        if (z_n.equal_b(z_n.get_c(opt1_s, 0), '-', '+'))
                            i_i = 1;
                        else
                            i_i = 0;

                        i_i = z_n.to_int(z_n.substring_s(opt1_s, i_i), '+', 0, 0);

                        if (z_n.return_b)
                        {
                            // "+1" is valid only for kind "?" outside END and SQL entries and sets
                            // sw_program to -2. Any other number after '+' aborts.
                            if ('+' == z_n.get_c(opt1_s, 0))
                            {
                                if (1 != i_i)
                                {
                                    z_n.err_s = "EXIT NUMBER [" + i_i + "]";
                                    section_i = SECTION_ABORT;
                                    continue;
                                }

                                if (!z_n.equal_b(kind_si, "?"))
                                {
                                    z_n.err_s = "EXIT{+1}; BAD [" + kind_si + "]";
                                    section_i = SECTION_ABORT;
                                    continue;
                                }

                                if (z_n.equal_b(z_mt_n.program_n.now_kind_s, "END", "SQL"))
                                {
                                    z_n.err_s = "EXIT{+1}; BAD [" + z_mt_n.program_n.now_kind_s + "]";
                                    section_i = SECTION_ABORT;
                                    continue;
                                }

                                z_n.sw_program = -2;
                                section_i = SECTION_END;
                                continue;
                            }

                            if ('-' == z_n.get_c(opt1_s, 0))
                            {
                                // "-n" counts back from the list size and stops at 0: with three
                                // entries, "-1" gives 2 and "-5" gives 0.
                                z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - i_i;
                                if (0 > z_n.sw_program)
                                    z_n.sw_program = 0;
                            }
                            else
                            {
                                // A plain number must not exceed the list size.
                                if (i_i > z_n.count(z_mt_n.program_list_n.a))
                                {
                                    z_n.err_s = "EXIT NUMBER [" + i_i + "]";
                                    section_i = SECTION_ABORT;
                                    continue;
                                }

                                z_n.sw_program = i_i;
                            }

                            section_i = SECTION_END;
                            continue;
                        }

                        // A non-numeric operand is resolved by exit_b, and sw_exit 1 is set.
                        if (!z_mt_n.program_n.exit_b(opt1_s, cmd2_s))
                        {
                            section_i = SECTION_ABORT;
                            continue;
                        }

                        z_mt_n.sw_exit = 1;
                        section_i = SECTION_END;
                        continue;
                    case "EXIT2":
                    case "EXIT3":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }

                        opt1_s = z_n.upper_s(opt1_s);

                        if (z_n.equal_b(opt1_s, ""))
                        {
                            // An empty EXIT2{} or EXIT3{} targets the entry after now_cnt. That
                            // entry must exist, and the current kind must be DATA or SET.
                            if (z_mt_n.program_n.now_cnt + 1 < z_n.count(z_mt_n.program_n.now_a) && z_n.equal_b(z_mt_n.program_n.now_kind_s, "DATA", "SET"))
                                z_mt_n.program_n.exit_cnt = z_mt_n.program_n.now_cnt + 1;
                            else
                            {
                                z_n.err_s = "error(last data) " + cmd2_s + "{}";
                                section_i = SECTION_ABORT;
                                continue;
                            }
                        }
                        else
                            if (!z_mt_n.program_n.exit_b(opt1_s, cmd2_s))
                        {
                            section_i = SECTION_ABORT;
                            continue;
                        }

                        // The target entry may not have mark2 'O' or 'N'.
                        if (z_n.equal_b(((ii_data_l)z_n.get_n(z_mt_n.program_n.now_a, z_mt_n.program_n.exit_cnt)).mark2_c, 'O', 'N'))
                        {
                            z_n.err_s = "error(mark2 in('O','N')[" + ((ii_data_l)z_n.get_n(z_mt_n.program_n.now_a, z_mt_n.program_n.exit_cnt)).name_s + "]";
                            section_i = SECTION_ABORT;
                            continue;
                        }

                        // sw_exit is 2 or 3, matching the command.
                        z_mt_n.sw_exit = z_n.equal_b(cmd2_s, "EXIT2") ? 2 : 3;
                        section_i = SECTION_END;
                        continue;
                    case "SQL":
                        // Menu programs may not run SQL.
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // Runs the statement as the chosen user. sql_count_123 keeps the affected
                        // row count.
                        sw_fix = z_mt_n.sql_n.sql_usr(opt1_s, usr_s);
                        z_n.sql_count_123 = z_n.db_affected_cnt;
                        section_i = SECTION_TRACE;
                        continue;
                    case "SQL1":
                    case "SQL2":
                        if (z_n.equal_b(cmd2_s, "SQL1"))
                            sql_no_i = 1;
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // SQL1 fills sql1_a and SQL2 fills sql2_a. sw_sql_ix marks the slot as
                        // filled so that SQL*_FIRST and SQL*_NEXT can check it, and the cursor
                        // sql_cnt_ix is reset.
                        sql_list_a = 1 == sql_no_i ? z_mt_n.program_n.sql1_a : z_mt_n.program_n.sql2_a;
                        z_mt_n.program_n.sw_sql_ix[sql_no_i] = 1;
                        // Takes the one-query limit and clears it for later commands.
                        z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
                        z_mt_n.program_n.sql_limit_org = 0;
                        z_mt_n.program_n.sql_cnt_ix[sql_no_i] = 0;
                        sw_fix = z_mt_n.sql_n.sql_usr(sql_list_a, opt1_s, usr_s);
                        // The record and column counts drive SECTION_SQL_FETCH.
                        z_mt_n.program_n.sql_record_cnt_ix[sql_no_i] = z_n.db_record_cnt;
                        z_mt_n.program_n.sql_column_cnt_ix[sql_no_i] = z_n.db_column_cnt;
                        section_i = SECTION_RESULT;
                        continue;
                    case "SQL1_MENU":
                        sql_no_i = 1;
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // The menu level comes from job_s. Characters 4-5 equal to "00" select
                        // level 1 (MENU1 up to opt1_s). Otherwise, characters 6-7 equal to "00"
                        // select level 2 within the current MENU1, and any other value selects
                        // level 3 within the current MENU1 and MENU2.
                        if (z_n.equal_b(z_n.substring_s(z_n.job_s, 4, 2), "00"))
                        {
                            group_n.s = "1";
                            value_n.s = "<='" + opt1_s + "' AND ZZZZZZ_MENU2='00' AND ZZZZZZ_MENU3='00'";
                        }
                        else
                            if (z_n.equal_b(z_n.substring_s(z_n.job_s, 6, 2), "00"))
                        {
                            group_n.s = "2";
                            value_n.s = "='" + z_n.substring_s(z_n.job_s, 4, 2) + "' AND ZZZZZZ_MENU2<='" + opt1_s + "' AND ZZZZZZ_MENU3='00'";
                        }
                        else
                        {
                            group_n.s = "3";
                            value_n.s = "='" + z_n.substring_s(z_n.job_s, 4, 2) + "' AND ZZZZZZ_MENU2 in('00','" + z_n.substring_s(z_n.job_s, 6, 2) + "') AND ZZZZZZ_MENU3<='" + opt1_s + "'";
                        }

                        // The CASE column gives '-' when the security flag, the permission, or a
                        // current person or group security row matches. It gives '+' when the
                        // permission matches, a branch present only outside REAL and for security
                        // other than GUEST. It gives '*' otherwise, and '=' when person_security_s
                        // is empty. TEST rows are included only outside REAL.
                        if (!('H' == z_n.db_c))
                            jan_n.s = "SELECT ZZZZZZ_MENU" + group_n.s + ",ZZZZZZ_MENU1,ZZZZZZ_MENU2,ZZZZZZ_MENU3,ZZZZZZ_MENU,ZZZZZZ_SECURITY,"
                            + (z_n.equal_b(z_n.person_security_s, "")
                                ? "'='"
                                : "CASE WHEN ZZZZZZ_SECURITY IN('X',' ') OR ('"
                                    + z_n.person_security_s + "'='ADMIN' OR ZZZZZZ_SECURITY='P' AND '"
                                    + z_n.person_security_s + "'='PERSON') AND ZZZZZZ_PERMISSION IN('ZZZZ','" + z_n.person_permission_s + "') OR (EXISTS"
                                    + " (SELECT 'A' FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE X2 WHERE "
                                    + z_mt_n.db_n.cl_s + "ZZZZZZ_MENU0" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU1" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU2" + z_mt_n.db_n.c_s
                                    + "ZZZZZZ_MENU3=ZZZZZZ_JOB" + z_mt_n.db_n.cr_s + " AND ZZZZZZ_PERSON='"
                                    + z_n.person_s + "' AND X2.Z_CANCEL=' '"
                                    + " AND (ZZZZZZ_END_DATE=' ' OR ZZZZZZ_END_DATE>="
                                    + z_mt_n.db_n.now8_s + ") AND (ZZZZZZ_BEGIN_DATE=' ' OR ZZZZZZ_BEGIN_DATE<="
                                    + z_mt_n.db_n.now8_s + "))"
                                    + " OR EXISTS (SELECT 'A' FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_J_TABLE X2 WHERE "
                                    + z_mt_n.db_n.cl_s + "ZZZZZZ_MENU0" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU1" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU2" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU3" + z_mt_n.db_n.cr_s
                                    + "=ZZZZZZ_JOB " + " AND X2.Z_CANCEL=' ' AND EXISTS (SELECT 'A' FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE X3 WHERE X3.ZZZZZZ_GROUP=X2.ZZZZZZ_GROUP AND X3.ZZZZZZ_PERSON='"
                                    + z_n.person_s + "' AND X3.Z_CANCEL=' '"
                                    + " AND (ZZZZZZ_END_DATE=' ' OR ZZZZZZ_END_DATE>="
                                    + z_mt_n.db_n.now8_s + ") AND (ZZZZZZ_BEGIN_DATE=' ' OR ZZZZZZ_BEGIN_DATE<="
                                    + z_mt_n.db_n.now8_s + "))))"
                                    + " THEN '-' "
                                    + (!z_n.equal_b(z_n.test_s, "REAL") && !z_n.equal_b(z_n.person_security_s, "GUEST")
                                        ? "WHEN ('" + z_n.person_permission_s + "' IN ('ZZZZ',ZZZZZZ_PERMISSION) OR ZZZZZZ_PERMISSION IN('ZZZZ','" + z_n.person_permission_s + "'))"
                                            + " AND ('A'<>ZZZZZZ_SECURITY OR 'ADMIN'='" + z_n.person_security_s + "') THEN '+' "
                                        : "")
                                    + "ELSE '*' END"
                              )
                            + " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE X1 WHERE ZZZZZZ_LANG='" + z_n.lang_s + "' AND (ZZZZZZ_MENU0='" + z_n.substring_s(z_n.job_s, 0, 4)
                                + "' AND (ZZZZZZ_MENU1" + value_n.s + " OR ZZZZZZ_MENU1='00' AND ZZZZZZ_MENU2='00') " + "OR ZZZZZZ_MENU0='" + z_n.substring_s(z_n.job_s, 0, 4) + "' AND ZZZZZZ_MENU1='00' "
                                + "AND ZZZZZZ_MENU2='00' AND ZZZZZZ_MENU3 IN('98','99')) AND ZZZZZZ_TEST IN(' '" +
                                                                        (z_n.equal_b(z_n.test_s, "REAL") ? "" : ",'TEST'") +
                                                                        ") AND Z_CANCEL=' ' ORDER BY 2,3,4";
                        else
                            jan_n.s = "SELECT ZZZZZZ_MENU" + group_n.s + ",ZZZZZZ_MENU1,ZZZZZZ_MENU2,ZZZZZZ_MENU3,ZZZZZZ_MENU,ZZZZZZ_SECURITY,"
                            + (z_n.equal_b(z_n.person_security_s, "")
                                ? "'='"
                                : "CASE WHEN ZZZZZZ_SECURITY IN('X',' ') OR ('"
                                    + z_n.person_security_s + "'='ADMIN' OR ZZZZZZ_SECURITY='P' AND '"
                                    + z_n.person_security_s + "'='PERSON') AND ZZZZZZ_PERMISSION IN('ZZZZ','" + z_n.person_permission_s + "') OR X2.ZZZZZZ_JOB IS NOT NULL OR X3.ZZZZZZ_JOB IS NOT NULL THEN '-' "
                                    + (!z_n.equal_b(z_n.test_s, "REAL") && !z_n.equal_b(z_n.person_security_s, "GUEST")
                                        ? "WHEN ('" + z_n.person_permission_s + "' IN ('ZZZZ',ZZZZZZ_PERMISSION) OR ZZZZZZ_PERMISSION IN('ZZZZ','" + z_n.person_permission_s + "')) AND ('A'<>ZZZZZZ_SECURITY OR 'ADMIN'='" + z_n.person_security_s + "') THEN '+' "
                                        : "")
                                    + "ELSE '*' END")
                            + " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE X1 LEFT OUTER JOIN " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE X2 ON "
                                + z_mt_n.db_n.cl_s + "ZZZZZZ_MENU0" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU1" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU2" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU3"
                                + z_mt_n.db_n.cr_s + "=X2.ZZZZZZ_JOB AND X2.ZZZZZZ_PERSON='" + z_n.person_s + "' "
                                + "AND X2.Z_CANCEL=' ' AND (X2.ZZZZZZ_END_DATE=' '"
                                + "   OR X2.ZZZZZZ_END_DATE  >=" + z_mt_n.db_n.now8_s
                                + ") AND (X2.ZZZZZZ_BEGIN_DATE=' ' OR X2.ZZZZZZ_BEGIN_DATE<=" + z_mt_n.db_n.now8_s + ") "
                                + " LEFT OUTER JOIN " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_J_TABLE X3 ON "
                                + z_mt_n.db_n.cl_s + "ZZZZZZ_MENU0" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU1" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU2" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU3"
                                + z_mt_n.db_n.cr_s + "=X3.ZZZZZZ_JOB "
                                + " AND X3.Z_CANCEL=' ' AND EXISTS (SELECT 'A' FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE X4 WHERE X4.ZZZZZZ_GROUP=X3.ZZZZZZ_GROUP AND X4.ZZZZZZ_PERSON='" + z_n.person_s + "' "
                                + "AND X4.Z_CANCEL=' ' AND (X4.ZZZZZZ_END_DATE=' '"
                                + "   OR X4.ZZZZZZ_END_DATE>=" + z_mt_n.db_n.now8_s
                                + ") AND (X4.ZZZZZZ_BEGIN_DATE=' ' OR X4.ZZZZZZ_BEGIN_DATE<=" + z_mt_n.db_n.now8_s + "))"
                                + "  WHERE ZZZZZZ_LANG='" + z_n.lang_s + "' AND (ZZZZZZ_MENU0='" + z_n.substring_s(z_n.job_s, 0, 4)
                                + "' AND (ZZZZZZ_MENU1" + value_n.s + " OR ZZZZZZ_MENU1='00' AND ZZZZZZ_MENU2='00') " + "OR ZZZZZZ_MENU0='" + z_n.substring_s(z_n.job_s, 0, 4)
                                + "' AND ZZZZZZ_MENU1='00' AND ZZZZZZ_MENU2='00' AND ZZZZZZ_MENU3 IN('98','99')) AND ZZZZZZ_TEST IN(' '"
                                + (z_n.equal_b(z_n.test_s, "REAL") ? "" : ",'TEST'")
                                + ") AND X1.Z_CANCEL=' ' ORDER BY 2,3,4";
                        // The query runs through sql_dbo_zzzz into sql1_a, with the same slot
                        // bookkeeping as SQL1 but without the row limit.
                        opt1_s = jan_n.s;
                        sql_list_a = z_mt_n.program_n.sql1_a;
                        z_mt_n.program_n.sw_sql_ix[sql_no_i] = 1;
                        z_mt_n.program_n.sql_cnt_ix[sql_no_i] = 0;
                        sw_fix = z_mt_n.sql_n.sql_dbo_zzzz(sql_list_a, opt1_s);
                        z_mt_n.program_n.sql_record_cnt_ix[sql_no_i] = z_n.db_record_cnt;
                        z_mt_n.program_n.sql_column_cnt_ix[sql_no_i] = z_n.db_column_cnt;
                        section_i = SECTION_RESULT;
                        continue;
                    case "SQL1_FIRST":
                    case "SQL2_FIRST":
                        if (z_n.equal_b(cmd2_s, "SQL1_FIRST"))
                            sql_no_i = 1;
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // FIRST rewinds the cursor of a slot that was filled earlier; an unfilled
                        // slot aborts.
                        if (z_mt_n.program_n.sw_sql_ix[sql_no_i] != 1)
                        {
                            section_i = SECTION_ABORT;
                            z_n.err_s = "SQL" + sql_no_i + " not found";
                            continue;
                        }
                        z_mt_n.program_n.sql_cnt_ix[sql_no_i] = 0;
                        section_i = SECTION_RESULT;
                        continue;
                    case "SQL1_NEXT":
                    case "SQL2_NEXT":
                        if (z_n.equal_b(cmd2_s, "SQL1_NEXT"))
                            sql_no_i = 1;
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        if (z_mt_n.program_n.sw_sql_ix[sql_no_i] != 1)
                        {
                            section_i = SECTION_ABORT;
                            z_n.err_s = "SQL" + sql_no_i + " not found";
                            continue;
                        }
                        // NEXT fetches one row into the names in the operand; see
                        // SECTION_SQL_FETCH.
                        sql_list_a = 1 == sql_no_i ? z_mt_n.program_n.sql1_a : z_mt_n.program_n.sql2_a;
                        section_i = SECTION_SQL_FETCH;
                        continue;
                    case "DROP_TABLE":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // A table name must be non-empty and contain no spaces.
                        opt1_s = z_n.trim_s(opt1_s);
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, ""))
                        {
                            section_i = SECTION_TABLE_NAME;
                            continue;
                        }
                        // Adds CASCADE for db_c 'P' and 'F' and WITH PROGRAM for 'H'.
                        sw_fix = z_mt_n.sql_n.sql_usr("DROP TABLE " + opt1_s + (z_n.equal_b(z_n.db_c, 'P', 'F') ? " CASCADE" : "") + ('H' == z_n.db_c ? " WITH PROGRAM" : ""), usr_s);
                        // A table that does not exist counts as success, and its error text is
                        // cleared.
                        if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST"))
                        { z_n.db_error_s = ""; sw_fix = 0; }
                        section_i = SECTION_TRACE;
                        continue;
                    case "SLEEP":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // The operand is in seconds: 3 sleeps 3000 ms. A non-numeric operand
                        // aborts.
                        j_i = z_n.to_int(opt1_s, '+', 0, 0);
                        if (!z_n.return_b) { z_n.err_s = "[" + opt1_s + "] NOT NUMERIC"; section_i = SECTION_ABORT; continue; }
                        z_n.sleep_v(j_i * 1000); section_i = SECTION_RESULT; continue;
                    case "COMMAND":
                        // Not allowed in 'T' programs.
                        if ('T' == z_mt_n.program_c)
                        {
                            section_i = SECTION_JOB_ERROR;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        ii_zz_l command_n = new ii_zz_l();
                        command_n.s = opt1_s;
                        // set_password_v works on its own ii_zz_l, and line breaks become spaces
                        // before the command runs.
                        z_mt_n.set_password_v(command_n);
                        sw_fix = z_n.command(z_n.replace_s(z_n.replace_s(command_n.s, '\r', ' '), '\n', ' '));
                        // A failure without a message gets one that names the command.
                        if (sw_fix != 0)
                            if ("" == z_n.err_s)
                                z_n.err_s = "command{" + command_n.s + "}";
                        section_i = SECTION_RESULT; continue;
                    case "DIR":
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // DIR lists files ('F') and DIR_DIR lists directories ('D') under a temp
                        // path; a failure gives result 5.
                        if (z_mt_n.program_n.dir_n.open_b(z_mt_n.get_tmp_file_s(opt1_s), 'F')) sw_fix = 0; else sw_fix = 5; section_i = SECTION_RESULT; continue;
                    case "DIR_DIR":
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        if (z_mt_n.program_n.dir_dir_n.open_b(z_mt_n.get_tmp_file_s(opt1_s), 'D')) sw_fix = 0; else sw_fix = 5; section_i = SECTION_RESULT; continue;
                    case "DIR_DIR_NEXT":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // With no more entries, the rest of the statement runs. After an entry is
                        // read, the rest is skipped.
                        if (!z_mt_n.program_n.dir_dir_n.next_b()) { section_i = SECTION_NEXT; continue; }
                        // DIR_DIR_NEXT takes a single target name, which receives the directory
                        // name; a second name is refused.
                        if (!edit_word_b(group_n, ",}")) { section_i = SECTION_ABORT; continue; }
                        if (',' == edit_c) { z_n.err_s = "(,) found"; section_i = SECTION_ABORT; continue; }
                        if (!z_n.equal_b(group_n.s, "")) { if (!w_set_name_b(group_n.s)) { section_i = SECTION_ABORT; continue; } w_data_set_b(z_mt_n.program_n.dir_dir_n.dir_file_s); }
                        section_i = SECTION_SKIP; continue;
                    case "DIR_NEXT":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // DIR_NEXT stores the file name in the first target and its last write
                        // time in an optional second target.
                        if (!z_mt_n.program_n.dir_n.next_b()) { section_i = SECTION_NEXT; continue; }
                        if (!edit_word_b(group_n, ",}")) { section_i = SECTION_ABORT; continue; }
                        if (!z_n.equal_b(group_n.s, "")) { if (!w_set_name_b(group_n.s)) { section_i = SECTION_ABORT; continue; } w_data_set_b(z_mt_n.program_n.dir_n.dir_file_s); }
                        if ('}' == edit_c) { section_i = SECTION_SKIP; continue; }
                        if (!edit_word_b(group_n, ",}")) { section_i = SECTION_ABORT; continue; }
                        if (',' == edit_c) { z_n.err_s = "(,) found"; section_i = SECTION_ABORT; continue; }
                        if (!z_n.equal_b(group_n.s, "")) { if (!w_set_name_b(group_n.s)) { section_i = SECTION_ABORT; continue; } w_data_set_b(z_mt_n.program_n.dir_n.last_write_time_s); }
                        section_i = SECTION_SKIP; continue;
                    case "ERASE_DIR":
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // The name may not contain the directory separator, so only entries
                        // directly under the temp path can be removed.
                        if (!(-1 == z_n.index(opt1_s, z_n.dir_s)))
                        { z_n.err_s = "ERASE_DIR/(" + opt1_s + ") '" + z_n.dir_s + "' found"; sw_fix = 5; }
                        else if (!z_n.delete_dir_b(z_n.get_tmp_path_s(z_n.dir_s) + opt1_s, cmd2_s + "{")) sw_fix = 5;
                        section_i = SECTION_RESULT;
                        continue;
                    case "ERASE_FILE":
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        if (!(-1 == z_n.index(opt1_s, z_n.dir_s)))
                        { z_n.err_s = "ERASE_FILE/(" + opt1_s + ") '" + z_n.dir_s + "' found"; sw_fix = 5; }
                        else if (!z_n.delete_file_b(z_n.get_tmp_path_s(z_n.dir_s) + opt1_s, cmd2_s + "{")) sw_fix = 5;
                        section_i = SECTION_RESULT;
                        continue;
                    case "ERROR":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // Uses the operand as the message, or else the last error together with
                        // the last command text.
                        error_s = !z_n.equal_b(opt1_s, "") ? opt1_s : z_n.err_s + " " + z_n.err11_s;
                        // Rolls back open SQL work before the section fails with SW_ERROR.
                        z_mt_n.sql_n.sql_close_v(z_n.ROLLBACK, 1);
                        z_n.err_s = error_s;
                        z_mt_n.sw_err = z_n.SW_ERROR;
                        section_i = SECTION_FAIL;
                        continue;
                    case "IF_FILE":
                    case "IF_FILE_NOT":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i)
                        {
                            return_i = SKIP_IF; section_i = SECTION_NEXT;
                            continue;
                        }
                        // The file is opened only to test whether it can be opened, and then
                        // closed again. IF_FILE_NOT is inverted in SECTION_IF_RESULT because of
                        // its _NOT suffix.
                        if (read_n.open_b(z_mt_n.get_tmp_file_s(opt1_s), "/")) return_i = CONTINUE_IF; else return_i = SKIP_IF;
                        read_n.close_v(); section_i = SECTION_IF_RESULT;
                        continue;
                    case "IF_NAME":
                    case "IF_NAME_NOT":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i)
                        {
                            return_i = SKIP_IF; section_i = SECTION_NEXT;
                            continue;
                        }
                        // IF_NAME is true when program_n.set_data_b resolves the name.
                        if (z_mt_n.program_n.set_data_b(group_n, group_1_n, opt1_s, 1))
                        { cmp_c_sx[0] = group_1_n.c; return_i = CONTINUE_IF; }
                        else
                            return_i = SKIP_IF;

                        section_i = SECTION_IF_RESULT;
                        continue;
                    case "IF_TABLE":
                    case "IF_TABLE_NOT":
                        z_mt_n.program_n.sw_text_b = false;
                        opt1_s = z_n.trim_s(opt1_s);
                        // The name check runs before the skip test, so a bad name fails even in
                        // skip mode.
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, "")) { section_i = SECTION_TABLE_NAME; continue; }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            return_i = SKIP_IF; section_i = SECTION_NEXT;
                            continue;
                        }
                        // get_table returns 0 when the table is found (the table list is then
                        // cleared and table_found_v called), 1 when it is not found, and any other
                        // value aborts.
                        if (0 == (sw_fix = z_mt_n.sql_n.get_table(opt1_s, 0, usr_s)))
                        { z_n.clear_v(z_mt_n.sql_n.table_a); table_found_v(opt1_s); return_i = CONTINUE_IF; }
                        else if (1 == sw_fix) return_i = SKIP_IF;
                        else { section_i = SECTION_ABORT; continue; }
                        section_i = SECTION_IF_RESULT; continue;
                    case "MAKE_DIR":
                        // MAKE_DIR is allowed only in 'F' programs.
                        if ('F' != z_mt_n.program_c)
                        {
                            section_i = SECTION_JOB_ERROR;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        if (!z_n.make_directory_b(opt1_s, cmd2_s + "{")) sw_fix = 5;
                        section_i = SECTION_RESULT;
                        continue;
                    case "MESSAGE":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // MESSAGE writes a time log line only when the main program is TIME;
                        // elsewhere it succeeds without output. An empty operand logs err_s.
                        if (z_n.equal_b(z_n.main_program_s, "TIME"))
                            z_mt_n.insert_time_log("", z_n.job_s, "", z_n.equal_b(opt1_s, "") ? z_n.err_s : z_n.replace_s(z_n.replace_s(opt1_s, '\r', ' '), '\n', ' '));
                        section_i = SECTION_RESULT; continue;
                    case "NOP":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        section_i = SECTION_RESULT; continue;
                    case "OUTPUT_CLEAR":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        output_clear_v(); section_i = SECTION_RESULT; continue;
                    case "OUTPUT":
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        sw_fix = output();
                        section_i = SECTION_TRACE;
                        continue;
                    case "READ1_CLOSE":
                    case "READ2_CLOSE":
                        if (z_n.equal_b(cmd2_s, "READ1_CLOSE"))
                            file_no_i = 0;
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        z_mt_n.program_n.read_nx[file_no_i].close_v();
                        section_i = SECTION_RESULT;
                        continue;
                    case "READ1_NEXT":
                    case "READ2_NEXT":
                        if (z_n.equal_b(cmd2_s, "READ1_NEXT"))
                            file_no_i = 0;
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // read returns 0 for a line, and the rest of the statement is then
                        // skipped. It returns 1 at the end, and the rest then runs. Any other
                        // value aborts.
                        if (0 == (sw_fix = read(z_mt_n.program_n.read_nx[file_no_i]))) { section_i = SECTION_SKIP; continue; }
                        if (1 == sw_fix) { section_i = SECTION_NEXT; continue; }
                        section_i = SECTION_ABORT; continue;
                    case "SET_DICTIONARY":
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        sw_fix = z_mt_n.sql_n.set_dictionary(z_mt_n.program_n.table_a, opt1_s, usr_s);
                        section_i = SECTION_RESULT;
                        continue;
                    case "SQL_REAL_TEST":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // If the statement succeeds while both test_s and real_test_s are REAL,
                        // the operand text published in text_sx[1] is edited again with
                        // real_test_s set to TEST and run a second time. real_test_s then goes
                        // back to REAL.
                        if (0 != (sw_fix = z_mt_n.sql_n.sql_usr(opt1_s, usr_s)))
                        {
                            section_i = SECTION_TRACE;
                            continue;
                        }
                        z_n.sql_count_123 = z_n.db_affected_cnt;
                        if (z_n.equal_b(z_n.test_s, "REAL") && z_n.equal_b(z_n.real_test_s, "REAL"))
                        {
                            z_n.real_test_s = "TEST";
                            ii_zz_l edit_n = new ii_zz_l();
                            if (!z_mt_n.edit_b(edit_n, z_mt_n.program_n.text_sx[1]))
                            {
                                section_i = SECTION_ABORT;
                                continue;
                            }
                            opt1_s = edit_n.s;
                            sw_fix = z_mt_n.sql_n.sql_usr(opt1_s, usr_s);
                            z_n.real_test_s = "REAL";
                            section_i = SECTION_TRACE;
                            continue;
                        }
                        section_i = SECTION_TRACE;
                        continue;
                    case "WRITE_SYSTEM":
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // WRITE_SYSTEM needs sw_setup 1 and an existing server_system.CFG in BIN,
                        // which is opened only as a check. It then writes server_system.I in
                        // UTF-8.
                        if (1 != z_n.sw_setup)
                        { z_n.err_s = "NOT WRITE SYSTEM"; sw_fix = 5; section_i = SECTION_RESULT; continue; }
                        if (!read_n.open_b(z_n.server_file_path_s() + z_n.dir_s + "BIN" + z_n.dir_s + z_n.server_name_s + "_" +
                                            z_n.system_s + ".CFG", "/"))
                        { sw_fix = 5; section_i = SECTION_RESULT; continue; }
                        read_n.close_v();
                        ii_write_l write_n = new ii_write_l(z_n);
                        if (!write_n.open_b(z_n.server_file_path_s() + z_n.dir_s + "BIN" + z_n.dir_s + z_n.server_name_s + "_" + z_n.system_s + ".I", "", "UTF-8,W"))
                        { sw_fix = 5; section_i = SECTION_RESULT; continue; }
                        // The tab-separated settings line is written only when pwd64_s accepts the
                        // operand padded to 64 characters.
                        opt1_s = z_n.pad_end_s(opt1_s, 64);
                        if (z_n.equal_b(ii_password_l.pwd64_s(opt1_s, z_n), "OK"))
                            write_n.write_b(z_n.lang_s + "\t" + z_n.server_name_s + "\t" + z_n.system_s + "\t" + z_n.db_soft_s + "\t"
                                + z_n.setup_s + "\t" + z_n.instance_s + "\t" + z_n.system_name_s + "\t" + z_n.password_real_s
                                + "\t" + z_n.password_test_s + "\t" + z_n.password_link_s + "\t" + ii_password_l.pwd32set_s(opt1_s, z_n));
                        write_n.close_v(); section_i = SECTION_RESULT; continue;
                    case "WRITE1":
                    case "WRITE2":
                        if (z_n.equal_b(cmd2_s, "WRITE1"))
                            file_no_i = 0;
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // WRITE1 uses slot 0 and WRITE2 slot 1.
                        sw_fix = write(z_mt_n.program_n.write_nx[file_no_i]);
                        section_i = SECTION_RESULT; continue;
                    case "WRITE1_CLOSE":
                    case "WRITE2_CLOSE":
                        if (z_n.equal_b(cmd2_s, "WRITE1_CLOSE"))
                            file_no_i = 0;
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        z_mt_n.program_n.write_nx[file_no_i].close_v();
                        section_i = SECTION_RESULT; continue;
                    case "SERIALPORT1_CLOSE":
                    case "SERIALPORT2_CLOSE":
                        if (z_n.equal_b(cmd2_s, "SERIALPORT1_CLOSE"))
                            file_no_i = 0;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // Closing an unopened port is not an error. The slot is set to null so the
                        // port can be opened again.
                        if (null != z_mt_n.program_n.serialport_nx[file_no_i])
                        {
                            z_mt_n.program_n.serialport_nx[file_no_i].close_v();
                            z_mt_n.program_n.serialport_nx[file_no_i] = null;
                        }
                        section_i = SECTION_RESULT; continue;
                    case "SERIALPORT1_WRITE":
                    case "SERIALPORT2_WRITE":
                        if (z_n.equal_b(cmd2_s, "SERIALPORT1_WRITE"))
                            file_no_i = 0;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // The operand is evaluated with set_data_b and sent as text; the port must
                        // already be open.
                        if (!set_data_b(group_n, group_1_n, opt1_s)) { section_i = SECTION_ABORT; continue; }
                        cmp_c_sx[0] = group_1_n.c;
                        if (null == z_mt_n.program_n.serialport_nx[file_no_i])
                        { section_i = SECTION_ABORT; z_n.err_s = "not open serialport"; continue; }
                        z_mt_n.program_n.serialport_nx[file_no_i].write_b(group_n.s);
                        section_i = SECTION_RESULT; continue;
                    case "SERVER_PUT":
                        if ('T' == z_mt_n.program_c)
                        {
                            section_i = SECTION_JOB_ERROR;
                            continue;
                        }
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // SERVER_PUT sends with an empty first name, which SECTION_CLIENT turns
                        // into TMP.
                        client1_s = ""; client2_s = opt1_s;
                        section_i = SECTION_CLIENT;
                        continue;
                    case "RECEIVE_BEEP":
                    case "RECEIVE":
                        if (z_n.equal_b(cmd2_s, "RECEIVE_BEEP"))
                        {
                            // RECEIVE_BEEP sets sw_beep 2 and then goes through the same checks as
                            // RECEIVE, which here always succeeds.
                            if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                            z_n.sw_beep = 2;
                        }
                        if ('T' == z_mt_n.program_c)
                        {
                            section_i = SECTION_JOB_ERROR;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        sw_fix = 0;
                        section_i = SECTION_RESULT; continue;
                    case "BEEP":
                        z_mt_n.program_n.sw_text_b = false;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        z_n.beep_v(); section_i = SECTION_RESULT; continue;
                    case "BODY":
                    case "HEAD":
                        // BODY calls body_v before the write of the operand that BODY and HEAD
                        // share. Menu programs may use neither.
                        if (z_n.equal_b(cmd2_s, "BODY"))
                        {
                            if ('M' == z_mt_n.program_c)
                            {
                                section_i = SECTION_MENU_NOT_USE;
                                continue;
                            }
                            if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                            z_mt_n.cgi_n.body_v();
                        }
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        z_mt_n.cgi_n.console_write_v(opt1_s);
                        section_i = SECTION_RESULT; continue;
                    case "ZIP":
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // The archive name may not contain a directory separator; the archive is
                        // created under the temp path.
                        if (!(-1 == z_n.index(opt1_s, z_n.dir_s)))
                        { z_n.err_s = "ZIP/(" + opt1_s + ") '" + z_n.dir_s + "' found"; sw_fix = 5; section_i = SECTION_RESULT; continue; }
                        sw_fix = z_mt_n.zip_n.zip(z_n.get_tmp_path_s(z_n.dir_s) + opt1_s);
                        section_i = SECTION_RESULT;
                        continue;
                    default:
                        break;
                }

                // No one-operand case matched, so the second operand is edited. As before, a
                // failure aborts only in normal mode.
                if (!prog_edit2_b())
                    if (CONTINUE_NORMAL == return_i)
                    {
                        section_i = SECTION_ABORT;
                        continue;
                    }

                opt2_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[2] = prog_edit_org_s_n.s;
                switch (cmd2_s)
                {
                    case "SQL_REPEAT":
                    case "SQL_SET":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // SQL_SET and SQL_REPEAT run opt2_s into sql3_a and fetch into the names
                        // in opt1_s.
                        sw_fix = z_mt_n.sql_n.sql_usr(z_mt_n.program_n.sql3_a, opt2_s, usr_s);
                        // With IF_ERROR handling on, a failure with an empty db_error_s, or any
                        // SQL_REPEAT failure, goes through the trace and result steps; other
                        // failures abort.
                        if (1 == z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR])
                            if (0 != sw_fix)
                            {
                                if (z_n.equal_b(z_n.db_error_s, "") || z_n.equal_b(cmd2_s, "SQL_REPEAT"))
                                {
                                    section_i = SECTION_TRACE;
                                    continue;
                                }
                                section_i = SECTION_ABORT;
                                continue;
                            }
                        sql_list_a = z_mt_n.program_n.sql3_a;
                        // Slot 4 is used by SQL_SET and slot 5 by SQL_REPEAT.
                        sql_no_i = 4;
                        if (z_n.equal_b(cmd2_s, "SQL_REPEAT"))
                            sql_no_i = 5;
                        z_mt_n.program_n.sql_record_cnt_ix[sql_no_i] = z_n.db_record_cnt;
                        z_mt_n.program_n.sql_column_cnt_ix[sql_no_i] = z_n.db_column_cnt;
                        z_mt_n.program_n.sql_cnt_ix[sql_no_i] = 0;
                        // edit_s and edit are pointed at opt1_s so that edit_word_b reads the
                        // target names during the fetch. repeat_i numbers the rows for SQL_REPEAT.
                        edit_s = opt1_s;
                        edit = 0;
                        repeat_i = 1;
                        // Without IF_ERROR handling, a failure goes through the result step
                        // instead of fetching.
                        if (0 == z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR])
                            if (0 != sw_fix)
                            {
                                section_i = SECTION_TRACE;
                                continue;
                            }
                        section_i = SECTION_SQL_FETCH;
                        continue;
                    case "BAT_SERVER":
                        // Only 'T' programs may run BAT_SERVER. Line breaks in the parameters
                        // become spaces.
                        if ('T' != z_mt_n.program_c)
                        {
                            section_i = SECTION_JOB_ERROR;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        sw_fix = z_n.server_bat(z_mt_n.work_s(), opt1_s + z_mt_n.bat_param_s() + z_n.replace_s(z_n.replace_s(opt2_s, '\r', ' '), '\n', ' '));
                        section_i = SECTION_RESULT;
                        continue;
                    case "COPY_FILE":
                        if ('T' == z_mt_n.program_c)
                        {
                            section_i = SECTION_JOB_ERROR;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // copy_file_b receives opt2_s first, then opt1_s.
                        if (!z_n.copy_file_b(opt2_s, opt1_s, cmd2_s + "{"))
                            sw_fix = 5;
                        section_i = SECTION_RESULT;
                        continue;
                    case "DROP_OBJECT":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        opt1_s = z_n.trim_s(opt1_s);
                        if (z_n.equal_b(opt1_s, ""))
                        {
                            section_i = SECTION_OPERAND1;
                            continue;
                        }
                        sw_not_b = false;
                        // Rejects spaces outside parentheses, so "F(A, B)" passes and "A B" does
                        // not.
                        for (i_i = 0, j_i = 0; i_i < z_n.length(opt1_s); i_i++)
                            if (0 == j_i && ' ' == z_n.get_c(opt1_s, i_i))
                                sw_not_b = true;
                            else if ('(' == z_n.get_c(opt1_s, i_i))
                                j_i = 1;
                            else if (')' == z_n.get_c(opt1_s, i_i))
                                j_i = 0;
                        if (sw_not_b)
                        {
                            section_i = SECTION_OBJECT_NAME;
                            continue;
                        }
                        // The object type must be one of the listed words or their short forms.
                        if (!z_n.equal_b(opt2_s, "VIEW", "FUNCTION", "PROCEDURE", "TRIGGER", "FUNC", "PROC", "TRIG"))
                        {
                            z_n.err_s = "OBJECT [" + opt2_s + "]";
                            section_i = SECTION_COMMAND_ERROR;
                            continue;
                        }
                        sw_fix = z_mt_n.sql_n.drop_object(opt1_s, opt2_s, usr_s);
                        // An object that does not exist counts as success.
                        if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST")) sw_fix = 0;
                        section_i = SECTION_TRACE;
                        continue;
                    case "DROP_INDEX":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        opt1_s = z_n.trim_s(opt1_s);
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, ""))
                        {
                            section_i = SECTION_TABLE_NAME; continue;
                        }
                        // Without a number, drop_index receives 1. A number must be numeric and
                        // not above 9.
                        if (z_n.equal_b(opt2_s, ""))
                        {
                            sw_fix = z_mt_n.sql_n.drop_index(opt1_s, 1, usr_s);
                            if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST")) sw_fix = 0;
                            section_i = SECTION_TRACE;
                            continue;
                        }
                        i_i = z_n.to_int(opt2_s, '+', 0, 1);
                        if (!z_n.return_b) { section_i = SECTION_COMMAND_ERROR; continue; }
                        if (9 < i_i) { z_n.err_s = "INDEX [" + opt2_s + "]"; section_i = SECTION_COMMAND_ERROR; continue; }
                        sw_fix = z_mt_n.sql_n.drop_index(opt1_s, i_i, 1, usr_s);
                        section_i = SECTION_TRACE;
                        continue;
                    case "EXE":
                    case "EXE_I":
                    case "EXE_WAIT":
                        if ('T' == z_mt_n.program_c)
                        {
                            section_i = SECTION_JOB_ERROR;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // EXE_I runs through process_i with test_s. EXE and EXE_WAIT use process,
                        // passing true as the last argument only for EXE_WAIT.
                        if (z_n.equal_b(cmd2_s, "EXE_I"))
                            sw_fix = z_mt_n.process_i(opt1_s, opt2_s, z_n.test_s);
                        else
                            sw_fix = z_n.process(opt1_s, opt2_s, !z_n.equal_b(cmd2_s, "EXE"));
                        section_i = SECTION_RESULT;
                        continue;
                    case "INSERT":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        opt1_s = z_n.trim_s(opt1_s);
                        // The table name is checked before insert builds the rows from opt2_s.
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, "")) { section_i = SECTION_TABLE_NAME; continue; }
                        sw_fix = insert(opt1_s, opt2_s);
                        section_i = SECTION_TRACE; continue;
                    case "READ1_OPEN":
                    case "READ2_OPEN":
                        if (z_n.equal_b(cmd2_s, "READ1_OPEN"))
                            file_no_i = 0;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // opt2_s is the open mode.
                        if (z_mt_n.program_n.read_nx[file_no_i].open_b(z_mt_n.get_tmp_file_s(opt1_s), opt2_s))
                            sw_fix = 0;
                        else
                            sw_fix = 5;
                        section_i = SECTION_RESULT; continue;
                    case "SERIALPORT1_OPEN":
                    case "SERIALPORT2_OPEN":
                        if (z_n.equal_b(cmd2_s, "SERIALPORT1_OPEN"))
                            file_no_i = 0;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // Opening a port twice is refused, and a new port object is created for
                        // each open.
                        if (null != z_mt_n.program_n.serialport_nx[file_no_i])
                        { z_n.err_s = "alreay open serialport"; section_i = SECTION_COMMAND_ERROR; continue; }
                        z_mt_n.program_n.serialport_nx[file_no_i] = new ii_serialport_l(z_n);
                        if (z_mt_n.program_n.serialport_nx[file_no_i].open_b(opt1_s, opt2_s))
                            sw_fix = 0;
                        else
                            sw_fix = 5;
                        section_i = SECTION_RESULT; continue;
                    case "SERIALPORT1_READ":
                    case "SERIALPORT2_READ":
                        if (z_n.equal_b(cmd2_s, "SERIALPORT1_READ"))
                            file_no_i = 0;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // opt1_s names the target item and opt2_s is the count passed to read. The
                        // port must be open.
                        if (!w_set_name_b(opt1_s)) { section_i = SECTION_ABORT; continue; }
                        i_i = z_n.to_int(opt2_s, '0', 0, 1);
                        if (!z_n.return_b) { sw_fix = 5; section_i = SECTION_RESULT; continue; }
                        if (null == z_mt_n.program_n.serialport_nx[file_no_i])
                        { section_i = SECTION_ABORT; z_n.err_s = "not open serialport"; continue; }
                        if (0 != z_mt_n.program_n.serialport_nx[file_no_i].read(i_i)) { sw_fix = 5; section_i = SECTION_RESULT; continue; }
                        if (0 != w_data_set_b(z_mt_n.program_n.serialport_nx[file_no_i].data_s))
                            sw_fix = 5;
                        section_i = SECTION_RESULT;
                        continue;
                    case "SERVER_BAT":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if ('F' == z_mt_n.program_c)
                        {
                            section_i = SECTION_JOB_ERROR;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // SERVER_BAT and SERVER_GET are refused in 'M' and 'F' programs and run
                        // through SECTION_CLIENT with both names.
                        client1_s = opt1_s;
                        client2_s = z_n.replace_s(z_n.replace_s(opt2_s, '\r', ' '), '\n', ' ');
                        section_i = SECTION_CLIENT;
                        continue;
                    case "SERVER_GET":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if ('F' == z_mt_n.program_c)
                        {
                            section_i = SECTION_JOB_ERROR;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        client1_s = opt1_s;
                        client2_s = opt2_s;
                        section_i = SECTION_CLIENT;
                        continue;
                    case "SET_TABLE":
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // The table name goes through alias_s and gets an '&' prefix. The
                        // definition in opt2_s is edited with edit_b first.
                        opt1_s = z_mt_n.alias_s(z_n.trim_s(opt1_s));
                        ii_zz_l table_n = new ii_zz_l();
                        z_mt_n.edit_b(table_n, opt2_s);
                        opt2_s = table_n.s;
                        sw_fix = z_mt_n.sql_n.set_table(z_mt_n.program_n.table_a, "&" + opt1_s, opt2_s, usr_s);
                        section_i = SECTION_RESULT;
                        continue;
                    case "URL":
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        sw_fix = z_mt_n.url_n.url(opt1_s, opt2_s);
                        section_i = SECTION_RESULT;
                        continue;
                    default:
                        break;
                }

                // No two-operand case matched, so the third operand is edited.
                if (!prog_edit2_b())
                    if (CONTINUE_NORMAL == return_i)
                    {
                        section_i = SECTION_ABORT;
                        continue;
                    }

                opt3_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[3] = prog_edit_org_s_n.s;
                switch (cmd2_s)
                {
                    case "CREATE_TABLE2":
                    case "CREATE_TABLE":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        opt1_s = z_n.trim_s(opt1_s);
                        // CREATE_TABLE and CREATE_TABLE2 pass the command name to create_table.
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, ""))
                        {
                            section_i = SECTION_TABLE_NAME; continue;
                        }
                        sw_fix = z_mt_n.sql_n.create_table(opt1_s, opt2_s, opt3_s, "", usr_s, cmd2_s);
                        section_i = SECTION_TRACE;
                        continue;
                    case "COPY_TABLE":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        opt1_s = z_n.trim_s(opt1_s);
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, "")) { section_i = SECTION_TABLE_NAME; continue; }
                        // COPY_TABLE loads the definition of opt2_s, creates opt1_s from it, and
                        // copies the rows unless opt3_s is NOT. An empty or blank opt3_s passes an
                        // empty mode to link_set_b, and anything else passes "I".
                        if (0 != (sw_fix = z_mt_n.sql_n.get_table(opt2_s, 1, usr_s))) { section_i = SECTION_TRACE; continue; }
                        if (0 != (sw_fix = z_mt_n.sql_n.create_table(opt1_s, "", usr_s))) { section_i = SECTION_TRACE; continue; }
                        if (!z_n.equal_b(opt3_s, "NOT"))
                            sw_fix = z_mt_n.sql_n.sql_usr("INSERT INTO " + opt1_s + " "
                                + z_mt_n.sql_n.link_set_b(
                                    "SELECT * FROM",
                                    opt2_s,
                                    z_n.equal_b(opt3_s, "", " ")
                                        ? ""
                                        : "I",
                                    opt3_s), usr_s);
                        section_i = SECTION_TRACE;
                        continue;
                    case "GRANT":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // GRANT accepts PUBLIC, empty or LINK as the third operand and loads the
                        // table definition before granting.
                        if (!z_n.equal_b(opt3_s, "PUBLIC", "", "LINK"))
                        {
                            z_n.err_s = "GRANT{}{}{" + opt3_s + "}";
                            section_i = SECTION_COMMAND_ERROR;
                            continue;
                        }
                        opt1_s = z_n.trim_s(opt1_s);
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, "")) { section_i = SECTION_TABLE_NAME; continue; }
                        z_mt_n.sql_n.define_table_b(opt1_s, usr_s);
                        sw_fix = z_mt_n.sql_n.grant_all(opt1_s, opt2_s, opt3_s, usr_s, 1);
                        section_i = SECTION_TRACE;
                        continue;
                    case "CREATE_OBJECT":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        opt1_s = z_n.trim_s(opt1_s);
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, ""))
                        {
                            section_i = SECTION_OBJECT_NAME;
                            continue;
                        }
                        // CREATE_OBJECT accepts the same object types as DROP_OBJECT.
                        if (!z_n.equal_b(opt2_s, "VIEW", "FUNCTION", "PROCEDURE", "TRIGGER", "FUNC", "PROC", "TRIG"))
                        {
                            z_n.err_s = "OBJECT [" + opt2_s + "]";
                            section_i = SECTION_COMMAND_ERROR;
                            continue;
                        }
                        sw_fix = z_mt_n.sql_n.create_object(opt1_s, opt2_s, opt3_s, "", usr_s);
                        section_i = SECTION_TRACE;
                        continue;
                    case "ICHART":
                    case "IPRINT":
                        // ICHART and IPRINT write their inputs to numbered temp files named job +
                        // window + command + opt2_s + n + ".TXT", then start the matching
                        // executable with them. With job "J1", window "W" and opt2_s "X", IPRINT
                        // file 1 is "J1WIPRINTX1.TXT".
                        bool sw_data_system_b = false, sw_print_b = false;
                        if ('T' == z_mt_n.program_c)
                        {
                            section_i = SECTION_JOB_ERROR;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // Takes the one-query limit for the definition query.
                        z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
                        z_mt_n.program_n.sql_limit_org = 0;
                        sql_s = "";
                        print_arg_s = "";
                        files_s = "";

                        // opt1_s is "NAME[,MODE]", upper-cased. For IPRINT, no mode or PRINT/REAL
                        // runs with the argument PRINT, and DISPLAY or TEST run with that mode.
                        print_sx = z_n.split_sx(z_n.upper_s(opt1_s), ',');
                        print_i = z_n.count(print_sx);
                        if (z_n.equal_b(cmd2_s, "IPRINT"))
                        {
                            if (1 == print_i || 1 < print_i && z_n.equal_b(print_sx[1], "PRINT", "REAL"))
                            {
                                print_i = 1; print_arg_s = "PRINT";
                            }
                            else
                                if (z_n.equal_b(print_sx[1], "DISPLAY", "TEST"))
                            {
                                print_i = 1; print_arg_s = print_sx[1];
                            }
                        }
                        // A mode still left over: VERSION or SETTING passes that word twice with
                        // no files and true as the last process argument. HELP passes no files.
                        // DATA and TEST_DATA use built-in sample data. Anything else is a command
                        // error.
                        if (1 < print_i)
                        {
                            if (z_n.equal_b(print_sx[1], "VERSION", "SETTING"))
                            { print_i = 0; sw_print_b = true; print_arg_s = print_sx[1] + " " + print_sx[1]; }
                            else
                                if (z_n.equal_b(print_sx[1], "HELP")) print_i = 0;
                            else
                                if (z_n.equal_b(print_sx[1], "DATA", "TEST_DATA"))
                            {
                                sw_data_system_b = true;
                                print_arg_s = z_n.equal_b(cmd2_s, "IPRINT") ? print_sx[1] : "";
                            }
                            else
                            {
                                z_n.err_s = cmd2_s + "{...," + opt1_s + "}";
                                section_i = SECTION_COMMAND_ERROR;
                                continue;
                            }
                        }
                        if (0 < print_i)
                        {
                            // ICHART reads the chart definition into file 1, each row as
                            // KEY1.KEY2.KEY3=PROPERTIES=DATA1,DATA2,..., joined with the
                            // database's concatenation pieces.
                            if (z_n.equal_b(cmd2_s, "ICHART"))
                            {
                                print_i = 1;
                                sql_s = "SELECT  " +
                                    z_mt_n.db_n.cl_s + "RTRIM(ZZZZZZ_CHART_KEY1)" + z_mt_n.db_n.c_s + "CASE ZZZZZZ_CHART_KEY1 WHEN ' ' THEN '' ELSE '.' END" + z_mt_n.db_n.c_s +
                                    "RTRIM(ZZZZZZ_CHART_KEY2)" + z_mt_n.db_n.c_s + "CASE ZZZZZZ_CHART_KEY3 WHEN ' ' THEN '' ELSE '.' END" + z_mt_n.db_n.c_s +
                                    "RTRIM(ZZZZZZ_CHART_KEY3)" + z_mt_n.db_n.c_s + "'='" + z_mt_n.db_n.c_s +
                                    "RTRIM(ZZZZZZ_CHART_CUSTOM_PROPERTIES)" + z_mt_n.db_n.c_s + "CASE ZZZZZZ_CHART_CUSTOM_PROPERTIES WHEN ' ' THEN '' ELSE '=' END" + z_mt_n.db_n.c_s +
                                    "RTRIM(ZZZZZZ_CHART_DATA1)" + z_mt_n.db_n.c_s + "CASE ZZZZZZ_CHART_DATA2 WHEN ' ' THEN '' ELSE ',' END" + z_mt_n.db_n.c_s +
                                    "RTRIM(ZZZZZZ_CHART_DATA2)" + z_mt_n.db_n.c_s + "CASE ZZZZZZ_CHART_DATA3 WHEN ' ' THEN '' ELSE ',' END" + z_mt_n.db_n.c_s +
                                    "RTRIM(ZZZZZZ_CHART_DATA3)" + z_mt_n.db_n.c_s + "CASE ZZZZZZ_CHART_DATA4 WHEN ' ' THEN '' ELSE ',' END" + z_mt_n.db_n.c_s +
                                    "RTRIM(ZZZZZZ_CHART_DATA4)" + z_mt_n.db_n.cr_s +
                                    " FROM " + z_mt_n.program_n._pmx_s("_MP_", z_n.real_test_s, z_n.inp_out_s, "ZZZZ") +
                                    "ZZ_CHART_TABLE WHERE ZZZZZZ_CHART='" + print_sx[0] + "' AND Z_CANCEL=' '" +
                                    "  ORDER BY ZZZZZZ_CHART_NO,ZZZZZZ_CHART_KEY1," +
                                    "CASE ZZZZZZ_CHART_KEY2 WHEN 'CHART_TYPE' THEN 1 ELSE 2 END,ZZZZZZ_CHART_KEY2,ZZZZZZ_CHART_KEY3";
                            }
                            else
                            {
                                // IPRINT reads the print definition into file 2 and leaves file 1
                                // for the data.
                                print_i = 2;
                                sql_s = "SELECT ZZZZZZ_PRINT_DATA FROM " + z_mt_n.program_n._pmx_s("_MP_", z_n.real_test_s, z_n.inp_out_s, "ZZZZ") +
                                    "ZZ_PRINT_TABLE WHERE ZZZZZZ_PRINT='" + print_sx[0] + "' AND Z_CANCEL=' ' ORDER BY ZZZZZZ_SEQ";
                            }
                            // print_i++ names the file and moves on to the next number. A query
                            // error or zero rows is a command error.
                            sw_fix = z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a, "FILE", z_n.real_test_s, usr_s, "", sql_s, z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s + cmd2_s + opt2_s + print_i++ + ".TXT", "OT", "");
                            if (0 != sw_fix) { section_i = SECTION_COMMAND_ERROR; continue; }
                            if (0 == z_n.db_record_cnt) { z_n.err_s = cmd2_s + "{" + print_sx[0] + "} zero count"; section_i = SECTION_COMMAND_ERROR; continue; }
                            if (z_n.equal_b(cmd2_s, "ICHART"))
                            {
                                i_i = from_i = quote_i = 0;
                                // The sample data is five one-row selects joined by UNION ALL,
                                // repeated five times as five ';'-separated statements, which
                                // become files 2 to 6.
                                if (sw_data_system_b)
                                {
                                    string date_s = z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1));
                                    sql_s = "SELECT            1,1,2,3,4 " + date_s +
                                        " UNION ALL SELECT 2,4,3,2,1 " + date_s +
                                        " UNION ALL SELECT 3,5,1,9,9 " + date_s +
                                        " UNION ALL SELECT 4,9,1,9,1 " + date_s +
                                        " UNION ALL SELECT 5,2,8,2,8 " + date_s + ";";
                                    sql_s = sql_s + sql_s + sql_s + sql_s + sql_s;
                                }
                                else
                                    sql_s = opt3_s;

                                // Splits the SQL at ';' outside single quotes and writes each
                                // non-blank statement to the next numbered file: two statements
                                // give files 2 and 3.
                                for (; i_i < z_n.length(sql_s); from_i = i_i)
                                {
                                    for (; i_i < z_n.length(sql_s); i_i++)
                                        if ('\'' == z_n.get_c(sql_s, i_i))
                                        {
                                            if (0 == quote_i) quote_i = 1; else quote_i = 0;
                                        }
                                        else
                                            if (0 == quote_i && ';' == z_n.get_c(sql_s, i_i)) break;

                                    if (!z_n.equal_b(z_n.trim_s(z_n.substring_s(sql_s, from_i, i_i - from_i - 1)), ""))
                                        if (0 != z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a, "FILE", z_n.real_test_s, usr_s, "", z_n.substring_s(sql_s, from_i, i_i - from_i), z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s + cmd2_s + opt2_s + print_i++ + ".TXT", "OT", ""))
                                        {
                                            section_i = SECTION_COMMAND_ERROR;
                                            break;
                                        }
                                    // Steps past the ';' so that the next statement starts after
                                    // it.
                                    i_i++;
                                }

                                if (SECTION_COMMAND_ERROR == section_i)
                                    continue;
                            }
                            else
                            {
                                // For IPRINT data without sample data, opt3_s is required and is
                                // written to file 1.
                                print_i = 3;
                                if (!sw_data_system_b)
                                {
                                    if (z_n.equal_b(opt3_s, ""))
                                    {
                                        z_n.err_s = "sql is null";
                                        section_i = SECTION_COMMAND_ERROR;
                                        continue;
                                    }
                                    if (0 != z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a, "FILE", z_n.real_test_s, usr_s, "", opt3_s,
                                                               z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s + cmd2_s + opt2_s + "1.TXT",
                                                               "OT", ""))
                                    {
                                        section_i = SECTION_COMMAND_ERROR;
                                        continue;
                                    }
                                }
                            }
                        }
                        // Lists files 1 to print_i-1. For VERSION, SETTING and HELP, print_i is 0
                        // and no file is passed.
                        for (i_i = 1; i_i < print_i; i_i++)
                            files_s += z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s + cmd2_s + opt2_s + i_i + ".TXT ";
                        // On 'U' systems the executable is started through mono, with its path as
                        // the first argument; elsewhere it is run directly.
                        sw_fix = z_n.process(
                            'U' != z_n.os_c ? z_n.get_bin_path_s() + cmd2_s + z_n.os_c + z_n.FRAMEWORK_C + ".EXE" : "mono",
                            ('U' != z_n.os_c ? "" : z_n.get_bin_path_s() + cmd2_s + z_n.os_c + z_n.FRAMEWORK_C + ".EXE ") + print_arg_s + " " + files_s,
                            sw_print_b);
                        section_i = SECTION_RESULT;
                        continue;
                    case "SEND":
                        if ('F' == z_mt_n.program_c)
                        {
                            section_i = SECTION_JOB_ERROR;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // SEND takes a destination number from 1 to 99, which is passed through
                        // to_string_s with width 2. The data goes in opt2_s and opt3_s.
                        i_i = z_n.to_int(opt1_s, '-', 0, 0);
                        if (!z_n.return_b)
                        { z_n.err_s = cmd_s_n.s + "{" + opt1_s + "} not numeic"; section_i = SECTION_COMMAND_ERROR; continue; }
                        if (1 > i_i || 99 < i_i)
                        { z_n.err_s = cmd_s_n.s + "{" + opt1_s + "} Number"; section_i = SECTION_COMMAND_ERROR; continue; }
                        // Waits 500 ms after every send, plus another 500 ms before a failure is
                        // reported.
                        if (0 != z_mt_n.socket_n.send(z_n.to_string_s(i_i, 2), opt2_s, opt3_s, z_n))
                        { z_n.sleep_v(500); sw_fix = 5; }
                        z_n.sleep_v(500); section_i = SECTION_RESULT; continue;
                    case "SPLIT_CHAR":
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // SPLIT_CHAR cuts opt2_s into items named opt1_s + 1, opt1_s + 2, and so
                        // on, at any character of opt3_s (a space by default). Separators inside
                        // single quotes are ignored, and the quotes stay in the item. split_count
                        // holds the number of items stored.
                        z_n.split_count = 0;
                        if (z_n.equal_b(opt3_s, "")) opt3_s = " ";
                        if (z_n.equal_b(opt1_s, "")) { section_i = SECTION_OPERAND1; continue; }
                        i_i = j_i = k_i = quote_i = 0;
                        step_i = SPLIT_START;
                        while (true)
                        {
                            // An empty text goes straight to storing one empty item, which is
                            // dropped for the default space separator.
                            if (SPLIT_START >= step_i && i_i >= z_n.length(opt2_s))
                            {
                                value_n.s = ""; step_i = SPLIT_STORE;
                                continue;
                            }

                            if (SPLIT_SCAN >= step_i)
                            {
                                if (i_i < z_n.length(opt2_s) && '\'' == z_n.get_c(opt2_s, i_i))
                                    if (0 == quote_i) quote_i = 1; else quote_i = 0;

                                // k_i keeps the separator index of the last character tested. At
                                // the end of the text it tells whether the text ended on a
                                // separator.
                                if (i_i >= z_n.length(opt2_s) || 0 == quote_i && -1 != (k_i = z_n.index(opt3_s, z_n.get_c(opt2_s, i_i))))
                                {
                                    if (i_i >= j_i) value_n.s = z_n.substring_s(opt2_s, j_i, i_i - j_i);
                                    j_i = i_i = i_i + 1;
                                    step_i = SPLIT_STORE;
                                }
                                else
                                {
                                    i_i++;
                                    step_i = SPLIT_SCAN;
                                }
                            }
                            else
                            {
                                // With the default space separator, empty items are not stored, so
                                // runs of spaces count as one separator.
                                if (!z_n.equal_b(opt3_s, " ") || !z_n.equal_b(value_n.s, ""))
                                {
                                    if (!w_set_name_b(opt1_s + ++z_n.split_count))
                                    {
                                        sw_fix = 5;
                                        section_i = SECTION_RESULT;
                                        break;
                                    }
                                    if (0 != w_data_set_b(value_n.s))
                                    {
                                        sw_fix = 5;
                                        section_i = SECTION_RESULT;
                                        break;
                                    }
                                }
                                if (i_i >= z_n.length(opt2_s))
                                {
                                    // A text ending on a non-space separator gets one more empty
                                    // item: "A,B," with "," gives A, B and an empty third item,
                                    // while "A,B" gives two items.
                                    if (-1 != k_i && 0 < i_i && ' ' != z_n.get_c(opt3_s, k_i))
                                    {
                                        if (!w_set_name_b(opt1_s + ++z_n.split_count))
                                        {
                                            section_i = SECTION_COMMAND_ERROR;
                                            break;
                                        }
                                        if (0 != w_data_set_b(""))
                                        {
                                            sw_fix = 5;
                                            section_i = SECTION_RESULT;
                                            break;
                                        }
                                    }
                                    section_i = SECTION_RESULT;
                                    break;
                                }
                                step_i = SPLIT_START;
                            }
                        }
                        continue;
                    case "SPLIT_FORM":
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // SPLIT_FORM splits opt2_s into items of at most width_i characters and at
                        // most width_i display width. opt3_s gives the width, 80 by default.
                        z_n.split_count = i_i = 0;
                        if (z_n.equal_b(opt3_s, "")) opt3_s = "80";
                        if (!set_data_b(where_n, group_1_n, opt3_s)) { sw_fix = 5; section_i = SECTION_RESULT; continue; }
                        width_i = z_n.to_int(where_n.s, '+', 0, 1);
                        if (!z_n.return_b) { sw_fix = 5; section_i = SECTION_RESULT; continue; }
                        if (z_n.equal_b(opt1_s, "")) { section_i = SECTION_OPERAND1; continue; }
                        while (true)
                        {
                            k_i = 0;
                            l_i = j_i = i_i;
                            // With width 4 and single-width characters, "ABCDEF" gives "ABCD" and
                            // "EF". Surrogate pairs stay together, and combining characters stay
                            // with the character before them.
                            for (; i_i < z_n.length(opt2_s); i_i = l_i)
                            {
                                k_i += z_n.form_length(z_n.get_c(opt2_s, l_i));
                                if (l_i < z_n.length(opt2_s) && z_n.SURROGATE == z_n.kind_code(z_n.get_c(opt2_s, l_i)))
                                {
                                    l_i++; l_i++;
                                }
                                else
                                {
                                    l_i++;
                                    for (; l_i < z_n.length(opt2_s) && z_n.UNION == z_n.kind_code(z_n.get_c(opt2_s, l_i)); l_i++) ;
                                }
                                // The character that would exceed the width is left for the next
                                // item, because i_i moves forward only after the test.
                                if (l_i - j_i > width_i || k_i > width_i) break;
                            }

                            // If no character fits, an empty text gives one empty item. A
                            // non-empty text means a single character is wider than the limit,
                            // which is an error.
                            if (i_i == j_i)
                            {
                                if (!(0 == z_n.length(opt2_s)))
                                { z_n.err_s = "length==0 found"; sw_fix = 5; section_i = SECTION_RESULT; break; }
                                value_n.s = "";
                            }
                            else value_n.s = z_n.substring_s(opt2_s, j_i, i_i - j_i);
                            if (!w_set_name_b(opt1_s + ++z_n.split_count))
                            { sw_fix = 5; section_i = SECTION_RESULT; break; }
                            if (0 != w_data_set_b(value_n.s)) { sw_fix = 5; section_i = SECTION_RESULT; break; }

                            if (!(i_i < z_n.length(opt2_s))) { section_i = SECTION_RESULT; break; }
                        }
                        continue;
                    case "WRITE1_OPEN":
                    case "WRITE2_OPEN":
                        if (z_n.equal_b(cmd2_s, "WRITE1_OPEN"))
                            file_no_i = 0;
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        // 'T' programs may not use file names containing FILE_CX characters. The
                        // mode must be empty, ADD or OT.
                        if ('T' == z_mt_n.program_c)
                            if (-1 != z_n.index_any(opt1_s, FILE_CX))
                            { z_n.err_s = "File name (" + new string(FILE_CX) + ") found"; sw_fix = 5; section_i = SECTION_RESULT; continue; }
                        if (!z_n.equal_b(opt2_s, "", "ADD", "OT"))
                        { z_n.err_s = "(NULL) or ADD or OT"; sw_fix = 5; section_i = SECTION_RESULT; continue; }
                        if (z_mt_n.program_n.write_nx[file_no_i].open_b(z_mt_n.get_tmp_file_s(opt1_s), opt2_s, opt3_s))
                            sw_fix = 0;
                        else
                            sw_fix = 5;
                        section_i = SECTION_RESULT;
                        continue;
                    default:
                        break;
                }

                // No three-operand case matched, so the fourth operand is edited.
                if (!prog_edit2_b())
                    if (CONTINUE_NORMAL == return_i)
                    {
                        section_i = SECTION_ABORT;
                        continue;
                    }

                opt4_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[4] = prog_edit_org_s_n.s;
                switch (cmd2_s)
                {
                    case "CREATE_INDEX":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE; continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        opt1_s = z_n.trim_s(opt1_s);
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, "")) { section_i = SECTION_TABLE_NAME; continue; }
                        // The table definition is loaded before the index is created from operands
                        // 2 to 4.
                        z_mt_n.sql_n.define_table_b(opt1_s, usr_s);
                        sw_fix = z_mt_n.sql_n.create_index(opt1_s, opt2_s, opt3_s, opt4_s, usr_s);
                        section_i = SECTION_TRACE;
                        continue;
                    // SQL_FILE writes the query opt4_s to a temp file named job + hh + mm +
                    // opt1_s. opt2_s must be empty, ADD or OT.
                    case "SQL_FILE":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE; continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        if (!z_n.equal_b(opt2_s, "", "ADD", "OT"))
                        {
                            z_n.err_s = "(NULL) or ADD or OT";
                            sw_fix = 5;
                            section_i = SECTION_RESULT; continue;
                        }
                        z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
                        z_mt_n.program_n.sql_limit_org = 0;
                        sw_fix = z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a, "FILE", z_n.real_test_s, usr_s, "", opt4_s,
                            z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_n.hh_s + z_n.mm_s + opt1_s,
                            opt2_s, opt3_s);
                        z_mt_n.program_n.file_record_cnt = z_n.db_record_cnt;
                        z_mt_n.program_n.file_column_cnt = z_n.db_column_cnt;
                        section_i = SECTION_TRACE;
                        continue;
                    // SQL_FILE2 writes to opt1_s as given and is refused in 'T' programs.
                    case "SQL_FILE2":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE; continue;
                        }
                        if ('T' == z_mt_n.program_c)
                        {
                            section_i = SECTION_JOB_ERROR; continue;
                        }
                        if (CONTINUE_NORMAL != return_i) { section_i = SECTION_NEXT; continue; }
                        if (!z_n.equal_b(opt2_s, "", "ADD", "OT"))
                        {
                            z_n.err_s = "(NULL) or ADD or OT";
                            sw_fix = 5;
                            section_i = SECTION_RESULT; continue;
                        }
                        z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
                        z_mt_n.program_n.sql_limit_org = 0;
                        sw_fix = z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a, "FILE2", z_n.real_test_s, usr_s, "", opt4_s, opt1_s, opt2_s, opt3_s);
                        z_mt_n.program_n.file_record_cnt = z_n.db_record_cnt;
                        z_mt_n.program_n.file_column_cnt = z_n.db_column_cnt;
                        section_i = SECTION_TRACE;
                        continue;
                    case "REVOKE_PERMISSION":
                    case "GRANT_PERMISSION":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE; continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // GRANT_PERMISSION and REVOKE_PERMISSION accept empty, LNK or L as the
                        // fourth operand and require the third operand.
                        if (!z_n.equal_b(opt4_s, "", "LNK", "L"))
                        {
                            z_n.err_s = cmd_s_n.s + "{}{}{}{" + opt4_s + "}";
                            sw_fix = 5;
                            section_i = SECTION_RESULT; continue;
                        }
                        if (z_n.equal_b(opt3_s, "")) { section_i = SECTION_OPERAND3; continue; }
                        opt1_s = z_n.trim_s(opt1_s);
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, "")) { section_i = SECTION_TABLE_NAME; continue; }
                        z_mt_n.sql_n.define_table_b(opt1_s, usr_s);
                        sw_fix = z_mt_n.sql_n.grant_permission(cmd2_s, opt1_s, opt2_s, opt3_s, opt4_s, usr_s);
                        section_i = SECTION_TRACE;
                        continue;
                    case "INSERT_FILE":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE; continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // INSERT_FILE loads CSV file opt3_s (read mode opt4_s) into table opt1_s.
                        // The fields are mapped in order to the column names in opt2_s.
                        opt1_s = z_n.trim_s(opt1_s);
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, "")) { section_i = SECTION_TABLE_NAME; continue; }
                        if (z_n.equal_b(opt2_s, "")) { section_i = SECTION_OPERAND2; continue; }
                        if (z_n.equal_b(opt3_s, "")) { section_i = SECTION_OPERAND3; continue; }
                        name_sx = z_n.split_sx(opt2_s, ',');
                        columns_s = "";
                        values_s = "";
                        z_n.clear_v(type_a);
                        if (0 != (sw_fix = z_mt_n.sql_n.get_table(opt1_s, 0, usr_s))) { section_i = SECTION_TRACE; continue; }
                        found_i = 0;
                        // table_a holds name and type pairs, so the lookup steps by 2. An empty
                        // name keeps its place with type " " so later fields stay aligned. An
                        // unknown name fails the command.
                        for (k_i = 0; k_i < z_n.count(name_sx); k_i++)
                        {
                            data_name_s = z_n.dot_string_s(name_sx[k_i]);
                            if (z_n.equal_b(data_name_s, "")) z_n.add_v(type_a, " ");
                            else
                            {
                                for (i_i = 0; ; i_i += 2)
                                {
                                    if (z_n.count(z_mt_n.sql_n.table_a) <= i_i)
                                    {
                                        z_n.err_s = cmd_s_n.s + "{} Table data name (" + data_name_s + ") not found";
                                        sw_fix = 5;
                                        section_i = SECTION_RESULT;
                                        sw_q_program_b = true;
                                        break;
                                    }
                                    if (z_n.equal_b(data_name_s, (string)z_n.get_n(z_mt_n.sql_n.table_a, i_i)))
                                    {
                                        z_n.add_v(type_a, z_n.type_s((string)z_n.get_n(z_mt_n.sql_n.table_a, i_i + 1)));
                                        columns_s = columns_s + (z_n.equal_b(columns_s, "") ? "" : ",") + data_name_s;
                                        found_i = 1;
                                        break;
                                    }
                                }
                                if (sw_q_program_b)
                                    break;
                            }
                        }

                        if (sw_q_program_b)
                            continue;

                        // At least one real column is required.
                        if (0 == found_i)
                        {
                            z_n.err_s = cmd_s_n.s + "{.}{} DATA NAME IS NULL";
                            sw_fix = 5;
                            section_i = SECTION_RESULT;
                            continue;
                        }
                        // Audit columns that exist in the table are filled automatically: Z_ADD
                        // with the current time, the others with person, computer and job, or a
                        // space when empty. values_s starts with ',' because it follows the CSV
                        // values.
                        for (i_i = 0; z_n.count(z_mt_n.sql_n.table_a) > i_i; i_i += 2)
                            if (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a, i_i), "Z_ADD"))
                            {
                                columns_s += (z_n.equal_b(columns_s, "") ? "" : ",") + (string)z_n.get_n(z_mt_n.sql_n.table_a, i_i);
                                values_s += "," + z_mt_n.db_n.now17_s;
                            }
                            else if (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a, i_i), "Z_ADD_PERSON"))
                            {
                                columns_s += (z_n.equal_b(columns_s, "") ? "" : ",") + (string)z_n.get_n(z_mt_n.sql_n.table_a, i_i);
                                values_s += ",'" + (z_n.equal_b(z_n.person_s, "") ? " " : z_n.person_s) + "'";
                            }
                            else if (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a, i_i), "Z_LAST_COMPUTER"))
                            {
                                columns_s += (z_n.equal_b(columns_s, "") ? "" : ",") + (string)z_n.get_n(z_mt_n.sql_n.table_a, i_i);
                                values_s += ",'" + (z_n.equal_b(z_n.computer_s, "") ? " " : z_n.computer_s) + "'";
                            }
                            else if (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a, i_i), "Z_LAST_JOB"))
                            {
                                columns_s += (z_n.equal_b(columns_s, "") ? "" : ",") + (string)z_n.get_n(z_mt_n.sql_n.table_a, i_i);
                                values_s += ",'" + (z_n.equal_b(z_n.job_s, "") ? " " : z_n.job_s) + "'";
                            }
                        z_n.clear_v(z_mt_n.sql_n.table_a);

                        if (!read_n.open_b(z_mt_n.get_tmp_file_s(opt3_s), opt4_s))
                        {
                            sw_fix = 5; section_i = SECTION_RESULT; continue;
                        }
                        select_s = "";
                        sep_s = "SELECT ";
                        read_i = 0;
                        l_i = 0;
                        // Collects rows as "SELECT v1,v2,... FROM dual-form UNION ALL SELECT ..."
                        // and inserts them in batches of 63 rows, or one row per INSERT for db_c
                        // 'F'. 130 rows give batches of 63, 63 and 4.
                        while (true)
                        {
                            // The line is read before the batch test, so the line just read goes
                            // into the next batch. A non-zero read ends the loop after what has
                            // been collected is flushed.
                            if ((read_i = read_n.read()) != 0 || 63 == l_i || ('F' == z_n.db_c && 1 == l_i))
                            {
                                if (!z_n.equal_b(select_s, ""))
                                {
                                    if (0 != (sw_fix = z_mt_n.sql_n.sql_usr("INSERT INTO " + opt1_s + "(" + columns_s + ")" + z_n.new_line_s() + select_s, usr_s)))
                                    {
                                        read_n.close_v();
                                        sw_fix = 5; section_i = SECTION_RESULT; break;
                                    }
                                }
                                if (0 != read_i)
                                    break;
                                sep_s = "SELECT ";
                                select_s = ""; l_i = 0;
                            }
                            z_n.csv_in_v(csv_a, read_n.data_s, opt3_s);
                            for (i_i = 0; z_n.count(type_a) > i_i; i_i++)
                            {
                                if (z_n.equal_b(z_n.dot_string_s(name_sx[i_i]), "")) continue;
                                data_name_s = z_n.count(csv_a) <= i_i ? "" : (string)z_n.get_n(csv_a, i_i);
                                // Type ' ' is quoted as char and '/' as nchar. 'E' is edited as a
                                // date-time and then quoted. Other types are numbers, and an empty
                                // field becomes 0.
                                switch ((string)z_n.get_n(type_a, i_i))
                                {
                                    case " ": data_name_s = z_mt_n.sql_char_s(data_name_s); break;
                                    case "/": data_name_s = z_mt_n.sql_nchar_s(data_name_s); break;
                                    case "E": data_name_s = z_mt_n.sql_char_s(z_n.date_time_edit_s(data_name_s, 2)); break;
                                    default: if (z_n.equal_b(data_name_s, "")) data_name_s = "0"; break;
                                }
                                select_s += sep_s + data_name_s;
                                sep_s = ",";
                            }
                            select_s += values_s + " " + z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1));
                            sep_s = z_n.new_line_s() + "UNION ALL SELECT ";
                            l_i++;
                        }
                        z_n.clear_v(type_a);
                        // Releases the lists filled for this load.
                        z_n.clear_v(z_mt_n.sql_n.sql_a);
                        read_n.close_v(); section_i = SECTION_RESULT;
                        continue;
                    case "PROGRAM":
                    case "PROGRAM2":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE; continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // For PROGRAM, opt1_s is the table, opt2_s the keys, opt3_s optional data
                        // and opt4_s the mode: a digit 0 to 3 followed by up to two letters.
                        sw_e_program_b = sw_p_program_b = sw_n_program_b = false;
                        opt1_s = z_n.trim_s(opt1_s);
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, "")) { section_i = SECTION_TABLE_NAME; continue; }
                        if (z_n.equal_b(opt2_s, "")) { section_i = SECTION_OPERAND2; continue; }
                        // key_sx and data_sx start as one empty element, so program() gets arrays
                        // even without data.
                        key_sx = new string[1];
                        data_sx = new string[1];
                        key_sx[0] = "";
                        data_sx[0] = "";
                        if (z_n.equal_b(opt4_s, "")) { section_i = SECTION_OPERAND4; continue; }
                        if (z_n.equal_b(opt3_s, ""))
                        {
                            sw_data_b = false;
                            if ('3' == z_n.get_c(opt4_s, 0))
                            {
                                z_n.err_s = "OPERAND3 IS NULL [CHANGE]";
                                sw_fix = 5;
                                section_i = SECTION_RESULT;
                                continue;
                            }
                        }
                        else sw_data_b = true;
                        // 'E' is refused after 0, 'P' needs 1 or 3, and 'N' is always allowed;
                        // mode 3 also needs data. "1PE" passes and "0E" fails.
                        if ('0' != z_n.get_c(opt4_s, 0) && '1' != z_n.get_c(opt4_s, 0) && '2' != z_n.get_c(opt4_s, 0) && '3' != z_n.get_c(opt4_s, 0) || 3 < z_n.length(opt4_s))
                        {
                            z_n.err_s = "OPERAND4 {" + opt4_s + "}error";
                            sw_fix = 5;
                            section_i = SECTION_RESULT;
                            continue;
                        }
                        for (i_i = 1; i_i < z_n.length(opt4_s); i_i++)
                            if ('E' == z_n.get_c(opt4_s, i_i) && '0' != z_n.get_c(opt4_s, 0))
                                sw_e_program_b = true;
                            else if ('P' == z_n.get_c(opt4_s, i_i) && z_n.equal_b(z_n.get_c(opt4_s, 0), '1', '3'))
                                sw_p_program_b = true;
                            else if ('N' == z_n.get_c(opt4_s, i_i))
                                sw_n_program_b = true;
                            else
                            {
                                z_n.err_s = "OPERAND4 {" + z_n.get_c(opt4_s, i_i) + "} error";
                                sw_fix = 5;
                                section_i = SECTION_RESULT;
                                sw_q_program_b = true;
                                break;
                            }
                        if (sw_q_program_b)
                            continue;
                        // split_data_sx reports failure through split_data_b.
                        key_sx = split_data_sx(key_a, opt2_s);
                        if (!split_data_b)
                        {
                            sw_fix = 5;
                            section_i = SECTION_RESULT;
                            continue;
                        }
                        if (sw_data_b)
                        {
                            data_sx = split_data_sx(data_a, opt3_s);
                            if (!split_data_b)
                            {
                                sw_fix = 5;
                                section_i = SECTION_RESULT;
                                continue;
                            }
                        }
                        sw_fix = program();
                        section_i = SECTION_TRACE;
                        continue;
                    case "SQL_CURSOR":
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // For db_c 'H' the cursor is wrapped in a temporary procedure. Any old one
                        // is dropped first (a missing one is fine); the new one is then created,
                        // called and dropped again.
                        if ('H' == z_n.db_c)
                        {
                            where_n.s = "DROP PROCEDURE " + z_mt_n.program_n._pmx_wp_s() + "__";
                            sw_fix = z_mt_n.sql_n.sql_usr(where_n.s, usr_s);
                            if (0 != sw_fix)
                                if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST"))
                                {
                                    z_n.db_error_s = "";
                                    z_n.db_i_error_s = "";
                                    sw_fix = 0;
                                }
                                else
                                {
                                    section_i = SECTION_TRACE;
                                    continue;
                                }
                        }
                        // Assembles the block from the database's cursor pieces. The declarations
                        // come from opt1_s split at ';', then the cursor query opt2_s, then opt3_s
                        // after the fetch piece and opt4_s after the loop piece.
                        where_n.s = z_mt_n.db_n.cursor_begin1_s
                            + (z_n.equal_b(z_mt_n.db_n.cursor_begin2_s, "") ? "" : z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_begin2_s)
                            + (z_n.equal_b(z_mt_n.db_n.cursor_begin3_s, "") ? "" : z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_begin3_s)
                            + z_mt_n.db_n.object_begin_s
                            + z_mt_n.db_n.cursor_begin9_s;
                        cursor_sx = z_n.split_sx(opt1_s, ';');
                        for (i_i = 0; i_i < z_n.count(cursor_sx); i_i++)
                            where_n.s = where_n.s + (0 == i_i ? "" : z_mt_n.db_n.o_declare_s) + z_n.new_line_s() + cursor_sx[i_i];
                        where_n.s = where_n.s + z_mt_n.db_n.cursor_cursor_s + z_n.new_line_s() + opt2_s
                            + z_mt_n.db_n.cursor_start_s + z_mt_n.db_n.object_main_s + z_mt_n.db_n.cursor_fetch_s + z_n.new_line_s() + opt3_s
                            + z_mt_n.db_n.cursor_loop_s + z_n.new_line_s() + opt4_s
                            + z_mt_n.db_n.cursor_stop_s + z_mt_n.db_n.cursor_end0_s + z_mt_n.db_n.object_end_s + z_mt_n.db_n.cursor_end1_s
                            + (z_n.equal_b(z_mt_n.db_n.cursor_end2_s, "") ? "" : z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_end2_s)
                            + (z_n.equal_b(z_mt_n.db_n.cursor_end3_s, "") ? "" : z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_end3_s);
                        sw_fix = z_mt_n.sql_n.sql_usr(where_n.s, usr_s);
                        if ('H' == z_n.db_c)
                        {
                            if (0 == sw_fix)
                            {
                                where_n.s = "CALL " + z_mt_n.program_n._pmx_wp_s() + "__()";
                                sw_fix = z_mt_n.sql_n.sql_usr(where_n.s, usr_s);
                            }
                            // If the call failed, its error texts are kept over those of the drop.
                            // After a successful call, the result of the drop becomes the result.
                            string db_error_keep_s = "", db_i_error_keep_s = "";
                            int drop_fix = 0;
                            if (0 != sw_fix)
                            {
                                db_error_keep_s = z_n.db_error_s;
                                db_i_error_keep_s = z_n.db_i_error_s;
                            }
                            where_n.s = "DROP PROCEDURE " + z_mt_n.program_n._pmx_wp_s() + "__";
                            drop_fix = z_mt_n.sql_n.sql_usr(where_n.s, usr_s);
                            if (0 != sw_fix)
                            {
                                z_n.db_error_s = db_error_keep_s;
                                z_n.db_i_error_s = db_i_error_keep_s;
                            }
                            else
                                sw_fix = drop_fix;
                        }
                        section_i = SECTION_TRACE;
                        continue;
                    case "UPDATE":
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        opt1_s = z_n.trim_s(opt1_s);
                        if (-1 != z_n.index(opt1_s, ' ') || z_n.equal_b(opt1_s, "")) { section_i = SECTION_TABLE_NAME; continue; }
                        if (z_n.equal_b(opt2_s, "")) { section_i = SECTION_OPERAND2; continue; }
                        if (z_n.equal_b(opt3_s, "")) { section_i = SECTION_OPERAND3; continue; }
                        if (z_n.equal_b(opt4_s, "")) { section_i = SECTION_OPERAND4; continue; }
                        // For UPDATE, opt2_s holds the column names, opt3_s the matching values
                        // and opt4_s the FROM source; the two counts must match.
                        update_sx = z_n.split_sx(opt2_s, ',');
                        ArrayList update_values_a = z_n.split_comma_a(opt3_s);
                        sep_s = " ";
                        if (z_n.count(update_sx) != z_n.count(update_values_a))
                        {
                            z_n.err_s = "name_count=" + z_n.count(update_sx) + ",values_count=" + z_n.count(update_values_a);
                            sw_fix = 5;
                            section_i = SECTION_RESULT;
                            continue;
                        }
                        where_n.s = "UPDATE"
                            + ('M' == z_n.db_c ? "" : " " + opt1_s)
                            + ('F' == z_n.db_c ? "" : " O")
                            + " SET "
                            + (z_n.equal_b(z_n.db_c, 'O', 'I', 'H')
                                ? (1 == z_n.count(update_sx) ? "" : "(") + opt2_s + (1 == z_n.count(update_sx) ? "" : ")") + "=(SELECT " + opt3_s + " FROM " + opt4_s + ")"
                                : "");
                        // P, M and X use SET A=X,B=Y FROM .... M names the table in FROM instead
                        // of after UPDATE, giving UPDATE O SET ... FROM T1 O,source.
                        if (z_n.equal_b(z_n.db_c, 'P', 'M', 'X'))
                        {
                            for (i_i = 0; i_i < z_n.count(update_sx); i_i++)
                            {
                                where_n.s = where_n.s + sep_s + z_n.dot_string_s(update_sx[i_i]) + "=" + z_n.get_n(update_values_a, i_i);
                                sep_s = ",";
                            }
                            where_n.s += " FROM ";
                            if ('M' == z_n.db_c)
                                where_n.s = where_n.s + opt1_s + " O,";
                            where_n.s += opt4_s;
                        }
                        else if (z_n.equal_b(z_n.db_c, 'L', 'D'))
                        {
                            // L and D use one subquery for each column.
                            for (i_i = 0; i_i < z_n.count(update_sx); i_i++)
                            {
                                where_n.s = where_n.s + sep_s + z_n.dot_string_s(update_sx[i_i]) + "=(SELECT " + z_n.get_n(update_values_a, i_i) + " FROM " + opt4_s + ")";
                                sep_s = ",";
                            }
                        }
                        // O, I, L, D and H add WHERE EXISTS over the same source, so rows with no
                        // match are left unchanged.
                        where_n.s = where_n.s + (z_n.equal_b(z_n.db_c, 'O', 'I', 'L', 'D', 'H') ? " WHERE EXISTS(SELECT " + opt3_s + " FROM " + opt4_s + ")" : "");
                        sw_fix = z_mt_n.sql_n.sql_usr(where_n.s, usr_s);
                        z_n.sql_count_123 = z_n.db_affected_cnt;
                        section_i = SECTION_TRACE;
                        continue;
                    default:
                        break;
                }

                if (!prog_edit2_b())
                    if (CONTINUE_NORMAL == return_i)
                    {
                        section_i = SECTION_ABORT;
                        continue;
                    }

                opt5_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[5] = prog_edit_org_s_n.s;
                // LINK_SET stores the link_set_b result of operands 2 to 5 in the item named by
                // opt1_s. An unknown name returns 9 at once through SECTION_RETURN and skips the
                // error messages.
                if (z_n.equal_b(cmd2_s, "LINK_SET"))
                {
                    if (CONTINUE_NORMAL != return_i)
                        section_i = SECTION_NEXT;
                    else if (!w_set_name_b(opt1_s))
                    {
                        sw_fix = 9;
                        section_i = SECTION_RETURN;
                    }
                    else
                    {
                        w_data_n.data_s = z_mt_n.sql_n.link_set_b(opt2_s, opt3_s, opt4_s, opt5_s);
                        section_i = SECTION_RESULT;
                    }
                    continue;
                }

                // REPLACE* commands put o_o_s in place of '*O*.' in operand 5.
                if (z_n.starts_with_b(cmd2_s, "REPLACE"))
                    opt5_s = z_n.replace_s(opt5_s, "*O*.", z_mt_n.program_n.o_o_s);

                if (!prog_edit2_b())
                    if (CONTINUE_NORMAL == return_i)
                    {
                        section_i = SECTION_ABORT;
                        continue;
                    }

                opt6_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[6] = prog_edit_org_s_n.s;
                switch (cmd2_s)
                {
                    case "REPLACE_ALL2":
                    case "REPLACE_PART":
                    case "REPLACE_PART2":
                    case "REPLACE_PART_ADD":
                    case "REPLACE_PART_ADD2":
                    case "REPLACE_PART_CHANGE":
                    case "REPLACE_PART_CHANGE2":
                    case "REPLACE_PART_CANCEL":
                    case "REPLACE_ALL":
                        if ('M' == z_mt_n.program_c)
                        {
                            section_i = SECTION_MENU_NOT_USE;
                            continue;
                        }
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        // All REPLACE* forms go through replace_s, and its result is traced.
                        sw_fix = replace_s();
                        section_i = SECTION_TRACE;
                        continue;
                    case "SMTP":
                        if (CONTINUE_NORMAL != return_i)
                        {
                            section_i = SECTION_NEXT;
                            continue;
                        }
                        if (z_n.equal_b(opt3_s, ""))
                        { section_i = SECTION_OPERAND3; continue; }
                        if (z_n.equal_b(opt4_s, ""))
                        { section_i = SECTION_OPERAND4; continue; }
                        // For SMTP, opt1_s is the server and opt2_s the port; when empty they are
                        // read from the ZZZZZZ_SMTP_SERVER and ZZZZZZ_SMTP_PORT entries of fix_a.
                        // opt3_s holds recipients separated by ';', opt4_s the sender, opt5_s the
                        // subject and opt6_s the body.
                        if (z_n.equal_b(opt1_s, ""))
                        {
                            z_mt_n.program_n.find_name_i = 0;
                            if (!z_mt_n.program_n.find_name_b("ZZZZZZ_SMTP_SERVER", z_n.fix_a))
                            {
                                z_n.err_s = "(@ZZZZZZ_SMTP_SERVER) not found";
                                sw_fix = 5;
                                section_i = SECTION_RESULT;
                                continue;
                            }
                            opt1_s = z_n.lower_s(z_mt_n.program_n.find_name_data_n.data_s);
                        }
                        opt1_s = z_n.lower_s(opt1_s);
                        j_i = 0;
                        if (z_n.equal_b(opt2_s, ""))
                        {
                            z_mt_n.program_n.find_name_i = 0;
                            if (!z_mt_n.program_n.find_name_b("ZZZZZZ_SMTP_PORT", z_n.fix_a))
                            {
                                z_n.err_s = "(@ZZZZZZ_SMTP_PORT) not found";
                                sw_fix = 5;
                                section_i = SECTION_RESULT; continue;
                            }
                            opt2_s = z_n.lower_s(z_mt_n.program_n.find_name_data_n.data_s);
                        }
                        j_i = z_n.to_int(opt2_s, '-', 0, 0);
                        if (!z_n.return_b) { z_n.err_s = "PORT NOT NUMERIC"; sw_fix = 5; section_i = SECTION_RESULT; continue; }
                        opt3_s = z_n.lower_s(opt3_s);
                        opt4_s = z_n.lower_s(opt4_s);
                        // Outside REAL, the subject and body get a *(TEST)* prefix.
                        if (!z_n.equal_b(z_n.real_test_s, "REAL"))
                        {
                            opt5_s = "*(TEST)*" + opt5_s;
                            opt6_s = "*(TEST)*" + opt6_s;
                        }
                        // Sends one message for each non-empty recipient. The first exception
                        // stops the loop and becomes the error.
                        for (from_i = 0; ;)
                        {
                            k_i = z_n.index(opt3_s, ';', from_i);
                            where_n.s = -1 == k_i ? z_n.substring_s(opt3_s, from_i) : z_n.trim_s(z_n.substring_s(opt3_s, from_i, k_i - from_i));
                            try
                            {
                                if (!z_n.equal_b(where_n.s, ""))
                                {
                                    MailMessage mail = new MailMessage(opt4_s, where_n.s, opt5_s, opt6_s);
                                    SmtpClient client = new SmtpClient(opt1_s, j_i);
                                    client.Send(mail);
                                }
                            }
                            catch (Exception ex) { z_n.err_s = ex.Message; sw_fix = 5; break; }
                            from_i = k_i + 1;
                            if (-1 == k_i || z_n.length(opt3_s) <= from_i) break;
                        }
                        section_i = SECTION_RESULT;
                        continue;
                    default:
                        break;
                }
                // No case matched for any operand count.
                z_n.err_s = "commnd (" + cmd_s_n.s + ")error";
                section_i = SECTION_ABORT;
            }
            else if (SECTION_IF_RESULT >= section_i)
            {
                // The _NOT forms, IF_NOT included, invert the result here. A skipped IF goes to
                // NEXT directly and is not inverted.
                if (z_n.ends_with_b(cmd2_s, "_NOT"))
                    if (SKIP_IF == return_i)
                        return_i = CONTINUE_IF;
                    else
                        return_i = SKIP_IF;
                section_i = SECTION_NEXT;
            }
            else if (SECTION_CLIENT >= section_i)
            {
                // A first name containing a space is refused, and both names must pass
                // dot_dot_check_b. An empty first name becomes TMP.
                if (-1 != z_n.index(client1_s, ' '))
                {
                    z_n.err_s = "Space found [" + client1_s + "]";
                    sw_fix = 5;
                    section_i = SECTION_RESULT;
                }
                else if (!z_n.dot_dot_check_b(client1_s))
                {
                    sw_fix = 5;
                    section_i = SECTION_RESULT;
                }
                else if (!z_n.dot_dot_check_b(client2_s))
                {
                    sw_fix = 5;
                    section_i = SECTION_RESULT;
                }
                else
                {
                    if (z_n.equal_b(client1_s, ""))
                        client1_s = "TMP";
                    sw_fix = z_mt_n.socket_n.client(cmd2_s, client1_s, client2_s, z_n, z_mt_n);
                    section_i = SECTION_RESULT;
                }
            }
            else if (SECTION_SQL_FETCH >= section_i)
            {
                // Fetches one row. For each target name up to ',' or '}', the next value of the
                // slot is taken; an empty name skips a column. With two columns and three rows
                // there are six entries: "A,B" takes entries 0 and 1, then 2 and 3 on the next
                // fetch.
                column_i = 0;
                while (true)
                {
                    // At the end of the list, SQL*_NEXT lets the rest of the statement run.
                    // SQL_SET and SQL_REPEAT end with the result step when IF_ERROR handling is
                    // off, and with NEXT otherwise.
                    if (z_n.count(sql_list_a) <= z_mt_n.program_n.sql_cnt_ix[sql_no_i])
                    {
                        if (0 == z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR] && z_n.equal_b(cmd2_s, "SQL_REPEAT", "SQL_SET"))
                            section_i = SECTION_RESULT;
                        else
                            section_i = SECTION_NEXT;
                        sw_q_program_b = true;
                        break;
                    }
                    if (!edit_word_b(where_n, ",}"))
                    {
                        section_i = SECTION_ABORT;
                        sw_q_program_b = true;
                        break;
                    }
                    if (!z_n.equal_b(where_n.s, ""))
                    {
                        // SQL_REPEAT appends the row number, so the names A,B become A1,B1, then
                        // A2,B2.
                        if (z_n.equal_b(cmd2_s, "SQL_REPEAT"))
                            where_n.s += repeat_i;

                        if (!w_set_name_b(where_n.s))
                        {
                            section_i = SECTION_ABORT;
                            sw_q_program_b = true;
                            break;
                        }
                    }
                    column_i++;
                    // Names beyond the column count get empty values.
                    if (z_n.count(sql_list_a) <= z_mt_n.program_n.sql_cnt_ix[sql_no_i] || column_i > z_mt_n.program_n.sql_column_cnt_ix[sql_no_i])
                        value_n.s = "";
                    else
                        value_n.s = (string)z_n.get_n(sql_list_a, z_mt_n.program_n.sql_cnt_ix[sql_no_i]++);
                    if (!z_n.equal_b(where_n.s, ""))
                        if (0 != w_data_set_b(value_n.s))
                        {
                            section_i = SECTION_ABORT;
                            sw_q_program_b = true;
                            break;
                        }
                    if (',' != edit_c)
                        break;
                }
                if (sw_q_program_b)
                    continue;
                // With fewer names than columns, the unread columns of the row are skipped so the
                // next fetch starts on a row boundary.
                if (column_i < z_mt_n.program_n.sql_column_cnt_ix[sql_no_i])
                    z_mt_n.program_n.sql_cnt_ix[sql_no_i] += z_mt_n.program_n.sql_column_cnt_ix[sql_no_i] - column_i;
                // SQL_REPEAT rereads the names from the start and fetches the next row until the
                // list ends. SQL_SET takes one row, and SQL*_NEXT skips the rest of the statement
                // after a row.
                if (z_n.equal_b(cmd2_s, "SQL_REPEAT"))
                {
                    edit = 0; repeat_i++;
                    section_i = SECTION_SQL_FETCH;
                }
                else if (z_n.equal_b(cmd2_s, "SQL_SET"))
                    section_i = SECTION_RESULT;
                else
                    section_i = SECTION_SKIP;
            }
            else
            {
                // A failed command of the trace group logs db_error_s before the result step.
                if (SECTION_TRACE >= section_i)
                    if (0 != sw_fix)
                        z_mt_n.trace_v(0, "db_error=" + z_n.db_error_s);

                if (SECTION_RESULT >= section_i)
                {
                    // On success, the rest of the statement is skipped when IF_ERROR handling
                    // applies (by prefix or by control) without CONTINUE_; otherwise execution
                    // goes on.
                    if (0 == sw_fix)
                    {
                        if (1 != sw_continue && 0 != sw_if_error)
                            section_i = SECTION_SKIP;
                        else
                            section_i = SECTION_NEXT;
                    }
                    else if (9 == sw_fix)
                        section_i = SECTION_ABORT_KEEP;
                    else if (1 == sw_if_error && 0 == sw_continue)
                    {
                        section_i = SECTION_NEXT;
                        return_i = IF_ERROR;
                    }
                    else if (0 == z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_ERROR])
                        section_i = SECTION_ABORT_KEEP;
                    else
                        section_i = SECTION_ERROR;
                }
                else if (SECTION_OPERAND1 >= section_i)
                {
                    // Missing required operands are reported through the ERROR state.
                    z_n.err_s = " OPERAND1 IS NULL";
                    section_i = SECTION_ERROR;
                }
                else if (SECTION_OPERAND2 >= section_i)
                {
                    z_n.err_s = " OPERAND2 IS NULL";
                    section_i = SECTION_ERROR;
                }
                else if (SECTION_OPERAND3 >= section_i)
                {
                    z_n.err_s = " OPERAND3 IS NULL";
                    section_i = SECTION_ERROR;
                }
                else if (SECTION_OPERAND4 >= section_i)
                {
                    z_n.err_s = " OPERAND4 IS NULL";
                    section_i = SECTION_ERROR;
                }
                else
                {
                    // SECTION_COMMAND_ERROR: if another command follows before the ';', the
                    // failing command is passed over and the next one runs with sw_fix 0.
                    // Otherwise C_ERROR chooses between ERROR and an abort. The err_s set by the
                    // command is kept.
                    sw_fix = 0;
                    for (i_i = z_n.prog_n.i; z_n.length(z_n.prog_s_n.s) > i_i; i_i++)
                    {
                        if (';' == z_n.get_c(z_n.prog_s_n.s, i_i))
                            break;
                        if ('{' == z_n.get_c(z_n.prog_s_n.s, i_i))
                        {
                            section_i = SECTION_NEXT;
                            sw_q_program_b = true;
                            break;
                        }
                    }
                    if (sw_q_program_b)
                        continue;
                    if (1 == z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_ERROR])
                        section_i = SECTION_ERROR;
                    else
                        section_i = SECTION_ABORT;
                }
            }
        }

        // After the loop the states cascade. Each error state sets its message and becomes
        // SECTION_ABORT, which then runs through ABORT_KEEP, ERROR_INFO and FAIL in turn.
        if (SECTION_SET_ERROR >= section_i)
        {
            z_n.err_s = "(SET{" + group_n.s + "=...})error";
            section_i = SECTION_ABORT;
        }
        if (SECTION_JOB_ERROR >= section_i)
        {
            // The message names the program type from program_c.
            if ('M' == z_mt_n.program_c)
                z_n.err_s = "MENU JOB command (" + cmd_s_n.s + ")error";
            else
                if ('T' == z_mt_n.program_c)
                z_n.err_s = "TIME JOB command (" + cmd_s_n.s + ")error";
            else
                z_n.err_s = "FILE JOB command (" + cmd_s_n.s + ")error";
            section_i = SECTION_ABORT;
        }
        if (SECTION_SYNTAX_ERROR >= section_i)
        {
            z_n.err_s = "command(" + cmd_s_n.s + ") error";
            section_i = SECTION_ABORT;
        }
        if (SECTION_TABLE_NAME >= section_i)
        {
            z_n.err_s = "Table name space found [" + cmd_s_n.s + "{" + opt1_s + "}]";
            section_i = SECTION_ABORT;
        }
        if (SECTION_OBJECT_NAME >= section_i)
        {
            z_n.err_s = "Object name space found [" + cmd_s_n.s + "{" + opt1_s + "}]";
            section_i = SECTION_ABORT;
        }
        if (SECTION_MENU_NOT_USE >= section_i)
        {
            z_n.err_s = "MENU NOT USE (" + cmd_s_n.s + "{})";
            section_i = SECTION_ABORT;
        }
        // Only a plain abort clears db_error_s. ABORT_KEEP keeps it, and err3_s is then not
        // filled.
        if (SECTION_ABORT >= section_i) z_n.db_error_s = "";
        // ABORT_KEEP records SW_ABORT and jumps to ERROR_INFO, past the SW_ERROR assignment of the
        // ERROR state.
        if (SECTION_ABORT_KEEP >= section_i)
        {
            z_mt_n.sw_err = z_n.SW_ABORT;
            section_i = SECTION_ERROR_INFO;
        }
        if (SECTION_ERROR >= section_i)
            z_mt_n.sw_err = z_n.SW_ERROR;
        if (SECTION_ERROR_INFO >= section_i)
        {
            // err2_s names the item. err3_s gets the program text from the failing command onward,
            // only when there is no database error and not in CGI mode.
            z_n.err2_s = "[" + data_ni.name_s + "]";
            if (z_n.equal_b(z_n.db_error_s, ""))
                if (0 == z_n.sw_cgi)
                    z_n.err3_s = z_n.substring_s(z_n.prog_s_n.s, prog_cmd);
        }
        // Every error path ends with sw_fix 1. Setting SECTION_RETURN skips the END block.
        if (SECTION_FAIL >= section_i)
        {
            sw_fix = 1;
            section_i = SECTION_RETURN;
        }
        // A normal end returns 0 and clears the error texts.
        if (SECTION_END >= section_i)
        {
            sw_fix = 0;
            z_n.err_s = "";
            z_n.db_error_s = "";
            z_n.db_i_error_s = "";
        }
        // Restored on every return: the job permission set by _JOB_PERMISSION and the REAL/TEST
        // choice set by _REAL_TEST or SQL_REAL_TEST last only for this call.
        z_mt_n.program_n.job_permission_s = z_mt_n.program_n.job_permission_default_s;
        z_n.real_test_s = z_n.test_s;
        // A section run with kind "?" clears receive_sw_s as it returns.
        if (z_n.equal_b(kind_si, "?"))
            z_n.receive_sw_s = "";
        return sw_fix;
    }
}
