/*
 * Parses a line-oriented screen script into the form's data, set and work item lists, then lays
 * the screen out, all inside fetch_b. The script sits in z_n.program_a as triples of position,
 * sequence number and text; the cursor program_cnt steps through them by 3, while COPY= and the
 * REPEAT commands move it into other ranges and record where to come back. Control is a state
 * machine: mode holds one of the CMD_ constants, each stage runs only when mode is at or below its
 * constant, and a jump to L9 restarts the pass at L0 so the new mode picks the entry stage.
 * Parsing fills shared fields such as data_a, set_a, form_a, table_a, the permission strings and
 * the join lists. The end stage, reached when the selected program's lines are used up, turns them
 * into rows, columns and painted text. The method returns true once the screen, a later program or
 * the next step has been started, and false on failure, with the errors found here written to
 * z_n.err_s and z_n.err2_s.
 */
using System.Windows.Forms;

public partial class ii_program_l {

    //
    // FETCH_B
    //
    public bool fetch_b() {
        // The codes are ordered by stage. Each stage below is guarded by "CMD_X >= mode", so a
        // lower mode runs that stage and every later one it falls into, while a higher mode skips
        // it. Every code from CMD_ERR upward is an error and is caught by "CMD_ERR <= mode". Codes
        // 22 to 26 only choose the message text written at L10.
        const int CMD_FETCH       = 1;
        const int CMD_COMMENT     = 2;
        const int CMD_SWITCH      = 3;
        const int CMD_SWITCH_ON   = 4;
        const int CMD_SWITCH_OFF  = 5;
        const int CMD_COMMAND     = 6;
        const int CMD_BAD         = 7;
        const int CMD_DATA        = 8;
        const int CMD_MARK        = 9;
        const int CMD_CHECK       = 10;
        const int CMD_SECTION     = 11;
        const int CMD_SECTION_END = 12;
        const int CMD_TITLE       = 13;
        const int CMD_NEXT        = 14;
        const int CMD_COPY_END    = 15;
        const int CMD_REPEAT      = 16;
        const int CMD_REPEAT0     = 17;
        const int CMD_REPEAT2     = 18;
        const int CMD_END         = 19;
        const int CMD_BEGIN2      = 20;
        const int CMD_ERR         = 21;
        const int CMD_ERR_NAME    = 22;
        const int CMD_ERR_TYPE1   = 23;
        const int CMD_ERR_TYPE2   = 24;
        const int CMD_ERR_MARK    = 25;
        const int CMD_ERR_FILLER  = 26;

        // Holds the dotted form of the current item name. It is reused for the default title and
        // the key and data name lists, and, in the end stage, as the buffer for SET labels.
        string  name_s     = "";
        ii_zz_l w_name_n   = new ii_zz_l();
        ii_zz_l swk_n      = new ii_zz_l();
        // Tracks "|" chains of switch prefixes on one line: 0 means nothing is pending, 1 that the
        // switches before a "|" were off, and 2 that one of them was on. It is cleared for each
        // fetched line.
        int     sw_rep_mes = 0;
        // These two characters end a "%NAME" switch name and give the wanted state.
        char[]  split      = { '+', '-' };
        string  pos_s      = "";
        string  boolean_s  = "";
        int     ix         = 0;
        int     ix2        = 0;

        // initial
        z_n.prog_save_s = "";
        sw_data     = SW_NON;
        sw_comment  = 0;
        sw_comment2 = 0;

        column        = 0;
        line          = begin_line;
        name_start    = 0;
        name2_start   = 0;
        repeat_start  = 0;
        repeat_max    = 0;
        repeat_cnt    = 0;
        repeat2_start = 0;
        repeat2_max   = 0;
        repeat2_cnt   = 0;
        repeat0_start = 0;
        repeat0_max   = 0;
        repeat0_cnt   = 0;

        program_cnt   = 0;

        // -1 marks an index that has not been set yet; the end stage tests data_input_end_cnt and
        // set_input_end_cnt against -1 before using them.
        keyboard_start_cnt = -1;
        keyboard_cnt       = -1;

        now_cnt          = 0;
        sw_program_next  = 0;

        set_input_start    = 0;
        data_input_end_cnt = -1;
        set_input_end_cnt  = -1;
        data_key_cnt       = -1;
        set_input_start    = 0;
        click_set_top      = -1;
        click_set_bottom   = -1;
        click_data_top     = -1;
        click_data_bottom  = -1;

        sw_x_scroll        = 0;
        line_start         = 4;
        line_occurs        = 0;
        line_offset        = 1;
        column_max         = 0;
        column_occurs      = 0;
        form_column_offset = 0;
        column_offset      = 0;
        scroll_cnt_start   = 0;
        scroll_x_line_top  = z_n.max_value();
        scroll_y_line_top  = z_n.max_value();

        record_max   = sw_y_scroll = 0;
        record_cnt   = record_start_cnt = 1;

        sw_set_input_b     = false;
        sw_set_key_input_b = false;

        page_now     = 0;
        page_max     = 0;
        line_now     = 1;
        // The line and column limits start at the global Y_MAX and X_MAX. form_high_v and
        // form_width_v are called later when the form exceeds them.
        line_max     = form_y_max = z_n.Y_MAX;

        column_max   = form_right_max = form_x_max = scroll_cnt_max = z_n.X_MAX;

        program_s          = "";
        w_data_dummy_s_n.s = "";
        wmi_s              = "";
        code39_s           = "";
        digit11_s          = "";
        jan_s              = "";
        full_size_s        = "";
        page_s             = "";

        // In this method, z_n.sw_program changes from -1 only when fewer PROGRAM= lines exist than
        // entries in program_list_n.a.
        z_n.sw_program     = -1;

        int     ix1        = 0;
        int     ix3        = 0;
        int     cmd_switch = 0;
        string  swk_s      = "";
        string  mark_s     = "";
        int     pos        = 0;
        int     sw1_pos    = 0;
        // len is the 1-based column cursor and len2 the row cursor used to lay out SET items; SET
        // rows start at row 4.
        int     len        = 1;
        int     len2       = 4;
        // sw_mark1 to sw_mark4 record whether CHECK=, CHECK2=, MESSAGE= and TITLE= have been seen
        // since the last reset. The first such line replaces the text taken from the item's
        // braces, and later lines append to it.
        int     sw_mark1   = 0;
        int     sw_mark2   = 0;
        int     sw_mark3   = 0;
        int     sw_mark4   = 0;
        sw_resize_b  = false;

        sw_form           = 0;
        sw_caret_keep     = 0;
        // Stays -1 until a FORM0= line, or the first form line that holds a placeholder, marks
        // where the repeated per-record part of the form begins.
        form_occurs_start = -1;

        // data_start is the first data_a index that is displayed; INPUT programs reset it to 0 so
        // that data_a[0] is shown too. set_start turns to 1 at the first input SET item.
        data_start   = 1;
        set_start    = 0;

        // Programs of kind M and T need no PROGRAM= line: program_no starts at 1 and program_s at
        // "NOT", so commands are accepted from the first line on.
        if (z_n.equal_b(z_mt_n.program_c, 'M', 'T')) {
            program_no = 1;
            program_s  = "NOT";
        } else {
            program_no = 0;
        }
        // A T job goes straight into the BEGIN section with the menu permission, because DATA=,
        // SET=, PROGRAM= and the form commands are refused for it.
        if (z_mt_n.program_c == 'T') {
            job_permission_default_s = job_permission_s = sql_permission_s = z_n.menu_permission_s;
            sw_data        = SW_ETC;
            section_data_n = w_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
            program_s      = "NOT";
        }
        // mode 0 is below every stage code, so the first pass runs every stage from the fetch
        // stage on.
        int mode = 0;
// Each pass starts here. The guards below let the current mode choose the first stage to run, and
// a stage hands on by changing mode and then either falling through or jumping to L9.
L0:
        if (CMD_FETCH >= mode) {
            sw_rep_mes = 0;
            // The script is used up only when no COPY range is open and the cursor has reached
            // program_a_max. A pending join is finished first. The line buffers are cleared so
            // that an error raised later shows no stale location, and the end stage takes over.
            if (z_n.count(copy_end_a) == 0 && program_cnt >= z_n.program_a_max) {
                if (!z_n.equal_b(join_cmd_s, "")) {
                    join_after_v();
                }
                z_n.prog_s_n.s = seq_s = pos_s = "";
                mode = CMD_END;
                goto L9;
            }

            // Slots between the stored entries and program_a_max are not read; the NEXT path steps
            // the cursor over them.
            if (program_cnt >= z_n.count(z_n.program_a)) {
                mode = CMD_NEXT;
                goto L9;
            }

            // Each script entry takes three slots: position, sequence number and text. The text
            // becomes the current line, and its read position is reset to 0 below.
            pos_s          = (string)z_n.get_n(z_n.program_a, program_cnt);
            seq_s          = z_n.trim_s((string)z_n.get_n(z_n.program_a, program_cnt + 1));
            z_n.prog_s_n.s = z_n.trim_s((string)z_n.get_n(z_n.program_a, program_cnt + 2));
            // Loop counters are pasted into the text before parsing. $$, $- and $+ become the
            // REPEAT0 count (or the REPEAT2 count when REPEAT0 is 0) and that count minus or plus
            // one. ##, #- and #+ do the same for the REPEAT count, so with repeat_cnt 3 the text
            // "A#-" becomes "A2". A count of 0 leaves its markers as they are.
            if (repeat0_cnt != 0) {
                z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.prog_s_n.s,"$$",""+repeat0_cnt),"$-",""+(repeat0_cnt-1)),"$+",""+(repeat0_cnt+1));
            } else if (repeat2_cnt != 0) {
                z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.prog_s_n.s,"$$",""+repeat2_cnt),"$-",""+(repeat2_cnt-1)),"$+",""+(repeat2_cnt+1));
            }
            if (repeat_cnt != 0) {
                z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.prog_s_n.s,"##",""+repeat_cnt),"#-",""+(repeat_cnt-1)),"#+",""+(repeat_cnt+1));
            }
            // ~~, ~+ and ~- insert the menu permission, the permission followed by z_n.part_s, and
            // z_n.part_s alone.
            z_n.prog_s_n.s = z_n.replace_s(z_n.prog_s_n.s,"~~",z_n.menu_permission_s);
            z_n.prog_s_n.s = z_n.replace_s(z_n.prog_s_n.s,"~+",z_n.menu_permission_s+z_n.part_s);
            z_n.prog_s_n.s = z_n.replace_s(z_n.prog_s_n.s,"~-",z_n.part_s);
            z_n.prog_n.i = 0;
        }

        if (CMD_COMMENT >= mode) {
            // Comment markers are handled before switches. COMMENT_END closes both kinds of block
            // and COMMENT2_END only the second, so a COMMENT2 block can sit inside a COMMENT
            // block.
            if (z_n.prog_left_b( "*"             )) { mode = CMD_NEXT; goto L9; }
            if (z_n.prog_left_b( "COMMENT_BEGIN" )) { sw_comment = 1; mode = CMD_NEXT; goto L9; }
            if (z_n.prog_left_b( "COMMENT2_BEGIN")) { sw_comment2= 1; mode = CMD_NEXT; goto L9; }
            if (z_n.prog_left_b( "COMMENT_END"   )) { sw_comment = 0; sw_comment2 = 0; mode = CMD_NEXT; goto L9; }
            if (z_n.prog_left_b( "COMMENT2_END"  )) { sw_comment2= 0; mode = CMD_NEXT; goto L9; }
            // Inside a comment block the line still goes through the switch stage. A marker with a
            // switch prefix can therefore close the block only when its switches are on; every
            // other line is dropped at the comment check there.
            if (sw_comment == 1 || sw_comment2 == 1) { mode = CMD_SWITCH; goto L9; }
            // A line that starts with "=" continues the current section. Its text after "=" is
            // added as a new line of section2_s, and in a BEGIN_END section it is also added to
            // the END section. It needs a selected program and a section chosen by DATA=, SET=,
            // SQL=, WORK= or a MENU section keyword.
            if (z_n.prog_left_b( "="             )) {
                if (z_n.equal_b(program_s,"")) { mode = CMD_NEXT; goto L9; }
                if (SW_NON == sw_data) {
                    z_n.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)"; mode = CMD_ERR; goto L10;
                }
                section_data_n.section2_s += z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) + z_n.new_line_s();
                if (SW_BEGIN_END == sw_data) {
                    ((ii_data_l)z_n.get_n(etc_a, END)).section2_s += z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) + z_n.new_line_s();
                }
                mode = CMD_NEXT;
                goto L9;
            }
        }

        if (CMD_SWITCH >= mode) {
            // A "%NAME+" or "%NAME-" prefix tests a switch in z_n.sw_a. Only a stored "-" counts
            // as off; an unknown name or any other stored value counts as "+". The prefix is on
            // when its sign matches: with NAME stored as "-", "%NAME-" is on and "%NAME+" is off.
            // A missing sign or an empty name is an error.
            if (z_n.prog_left_b( "%"             )) {
                ix2  = z_n.index_any(z_n.prog_s_n.s, split, z_n.prog_n.i);
                if (z_n.equal_b(ix2, -1, z_n.prog_n.i)) {
                    mode = CMD_ERR; goto L10;
                }
                boolean_s  = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i, ix2-z_n.prog_n.i);
                if (z_mt_n.get_name_b(z_n.sw_a, boolean_s)) {
                    boolean_s = z_mt_n.get_name_data_n.data_s;
                    if (!z_n.equal_b(boolean_s,"-")) {
                        boolean_s = "+";
                    }
                } else {
                    boolean_s = "+";
                }
                // Reading resumes after the sign, so the rest of the line is parsed as further
                // prefixes or as the gated command.
                z_n.prog_n.i = ix2+1;
                if (z_n.get_c(z_n.prog_s_n.s, ix2) == z_n.get_c(boolean_s,0)) {
                    mode = CMD_SWITCH_ON;
                } else {
                    mode = CMD_SWITCH_OFF;
                }

            } else {
                // A leading run of digits tests the REPEAT count, formatted by to_string_s to the
                // run's width. sw_check_b returns 2 for on and 1 for off; any other result means
                // the prefix did not apply, and the next kind of prefix is tried.
                ix2  = z_n.prog_n.i;
                for(; z_n.length(z_n.prog_s_n.s) > ix2 && '0' <= z_n.get_c(z_n.prog_s_n.s, ix2) && '9' >= z_n.get_c(z_n.prog_s_n.s, ix2); ix2++) {}
                if (ix2 != z_n.prog_n.i) {
                    if ((ix2 = sw_check_b(ix2 - z_n.prog_n.i, "" + z_n.to_string_s(repeat_cnt, ix2-z_n.prog_n.i), "")) == 2) { mode = CMD_SWITCH_ON; goto L9; }
                    if (ix2 == 1) { mode = CMD_SWITCH_OFF; goto L9; }
                }
                // A "$" followed by digits tests the REPEAT0 count in the same way, or the REPEAT2
                // count when REPEAT0 is not running.
                if (z_n.prog_left_b( "$"             )) {
                    ix2  = z_n.prog_n.i;
                    for(; z_n.length(z_n.prog_s_n.s) > ix2 && '0' <= z_n.get_c(z_n.prog_s_n.s, ix2) && '9' >= z_n.get_c(z_n.prog_s_n.s, ix2); ix2++) {}
                    if (ix2 != z_n.prog_n.i) {
                        if (repeat0_cnt != 0) {
                            if ((ix2 = sw_check_b(ix2 - z_n.prog_n.i, "" + z_n.to_string_s(repeat0_cnt, ix2-z_n.prog_n.i), "")) == 2) { mode = CMD_SWITCH_ON; goto L9; }
                        } else {
                            if ((ix2 = sw_check_b(ix2 - z_n.prog_n.i, "" + z_n.to_string_s(repeat2_cnt, ix2-z_n.prog_n.i), "")) == 2) { mode = CMD_SWITCH_ON; goto L9; }
                        }
                        if (ix2 == 1) { mode = CMD_SWITCH_OFF; goto L9; }
                    }
                }
                // The remaining prefix kinds are tried in a fixed order against the OS and
                // database characters, the language, the program kind, the test flag and the menu
                // kind. The first one that sw_check_b reports as on or off decides the line.
                if ((ix2 = sw_check_b(1, "" + z_n.os_c, "" + z_n.db_c)) == 2) { mode = CMD_SWITCH_ON; goto L9; }
                if (ix2 == 1) { mode = CMD_SWITCH_OFF; goto L9; }
                if ((ix2 = sw_check_b(2, z_n.lang_s, "")) == 2) { mode = CMD_SWITCH_ON; goto L9; }
                if (ix2 == 1) { mode = CMD_SWITCH_OFF; goto L9; }
                if ((ix2 = sw_check_b(3, program_s, "")) == 2) { mode = CMD_SWITCH_ON; goto L9; }
                if (ix2 == 1) { mode = CMD_SWITCH_OFF; goto L9; }
                if ((ix2 = sw_check_b(4, z_n.test_s, "")) == 2) { mode = CMD_SWITCH_ON; goto L9; }
                if (ix2 == 1) { mode = CMD_SWITCH_OFF; goto L9; }
                if ((ix2 = sw_check_b(5, program_s, "")) == 2) { mode = CMD_SWITCH_ON; goto L9; }
                if (ix2 == 1) { mode = CMD_SWITCH_OFF; goto L9; }
                if ((ix2 = sw_check_b(6, program_s, "")) == 2) { mode = CMD_SWITCH_ON; goto L9; }
                if (ix2 == 1) { mode = CMD_SWITCH_OFF; goto L9; }
                if ((ix2 = sw_check_b(10, "MENU_"+z_n.menu_kind_s, "")) == 2) { mode = CMD_SWITCH_ON; goto L9; }
                if (ix2 == 1) { mode = CMD_SWITCH_OFF; goto L9; }
                if ((ix2 = sw_check_b(11, "MENU_"+z_n.menu_kind_s, "")) == 2) { mode = CMD_SWITCH_ON; goto L9; }
                if (ix2 == 1) { mode = CMD_SWITCH_OFF; goto L9; }
                // No prefix matched. Lines inside comment blocks, and lines whose "|" chain held
                // only off switches, are skipped; otherwise the line is a command.
                if (sw_comment == 1 || sw_comment2 == 1 || sw_rep_mes == 1) { mode = CMD_NEXT; goto L9; }

                mode = CMD_COMMAND;
            }

        } else if (CMD_SWITCH_ON >= mode) {
            // An on switch followed by "|" marks the chain as satisfied, so later switches in the
            // chain cannot suppress the command. Blanks are skipped, and the rest of the line goes
            // back through the comment stage, which also lets a switch gate a comment marker.
            if (z_n.prog_left_b( "|"             )) { sw_rep_mes = 2; } else { sw_rep_mes = 0; }
            while(z_n.prog_n.i < z_n.length(z_n.prog_s_n.s)) { if (z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i) != ' ' ) { break; } z_n.prog_n.i += 1; }
            mode = CMD_COMMENT; goto L9;
        } else if (CMD_SWITCH_OFF >= mode) {
            // Switches joined by "|" act as OR, and plain consecutive prefixes act as AND. An off
            // switch followed by "|" keeps parsing and notes 1 unless an earlier switch was on; an
            // off switch at the end of the chain skips the line unless the chain was already
            // satisfied. So "%A+|%B+X=1" runs X= when A or B is on.
            if (z_n.prog_left_b( "|"             )) {
                if (sw_rep_mes==0) { sw_rep_mes = 1; }
                while(z_n.prog_n.i < z_n.length(z_n.prog_s_n.s)) { if (z_n.get_c(z_n.prog_s_n.s, z_n.prog_n.i) != ' ' ) { break; } z_n.prog_n.i += 1; }
                mode = CMD_COMMENT; goto L9;
            } else {
                if (sw_rep_mes == 2) { sw_rep_mes = 0; mode = CMD_COMMENT; goto L9; }
                mode = CMD_NEXT;
            }

        } else {

            if (CMD_COMMAND >= mode) {

                // In a MENU main program these section keywords choose where "=" continuation
                // lines go. The longer keywords are tested first, so that STOP_BEFORE and
                // BEGIN_END are not taken as STOP or BEGIN.
                if (z_n.equal_b(z_n.main_program_s,"MENU") && !z_n.equal_b(program_s,"")) {
                    if (z_n.prog_left_b("START")) {
                        sw_data = SW_START;
                        section_data_n = w_data_n = (ii_data_l)z_n.get_n(data_a, START);
                        mode = CMD_NEXT;
                        goto L9;
                    }
                    if (z_n.prog_left_b( "STOP_BEFORE" )) {
                        sw_data = SW_ETC;
                        section_data_n = w_data_n = (ii_data_l)z_n.get_n(etc_a, STOP_BEFORE);
                        mode = CMD_NEXT;
                        goto L9;
                    }
                    if (z_n.prog_left_b( "STOP_AFTER"  ) || z_n.prog_left_b("STOP")) {
                        sw_data = SW_ETC;
                        section_data_n = w_data_n = (ii_data_l)z_n.get_n(etc_a, STOP_AFTER);
                        mode = CMD_NEXT;
                        goto L9;
                    }
                    if (z_n.prog_left_b( "BEGIN_END" )) {
                        sw_data = SW_BEGIN_END;
                        section_data_n = w_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
                        mode = CMD_NEXT;
                        goto L9;
                    }
                    if (z_n.prog_left_b( "BEGIN"     )) {
                        sw_data = SW_ETC;
                        section_data_n = w_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
                        mode = CMD_NEXT;
                        goto L9;
                    }
                    if (z_n.prog_left_b( "END"       )) {
                        sw_data = SW_ETC;
                        section_data_n = w_data_n = (ii_data_l)z_n.get_n(etc_a, END);
                        mode = CMD_NEXT;
                        goto L9;
                    }
                    if (z_n.prog_left_b( "COLOR"     )) {
                        sw_data = SW_ETC;
                        section_data_n = w_data_n = (ii_data_l)z_n.get_n(etc_a, COLOR);
                        mode = CMD_NEXT;
                        goto L9;
                    }
                }

                // A command is a word that ends in "=". A line with no "=" is skipped until
                // PROGRAM= has selected a program; after that it goes to the bad-command check.
                if (!z_n.prog_word_b(w_s_n, "=")) {
                    cmd_s  = w_s_n.s;
                    if (z_n.equal_b(program_s,"")) {
                        mode = CMD_NEXT;
                        goto L9;
                    }
                    mode = CMD_BAD;
                    goto L9;
                }
                cmd_s  = w_s_n.s;
                cmd_s  = z_n.upper_s(cmd_s);

                // JOIN_KEY= and JOIN_ON=/JOIN_WHERE= lines add to the join opened by INNER=,
                // LEFT=, RIGHT= or FULL=; a COMMA join takes neither. Keys accumulate in
                // join_key_s and may not outnumber the key columns taken from the join index.
                // Conditions are joined with line breaks.
                if (z_n.equal_b(cmd_s, "JOIN_KEY")) {
                    if (z_n.equal_b(program_s,"")) {
                        mode = CMD_NEXT;
                        goto L9;
                    }
                    if (z_n.equal_b(join_cmd_s, "", "COMMA")) {
                        z_n.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)"; mode = CMD_ERR; goto L10;
                    }
                    join_key_s  += z_n.trim_s(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i));
                    sx           = z_n.split_sx(join_key_s, ',');
                    if (z_n.count(sx) > z_n.count(join_key_my_a)) {
                        z_n.err_s = "over (index) (" + z_n.count(sx) + ">" + z_n.count(join_key_my_a) + ")";
                        mode = CMD_ERR; goto L10;
                    }
                    mode = CMD_NEXT;
                    goto L9;
                }
                if (z_n.equal_b(cmd_s, "JOIN_ON", "JOIN_WHERE")) {
                    if (z_n.equal_b(program_s,"")) {
                        mode = CMD_NEXT;
                        goto L9;
                    }
                    if (z_n.equal_b(join_cmd_s, "", "COMMA")) {
                        z_n.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)"; mode = CMD_ERR; goto L10;
                    }
                    join_on_s += (!z_n.equal_b(join_on_s, "") ? z_n.new_line_s() : "") + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                    mode = CMD_NEXT;
                    goto L9;
                }
                // Any other command closes a pending join first, so the join lines must directly
                // follow their join command.
                if (!z_n.equal_b(join_cmd_s, "")) {
                    join_after_v();
                }
                // The first switch holds commands that act even before PROGRAM=, or that test
                // program_s themselves. A command it does not handle leaves mode at CMD_COMMAND
                // and goes on to the second switch after L5.
                mode = CMD_COMMAND;

                switch (cmd_s) {
                    case "COPY"          :
                        // COPY= replays a range recorded by NAME= or NAME2=. A name that starts
                        // with "@" and is not yet known is loaded from ZZZZZZ_ETC_TABLE once and
                        // then cached in the copy_etc lists.
                        if (!data_set_b(name_copy_s_n, 2)) { mode = CMD_ERR; goto L5; }
                        if (z_n.equal_b(name_copy_s_n.s, "")) { z_n.err_s = "COPY is null"; mode = CMD_ERR; goto L5; }
                        if ((ix1 = z_n.index(name_a, name_copy_s_n.s)) == -1) {
                            if (z_n.starts_with_b(name_copy_s_n.s, "@")) {
                                if ((ix1 = z_n.index(z_n.copy_etc_name_a, name_copy_s_n.s)) == -1) {
                                    // The query selects a constant '9', characters 26 to 30 of
                                    // ZZZZZZ_KEY2 and ZZZZZZ_ETC, ordered by the second column. It
                                    // reads rows with a blank Z_CANCEL whose first 25 key
                                    // characters, trimmed, equal the name without "@"; quotes in
                                    // the name are doubled. Each returned value is then appended
                                    // to program_a in turn, so that each row fills the position,
                                    // sequence and text slots of one new entry.
                                    if (z_mt_n.sql_n.sql_dbo_zzzz("SELECT '9'," + z_mt_n.db_n.substr_s + "(ZZZZZZ_KEY2" + z_mt_n.db_n.from_s + "26" + z_mt_n.db_n.for_s + "5),ZZZZZZ_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE ZZZZZZ_KEY1='ZZZZZZ_COPY' AND " + ((z_n.db_c != 'F') ? "R" : "") + "TRIM(" + z_mt_n.db_n.substr_s + "(ZZZZZZ_KEY2" + z_mt_n.db_n.from_s + "1" + z_mt_n.db_n.for_s + "25))='" + z_n.replace_s(z_n.substring_s(name_copy_s_n.s, 1), "'", "''") + "' AND Z_CANCEL=' ' ORDER BY 2") != 0) {
                                        z_n.err_s = "bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_n.substring_s(name_copy_s_n.s, 1) + ")"; mode = CMD_ERR; goto L5;
                                    }
                                    if (z_n.count(z_mt_n.sql_n.sql_a) == 0) {
                                        z_n.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_n.substring_s(name_copy_s_n.s, 1) + ")"; mode = CMD_ERR; goto L5;
                                    }
                                    z_n.add_v(z_n.copy_etc_name_a, name_copy_s_n.s);
                                    z_n.add_v(z_n.copy_etc_start_a, z_n.count(z_n.program_a));
                                    // COPY-SQL
                                    ix1 = 0;
                                    for (; ix1 < z_n.count(z_mt_n.sql_n.sql_a); ix1++) {
                                        z_n.add_v(z_n.program_a, z_n.get_n(z_mt_n.sql_n.sql_a, ix1));
                                    }
                                    z_n.clear_v(z_mt_n.sql_n.sql_a);
                                    z_n.add_v(z_n.copy_etc_end_a,  z_n.count(z_n.program_a));
                                    ix1 = z_n.count(z_n.copy_etc_end_a) - 1;
                                }
                                // Whether it was fetched now or earlier, the cached range is
                                // registered as a named range in name_a, name_start_a and
                                // name_end_a, and ix1 is pointed at the new entry.
                                z_n.add_v(name_a,  z_n.get_n(z_n.copy_etc_name_a,  ix1));
                                z_n.add_v(name_start_a,  z_n.get_n(z_n.copy_etc_start_a,  ix1));
                                z_n.add_v(name_end_a,  z_n.get_n(z_n.copy_etc_end_a,  ix1));
                                ix1 = z_n.count(name_end_a) - 1;
                            }
                            else {
                                z_n.err_s = "not found (NAME? =" + name_copy_s_n.s + ")"; mode = CMD_ERR; goto L5;
                            }
                        }
                        // An empty range is skipped. Otherwise the return point (the line after
                        // COPY=) and the range end are pushed onto copy_save_a and copy_end_a, and
                        // the cursor jumps to the range start. The COPY_END stage pops both when
                        // the cursor reaches the end, which lets COPY ranges nest.
                        if ((int)z_n.get_n(name_end_a, ix1) <= (int)z_n.get_n(name_start_a, ix1)) { mode = CMD_NEXT; goto L5; }
                        z_n.add_v(copy_save_a, program_cnt + 3);
                        z_n.add_v(copy_end_a, (int)z_n.get_n(name_end_a, ix1));
                        program_cnt  = (int)z_n.get_n(name_start_a, ix1);
                        mode         = CMD_FETCH;
                        goto L5;
                    case "DICTIONARY"    :
                        if (z_n.equal_b(program_s,"")) { mode = CMD_NEXT; goto L5; }
                        if (!data_set_b(w_s_n)) { mode = CMD_ERR; goto L5; }
                        if (z_mt_n.sql_n.set_dictionary(table_a, w_s_n.s, z_n.inp_out_s) != 0) { mode = CMD_ERR; goto L5; }
                        mode = CMD_NEXT;
                        goto L5;
                    case "FORM0"         :
                        if (z_n.equal_b(program_s,"")) { mode = CMD_NEXT; goto L5; }
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; goto L5; }
                        // FORM0= records the index of its first line in form_a as the start of the
                        // repeated part, and is then handled as FORM1=.
                        if (form_occurs_start == -1) { form_occurs_start = z_n.count(form_a); }
                        goto case "FORM1";
                    case "FORM"          :
                    case "FORM1"         :
                        if (z_n.equal_b(program_s,"")) { mode = CMD_NEXT; goto L5; }
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; goto L5; }
                        // Each FORM= or FORM1= line adds one form line. sw_form lets at most one
                        // following FORM2= line extend it.
                        z_n.add_v(form_a, z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i));
                        sw_form  = 1;
                        mode = CMD_NEXT;
                        goto L5;
                    case "FORM2"         :
                        if (z_n.equal_b(program_s,"")) { mode = CMD_NEXT; goto L5; }
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; goto L5; }
                        if (sw_form != 1) { z_n.err_s = "not after (FORM0=,FORM1=)"; mode = CMD_ERR; goto L5; }
                        z_n.set_v(form_a, z_n.count(form_a) - 1, (string)z_n.get_n(form_a, z_n.count(form_a) - 1) + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i));
                        sw_form  = 0;
                        mode = CMD_NEXT;
                        goto L5;
                    case "LINE"          :
                        if (z_n.equal_b(program_s,"")) { mode = CMD_NEXT; goto L5; }
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; goto L5; }
                        if (!data_set_b(w_s_n, 2)) { mode = CMD_ERR; goto L5; }
                        // LINE= sets line_default, which later caps the number of records the list
                        // layout shows.
                        line_default = z_n.to_int(w_s_n.s, '0', 0, 1);
                        if (!z_n.return_b) { mode = CMD_ERR; goto L5; }
                        mode = CMD_NEXT;
                        goto L5;
                    case "NAME"          :
                        // NAME= ends the open NAME2 and NAME ranges at the current line, which is
                        // excluded, and registers them; a range with no lines is an error. A
                        // non-empty name then opens a new range that starts at the next line,
                        // while an empty name only closes. Names must be unique in name_a.
                        if (name2_start != 0) {
                            if (name2_start == program_cnt) { z_n.err_s = "program is null (NAME2=" + name2_name_n.s + ")"; mode = CMD_ERR; goto L5; }
                            z_n.add_v(name_a, name2_name_n.s);
                            z_n.add_v(name_start_a, name2_start);
                            z_n.add_v(name_end_a, program_cnt);
                            name2_start  = 0;
                        }
                        if (name_start != 0) {
                            if (name_start == program_cnt) { z_n.err_s = "program is null (NAME=" + name_name_n.s + ")"; mode = CMD_ERR; goto L5; }
                            z_n.add_v(name_a, name_name_n.s);
                            z_n.add_v(name_start_a, name_start);
                            z_n.add_v(name_end_a, program_cnt);
                            name_start = 0;
                        }
                        if (!data_set_b(name_name_n, 1)) { mode = CMD_ERR; goto L5; }
                        if (z_n.index(name_a, name_name_n.s) != -1) {
                            z_n.err_s = "same (NAME) (NAME?=" + name_name_n.s + ")"; mode = CMD_ERR; goto L5;
                        }
                        if (!z_n.equal_b(name_name_n.s, "")) {
                            name_start = program_cnt + 3;
                        }
                        mode = CMD_NEXT;
                        goto L5;
                    case "NAME2"         :
                        // NAME2= is ignored while a COPY range is replaying. It closes only an
                        // open NAME2 range, so it can nest inside a NAME range. Its name must
                        // differ from every registered name and from the last NAME= name.
                        if (z_n.count(copy_save_a) > 0) { mode = CMD_NEXT; goto L5; }
                        if (name2_start != 0) {
                            if (name2_start == program_cnt) { z_n.err_s = "program is null (NAME2=" + name2_name_n.s + ")"; mode = CMD_ERR; goto L5; }
                            z_n.add_v(name_a, name2_name_n.s);
                            z_n.add_v(name_start_a, name2_start);
                            z_n.add_v(name_end_a, program_cnt);
                            name2_start = 0;
                        }
                        if (!data_set_b(name2_name_n, 1)) { mode = CMD_ERR; goto L5; }
                        if (z_n.index(name_a, name2_name_n.s) != -1 || !z_n.equal_b(name2_name_n.s, "") && z_n.equal_b(name_name_n.s, name2_name_n.s)) {
                            z_n.err_s = "find (same name) (NAME?=" + name2_name_n.s + ")"; mode = CMD_ERR; goto L5;
                        }
                        if (!z_n.equal_b(name2_name_n.s, "")) {
                            name2_start = program_cnt + 3;
                        }
                        mode = CMD_NEXT;
                        goto L5;
                    case "PERMISSION"    :
                    case "JOB_PERMISSION" :
                        if (z_n.equal_b(program_s,"")) { mode = CMD_NEXT; goto L5; }
                        if (z_mt_n.program_c == 'M') { z_n.err_s = "not use (i?_menu.txt)"; mode = CMD_ERR; goto L5; }
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; goto L5; }
                        if (!data_set_b(w_s_n, 2)) { mode = CMD_ERR; goto L5; }
                        if (!z_mt_n.check_permission_b(w_s_n.s, cmd_s + "=")) { mode = CMD_ERR; goto L5; }
                        // The checked permission becomes the job permission, its default and the
                        // SQL permission.
                        job_permission_default_s = job_permission_s = sql_permission_s = w_s_n.s;
                        mode = CMD_NEXT;
                        goto L5;
                    case "FROM"          :
                        if (z_mt_n.program_c == 'M') { z_n.err_s = "not use (i?_menu.txt)"; mode = CMD_ERR; goto L5; }
                        if (z_mt_n.program_c == 'J') { z_n.err_s = "not use (MENU)"; mode = CMD_ERR; goto L5; }
                        // FROM= is refused once keep_alias_a holds an alias. With at least two
                        // comma parts, it takes the main table alias and table name.
                        if (0 < z_n.count(keep_alias_a)) { z_n.err_s = "only one (FROM)"; mode = CMD_ERR; goto L5; }
                        sx      = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
                        if (1 < z_n.count(sx)) {
                            table_alias_s  = z_mt_n.alias_s(z_n.trim_s((string)sx[0]));
                            table_s        = z_n.trim_s((string)sx[1]);
                            if (!set_table_b()) { mode = CMD_ERR; goto L5; }
                        }
                        mode    = CMD_NEXT;
                        goto L5;
                    case "PROGRAM"       :
                        if (z_mt_n.program_c == 'M') { z_n.err_s = "not use (i?_menu.txt)"; mode = CMD_ERR; goto L5; }
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; goto L5; }
                        // PROGRAM= lines are counted in program_no. The line whose count equals
                        // the size of z_mt_n.program_list_n.a starts the program parsed here,
                        // earlier ones are skipped, and the next one after it ends the parse with
                        // sw_program_next set. With two list entries, the first PROGRAM= raises
                        // program_no to 1 and is skipped, the second raises it to 2 and is taken,
                        // and a third meets the equality test and ends the parse.
                        if (program_no == z_n.count(z_mt_n.program_list_n.a)) {
                            sw_program_next = 1;
                            mode            = CMD_END;
                            goto L5;
                        }
                        program_no ++;
                        if (program_no < z_n.count(z_mt_n.program_list_n.a)) {
                            mode   = CMD_NEXT;
                            goto L5;
                        }
                        job_permission_default_s = job_permission_s = sql_permission_s = z_n.menu_permission_s;
                        sx           = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
                        program_s    = z_n.upper_s(z_n.trim_s((string)sx[0]));
                        if (z_n.equal_b(program_s,"")) { program_s = z_n.menu_kind_s; }
                        // The kind defaults to the menu kind and must be OUTPUT, INPUT or NOT. The
                        // switches set below let script lines test the kind: for OUTPUT,
                        // Z_CANCEL_SELECT is "-" and Z_CANCEL_WHERE "+"; for other kinds it is the
                        // reverse. Every ZZZZZZ_SQL_ switch starts on.
                        if (!z_n.equal_b(program_s,"OUTPUT","INPUT","NOT")) { z_n.err_s = z_n.equal_err_s; mode = CMD_ERR; goto L5; }
                        if (z_n.equal_b(program_s,"INPUT")) { data_start = 0; }
                        sw_data        = SW_ETC;
                        section_data_n = w_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
                        sel_s          = z_n.inp_out_s;
                        z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_SELECT",   ((!z_n.equal_b(program_s, "OUTPUT")) ? "+" : "-"));
                        z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_WHERE",    ((!z_n.equal_b(program_s, "OUTPUT")) ? "-" : "+"));
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_SELECT", "+");
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_FROM",   "+");
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_LEFT",   "+");
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_WHERE",  "+");
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_GROUP",  "+");
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_HAVING", "+");
                        z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_ORDER",  "+");
                        // Optional third and fourth parts name the main table alias and table.
                        if (2 < z_n.count(sx)) {
                            table_alias_s  = z_mt_n.alias_s(z_n.trim_s((string)sx[1]));
                            table_s        = z_n.trim_s((string)sx[2]);
                            if (!set_table_b()) { mode = CMD_ERR; goto L5; }
                        }
                        mode    = CMD_NEXT;
                        goto L5;
                    // REPEAT= lines both open and close loops. If a REPEAT2 loop is unfinished,
                    // the line closes one of its passes; otherwise, if a REPEAT loop is
                    // unfinished, it does the same for that loop. Otherwise the counters are
                    // cleared and the line opens a new loop from the bounds given by repeat_set_b,
                    // with j_n as the first count and i_n as the last, starting at the next line.
                    case "REPEAT"        :
                        if (repeat2_cnt < repeat2_max) { mode = CMD_REPEAT2; goto L5; }
                        repeat2_cnt    = repeat2_max  = repeat2_start = 0;
                        if (repeat_cnt < repeat_max)   { mode = CMD_REPEAT; goto L5; }
                        repeat_cnt     = repeat_max   = repeat_start  = 0;
                        if (!repeat_set_b(i_n, j_n))   { mode = CMD_ERR; goto L5; }
                        // An i_n below j_n opens no loop. With i_n 3 and j_n 1, the body runs with
                        // counts 1, 2 and 3: each later REPEAT= raises the count and jumps back
                        // while the count is below 3, and the one seen at 3 clears the loop and is
                        // then read as a new opening.
                        if (i_n.i >= j_n.i) {
                            repeat_max   = i_n.i;
                            repeat_cnt   = j_n.i;
                            repeat_start = program_cnt + 3;
                        }
                        mode = CMD_NEXT;
                        goto L5;
                    // REPEAT0 is the outer level: its lines first close pending REPEAT2 and REPEAT
                    // passes before their own.
                    case "REPEAT0"       :
                        if (repeat2_cnt < repeat2_max) { mode = CMD_REPEAT2; goto L5; }
                        repeat2_cnt    = repeat2_max  = repeat2_start = 0;
                        if (repeat_cnt < repeat_max)   { mode = CMD_REPEAT; goto L5; }
                        repeat_cnt     = repeat_max   = repeat_start  = 0;
                        if (repeat0_cnt < repeat0_max) { mode = CMD_REPEAT0; goto L5; }
                        repeat0_cnt    = repeat0_max  = repeat0_start = 0;
                        if (!repeat_set_b(i_n, j_n))   { mode = CMD_ERR; goto L5; }
                        if (i_n.i >= j_n.i) {
                            repeat0_max   = i_n.i;
                            repeat0_cnt   = j_n.i;
                            repeat0_start = program_cnt + 3;
                        }
                        mode = CMD_NEXT;
                        goto L5;
                    // REPEAT2 is the inner level and checks only its own loop.
                    case "REPEAT2"       :
                        if (repeat2_cnt < repeat2_max) { mode = CMD_REPEAT2; goto L5; }
                        repeat2_cnt    = repeat2_max  = repeat2_start = 0;
                        if (!repeat_set_b(i_n, j_n))   { mode = CMD_ERR; goto L5; }
                        if (i_n.i >= j_n.i) {
                            repeat2_max   = i_n.i;
                            repeat2_cnt   = j_n.i;
                            repeat2_start = program_cnt + 3;
                        }
                        mode = CMD_NEXT;
                        goto L5;
                    case "FULL"          :
                    case "FULL2"         :
                    case "LEFT"          :
                    case "LEFT2"         :
                    case "RIGHT"         :
                    case "RIGHT2"        :
                    case "INNER2"        :
                    case "INNER"         :
                    case "COMMA"         :
                        // The join commands record their kind in join_cmd_s and need a main table
                        // alias from PROGRAM= or FROM=. They then share the TABLE= handling.
                        if (z_n.equal_b(program_s,"")) { mode = CMD_NEXT; goto L5; }
                        join_cmd_s = cmd_s;
                        if (z_n.equal_b(table_alias_s, "")) { z_n.err_s = "not after(PROGRAM=...TABLE)"; mode = CMD_ERR; goto L5; }
                        goto case "TABLE";
                    case "TABLE"         :
                        if (z_n.equal_b(program_s,"")) { mode = CMD_NEXT; goto L5; }
                        // TABLE= takes "alias, table[, other alias[, index]]". The alias may not
                        // start with S and must be new in keep_alias_a; the table is registered
                        // with set_table under "&alias". The break in the scan only leaves the
                        // loop, so the error mode is tested after it.
                        sx      = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
                        if (2 > z_n.count(sx)) { z_n.err_s = "not found (,)"; mode = CMD_ERR; goto L5; }
                        w_s_n.s = z_mt_n.alias_s(z_n.trim_s((string)sx[0]));
                        if (z_n.starts_with_b(w_s_n.s, "S")) { z_n.err_s = "bad (alias name S..) (" + w_s_n.s + ") "; mode = CMD_ERR; goto L5; }
                        for (ix = 0; ix < z_n.count(keep_alias_a); ix++) {
                            if (z_n.equal_b(w_s_n.s, (string)z_n.get_n(keep_alias_a, ix))) {
                                z_n.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
                                mode = CMD_ERR;
                                break;
                            }
                        }
                        if (CMD_ERR == mode) { goto L5; }
                        z_n.add_v(keep_alias_a, w_s_n.s);
                        z_n.add_v(keep_table_a, z_n.trim_s((string)sx[1]));
                        if (z_mt_n.sql_n.set_table(table_a, "&" + w_s_n.s, z_mt_n.edit_s(z_n.trim_s((string)sx[1])), z_n.inp_out_s, 0) != 0) { mode = CMD_ERR; goto L5; }
                        // For a join, the alias is also added to join_alias_my_a. The other side
                        // defaults to the first alias listed there, and a named other alias must
                        // already be listed.
                        if (!z_n.equal_b(join_cmd_s, "")) {
                            for (ix = 0; ix < z_n.count(join_alias_my_a); ix++) {
                                if (z_n.equal_b(w_s_n.s, (string)z_n.get_n(join_alias_my_a, ix))) {
                                    z_n.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
                                    mode = CMD_ERR;
                                    break;
                                }
                            }
                            if (CMD_ERR == mode) { goto L5; }
                            z_n.add_v(join_alias_my_a, w_s_n.s);
                            join_table_s = z_n.trim_s((string)sx[1]);
                            w_s_n.s = 2 >= z_n.count(sx) ? "" : z_mt_n.alias_s(z_n.trim_s((string)sx[2]));
                            if (z_n.equal_b(w_s_n.s, "")) {
                                w_s_n.s = (string)z_n.get_n(join_alias_my_a, 0);
                            } else {
                                for (ix = 0; ix < z_n.count(join_alias_my_a); ix++) {
                                    if (z_n.equal_b(w_s_n.s, (string)z_n.get_n(join_alias_my_a, ix))) {
                                        break;
                                    }
                                }
                                if (ix == z_n.count(join_alias_my_a)) {
                                    z_n.err_s = "not found (alias name) (&" + w_s_n.s + ") "; mode = CMD_ERR; goto L5;
                                }
                            }
                            z_n.add_v(join_alias_other_a, w_s_n.s);
                            // The index part defaults to "0" and must be a whole number from 0 to
                            // 9. When it is "*" or the join is COMMA, no key columns are taken.
                            // z_mt_n.sql_n.index_a is read in steps of 3: for each step whose
                            // first slot equals the index text, its third slot is added to both
                            // key lists, and finding none is an error.
                            w_s_n.s = 3 >= z_n.count(sx) ? "0" : z_n.trim_s((string)sx[3]);
                            if (!z_n.equal_b(w_s_n.s, "*") && !z_n.equal_b(join_cmd_s, "COMMA")) {
                                if (z_n.equal_b(w_s_n.s, "")) {
                                    w_s_n.s = "0";
                                }
                                ix = z_n.to_int(w_s_n.s, '+', 0, 0);
                                if (!z_n.return_b) {
                                    z_n.err_s = "bad (index not plus) index(" + w_s_n.s + ")"; mode = CMD_ERR; goto L5;
                                }
                                if (9 < ix) {
                                    z_n.err_s = "over (index) (" + w_s_n.s + ">9)"; mode = CMD_ERR; goto L5;
                                }
                                for (ix = 0; ix < z_n.count(z_mt_n.sql_n.index_a); ix += 3) {
                                    if (z_n.equal_b(w_s_n.s, (string)z_n.get_n(z_mt_n.sql_n.index_a, ix))) {
                                        z_n.add_v(join_key_my_a, z_n.get_n(z_mt_n.sql_n.index_a, ix + 2));
                                        z_n.add_v(join_key_othor_a, z_n.get_n(z_mt_n.sql_n.index_a, ix + 2));
                                    }
                                }
                                if (z_n.count(join_key_my_a) == 0) {
                                    z_n.err_s = "not found (index) (" + w_s_n.s + ")"; mode = CMD_ERR; goto L5;
                                }
                            }
                        }
                        mode = CMD_NEXT;
                        goto L5;
                    case "MINUS"         :
                        // MINUS= and PLUS= set a switch to "-" or "+". After blanks are removed,
                        // the value must be "%" followed by at least one character, and the name
                        // after "%" is stored.
                        if (!data_set_b(w_s_n, 2)) { mode = CMD_ERR; goto L5; }
                        z_mt_n.space_cut_v(w_s_n);
                        if (z_n.length(w_s_n.s) < 2 || z_n.get_c(w_s_n.s, 0) != '%') { mode = CMD_ERR; goto L5; }
                        z_mt_n.set_name_data_b(z_n.sw_a, z_n.substring_s(w_s_n.s, 1), "-");
                        mode      = CMD_NEXT;
                        goto L5;
                    case "PLUS"          :
                        if (!data_set_b(w_s_n, 2)) { mode = CMD_ERR; goto L5; }
                        z_mt_n.space_cut_v(w_s_n);
                        if (z_n.length(w_s_n.s) < 2 || z_n.get_c(w_s_n.s, 0) != '%') { mode = CMD_ERR; goto L5; }
                        z_mt_n.set_name_data_b(z_n.sw_a, z_n.substring_s(w_s_n.s, 1), "+");
                        mode      = CMD_NEXT;
                        goto L5;
                    default:
                        break;
                }
