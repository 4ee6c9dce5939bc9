/*
 * Runs one section of a small command script attached to a data item. It interprets commands such
 * as SET, IF, JUMP, SQL, file, serial-port, mail and server operations one after another until the
 * text ends, an EXIT is met or an error stops it. The script text is chosen by kind and has its
 * $$, $- and $+ markers replaced by a loop counter. It is then read word by word through the
 * shared position z_n.prog_n.i, and operand parsing is left to prog_edit1_b, prog_edit2_b,
 * edit_word_b and set_data_b. Control runs through a single step variable: each value enters a
 * cascade of stage checks, and values above STEP_LAST leave the loop for an epilogue cascade that
 * sets error state and the return value. Commands share line state in line_ei, which decides
 * whether later commands on the same semicolon-terminated line run or are skipped.
 */
using System;
using System.Collections;
using System.Data;

public partial class ii_section_l {
    /// <summary>
    /// Returns 0 when the section finishes normally or through any form of EXIT, 1 after an error
    /// or an ERROR command, and 9 when LINK_SET cannot resolve its target name. prog_i is the
    /// position in the substituted text to resume at, 0 for the start. CLICK and INPUT kinds run
    /// their own texts; any other kind runs the two section parts joined. Errors are not thrown but
    /// reported through z_n.err_s, err2_s, err3_s and z_mt_n.sw_err, and results go into fields of
    /// z_n and z_mt_n.
    /// </summary>
    public int section( string kind_si, ii_data_l data_ni, int prog_i ) {
        // Step values are ordered stages. Both the loop and the epilogue test them as STEP_X >=
        // step, so setting step to a low value runs that stage and then every later stage in the
        // same pass; STEP_SKIP, for example, also reloads the counter, resubstitutes and reads the
        // next command. Values up to STEP_LAST (16) stay inside the loop, and values from
        // STEP_SET_ERROR (18) upward end it.
        const int STEP_SKIP = 1;
        const int STEP_NEXT = 2;
        const int STEP_START = 3;
        const int STEP_COMMAND = 4;
        const int STEP_IF = 5;
        const int STEP_SERVER = 6;
        const int STEP_SQL_SET = 8;
        const int STEP_SQL_RESULT = 9;
        const int STEP_RESULT = 10;
        const int STEP_OPERAND1_NULL = 11;
        const int STEP_OPERAND2_NULL = 12;
        const int STEP_OPERAND3_NULL = 13;
        const int STEP_OPERAND4_NULL = 14;
        // Handled in the last branch of the loop: the error is passed over when another command
        // follows on the same line, and otherwise becomes STEP_ERROR or STEP_ERROR2 according to
        // the C_ERROR control.
        const int STEP_ERROR_SKIP = 15;
        const int STEP_LAST = 16;
        // From here on every value leaves the loop. Each error step writes its message and lowers
        // step to STEP_ERROR, which falls into STEP_ABORT; STEP_ABORT then jumps past STEP_ERROR2
        // to STEP_ERROR_NAME, so such errors end with sw_err set to SW_ABORT.
        const int STEP_SET_ERROR = 18;
        const int STEP_JOB_ERROR = 19;
        const int STEP_COMMAND_ERROR = 20;
        const int STEP_TABLE_SPACE = 21;
        const int STEP_OBJECT_SPACE = 22;
        const int STEP_NOT_USE = 23;
        const int STEP_ERROR = 24;
        const int STEP_ABORT = 25;
        const int STEP_ERROR2 = 26;
        const int STEP_ERROR_NAME = 27;
        // STEP_RETURN sets the result to 1 and jumps to STEP_END, which skips STEP_EXIT's clearing
        // of the error texts; STEP_EXIT returns 0 with all error texts cleared; STEP_END changes
        // nothing and returns ret as it stands.
        const int STEP_RETURN = 28;
        const int STEP_EXIT = 29;
        const int STEP_END = 30;

        // Stages of the inner SET loop, used the same way as the step values: set_step 0 runs
        // every stage for the first assignment, and later assignments re-enter at SET_KEY, SET_OPE
        // or SET_DATA, or jump to SET_FIND to skip the trace.
        const int SET_KEY = 1;
        const int SET_OPE = 2;
        const int SET_DATA = 3;
        const int SET_RESULT = 4;
        const int SET_FIND = 5;

        // Receives the type character that set_data_b reports for the operand it resolves; the
        // command copies it into set_cx so a later comparison knows how to compare.
        ii_zz_l edit_n = new ii_zz_l();
        // Points at the result buffer being read by SQL1, SQL2, SQL_SET, SQL_REPEAT and the NEXT
        // commands; STEP_SQL_SET takes values from it at the cursor kept in sql_cnt_ix[sql_no].
        ArrayList sql_data_a = new ArrayList();
        // Fields of the current line of the file loaded by INSERT_FILE, refilled by csv_in_v for
        // each line.
        ArrayList csv_a = new ArrayList();
        // For each entry of the INSERT_FILE column list, the type code from type_s, or a space for
        // an empty entry so positions stay aligned with the file's fields.
        ArrayList format_a = new ArrayList();
        // Parallel lists of upper-cased label names and the text positions just after their
        // colons, filled by one scan of the whole text; JUMP searches them forward and BACK
        // backward.
        ArrayList label_a = new ArrayList();
        ArrayList label_pos_a = new ArrayList();
        // Type characters of the left (index 0) and right (index 1) operand as reported by
        // set_data_b; IF chooses one of them through cond_i when calling compare.
        char[] set_cx;
        // False until labels have been scanned for the current substituted text; cleared again
        // when a counter change moves positions, because stored label positions would then point
        // at the wrong characters.
        bool sw_label_b = false;
        // Set by a SET{_PASSWORD64_CHECK=...} that returns OK and consulted by SET{_PASSWORD=...};
        // as a local it lasts only for this call.
        bool sw_64_b = false;
        bool sw_not_b = false;
        int i = 0;
        int j = 0;
        int k = 0;
        int value_i = 0;
        int ret = 0;
        int reserve_i = 0;
        int quote_i = 0;
        int found_i = 0;
        int sql_no = 0;
        int column_i = 0;
        // Outcome of one SET statement: stays SW_OFF unless an assignment fails, and only the
        // first failure's message is kept in err_eo_s. It becomes ret when the closing brace is
        // reached.
        int line_eo = 0;
        // 1 when the IF compares with the right operand's type character instead of the left
        // one's.
        int cond_i = 0;
        int m = 0;
        // Index into the paired read, write and serial-port handles: commands named with 1 set it
        // to 0, those named with 2 keep the default 1 set before each dispatch.
        int file_no = 1;
        string values_s = "";
        string names_s = "";
        string sk_s = "";
        string err_eo_s = "";
        // Target file and payload for STEP_SERVER, filled by SERVER_PUT, SERVER_BAT and SERVER_GET
        // before they jump there.
        string server_data_s = "";
        string server_file_s = "";
        // Build the multi-row INSERT of INSERT_FILE: union_s holds the rows collected for the
        // current batch and select_s the text that goes in front of the next value.
        string union_s = "";
        string select_s = "";
        // Property part of a SET key, starting at '@' such as @MARK2, or empty for a plain value
        // assignment.
        string var_s = "";
        string element_s = "";
        string[] splits_sx;
        // State of the current line: CONTINUE_NORMAL runs commands, SKIP_NORMAL skips them up to
        // the next semicolon, CONTINUE_IF and SKIP_IF carry an IF result to the command after it,
        // and IF_ERROR marks a failed IF_ERROR_ command.
        int line_ei = CONTINUE_NORMAL;
        int step;
        // Stage of the inner SET loop, compared against the SET_ constants above.
        int set_step;

        // Both type characters start as spaces until an operand is resolved.
        set_cx = new char[ 2 ];
        set_cx[ 0 ] = ' ';
        set_cx[ 1 ] = ' ';
        // Operand texts 1 to 6 start empty for each section, so nothing from a previous section is
        // copied into text_sx.
        for( i = 1; i < 7; i++ ) {
            z_mt_n.program_n.text_sx[i] = "";
            z_mt_n.program_n.opt_org_sx[i] = "";
        }
        // Resumes at the caller's position; STEP_START moves it when the counter's digit count
        // differs from the one used when that position was taken.
        z_n.prog_n.i = prog_i;

        // Scratch holders: data2_n the target name or left value, data3_n the last operand read,
        // data4_n the right value or accumulated text, data7_n the value shown in traces and kept
        // by reserved SET names.
        ii_zz_l data3_n = new ii_zz_l();
        ii_zz_l data2_n = new ii_zz_l();
        ii_zz_l data4_n = new ii_zz_l();
        ii_zz_l data7_n = new ii_zz_l();
        // Start of the current command, later used to copy the failing command's text into err3_s.
        prog_cmd = 0;
        if( z_n.equal_b( kind_si, "CLICK" ) ) {
            sk_s = data_ni.click_s;
        }
        else
        if( z_n.equal_b( kind_si, "INPUT" ) ) {
            sk_s = data_ni.input_s;
        }
        else {
            sk_s = data_ni.section1_s + data_ni.section2_s;
        }
        // An empty script needs no run, so the section ends at once with 0.
        if( z_n.equal_b( sk_s, "" ) ) {
            step = STEP_EXIT;
        }
        else {
            // The counter starts at 1 on each call, both in the field and in the first entry of
            // common_a, which is where STEP_NEXT reloads it from.
            counter = 1;
            sw_counter_b = true;
            ((ii_data_l)z_n.get_n(z_n.common_a,0)).data_s = "1";
            step = STEP_START;
        }

        // Main interpreter loop. Each pass enters the stage cascade at the current step and leaves
        // a new step behind; it ends when a step above STEP_LAST is set.
        while ( STEP_LAST >= step ) {
            // STEP_SKIP marks the rest of the line as skipped, then falls into the stages below to
            // fetch the next command.
            if( STEP_SKIP >= step ) {
                line_ei = SKIP_NORMAL;
            }
            // The counter is reloaded from common_a[0] only while sw_counter_b is set, so a value
            // written into that item between commands takes effect here before the text is
            // substituted again.
            if( STEP_NEXT >= step && sw_counter_b ) {
                counter = z_n.to_int( ((ii_data_l)z_n.get_n(z_n.common_a,0)).data_s , '+', 1, 0 );
            }
            // Substitution runs only when the counter flag is set; the flag is cleared at once so
            // later passes keep the current text.
            if( STEP_START >= step && sw_counter_b ) {
                sw_counter_b = false;
                // Digit counts of counter, counter-1 and counter+1, the three values written for
                // $$, $- and $+; the *_old fields hold the counts that were in force when the
                // current position was taken.
                counter_len_0 = z_n.length(""+counter);
                counter_len_m = z_n.length(""+(counter-1));
                counter_len_p = z_n.length(""+(counter+1));
                if( z_n.prog_n.i != 0 ) {
                    // A position inside substituted text stays valid only if every substituted
                    // number keeps its length; when one changes, the position must be mapped into
                    // the new text.
                    if( counter_len_0 != counter_len_old_0 || counter_len_m != counter_len_old_m || counter_len_p != counter_len_old_p ) {
                        i = 0;
                        j = 0;
                        k = 0;
                        // i walks the unsubstituted text, j the old substituted text and k the new
                        // one; each two-character marker advances j and k by the old and new digit
                        // counts. With A$$;B and the counter going from 9 to 10, old position 2
                        // (the semicolon in A9;B) maps to 3 in A10;B.
                        while ( j < z_n.prog_n.i ) {
                            if(   z_n.get_c(sk_s,i) == '$' && i +1 < z_n.length(sk_s)) {
                                if(   z_n.get_c(sk_s,i+1) == '$') {
                                    i++;
                                    j += counter_len_old_0 -1;
                                    k += counter_len_0 -1;
                                }
                                else if(   z_n.get_c(sk_s,i+1) == '-') {
                                    i++;
                                    j += counter_len_old_m -1;
                                    k += counter_len_m -1;
                                }
                                else if(   z_n.get_c(sk_s,i+1) == '+') {
                                    i++;
                                    j += counter_len_old_p -1;
                                    k += counter_len_p -1;
                                }
                            }
                            i++;
                            j++;
                            k++;
                        }
                        // The position has moved, so stored label positions are stale and the
                        // labels are scanned again.
                        z_n.prog_n.i = k;
                        sw_label_b = false;
                    }
                }
                // $$ is replaced first, then $- and $+; the substituted text is what prog_word_b
                // and the operand parsers read from.
                z_n.prog_s_n.s = z_n.replace_s(
                                    z_n.replace_s(
                                     z_n.replace_s( sk_s, "$$",""+counter),
                                        "$-",""+(counter-1)),
                                    "$+",""+(counter+1));
                // Remembered in fields so the next counter change, or the next call, can map
                // positions again.
                counter_len_old_0 = counter_len_0;
                counter_len_old_m = counter_len_m;
                counter_len_old_p = counter_len_p;
            }

            // COMMAND stage: read the next command name, settle line state, parse operands step by
            // step and dispatch by name.
            if( STEP_COMMAND >= step ) {
                // Labels are collected once per text: the whole script is scanned from the start
                // for words ended by a colon, and the current position is restored afterward.
                if( ! sw_label_b ) {
                    bool sw_tag_error_b = false;
                    i = z_n.prog_n.i;
                    z_n.clear_v( label_a );
                    z_n.clear_v( label_pos_a );
                    z_n.prog_n.i = 0;
                    // prog_word_b reads the next word into cmd_s_n and leaves the delimiter in
                    // prog_c_n.c; it returns false at the end of the text.
                    while ( z_n.prog_word_b( cmd_s_n,"{}:;*" ) ) {
                        if( z_n.prog_c_n.c == ':') {
                            if( ! z_n.equal_b( cmd_s_n.s, "" ) ) {
                                z_n.add_v( label_a, z_n.upper_s( cmd_s_n.s ) );
                                // The stored position is just after the colon, so JUMP and BACK
                                // continue after the label.
                                z_n.add_v( label_pos_a, z_n.prog_n.i );
                            }
                            else {
                                // A colon with no name before it is rejected before anything runs.
                                z_n.err_s = "TAG is null";
                                step = STEP_ERROR;
                                sw_tag_error_b = true;
                                break;
                            }
                        }
                        // Braces are skipped up to their closing brace so that colons inside
                        // operands are not taken as labels.
                        if( z_n.prog_c_n.c == '{') {
                            z_n.prog_word_b( cmd_s_n, "}");
                        }
                    }
                    if( sw_tag_error_b ) {
                        // STEP_ERROR is above STEP_LAST, so this ends the loop at once.
                        continue;
                    }
                    z_n.err_s = "";
                    sw_label_b = true;
                    z_n.prog_n.i = i;
                }

                prog_cmd = z_n.prog_n.i;
                // Reads the command name up to '{', ':', ';' or '*'. At the end of the text a
                // blank remainder is a normal finish; any other leftover text is a command error.
                if( ! z_n.prog_word_b( cmd_s_n, "{:;*") ) {
                    if( z_n.equal_b( cmd_s_n.s, "", z_n.new_line_s() ) ) {
                        step = STEP_EXIT;
                    }
                    else {
                        step = STEP_COMMAND_ERROR;
                    }
                    continue;
                }
                cmd_s_n.s = z_n.upper_s( cmd_s_n.s );
                // Per-command flags: sw_continue marks a CONTINUE_ prefix, and sw_if_error starts
                // from the IF_ERROR control and is forced on by an IF_ERROR_ prefix; STEP_RESULT
                // uses both to choose the next step.
                sw_continue = 0;
                sw_if_error = z_mt_n.program_n.CONTROL_IX[ z_mt_n.program_n.C_IF_ERROR ];
                // A word ended by ':' is a label and one ended by '*' is passed over; neither runs
                // anything.
                if( z_n.equal_b( z_n.prog_c_n.c, ':', '*' ) ) {
                    step = STEP_NEXT;
                    continue;
                }
                // A semicolon ends a line. cnt_back_null records the position after it, which is
                // where BACK{} with an empty operand restarts.
                if( z_n.prog_c_n.c == ';') {
                    cnt_back_null = z_n.prog_n.i;
                    // After JUMP{} the first semicolon only clears this flag and leaves line_ei as
                    // SKIP_NORMAL, so skipping carries on through the following line as well.
                    if( sw_jump_null == 1 ) {
                        sw_jump_null = 0;
                    }
                    else {
                        // An IF whose result was not used by a following command on the same line
                        // is an error.
                        if( z_n.equal_b( line_ei, CONTINUE_IF, SKIP_IF ) ) {
                            z_n.err_s = "IF...{...}; SEMICOLON found ";
                            step = STEP_ERROR;
                            continue;
                        }
                        // A failed IF_ERROR_ command with nothing after it on the line ends the
                        // section: an abort when the C_ERROR control is 0, a non-aborting error
                        // otherwise.
                        if( z_n.equal_b( line_ei, IF_ERROR ) ) {
                            if( z_mt_n.program_n.CONTROL_IX[ z_mt_n.program_n.C_ERROR ] == 0 ) {
                                step = STEP_ERROR;
                                continue;
                            }
                            step = STEP_ERROR2;
                            continue;
                        }
                        // Every new line starts with commands running.
                        line_ei = CONTINUE_NORMAL;
                    }
                }
                // Inside a line, a pending IF_ERROR state lets the next command run as normal.
                if( z_n.equal_b( line_ei, IF_ERROR ) ) {
                    line_ei = CONTINUE_NORMAL;
                }
                // Only '{' or ';' can be the delimiter here. Text ended by ';' without braces is
                // an error unless it is empty or a line break.
                if( z_n.prog_c_n.c != '{' ) {
                    if( z_n.equal_b( cmd_s_n.s, "", "\n" ) ) {
                        step = STEP_NEXT;
                    }
                    else {
                        z_n.err_s = cmd_s_n.s;
                        step = STEP_ERROR;
                    }
                    continue;
                }
                // A command must have a name before its opening brace.
                if( z_n.equal_b( cmd_s_n.s, "" ) ) {
                    z_n.err_s = "command is space {"+z_n.substring_s( z_n.prog_s_n.s, z_n.prog_n.i ) ;
                    step = STEP_ERROR;
                    continue;
                }

                // The IF result is used up by this command: true lets it run, false turns into
                // SKIP_NORMAL so it and the rest of the line are skipped.
                if( CONTINUE_IF == line_ei ) {
                    line_ei = CONTINUE_NORMAL;
                }
                else
                if( SKIP_IF == line_ei ) {
                    line_ei = SKIP_NORMAL;
                }
                // When the previous command left sw_text_b set, its original operand texts are
                // copied into text_sx before this command overwrites opt_org_sx.
                if( z_mt_n.program_n.sw_text_b ) {
                    for( m = 1; m < 7; m++ ) {
                        z_mt_n.program_n.text_sx[m] = z_mt_n.program_n.opt_org_sx[m];
                    }
                }
                // Operand 1 is parsed even on a skipped line, so the position moves past it; a
                // parse error counts only when the line is running. HEAD and BODY pass true to
                // prog_edit1_b.
                if( ! prog_edit1_b( z_n.equal_b( cmd_s_n.s, "HEAD","BODY" ) ) && CONTINUE_NORMAL == line_ei ) {
                    step = STEP_ERROR;
                    continue;
                }

                // opt1_s is the edited operand; opt_org_sx[1] keeps its original text for text_sx.
                opt1_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[ 1 ] = prog_edit_org_s_n.s;
                z_n.err21_s = cmd_s_n.s + "{" + opt1_s + "}";
                // err11_s keeps the last command other than ERROR, BACK, JUMP or a *_CLOSE
                // command; ERROR with an empty operand reports it after the current error text.
                if( ! z_n.equal_b( cmd_s_n.s, "ERROR", "BACK", "JUMP" ) &&
                   ! z_n.ends_with_b( cmd_s_n.s, "_CLOSE" ) ) {
                    z_n.err11_s = cmd_s_n.s + "{" + prog_edit_org_s_n.s + "}";
                }
                // Only commands that actually run are traced.
                if( CONTINUE_NORMAL == line_ei ) {
                     z_mt_n.trace_v( 0, cmd_s_n.s + "{" + opt1_s + "}" );
                }

                cmd2_s = cmd_s_n.s;
                // An IF_ERROR_ prefix (9 characters) is stripped and forces sw_if_error on. Names
                // that go on with IF or end in _NEXT, BACK, EXIT, EXIT2, EXIT3 or JUMP keep their
                // full name in cmd2_s.
                if( 9 < z_n.length( cmd2_s ) &&
                    z_n.starts_with_b( cmd2_s, "IF_ERROR_" ) &&
                    ! z_n.starts_with_b( cmd2_s, "IF_ERROR_IF" ) &&
                    ! z_n.ends_with_b( cmd2_s, "_NEXT" ) &&
                    ! z_n.ends_with_b( cmd2_s, "BACK" ) &&
                    ! z_n.ends_with_b( cmd2_s, "EXIT" ) &&
                    ! z_n.ends_with_b( cmd2_s, "EXIT2" ) &&
                    ! z_n.ends_with_b( cmd2_s, "EXIT3" ) &&
                    ! z_n.ends_with_b( cmd2_s, "JUMP" ) ) {
                    sw_if_error = 1;
                    cmd2_s = z_n.substring_s( cmd2_s, 9 );
                }
                else
                if( 9 < z_n.length( cmd2_s ) &&
                    z_n.starts_with_b( cmd2_s, "CONTINUE_" ) ) {
                    sw_continue = 1;
                    cmd2_s = z_n.substring_s( cmd2_s, 9 );
                }

                // A DBO_, LOGIN_ or OUT_ prefix picks the database user passed on as usr_s and is
                // allowed only when menu_check_b accepts the bare command with a brace; without a
                // prefix inp_out_s is the user.
                if( 4 < z_n.length( cmd2_s ) && z_n.starts_with_b( cmd2_s, "DBO_" ) ) {
                    usr_s = "DBO";
                    cmd2_s = z_n.substring_s( cmd2_s, 4 );
                    if( ! z_mt_n.menu_check_b( cmd2_s + "{" ) ) {
                        step = STEP_ERROR;
                        continue;
                    }
                }
                else
                if( 6 < z_n.length( cmd2_s ) && z_n.starts_with_b( cmd2_s, "LOGIN_" ) ) {
                    usr_s = "LOGIN";
                    cmd2_s = z_n.substring_s( cmd2_s, 6 );
                    if( ! z_mt_n.menu_check_b( cmd2_s + "{" ) ) {
                        step = STEP_ERROR;
                        continue;
                    }
                }
                else
                if( 4 < z_n.length( cmd2_s ) && z_n.starts_with_b( cmd2_s, "OUT_" ) ) {
                    usr_s = "OUT";
                    cmd2_s = z_n.substring_s( cmd2_s, 4 );
                    if( ! z_mt_n.menu_check_b( cmd2_s + "{" ) ) {
                        step = STEP_ERROR;
                        continue;
                    }
                }
                else {
                    usr_s = z_n.inp_out_s;
                }
                // Prefix that later replaces *O*. in operand 5 of the REPLACE commands: O. in
                // general, operand 1 plus a dot when db_c is P, and the last dot-separated part of
                // operand 1 when db_c is F, so A.B.T gives T. there.
                if( z_n.starts_with_b( cmd2_s, "REPLACE" ) ) {
                    z_mt_n.program_n.o_o_s = (z_n.db_c != 'P' ? "O" : opt1_s) + ".";
                    if (z_n.db_c == 'F') {
                        string[] co = z_n.split_sx(opt1_s, '.');
                        z_mt_n.program_n.o_o_s = co[z_n.count(co)-1] + ".";
                    }
                }

                if( z_n.equal_b( cmd2_s, "" ) ) {
                    z_n.err_s = "command is space "+z_n.substring_s( z_n.prog_s_n.s, z_n.prog_n.i );
                    step = STEP_ERROR;
                    continue;
                }
                // Defaults for each command: success, the second file handle and the second SQL
                // buffer. Commands that set sw_text_b to false do not pass their operand texts to
                // the next command through text_sx.
                ret = 0;
                file_no = 1;
                sql_no = 2;
                z_mt_n.program_n.sw_text_b = true;

                // First dispatch, for commands that need only operand 1. A matching case always
                // sets step and continues; any other name falls through to read the next operand.
                switch( cmd2_s ) {
                default :
                    break;
                // SET{name=value,...}: each assignment resolves a target, optionally starts from
                // its current value with +=, joins value pieces separated by '+', and stores the
                // result or acts on a reserved name. A failed store does not stop later
                // assignments.
                case "SET":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        line_eo = z_n.SW_OFF;
                        err_eo_s = "";
                        // Reads the first target name up to '+' or '='; the delimiter is left in
                        // edit_c.
                        if( ! edit_word_b( data2_n, "+=" ) ) {
                            step = STEP_ERROR;
                            continue;
                        }
                        set_step = 0;
                        for( ;; ) {
                            bool sw_stop_b = false;
                            if( SET_KEY >= set_step ) {
                                var_s = "";
                                // Names in RESERV_SX are reserved. Names in RESERV2_SX are
                                // reserved only in F programs and give the SET error anywhere
                                // else. Any other name is an item, possibly followed by an
                                // @property.
                                if( -1 == ( reserve_i = z_n.index( RESERV_SX, z_n.upper_s( data2_n.s ) ) ) ) {
                                    if( -1 != ( reserve_i = z_n.index( RESERV2_SX, z_n.upper_s( data2_n.s ) ) ) ) {
                                        if( 'F' != z_mt_n.program_c ) {
                                            step = STEP_SET_ERROR;
                                            break;
                                        }
                                    }
                                    else {
                                        element_s = data2_n.s;
                                        // The part from '@' on names a property; the part before
                                        // it is the item.
                                        if( ! z_n.equal_b( data2_n.s, "" ) && -1 != ( i = z_n.index( data2_n.s, '@', 1 ) ) ) {
                                            var_s = z_n.substring_s( data2_n.s, i );
                                            element_s = z_n.substring_s( data2_n.s, 0, i );
                                        }
                                        // _DATA names the item whose section is running, with the
                                        // current section kind.
                                        if( z_n.equal_b( element_s, "_DATA" ) ) {
                                            w_data_n = data_ni;
                                            w_kind_s = z_mt_n.program_n.now_kind_s;
                                        }
                                        else
                                        if( ! w_set_name_b( element_s ) ) {
                                            step = STEP_ERROR;
                                            break;
                                        }
                                        // A DATA item may receive a plain value only from DATA,
                                        // START, SQL or STOP sections or a COLOR run, unless
                                        // program_s is NOT; a property assignment is not limited
                                        // this way.
                                        if( ! z_n.equal_b( z_mt_n.program_n.program_s, "NOT" ) &&
                                             z_n.equal_b( w_kind_s, "DATA" ) &&
                                             ! z_n.equal_b( z_mt_n.program_n.now_kind_s, "DATA","START","SQL" ) &&
                                             ! z_n.starts_with_b( z_mt_n.program_n.now_kind_s, "STOP" ) &&
                                             ! z_n.equal_b( kind_si, "COLOR" ) &&
                                             z_n.equal_b( var_s, "" ) ) {
                                            z_n.err_s = "("+w_data_n.name_s+")error(SET{...=)";
                                            step = STEP_ERROR;
                                            break;
                                        }
                                        // The resolved name replaces the written one so the trace
                                        // shows the actual item.
                                        data2_n.s = w_data_n.name_s;
                                    }
                                }
                            }

                            // With += the value starts from the target's current text; with a
                            // plain = it starts empty.
                            if( SET_OPE >= set_step ) {
                                data4_n.s = "";
                                if( edit_c == '+' ) {
                                    if( ! edit_left_b( "=" ) ) {
                                        step = STEP_ERROR;
                                        break;
                                    }
                                    data4_n.s = w_data_n.data_s;
                                }
                            }

                            // Each piece is read up to '+', ',' or '}' and resolved by set_data_b.
                            // While pieces end in '+' they are appended to data4_n and this stage
                            // repeats, so x=A+B+C collects A and B in data4_n and leaves C in
                            // data3_n.
                            if( SET_DATA >= set_step ) {
                                if( ! edit_word_b( data3_n, "+,}" ) ) {
                                    step = STEP_ERROR;
                                    break;
                                }
                                if( ! set_data_b( data3_n, edit_n, data3_n.s ) ) {
                                    step = STEP_ERROR;
                                    break;
                                }
                                set_cx[ 0 ] = edit_n.c;
                                if( edit_c == '+' ) {
                                    data4_n.s += data3_n.s;
                                    set_step = SET_DATA;
                                    continue;
                                }
                                // Reserved names in this switch treat data4_n, everything before
                                // the last '+', and data3_n, the last piece, as two separate
                                // arguments; for any other name sw_done_b turns false and the
                                // pieces are joined below.
                                set_step = SET_RESULT;
                                bool sw_done_b = true;
                                switch( z_n.upper_s( data2_n.s ) ) {
                                default :
                                    sw_done_b = false;
                                    break;
                                case "_PART" :
                                    // _PART is allowed only in F programs and takes exactly two
                                    // characters.
                                    if( z_mt_n.program_c != 'F' || z_n.length( data3_n.s ) != 2 ) {
                                        step = STEP_ERROR;
                                        sw_stop_b = true;
                                        break;
                                    }
                                    z_n.part_s = data7_n.s = data3_n.s;
                                    break;
                                case "_JOB_PERMISSION" :
                                    // A refused permission is a non-aborting error, reached
                                    // through STEP_ERROR2.
                                    if( ! z_mt_n.check_permission_b( data3_n.s, cmd2_s +"{"+ z_n.upper_s( data2_n.s ) +"=" ) ) {
                                        step = STEP_ERROR2;
                                        sw_stop_b = true;
                                        break;
                                    }
                                    z_mt_n.program_n.job_permission_s = data7_n.s = data3_n.s;
                                    break;
                                case "_SQL_PERMISSION" :
                                    if( ! z_mt_n.check_permission_b( data3_n.s, cmd2_s +"{"+ z_n.upper_s( data2_n.s ) +"=" ) ) {
                                        step = STEP_ERROR2;
                                        sw_stop_b = true;
                                        break;
                                    }
                                    z_mt_n.program_n.sql_permission_s = data7_n.s = data3_n.s;
                                    break;
                                case "_WMI" :
                                    try {
                                        // Reads property data3_n of the management object at path
                                        // data4_n; any failure gives an empty value rather than an
                                        // error.
                                        data7_n.s = (new System.Management.ManagementObject(data4_n.s))[ data3_n.s ].ToString();
                                    }
                                    catch( Exception ) {
                                        data7_n.s = "";
                                    }
                                    z_mt_n.program_n.wmi_s = data7_n.s;
                                    break;
                                case "_REGISTRY" :
                                    try {
                                        // Reads value data3_n of the local-machine key data4_n. A
                                        // failure is recorded in line_eo while the SET goes on,
                                        // and the key is then cleared, so registry_key_s holds the
                                        // key of the last successful read.
                                        Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( data4_n.s );
                                        z_n.registry_s = data7_n.s = rk.GetValue( data3_n.s ).ToString();
                                    }
                                    catch( Exception exc ) {
                                        line_eo = z_n.SW_ERROR;
                                        err_eo_s = exc.Message;
                                        data4_n.s = "";
                                    }
                                    z_n.registry_key_s = data4_n.s;
                                    break;
                                case "_REGISTRY_WRITE" :
                                    {
                                        // Allowed only in setup mode. Writes value name data4_n
                                        // into the key remembered by the last _REGISTRY read, as
                                        // an integer when data3_n parses as one and as text
                                        // otherwise: _REGISTRY_WRITE=Count+12 stores the integer
                                        // 12 under Count.
                                        if( z_n.sw_setup != 1 ) {
                                            z_n.err_s = "NOT SETUP";
                                            step = STEP_ERROR;
                                            sw_stop_b = true;
                                            break;
                                        }
                                        data7_n.s = data4_n.s + "+" + data3_n.s;
                                        i = 0;
                                        object value2_n;
                                        try {
                                            value2_n = Convert.ToInt32( data3_n.s );
                                        }
                                        catch( Exception ) {
                                            value2_n = data3_n.s;
                                        }
                                        try {
                                            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.LocalMachine.CreateSubKey( z_n.registry_key_s );
                                            rk.SetValue( data4_n.s, value2_n );
                                        }
                                        catch( Exception exc ) {
                                            line_eo = z_n.SW_ERROR;
                                            err_eo_s = exc.Message;
                                        }
                                        break;
                                    }
                                case "_UPPER" :
                                    // Both parts are converted and joined, so splitting at '+'
                                    // does not change the result.
                                    z_mt_n.program_n.upper_s = data7_n.s = z_n.upper_s( data4_n.s ) +  z_n.upper_s( data3_n.s );
                                    break;
                                case "_LOWER" :
                                    z_mt_n.program_n.lower_s = data7_n.s = z_n.lower_s( data4_n.s ) +  z_n.lower_s( data3_n.s ) ;
                                    break;
                                case "_PERSON" :
                                    z_n.person_s = data7_n.s = data3_n.s;
                                    break;
                                case "_PASSWORD" :
                                    // A password is produced only after an OK from
                                    // _PASSWORD64_CHECK in this call or for the two listed job
                                    // values; otherwise the result is empty.
                                    if( sw_64_b || z_n.equal_b( z_n.job_s, "ZZZZ010121","ZZZZ010124" ) ) {
                                        z_n.password_s = data7_n.s = ii_password_l.pwd_s( data4_n.s, z_n.setup_s, data3_n.s, z_n );
                                    } else {
                                        z_n.password_s = data7_n.s = "";
                                    }
                                    break;
                                case "_LANG_SYSTEM" :
                                    z_n.lang_system_s = data7_n.s = data4_n.s + data3_n.s;
                                    break;
                                case "_FIND_CHAR" :
                                    // 1-based position in data4_n of the first character that
                                    // occurs anywhere in data3_n, 0 when none does: ABC with set
                                    // CB gives 2.
                                    i = 0;
                                    while ( z_n.length( data4_n.s ) > i ) {
                                        j = 0;
                                        while ( z_n.length( data3_n.s ) > j ) {
                                            if( z_n.get_c( data4_n.s , i ) == z_n.get_c( data3_n.s , j ) ) {
                                                break;
                                            }
                                            j++;
                                        }
                                        if( z_n.length( data3_n.s ) > j ) {
                                            break;
                                        }
                                        i++;
                                    }
                                    // No hit leaves i at the text length; -1 turns that into the 0
                                    // result.
                                    if( z_n.length( data4_n.s ) == i ) {
                                        i = -1;
                                    }
                                    z_mt_n.program_n.find_char_s = data7_n.s = z_n.to_string_s( i + 1 );
                                    break;
                                case "_FIND_CHAR_NOT" :
                                    // 1-based position of the first character not in the set: AAB
                                    // with set A gives 3, and a text made only of set characters
                                    // gives 0.
                                    i = 0;
                                    while ( z_n.length( data4_n.s ) > i ) {
                                        j = 0;
                                        while ( z_n.length( data3_n.s ) > j ) {
                                            if( z_n.get_c( data4_n.s , i ) == z_n.get_c( data3_n.s , j ) ) {
                                                break;
                                            }
                                            j++;
                                        }
                                        if( z_n.length( data3_n.s ) == j ) {
                                            break;
                                        }
                                        i++;
                                    }
                                    if( z_n.length( data4_n.s ) == i ) {
                                        i = -1;
                                    }
                                    z_mt_n.program_n.find_char_not_s = data7_n.s = z_n.to_string_s( i+1 );
                                    break;
                                case "_FIND_CHAR_LAST" :
                                    // Scans from the end; when nothing matches i falls to -1,
                                    // giving 0. ABCB with set B gives 4.
                                    i = z_n.length( data4_n.s )-1;
                                    while ( 0 <= i ) {
                                        j = 0;
                                        while ( z_n.length( data3_n.s ) > j ) {
                                            if( z_n.get_c( data4_n.s , i ) == z_n.get_c( data3_n.s , j ) ) {
                                                break;
                                            }
                                            j++;
                                        }
                                        if( z_n.length( data3_n.s ) > j ) {
                                            break;
                                        }
                                        i--;
                                    }
                                    z_mt_n.program_n.find_char_last_s = data7_n.s = z_n.to_string_s( i+1 );
                                    break;
                                case "_FIND_CHAR_LAST_NOT" :
                                    // Last character not in the set, scanning from the end: ABBB
                                    // with set B gives 1, and an empty text gives 0.
                                    i = z_n.length( data4_n.s ) - 1;
                                    while ( 0 <= i ) {
                                        j = 0;
                                        while ( z_n.length( data3_n.s ) > j ) {
                                            if( z_n.get_c( data4_n.s , i ) == z_n.get_c( data3_n.s , j ) ) {
                                                break;
                                            }
                                            j++;
                                        }
                                        if( z_n.length( data3_n.s ) == j ) {
                                            break;
                                        }
                                        i--;
                                    }
                                    z_mt_n.program_n.find_char_last_not_s = data7_n.s = z_n.to_string_s( i+1 );
                                    break;
                                case "_FIND_COUNT" :
                                    // Counts non-overlapping occurrences, restarting after each
                                    // match: AAAA with AA gives 2; an empty text or pattern gives
                                    // 0.
                                    i = 0;
                                    if( ! z_n.equal_b( data3_n.s, "" ) && ! z_n.equal_b( data4_n.s, "" ) ) {
                                        j = 0;
                                        while ( 0 <= ( j = z_n.index( data4_n.s, data3_n.s, j ) ) ) {
                                            i++;
                                            j += z_n.length( data3_n.s );
                                        }
                                    }
                                    z_mt_n.program_n.find_count_s = data7_n.s = ""+i;
                                    break;
                                case "_FIND_STRING" :
                                    // 1-based position of the first occurrence, 0 when it is
                                    // absent or either side is empty.
                                    z_mt_n.program_n.find_string_s = data7_n.s = z_n.to_string_s( ! z_n.equal_b( data3_n.s, "" ) && ! z_n.equal_b( data4_n.s, "" ) ? z_n.index( data4_n.s, data3_n.s ) + 1 : 0 );
                                    break;
                                case "_FIND_STRING_NOT" :
                                    // Steps through data4_n in chunks the length of data3_n and
                                    // gives the 1-based start of the first chunk that differs.
                                    // ABABX with AB gives 5; ABAB gives 0 since every chunk
                                    // matches; an empty pattern or one longer than the text gives
                                    // 1, an empty text 0.
                                    if( z_n.equal_b( data4_n.s, "" ) ) {
                                        i = -1;
                                    }
                                    else
                                    if(z_n.equal_b( data3_n.s, "" ) || z_n.length( data3_n.s ) > z_n.length( data4_n.s ) ) {
                                        i = 0;
                                    }
                                    else {
                                        j = z_n.length( data4_n.s ) - z_n.length( data3_n.s ) + 1;
                                        i = 0;
                                        while ( j > i ) {
                                            if( ! z_n.equal_b( z_n.substring_s( data4_n.s, i, z_n.length( data3_n.s ) ), data3_n.s ) ) {
                                                break;
                                            }
                                            i += z_n.length( data3_n.s );
                                        }
                                        if( z_n.length( data4_n.s ) == i ) {
                                            i = -1;
                                        }
                                        else
                                        if( z_n.length( data4_n.s ) < i ) {
                                            i -= z_n.length( data3_n.s );
                                        }
                                    }
                                    z_mt_n.program_n.find_string_not_s = data7_n.s = z_n.to_string_s( i + 1 );
                                    break;
                                case "_FIND_STRING_LAST" :
                                    z_mt_n.program_n.find_string_last_s = data7_n.s = z_n.to_string_s( ! z_n.equal_b( data3_n.s, "" ) && ! z_n.equal_b( data4_n.s, "" ) ? z_n.last_index( data4_n.s, data3_n.s ) + 1 : 0 );
                                    break;
                                case "_FIND_STRING_LAST_NOT" :
                                    // Steps back from the end in chunks: XABAB with AB matches at
                                    // 3 and 1, i falls to -1 and is clamped to 0, giving 1. Text
                                    // made only of whole chunks gives 0, an empty pattern gives
                                    // the text length, and an empty text gives 0.
                                    if( z_n.equal_b( data3_n.s, "" ) ) {
                                        i = z_n.length( data4_n.s ) -1;
                                    }
                                    else
                                    if( z_n.length( data3_n.s ) > z_n.length( data4_n.s ) ) {
                                        i = 0;
                                    }
                                    else {
                                        i = z_n.length( data4_n.s ) - z_n.length( data3_n.s );
                                        while ( 0 <= i ) {
                                            if( z_n.substring_s( data4_n.s, i, z_n.length( data3_n.s ) ) != data3_n.s ) {
                                                break;
                                            }
                                            i -= z_n.length( data3_n.s );
                                        }
                                        if( i + z_n.length( data3_n.s ) == 0 ){
                                            i = -1;
                                        }
                                        else
                                        if( 0 > i ) {
                                            i = 0;
                                        }
                                    }
                                    z_mt_n.program_n.find_string_last_not_s = data7_n.s = z_n.to_string_s( ! z_n.equal_b( data4_n.s, "" ) ? i + 1 : 0 );
                                    break;
                                }
                                // A rejected reserved value ends the SET loop with the step
                                // already set.
                                if( sw_stop_b ) {
                                    break;
                                }
                                // All names not handled above use the whole joined value.
                                if( ! sw_done_b ) {
                                    data4_n.s += data3_n.s;
                                    if( reserve_i == -1 ) {
                                        // w_data_set_b stores into the item resolved at SET_KEY. A
                                        // non-zero result does not stop the statement; only the
                                        // first failure is kept, and set_step jumps to SET_FIND
                                        // past the trace.
                                        if( z_n.equal_b( var_s, "" ) ) {
                                            if( w_data_set_b( data4_n.s ) != 0 &&
                                                z_n.SW_OFF == line_eo ) {
                                                line_eo = z_n.SW_ERROR;
                                                err_eo_s = z_n.err_s;
                                            }
                                            set_step = SET_FIND;
                                        }
                                        else {
                                            // A property assignment checks the value against that
                                            // property's allowed set before storing it on the
                                            // item; an unknown property is an error.
                                            data7_n.s = data4_n.s;
                                            switch( z_n.upper_s( var_s ) ) {
                                            default :
                                                z_n.err_s = "(.." + var_s + ")error(propaty)";
                                                step = STEP_ERROR;
                                                sw_stop_b = true;
                                                break;
                                            case "@MARK2" :
                                                // Allowed values are empty, space, /, ! and O, and
                                                // none at all when the item's mark is N; empty is
                                                // stored as a space.
                                                if( w_data_n.mark2_c == 'N' ||
                                                    ! z_n.equal_b( data4_n.s, ""," ","/","!","O" ) ) {
                                                    z_n.err_s = "SET{..@MARK2='" + data4_n.s + "'error";
                                                    step = STEP_ERROR;
                                                    sw_stop_b = true;
                                                    break;
                                                }
                                                data7_n.s = ! z_n.equal_b( data4_n.s, "" ) ? data4_n.s : " ";
                                                w_data_n.mark2_c = z_n.get_c( data7_n.s, 0);
                                                break;
                                            case "@MARK3" :
                                                // Accepts empty, a space or a comparison operator; a
                                                // space is stored as empty.
                                                if( ! z_n.equal_b( data4_n.s, "", " ","=","<",">","<=",">=","<>" ) ) {
                                                    z_n.err_s = "SET{..@MARK3='" + data4_n.s + "' error";
                                                    step = STEP_ERROR;
                                                    sw_stop_b = true;
                                                    break;
                                                }
                                                data7_n.s = ! z_n.equal_b( data4_n.s, " " ) ? data4_n.s : "";
                                                w_data_n.mark3_s = data7_n.s;
                                                break;
                                            case "@MARK4" :
                                                // Accepts empty, a space or G; a space is stored as
                                                // empty.
                                                if( ! z_n.equal_b( data4_n.s, "", " ","G" ) ) {
                                                    z_n.err_s = "SET{..@MARK4='" + data4_n.s + "' error";
                                                    step = STEP_ERROR;
                                                    sw_stop_b = true;
                                                    break;
                                                }
                                                data7_n.s = ! z_n.equal_b( data4_n.s, " " ) ? data4_n.s : "";
                                                w_data_n.mark4_s = data7_n.s;
                                                break;
                                            case "@TYPE1" :
                                                data7_n.s = ! z_n.equal_b( data4_n.s, "" ) ? data4_n.s : " ";
                                                w_data_n.type1_s = data7_n.s;
                                                break;
                                            case "@TYPE2" :
                                                data7_n.s = ! z_n.equal_b( data4_n.s, "" ) ? data4_n.s : " ";
                                                // When TYPE1 starts with + or -, TYPE2 may only move
                                                // within the pair space/Z or within C/E, judged on
                                                // both old and new value; otherwise the new value
                                                // must start with space, I, L, R, K, * or X. Only
                                                // the first character is stored.
                                                if( z_n.find_char_b( z_n.get_c( w_data_n.type1_s, 0 ), "+-" ) ) {
                                                    if( ! z_n.find_char_b( w_data_n.type2_c, " Z" ) ||
                                                    ! z_n.find_char_b( z_n.get_c( data7_n.s, 0 ), " Z" ) ) {
                                                        if( ! z_n.find_char_b( w_data_n.type2_c, "CE" ) ||
                                                        ! z_n.find_char_b( z_n.get_c( data7_n.s, 0 ), "CE" ) ) {
                                                            z_n.err_s = "SET{..@TYPE2='" + data7_n.s + "' error";
                                                            step = STEP_ERROR;
                                                            sw_stop_b = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                else
                                                if( ! z_n.find_char_b( z_n.get_c( data7_n.s, 0 ), " ILRK*X" ) ) {
                                                    z_n.err_s = "SET{..@TYPE2='" + data7_n.s + "' error";
                                                    step = STEP_ERROR;
                                                    sw_stop_b = true;
                                                    break;
                                                }
                                                w_data_n.type2_c = z_n.get_c( data7_n.s, 0 );
                                                break;
                                            case "@LENGTH0" :
                                                // Only items whose name starts with W take this
                                                // length; a value to_int rejects is reported through
                                                // return_b.
                                                if( ! z_n.starts_with_b( w_data_n.name_s, "W" ) ) {
                                                    z_n.err_s = "(" + w_data_n.name_s + "@LENGTH0)error(W...)";
                                                    step = STEP_ERROR;
                                                    sw_stop_b = true;
                                                    break;
                                                }
                                                w_data_n.length0 = z_n.to_int( data4_n.s, '+', 0, 1 );
                                                if( ! z_n.return_b ) {
                                                    step = STEP_ERROR;
                                                    sw_stop_b = true;
                                                }
                                                break;
                                            case "@LENGTH1" :
                                                if( ! z_n.starts_with_b( w_data_n.name_s, "W" ) ) {
                                                    z_n.err_s = "(" + w_data_n.name_s + "@LENGTH1)error(W...)";
                                                    step = STEP_ERROR;
                                                    sw_stop_b = true;
                                                    break;
                                                }
                                                w_data_n.length1 = z_n.to_int( data4_n.s, '+', 0, 1 );
                                                if( ! z_n.return_b ) {
                                                    step = STEP_ERROR;
                                                    sw_stop_b = true;
                                                }
                                                break;
                                            case "@LENGTH2" :
                                                // LENGTH2 is refused when TYPE1 is + or -.
                                                if( z_n.equal_b( w_data_n.type1_s, "+","-" ) ) {
                                                    z_n.err_s = "(" + w_data_n.name_s + "@LENGTH2)error(TYPE1!='+','-')";
                                                    step = STEP_ERROR;
                                                    sw_stop_b = true;
                                                    break;
                                                }
                                                w_data_n.length2 = z_n.to_int( data4_n.s, '+', 0, 1 );
                                                if( ! z_n.return_b ) {
                                                    step = STEP_ERROR;
                                                    sw_stop_b = true;
                                                }
                                                break;
                                            // Accepted without any effect.
                                            case "@COLOR" :
                                                break;
                                            case "@WHERE" :
                                                w_data_n.where_s = data4_n.s;
                                                break;
                                            case "@SELECT" :
                                                w_data_n.select_s = data4_n.s;
                                                break;
                                            }
                                        }
                                    }
                                    else {
                                        // Second group of reserved names, which take the joined
                                        // value; a reserved name listed in neither group is a
                                        // program error.
                                        switch( z_n.upper_s( data2_n.s ) ) {
                                        default :
                                            z_n.err_s = "PROGRAM MISS (" + z_n.upper_s( data2_n.s ) + ")";
                                            step = STEP_ERROR;
                                            sw_stop_b = true;
                                            break;
                                        case "_CODE" :
                                            // Kind code of the first character, or 1 when the
                                            // value is empty.
                                            z_mt_n.program_n.code_s = data7_n.s = ! z_n.equal_b( data4_n.s, "" ) ? "" + z_n.kind_code( z_n.get_c( data4_n.s, 0 ) ) : "1";
                                            break;
                                        case "_CODE39" :
                                            z_mt_n.program_n.code39_s = data7_n.s = z_n.code39_s( data4_n.s );
                                            break;
                                        case "_DIGIT11" :
                                            z_mt_n.program_n.digit11_s = data7_n.s = z_n.digit11_s( data4_n.s );
                                            break;
                                        case "_DATE" :
                                            z_mt_n.program_n.date_s = data7_n.s = z_n.date_good_s( data4_n.s, 0 );
                                            break;
                                        case "_DATE_GOOD" :
                                            z_mt_n.program_n.date_good_s = data7_n.s = z_n.date_good_s( data4_n.s, 0 );
                                            break;
                                        case "_DATETIME" :
                                            z_mt_n.program_n.date_time_s = data7_n.s = z_n.date_time_edit_s( data4_n.s, 2 );
                                            break;
                                        case "_DATETIME_GOOD" :
                                            z_mt_n.program_n.date_time_good_s = data7_n.s = z_n.date_time_good_s( data4_n.s );
                                            break;
                                        case "_EDIT" :
                                            if( ! z_mt_n.edit_b( data7_n, data4_n.s ) ) {
                                                line_eo = z_n.SW_ERROR;
                                                err_eo_s = z_n.err_s;
                                            }
                                            z_mt_n.program_n.edit_s = data7_n.s;
                                            break;
                                        case "_EDIT_ERROR" :
                                            z_mt_n.edit_b( data7_n, data4_n.s );
                                            z_mt_n.program_n.edit_error_s = data7_n.s;
                                            break;
                                        case "_ENVIRONMENT" :
                                            z_mt_n.program_n.environment_s = data7_n.s = z_n.environment_s( data4_n.s );
                                            break;
                                        case "_ESC" :
                                            // Only the value 1 switches escape handling on;
                                            // anything else switches it off.
                                            z_mt_n.program_n.sw_esc_b = z_n.equal_b( data4_n.s, "1" );
                                            data7_n.s = data4_n.s;
                                            break;
                                        case "_FULL_SIZE" :
                                            z_mt_n.program_n.full_size_s = data7_n.s = z_n.full_size_s( data4_n.s );
                                            break;
                                        case "_RETURN_SQL" :
                                            // Only the value 1 sets sw_return_sql; anything else
                                            // clears it.
                                            z_n.sw_return_sql = ! z_n.equal_b( data4_n.s, "1" ) ? 0 : 1;
                                            data7_n.s = data4_n.s;
                                            break;
                                        case "_SPACE" :
                                            // Every character below the space character becomes a
                                            // space, so the length is kept.
                                            data7_n.s = "";
                                            for( k = 0; k < z_n.length( data4_n.s ); k++ ) {
                                                data7_n.s = data7_n.s + ( ' ' <= z_n.get_c( data4_n.s, k ) ? z_n.get_c( data4_n.s, k ) : ' ' );
                                            }
                                            z_mt_n.program_n.space_s = data7_n.s;
                                            break;
                                        case "_SPACE_ERASE" :
                                            z_mt_n.program_n.space_erase_s = data7_n.s = z_n.replace_s( data4_n.s, " ", "" );
                                            break;
                                        case "_HAVING" :
                                            // Trims and adds the HAVING keyword when it is
                                            // missing: SUM(A)>1 becomes HAVING SUM(A)>1, and empty
                                            // stays empty.
                                            data4_n.s = z_n.trim_s( data4_n.s );
                                            z_mt_n.program_n.having_s = data7_n.s = ( ! z_n.equal_b( data4_n.s, "" ) && ! z_n.starts_with_b( data4_n.s, "HAVING " ) ? "HAVING " : "" ) + data4_n.s;
                                            break;
                                        case "_JAN" :
                                            z_mt_n.program_n.jan_s = data7_n.s = z_n.jan_s( data4_n.s );
                                            break;
                                        case "_NEXT" :
                                            z_mt_n.program_n.next_s = data7_n.s = z_n.next_s( data4_n.s );
                                            break;
                                        case "_REAL_TEST" :
                                            // ALTER toggles test_s and real_test_s between REAL
                                            // and TEST for one listed job only and reinitialises
                                            // through init_fix_b. Other values need a listed job
                                            // prefix, setup mode or the listed menu permission:
                                            // REAL is accepted only while test_s is REAL, and any
                                            // other value selects TEST.
                                            if( z_n.equal_b( data4_n.s, "ALTER" ) ) {
                                                if( z_n.equal_b( z_n.job_s, "ZZZZ010220" ) ) {
                                                    if( z_n.equal_b( z_n.test_s, "REAL" ) ) {
                                                        data7_n.s = z_n.real_test_s = z_n.test_s = "TEST";
                                                    }
                                                    else {
                                                        data7_n.s = z_n.real_test_s = z_n.test_s = "REAL";
                                                    }
                                                    z_mt_n.init_fix_b();
                                                }
                                            }
                                            else
                                            if( z_n.starts_with_b( z_n.job_s, "ZZZZ01" ) || z_n.starts_with_b( z_n.job_s, "ZZZZ99" ) ||
                                                z_n.sw_setup == 1 || z_n.equal_b( z_n.menu_permission_s, "ZZZZ" ) ) {
                                                if( z_n.equal_b( data4_n.s, "REAL" ) ) {
                                                    if( z_n.equal_b( z_n.test_s, "REAL" ) ) {
                                                        data7_n.s = z_n.real_test_s = "REAL";
                                                    }
                                                }
                                                else {
                                                    data7_n.s = z_n.real_test_s = "TEST";
                                                }
                                            }
                                            break;
                                        case "_SQL_LIMIT" :
                                            // Kept as pending: the next SQL1, SQL2, ICHART,
                                            // IPRINT, SQL_FILE or SQL_FILE2 moves it into
                                            // z_n.sql_limit and resets it to 0, so it applies to
                                            // one query.
                                            z_mt_n.program_n.sql_limit_org = z_n.to_int( data4_n.s, '+', 0, 0 );
                                            data7_n.s = data4_n.s;
                                            break;
                                        case "_TRACE" :
                                            // Only a real change is applied, 0 to 1 or 1 to 0;
                                            // repeating the current state or any other value
                                            // leaves it and shows empty.
                                            if( z_n.equal_b( z_n.sw_trace_s, "0" ) && z_n.equal_b( data4_n.s, "1" ) ) {
                                                z_n.sw_trace_s = data7_n.s = "1";
                                            }
                                            else
                                            if( z_n.equal_b( z_n.sw_trace_s, "1" ) && z_n.equal_b( data4_n.s, "0" ) ) {
                                                z_n.sw_trace_s = data7_n.s = "0";
                                            }
                                            else {
                                                data7_n.s = "";
                                            }
                                            break;
                                        case "_TRIM" :
                                            z_n.trim_trim_s = z_n.trim_s( data4_n.s );
                                            break;
                                        case "_JOB" :
                                            // Only programs of kind M or F may change the job.
                                            if( z_n.equal_b( z_mt_n.program_c, 'M', 'F' ) ) {
                                                z_n.job_s = data7_n.s = data4_n.s;
                                            }
                                            else {
                                                z_n.err_s = "_JOBerror(NOT Menu,File)";
                                                step = STEP_ERROR;
                                                sw_stop_b = true;
                                            }
                                            break;
                                        case "_ARG" :
                                            z_mt_n.program_n.arg_s = data7_n.s = z_n.arg_set_s( data4_n.s );
                                            break;
                                        case "_SETUP" :
                                            if( z_n.sw_setup == 1 ) {
                                                z_n.setup_s = data7_n.s = data4_n.s;
                                            }
                                            break;
                                        case "_DB_SOFT" :
                                            data7_n.s = data4_n.s;
                                            z_mt_n.set_db_soft_v( data7_n.s );
                                            break;
                                        case "_INSTANCE" :
                                            z_n.instance_s = data7_n.s = data4_n.s;
                                            // The instance is stored and the current SQL session
                                            // is closed with COMMIT.
                                            z_mt_n.sql_n.sql_close_v( z_n.COMMIT, 0 );
                                            break;
                                        case "_LOGIN_PASSWORD" :
                                            z_mt_n.program_n.login_password_s = data7_n.s = data4_n.s;
                                            break;
                                        case "_LOGIN_ID" :
                                            z_mt_n.program_n.login_id_s = data7_n.s = data4_n.s;
                                            break;
                                        case "_SERVER_NAME" :
                                            z_n.server_name_s = data7_n.s = data4_n.s;
                                            // Changing the server name or system reconfigures the
                                            // database settings through set_db_v.
                                            z_mt_n.set_db_v();
                                            break;
                                        case "_SYSTEM" :
                                            z_n.system_s = data7_n.s = data4_n.s;
                                            z_mt_n.set_db_v();
                                            // The option string is rebuilt from exe_param_s and
                                            // the server name and system joined by an underscore,
                                            // ending in .I.
                                            z_n.exe_option_s = z_n.exe_param_s + " " + z_n.server_name_s + "_" + z_n.system_s + ".I";
                                            break;
                                        case "_SYSTEM_NAME" :
                                            z_n.system_name_s = data7_n.s = data4_n.s;
                                            break;
                                        case "_PASSWORD_LINK" :
                                            if( z_n.sw_setup == 1 ) {
                                                // Setup mode only; the value passes through pwddb_s
                                                // with the IN direction, and outside setup the
                                                // result is empty.
                                                z_n.password_link_s = data7_n.s = ii_password_l.pwddb_s( data4_n.s, data2_n.s, z_n, "IN" );
                                            }
                                            else {
                                                data7_n.s = "";
                                            }
                                            break;
                                        case "_PASSWORD_REAL" :
                                            if( z_n.sw_setup == 1 ) {
                                                z_n.password_real_s = data7_n.s = ii_password_l.pwddb_s( data4_n.s, data2_n.s, z_n, "IN" );
                                            }
                                            else {
                                                data7_n.s = "";
                                            }
                                            break;
                                        case "_PASSWORD_TEST" :
                                            if( z_n.sw_setup == 1 ) {
                                                z_n.password_test_s = data7_n.s = ii_password_l.pwddb_s( data4_n.s, data2_n.s, z_n, "IN" );
                                            }
                                            else {
                                                data7_n.s = "";
                                            }
                                            break;
                                        case "_PASSWORD64_CHECK" :
                                            // NG outside setup mode or for an empty value;
                                            // otherwise the value padded to 64 characters is
                                            // checked by pwd64_s, and OK enables _PASSWORD for the
                                            // rest of this call.
                                            z_n.password64_check_s = data7_n.s = z_n.sw_setup != 1 || z_n.equal_b( data4_n.s, "" ) ? "NG" : ii_password_l.pwd64_s( z_n.pad_end_s( data4_n.s, 64 ), z_n );
                                            if( z_n.equal_b( z_n.password64_check_s, "OK" ) ) {
                                                sw_64_b = true;
                                            }
                                            break;
                                        case "_X" :
                                            z_n.x_s = data7_n.s = data4_n.s;
                                            break;
                                        case "_SET" :
                                            z_n.set_s = data7_n.s = data4_n.s;
                                            break;
                                        }
                                    }
                                    if( sw_stop_b ) {
                                        break;
                                    }
                                }
                            }
                            // Any name containing PASSWORD is traced as asterisks instead of its
                            // value.
                            if( SET_RESULT >= set_step ) {
                                z_mt_n.trace_v( 0, data2_n.s + z_n.upper_s( var_s ) + "=" +
                                    ( z_n.upper_s( data2_n.s ).Contains( "PASSWORD" ) ? "********" : data7_n.s ) );
                            }
                            // The closing brace ends the statement: ret becomes line_eo and the
                            // first failure's text becomes err_s. Otherwise the next key is read;
                            // an empty key, as in ,+=C, skips SET_KEY and keeps the previous
                            // target.
                            if( SET_FIND >= set_step ) {
                                if( edit_c == '}' ) {
                                    ret = line_eo;
                                    z_n.err_s = err_eo_s;
                                    step = STEP_RESULT;
                                    break;
                                }
                                if( ! edit_word_b( data2_n, "+=" ) ) {
                                    step = STEP_ERROR;
                                    break;
                                }
                                if( z_n.equal_b( data2_n.s,"" ) ) {
                                    set_step = SET_OPE;
                                }
                                else {
                                    set_step = SET_KEY;
                                }
                            }
                        }
                        continue;
                    }
                // IF{a=b,c<d,...} is true when any comparison in the list holds. The result goes
                // into line_ei for the next command, and STEP_IF inverts it for the _NOT form.
                case "IF": ;
                case "IF_NOT":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        // On a skipped line the IF counts as false, so the command after it is
                        // skipped as well.
                        if( CONTINUE_NORMAL != line_ei ) {
                            line_ei = SKIP_IF;
                            step = STEP_NEXT;
                            continue;
                        }
                        sw_not_b = false;
                        // A leading ! not followed by = is kept as part of the left operand text
                        // instead of being read as an operator.
                        if( z_n.length( edit_s ) > edit + 2 && z_n.get_c( edit_s, edit ) == '!' && z_n.get_c( edit_s, edit + 1 ) != '=' ) {
                            edit++;
                            sw_not_b = true;
                        }
                        if( ! edit_word_b( data3_n, "=><!/%" ) ) {
                            step = STEP_ERROR;
                            continue;
                        }
                        if( sw_not_b ) {
                            data3_n.s = "!" + data3_n.s;
                        }
                        // Stages of the comparison loop: LEFT_CI resolves a new left value,
                        // RIGHT_CI keeps the previous one.
                        const int LEFT_CI = 1;
                        const int RIGHT_CI = 2;
                        int operand_ci = 0;
                        for( ;; ) {
                            if( LEFT_CI >= operand_ci ) {
                                if( ! set_data_b( data2_n, edit_n, data3_n.s ) ) {
                                    step = STEP_ERROR;
                                    break;
                                }
                                // The left operand's type character is kept for compare.
                                set_cx[ 0 ] = edit_n.c;
                                cond_i = 0;
                                // When the left operand text, after an optional $, starts with #,
                                // ! or @, the comparison uses the right operand's type character
                                // set_cx[1] instead.
                                if( z_n.length( data3_n.s ) > 1 ) {
                                    if( z_n.get_c( data3_n.s, 0 ) == '$' ) {
                                        j = 1;
                                    }
                                    else {
                                        j = 0;
                                    }
                                    if( z_n.equal_b( z_n.get_c( data3_n.s, j ), '#', '!', '@' ) ) {
                                        cond_i = 1;
                                    }
                                }
                            }
                            // The operator decides which outcomes count as true: !< means greater
                            // or equal, !> less or equal, !=, <> and >< greater or less, <= and >=
                            // include equal; / and % test starts-with and ends-with, inverted
                            // after !.
                            int greater_i = 0;
                            int equal_i = 0;
                            int less_i = 0;
                            string match_s = "";
                            if( edit_c == '!' ) {
                                if( edit_left_b( "<" ) ) {
                                    greater_i = equal_i = 1;
                                }
                                else
                                if( edit_left_b( ">" ) ) {
                                    equal_i = less_i = 1;
                                }
                                else
                                if( edit_left_b( "=" ) ) {
                                    greater_i = less_i = 1;
                                }
                                else
                                if( edit_left_b( "/" ) ) {
                                    match_s = "/";
                                }
                                else
                                if( edit_left_b( "%" ) ) {
                                    match_s = "%";
                                }
                                else {
                                    step = STEP_ERROR;
                                    break;
                                }
                            }
                            else
                            if( edit_c == '=' ) {
                                equal_i = 1;
                            }
                            else
                            if( edit_c == '/' ) {
                                equal_i = 1;
                                match_s = "/";
                            }
                            else
                            if( edit_c == '%' ) {
                                equal_i = 1;
                                match_s = "%";
                            }
                            else
                            if( edit_c == '<' ) {
                                less_i = 1;
                                if( edit_left_b( ">" ) ) {
                                    greater_i = 1;
                                }
                                else
                                if( edit_left_b( "=" ) ) {
                                    equal_i = 1;
                                }
                            }
                            else {
                                greater_i = 1;
                                if( edit_left_b( "<" ) ) {
                                    less_i = 1;
                                }
                                else
                                if( edit_left_b( "=" ) ) {
                                    equal_i = 1;
                                }
                            }
                            // The right operand runs up to ',' for another comparison or '}' for
                            // the last.
                            if( ! edit_word_b( data3_n, ",}" ) ) {
                                step = STEP_ERROR;
                                break;
                            }
                            if( ! set_data_b( data4_n, edit_n, data3_n.s ) ) {
                                step = STEP_ERROR;
                                break;
                            }
                            // The right operand's type character is kept for the cond_i choice.
                            set_cx[ 1 ] = edit_n.c;
                            if( z_n.equal_b( match_s, "" ) ) {
                                ii_zz_l compare_n = new ii_zz_l();
                                compare_n.s = data7_n.s;
                                // compare returns 0 for true, other values for false and 9 for an
                                // error; compare_n carries data7_n in and back out, and that text
                                // is printed between the operands in the trace.
                                ret = z_n.compare( compare_n, data2_n.s, set_cx[ cond_i ], greater_i, equal_i, less_i, data4_n.s );
                                data7_n.s = compare_n.s;
                            }
                            else {
                                if( z_n.equal_b( match_s, "/" ) ) {
                                    // For / and % ret is 0 when data2_n starts or ends with
                                    // data4_n; after ! the result is flipped, so A1!/A is false.
                                    ret = z_n.starts_with_b( data2_n.s, data4_n.s ) ? 0 : 1;
                                }
                                else {
                                    ret = z_n.ends_with_b( data2_n.s, data4_n.s ) ? 0 : 1;
                                }
                                if( equal_i == 0 ) {
                                    ret = ret == 0 ? 1 : 0;
                                }
                                data7_n.s = ( equal_i != 0 ? "" : "!" ) + match_s;
                            }
                            z_mt_n.trace_v( 0, "" + set_cx[ cond_i ] + "\"" + data2_n.s + "\"" + data7_n.s + ( ret != 0 ? "(False)" : "(True)" ) + "\"" + data4_n.s + "\"" );
                            // The first true comparison decides: the next command runs.
                            if( ret == 0 ) {
                                line_ei = CONTINUE_IF;
                                step = STEP_IF;
                                break;
                            }
                            // An error from compare ends the section.
                            if( ret == 9 ) {
                                step = STEP_ERROR;
                                break;
                            }
                            // Every comparison failed: the command after the IF is skipped.
                            if( edit_c == '}' ) {
                                line_ei = SKIP_IF;
                                step = STEP_IF;
                                break;
                            }
                            sw_not_b = false;
                            if( z_n.length( edit_s ) > edit + 2 && z_n.get_c( edit_s, edit ) == '!' && z_n.get_c( edit_s, edit + 1 ) != '=' ) {
                                edit++;
                                sw_not_b = true;
                            }
                            if( ! edit_word_b( data3_n, "=><!/%" ) ) {
                                step = STEP_ERROR;
                                break;
                            }
                            if( sw_not_b ) {
                                data3_n.s = "!" + data3_n.s;
                            }
                            // An empty left operand after a comma reuses the previous left value
                            // and its type, so IF{X=1,=2} tests X against both; otherwise the new
                            // left value is resolved.
                            operand_ci = ! z_n.equal_b( data3_n.s, "" ) ? LEFT_CI : RIGHT_CI;
                        }
                        continue;
                    }
                // JUMP{label} moves to the first occurrence of the label that lies after the
                // current position; JUMP{} skips the rest of this line and the whole next line.
                case "JUMP":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_SKIP;
                            sw_jump_null = 1;
                            continue;
                        }
                        opt1_s = z_n.upper_s( opt1_s );
                        bool sw_found_b = false;
                        for( i = 0; z_n.count( label_a ) > i; i++ ) {
                            // Labels were stored upper-cased and the operand is upper-cased too,
                            // so case does not matter; only labels after the current position
                            // qualify.
                            if( z_n.equal_b( opt1_s, (string)z_n.get_n( label_a, i ) ) && (int)z_n.get_n( label_pos_a, i ) > z_n.prog_n.i ) {
                                z_n.prog_n.i = (int)z_n.get_n( label_pos_a, i );
                                sw_found_b = true;
                                break;
                            }
                        }
                        if( sw_found_b ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        z_n.err_s = "TAG (" + opt1_s + ":) not found";
                        step = STEP_ERROR;
                        continue;
                    }
                // BACK{label} moves to the nearest earlier occurrence by searching the list from
                // its end; BACK{} restarts the current line from the position after the last
                // semicolon.
                case "BACK":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_NEXT;
                            z_n.prog_n.i = cnt_back_null;
                            continue;
                        }
                        opt1_s = z_n.upper_s( opt1_s );
                        bool sw_found_b = false;
                        for( i = z_n.count( label_a ) - 1; 0 <= i; i-- ) {
                            if( z_n.equal_b( opt1_s, (string)z_n.get_n( label_a, i ) ) && (int)z_n.get_n( label_pos_a, i ) < z_n.prog_n.i ) {
                                z_n.prog_n.i = (int)z_n.get_n( label_pos_a, i );
                                sw_found_b = true;
                                break;
                            }
                        }
                        if( sw_found_b ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        z_n.err_s = "TAG (" + opt1_s + ":) not found";
                        step = STEP_ERROR;
                        continue;
                    }
                // compute receives 0 for COMPUTE and 1 for COMPUTE_CUT.
                case "COMPUTE":
                case "COMPUTE_CUT":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        ret = compute( z_n.equal_b( cmd2_s, "COMPUTE" ) ? 0 : 1 );
                        step = STEP_RESULT;
                        continue;
                    }
                // EXIT{} ends this section normally. A number selects a program through
                // sw_program, and any other text is handed to exit_b, which sets sw_exit to 1.
                case "EXIT":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }

                        if( z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_EXIT;
                            continue;
                        }
                        opt1_s = z_n.upper_s( opt1_s );
                        if( z_n.equal_b( opt1_s, "_END" ) ) {
                            // _END selects the last entry of program_list_n.
                            z_n.sw_program = z_n.count( z_mt_n.program_list_n.a ) -1;
                            step = STEP_EXIT;
                            continue;
                        }
                        // The sign is skipped before parsing while opt1_s still holds it for the
                        // checks below; with 3 programs, -1 gives sw_program 2.
                        if( z_n.equal_b( z_n.get_c( opt1_s, 0 ), '-', '+' ) ) {
                            i = 1;
                        }
                        else {
                            i = 0;
                        }
                        i = z_n.to_int( z_n.substring_s( opt1_s, i ), '+', 0, 0 );
                        if( z_n.return_b ) {
                            // +1 is the only allowed plus value and is accepted only for kind ?
                            // outside END and SQL sections; it sets sw_program to -2.
                            if( z_n.get_c( opt1_s, 0 ) == '+' ) {
                                if( i != 1 ) {
                                    z_n.err_s = "EXIT NUMBER [" + i + "]";
                                    step = STEP_ERROR;
                                    continue;
                                }
                                if( ! z_n.equal_b( kind_si, "?" ) ) {
                                    z_n.err_s = "EXIT{+1}; BAD [" + kind_si + "]";
                                    step = STEP_ERROR;
                                    continue;
                                }
                                if( z_n.equal_b( z_mt_n.program_n.now_kind_s, "END","SQL" ) ) {
                                    z_n.err_s = "EXIT{+1}; BAD [" + z_mt_n.program_n.now_kind_s + "]";
                                    step = STEP_ERROR;
                                    continue;
                                }
                                z_n.sw_program = -2;
                                step = STEP_EXIT;
                                continue;
                            }
                            // A minus value counts back from the list count and is clamped at 0; a
                            // plain number must not exceed the count.
                            if( z_n.get_c( opt1_s, 0 ) == '-' ) {
                                z_n.sw_program = z_n.count( z_mt_n.program_list_n.a ) - i;
                                if( 0 > z_n.sw_program ) {
                                    z_n.sw_program = 0;
                                }
                            }
                            else {
                                if( i > z_n.count( z_mt_n.program_list_n.a ) ) {
                                    z_n.err_s = "EXIT NUMBER [" + i + "]";
                                    step = STEP_ERROR;
                                    continue;
                                }
                                z_n.sw_program = i;
                            }
                            step = STEP_EXIT;
                            continue;
                        }

                        if( ! z_mt_n.program_n.exit_b( opt1_s, cmd2_s ) ) {
                            step = STEP_ERROR;
                            continue;
                        }
                        z_mt_n.sw_exit = 1;
                        step = STEP_EXIT;
                        continue;
                    }
                // With an empty operand the target is the next item of now_a, allowed only in DATA
                // or SET sections when one exists; otherwise exit_b chooses exit_cnt. The target
                // item must not have mark2 O or N, and sw_exit becomes 2 or 3.
                case "EXIT2": ;
                case "EXIT3":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }

                        opt1_s = z_n.upper_s( opt1_s );
                        if( z_n.equal_b( opt1_s, "" ) ) {
                            if( z_mt_n.program_n.now_cnt+1 < z_n.count( z_mt_n.program_n.now_a ) &&
                                z_n.equal_b( z_mt_n.program_n.now_kind_s,"DATA","SET" ) ) {
                                z_mt_n.program_n.exit_cnt = z_mt_n.program_n.now_cnt+1;
                            }
                            else {
                                z_n.err_s = "error(last data) " + cmd2_s + "{}";
                                step = STEP_ERROR;
                                continue;
                            }
                        }
                        else
                        if( ! z_mt_n.program_n.exit_b( opt1_s, cmd2_s ) ) {
                            step = STEP_ERROR;
                            continue;
                        }

                        if(  z_n.equal_b(  ((ii_data_l)z_n.get_n(z_mt_n.program_n.now_a,z_mt_n.program_n.exit_cnt)).mark2_c, 'O', 'N' ) ) {
                            z_n.err_s = "error(mark2 in('O','N')[" + ((ii_data_l)z_n.get_n(z_mt_n.program_n.now_a,z_mt_n.program_n.exit_cnt)).name_s + "]";
                            step = STEP_ERROR;
                            continue;
                        }
                        z_mt_n.sw_exit = ! z_n.equal_b( cmd2_s, "EXIT2" ) ? 3 : 2;
                        step = STEP_EXIT;
                        continue;
                    }
                // Not allowed in M programs. Runs the statement under usr_s and keeps the
                // affected-row count; on failure STEP_SQL_RESULT traces the database error.
                case "SQL":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        ret = z_mt_n.sql_n.sql_usr( opt1_s, usr_s );
                        z_n.sql_count_123 = z_n.db_affected_cnt;
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                // Fills result buffer sql1_a or sql2_a. sw_sql_ix marks the buffer as loaded for
                // the FIRST and NEXT commands, the row cursor returns to 0, and a pending
                // _SQL_LIMIT applies to this query only.
                case "SQL1":
                case "SQL2":
                    {
                        if( z_n.equal_b( cmd2_s, "SQL1" ) ) {
                            sql_no = 1;
                        }
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        sql_data_a = sql_no != 1 ? z_mt_n.program_n.sql2_a : z_mt_n.program_n.sql1_a;
                        z_mt_n.program_n.sw_sql_ix[ sql_no ] = 1;
                        z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
                        z_mt_n.program_n.sql_limit_org = 0;
                        z_mt_n.program_n.sql_cnt_ix[ sql_no ] = 0;
                        ret = z_mt_n.sql_n.sql_usr( sql_data_a, opt1_s, usr_s );
                        // Record and column counts of the buffer are kept so STEP_SQL_SET knows
                        // how many values form a row.
                        z_mt_n.program_n.sql_record_cnt_ix[ sql_no ] = z_n.db_record_cnt;
                        z_mt_n.program_n.sql_column_cnt_ix[ sql_no ] = z_n.db_column_cnt;
                        step = STEP_RESULT;
                        continue;
                    }
                // Builds a query on the menu table into buffer 1. data2_n picks which MENU column
                // comes first and data4_n the condition on ZZZZZZ_MENU1, chosen from the digits of
                // job_s.
                case "SQL1_MENU":
                    {
                        sql_no = 1;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // Characters 4 and 5 of job_s are tested first, then 6 and 7: with job_s
                        // XXXX0000 the first branch applies and the condition becomes
                        // ZZZZZZ_MENU1<='opt1' with MENU2 and MENU3 at 00.
                        if( z_n.equal_b( z_n.substring_s( z_n.job_s, 4, 2 ),"00" ) ) {
                            data2_n.s = "1";
                            data4_n.s = "<='" + opt1_s + "' AND ZZZZZZ_MENU2='00' AND ZZZZZZ_MENU3='00'";
                        }
                        else
                        if( z_n.equal_b( z_n.substring_s( z_n.job_s, 6, 2 ),"00" ) ) {
                            data2_n.s = "2";
                            data4_n.s = "='" + z_n.substring_s( z_n.job_s, 4 , 2 ) + "' AND ZZZZZZ_MENU2<='" + opt1_s + "' AND ZZZZZZ_MENU3='00'";
                        }
                        else {
                            data2_n.s = "3";
                            data4_n.s = "='" + z_n.substring_s( z_n.job_s, 4, 2 ) + "' AND ZZZZZZ_MENU2 in('00','" + z_n.substring_s( z_n.job_s, 6, 2 ) + "') AND ZZZZZZ_MENU3<='" + opt1_s  + "'";
                        }
                        string dbo_s = z_mt_n.sql_n.m_real_dbo_zzzzzz_s();
                        string menu_key_s = z_mt_n.db_n.cl_s + "ZZZZZZ_MENU0" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU1" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU2" + z_mt_n.db_n.c_s + "ZZZZZZ_MENU3";
                        string head_s = "SELECT ZZZZZZ_MENU" + data2_n.s + ",ZZZZZZ_MENU1,ZZZZZZ_MENU2,ZZZZZZ_MENU3,ZZZZZZ_MENU,ZZZZZZ_SECURITY,";
                        // The seventh column is a flag from the CASE built here out of security
                        // and permission columns, or a fixed = when person_security_s is empty.
                        string case_s = "CASE WHEN ZZZZZZ_SECURITY IN('X',' ') OR ('"+ z_n.person_security_s +"'='ADMIN' OR ZZZZZZ_SECURITY='P' AND '"+ z_n.person_security_s +"'='PERSON') AND ZZZZZZ_PERMISSION IN('ZZZZ','"+z_n.person_permission_s+"') OR ";
                        // The + outcome is added only outside REAL mode and for a security other
                        // than GUEST; every row not matched by an earlier WHEN falls to *.
                        string when_s = ( ! z_n.equal_b( z_n.test_s, "REAL" ) && ! z_n.equal_b( z_n.person_security_s, "GUEST" ) ?
                            "WHEN ('"+z_n.person_permission_s+"' IN ('ZZZZ',ZZZZZZ_PERMISSION) OR ZZZZZZ_PERMISSION IN('ZZZZ','"+z_n.person_permission_s+"')) AND ('A'<>ZZZZZZ_SECURITY OR 'ADMIN'='"+z_n.person_security_s+"') THEN '+' " : "" ) +
                            "ELSE '*' END";
                        // Rows also match the language, the TEST marker outside REAL mode, and the
                        // entries 98 and 99 at the top of the job's group.
                        string where_s = "ZZZZZZ_LANG='"+z_n.lang_s+"' AND (ZZZZZZ_MENU0='"+z_n.substring_s(z_n.job_s,0,4)+"' AND (ZZZZZZ_MENU1"+data4_n.s+" OR ZZZZZZ_MENU1='00' AND ZZZZZZ_MENU2='00') OR ZZZZZZ_MENU0='"+z_n.substring_s(z_n.job_s,0,4)+"' AND ZZZZZZ_MENU1='00' AND ZZZZZZ_MENU2='00' AND ZZZZZZ_MENU3 IN('98','99'))"+
                            " AND ZZZZZZ_TEST IN(' '"+ ( !z_n.equal_b( z_n.test_s, "REAL" ) ? ",'TEST'" : "" ) +")";
                        // For db_c H the security tests are written as LEFT OUTER JOINs on the
                        // security tables instead of EXISTS subqueries; the selected columns are
                        // the same.
                        if( 'H' != z_n.db_c ) {
                            data7_n.s = head_s +
                                ( ! z_n.equal_b( z_n.person_security_s,"" ) ?
                                    case_s +
                                    "(EXISTS (SELECT 'A' FROM "+dbo_s+"_I_SECURITY_J_TABLE X2 WHERE "+ menu_key_s +"=ZZZZZZ_JOB"+ z_mt_n.db_n.cr_s+" AND ZZZZZZ_PERSON='"+z_n.person_s+"' AND X2.Z_CANCEL=' ' AND (ZZZZZZ_END_DATE=' ' OR ZZZZZZ_END_DATE>="+ z_mt_n.db_n.now8_s+") AND (ZZZZZZ_BEGIN_DATE=' ' OR ZZZZZZ_BEGIN_DATE<="+ z_mt_n.db_n.now8_s+"))"+
                                    " OR EXISTS (SELECT 'A' FROM "+dbo_s+"_I_SECURITY_G_J_TABLE X2 WHERE "+ menu_key_s + z_mt_n.db_n.cr_s+"=ZZZZZZ_JOB  AND X2.Z_CANCEL=' ' AND EXISTS (SELECT 'A' FROM "+dbo_s+"_I_SECURITY_G_TABLE X3 WHERE X3.ZZZZZZ_GROUP=X2.ZZZZZZ_GROUP AND X3.ZZZZZZ_PERSON='"+z_n.person_s+"' AND X3.Z_CANCEL=' ' AND (ZZZZZZ_END_DATE=' ' OR ZZZZZZ_END_DATE>="+z_mt_n.db_n.now8_s+") AND (ZZZZZZ_BEGIN_DATE=' ' OR ZZZZZZ_BEGIN_DATE<="+ z_mt_n.db_n.now8_s+")))) THEN '-' " +
                                    when_s : "'='" ) +
                                " FROM "+dbo_s+"_I_MENU_TABLE X1 WHERE " + where_s + " AND Z_CANCEL=' ' ORDER BY 2,3,4";
                        } else {
                            data7_n.s = head_s +
                                ( ! z_n.equal_b( z_n.person_security_s,"" ) ?
                                    case_s + "X2.ZZZZZZ_JOB IS NOT NULL OR X3.ZZZZZZ_JOB IS NOT NULL THEN '-' " + when_s : "'='" ) +
                                " FROM "+dbo_s+"_I_MENU_TABLE X1 LEFT OUTER JOIN "+dbo_s+"_I_SECURITY_J_TABLE X2 ON "+ menu_key_s + z_mt_n.db_n.cr_s+"=X2.ZZZZZZ_JOB AND X2.ZZZZZZ_PERSON='"+z_n.person_s+"' AND X2.Z_CANCEL=' ' AND (X2.ZZZZZZ_END_DATE=' '   OR X2.ZZZZZZ_END_DATE  >="+ z_mt_n.db_n.now8_s+") AND (X2.ZZZZZZ_BEGIN_DATE=' ' OR X2.ZZZZZZ_BEGIN_DATE<="+ z_mt_n.db_n.now8_s+")"+
                                "  LEFT OUTER JOIN "+dbo_s+"_I_SECURITY_G_J_TABLE X3 ON "+ menu_key_s + z_mt_n.db_n.cr_s+"=X3.ZZZZZZ_JOB  AND X3.Z_CANCEL=' ' AND EXISTS (SELECT 'A' FROM "+dbo_s+"_I_SECURITY_G_TABLE X4 WHERE X4.ZZZZZZ_GROUP=X3.ZZZZZZ_GROUP AND X4.ZZZZZZ_PERSON='"+z_n.person_s+"' AND X4.Z_CANCEL=' ' AND (X4.ZZZZZZ_END_DATE=' '   OR X4.ZZZZZZ_END_DATE>="+z_mt_n.db_n.now8_s+") AND (X4.ZZZZZZ_BEGIN_DATE=' ' OR X4.ZZZZZZ_BEGIN_DATE<="+ z_mt_n.db_n.now8_s+"))" +
                                "  WHERE " + where_s + " AND X1.Z_CANCEL=' ' ORDER BY 2,3,4";
                        }
                        opt1_s = data7_n.s;

                        sql_data_a = z_mt_n.program_n.sql1_a;
                        z_mt_n.program_n.sw_sql_ix[ sql_no ] = 1;
                        z_mt_n.program_n.sql_cnt_ix[ sql_no ] = 0;
                        ret = z_mt_n.sql_n.sql_dbo_zzzz( sql_data_a, opt1_s );
                        z_mt_n.program_n.sql_record_cnt_ix[ sql_no ] = z_n.db_record_cnt;
                        z_mt_n.program_n.sql_column_cnt_ix[ sql_no ] = z_n.db_column_cnt;
                        step = STEP_RESULT;
                        continue;
                    }
                // Rewinds the buffer's row cursor; an error when that buffer was never loaded.
                case "SQL1_FIRST":
                case "SQL2_FIRST":
                    {
                        if( z_n.equal_b( cmd2_s, "SQL1_FIRST" ) ) {
                            sql_no = 1;
                        }
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( z_mt_n.program_n.sw_sql_ix[ sql_no ] != 1 ) {
                            step = STEP_ERROR;
                            z_n.err_s = "SQL"+sql_no+" not found";
                            continue;
                        }
                        z_mt_n.program_n.sql_cnt_ix[ sql_no ] = 0;
                        step = STEP_RESULT;
                        continue;
                    }
                // Reads one row into the names in the operand through STEP_SQL_SET. While rows
                // remain the rest of the line is skipped; once they run out the rest of the line
                // runs, so a loop can end on the same line.
                case "SQL1_NEXT":
                case "SQL2_NEXT":
                    {
                        if( z_n.equal_b( cmd2_s, "SQL1_NEXT" ) ) {
                            sql_no = 1;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( z_mt_n.program_n.sw_sql_ix[ sql_no ] != 1 ) {
                            step = STEP_ERROR;
                            z_n.err_s = "SQL"+sql_no+" not found";
                            continue;
                        }
                        sql_data_a = sql_no != 1 ? z_mt_n.program_n.sql2_a : z_mt_n.program_n.sql1_a;
                        step = STEP_SQL_SET;
                        continue;
                    }
                // The name must be a single word. CASCADE is added for db_c P or F and WITH
                // PROGRAM for H; a table that does not exist counts as success with the error text
                // cleared.
                case "DROP_TABLE":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        opt1_s = z_n.trim_s( opt1_s );
                        if( z_n.index( opt1_s, ' ' ) != -1 || z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_TABLE_SPACE;
                            continue;
                        }
                        ret = z_mt_n.sql_n.sql_usr( "DROP TABLE " + opt1_s + ( ! z_n.equal_b( z_n.db_c, 'P', 'F' ) ? "" : " CASCADE" )+ ( 'H' != z_n.db_c ? "" : " WITH PROGRAM" )  , usr_s );
                        if( z_n.equal_b( z_n.db_i_error_s, "NOT_EXIST" ) ) {
                           z_n.db_error_s = "";
                           ret = 0;
                        }
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                case "SLEEP":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // The operand is a number of seconds.
                        j = z_n.to_int( opt1_s, '+', 0, 0 );
                        if( ! z_n.return_b ) {
                            z_n.err_s = "[" + opt1_s + "] NOT NUMERIC";
                            step = STEP_ERROR;
                            continue;
                        }
                        z_n.sleep_v( j * 1000 );
                        step = STEP_RESULT;
                        continue;
                    }
                case "COMMAND":
                    {
                        // Not for T programs. set_password_v works on a copy, so opt1_s in the
                        // error text stays as written; line breaks become spaces before the
                        // command runs. A failure without its own message reports the command
                        // text.
                        if( z_mt_n.program_c == 'T' ) {
                            step = STEP_JOB_ERROR;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        ii_zz_l command_n = new ii_zz_l();
                        command_n.s = opt1_s;
                        z_mt_n.set_password_v( command_n );
                        ret = z_n.command( z_n.replace_s( z_n.replace_s( command_n.s, '\r', ' ' ), '\n', ' ' ) );
                        if( ret != 0 && "" == z_n.err_s ) {
                            z_n.err_s = "command{"+opt1_s+"}";
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                case "DIR":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // Opens a listing of files (F) under the temporary path; DIR_DIR does the
                        // same for directories (D). A failure gives 5.
                        if( z_mt_n.program_n.dir_n.open_b( z_mt_n.get_tmp_file_s( opt1_s ), 'F' ) ) {
                            ret = 0;
                        }
                        else {
                            ret = 5;
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                case "DIR_DIR":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( z_mt_n.program_n.dir_dir_n.open_b( z_mt_n.get_tmp_file_s( opt1_s ), 'D' ) ) {
                            ret = 0;
                        }
                        else {
                            ret = 5;
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                // Stores the next directory entry into the single named item. At the end of the
                // listing the rest of the line runs; after an entry it is skipped, as with the SQL
                // NEXT commands. A second name is an error.
                case "DIR_DIR_NEXT":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( ! z_mt_n.program_n.dir_dir_n.next_b() ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( ! edit_word_b( data2_n, ",}" ) ) {
                            step = STEP_ERROR;
                            continue;
                        }
                        if( edit_c == ',' ) {
                            z_n.err_s = "(,) found";
                            step = STEP_ERROR;
                            continue;
                        }
                        if( ! z_n.equal_b( data2_n.s, "" ) ) {
                            if( ! w_set_name_b( data2_n.s ) ) {
                                step = STEP_ERROR;
                                continue;
                            }
                            w_data_set_b( z_mt_n.program_n.dir_dir_n.dir_file_s );
                        }
                        step = STEP_SKIP;
                        continue;
                    }
                // Up to two names: the first receives the file name, the second its last write
                // time; either may be left empty.
                case "DIR_NEXT":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( ! z_mt_n.program_n.dir_n.next_b() ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( ! edit_word_b( data2_n, ",}" ) ) {
                            step = STEP_ERROR;
                            continue;
                        }

                        if( ! z_n.equal_b( data2_n.s, "" ) ) {
                            if( ! w_set_name_b( data2_n.s ) ) {
                                step = STEP_ERROR;
                                continue;
                            }
                            w_data_set_b( z_mt_n.program_n.dir_n.dir_file_s );
                        }
                        if( edit_c == '}' ) {
                            step = STEP_SKIP;
                            continue;
                        }
                        if( ! edit_word_b( data2_n, ",}" ) ) {
                            step = STEP_ERROR;
                            continue;
                        }
                        if( edit_c == ',' ) {
                            z_n.err_s = "(,) found";
                            step = STEP_ERROR;
                            continue;
                        }
                        if( ! z_n.equal_b( data2_n.s, "" ) ) {
                            if( ! w_set_name_b( data2_n.s ) ) {
                                step = STEP_ERROR;
                                continue;
                            }
                            w_data_set_b( z_mt_n.program_n.dir_n.last_write_time_s );
                        }
                        step = STEP_SKIP;
                        continue;
                    }
                case "ERASE_DIR":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // The operand may not contain the directory separator, so only entries
                        // directly under the temporary path can be removed.
                        if( -1 != z_n.index( opt1_s, z_n.dir_s ) ) {
                            z_n.err_s = "ERASE_DIR/(" + opt1_s + ") '" + z_n.dir_s + "' found";
                            ret = 5;
                        }
                        else
                        if( ! z_n.delete_dir_b( z_n.get_tmp_path_s( z_n.dir_s ) + opt1_s, cmd2_s + "{" ) ) {
                            ret = 5;
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                case "ERASE_FILE":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( -1 != z_n.index( opt1_s, z_n.dir_s ) ) {
                            z_n.err_s = "ERASE_FILE/(" + opt1_s + ") '" + z_n.dir_s + "' found";
                            ret = 5;
                        }
                        else
                        if( ! z_n.delete_file_b( z_n.get_tmp_path_s( z_n.dir_s ) + opt1_s, cmd2_s + "{" ) ) {
                            ret = 5;
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                // Ends the section as an error with the operand as message, or the current error
                // plus the last command text when empty. The SQL session is closed with ROLLBACK,
                // and STEP_RETURN returns 1 without setting err2_s or err3_s.
                case "ERROR":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        string xs = z_n.equal_b( opt1_s, "" ) ? z_n.err_s + " " + z_n.err11_s : opt1_s;

                        z_mt_n.sql_n.sql_close_v( z_n.ROLLBACK, 1 );
                        z_n.err_s = xs;
                        z_mt_n.sw_err = z_n.SW_ERROR;
                        step = STEP_RETURN;
                        continue;
                    }
                case "IF_FILE": ;
                case "IF_FILE_NOT":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            line_ei = SKIP_IF;
                            step = STEP_NEXT;
                            continue;
                        }

                        // True when the file under the temporary path can be opened; the handle is
                        // closed again at once.
                        if( read_n.open_b( z_mt_n.get_tmp_file_s( opt1_s ), "/" ) ) {
                            line_ei = CONTINUE_IF;
                        }
                        else {
                            line_ei = SKIP_IF;
                        }
                        read_n.close_v();
                        step = STEP_IF;
                        continue;
                    }
                case "IF_NAME": ;
                case "IF_NAME_NOT":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            line_ei = SKIP_IF;
                            step = STEP_NEXT;
                            continue;
                        }

                        // True when program_n.set_data_b can resolve the operand; its type
                        // character is kept in set_cx[0].
                        if( z_mt_n.program_n.set_data_b( data2_n, edit_n, opt1_s, 1 ) ) {
                            set_cx[ 0 ] = edit_n.c;
                            line_ei = CONTINUE_IF;
                        }
                        else {
                            line_ei = SKIP_IF;
                        }
                        step = STEP_IF;
                        continue;
                    }
                case "IF_TABLE": ;
                case "IF_TABLE_NOT":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        // The table name is checked before the skipped-line test, so a bad name is
                        // an error even on a skipped line.
                        opt1_s = z_n.trim_s( opt1_s );
                        if( z_n.index( opt1_s, ' ' ) != -1 || z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_TABLE_SPACE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            line_ei = SKIP_IF;
                            step = STEP_NEXT;
                            continue;
                        }

                        // get_table returns 0 when found, 1 when not found and anything else for
                        // an error; when found, the fetched definition is cleared and
                        // table_found_v is called with the name.
                        if( ( ret = z_mt_n.sql_n.get_table(  opt1_s, 0, usr_s )) == 0 ) {
                            z_n.clear_v( z_mt_n.sql_n.table_a );
                            table_found_v( opt1_s );
                            line_ei = CONTINUE_IF;
                        }
                        else
                        if( ret == 1 ) {
                            line_ei = SKIP_IF;
                        }
                        else {
                            step = STEP_ERROR;
                            continue;
                        }
                        step = STEP_IF;
                        continue;
                    }
                case "MAKE_DIR":
                    {
                        // Only F programs may create directories.
                        if( z_mt_n.program_c != 'F' ) {
                            step = STEP_JOB_ERROR;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( ! z_n.make_directory_b( opt1_s, cmd2_s + "{" ) ) {
                            ret = 5;
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                case "MESSAGE":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // Writes to the time log only when the main program is TIME, using the
                        // operand with line breaks made spaces, or the current error text when the
                        // operand is empty.
                        if( z_n.equal_b(  z_n.main_program_s, "TIME" ) ) {
                            z_mt_n.insert_time_log(  "", z_n.job_s, "", ! z_n.equal_b(  opt1_s, "" ) ? z_n.replace_s(  z_n.replace_s(  opt1_s, '\r', ' ' ), '\n', ' ' ) : z_n.err_s );
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                case "NOP":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                case "OUTPUT_CLEAR":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        output_clear_v();
                        step = STEP_RESULT;
                        continue;
                    }
                case "OUTPUT":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        ret = output();
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                case "READ1_CLOSE":
                case "READ2_CLOSE":
                    {
                        if( z_n.equal_b( cmd2_s, "READ1_CLOSE" ) ) {
                            file_no = 0;
                        }
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        z_mt_n.program_n.read_nx[file_no].close_v();
                        step = STEP_RESULT;
                        continue;
                    }
                case "READ1_NEXT":
                case "READ2_NEXT":
                    {
                        if( z_n.equal_b( cmd2_s, "READ1_NEXT" ) ) {
                            file_no = 0;
                        }
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // read returns 0 for a record, 1 at end of file and other values for an
                        // error; as with the other NEXT commands a record skips the rest of the
                        // line and end of file lets it run.
                        if( ( ret = read( z_mt_n.program_n.read_nx[file_no] ) ) == 0 ) {
                            step = STEP_SKIP;
                            continue;
                        }
                        if( ret == 1 ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        step = STEP_ERROR;
                        continue;
                    }
                case "SET_DICTIONARY":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        ret = z_mt_n.sql_n.set_dictionary( z_mt_n.program_n.table_a, opt1_s, usr_s );
                        step = STEP_RESULT;
                        continue;
                    }
                case "SQL_REAL_TEST":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( ( ret = z_mt_n.sql_n.sql_usr( opt1_s, usr_s ) ) != 0 ) {
                            step = STEP_SQL_RESULT;
                            continue;
                        }
                        z_n.sql_count_123 = z_n.db_affected_cnt;
                        // After the first run succeeds, and only when both test_s and real_test_s
                        // are REAL, the source text in text_sx[1] is edited again with real_test_s
                        // at TEST and run a second time; real_test_s is then restored to REAL.
                        if( z_n.equal_b( z_n.test_s, "REAL" ) && z_n.equal_b( z_n.real_test_s, "REAL" ) ) {
                            z_n.real_test_s = "TEST";
                            ii_zz_l test_sql_n = new ii_zz_l();
                            if( ! z_mt_n.edit_b( test_sql_n, z_mt_n.program_n.text_sx[ 1 ] ) ) {
                                step = STEP_ERROR;
                                continue;
                            }
                            opt1_s = test_sql_n.s;
                            ret = z_mt_n.sql_n.sql_usr( opt1_s, usr_s );
                            z_n.real_test_s = "REAL";
                        }
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                case "WRITE_SYSTEM":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // Setup mode only. The .CFG file for the server and system must exist in
                        // the BIN folder; then the .I file beside it is opened for UTF-8 writing.
                        if( z_n.sw_setup != 1 ) {
                            z_n.err_s = "NOT WRITE SYSTEM";
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        string system_file_s = z_n.server_file_path_s() + z_n.dir_s + "BIN" + z_n.dir_s + z_n.server_name_s + "_" + z_n.system_s;
                        if( ! read_n.open_b( system_file_s + ".CFG", "/" ) ) {
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        read_n.close_v();
                        ii_write_l write_n = new ii_write_l( z_n );
                        if( ! write_n.open_b( system_file_s + ".I", "", "UTF-8,W" ) ) {
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        opt1_s = z_n.pad_end_s( opt1_s, 64 );
                        // The settings line is written only when the operand padded to 64
                        // characters passes pwd64_s; its fields are tab-separated in a fixed order
                        // ending with the value from pwd32set_s.
                        if( z_n.equal_b( ii_password_l.pwd64_s( opt1_s, z_n ), "OK" ) ) {
                            write_n.write_b( z_n.lang_s + "\t" + z_n.server_name_s + "\t" + z_n.system_s + "\t" + z_n.db_soft_s + "\t" + z_n.setup_s + "\t" + z_n.instance_s + "\t" + z_n.system_name_s + "\t" + z_n.password_real_s + "\t" + z_n.password_test_s + "\t" + z_n.password_link_s + "\t" + ii_password_l.pwd32set_s( opt1_s, z_n ) );
                        }
                        write_n.close_v();
                        step = STEP_RESULT;
                        continue;
                    }
                case "WRITE1":
                case "WRITE2":
                    {
                        if( z_n.equal_b( cmd2_s, "WRITE1" ) ) {
                            file_no = 0;
                        }
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        ret = write( z_mt_n.program_n.write_nx[file_no] );
                        step = STEP_RESULT;
                        continue;
                    }
                case "WRITE1_CLOSE":
                case "WRITE2_CLOSE":
                    {
                        if( z_n.equal_b( cmd2_s, "WRITE1_CLOSE" ) ) {
                            file_no = 0;
                        }
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        z_mt_n.program_n.write_nx[file_no].close_v();
                        step = STEP_RESULT;
                        continue;
                    }
                case "SERIALPORT1_CLOSE":
                case "SERIALPORT2_CLOSE":
                    {
                        if( z_n.equal_b( cmd2_s, "SERIALPORT1_CLOSE" ) ) {
                            file_no = 0;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // The handle is set to null after closing so SERIALPORTn_OPEN can open the
                        // port again; closing a port that is not open is not an error.
                        if( z_mt_n.program_n.serialport_nx[file_no] != null ) {
                            z_mt_n.program_n.serialport_nx[file_no].close_v();
                            z_mt_n.program_n.serialport_nx[file_no] = null;
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                case "SERIALPORT1_WRITE":
                case "SERIALPORT2_WRITE":
                    {
                        if( z_n.equal_b( cmd2_s, "SERIALPORT1_WRITE" ) ) {
                            file_no = 0;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // The operand is resolved as a value first; writing to a port that was
                        // never opened is an error.
                        if( ! set_data_b( data2_n, edit_n, opt1_s ) ) {
                            step = STEP_ERROR;
                            continue;
                        }
                        set_cx[ 0 ] = edit_n.c;
                        if( z_mt_n.program_n.serialport_nx[file_no] == null ) {
                            step = STEP_ERROR;
                            z_n.err_s = "not open serialport";
                            continue;
                        }
                        z_mt_n.program_n.serialport_nx[file_no].write_b( data2_n.s );
                        step = STEP_RESULT;
                        continue;
                    }
                case "SERVER_PUT":
                    {
                        if( z_mt_n.program_c == 'T' ) {
                            step = STEP_JOB_ERROR;
                            continue;
                        }
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // Not for T or M programs. Sends operand 1 as data with no file name;
                        // STEP_SERVER uses TMP for the empty name.
                        server_file_s = "";
                        server_data_s = opt1_s;
                        step = STEP_SERVER;
                        continue;
                    }
                case "RECEIVE_BEEP":
                case "RECEIVE":
                    {
                        // RECEIVE_BEEP sets sw_beep before the shared checks; RECEIVE itself only
                        // checks the program kind and succeeds.
                        if( z_n.equal_b( cmd2_s, "RECEIVE_BEEP" ) ) {
                            if( CONTINUE_NORMAL != line_ei ) {
                                step = STEP_NEXT;
                                continue;
                            }
                            z_n.sw_beep = 2;
                        }
                        if( z_mt_n.program_c == 'T' ) {
                            step = STEP_JOB_ERROR;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        ret = 0;
                        step = STEP_RESULT;
                        continue;
                    }
                case "BEEP":
                    {
                        z_mt_n.program_n.sw_text_b = false;
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        z_n.beep_v();
                        step = STEP_RESULT;
                        continue;
                    }
                case "BODY":
                case "HEAD":
                    {
                        // BODY first calls body_v and then writes its operand like HEAD; both are
                        // refused in M programs.
                        if( z_n.equal_b( cmd2_s, "BODY" ) ) {
                            if( z_mt_n.program_c == 'M' ) {
                                step = STEP_NOT_USE;
                                continue;
                            }
                            if( CONTINUE_NORMAL != line_ei ) {
                                step = STEP_NEXT;
                                continue;
                            }
                            z_mt_n.cgi_n.body_v();
                        }
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        z_mt_n.cgi_n.console_write_v( opt1_s );
                        step = STEP_RESULT;
                        continue;
                    }
                case "ZIP":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // The archive name may not contain the directory separator, so it stays
                        // directly under the temporary path.
                        if( z_n.index( opt1_s,z_n.dir_s ) != -1 ) {
                            z_n.err_s = "ZIP/(" + opt1_s + ") '" + z_n.dir_s + "' found";
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        ret = z_mt_n.zip_n.zip( z_n.get_tmp_path_s( z_n.dir_s ) + opt1_s );
                        step = STEP_RESULT;
                        continue;
                    }
                }

                // Reads operand 2 for commands not yet handled; as with operand 1, a parse error
                // counts only on a running line.
                if( ! prog_edit2_b() && CONTINUE_NORMAL == line_ei ) {
                    step = STEP_ERROR;
                    continue;
                }
                opt2_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[ 2 ] = prog_edit_org_s_n.s;
                switch( cmd2_s ) {
                default :
                    break;
                // Runs operand 2 into sql3_a, then assigns row values to the names in operand 1
                // through STEP_SQL_SET: SQL_SET once, SQL_REPEAT once per row, using slots 4 and 5
                // of the count arrays.
                case "SQL_REPEAT":
                case "SQL_SET":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        ret = z_mt_n.sql_n.sql_usr( z_mt_n.program_n.sql3_a, opt2_s, usr_s );
                        // With the IF_ERROR control on, a failure goes to STEP_SQL_RESULT when it
                        // has no database message or for SQL_REPEAT, and aborts otherwise.
                        if( z_mt_n.program_n.CONTROL_IX[ z_mt_n.program_n.C_IF_ERROR ] == 1 && ret != 0 ) {
                            if( z_n.equal_b( z_n.db_error_s, "" ) || z_n.equal_b( cmd2_s, "SQL_REPEAT" ) ) {
                                step = STEP_SQL_RESULT;
                                continue;
                            }
                            step = STEP_ERROR;
                            continue;
                        }
                        sql_data_a = z_mt_n.program_n.sql3_a;
                        sql_no = 4;
                        if( z_n.equal_b( cmd2_s, "SQL_REPEAT" ) ) {
                            sql_no = 5;
                        }
                        z_mt_n.program_n.sql_record_cnt_ix[ sql_no ] = z_n.db_record_cnt;
                        z_mt_n.program_n.sql_column_cnt_ix[ sql_no ] = z_n.db_column_cnt;
                        z_mt_n.program_n.sql_cnt_ix[ sql_no ] = 0;
                        // The name list is operand 1, so the edit cursor is pointed back at it; i
                        // is the row number SQL_REPEAT appends to each name.
                        edit_s = opt1_s;
                        edit = 0;
                        i = 1;
                        // With the control off a failed statement still reaches STEP_SQL_RESULT,
                        // where ret decides the outcome.
                        if( z_mt_n.program_n.CONTROL_IX[ z_mt_n.program_n.C_IF_ERROR ] == 0 && ret != 0 ) {
                            step = STEP_SQL_RESULT;
                            continue;
                        }
                        step = STEP_SQL_SET;
                        continue;
                    }
                case "BAT_SERVER":
                    {
                        if( z_mt_n.program_c != 'T' ) {
                            step = STEP_JOB_ERROR;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // Only T programs. The batch line is operand 1, then bat_param_s, then
                        // operand 2 with line breaks made spaces.
                        ret = z_n.server_bat( z_mt_n.work_s(), opt1_s + z_mt_n.bat_param_s() + z_n.replace_s( z_n.replace_s( opt2_s, '\r', ' ' ), '\n', ' ' ) );
                        step = STEP_RESULT;
                        continue;
                    }
                case "COPY_FILE":
                    {
                        if( z_mt_n.program_c == 'T' ) {
                            step = STEP_JOB_ERROR;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // copy_file_b receives operand 2 first and operand 1 second.
                        if( ! z_n.copy_file_b( opt2_s, opt1_s, cmd2_s + "{" ) ) {
                            ret = 5;
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                case "DROP_OBJECT":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        opt1_s = z_n.trim_s( opt1_s );
                        if( z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_OPERAND1_NULL;
                            continue;
                        }
                        // A space is accepted only inside parentheses, so F(A INT) passes while A
                        // B does not; j tracks whether the scan is inside parentheses. Operand 2
                        // must be one of the listed object kinds, and an object that does not
                        // exist counts as success.
                        j = 0;
                        for( i = 0; i < z_n.length( opt1_s ); i++ ) {
                            if( j == 0 && z_n.get_c( opt1_s, i ) == ' ' ) {
                                step = STEP_OBJECT_SPACE;
                            }
                            else
                            if( z_n.get_c( opt1_s, i ) == '(' ) {
                                j = 1;
                            }
                            else
                            if( z_n.get_c( opt1_s, i ) == ')' ) {
                                j = 0;
                            }
                        }
                        if( STEP_OBJECT_SPACE == step ) {
                            continue;
                        }
                        if( ! z_n.equal_b( opt2_s , "VIEW","FUNCTION","PROCEDURE","TRIGGER","FUNC","PROC","TRIG" ) ) {
                            z_n.err_s = "OBJECT ["+ opt2_s +"]";
                            step = STEP_ERROR_SKIP;
                            continue;
                        }
                        ret = z_mt_n.sql_n.drop_object( opt1_s, opt2_s, usr_s );
                        if( z_n.equal_b( z_n.db_i_error_s, "NOT_EXIST" ) ) {
                            ret = 0;
                        }
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                case "DROP_INDEX":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        opt1_s = z_n.trim_s( opt1_s );
                        if( z_n.index( opt1_s, ' ' ) != -1 || z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_TABLE_SPACE;
                            continue;
                        }
                        // Without operand 2 drop_index gets 1 and a missing index is ignored;
                        // otherwise operand 2 must be a number no greater than 9, passed as the
                        // index number.
                        if( z_n.equal_b( opt2_s, "" ) ) {
                            ret = z_mt_n.sql_n.drop_index( opt1_s, 1, usr_s );
                            if( z_n.equal_b( z_n.db_i_error_s, "NOT_EXIST" ) ) {
                                ret = 0;
                            }
                            step = STEP_SQL_RESULT;
                            continue;
                        }
                        i = z_n.to_int( opt2_s, '+', 0, 1 );
                        if( ! z_n.return_b ) {
                            step = STEP_ERROR_SKIP;
                            continue;
                        }
                        if( 9 < i ) {
                            z_n.err_s = "INDEX [" + opt2_s + "]";
                            step = STEP_ERROR_SKIP;
                            continue;
                        }
                        ret = z_mt_n.sql_n.drop_index( opt1_s, i, 1, usr_s );
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                case "EXE":
                case "EXE_I":
                case "EXE_WAIT":
                    {
                        if( z_mt_n.program_c == 'T' ) {
                            step = STEP_JOB_ERROR;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // EXE_I runs through process_i with the test mode; EXE and EXE_WAIT use
                        // z_n.process, whose third argument is true only for EXE_WAIT.
                        if( z_n.equal_b( cmd2_s, "EXE_I" ) ) {
                            ret = z_mt_n.process_i( opt1_s, opt2_s, z_n.test_s );
                        }
                        else {
                            ret = z_n.process( opt1_s, opt2_s, ! z_n.equal_b( cmd2_s, "EXE" ) );
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                case "INSERT":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        opt1_s = z_n.trim_s( opt1_s );
                        if( z_n.index( opt1_s, ' ' ) != -1 || z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_TABLE_SPACE;
                            continue;
                        }
                        // The table name must be a single word; insert receives it with operand 2.
                        ret = insert( opt1_s, opt2_s );
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                case "READ1_OPEN":
                case "READ2_OPEN":
                    {
                        if( z_n.equal_b( cmd2_s, "READ1_OPEN" ) ) {
                            file_no = 0;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // Operand 2 is the option passed to open_b; a failure gives 5.
                        if( z_mt_n.program_n.read_nx[file_no].open_b( z_mt_n.get_tmp_file_s( opt1_s ), opt2_s ) ) {
                            ret = 0;
                        }
                        else {
                            ret = 5;
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                case "SERIALPORT1_OPEN":
                case "SERIALPORT2_OPEN":
                    {
                        if( z_n.equal_b( cmd2_s, "SERIALPORT1_OPEN" ) ) {
                            file_no = 0;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // A port already open in this slot is refused; otherwise a new handle is
                        // created and opened with operands 1 and 2.
                        if( z_mt_n.program_n.serialport_nx[file_no] != null ) {
                            z_n.err_s = "alreay open serialport";
                            step = STEP_ERROR_SKIP;
                            continue;
                        }
                        z_mt_n.program_n.serialport_nx[file_no] = new ii_serialport_l( z_n );
                        if( z_mt_n.program_n.serialport_nx[file_no].open_b( opt1_s, opt2_s ) ) {
                            ret = 0;
                        }
                        else {
                            ret = 5;
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                case "SERIALPORT1_READ":
                case "SERIALPORT2_READ":
                    {
                        if( z_n.equal_b( cmd2_s, "SERIALPORT1_READ" ) ) {
                            file_no = 0;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // Operand 1 names the item to receive the data and operand 2 the count
                        // passed to read. A non-numeric count, a failed read or a failed store
                        // gives 5, while an unopened port is an error.
                        if( ! w_set_name_b( opt1_s ) ) {
                            step = STEP_ERROR;
                            continue;
                        }
                        i = z_n.to_int( opt2_s, '0', 0, 1 );
                        if( ! z_n.return_b ) {
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        if( z_mt_n.program_n.serialport_nx[file_no] == null ) {
                            step = STEP_ERROR;
                            z_n.err_s = "not open serialport";
                            continue;
                        }
                        if( z_mt_n.program_n.serialport_nx[file_no].read( i ) != 0 ) {
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        if( w_data_set_b( z_mt_n.program_n.serialport_nx[file_no].data_s ) != 0 ) {
                            ret = 5;
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                case "SERVER_BAT":
                    {
                        // Not for M or F programs. Operand 1 is the file and operand 2 the data
                        // with line breaks made spaces; SERVER_GET passes operand 2 unchanged.
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( z_mt_n.program_c == 'F' ) {
                            step = STEP_JOB_ERROR;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        server_file_s = opt1_s;
                        server_data_s = z_n.replace_s( z_n.replace_s( opt2_s, '\r', ' ' ), '\n', ' ' );
                        step = STEP_SERVER;
                        continue;
                    }
                case "SERVER_GET":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( z_mt_n.program_c == 'F' ) {
                            step = STEP_JOB_ERROR;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        server_file_s = opt1_s;
                        server_data_s = opt2_s;
                        step = STEP_SERVER;
                        continue;
                    }
                case "SET_TABLE":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // The table name goes through alias_s and operand 2 through edit_b before
                        // set_table, which receives the name with a leading &.
                        opt1_s = z_mt_n.alias_s( z_n.trim_s( opt1_s ) );
                        ii_zz_l table_edit_n = new ii_zz_l();
                        z_mt_n.edit_b( table_edit_n, opt2_s );
                        opt2_s = table_edit_n.s;
                        ret = z_mt_n.sql_n.set_table( z_mt_n.program_n.table_a, "&" + opt1_s, opt2_s, usr_s );
                        step = STEP_RESULT;
                        continue;
                    }
                case "URL":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        ret = z_mt_n.url_n.url( opt1_s, opt2_s );
                        step = STEP_RESULT;
                        continue;
                    }
                }

                // Reads operand 3 for commands not yet handled.
                if( ! prog_edit2_b() && CONTINUE_NORMAL == line_ei ) {
                    step = STEP_ERROR;
                    continue;
                }
                opt3_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[ 3 ] = prog_edit_org_s_n.s;
                switch( cmd2_s ) {
                default :
                    break;
                // The table name must be a single word; cmd2_s is passed on so create_table can
                // tell the two forms apart.
                case "CREATE_TABLE2": ;
                case "CREATE_TABLE":
                    {
                        if( 'M' == z_mt_n.program_c ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        opt1_s = z_n.trim_s( opt1_s );
                        if( -1 != z_n.index( opt1_s, ' ' ) || z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_TABLE_SPACE;
                            continue;
                        }
                        ret = z_mt_n.sql_n.create_table(  opt1_s, opt2_s, opt3_s, "", usr_s, cmd2_s  );
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                // Fetches the definition of source table operand 2, creates table operand 1 from
                // it, then copies the rows unless operand 3 is NOT; a non-blank operand 3 goes to
                // link_set_b with I. Each step stops at its first failure.
                case "COPY_TABLE":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        opt1_s = z_n.trim_s( opt1_s );
                        if( -1 != z_n.index( opt1_s, ' ' ) || z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_TABLE_SPACE;
                            continue;
                        }

                        if( ( ret = z_mt_n.sql_n.get_table( opt2_s, 1, usr_s ) ) != 0 ) {
                            step = STEP_SQL_RESULT;
                            continue;
                        }
                        if( ( ret = z_mt_n.sql_n.create_table( opt1_s, "", usr_s ) ) != 0 ) {
                            step = STEP_SQL_RESULT;
                            continue;
                        }
                        if( ! z_n.equal_b( opt3_s, "NOT" ) ) {
                            ret = z_mt_n.sql_n.sql_usr( "INSERT INTO " + opt1_s + " " + z_mt_n.sql_n.link_set_b( "SELECT * FROM", opt2_s, ! z_n.equal_b( opt3_s, "", " " ) ? "I" : "", opt3_s ), usr_s );
                        }
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                case "GRANT":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // Operand 3 must be PUBLIC, empty or LINK; the table is defined before
                        // grant_all runs.
                        if( ! z_n.equal_b( opt3_s , "PUBLIC","","LINK" ) ) {
                            z_n.err_s = "GRANT{}{}{"+ opt3_s +"}";
                            step = STEP_ERROR_SKIP;
                            continue;
                        }

                        opt1_s = z_n.trim_s( opt1_s );
                        if( -1 != z_n.index( opt1_s, ' ' ) || z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_TABLE_SPACE;
                            continue;
                        }

                        z_mt_n.sql_n.define_table_b( opt1_s, usr_s );
                        ret = z_mt_n.sql_n.grant_all( opt1_s, opt2_s, opt3_s, usr_s, 1 );
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                case "CREATE_OBJECT":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        opt1_s = z_n.trim_s( opt1_s );
                        if( -1 != z_n.index( opt1_s, ' ' ) || z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_OBJECT_SPACE;
                            continue;
                        }

                        // Operand 2 must be one of the listed object kinds, in full or short form.
                        if( ! z_n.equal_b( opt2_s , "VIEW","FUNCTION","PROCEDURE","TRIGGER","FUNC","PROC","TRIG" ) ) {
                            z_n.err_s = "OBJECT ["+ opt2_s +"]";
                            step = STEP_ERROR_SKIP;
                            continue;
                        }

                        ret = z_mt_n.sql_n.create_object( opt1_s, opt2_s, opt3_s, "", usr_s );
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                // Writes definition and data files under the temporary path and starts a separate
                // program named after the command on them. Operand 1 is name[,mode]; files are
                // named from job, window, command, operand 2 and a sequence number with .TXT.
                case "ICHART" : ;
                case "IPRINT" :
                    {
                        bool valid_b = false;
                        bool sw_version_b = false;
                        if( z_mt_n.program_c == 'T' ) {
                            step = STEP_JOB_ERROR;
                            continue;
                        }

                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }

                        z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
                        z_mt_n.program_n.sql_limit_org = 0;

                        string sql_s = "";
                        string exe_s = "";
                        string files_s = "";
                        // For IPRINT a missing mode or PRINT/REAL runs PRINT, and DISPLAY/TEST are
                        // passed on as given. A mode still pending then selects: VERSION and
                        // SETTING run without files with the word given twice, HELP runs without
                        // files, DATA and TEST_DATA use sample data, anything else is an error.
                        string[] split_sx = z_n.split_sx( z_n.upper_s( opt1_s ) ,',' );
                        int file_i = z_n.count( split_sx );
                        if( z_n.equal_b( cmd2_s, "IPRINT") ) {
                            if( file_i == 1 || 1 < file_i && z_n.equal_b( split_sx[1], "PRINT","REAL" ) ) {
                                file_i = 1;
                                exe_s = "PRINT";
                            }
                            else
                            if( z_n.equal_b( split_sx[1], "DISPLAY","TEST" ) ) {
                                file_i = 1;
                                exe_s = split_sx[1];
                            }
                        }
                        if( 1 < file_i ) {
                            if( z_n.equal_b( split_sx[1], "VERSION","SETTING" ) ) {
                                file_i = 0;
                                sw_version_b = true;
                                exe_s = split_sx[1] + " " +split_sx[1];
                            }
                            else
                            if( z_n.equal_b( split_sx[1], "HELP" ) ) {
                                file_i = 0;
                            }
                            else
                            if( z_n.equal_b( split_sx[1], "DATA","TEST_DATA" ) ) {
                                valid_b = true;
                                exe_s = ! z_n.equal_b( cmd2_s, "IPRINT" ) ? "" : split_sx[1];
                            }
                            else {
                                z_n.err_s = cmd2_s +"{...,"+ opt1_s +"}";
                                step = STEP_ERROR_SKIP;
                                continue;
                            }
                        }
                        if( 0 < file_i ) {
                            // Definition rows come from the chart or print table whose prefix
                            // _pmx_s builds from real_test_s and inp_out_s; ICHART writes them to
                            // file 1 and IPRINT to file 2, and no rows is an error.
                            string table_prefix_s = z_mt_n.program_n._pmx_s( "_MP_", z_n.real_test_s, z_n.inp_out_s, "ZZZZ" );
                            if( z_n.equal_b( cmd2_s, "ICHART" ) ) {
                                file_i = 1;
                                sql_s = "SELECT  "+ z_mt_n.db_n.cl_s + "RTRIM(ZZZZZZ_CHART_KEY1)"+ z_mt_n.db_n.c_s + "CASE ZZZZZZ_CHART_KEY1 WHEN ' ' THEN '' ELSE '.' END"+ z_mt_n.db_n.c_s + "RTRIM(ZZZZZZ_CHART_KEY2)"+ z_mt_n.db_n.c_s + "CASE ZZZZZZ_CHART_KEY3 WHEN ' ' THEN '' ELSE '.' END"+ z_mt_n.db_n.c_s + "RTRIM(ZZZZZZ_CHART_KEY3)"+ z_mt_n.db_n.c_s + "'='"+ z_mt_n.db_n.c_s + "RTRIM(ZZZZZZ_CHART_CUSTOM_PROPERTIES)"+ z_mt_n.db_n.c_s+ "CASE ZZZZZZ_CHART_CUSTOM_PROPERTIES WHEN ' ' THEN '' ELSE '=' END"+  z_mt_n.db_n.c_s+ "RTRIM(ZZZZZZ_CHART_DATA1)"+  z_mt_n.db_n.c_s+ "CASE ZZZZZZ_CHART_DATA2 WHEN ' ' THEN '' ELSE ',' END"+  z_mt_n.db_n.c_s+ "RTRIM(ZZZZZZ_CHART_DATA2)"+  z_mt_n.db_n.c_s+ "CASE ZZZZZZ_CHART_DATA3 WHEN ' ' THEN '' ELSE ',' END"+  z_mt_n.db_n.c_s+ "RTRIM(ZZZZZZ_CHART_DATA3)"+  z_mt_n.db_n.c_s+ "CASE ZZZZZZ_CHART_DATA4 WHEN ' ' THEN '' ELSE ',' END"+  z_mt_n.db_n.c_s+ "RTRIM(ZZZZZZ_CHART_DATA4)"+  z_mt_n.db_n.cr_s+ " FROM "+ table_prefix_s +"ZZ_CHART_TABLE"+
                                " WHERE ZZZZZZ_CHART='"+split_sx[0]+"' AND Z_CANCEL=' '  ORDER BY ZZZZZZ_CHART_NO,ZZZZZZ_CHART_KEY1,CASE ZZZZZZ_CHART_KEY2 WHEN 'CHART_TYPE' THEN 1 ELSE 2 END,ZZZZZZ_CHART_KEY2,ZZZZZZ_CHART_KEY3";
                            }
                            else {
                                file_i = 2;
                                sql_s = "SELECT ZZZZZZ_PRINT_DATA FROM "+ table_prefix_s +"ZZ_PRINT_TABLE WHERE ZZZZZZ_PRINT='"+ split_sx[0] +"' AND Z_CANCEL=' ' ORDER BY ZZZZZZ_SEQ";
                            }
                            // file_i++ uses the current number in the name and then moves on, so
                            // ICHART continues at 2 and IPRINT at 3.
                            ret = z_mt_n.sql_n.sql(  z_mt_n.sql_n.sql_a, "FILE", z_n.real_test_s, usr_s, "", sql_s, z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s + cmd2_s + opt2_s + (file_i++) + ".TXT", "OT","" );
                            if( ret != 0 ) {
                                step = STEP_ERROR_SKIP;
                                continue;
                            }
                            if( z_n.db_record_cnt == 0 ) {
                                z_n.err_s = cmd2_s + "{"+split_sx[0]+"} zero count";
                                step = STEP_ERROR_SKIP;
                                continue;
                            }
                            if( z_n.equal_b( cmd2_s, "ICHART" ) ) {
                                i = 0;
                                int begin_i = 0;
                                int in_quote_i = 0;
                                // Sample data is five copies of one five-row SELECT, each ended by
                                // ';', giving five data files.
                                if( valid_b ) {
                                    string dual_s = z_n.replace_s( z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s( z_n.real_test_s, 0, 1 ) );
                                    sql_s = "SELECT            1,1,2,3,4 " + dual_s +
                                            " UNION ALL SELECT 2,4,3,2,1 " + dual_s +
                                            " UNION ALL SELECT 3,5,1,9,9 " + dual_s +
                                            " UNION ALL SELECT 4,9,1,9,1 " + dual_s +
                                            " UNION ALL SELECT 5,2,8,2,8 " + dual_s + ";";
                                    sql_s = sql_s + sql_s + sql_s + sql_s + sql_s;
                                }
                                else {
                                    sql_s = opt3_s;
                                }
                                // The text is split at semicolons outside single quotes, and each
                                // non-blank statement goes to the next numbered file; the first
                                // failure stops the command.
                                while ( i < z_n.length( sql_s ) ) {
                                    for( ; i < z_n.length( sql_s ); i++ ) {
                                        if( z_n.get_c( sql_s, i ) == '\'' ) {
                                            in_quote_i = in_quote_i == 0 ? 1 : 0;
                                        }
                                        else
                                        if( in_quote_i == 0 && z_n.get_c( sql_s, i ) == ';' ) {
                                            break;
                                        }
                                    }
                                    if( ! z_n.equal_b( z_n.trim_s( z_n.substring_s( sql_s, begin_i, i - begin_i - 1 ) ), "" ) ) {
                                        if( z_mt_n.sql_n.sql( z_mt_n.sql_n.sql_a, "FILE", z_n.real_test_s, usr_s, "", z_n.substring_s( sql_s, begin_i, i - begin_i ), z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s + cmd2_s + opt2_s + (file_i++) + ".TXT", "OT", "" ) != 0 ) {
                                            step = STEP_ERROR_SKIP;
                                            break;
                                        }
                                    }
                                    i++;
                                    begin_i = i;
                                }
                                if( STEP_ERROR_SKIP == step ) {
                                    continue;
                                }
                            }
                            else {
                                // IPRINT writes its data query from operand 3 to file 1, required
                                // unless sample data was asked for; file_i becomes 3 so files 1
                                // and 2 are listed.
                                file_i = 3;
                                if( ! valid_b ) {
                                    if( z_n.equal_b( opt3_s,"" ) ) {
                                        z_n.err_s = "sql is null";
                                        step = STEP_ERROR_SKIP;
                                        continue;
                                    }
                                    if( z_mt_n.sql_n.sql(  z_mt_n.sql_n.sql_a, "FILE", z_n.real_test_s, usr_s, "", opt3_s, z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s + cmd2_s + opt2_s + "1.TXT", "OT","" ) != 0 ) {
                                        step = STEP_ERROR_SKIP;
                                        continue;
                                    }
                                }
                            }
                        }
                        // Lists files 1 to file_i-1 separated by spaces; VERSION, SETTING and HELP
                        // leave file_i at 0 and list none.
                        for( i = 1; i < file_i; i++ ) {
                            files_s = files_s + z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s + cmd2_s + opt2_s + i + ".TXT ";
                        }
                        // The program is cmd2_s plus os_c and FRAMEWORK_C with .EXE from the bin
                        // path; when os_c is U it is started through a separate launcher with the
                        // program path as its first argument. sw_version_b is the third process
                        // argument.
                        ret = z_n.process( z_n.os_c != 'U' ? z_n.get_bin_path_s() + cmd2_s + z_n.os_c + z_n.FRAMEWORK_C +".EXE" : "mono",
                                               ( z_n.os_c != 'U' ? "" : z_n.get_bin_path_s() + cmd2_s + z_n.os_c + z_n.FRAMEWORK_C + ".EXE " ) + exe_s + " " + files_s, sw_version_b );
                        step = STEP_RESULT;
                        continue;
                    }
                case "SEND":
                    {
                        if( z_mt_n.program_c == 'F' ) {
                            step = STEP_JOB_ERROR;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // Operand 1 must be a number from 1 to 99, formatted by to_string_s(i, 2)
                        // before operands 2 and 3 are sent. Every send is followed by a 500 ms
                        // pause, with another 500 ms after a failure.
                        i = z_n.to_int( opt1_s, '-', 0, 0 );
                        if( ! z_n.return_b ) {
                            z_n.err_s = cmd_s_n.s + "{" + opt1_s + "} not numeic";
                            step = STEP_ERROR_SKIP;
                            continue;
                        }
                        if( 1 > i || 99 < i ) {
                            z_n.err_s = cmd_s_n.s + "{" + opt1_s + "} Number";
                            step = STEP_ERROR_SKIP;
                            continue;
                        }
                        if( z_mt_n.socket_n.send( z_n.to_string_s( i, 2 ), opt2_s, opt3_s, z_n ) != 0 ) {
                            z_n.sleep_v( 500 );
                            ret = 5;
                        }
                        z_n.sleep_v( 500 );
                        step = STEP_RESULT;
                        continue;
                    }
                case "SPLIT_CHAR":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // Splits operand 2 at any character of operand 3, a space by default,
                        // outside single quotes, storing pieces in items named operand 1 plus 1, 2
                        // and so on; split_count ends as the number stored.
                        z_n.split_count = 0;
                        if( z_n.equal_b( opt3_s, "" ) ) {
                            opt3_s = " ";
                        }
                        if( z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_OPERAND1_NULL;
                            continue;
                        }
                        i = 0;
                        j = 0;
                        k = 0;
                        quote_i = 0;
                        for( ;; ) {
                            if( i >= z_n.length( opt2_s ) ) {
                                data4_n.s = "";
                            }
                            else {
                                for( ;; ) {
                                    if( i < z_n.length( opt2_s ) && z_n.get_c( opt2_s, i ) == '\'' ) {
                                        quote_i = quote_i == 0 ? 1 : 0;
                                    }
                                    // k is the index of the separator found and keeps its last
                                    // value once the end is reached, which the trailing-separator
                                    // check below relies on.
                                    if( i >= z_n.length( opt2_s ) || ( 0 == quote_i && -1 != ( k = z_n.index( opt3_s, z_n.get_c( opt2_s, i ) ) ) ) ) {
                                        if( i >= j ) {
                                            data4_n.s = z_n.substring_s( opt2_s, j, i - j );
                                        }
                                        j = i = i + 1;
                                        break;
                                    }
                                    i++;
                                }
                            }
                            // With the space separator empty pieces are dropped, so runs of spaces
                            // count once; with other separators every piece is stored, empty or
                            // not.
                            if( ! z_n.equal_b( opt3_s, " " ) || ! z_n.equal_b( data4_n.s, "" ) ) {
                                z_n.split_count++;
                                if( ! w_set_name_b( opt1_s + z_n.split_count ) || w_data_set_b( data4_n.s ) != 0 ) {
                                    ret = 5;
                                    step = STEP_RESULT;
                                    break;
                                }
                            }
                            // A text ending in a non-space separator adds an empty last item: A,B,
                            // with a comma gives A, B and an empty third item.
                            if( i >= z_n.length( opt2_s ) ) {
                                if( -1 != k && 0 < i && z_n.get_c( opt3_s, k ) != ' ' ) {
                                    z_n.split_count++;
                                    if( ! w_set_name_b( opt1_s + z_n.split_count ) ) {
                                        step = STEP_ERROR_SKIP;
                                        break;
                                    }
                                    if( w_data_set_b( "" ) != 0 ) {
                                        ret = 5;
                                        step = STEP_RESULT;
                                        break;
                                    }
                                }
                                step = STEP_RESULT;
                                break;
                            }
                        }
                        continue;
                    }
                case "SPLIT_FORM":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // Cuts operand 2 into pieces no longer than operand 3 (80 by default,
                        // resolved through set_data_b) both in characters and in form_length
                        // width, storing them like SPLIT_CHAR.
                        z_n.split_count = 0;
                        i = 0;
                        if( z_n.equal_b( opt3_s,"" ) ) {
                            opt3_s = "80";
                        }
                        if( ! set_data_b( data3_n, edit_n, opt3_s ) ) {
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        value_i = z_n.to_int( data3_n.s, '+', 0, 1 );
                        if( ! z_n.return_b ) {
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        if( z_n.equal_b( opt1_s,"" ) ) {
                            step = STEP_OPERAND1_NULL;
                            continue;
                        }
                        for( ;; ) {
                            k = 0;
                            m = j = i;
                            while( i < z_n.length( opt2_s ) ) {
                                // Surrogate pairs and following UNION-kind characters stay with
                                // their base character, so a piece never splits them.
                                k += z_n.form_length( z_n.get_c( opt2_s, m ) );
                                if( m < z_n.length( opt2_s ) && z_n.SURROGATE == z_n.kind_code( z_n.get_c( opt2_s, m ) ) ) {
                                    m++;
                                    m++;
                                }
                                else {
                                    m++;
                                    while ( m < z_n.length( opt2_s ) && z_n.UNION == z_n.kind_code( z_n.get_c( opt2_s, m ) ) ) {
                                        m++;
                                    }
                                }
                                // With width 2 and each character of ABCDE having form_length 1,
                                // the pieces are AB, CD and E.
                                if( m - j > value_i || k > value_i ) {
                                    break;
                                }
                                i = m;
                            }
                            // A character wider than the limit gives an empty piece, which is an
                            // error unless the whole text is empty; an empty text stores one empty
                            // item.
                            if( i == j ) {
                                if( z_n.length( opt2_s ) != 0 ) {
                                    z_n.err_s = "length==0 found";
                                    ret = 5;
                                    step = STEP_RESULT;
                                    break;
                                }
                                data4_n.s = "";
                            }
                            else {
                                data4_n.s = z_n.substring_s( opt2_s, j, i - j );
                            }
                            z_n.split_count++;
                            if( ! w_set_name_b( opt1_s + z_n.split_count ) || w_data_set_b( data4_n.s ) != 0 ) {
                                ret = 5;
                                step = STEP_RESULT;
                                break;
                            }
                            if( i >= z_n.length( opt2_s ) ) {
                                step = STEP_RESULT;
                                break;
                            }
                        }
                        continue;
                    }
                case "WRITE1_OPEN":
                case "WRITE2_OPEN":
                    {
                        if( z_n.equal_b( cmd2_s, "WRITE1_OPEN" ) ) {
                            file_no = 0;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // T programs may not use file names containing FILE_CX characters. Operand
                        // 2 is the mode, empty, ADD or OT, and operand 3 also goes to open_b.
                        if( z_mt_n.program_c == 'T' && -1 != z_n.index_any( opt1_s, FILE_CX ) ) {
                            z_n.err_s = "File name ("+new string( FILE_CX )+") found";
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        if( ! z_n.equal_b( opt2_s,"","ADD","OT" ) ) {
                            z_n.err_s = "(NULL) or ADD or OT";
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        if( z_mt_n.program_n.write_nx[file_no].open_b( z_mt_n.get_tmp_file_s( opt1_s ), opt2_s, opt3_s ) ) {
                            ret = 0;
                        }
                        else {
                            ret = 5;
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                }

                // Reads operand 4 for commands not yet handled.
                if( ! prog_edit2_b() && CONTINUE_NORMAL == line_ei ) {
                    step = STEP_ERROR;
                    continue;
                }
                opt4_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[ 4 ] = prog_edit_org_s_n.s;
                switch( cmd2_s ) {
                default :
                    break;
                case "CREATE_INDEX":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        opt1_s = z_n.trim_s( opt1_s );
                        if( -1 != z_n.index( opt1_s, ' ') || z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_TABLE_SPACE;
                            continue;
                        }
                        // The table is defined before create_index receives operands 2 to 4.
                        z_mt_n.sql_n.define_table_b( opt1_s, usr_s );
                        ret = z_mt_n.sql_n.create_index( opt1_s, opt2_s, opt3_s, opt4_s, usr_s );
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                // Operand 4 is the query, written to a file under the temporary path named from
                // job, hour, minute and operand 1; operand 2 is the mode and operand 3 is passed
                // on. Row and column counts are kept.
                case "SQL_FILE":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( ! z_n.equal_b( opt2_s,"","ADD","OT" ) ) {
                            z_n.err_s = "(NULL) or ADD or OT";
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
                        z_mt_n.program_n.sql_limit_org = 0;
                        ret = z_mt_n.sql_n.sql(  z_mt_n.sql_n.sql_a, "FILE", z_n.real_test_s, usr_s, "", opt4_s, z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_n.hh_s + z_n.mm_s + opt1_s, opt2_s, opt3_s);
                        z_mt_n.program_n.file_record_cnt = z_n.db_record_cnt;
                        z_mt_n.program_n.file_column_cnt = z_n.db_column_cnt;
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                // Same as SQL_FILE, but operand 1 is the file path as written and the kind is
                // FILE2; not for M or T programs.
                case "SQL_FILE2":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( z_mt_n.program_c == 'T' ) {
                            step = STEP_JOB_ERROR;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( ! z_n.equal_b( opt2_s,"","ADD","OT" ) ) {
                            z_n.err_s = "(NULL) or ADD or OT";
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
                        z_mt_n.program_n.sql_limit_org = 0;
                        ret = z_mt_n.sql_n.sql(  z_mt_n.sql_n.sql_a, "FILE2", z_n.real_test_s, usr_s, "", opt4_s, opt1_s, opt2_s, opt3_s );
                        z_mt_n.program_n.file_record_cnt = z_n.db_record_cnt;
                        z_mt_n.program_n.file_column_cnt = z_n.db_column_cnt;
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                // Operand 4 must be empty, LNK or L, operand 3 is required and the table must be a
                // single word; cmd2_s tells grant_permission which of the two to do.
                case "REVOKE_PERMISSION": ;
                case "GRANT_PERMISSION":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( ! z_n.equal_b( opt4_s,"","LNK","L" ) ) {
                            z_n.err_s = cmd_s_n.s + "{}{}{}{"+opt4_s+"}";
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        if( z_n.equal_b( opt3_s, "" ) ) {
                            step = STEP_OPERAND3_NULL;
                            continue;
                        }
                        opt1_s = z_n.trim_s(  opt1_s );
                        if( -1 != z_n.index( opt1_s , ' ') || z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_TABLE_SPACE;
                            continue;
                        }
                        z_mt_n.sql_n.define_table_b(  opt1_s, usr_s );
                        ret = z_mt_n.sql_n.grant_permission( cmd2_s, opt1_s, opt2_s, opt3_s, opt4_s, usr_s );
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                // Loads a delimited file into a table: operand 1 the table, operand 2 the comma
                // list of columns matched by position to each line's fields, operand 3 the file
                // and operand 4 the read option. An empty list entry skips that field, so A,,B
                // loads fields 1 and 3.
                case "INSERT_FILE":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        opt1_s = z_n.trim_s(  opt1_s );
                        if( -1 != z_n.index( opt1_s, ' ') || z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_TABLE_SPACE;
                            continue;
                        }
                        if( z_n.equal_b( opt2_s, "") ) {
                            step = STEP_OPERAND2_NULL;
                            continue;
                        }
                        if( z_n.equal_b( opt3_s, "" ) ) {
                            step = STEP_OPERAND3_NULL;
                            continue;
                        }

                        splits_sx = z_n.split_sx( opt2_s, ',' );
                        names_s = "";
                        values_s = "";
                        z_n.clear_v( format_a );
                        if( ( ret = z_mt_n.sql_n.get_table( opt1_s, 0, usr_s ) ) != 0 ) {
                            step = STEP_SQL_RESULT;
                            continue;
                        }
                        found_i = 0;
                        bool sw_missing_b = false;
                        // table_a holds pairs of column name and type from get_table; each listed
                        // column is looked up and its type code stored in format_a. One unknown
                        // column fails the command.
                        for( int column_no = 0; column_no < z_n.count( splits_sx ) && ! sw_missing_b; column_no++ ) {
                            string column_s = z_n.dot_string_s( splits_sx[column_no] );
                            if( z_n.equal_b( column_s, "" ) ) {
                                z_n.add_v( format_a, " " );
                                continue;
                            }
                            for( i = 0; ; i += 2 ) {
                                if( z_n.count( z_mt_n.sql_n.table_a ) <= i ) {
                                    z_n.err_s = cmd_s_n.s+"{} Table data name ("+column_s+") not found";
                                    ret = 5;
                                    sw_missing_b = true;
                                    break;
                                }
                                if( z_n.equal_b( column_s,  (string)z_n.get_n( z_mt_n.sql_n.table_a, i ) ) ) {
                                    z_n.add_v( format_a, z_n.type_s( (string)z_n.get_n( z_mt_n.sql_n.table_a, i + 1 ) ) );
                                    names_s += ( !z_n.equal_b( names_s, "" ) ? "," : "" ) + column_s;
                                    found_i = 1;
                                    break;
                                }
                            }
                        }
                        if( sw_missing_b ) {
                            step = STEP_RESULT;
                            continue;
                        }
                        // A list made only of empty entries names no column and is rejected.
                        if( found_i == 0 ) {
                            z_n.err_s = cmd_s_n.s+"{.}{} DATA NAME IS NULL";
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        // Audit columns present in the table get the same values in every row: the
                        // current time for Z_ADD, and person, computer and job (a space when
                        // empty) for the others.
                        for( i = 0; i < z_n.count( z_mt_n.sql_n.table_a ); i += 2 ) {
                            string table_name_s = (string)z_n.get_n( z_mt_n.sql_n.table_a, i );
                            if( z_n.equal_b( table_name_s, "Z_ADD" ) ) {
                                names_s += ( !z_n.equal_b( names_s, "" ) ? "," : "" ) + table_name_s;
                                values_s += "," + z_mt_n.db_n.now17_s;
                            }
                            else
                            if( z_n.equal_b( table_name_s, "Z_ADD_PERSON" ) ) {
                                names_s += ( !z_n.equal_b( names_s, "" ) ? "," : "" ) + table_name_s;
                                values_s += ",'" + ( !z_n.equal_b( z_n.person_s, "" ) ? z_n.person_s : " " ) + "'";
                            }
                            else
                            if( z_n.equal_b( table_name_s, "Z_LAST_COMPUTER" ) ) {
                                names_s += ( !z_n.equal_b( names_s, "" ) ? "," : "" ) + table_name_s;
                                values_s += ",'" + ( !z_n.equal_b( z_n.computer_s, "" ) ? z_n.computer_s : " " ) + "'";
                            }
                            else
                            if( z_n.equal_b( table_name_s, "Z_LAST_JOB" ) ) {
                                names_s += ( !z_n.equal_b( names_s, "" ) ? "," : "" ) + table_name_s;
                                values_s += ",'" + ( !z_n.equal_b( z_n.job_s, "" ) ? z_n.job_s : " " ) + "'";
                            }
                        }
                        z_n.clear_v( z_mt_n.sql_n.table_a );
                        if( ! read_n.open_b( z_mt_n.get_tmp_file_s( opt3_s ), opt4_s ) ) {
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        union_s = "";
                        select_s = "SELECT ";
                        int read_i;
                        m = 0;
                        // Rows become SELECT ... UNION ALL SELECT ... and are inserted in batches.
                        // read() runs first in the test, so 63 collected rows, or one when db_c is
                        // F, are sent before the row just read is added; end of file sends what is
                        // left and stops.
                        for( ;; ) {
                            if( ( read_i = read_n.read() ) != 0 || m == 63 ||
                                    ( z_n.db_c == 'F' && m == 1 ) ) {
                                if( ! z_n.equal_b( union_s, "" ) &&
                                    ( ret = z_mt_n.sql_n.sql_usr( "INSERT INTO " + opt1_s + "(" + names_s + ")" + z_n.new_line_s() + union_s, usr_s ) ) != 0 ) {
                                    read_n.close_v();
                                    ret = 5;
                                    step = STEP_RESULT;
                                    break;
                                }
                                if( read_i != 0 ) {
                                    break;
                                }
                                select_s = "SELECT ";
                                union_s = "";
                                m = 0;
                            }
                            z_n.csv_in_v( csv_a, read_n.data_s, opt3_s );
                            for( i = 0; i < z_n.count( format_a ); i++ ) {
                                // Fields of empty list entries are skipped, keeping values aligned
                                // with names_s.
                                if( z_n.equal_b( z_n.dot_string_s( splits_sx[i] ), "" ) ) continue;
                                string value_s = z_n.count( csv_a ) > i ? (string)z_n.get_n( csv_a, i ) : "";
                                // Format space is quoted with sql_char_s, / with sql_nchar_s, E is
                                // edited as a date-time and then quoted, and other types go in
                                // unquoted with an empty field becoming 0.
                                switch( (string)z_n.get_n( format_a, i ) ) {
                                case " ":
                                    value_s = z_mt_n.sql_char_s( value_s );
                                    break;
                                case "/":
                                    value_s = z_mt_n.sql_nchar_s( value_s );
                                    break;
                                case "E":
                                    value_s = z_mt_n.sql_char_s( z_n.date_time_edit_s( value_s, 2 ) );
                                    break;
                                default:
                                    if( z_n.equal_b( value_s, "" ) ) {
                                        value_s = "0";
                                    }
                                    break;
                                }
                                union_s += select_s + value_s;
                                select_s = ",";
                            }
                            // Each row ends with the audit values and the from-dual text, whose *
                            // becomes the system plus the first letter of real_test_s.
                            union_s += values_s + " " + z_n.replace_s( z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s( z_n.real_test_s, 0, 1 ) );
                            select_s = z_n.new_line_s() + "UNION ALL SELECT ";
                            m++;
                        }
                        z_n.clear_v( format_a );
                        z_n.clear_v( z_mt_n.sql_n.sql_a );
                        read_n.close_v();
                        step = STEP_RESULT;
                        continue;
                    }
                // Operand 4 is a mode of up to three characters: a digit 0 to 3 followed by flags
                // E (not with 0), P (only with 1 or 3) and N. Operand 3 is optional except for
                // mode 3; operands 2 and 3 are split into key_sx and data_sx before program runs.
                case "PROGRAM": ;
                case "PROGRAM2":
                    {
                        if( z_mt_n.program_c == 'M' ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        sw_e_program_b = sw_p_program_b = sw_n_program_b = false;
                        opt1_s = z_n.trim_s(  opt1_s );
                        if( -1 != z_n.index( opt1_s, ' ' ) || z_n.equal_b( opt1_s,"") ) {
                            step = STEP_TABLE_SPACE;
                            continue;
                        }
                        if( z_n.equal_b( opt2_s,"" ) ) {
                            step = STEP_OPERAND2_NULL;
                            continue;
                        }
                        // key_sx and data_sx start as single empty entries, so a missing data list
                        // leaves one empty value.
                        key_sx = new string[1];
                        data_sx = new string[1];
                        key_sx[0] = "";
                        data_sx[0] = "";
                        if( z_n.equal_b( opt4_s,"" ) ) {
                            step = STEP_OPERAND4_NULL;
                            continue;
                        }
                        if( z_n.equal_b( opt3_s,"" ) ) {
                            sw_data_b = false;
                            if( z_n.get_c( opt4_s, 0 ) == '3' ) {
                                z_n.err_s = "OPERAND3 IS NULL [CHANGE]";
                                ret = 5;
                                step = STEP_RESULT;
                                continue;
                            }
                        }
                        else {
                            sw_data_b = true;
                        }
                        if( z_n.get_c( opt4_s, 0 ) != '0' && z_n.get_c( opt4_s, 0 ) != '1' &&
                        z_n.get_c( opt4_s, 0 ) != '2' && z_n.get_c( opt4_s, 0 ) != '3' ||
                        3 < z_n.length( opt4_s ) ) {
                            z_n.err_s = "OPERAND4 {"+opt4_s+"}error" ;
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        bool sw_operand_b = true;
                        for( i = 1; i < z_n.length( opt4_s ); i++ ) {
                            if( z_n.get_c( opt4_s, i ) == 'E' &&
                            z_n.get_c( opt4_s, 0 ) != '0' ) {
                                sw_e_program_b = true;
                            }
                            else
                            if( z_n.get_c( opt4_s, i ) == 'P' &&
                            z_n.equal_b( z_n.get_c( opt4_s, 0 ), '1', '3' ) ) {
                                sw_p_program_b = true;
                            }
                            else
                            if( z_n.get_c( opt4_s, i ) == 'N' ) {
                                sw_n_program_b = true;
                            }
                            else {
                                z_n.err_s = "OPERAND4 {"+z_n.get_c(  opt4_s, i)+"} error";
                                ret = 5;
                                step = STEP_RESULT;
                                sw_operand_b = false;
                                break;
                            }
                        }
                        if( ! sw_operand_b ) {
                            continue;
                        }

                        // split_data_sx signals failure through split_data_b.
                        key_sx = split_data_sx( key_a, opt2_s );
                        if( ! split_data_b ) {
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        if( sw_data_b ) {
                            data_sx = split_data_sx( data_a, opt3_s );
                            if( ! split_data_b ) {
                                ret = 5;
                                step = STEP_RESULT;
                                continue;
                            }
                        }
                        ret = program();
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                // Assembles a cursor block from the db_n template pieces: operand 1 holds
                // declarations separated by ';', operand 2 the cursor query, operand 3 the fetch
                // targets and operand 4 the loop body.
                case "SQL_CURSOR":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        // For db_c H the block is a procedure named _pmx_wp_s() plus __: an
                        // earlier copy is dropped first, ignoring one that does not exist, and
                        // after creation it is called and dropped again.
                        if( 'H' == z_n.db_c ) {
                            data3_n.s = "DROP PROCEDURE " + z_mt_n.program_n._pmx_wp_s() + "__";
                            ret = z_mt_n.sql_n.sql_usr( data3_n.s, usr_s );
                            if( 0 != ret ) {
                                if( z_n.equal_b( z_n.db_i_error_s, "NOT_EXIST" ) ) {
                                    z_n.db_error_s = "";
                                    z_n.db_i_error_s = "";
                                    ret = 0;
                                }
                                else {
                                    step = STEP_SQL_RESULT;
                                    continue;
                                }
                            }
                        }
                        data3_n.s =  z_mt_n.db_n.cursor_begin1_s
                        + ( !z_n.equal_b(  z_mt_n.db_n.cursor_begin2_s, "" ) ? z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_begin2_s : "" )
                        + ( !z_n.equal_b(  z_mt_n.db_n.cursor_begin3_s, "" ) ? z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_begin3_s : "" )
                        + z_mt_n.db_n.object_begin_s + z_mt_n.db_n.cursor_begin9_s;
                        // Declarations after the first are separated by o_declare_s.
                        string[] qs = z_n.split_sx( opt1_s, ';' );
                        for( i = 0; i < z_n.count( qs ); i++ ) {
                            data3_n.s +=
                            ( 0 != i ? z_mt_n.db_n.o_declare_s : "")
                            + z_n.new_line_s() + qs[ i ];
                        }
                        data3_n.s +=
                        z_mt_n.db_n.cursor_cursor_s + z_n.new_line_s() + opt2_s +
                        z_mt_n.db_n.cursor_start_s + z_mt_n.db_n.object_main_s +
                        z_mt_n.db_n.cursor_fetch_s + z_n.new_line_s() + opt3_s +
                        z_mt_n.db_n.cursor_loop_s + z_n.new_line_s() + opt4_s +
                        z_mt_n.db_n.cursor_stop_s + z_mt_n.db_n.cursor_end0_s + z_mt_n.db_n.object_end_s +
                        z_mt_n.db_n.cursor_end1_s +
                        ( !z_n.equal_b(  z_mt_n.db_n.cursor_end2_s, "" ) ? z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_end2_s : "" )
                        + ( !z_n.equal_b(  z_mt_n.db_n.cursor_end3_s, "" ) ? z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_end3_s : "" );
                        ret = z_mt_n.sql_n.sql_usr( data3_n.s, usr_s );
                        if(  z_n.db_c  == 'H' ) {
                            if( ret == 0 ) {
                                data3_n.s =  "CALL "+ z_mt_n.program_n._pmx_wp_s() +"__()";
                                ret = z_mt_n.sql_n.sql_usr( data3_n.s, usr_s );
                            }
                            string xs =  "";
                            string ys =  "";
                            int drop_ret;
                            // The create or call error is kept over the drop's; the drop result
                            // counts only when everything before it succeeded.
                            if( ret != 0 ) {
                                xs = z_n.db_error_s;
                                ys =  z_n.db_i_error_s;
                            }
                            data3_n.s =  "DROP PROCEDURE " + z_mt_n.program_n._pmx_wp_s() + "__";
                            drop_ret = z_mt_n.sql_n.sql_usr(  data3_n.s, usr_s );
                            if( ret != 0 ) {
                                z_n.db_error_s = xs;
                                z_n.db_i_error_s = ys;
                            }
                            else {
                                ret = drop_ret;
                            }
                        }
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                case "UPDATE":
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }

                        opt1_s = z_n.trim_s(  opt1_s );
                        if( -1 != z_n.index( opt1_s, ' ') || z_n.equal_b( opt1_s, "" ) ) {
                            step = STEP_TABLE_SPACE;
                            continue;
                        }
                        if( z_n.equal_b( opt2_s, "" ) ) {
                            step = STEP_OPERAND2_NULL;
                            continue;
                        }
                        if( z_n.equal_b( opt3_s, "" ) ) {
                            step = STEP_OPERAND3_NULL;
                            continue;
                        }
                        if( z_n.equal_b( opt4_s, "" ) ) {
                            step = STEP_OPERAND4_NULL;
                            continue;
                        }

                        string[] rt_as = z_n.split_sx( opt2_s ,',' );
                        ArrayList q_sa = z_n.split_comma_a( opt3_s );
                        string sa_s = " ";
                        if( z_n.count(  rt_as ) != z_n.count(  q_sa ) ) {
                            z_n.err_s = "name_count="+ z_n.count(  rt_as ) +",values_count="+ z_n.count(  q_sa );
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }

                        // With db_c O, names A,B and values X.A,X.B from X the text becomes UPDATE
                        // T O SET (A,B)=(SELECT X.A,X.B FROM X) WHERE EXISTS(SELECT X.A,X.B FROM
                        // X); a single name is written without parentheses.
                        data3_n.s = "UPDATE" +
                        ( z_n.db_c != 'M' ? " " + opt1_s : "" ) +
                        ( z_n.db_c != 'F' ? " O"  : "" ) + " SET " +
                        ( !z_n.equal_b( z_n.db_c, 'O', 'I', 'H' ) ? "" :
                        ( 1 != z_n.count( rt_as ) ? "(" : "" ) + opt2_s +
                        ( 1 != z_n.count( rt_as ) ? ")" : "" ) + "=(SELECT " + opt3_s + " FROM " + opt4_s + ")" );

                        if( z_n.equal_b( z_n.db_c, 'P', 'M' ) ) {
                            for( i = 0; i < z_n.count( rt_as ); i++ ) {
                                data3_n.s += sa_s + z_n.dot_string_s( rt_as[ i ] ) +
                                "=" + z_n.get_n( q_sa ,i );
                                sa_s = ",";
                            }
                            data3_n.s += " FROM ";
                            // M puts the target table with alias O into the FROM list instead of
                            // after UPDATE.
                            if( z_n.db_c == 'M' ) {
                                data3_n.s +=    opt1_s +" O,";
                            }
                            data3_n.s += opt4_s;
                        }
                        else
                        if( z_n.equal_b( z_n.db_c, 'L', 'D' ) ) {
                            for( i = 0; i < z_n.count( rt_as ); i++ ) {
                                data3_n.s += sa_s + z_n.dot_string_s( rt_as[ i ] ) +
                                "=(SELECT " + z_n.get_n( q_sa ,i ) + " FROM " +
                                opt4_s + ")";
                                sa_s = ",";
                            }
                        }
                        data3_n.s += ! z_n.equal_b( z_n.db_c, 'O', 'I', 'L', 'D', 'H' ) ? "" :
                        " WHERE EXISTS(SELECT " + opt3_s + " FROM " + opt4_s + ")";

                        ret = z_mt_n.sql_n.sql_usr( data3_n.s, usr_s );
                        // The affected-row count is kept for the script.
                        z_n.sql_count_123 = z_n.db_affected_cnt;
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                }

                // Reads operand 5 for commands not yet handled.
                if( ! prog_edit2_b() && CONTINUE_NORMAL == line_ei ) {
                    step = STEP_ERROR;
                    continue;
                }
                opt5_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[ 5 ] = prog_edit_org_s_n.s;
                // Stores the text built by link_set_b from operands 2 to 5 into the item named by
                // operand 1. An unknown name returns 9 at once through STEP_END, bypassing the
                // error epilogue.
                if( z_n.equal_b( cmd2_s, "LINK_SET" ) ) {
                    if( CONTINUE_NORMAL != line_ei ) {
                        step = STEP_NEXT;
                    }
                    else
                    if( ! w_set_name_b( opt1_s ) ) {
                        ret = 9;
                        step = STEP_END;
                    }
                    else {
                        w_data_n.data_s = z_mt_n.sql_n.link_set_b( opt2_s, opt3_s, opt4_s, opt5_s );
                        step = STEP_RESULT;
                    }
                    continue;
                }
                // *O*. in operand 5 becomes the prefix computed from operand 1 before the first
                // dispatch.
                if( z_n.starts_with_b( cmd2_s, "REPLACE" ) ) {
                    opt5_s = z_n.replace_s( opt5_s, "*O*.", z_mt_n.program_n.o_o_s );
                }
                // Reads operand 6, the last one any command takes.
                if( ! prog_edit2_b() && CONTINUE_NORMAL == line_ei ) {
                    step = STEP_ERROR;
                    continue;
                }
                opt6_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[ 6 ] = prog_edit_org_s_n.s;
                switch( cmd2_s ) {
                default :
                    break;
                // Every REPLACE variant runs replace_s; none is allowed in M programs.
                case "REPLACE_ALL2": ;
                case "REPLACE_PART" : ;
                case "REPLACE_PART2" : ;
                case "REPLACE_PART_ADD" : ;
                case "REPLACE_PART_ADD2" : ;
                case "REPLACE_PART_CHANGE" : ;
                case "REPLACE_PART_CHANGE2" : ;
                case "REPLACE_PART_CANCEL" : ;
                case "REPLACE_ALL" :
                    {
                        if( 'M' == z_mt_n.program_c ) {
                            step = STEP_NOT_USE;
                            continue;
                        }
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        ret = replace_s();
                        step = STEP_SQL_RESULT;
                        continue;
                    }
                // Sends mail through SmtpClient: operand 1 the server and operand 2 the port,
                // taken from the items ZZZZZZ_SMTP_SERVER and ZZZZZZ_SMTP_PORT in z_n.fix_a when
                // empty, operand 3 the recipients separated by ';', operand 4 the sender, operands
                // 5 and 6 subject and body.
                case "SMTP" :
                    {
                        if( CONTINUE_NORMAL != line_ei ) {
                            step = STEP_NEXT;
                            continue;
                        }
                        if( z_n.equal_b( opt3_s, "" ) ) {
                            step = STEP_OPERAND3_NULL;
                            continue;
                        }
                        if( z_n.equal_b( opt4_s, "" ) ) {
                            step = STEP_OPERAND4_NULL;
                            continue;
                        }

                        if( z_n.equal_b( opt1_s, "" ) ) {
                            z_mt_n.program_n.find_name_i = 0;
                            if( ! z_mt_n.program_n.find_name_b( "ZZZZZZ_SMTP_SERVER", z_n.fix_a ) ) {
                                z_n.err_s = "(@ZZZZZZ_SMTP_SERVER) not found";
                                ret = 5;
                                step = STEP_RESULT;
                                continue;
                            }
                            opt1_s = z_n.lower_s( z_mt_n.program_n.find_name_data_n.data_s );
                        }
                        opt1_s = z_n.lower_s( opt1_s );
                        int port_i = 0;
                        if( z_n.equal_b( opt2_s, "" ) ) {
                            z_mt_n.program_n.find_name_i = 0;
                            if( ! z_mt_n.program_n.find_name_b( "ZZZZZZ_SMTP_PORT", z_n.fix_a ) ) {
                                z_n.err_s = "(@ZZZZZZ_SMTP_PORT) not found";
                                ret = 5;
                                step = STEP_RESULT;
                                continue;
                            }
                            opt2_s = z_n.lower_s( z_mt_n.program_n.find_name_data_n.data_s );
                        }
                        port_i = z_n.to_int( opt2_s, '-', 0, 0 );
                        if( ! z_n.return_b ) {
                            z_n.err_s = "PORT NOT NUMERIC";
                            ret = 5;
                            step = STEP_RESULT;
                            continue;
                        }
                        opt3_s = z_n.lower_s( opt3_s );
                        opt4_s = z_n.lower_s( opt4_s );

                        // Outside REAL mode subject and body are marked with *(TEST)*.
                        if( !z_n.equal_b(  z_n.real_test_s, "REAL" ) ) {
                            opt5_s = "*(TEST)*" + opt5_s;
                            opt6_s = "*(TEST)*" + opt6_s;
                        }
                        i = 0;
                        // One message per recipient; pieces ended by ';' are trimmed and empty
                        // ones skipped. The first failure stops the loop with ret 5 and the
                        // exception message in err_s.
                        for( ;; ) {
                            j = z_n.index( opt3_s, ';', i );
                            data3_n.s = j != -1 ?
                                            z_n.trim_s( z_n.substring_s( opt3_s, i, j - i ) ) :
                                            z_n.substring_s( opt3_s, i );
                            try {
                                if( ! z_n.equal_b( data3_n.s, "" ) ) {
                                    System.Net.Mail.MailMessage mail = new System.Net.Mail.MailMessage( opt4_s, data3_n.s, opt5_s, opt6_s );
                                    System.Net.Mail.SmtpClient smt = new System.Net.Mail.SmtpClient( opt1_s, port_i );
                                    smt.Send( mail );
                                }
                            }
                            catch( Exception exc ) {
                                z_n.err_s = exc.Message;
                                ret = 5;
                                break;
                            }
                            i = j + 1;
                            if( j == -1 || z_n.length( opt3_s ) <= i ) {
                                break;
                            }
                        }
                        step = STEP_RESULT;
                        continue;
                    }
                }
                // No dispatch matched after all six operands, so the command name is unknown.
                z_n.err_s = "commnd (" + cmd_s_n.s + ")error";
                step = STEP_ERROR;
                continue;
            }
            else
            if( STEP_IF >= step ) {
                // The _NOT forms invert the result before the next command uses it; an IF on a
                // skipped line goes straight to STEP_NEXT and is not inverted.
                if( z_n.ends_with_b( cmd2_s, "_NOT" ) ) {
                    line_ei = ( SKIP_IF != line_ei ? SKIP_IF : CONTINUE_IF );
                }
                step = STEP_NEXT;
            }
            else
            if( STEP_SERVER >= step ) {
                // The file name must contain no space, and dot_dot_check_b must accept both name
                // and data before the socket client is called; an empty name becomes TMP.
                if( z_n.index( server_file_s, ' ' ) != -1 ) {
                    z_n.err_s = "Space found [" + server_file_s + "]";
                    ret = 5;
                    step = STEP_RESULT;
                }
                else
                if( ! z_n.dot_dot_check_b( server_file_s ) ) {
                    ret = 5;
                    step = STEP_RESULT;
                }
                else
                if( ! z_n.dot_dot_check_b( server_data_s ) ) {
                    ret = 5;
                    step = STEP_RESULT;
                }
                else {
                    if( z_n.equal_b( server_file_s, "" ) ) {
                        server_file_s = "TMP";
                    }
                    ret = z_mt_n.socket_n.client( cmd2_s, server_file_s, server_data_s, z_n, z_mt_n );
                    step = STEP_RESULT;
                }
            }
            else
            if( STEP_SQL_SET >= step ) {
                // Assigns one row: each listed name takes the next buffer value, names beyond the
                // column count get empty text, and an empty name consumes a value without storing
                // it. At the buffer's end SQL_SET and SQL_REPEAT go to STEP_RESULT when the
                // IF_ERROR control is off; everything else goes to STEP_NEXT.
                bool sw_set_end_b = false;
                column_i = 0;
                for( ;; ) {
                    if( z_n.count( sql_data_a ) <= z_mt_n.program_n.sql_cnt_ix[ sql_no ] ) {
                        if( z_mt_n.program_n.CONTROL_IX[ z_mt_n.program_n.C_IF_ERROR ] == 0 && z_n.equal_b( cmd2_s, "SQL_REPEAT", "SQL_SET" ) ) {
                            step = STEP_RESULT;
                        }
                        else {
                            step = STEP_NEXT;
                        }
                        sw_set_end_b = true;
                        break;
                    }
                    if( ! edit_word_b( data3_n, ",}" ) ) {
                        step = STEP_ERROR;
                        sw_set_end_b = true;
                        break;
                    }
                    if( ! z_n.equal_b( data3_n.s, "" ) ) {
                        if( z_n.equal_b( cmd2_s, "SQL_REPEAT" ) ) {
                            // SQL_REPEAT appends the row number, so A becomes A1, A2 and so on.
                            data3_n.s = data3_n.s + i;
                        }
                        if( ! w_set_name_b( data3_n.s ) ) {
                            step = STEP_ERROR;
                            sw_set_end_b = true;
                            break;
                        }
                    }
                    column_i++;
                    if( z_n.count( sql_data_a ) <= z_mt_n.program_n.sql_cnt_ix[ sql_no ] || column_i > z_mt_n.program_n.sql_column_cnt_ix[ sql_no ] ) {
                        data4_n.s = "";
                    }
                    else {
                        data4_n.s = (string)z_n.get_n( sql_data_a, z_mt_n.program_n.sql_cnt_ix[ sql_no ]++ );
                    }
                    if( ! z_n.equal_b( data3_n.s, "" ) && w_data_set_b( data4_n.s ) != 0 ) {
                        step = STEP_ERROR;
                        sw_set_end_b = true;
                        break;
                    }
                    if( edit_c != ',' ) {
                        break;
                    }
                }
                if( sw_set_end_b ) {
                    continue;
                }
                // With fewer names than columns the cursor skips the unread columns so the next
                // read starts at the next row: 2 names over 3 columns advance it by one more.
                if( column_i < z_mt_n.program_n.sql_column_cnt_ix[ sql_no ] ) {
                    z_mt_n.program_n.sql_cnt_ix[ sql_no ] += z_mt_n.program_n.sql_column_cnt_ix[ sql_no ] - column_i;
                }
                // SQL_REPEAT rereads its name list from the start for the next row, SQL_SET stops
                // after one row, and the NEXT commands skip the rest of the line after a row.
                if( z_n.equal_b( cmd2_s, "SQL_REPEAT" ) ) {
                    edit = 0;
                    i++;
                    step = STEP_SQL_SET;
                }
                else
                if( z_n.equal_b( cmd2_s, "SQL_SET" ) ) {
                    step = STEP_RESULT;
                }
                else {
                    step = STEP_SKIP;
                }
            }
            else {
                // Only STEP_SQL_RESULT traces the database error; then both it and STEP_RESULT
                // choose the next step from ret.
                if( STEP_SQL_RESULT >= step && ret != 0 ) {
                    z_mt_n.trace_v( 0, "db_error=" + z_n.db_error_s );
                }
                if( STEP_RESULT >= step ) {
                    // Success skips the rest of the line when sw_if_error is set without
                    // CONTINUE_, and goes on otherwise. 9 aborts. A failure under sw_if_error 1
                    // without CONTINUE_ lets the next command on the line run, and ends the
                    // section if the line ends there; other failures abort or error by the C_ERROR
                    // control.
                    if( ret == 0 ) {
                        step = sw_continue != 1 && sw_if_error != 0 ? STEP_SKIP : STEP_NEXT;
                    }
                    else
                    if( ret == 9 ) {
                        step = STEP_ABORT;
                    }
                    else
                    if( sw_if_error == 1 && sw_continue == 0 ) {
                        step = STEP_NEXT;
                        line_ei = IF_ERROR;
                    }
                    else
                    if( z_mt_n.program_n.CONTROL_IX[ z_mt_n.program_n.C_ERROR ] == 0 ) {
                        step = STEP_ABORT;
                    }
                    else {
                        step = STEP_ERROR2;
                    }
                }
                else
                if( STEP_OPERAND1_NULL >= step ) {
                    // Missing-operand messages are non-aborting errors.
                    z_n.err_s = " OPERAND1 IS NULL";
                    step = STEP_ERROR2;
                }
                else
                if( STEP_OPERAND2_NULL >= step ) {
                    z_n.err_s = " OPERAND2 IS NULL";
                    step = STEP_ERROR2;
                }
                else
                if( STEP_OPERAND3_NULL >= step ) {
                    z_n.err_s = " OPERAND3 IS NULL";
                    step = STEP_ERROR2;
                }
                else
                if( STEP_OPERAND4_NULL >= step ) {
                    z_n.err_s = " OPERAND4 IS NULL";
                    step = STEP_ERROR2;
                }
                else {
                    // Looks ahead from the current position: a '{' before the next ';' means
                    // another command follows on the line, and the error is passed over by moving
                    // on to it with ret at 0; otherwise it ends the section, as STEP_ERROR2 when
                    // the C_ERROR control is 1.
                    bool sw_brace_b = false;
                    ret = 0;
                    for( i = z_n.prog_n.i; z_n.length( z_n.prog_s_n.s ) > i; i++ ) {
                        if( z_n.get_c( z_n.prog_s_n.s, i ) == ';' ) {
                            break;
                        }
                        if( z_n.get_c( z_n.prog_s_n.s, i ) == '{' ) {
                            sw_brace_b = true;
                            break;
                        }
                    }
                    if( sw_brace_b ) {
                        step = STEP_NEXT;
                        continue;
                    }
                    if( z_mt_n.program_n.CONTROL_IX[ z_mt_n.program_n.C_ERROR ] == 1 ) {
                        step = STEP_ERROR2;
                    }
                    else {
                        step = STEP_ERROR;
                    }
                }
            }
        }

        // Epilogue cascade: each error step writes its message and lowers step to STEP_ERROR, so
        // every such error ends as an abort.
        if( STEP_SET_ERROR >= step ) {
            z_n.err_s = "(SET{"+ data2_n.s +"=...})error";
            step = STEP_ERROR;
        }
        // The message names the program kind: M, T or any other kind.
        if( STEP_JOB_ERROR >= step ) {
            if( z_mt_n.program_c == 'M' ) {
                z_n.err_s = "MENU JOB command ("+cmd_s_n.s+")error";
            }
            else
            if( z_mt_n.program_c == 'T' ) {
                z_n.err_s = "TIME JOB command ("+cmd_s_n.s+")error";
            }
            else {
                z_n.err_s = "FILE JOB command ("+cmd_s_n.s+")error";
            }
            step = STEP_ERROR;
        }
        if( STEP_COMMAND_ERROR >= step ) {
            z_n.err_s = "command("+cmd_s_n.s+") error";
            step = STEP_ERROR;
        }
        if( STEP_TABLE_SPACE >= step ) {
            z_n.err_s = "Table name space found [" + cmd_s_n.s + "{" + opt1_s + "}]";
            step = STEP_ERROR;
        }
        if( STEP_OBJECT_SPACE >= step ) {
            z_n.err_s = "Object name space found [" + cmd_s_n.s + "{" + opt1_s + "}]";
            step = STEP_ERROR;
        }
        if( STEP_NOT_USE >= step ) {
            z_n.err_s = "MENU NOT USE ("+cmd_s_n.s +"{})";
            step = STEP_ERROR;
        }
        // A script error carries no database message.
        if( STEP_ERROR >= step ) {
            z_n.db_error_s = "";
        }
        // Jumps over STEP_ERROR2 so sw_err stays SW_ABORT.
        if( STEP_ABORT >= step ) {
            z_mt_n.sw_err = z_n.SW_ABORT;
            step = STEP_ERROR_NAME;
        }
        if( STEP_ERROR2 >= step ) {
            z_mt_n.sw_err = z_n.SW_ERROR;
        }
        // Names the item whose section failed and, unless a database message is present or the run
        // is CGI, keeps the script text from the failing command on.
        if( STEP_ERROR_NAME >= step ) {
            z_n.err2_s = "[" + data_ni.name_s + "]";
            if( z_n.equal_b( z_n.db_error_s, "" ) && z_n.sw_cgi == 0 ) {
                z_n.err3_s = z_n.substring_s( z_n.prog_s_n.s, prog_cmd );
            }
        }
        // Error and ERROR-command paths return 1.
        if( STEP_RETURN >= step ) {
            ret = 1;
            step = STEP_END;
        }
        // A normal finish returns 0 with every error text cleared.
        if( STEP_EXIT >= step ) {
            ret = 0;
            z_n.err_s = "";
            z_n.db_error_s = "";
            z_n.db_i_error_s = "";
        }

        // Runs on every exit: a job permission from SET{_JOB_PERMISSION} and a real/test switch
        // from SET{_REAL_TEST} last only for this section.
        z_mt_n.program_n.job_permission_s = z_mt_n.program_n.job_permission_default_s;
        z_n.real_test_s = z_n.test_s;

        // A ? section clears receive_sw_s whatever the outcome.
        if( z_n.equal_b( kind_si, "?" )) {
            z_n.receive_sw_s = "";
        }

        return ret;
    }
}
