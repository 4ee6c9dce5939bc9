/*
 * Resolves one data-name expression, given as two strings joined together, into a text value in
 * s_ni.s and a one-character type code in type_c_ni.c, and returns false when it cannot. Quoted
 * literals, numbers and 0X character codes return at once. Otherwise an optional [start;count]
 * window and an @modifier are split off. The name is then matched against built-in _ keywords,
 * _FUNC(...)-style calls, &-comparison builders and the ^, @, &, $, # and ! lookups, and any other
 * name is searched in data_a, set_a and work_a. A stage number in loop_end_i routes the result
 * through copy, type, window and modifier steps. Instance fields such as where_and_s, order_by_s,
 * group_by_s, cube_rollup_s, continue_s, o_into_s and o_sql_s carry over between calls, so
 * sequences like _WHERE1 then _WHERE2, or _GROUP1 before _ORDER1, must be resolved in order.
 */
using System;

//=10=COMMON='I21MENU',CLASS='U4.program'
public partial class ii_program_l {
//=10=METHOD='get_data_b',RETURN=true,STATIC=false,ARGU='ii_zz_l s_ni,ii_zz_l type_c_ni,string s1_si,string s2_si,int sw_ii',IOTYPE=''
private bool get_data_b(ii_zz_l s_ni,ii_zz_l type_c_ni,string s1_si,string s2_si,int sw_ii) {
    // The two inputs are joined before anything is parsed, but only s2_si is quoted in the error
    // messages and passed to set_data_err_b. Errors leave false as the return value, with the
    // message either written to z_n.err_s directly or produced by set_data_err_b or
    // set_data_err2_b.
    string wk_data_s = s1_si +s2_si;
    // Both outputs are reset first, so every early return leaves a defined result: empty text with
    // a space as the type.
    s_ni.s =("");
    type_c_ni.c =(' ');
    // c is the data item that the item-only @-modifiers at the end read. The LOOP_TYPE stage sets
    // it to null, so those modifiers fail on computed values instead of reading an unrelated item.
    ii_data_l c = new ii_data_l();
    ii_zz_l to_c = new ii_zz_l();
    ii_zz_l cnt_c = new ii_zz_l();
    // to_c and cnt_c hold the start and count of an optional [start;count] suffix, where -1 means
    // absent. With no start the final value is copied unchanged. NAME[3] has a start but no count,
    // so cnt_c stays -1 when the window is applied.
    to_c.i =(-1);
    cnt_c.i =(-1);
    // This flag is handed to z_n.set_unicode_s together with the window. A doubled semicolon after
    // the start, as in NAME[2;;3], clears it to 0.
    int to_zero_sw_i = 1;
    string wk_rewrite_s = "";
    string modifier_s = "";
    string wk2_s;
    ii_zz_l wk2_i_c = new ii_zz_l();
    ii_zz_l wk2_i_2_c = new ii_zz_l();
    ii_zz_l wk2_i_3_c = new ii_zz_l();
    c = new ii_data_l();
    // wk_length_i chooses how the column part of an & comparison is written. At -5 the whole
    // aliased name is kept. At 0 it is replaced by the position of the last dot, so only the text
    // after that dot is kept. At -9 the column part is dropped entirely.
    int wk_length_i = -5;
    string wk_string_s = "";
    string wk_fn_s = "";
    string wk_left_outer_s = "";
    string wk_operator_s = "";
    // An empty expression is not an error; it resolves to empty text with the space type.
    if (z_n.equal_b(wk_data_s,"")) {
        s_ni.s =("");
        return true;
    }
    // Text wrapped in single quotes is a literal: the outer quotes are removed and each doubled
    // quote becomes one, so 'it''s' yields it's. The length must exceed 1, so a lone quote is not
    // taken as both ends. The type stays a space.
    if (1 < z_n.length(wk_data_s)
     && '\'' == z_n.get_c(wk_data_s, 0)
     && '\'' == z_n.get_c(wk_data_s, z_n.length(wk_data_s) - 1)) {
        s_ni.s =(z_n.replace_s(z_n.substring_s(wk_data_s, 1, z_n.length(wk_data_s) - 2),"''","'"));
        return true;
    }
    // Names are matched case-insensitively because wk2_s is upper-cased. The literal, number and
    // window checks keep reading the untouched wk_data_s.
    wk2_s =(z_n.trim_s(z_n.upper_s(wk_data_s)));
    // The LOOP_ constants are stages of one pipeline held in loop_end_i. Each tail block tests
    // stage >= loop_end_i, so a lower stage runs every later block in turn. LOOP_DATA_FIND looks
    // the name up, LOOP_DATA_SET and LOOP_DATA_COPY take value and type from an item, LOOP_FORM
    // sets type '+', LOOP_TYPE clears c, and LOOP_DATA_CODE applies window and modifier. LOOP_END
    // lies above every test, so the value already in s_ni is returned as it is.
    const int LOOP_NAME = 1;
    const int LOOP_DATA_FIND = 2;
    const int LOOP_DATA_SET = 3;
    const int LOOP_DATA_COPY = 4;
    const int LOOP_FORM = 5;
    const int LOOP_TYPE = 6;
    const int LOOP_DATA_CODE = 7;
    const int LOOP_END = 8;
    // 0 means nothing is resolved yet, and LOOP_NAME (1) means only a [..] suffix was parsed. The
    // main dispatch runs only while the stage is 0 or 1.
    int loop_end_i = 0;

    // A '[' at position 1 or later starts a window suffix, as in #NAME[2;3]. A '[' in the first
    // position, or none at all, leaves the whole text as the name.
    wk2_i_c.i = z_n.index(wk_data_s, '[');
    if (0 < wk2_i_c.i) {
        // This for(;;) is a single pass left with break, so the empty-name case can stop early
        // without returning.
        for (;;) {
            wk2_s =(z_n.upper_s(z_n.trim_s(z_n.substring_s(wk_data_s, 0, wk2_i_c.i))));
            wk2_i_c.i++;
            // If only blanks precede the '[' there is no name. The bracket is then kept as part of
            // the text and the scan position is reset to 0.
            if (z_n.equal_b(wk2_s,"")) {
                wk2_s =(z_n.trim_s(z_n.upper_s(wk_data_s)));
                wk2_i_c.i =(0);
                break;
            }
            // z_n.word_b reads the start expression after '[' up to ';' or ']' into wk2_i_2_c and
            // reports the character it stopped on in wk2_i_3_c.c. wk2_i_c is left where the
            // following code continues. A false result aborts the whole call.
            if (false == z_n.word_b(wk2_i_2_c, wk2_i_c, wk2_i_3_c, wk_data_s, ";]", 1)) {
                return false;
            }
            if (';' == wk2_i_3_c.c) {
                // Only characters below a space, such as tabs and line breaks, are skipped before
                // looking for a second ';'. Plain spaces are not skipped here, so "2; ;3" does not
                // count as a doubled semicolon.
                for (;;) {
                    if (z_n.length(wk_data_s) > wk2_i_c.i
                     && ' ' > z_n.get_c(wk_data_s, wk2_i_c.i)) {
                        wk2_i_c.i++;
                    } else {
                        break;
                    }
                }
                if (z_n.length(wk_data_s) > wk2_i_c.i
                 && ';' == z_n.get_c(wk_data_s, wk2_i_c.i)) {
                    to_zero_sw_i = 0;
                    wk2_i_c.i++;
                }
            }
            // compute_b evaluates the start text, so it may be an expression rather than a literal
            // number. A start of 0 is rejected with a bad (position) message quoting the text.
            if (false == compute_b(to_c, wk2_i_2_c.s)) {
                return false;
            }
            if (0 == to_c.i) {
                z_n.err_s = "bad (position) (" + wk2_i_2_c.s + ") ";
                return false;
            }
            // After a ';' the count runs to ']' and is evaluated the same way into cnt_c. NAME[3]
            // stops at ']' and leaves cnt_c at -1.
            if (';' == wk2_i_3_c.c) {
                if (false == z_n.word_b(wk2_i_2_c, wk2_i_c, wk2_i_3_c, wk_data_s, "]", 1)) {
                    return false;
                }
                if (false == compute_b(cnt_c, wk2_i_2_c.s)) {
                    return false;
                }
            }
            // Stage 1 records that a window applies. It also keeps the number and hex checks below
            // from running, since wk_data_s still contains the brackets.
            loop_end_i =(LOOP_NAME);
            break;
        }
    }
    // Numbers and hex codes are tried only when no window was parsed. A string that parses as
    // decimal or double is returned unchanged with type '-'. Stage LOOP_END skips the whole tail,
    // so no window or modifier ever applies to it.
    if (loop_end_i == 0) {
        int hex_i = 0;
        for (;;) {
            z_n.to_decimal_d(wk_data_s, '-', z_n.decimal_d(0), 0);
            if (z_n.return_b) {
                s_ni.s = (wk_data_s);
                type_c_ni.c = ('-');
                loop_end_i = (LOOP_END);
                break;
            }
            z_n.to_double_o(wk_data_s, 0d, 0);
            if (z_n.return_b) {
                s_ni.s = (wk_data_s);
                type_c_ni.c = ('-');
                loop_end_i = (LOOP_END);
                break;
            }
            wk_rewrite_s = (z_n.upper_s(wk_data_s));
            // A 0X form of 3 to 6 characters carries 1 to 4 hex digits and yields the single
            // character with that code. For example, 0x41 gives 4*16+1 = 65. Accumulation stops at
            // the first character for which z_n.hex returns -1. Four digits at most keep the value
            // within 0xFFFF. The type stays a space.
            if (z_n.starts_with_b(wk_rewrite_s, "0X")
             && 3 <= z_n.length(wk_rewrite_s)
             && 6 >= z_n.length(wk_rewrite_s)) {
                for (int i = (2); z_n.length(wk_rewrite_s) > i; i++) {
                    if (-1 == z_n.hex(z_n.get_c(wk_rewrite_s, i))) {
                        break;
                    }
                    hex_i = hex_i * 16 + z_n.hex(z_n.get_c(wk_rewrite_s, i));
                }
                s_ni.s =(z_n.to_string_s((char)(hex_i)));
                loop_end_i =(LOOP_END);
                break;
            }
            // Anything else leaves stage 0 and goes on to the name dispatch.
            break;
        }
    }
    // This while body runs once: every path ends in break or return. Break works as a jump to the
    // tail blocks, with loop_end_i saying which of them apply.
    while (LOOP_NAME >= loop_end_i) {
        // A modifier is split off at the first '@' found from position 1 on, so a leading '@'
        // stays part of the name. For example, @NAME@UPPER gives the name @NAME and the modifier
        // @UPPER. The modifier is applied in the final stage, after any window.
        if (2 < z_n.length(wk2_s)) {
            int i_i;
            if (-1 != (i_i = z_n.index(wk2_s, '@', 1))) {
                modifier_s = z_n.upper_s(z_n.substring_s(wk2_s, i_i));
                wk2_s = z_n.upper_s(z_n.substring_s(wk2_s, 0, i_i));
            }
        }

        // Names starting with '_' are built-in keywords. Exact matches in the switch set a value
        // and a stage. LOOP_TYPE cases keep the current type, a space unless the case sets one.
        // LOOP_FORM cases mark the result with type '+', as the count-like values do. A name the
        // switch does not give a stage goes on to the function forms and prefix families below.
        if (z_n.starts_with_b(wk2_s, "_")) {
            switch (wk2_s) {
        // _ and _A stand for a space and an at sign: a bare space would be trimmed from the name,
        // and an '@' would be split off as a modifier.
        case "_":
            wk_rewrite_s = " ";
            loop_end_i = LOOP_TYPE;
            break;
        case "_A":
            wk_rewrite_s = "@";
            loop_end_i = LOOP_TYPE;
            break;
        // The result is empty when and_space_s is empty, otherwise that text wrapped as "
        // AND(...)". A caller can therefore append it to a condition without checking it first.
        case "_AND_SPACE":
            wk_rewrite_s = !z_n.equal_b(and_space_s, "")
             ? " AND(" + and_space_s + ")"
             : "";
            loop_end_i = LOOP_TYPE;
            break;
        case "_ARG":
            wk_rewrite_s = arg_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_C":
            wk_rewrite_s = z_mt_n.db_n.c_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CGI_INFO":
            wk_rewrite_s = z_n.cgi_info_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CGI_INFO_BEGIN":
            wk_rewrite_s = z_n.cgi_info_begin_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CGI_INFO_JOB":
            wk_rewrite_s = z_n.cgi_info_job_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CGI_INFO_END":
            wk_rewrite_s = z_n.cgi_info_end_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CHECK_TYPE":
            wk_rewrite_s = z_mt_n.db_n.CHECK_TYPE_S;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CHECK1_TYPE":
            wk_rewrite_s = z_mt_n.db_n.CHECK_TYPE_S;
            loop_end_i = LOOP_TYPE;
            break;
        // Joins the CHAR, NCHAR, DECIMAL, DATETIME and FLOAT lists in that order with commas.
        case "_CHECK2_TYPE1":
            wk_rewrite_s =
                z_n.CHECK2_TYPE1_CHAR_S + "," +
                z_n.CHECK2_TYPE1_NCHAR_S + "," +
                z_n.CHECK2_TYPE1_DECIMAL_S + "," +
                z_n.CHECK2_TYPE1_DATETIME_S + "," +
                z_n.CHECK2_TYPE1_FLOAT_S;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CHECK2_TYPE1_CHAR":
            wk_rewrite_s = z_n.CHECK2_TYPE1_CHAR_S;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CHECK2_TYPE1_NCHAR":
            wk_rewrite_s = z_n.CHECK2_TYPE1_NCHAR_S;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CHECK2_TYPE1_DECIMAL":
            wk_rewrite_s = z_n.CHECK2_TYPE1_DECIMAL_S;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CHECK2_TYPE1_FLOAT":
            wk_rewrite_s = z_n.CHECK2_TYPE1_FLOAT_S;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CHECK2_TYPE1_DATETIME":
            wk_rewrite_s = z_n.CHECK2_TYPE1_DATETIME_S;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CHECK2_TYPE1_INT":
            wk_rewrite_s = z_n.CHECK2_TYPE1_INT_S;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CHECK2_TYPE2_CHAR":
            wk_rewrite_s = z_n.CHECK2_TYPE2_CHAR_S;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CHECK2_TYPE2_NCHAR":
            wk_rewrite_s = z_n.CHECK2_TYPE2_NCHAR_S;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CHECK2_TYPE2_DECIMAL":
            wk_rewrite_s = z_n.CHECK2_TYPE2_DECIMAL_S;
            loop_end_i = LOOP_TYPE;
            break;
        // _C( and _CL give the same value, as do _C) and _CR. The switch runs before the
        // function-call parsing, so _C) is never read as a call even though it ends with ')'.
        case "_C(":
        case "_CL":
            wk_rewrite_s = z_mt_n.db_n.cl_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CODE":
            wk_rewrite_s = code_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CODE39":
            wk_rewrite_s = code39_s;
            loop_end_i = LOOP_TYPE;
            break;
        // Upper-cases the machine name and turns '-' into '_', so WS-01 becomes WS_01.
        // _COMPUTER_NAME keeps the hyphens.
        case "_COMPUTER":
            wk_rewrite_s = z_n.replace_s(z_n.upper_s(z_n.machine_name_s()), '-', '_');
            loop_end_i = LOOP_TYPE;
            break;
        case "_COMPUTER_NAME":
            wk_rewrite_s = z_n.upper_s(z_n.machine_name_s());
            loop_end_i = LOOP_TYPE;
            break;
        // Reads element 0 of z_n.common_a and also takes the type from the first character of its
        // type1_s. LOOP_TYPE then keeps that type instead of resetting it.
        case "_COUNTER":
            wk_rewrite_s = (((ii_data_l)(z_n.get_n(z_n.common_a, 0)))).data_s;
            type_c_ni.c = (z_n.get_c((((ii_data_l)(z_n.get_n(z_n.common_a, 0)))).type1_s, 0));
            loop_end_i = LOOP_TYPE;
            break;
        case "_C)":
        case "_CR":
            wk_rewrite_s = z_mt_n.db_n.cr_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CURSOR_BEGIN":
            wk_rewrite_s = z_mt_n.db_n.cursor_begin9_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CURSOR_CURSOR":
            wk_rewrite_s = z_mt_n.db_n.cursor_cursor_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CURSOR_END":
            wk_rewrite_s = z_mt_n.db_n.cursor_end0_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CURSOR_FETCH":
            wk_rewrite_s = z_mt_n.db_n.cursor_fetch_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CURSOR_LOOP":
            wk_rewrite_s = z_mt_n.db_n.cursor_loop_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CURSOR_START":
            wk_rewrite_s = z_mt_n.db_n.cursor_start_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_CURSOR_STOP":
            wk_rewrite_s = z_mt_n.db_n.cursor_stop_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_D":
            wk_rewrite_s = z_mt_n.db_n.d_s;
            loop_end_i = LOOP_TYPE;
            break;
        // Needs a current item from now_kind_b; without one the error from set_data_err_b is
        // returned. The item becomes c and LOOP_DATA_COPY copies its value and type, so item
        // modifiers such as @TITLE work on _DATA.
        case "_DATA":
            if (false == now_kind_b()) {
                return set_data_err_b(s2_si);
            }
            c = now_n;
            loop_end_i = LOOP_DATA_COPY;
            break;
        // In the numbered forms below (_NAME3, _LEFT2), data_a is addressed from index 1, so the
        // count subtracts one for slot 0, which _START reads. All four of these names report the
        // same data_a count.
        case "_GROUP_COUNT":
        case "_LEFT_COUNT":
        case "_SELECT_COUNT":
        case "_DATA_COUNT":
            wk_rewrite_s = "" + (z_n.count(data_a) - 1);
            loop_end_i = LOOP_FORM;
            break;
        case "_DATA_ALL":
            wk_rewrite_s = data_all_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_DATA_ALL_SQL":
            wk_rewrite_s = data_all_sql_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_DATE":
            wk_rewrite_s = date_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_DATE_GOOD":
            wk_rewrite_s = date_good_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_DATETIME":
            wk_rewrite_s = date_time_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_DATETIME_GOOD":
            wk_rewrite_s = date_time_good_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_DIGIT11":
            wk_rewrite_s = digit11_s;
            loop_end_i = LOOP_TYPE;
            break;
        // Gives the single db_c character as text. Several builders below branch on the same
        // character.
        case "_DB":
            wk_rewrite_s = "" + z_n.db_c;
            loop_end_i = LOOP_TYPE;
            break;
        case "_DB_ERROR":
            wk_rewrite_s = z_n.db_error_s;
            loop_end_i = LOOP_TYPE;
            break;
        // Builds a prefix from the database kind. For 'D' it is just the first letter of
        // real_test_s. Otherwise it is I, a separator, the system, the separator again and that
        // letter, with '_' as the separator for 'I' and user_sep_s for the rest. With db_c 'I',
        // system ABC and real_test_s REAL the result is I_ABC_R; for 'P' it is lower-cased.
        case "_DB_HEADER":
            wk_rewrite_s = (z_n.db_c == 'D'
             ? ""
             : "I" + (z_n.db_c == 'I'
             ? "_"
             : z_mt_n.db_n.user_sep_s) + z_n.system_s + (z_n.db_c == 'I'
             ? "_"
             : z_mt_n.db_n.user_sep_s))
             + z_n.substring_s(z_n.real_test_s, 0, 1);
            if (z_n.db_c == 'P') {
                wk_rewrite_s = z_n.lower_s(wk_rewrite_s);
            }
            loop_end_i = LOOP_TYPE;
            break;
        case "_DB_I_ERROR":
            wk_rewrite_s = z_n.db_i_error_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_DB_SOFT":
            wk_rewrite_s = z_n.db_soft_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_DRIVES":
            wk_rewrite_s = z_n.drives_s();
            loop_end_i = LOOP_TYPE;
            break;
        case "_E":
            wk_rewrite_s = z_mt_n.db_n.e_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_EC":
            wk_rewrite_s = z_mt_n.db_n.ec_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_EDIT":
            wk_rewrite_s = edit_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_EDIT_ERROR":
            wk_rewrite_s = edit_error_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_ENVIRONMENT":
            wk_rewrite_s = environment_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_ERROR":
            wk_rewrite_s = z_n.err_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_EXE_NAME":
            wk_rewrite_s = z_n.exe_name_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_EXE_OPTION":
            wk_rewrite_s = z_n.exe_option_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_EXE_PARAM":
            wk_rewrite_s = z_n.exe_param_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_EXE_PATH":
            wk_rewrite_s = z_n.exe_path_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_FIND_CHAR":
            wk_rewrite_s = find_char_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_FIND_CHAR_NOT":
            wk_rewrite_s = find_char_not_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_FIND_CHAR_LAST":
            wk_rewrite_s = find_char_last_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_FIND_CHAR_LAST_NOT":
            wk_rewrite_s = find_char_last_not_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_FIND_COUNT":
            wk_rewrite_s = find_count_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_FIND_REPEAT":
            wk_rewrite_s = find_repeat_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_FIND_STRING":
            wk_rewrite_s = find_string_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_FIND_STRING_NOT":
            wk_rewrite_s = find_string_not_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_FIND_STRING_LAST":
            wk_rewrite_s = find_string_last_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_FIND_STRING_LAST_NOT":
            wk_rewrite_s = find_string_last_not_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_FOR":
            wk_rewrite_s = z_mt_n.db_n.for_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_FROM":
            wk_rewrite_s = z_mt_n.db_n.from_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_PART":
            wk_rewrite_s = z_n.part_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SETUP":
            wk_rewrite_s = z_n.setup_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SPACE":
            wk_rewrite_s = space_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SPACE_ERASE":
            wk_rewrite_s = space_erase_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SQL":
            wk_rewrite_s = z_n.sql_s;
            loop_end_i = LOOP_TYPE;
            break;
        // The job name followed by the hour and minute texts hh_s and mm_s.
        case "_SQL_FILE":
            wk_rewrite_s = z_n.job_s + z_n.hh_s + z_n.mm_s;
            loop_end_i = LOOP_TYPE;
            break;
        // _SQL_FILE_COUNT and _SQL_FILE_COLUMN give file_record_cnt and file_column_cnt as numbers
        // with type '+'.
        case "_SQL_FILE_COUNT":
            wk_rewrite_s = "" + file_record_cnt;
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL_FILE_COLUMN":
            wk_rewrite_s = "" + file_column_cnt;
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL_OLD":
            wk_rewrite_s = z_n.sql_old_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_FONT":
            wk_rewrite_s = "" + z_n.font_org_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_FONT_SIZE":
            wk_rewrite_s = "" + z_mt_n.font_org_i;
            loop_end_i = LOOP_FORM;
            break;
        case "_FRAMEWORK":
            wk_rewrite_s = "" + z_n.FRAMEWORK_C;
            loop_end_i = LOOP_TYPE;
            break;
        case "_FROM_WORK":
            wk_rewrite_s = "";
            loop_end_i = LOOP_FORM;
            break;
        case "_FROM_COUNT":
            wk_rewrite_s = "" + z_n.count(join_a);
            loop_end_i = LOOP_FORM;
            break;
        // Every '*' in from_dual_s is replaced by the system name plus the first letter of
        // real_test_s.
        case "_FROM_DUAL":
            wk_rewrite_s = z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1));
            loop_end_i = LOOP_TYPE;
            break;
        case "_FULL_SIZE":
            wk_rewrite_s = full_size_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_FUNC_BEGIN":
            wk_rewrite_s = z_mt_n.db_n.func_begin_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_FUNC_END":
            wk_rewrite_s = z_mt_n.db_n.func_end_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_FUNC_RETURNS":
            wk_rewrite_s = z_mt_n.db_n.func_returns_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_HAVING":
            wk_rewrite_s = having_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_HHMM":
            wk_rewrite_s = z_n.hh_s + z_n.mm_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_ICHART":
        case "_IPRINT":
            wk_rewrite_s = "mono";
            loop_end_i = LOOP_TYPE;
            break;
        // Builds an executable path under the bin folder from characters 1-6 of the keyword
        // (ICHART or IPRINT), then U, the framework character and .EXE.
        case "_ICHART2":
        case "_IPRINT2":
            wk_rewrite_s =
                z_n.get_bin_path_s()
                + z_n.substring_s(wk2_s, 1, 6) + "U" + z_n.FRAMEWORK_C + ".EXE";
            loop_end_i = LOOP_TYPE;
            break;
        case "_INP_OUT":
            wk_rewrite_s = z_n.inp_out_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_INPUT":
            wk_rewrite_s = z_n.to_string_s(z_n.input_c);
            loop_end_i = LOOP_TYPE;
            break;
        // Adds 1 to the value returned by keyboard_n.get_unicode(), so 0 is reported as 1.
        case "_INPUT_POSITION":
            wk_rewrite_s = "" + (keyboard_n.get_unicode() + 1);
            loop_end_i = LOOP_FORM;
            break;
        case "_INSTANCE":
            wk_rewrite_s = z_n.instance_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_I":
            wk_rewrite_s = z_n.get_bin_path_s();
            loop_end_i = LOOP_TYPE;
            break;
        // The text I_<system>_<real_test_s>, lower-cased as a whole.
        case "_IDB_L":
            wk_rewrite_s = z_n.lower_s("I_" + z_n.system_s + "_" + z_n.real_test_s);
            loop_end_i = LOOP_TYPE;
            break;
        case "_IV":
            wk_rewrite_s = z_n.iv_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_JAN":
            wk_rewrite_s = jan_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_JOB":
            wk_rewrite_s = z_n.job_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_JOB_CGI":
            wk_rewrite_s = z_n.job_cgi_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_JOB_NAME":
            wk_rewrite_s = z_n.job_name_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_JOB_PERMISSION":
            wk_rewrite_s = job_permission_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SQL_PERMISSION":
            wk_rewrite_s = sql_permission_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_L":
            wk_rewrite_s = "{";
            loop_end_i = LOOP_TYPE;
            break;
        case "_LANG":
            wk_rewrite_s = z_n.lang_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_LANG_SYSTEM":
            wk_rewrite_s = z_n.lang_system_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_LIST_BOX_COMMENT":
            wk_rewrite_s = z_mt_n.listbox_n.comment_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_LOCK1":
            wk_rewrite_s = z_mt_n.db_n.lock1_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_LOCK2":
            wk_rewrite_s = z_mt_n.db_n.lock2_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_LOGIN_ID":
            wk_rewrite_s = login_id_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_LOGIN_ID_ADMIN":
            wk_rewrite_s = z_mt_n.db_n.admin_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_LOWER":
            wk_rewrite_s = lower_s;
            loop_end_i = LOOP_TYPE;
            break;
        // _pmx_s receives the keyword itself, a real/test text, an input/output text and a
        // permission. _M, _MM and _MX pass the current real_test_s, no input/output text and
        // job_permission_s.
        case "_M":
        case "_MM":
        case "_MX":
            wk_rewrite_s = _pmx_s(wk2_s, z_n.real_test_s, "", job_permission_s);
            loop_end_i = LOOP_TYPE;
            break;
        // Here the real/test part is cut from the keyword: characters 3-6 of _M_REAL are REAL. The
        // _MM_ forms below take characters 4-7 instead.
        case "_M_REAL":
        case "_M_TEST":
            wk_rewrite_s = _pmx_s(wk2_s, z_n.substring_s(wk2_s, 3, 4), "", job_permission_s);
            loop_end_i = LOOP_TYPE;
            break;
        case "_MM_REAL":
        case "_MM_TEST":
            wk_rewrite_s = _pmx_s(wk2_s, z_n.substring_s(wk2_s, 4, 4), "", job_permission_s);
            loop_end_i = LOOP_TYPE;
            break;
        case "_MENU_KIND":
            wk_rewrite_s = z_n.menu_kind_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_MENU_PERMISSION":
            wk_rewrite_s = z_n.menu_permission_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_MENU_SECURITY":
            wk_rewrite_s = z_n.menu_security_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_N":
            wk_rewrite_s = z_mt_n.db_n.n_s;
            loop_end_i = LOOP_TYPE;
            break;
        // Without a current item no stage is set, so the name runs through the later checks. _NAME
        // is exactly five characters, so the numbered _NAME branch rejects it through
        // set_data_err_b.
        case "_NAME":
            if (now_kind_b()) {
                wk_rewrite_s = now_n.name_s;
                loop_end_i = LOOP_TYPE;
            }
            break;
        // Any exception thrown while reading now_n.name_s or building its aliased column name
        // yields empty text instead of an error.
        case "_NAME_SQL":
            try {
                wk_rewrite_s = z_mt_n.set_alias_column_name_s(now_n.name_s);
            } catch (Exception) {
                wk_rewrite_s = "";
            }
            loop_end_i = LOOP_TYPE;
            break;
        case "_NEXT":
            wk_rewrite_s = next_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_NEW_LINE":
            wk_rewrite_s = z_n.new_line_s();
            loop_end_i = LOOP_TYPE;
            break;
        case "_NOW_DATE":
            wk_rewrite_s = z_mt_n.db_n.now_date_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_NOW0":
            wk_rewrite_s = z_mt_n.db_n.now0_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_NOW8":
            wk_rewrite_s = z_mt_n.db_n.now8_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_NOW17":
            wk_rewrite_s = z_mt_n.db_n.now17_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O":
            wk_rewrite_s = o_o_s;
            loop_end_i = LOOP_TYPE;
            break;
        // These keywords share o_insert_update_s, which receives the keyword itself. The call
        // forms such as _O_INSERT(...) further down first store their arguments in
        // o_insert_update_sx and then call it with the same keyword.
        case "_O_INSERT":
        case "_O_INSERT2":
        case "_O_UPDATE_ADD":
        case "_O_UPDATE_ADD2":
        case "_O_UPDATE_CHANGE":
        case "_O_UPDATE_CHANGE2":
            wk_rewrite_s = o_insert_update_s(wk2_s);
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_DATA":
            wk_rewrite_s = z_mt_n.db_n.o_data_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_DATA_SQL":
            wk_rewrite_s = z_mt_n.db_n.o_data_sql_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_DEFAULT":
            wk_rewrite_s = z_mt_n.db_n.o_default_s;
            loop_end_i = LOOP_TYPE;
            break;
        // _O_ELSE closes the current block with o_end_s and opens " ELSE BEGIN ". _O_IF_END joins
        // o_end_s and o_end_if_s with a space.
        case "_O_ELSE":
            wk_rewrite_s = z_mt_n.db_n.o_end_s + "  ELSE BEGIN ";
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_END":
            wk_rewrite_s = z_mt_n.db_n.o_end_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_END_IF":
            wk_rewrite_s = z_mt_n.db_n.o_end_if_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_EQUAL":
            wk_rewrite_s = z_mt_n.db_n.o_equal_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_FD":
            wk_rewrite_s = z_mt_n.db_n.o_fd_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_FROM":
            wk_rewrite_s = z_mt_n.db_n.o_from_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_FS":
            wk_rewrite_s = z_mt_n.db_n.o_fs_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_OLD":
            wk_rewrite_s = z_mt_n.db_n.o_old_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_IF":
            wk_rewrite_s = z_mt_n.db_n.o_if_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_IF_END":
            wk_rewrite_s = z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_IN1":
            wk_rewrite_s = z_mt_n.db_n.o_in1_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_IN2":
            wk_rewrite_s = z_mt_n.db_n.o_in2_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_INTO":
            wk_rewrite_s = o_into_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_NEW":
            wk_rewrite_s = z_mt_n.db_n.o_new_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_DECLARE":
            wk_rewrite_s = z_mt_n.db_n.o_declare_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_SET":
            wk_rewrite_s = z_mt_n.db_n.o_set_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_SQL":
            wk_rewrite_s = o_sql_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_THEN":
            wk_rewrite_s = z_mt_n.db_n.o_then_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_WD":
            wk_rewrite_s = z_mt_n.db_n.o_wd_s;
            loop_end_i = LOOP_TYPE;
            break;
        // _O_WHERE appends the condition Z_CANCEL=' ' to o_where_s, and _O_WHERE2 returns
        // o_where_s alone.
        case "_O_WHERE":
            wk_rewrite_s = o_where_s
             + " AND Z_CANCEL=' '";
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_WHERE2":
            wk_rewrite_s = o_where_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_O_WS":
            wk_rewrite_s = z_mt_n.db_n.o_ws_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_OBJECT_AS":
            wk_rewrite_s = z_mt_n.db_n.object_as_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_OBJECT_BEGIN":
            wk_rewrite_s = z_mt_n.db_n.object_begin_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_OBJECT_END":
            wk_rewrite_s = z_mt_n.db_n.object_end_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_OBJECT_MAIN":
            wk_rewrite_s = z_mt_n.db_n.object_main_s;
            loop_end_i = LOOP_TYPE;
            break;
        // Uses order_count when it is non-zero, otherwise the data_a count without slot 0.
        case "_ORDER_COUNT":
            wk_rewrite_s = ""
             + (0 != order_count
             ? order_count
             : z_n.count(data_a) - 1);
            loop_end_i = LOOP_FORM;
            break;
        case "_OS":
            wk_rewrite_s = "" + z_n.os_c;
            loop_end_i = LOOP_TYPE;
            break;
        case "_OS_DRIVE":
            wk_rewrite_s = z_n.os_drive_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_OS_VERSION":
            wk_rewrite_s = z_n.os_ver_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_P":
            wk_rewrite_s = z_n.dir_s;
            loop_end_i = LOOP_TYPE;
            break;
        // An empty pass_date_s stays empty; otherwise the two characters at offset 6 are returned.
        case "_PASS_DAY":
            wk_rewrite_s = z_mt_n.pass_date_s;
            if (z_n.equal_b(wk_rewrite_s, "")) {
                wk_rewrite_s = "";
            } else {
                wk_rewrite_s = z_n.substring_s(wk_rewrite_s, 6, 2);
            }
            loop_end_i = LOOP_TYPE;
            break;
        case "_PASSWORD":
            wk_rewrite_s = z_n.password_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_PASSWORD64_CHECK":
            wk_rewrite_s = z_n.password64_check_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_PASSWORD_LINK":
            wk_rewrite_s = z_n.password_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_PAGE_SW":
            wk_rewrite_s = z_n.page_sw_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_PATH":
            wk_rewrite_s = z_n.get_tmp_path_s("");
            loop_end_i = LOOP_TYPE;
            break;
        // The person-related keywords need sw_security_b. Until it is set, each of them fails with
        // not ready and the keyword.
        case "_PERMISSION":
            if (false == sw_security_b) {
                z_n.err_s = "not ready (" + wk2_s + ")";
                return false;
            }
            wk_rewrite_s = z_n.person_permission_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_PERSON":
            if (false == sw_security_b) {
                z_n.err_s = "not ready (" + wk2_s + ")";
                return false;
            }
            wk_rewrite_s = z_n.person_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SECURITY":
            if (false == sw_security_b) {
                z_n.err_s = "not ready (" + wk2_s + ")";
                return false;
            }
            wk_rewrite_s = z_n.person_security_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_PERSON_NAME":
            if (false == sw_security_b) {
                z_n.err_s = "not ready (" + wk2_s + ")";
                return false;
            }
            wk_rewrite_s = z_n.person_name_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_PROC":
            wk_rewrite_s = z_mt_n.db_n.proc_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_PROC_L":
            wk_rewrite_s = z_mt_n.db_n.proc_l_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_PROC_R":
            wk_rewrite_s = z_mt_n.db_n.proc_r_s;
            loop_end_i = LOOP_TYPE;
            break;
        // sql_record_cnt_ix and sql_column_cnt_ix are indexed per source: 0 for _SQL_, 1 for
        // _SQL1_, 2 for _SQL2_, 3 for _PROGRAM_COUNT, 4 for _SQL_SET_ and 5 for _SQL_REPEAT_.
        case "_PROGRAM_COUNT":
            wk_rewrite_s = ""
             + sql_record_cnt_ix[3];
            loop_end_i = LOOP_FORM;
            break;
        case "_PROGRAM_DATA":
            wk_rewrite_s = program_name_data_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_PROGRAM_KEY":
            wk_rewrite_s = program_name_key_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_PROGRAM_NO":
            wk_rewrite_s = ""
             + z_n.count(z_mt_n.program_list_n.a);
            loop_end_i = LOOP_FORM;
            break;
        case "_Q":
            wk_rewrite_s = "?";
            loop_end_i = LOOP_TYPE;
            break;
        case "_R":
            wk_rewrite_s = "}";
            loop_end_i = LOOP_TYPE;
            break;
        case "_RANDOM":
            wk_rewrite_s = z_mt_n.random_s(random_i);
            loop_end_i = LOOP_FORM;
            break;
        case "_READ1_DATA":
            wk_rewrite_s = read_nx[0].data_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_READ2_DATA":
            wk_rewrite_s = read_nx[1].data_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_REAL_TEST":
            wk_rewrite_s = z_n.real_test_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_REAL_TEST_L":
            wk_rewrite_s = z_n.lower_s(z_n.real_test_s);
            loop_end_i = LOOP_TYPE;
            break;
        case "_RECEIVE_LANG":
            wk_rewrite_s = z_n.receive_lang_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_RECEIVE_SYSTEM":
            wk_rewrite_s = z_n.receive_system_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_RECEIVE_JOB":
            wk_rewrite_s = z_n.receive_job_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_RECEIVE_PERSON":
            wk_rewrite_s = z_n.receive_person_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_RECEIVE_COMPUTER_NAME":
            wk_rewrite_s = z_n.receive_computer_name_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_RECEIVE":
            wk_rewrite_s = z_n.receive_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_RECEIVE_SW":
            wk_rewrite_s = z_n.receive_sw_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_REGISTRY":
            wk_rewrite_s = z_n.registry_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_REPEAT":
            wk_rewrite_s = z_mt_n.db_n.repeat_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_S":
            wk_rewrite_s = "#";
            loop_end_i = LOOP_TYPE;
            break;
        // Returns person_security_s in two cases: it is PERSON or ADMIN and menu_permission_s
        // matches ZZZZ or the person's own permission, or it is GUEST. In every other case the
        // result is empty text. Like the other person values, this keyword needs sw_security_b and
        // has type '+'.
        case "_PERSON_ADMIN":
            if (false == sw_security_b) {
                z_n.err_s = "not ready (" + wk2_s + ")";
                return false;
            }
            if ((z_n.equal_b(z_n.person_security_s, "PERSON", "ADMIN")
             && z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s))
             || z_n.equal_b(z_n.person_security_s, "GUEST")) {
                wk_rewrite_s = z_n.person_security_s;
            } else {
                wk_rewrite_s = "";
            }
            loop_end_i = LOOP_FORM;
            break;
        // _SERVER turns '-' into '_' in the server name, and _SERVER_NAME keeps it.
        case "_SERVER":
            wk_rewrite_s = z_n.replace_s(z_n.server_name_s, '-', '_');
            loop_end_i = LOOP_TYPE;
            break;
        case "_SERVER_NAME":
            wk_rewrite_s = z_n.server_name_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SET":
            wk_rewrite_s = z_n.set_s;
            loop_end_i = LOOP_TYPE;
            break;
        // Both names report the set_a count without slot 0, which matches the 1-based range that
        // _WHERE<n> accepts.
        case "_WHERE_COUNT":
        case "_SET_COUNT":
            wk_rewrite_s = "" + (z_n.count(set_a) - 1);
            loop_end_i = LOOP_FORM;
            break;
        case "_SET1":
            wk_rewrite_s = "" + z_mt_n.db_n.set1_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SET2":
            wk_rewrite_s = "" + z_mt_n.db_n.set2_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SPLIT_COUNT":
            wk_rewrite_s = "" + z_n.split_count;
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL_1_UPDATE":
            wk_rewrite_s = "" + z_n.db_record_cnt;
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL_CHAR_SET":
            wk_rewrite_s = z_mt_n.db_n.sql_char_set_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SQL_COUNT":
            wk_rewrite_s = "" + sql_record_cnt_ix[0];
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL_COUNT_123":
            wk_rewrite_s = "" + z_n.sql_count_123;
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL_COLUMN":
            wk_rewrite_s = "" + sql_column_cnt_ix[0];
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL_DATETIME":
            wk_rewrite_s = z_mt_n.db_n.sql_date_time_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SQL_LENGTH":
            wk_rewrite_s = z_mt_n.db_n.sql_length_s;
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL_NCHAR":
            wk_rewrite_s = z_mt_n.db_n.sql_nchar_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SQL_NULL":
            wk_rewrite_s = z_mt_n.db_n.sql_null_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SQL_NVARCHAR":
            wk_rewrite_s = z_mt_n.db_n.sql_nvarchar_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SQL_REPEAT_COUNT":
            wk_rewrite_s = "" + sql_record_cnt_ix[5];
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL_REPEAT_COLUMN":
            wk_rewrite_s = "" + sql_column_cnt_ix[5];
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL_SET_COUNT":
            wk_rewrite_s = "" + sql_record_cnt_ix[4];
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL_SET_COLUMN":
            wk_rewrite_s = "" + sql_column_cnt_ix[4];
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL_VARCHAR":
            wk_rewrite_s = z_mt_n.db_n.sql_varchar_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SQL1_COUNT":
            wk_rewrite_s = "" + sql_record_cnt_ix[1];
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL1_COLUMN":
            wk_rewrite_s = "" + sql_column_cnt_ix[1];
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL2_COUNT":
            wk_rewrite_s = "" + sql_record_cnt_ix[2];
            loop_end_i = LOOP_FORM;
            break;
        case "_SQL2_COLUMN":
            wk_rewrite_s = "" + sql_column_cnt_ix[2];
            loop_end_i = LOOP_FORM;
            break;
        // Returns slot 0 of data_a, which the counts and numbered forms leave out.
        case "_START":
            wk_rewrite_s = (((ii_data_l)(z_n.get_n(data_a, 0)))).data_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_STRING_0_9":
            wk_rewrite_s = "0123456789";
            loop_end_i = LOOP_TYPE;
            break;
        case "_STRING_A_Z":
            wk_rewrite_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            loop_end_i = LOOP_TYPE;
            break;
        case "_SUBSTR":
            wk_rewrite_s = z_mt_n.db_n.substr_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SYSTEM":
            wk_rewrite_s = z_n.system_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_SYSTEM_L":
            wk_rewrite_s = z_n.lower_s(z_n.system_s);
            loop_end_i = LOOP_TYPE;
            break;
        case "_SYSTEM_NAME":
            wk_rewrite_s = z_n.system_name_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_T":
            wk_rewrite_s = table_alias_s;
            loop_end_i = LOOP_TYPE;
            break;
        // Fails when no table is set. The table text is passed through z_mt_n.edit_b, with
        // wk2_i_2_c reused as its output holder because the window parse has already finished with
        // it.
        case "_TABLE":
            if (z_n.equal_b(table_s, "")) {
                return set_data_err_b(s2_si);
            }
            z_mt_n.edit_b(wk2_i_2_c, table_s);
            wk_rewrite_s = wk2_i_2_c.s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_TIMEOUT_CONNECT":
            wk_rewrite_s = "" + z_n.timeout_connect;
            loop_end_i = LOOP_FORM;
            break;
        case "_TIMEOUT_SQL":
            wk_rewrite_s = "" + z_n.timeout_sql;
            loop_end_i = LOOP_FORM;
            break;
        case "_TILDE":
            wk_rewrite_s = "~";
            loop_end_i = LOOP_TYPE;
            break;
        case "_TT":
            wk_rewrite_s = "~~";
            loop_end_i = LOOP_TYPE;
            break;
        case "_TMP":
            wk_rewrite_s = "" + z_n.get_tmp_path_s(z_n.dir_s);
            loop_end_i = LOOP_TYPE;
            break;
        case "_TODAY":
            wk_rewrite_s = z_mt_n.sql_n.sql_date_s();
            loop_end_i = LOOP_TYPE;
            break;
        // Formats the client clock with z_n.date_time_s and cuts it to its first 8 characters;
        // _TODAY_TIME_CLIENT keeps 17. _TODAY and _TODAY_TIME ask z_mt_n.sql_n instead.
        case "_TODAY_CLIENT":
            wk_rewrite_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 8);
            loop_end_i = LOOP_TYPE;
            break;
        case "_TODAY_TIME":
            wk_rewrite_s = z_mt_n.sql_n.sql_time_s();
            loop_end_i = LOOP_TYPE;
            break;
        case "_TODAY_TIME_CLIENT":
            wk_rewrite_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 17);
            loop_end_i = LOOP_TYPE;
            break;
        case "_TRIM":
            wk_rewrite_s = z_n.trim_trim_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_UPPER":
            wk_rewrite_s = upper_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_URL":
            wk_rewrite_s = url_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_USER":
            wk_rewrite_s = z_n.user_name_s();
            loop_end_i = LOOP_TYPE;
            break;
        // Taken directly from System.Environment: the domain name of the user running the process.
        case "_USER_DOMAIN":
            wk_rewrite_s = Environment.UserDomainName;
            loop_end_i = LOOP_TYPE;
            break;
        case "_UTF8_GET":
            wk_rewrite_s = "" + z_n.to_string_s(z_mt_n.db_n.utf8_get);
            loop_end_i = LOOP_FORM;
            break;
        case "_UTF8_SET":
            wk_rewrite_s = "" + z_n.to_string_s(z_mt_n.db_n.utf8_set);
            loop_end_i = LOOP_FORM;
            break;
        case "_VERSION1":
            wk_rewrite_s = "" + ii_version_l.VERSION1;
            loop_end_i = LOOP_FORM;
            break;
        case "_VERSION2":
            wk_rewrite_s = "" + ii_version_l.VERSION2;
            loop_end_i = LOOP_FORM;
            break;
        // Like _M, except that the current inp_out_s is passed as the input/output part.
        case "_W":
        case "_WW":
        case "_WX":
            wk_rewrite_s = _pmx_s(wk2_s, z_n.real_test_s, z_n.inp_out_s, job_permission_s);
            loop_end_i = LOOP_TYPE;
            break;
        case "_W_I":
        case "_W_INP":
        case "_W_O":
        case "_W_OUT":
            wk_rewrite_s = _pmx_s(wk2_s, z_n.real_test_s, z_n.substring_s(wk2_s, 3, 1), job_permission_s);
            loop_end_i = LOOP_TYPE;
            break;
        case "_W_REAL":
        case "_W_TEST":
            wk_rewrite_s = _pmx_s(wk2_s, z_n.substring_s(wk2_s, 3, 4), z_n.inp_out_s, job_permission_s);
            loop_end_i = LOOP_TYPE;
            break;
        // For _W_REAL_OUT, characters 3-6 give REAL and character 8 gives O. The _WW_ forms below
        // shift both positions by one, to 4-7 and 9.
        case "_W_REAL_I":
        case "_W_REAL_INP":
        case "_W_REAL_O":
        case "_W_REAL_OUT":
        case "_W_TEST_I":
        case "_W_TEST_INP":
        case "_W_TEST_O":
        case "_W_TEST_OUT":
            wk_rewrite_s = _pmx_s(wk2_s, z_n.substring_s(wk2_s, 3, 4), z_n.substring_s(wk2_s, 8, 1), job_permission_s);
            loop_end_i = LOOP_TYPE;
            break;
        case "_WW_I":
        case "_WW_INP":
        case "_WW_O":
        case "_WW_OUT":
            wk_rewrite_s = _pmx_s(wk2_s, z_n.real_test_s, z_n.substring_s(wk2_s, 4, 1), job_permission_s);
            loop_end_i = LOOP_TYPE;
            break;
        case "_WW_REAL":
        case "_WW_TEST":
            wk_rewrite_s = _pmx_s(wk2_s, z_n.substring_s(wk2_s, 4, 4), z_n.inp_out_s, job_permission_s);
            loop_end_i = LOOP_TYPE;
            break;
        case "_WW_REAL_I":
        case "_WW_REAL_INP":
        case "_WW_REAL_O":
        case "_WW_REAL_OUT":
        case "_WW_TEST_I":
        case "_WW_TEST_INP":
        case "_WW_TEST_O":
        case "_WW_TEST_OUT":
            wk_rewrite_s = _pmx_s(wk2_s, z_n.substring_s(wk2_s, 4, 4), z_n.substring_s(wk2_s, 9, 1), job_permission_s);
            loop_end_i = LOOP_TYPE;
            break;
        // Returns the connector currently stored in where_and_s and then sets it to AND. After
        // _WHERE## has set WHERE, the first use therefore gives WHERE and every later one gives
        // AND.
        case "_WHERE_AND":
            wk_rewrite_s = where_and_s;
            where_and_s = ("AND");
            loop_end_i = LOOP_TYPE;
            break;
        case "_WINDOW":
            wk_rewrite_s = z_mt_n.window_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_WMI":
            wk_rewrite_s = wmi_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_WORK":
            wk_rewrite_s = z_mt_n.work_s();
            loop_end_i = LOOP_TYPE;
            break;
        case "_WORK_TABLE":
            wk_rewrite_s = z_mt_n.work_table_s();
            loop_end_i = LOOP_TYPE;
            break;
        case "_X":
            wk_rewrite_s = z_n.x_s;
            loop_end_i = LOOP_TYPE;
            break;
        case "_YEN":
            wk_rewrite_s = "\\";
            loop_end_i = LOOP_TYPE;
            break;
        // The two names differ only in the quote text passed to z_mt_n.z_all_name_s.
        case "_Z_ALL_NAME":
            wk_rewrite_s = z_mt_n.z_all_name_s("");
            loop_end_i = LOOP_TYPE;
            break;
        case "_Z_ALL_NAME_VALUE":
            wk_rewrite_s = z_mt_n.z_all_name_s("'");
            loop_end_i = LOOP_TYPE;
            break;
        case "_Z_CREATE":
            wk_rewrite_s = z_mt_n.z_create_s();
            loop_end_i = LOOP_TYPE;
            break;
        case "_Z_INSERT_NAME":
            wk_rewrite_s = z_mt_n.z_insert_name_s();
            loop_end_i = LOOP_TYPE;
            break;
        case "_Z_INSERT_VALUE":
            wk_rewrite_s = z_mt_n.z_insert_value_s();
            loop_end_i = LOOP_TYPE;
            break;
        case "_Z_UPDATE_ADD":
            wk_rewrite_s = z_mt_n.z_update_s("ADD", "", "");
            loop_end_i = LOOP_TYPE;
            break;
        case "_Z_UPDATE_CANCEL":
            wk_rewrite_s = z_mt_n.z_update_s("CANCEL", "", "");
            loop_end_i = LOOP_TYPE;
            break;
        case "_Z_UPDATE_CHANGE":
            wk_rewrite_s = z_mt_n.z_update_s("CHANGE", "", "");
            loop_end_i = LOOP_TYPE;
            break;
            }
            // Function forms such as _MOD(A;3) are reached only when the switch set no stage and
            // the name ends with ')'. wk_kind_i is the length of the matched prefix including '(',
            // so it both cuts out the arguments and selects the handler. Functions that share a
            // length are told apart by wk_max_i, wk_p_i, wk_wk_sw_i or the prefix itself.
            if (LOOP_NAME >= loop_end_i && z_n.ends_with_b(wk2_s, ")")) {
                int wk_kind_i = 0;
                // wk_p_i is passed to func_date_s for the _DAY_ and _WEEK_ forms: 0 for the _CHAR
                // names and 1 for the _DATE names. The value -1 marks _CONTINUE.
                int wk_p_i = 0;
                // wk_max_i is the minimum number of arguments. The negative values -1, -2 and -5
                // mark _O_IF, _O_SET and _O_SQL, whose text is rewritten as a whole instead of
                // being split.
                int wk_max_i = 1;
                // Marks the _O_INSERT and _O_UPDATE call forms, whose whole argument list goes to
                // o_insert_update_s.
                int wk_wk_sw_i = 0;

                if (z_n.starts_with_b(wk2_s, "_CONCAT(")) {
                    wk_kind_i = 8;
                    wk_max_i = 2;
                } else if (z_n.starts_with_b(wk2_s, "_CONTINUE(")) {
                    wk_kind_i = 10;
                    wk_p_i = -1;
                } else if (z_n.starts_with_b(wk2_s, "_DATE(")) {
                    wk_kind_i = 6;
                    wk_p_i = 1;
                } else if (z_n.starts_with_b(wk2_s, "_DAY_CHAR(")) {
                    wk_kind_i = 10;
                    wk_max_i = 2;
                } else if (z_n.starts_with_b(wk2_s, "_DAY_DATE(")) {
                    wk_kind_i = 10;
                    wk_max_i = 2;
                    wk_p_i = 1;
                } else if (z_n.starts_with_b(wk2_s, "_FIND(")) {
                    wk_kind_i = 6;
                    wk_max_i = 2;
                } else if (z_n.starts_with_b(wk2_s, "_FUNC(")) {
                    wk_kind_i = 6;
                } else if (z_n.starts_with_b(wk2_s, "_L(")) {
                    wk_kind_i = 3;
                } else if (z_n.starts_with_b(wk2_s, "_P(")) {
                    wk_kind_i = 3;
                } else if (z_n.starts_with_b(wk2_s, "_R(")) {
                    wk_kind_i = 3;
                    wk_max_i = 3;
                } else if (z_n.starts_with_b(wk2_s, "_INPUT(")) {
                    wk_kind_i = 7;
                    wk_max_i = 3;
                } else if (z_n.starts_with_b(wk2_s, "_MOD(")) {
                    wk_kind_i = 5;
                } else if (z_n.starts_with_b(wk2_s, "_O_IF(")) {
                    wk_kind_i = 6;
                    wk_max_i =(-1);
                } else if (z_n.starts_with_b(wk2_s, "_O_INSERT(")) {
                    wk_kind_i = 10;
                    wk_max_i = 1;
                    wk_wk_sw_i = 1;
                } else if (z_n.starts_with_b(wk2_s, "_O_INSERT2(")) {
                    wk_kind_i = 11;
                    wk_max_i = 1;
                    wk_wk_sw_i = 1;
                } else if (z_n.starts_with_b(wk2_s, "_O_INTO(")) {
                    wk_kind_i = 8;
                    wk_max_i = 2;
                } else if (z_n.starts_with_b(wk2_s, "_O_SET(")) {
                    wk_kind_i = 7;
                    wk_max_i =(-2);
                } else if (z_n.starts_with_b(wk2_s, "_O_SQL(")) {
                    wk_kind_i = 7;
                    wk_max_i =(-5);
                } else if (z_n.starts_with_b(wk2_s, "_O_UPDATE_ADD(")) {
                    wk_kind_i = 14;
                    wk_max_i = 1;
                    wk_wk_sw_i = 1;
                } else if (z_n.starts_with_b(wk2_s, "_O_UPDATE_ADD2(")) {
                    wk_kind_i = 15;
                    wk_max_i = 1;
                    wk_wk_sw_i = 1;
                } else if (z_n.starts_with_b(wk2_s, "_O_UPDATE_CHANGE(")) {
                    wk_kind_i = 17;
                    wk_max_i = 1;
                    wk_wk_sw_i = 1;
                } else if (z_n.starts_with_b(wk2_s, "_O_UPDATE_CHANGE2(")) {
                    wk_kind_i = 18;
                    wk_max_i = 1;
                    wk_wk_sw_i = 1;
                } else if (z_n.starts_with_b(wk2_s, "_SUBSTR(")) {
                    wk_kind_i = 8;
                    wk_max_i = 3;
                } else if (z_n.starts_with_b(wk2_s, "_TRUNC(")) {
                    wk_kind_i = 7;
                    wk_max_i = 2;
                } else if (z_n.starts_with_b(wk2_s, "_WEEK_CHAR(")) {
                    wk_kind_i = 11;
                } else if (z_n.starts_with_b(wk2_s, "_WEEK_DATE(")) {
                    wk_kind_i = 11;
                    wk_p_i = 1;
                }

                // An unknown prefix leaves wk_kind_i at 0, and the name goes on to the prefix
                // families below. wk_s is the text between the prefix and the final ')'. For
                // _MOD(A;3), which is 9 characters long, that is substring(5, 9-5-1) = A;3.
                if (0 != wk_kind_i) {
                string wk_s = z_n.substring_s(wk2_s, wk_kind_i, z_n.length(wk2_s) - wk_kind_i - 1);
                // _L lower-cases and _P capitalises the argument text, which is already
                // upper-cased with the name, so _P(HELLO) gives Hello. Neither resolves nested
                // names, and neither touches continue_s.
                if (3 == wk_kind_i && z_n.starts_with_b(wk2_s, "_L(")) {
                    wk_rewrite_s = z_n.lower_s(wk_s);
                    loop_end_i = LOOP_TYPE;
                } else if (3 == wk_kind_i && z_n.starts_with_b(wk2_s, "_P(")) {
                    wk_rewrite_s = z_n.upper_s(z_n.substring_s(wk_s, 0, 1))
                     + z_n.lower_s(z_n.substring_s(wk_s, 1));
                    loop_end_i = LOOP_TYPE;
                } else {
                // A whole argument in parentheses with no ';' and no space, such as _FIND((#KEY)),
                // is first resolved through the three-argument get_data_b. Its value then replaces
                // the text and is split like literal text. A failed lookup is an error naming both
                // the argument and the call.
                if (z_n.starts_with_b(wk_s, "(")
                 && z_n.ends_with_b(wk_s, ")")
                 && -1 == z_n.index(wk_s, ';')//FW02191
                 && -1 == z_n.index(wk_s, ' ')) {//FW20261
                    ii_zz_l get_i = new ii_zz_l();
                    ii_zz_l get_type_c = new ii_zz_l();
                    if (get_data_b(get_i, get_type_c, z_n.substring_s(wk_s, 1, z_n.length(wk_s) - 2))) {
                        wk_s = get_i.s;
                    } else {
                        z_n.err_s = "not found (data name) " + wk_s + " (" + wk2_s + ")";
                        return false;
                    }
                }
                // _CONTINUE stores its text in continue_s and outputs nothing. Every other call
                // form puts continue_s in front of its own argument text and clears it, so
                // _CONTINUE(A;) followed by _MOD(3) evaluates as _MOD(A;3).
                if (-1 == wk_p_i) {
                    continue_s =(continue_s + wk_s);
                    wk_rewrite_s =("");
                    loop_end_i = LOOP_TYPE;
                } else {
                    wk_s =(continue_s + wk_s);
                    continue_s =("");

                // Rewrites prefixed column references in one pass. A C., F. or W. at the start of
                // a token is replaced by a connector: F. by o_fs_s for _O_SQL and o_fd_s
                // otherwise, W. by o_ws_s or o_wd_s likewise, and C. by nothing. A prefix with no
                // name after it repeats the last name that followed a prefix.
                if (0 > wk_max_i) {
                    string wk_start_s = "";
                    string wk_end_s = "";
                    string wk_connect_s = "";
                    string wk_split_s = " ()+-*/%=<>!,;:";
                    int wk_start_i = 0;
                    int wk_dot_sw_i = 0;

                    if (-5 == wk_max_i) {
                        o_sql_s = ("");
                    }
                    // For _O_SET, every (=) is replaced by o_from_s before the prefix scan runs.
                    if (-2 == wk_max_i) {
                        wk_s =(z_n.replace_s(wk_s, "(=)", z_mt_n.db_n.o_from_s));
                    }

                    // The scan starts at 1 because a prefix letter must precede the dot. A trace
                    // of _O_IF(F.QTY=W.): the dot at 1 follows F at the text start, so o_fd_s is
                    // emitted and QTY is remembered. The dot at 7 follows W after '=', so QTY= and
                    // o_wd_s are added. The text ends there, so QTY is repeated, giving o_fd_s +
                    // QTY= + o_wd_s + QTY.
                    for (int i = 1; z_n.length(wk_s) > i; i++) {
                        if ('.' != z_n.get_c(wk_s, i)) {
                            continue;
                        }
                        wk_dot_sw_i = 0;
                        wk_connect_s = "";
                        // A prefix letter counts only at the text start or after a character of
                        // wk_split_s. A dot inside a name like ABC.D is therefore copied
                        // unchanged.
                        if (z_n.equal_b(z_n.to_upper_c(z_n.get_c(wk_s, i - 1)),
                                            'C', 'F', 'W')
                         && (1 == i
                         || -1 != z_n.index(wk_split_s, z_n.get_c(wk_s, i - 2)))) {
                            wk_dot_sw_i = 1;
                            if ('F' == z_n.to_upper_c(z_n.get_c(wk_s, i - 1))) {
                                wk_connect_s =(
                                -5 >= wk_max_i
                                 ? z_mt_n.db_n.o_fs_s
                                 : z_mt_n.db_n.o_fd_s);
                            } else if ('W' == z_n.to_upper_c(z_n.get_c(wk_s, i - 1))) {
                                wk_connect_s =(
                                -5 >= wk_max_i
                                 ? z_mt_n.db_n.o_ws_s
                                 : z_mt_n.db_n.o_wd_s);
                            }
                            // Copies the text from the previous cut up to, but not including, the
                            // prefix letter, then adds the connector. The next cut starts after
                            // the dot.
                            wk_end_s +=(z_n.substring_s(wk_s, wk_start_i, i - wk_dot_sw_i - wk_start_i) + wk_connect_s);
                            wk_start_i = i + 1;
                            // If the prefix is followed by the end of the text or a separator, the
                            // name remembered from the previous prefix is inserted.
                            if (i + 1 == z_n.length(wk_s)
                             || -1 != z_n.index(wk_split_s, z_n.get_c(wk_s, i + 1))) {
                                wk_end_s += wk_start_s;
                            } else {
                                int wk_ii = wk_start_i;
                                for (; z_n.length(wk_s) > wk_ii; wk_ii++) {
                                    if (-1 != z_n.index(wk_split_s, z_n.get_c(wk_s, wk_ii))) {
                                        break;
                                    }
                                }
                                // Remembers the name after the dot, up to the next separator, for
                                // any later bare prefix.
                                wk_start_s =(z_n.substring_s(wk_s, wk_start_i, wk_ii - wk_start_i));
                            }
                        }
                    }
                    // The tail after the last prefix is appended unchanged.
                    wk_end_s += z_n.substring_s(wk_s, wk_start_i);
                    // _O_IF wraps the result as o_if_s, text, o_then_s and BEGIN, and _O_SET wraps
                    // it as o_set_s, text and ';'. _O_SQL returns the text and also leaves it, led
                    // by a space, in o_sql_s, which was cleared at the start.
                    if (-1 == wk_max_i) {
                        wk_rewrite_s = z_mt_n.db_n.o_if_s + wk_end_s + z_mt_n.db_n.o_then_s + " BEGIN";
                    } else
                        if (-2 == wk_max_i) {
                            wk_rewrite_s = z_mt_n.db_n.o_set_s + wk_end_s + ";";
                        } else {
                            wk_rewrite_s =(wk_end_s);
                            o_sql_s +=(" " + wk_end_s);
                        }
                    loop_end_i = LOOP_TYPE;
                } else {

                // Arguments are separated by ';', and fewer than wk_max_i is an error:
                // _SUBSTR(A;1) reports under (parameter count) (2<3). Extra arguments are
                // accepted. Only _FUNC, _CONCAT, _O_INTO and the forms handed to o_insert_update_s
                // use all of them.
                string[] wk_split_sx = z_n.split_sx(wk_s, ';');
                int wk_split_cnt_i = z_n.count(wk_split_sx);
                if (wk_split_cnt_i < wk_max_i) {
                    z_n.err_s = "under (parameter count) ("
                     + wk_split_cnt_i + "<" + wk_max_i + ")" + "(" + wk2_s + ")";
                    return false;
                }
                string[] wk2_sx = new string[wk_split_cnt_i];
                for (int wk2_i = 0; wk_split_cnt_i > wk2_i; wk2_i++) {
                    // Each argument is trimmed. One wrapped in () is replaced by the value of that
                    // name. One wrapped in double quotes is resolved the same way and then emitted
                    // as a single-quoted SQL string built by z_mt_n.sql_string_s. Any other
                    // argument is used as written.
                    wk_split_sx[wk2_i] = z_n.trim_s(wk_split_sx[wk2_i]);
                    if ((z_n.starts_with_b(wk_split_sx[wk2_i], "(") && z_n.ends_with_b(wk_split_sx[wk2_i], ")"))
                     || (z_n.starts_with_b(wk_split_sx[wk2_i], "\"") && z_n.ends_with_b(wk_split_sx[wk2_i], "\""))) {
                        ii_zz_l get_i = new ii_zz_l();
                        ii_zz_l get_type_c = new ii_zz_l();
                        if (get_data_b(get_i, get_type_c, z_n.substring_s(wk_split_sx[wk2_i], 1, z_n.length(wk_split_sx[wk2_i]) - 2))) {//FW21231
                            wk2_sx[wk2_i] =(get_i.s);
                        } else {
                            z_n.err_s = "not found (data name) " + wk_split_sx[wk2_i] + " (" + wk2_s + ")";
                            return false;
                        }
                        if (z_n.starts_with_b(wk_split_sx[wk2_i], "\"") && z_n.ends_with_b(wk_split_sx[wk2_i], "\"")) {
                            wk2_sx[wk2_i] = "'" + z_mt_n.sql_string_s(wk2_sx[wk2_i]) + "'";
                        }
                    } else {
                        wk2_sx[wk2_i] =(wk_split_sx[wk2_i]);
                    }
                    // An argument starting with '.' is qualified with table_alias_s, so .CODE
                    // becomes <alias>.CODE. The exception is _R, whose arguments are the text,
                    // search and replacement strings.
                    if (false == z_n.starts_with_b(wk2_s, "_R(")
                     && z_n.starts_with_b(wk2_sx[wk2_i], ".")) {
                        wk2_sx[wk2_i] =(table_alias_s + wk2_sx[wk2_i]);
                    }
                }
                // The insert and update forms store the whole argument array in
                // o_insert_update_sx. They then call o_insert_update_s with the keyword minus its
                // '(' (prefix length minus one), the same entry that the bare _O_INSERT-style
                // names use.
                if (0 != wk_wk_sw_i) {
                    o_insert_update_sx =(wk2_sx);
                    wk_rewrite_s = o_insert_update_s(z_n.substring_s(wk2_s, 0, wk_kind_i - 1));
                } else
                if (3 == wk_kind_i) {
                    // _R(text;old;new) replaces every old with new inside text.
                    wk_rewrite_s = z_n.replace_s(wk2_sx[0], wk2_sx[1], wk2_sx[2]);
                } else
                    if (5 == wk_kind_i) {
                        // _MOD(A;B) becomes mod1_s, A, mod2_s, B and mod3_s joined together.
                        wk_rewrite_s = z_mt_n.db_n.mod1_s + wk2_sx[0] + z_mt_n.db_n.mod2_s + wk2_sx[1] + z_mt_n.db_n.mod3_s;
                    } else
                        if (6 == wk_kind_i) {
                            // _FUNC(NAME;A;B) builds NAME(A,B), with commas only between the
                            // arguments after the first. _FIND builds find1_s, one argument,
                            // find2_s, the other argument and find3_s, with the two arguments
                            // swapped for db_c D, M and P. _DATE passes its first argument to
                            // func_date_s with 0.
                            if (0 == wk_p_i) {
                                if (1 == wk_max_i) {
                                    wk_rewrite_s = wk2_sx[0] + "(";
                                    for (int wk2_i = 1; wk_split_cnt_i > wk2_i; wk2_i++) {
                                        wk_rewrite_s += (1 != wk2_i
                                         ? ","
                                         : "")
                                         + wk2_sx[wk2_i];
                                    }
                                    wk_rewrite_s += ")";
                                } else {
                                    wk_rewrite_s =
                                        z_mt_n.db_n.find1_s
                                     + (z_n.equal_b(z_n.db_c, 'D', 'M', 'P')
                                     ? wk2_sx[1]
                                     : wk2_sx[0])
                                     + z_mt_n.db_n.find2_s
                                     + (false == z_n.equal_b(z_n.db_c, 'D', 'M', 'P')
                                     ? wk2_sx[1]
                                     : wk2_sx[0])
                                     + z_mt_n.db_n.find3_s;
                                }
                            } else {
                                wk_rewrite_s = func_date_s(wk2_sx[0], 0);
                            }
                        } else
                            if (7 == wk_kind_i) {
                                // _INPUT(NAME;SIZE;LABEL) emits the label followed by an HTML text
                                // input. The input is named with the lower-cased NAME, its value
                                // is the current value of #NAME read through get_data_s, and both
                                // its size and maxlength are SIZE. _TRUNC builds trunc_s(A,B) and
                                // adds a third argument of 1 for db_c 'M'.
                                if (3 == wk_max_i) {
                                    wk_rewrite_s = wk2_sx[2] + " <input type=\"text\" name=\"" + z_n.lower_s(wk2_sx[0]) + "\" value=\"" + get_data_s("#" + wk2_sx[0]) + "\" size=\"" + wk2_sx[1] + "\" maxlength=\"" + wk2_sx[1] + "\">";//FW22213
                                } else {
                                    wk_rewrite_s =
                                        z_mt_n.db_n.trunc_s + "(" + wk2_sx[0] + "," + wk2_sx[1]
                                     + (z_n.db_c != 'M'
                                     ? ""
                                     : ",1") + ")";
                                }
                            } else
                                if (8 == wk_kind_i) {
                                    // _SUBSTR(A;B;C) becomes substr_s(A, from_s, B, for_s, C).
                                    // _CONCAT(A;B;...) becomes cl_s A, c_s B, and so on, closed by
                                    // cr_s.
                                    if (3 == wk_max_i) {
                                        wk_rewrite_s = z_mt_n.db_n.substr_s + "(" + wk2_sx[0] + z_mt_n.db_n.from_s + wk2_sx[1] + z_mt_n.db_n.for_s + wk2_sx[2] + ")";
                                    } else
                                        if (z_n.starts_with_b(wk2_s, "_CONCAT(")) {
                                            wk_rewrite_s = z_mt_n.db_n.cl_s + wk2_sx[0];
                                            for (int wk2_i = 1; wk_split_cnt_i > wk2_i; wk2_i++) {
                                                wk_rewrite_s += z_mt_n.db_n.c_s + wk2_sx[wk2_i];
                                            }
                                            wk_rewrite_s += z_mt_n.db_n.cr_s;
                                        } else {
                                            // _O_INTO(name;value;...) walks the arguments as
                                            // name/value pairs. A W. or F. prefix on the name is
                                            // dropped and selects the connector o_ws_s (the
                                            // default) or o_fs_s. An empty or missing value falls
                                            // back to the name. For db_c 'M' each pair becomes
                                            // connector+name=value; for others only the values are
                                            // listed, and the connector+names are collected in
                                            // o_into_s after INTO.
                                            o_into_s =("");
                                            wk_rewrite_s =("");
                                            for (int i = 0; wk_split_cnt_i > i; i += 2) {
                                                string wk_tilde_s = z_mt_n.db_n.o_ws_s;
                                                if (z_n.starts_with_b(z_n.upper_s(wk2_sx[i]), "W.")) {
                                                    wk2_sx[i] =(z_n.substring_s(wk2_sx[i], 2));
                                                } else
                                                    if (z_n.starts_with_b(z_n.upper_s(wk2_sx[i]), "F.")) {
                                                        wk2_sx[i] =(z_n.substring_s(wk2_sx[i], 2));
                                                        wk_tilde_s =(z_mt_n.db_n.o_fs_s);
                                                    }
                                                wk_rewrite_s += (!z_n.equal_b(wk_rewrite_s, "")
                                                 ? ","
                                                 : "") + (z_n.db_c != 'M'
                                                 ? ""
                                                 : wk_tilde_s + wk2_sx[i] + "=") + (i + 1 < wk_split_cnt_i && false == z_n.equal_b(wk2_sx[i + 1], "")
                                                 ? wk2_sx[i + 1]
                                                 : wk2_sx[i]);
                                                if (z_n.db_c != 'M') {
                                                    o_into_s +=((!z_n.equal_b(o_into_s, "")
                                                     ? ","
                                                     : "INTO ") + wk_tilde_s + wk2_sx[i]);
                                                }
                                            }
                                            // Except for db_c D and M, the INTO list is appended
                                            // at once and cleared; for D it stays in o_into_s for
                                            // a later bare _O_INTO. For example, with db_c 'O',
                                            // _O_INTO(W.A;X;B) gives X,B INTO o_ws_s A,o_ws_s B.
                                            if (z_n.db_c != 'D' && z_n.db_c != 'M') {
                                                wk_rewrite_s += " " + o_into_s;
                                                o_into_s =("");
                                            }
                                        }
                                } else
                                    if (10 == wk_kind_i) {
                                        // _DAY_CHAR and _DAY_DATE build day1_s, one operand,
                                        // day2_s, the other operand and day3_s. For db_c D and M
                                        // the raw second argument comes first. Elsewhere
                                        // func_date_s of the first argument, with wk_p_i, comes
                                        // first.
                                        wk_rewrite_s =
                                            z_mt_n.db_n.day1_s
                                         + (z_n.equal_b(z_n.db_c, 'D', 'M')
                                         ? wk2_sx[1]
                                         : func_date_s(wk2_sx[0], wk_p_i))
                                         + z_mt_n.db_n.day2_s
                                         + (false == z_n.equal_b(z_n.db_c, 'D', 'M')
                                         ? wk2_sx[1]
                                         : func_date_s(wk2_sx[0], wk_p_i))
                                         + z_mt_n.db_n.day3_s;
                                    } else {
                                        // Only the _WEEK_ forms reach this branch: week1_s, then
                                        // func_date_s of the first argument with wk_p_i, then
                                        // week2_s.
                                        wk_rewrite_s =
                                            z_mt_n.db_n.week1_s
                                         + func_date_s(wk2_sx[0], wk_p_i)
                                         + z_mt_n.db_n.week2_s;
                                    }
                loop_end_i = LOOP_TYPE;
                }
                }
                }
                }
            }
            // Once a keyword or function has set a stage, the dispatch is done; otherwise the
            // prefix families below are tried.
            if (LOOP_NAME < loop_end_i) {
                break;
            }

        // Builds a comparison, for example _VGE&QTY. Letters between '_' and '&' choose how the
        // value is read and which operator is used, and the text after '&' is the column. The
        // first letter is V (value of a data name), N (an aliased column name as the right side)
        // or L, I, E (LIKE, with the letter passed on). An optional R keeps only the text after
        // the last dot and C drops the column. E, G, GE, L, LE and LG give =, >, >=, <, <= and <>.
        int nn_st = 1;
        if (0 < z_n.index(wk2_s, '&')) {
            int ii_i;

            wk_length_i =(-5);
            if (nn_st >= z_n.length(wk2_s)) {
                return set_data_err_b(s2_si);
            }
            if (z_n.equal_b(z_n.get_c(wk2_s, nn_st),
                                'L', 'I', 'E')) {
                wk_string_s =("?");
                wk_left_outer_s =(" LIKE ");
                wk_fn_s =("" + z_n.get_c(wk2_s, nn_st));
            } else
                if ('N' == z_n.get_c(wk2_s, nn_st)) {
                    wk_length_i = 0;
                } else
                    if ('V' == z_n.get_c(wk2_s, nn_st)) {
                        wk_string_s =("?");
                    } else {
                        return set_data_err_b(s2_si);
                    }
            nn_st = ii_i = nn_st + 1;
            if (ii_i >= z_n.length(wk2_s)) {
                return set_data_err_b(s2_si);
            }
            // R may appear only once and not after N, which has already set the dot cut; it
            // switches on that same cut.
            if ('R' == z_n.get_c(wk2_s, nn_st)) {
                if (wk_length_i == -5) {
                    wk_length_i = 0;
                    nn_st++;
                } else {
                    return set_data_err_b(s2_si);
                }
            }
            if ('C' == z_n.get_c(wk2_s, nn_st)) {
                wk_length_i =(-9);
                nn_st++;
            }
            if (nn_st > z_n.length(wk2_s)) {
                return set_data_err_b(s2_si);
            }
            // The LIKE forms already have their operator, so the comparison letters are read only
            // for V and N.
            if (z_n.equal_b(wk_left_outer_s, "")) {
                if ('E' == z_n.get_c(wk2_s, nn_st)) {
                    wk_left_outer_s =("=");
                    nn_st++;
                } else
                    if ('G' == z_n.get_c(wk2_s, nn_st)) {
                        wk_left_outer_s =(">");
                        nn_st = ii_i = nn_st + 1;
                        if (ii_i < z_n.length(wk2_s)
                         && 'E' == z_n.get_c(wk2_s, nn_st)) {
                            wk_operator_s =("=");
                            nn_st++;
                        }
                    } else
                        if ('L' == z_n.get_c(wk2_s, nn_st)) {
                            wk_left_outer_s =("<");
                            nn_st = ii_i = nn_st + 1;
                            if (ii_i < z_n.length(wk2_s)) {
                                if ('E' == z_n.get_c(wk2_s, nn_st)) {
                                    wk_operator_s =("=");
                                    nn_st++;
                                } else
                                    if ('G' == z_n.get_c(wk2_s, nn_st)) {
                                        wk_operator_s =(">");
                                        nn_st++;
                                    }
                            }
                        }
            }
            if (nn_st >= z_n.length(wk2_s)) {
                return set_data_err_b(s2_si);
            }
            // The letters must be followed directly by '&', so _VX&A is rejected.
            if ('&' != z_n.get_c(wk2_s, nn_st)) {
                return set_data_err_b(s2_si);
            }
            nn_st++;
            string wk_end2_s =(z_n.substring_s(wk2_s, nn_st));
            string wk_start_s =(z_n.substring_s(wk2_s, nn_st));
            if (0 == wk_length_i) {
                wk_length_i =(z_n.last_index(wk_end2_s, '.'));
            }
            int wk_sw_i = 0;
            // For V and the LIKE forms, the column text is looked up as data. A $NAME is tried
            // first as an old value, then the text is searched in data_a, set_a and work_a in that
            // order, and no match is an error. For N the right side is instead the aliased column
            // name.
            if (z_n.equal_b(wk_string_s, "?")) {
                if (z_n.starts_with_b(wk_end2_s, "$")
                 && set_old_data_data_b(z_n.substring_s(wk_end2_s, 1))) {
                    wk_sw_i = 1;
                }
                if (0 == wk_sw_i) {
                    if (set_data_data_b(wk_end2_s, data_a)) {
                        wk_sw_i = 1;
                    } else
                        if (set_data_data_b(wk_end2_s, set_a)) {
                            wk_sw_i = 1;
                        } else
                            if (set_data_data_b(wk_end2_s, work_a)) {
                                wk_sw_i = 1;
                            } else {
                                return set_data_err_b(s2_si);
                            }
                }
            } else {
                wk_start_s =(z_mt_n.set_alias_column_name_s(wk_start_s));
            }
            // The found item becomes c and supplies the type. z_mt_n.sql_data_s then renders its
            // value for SQL, with wk_fn_s (L, I, E or empty) passed along.
            if (1 == wk_sw_i) {
                c = set_data_data_n;
                wk_start_s = set_data_data_s;
                type_c_ni.c = set_data_type_c;
                wk_start_s =(z_mt_n.sql_data_s(c, wk_fn_s));
            }
            if (-5 == wk_length_i) {
                wk_end2_s =(z_mt_n.set_alias_column_name_s(wk_end2_s));
            }
            // For _VGE&QTY with QTY found, stage -5 keeps the whole aliased column name, giving
            // <column>>=<value>. With R and a column T.QTY the dot at 1 cuts the text to QTY. With
            // C only >=<value> remains.
            wk_rewrite_s =(
            -9 == wk_length_i
             ? ""
             : z_n.substring_s(wk_end2_s, (-1 > wk_length_i
             ? 0
             : wk_length_i + 1)))
             + wk_left_outer_s
             + wk_operator_s + wk_start_s;
            // LOOP_DATA_CODE skips the copy and type stages, so c and the type set above reach the
            // modifiers.
            loop_end_i = LOOP_DATA_CODE;
            break;
        }
        // _A_<letter> gives that letter's place in the alphabet: _A_C yields 3 (67 - 65 + 1). Only
        // one letter from A to Z is accepted, with type '+'.
        if (z_n.starts_with_b(wk2_s, "_A_")) {
            wk_rewrite_s =("");
            if (4 == z_n.length(wk2_s)
             && 'A' <= z_n.get_c(wk2_s, 3) && 'Z' >= z_n.get_c(wk2_s, 3)) {
                wk_rewrite_s =(z_n.to_string_s(z_n.get_c(wk2_s, 3) - 65 + 1));
                loop_end_i = LOOP_FORM;
                break;
            }
            return set_data_err_b(s2_si);
        }
        // _A<n> is the reverse: a number from 1 to 26 becomes a capital letter, so _A3 yields C.
        // Names like _ARG were already matched in the switch.
        if (z_n.starts_with_b(wk2_s, "_A") && 2 < z_n.length(wk2_s)) {
            wk_rewrite_s =("");
            nn_st = z_n.to_int(z_n.substring_s(wk2_s, 2), '-', 0, 1);
            if (2 < (z_n.length(wk2_s))
             && (z_n.return_b) && 0 < nn_st && 27 > nn_st) {
                wk_rewrite_s =("" + (char)(65 + nn_st - 1));
                loop_end_i = LOOP_TYPE;
                break;
            }
            return set_data_err_b(s2_si);
        }
        // _NAME<n> returns the name of data_a item n, for n from 1 to count-1. _NAME## and _NAME$$
        // give empty text.
        if (z_n.starts_with_b(wk2_s, "_NAME")) {
            if (z_n.equal_b(wk2_s, "_NAME##", "_NAME$$")) {
                wk_rewrite_s =("");
                loop_end_i = LOOP_TYPE;
                break;
            }
            nn_st = z_n.to_int(z_n.substring_s(wk2_s, 5), '-', 0, 1);
            if (5 < (z_n.length(wk2_s))
             && (z_n.return_b)) {
                if (1 > nn_st || z_n.count(data_a) <= nn_st) {
                    z_n.err_s = "bad number count[" + nn_st + "]";
                    return false;
                }
            } else {
                return set_data_err_b(s2_si);
            }
            wk_rewrite_s =((((ii_data_l)(z_n.get_n(data_a, nn_st)))).name_s);
            loop_end_i = LOOP_TYPE;
            break;
        }
        // _SELECT1 opens the list with SELECT and the edited sql_select_s; every other _SELECT<n>
        // adds a comma. The column text comes from select_s for data_a item n. _SELECT## and
        // _SELECT$$ give SELECT ' '.
        if (z_n.starts_with_b(wk2_s, "_SELECT")) {
            if (z_n.equal_b(wk2_s, "_SELECT##", "_SELECT$$")) {
                wk_rewrite_s =("SELECT ' '");
                loop_end_i = LOOP_TYPE;
                break;
            }
            nn_st = z_n.to_int(z_n.substring_s(wk2_s, 7), '-', 0, 1);
            if (7 < (z_n.length(wk2_s))
             && (z_n.return_b)) {
                if (1 > nn_st || z_n.count(data_a) <= nn_st) {
                    z_n.err_s = "bad number count[" + nn_st + "]";
                    return false;
                }
            } else {
                return set_data_err_b(s2_si);
            }
            wk_rewrite_s = (
            z_n.equal_b(wk2_s, "_SELECT1")
             ? "SELECT "
             + (z_n.equal_b(sql_select_s, "")
             ? ""
             : z_mt_n.edit_s(sql_select_s) + " ")
             : ",")
             + select_s((ii_data_l)(z_n.get_n(data_a, nn_st)));
            loop_end_i = LOOP_TYPE;
            break;
        }
        // _O_TABLE<n> is 1-based into o_table_sx. Any n outside the array yields ????? rather than
        // an error.
        if (z_n.starts_with_b(wk2_s, "_O_TABLE")) {
            nn_st = z_n.to_int(z_n.substring_s(wk2_s, 8), '-', 0, 1) - 1;
            if (0 > nn_st || z_n.count(o_table_sx) <= nn_st) {
                wk_rewrite_s =("?????");
            } else {
                wk_rewrite_s =(o_table_sx[nn_st]);
            }
            loop_end_i = LOOP_TYPE;
            break;
        }
        ii_zz_l wk_i = new ii_zz_l();
        // _TEXT1 to _TEXT6 read text_sx at that same number, so slot 0 is not reachable, and pass
        // the text through edit_b.
        if (z_n.starts_with_b(wk2_s, "_TEXT")) {
            wk_rewrite_s =("");
            nn_st = z_n.to_int(z_n.substring_s(wk2_s, 5), '-', 0, 1);
            if (5 < (z_n.length(wk2_s))
             && (z_n.return_b) && 0 < nn_st && 7 > nn_st) {
                z_mt_n.edit_b(wk_i, text_sx[nn_st]);
                wk_rewrite_s =(wk_i.s);
                loop_end_i = LOOP_TYPE;
                break;
            }
            return set_data_err_b(s2_si);
        }
        // _EXE_PARAMETER<n> is 1-based into z_n.parameter_sx. A null array or an out-of-range n
        // yields empty text, not an error.
        if (z_n.starts_with_b(wk2_s, "_EXE_PARAMETER")) {
            wk_rewrite_s =("");
            nn_st = z_n.to_int(z_n.substring_s(wk2_s, 14), '-', 0, 1);
            if (14 < (z_n.length(wk2_s))
             && (z_n.return_b) && 0 < nn_st
             && null != z_n.parameter_sx
             && (nn_st - 1 < z_n.count(z_n.parameter_sx))) {
                wk_rewrite_s =(z_n.parameter_sx[nn_st - 1]);
            }
            loop_end_i = LOOP_TYPE;
            break;
        }
        // Tested before _ORDER because these names also start with _ORDER. _ORDER_BY1 starts the
        // clause with column 1, later ones add ,<suffix>, and ## or $$ give a blank.
        if (z_n.starts_with_b(wk2_s, "_ORDER_BY")) {
            wk_rewrite_s =(
            z_n.equal_b(wk2_s, "_ORDER_BY1")
             ? "ORDER BY 1"
             : z_n.equal_b(wk2_s, "_ORDER_BY##", "_ORDER_BY$$")
             ? " "
             : "," + z_n.substring_s(wk2_s, 9));
            loop_end_i = LOOP_TYPE;
            break;
        }
        // _ORDER## and _ORDER$$ reset order_by_s to ORDER BY. _ORDER<n> emits order_by_s and n,
        // then sets order_by_s to a comma. _ORDER1 first prefixes cube_rollup_s, which carries the
        // ') ' left by _GROUP1. An item with mark3 C is skipped without using up the prefix, and
        // mark3 D appends DESC: _ORDER1 then a D-marked _ORDER3 give ORDER BY 1 and ,3 DESC.
        if (z_n.starts_with_b(wk2_s, "_ORDER")) {
            if (z_n.equal_b(wk2_s, "_ORDER##", "_ORDER$$")) {
                wk_rewrite_s =(" ");
                order_by_s =("ORDER BY ");
                loop_end_i = LOOP_TYPE;
                break;
            }
            nn_st = z_n.to_int(z_n.substring_s(wk2_s, 6), '-', 0, 1);
            if (6 < (z_n.length(wk2_s))
             && (z_n.return_b)) {
                if (1 == nn_st) {
                    order_by_s =(cube_rollup_s + "ORDER BY ");
                }
                string ascdesc_s = "";
                if (z_n.count(data_a) > nn_st) {
                    if (z_n.equal_b((((ii_data_l)(z_n.get_n(data_a, nn_st)))).mark3_s, "C")) {
                        wk_rewrite_s =("");
                        loop_end_i = LOOP_TYPE;
                        break;
                    }
                    if (z_n.equal_b((((ii_data_l)(z_n.get_n(data_a, nn_st)))).mark3_s, "D")) {
                        ascdesc_s =(" DESC");
                    }
                }
                wk_rewrite_s =(order_by_s + z_n.substring_s(wk2_s, 6) + ascdesc_s);
                order_by_s =(",");
                loop_end_i = LOOP_TYPE;
                break;
            }
        }
        // _GROUP1 resets the clause to GROUP BY. For db_c I, M and O it also opens CUBE( or
        // ROLLUP( according to CONTROL_IX, leaving the closing ') ' in cube_rollup_s for _ORDER1.
        // Only items with mark4 G are emitted. group_by_s becomes a comma only after an emitted
        // item, so skipped items do not use up the GROUP BY prefix.
        if (z_n.starts_with_b(wk2_s, "_GROUP")) {
            if (z_n.equal_b(wk2_s, "_GROUP##", "_GROUP$$")) {
                wk_rewrite_s =(" ");
                group_by_s =("GROUP BY ");
                loop_end_i = LOOP_TYPE;
                break;
            }
            nn_st = z_n.to_int(z_n.substring_s(wk2_s, 6), '-', 0, 1);
            if (6 < (z_n.length(wk2_s))
             && (z_n.return_b)) {
                if (1 == nn_st) {
                    cube_rollup_s =("");
                    group_by_s =("GROUP BY ");
                    if (z_n.equal_b(z_n.db_c, 'I', 'M', 'O')) {
                        if (1 == CONTROL_IX[C_CUBE]) {
                            group_by_s += "CUBE(";
                            cube_rollup_s = ") ";
                        } else
                            if (1 == CONTROL_IX[C_ROLLUP]) {
                                group_by_s += "ROLLUP(";
                                cube_rollup_s = ") ";
                            }
                    }
                }
                if (z_n.count(data_a) <= nn_st || false == z_n.equal_b((((ii_data_l)(z_n.get_n(data_a, nn_st)))).mark4_s, "G")) {
                    wk_rewrite_s =("");
                    loop_end_i = LOOP_TYPE;
                    break;
                }
                wk_rewrite_s =(group_by_s + select_s((ii_data_l)(z_n.get_n(data_a, nn_st))));
                group_by_s =(",");
                loop_end_i = LOOP_TYPE;
                break;
            }
        }
        // _SQL_VALUE_<n> reads item n, 1-based, of sql0_a, and gives empty text past the end. The
        // type comes from the data_a column the value falls in: with 3 columns, _SQL_VALUE_5 reads
        // index 4, and 1 + 4 % 3 = 2 selects data_a[2]. With no column count the index equals the
        // data_a count, and the type is left unchanged.
        if (z_n.starts_with_b(wk2_s, "_SQL_VALUE_")) {
            nn_st = z_n.to_int(z_n.substring_s(wk2_s, 11), '-', 0, 1);
            if (11 < (z_n.length(wk2_s))
             && (z_n.return_b)) {
                if (1 > nn_st) {
                    z_n.err_s = "bad _SQL_VALUE_[" + nn_st + "]";
                    return false;
                }
            } else {
                return set_data_err_b(s2_si);
            }
            if (z_n.count(sql0_a) < nn_st) {
                wk_rewrite_s =("");
            } else {
                nn_st = nn_st - 1;
                wk_rewrite_s =((string)(z_n.get_n(sql0_a, nn_st)));
            }
            nn_st = 0 != sql_column_cnt_ix[0] ? 1 + nn_st % sql_column_cnt_ix[0] : z_n.count(data_a);
            if (z_n.count(data_a) > nn_st) {
                type_c_ni.c =(z_n.get_c((((ii_data_l)(z_n.get_n(data_a, nn_st)))).type1_s, 0));
            }
            loop_end_i = LOOP_TYPE;
            break;
        }
        // Permission forms follow the 4-character prefix with optional real/test and input/output
        // parts and a 4-character permission, told apart by length and '_' positions. The accepted
        // shapes are _WP_ABCD (8), _WP_REAL_ABCD (13), _WP_I_ABCD (10), _WP_INP_ABCD (12),
        // _WP_REAL_I_ABCD (15) and _WP_REAL_INP_ABCD (17). Missing parts fall back to real_test_s
        // and inp_out_s, and any other length is an error.
        if (z_n.starts_with_b(wk2_s, "_MP_") || z_n.starts_with_b(wk2_s, "_MX_") || z_n.starts_with_b(wk2_s, "_WP_") || z_n.starts_with_b(wk2_s, "_WX_")) {
            if (8 == z_n.length(wk2_s)) {
                wk_rewrite_s = _pmx_s(wk2_s, z_n.real_test_s, z_n.inp_out_s, z_n.substring_s(wk2_s, 4, 4));
                loop_end_i = LOOP_TYPE;
                break;
            }
            if (13 == z_n.length(wk2_s) && '_' == z_n.get_c(wk2_s, 8)) {
                wk_rewrite_s = _pmx_s(wk2_s, z_n.substring_s(wk2_s, 4, 4), z_n.inp_out_s, z_n.substring_s(wk2_s, 9, 4));
                loop_end_i = LOOP_TYPE;
                break;
            }
            if ('M' == z_n.get_c(wk2_s, 2)) {
                return set_data_err_b(s2_si);
            }
            if (10 == z_n.length(wk2_s) && '_' == z_n.get_c(wk2_s, 5)) {
                wk_rewrite_s = _pmx_s(wk2_s, z_n.real_test_s, z_n.substring_s(wk2_s, 4, 1), z_n.substring_s(wk2_s, 6, 4));
                loop_end_i = LOOP_TYPE;
                break;
            }
            if (12 == z_n.length(wk2_s) && '_' == z_n.get_c(wk2_s, 7)) {
                wk_rewrite_s = _pmx_s(wk2_s, z_n.real_test_s, z_n.substring_s(wk2_s, 4, 3), z_n.substring_s(wk2_s, 8, 4));
                loop_end_i = LOOP_TYPE;
                break;
            }
            if (15 == z_n.length(wk2_s) && '_' == z_n.get_c(wk2_s, 8) && '_' == z_n.get_c(wk2_s, 10)) {
                wk_rewrite_s = _pmx_s(wk2_s, z_n.substring_s(wk2_s, 4, 4), z_n.substring_s(wk2_s, 9, 1), z_n.substring_s(wk2_s, 11, 4));
                loop_end_i = LOOP_TYPE;
                break;
            }
            if (17 == z_n.length(wk2_s) && '_' == z_n.get_c(wk2_s, 8) && '_' == z_n.get_c(wk2_s, 12)) {
                wk_rewrite_s = _pmx_s(wk2_s, z_n.substring_s(wk2_s, 4, 4), z_n.substring_s(wk2_s, 9, 3), z_n.substring_s(wk2_s, 13, 4));
                loop_end_i = LOOP_TYPE;
                break;
            }
            return set_data_err_b(s2_si);
        }
        // Tested before _UNION, which these names also start with. The first member (1, ## or $$)
        // gets nothing and each later one gets UNION ALL, so the separators fall between the
        // queries.
        if (z_n.starts_with_b(wk2_s, "_UNION_ALL")) {
            wk_rewrite_s =(
            z_n.equal_b(wk2_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$")
             ? ""
             : "UNION ALL");
            loop_end_i = LOOP_TYPE;
            break;
        }
        if (z_n.starts_with_b(wk2_s, "_UNION")) {
            wk_rewrite_s =(
            z_n.equal_b(wk2_s, "_UNION1", "_UNION##", "_UNION$$")
             ? ""
             : "UNION");
            loop_end_i = LOOP_TYPE;
            break;
        }
        // _FROM<n> is 1-based into join_a, with n from 1 to the join count. z_n.x_s, which the _X
        // keyword returns, is set to that join's alias before the join text is passed through
        // edit_b.
        if (z_n.starts_with_b(wk2_s, "_FROM")) {
            if (z_n.equal_b(wk2_s, "_FROM##", "_FROM$$")) {
                wk_rewrite_s =(" ");
                loop_end_i = LOOP_TYPE;
                break;
            }
            nn_st = z_n.to_int(z_n.substring_s(wk2_s, 5), '-', 0, 1);
            if (5 < (z_n.length(wk2_s))
             && (z_n.return_b)) {
                if (1 > nn_st || z_n.count(join_a) < nn_st) {
                    z_n.err_s = "over (_FROM" + nn_st + " > _FROM_COUNT(" + z_n.count(join_a) + "))";
                    return false;
                }
                z_n.x_s =(z_mt_n.alias_s((string)(z_n.get_n(join_alias_my_a, nn_st - 1))));
                wk_rewrite_s =((string)(z_n.get_n(join_a, nn_st - 1)));
                z_mt_n.edit_b(wk_i, wk_rewrite_s);
                wk_rewrite_s =(wk_i.s);
                loop_end_i = LOOP_TYPE;
                break;
            }
        }
        // _WHERE##, _WHERE$$ and _WHERE1 reset the connector to WHERE. A set_a item with a blank
        // where_s adds nothing and keeps the connector. Otherwise its clause is bracketed after
        // the connector, which then becomes AND. So _WHERE1 with A=1 and _WHERE2 with B=2 give "
        // WHERE(A=1)" and " AND  (B=2)".
        if (z_n.starts_with_b(wk2_s, "_WHERE")) {
            if (z_n.equal_b(wk2_s, "_WHERE##", "_WHERE$$")) {
                wk_rewrite_s =(" ");
                where_and_s =("WHERE");
                loop_end_i = LOOP_TYPE;
                break;
            }
            nn_st = z_n.to_int(z_n.substring_s(wk2_s, 6), '-', 0, 1);
            if (6 < (z_n.length(wk2_s))
             && (z_n.return_b)) {
                if (1 > nn_st || z_n.count(set_a) <= nn_st) {
                    z_n.err_s = "over (_WHERE" + nn_st + " > _SET_COUNT(" + (z_n.count(set_a) - 1) + "))";
                    return false;
                }
                if (1 == nn_st) {
                    where_and_s =("WHERE");
                }
                if (z_n.equal_b(z_n.trim_s((((ii_data_l)(z_n.get_n(set_a, nn_st)))).where_s), "")) {
                    wk_rewrite_s =("");
                } else {
                    wk_rewrite_s =(" " + where_and_s + (!z_n.equal_b(where_and_s, "AND")
                     ? ""
                     : "  ") +
                    "(" + z_n.trim_s((((ii_data_l)(z_n.get_n(set_a, nn_st)))).where_s) + ")");
                    where_and_s =("AND");
                }
                loop_end_i = LOOP_TYPE;
                break;
            }
        }
        // _LEFT<n> yields a LEFT OUTER JOIN only under two conditions. First, alias_s must leave
        // alias_physical_i, alias_table_i and alias_me_i at 0 and alias_physical_sw_i non-zero.
        // Second, dictionary_check_s must start with SECTION2, SELECT2 or LISTBOX2. Every other
        // item gives empty text. z_n.x_s gets the alias before the join text, with its ?_X?
        // markers, goes through edit_b.
        if (z_n.starts_with_b(wk2_s, "_LEFT")) {
            if (z_n.equal_b(wk2_s, "_LEFT##", "_LEFT$$")) {
                wk_rewrite_s =(" ");
                loop_end_i = LOOP_TYPE;
                break;
            }
            nn_st = z_n.to_int(z_n.substring_s(wk2_s, 5), '-', 0, 1);
            if (5 < (z_n.length(wk2_s))
             && (z_n.return_b)) {
                if (1 > nn_st || z_n.count(data_a) <= nn_st) {
                    z_n.err_s = "over (_LEFT" + nn_st + " > _DATA_COUNT(" + (z_n.count(data_a) - 1) + "))";
                    return false;
                }
                ii_zz_l alias_me_i = new ii_zz_l();
                ii_zz_l alias_table_i = new ii_zz_l();
                ii_zz_l alias_physical_i = new ii_zz_l();
                ii_zz_l alias_physical_sw_i = new ii_zz_l();
                z_n.x_s =(z_mt_n.alias_s(alias_me_i, alias_table_i, alias_physical_i, alias_physical_sw_i,
                (ii_data_l)(z_n.get_n(data_a, nn_st))));
                if (0 != alias_physical_i.i || 0 == alias_physical_sw_i.i || 0 != alias_table_i.i || 0 != alias_me_i.i) {
                    wk_rewrite_s =("");
                    loop_end_i = LOOP_TYPE;
                    break;
                }
                if (false == z_n.starts_with_b(((ii_data_l)(z_n.get_n(data_a, nn_st))).dictionary_check_s, "SECTION2")
                 && false == z_n.starts_with_b(((ii_data_l)(z_n.get_n(data_a, nn_st))).dictionary_check_s, "SELECT2")
                 && false == z_n.starts_with_b(((ii_data_l)(z_n.get_n(data_a, nn_st))).dictionary_check_s, "LISTBOX2")) {
                    wk_rewrite_s =("");
                    loop_end_i = LOOP_TYPE;
                    break;
                }
                wk_rewrite_s =("LEFT OUTER JOIN " + (((ii_data_l)(z_n.get_n(data_a, nn_st))).dictionary_table_s) + " ?_X?" + z_n.new_line_s() + " ON  " + z_mt_n.set_alias_s(z_n.trim_s((((ii_data_l)(z_n.get_n(data_a, nn_st))).name_s))) + "." + z_n.dot_string_s((((ii_data_l)(z_n.get_n(data_a, nn_st))).name_s)) + "=?_X?." + (((ii_data_l)(z_n.get_n(data_a, nn_st))).dictionary_left_s));
                z_mt_n.edit_b(wk_i, wk_rewrite_s);
                wk_rewrite_s =(wk_i.s);
                loop_end_i = LOOP_TYPE;
                break;
            }
        }
        // The last '_' form, _<n>, gives the aliased column name of data_a item n, so _3 means
        // item 3. Any other unmatched '_' name keeps stage 0 or 1 and is looked up as a plain data
        // name after the loop.
        nn_st = z_n.to_int(z_n.substring_s(wk2_s, 1), '-', 0, 1);//FW11071
        if (1 < (z_n.length(wk2_s))//FW11071
         && (z_n.return_b)) {//FW11071
            if (1 > nn_st || z_n.count(data_a) <= nn_st) {
                z_n.err_s = "bad (data count[" + nn_st + "])";
                return false;
            }
            wk_rewrite_s =(z_mt_n.set_alias_column_name_s((((ii_data_l)(z_n.get_n(data_a, nn_st)))).name_s));
            loop_end_i = LOOP_TYPE;
            break;
        }
        }

        // One-character names skip the prefix families and go straight to the data lookup.
        if (2 > z_n.length(wk2_s)) {
            loop_end_i = LOOP_DATA_FIND;
            break;
        }
        // A '^' name is rewritten into an @ZZZZZZ_LINK_ name for the @ branch, with wk2_i_2 set to
        // 1. When real_test_s starts with R, ^ABC becomes @ZZZZZZ_LINK_ABC_R_<job_permission_s>
        // and ^ABC_XY becomes @ZZZZZZ_LINK_ABC_R_XY. A '_' at position 1 or at the end counts as
        // no separator.
        int wk2_i_2 = 0;
        if (z_n.starts_with_b(wk2_s, "^")) {
            wk2_i_2 = 1;
            int sw_i = z_n.index(wk2_s, '_');
            if (2 > sw_i || sw_i + 1 == z_n.length(wk2_s)) {
                wk2_s =("@ZZZZZZ_LINK_" + z_n.substring_s(wk2_s, 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + "_" + job_permission_s);
            } else {
                wk2_s =("@ZZZZZZ_LINK_" + z_n.substring_s(wk2_s, 1, sw_i - 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + "_" + z_n.substring_s(wk2_s, sw_i + 1));
            }
        }
        // @ names are looked up in z_n.fix_a without the '@', after find_name_i is reset to 0, and
        // are refused when program_c is 'F'. A hit copies the item's value and type, except after
        // '^', where the result is I_<system>_<value>. A miss yields empty text when
        // CONTROL_IX[C_ERROR] is non-zero and an error otherwise.
        if (z_n.starts_with_b(wk2_s, "@")) {
            if ('F' == z_mt_n.program_c) {
                z_n.err_s = "bad (data name file-job @..) (" + s2_si + ")";
                return false;
            }
            find_name_i = 0;
            bool find_name_b_rt = find_name_b(
                z_n.substring_s(wk2_s, 1), z_n.fix_a);
            c = find_name_data_n;
            if (find_name_b_rt) {
                if (wk2_i_2 == 1) {
                    wk_rewrite_s = "I_" + z_n.system_s + "_" + c.data_s;
                    loop_end_i = LOOP_TYPE;
                    break;
                }
                loop_end_i = LOOP_DATA_COPY;
                break;
            }
            if (0 != CONTROL_IX[C_ERROR]) {
                wk_rewrite_s =("");
                loop_end_i = LOOP_TYPE;
                break;
            }
            return set_data_err_b(s2_si);
        }
        // & names are looked up in table_a; &.CODE is first expanded to &, table_alias_s and
        // .CODE. No match is an error.
        if (z_n.starts_with_b(wk2_s, "&")) {
            find_name_i = 0;
            bool find_name_b_rt = find_name_b(
                z_n.starts_with_b(wk2_s, "&.") ? "&" + table_alias_s + z_n.substring_s(wk2_s, 1) : wk2_s, table_a);
            c = find_name_data_n;
            if (find_name_b_rt) {
                loop_end_i = LOOP_DATA_COPY;
                break;
            }
            return set_data_err_b(s2_si);
        }
        // $ names read old values through set_old_data_data_b and are refused when program_c is
        // 'T'. Value and type are taken from set_data_data_s and set_data_type_c before the result
        // is checked, and a hit keeps them under LOOP_TYPE.
        if (z_n.starts_with_b(wk2_s, "$")) {
            if ('T' == z_mt_n.program_c) {
                z_n.err_s = "bad (data name time-job $..) (" + s2_si + ")";
                return false;
            }
            bool old_data_b = set_old_data_data_b(z_n.substring_s(wk2_s, 1));
            wk_rewrite_s =(set_data_data_s);
            type_c_ni.c =(set_data_type_c);
            if (old_data_b) {
                loop_end_i = LOOP_TYPE;
                break;
            }
            // These three names read the SQL results of an entry in z_mt_n.program_list_n.a. The
            // walk starts at the entry before the last, skips entries whose program_s is NOT, and
            // stops at the first other one. The defaults, 0 with type '+' for the counts and empty
            // text for values, remain when no entry qualifies.
            if (z_n.equal_b(wk2_s, "$_SQL_COUNT", "$_SQL_COLUMN")
             || z_n.starts_with_b(wk2_s, "$_SQL_VALUE_")) {
                if (z_n.equal_b(wk2_s, "$_SQL_COUNT", "$_SQL_COLUMN")) {
                    wk_rewrite_s =("0");
                    loop_end_i = LOOP_FORM;
                } else {
                    wk_rewrite_s =("");
                    loop_end_i = LOOP_TYPE;
                }
                for (int wk3_i = (z_n.count(z_mt_n.program_list_n.a) - 2); 0 <= wk3_i; wk3_i--) {
                    ii_program_l program_n = (ii_program_l)(z_n.get_n(z_mt_n.program_list_n.a, wk3_i));
                    if (z_n.equal_b(program_n.program_s, "NOT")) {
                        continue;
                    }
                    // Indexed like _SQL_VALUE_ above, but using that entry's sql0_a, column count
                    // and data_a. An n below 1, or one that is not a number, is an error.
                    if (z_n.starts_with_b(wk2_s, "$_SQL_VALUE_")) {
                        int nn_st = z_n.to_int(z_n.substring_s(wk2_s, 12), '-', 0, 1);
                        if (12 < (z_n.length(wk2_s))
                         && (z_n.return_b)) {
                            if (1 > nn_st) {
                                return set_data_err_b(s2_si);
                            }
                        } else {
                            return set_data_err_b(s2_si);
                        }
                        if (z_n.count(program_n.sql0_a) >= nn_st) {
                            nn_st = nn_st - 1;
                            wk_rewrite_s =((string)(z_n.get_n(program_n.sql0_a, nn_st)));
                        }
                        nn_st = 0 != program_n.sql_column_cnt_ix[0] ? 1 + nn_st % program_n.sql_column_cnt_ix[0] : z_n.count(program_n.data_a);
                        if (z_n.count(program_n.data_a) > nn_st) {
                            type_c_ni.c =(z_n.get_c((((ii_data_l)(z_n.get_n(program_n.data_a, nn_st)))).type1_s, 0));
                        }
                        break;
                    }
                    if (z_n.equal_b(wk2_s, "$_SQL_COUNT")) {
                        wk_rewrite_s =("" + program_n.sql_record_cnt_ix[0]);
                        loop_end_i = LOOP_FORM;
                        break;
                    }
                    if (z_n.equal_b(wk2_s, "$_SQL_COLUMN")) {
                        wk_rewrite_s =("" + program_n.sql_column_cnt_ix[0]);
                        loop_end_i = LOOP_FORM;
                        break;
                    }
                }
                break;
            }
            return set_data_err_b(s2_si);
        }
        // # names are looked up in z_n.common_a with the '#' kept. Time jobs may use them only
        // when z_n.sw_cgi is non-zero. A miss is an error only when sw_ii is 1, so sw_ii decides
        // whether a missing # name becomes empty text.
        if (z_n.starts_with_b(wk2_s, "#")) {
            if ('T' == z_mt_n.program_c && 0 == z_n.sw_cgi) {
                z_n.err_s = "bad (data name time-job #..) (" + s2_si + ")";
                return false;
            }
            find_name_i = 0;
            bool find_name_b_rt = find_name_b(
                wk2_s, z_n.common_a);
            c = find_name_data_n;
            if (find_name_b_rt) {
                loop_end_i = LOOP_DATA_COPY;
                break;
            }
            if (1 == sw_ii) {
                z_n.err_s = "not found (data name) (#" + s2_si + ")";
                return false;
            }
            wk_rewrite_s =("");
            loop_end_i = LOOP_TYPE;
            break;
        }
        // ! names are refused for time jobs and while now_kind_s starts with STOP. After get_keep
        // is called with the name, the result is the first entry of z_mt_n.sql_n.sql_a only when
        // that array has exactly two entries and the second is empty; otherwise it is empty text.
        if (z_n.starts_with_b(wk2_s, "!")) {
            if ('T' == z_mt_n.program_c) {
                z_n.err_s = "bad (data name time-job !..) (" + s2_si + ")";
                return false;
            }
            if (z_n.starts_with_b(now_kind_s, "STOP")) {
                z_n.err_s = "bad (data name STOP.. !..) (" + s2_si + ")";
                return false;
            }
            get_keep(z_n.substring_s(wk2_s, 1));
            if (2 == z_n.count(z_mt_n.sql_n.sql_a)
             && z_n.equal_b((string)(z_n.get_n(z_mt_n.sql_n.sql_a, 1)), "")) {
                wk_rewrite_s =((string)(z_n.get_n(z_mt_n.sql_n.sql_a, 0)));
            } else {
                wk_rewrite_s =("");
            }
            loop_end_i = LOOP_TYPE;
            break;
        }
        // Names that match no family leave the loop at stage 0 or 1 and are looked up below.
        break;
    }

    // Plain names are searched in data_a, then set_a, then work_a, and the first match wins, so a
    // data_a name hides the same name in set_a. No match is an error through set_data_err_b.
    if (LOOP_DATA_FIND >= loop_end_i) {
        if (set_data_data_b(wk2_s, data_a)) {
            loop_end_i = LOOP_DATA_SET;
        } else if (set_data_data_b(wk2_s, set_a)) {
            loop_end_i = LOOP_DATA_SET;
        } else if (set_data_data_b(wk2_s, work_a)) {
            loop_end_i = LOOP_DATA_SET;
        } else {
            return set_data_err_b(s2_si);
        }
    }
    // A looked-up item becomes c, with value and type taken from the set_data_ fields the lookup
    // filled, and goes straight to the final stage.
    if (LOOP_DATA_SET >= loop_end_i) {
        c = set_data_data_n;
        wk_rewrite_s = set_data_data_s;
        type_c_ni.c = set_data_type_c;
        loop_end_i = LOOP_DATA_CODE;
    }
    // Items found by _DATA, @, & or # give their value from data_s and their type from the first
    // character of type1_s, or a space when type1_s is empty.
    if (LOOP_DATA_COPY >= loop_end_i) {
        wk_rewrite_s = c.data_s;
        type_c_ni.c = (1 <= z_n.length(c.type1_s) ? z_n.get_c(c.type1_s, 0) : ' ');
        loop_end_i = LOOP_DATA_CODE;
    }
    // Counts and numbers get type '+' and then fall through to the LOOP_TYPE step.
    if (LOOP_FORM >= loop_end_i) {
        type_c_ni.c = '+';
    }
    // Computed values have no backing item, so c is cleared and the item-only modifiers below
    // report an error for them.
    if (LOOP_TYPE >= loop_end_i) {
        c = null;
    }
    // This is the final stage for every path except LOOP_END: the window is applied first, then
    // the modifier. With a window, z_n.set_unicode_s receives the start, the count (-1 when none
    // was given) and to_zero_sw_i.
    if (LOOP_DATA_CODE >= loop_end_i) {
        if (-1 == to_c.i) {
            s_ni.s = wk_rewrite_s;
        } else {
            s_ni.s = z_n.set_unicode_s(wk_rewrite_s, to_c.i, cnt_c.i, to_zero_sw_i);
        }
        if (false == z_n.equal_b(modifier_s, "")) {
            // These modifiers only transform text and work on any result. Length and count results
            // (@COUNT, @FORM_LENGTH, @LENGTH, @CODE) get type '+' and text results get a space.
            // Exact comparison works because modifier_s was upper-cased.
            if (z_n.equal_b(modifier_s, "@COUNT")) {
                s_ni.s = z_n.to_string_s(z_n.unicode_length(s_ni.s));
                type_c_ni.c = '+';
            } else if (z_n.equal_b(modifier_s, "@FORM_LENGTH")) {
                s_ni.s = z_n.to_string_s(z_n.form_length(s_ni.s));
                type_c_ni.c = '+';
            } else if (z_n.equal_b(modifier_s, "@LENGTH")) {
                s_ni.s = z_n.to_string_s(z_n.length(s_ni.s));
                type_c_ni.c = '+';
            } else if (z_n.equal_b(modifier_s, "@LOWER")) {
                s_ni.s = z_n.lower_s(s_ni.s);
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@UPPER")) {
                s_ni.s = z_n.upper_s(s_ni.s);
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@ARG")) {
                s_ni.s = z_n.arg_set_s(s_ni.s);
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@CODE")) {
                s_ni.s = (z_n.equal_b(s_ni.s, "")
                 ? "1"
                 : "" + z_n.kind_code(z_n.get_c(s_ni.s, 0)));
                type_c_ni.c = '+';
            } else if (z_n.equal_b(modifier_s, "@CODE39")) {
                s_ni.s = z_n.code39_s(s_ni.s);
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@DATE_GOOD")) {
                s_ni.s = z_n.date_good_s(s_ni.s, 0);
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@DATETIME")) {
                s_ni.s = z_n.date_time_edit_s(s_ni.s, 2);
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@DATETIME_GOOD")) {
                s_ni.s = z_n.date_time_good_s(s_ni.s);
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@DIGIT11")) {
                s_ni.s = z_n.digit11_s(s_ni.s);
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@EDIT_ERROR")) {
                z_mt_n.edit_b(s_ni, s_ni.s);
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@FULL_SIZE")) {
                s_ni.s = z_n.full_size_s(s_ni.s);
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@JAN")) {
                s_ni.s = z_n.jan_s(s_ni.s);
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@NEXT")) {
                s_ni.s = z_n.next_s(s_ni.s);
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@SPACE")) {
                string space_src_s = s_ni.s;
                s_ni.s = "";
                for (int i = 0; z_n.length(space_src_s) > i; i++) {
                    s_ni.s += (' ' <= z_n.get_c(space_src_s, i)
                     ? z_n.get_c(space_src_s, i)
                     : ' ');
                }
            } else if (z_n.equal_b(modifier_s, "@SPACE_ERASE")) {
                s_ni.s = z_n.replace_s(s_ni.s, " ", "");
                type_c_ni.c = ' ';
            } else if (z_n.equal_b(modifier_s, "@TRIM")) {
                s_ni.s = z_n.trim_s(s_ni.s);
                type_c_ni.c = ' ';
            } else {
                if (null == c) {
                    return set_data_err2_b(modifier_s);
                }
                if (z_n.equal_b(modifier_s, "@LENGTH0")) {
                    s_ni.s = z_n.to_string_s(c.length0);
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(modifier_s, "@LENGTH1")) {
                    s_ni.s = z_n.to_string_s(c.length1);
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(modifier_s, "@LENGTH2")) {
                    s_ni.s = z_n.to_string_s(c.length2);
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(modifier_s, "@MARK1")) {
                    s_ni.s = z_n.to_string_s(c.mark1_c);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(modifier_s, "@MARK2")) {
                    s_ni.s = z_n.to_string_s(c.mark2_c);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(modifier_s, "@MARK3")) {
                    s_ni.s = c.mark3_s;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(modifier_s, "@MARK4")) {
                    s_ni.s = c.mark4_s;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(modifier_s, "@OLD")) {
                    s_ni.s = c.data_save_s;
                    type_c_ni.c = (1 <= z_n.length(c.type1_s) ? z_n.get_c(c.type1_s, 0) : ' ');
                } else if (z_n.equal_b(modifier_s, "@SELECT")) {
                    s_ni.s = c.select_s;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(modifier_s, "@TITLE")) {
                    s_ni.s = c.title_s;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(modifier_s, "@TYPE1")) {
                    s_ni.s = c.type1_s;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(modifier_s, "@TYPE2")) {
                    s_ni.s = z_n.to_string_s(c.type2_c);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(modifier_s, "@WHERE")) {
                    s_ni.s = c.where_s;
                    type_c_ni.c = ' ';
                } else {
                    return set_data_err2_b(modifier_s);
                }
            }
        }
    }
    // Reaching this point means the value and type already in s_ni and type_c_ni are final.
    return true;
}
//=10=ENDMETHOD=
}