// Every case of the first switch jumps here. Errors go to L10, and a handled command restarts the
// pass with its new mode. Only an unhandled command reaches the second switch, and that switch is
// skipped entirely until a program is selected.
L5:
                if (CMD_ERR <= mode) { goto L10; }
                if (CMD_COMMAND != mode) { goto L9; }

                if (z_n.equal_b(program_s,"")) {
                    mode = CMD_NEXT;
                    goto L9;
                }
                switch (cmd_s) {
                    // WORK= starts a work item in work_a without making it the current section.
                    // sw_data is saved here and restored once the item line has been parsed, and
                    // the DATA stage parses the rest of the line.
                    case "WORK"       :
                        sw_data_save  = sw_data;
                        sw_data       = SW_WORK;
                        w_data_n      = new ii_data_l(z_n);
                        z_n.add_v(work_a, w_data_n);
                        mode          = CMD_DATA;
                        break;
                    case "CHECK"      :
                    case "CHECK1"     :
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; break; }
                        if (!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK)) {
                            z_n.err_s = "not after (DATA=,SET=)"; mode = CMD_ERR; break;
                        }
                        // The first CHECK= since the last mark reset replaces the section's
                        // check_s, and later ones append. An OUTPUT program keeps CHECK text only
                        // for SET items. Setting check_s clears check2_s and CHECK2= does the
                        // reverse, so only the later of the two kinds survives.
                        if (sw_mark1 == 0) { sw_mark1 = 1; section_data_n.check_s = ""; }
                        if (!z_n.equal_b(program_s, "OUTPUT") || SW_SET == sw_data) {
                            section_data_n.check_s += z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                            section_data_n.check2_s = "";
                        }
                        mode = CMD_NEXT;
                        break;
                    case "CHECK2"     :
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; break; }
                        if (!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK)) {
                            z_n.err_s = "not after (DATA=,SET=)"; mode = CMD_ERR; break;
                        }
                        if (sw_mark2 == 0) { sw_mark2 = 1; section_data_n.check2_s = ""; }
                        if (!z_n.equal_b(program_s, "OUTPUT") || SW_SET == sw_data) {
                            // CHECK2 pieces are joined with a blank, unless the new piece starts
                            // with a comma or nothing has been collected yet.
                            section_data_n.check2_s += (!z_n.starts_with_b(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ",") && !z_n.equal_b(section_data_n.check2_s, "") ? " " : "") + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                            section_data_n.check_s = "";
                        }
                        mode = CMD_NEXT;
                        break;
                    case "CLICK"      :
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; break; }
                        if (!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK)) {
                            z_n.err_s = "not after (DATA=,SET=)"; mode = CMD_ERR; break;
                        }
                        section_data_n.click_s += z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                        mode = CMD_NEXT;
                        break;
                    case "DATA"       :
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; break; }
                        // DATA= and SET= each create a new item, add it to data_a or set_a, make
                        // it the current section and hand the rest of the line to the DATA stage.
                        sw_data         = SW_DATA;
                        section_data_n  = w_data_n = new ii_data_l(z_n);
                        z_n.add_v(data_a, section_data_n);
                        mode            = CMD_DATA;
                        break;
                    case "INPUT"      :
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; break; }
                        if (!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK)) {
                            z_n.err_s = "not after (DATA=,SET=)"; mode = CMD_ERR; break;
                        }
                        section_data_n.input_s += z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                        mode = CMD_NEXT;
                        break;
                    case "SET"        :
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; break; }
                        sw_data         = SW_SET;
                        section_data_n  = w_data_n = new ii_data_l(z_n);
                        z_n.add_v(set_a, section_data_n);
                        mode            = CMD_DATA;
                        break;
                    case "SQL"        :
                        if (z_mt_n.program_c == 'M') { z_n.err_s = "not use (i?_menu.txt)"; mode = CMD_ERR; break; }
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; break; }
                        // SQL= appends its text as a line of sql_s and makes the SQL entry of
                        // etc_a the section for "=" lines.
                        sql_s          += z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) + z_n.new_line_s();
                        sw_data         = SW_ETC;
                        section_data_n  = w_data_n = (ii_data_l)z_n.get_n(etc_a, SQL);
                        mode            = CMD_NEXT;
                        break;
                    case "SQL_SELECT" :
                        if (z_mt_n.program_c == 'M') { z_n.err_s = "not use (i?_menu.txt)"; mode = CMD_ERR; break; }
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; break; }
                        sql_select_s += (!z_n.equal_b(sql_select_s, "") ? z_n.new_line_s() : "") + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                        mode      = CMD_NEXT;
                        break;
                    case "CONTROL"    :
                        // CONTROL= takes a comma list up to the first tab. Each non-blank flag
                        // must be listed in CONTROL_SX and sets its CONTROL_IX slot to 1. The SQL
                        // connection flags must also pass menu_check_b, and they choose sel_s
                        // (DBO, OUT or LOGIN) or the test selection.
                        z_mt_n.edit_b(z_n.prog_s_n,z_n.prog_s_n.s);
                        z_n.prog_word_b(w_s_n, "\t");
                        sx       = z_n.split_sx(z_n.upper_s(w_s_n.s), ',');
                        for(ix = 0; z_n.count(sx) > ix; ix++) {
                            if (z_n.equal_b(z_n.trim_s((string)sx[ix]), "")) {
                                continue;
                            }
                            if ((cmd_switch = z_n.index(CONTROL_SX, z_n.trim_s((string)sx[ix]))) == -1) {
                                z_n.err_s = "bad (control) (" + z_n.trim_s((string)sx[ix]) + ")";
                                mode = CMD_ERR; break;
                            }
                            CONTROL_IX[cmd_switch] = 1;
                            if (z_n.equal_b(cmd_switch, C_SQL_DBO, C_SQL_D, C_SQL_OUT, C_SQL_O, C_SQL_LOGIN, C_SQL_TEST)) {
                                if (!z_mt_n.menu_check_b("CONTROL="+z_n.trim_s((string)sx[ix]))) {
                                    mode = CMD_ERR; break;
                                }
                                if (z_n.equal_b(cmd_switch, C_SQL_DBO, C_SQL_D)) {
                                    sel_s = "DBO";
                                } else if (z_n.equal_b(cmd_switch, C_SQL_OUT, C_SQL_O)) {
                                    sel_s = "OUT";
                                } else if (cmd_switch == C_SQL_LOGIN) {
                                    sel_s = "LOGIN";
                                } else if (cmd_switch == C_SQL_TEST) {
                                    sel_test_s = "TEST";
                                }
                            }
                        }
                        // The breaks above only leave the loop, so the error is passed on here.
                        if (CMD_ERR == mode) { break; }
                        mode = CMD_NEXT;
                        break;
                    case "MESSAGE"    :
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; break; }
                        if (!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK)) {
                            z_n.err_s = "not after (DATA=,SET=)"; mode = CMD_ERR; break;
                        }
                        if (sw_mark3 == 0) { sw_mark3 = 1; section_data_n.message_s  = ""; }
                        section_data_n.message_s += z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                        mode = CMD_NEXT;
                        break;
                    case "TITLE"      :
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; break; }
                        if (!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK)) {
                            z_n.err_s = "not after (DATA=,SET=)"; mode = CMD_ERR; break;
                        }
                        if (sw_mark4 == 0) { sw_mark4 = 1; section_data_n.title_s  = ""; }
                        section_data_n.title_s += z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                        // The whole collected title is run through edit_b again after each TITLE=
                        // line.
                        ii_zz_l ii_zz_swk_s_n = new ii_zz_l();
                        ii_zz_swk_s_n.s = section_data_n.title_s;
                        z_mt_n.edit_b(ii_zz_swk_s_n, section_data_n.title_s);
                        section_data_n.title_s = ii_zz_swk_s_n.s;
                        mode = CMD_NEXT;
                        break;
                    case "SELECT"     :
                        if (z_mt_n.program_c == 'T') { z_n.err_s = "not use (time-job)"; mode = CMD_ERR; break; }
                        // SELECT= is accepted only for DATA and SET items, not WORK, and adds its
                        // text as another line of select_s.
                        if (!z_n.equal_b(sw_data, SW_DATA, SW_SET)) {
                            z_n.err_s = "not after (DATA=,SET=)"; mode = CMD_ERR; break;
                        }
                        section_data_n.select_s += (!z_n.equal_b(section_data_n.select_s, "") ? z_n.new_line_s() : "") + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                        mode = CMD_NEXT;
                        break;
                    default :
                        break;
                }

                // Modes other than CMD_COMMAND that are not errors fall through: NEXT reaches the
                // cursor step and DATA reaches the DATA stage, because the guards in between fail
                // for them. An unhandled command keeps CMD_COMMAND and meets the bad-command
                // check.
                if (CMD_COMMAND > mode) { goto L9; }
                if (CMD_ERR <= mode)    { goto L10; }
            }

            if (CMD_BAD >= mode) {
                // An empty command word, or one that starts with the character of code 0, is
                // skipped; any other unknown word is an error.
                if (z_n.equal_b(cmd_s,"") || 0 < z_n.length(cmd_s) && z_n.get_c(cmd_s,0) == 0) { mode = CMD_NEXT; goto L9; }
                z_n.err_s = "bad (command) (" + cmd_s + ")"; mode = CMD_ERR; goto L10;
            }

            // An item line has the form "{marks, alias, filler, color} NAME {length1, length2,
            // type1, type2} {...}". In MENU programs the mark flags are reset for each DATA or SET
            // item, so the first CHECK=, CHECK2=, MESSAGE= and TITLE= after that item replace its
            // text rather than append to it. Without a leading "{", the item has no marks, alias,
            // filler or color.
            if (CMD_DATA >= mode) {
                if (z_n.equal_b(z_n.main_program_s,"MENU") && !z_n.equal_b(cmd_s,"WORK")) {
                    sw_mark4 = sw_mark3 = sw_mark2 = sw_mark1 = 0;
                }
                z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
                if (!z_n.prog_left_b( "{"          )) { sx = z_n.split_sx("",','); mode = CMD_MARK; goto L9; }
                if (!z_n.prog_word_b(w_s_n, "}"))     { mode = CMD_ERR; goto L10; }
                if (!z_mt_n.edit_b(w_s_n,w_s_n.s))    { mode = CMD_ERR; goto L10; }
                sx      = z_n.split_sx(w_s_n.s, ',');
            }

            if (CMD_MARK >= mode) {
                // Each mark character may fill its slot only once. K or * sets mark1_c; O, N, /, !
                // or # sets mark2_c, and O also sets color "L". The comparison characters build
                // mark3_s: =, <, >, <=, >=, <>, or one of L, I, E, A, C, D alone. G sets mark4_s
                // and a digit from 1 to 9 sets mark5. Blanks are removed first, so "K < > 3" gives
                // K, "<>" and 3; anything else is a mark error.
                w_s_n.s =  z_n.replace_s(z_n.upper_s(z_n.trim_s((string)sx[0]))," ","");
                if (!z_n.equal_b(z_n.trim_s((string)sx[0]),"")) {
                    for(pos = 0; z_n.length(w_s_n.s) > pos; pos++) {
                        if      (z_n.equal_b(z_n.get_c(w_s_n.s, pos), 'K', '*'               )) { if (w_data_n.mark1_c == ' ') { w_data_n.mark1_c = z_n.get_c(w_s_n.s, pos); } else { mode = CMD_ERR_MARK; break; } }
                        else if (z_n.equal_b(z_n.get_c(w_s_n.s, pos), 'O', 'N', '/', '!', '#')) { if (w_data_n.mark2_c == ' ') { w_data_n.mark2_c = z_n.get_c(w_s_n.s, pos); if (z_n.get_c(w_s_n.s, pos) == 'O') { w_data_n.org_color_v("L", z_n); } } else { mode = CMD_ERR_MARK; break; } }
                        else if (z_n.get_c(w_s_n.s, pos) == '=') { if (z_n.equal_b(w_data_n.mark3_s, "", "<", ">")) { w_data_n.mark3_s += z_n.get_c(w_s_n.s, pos); } else { mode = CMD_ERR_MARK; break; } }
                        else if (z_n.get_c(w_s_n.s, pos) == '>') { if (z_n.equal_b(w_data_n.mark3_s, "", "<")) { w_data_n.mark3_s += z_n.get_c(w_s_n.s, pos); } else { mode = CMD_ERR_MARK; break; } }
                        else if (z_n.equal_b(z_n.get_c(w_s_n.s, pos), '<', 'L', 'I', 'E', 'A', 'C', 'D')) { if (z_n.equal_b(w_data_n.mark3_s, "")) { w_data_n.mark3_s += z_n.get_c(w_s_n.s, pos); } else { mode = CMD_ERR_MARK; break; } }
                        else if (z_n.get_c(w_s_n.s, pos) == 'G') { if (z_n.equal_b(w_data_n.mark4_s, "")) { w_data_n.mark4_s += z_n.get_c(w_s_n.s, pos); } else { mode = CMD_ERR_MARK; break; } }
                        else if ('1' <= z_n.get_c(w_s_n.s, pos) && '9' >= z_n.get_c(w_s_n.s, pos)) { if (w_data_n.mark5 == 0) { w_data_n.mark5 = z_n.to_int(z_n.get_c(w_s_n.s, pos)); } else { mode = CMD_ERR_MARK; break; } }
                        else { mode = CMD_ERR_MARK; break; }
                    }
                }
                if (CMD_ERR_MARK == mode) { goto L10; }

                // For MENU DATA items, a key without the C comparison, or an A or D comparison,
                // makes this item's index the order_count.
                if (z_n.equal_b(z_n.main_program_s, "MENU") && SW_DATA == sw_data) {
                    if (w_data_n.mark1_c == 'K' && !z_n.equal_b(w_data_n.mark3_s,"C") ||
                        z_n.equal_b(w_data_n.mark3_s,"A","D")) { order_count = z_n.count(data_a) - 1; }
                }

                // The optional alias, filler and color follow the marks; the filler must pass the
                // to_int check.
                if (1 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s((string)sx[1]), "")) {
                    w_data_n.alias_s = z_n.trim_s((string)sx[1]);
                }
                if (2 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s((string)sx[2]), "")) {
                    w_data_n.filler = z_n.to_int(z_n.trim_s((string)sx[2]), '+', 0, 1);
                    if (!z_n.return_b)              { mode = CMD_ERR_FILLER; goto L10; }
                }
                if (3 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s((string)sx[3]), "")) {
                    w_data_n.org_color_v(z_n.trim_s((string)sx[3]),z_n);
                }
                // The name runs to the next "{". If there is none, the rest of the line is the
                // name and reading moves to the end of the line.
                if (!z_n.prog_word_b(w_s_n, "{") && z_n.length(z_n.prog_s_n.s) > z_n.prog_n.i) { w_s_n.s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i); z_n.prog_n.i = z_n.length(z_n.prog_s_n.s); }
                w_s_n.s        = z_n.upper_s(w_s_n.s);
                ix             = 0;
                // Names may not start with a digit or contain "-". The error gives the 1-based
                // position, so "9A" reports [1]='9'.
                for(pos = 0; pos < z_n.length(w_s_n.s); pos++) {
                    if (ix == 0 && '0' <= z_n.get_c(w_s_n.s, pos) && '9' >= z_n.get_c(w_s_n.s, pos) ||
                        z_n.get_c(w_s_n.s, pos) == '-') {
                        z_n.err_s = "bad (data name) [" + (pos+1) + "]='" + z_n.get_c(w_s_n.s, pos) + "'";
                        mode      = CMD_ERR;
                        break;
                    }
                    ix = 1;
                }
                if (CMD_ERR == mode) { goto L10; }
                if (z_n.starts_with_b(w_s_n.s, "_") ||
                    z_n.starts_with_b(w_s_n.s, "#") ||
                    z_n.starts_with_b(w_s_n.s, "&") ||
                    z_n.starts_with_b(w_s_n.s, "@") ||
                    z_n.starts_with_b(w_s_n.s, "!") ||
                    z_n.starts_with_b(w_s_n.s, "^")) {
                    z_n.err_s = "bad (data name _..,#..,&..,@..,!..,^..) (" + w_s_n.s + ") "; mode = CMD_ERR; goto L10;
                }
                // A "$" name reuses an existing definition through set_old_data_data_b and adds
                // "SET{name=$name};" to the BEGIN section. It is allowed for SET and WORK items,
                // and for DATA items only in NOT programs.
                if (z_n.starts_with_b(w_s_n.s, "$")) {
                    w_s_n.s = z_n.trim_s(z_n.substring_s(w_s_n.s, 1));
                    if (z_n.equal_b(program_s, "NOT") && z_n.equal_b(cmd_s, "DATA") || !z_n.equal_b(cmd_s, "DATA")) {
                        bool sw_old_b = set_old_data_data_b(w_s_n.s);
                        w_data_n.data_s = set_data_data_s;
                        swk_n.c         = set_data_type_c;
                        if (!sw_old_b) { mode = CMD_ERR_NAME; goto L10; }
                        ((ii_data_l)z_n.get_n(etc_a, BEGIN)).section1_s += "SET{" + w_s_n.s + "=$" + w_s_n.s + "};";
                    } else {
                        mode = CMD_ERR_NAME; goto L10;
                    }
                }
                if (z_n.equal_b(w_s_n.s,"")) { z_n.err_s = "data name is null"; mode = CMD_ERR; goto L10; }
                if (find_name_b(w_s_n.s))    { z_n.err_s = "same (data name) \"" + w_s_n.s + "\""; mode = CMD_ERR; goto L10; }
                w_data_n.name_s  = w_s_n.s;
                name_s = z_n.dot_string_s(w_data_n.name_s);
                // The default title is the dotted name with the job permission cut off at a fixed
                // offset. With job_permission_s "XYZW", "XYZW_AMOUNT" has its "_" at 4, so the
                // title starts at 5 and is "AMOUNT"; "XYZWAMOUNT" starts at 4 and gives the same
                // result. When the name also carries z_n.part_s after the permission, the cut is
                // at 6, or at 7 when "_" is at 6.
                if (z_n.length(name_s) > 3 && z_n.starts_with_b(name_s, job_permission_s)) {
                    ix = z_n.index(name_s, '_');
                    if (z_n.length(name_s) > 5 && z_n.starts_with_b(name_s, job_permission_s + z_n.part_s)) {
                        if (ix == 6)   { ix = 7; } else { ix = 6; }
                    } else {
                        if (ix == 4)   { ix = 5; } else { ix = 4; }
                    }
                    w_data_n.title_s = z_n.substring_s(name_s, ix);
                } else {
                    w_data_n.title_s = name_s;
                }
                // The second brace group gives length1, length2, type1 and type2. Each "$" entry
                // is replaced by the value that set_data_b finds for it before the numbers are
                // read.
                if (!z_n.prog_word_b(w_s_n, "}"))  { mode = CMD_ERR; goto L10; }
                if (!z_mt_n.edit_b(w_s_n,w_s_n.s)) { mode = CMD_ERR; goto L10; }
                sx      = z_n.split_sx(w_s_n.s, ',');
                for(ix = 0; z_n.count(sx) > ix; ix++) {
                    w_s_n.s = z_n.trim_s((string)sx[ix]);
                    if (!z_n.equal_b(w_s_n.s,"") && z_n.get_c(w_s_n.s,0) == '$') {
                        ii_zz_l value_n  = new ii_zz_l();
                        bool    sw_set_b = set_data_b(value_n, w_name_n, w_s_n.s);
                        sx[ix] = value_n.s;
                        if (!sw_set_b) {
                            mode = CMD_ERR; break;
                        }
                    }
                }
                if (CMD_ERR == mode) { goto L10; }
                w_data_n.length1 = z_n.to_int(z_n.trim_s((string)sx[0]), '+', 0, 1);
                if (!z_n.return_b)     { mode = CMD_ERR; goto L10; }
                if (1 < z_n.count(sx)) {
                    w_data_n.length2 = z_n.to_int(z_n.trim_s((string)sx[1]), '+', 0, 1);
                    if (!z_n.return_b)   { mode = CMD_ERR; goto L10; }
                }
                if (2 < z_n.count(sx)) {
                    w_data_n.type1_s = !z_n.equal_b(z_n.trim_s((string)sx[2]),"") ? z_n.trim_s((string)sx[2]) : " ";
                    // A blank type1 is stored as one space. A type1 of several characters may not
                    // contain +, -, D, F, T or E, which are valid only alone.
                    if (1 < z_n.length(w_data_n.type1_s)) {
                        if (z_n.index(w_data_n.type1_s,'+') != -1) { mode = CMD_ERR_TYPE1; goto L10; }
                        if (z_n.index(w_data_n.type1_s,'-') != -1) { mode = CMD_ERR_TYPE1; goto L10; }
                        if (z_n.index(w_data_n.type1_s,'D') != -1) { mode = CMD_ERR_TYPE1; goto L10; }
                        if (z_n.index(w_data_n.type1_s,'F') != -1) { mode = CMD_ERR_TYPE1; goto L10; }
                        if (z_n.index(w_data_n.type1_s,'T') != -1) { mode = CMD_ERR_TYPE1; goto L10; }
                        if (z_n.index(w_data_n.type1_s,'E') != -1) { mode = CMD_ERR_TYPE1; goto L10; }
                    }
                }
                // type2 must be C, Z or E for the signed numeric types + and -, and I, L, K, X, *
                // or R for all other types. An empty part leaves it unchanged.
                if (3 < z_n.count(sx)) {
                    w_s_n.s  = z_n.trim_s((string)sx[3]);
                    if (!z_n.equal_b(w_s_n.s,"")) {
                        if (z_n.equal_b(w_data_n.type1_s,"+","-")) {
                            if (z_n.equal_b(w_s_n.s,"C","Z","E")) {
                                w_data_n.type2_c = z_n.get_c(w_s_n.s, 0);
                            } else { mode = CMD_ERR_TYPE2; goto L10; }
                        } else if (z_n.equal_b(w_s_n.s,"I","L","K","X","*","R")) {
                            w_data_n.type2_c = z_n.get_c(w_s_n.s,0);
                        } else { mode = CMD_ERR_TYPE2; goto L10; }
                    }
                }

                // A digit mark widens the stored length. length0 is the display width: 0 leaves
                // the width to the form placeholder or the SET layout, widths above 80 are capped
                // unless mark2_c is N, and numeric, D, E and T types add room for their extra
                // characters.
                w_data_n.length1 += w_data_n.mark5;
                w_data_n.length0  = w_data_n.length1;

                if (w_data_n.length0 == 0) { mode = CMD_CHECK; goto L9; }
                if (w_data_n.mark2_c != 'N' && 80 < w_data_n.length1) { w_data_n.length0 = 80; }
                // For a "-" type with length1 9 and length2 2, length0 becomes 9 + 1 for the sign
                // + 1 for the point + (9-1-2)/3 = 2 separators, which is 13. A C or E type2 adds
                // no separators, and a length1 equal to length2 adds one more column.
                switch(z_n.get_c(w_data_n.type1_s, 0)) {
                    case '-' :
                        w_data_n.length0++;
                        goto case '+';
                    case '+' :
                        if (0 < w_data_n.length2) {
                            w_data_n.length0 +=1;
                        }
                        if (!z_n.equal_b(w_data_n.type2_c,'C','E')) {
                            w_data_n.length0 += (w_data_n.length1-1-w_data_n.length2) / 3;
                        }
                        if (w_data_n.length1 == w_data_n.length2) {
                            w_data_n.length0 +=1;
                        }
                        break;
                    // D widths of 8 or 9 grow to 10. E and T widths grow from 8-9 to 10, 12-13 to
                    // 16, 14-16 to 19 and 17-22 to 23; other widths stay as they are.
                    case 'D' :
                        if (7 < w_data_n.length0 && 10 > w_data_n.length0) { w_data_n.length0 = 10; }
                        break;
                    case 'E' :
                    case 'T' :
                        if (       7 < w_data_n.length0 && 10 > w_data_n.length0) {
                            w_data_n.length0 = 10;
                        } else if (11 < w_data_n.length0 && 14 > w_data_n.length0) {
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
            }

            // Up to six optional "{...}" groups follow in a fixed order: check_s, check2_s,
            // message_s, dictionary_check_s, dictionary_table_s and dictionary_left_s. Before each
            // group, "{{" ends the groups and starts the section body. Otherwise reading is reset
            // to just after the single "{" before the group text is read.
            if (CMD_CHECK >= mode) {
                if (z_n.prog_left_b("{")) {
                    ix2  = z_n.prog_n.i;
                    if (z_n.prog_left_b("{")) {
                        mode = CMD_SECTION;
                        goto L9;
                    }
                    z_n.prog_n.i = ix2;
                    if (!z_n.prog_word_b(w_s_n, "}")) {
                        mode = CMD_ERR; goto L10;
                    }
                    w_data_n.check_s = w_s_n.s;
                }
                if (z_n.prog_left_b("{")) {
                    ix2  = z_n.prog_n.i;
                    if (z_n.prog_left_b("{")) {
                        mode = CMD_SECTION;
                        goto L9;
                    }
                    z_n.prog_n.i = ix2;
                    if (!z_n.prog_word_b(w_s_n, "}")) {
                        mode = CMD_ERR; goto L10;
                    }
                    w_data_n.check2_s = w_s_n.s;
                }
                if (z_n.prog_left_b("{")) {
                    ix2  = z_n.prog_n.i;
                    if (z_n.prog_left_b("{")) {
                        mode = CMD_SECTION;
                        goto L9;
                    }
                    z_n.prog_n.i = ix2;
                    if (!z_n.prog_word_b(w_s_n, "}")) {
                        mode = CMD_ERR; goto L10;
                    }
                    w_data_n.message_s = w_s_n.s;
                }
                if (z_n.prog_left_b("{")) {
                    ix2  = z_n.prog_n.i;
                    if (z_n.prog_left_b("{")) {
                        mode = CMD_SECTION;
                        goto L9;
                    }
                    z_n.prog_n.i = ix2;
                    if (!z_n.prog_word_b(w_s_n, "}")) {
                        mode = CMD_ERR; goto L10;
                    }
                    w_data_n.dictionary_check_s = w_s_n.s;
                }
                if (z_n.prog_left_b("{")) {
                    ix2  = z_n.prog_n.i;
                    if (z_n.prog_left_b("{")) {
                        mode = CMD_SECTION;
                        goto L9;
                    }
                    z_n.prog_n.i = ix2;
                    if (!z_n.prog_word_b(w_s_n, "}")) {
                        mode = CMD_ERR; goto L10;
                    }
                    w_data_n.dictionary_table_s = w_s_n.s;
                }
                if (z_n.prog_left_b("{")) {
                    ix2  = z_n.prog_n.i;
                    if (z_n.prog_left_b("{")) {
                        mode = CMD_SECTION;
                        goto L9;
                    }
                    z_n.prog_n.i = ix2;
                    if (!z_n.prog_word_b(w_s_n, "}")) {
                        mode = CMD_ERR; goto L10;
                    }
                    w_data_n.dictionary_left_s = w_s_n.s;
                }
                // After the groups, "{{" opens a section and anything else is the title. The read
                // position is restored when only one "{" was present, so that text stays part of
                // the title.
                ix2  = z_n.prog_n.i;
                if (z_n.prog_left_b("{") && z_n.prog_left_b("{")) {
                    mode = CMD_SECTION;
                } else {
                    z_n.prog_n.i = ix2;
                    mode = CMD_TITLE;
                }
            } else {

                // ix2 keeps the start of the section body across the SECTION_END passes, which
                // re-enter below this line.
                if (CMD_SECTION >= mode) {
                    ix2  = z_n.prog_n.i;
                }
                // The body ends at "}}". Each pass reads to the next "}" and, unless another "}"
                // follows at once, loops back through SECTION_END. The stored length stops before
                // the first brace of the pair, so "{{A}B}}" gives "A}B". The body must close on
                // the same line, because no new line is fetched.
                if (CMD_SECTION_END >= mode) {
                    if (!z_n.prog_word_b(w_s_n, "}")) {
                        mode = CMD_ERR; goto L10;
                    }
                    ix1  = z_n.prog_n.i;
                    if (!z_n.prog_left_b("}")) { mode = CMD_SECTION_END; goto L9; }
                    w_data_n.section1_s = z_n.trim_s(z_n.substring_s(z_n.prog_s_n.s, ix2, ix1-ix2-1));
                }
                // Any text that follows becomes the title, replacing the one derived from the
                // name.
                if (CMD_TITLE >= mode) {
                    if (z_n.length(z_n.prog_s_n.s) > z_n.prog_n.i) { w_data_n.title_s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i); }
                    // Items named Z_... without a mark1 default to "*", and to mark2 "O" when
                    // mark2 is blank.
                    if (w_data_n.mark1_c == ' ' && z_n.starts_with_b(name_s, "Z_")) { w_data_n.mark1_c = '*'; if (w_data_n.mark2_c == ' ') { w_data_n.mark2_c = 'O'; } }
                    // Key items (mark K, not WORK) join the comma list program_name_key_s, and the
                    // last key DATA item is kept in data_key_cnt. Unmarked DATA items join
                    // program_name_data_s, and any such item resets CONTROL_IX[C_3] from 2 to 0.
                    if (w_data_n.mark1_c == 'K' && !z_n.equal_b(cmd_s, "WORK")) {
                        if (z_n.equal_b(cmd_s,"DATA")) { data_key_cnt = z_n.count(data_a) - 1; }
                        program_name_key_s += program_name_key_sep_s + name_s;
                        program_name_key_sep_s = ",";
                    } else if (w_data_n.mark1_c == ' ' && z_n.equal_b(cmd_s,"DATA")) {
                        program_name_data_s += program_name_data_sep_s + name_s;
                        program_name_data_sep_s = ",";
                        if (CONTROL_IX[C_3] == 2) { CONTROL_IX[C_3] = 0; }
                    }
                    if (z_n.equal_b(cmd_s,"DATA")) {
                        data_all_s     += (!z_n.equal_b(data_all_s, "")     ? "," : "") + w_data_n.name_s;
                        data_all_sql_s += (!z_n.equal_b(data_all_sql_s, "") ? "," : "") + z_mt_n.set_alias_column_name_s(w_data_n.name_s);
                    }
                    // The last DATA item and the last SET item that take input (mark2 blank, /, !
                    // or #) are remembered, so the end stage can give them an end mark.
                    if (z_n.equal_b(w_data_n.mark2_c,' ','/','!','#')) {
                        if (z_n.equal_b(cmd_s,"DATA")) { data_input_end_cnt = z_n.count(data_a) - 1; }
                        else if (z_n.equal_b(cmd_s,"SET")) { set_input_end_cnt = z_n.count(set_a) - 1; }
                    }

                    // format-dictionary
                    ix3  = 0;
                    ii_zz_l xx_s  = new ii_zz_l();
                    ii_zz_l xx2_s = new ii_zz_l();
                    ii_zz_l xx3_s = new ii_zz_l();
                    ii_zz_l xx4_s = new ii_zz_l();
                    // z_mt_n.alias_s fills four result holders and x_s for the item; these decide
                    // below whether its dictionary, check and section texts are kept.
                    z_n.x_s = z_mt_n.alias_s(xx_s, xx2_s, xx3_s, xx4_s, w_data_n);
                    ii_zz_l dict_s_n    = new ii_zz_l();
                    ii_zz_l swk_s_n     = new ii_zz_l();
                    ii_zz_l dict2_s_n   = new ii_zz_l();
                    ii_zz_l w_name2_s_n = new ii_zz_l();
                    // For SECTION1, SECTION2 or LISTBOX dictionary checks, the texts are cleared
                    // when the dictionary table is the main table and control C_SAME is not set,
                    // or when xx4_s.i is 0. Otherwise the table found for "&alias.TABLE" must
                    // match the dictionary table, and section1_s is dropped for LISTBOX items and
                    // for O and N marks.
                    if (z_n.equal_b(w_data_n.dictionary_check_s,"SECTION1","SECTION2") || z_n.starts_with_b(w_data_n.dictionary_check_s,"LISTBOX")) {
                        z_mt_n.edit_b(dict_s_n, w_data_n.dictionary_table_s);
                        z_mt_n.edit_b(swk_s_n, table_s);
                        if (z_n.equal_b(dict_s_n.s,swk_s_n.s) && CONTROL_IX[C_SAME] == 0 || xx4_s.i == 0) {
                            ix3                 = 9;
                            w_data_n.section1_s = "";
                        } else if (set_data_b(dict2_s_n, w_name2_s_n, "&" + z_n.x_s + ".TABLE")) {
                            z_mt_n.edit_b(swk_s_n, dict2_s_n.s);
                            if (!z_n.equal_b(dict_s_n.s,swk_s_n.s)) {
                                z_n.err_s = "not equal (table name) (&" + z_n.x_s + ")!='" + z_n.dot_string_s(dict_s_n.s) + "'"; mode = CMD_ERR; goto L10;
                            }
                            if (xx3_s.i != 0 || xx_s.i != 0 || z_n.equal_b(w_data_n.mark2_c, 'O', 'N')) {
                                if (z_n.starts_with_b(w_data_n.dictionary_check_s,"LISTBOX")) {
                                    w_data_n.section1_s = "";
                                } else if (z_n.equal_b(w_data_n.mark2_c, 'O', 'N')) {
                                    w_data_n.section1_s = "";
                                } else if (z_n.equal_b(w_data_n.dictionary_check_s,"SECTION2")) {
                                    // For SECTION2, a leading SQL_SET{...} loses its body:
                                    // "SQL_SET{A=1}X" becomes "SQL_SET{}X", keeping the first 8
                                    // characters and everything from the first "}" on.
                                    if (z_n.starts_with_b(w_data_n.section1_s,"SQL_SET{")) {
                                        if (7 < (ix1 = z_n.index(w_data_n.section1_s,'}'))) {
                                            w_data_n.section1_s = z_n.substring_s(w_data_n.section1_s, 0, 8) + z_n.substring_s(w_data_n.section1_s, ix1);
                                        }
                                    }
                                }
                            }
                        }
                    } else {
                        // Other items drop a check2_s that is a SELECT statement, and drop all
                        // three texts when xx2_s.i is nonzero.
                        if (z_n.starts_with_b(z_n.trim_s(z_n.upper_s(w_data_n.check2_s)), "SELECT ")) { w_data_n.check2_s = ""; }
                        if (xx2_s.i != 0) {
                            w_data_n.section1_s = w_data_n.check2_s = w_data_n.check_s = "";
                        }
                    }
                    if (ix3 == 9) {
                        w_data_n.section1_s = w_data_n.check2_s = w_data_n.check_s = "";
                    }
                    // The WORK item is complete, so the section kind saved at WORK= comes back.
                    if (z_n.equal_b(cmd_s, "WORK"))    { sw_data  = sw_data_save; }

                }
                // Steps past the current entry. Loop jumps and COPY jumps set program_cnt directly
                // instead.
                if (CMD_NEXT >= mode) {
                    program_cnt += 3;
                }
                // When the cursor reaches the end of the innermost COPY range, it returns to the
                // saved line and both stacks drop their top entry. Mode COPY_END re-runs this
                // check without stepping, so several ranges that end together unwind in one go.
                if (CMD_COPY_END >= mode) {
                    if (z_n.count(copy_end_a) > 0 && (int)z_n.get_n(copy_end_a, z_n.count(copy_end_a) - 1) <= program_cnt) {
                        program_cnt  = (int)z_n.get_n(copy_save_a, z_n.count(copy_save_a) - 1);
                        z_n.remove_v(copy_end_a, z_n.count(copy_end_a) - 1);
                        z_n.remove_v(copy_save_a, z_n.count(copy_save_a) - 1);
                        mode      = CMD_COPY_END;
                    } else {
                        mode      = CMD_FETCH;
                    }
                } else if (CMD_REPEAT >= mode) {
                    repeat_cnt  ++;
                    program_cnt   = repeat_start;
                    mode          = CMD_FETCH;
                } else if (CMD_REPEAT0 >= mode) {
                    repeat0_cnt ++;
                    program_cnt   = repeat0_start;
                    mode          = CMD_FETCH;
                } else if (CMD_REPEAT2 >= mode) {
                    repeat2_cnt ++;
                    program_cnt   = repeat2_start;
                    mode          = CMD_FETCH;
                } else {
                    // At the end, unfinished loops first get their remaining passes, inner level
                    // first. A TIME main program needs no layout. If fewer PROGRAM= lines existed
                    // than list entries, z_n.sw_program is set to the last list index and the
                    // layout is skipped.
                    if (CMD_END >= mode) {
                        if (repeat2_cnt < repeat2_max) { mode = CMD_REPEAT2; goto L9; }
                        if (repeat_cnt  < repeat_max)  { mode = CMD_REPEAT;  goto L9; }
                        if (repeat0_cnt < repeat0_max) { mode = CMD_REPEAT0; goto L9; }
                        if (z_n.equal_b(z_n.main_program_s, "TIME")) { return true; }
                        if (program_no  < z_n.count(z_mt_n.program_list_n.a)) {
                            z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - 1;
                            return true;
                        }
                        ix1 = 0;
                        ix1 = 1;
                        // SET items are laid out from set_a[1] on. Each one gets a label of its
                        // title plus "+" for keys or "*" otherwise, followed by "#" for input
                        // items or "=" for display items. N items are not shown and only get a
                        // default width of 80.
                        for(; ix1 < z_n.count(set_a); ix1++) {
                            w_data_n = (ii_data_l)z_n.get_n(set_a, ix1);
                            if (w_data_n.mark1_c == 'K' && w_data_n.mark2_c != 'O') { sw_set_key_input_b = true; }
                            swk_s  = (w_data_n.mark1_c == 'K') ? "+" : "*";
                            if (z_n.equal_b(w_data_n.mark2_c,' ','!','/','#')) { sw_set_input_b = true; mark_s = "#"; if (set_start == 0) { set_input_start = ix1; } set_start = 1; }
                            else if (w_data_n.mark2_c == 'N')                  { if (w_data_n.length0 == 0) { w_data_n.length0 = 80; } continue; }
                            else                                               { mark_s = "="; }
                            ii_zz_l title_swk_n = new ii_zz_l();
                            z_mt_n.edit_b(title_swk_n, w_data_n.title_s);
                            w_data_n.title_s = title_swk_n.s;
                            name_s   = w_data_n.title_s + swk_s + mark_s;
                            ix3      = z_n.form_length(name_s);
                            // Signed numeric types default type2 to Z, and a C type2 becomes E.
                            if (z_n.equal_b(w_data_n.type1_s,"+","-")) {
                                if      (w_data_n.type2_c == ' ' ) { w_data_n.type2_c = 'Z'; }
                                else if (w_data_n.type2_c == 'C' ) { w_data_n.type2_c = 'E'; }
                            }

                            // An item without a width takes the rest of its 80-column row, or 79
                            // minus the label width when the row is already full.
                            if (w_data_n.length0 == 0) {
                                ix2 = 80 - (len + ix3); if (1 > ix2) { ix2 = 79 - ix3; }
                                w_data_n.length0 = ix2; w_data_n.length1 = ix2;
                            }
                            if (click_set_top == -1) {
                                click_set_top  = len2;
                            }
                            // The label moves to a new row when label and field together would
                            // pass column 80; a field of 81 columns or more is not counted here.
                            // With the cursor at column 1 of row 4, a label 10 wide and a field of
                            // 20, the label goes at column 1, the field at column 12, and with no
                            // filler the next item starts at column 32.
                            if (80 < len + ix3 + (81 <= ix3 + w_data_n.length0 ? 0 : w_data_n.length0)) { len2++; len = 1; }
                            display_v(name_s, len2, len, ix3, 'N');
                            len += ix3;
                            // A field that does not fit after its label goes to column 1 of the
                            // next row.
                            if (80 < len + w_data_n.length0)   { len2++; len = 1; }
                            // Rows 4 to 13 give the ten SET lines the message refers to.
                            if (13 < len2) { z_n.err_s = "over (display 10 line SET=)"; mode = CMD_ERR; break; }
                            w_data_n.line   = len2;
                            w_data_n.column = len + (len == 1 ? 0 : 1);
                            len     += w_data_n.length0;
                            len     += 1 + w_data_n.filler;
                            click_set_bottom = len2;
                        }
                        if (CMD_ERR == mode) { goto L10; }
                        // With no SET items shown, the SET area collapses to row 2.
                        if (click_set_top == -1) {
                            click_set_bottom  = click_set_top = 2;
                        }

                        // The last input DATA item and the last input SET item get the end marks /
                        // and # when their mark2 is blank.
                        if (data_input_end_cnt != -1 && ((ii_data_l)z_n.get_n(data_a, data_input_end_cnt)).mark2_c == ' ') {
                            ((ii_data_l)z_n.get_n(data_a, data_input_end_cnt)).mark2_c = '/'; }
                        if (set_input_end_cnt  != -1 && ((ii_data_l)z_n.get_n(set_a, set_input_end_cnt)).mark2_c == ' ') {
                            ((ii_data_l)z_n.get_n(set_a, set_input_end_cnt)).mark2_c = '#'; }
                        bool  sw1_cnt     = true;
                        int   sw1_skip    = 0;
                        // INPUT programs indent the first form line that holds a placeholder so
                        // that its first non-blank character is at index 13; OUTPUT programs with
                        // control C_0 use index 2. data_a[0] is placed on that line.
                        if (z_n.equal_b(program_s,"INPUT")) {
                            sw1_skip    = 13;
                        } else if (z_n.equal_b(program_s,"OUTPUT") && CONTROL_IX[C_0] == 1) {
                            sw1_skip    = 2;
                        }
                        ix1   = 0; ix         = ix1; ix2             = ix1;

                        for(; ix < z_n.count(form_a); ix++) {
                            int    sw2      = 1;
                            int    data_len = 0;
                            // Tabs in the form text become blanks, so every tab left afterwards
                            // marks a placeholder.
                            string a_s      = z_n.replace_s((string)z_n.get_n(form_a, ix), '\t', ' ');
                            string form_s   = "";
                            sw1_pos = pos = 0;
                            // Each run of '@' becomes a tab followed by a character whose code is
                            // the run length, so "Qty @@@@" turns into "Qty " plus a tab and the
                            // character with code 4.
                            for (; sw1_pos < z_n.length(a_s); sw1_pos = ix2) {
                                if ((pos = z_n.index(a_s, '@', sw1_pos)) == -1) {
                                    form_s += z_n.substring_s(a_s, sw1_pos);
                                    break;
                                }
                                for (ix2 = pos; ix2 < z_n.length(a_s); ix2++) {
                                    if (z_n.get_c(a_s, ix2) != '@') { break; }
                                }
                                form_s += z_n.substring_s(a_s, sw1_pos, pos - sw1_pos) + '\t' + (char)(ix2 - pos);
                            }
                            ii_zz_l form_line_n = new ii_zz_l();
                            z_mt_n.edit_b(form_line_n, form_s);
                            form_s = form_line_n.s;
                            sw1_pos = pos = 0;
                            // The line is walked one placeholder at a time, with sw2 as the
                            // 1-based display column. The text before each marker becomes a
                            // literal entry in form_data_a, and each marker is given to the next
                            // data_a item that is not marked N, starting after data_a[0].
                            while(sw1_pos < z_n.length(form_s)) {
                                if ((pos = z_n.index(form_s, '\t', sw1_pos)) == -1) {
                                    pos = z_n.length(form_s);
                                } else {
                                    if (form_occurs_start == -1) { form_occurs_start = ix; }
                                    if (sw1_cnt) {
                                        sw1_cnt = false;
                                        if (0 < sw1_skip) {
                                            ((ii_data_l)z_n.get_n(data_a, 0)).line = ix;
                                            for(int space_ix = 0; space_ix < z_n.length(form_s); space_ix++) {
                                                if (z_n.get_c(form_s, space_ix) == ' ') { continue; }
                                                if (space_ix < sw1_skip) {
                                                    space_ix  = sw1_skip - space_ix;
                                                    form_s    = z_n.pad_end_s("", space_ix, ' ') + form_s;
                                                    pos      += space_ix;
                                                }
                                                break;
                                            }
                                            sw1_skip    = 0;
                                        }
                                    }
                                }
                                // Leading blanks only move the column. A literal is stored trimmed
                                // at its end, with its display width as its length, and widens the
                                // form when it passes form_x_max. A literal that touches the next
                                // placeholder gets one extra column of gap.
                                while(z_n.length(form_s) > sw1_pos && z_n.get_c(form_s, sw1_pos) == ' ') { sw1_pos++; sw2++; }
                                if (sw1_pos < pos) {
                                    ii_data_l form_data_n = new ii_data_l(z_n);
                                    form_data_n.data_s  = z_n.substring_s(form_s, sw1_pos, pos-sw1_pos);
                                    form_data_n.line    = ix;
                                    form_data_n.column  = sw2;
                                    if (0 < pos && z_n.get_c(form_s, pos-1) != ' ') { sw2++; }
                                    sw2                += z_n.form_length(form_data_n.data_s);
                                    form_data_n.data_s  = z_n.trim_end_s(form_data_n.data_s);
                                    form_data_n.length0 = z_n.form_length(form_data_n.data_s);
                                    form_data_n.length1 = z_n.form_length(form_data_n.data_s);
                                    form_data_n.org_color_v("N", z_n);
                                    if (0 < form_data_n.length0) { z_n.add_v(form_data_a, form_data_n); }
                                    if (form_x_max < sw2)   { form_width_v(sw2); }
                                }
                                // Stops at the end of the line, and also once every data item has
                                // been given a place.
                                if (pos == z_n.length(form_s)) { break; }
                                ix1++;
                                for(; ix1 < z_n.count(data_a) && ((ii_data_l)z_n.get_n(data_a, ix1)).mark2_c == 'N'; ix1++) { }
                                if (ix1 >= z_n.count(data_a))      { break; }
                                // Only a line or column that is still 0 is taken from the
                                // placeholder.
                                if (((ii_data_l)z_n.get_n(data_a, ix1)).line   == 0) { ((ii_data_l)z_n.get_n(data_a, ix1)).line   = ix; }
                                if (((ii_data_l)z_n.get_n(data_a, ix1)).column == 0) { ((ii_data_l)z_n.get_n(data_a, ix1)).column = sw2; }
                                // The character after the tab gives the placeholder width.
                                data_len = z_n.get_c(form_s, pos+1);
                                // An item without a width takes the placeholder width, and for
                                // signed numeric types length1 keeps only the digits. For 13 '@'
                                // and a "-" item with length2 2, one column goes to the sign, one
                                // to the point and (13-2-2)/4 = 2 to separators, so length1 is 9.
                                if (((ii_data_l)z_n.get_n(data_a, ix1)).length0 == 0) {
                                    ((ii_data_l)z_n.get_n(data_a, ix1)).length0 = data_len;
                                    ((ii_data_l)z_n.get_n(data_a, ix1)).length1 = ((ii_data_l)z_n.get_n(data_a, ix1)).length0;
                                    if (z_n.equal_b(z_n.get_c(((ii_data_l)z_n.get_n(data_a, ix1)).type1_s,0),'+','-')) {
                                        int sign_len = 0;
                                        if (z_n.get_c(((ii_data_l)z_n.get_n(data_a, ix1)).type1_s,0) == '-') { sign_len++; }
                                        if (0 < ((ii_data_l)z_n.get_n(data_a, ix1)).length2)       { sign_len++; }
                                        if (!z_n.equal_b(((ii_data_l)z_n.get_n(data_a, ix1)).type2_c,'C','E')) {
                                            sign_len += (((ii_data_l)z_n.get_n(data_a, ix1)).length1 - sign_len - ((ii_data_l)z_n.get_n(data_a, ix1)).length2) / 4;
                                        }
                                        ((ii_data_l)z_n.get_n(data_a, ix1)).length1 -= sign_len;
                                    }
                                }
                                // The column moves past the field. A shorter field still uses the
                                // whole placeholder. A longer one takes over the blanks it
                                // overlaps, up to its extra width, and adds one gap column if text
                                // follows.
                                sw1_pos   = pos + 2;
                                sw2      += ((ii_data_l)z_n.get_n(data_a, ix1)).length0;
                                if (data_len > ((ii_data_l)z_n.get_n(data_a, ix1)).length0) {
                                    sw2  += data_len - ((ii_data_l)z_n.get_n(data_a, ix1)).length0;
                                } else {
                                    for(ix2 = ((ii_data_l)z_n.get_n(data_a, ix1)).length0 - data_len; 0 < ix2 && sw1_pos < z_n.length(form_s); ix2--, sw1_pos++) {
                                        if (z_n.get_c(form_s, sw1_pos) != ' ') { break; }
                                    }
                                    if (sw1_pos < z_n.length(form_s) && z_n.get_c(form_s, sw1_pos) != ' ') { sw2++; }
                                }
                                if (form_x_max < sw2)   { form_width_v(sw2); }
                            }
                        }
                        // Data items left without a placeholder each get an empty form line of
                        // their own after the form. They are placed at column sw1_skip + 1, which
                        // is 1 unless no form line held a placeholder.
                        if (z_n.count(form_a) != 0) {
                            ix1++;
                            for(; ix1 < z_n.count(data_a); ix1++) {
                                if (((ii_data_l)z_n.get_n(data_a, ix1)).mark2_c != 'N') {
                                    if (sw1_cnt) {
                                        sw1_cnt = false;
                                        ((ii_data_l)z_n.get_n(data_a, 0)).line = ix;
                                        if (form_occurs_start == -1) { form_occurs_start = ix; }
                                    }
                                    if (((ii_data_l)z_n.get_n(data_a, ix1)).line   == 0) { ((ii_data_l)z_n.get_n(data_a, ix1)).line   = ix; }
                                    if (((ii_data_l)z_n.get_n(data_a, ix1)).column == 0) { ((ii_data_l)z_n.get_n(data_a, ix1)).column = sw1_skip + 1; }
                                    sw1_skip    = 0;
                                    z_n.add_v(form_a, "");
                                    ix++;
                                }
                            }
                        }
                        // With no form lines, ii_format_l.format builds the layout instead. M and
                        // NOT programs show the form once: form_high_v is called when the form is
                        // taller than form_y_max, otherwise the height is set to the form's unless
                        // control C_HIGH is set, and data items are shown from data_start on.
                        if (z_n.count(form_a) == 0) {
                            ii_format_l.format(z_n, z_mt_n);
                        } else if (z_mt_n.program_c == 'M' || z_n.equal_b(program_s,"NOT")) {
                            scroll_y_line_top = 4;
                            for(ix = 0; z_n.count(form_data_a) > ix; ix++) {
                                display_v(1,  (ii_data_l)z_n.get_n(form_data_a, ix), line_offset + line_start - 1, column_offset);
                            }
                            if ((line_max = line_start + z_n.count(form_a) - 1) > form_y_max) {
                                form_high_v(line_max);
                            } else if (CONTROL_IX[C_HIGH] == 0) {
                                form_y_max   = line_max;
                                sw_resize_b  = true;
                            }
                            for(ix = data_start; z_n.count(data_a) > ix; ix++) {
                                display_v(1,  (ii_data_l)z_n.get_n(data_a, ix), line_offset + line_start - 1, column_offset);
                            }
                        } else {
                            // Other programs get a list. The form lines from form_occurs_start on
                            // make up one record of line_offset lines, repeated line_occurs times
                            // below the SET area between two rows of "=". The lines before
                            // form_occurs_start are shown once above the records.
                            sw_y_scroll       = 2;
                            sw_resize_b       = true;
                            y_largechange     = 0;
                            y_maximum         = 0;
                            if (line_start == -1) {
                                line_offset       = 1;
                                line_start        = 3;
                            } else {
                                line_offset       = z_n.count(form_a) - form_occurs_start;
                                if    (4 > click_set_bottom)                  { line_start = 5; }
                                else                                          { line_start = click_set_bottom+2; }
                                click_data_top     = line_start - 1;
                                if (line_offset != 0 && !z_n.equal_b(program_s,"NOT")) {
                                    // Records per screen = (form height with C_HIGH, else the
                                    // desktop height, minus click_data_top, minus 1, minus the
                                    // header lines) / lines per record. The result is capped by
                                    // LINE= and raised to at least 1. A desktop of 40, a top row
                                    // of 4, one header line and 3-line records give (40-4-1-1)/3 =
                                    // 11.
                                    line_occurs       = ((CONTROL_IX[C_HIGH] != 0 ? form_y_max : z_mt_n.form_y_desktop) - click_data_top - 1 - form_occurs_start) / line_offset;
                                    if (line_default != 0 && line_occurs > line_default) { line_occurs = line_default; }
                                }
                                if    (0 < form_occurs_start) {
                                    form_display_v(0, form_occurs_start - 1, line_start);
                                }
                                if (line_occurs == 0) { line_occurs = 1; }
                                pos       = line_start;
                                for(ix = 0; ix < line_occurs; ix++) {
                                    form_display_v(form_occurs_start, z_n.count(form_a), pos);
                                    pos   += line_offset;
                                }
                                w_s_n.s     = z_n.pad_end_s("", z_n.X_MAX, '=');
                                paint_list_n.add_v(w_s_n.s, click_data_top, 1, z_n.X_MAX, z_n.font_s, z_n.Font_n, z_n.Brush_nx[z_mt_n.BACKCOLOR], z_n, z_mt_n);
                                pos  += form_occurs_start;
                                form_y_max         = pos + 1;
                                click_data_bottom  = pos;
                                paint_list_n.add_v(w_s_n.s, click_data_bottom, 1, z_n.X_MAX, z_n.font_s, z_n.Font_n, z_n.Brush_nx[z_mt_n.BACKCOLOR], z_n, z_mt_n);
                                column_occurs    = 1;
                            }
                        }
                        // form_data_b(0) must succeed before the SET fields are painted blank in
                        // their item colors; N items and items without a width are left out.
                        if (!form_data_b(0)) { return false; }
                        for(ix1 = 1; z_n.count(set_a) > ix1; ix1++) {
                            w_data_n = (ii_data_l)z_n.get_n(set_a, ix1);
                            if (w_data_n.mark2_c != 'N' && w_data_n.length0 != 0) {
                                paint_list_n.add_v("", w_data_n.line, w_data_n.column, w_data_n.length0, w_data_n.font_s, w_data_n.Font_n, w_data_n.org_Brush_n, z_n, z_mt_n);
                            }
                        }
                        // form_max is the number of records on the screen.
                        form_max        = line_occurs * column_occurs;
                        record_limit    = record_down_limit = 0;
                        z_n.clear_v(sql0_a);
                        // INPUT programs reserve, for each record, one msg_a slot holding -1 and
                        // three empty sql0_a slots per data item, so 11 records of 5 items give 11
                        // and 165 entries. Their down limit equals the record limit unless control
                        // C_2 or C_MAX is set. data_a[0] then becomes a one-column "_START" item
                        // at column 12 for INPUT and column 1 otherwise.
                        if (z_n.equal_b(program_s,"INPUT")) {
                            ((ii_data_l)z_n.get_n(data_a, 0)).column = 12;
                            z_n.clear_v(msg_a);
                            record_limit = form_max;
                            if (CONTROL_IX[C_2] == 0 && CONTROL_IX[C_MAX] == 0) {
                                record_down_limit = record_limit;
                            }
                            for(ix = 0; form_max > ix; ix++) {
                                z_n.add_v(msg_a, -1);
                                for(ix1 = 0; z_n.count(data_a) > ix1; ix1++) {
                                    z_n.add_v(sql0_a, "");
                                    z_n.add_v(sql0_a, "");
                                    z_n.add_v(sql0_a, "");
                                }
                            }
                        } else {
                            ((ii_data_l)z_n.get_n(data_a, 0)).column = 1;
                        }
                        ((ii_data_l)z_n.get_n(data_a, 0)).length0  = 1;
                        ((ii_data_l)z_n.get_n(data_a, 0)).length1  = 1;
                        ((ii_data_l)z_n.get_n(data_a, 0)).title_s  = "_START";
                        // When sw_y_scroll is 1, the form scrolls vertically from row 4. The page
                        // is form_y_max - 3 rows, and y_maximum is the content height rounded up
                        // to whole pages, minus 1: pages of 20 and 45 rows of content give 3 pages
                        // and 59.
                        if (sw_y_scroll == 1) {
                            sw_resize_b       = true;
                            scroll_y_line_top = 4;
                            if (CONTROL_IX[C_HIGH] == 0) {
                                form_y_max  = z_mt_n.form_y_desktop;
                            }
                            form_max = y_largechange  = form_y_max - scroll_y_line_top + 1; y_maximum       = line_max - scroll_y_line_top + 1; y_maximum       = (y_maximum / y_largechange + (y_maximum % y_largechange == 0 ? 0 : 1))* y_largechange - 1;
                            scroll_cnt_start  = 0;
                            scroll_cnt_max    = line_max - form_y_max;
                        }
                        // A resize requested by any branch above is applied before the title bar
                        // and header row are drawn.
                        if (sw_resize_b) { z_mt_n.sc_n.resize_v(1); }
                        z_mt_n.title_bar_v();
                        // Row 1 shows a TEST banner with head_c 'R' or the person's name with
                        // head_c 'N'. Column 28 then shows the job name in round brackets or, for
                        // M programs, the title in square brackets.
                        if (z_n.equal_b(z_n.test_s, "TEST")) { display_v("****[ TEST ]****", 1, 1, 16, 'R'); z_n.head_c = 'R'; }
                        else { display_v(z_n.person_name_s, 1, 1, 16, 'N'); z_n.head_c = 'N'; }
                        display_v((z_mt_n.program_c != 'M') ? "(" + z_n.job_name_s + ")" : "[" + z_n.title_s + "]", 1, 28, 32, z_n.head_c);
                        // Unless menu_security_s is X, the first program of a job that is not kind
                        // M or F checks the password. The stored person security is dropped when
                        // the pass date differs from the first 8 characters of the current date
                        // and time. Unless security is A, a remaining security for which
                        // password_b(1) succeeds skips the prompt and goes to BEGIN2.
                        if (!z_n.equal_b(z_n.menu_security_s, "X") && z_mt_n.program_c != 'M' && z_mt_n.program_c != 'F' && program_no == 1) {
                            if (z_n.equal_b(z_mt_n.pass_date_s, "") || !z_n.equal_b(z_mt_n.pass_date_s, z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 8))) { z_n.person_security_s = ""; }
                            if (!z_n.equal_b(z_n.menu_security_s, "A") && !z_n.equal_b(z_n.person_security_s, "") && password_b(1)) { mode = CMD_BEGIN2; goto L9; }
                            // Otherwise the person and password prompts are shown. The security
                            // list becomes the input list, with the password cleared and the
                            // person filled in, and main_v takes over the input.
                            column  = line  = 0;
                            display_v((string)z_n.get_n(z_n.lang_a, z_mt_n.txt_person),     2, 4,                            z_mt_n.txt_person_cnt,   'N');
                            display_v((string)z_n.get_n(z_n.lang_a, z_mt_n.txt_password),   2, 14+z_mt_n.txt_person_cnt,     z_mt_n.txt_password_cnt, 'N');
                            now_a       = z_n.security_a;
                            now_kind_s  = "PASSWORD";
                            now_n       = (ii_data_l)z_n.get_n(z_n.security_a, PASSWORD); now_n.data_s = "";
                            display_v(2);

                            now_cnt     = PERSON; now_n = (ii_data_l)z_n.get_n(now_a, now_cnt); now_n.data_s = z_n.person_s;
                            display_v(2);
                            main_v(Keys.None, false, 0);
                            return true;
                        }
                    }
                    // BEGIN2 runs begin2_v and finishes.
                    if (CMD_BEGIN2 >= mode) {
                        begin2_v();  return true;
                    }
                }
            }
        }

