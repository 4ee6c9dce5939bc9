/*
 * Turns a textual data reference into a text value and a one-character type tag, and builds SQL
 * fragments and program-state values along the way. get_data_b joins its two input strings and
 * returns quoted literals, numbers and 0X codes directly. Otherwise it parses an optional
 * [start;length] slice and an optional @FUNCTION suffix, then dispatches on the name: underscore
 * names map to program state, db_n fragments or generated SQL, while the prefixes ^, @, &, $, #
 * and !, and plain names, are looked up in different item lists. Each path records how far it got
 * in a stage number, and a cascade at the end fills in the missing text, type and item for that
 * stage, applies the slice and then the suffix. Several names read and also update shared fields
 * such as where_and_s, order_by_s, group_by_s, cube_rollup_s, continue_s, o_sql_s, o_into_s and
 * z_n.x_s, so the order in which a template asks for them changes what they return.
 */
using System;

public partial class ii_program_l {
    /// <summary>
    /// Returns false after recording an error when a reference cannot be resolved, and true
    /// otherwise. s1_si and s2_si are joined before parsing, but most error messages quote only
    /// s2_si. sw_ii is read only for #names: 1 turns a missing #name into an error, and any other
    /// value gives empty text. Nested (name) arguments of call forms are resolved by calling
    /// get_data_b with three arguments.
    /// </summary>
    private bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii) {
        //
        // data 名称から data 内容を取り出す
        //
        //   s_ni.s = 内容
        //   type_c_ni.c = 型
        //
        string a_si;
        // Item whose attributes feed the second group of @ suffixes (@LENGTH0, @MARK1, @OLD and
        // the rest). The tail sets it to null for stages 5 and 6, so those suffixes then fail
        // through set_data_err2_b.
        var c_nx = new ii_data_l();
        var xxa_l = new ii_zz_l();
        var xxb_l = new ii_zz_l();
        // xxa_l.i receives the first number of a [..] part and xxb_l.i the second. -1 in xxa_l.i
        // means there is no slice, and the tail then copies x_si unchanged. xxb_l.i stays -1 when
        // only one number is given.
        xxa_l.i = -1;
        xxb_l.i = -1;
        // Passed as the last argument to z_n.set_unicode_s. It drops to 0 only when the character
        // after the first ';' and any control characters is another ';'.
        int swa_ii = 1;
        int i = 0;
        // x_si holds the resolved text until the tail copies it into s_ni.s. x2_si holds a
        // split-off @ suffix such as @LENGTH, or stays empty.
        string x_si = "";
        string x2_si = "";
        // The name being resolved, always trimmed and upper-cased, so names are matched without
        // regard to case.
        string x2p_s;
        // Scratch holders for the bracket parse. xxd_l.i is the read cursor, xxe_l.s the word read
        // and xxf_l.c the delimiter that stopped it. xxe_l is reused later for _TABLE.
        var xxd_l = new ii_zz_l();
        var xxe_l = new ii_zz_l();
        var xxf_l = new ii_zz_l();
        c_nx = new ii_data_l();
        // and_part_si, and_word2_ext_s and and_word_ext_s collect the operator pieces of a '&'
        // comparison form: the second operator character, the main operator or LIKE, and the mode
        // letter passed to sql_data_s.
        string and_part_si = "";
        // In '&' forms, -5 keeps the aliased full column on the left, 0 cuts it after its last
        // '.', and -9 drops the left side entirely.
        int or_end_ii = -5;
        string len_c_s = "";
        string and_word_ext_s = "";
        string and_word2_ext_s = "";
        //
        a_si = s1_si + s2_si;
        //
        s_ni.s = "";
        // Both outputs are cleared first, so paths that fail before writing them leave empty text
        // and a blank type.
        type_c_ni.c = ' ';
        //
        if (z_n.equal_b(a_si, "")) {
            s_ni.s = "";
            return true;
        } else if (1 < z_n.length(a_si) && '\'' == z_n.get_c(a_si, 0) && '\'' == z_n.get_c(a_si, (z_n.length(a_si) - 1))) {
            // 文字
            s_ni.s = z_n.replace_s(z_n.substring_s(a_si, 1, (z_n.length(a_si) - 2)), "''", "'");
            // A quoted literal is returned before any upper-casing, so its case is kept. The outer
            // quotes are dropped and each doubled quote becomes one, so 'It''s' gives It's. A lone
            // quote does not count, because the length must exceed 1.
            return true;
        }
        //
        x2p_s = z_n.trim_s(z_n.upper_s(a_si));
        //
        const int xc_end_il = 1;
        // Stage numbers for xc_jyunban_il. Each tail block runs when the stage is at most its
        // constant, so a low stage passes through more of them. Stages 1 and 2 still need a
        // plain-name lookup, 3 takes the item found by set_data_data_b, and 4 reads data_s and the
        // type from c_nx. Stage 5 forces the tag '+', 6 clears c_nx, and 7 writes s_ni.s and
        // applies the slice and suffix. Stage 8 skips everything, because s_ni.s is already
        // written.
        const int xc_name_il = 2;
        const int xc_name2_il = 3;
        const int xc_real_il = 4;
        const int xc_oo_il = 5;
        const int xc_real_space_il = 6;
        const int xc_syori_locate_il = 7;
        const int xc_name_locate_il = 8;
        // 0 means nothing is known yet. That sends the text through the literal-number checks and
        // the main loop.
        int xc_jyunban_il = 0;
        // A '[' after at least one character starts a slice, as in NAME[3;2]. A '[' at position 0,
        // or none at all, leaves the whole text as the name.
        xxd_l.i = z_n.index(a_si, '[');
        if (0 < xxd_l.i) {
            // Runs at most once. The while(true) only gives break a place to leave, and each path
            // ends in break or return.
            while (true) {
                // The name is the trimmed, upper-cased text before '['. The cursor is moved past
                // '[' before the number text is read.
                x2p_s = z_n.upper_s(z_n.trim_s(z_n.substring_s(a_si, 0, xxd_l.i)));
                xxd_l.i++;
                // Only blanks before '[' means there is no name to slice. The whole text is taken
                // as the name again and the stage stays 0, so it goes through the number checks.
                if (z_n.equal_b(x2p_s, "")) {
                    x2p_s = z_n.trim_s(z_n.upper_s(a_si));
                    xxd_l.i = 0;
                    break;
                }
                // Reads the first number text up to ';' or ']'. The delimiter left in xxf_l.c
                // decides whether a second number follows.
                if (!z_n.word_b(xxe_l, xxd_l, xxf_l, a_si, ";]", 1)) {
                    return false;
                }
                // Control characters after the ';' are skipped. If another ';' comes next, it is
                // consumed and swa_ii becomes 0.
                if (';' == xxf_l.c) {
                    while (true) {
                        if (z_n.length(a_si) > xxd_l.i && ' ' > z_n.get_c(a_si, xxd_l.i)) {
                            xxd_l.i++;
                        } else {
                            break;
                        }
                    }
                    if (z_n.length(a_si) > xxd_l.i && ';' == z_n.get_c(a_si, xxd_l.i)) {
                        swa_ii = 0;
                        xxd_l.i++;
                    }
                }
                // The start text goes through compute_b, so it is computed rather than read as a
                // plain digit string. A result of 0 is rejected with a bad (position) message.
                if (!compute_b(xxa_l, xxe_l.s)) {
                    return false;
                }
                if (0 == xxa_l.i) {
                    z_n.err_s = "bad (position) (" + xxe_l.s + ") ";
                    return false;
                }
                // With ';', the second number is read up to ']' and computed into xxb_l. Without
                // it, xxb_l.i stays -1.
                if (';' == xxf_l.c) {
                    if (!z_n.word_b(xxe_l, xxd_l, xxf_l, a_si, "]", 1)) {
                        return false;
                    }
                    if (!compute_b(xxb_l, xxe_l.s)) {
                        return false;
                    }
                }
                // Stage 1 marks the slice as parsed while the name itself is still unresolved.
                xc_jyunban_il = xc_end_il;
                break;
            }
        }
        // Without a slice, the whole text is first tried as a literal: a decimal, then a double,
        // then a 0X code. A match writes s_ni.s directly and jumps to stage 8, so no @ suffix is
        // applied to it.
        if (0 == xc_jyunban_il) {
            var hex_ii = 0;
            while (true) {
                // Only z_n.return_b is read after the parse, and the parsed value is not kept. The
                // original text, not the upper-cased copy, is returned with the tag '-'.
                z_n.to_decimal_d(a_si, '-', z_n.decimal_d(0), 0);
                if (z_n.return_b) {
                    s_ni.s = a_si;
                    type_c_ni.c = '-';
                    xc_jyunban_il = xc_name_locate_il;
                    break;
                }
                z_n.to_double_o(a_si, 0, 0);
                if (z_n.return_b) {
                    s_ni.s = a_si;
                    type_c_ni.c = '-';
                    xc_jyunban_il = xc_name_locate_il;
                    break;
                }
                x_si = z_n.upper_s(a_si);
                // 0X followed by one to four characters counts as a code. The length check covers
                // the whole text, so 0X12345 is not taken here and goes on to the main loop.
                if (z_n.starts_with_b(x_si, "0X") && 3 <= z_n.length(x_si) && 6 >= z_n.length(x_si)) {
                    for (i = 2; z_n.length(x_si) > i; i++) {
                        if (-1 == z_n.hex(z_n.get_c(x_si, i))) {
                            break;
                        }
                        // Digits are read until the first non-hex character. For 0X41 this gives
                        // 4*16+1 = 65, and the result is the single character with that code. A
                        // non-hex first digit leaves the value at 0.
                        hex_ii = (hex_ii * 16) + z_n.hex(z_n.get_c(x_si, i));
                    }
                    // The type tag is not set for a code, so it stays blank.
                    s_ni.s = z_n.to_string_s((char)hex_ii);
                    xc_jyunban_il = xc_name_locate_il;
                    break;
                }
                // Anything else leaves the stage at 0 for the main loop.
                break;
            }
        }
        // Entered only for stages 0 and 1. Like the bracket loop, it runs once, and every path
        // leaves by break or return, with a new stage or with the stage unchanged.
        while (xc_jyunban_il <= xc_end_il) {
            // A '@' at index 1 or later splits off a suffix function, so ABC@LENGTH becomes the
            // name ABC and the suffix @LENGTH. Starting the search at 1 keeps a leading '@' as
            // part of an @name. Names of two characters or fewer are never split. With a slice,
            // only the text before '[' is searched, so NAME@LENGTH[2;3] measures the sliced text.
            if (2 < z_n.length(x2p_s)) {
                i = z_n.index(x2p_s, '@', 1);
                if (-1 != i) {
                    x2_si = z_n.upper_s(z_n.substring_s(x2p_s, i));
                    x2p_s = z_n.upper_s(z_n.substring_s(x2p_s, 0, i));
                }
            }
            // Underscore names are system names. The switch handles fixed names, and its default
            // branch handles call forms ending in ')'. Any case that sets a stage above 1 ends the
            // loop right after the switch. The rest fall to the '&' form and the numbered prefix
            // rules below.
            if (z_n.starts_with_b(x2p_s, "_")) {
                switch (x2p_s) {
                case "_":
                    x_si = " ";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_A":
                    x_si = "@";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // Gives empty text when and_space_s is empty, and otherwise that condition wrapped
                // as AND(...) with a leading space.
                case "_AND_SPACE":
                    x_si = z_n.equal_b(and_space_s, "") ? "" : " AND(" + and_space_s + ")";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_ARG":
                    x_si = arg_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // _C, _CL/_C( and _CR/_C) give the db_n fragments c_s, cl_s and cr_s. _CONCAT(
                // below uses the same three to join its arguments.
                case "_C":
                    x_si = z_mt_n.db_n.c_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CGI_INFO":
                    x_si = z_n.cgi_info_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CGI_INFO_BEGIN":
                    x_si = z_n.cgi_info_begin_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CGI_INFO_JOB":
                    x_si = z_n.cgi_info_job_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CGI_INFO_END":
                    x_si = z_n.cgi_info_end_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // _CHECK_TYPE and _CHECK1_TYPE return the same db_n value.
                case "_CHECK_TYPE":
                    x_si = z_mt_n.db_n.CHECK_TYPE_S;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CHECK1_TYPE":
                    x_si = z_mt_n.db_n.CHECK_TYPE_S;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // Joins five TYPE1 values with commas. _CHECK2_TYPE1_INT is not part of this list.
                case "_CHECK2_TYPE1":
                    x_si = z_n.CHECK2_TYPE1_CHAR_S + "," + z_n.CHECK2_TYPE1_NCHAR_S + "," + z_n.CHECK2_TYPE1_DECIMAL_S + "," + z_n.CHECK2_TYPE1_DATETIME_S + "," + z_n.CHECK2_TYPE1_FLOAT_S;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CHECK2_TYPE1_CHAR":
                    x_si = z_n.CHECK2_TYPE1_CHAR_S;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CHECK2_TYPE1_NCHAR":
                    x_si = z_n.CHECK2_TYPE1_NCHAR_S;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CHECK2_TYPE1_DECIMAL":
                    x_si = z_n.CHECK2_TYPE1_DECIMAL_S;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CHECK2_TYPE1_FLOAT":
                    x_si = z_n.CHECK2_TYPE1_FLOAT_S;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CHECK2_TYPE1_DATETIME":
                    x_si = z_n.CHECK2_TYPE1_DATETIME_S;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CHECK2_TYPE1_INT":
                    x_si = z_n.CHECK2_TYPE1_INT_S;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CHECK2_TYPE2_CHAR":
                    x_si = z_n.CHECK2_TYPE2_CHAR_S;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CHECK2_TYPE2_NCHAR":
                    x_si = z_n.CHECK2_TYPE2_NCHAR_S;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CHECK2_TYPE2_DECIMAL":
                    x_si = z_n.CHECK2_TYPE2_DECIMAL_S;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_C(":
                case "_CL":
                    x_si = z_mt_n.db_n.cl_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CODE":
                    x_si = code_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CODE39":
                    x_si = code39_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // _COMPUTER upper-cases the machine name and turns '-' into '_'. _COMPUTER_NAME
                // only upper-cases it.
                case "_COMPUTER":
                    x_si = z_n.replace_s(z_n.upper_s(z_n.machine_name_s()), '-', '_');
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_COMPUTER_NAME":
                    x_si = z_n.upper_s(z_n.machine_name_s());
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // The first entry of z_n.common_a supplies both the text and the type. Stage 6
                // leaves that type in place, while most other names here keep the blank type.
                case "_COUNTER":
                    x_si = ((ii_data_l)z_n.get_n(z_n.common_a, 0)).data_s;
                    type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(z_n.common_a, 0)).type1_s, 0);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_C)":
                case "_CR":
                    x_si = z_mt_n.db_n.cr_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CURSOR_BEGIN":
                    x_si = z_mt_n.db_n.cursor_begin9_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CURSOR_CURSOR":
                    x_si = z_mt_n.db_n.cursor_cursor_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CURSOR_END":
                    x_si = z_mt_n.db_n.cursor_end0_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CURSOR_FETCH":
                    x_si = z_mt_n.db_n.cursor_fetch_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CURSOR_LOOP":
                    x_si = z_mt_n.db_n.cursor_loop_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CURSOR_START":
                    x_si = z_mt_n.db_n.cursor_start_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_CURSOR_STOP":
                    x_si = z_mt_n.db_n.cursor_stop_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_D":
                    x_si = z_mt_n.db_n.d_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // Uses the current item now_n as c_nx at stage 4. The tail then reads its data_s
                // and type, and its attributes stay available to the attribute suffixes. When
                // now_kind_b() is false, this is an error quoting s2_si.
                case "_DATA":
                    if (now_kind_b()) {
                        c_nx = now_n;
                        xc_jyunban_il = xc_real_il;
                        break;
                    }
                    return set_data_err_b(s2_si);
                case "_GROUP_COUNT":
                case "_LEFT_COUNT":
                case "_SELECT_COUNT":
                // Four names give the same count: the size of data_a minus one. The numbered forms
                // below accept item numbers from 1 to that count only. Stage 5 tags the result
                // '+'.
                case "_DATA_COUNT":
                    x_si = string.Concat(z_n.count(data_a) - 1);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_DATA_ALL":
                    x_si = data_all_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_DATA_ALL_SQL":
                    x_si = data_all_sql_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_DATE":
                    x_si = date_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_DATE_GOOD":
                    x_si = date_good_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_DATETIME":
                    x_si = date_time_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_DATETIME_GOOD":
                    x_si = date_time_good_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_DIGIT11":
                    x_si = digit11_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_DB":
                    x_si = string.Concat(z_n.db_c);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_DB_ERROR":
                    x_si = z_n.db_error_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // With db_c 'D', only the first character of real_test_s is returned. Otherwise
                // the result is I, a separator, system_s, a separator and that character. The
                // separator is '_' for db_c 'I' and user_sep_s for the rest, and db_c 'P'
                // lower-cases the whole result.
                case "_DB_HEADER":
                    x_si = (('D' == z_n.db_c) ? "" : "I" + (('I' == z_n.db_c) ? "_" : z_mt_n.db_n.user_sep_s) + z_n.system_s + (('I' == z_n.db_c) ? "_" : z_mt_n.db_n.user_sep_s)) + z_n.substring_s(z_n.real_test_s, 0, 1);
                    if ('P' == z_n.db_c) {
                        x_si = z_n.lower_s(x_si);
                    }
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_DB_I_ERROR":
                    x_si = z_n.db_i_error_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_DB_SOFT":
                    x_si = z_n.db_soft_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_DRIVES":
                    x_si = z_n.drives_s();
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_E":
                    x_si = z_mt_n.db_n.e_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_EC":
                    x_si = z_mt_n.db_n.ec_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_EDIT":
                    x_si = edit_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_EDIT_ERROR":
                    x_si = edit_error_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_ENVIRONMENT":
                    x_si = environment_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_ERROR":
                    x_si = z_n.err_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_EXE_NAME":
                    x_si = z_n.exe_name_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_EXE_OPTION":
                    x_si = z_n.exe_option_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_EXE_PARAM":
                    x_si = z_n.exe_param_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_EXE_PATH":
                    x_si = z_n.exe_path_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_FIND_CHAR":
                    x_si = find_char_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_FIND_CHAR_NOT":
                    x_si = find_char_not_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_FIND_CHAR_LAST":
                    x_si = find_char_last_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_FIND_CHAR_LAST_NOT":
                    x_si = find_char_last_not_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_FIND_COUNT":
                    x_si = find_count_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_FIND_REPEAT":
                    x_si = find_repeat_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_FIND_STRING":
                    x_si = find_string_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_FIND_STRING_NOT":
                    x_si = find_string_not_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_FIND_STRING_LAST":
                    x_si = find_string_last_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_FIND_STRING_LAST_NOT":
                    x_si = find_string_last_not_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_FOR":
                    x_si = z_mt_n.db_n.for_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_FROM":
                    x_si = z_mt_n.db_n.from_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_PART":
                    x_si = z_n.part_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SETUP":
                    x_si = z_n.setup_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SPACE":
                    x_si = space_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SPACE_ERASE":
                    x_si = space_erase_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SQL":
                    x_si = z_n.sql_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SQL_FILE":
                    x_si = z_n.job_s + z_n.hh_s + z_n.mm_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SQL_FILE_COUNT":
                    x_si = string.Concat(file_record_cnt);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL_FILE_COLUMN":
                    x_si = string.Concat(file_column_cnt);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL_OLD":
                    x_si = z_n.sql_old_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // The ?? turns a null font name into empty text. _SET1, _SET2 and _TMP below do
                // the same.
                case "_FONT":
                    x_si = z_n.font_org_s ?? "";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_FONT_SIZE":
                    x_si = string.Concat(z_mt_n.font_org_i);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_FRAMEWORK":
                    x_si = string.Concat(z_n.FRAMEWORK_C);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // _FROM_WORK always gives empty text tagged '+'.
                case "_FROM_WORK":
                    x_si = "";
                    xc_jyunban_il = xc_oo_il;
                    break;
                // Unlike _DATA_COUNT, this counts every entry of join_a, because _FROMn reads
                // join_a at n-1.
                case "_FROM_COUNT":
                    x_si = string.Concat(z_n.count(join_a));
                    xc_jyunban_il = xc_oo_il;
                    break;
                // Each '*' in from_dual_s is replaced by system_s plus the first character of
                // real_test_s.
                case "_FROM_DUAL":
                    x_si = z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1));
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_FULL_SIZE":
                    x_si = full_size_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_FUNC_BEGIN":
                    x_si = z_mt_n.db_n.func_begin_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_FUNC_END":
                    x_si = z_mt_n.db_n.func_end_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_FUNC_RETURNS":
                    x_si = z_mt_n.db_n.func_returns_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_HAVING":
                    x_si = having_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_HHMM":
                    x_si = string.Concat(z_n.hh_s, z_n.mm_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // The path is the bin path, then the name without its leading '_', then os_c,
                // FRAMEWORK_C and .EXE. So _IPRINT gives a path ending in IPRINT, those two
                // characters and .EXE. _ICHART2 and _IPRINT2 give empty text.
                case "_ICHART":
                case "_IPRINT":
                    x_si = z_n.get_bin_path_s() + z_n.substring_s(x2p_s, 1) + z_n.os_c + z_n.FRAMEWORK_C + ".EXE";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_ICHART2":
                case "_IPRINT2":
                    x_si = "";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_INP_OUT":
                    x_si = z_n.inp_out_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_INPUT":
                    x_si = z_n.to_string_s(z_n.input_c);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // get_unicode() is shifted up by one, so a value of 0 is reported as 1.
                case "_INPUT_POSITION":
                    x_si = "" + (keyboard_n.get_unicode() + 1);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_INSTANCE":
                    x_si = z_n.instance_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_I":
                    x_si = z_n.get_bin_path_s();
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // Builds I_, system_s, _ and real_test_s, then lower-cases all of it.
                case "_IDB_L":
                    x_si = z_n.lower_s("I_" + z_n.system_s + "_" + z_n.real_test_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_IV":
                    x_si = z_n.iv_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_JAN":
                    x_si = jan_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_JOB":
                    x_si = z_n.job_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_JOB_CGI":
                    x_si = z_n.job_cgi_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_JOB_NAME":
                    x_si = z_n.job_name_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_JOB_PERMISSION":
                    x_si = job_permission_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SQL_PERMISSION":
                    x_si = sql_permission_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_L":
                    x_si = "{";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_LANG":
                    x_si = z_n.lang_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_LANG_SYSTEM":
                    x_si = z_n.lang_system_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_LIST_BOX_COMMENT":
                    x_si = z_mt_n.listbox_n.comment_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_LOCK1":
                    x_si = z_mt_n.db_n.lock1_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_LOCK2":
                    x_si = z_mt_n.db_n.lock2_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_LOGIN_ID":
                    x_si = login_id_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_LOGIN_ID_ADMIN":
                    x_si = z_mt_n.db_n.admin_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_LOWER":
                    x_si = lower_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // The _M, _W and _MP_/_WX_ style names all end in _pmx_s, called with the name, a
                // real/test part, an input/output part and a permission. The plain forms pass
                // real_test_s and job_permission_s. The _M forms pass empty text for input/output.
                case "_M":
                case "_MM":
                case "_MX":
                    x_si = _pmx_s(x2p_s, z_n.real_test_s, "", job_permission_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // substring(3,4) takes REAL or TEST from _M_REAL or _M_TEST. The _MM_ forms start
                // one character later, at 4.
                case "_M_REAL":
                case "_M_TEST":
                    x_si = _pmx_s(x2p_s, z_n.substring_s(x2p_s, 3, 4), "", job_permission_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_MM_REAL":
                case "_MM_TEST":
                    x_si = _pmx_s(x2p_s, z_n.substring_s(x2p_s, 4, 4), "", job_permission_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_MENU_KIND":
                    x_si = z_n.menu_kind_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_MENU_PERMISSION":
                    x_si = z_n.menu_permission_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_MENU_SECURITY":
                    x_si = z_n.menu_security_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_N":
                    x_si = z_mt_n.db_n.n_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // When now_kind_b() is false, no stage is set and the name falls to the prefix
                // rules. There, _NAME with no number reaches set_data_err_b.
                case "_NAME":
                    if (now_kind_b()) {
                        x_si = now_n.name_s;
                        xc_jyunban_il = xc_real_space_il;
                    }
                    break;
                // Any exception from set_alias_column_name_s gives empty text instead of failing
                // the lookup.
                case "_NAME_SQL":
                    try {
                        x_si = z_mt_n.set_alias_column_name_s(now_n.name_s);
                    } catch (Exception) {
                        x_si = "";
                    }
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_NEXT":
                    x_si = next_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_NEW_LINE":
                    x_si = z_n.new_line_s();
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_NOW_DATE":
                    x_si = z_mt_n.db_n.now_date_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_NOW0":
                    x_si = z_mt_n.db_n.now0_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_NOW8":
                    x_si = z_mt_n.db_n.now8_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_NOW17":
                    x_si = z_mt_n.db_n.now17_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O":
                    x_si = o_o_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // These six names share o_insert_update_s, which receives the name itself. The
                // call forms such as _O_INSERT(...) reach the same method after storing their
                // arguments in o_insert_update_sx.
                case "_O_INSERT":
                case "_O_INSERT2":
                case "_O_UPDATE_ADD":
                case "_O_UPDATE_ADD2":
                case "_O_UPDATE_CHANGE":
                case "_O_UPDATE_CHANGE2":
                    x_si = o_insert_update_s(x2p_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_DATA":
                    x_si = z_mt_n.db_n.o_data_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_DATA_SQL":
                    x_si = z_mt_n.db_n.o_data_sql_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_DEFAULT":
                    x_si = z_mt_n.db_n.o_default_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // _O_ELSE appends ELSE BEGIN to o_end_s. _O_IF_END joins o_end_s and o_end_if_s
                // with a space.
                case "_O_ELSE":
                    x_si = z_mt_n.db_n.o_end_s + "  ELSE BEGIN ";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_END":
                    x_si = z_mt_n.db_n.o_end_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_END_IF":
                    x_si = z_mt_n.db_n.o_end_if_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_EQUAL":
                    x_si = z_mt_n.db_n.o_equal_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_FD":
                    x_si = z_mt_n.db_n.o_fd_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_FROM":
                    x_si = z_mt_n.db_n.o_from_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_FS":
                    x_si = z_mt_n.db_n.o_fs_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_IF":
                    x_si = z_mt_n.db_n.o_if_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_IF_END":
                    x_si = z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_IN1":
                    x_si = z_mt_n.db_n.o_in1_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_IN2":
                    x_si = z_mt_n.db_n.o_in2_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_INTO":
                    x_si = o_into_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_NEW":
                    x_si = z_mt_n.db_n.o_new_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_OLD":
                    x_si = z_mt_n.db_n.o_old_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_DECLARE":
                    x_si = z_mt_n.db_n.o_declare_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_SET":
                    x_si = z_mt_n.db_n.o_set_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_SQL":
                    x_si = o_sql_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_THEN":
                    x_si = z_mt_n.db_n.o_then_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_WD":
                    x_si = z_mt_n.db_n.o_wd_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // _O_WHERE appends a Z_CANCEL=' ' condition to o_where_s. _O_WHERE2 returns
                // o_where_s alone.
                case "_O_WHERE":
                    x_si = o_where_s + " AND Z_CANCEL=' '";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_WHERE2":
                    x_si = o_where_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_O_WS":
                    x_si = z_mt_n.db_n.o_ws_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_OBJECT_AS":
                    x_si = z_mt_n.db_n.object_as_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_OBJECT_BEGIN":
                    x_si = z_mt_n.db_n.object_begin_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_OBJECT_END":
                    x_si = z_mt_n.db_n.object_end_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_OBJECT_MAIN":
                    x_si = z_mt_n.db_n.object_main_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // A nonzero order_count is used as is. 0 falls back to the _DATA_COUNT value.
                case "_ORDER_COUNT":
                    x_si = string.Concat(0 == order_count ? z_n.count(data_a) - 1 : order_count);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_OS":
                    x_si = string.Concat(z_n.os_c);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_OS_DRIVE":
                    x_si = z_n.os_drive_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_OS_VERSION":
                    x_si = z_n.os_ver_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_P":
                    x_si = z_n.dir_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // Empty pass_date_s gives empty text. Otherwise the result is the two characters
                // from index 6.
                case "_PASS_DAY":
                    x_si = z_n.equal_b(z_mt_n.pass_date_s, "") ? "" : z_n.substring_s(z_mt_n.pass_date_s, 6, 2);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_PASSWORD":
                    x_si = z_n.password_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_PASSWORD64_CHECK":
                    x_si = z_n.password64_check_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_PASSWORD_LINK":
                    x_si = z_n.password_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_PAGE_SW":
                    x_si = z_n.page_sw_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_PATH":
                    x_si = z_n.get_tmp_path_s("");
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // The person names _PERMISSION, _PERSON, _SECURITY, _PERSON_NAME and _PERSON_ADMIN
                // fail with not ready until sw_security_b is set. They do not return empty text in
                // that case.
                case "_PERMISSION":
                    if (!sw_security_b) {
                        z_n.err_s = "not ready (" + x2p_s + ")";
                        return false;
                    }
                    x_si = z_n.person_permission_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_PERSON":
                    if (!sw_security_b) {
                        z_n.err_s = "not ready (" + x2p_s + ")";
                        return false;
                    }
                    x_si = z_n.person_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SECURITY":
                    if (!sw_security_b) {
                        z_n.err_s = "not ready (" + x2p_s + ")";
                        return false;
                    }
                    x_si = z_n.person_security_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_PERSON_NAME":
                    if (!sw_security_b) {
                        z_n.err_s = "not ready (" + x2p_s + ")";
                        return false;
                    }
                    x_si = z_n.person_name_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_PROC":
                    x_si = z_mt_n.db_n.proc_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_PROC_L":
                    x_si = z_mt_n.db_n.proc_l_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_PROC_R":
                    x_si = z_mt_n.db_n.proc_r_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // The slots of sql_record_cnt_ix and sql_column_cnt_ix are read by name: 0 for
                // _SQL_COUNT/_SQL_COLUMN, 1 for _SQL1_, 2 for _SQL2_, 3 for _PROGRAM_COUNT, 4 for
                // _SQL_SET_ and 5 for _SQL_REPEAT_.
                case "_PROGRAM_COUNT":
                    x_si = string.Concat(sql_record_cnt_ix[3]);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_PROGRAM_DATA":
                    x_si = program_name_data_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_PROGRAM_KEY":
                    x_si = program_name_key_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_PROGRAM_NO":
                    x_si = string.Concat(z_n.count(z_mt_n.program_list_n.a));
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_Q":
                    x_si = "?";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_R":
                    x_si = "}";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // random_i is passed to z_mt_n.random_s, and the result is tagged '+'.
                case "_RANDOM":
                    x_si = z_mt_n.random_s(random_i);
                    xc_jyunban_il = xc_oo_il;
                    break;
                // read_nx entries 0 and 1 feed _READ1_DATA and _READ2_DATA.
                case "_READ1_DATA":
                    x_si = read_nx[0].data_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_READ2_DATA":
                    x_si = read_nx[1].data_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_REAL_TEST":
                    x_si = z_n.real_test_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_REAL_TEST_L":
                    x_si = z_n.lower_s(z_n.real_test_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_RECEIVE_LANG":
                    x_si = z_n.receive_lang_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_RECEIVE_SYSTEM":
                    x_si = z_n.receive_system_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_RECEIVE_JOB":
                    x_si = z_n.receive_job_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_RECEIVE_PERSON":
                    x_si = z_n.receive_person_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_RECEIVE_COMPUTER_NAME":
                    x_si = z_n.receive_computer_name_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_RECEIVE":
                    x_si = z_n.receive_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_RECEIVE_SW":
                    x_si = z_n.receive_sw_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_REGISTRY":
                    x_si = z_n.registry_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_REPEAT":
                    x_si = z_mt_n.db_n.repeat_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_S":
                    x_si = "#";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // The two equal_b tests on person_security_s and menu_permission_s are joined by
                // &&, and the GUEST test is joined by ||. Since && binds first, a GUEST value is
                // returned whatever the permission tests give. When neither side holds, the result
                // is empty text.
                case "_PERSON_ADMIN":
                    if (!sw_security_b) {
                        z_n.err_s = "not ready (" + x2p_s + ")";
                        return false;
                    }
                    x_si = (z_n.equal_b(z_n.person_security_s, "PERSON", "ADMIN") && z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s) || z_n.equal_b(z_n.person_security_s, "GUEST")) ? z_n.person_security_s : "";
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SERVER":
                    x_si = z_n.replace_s(z_n.server_name_s, '-', '_');
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SERVER_NAME":
                    x_si = z_n.server_name_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SET":
                    x_si = z_n.set_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // _WHERE_COUNT and _SET_COUNT count set_a minus one, matching the 1..count-1 range
                // that _WHEREn accepts.
                case "_WHERE_COUNT":
                case "_SET_COUNT":
                    x_si = string.Concat(z_n.count(set_a) - 1);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SET1":
                    x_si = z_mt_n.db_n.set1_s ?? "";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SET2":
                    x_si = z_mt_n.db_n.set2_s ?? "";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SPLIT_COUNT":
                    x_si = string.Concat(z_n.split_count);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL_1_UPDATE":
                    x_si = string.Concat(z_n.db_record_cnt);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL_CHAR_SET":
                    x_si = z_mt_n.db_n.sql_char_set_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SQL_COUNT":
                    x_si = string.Concat(sql_record_cnt_ix[0]);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL_COUNT_123":
                    x_si = string.Concat(z_n.sql_count_123);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL_COLUMN":
                    x_si = string.Concat(sql_column_cnt_ix[0]);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL_DATETIME":
                    x_si = z_mt_n.db_n.sql_date_time_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SQL_LENGTH":
                    x_si = z_mt_n.db_n.sql_length_s;
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL_NCHAR":
                    x_si = z_mt_n.db_n.sql_nchar_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SQL_NULL":
                    x_si = z_mt_n.db_n.sql_null_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SQL_NVARCHAR":
                    x_si = z_mt_n.db_n.sql_nvarchar_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SQL_REPEAT_COUNT":
                    x_si = string.Concat(sql_record_cnt_ix[5]);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL_REPEAT_COLUMN":
                    x_si = string.Concat(sql_column_cnt_ix[5]);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL_SET_COUNT":
                    x_si = string.Concat(sql_record_cnt_ix[4]);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL_SET_COLUMN":
                    x_si = string.Concat(sql_column_cnt_ix[4]);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL_VARCHAR":
                    x_si = z_mt_n.db_n.sql_varchar_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SQL1_COUNT":
                    x_si = string.Concat(sql_record_cnt_ix[1]);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL1_COLUMN":
                    x_si = string.Concat(sql_column_cnt_ix[1]);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL2_COUNT":
                    x_si = string.Concat(sql_record_cnt_ix[2]);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_SQL2_COLUMN":
                    x_si = string.Concat(sql_column_cnt_ix[2]);
                    xc_jyunban_il = xc_oo_il;
                    break;
                // Element 0 of data_a supplies this text. The numbered item forms never address
                // that element.
                case "_START":
                    x_si = ((ii_data_l)z_n.get_n(data_a, 0)).data_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_STRING_0_9":
                    x_si = "0123456789";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_STRING_A_Z":
                    x_si = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SUBSTR":
                    x_si = z_mt_n.db_n.substr_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SYSTEM":
                    x_si = z_n.system_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SYSTEM_L":
                    x_si = z_n.lower_s(z_n.system_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_SYSTEM_NAME":
                    x_si = z_n.system_name_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_T":
                    x_si = table_alias_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_TILDE":
                    x_si = "~";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_TT":
                    x_si = "~~";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // Empty table_s is an error. Otherwise the table text goes through z_mt_n.edit_b
                // with xxe_l as the holder. Its earlier word text was already consumed by
                // compute_b.
                case "_TABLE":
                    if (z_n.equal_b(table_s, "")) {
                        return set_data_err_b(s2_si);
                    }
                    z_mt_n.edit_b(xxe_l, table_s);
                    x_si = xxe_l.s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_TIMEOUT_CONNECT":
                    x_si = string.Concat(z_n.timeout_connect);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_TIMEOUT_SQL":
                    x_si = string.Concat(z_n.timeout_sql);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_TMP":
                    x_si = z_n.get_tmp_path_s(z_n.dir_s) ?? "";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_TODAY":
                    x_si = z_mt_n.sql_n.sql_date_s();
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // The client forms cut the text from z_n.date_time_s at 8 and 17 characters.
                // _TODAY and _TODAY_TIME come from z_mt_n.sql_n instead.
                case "_TODAY_CLIENT":
                    x_si = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 8);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_TODAY_TIME":
                    x_si = z_mt_n.sql_n.sql_time_s();
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_TODAY_TIME_CLIENT":
                    x_si = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 17);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_TRIM":
                    x_si = z_n.trim_trim_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_UPPER":
                    x_si = upper_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_URL":
                    x_si = url_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_USER":
                    x_si = z_n.user_name_s();
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_USER_DOMAIN":
                    x_si = Environment.UserDomainName;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_UTF8_GET":
                    x_si = z_n.to_string_s(z_mt_n.db_n.utf8_get);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_UTF8_SET":
                    x_si = z_n.to_string_s(z_mt_n.db_n.utf8_set);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_VERSION1":
                    x_si = string.Concat(ii_version_l.VERSION1);
                    xc_jyunban_il = xc_oo_il;
                    break;
                case "_VERSION2":
                    x_si = string.Concat(ii_version_l.VERSION2);
                    xc_jyunban_il = xc_oo_il;
                    break;
                // The plain _W forms pass inp_out_s as the input/output part. The _I, _INP, _O and
                // _OUT variants pass only the letter at index 3, so _W_INP and _W_I both give I.
                case "_W":
                case "_WW":
                case "_WX":
                    x_si = _pmx_s(x2p_s, z_n.real_test_s, z_n.inp_out_s, job_permission_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_W_I":
                case "_W_INP":
                case "_W_O":
                case "_W_OUT":
                    x_si = _pmx_s(x2p_s, z_n.real_test_s, z_n.substring_s(x2p_s, 3, 1), job_permission_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_W_REAL":
                case "_W_TEST":
                    x_si = _pmx_s(x2p_s, z_n.substring_s(x2p_s, 3, 4), z_n.inp_out_s, job_permission_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // In _W_REAL_INP the real/test part sits at 3..6 and the letter at 8. The _WW_
                // forms shift both by one, to 4 and 9.
                case "_W_REAL_I":
                case "_W_REAL_INP":
                case "_W_REAL_O":
                case "_W_REAL_OUT":
                case "_W_TEST_I":
                case "_W_TEST_INP":
                case "_W_TEST_O":
                case "_W_TEST_OUT":
                    x_si = _pmx_s(x2p_s, z_n.substring_s(x2p_s, 3, 4), z_n.substring_s(x2p_s, 8, 1), job_permission_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_WW_I":
                case "_WW_INP":
                case "_WW_O":
                case "_WW_OUT":
                    x_si = _pmx_s(x2p_s, z_n.real_test_s, z_n.substring_s(x2p_s, 4, 1), job_permission_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_WW_REAL":
                case "_WW_TEST":
                    x_si = _pmx_s(x2p_s, z_n.substring_s(x2p_s, 4, 4), z_n.inp_out_s, job_permission_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_WW_REAL_I":
                case "_WW_REAL_INP":
                case "_WW_REAL_O":
                case "_WW_REAL_OUT":
                case "_WW_TEST_I":
                case "_WW_TEST_INP":
                case "_WW_TEST_O":
                case "_WW_TEST_OUT":
                    x_si = _pmx_s(x2p_s, z_n.substring_s(x2p_s, 4, 4), z_n.substring_s(x2p_s, 9, 1), job_permission_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // Returns the current connector and then switches it to AND. After _WHERE## sets
                // WHERE, the first use gives WHERE and later uses give AND.
                case "_WHERE_AND":
                    x_si = where_and_s;
                    where_and_s = "AND";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_WINDOW":
                    x_si = z_mt_n.window_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_WMI":
                    x_si = wmi_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_WORK":
                    x_si = z_mt_n.work_s();
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_WORK_TABLE":
                    x_si = z_mt_n.work_table_s();
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_X":
                    x_si = z_n.x_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_YEN":
                    x_si = "\\";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // _Z_ALL_NAME_VALUE differs from _Z_ALL_NAME only by passing a quote character to
                // z_all_name_s.
                case "_Z_ALL_NAME":
                    x_si = z_mt_n.z_all_name_s("");
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_Z_ALL_NAME_VALUE":
                    x_si = z_mt_n.z_all_name_s("'");
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_Z_CREATE":
                    x_si = z_mt_n.z_create_s();
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_Z_INSERT_NAME":
                    x_si = z_mt_n.z_insert_name_s();
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_Z_INSERT_VALUE":
                    x_si = z_mt_n.z_insert_value_s();
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_Z_UPDATE_ADD":
                    x_si = z_mt_n.z_update_s("ADD", "", "");
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_Z_UPDATE_CANCEL":
                    x_si = z_mt_n.z_update_s("CANCEL", "", "");
                    xc_jyunban_il = xc_real_space_il;
                    break;
                case "_Z_UPDATE_CHANGE":
                    x_si = z_mt_n.z_update_s("CHANGE", "", "");
                    xc_jyunban_il = xc_real_space_il;
                    break;
                // Call forms. xxb_ii is the prefix length including '('. xxd_ii is the least
                // argument count or, when negative, a rewrite mode: -1 _O_IF, -2 _O_SET, -5
                // _O_SQL. xxc_ii is -1 for _CONTINUE and 1 for the DATE variants. xxe_ii is 1 for
                // the insert/update forms. Several prefixes share a length, so the later dispatch
                // reads xxc_ii and xxd_ii to tell them apart.
                default:
                    // The argument text is cut from x2p_s, so it is already trimmed and
                    // upper-cased. _L( is the only way to get lower case back.
                    if (z_n.ends_with_b(x2p_s, ")")) {
                        var xxb_ii = 0;
                        var xxc_ii = 0;
                        var xxd_ii = 1;
                        var xxe_ii = 0;
                        if (z_n.starts_with_b(x2p_s, "_CONCAT(")) {
                            xxb_ii = 8;
                            xxd_ii = 2;
                        } else if (z_n.starts_with_b(x2p_s, "_CONTINUE(")) {
                            xxb_ii = 10;
                            xxc_ii = -1;
                        } else if (z_n.starts_with_b(x2p_s, "_DATE(")) {
                            xxb_ii = 6;
                            xxc_ii = 1;
                        } else if (z_n.starts_with_b(x2p_s, "_DAY_CHAR(")) {
                            xxb_ii = 10;
                            xxd_ii = 2;
                        } else if (z_n.starts_with_b(x2p_s, "_DAY_DATE(")) {
                            xxb_ii = 10;
                            xxd_ii = 2;
                            xxc_ii = 1;
                        } else if (z_n.starts_with_b(x2p_s, "_FIND(")) {
                            xxb_ii = 6;
                            xxd_ii = 2;
                        } else if (z_n.starts_with_b(x2p_s, "_FUNC(")) {
                            xxb_ii = 6;
                        } else if (z_n.starts_with_b(x2p_s, "_L(")) {
                            xxb_ii = 3;
                        } else if (z_n.starts_with_b(x2p_s, "_P(")) {
                            xxb_ii = 3;
                        } else if (z_n.starts_with_b(x2p_s, "_R(")) {
                            xxb_ii = 3;
                            xxd_ii = 3;
                        } else if (z_n.starts_with_b(x2p_s, "_INPUT(")) { // _INPUT(name;60;"...")
                            xxb_ii = 7;
                            xxd_ii = 3;
                        } else if (z_n.starts_with_b(x2p_s, "_MOD(")) {
                            xxb_ii = 5;
                        } else if (z_n.starts_with_b(x2p_s, "_O_IF(")) {
                            xxb_ii = 6;
                            xxd_ii = -1;
                        } else if (z_n.starts_with_b(x2p_s, "_O_INSERT(")) {
                            xxb_ii = 10;
                            xxd_ii = 1;
                            xxe_ii = 1;
                        } else if (z_n.starts_with_b(x2p_s, "_O_INSERT2(")) {
                            xxb_ii = 11;
                            xxd_ii = 1;
                            xxe_ii = 1;
                        } else if (z_n.starts_with_b(x2p_s, "_O_INTO(")) {
                            xxb_ii = 8;
                            xxd_ii = 2;
                        } else if (z_n.starts_with_b(x2p_s, "_O_SET(")) {
                            xxb_ii = 7;
                            xxd_ii = -2;
                        } else if (z_n.starts_with_b(x2p_s, "_O_SQL(")) {
                            xxb_ii = 7;
                            xxd_ii = -5;
                        } else if (z_n.starts_with_b(x2p_s, "_O_UPDATE_ADD(")) {
                            xxb_ii = 14;
                            xxd_ii = 1;
                            xxe_ii = 1;
                        } else if (z_n.starts_with_b(x2p_s, "_O_UPDATE_ADD2(")) {
                            xxb_ii = 15;
                            xxd_ii = 1;
                            xxe_ii = 1;
                        } else if (z_n.starts_with_b(x2p_s, "_O_UPDATE_CHANGE(")) {
                            xxb_ii = 17;
                            xxd_ii = 1;
                            xxe_ii = 1;
                        } else if (z_n.starts_with_b(x2p_s, "_O_UPDATE_CHANGE2(")) {
                            xxb_ii = 18;
                            xxd_ii = 1;
                            xxe_ii = 1;
                        } else if (z_n.starts_with_b(x2p_s, "_SUBSTR(")) {
                            xxb_ii = 8;
                            xxd_ii = 3;
                        } else if (z_n.starts_with_b(x2p_s, "_TRUNC(")) {
                            xxb_ii = 7;
                            xxd_ii = 2;
                        } else if (z_n.starts_with_b(x2p_s, "_WEEK_CHAR(")) {
                            xxb_ii = 11;
                        } else if (z_n.starts_with_b(x2p_s, "_WEEK_DATE(")) {
                            xxb_ii = 11;
                            xxc_ii = 1;
                        } else {
                            // An unknown prefix leaves the stage at 0, and the name goes on to the
                            // '&' form and prefix rules.
                            break;
                        }
                        // Takes the text between the prefix and the final ')'. For _MOD(A;3),
                        // length 9, that is substring(5, 9-5-1) = A;3.
                        var xxf_si = z_n.substring_s(x2p_s, xxb_ii, (z_n.length(x2p_s) - xxb_ii - 1));
                        // _L lower-cases the argument. _P keeps the first character upper and
                        // lowers the rest, so _P(ABC) gives Abc. Both leave before the nested
                        // lookup. _R( shares length 3 but matches neither test and goes on.
                        if (3 == xxb_ii) { // _L(String) _P(String)
                            if (z_n.starts_with_b(x2p_s, "_L(")) {
                                x_si = z_n.lower_s(xxf_si);
                                xc_jyunban_il = xc_real_space_il;
                                break;
                            } else if (z_n.starts_with_b(x2p_s, "_P(")) {
                                x_si = z_n.upper_s(z_n.substring_s(xxf_si, 0, 1)) + z_n.lower_s(z_n.substring_s(xxf_si, 1));
                                xc_jyunban_il = xc_real_space_il;
                                break;
                            }
                        }
                        // An argument that is a single (name), with no ';' and no spaces, is
                        // looked up with get_data_b and replaced by its text. If that lookup
                        // fails, the whole call fails.
                        if (z_n.starts_with_b(xxf_si, "(") && z_n.ends_with_b(xxf_si, ")") && -1 == z_n.index(xxf_si, ';') && -1 == z_n.index(xxf_si, ' ')) {
                            var xxg_l = new ii_zz_l();
                            var xxh_l = new ii_zz_l();
                            if (get_data_b(xxg_l, xxh_l, z_n.substring_s(xxf_si, 1, (z_n.length(xxf_si) - 2)))) {
                                xxf_si = xxg_l.s;
                            } else {
                                z_n.err_s = "not found (data name) " + xxf_si + " (" + x2p_s + ")";
                                return false;
                            }
                        }
                        // _CONTINUE stores its argument in continue_s and yields nothing. The next
                        // call form puts continue_s in front of its own argument and clears it. So
                        // _CONTINUE(A;) followed by _CONCAT(B) gives _CONCAT the argument text
                        // A;B.
                        if (-1 == xxc_ii) { // _CONTINUE(...)
                            continue_s += xxf_si;
                            x_si = "";
                            xc_jyunban_il = xc_real_space_il;
                        } else {
                            xxf_si = continue_s + xxf_si;
                            continue_s = "";
                            // Negative modes rewrite column prefixes instead of splitting
                            // arguments. Each C., F. or W. that starts a word is replaced. A bare
                            // prefix before a delimiter, or at the end, repeats the last column
                            // name seen.
                            if (xxd_ii < 0) {
                                var xxh_si = "";
                                var xxi_si = "";
                                var xxj_si = "";
                                // Characters that end a word. A prefix letter counts only at the
                                // start of the text or right after one of these characters.
                                const string xxc_word_sx = " ()+-*/%=<>!,;:"; // char list
                                int col_start_ii = 0;
                                int word_sw_ii = 0;
                                // _O_SQL starts o_sql_s afresh before appending its result. _O_SET
                                // first turns each (=) into o_from_s.
                                if (-5 == xxd_ii) { // "_O_SQL"
                                    o_sql_s = "";
                                }
                                if (-2 == xxd_ii) { // "_O_SET"
                                    xxf_si = z_n.replace_s(xxf_si, "(=)", z_mt_n.db_n.o_from_s);
                                }
                                // The scan starts at index 1 because a '.' needs a letter before
                                // it. Example for _O_IF(F.QTY=W.): the first '.' has F at index 0,
                                // so o_fd_s replaces F. and QTY becomes the last word. The second
                                // '.' follows W after '=', so QTY=, o_wd_s and then QTY again are
                                // added, because that '.' ends the text.
                                for (var xxk_ii = 1; xxk_ii < z_n.length(xxf_si); xxk_ii++) {
                                    if ('.' == z_n.get_c(xxf_si, xxk_ii)) { // 前が C. F. W.
                                        word_sw_ii = 0;
                                        xxj_si = "";
                                        // word_sw_ii 1 drops the prefix letter from the copied
                                        // text. A '.' after any other character, or after a prefix
                                        // letter inside a longer word, is left as it is.
                                        if (z_n.equal_b(z_n.to_upper_c(z_n.get_c(xxf_si, (xxk_ii - 1))), 'C', 'F', 'W') && (1 == xxk_ii || -1 != z_n.index(xxc_word_sx, z_n.get_c(xxf_si, (xxk_ii - 2))))) {
                                            word_sw_ii = 1;
                                            if ('F' == z_n.to_upper_c(z_n.get_c(xxf_si, (xxk_ii - 1)))) {
                                                // F and W map to o_fd_s and o_wd_s, except in _O_SQL
                                                // mode (-5), where they map to o_fs_s and o_ws_s. C
                                                // maps to empty text, so C. is simply removed.
                                                xxj_si = -5 < xxd_ii ? z_mt_n.db_n.o_fd_s : z_mt_n.db_n.o_fs_s;
                                            } else if ('W' == z_n.to_upper_c(z_n.get_c(xxf_si, (xxk_ii - 1)))) {
                                                xxj_si = -5 < xxd_ii ? z_mt_n.db_n.o_wd_s : z_mt_n.db_n.o_ws_s;
                                            }
                                        } else {
                                            continue;
                                        }
                                        // Copies the text from the end of the previous prefix up
                                        // to the prefix letter, then adds the replacement. The
                                        // next copy starts after the '.'.
                                        xxi_si = xxi_si + z_n.substring_s(xxf_si, col_start_ii, (xxk_ii - word_sw_ii - col_start_ii)) + xxj_si;
                                        col_start_ii = xxk_ii + 1;
                                        // A '.' at the end or before a delimiter has no column
                                        // name of its own, so the last captured name xxh_si is
                                        // added. Otherwise the name up to the next delimiter is
                                        // captured into xxh_si, and the following copy carries it
                                        // along with the rest of the text.
                                        if (xxk_ii + 1 == z_n.length(xxf_si) || -1 != z_n.index(xxc_word_sx, z_n.get_c(xxf_si, (xxk_ii + 1)))) {
                                            xxi_si += xxh_si; // word add
                                        } else {
                                            var xxl_ii = col_start_ii;
                                            while (xxl_ii < z_n.length(xxf_si)) {
                                                if (!(-1 == z_n.index(xxc_word_sx, z_n.get_c(xxf_si, xxl_ii)))) {
                                                    break;
                                                }
                                                xxl_ii++;
                                            }
                                            xxh_si = z_n.substring_s(xxf_si, col_start_ii, (xxl_ii - col_start_ii));
                                        }
                                    }
                                }
                                // Appends whatever follows the last prefix, or the whole text when
                                // there was none.
                                xxi_si += z_n.substring_s(xxf_si, col_start_ii);
                                // _O_IF wraps the rewritten text between o_if_s and o_then_s plus
                                // BEGIN. _O_SET puts o_set_s in front and ends with ';'.
                                if (-1 == xxd_ii) { // "_O_IF"
                                    x_si = z_mt_n.db_n.o_if_s + xxi_si + z_mt_n.db_n.o_then_s + " BEGIN";
                                } else if (-2 == xxd_ii) { // "_O_SET"
                                    x_si = z_mt_n.db_n.o_set_s + xxi_si + ";";
                                } else {
                                    x_si = xxi_si;
                                    // _O_SQL returns the rewritten text and also keeps it in
                                    // o_sql_s with a leading space. The _O_SQL name then reads it
                                    // back.
                                    o_sql_s += " " + xxi_si;
                                }
                                xc_jyunban_il = xc_real_space_il;
                            } else {
                                // Positive modes split the argument text on ';'. Too few parts
                                // fail, so _SUBSTR(A;1) gives 2 < 3 and an under (parameter count)
                                // error.
                                var xxi_sx = z_n.split_sx(xxf_si, ';');
                                var xxm_ii = z_n.count(xxi_sx);
                                if (xxm_ii < xxd_ii) {
                                    z_n.err_s = "under (parameter count) (" + xxm_ii + "<" + xxd_ii + ")(" + x2p_s + ")";
                                    return false;
                                }
                                var awk_sx = new string[xxm_ii];
                                for (var xxk_ii = 0; xxk_ii < xxm_ii; xxk_ii++) {
                                    xxi_sx[xxk_ii] = z_n.trim_s(xxi_sx[xxk_ii]);
                                    // Each argument is trimmed. One wrapped in parentheses or
                                    // double quotes is resolved through get_data_b. The
                                    // double-quoted form is then escaped with sql_string_s and put
                                    // in single quotes. Other arguments are used as written.
                                    if ((z_n.starts_with_b(xxi_sx[xxk_ii], "(") && z_n.ends_with_b(xxi_sx[xxk_ii], ")")) || (z_n.starts_with_b(xxi_sx[xxk_ii], "\"") && z_n.ends_with_b(xxi_sx[xxk_ii], "\""))) {
                                        var xxm_l = new ii_zz_l();
                                        var xxn_l = new ii_zz_l();
                                        if (get_data_b(xxm_l, xxn_l, z_n.substring_s(xxi_sx[xxk_ii], 1, (z_n.length(xxi_sx[xxk_ii]) - 2)))) {
                                            awk_sx[xxk_ii] = xxm_l.s;
                                        } else {
                                            z_n.err_s = "not found (data name) " + xxi_sx[xxk_ii] + " (" + x2p_s + ")";
                                            return false;
                                        }
                                        if (z_n.starts_with_b(xxi_sx[xxk_ii], "\"") && z_n.ends_with_b(xxi_sx[xxk_ii], "\"")) { // 文字列
                                            awk_sx[xxk_ii] = "'" + z_mt_n.sql_string_s(awk_sx[xxk_ii]) + "'";
                                        }
                                    } else {
                                        awk_sx[xxk_ii] = xxi_sx[xxk_ii];
                                    }
                                    // Outside _R(, an argument that starts with '.' gets
                                    // table_alias_s in front, so .QTY becomes the current alias
                                    // followed by .QTY.
                                    if (!z_n.starts_with_b(x2p_s, "_R(")) {
                                        if (z_n.starts_with_b(awk_sx[xxk_ii], ".")) {
                                            awk_sx[xxk_ii] = table_alias_s + awk_sx[xxk_ii];
                                        }
                                    }
                                }
                                // The insert/update forms store the argument array and call
                                // o_insert_update_s with the prefix minus '('. For _O_INSERT( that
                                // is substring(0, 9) = _O_INSERT, the same entry the plain name
                                // uses.
                                if (0 != xxe_ii) {
                                    o_insert_update_sx = awk_sx;
                                    x_si = o_insert_update_s(z_n.substring_s(x2p_s, 0, xxb_ii - 1));
                                    xc_jyunban_il = xc_real_space_il;
                                } else {
                                    // The remaining forms dispatch on prefix length. _L and _P
                                    // have already left, so length 3 here is _R, which replaces
                                    // the second argument with the third inside the first.
                                    if (3 == xxb_ii) { // _R(...)
                                        x_si = z_n.replace_s(awk_sx[0], awk_sx[1], awk_sx[2]);
                                    } else if (5 == xxb_ii) { // _MOD(...)
                                        // _MOD places the first two arguments between mod1_s,
                                        // mod2_s and mod3_s.
                                        x_si = z_mt_n.db_n.mod1_s + awk_sx[0] + z_mt_n.db_n.mod2_s + awk_sx[1] + z_mt_n.db_n.mod3_s;
                                    } else if (6 == xxb_ii) {
                                        if (0 == xxc_ii) {
                                            // Length 6 covers _FUNC, _FIND and _DATE, because
                                            // _O_IF was handled as a rewrite. _FUNC writes the
                                            // first argument as a function name and the rest
                                            // comma-separated, so _FUNC(ABS;X) gives ABS(X).
                                            if (1 == xxd_ii) { // _FUNC(...)
                                                x_si = awk_sx[0] + "(";
                                                for (var xxk_ii = 1; xxk_ii < xxm_ii; xxk_ii++) {
                                                    x_si = x_si + ((1 == xxk_ii) ? "" : ",") + awk_sx[xxk_ii];
                                                }
                                                x_si += ")";
                                            } else { // _FIND(...)
                                                // _FIND places its two arguments around find2_s in
                                                // an order set by db_c. When the D, M, P test holds,
                                                // the second argument comes first.
                                                x_si = z_mt_n.db_n.find1_s + (!z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ? awk_sx[0] : awk_sx[1]) + z_mt_n.db_n.find2_s + (z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ? awk_sx[0] : awk_sx[1]) + z_mt_n.db_n.find3_s;
                                            }
                                        } else { // _DATE(...)
                                            // _DATE passes 0 to func_date_s. The DAY and WEEK
                                            // forms pass xxc_ii, which is 1 only for their _DATE
                                            // variants.
                                            x_si = func_date_s(awk_sx[0], 0);
                                        }
                                    } else if (7 == xxb_ii) {
                                        if (3 == xxd_ii) { // _INPUT(name;60;...)
                                            // _INPUT emits its third argument and then an HTML
                                            // text input named after the lower-cased first
                                            // argument. The value comes from the #name of the
                                            // first argument, and the second argument is used as
                                            // both size and maxlength.
                                            x_si = awk_sx[2] + " <input type=\"text\" name=\"" + z_n.lower_s(awk_sx[0]) + "\" value=\"" + get_data_s("#" + awk_sx[0]) + "\" size=\"" + awk_sx[1] + "\" maxlength=\"" + awk_sx[1] + "\">";
                                        } else { // _TRUNC(...)
                                            // _TRUNC adds a third argument, 1, only for db_c M.
                                            x_si = z_mt_n.db_n.trunc_s + "(" + awk_sx[0] + "," + awk_sx[1] + (('M' == z_n.db_c) ? ",1" : "") + ")";
                                        }
                                    } else if (8 == xxb_ii) {
                                        if (3 == xxd_ii) { // _SUBSTR(...)
                                            // _SUBSTR places the three arguments between
                                            // substr_s(, from_s, for_s and a closing parenthesis.
                                            x_si = z_mt_n.db_n.substr_s + "(" + awk_sx[0] + z_mt_n.db_n.from_s + awk_sx[1] + z_mt_n.db_n.for_s + awk_sx[2] + ")";
                                        } else if (z_n.starts_with_b(x2p_s, "_CONCAT(")) {
                                            // _CONCAT opens with cl_s, separates the arguments
                                            // with c_s and closes with cr_s.
                                            x_si = z_mt_n.db_n.cl_s + awk_sx[0];
                                            for (var xxk_ii = 1; xxk_ii < xxm_ii; xxk_ii++) {
                                                x_si = x_si + z_mt_n.db_n.c_s + awk_sx[xxk_ii];
                                            }
                                            x_si += z_mt_n.db_n.cr_s;
                                        } else { // _O_INTO(...)
                                            // _O_INTO reads name;value pairs. A W. or F. prefix is
                                            // stripped and chooses o_ws_s or o_fs_s, with o_ws_s
                                            // as the default. For db_c M each pair becomes prefix
                                            // name=value. For the rest, only the value is emitted
                                            // and the names collect in o_into_s. An empty or
                                            // missing value is replaced by the name itself.
                                            o_into_s = "";
                                            x_si = "";
                                            // Example _O_INTO(F.A;1;W.B;2) with db_c neither D nor
                                            // M: the text becomes 1,2, and o_into_s becomes INTO
                                            // followed by o_fs_s A, a comma and o_ws_s B.
                                            for (var xxk_ii = 0; xxk_ii < xxm_ii; xxk_ii += 2) {
                                                var xxj_si = z_mt_n.db_n.o_ws_s;
                                                if (z_n.starts_with_b(z_n.upper_s(awk_sx[xxk_ii]), "W.")) {
                                                    awk_sx[xxk_ii] = z_n.substring_s(awk_sx[xxk_ii], 2);
                                                } else if (z_n.starts_with_b(z_n.upper_s(awk_sx[xxk_ii]), "F.")) {
                                                    awk_sx[xxk_ii] = z_n.substring_s(awk_sx[xxk_ii], 2);
                                                    xxj_si = z_mt_n.db_n.o_fs_s;
                                                }
                                                x_si = x_si + (z_n.equal_b(x_si, "") ? "" : ",");
                                                x_si = x_si + (('M' == z_n.db_c) ? (xxj_si + awk_sx[xxk_ii] + "=") : "");
                                                x_si = x_si + ((xxk_ii + 1 < xxm_ii && !z_n.equal_b(awk_sx[xxk_ii + 1], "")) ? awk_sx[xxk_ii + 1] : awk_sx[xxk_ii]);
                                                if (!('M' == z_n.db_c)) {
                                                    o_into_s = o_into_s + (z_n.equal_b(o_into_s, "") ? "INTO " : ",");
                                                    o_into_s = o_into_s + xxj_si + awk_sx[xxk_ii];
                                                }
                                            }
                                            // For db_c other than D and M, the INTO list is
                                            // appended at once and cleared. For D it stays in
                                            // o_into_s, where the _O_INTO name reads it later.
                                            if ('D' != z_n.db_c && 'M' != z_n.db_c) {
                                                x_si = x_si + " " + o_into_s;
                                                o_into_s = "";
                                            }
                                        }
                                    } else if (10 == xxb_ii) { // _DAY_CHAR(...) _DAY_DATE(...)
                                        // _DAY_CHAR and _DAY_DATE place the converted date and the
                                        // second argument around day2_s. Their order depends on
                                        // the db_c D or M test.
                                        x_si = z_mt_n.db_n.day1_s + (!z_n.equal_b(z_n.db_c, 'D', 'M') ? func_date_s(awk_sx[0], xxc_ii) : awk_sx[1]) + z_mt_n.db_n.day2_s + (z_n.equal_b(z_n.db_c, 'D', 'M') ? func_date_s(awk_sx[0], xxc_ii) : awk_sx[1]) + z_mt_n.db_n.day3_s;
                                    } else { // _WEEK_CHAR(...) _WEEK_DATE(...)
                                        // Length 11 left here is _WEEK_CHAR or _WEEK_DATE, because
                                        // _O_INSERT2 was taken by the insert/update branch.
                                        x_si = z_mt_n.db_n.week1_s + func_date_s(awk_sx[0], xxc_ii) + z_mt_n.db_n.week2_s;
                                    }
                                    xc_jyunban_il = xc_real_space_il;
                                }
                            }
                        }
                    }
                    break;
                }
                // A stage above 1 means the switch resolved the name.
                if (xc_end_il < xc_jyunban_il) {
                    break;
                }
                i = 1;
                if (0 < z_n.index(x2p_s, '&')) {
                    or_end_ii = -5;
                    if (!(i < z_n.length(x2p_s))) {
                        return set_data_err_b(s2_si);
                    }
                    if (z_n.equal_b(z_n.get_c(x2p_s, i), 'L', 'I', 'E')) {
                        len_c_s = "?";
                        and_word2_ext_s = " LIKE ";
                        and_word_ext_s = "" + z_n.get_c(x2p_s, i);
                    } else if ('N' == z_n.get_c(x2p_s, i)) {
                        // N needs no value lookup, so len_c_s stays empty.
                        or_end_ii = 0;
                    } else if ('V' == z_n.get_c(x2p_s, i)) {
                        len_c_s = "?";
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    if (!(++i < z_n.length(x2p_s))) {
                        return set_data_err_b(s2_si);
                    }
                    // R also cuts the left side after its last '.', like N, but it is refused
                    // after N.
                    if ('R' == z_n.get_c(x2p_s, i)) { // Right
                        if (-5 == or_end_ii) {
                            or_end_ii = 0;
                            i++;
                        } else {
                            return set_data_err_b(s2_si);
                        }
                    }
                    // C drops the left side entirely, leaving only the operator and the right
                    // side.
                    if ('C' == z_n.get_c(x2p_s, i)) { // Center
                        or_end_ii = -9;
                        i++;
                    }
                    if (i > z_n.length(x2p_s)) {
                        return set_data_err_b(s2_si);
                    }
                    // Operator letters follow the options. E gives =, G gives > or >=, and L gives
                    // <, <= or <>. LIKE modes skip this step because their operator is already
                    // set.
                    if (z_n.equal_b(and_word2_ext_s, "")) {
                        if ('E' == z_n.get_c(x2p_s, i)) { // Equal
                            and_word2_ext_s = "=";
                            i++;
                        } else if ('G' == z_n.get_c(x2p_s, i)) { // Great
                            and_word2_ext_s = ">";
                            if (++i < z_n.length(x2p_s)) {
                                if ('E' == z_n.get_c(x2p_s, i)) { // Equal
                                    and_part_si = "=";
                                    i++;
                                }
                            }
                        } else if ('L' == z_n.get_c(x2p_s, i)) { // Little
                            and_word2_ext_s = "<";
                            if (++i < z_n.length(x2p_s)) {
                                if ('E' == z_n.get_c(x2p_s, i)) { // Equal
                                    and_part_si = "=";
                                    i++;
                                } else if ('G' == z_n.get_c(x2p_s, i)) { // Great
                                    and_part_si = ">";
                                    i++;
                                }
                            }
                        }
                    }
                    // The options must be followed by '&', and the text after it is the column.
                    // For a LIKE mode this means the form is _L&NAME, with no operator letters in
                    // between.
                    if (!(i < z_n.length(x2p_s))) {
                        return set_data_err_b(s2_si);
                    }
                    if ('&' != z_n.get_c(x2p_s, i)) {
                        return set_data_err_b(s2_si);
                    }
                    i++;
                    var xxa_si = z_n.substring_s(x2p_s, i);
                    var xxb_si = z_n.substring_s(x2p_s, i);
                    // For N and R, the left side starts after the last '.'. With no '.',
                    // last_index gives -1 and the ++ below makes it start at 0.
                    if (0 == or_end_ii) {
                        or_end_ii = z_n.last_index(xxa_si, '.');
                    }
                    var hit_ii = 0;
                    // Value modes look the column up. A $name is tried first among the old data,
                    // then data_a, set_a and work_a are tried in that order. No match is an error.
                    if (z_n.equal_b(len_c_s, "?")) {
                        if (z_n.starts_with_b(xxa_si, "$")) {
                            if (set_old_data_data_b(z_n.substring_s(xxa_si, 1))) {
                                hit_ii = 1;
                            }
                        }
                        if (0 == hit_ii) {
                            if (set_data_data_b(xxa_si, data_a)) {
                                hit_ii = 1;
                            } else if (set_data_data_b(xxa_si, set_a)) {
                                hit_ii = 1;
                            } else if (set_data_data_b(xxa_si, work_a)) {
                                hit_ii = 1;
                            } else {
                                return set_data_err_b(s2_si);
                            }
                        }
                    } else {
                        // Name modes put the aliased column name on the right side.
                        xxb_si = z_mt_n.set_alias_column_name_s(xxb_si);
                    }
                    // A found item becomes c_nx along with its type. Its SQL text from sql_data_s
                    // forms the right side.
                    if (1 == hit_ii) {
                        c_nx = set_data_data_n;
                        xxb_si = set_data_data_s;
                        type_c_ni.c = set_data_type_c;
                        xxb_si = z_mt_n.sql_data_s(c_nx, and_word_ext_s);
                    }
                    // A left side still at -5 is aliased in full.
                    if (-5 == or_end_ii) {
                        xxa_si = z_mt_n.set_alias_column_name_s(xxa_si);
                    }
                    // Example _VE&QTY: or_end_ii stays -5, so the aliased QTY, = and the item's
                    // SQL value are joined. The stage jumps to 7, which keeps the type and c_nx.
                    x_si = (-9 != or_end_ii ? z_n.substring_s(xxa_si, (-1 <= or_end_ii ? ++or_end_ii : 0)) : "") + and_word2_ext_s + and_part_si + xxb_si;
                    xc_jyunban_il = xc_syori_locate_il;
                    break;
                }
                // _A_ followed by a letter A to Z gives its position. _A_C is 'C' - 65 + 1 = 3,
                // tagged '+', where 65 is the code of 'A'. Anything else after _A_ is an error.
                if (z_n.starts_with_b(x2p_s, "_A_")) { // _A_*
                    x_si = "";
                    if (4 == z_n.length(x2p_s) && 'A' <= z_n.get_c(x2p_s, 3) && 'Z' >= z_n.get_c(x2p_s, 3)) {
                        x_si = z_n.to_string_s(z_n.get_c(x2p_s, 3) - 65 + 1);
                        xc_jyunban_il = xc_oo_il;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // _A followed by a number from 1 to 26 gives the letter, so _A3 is 'A' + 2 = C.
                // _A_ names were handled just above and never reach this check.
                if (z_n.starts_with_b(x2p_s, "_A") && 2 < z_n.length(x2p_s)) { // _A[1-26]
                    x_si = "";
                    i = z_n.to_int(z_n.substring_s(x2p_s, 2), '-', 0, 1);
                    if (z_n.length(x2p_s) > 2 && z_n.return_b) {
                        if (0 < i && 27 > i) {
                            x_si = string.Concat((char)('A' + i - 1));
                            xc_jyunban_il = xc_real_space_il;
                            break;
                        }
                    }
                    return set_data_err_b(s2_si);
                }
                // _NAMEn gives the name of data item n, valid from 1 to the data_a count minus
                // one. _NAME## and _NAME$$ give empty text. A missing or non-numeric suffix is an
                // error.
                if (z_n.starts_with_b(x2p_s, "_NAME")) { // _NAME123 _NAME##
                    if (z_n.equal_b(x2p_s, "_NAME##", "_NAME$$")) {
                        x_si = "";
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(x2p_s, 5), '-', 0, 1);
                    if (z_n.length(x2p_s) > 5 && z_n.return_b) {
                        if (1 > i || z_n.count(data_a) <= i) {
                            z_n.err_s = "bad number count[" + i + "]";
                            return false;
                        }
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    x_si = ((ii_data_l)z_n.get_n(data_a, i)).name_s;
                    xc_jyunban_il = xc_real_space_il;
                    break;
                }
                // _SELECT1 opens with SELECT and, when sql_select_s is set, its edited text. Later
                // numbers start with a comma. Each adds select_s of item n. _SELECT## and
                // _SELECT$$ give SELECT ' '.
                if (z_n.starts_with_b(x2p_s, "_SELECT")) { // _SELECT2
                    if (z_n.equal_b(x2p_s, "_SELECT##", "_SELECT$$")) {
                        x_si = "SELECT ' '";
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(x2p_s, 7), '-', 0, 1);
                    if (z_n.length(x2p_s) > 7 && z_n.return_b) {
                        if (1 > i || z_n.count(data_a) <= i) {
                            z_n.err_s = "bad number count[" + i + "]";
                            return false;
                        }
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    x_si = (z_n.equal_b(x2p_s, "_SELECT1") ? "SELECT " + (z_n.equal_b(sql_select_s, "") ? "" : z_mt_n.edit_s(sql_select_s) + " ") : ",") + select_s((ii_data_l)z_n.get_n(data_a, i));
                    xc_jyunban_il = xc_real_space_il;
                    break;
                }
                // _O_TABLEn reads o_table_sx at n-1. A number out of range gives ?????.
                if (z_n.starts_with_b(x2p_s, "_O_TABLE")) { // _O_TABLE1
                    i = z_n.to_int(z_n.substring_s(x2p_s, 8), '-', 0, 1) - 1;
                    if (0 > i || z_n.count(o_table_sx) <= i) {
                        x_si = "?????";
                    } else {
                        x_si = o_table_sx[i];
                    }
                    xc_jyunban_il = xc_real_space_il;
                    break;
                }
                var edit_l = new ii_zz_l();
                // _TEXTn reads text_sx[n] for n from 1 to 6, indexing directly rather than at n-1,
                // and edits it through z_mt_n.edit_b.
                if (z_n.starts_with_b(x2p_s, "_TEXT")) { // _TEXT1
                    x_si = "";
                    i = z_n.to_int(z_n.substring_s(x2p_s, 5), '-', 0, 1);
                    if (z_n.length(x2p_s) > 5 && z_n.return_b) {
                        if (0 < i && 7 > i) {
                            z_mt_n.edit_b(edit_l, text_sx[i]);
                            x_si = edit_l.s;
                            xc_jyunban_il = xc_real_space_il;
                            break;
                        }
                    }
                    return set_data_err_b(s2_si);
                }
                // _EXE_PARAMETERn reads z_n.parameter_sx at n-1. A null array, a number out of
                // range or a failed parse gives empty text rather than an error.
                if (z_n.starts_with_b(x2p_s, "_EXE_PARAMETER")) { // _EXE_PARAMETER1
                    x_si = "";
                    i = z_n.to_int(z_n.substring_s(x2p_s, 14), '-', 0, 1);
                    if (z_n.return_b) {
                        if (0 < i && null != z_n.parameter_sx && ((i - 1) < z_n.count(z_n.parameter_sx))) {
                            x_si = z_n.parameter_sx[(i - 1)];
                        }
                    }
                    xc_jyunban_il = xc_real_space_il;
                    break;
                }
                // _ORDER_BY is tested before _ORDER, which also matches it. _ORDER_BY1 gives ORDER
                // BY 1, ## and $$ give a blank, and any other suffix follows a comma, so
                // _ORDER_BY2 gives ,2.
                if (z_n.starts_with_b(x2p_s, "_ORDER_BY")) {
                    x_si = z_n.equal_b(x2p_s, "_ORDER_BY1") ? "ORDER BY 1" : z_n.equal_b(x2p_s, "_ORDER_BY##", "_ORDER_BY$$") ? " " : "," + z_n.substring_s(x2p_s, 9);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                }
                // _ORDER## resets order_by_s. _ORDER1 sets it to cube_rollup_s plus ORDER BY, so a
                // CUBE( or ROLLUP( opened by _GROUP1 is closed before the order list. Each number
                // then gives order_by_s, the number, and DESC when its item's mark3 is D, and
                // leaves a comma behind. Without CUBE, _ORDER1 and then _ORDER3 with mark3 D give
                // ORDER BY 1 and ,3 DESC.
                if (z_n.starts_with_b(x2p_s, "_ORDER")) { // _ORDER1
                    if (z_n.equal_b(x2p_s, "_ORDER##", "_ORDER$$")) {
                        x_si = " ";
                        order_by_s = "ORDER BY ";
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(x2p_s, 6), '-', 0, 1);
                    // A suffix that does not parse as a number is not an error here. It falls
                    // through to the later prefix rules.
                    if (z_n.length(x2p_s) > 6 && z_n.return_b) {
                        if (1 == i) {
                            order_by_s = cube_rollup_s + "ORDER BY ";
                        }
                        var desc_si = "";
                        if (z_n.count(data_a) > i) {
                            // mark3 C drops the item from the order list without touching
                            // order_by_s. The next item therefore still gets ORDER BY or the
                            // comma.
                            if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark3_s, "C")) {
                                x_si = "";
                                xc_jyunban_il = xc_real_space_il;
                                break;
                            }
                            if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark3_s, "D")) { // D=Desc
                                desc_si = " DESC";
                            }
                        }
                        x_si = order_by_s + z_n.substring_s(x2p_s, 6) + desc_si;
                        order_by_s = ",";
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                }
                // _GROUP## resets group_by_s. _GROUP1 also clears cube_rollup_s. For db_c I, M or
                // O it opens CUBE( or ROLLUP( as CONTROL_IX selects, and sets cube_rollup_s to the
                // closing ) that _ORDER1 emits.
                if (z_n.starts_with_b(x2p_s, "_GROUP")) { // _GROUP1
                    if (z_n.equal_b(x2p_s, "_GROUP##", "_GROUP$$")) {
                        x_si = " ";
                        group_by_s = "GROUP BY ";
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(x2p_s, 6), '-', 0, 1);
                    if (z_n.length(x2p_s) > 6 && z_n.return_b) {
                        if (1 == i) {
                            cube_rollup_s = "";
                            group_by_s = "GROUP BY ";
                            if (z_n.equal_b(z_n.db_c, 'I', 'M', 'O')) {
                                if (1 == CONTROL_IX[C_CUBE]) {
                                    group_by_s = group_by_s + "CUBE(";
                                    cube_rollup_s = ") ";
                                } else if (1 == CONTROL_IX[C_ROLLUP]) {
                                    group_by_s = group_by_s + "ROLLUP(";
                                    cube_rollup_s = ") ";
                                }
                            }
                        }
                        // Only items whose mark4 is "G" take part in grouping. The others, and a
                        // number past the last item, expand to empty.
                        if (z_n.count(data_a) <= i || !z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark4_s, "G")) {
                            x_si = "";
                            xc_jyunban_il = xc_real_space_il;
                            break;
                        }
                        // The first grouped item takes the GROUP BY prefix and later items a
                        // comma. Skipped items leave group_by_s alone, so the prefix waits for the
                        // first item that takes part.
                        x_si = group_by_s + select_s((ii_data_l)z_n.get_n(data_a, i));
                        group_by_s = ",";
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                }
                // _SQL_VALUE_n reads entry n-1 of sql0_a, or gives empty text past the end. The
                // type comes from the data item of that value's column. With 3 columns,
                // _SQL_VALUE_5 reads entry 4 and takes the type of item 1 + 4 % 3 = 2. With a
                // column count of 0, the index lands past data_a and the type is left unchanged.
                if (z_n.starts_with_b(x2p_s, "_SQL_VALUE_")) {
                    i = z_n.to_int(z_n.substring_s(x2p_s, 11), '-', 0, 1);
                    if (z_n.length(x2p_s) > 11 && z_n.return_b) {
                        if (1 > i) {
                            z_n.err_s = "bad _SQL_VALUE_[" + i + "]";
                            return false;
                        }
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    if (z_n.count(sql0_a) < i) {
                        x_si = "";
                    } else {
                        x_si = (string)z_n.get_n(sql0_a, --i);
                    }
                    i = 0 != sql_column_cnt_ix[0] ? 1 + i % sql_column_cnt_ix[0] : z_n.count(data_a);
                    if (z_n.count(data_a) > i) {
                        type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(data_a, i)).type1_s, 0);
                    }
                    xc_jyunban_il = xc_real_space_il;
                    break;
                }
                // Permission names hold their parts from index 4, split by '_' at fixed places
                // chosen by the total length. Length 8 carries only a permission at 4..7. Length
                // 13 carries a real/test part and a permission. Lengths 10, 12, 15 and 17 add a 1-
                // or 3-character input/output part. Any other length is an error.
                if (z_n.starts_with_b(x2p_s, "_MP_") || z_n.starts_with_b(x2p_s, "_MX_") || z_n.starts_with_b(x2p_s, "_WP_") || z_n.starts_with_b(x2p_s, "_WX_")) {
                    if (8 == z_n.length(x2p_s)) { // ****_***
                        x_si = _pmx_s(x2p_s, z_n.real_test_s, z_n.inp_out_s, z_n.substring_s(x2p_s, 4, 4));
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    if (13 == z_n.length(x2p_s) && '_' == z_n.get_c(x2p_s, 8)) { // ****_***_****
                        x_si = _pmx_s(x2p_s, z_n.substring_s(x2p_s, 4, 4), z_n.inp_out_s, z_n.substring_s(x2p_s, 9, 4));
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    if ('M' == z_n.get_c(x2p_s, 2)) {
                        return set_data_err_b(s2_si);
                    }
                    if (10 == z_n.length(x2p_s) && '_' == z_n.get_c(x2p_s, 5)) { // ****_*_****
                        x_si = _pmx_s(x2p_s, z_n.real_test_s, z_n.substring_s(x2p_s, 4, 1), z_n.substring_s(x2p_s, 6, 4));
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    if (12 == z_n.length(x2p_s) && '_' == z_n.get_c(x2p_s, 7)) { // ****_***_****
                        x_si = _pmx_s(x2p_s, z_n.real_test_s, z_n.substring_s(x2p_s, 4, 3), z_n.substring_s(x2p_s, 8, 4));
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    if (15 == z_n.length(x2p_s) && '_' == z_n.get_c(x2p_s, 8) && '_' == z_n.get_c(x2p_s, 10)) { // ****_***_*_****
                        x_si = _pmx_s(x2p_s, z_n.substring_s(x2p_s, 4, 4), z_n.substring_s(x2p_s, 9, 1), z_n.substring_s(x2p_s, 11, 4));
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    if (17 == z_n.length(x2p_s) && '_' == z_n.get_c(x2p_s, 8) && '_' == z_n.get_c(x2p_s, 12)) { // ****_***_***_****
                        x_si = _pmx_s(x2p_s, z_n.substring_s(x2p_s, 4, 4), z_n.substring_s(x2p_s, 9, 3), z_n.substring_s(x2p_s, 13, 4));
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // _UNION_ALL is tested first because _UNION also matches it. Number 1, ## and $$
                // give nothing, and other numbers give the keyword, so the keyword goes before the
                // second and later selects.
                if (z_n.starts_with_b(x2p_s, "_UNION_ALL")) {
                    x_si = z_n.equal_b(x2p_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$") ? "" : "UNION ALL";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                }
                if (z_n.starts_with_b(x2p_s, "_UNION")) {
                    x_si = z_n.equal_b(x2p_s, "_UNION1", "_UNION##", "_UNION$$") ? "" : "UNION";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                }
                // _FROMn takes join_a[n-1], with n from 1 to the join_a count. z_n.x_s is set
                // first from join_alias_my_a[n-1]. The _X name in this method returns z_n.x_s, and
                // the join text then goes through z_mt_n.edit_b.
                if (z_n.starts_with_b(x2p_s, "_FROM")) { // _FROM2
                    if (z_n.equal_b(x2p_s, "_FROM##", "_FROM$$")) {
                        x_si = " ";
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(x2p_s, 5), '-', 0, 1);
                    if (z_n.length(x2p_s) > 5 && z_n.return_b) {
                        if (1 > i || z_n.count(join_a) < i) {
                            z_n.err_s = "over (_FROM" + i + " > _FROM_COUNT(" + z_n.count(join_a) + "))";
                            return false;
                        }
                        z_n.x_s = z_mt_n.alias_s((string)z_n.get_n(join_alias_my_a, i - 1));
                        x_si = (string)z_n.get_n(join_a, i - 1);
                        z_mt_n.edit_b(edit_l, x_si);
                        x_si = edit_l.s;
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                }
                // _WHERE## and _WHERE1 reset the connector to WHERE. Empty conditions give nothing
                // and keep the connector, so the first nonempty one opens the clause. With _WHERE1
                // empty, _WHERE2 A=1 and _WHERE3 B=2, the results are nothing, WHERE(A=1) and AND
                // (B=2), each with a leading space.
                if (z_n.starts_with_b(x2p_s, "_WHERE")) { // _WHERE2
                    if (z_n.equal_b(x2p_s, "_WHERE##", "_WHERE$$")) {
                        x_si = " ";
                        where_and_s = "WHERE";
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(x2p_s, 6), '-', 0, 1);
                    if (z_n.length(x2p_s) > 6 && z_n.return_b) {
                        if (1 > i || z_n.count(set_a) <= i) {
                            z_n.err_s = "over (_WHERE" + i + " > _SET_COUNT(" + (z_n.count(set_a) - 1) + "))";
                            return false;
                        }
                        if (1 == i) {
                            where_and_s = "WHERE";
                        }
                        if (z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(set_a, i)).where_s), "")) {
                            x_si = "";
                        } else {
                            x_si = " " + where_and_s + (z_n.equal_b(where_and_s, "AND") ? "  " : "") + "(" + z_n.trim_s(((ii_data_l)z_n.get_n(set_a, i)).where_s) + ")";
                            where_and_s = "AND";
                        }
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                }
                // _LEFTn builds a LEFT OUTER JOIN for data item n only in one case. z_mt_n.alias_s
                // must leave xxr_l, xxs_l and xxt_l at 0 and xxu_l nonzero, and the item's
                // dictionary_check_s must start with SECTION2, SELECT2 or LISTBOX2. Otherwise it
                // gives nothing.
                if (z_n.starts_with_b(x2p_s, "_LEFT")) { // _LEFT3
                    if (z_n.equal_b(x2p_s, "_LEFT##", "_LEFT$$")) {
                        x_si = " ";
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(x2p_s, 5), '-', 0, 1);
                    if (z_n.length(x2p_s) > 5 && z_n.return_b) {
                        if (1 > i || z_n.count(data_a) <= i) {
                            z_n.err_s = "over (_LEFT" + i + " > _DATA_COUNT(" + (z_n.count(data_a) - 1) + "))";
                            return false;
                        }
                        var xxr_l = new ii_zz_l();
                        var xxs_l = new ii_zz_l();
                        var xxt_l = new ii_zz_l();
                        var xxu_l = new ii_zz_l();
                        z_n.x_s = z_mt_n.alias_s(xxr_l, xxs_l, xxt_l, xxu_l, (ii_data_l)z_n.get_n(data_a, i));
                        if (xxt_l.i != 0 || xxu_l.i == 0 || xxs_l.i != 0 || 0 != xxr_l.i) {
                            x_si = "";
                            xc_jyunban_il = xc_real_space_il;
                            break;
                        }
                        if (!z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, i)).dictionary_check_s, "SECTION2")
                                && !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, i)).dictionary_check_s, "SELECT2")
                                && !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, i)).dictionary_check_s, "LISTBOX2")) {
                            x_si = "";
                            xc_jyunban_il = xc_real_space_il;
                            break;
                        }
                        // The text carries ?_X? markers after the joined table and before
                        // dictionary_left_s. z_n.x_s was set by alias_s just above, and the _X
                        // name in this method returns it. The ON part compares the aliased item
                        // name with dictionary_left_s.
                        x_si = "LEFT OUTER JOIN " + ((ii_data_l)z_n.get_n(data_a, i)).dictionary_table_s + " ?_X?" + z_n.new_line_s() + " ON  " + z_mt_n.set_alias_s(z_n.trim_s(((ii_data_l)z_n.get_n(data_a, i)).name_s)) + "." + z_n.dot_string_s(((ii_data_l)z_n.get_n(data_a, i)).name_s) + "=?_X?." + ((ii_data_l)z_n.get_n(data_a, i)).dictionary_left_s;
                        z_mt_n.edit_b(edit_l, x_si);
                        x_si = edit_l.s;
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                }
                // _ followed by a number gives the aliased column name of data item n, from 1 to
                // the data_a count minus one, so _3 reads item 3. An underscore name that matches
                // nothing leaves this block with the stage unchanged.
                i = z_n.to_int(z_n.substring_s(x2p_s, 1), '-', 0, 1);
                if (z_n.length(x2p_s) > 1 && z_n.return_b) {
                    if ((1 > i) || (z_n.count(data_a) <= i)) {
                        z_n.err_s = "bad (data count[" + i + "])";
                        return false;
                    }
                    x_si = z_mt_n.set_alias_column_name_s(((ii_data_l)z_n.get_n(data_a, i)).name_s);
                    xc_jyunban_il = xc_real_space_il;
                    break;
                }
            }
            i = 0;
            // The empty name and one-character names go straight to the plain lookup.
            if (z_n.length(x2p_s) < 2) {
                xc_jyunban_il = xc_name_il;
                break;
            }
            bool find_b;
            var link_ii = 0;
            // ^NAME or ^NAME_PERM is rewritten to an @ZZZZZZ_LINK_ name. It takes the part before
            // '_' (or the whole rest), then the first character of real_test_s, then the given
            // permission. job_permission_s replaces the permission when '_' is missing, at index
            // 1, or last. So ^AB becomes @ZZZZZZ_LINK_AB_, that character, _ and job_permission_s.
            if (z_n.starts_with_b(x2p_s, "^")) { // @ZZZZZZ_LINK_74_A_9_1234
                link_ii = 1;
                var under_ii = z_n.index(x2p_s, '_');
                if (2 > under_ii || (under_ii + 1) == z_n.length(x2p_s)) {
                    x2p_s = "@ZZZZZZ_LINK_" + z_n.substring_s(x2p_s, 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + "_" + job_permission_s;
                } else {
                    x2p_s = "@ZZZZZZ_LINK_" + z_n.substring_s(x2p_s, 1, under_ii - 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + "_" + z_n.substring_s(x2p_s, under_ii + 1);
                }
            }
            // @names are searched in z_n.fix_a and are refused when program_c is F. find_name_b
            // starts from find_name_i and leaves its results in find_name_i and find_name_data_n,
            // so those fields are set before the call and read after it.
            if (z_n.starts_with_b(x2p_s, "@")) {
                if ('F' == z_mt_n.program_c) {
                    z_n.err_s = "bad (data name file-job @..) (" + s2_si + ")";
                    return false;
                }
                find_name_i = i;
                find_b = find_name_b(z_n.substring_s(x2p_s, 1), z_n.fix_a);
                i = find_name_i;
                c_nx = find_name_data_n;
                if (find_b) {
                    // A found link name gives I_, system_s, _ and the item's data_s. Other found
                    // @names go to stage 4.
                    if (1 == link_ii) {
                        x_si = "I_" + z_n.system_s + "_" + c_nx.data_s;
                        xc_jyunban_il = xc_real_space_il;
                        break;
                    }
                    xc_jyunban_il = xc_real_il;
                    break;
                }
                // With CONTROL_IX[C_ERROR] nonzero, a missing @name gives empty text instead of an
                // error.
                if (0 != CONTROL_IX[C_ERROR]) {
                    x_si = "";
                    xc_jyunban_il = xc_real_space_il;
                    break;
                }
                return set_data_err_b(s2_si);
            }
            // &names are searched in table_a. &.COL is expanded with table_alias_s, so &.QTY is
            // looked up as & plus the alias plus .QTY.
            if (z_n.starts_with_b(x2p_s, "&")) {
                find_name_i = i;
                find_b = find_name_b((z_n.starts_with_b(x2p_s, "&.") ? "&" + table_alias_s + z_n.substring_s(x2p_s, 1) : x2p_s), table_a);
                i = find_name_i;
                c_nx = find_name_data_n;
                if (find_b) {
                    xc_jyunban_il = xc_real_il;
                    break;
                }
                return set_data_err_b(s2_si);
            }
            // $names read old data through set_old_data_data_b and are refused when program_c is
            // T. The text and type are copied before the found test, so a later branch overwrites
            // them or the method returns false.
            if (z_n.starts_with_b(x2p_s, "$")) {
                if ('T' == z_mt_n.program_c) {
                    z_n.err_s = "bad (data name time-job $..) (" + s2_si + ")";
                    return false;
                }
                find_b = set_old_data_data_b(z_n.substring_s(x2p_s, 1));
                x_si = set_data_data_s;
                type_c_ni.c = set_data_type_c;
                if (find_b) {
                    xc_jyunban_il = xc_real_space_il;
                    break;
                }
                // $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_n read another program's results. The
                // defaults are 0 and empty text. The program list is then walked backward from its
                // second-to-last entry, skipping entries whose program_s is NOT, and the first
                // remaining entry supplies the value. If no entry qualifies, the default stays and
                // a malformed $_SQL_VALUE_ number is not reported.
                if (z_n.equal_b(x2p_s, "$_SQL_COUNT", "$_SQL_COLUMN") || z_n.starts_with_b(x2p_s, "$_SQL_VALUE_")) {
                    if (z_n.equal_b(x2p_s, "$_SQL_COUNT", "$_SQL_COLUMN")) {
                        x_si = "0";
                        xc_jyunban_il = xc_oo_il;
                    } else {
                        x_si = "";
                        xc_jyunban_il = xc_real_space_il;
                    }
                    for (int pi_ii = z_n.count(z_mt_n.program_list_n.a) - 2; 0 <= pi_ii; pi_ii--) {
                        if (z_n.equal_b(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, pi_ii)).program_s, "NOT")) {
                            continue;
                        }
                        if (z_n.starts_with_b(x2p_s, "$_SQL_VALUE_")) {
                            i = z_n.to_int(z_n.substring_s(x2p_s, 12), '-', 0, 1);
                            if (z_n.length(x2p_s) > 12 && z_n.return_b) {
                                if (1 > i) {
                                    return set_data_err_b(s2_si);
                                }
                            } else {
                                return set_data_err_b(s2_si);
                            }
                            // Same rules as _SQL_VALUE_n, applied to that entry's sql0_a, column
                            // count and data_a.
                            if (!(z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, pi_ii)).sql0_a) < i)) {
                                x_si = (string)z_n.get_n(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, pi_ii)).sql0_a, --i);
                            }
                            i = 0 != ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, pi_ii)).sql_column_cnt_ix[0] ? 1 + i % ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, pi_ii)).sql_column_cnt_ix[0] : z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, pi_ii)).data_a);
                            if (z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, pi_ii)).data_a) > i) {
                                type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, pi_ii)).data_a, i)).type1_s, 0);
                            }
                            break;
                        }
                        if (z_n.equal_b(x2p_s, "$_SQL_COUNT")) {
                            x_si = string.Concat(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, pi_ii)).sql_record_cnt_ix[0]);
                            xc_jyunban_il = xc_oo_il;
                            break;
                        }
                        if (z_n.equal_b(x2p_s, "$_SQL_COLUMN")) {
                            x_si = string.Concat(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, pi_ii)).sql_column_cnt_ix[0]);
                            xc_jyunban_il = xc_oo_il;
                            break;
                        }
                    }
                    break;
                }
                return set_data_err_b(s2_si);
            }
            // #names are searched in z_n.common_a with the # kept. program_c T refuses them unless
            // z_n.sw_cgi is nonzero.
            if (z_n.starts_with_b(x2p_s, "#")) {
                if ('T' == z_mt_n.program_c && 0 == z_n.sw_cgi) {
                    z_n.err_s = "bad (data name time-job #..) (" + s2_si + ")";
                    return false;
                }
                find_name_i = i;
                find_b = find_name_b(x2p_s, z_n.common_a);
                i = find_name_i;
                c_nx = find_name_data_n;
                if (find_b) {
                    xc_jyunban_il = xc_real_il;
                    break;
                }
                // A missing #name is an error only when sw_ii is 1. Otherwise it gives empty text
                // at stage 6.
                if (1 == sw_ii) {
                    z_n.err_s = "not found (data name) (#" + s2_si + ")";
                    return false;
                }
                x_si = "";
                xc_jyunban_il = xc_real_space_il;
                break;
            }
            // !names are refused for program_c T and while now_kind_s starts with STOP. get_keep
            // runs with the rest of the name. The text is taken from z_mt_n.sql_n.sql_a only when
            // that list then holds exactly two entries and the second is empty; otherwise it is
            // empty.
            if (z_n.starts_with_b(x2p_s, "!")) {
                if ('T' == z_mt_n.program_c) {
                    z_n.err_s = "bad (data name time-job !..) (" + s2_si + ")";
                    return false;
                }
                if (z_n.starts_with_b(now_kind_s, "STOP")) {
                    z_n.err_s = "bad (data name STOP.. !..) (" + s2_si + ")";
                    return false;
                }
                get_keep(z_n.substring_s(x2p_s, 1));
                if (2 == z_n.count(z_mt_n.sql_n.sql_a) && z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 1), "")) {
                    x_si = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 0);
                } else {
                    x_si = "";
                }
                xc_jyunban_il = xc_real_space_il;
                break;
            }
            // Any other name leaves the stage unchanged for the plain lookup.
            break;
        }
        // Plain names are tried in data_a, set_a and work_a in that order, so a name in data_a
        // hides the same name in the other lists. No match is an error quoting s2_si.
        if (xc_jyunban_il <= xc_name_il) {
            if (set_data_data_b(x2p_s, data_a)) {
                xc_jyunban_il = xc_name2_il;
            } else if (set_data_data_b(x2p_s, set_a)) {
                xc_jyunban_il = xc_name2_il;
            } else if (set_data_data_b(x2p_s, work_a)) {
                xc_jyunban_il = xc_name2_il;
            } else {
                return set_data_err_b(s2_si);
            }
        }
        // The item found by set_data_data_b supplies c_nx, the text and the type. Moving to stage
        // 7 skips the blocks that would replace them.
        if (xc_jyunban_il <= xc_name2_il) {
            c_nx = set_data_data_n;
            x_si = set_data_data_s;
            type_c_ni.c = set_data_type_c;
            xc_jyunban_il = xc_syori_locate_il;
        }
        // Stage 4 reads the text and type from c_nx. An empty type1_s gives the blank tag.
        if (xc_jyunban_il <= xc_real_il) {
            x_si = c_nx.data_s;
            type_c_ni.c = (1 > z_n.length(c_nx.type1_s)) ? ' ' : z_n.get_c(c_nx.type1_s, 0);
            xc_jyunban_il = xc_syori_locate_il;
        }
        // Stage 5 tags the text '+' and then also passes the next block, so it loses c_nx as well.
        if (xc_jyunban_il <= xc_oo_il) {
            type_c_ni.c = '+';
        }
        // A null c_nx makes the attribute suffixes fail for stages 5 and 6.
        if (xc_jyunban_il <= xc_real_space_il) {
            c_nx = null;
        }
        // The slice, when parsed, is applied before any suffix.
        if (xc_jyunban_il <= xc_syori_locate_il) {
            if (-1 == xxa_l.i) {
                s_ni.s = x_si;
            } else {
                // The slice uses the computed start, the second number (-1 when absent) and
                // swa_ii.
                s_ni.s = z_n.set_unicode_s(x_si, xxa_l.i, xxb_l.i, swa_ii);
            }
            // function
            if (!z_n.equal_b(x2_si, "")) {
                if (z_n.equal_b(x2_si, "@COUNT")) {
                    // @COUNT, @FORM_LENGTH and @LENGTH measure the text with three different z_n
                    // functions, so they can differ for the same text.
                    s_ni.s = z_n.to_string_s(z_n.unicode_length(s_ni.s));
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(x2_si, "@FORM_LENGTH")) {
                    s_ni.s = z_n.to_string_s(z_n.form_length(s_ni.s));
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(x2_si, "@LENGTH")) {
                    s_ni.s = z_n.to_string_s(z_n.length(s_ni.s));
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(x2_si, "@LOWER")) {
                    s_ni.s = z_n.lower_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@UPPER")) {
                    s_ni.s = z_n.upper_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@ARG")) {
                    s_ni.s = z_n.arg_set_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@CODE")) {
                    // Empty text gives 1. Otherwise the result is the kind_code of the first
                    // character.
                    s_ni.s = z_n.equal_b(s_ni.s, "") ? "1" : z_n.kind_code(z_n.get_c(s_ni.s, 0)) + "";
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(x2_si, "@CODE39")) {
                    s_ni.s = z_n.code39_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@DATE_GOOD")) {
                    s_ni.s = z_n.date_good_s(s_ni.s, 0);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@DATETIME")) {
                    s_ni.s = z_n.date_time_edit_s(s_ni.s, 2);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@DATETIME_GOOD")) {
                    s_ni.s = z_n.date_time_good_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@DIGIT11")) {
                    s_ni.s = z_n.digit11_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@EDIT_ERROR")) {
                    z_mt_n.edit_b(s_ni, s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@FULL_SIZE")) {
                    s_ni.s = z_n.full_size_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@JAN")) {
                    s_ni.s = z_n.jan_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@NEXT")) {
                    s_ni.s = z_n.next_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@SPACE")) {
                    // Each character below a space becomes a space. The type is left as it was.
                    var org_si = s_ni.s;
                    s_ni.s = "";
                    for (i = 0; i < z_n.length(org_si); i++) {
                        s_ni.s += ' ' > z_n.get_c(org_si, i) ? ' ' : z_n.get_c(org_si, i);
                    }
                } else if (z_n.equal_b(x2_si, "@SPACE_ERASE")) {
                    s_ni.s = z_n.replace_s(s_ni.s, " ", "");
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(x2_si, "@TRIM")) {
                    s_ni.s = z_n.trim_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else {
                    // The second group reads attributes of c_nx, so it needs a result from stage
                    // 2, 3, 4 or 7. After stages 5 and 6, c_nx is null and the suffix is reported
                    // through set_data_err2_b, as is any unknown suffix.
                    if (null == c_nx) {
                        return set_data_err2_b(x2_si);
                    }
                    if (z_n.equal_b(x2_si, "@LENGTH0")) {
                        s_ni.s = z_n.to_string_s(c_nx.length0);
                        type_c_ni.c = '+';
                    } else if (z_n.equal_b(x2_si, "@LENGTH1")) {
                        s_ni.s = z_n.to_string_s(c_nx.length1);
                        type_c_ni.c = '+';
                    } else if (z_n.equal_b(x2_si, "@LENGTH2")) {
                        s_ni.s = z_n.to_string_s(c_nx.length2);
                        type_c_ni.c = '+';
                    } else if (z_n.equal_b(x2_si, "@MARK1")) {
                        s_ni.s = z_n.to_string_s(c_nx.mark1_c);
                        type_c_ni.c = ' ';
                    } else if (z_n.equal_b(x2_si, "@MARK2")) {
                        s_ni.s = z_n.to_string_s(c_nx.mark2_c);
                        type_c_ni.c = ' ';
                    } else if (z_n.equal_b(x2_si, "@MARK3")) {
                        s_ni.s = c_nx.mark3_s;
                        type_c_ni.c = ' ';
                    } else if (z_n.equal_b(x2_si, "@MARK4")) {
                        s_ni.s = c_nx.mark4_s;
                        type_c_ni.c = ' ';
                    } else if (z_n.equal_b(x2_si, "@OLD")) {
                        // @OLD gives data_save_s with the item's own type, unlike the other
                        // attribute suffixes, which set a fixed tag.
                        s_ni.s = c_nx.data_save_s;
                        type_c_ni.c = (1 > z_n.length(c_nx.type1_s)) ? ' ' : z_n.get_c(c_nx.type1_s, 0);
                    } else if (z_n.equal_b(x2_si, "@SELECT")) {
                        s_ni.s = c_nx.select_s;
                        type_c_ni.c = ' ';
                    } else if (z_n.equal_b(x2_si, "@TITLE")) {
                        s_ni.s = c_nx.title_s;
                        type_c_ni.c = ' ';
                    } else if (z_n.equal_b(x2_si, "@TYPE1")) {
                        s_ni.s = c_nx.type1_s;
                        type_c_ni.c = ' ';
                    } else if (z_n.equal_b(x2_si, "@TYPE2")) {
                        s_ni.s = z_n.to_string_s(c_nx.type2_c);
                        type_c_ni.c = ' ';
                    } else if (z_n.equal_b(x2_si, "@WHERE")) {
                        s_ni.s = c_nx.where_s;
                        type_c_ni.c = ' ';
                    } else {
                        return set_data_err2_b(x2_si);
                    }
                }
            }
        }
        // Reached by every path that did not return false, including stage 8 literals whose text
        // was written earlier.
        return true;
    }
}