// Every stage change that is not an error loops back to L0.
L9:
        goto L0;

// Item errors that only set a code get their message here; sx and pos still hold the part that
// failed.
L10:
        if (CMD_ERR_NAME == mode) {
            z_n.err_s = "bad name \"" + w_s_n.s + "\"";
        } else if (CMD_ERR_TYPE1 == mode) {
            z_n.err_s = "bad type1 \"" + z_n.trim_s((string)sx[2]) + "\"";
        } else if (CMD_ERR_TYPE2 == mode) {
            z_n.err_s = "bad type2 \"" + z_n.trim_s((string)sx[3]) + "\"";
        } else if (CMD_ERR_MARK == mode) {
            z_n.err_s = "bad mark \"" + z_n.get_c((string)sx[0], pos) + "\"";
        } else if (CMD_ERR_FILLER == mode) {
            z_n.err_s = "not numeric or < 1 filler \"" + z_n.trim_s((string)sx[1]) + "\"";
        }
        // The error location names the source from z_n.program_name_a by the entry's position,
        // where 0 is read as 9 and a position past the list gives no name. It then adds the
        // sequence number padded to six digits and the line text. An empty pos_s, as left by the
        // end of the script, gives no location.
        if (CMD_ERR <= mode) {
            if (z_n.equal_b(pos_s,"")) {
                z_n.err2_s = "";
            } else {
                ix = z_n.to_int(pos_s);
                if (ix == 0) { ix = 9; }
                z_n.err2_s   = (z_n.count(z_n.program_name_a) <= ix ? "" : (string)z_n.get_n(z_n.program_name_a, ix)) + " [" + z_n.pad_start_s(seq_s, 6, '0') + "] " + z_n.prog_s_n.s;
            }
            z_n.err3_s     = "";
            z_mt_n.sw_err  = z_n.SW_ABORT;
            return false;
        }
        return false;
    }
}
