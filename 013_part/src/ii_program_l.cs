/*
 * Resolves one token of the program's template text into a value string and a one-character type
 * code. The token is checked in a fixed order: empty text, a quoted literal, an optional
 * [position] suffix, a numeric or 0X literal, then many underscore keywords and function calls,
 * '&' comparisons, numbered data families, the '^', '@', '&', '$', '#' and '!' name prefixes, and
 * finally a plain lookup in data_a, set_a and work_a. Each branch records how far it got in
 * step_i, and a chain of checks at the end applies the steps that remain. Several instance fields
 * carry state from one call to the next, such as where_and_s, order_by_s, group_by_s,
 * cube_rollup_s, continue_s, o_into_s and o_sql_s, so the order in which tokens are resolved
 * changes the output.
 */
using System;

public partial class ii_program_l
{
    /// <summary>
    /// Returns true when the token resolves and writes the text into s_ni.s and the type into
    /// type_c_ni.c; '-' marks a numeric literal, '+' a computed number, ' ' plain text, and an
    /// item's own type1_s code otherwise. On failure it returns false, either after setting
    /// z_n.err_s directly or through set_data_err_b / set_data_err2_b. sw_ii is read only by the
    /// '#' branch, where 1 turns a missing name into an error instead of an empty value.
    /// </summary>
    private bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii)
    {
        // The two parts are joined and parsed as one token; s2_si on its own is used only to build
        // error messages.
        string s_si = s1_si + s2_si;

        // Both outputs are cleared first, so every early return, including the empty-token case,
        // leaves a defined empty value with type ' '.
        s_ni.s = "";
        type_c_ni.c = ' ';

        // c holds the data item that produced the value. The final edit stage reads it for
        // item-only escapes such as @MARK1, and it is set to null once a keyword or function
        // result is reached.
        ii_data_l c = new ii_data_l();
        // -1 means no [position] was given. x1_ni is tested against -1 at the end to decide
        // whether the value is cut with set_unicode_s; x2_ni stays -1 when only one position
        // number appears.
        ii_zz_l x1_ni = new ii_zz_l(); x1_ni.i = -1;
        ii_zz_l x2_ni = new ii_zz_l(); x2_ni.i = -1;
        // Third argument to set_unicode_s. It stays 1 unless the bracket holds two ';' in a row,
        // as in NAME[2;;5], which sets it to 0.
        int ss_i = 1;
        string value_s = "";
        // Suffix split off at the first '@' after position 0, such as @LENGTH or @MARK1. It is
        // applied to the value after the step chain ends.
        string esc_s = "";
        string s_buff_s;
        ii_zz_l i_ni = new ii_zz_l();
        ii_zz_l data_ni = new ii_zz_l();
        ii_zz_l dl_ni = new ii_zz_l();
        c = new ii_data_l();
        // Left-side mode for '&' comparisons: -5 means the left name is passed through
        // set_alias_column_name_s, 0 means the N or R flag trims it after its last '.', and -9
        // means the C flag leaves out the left side.
        int like_length_i = -5;
        string like_esc_s = "";
        string like_equal_s = "";
        string like_gt_s = "";
        string like_gt2_s = "";
        int i_i = 0;

        // An empty token resolves to an empty string and counts as success.
        if (z_n.equal_b(s_si, ""))
        {
            s_ni.s = "";
            return true;
        }

        // A token wrapped in single quotes is a literal: the outer quotes are removed and each
        // doubled quote becomes one, so 'it''s' gives it's. The type stays ' ' and no escape or
        // position step runs.
        if (z_n.length(s_si) > 1 && z_n.get_c(s_si, 0) == '\'' && z_n.get_c(s_si, z_n.length(s_si) - 1) == '\'')
        {
            s_ni.s = z_n.replace_s(z_n.substring_s(s_si, 1, z_n.length(s_si) - 2), "''", "'");
            return true;
        }

        // s_buff_s is the trimmed, uppercased working copy that every keyword test below uses. As
        // a result, function parameters taken from it are uppercase too; _L( and _P( exist to
        // lower them again.
        s_buff_s = z_n.trim_s(z_n.upper_s(s_si));

        // The step values rise along the path a token takes. The checks after the main loop use
        // ">=" tests, so a token that stops at a low step falls through every later stage. FIND
        // looks up data_a, set_a and work_a; FOUND and ITEM copy an item's value; NUMBER forces
        // type '+'; TEXT drops c; EDIT applies position and escapes. DONE skips all of them.
        int STEP_POSITION_c = 1;
        int STEP_FIND_c = 2;
        int STEP_FOUND_c = 3;
        int STEP_ITEM_c = 4;
        int STEP_NUMBER_c = 5;
        int STEP_TEXT_c = 6;
        int STEP_EDIT_c = 7;
        int STEP_DONE_c = 8;
        int step_i = 0;

        // 在[]的情况
        i_ni.i = z_n.index(s_si, '[');
        // A '[' after at least one character starts a position suffix such as NAME[3;5]. The text
        // before the bracket becomes the name to resolve, and the numbers slice its value at the
        // end.
        if (0 < i_ni.i)
        {
            // The for(;;) runs at most once and serves only as a block that can be left with
            // break.
            for (; ; )
            {
                s_buff_s = z_n.upper_s(z_n.trim_s(z_n.substring_s(s_si, 0, i_ni.i)));
                i_ni.i += 1;
                // If only blanks come before '[', the bracket is not treated as a position: the
                // whole token is used again and step_i stays 0, so the literal and keyword checks
                // run as usual.
                if (z_n.equal_b(s_buff_s, ""))
                {
                    s_buff_s = z_n.trim_s(z_n.upper_s(s_si));
                    i_ni.i = 0;
                    break;
                }
                // Reads the first position expression up to ';' or ']'. dl_ni.c records which of
                // the two ended it, and that decides whether a second expression follows.
                if (!z_n.word_b(data_ni, i_ni, dl_ni, s_si, ";]", 1))
                {
                    return false;
                }

                // After a ';', characters below a space are skipped, so a control character
                // between two ';' still counts as the double ';' form.
                if (dl_ni.c == ';')
                {
                    for (; ; )
                    {
                        if (z_n.length(s_si) > i_ni.i && ' ' > z_n.get_c(s_si, i_ni.i))
                        {
                            i_ni.i += 1;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // A second ';' right after the first sets ss_i to 0 and is consumed before the
                    // length expression is read.
                    if (z_n.length(s_si) > i_ni.i && z_n.get_c(s_si, i_ni.i) == ';')
                    {
                        ss_i = 0;
                        i_ni.i += 1;
                    }
                }

                // The expression is evaluated through compute_b, so it may be arithmetic and not
                // only a literal number. A result of 0 is refused below with a "bad (position)"
                // error.
                if (!compute_b(x1_ni, data_ni.s))
                {
                    return false;
                }
                if (x1_ni.i == 0)
                {
                    z_n.err_s = "bad (position) (" + data_ni.s + ") ";
                    return false;
                }

                // Only the ';' form has a second expression, read up to ']'. The single-number
                // form leaves x2_ni at -1.
                if (dl_ni.c == ';')
                {
                    if (!z_n.word_b(data_ni, i_ni, dl_ni, s_si, "]", 1))
                    {
                        return false;
                    }
                    if (!compute_b(x2_ni, data_ni.s))
                    {
                        return false;
                    }
                }
                // POSITION (1) skips the literal checks below, which run only for step 0, but
                // still enters the main loop with s_buff_s set to the name before the bracket.
                step_i = STEP_POSITION_c;
                break;
            }
        }

        // Numeric literals are tried in order as decimal, then double, then 0X hex. The first two
        // keep the original text with type '-' and end at DONE, so no escape or lookup is applied
        // to them.
        if (step_i == 0)
        {
            int hex_i = 0;

            // 13.5
            z_n.to_decimal_d(s_si, '-', z_n.decimal_d(0), 0);
            if (z_n.return_b)
            {
                s_ni.s = s_si;
                type_c_ni.c = '-';
                step_i = STEP_DONE_c;
            }
            else
            {
                // 13.5E2
                z_n.to_double_o(s_si, 0, 0);
                if (z_n.return_b)
                {
                    s_ni.s = s_si;
                    type_c_ni.c = '-';
                    step_i = STEP_DONE_c;
                }
                else
                {
                    value_s = z_n.upper_s(s_si);
                    // 0X plus one to four hex digits builds a single character from the code. For
                    // example, 0X41 gives 4*16+1 = 65, which is the character 'A'. Accumulation
                    // stops at the first non-hex digit, so 0X4G uses only the 4.
                    if (z_n.starts_with_b(value_s, "0X") && 3 <= z_n.length(value_s) && z_n.length(value_s) <= 6)
                    {
                        for (i_i = 2; i_i < z_n.length(value_s); i_i++)
                        {
                            if (z_n.hex(z_n.get_c(value_s, i_i)) == -1)
                            {
                                break;
                            }
                            hex_i = hex_i * 16 + z_n.hex(z_n.get_c(value_s, i_i));
                        }
                        // The hex result is stored directly with DONE, so the type stays ' ' and
                        // no escape is applied.
                        s_ni.s = z_n.to_string_s((char)hex_i);
                        step_i = STEP_DONE_c;
                    }
                }
            }
        }

        // Entered for step 0 or POSITION. Every path through the body ends in a break, either
        // after setting step_i or with it unchanged so that the FIND lookup runs.
        while (STEP_POSITION_c >= step_i)
        {
            // Only tokens longer than two characters are split at '@', and the search starts at
            // index 1, so a name that begins with '@' keeps that character for the '@' branch
            // below. NAME@LENGTH leaves NAME in s_buff_s and @LENGTH in esc_s.
            if (z_n.length(s_buff_s) > 2)
            {
                if (-1 != (i_i = z_n.index(s_buff_s, '@', 1)))
                {
                    esc_s = z_n.upper_s(z_n.substring_s(s_buff_s, i_i));
                    s_buff_s = z_n.upper_s(z_n.substring_s(s_buff_s, 0, i_i));
                }
            }

            // Every underscore form lives inside this block: fixed keywords, function calls, '&'
            // comparisons and the numbered families. Anything not matched here falls through to
            // the prefix checks after it.
            if (z_n.starts_with_b(s_buff_s, "_"))
            {
                // Exact-match keywords. Each one copies a setting, a database-dialect fragment
                // from z_mt_n.db_n or an instance field into value_s, and chooses NUMBER when the
                // result should be typed '+' or TEXT otherwise.
                switch (s_buff_s)
                {
                    case "_": value_s = " "; step_i = STEP_TEXT_c; break;
                    case "_A": value_s = "@"; step_i = STEP_TEXT_c; break;
                    case "_AND_SPACE":
                        // Gives an empty string when and_space_s is empty; otherwise it gives "
                        // AND(" + and_space_s + ")", so a template can append it without testing
                        // first.
                        value_s = !z_n.equal_b(and_space_s, "") ? " AND(" + and_space_s + ")" : ""; step_i = STEP_TEXT_c; break;
                    case "_ARG": value_s = arg_s; step_i = STEP_TEXT_c; break;
                    case "_C": value_s = z_mt_n.db_n.c_s; step_i = STEP_TEXT_c; break;
                    case "_CGI_INFO": value_s = z_n.cgi_info_s; step_i = STEP_TEXT_c; break;
                    case "_CGI_INFO_BEGIN": value_s = z_n.cgi_info_begin_s; step_i = STEP_TEXT_c; break;
                    case "_CGI_INFO_JOB": value_s = z_n.cgi_info_job_s; step_i = STEP_TEXT_c; break;
                    case "_CGI_INFO_END": value_s = z_n.cgi_info_end_s; step_i = STEP_TEXT_c; break;
                    case "_CHECK_TYPE":
                    case "_CHECK1_TYPE":
                        value_s = z_mt_n.db_n.CHECK_TYPE_S; step_i = STEP_TEXT_c; break;
                    case "_CHECK2_TYPE1":
                        value_s = z_n.CHECK2_TYPE1_CHAR_S + "," + z_n.CHECK2_TYPE1_NCHAR_S + "," + z_n.CHECK2_TYPE1_DECIMAL_S + "," + z_n.CHECK2_TYPE1_DATETIME_S + "," + z_n.CHECK2_TYPE1_FLOAT_S; step_i = STEP_TEXT_c; break;
                    case "_CHECK2_TYPE1_CHAR": value_s = z_n.CHECK2_TYPE1_CHAR_S; step_i = STEP_TEXT_c; break;
                    case "_CHECK2_TYPE1_NCHAR": value_s = z_n.CHECK2_TYPE1_NCHAR_S; step_i = STEP_TEXT_c; break;
                    case "_CHECK2_TYPE1_DECIMAL": value_s = z_n.CHECK2_TYPE1_DECIMAL_S; step_i = STEP_TEXT_c; break;
                    case "_CHECK2_TYPE1_FLOAT": value_s = z_n.CHECK2_TYPE1_FLOAT_S; step_i = STEP_TEXT_c; break;
                    case "_CHECK2_TYPE1_DATETIME": value_s = z_n.CHECK2_TYPE1_DATETIME_S; step_i = STEP_TEXT_c; break;
                    case "_CHECK2_TYPE1_INT": value_s = z_n.CHECK2_TYPE1_INT_S; step_i = STEP_TEXT_c; break;
                    case "_CHECK2_TYPE2_CHAR": value_s = z_n.CHECK2_TYPE2_CHAR_S; step_i = STEP_TEXT_c; break;
                    case "_CHECK2_TYPE2_NCHAR": value_s = z_n.CHECK2_TYPE2_NCHAR_S; step_i = STEP_TEXT_c; break;
                    case "_CHECK2_TYPE2_DECIMAL": value_s = z_n.CHECK2_TYPE2_DECIMAL_S; step_i = STEP_TEXT_c; break;
                    case "_(C":
                    case "_C(":
                    case "_CL": value_s = z_mt_n.db_n.cl_s; step_i = STEP_TEXT_c; break;
                    case "_CODE": value_s = code_s; step_i = STEP_TEXT_c; break;
                    case "_CODE39": value_s = code39_s; step_i = STEP_TEXT_c; break;
                    case "_COMPUTER": value_s = z_n.replace_s(z_n.upper_s(z_n.machine_name_s()), '-', '_'); step_i = STEP_TEXT_c; break;
                    case "_COMPUTER_NAME": value_s = z_n.upper_s(z_n.machine_name_s()); step_i = STEP_TEXT_c; break;
                    // Reads the first entry of z_n.common_a and also takes its type from the first
                    // character of type1_s. That type is kept because the TEXT step does not
                    // change type_c_ni.
                    case "_COUNTER":
                        value_s = ((ii_data_l)z_n.get_n(z_n.common_a, 0)).data_s;
                        type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(z_n.common_a, 0)).type1_s, 0);
                        step_i = STEP_TEXT_c; break;
                    case "_)C":
                    case "_C)":
                    case "_CR": value_s = z_mt_n.db_n.cr_s; step_i = STEP_TEXT_c; break;
                    case "_CURSOR_BEGIN": value_s = z_mt_n.db_n.cursor_begin9_s; step_i = STEP_TEXT_c; break;
                    case "_CURSOR_CURSOR": value_s = z_mt_n.db_n.cursor_cursor_s; step_i = STEP_TEXT_c; break;
                    case "_CURSOR_END": value_s = z_mt_n.db_n.cursor_end0_s; step_i = STEP_TEXT_c; break;
                    case "_CURSOR_FETCH": value_s = z_mt_n.db_n.cursor_fetch_s; step_i = STEP_TEXT_c; break;
                    case "_CURSOR_LOOP": value_s = z_mt_n.db_n.cursor_loop_s; step_i = STEP_TEXT_c; break;
                    case "_CURSOR_START": value_s = z_mt_n.db_n.cursor_start_s; step_i = STEP_TEXT_c; break;
                    case "_CURSOR_STOP": value_s = z_mt_n.db_n.cursor_stop_s; step_i = STEP_TEXT_c; break;
                    case "_DATE": value_s = date_s; step_i = STEP_TEXT_c; break;
                    case "_DATE_GOOD": value_s = date_good_s; step_i = STEP_TEXT_c; break;
                    case "_DATETIME": value_s = date_time_s; step_i = STEP_TEXT_c; break;
                    case "_DATETIME_GOOD": value_s = date_time_good_s; step_i = STEP_TEXT_c; break;
                    case "_DIGIT11": value_s = digit11_s; step_i = STEP_TEXT_c; break;
                    case "_DB": value_s = "" + z_n.db_c; step_i = STEP_TEXT_c; break;
                    case "_DB_ERROR": value_s = z_n.db_error_s; step_i = STEP_TEXT_c; break;
                    case "_DB_HEADER":
                        // For db_c 'D' only the first letter of real_test_s remains. Otherwise the
                        // result is "I", a separator, system_s and the separator again, then that
                        // letter; the separator is "_" for 'I' and user_sep_s for any other value.
                        // For 'P' the whole result is lowercased.
                        value_s = (z_n.db_c != 'D' ? "I" + (z_n.db_c != 'I' ? z_mt_n.db_n.user_sep_s : "_") + z_n.system_s + (z_n.db_c != 'I' ? z_mt_n.db_n.user_sep_s : "_") : "") + z_n.substring_s(z_n.real_test_s, 0, 1);
                        if (z_n.db_c == 'P')
                        {
                            value_s = z_n.lower_s(value_s);
                        }
                        step_i = STEP_TEXT_c; break;
                    case "_DB_I_ERROR": value_s = z_n.db_i_error_s; step_i = STEP_TEXT_c; break;
                    case "_DB_SOFT": value_s = z_n.db_soft_s; step_i = STEP_TEXT_c; break;
                    case "_DRIVES": value_s = z_n.drives_s(); step_i = STEP_TEXT_c; break;
                    case "_E": value_s = z_mt_n.db_n.e_s; step_i = STEP_TEXT_c; break;
                    case "_EC": value_s = z_mt_n.db_n.ec_s; step_i = STEP_TEXT_c; break;
                    case "_EDIT": value_s = edit_s; step_i = STEP_TEXT_c; break;
                    case "_EDIT_ERROR": value_s = edit_error_s; step_i = STEP_TEXT_c; break;
                    case "_ENVIRONMENT": value_s = environment_s; step_i = STEP_TEXT_c; break;
                    case "_ERROR": value_s = z_n.err_s; step_i = STEP_TEXT_c; break;
                    case "_EXE_NAME": value_s = z_n.exe_name_s; step_i = STEP_TEXT_c; break;
                    case "_EXE_OPTION": value_s = z_n.exe_option_s; step_i = STEP_TEXT_c; break;
                    case "_EXE_PARAM": value_s = z_n.exe_param_s; step_i = STEP_TEXT_c; break;
                    case "_EXE_PATH": value_s = z_n.exe_path_s; step_i = STEP_TEXT_c; break;
                    // The FIND_* and _FOR/_FROM values end at NUMBER, which marks them '+' even
                    // though they are fields or dialect strings.
                    case "_FIND_CHAR": value_s = find_char_s; step_i = STEP_NUMBER_c; break;
                    case "_FIND_CHAR_NOT": value_s = find_char_not_s; step_i = STEP_NUMBER_c; break;
                    case "_FIND_CHAR_LAST": value_s = find_char_last_s; step_i = STEP_NUMBER_c; break;
                    case "_FIND_CHAR_LAST_NOT": value_s = find_char_last_not_s; step_i = STEP_NUMBER_c; break;
                    case "_FIND_COUNT": value_s = find_count_s; step_i = STEP_NUMBER_c; break;
                    case "_FIND_REPEAT": value_s = find_repeat_s; step_i = STEP_NUMBER_c; break;
                    case "_FIND_STRING": value_s = find_string_s; step_i = STEP_NUMBER_c; break;
                    case "_FIND_STRING_NOT": value_s = find_string_not_s; step_i = STEP_NUMBER_c; break;
                    case "_FIND_STRING_LAST": value_s = find_string_last_s; step_i = STEP_NUMBER_c; break;
                    case "_FIND_STRING_LAST_NOT": value_s = find_string_last_not_s; step_i = STEP_NUMBER_c; break;
                    case "_FOR": value_s = z_mt_n.db_n.for_s; step_i = STEP_NUMBER_c; break;
                    case "_FROM": value_s = z_mt_n.db_n.from_s; step_i = STEP_NUMBER_c; break;
                    case "_PART": value_s = z_n.part_s; step_i = STEP_TEXT_c; break;
                    case "_PI": value_s = "3.14159265358979"; step_i = STEP_NUMBER_c; break;
                    case "_SETUP": value_s = z_n.setup_s; step_i = STEP_TEXT_c; break;
                    case "_SPACE": value_s = space_s; step_i = STEP_TEXT_c; break;
                    case "_SPACE_ERASE": value_s = space_erase_s; step_i = STEP_TEXT_c; break;
                    case "_SQL": value_s = z_n.sql_s; step_i = STEP_TEXT_c; break;
                    case "_SQL_FILE": value_s = z_n.job_s + z_n.hh_s + z_n.mm_s; step_i = STEP_TEXT_c; break;
                    case "_SQL_FILE_COUNT": value_s = "" + file_record_cnt; step_i = STEP_NUMBER_c; break;
                    case "_SQL_FILE_COLUMN": value_s = "" + file_column_cnt; step_i = STEP_NUMBER_c; break;
                    case "_SQL_OLD": value_s = z_n.sql_old_s; step_i = STEP_TEXT_c; break;
                    case "_FRAMEWORK": value_s = "" + z_n.FRAMEWORK_C; step_i = STEP_TEXT_c; break;
                    case "_FROM_WORK":
                        value_s = "";
                        step_i = STEP_NUMBER_c; break;
                    case "_FROM_COUNT": value_s = "" + z_n.count(join_a); step_i = STEP_NUMBER_c; break;
                    case "_FROM_DUAL": value_s = z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1)); step_i = STEP_TEXT_c; break;
                    case "_FULL_SIZE": value_s = full_size_s; step_i = STEP_TEXT_c; break;
                    case "_FUNC_BEGIN": value_s = z_mt_n.db_n.func_begin_s; step_i = STEP_TEXT_c; break;
                    case "_FUNC_END": value_s = z_mt_n.db_n.func_end_s; step_i = STEP_TEXT_c; break;
                    case "_FUNC_RETURNS": value_s = z_mt_n.db_n.func_returns_s; step_i = STEP_TEXT_c; break;
                    case "_HAVING": value_s = having_s; step_i = STEP_TEXT_c; break;
                    case "_HHMM": value_s = z_n.hh_s + z_n.mm_s; step_i = STEP_TEXT_c; break;
                    case "_ICHART":
                    case "_IPRINT": value_s = "mono"; step_i = STEP_TEXT_c; break;
                    case "_ICHART2":
                    case "_IPRINT2":
                        // substring_s(s_buff_s, 1, 6) takes the six-letter word after the
                        // underscore, ICHART or IPRINT, and inserts it into a file name built from
                        // the bin path and FRAMEWORK_C.
                        value_s = "" + z_n.get_bin_path_s() + z_n.substring_s(s_buff_s, 1, 6) + "U" + z_n.FRAMEWORK_C + ".EXE"; step_i = STEP_TEXT_c; break;
                    case "_INP_OUT": value_s = z_n.inp_out_s; step_i = STEP_TEXT_c; break;
                    case "_INSTANCE": value_s = z_n.instance_s; step_i = STEP_TEXT_c; break;
                    case "_I": value_s = z_n.get_bin_path_s(); step_i = STEP_TEXT_c; break;
                    case "_IDB_L": value_s = z_n.lower_s("I_" + z_n.system_s + "_" + z_n.real_test_s); step_i = STEP_TEXT_c; break;
                    case "_IV": value_s = z_n.iv_s; step_i = STEP_TEXT_c; break;
                    case "_JAN": value_s = jan_s; step_i = STEP_TEXT_c; break;
                    case "_JOB": value_s = z_n.job_s; step_i = STEP_TEXT_c; break;
                    case "_JOB_CGI": value_s = z_n.job_cgi_s; step_i = STEP_TEXT_c; break;
                    case "_JOB_NAME": value_s = z_n.job_name_s; step_i = STEP_TEXT_c; break;
                    case "_JOB_PART": value_s = job_part_s; step_i = STEP_TEXT_c; break;
                    case "_JOB_PERMISSION": value_s = job_permission_s; step_i = STEP_TEXT_c; break;
                    case "_SQL_PERMISSION": value_s = sql_permission_s; step_i = STEP_TEXT_c; break;
                    case "_L": value_s = "{"; step_i = STEP_TEXT_c; break;
                    case "_LANG": value_s = z_n.lang_s; step_i = STEP_TEXT_c; break;
                    case "_LANG_SYSTEM": value_s = z_n.lang_system_s; step_i = STEP_TEXT_c; break;
                    case "_LOCK1": value_s = z_mt_n.db_n.lock1_s; step_i = STEP_TEXT_c; break;
                    case "_LOCK2": value_s = z_mt_n.db_n.lock2_s; step_i = STEP_TEXT_c; break;
                    case "_LOGIN_ID": value_s = login_id_s; step_i = STEP_TEXT_c; break;
                    case "_LOGIN_ID_ADMIN": value_s = z_mt_n.db_n.admin_s; step_i = STEP_TEXT_c; break;
                    case "_LOWER": value_s = lower_s; step_i = STEP_TEXT_c; break;
                    case "_M":
                    case "_MM":
                    // All _pmx_s calls pass the token, a real/test word, an inp/out code, a
                    // permission and job_part_s. These three use the current real_test_s and an
                    // empty inp/out code.
                    case "_MX": value_s = _pmx_s(s_buff_s, z_n.real_test_s, "", job_permission_s, job_part_s); step_i = STEP_TEXT_c; break;
                    case "_M_REAL":
                    // substring(3,4) of _M_REAL or _M_TEST is REAL or TEST, so the token chooses
                    // the real/test word itself. The _MM_ forms below take the same four letters
                    // from index 4.
                    case "_M_TEST": value_s = _pmx_s(s_buff_s, z_n.substring_s(s_buff_s, 3, 4), "", job_permission_s, job_part_s); step_i = STEP_TEXT_c; break;
                    case "_MM_REAL":
                    case "_MM_TEST": value_s = _pmx_s(s_buff_s, z_n.substring_s(s_buff_s, 4, 4), "", job_permission_s, job_part_s); step_i = STEP_TEXT_c; break;
                    case "_MENU_KIND": value_s = z_n.menu_kind_s; step_i = STEP_TEXT_c; break;
                    case "_MENU_PERMISSION": value_s = z_n.menu_permission_s; step_i = STEP_TEXT_c; break;
                    case "_MENU_SECURITY": value_s = z_n.menu_security_s; step_i = STEP_TEXT_c; break;
                    case "_N": value_s = z_mt_n.db_n.n_s; step_i = STEP_TEXT_c; break;
                    case "_NEXT": value_s = next_s; step_i = STEP_TEXT_c; break;
                    case "_NEW_LINE": value_s = z_n.new_line_s(); step_i = STEP_TEXT_c; break;
                    case "_NOW_DATE": value_s = z_mt_n.db_n.now_date_s; step_i = STEP_TEXT_c; break;
                    case "_NOW0": value_s = z_mt_n.db_n.now0_s; step_i = STEP_TEXT_c; break;
                    case "_NOW8": value_s = z_mt_n.db_n.now8_s; step_i = STEP_TEXT_c; break;
                    case "_NOW17": value_s = z_mt_n.db_n.now17_s; step_i = STEP_TEXT_c; break;
                    case "_O": value_s = o_o_s; step_i = STEP_TEXT_c; break;
                    case "_O_INSERT":
                    case "_O_INSERT2":
                    case "_O_UPDATE_ADD":
                    case "_O_UPDATE_ADD2":
                    case "_O_UPDATE_CHANGE":
                    case "_O_UPD_CHA":
                    case "_O_UPDATE_CHANGE2":
                    case "_O_UPD_CHA2": value_s = o_insert_update_s(s_buff_s); step_i = STEP_TEXT_c; break;
                    case "_O_DATA": value_s = z_mt_n.db_n.o_data_s; step_i = STEP_TEXT_c; break;
                    case "_O_DATA_SQL": value_s = z_mt_n.db_n.o_data_sql_s; step_i = STEP_TEXT_c; break;
                    case "_O_DEFAULT": value_s = z_mt_n.db_n.o_default_s; step_i = STEP_TEXT_c; break;
                    case "_O_ELSE": value_s = z_mt_n.db_n.o_end_s + "  ELSE BEGIN "; step_i = STEP_TEXT_c; break;
                    case "_O_END": value_s = z_mt_n.db_n.o_end_s; step_i = STEP_TEXT_c; break;
                    case "_O_END_IF": value_s = z_mt_n.db_n.o_end_if_s; step_i = STEP_TEXT_c; break;
                    case "_O_EQUAL": value_s = z_mt_n.db_n.o_equal_s; step_i = STEP_TEXT_c; break;
                    case "_O_FD": value_s = z_mt_n.db_n.o_fd_s; step_i = STEP_TEXT_c; break;
                    case "_O_FROM": value_s = z_mt_n.db_n.o_from_s; step_i = STEP_TEXT_c; break;
                    case "_O_FS": value_s = z_mt_n.db_n.o_fs_s; step_i = STEP_TEXT_c; break;
                    case "_O_IF": value_s = z_mt_n.db_n.o_if_s; step_i = STEP_TEXT_c; break;
                    case "_O_IF_END": value_s = z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s; step_i = STEP_TEXT_c; break;
                    case "_O_IN1": value_s = z_mt_n.db_n.o_in1_s; step_i = STEP_TEXT_c; break;
                    case "_O_IN2": value_s = z_mt_n.db_n.o_in2_s; step_i = STEP_TEXT_c; break;
                    case "_O_INTO": value_s = o_into_s; step_i = STEP_TEXT_c; break;
                    case "_O_NEW": value_s = z_mt_n.db_n.o_new_s; step_i = STEP_TEXT_c; break;
                    case "_O_OLD": value_s = z_mt_n.db_n.o_old_s; step_i = STEP_TEXT_c; break;
                    case "_O_DECLARE": value_s = z_mt_n.db_n.o_declare_s; step_i = STEP_TEXT_c; break;
                    case "_O_SET": value_s = z_mt_n.db_n.o_set_s; step_i = STEP_TEXT_c; break;
                    case "_O_SQL": value_s = o_sql_s; step_i = STEP_TEXT_c; break;
                    case "_O_THEN": value_s = z_mt_n.db_n.o_then_s; step_i = STEP_TEXT_c; break;
                    case "_O_WD": value_s = z_mt_n.db_n.o_wd_s; step_i = STEP_TEXT_c; break;
                    case "_O_WHERE": value_s = o_where_s + " AND Z_CANCEL=' '"; step_i = STEP_TEXT_c; break;
                    case "_O_WHERE2": value_s = o_where_s; step_i = STEP_TEXT_c; break;
                    case "_O_WS": value_s = z_mt_n.db_n.o_ws_s; step_i = STEP_TEXT_c; break;
                    case "_OBJECT_AS": value_s = z_mt_n.db_n.object_as_s; step_i = STEP_TEXT_c; break;
                    case "_OBJECT_BEGIN": value_s = z_mt_n.db_n.object_begin_s; step_i = STEP_TEXT_c; break;
                    case "_OBJECT_END": value_s = z_mt_n.db_n.object_end_s; step_i = STEP_TEXT_c; break;
                    case "_OBJECT_MAIN": value_s = z_mt_n.db_n.object_main_s; step_i = STEP_TEXT_c; break;
                    // order_count is used when nonzero; otherwise the count of data_a minus one.
                    // Entry 0 of data_a is not counted, in line with the numbered families below
                    // that accept only indexes from 1.
                    case "_ORDER_COUNT": value_s = "" + (order_count != 0 ? order_count : z_n.count(data_a) - 1); step_i = STEP_NUMBER_c; break;
                    case "_OS": value_s = "" + z_n.os_c; step_i = STEP_TEXT_c; break;
                    case "_OS_DRIVE": value_s = z_n.os_drive_s; step_i = STEP_TEXT_c; break;
                    case "_OS_VERSION": value_s = z_n.os_ver_s; step_i = STEP_TEXT_c; break;
                    case "_P": value_s = z_n.dir_s; step_i = STEP_TEXT_c; break;
                    // Characters 6 and 7 of pass_date_s, or empty when no date is set.
                    case "_PASS_DAY": value_s = !z_n.equal_b(z_mt_n.pass_date_s, "") ? z_n.substring_s(z_mt_n.pass_date_s, 6, 2) : ""; step_i = STEP_TEXT_c; break;
                    case "_PASSWORD": value_s = z_n.password_s; step_i = STEP_TEXT_c; break;
                    case "_PASSWORD64_CHECK": value_s = z_n.password64_check_s; step_i = STEP_TEXT_c; break;
                    case "_PASSWORD_LINK": value_s = z_n.password_s; step_i = STEP_TEXT_c; break;
                    case "_PAGE_SW": value_s = z_n.page_sw_s; step_i = STEP_TEXT_c; break;
                    case "_PATH": value_s = z_n.get_tmp_path_s(""); step_i = STEP_TEXT_c; break;
                    // The person keywords fail with "not ready" until sw_security_b is set, so
                    // they cannot return values before that switch is on.
                    case "_PERMISSION":
                        if (!sw_security_b)
                        {
                            z_n.err_s = "not ready (" + s_buff_s + ")";
                            return false;
                        }
                        value_s = z_n.person_permission_s;
                        step_i = STEP_TEXT_c; break;
                    case "_PERSON":
                        if (!sw_security_b)
                        {
                            z_n.err_s = "not ready (" + s_buff_s + ")";
                            return false;
                        }
                        value_s = z_n.person_s;
                        step_i = STEP_TEXT_c; break;
                    case "_SECURITY":
                        if (!sw_security_b)
                        {
                            z_n.err_s = "not ready (" + s_buff_s + ")";
                            return false;
                        }
                        value_s = z_n.person_security_s;
                        step_i = STEP_TEXT_c; break;
                    case "_PERSON_NAME":
                        if (!sw_security_b)
                        {
                            z_n.err_s = "not ready (" + s_buff_s + ")";
                            return false;
                        }
                        value_s = z_n.person_name_s;
                        step_i = STEP_TEXT_c; break;
                    case "_PP": value_s = z_n.menu_permission_s + z_n.part_s; step_i = STEP_TEXT_c; break;
                    case "_PP1": value_s = z_n.menu_permission_s; step_i = STEP_TEXT_c; break;
                    case "_PP2": value_s = z_n.part_s; step_i = STEP_TEXT_c; break;
                    case "_PROC": value_s = z_mt_n.db_n.proc_s; step_i = STEP_TEXT_c; break;
                    case "_PROC_L": value_s = z_mt_n.db_n.proc_l_s; step_i = STEP_TEXT_c; break;
                    case "_PROC_R": value_s = z_mt_n.db_n.proc_r_s; step_i = STEP_TEXT_c; break;
                    case "_PROGRAM_COUNT": value_s = "" + sql_record_cnt_ix[3]; step_i = STEP_NUMBER_c; break;
                    case "_PROGRAM_NO": value_s = "" + z_n.count(z_mt_n.program_list_n.a); step_i = STEP_NUMBER_c; break;
                    case "_Q": value_s = "?"; step_i = STEP_TEXT_c; break;
                    case "_R": value_s = "}"; step_i = STEP_TEXT_c; break;
                    case "_RAND()": value_s = z_mt_n.db_n.cast_oracle1_s + z_mt_n.db_n.rand_s + z_mt_n.db_n.cast_oracle2_s; step_i = STEP_TEXT_c; break;
                    case "_RANDOM": value_s = z_mt_n.random_s(random_i); step_i = STEP_NUMBER_c; break;
                    case "_READ1_DATA": value_s = read_nx[0].data_s; step_i = STEP_TEXT_c; break;
                    case "_READ2_DATA": value_s = read_nx[1].data_s; step_i = STEP_TEXT_c; break;
                    case "_REAL_TEST": value_s = z_n.real_test_s; step_i = STEP_TEXT_c; break;
                    case "_REAL_TEST_L": value_s = z_n.lower_s(z_n.real_test_s); step_i = STEP_TEXT_c; break;
                    case "_RECEIVE_LANG": value_s = z_n.receive_lang_s; step_i = STEP_TEXT_c; break;
                    case "_RECEIVE_SYSTEM": value_s = z_n.receive_system_s; step_i = STEP_TEXT_c; break;
                    case "_RECEIVE_JOB": value_s = z_n.receive_job_s; step_i = STEP_TEXT_c; break;
                    case "_RECEIVE_PERSON": value_s = z_n.receive_person_s; step_i = STEP_TEXT_c; break;
                    case "_RECEIVE_COMPUTER_NAME": value_s = z_n.receive_computer_name_s; step_i = STEP_TEXT_c; break;
                    case "_RECEIVE": value_s = z_n.receive_s; step_i = STEP_TEXT_c; break;
                    case "_RECEIVE_SW": value_s = z_n.receive_sw_s; step_i = STEP_TEXT_c; break;
                    case "_REGISTRY": value_s = z_n.registry_s; step_i = STEP_TEXT_c; break;
                    case "_REPEAT": value_s = z_mt_n.db_n.repeat_s; step_i = STEP_TEXT_c; break;
                    case "_S": value_s = "#"; step_i = STEP_TEXT_c; break;
                    case "_PERSON_ADMIN":
                        if (!sw_security_b)
                        {
                            z_n.err_s = "not ready (" + s_buff_s + ")";
                            return false;
                        }
                        // The security level is returned only for PERSON or ADMIN whose menu
                        // permission is ZZZZ or equals the person's permission, or for GUEST; any
                        // other case returns empty. The result is typed as a number.
                        if ((z_n.equal_b(z_n.person_security_s, "PERSON", "ADMIN") && z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s)) || z_n.equal_b(z_n.person_security_s, "GUEST"))
                        {
                            value_s = z_n.person_security_s;
                        }
                        else
                        {
                            value_s = "";
                        }
                        step_i = STEP_NUMBER_c; break;
                    case "_SERVER": value_s = z_n.replace_s(z_n.server_name_s, '-', '_'); step_i = STEP_TEXT_c; break;
                    case "_SERVER_NAME": value_s = z_n.server_name_s; step_i = STEP_TEXT_c; break;
                    case "_SET": value_s = z_n.set_s; step_i = STEP_TEXT_c; break;
                    case "_SET1": value_s = z_mt_n.db_n.set1_s + ""; step_i = STEP_TEXT_c; break;
                    case "_SET2": value_s = z_mt_n.db_n.set2_s + ""; step_i = STEP_TEXT_c; break;
                    case "_SPLIT_COUNT": value_s = "" + z_n.split_count; step_i = STEP_NUMBER_c; break;
                    case "_SPLIT_CHAR_COUNT": value_s = "" + split_char_count; step_i = STEP_NUMBER_c; break;
                    case "_SPLIT_FORM_COUNT": value_s = "" + split_form_count; step_i = STEP_NUMBER_c; break;
                    case "_SQL_1_UPDATE": value_s = "" + z_n.db_record_cnt; step_i = STEP_NUMBER_c; break;
                    case "_SQL_CHAR_SET": value_s = z_mt_n.db_n.sql_char_set_s; step_i = STEP_TEXT_c; break;
                    case "_SQL_COUNT": value_s = "" + sql_record_cnt_ix[0]; step_i = STEP_NUMBER_c; break;
                    case "_SQL_COUNT_123": value_s = "" + z_n.sql_count_123; step_i = STEP_NUMBER_c; break;
                    case "_SQL_COLUMN": value_s = "" + sql_column_cnt_ix[0]; step_i = STEP_NUMBER_c; break;
                    case "_SQL_DATETIME": value_s = z_mt_n.db_n.sql_date_time_s; step_i = STEP_TEXT_c; break;
                    case "_SQL_LENGTH": value_s = z_mt_n.db_n.sql_length_s; step_i = STEP_NUMBER_c; break;
                    case "_SQL_NCHAR": value_s = z_mt_n.db_n.sql_nchar_s; step_i = STEP_TEXT_c; break;
                    case "_SQL_NULL": value_s = z_mt_n.db_n.sql_null_s; step_i = STEP_TEXT_c; break;
                    case "_SQL_NVARCHAR": value_s = z_mt_n.db_n.sql_nvarchar_s; step_i = STEP_TEXT_c; break;
                    case "_SQL_REPEAT_COUNT": value_s = "" + sql_record_cnt_ix[5]; step_i = STEP_NUMBER_c; break;
                    case "_SQL_REPEAT_COLUMN": value_s = "" + sql_column_cnt_ix[5]; step_i = STEP_NUMBER_c; break;
                    case "_SQL_SET_COUNT": value_s = "" + sql_record_cnt_ix[4]; step_i = STEP_NUMBER_c; break;
                    case "_SQL_SET_COLUMN": value_s = "" + sql_column_cnt_ix[4]; step_i = STEP_NUMBER_c; break;
                    case "_SQL_VARCHAR": value_s = z_mt_n.db_n.sql_varchar_s; step_i = STEP_TEXT_c; break;
                    case "_SQL1_COUNT": value_s = "" + sql_record_cnt_ix[1]; step_i = STEP_NUMBER_c; break;
                    case "_SQL1_COLUMN": value_s = "" + sql_column_cnt_ix[1]; step_i = STEP_NUMBER_c; break;
                    case "_SQL2_COUNT": value_s = "" + sql_record_cnt_ix[2]; step_i = STEP_NUMBER_c; break;
                    case "_SQL2_COLUMN": value_s = "" + sql_column_cnt_ix[2]; step_i = STEP_NUMBER_c; break;
                    // Returns the value of entry 0 of data_a, the slot the numbered data forms
                    // never reach.
                    case "_START": value_s = ((ii_data_l)z_n.get_n(data_a, 0)).data_s; step_i = STEP_TEXT_c; break;
                    case "_STRING_0_9": value_s = "0123456789"; step_i = STEP_TEXT_c; break;
                    case "_STRING_A_Z": value_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; step_i = STEP_TEXT_c; break;
                    case "_SUBSTR": value_s = z_mt_n.db_n.substr_s; step_i = STEP_TEXT_c; break;
                    case "_SYSTEM": value_s = z_n.system_s; step_i = STEP_TEXT_c; break;
                    case "_SYSTEM_L": value_s = z_n.lower_s(z_n.system_s); step_i = STEP_TEXT_c; break;
                    case "_SYSTEM_NAME": value_s = z_n.system_name_s; step_i = STEP_TEXT_c; break;
                    case "_T": value_s = table_alias_s; step_i = STEP_TEXT_c; break;
                    case "_TILDE": value_s = "~"; step_i = STEP_TEXT_c; break;
                    case "_TT": value_s = "~~"; step_i = STEP_TEXT_c; break;
                    // An empty table_s is reported as an unknown data name. Otherwise the table
                    // text goes through z_mt_n.edit_b, so it can contain further tokens.
                    case "_TABLE":
                        if (z_n.equal_b(table_s, ""))
                        {
                            return set_data_err_b(s2_si);
                        }
                        z_mt_n.edit_b(data_ni, table_s);
                        value_s = data_ni.s;
                        step_i = STEP_TEXT_c; break;
                    case "_TIMEOUT_CONNECT": value_s = "" + z_n.timeout_connect; step_i = STEP_NUMBER_c; break;
                    case "_TIMEOUT_SQL": value_s = "" + z_n.timeout_sql; step_i = STEP_NUMBER_c; break;
                    case "_TMP": value_s = "" + z_n.get_tmp_path_s(z_n.dir_s); step_i = STEP_TEXT_c; break;
                    case "_TODAY": value_s = z_mt_n.sql_n.sql_date_s(); step_i = STEP_TEXT_c; break;
                    case "_TODAY_CLIENT": value_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 8); step_i = STEP_TEXT_c; break;
                    case "_TODAY_TIME": value_s = z_mt_n.sql_n.sql_time_s(); step_i = STEP_TEXT_c; break;
                    case "_TODAY_TIME_CLIENT": value_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 17); step_i = STEP_TEXT_c; break;
                    case "_TRIM": value_s = z_n.trim_trim_s; step_i = STEP_TEXT_c; break;
                    case "_UPPER": value_s = upper_s; step_i = STEP_TEXT_c; break;
                    case "_URL": value_s = url_s; step_i = STEP_TEXT_c; break;
                    case "_USER": value_s = z_n.user_name_s(); step_i = STEP_TEXT_c; break;
                    case "_USER_DOMAIN": value_s = System.Environment.UserDomainName + ""; step_i = STEP_TEXT_c; break;
                    case "_UTF8_GET": value_s = "" + z_n.to_string_s(z_mt_n.db_n.utf8_get); step_i = STEP_NUMBER_c; break;
                    case "_UTF8_SET": value_s = "" + z_n.to_string_s(z_mt_n.db_n.utf8_set); step_i = STEP_NUMBER_c; break;
                    case "_VARIABLE": value_s = variable_s; step_i = STEP_TEXT_c; break;
                    case "_VERSION1": value_s = "" + ii_version_l.VERSION1; step_i = STEP_NUMBER_c; break;
                    case "_VERSION2": value_s = "" + ii_version_l.VERSION2; step_i = STEP_NUMBER_c; break;
                    case "_W":
                    case "_WW":
                    // The _W family also passes an inp/out code: these three pass the current
                    // z_n.inp_out_s.
                    case "_WX": value_s = _pmx_s(s_buff_s, z_n.real_test_s, z_n.inp_out_s, job_permission_s, job_part_s); step_i = STEP_TEXT_c; break;
                    case "_W_I":
                    case "_W_INP":
                    case "_W_O":
                    case "_W_OUT": value_s = _pmx_s(s_buff_s, z_n.real_test_s, z_n.substring_s(s_buff_s, 3, 1), job_permission_s, job_part_s); step_i = STEP_TEXT_c; break;
                    case "_W_REAL":
                    case "_W_TEST": value_s = _pmx_s(s_buff_s, z_n.substring_s(s_buff_s, 3, 4), z_n.inp_out_s, job_permission_s, job_part_s); step_i = STEP_TEXT_c; break;
                    case "_W_REAL_I":
                    case "_W_REAL_INP":
                    case "_W_REAL_O":
                    case "_W_REAL_OUT":
                    case "_W_TEST_I":
                    case "_W_TEST_INP":
                    case "_W_TEST_O":
                    // For _W_REAL_INP, index 3 holds REAL and index 8 holds I. The _WW_ forms
                    // below shift both by one, to indexes 4 and 9.
                    case "_W_TEST_OUT": value_s = _pmx_s(s_buff_s, z_n.substring_s(s_buff_s, 3, 4), z_n.substring_s(s_buff_s, 8, 1), job_permission_s, job_part_s); step_i = STEP_TEXT_c; break;
                    case "_WW_I":
                    case "_WW_INP":
                    case "_WW_O":
                    case "_WW_OUT": value_s = _pmx_s(s_buff_s, z_n.real_test_s, z_n.substring_s(s_buff_s, 4, 1), job_permission_s, job_part_s); step_i = STEP_TEXT_c; break;
                    case "_WW_REAL":
                    case "_WW_TEST": value_s = _pmx_s(s_buff_s, z_n.substring_s(s_buff_s, 4, 4), z_n.inp_out_s, job_permission_s, job_part_s); step_i = STEP_TEXT_c; break;
                    case "_WW_REAL_I":
                    case "_WW_REAL_INP":
                    case "_WW_REAL_O":
                    case "_WW_REAL_OUT":
                    case "_WW_TEST_I":
                    case "_WW_TEST_INP":
                    case "_WW_TEST_O":
                    case "_WW_TEST_OUT": value_s = _pmx_s(s_buff_s, z_n.substring_s(s_buff_s, 4, 4), z_n.substring_s(s_buff_s, 9, 1), job_permission_s, job_part_s); step_i = STEP_TEXT_c; break;
                    // Returns where_and_s, then sets it to AND. After _WHERE## has set WHERE, the
                    // first use returns WHERE and every later use returns AND.
                    case "_WHERE_AND": value_s = where_and_s; where_and_s = "AND"; step_i = STEP_TEXT_c; break;
                    case "_WINDOW": value_s = z_mt_n.window_s; step_i = STEP_TEXT_c; break;
                    case "_WMI": value_s = wmi_s; step_i = STEP_TEXT_c; break;
                    case "_WORK": value_s = z_mt_n.work_s(); step_i = STEP_TEXT_c; break;
                    case "_WORK_TABLE": value_s = z_mt_n.work_table_s(); step_i = STEP_TEXT_c; break;
                    case "_X": value_s = z_n.x_s; step_i = STEP_TEXT_c; break;
                    case "_YEN": value_s = "\\"; step_i = STEP_TEXT_c; break;
                    case "_Z_ALL_NAME": value_s = z_mt_n.z_all_name_s(""); step_i = STEP_TEXT_c; break;
                    case "_Z_ALL_NAME_VALUE": value_s = z_mt_n.z_all_name_s("'"); step_i = STEP_TEXT_c; break;
                    case "_Z_CREATE": value_s = z_mt_n.z_create_s(); step_i = STEP_TEXT_c; break;
                    case "_Z_INSERT_NAME": value_s = z_mt_n.z_insert_name_s(); step_i = STEP_TEXT_c; break;
                    case "_Z_INSERT_VALUE": value_s = z_mt_n.z_insert_value_s(); step_i = STEP_TEXT_c; break;
                    case "_Z_UPDATE_ADD": value_s = z_mt_n.z_update_s("ADD", "", ""); step_i = STEP_TEXT_c; break;
                    case "_Z_UPDATE_CANCEL": value_s = z_mt_n.z_update_s("CANCEL", "", ""); step_i = STEP_TEXT_c; break;
                    case "_Z_UPDATE_CHANGE": value_s = z_mt_n.z_update_s("CHANGE", "", ""); step_i = STEP_TEXT_c; break;
                    case "_(SUBSTR": value_s = z_mt_n.db_n.substr_s + "("; step_i = STEP_TEXT_c; break;
                    case "_)SUBSTR": value_s = ")"; step_i = STEP_TEXT_c; break;
                }
                // Keyword results leave here. Only unmatched underscore tokens go on to the
                // function and data-name checks.
                if (STEP_POSITION_c < step_i)
                {
                    break;
                }

                string k1_s = "";
                string k2_s = "";
                int find_hit_i = -1;
                int find_sw_i = 1;
                // Looks for '(' from index 2 on. A token written "_(NAME" or "_)NAME" without a
                // '(' is treated as a request for just the opening or closing half of a mapped
                // function.
                int find_kakko_i = z_n.index(s_buff_s, '(', 2);
                if (find_kakko_i == -1)
                {
                    if (z_n.starts_with_b(s_buff_s, "_(") || z_n.starts_with_b(s_buff_s, "_)"))
                    {
                        find_sw_i = 2;
                        find_kakko_i = z_n.length(s_buff_s);
                    }
                }
                if (find_kakko_i != -1)
                {
                    // The function name is the text between the prefix and '('. For "_SUM(X)" that
                    // is SUM. For "_(SUM" find_sw_i is 2 and the name runs to the end of the
                    // token. The name is looked up in the dialect table k_a.
                    find_hit_i = z_n.index(z_mt_n.db_n.k_a, z_n.substring_s(s_buff_s, find_sw_i, find_kakko_i - find_sw_i));
                }
                if (find_hit_i != -1)
                {
                    k1_s = (string)z_n.get_n(z_mt_n.db_n.s1_a, find_hit_i);
                    k2_s = (string)z_n.get_n(z_mt_n.db_n.s2_a, find_hit_i);
                    // If the dialect gives no text at all, the keyword itself is used. If it gives
                    // no closing text, "(" and ")" are added, so "SUM" becomes SUM( … ).
                    if (z_n.equal_b(k1_s + k2_s, ""))
                    {
                        k1_s = (string)z_n.get_n(z_mt_n.db_n.k_a, find_hit_i);
                    }
                    if (z_n.equal_b(k2_s, ""))
                    {
                        k1_s += "(";
                        k2_s = ")";
                    }
                    // Entries flagged 1 in oracle_a are wrapped in the dialect's cast prefix and
                    // suffix.
                    if ((int)z_n.get_n(z_mt_n.db_n.oracle_a, find_hit_i) == 1)
                    {
                        k1_s = z_mt_n.db_n.cast_oracle1_s + k1_s;
                        k2_s = k2_s + z_mt_n.db_n.cast_oracle2_s;
                    }

                    // For "_(NAME" only the opening text is returned and for "_)NAME" only the
                    // closing text; they are used to place a mapped function around text written
                    // between them.
                    if (find_sw_i == 2)
                    {
                        if (z_n.starts_with_b(s_buff_s, "_("))
                        {
                            value_s = k1_s;
                        }
                        else
                        {
                            value_s = k2_s;
                        }
                        step_i = STEP_TEXT_c;
                    }
                }

                // Function-call forms must end with ')'. funcdata_i is set to the length of
                // "_NAME(", so it marks where the parameters start and also tells several
                // functions apart later. funcparam_max_i is the minimum parameter count, or a
                // negative code for the rewriting functions.
                if (STEP_POSITION_c >= step_i && z_n.ends_with_b(s_buff_s, ")"))
                {
                    int funcdata_i = 0;
                    int funcparam_i = 0;
                    int funcparam_max_i = 1;
                    int funcsw_i = 0;
                    int funcretend_i = 0;

                    // KIGO1型
                    if (find_hit_i != -1)
                    {
                        // A dialect function takes its parameters from just after '(' and its
                        // minimum count from cnt_a.
                        funcdata_i = find_kakko_i + 1;
                        funcparam_max_i = (int)z_n.get_n(z_mt_n.db_n.cnt_a, find_hit_i);
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_CONCAT("))
                    {
                        funcdata_i = 8;
                        funcparam_max_i = 2;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_CONTINUE("))
                    {
                        // funcparam_i -1 marks _CONTINUE, whose text is stored and not emitted; 1
                        // marks the date variants that call func_date_s with mode 1.
                        funcdata_i = 10;
                        funcparam_i = -1;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_DATE("))
                    {
                        funcdata_i = 6;
                        funcparam_i = 1;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_DAY_CHAR("))
                    {
                        funcdata_i = 10;
                        funcparam_max_i = 2;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_DAY_DATE("))
                    {
                        funcdata_i = 10;
                        funcparam_max_i = 2;
                        funcparam_i = 1;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_DIV("))
                    {
                        funcdata_i = 5;
                        funcparam_max_i = 2;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_FIND("))
                    {
                        funcdata_i = 6;
                        funcparam_max_i = 2;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_FUNC("))
                    {
                        funcdata_i = 6;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_INPUT("))
                    {
                        funcdata_i = 7;
                        funcparam_max_i = 3;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_L("))
                    {
                        funcdata_i = 3;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_MOD("))
                    {
                        funcdata_i = 5;
                        funcparam_max_i = 2;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_O_IF("))
                    {
                        funcdata_i = 6;
                        funcparam_max_i = -1;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_O_INSERT("))
                    {
                        funcdata_i = 10;
                        funcparam_max_i = 1;
                        funcretend_i = 1;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_O_INSERT2("))
                    {
                        funcdata_i = 11;
                        funcparam_max_i = 1;
                        funcretend_i = 1;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_O_INTO("))
                    {
                        funcdata_i = 8;
                        funcparam_max_i = 2;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_O_SET("))
                    {
                        funcdata_i = 7;
                        funcparam_max_i = -2;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_O_SQL("))
                    {
                        funcdata_i = 7;
                        funcparam_max_i = -5;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_O_UPDATE_ADD("))
                    {
                        funcdata_i = 14;
                        funcparam_max_i = 1;
                        funcretend_i = 1;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_O_UPDATE_ADD2("))
                    {
                        funcdata_i = 15;
                        funcparam_max_i = 1;
                        funcretend_i = 1;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_O_UPDATE_CHANGE("))
                    {
                        funcdata_i = 17;
                        funcparam_max_i = 1;
                        funcretend_i = 1;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_O_UPD_CHA("))
                    {
                        funcdata_i = 11;
                        funcparam_max_i = 1;
                        funcretend_i = 1;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_O_UPDATE_CHANGE2("))
                    {
                        funcdata_i = 18;
                        funcparam_max_i = 1;
                        funcretend_i = 1;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_O_UPD_CHA2("))
                    {
                        funcdata_i = 12;
                        funcparam_max_i = 1;
                        funcretend_i = 1;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_P("))
                    {
                        funcdata_i = 3;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_R("))
                    {
                        funcdata_i = 3;
                        funcparam_max_i = 3;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_REPEAT("))
                    {
                        funcdata_i = 8;
                        funcparam_max_i = 2;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_ROUNDUP("))
                    {
                        funcdata_i = 9;
                        funcparam_max_i = 2;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_SUBSTR("))
                    {
                        funcdata_i = 8;
                        funcparam_max_i = 3;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_WEEK_CHAR("))
                    {
                        funcdata_i = 11;
                    }
                    else if (z_n.starts_with_b(s_buff_s, "_WEEK_DATE("))
                    {
                        funcdata_i = 11;
                        funcparam_i = 1;
                    }
                    // KIGO2型
                    else
                    {
                        funcdata_i = z_n.index(s_buff_s, '(') + 1;
                        funcsw_i = 1;
                    }

                    // The parameter text runs from funcdata_i up to, but not including, the final
                    // ')'. For _L(ABC), with length 7 and funcdata_i 3, this is ABC.
                    string param_s = z_n.substring_s(s_buff_s, funcdata_i, z_n.length(s_buff_s) - funcdata_i - 1);
                    // _L lowercases the parameter and _P keeps only the first letter upper, so
                    // _P(ABC) gives Abc. Neither form resolves data or splits on ';'.
                    if (funcsw_i == 0 && funcdata_i == 3 && z_n.starts_with_b(s_buff_s, "_L("))
                    {
                        value_s = z_n.lower_s(param_s);
                    }
                    else if (funcsw_i == 0 && funcdata_i == 3 && z_n.starts_with_b(s_buff_s, "_P("))
                    {
                        value_s = z_n.upper_s(z_n.substring_s(param_s, 0, 1)) + z_n.lower_s(z_n.substring_s(param_s, 1));
                    }
                    else
                    {
                        // 数据
                        if (z_n.starts_with_b(param_s, "(") && z_n.ends_with_b(param_s, ")") && (z_n.index(param_s, ';') == -1 && z_n.index(param_s, ' ') == -1))
                        {
                            ii_zz_l c_ni = new ii_zz_l();
                            ii_zz_l type2_ni = new ii_zz_l();
                            // A whole parameter written as (NAME), with no ';' or space, is first
                            // resolved as a data token through get_data_b. If that fails, the
                            // function fails with "not found (data name)".
                            if (get_data_b(c_ni, type2_ni, z_n.substring_s(param_s, 1, z_n.length(param_s) - 2)))
                            {
                                param_s = c_ni.s;
                            }
                            else
                            {
                                z_n.err_s = "not found (data name) " + param_s + " (" + s_buff_s + ")";
                                return false;
                            }
                        }

                        // _CONTINUE adds its text to the continue_s field and emits nothing. The
                        // next function call puts that text in front of its own parameters and
                        // clears the field, so one long argument list can be split across several
                        // tokens.
                        if (funcparam_i == -1)
                        {
                            continue_s += param_s;
                            value_s = "";
                        }
                        else
                        {
                            param_s = continue_s + param_s;
                            continue_s = "";

                            // The negative codes (-1 _O_IF, -2 _O_SET, -5 _O_SQL) do not split on
                            // ';'. They rewrite the text as a whole, replacing C., F. and W.
                            // prefixes with dialect fragments. _O_SQL clears o_sql_s first, and
                            // _O_SET first turns each "(=)" into o_from_s.
                            if (funcparam_max_i < 0)
                            {
                                string modify_s, tail_s = "", ret_s = "", blank_s = " ()+-*/%=<>!,;:";
                                int start_i = 0;
                                if (funcparam_max_i == -5)
                                {
                                    o_sql_s = "";
                                }
                                if (funcparam_max_i == -2)
                                {
                                    param_s = z_n.replace_s(param_s, "(=)", z_mt_n.db_n.o_from_s);
                                }
                                // A prefix counts only when the letter is at the start or follows
                                // one of the characters in blank_s. C. is dropped. F. becomes
                                // o_fs_s for _O_SQL and o_fd_s otherwise, and W. becomes o_ws_s or
                                // o_wd_s in the same way.
                                for (int i = 1; i < z_n.length(param_s); i++)
                                {
                                    if (z_n.get_c(param_s, i) == '.' && z_n.equal_b(z_n.to_upper_c(z_n.get_c(param_s, i - 1)), 'C', 'F', 'W') && (i == 1 || z_n.index(blank_s, z_n.get_c(param_s, i - 2)) != -1))
                                    {
                                        modify_s = "";
                                        if (z_n.to_upper_c(z_n.get_c(param_s, i - 1)) == 'F')
                                        {
                                            modify_s = funcparam_max_i <= -5 ? z_mt_n.db_n.o_fs_s : z_mt_n.db_n.o_fd_s;
                                        }
                                        else if (z_n.to_upper_c(z_n.get_c(param_s, i - 1)) == 'W')
                                        {
                                            modify_s = funcparam_max_i <= -5 ? z_mt_n.db_n.o_ws_s : z_mt_n.db_n.o_wd_s;
                                        }

                                        // Text since the last prefix is copied up to just before
                                        // the prefix letter, then the replacement is added, and
                                        // start_i moves past the '.'.
                                        ret_s += z_n.substring_s(param_s, start_i, i - 1 - start_i) + modify_s;
                                        start_i = i + 1;
                                        // A prefix followed by a name stores that name in tail_s.
                                        // A bare prefix (followed by a delimiter or the end)
                                        // repeats the last stored name. For W.A=F., the result is
                                        // o_wd_s+"A="+o_fd_s+"A".
                                        if (i + 1 == z_n.length(param_s) || z_n.index(blank_s, z_n.get_c(param_s, i + 1)) != -1)
                                        {
                                            ret_s += tail_s;
                                        }
                                        else
                                        {
                                            int blank_to_i = start_i;
                                            for (; blank_to_i < z_n.length(param_s); blank_to_i++)
                                            {
                                                if (z_n.index(blank_s, z_n.get_c(param_s, blank_to_i)) != -1)
                                                {
                                                    break;
                                                }
                                            }
                                            tail_s = z_n.substring_s(param_s, start_i, blank_to_i - start_i);
                                        }
                                    }
                                }
                                ret_s += z_n.substring_s(param_s, start_i);

                                // _O_IF wraps the text as o_if_s … o_then_s BEGIN. _O_SET wraps it
                                // as o_set_s … ;. _O_SQL returns it and also saves it into o_sql_s
                                // with a leading space, which the _O_SQL keyword returns later.
                                if (funcparam_max_i == -1)
                                {
                                    value_s = z_mt_n.db_n.o_if_s + ret_s + z_mt_n.db_n.o_then_s + " BEGIN";
                                }
                                else if (funcparam_max_i == -2)
                                {
                                    value_s = z_mt_n.db_n.o_set_s + ret_s + ";";
                                }
                                else
                                {
                                    value_s = ret_s;
                                    o_sql_s += " " + ret_s;
                                }
                            }
                            else
                            {
                                // 读取分割(;)
                                string[] param_sx = z_n.split_sx(param_s, ';');
                                // The other functions split on ';'. Having fewer parts than
                                // funcparam_max_i is an "under (parameter count)" error; extra
                                // parts are allowed and used by the variadic forms.
                                int cnt_i = z_n.count(param_sx);

                                if (cnt_i < funcparam_max_i)
                                {
                                    z_n.err_s = "under (parameter count) (" + cnt_i + "<" + funcparam_max_i + ")(" + s_buff_s + ")";
                                    return false;
                                }

                                string[] param_ss = new string[cnt_i];

                                for (int i = 0; i < cnt_i; i++)
                                {
                                    // A part in parentheses or double quotes is resolved as a data
                                    // token. Double-quoted parts are then escaped with
                                    // sql_string_s and wrapped in single quotes so they can stand
                                    // as SQL literals.
                                    param_sx[i] = z_n.trim_s(param_sx[i]);
                                    if ((z_n.starts_with_b(param_sx[i], "(") && z_n.ends_with_b(param_sx[i], ")")) || (z_n.starts_with_b(param_sx[i], "\"") && z_n.ends_with_b(param_sx[i], "\"")))
                                    {
                                        ii_zz_l c_ni = new ii_zz_l();
                                        ii_zz_l type2_ni = new ii_zz_l();
                                        if (get_data_b(c_ni, type2_ni, z_n.substring_s(param_sx[i], 1, z_n.length(param_sx[i]) - 2)))
                                        {
                                            param_ss[i] = c_ni.s;
                                        }
                                        else
                                        {
                                            z_n.err_s = "not found (data name) " + param_sx[i] + " (" + s_buff_s + ")";
                                            return false;
                                        }

                                        if (z_n.starts_with_b(param_sx[i], "\"") && z_n.ends_with_b(param_sx[i], "\""))
                                        {
                                            param_ss[i] = "'" + z_mt_n.sql_string_s(param_ss[i]) + "'";
                                        }
                                    }
                                    else
                                    {
                                        param_ss[i] = param_sx[i];
                                    }

                                    // A part beginning with '.' gets table_alias_s in front,
                                    // except inside _R(, whose parts are literal replace text.
                                    if (!z_n.starts_with_b(s_buff_s, "_R(") && z_n.starts_with_b(param_ss[i], "."))
                                    {
                                        param_ss[i] = table_alias_s + param_ss[i];
                                    }
                                }

                                // The _O_INSERT and _O_UPDATE variants store their parts in
                                // o_insert_update_sx and call o_insert_update_s with the name
                                // minus '('. That is the same key the plain keywords pass, so the
                                // call sees the stored list.
                                if (funcretend_i != 0)
                                {
                                    o_insert_update_sx = param_ss;
                                    value_s = o_insert_update_s(z_n.substring_s(s_buff_s, 0, funcdata_i - 1));
                                }
                                else if (funcsw_i == 1)
                                {
                                    // A function that is neither listed nor in the dialect table
                                    // is copied through by name with ';' turned into ','. For
                                    // example, _ABC(X;Y) gives ABC(X,Y).
                                    value_s = z_n.substring_s(s_buff_s, 1, funcdata_i - 1) + param_ss[0];
                                    for (int i = 1; i < z_n.count(param_ss); i++)
                                    {
                                        value_s += "," + param_ss[i];
                                    }
                                    value_s += ")";
                                }
                                // 有自定义函数名
                                else if (find_hit_i != -1)
                                {
                                    // For dialect functions the parts are joined with ',' between
                                    // k1_s and k2_s. _ATAN2 swaps its first two arguments when
                                    // db_c is 'I'.
                                    if (z_n.starts_with_b(s_buff_s, "_ATAN2"))
                                    {
                                        value_s = k1_s + param_ss[z_n.db_c != 'I' ? 0 : 1] + "," + param_ss[z_n.db_c != 'I' ? 1 : 0] + k2_s;
                                    }
                                    else
                                    {
                                        value_s = k1_s + param_ss[0];
                                        for (int i = 1; i < z_n.count(param_ss); i++)
                                        {
                                            value_s += "," + param_ss[i];
                                        }
                                        value_s += k2_s;
                                    }
                                }
                                else if (funcdata_i == 3)
                                {
                                    // funcdata_i 3 can only be _R here, because _L and _P were
                                    // handled earlier. _R(ABC;B;X) replaces B with X and gives
                                    // AXC.
                                    value_s = z_n.replace_s(param_ss[0], param_ss[1], param_ss[2]);
                                }
                                else if (funcdata_i == 5)
                                {
                                    // funcdata_i 5 is shared by _DIV and _MOD, so the prefix
                                    // decides between the two dialect templates.
                                    if (z_n.starts_with_b(s_buff_s, "_DIV("))
                                    {
                                        value_s = z_mt_n.db_n.div1_s + param_ss[0] + "/" + param_ss[1] + z_mt_n.db_n.div2_s;
                                    }
                                    else
                                    {
                                        value_s = z_mt_n.db_n.mod1_s + param_ss[0] + z_mt_n.db_n.mod2_s + param_ss[1] + z_mt_n.db_n.mod3_s;
                                    }
                                }
                                else if (funcdata_i == 6)
                                {
                                    if (funcparam_i == 0)
                                    {
                                        // funcdata_i 6 with funcparam_i 0 is _FUNC or _FIND. _FUNC
                                        // has minimum 1 and builds name(args…), so _FUNC(F;A;B)
                                        // gives F(A,B).
                                        if (funcparam_max_i == 1)
                                        {
                                            value_s = param_ss[0] + "(";
                                            for (int i = 1; i < cnt_i; i++)
                                            {
                                                value_s += (i != 1 ? "," : "") + param_ss[i];
                                            }
                                            value_s += ")";
                                        }
                                        else
                                        {
                                            // _FIND puts its two arguments into the find1/2/3
                                            // template, with their order swapped when db_c is 'D',
                                            // 'M' or 'P'.
                                            value_s = z_mt_n.db_n.find1_s + ((z_n.equal_b(z_n.db_c, 'D', 'M', 'P')) ? param_ss[1] : param_ss[0]) + z_mt_n.db_n.find2_s + (!(z_n.equal_b(z_n.db_c, 'D', 'M', 'P')) ? param_ss[1] : param_ss[0]) + z_mt_n.db_n.find3_s;
                                        }
                                    }
                                    else
                                    {
                                        // _DATE( is the funcparam_i 1 case of funcdata_i 6. It
                                        // converts only the first part and passes mode 0 to
                                        // func_date_s.
                                        value_s = func_date_s(param_ss[0], 0);
                                    }
                                }
                                else if (funcdata_i == 7)
                                {
                                    // _INPUT(NAME;SIZE;LABEL) emits LABEL, then an HTML text input
                                    // whose name is NAME lowercased, whose value is the '#NAME'
                                    // data read through get_data_s, and whose size and maxlength
                                    // are both SIZE.
                                    value_s = param_ss[2] + " <input type=\"text\" name=\"" + z_n.lower_s(param_ss[0]) + "\" value=\"" + get_data_s("#" + param_ss[0]) + "\" size=\"" + param_ss[1] + "\" maxlength=\"" + param_ss[1] + "\">";
                                }
                                else if (funcdata_i == 8)
                                {
                                    if (z_n.starts_with_b(s_buff_s, "_REPEAT("))
                                    {
                                        // Outside 'O' this gives REPEAT(X,N), or REPLICATE(X,N)
                                        // when db_c is 'M'. For 'O' it builds
                                        // RPAD(X,LENGTH(X)*N,X), which pads X to N times its
                                        // length.
                                        value_s = (z_n.db_c != 'O' ? (z_n.db_c != 'M' ? "REPEAT" : "REPLICATE") + "(" : "RPAD(" + param_ss[0] + ",LENGTH(" + param_ss[0] + ")*" + param_ss[1] + ",") + param_ss[0] + (z_n.db_c != 'O' ? "," + param_ss[1] : "") + ")";
                                    }
                                    else if (funcparam_max_i == 3)
                                    {
                                        // _SUBSTR uses the dialect's substr name with its from and
                                        // for separators, such as SUBSTR(X FROM 2 FOR 3) when the
                                        // dialect gives those words.
                                        value_s = z_mt_n.db_n.substr_s + "(" + param_ss[0] + z_mt_n.db_n.from_s + param_ss[1] + z_mt_n.db_n.for_s + param_ss[2] + ")";
                                    }
                                    // CONCAT
                                    else if (z_n.starts_with_b(s_buff_s, "_CONCAT("))
                                    {
                                        // _CONCAT joins any number of parts between cl_s and cr_s,
                                        // with c_s between each pair.
                                        value_s = z_mt_n.db_n.cl_s + param_ss[0];
                                        for (int i = 1; i < cnt_i; i++)
                                        {
                                            value_s += z_mt_n.db_n.c_s + param_ss[i];
                                        }
                                        value_s += z_mt_n.db_n.cr_s;
                                    }
                                    else
                                    {
                                        // _O_INTO reads the parts as pairs (name;value). A W. or
                                        // F. on the name is removed and chooses o_ws_s or o_fs_s
                                        // as the prefix, with o_ws_s as the default. When a value
                                        // is empty or missing, the name is used in its place.
                                        o_into_s = "";
                                        value_s = "";

                                        for (int i = 0; i < cnt_i; i += 2)
                                        {
                                            string prefix_s = z_mt_n.db_n.o_ws_s;
                                            if (z_n.starts_with_b(z_n.upper_s(param_ss[i]), "W."))
                                            {
                                                param_ss[i] = z_n.substring_s(param_ss[i], 2);
                                            }
                                            else if (z_n.starts_with_b(z_n.upper_s(param_ss[i]), "F."))
                                            {
                                                param_ss[i] = z_n.substring_s(param_ss[i], 2);
                                                prefix_s = z_mt_n.db_n.o_fs_s;
                                            }
                                            // For 'M' each item is written as prefix+name=value.
                                            // For other dialects only the values are listed and
                                            // the prefixed names are collected into o_into_s as
                                            // "INTO …".
                                            value_s += (!z_n.equal_b(value_s, "") ? "," : "") + (z_n.db_c != 'M' ? "" : prefix_s + param_ss[i] + "=") + ((i + 1 < cnt_i && !z_n.equal_b(param_ss[i + 1], "")) ? param_ss[i + 1] : param_ss[i]);
                                            if (z_n.db_c != 'M')
                                            {
                                                o_into_s += (!z_n.equal_b(o_into_s, "") ? "," : "INTO ") + prefix_s + param_ss[i];
                                            }
                                        }
                                        // Outside 'D' and 'M' the INTO list is added right after
                                        // the values. For 'D' it stays in o_into_s for a later
                                        // _O_INTO keyword; for 'M' it is empty.
                                        if (z_n.db_c != 'D' && z_n.db_c != 'M')
                                        {
                                            value_s += " " + o_into_s;
                                            o_into_s = "";
                                        }
                                    }
                                }
                                else if (funcdata_i == 9)
                                {
                                    // _ROUNDUP(X;N) rounds up to N decimals and uses the other
                                    // form when N is negative. For X = 12.34 and N = 1 it gives
                                    // CEIL(123.4)/10 = 12.4; for N = -1 it gives CEIL(1.234)*10 =
                                    // 20.
                                    value_s = "CASE WHEN " + param_ss[1] + "<0 THEN " + z_mt_n.db_n.ceil_s + "((" + param_ss[0] + ")/POWER(10,0-(" + param_ss[1] + ")))*POWER(10,0-(" + param_ss[1] + ")) ELSE " + z_mt_n.db_n.ceil_s + "((" + param_ss[0] + ")*POWER(10," + param_ss[1] + "))/POWER(10," + param_ss[1] + ") END";
                                }
                                else if (funcdata_i == 10)
                                {
                                    // _DAY_CHAR and _DAY_DATE fill the day1/2/3 template with the
                                    // second part and the converted date. The order of the two is
                                    // swapped for 'D' and 'M'.
                                    value_s = z_mt_n.db_n.day1_s + ((z_n.equal_b(z_n.db_c, 'D', 'M')) ? param_ss[1] : func_date_s(param_ss[0], funcparam_i)) + z_mt_n.db_n.day2_s + (!(z_n.equal_b(z_n.db_c, 'D', 'M')) ? param_ss[1] : func_date_s(param_ss[0], funcparam_i)) + z_mt_n.db_n.day3_s;
                                }
                                else
                                // WEEK
                                {
                                    // funcdata_i 11 that was not an _O_ variant is _WEEK_CHAR or
                                    // _WEEK_DATE; funcparam_i chooses the func_date_s mode.
                                    value_s = z_mt_n.db_n.week1_s + func_date_s(param_ss[0], funcparam_i) + z_mt_n.db_n.week2_s;
                                }
                            }
                        }
                    }
                    // Every function form, _CONTINUE included, ends as TEXT, so c is cleared and
                    // item escapes such as @MARK1 are refused.
                    step_i = STEP_TEXT_c;
                }
                if (STEP_POSITION_c < step_i)
                {
                    break;
                }

                // 左右取得
                i_i = 1;
                if (0 < z_n.index(s_buff_s, '&'))
                {
                    like_length_i = -5;
                    if (i_i >= z_n.length(s_buff_s)) return set_data_err_b(s2_si);

                    if (z_n.equal_b(z_n.get_c(s_buff_s, i_i), 'L', 'I', 'E'))
                    {
                        like_equal_s = "?";
                        like_gt_s = " LIKE ";
                        like_esc_s = "" + z_n.get_c(s_buff_s, i_i);
                    }
                    else if (z_n.get_c(s_buff_s, i_i) == 'N')
                        like_length_i = 0;
                    else if (z_n.get_c(s_buff_s, i_i) == 'V')
                        like_equal_s = "?";
                    else
                        return set_data_err_b(s2_si);

                    if (++i_i >= z_n.length(s_buff_s)) return set_data_err_b(s2_si);

                    // R has the same effect as the N trim but is allowed only when N is not set;
                    // writing both is an error.
                    if (z_n.get_c(s_buff_s, i_i) == 'R')
                    {
                        if (like_length_i == -5)
                        {
                            like_length_i = 0;
                            ++i_i;
                        }
                        else
                            return set_data_err_b(s2_si);
                    }
                    // C sets -9, which leaves out the left side so that only the operator and
                    // right side are emitted.
                    if (z_n.get_c(s_buff_s, i_i) == 'C')
                    {
                        like_length_i = -9;
                        ++i_i;
                    }
                    if (i_i > z_n.length(s_buff_s)) return set_data_err_b(s2_si);

                    // Without LIKE, the operator letters are E for =, G for > or GE for >=, and L
                    // for <, LE for <= or LG for <>. After them a '&' must follow before the key.
                    if (z_n.equal_b(like_gt_s, ""))
                    {
                        if (z_n.get_c(s_buff_s, i_i) == 'E')
                        {
                            like_gt_s = "=";
                            i_i++;
                        }
                        else if (z_n.get_c(s_buff_s, i_i) == 'G')
                        {
                            like_gt_s = ">";
                            if (++i_i < z_n.length(s_buff_s) && z_n.get_c(s_buff_s, i_i) == 'E')
                            {
                                like_gt2_s = "=";
                                i_i++;
                            }
                        }
                        else if (z_n.get_c(s_buff_s, i_i) == 'L')
                        {
                            like_gt_s = "<";
                            if (++i_i < z_n.length(s_buff_s))
                            {
                                if (z_n.get_c(s_buff_s, i_i) == 'E')
                                {
                                    like_gt2_s = "=";
                                    i_i++;
                                }
                                else if (z_n.get_c(s_buff_s, i_i) == 'G')
                                {
                                    like_gt2_s = ">";
                                    i_i++;
                                }
                            }
                        }
                    }
                    if (i_i >= z_n.length(s_buff_s)) return set_data_err_b(s2_si);
                    if (z_n.get_c(s_buff_s, i_i) != '&') return set_data_err_b(s2_si);
                    ++i_i;
                    string key1_s = z_n.substring_s(s_buff_s, i_i);
                    string key_s = z_n.substring_s(s_buff_s, i_i);
                    // With N or R, like_length_i becomes the index of the last '.'. For T.COL that
                    // is 1, so the left side becomes COL; with no '.' it is -1, so the whole name
                    // is kept.
                    if (like_length_i == 0)
                        like_length_i = z_n.last_index(key1_s, '.');
                    int sw_i = 0;

                    // Value kinds resolve the key first as '$' old data, then in data_a, set_a and
                    // work_a, then as old data. A key found nowhere is reported as an unknown
                    // name. Other kinds treat the key as a column name and pass it through
                    // set_alias_column_name_s.
                    if (z_n.equal_b(like_equal_s, "?"))
                    {
                        if (z_n.starts_with_b(key1_s, "$") && set_old_data_data_b(z_n.substring_s(key1_s, 1)))
                        {
                            sw_i = 1;
                        }
                        if (sw_i == 0)
                        {
                            if (set_data_data_b(key1_s, data_a)) sw_i = 1;
                            else if (set_data_data_b(key1_s, set_a)) sw_i = 1;
                            else if (set_data_data_b(key1_s, work_a)) sw_i = 1;
                            else if (set_old_data_data_b(key1_s)) sw_i = 1;
                            else return set_data_err_b(s2_si);
                        }
                    }
                    else
                    {
                        key_s = z_mt_n.set_alias_column_name_s(key_s);
                    }

                    if (sw_i == 1)
                    {
                        // A found item's value is rendered by sql_data_s with the LIKE escape
                        // character, and its type and c are kept. That is why this form ends at
                        // EDIT and not TEXT.
                        c = set_data_data_n;
                        key_s = set_data_data_s;
                        type_c_ni.c = set_data_type_c;
                        key_s = z_mt_n.sql_data_s(c, like_esc_s);
                    }
                    // Only the plain form (no N, R or C) aliases the left name. N and R use the
                    // raw name cut after its last '.'.
                    if (like_length_i == -5)
                    {
                        key1_s = z_mt_n.set_alias_column_name_s(key1_s);
                    }
                    // The left part starts at like_length_i + 1, and any value below -1 is treated
                    // as 0. For example, _VE&AMOUNT gives the aliased AMOUNT, then =, then the SQL
                    // literal of AMOUNT's value.
                    value_s = (like_length_i == -9 ? "" : z_n.substring_s(key1_s, -1 > like_length_i ? 0 : like_length_i + 1)) + like_gt_s + like_gt2_s + key_s;
                    step_i = STEP_EDIT_c;
                    break;
                }

                // ------------
                // | Data Name |
                // ------------

                // _A_?
                if (z_n.starts_with_b(s_buff_s, "_A_"))
                {
                    // _A_ plus one letter gives the letter's place in the alphabet as a number, so
                    // _A_C gives 3. Any other length or character is an error.
                    value_s = "";
                    if (z_n.length(s_buff_s) == 4 && 'A' <= z_n.get_c(s_buff_s, 3) && 'Z' >= z_n.get_c(s_buff_s, 3))
                    {
                        value_s = z_n.to_string_s(z_n.get_c(s_buff_s, 3) - 'A' + 1);
                        step_i = STEP_NUMBER_c;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // _A?
                else if (z_n.starts_with_b(s_buff_s, "_A") && 2 < z_n.length(s_buff_s))
                {
                    // _A followed by a number from 1 to 26 gives the matching capital letter, so
                    // _A3 gives C. The exact keyword _A and names such as _ARG were already taken
                    // by the switch.
                    value_s = "";
                    i_i = z_n.to_int(z_n.substring_s(s_buff_s, 2), '-', 0, 1);
                    if (z_n.length(s_buff_s) > 2 && z_n.return_b && 0 < i_i && 27 > i_i)
                    {
                        value_s = "" + ((char)('A' + i_i - 1));
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // _NAME???
                else if (z_n.starts_with_b(s_buff_s, "_NAME"))
                {
                    // The ## and $$ forms of the numbered families give fixed text and, where a
                    // family keeps state, reset it. Numbered forms accept only 1 up to one less
                    // than the list's count, so entry 0 is never used.
                    if (z_n.equal_b(s_buff_s, "_NAME##", "_NAME$$"))
                    {
                        value_s = "";
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    i_i = z_n.to_int(z_n.substring_s(s_buff_s, 5), '-', 0, 1);
                    if (z_n.length(s_buff_s) > 5 && z_n.return_b)
                    {
                        if (1 > i_i || z_n.count(data_a) <= i_i)
                        {
                            z_n.err_s = "bad number count[" + i_i + "]";
                            return false;
                        }
                    }
                    else
                    {
                        return set_data_err_b(s2_si);
                    }
                    value_s = ((ii_data_l)z_n.get_n(data_a, i_i)).name_s;
                    step_i = STEP_TEXT_c;
                    break;
                }
                // _SELECT???
                else if (z_n.starts_with_b(s_buff_s, "_SELECT"))
                {
                    if (z_n.equal_b(s_buff_s, "_SELECT##", "_SELECT$$"))
                    {
                        value_s = "SELECT ' '";
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    i_i = z_n.to_int(z_n.substring_s(s_buff_s, 7), '-', 0, 1);
                    if (z_n.length(s_buff_s) > 7 && z_n.return_b)
                    {
                        if (1 > i_i || z_n.count(data_a) <= i_i)
                        {
                            z_n.err_s = "bad number count[" + i_i + "]";
                            return false;
                        }
                    }
                    else
                    {
                        return set_data_err_b(s2_si);
                    }
                    // _SELECT1 starts the list with SELECT plus the edited sql_select_s when that
                    // is set; any other number adds "," and select_s of that item. For example,
                    // _SELECT1 then _SELECT2 give "SELECT a" and ",b".
                    value_s = (!z_n.equal_b(s_buff_s, "_SELECT1") ? "," : "SELECT " + (!z_n.equal_b(sql_select_s, "") ? z_mt_n.edit_s(sql_select_s) + " " : "")) + select_s((ii_data_l)z_n.get_n(data_a, i_i));
                    step_i = STEP_TEXT_c;
                    break;
                }
                // _O_TABLE?
                else if (z_n.starts_with_b(s_buff_s, "_O_TABLE"))
                {
                    // _O_TABLE numbers from 1 into o_table_sx. A number out of range gives the
                    // string "?????" and does not fail.
                    i_i = z_n.to_int(z_n.substring_s(s_buff_s, 8), '-', 0, 1) - 1;
                    if (0 > i_i || z_n.count(o_table_sx) <= i_i)
                    {
                        value_s = "?????";
                    }
                    else
                    {
                        value_s = o_table_sx[i_i];
                    }
                    step_i = STEP_TEXT_c;
                    break;
                }

                ii_zz_l buff_ni = new ii_zz_l();
                // _TEXT?
                if (z_n.starts_with_b(s_buff_s, "_TEXT"))
                {
                    // _TEXT1 to _TEXT6 read text_sx at the same index, without subtracting one,
                    // and run the result through edit_b.
                    value_s = "";
                    i_i = z_n.to_int(z_n.substring_s(s_buff_s, 5), '-', 0, 1);
                    if (z_n.length(s_buff_s) > 5 && z_n.return_b && 0 < i_i && 7 > i_i)
                    {
                        z_mt_n.edit_b(buff_ni, text_sx[i_i]);
                        value_s = buff_ni.s;
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // _EXE_PARAMETER?
                else if (z_n.starts_with_b(s_buff_s, "_EXE_PARAMETER"))
                {
                    value_s = "";
                    // _EXE_PARAMETER numbers from 1 into z_n.parameter_sx. A missing or
                    // out-of-range entry gives empty text, not an error.
                    i_i = z_n.to_int(z_n.substring_s(s_buff_s, 14), '-', 0, 1);
                    if (z_n.return_b && 0 < i_i && z_n.parameter_sx != null && i_i - 1 < z_n.count(z_n.parameter_sx))
                    {
                        value_s = z_n.parameter_sx[i_i - 1];
                    }
                    step_i = STEP_TEXT_c;
                    break;
                }
                // _ORDER_BY
                else if (z_n.starts_with_b(s_buff_s, "_ORDER_BY"))
                {
                    // Tested before _ORDER because it shares that prefix. _ORDER_BY1 gives "ORDER
                    // BY 1", the ##/$$ forms give a blank, and _ORDER_BYn gives ",n".
                    value_s = !z_n.equal_b(s_buff_s, "_ORDER_BY1") ? !z_n.equal_b(s_buff_s, "_ORDER_BY##", "_ORDER_BY$$") ? "," + z_n.substring_s(s_buff_s, 9) : " " : "ORDER BY 1";
                    step_i = STEP_TEXT_c;
                    break;
                }
                // _ORDER???
                else if (z_n.starts_with_b(s_buff_s, "_ORDER"))
                {
                    if (z_n.equal_b(s_buff_s, "_ORDER##", "_ORDER$$"))
                    {
                        value_s = " ";
                        order_by_s = "ORDER BY ";
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    // If the number does not parse, this family does not match and the token falls
                    // through to the later checks.
                    i_i = z_n.to_int(z_n.substring_s(s_buff_s, 6), '-', 0, 1);
                    if (z_n.length(s_buff_s) > 6 && z_n.return_b)
                    {
                        // CUBE无
                        if (z_n.equal_b(cube_rollup_s, ""))
                        {
                            // Without CUBE/ROLLUP, _ORDER1 restarts the clause and each emitted
                            // entry sets order_by_s to ",". For example, _ORDER1 with no mark then
                            // _ORDER2 with mark3 D give "ORDER BY 1" and ",2 DESC".
                            if (i_i == 1)
                            {
                                order_by_s = "ORDER BY ";
                            }
                            desc_s = "";
                            if (z_n.count(data_a) > i_i)
                            {
                                // mark3 C skips the column and leaves order_by_s unchanged, so the
                                // next emitted entry still carries the ORDER BY prefix when it is
                                // the first one.
                                if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i_i)).mark3_s, "C"))
                                {
                                    value_s = "";
                                    step_i = STEP_TEXT_c;
                                    break;
                                }
                                if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i_i)).mark3_s, "D"))
                                {
                                    desc_s = " DESC";
                                }
                            }
                            value_s = order_by_s + z_n.substring_s(s_buff_s, 6) + desc_s;
                            order_by_s = ",";
                        }
                        // CUBE有
                        else
                            value_s = i_i != 1 ? "" : cube_rollup_s;
                        step_i = STEP_TEXT_c;
                        break;
                    }
                }
                // _GROUP???
                else if (z_n.starts_with_b(s_buff_s, "_GROUP"))
                {
                    if (z_n.equal_b(s_buff_s, "_GROUP##", "_GROUP$$"))
                    {
                        value_s = " ";
                        group_by_s = "GROUP BY ";
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    i_i = z_n.to_int(z_n.substring_s(s_buff_s, 6), '-', 0, 1);

                    if (z_n.length(s_buff_s) > 6 && z_n.return_b)
                    {
                        // _GROUP1 resets the clause. When CONTROL_IX has the C_CUBE or C_ROLLUP
                        // flag, it adds the dialect's opening text and stores the closing text in
                        // cube_rollup_s, which _ORDER1 then returns in place of an ORDER BY list.
                        // This requires _GROUP1 to be resolved before _ORDER1.
                        if (i_i == 1)
                        {
                            cube_rollup_s = "";
                            group_by_s = "GROUP BY ";
                            if (CONTROL_IX[C_CUBE] == 1)
                            {
                                group_by_s += !z_n.equal_b(z_mt_n.db_n.cube1_s, "") ? z_mt_n.db_n.cube1_s + "(" : "";
                                cube_rollup_s = !z_n.equal_b(z_mt_n.db_n.cube2_s, "") ? z_mt_n.db_n.cube2_s + " " : ")";
                            }
                            else if (CONTROL_IX[C_ROLLUP] == 1)
                            {
                                group_by_s += !z_n.equal_b(z_mt_n.db_n.rollup1_s, "") ? z_mt_n.db_n.rollup1_s + "(" : "";
                                cube_rollup_s = !z_n.equal_b(z_mt_n.db_n.rollup2_s, "") ? z_mt_n.db_n.rollup2_s + " " : ")";
                            }
                        }
                        // Only items whose mark4_s is G are emitted. Others give empty text and
                        // leave group_by_s as it is, so the next grouped item still gets the GROUP
                        // BY prefix.
                        if (z_n.count(data_a) <= i_i || !z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i_i)).mark4_s, "G"))
                        {
                            value_s = "";
                            step_i = STEP_TEXT_c;
                            break;
                        }
                        value_s = group_by_s + select_s((ii_data_l)z_n.get_n(data_a, i_i));
                        group_by_s = ",";
                        step_i = STEP_TEXT_c;
                        break;
                    }
                }
                // _SQL_VALUE_?
                else if (z_n.starts_with_b(s_buff_s, "_SQL_VALUE_"))
                {
                    // _SQL_VALUE_n is numbered from 1. n < 1 is an error, and n beyond the stored
                    // results gives empty text.
                    i_i = z_n.to_int(z_n.substring_s(s_buff_s, 11), '-', 0, 1);
                    if (z_n.length(s_buff_s) > 11 && z_n.return_b)
                    {
                        if (1 > i_i)
                        {
                            z_n.err_s = "bad _SQL_VALUE_[" + i_i + "]";
                            return false;
                        }
                    }
                    else
                    {
                        return set_data_err_b(s2_si);
                    }
                    // SQL不足
                    if (z_n.count(sql0_a) < i_i)
                    {
                        value_s = "";
                    }
                    else
                    {
                        value_s = (string)z_n.get_n(sql0_a, --i_i);
                    }
                    // sql0_a is read as rows laid end to end, so the column is 1 + (n-1) mod the
                    // column count. With 3 columns, n = 5 reads sql0_a[4] and takes its type from
                    // data_a[2]. With no column count the index equals count(data_a), which is out
                    // of range, so the type is not set.
                    i_i = 0 != sql_column_cnt_ix[0] ? 1 + i_i % sql_column_cnt_ix[0] : z_n.count(data_a);
                    if (z_n.count(data_a) > i_i)
                        type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(data_a, i_i)).type1_s, 0);
                    step_i = STEP_TEXT_c;
                    break;
                }
                // _MP_?
                else if (z_n.starts_with_b(s_buff_s, "_MP_") || z_n.starts_with_b(s_buff_s, "_MX_") || z_n.starts_with_b(s_buff_s, "_WP_") || z_n.starts_with_b(s_buff_s, "_WX_"))
                {
                    // These four prefixes pass parts of the token to _pmx_s, chosen by its length
                    // and by where '_' falls. For length 8, as in _MP_ABCD, characters 4 to 7 are
                    // the permission.
                    if (z_n.length(s_buff_s) == 8)
                    {
                        value_s = _pmx_s(s_buff_s, z_n.real_test_s, z_n.inp_out_s, z_n.substring_s(s_buff_s, 4, 4), job_part_s);
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    // _MP????_MP????
                    else if (z_n.length(s_buff_s) == 13 && z_n.get_c(s_buff_s, 8) == '_')
                    {
                        // Length 13 with '_' at index 8, as in _MP_REAL_ABCD, gives REAL as the
                        // real/test word and ABCD as the permission.
                        value_s = _pmx_s(s_buff_s, z_n.substring_s(s_buff_s, 4, 4), z_n.inp_out_s, z_n.substring_s(s_buff_s, 9, 4), job_part_s);
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    // 错误
                    else if (z_n.get_c(s_buff_s, 2) == 'M')
                    {
                        // The remaining shapes carry an inp/out code, which only the W prefixes
                        // accept; an _M prefix of any other length is an error.
                        return set_data_err_b(s2_si);
                    }
                    // 1
                    else if (z_n.length(s_buff_s) == 10 && z_n.get_c(s_buff_s, 5) == '_')
                    {
                        // _WP_I_ABCD: the one-letter inp/out code is at index 4 and the permission
                        // at index 6.
                        value_s = _pmx_s(s_buff_s, z_n.real_test_s, z_n.substring_s(s_buff_s, 4, 1), z_n.substring_s(s_buff_s, 6, 4), job_part_s);
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    // 2
                    else if (z_n.length(s_buff_s) == 12 && z_n.get_c(s_buff_s, 7) == '_')
                    {
                        // _WP_INP_ABCD: the three-letter code is at index 4 and the permission at
                        // index 8.
                        value_s = _pmx_s(s_buff_s, z_n.real_test_s, z_n.substring_s(s_buff_s, 4, 3), z_n.substring_s(s_buff_s, 8, 4), job_part_s);
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    // 3
                    else if (z_n.length(s_buff_s) == 15 && z_n.get_c(s_buff_s, 8) == '_' && z_n.get_c(s_buff_s, 10) == '_')
                    {
                        // _WP_REAL_I_ABCD: real/test at 4, code at 9, permission at 11.
                        value_s = _pmx_s(s_buff_s, z_n.substring_s(s_buff_s, 4, 4), z_n.substring_s(s_buff_s, 9, 1), z_n.substring_s(s_buff_s, 11, 4), job_part_s);
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    // 4
                    else if (z_n.length(s_buff_s) == 17 && z_n.get_c(s_buff_s, 8) == '_' && z_n.get_c(s_buff_s, 12) == '_')
                    {
                        // _WP_REAL_INP_ABCD: real/test at 4, three-letter code at 9, permission at
                        // 13, for 17 characters in all.
                        value_s = _pmx_s(s_buff_s, z_n.substring_s(s_buff_s, 4, 4), z_n.substring_s(s_buff_s, 9, 3), z_n.substring_s(s_buff_s, 13, 4), job_part_s);
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    // 错误
                    else
                    {
                        return set_data_err_b(s2_si);
                    }
                }
                // _MA_?
                else if (z_n.starts_with_b(s_buff_s, "_MA_"))
                {
                    // Queries the settings table row whose keys are the menu permission plus part
                    // and the text after _MA_, excluding cancelled rows. A nonzero return code or
                    // no rows makes the token fail.
                    int rc_i = z_mt_n.sql_n.sql_dbo_zzzz("SELECT SYSTEM_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_PART2:" + z_mt_n.sql_string_s(z_n.menu_permission_s + z_n.part_s) + "' AND SYSTEM_KEY2='" + z_mt_n.sql_string_s(z_n.substring_s(s_buff_s, 4)) + "' AND Z_CANCEL=' '");
                    if (rc_i != 0 || z_n.count(z_mt_n.sql_n.sql_a) == 0)
                    {
                        z_n.err_s = "(" + s_buff_s + ") not found ZZZZZZ_ETC_TABLE/ZZZZZZ_PART2:" + z_n.menu_permission_s + z_n.part_s + "/" + z_n.substring_s(s_buff_s, 4);
                        return false;
                    }
                    string pat_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 0);
                    // The first four characters of the stored value are the permission passed to
                    // _pmx_s, and characters 4 and 5 are appended to its result.
                    value_s = _pmx_s("_MP", z_n.real_test_s, "", z_n.substring_s(pat_s, 0, 4), job_part_s) + z_n.substring_s(pat_s, 4, 2);
                    step_i = STEP_TEXT_c;
                    break;
                }
                // _UNION_ALL???
                else if (z_n.starts_with_b(s_buff_s, "_UNION_ALL"))
                {
                    // Tested before _UNION because it shares that prefix. The first entry and the
                    // ##/$$ forms emit nothing and every later entry emits the keyword, so the
                    // first branch of a union has no leading UNION.
                    if (z_n.equal_b(s_buff_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$"))
                        value_s = "";
                    else
                        value_s = "UNION ALL";
                    step_i = STEP_TEXT_c;
                    break;
                }
                // _UNION???
                else if (z_n.starts_with_b(s_buff_s, "_UNION"))
                {
                    if (z_n.equal_b(s_buff_s, "_UNION1", "_UNION##", "_UNION$$"))
                        value_s = "";
                    else
                        value_s = "UNION";
                    step_i = STEP_TEXT_c;
                    break;
                }
                // _FROM???
                else if (z_n.starts_with_b(s_buff_s, "_FROM"))
                {
                    if (z_n.equal_b(s_buff_s, "_FROM##", "_FROM$$"))
                    {
                        value_s = " ";
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    i_i = z_n.to_int(z_n.substring_s(s_buff_s, 5), '-', 0, 1);
                    if (z_n.length(s_buff_s) > 5 && z_n.return_b)
                    {
                        // Unlike data_a, join_a is numbered from 1 up to and including its count
                        // and is read at n-1; _FROM0 or a number past the count is an "over"
                        // error.
                        if (1 > i_i || z_n.count(join_a) < i_i)
                        {
                            z_n.err_s = "over (_FROM" + i_i + " > _FROM_COUNT(" + z_n.count(join_a) + "))";
                            return false;
                        }
                        // z_n.x_s, which the _X keyword returns, is set to this join's alias
                        // before the join text goes through edit_b.
                        z_n.x_s = z_mt_n.alias_s((string)z_n.get_n(join_alias_my_a, --i_i));
                        value_s = (string)z_n.get_n(join_a, i_i);
                        z_mt_n.edit_b(buff_ni, value_s);
                        value_s = buff_ni.s;
                        step_i = STEP_TEXT_c;
                        break;
                    }
                }
                // _WHERE???
                else if (z_n.starts_with_b(s_buff_s, "_WHERE"))
                {
                    if (z_n.equal_b(s_buff_s, "_WHERE##", "_WHERE$$"))
                    {
                        value_s = " ";
                        where_and_s = "WHERE";
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    i_i = z_n.to_int(z_n.substring_s(s_buff_s, 6), '-', 0, 1);
                    if (z_n.length(s_buff_s) > 6 && z_n.return_b)
                    {
                        if (1 > i_i || z_n.count(set_a) <= i_i)
                        {
                            z_n.err_s = "over (_WHERE" + i_i + " > _SET_COUNT(" + (z_n.count(set_a) - 1) + "))";
                            return false;
                        }
                        // _WHERE1 resets where_and_s, and empty where_s entries give nothing
                        // without using it up. The first text condition is therefore always joined
                        // with WHERE.
                        if (i_i == 1)
                            where_and_s = "WHERE";
                        if (z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(set_a, i_i)).where_s), ""))
                        {
                            value_s = "";
                            step_i = STEP_TEXT_c;
                            break;
                        }
                        // Gives " WHERE(cond)" for the first condition and " AND  (cond)" after
                        // it, then switches to AND; _WHERE_AND reads the same field.
                        value_s = " " + where_and_s + (!z_n.equal_b(where_and_s, "AND") ? "" : "  ") + "(" + z_n.trim_s(((ii_data_l)z_n.get_n(set_a, i_i)).where_s) + ")";
                        where_and_s = "AND";
                        step_i = STEP_TEXT_c;
                        break;
                    }
                }
                // _LEFT???
                else if (z_n.starts_with_b(s_buff_s, "_LEFT"))
                {
                    if (z_n.equal_b(s_buff_s, "_LEFT##", "_LEFT$$"))
                    {
                        value_s = " ";
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    // _LEFTn emits a join only for items that alias_s reports with function2 set
                    // and no table, column or function1 flags. Their dictionary_check_s must begin
                    // SECTION2, SELECT2 or LISTBOX2; any other item gives empty text.
                    i_i = z_n.to_int(z_n.substring_s(s_buff_s, 5), '-', 0, 1);
                    if (z_n.length(s_buff_s) > 5 && z_n.return_b)
                    {
                        if (1 > i_i || z_n.count(data_a) <= i_i)
                        {
                            z_n.err_s = "over (_LEFT" + i_i + " > _DATA_COUNT(" + (z_n.count(data_a) - 1) + "))";
                            return false;
                        }
                        ii_zz_l table_ni = new ii_zz_l();
                        ii_zz_l column_ni = new ii_zz_l();
                        ii_zz_l function1_ni = new ii_zz_l();
                        ii_zz_l function2_ni = new ii_zz_l();
                        z_n.x_s = z_mt_n.alias_s(table_ni, column_ni, function1_ni, function2_ni, (ii_data_l)z_n.get_n(data_a, i_i));
                        if (function1_ni.i != 0 || function2_ni.i == 0 || column_ni.i != 0 || table_ni.i != 0)
                        {
                            value_s = "";
                            step_i = STEP_TEXT_c;
                            break;
                        }
                        if (!z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, i_i)).dictionary_check_s, "SECTION2") && !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, i_i)).dictionary_check_s, "SELECT2") && !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, i_i)).dictionary_check_s, "LISTBOX2"))
                        {
                            value_s = "";
                            step_i = STEP_TEXT_c;
                            break;
                        }
                        // The ?_X? markers are left in the text that edit_b processes next, after
                        // z_n.x_s has been set from this same item.
                        value_s = "LEFT OUTER JOIN " + ((ii_data_l)z_n.get_n(data_a, i_i)).dictionary_table_s + " ?_X?" + z_n.new_line_s() + " ON  " + z_mt_n.set_alias_s(z_n.trim_s(((ii_data_l)z_n.get_n(data_a, i_i)).name_s)) + "." + z_n.dot_string_s(((ii_data_l)z_n.get_n(data_a, i_i)).name_s) + "=?_X?." + ((ii_data_l)z_n.get_n(data_a, i_i)).dictionary_left_s;
                        z_mt_n.edit_b(buff_ni, value_s);
                        value_s = buff_ni.s;
                        step_i = STEP_TEXT_c;
                        break;
                    }
                }

                // NAME???
                i_i = z_n.to_int(z_n.substring_s(s_buff_s, 1), '-', 0, 1);
                // A bare _n gives the aliased column name of data_a[n]. If the number does not
                // parse, the token drops out of the underscore block.
                if (z_n.length(s_buff_s) > 1 && z_n.return_b)
                {
                    if (1 > i_i || z_n.count(data_a) <= i_i)
                    {
                        z_n.err_s = "bad (data count[" + i_i + "])";
                        return false;
                    }
                    value_s = z_mt_n.set_alias_column_name_s(((ii_data_l)z_n.get_n(data_a, i_i)).name_s);
                    step_i = STEP_TEXT_c;
                    break;
                }
            }

            i_i = 0;
            // Tokens of fewer than two characters skip the prefix checks and go straight to the
            // data_a/set_a/work_a lookup.
            if (z_n.length(s_buff_s) < 2)
            {
                step_i = STEP_FIND_c;
                break;
            }

            int b_i = 0;
            // _一语变换
            if (z_n.starts_with_b(s_buff_s, "^"))
            {
                // ^NAME is rewritten to an '@' link name made of NAME, the first letter of
                // real_test_s, and either job_permission_s or the text after '_'. ^AB_CD uses CD.
                // When '_' is at index 1 or is the last character, or there is none, the whole
                // rest and job_permission_s are used.
                b_i = 1;
                int link_i = z_n.index(s_buff_s, '_');
                if (2 > link_i || link_i + 1 == z_n.length(s_buff_s))
                {
                    s_buff_s = "@ZZZZZZ_LINK_" + z_n.substring_s(s_buff_s, 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + '_' + job_permission_s;
                }
                else
                {
                    s_buff_s = "@ZZZZZZ_LINK_" + z_n.substring_s(s_buff_s, 1, link_i - 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + '_' + z_n.substring_s(s_buff_s, link_i + 1);
                }
            }
            // @__
            if (z_n.starts_with_b(s_buff_s, "@"))
            {
                // '@' names are refused when program_c is 'F'. Otherwise they are looked up in
                // z_n.fix_a without the '@'; find_name_i carries the starting index in and the
                // found index out.
                if (z_mt_n.program_c == 'F')
                {
                    z_n.err_s = "bad (data name file-job @..) (" + s2_si + ")";
                    return false;
                }

                find_name_i = i_i;
                bool found_b = find_name_b(z_n.substring_s(s_buff_s, 1), z_n.fix_a);
                i_i = find_name_i;
                c = find_name_data_n;
                if (found_b)
                {
                    // Names that came from '^' return "I_" + system_s + "_" + the found data.
                    // Plain '@' names continue as ITEM with c kept.
                    if (b_i == 1)
                    {
                        value_s = "I_" + z_n.system_s + "_" + c.data_s;
                        step_i = STEP_TEXT_c;
                        break;
                    }
                    step_i = STEP_ITEM_c;
                    break;
                }
                // A missing '@' name gives empty text when the CONTROL_IX[C_ERROR] flag is set and
                // is an error otherwise.
                if (CONTROL_IX[C_ERROR] != 0)
                {
                    value_s = "";
                    step_i = STEP_TEXT_c;
                    break;
                }
                return set_data_err_b(s2_si);
            }

            // &__
            if (z_n.starts_with_b(s_buff_s, "&"))
            {
                find_name_i = i_i;
                // '&' names are looked up in table_a, and "&." expands to the table alias, so
                // &.COL becomes &T.COL when table_alias_s is T.
                bool found_b = find_name_b(!z_n.starts_with_b(s_buff_s, "&.") ? s_buff_s : "&" + table_alias_s + z_n.substring_s(s_buff_s, 1), table_a);
                i_i = find_name_i;
                c = find_name_data_n;
                if (found_b)
                {
                    step_i = STEP_ITEM_c;
                    break;
                }
                return set_data_err_b(s2_si);
            }
            // $__
            else if (z_n.starts_with_b(s_buff_s, "$"))
            {
                if (z_mt_n.program_c == 'T')
                {
                    z_n.err_s = "bad (data name time-job $..) (" + s2_si + ")";
                    return false;
                }

                // '$' names are refused when program_c is 'T'. They are read first through
                // set_old_data_data_b, which also fills value and type.
                bool old_found_b = set_old_data_data_b(z_n.substring_s(s_buff_s, 1));
                value_s = set_data_data_s;
                type_c_ni.c = set_data_type_c;
                if (old_found_b)
                {
                    step_i = STEP_TEXT_c;
                    break;
                }
                // The three SQL-result names that are not found as old data fall back to defaults,
                // "0" as a number or empty text, then search the program list.
                if (z_n.equal_b(s_buff_s, "$_SQL_COUNT", "$_SQL_COLUMN") || z_n.starts_with_b(s_buff_s, "$_SQL_VALUE_"))
                {
                    if (z_n.equal_b(s_buff_s, "$_SQL_COUNT", "$_SQL_COLUMN"))
                    {
                        value_s = "0";
                        step_i = STEP_NUMBER_c;
                    }
                    else
                    {
                        value_s = "";
                        step_i = STEP_TEXT_c;
                    }

                    // The search starts at the second-to-last entry and goes backwards, skipping
                    // programs named NOT; the first entry it reaches supplies the value.
                    for (int i = z_n.count(z_mt_n.program_list_n.a) - 2; 0 <= i; i--)
                    {
                        if (z_n.equal_b(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).program_s, "NOT"))
                        {
                            continue;
                        }
                        // $_SQL_VALUE_?
                        if (z_n.starts_with_b(s_buff_s, "$_SQL_VALUE_"))
                        {
                            i_i = z_n.to_int(z_n.substring_s(s_buff_s, 12), '-', 0, 1);
                            if (z_n.length(s_buff_s) > 12 && z_n.return_b)
                            {
                                if (1 > i_i)
                                {
                                    return set_data_err_b(s2_si);
                                }
                            }
                            else
                            {
                                return set_data_err_b(s2_si);
                            }

                            // The result row is read from that program's sql0_a at n-1, and the
                            // type from that program's data_a, using the same column formula as
                            // _SQL_VALUE_.
                            if (z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).sql0_a) >= i_i)
                            {
                                value_s = (string)z_n.get_n(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).sql0_a, --i_i);
                            }
                            i_i = 0 != ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).sql_column_cnt_ix[0] ? 1 + i_i % ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).sql_column_cnt_ix[0] : z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).data_a);
                            if (z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).data_a) > i_i)
                            {
                                type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).data_a, i_i)).type1_s, 0);
                            }
                            break;
                        }
                        else if (z_n.equal_b(s_buff_s, "$_SQL_COUNT"))
                        {
                            value_s = "" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).sql_record_cnt_ix[0];
                            step_i = STEP_NUMBER_c;
                            break;
                        }
                        else if (z_n.equal_b(s_buff_s, "$_SQL_COLUMN"))
                        {
                            value_s = "" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, i)).sql_column_cnt_ix[0];
                            step_i = STEP_NUMBER_c;
                            break;
                        }
                    }
                    break;
                }

                return set_data_err_b(s2_si);
            }
            // #
            else if (z_n.starts_with_b(s_buff_s, "#"))
            {
                // '#' names are refused in 'T' programs unless z_n.sw_cgi is nonzero. A missing
                // name is an error only when sw_ii is 1 and gives empty text otherwise.
                if (z_mt_n.program_c == 'T' && z_n.sw_cgi == 0)
                {
                    z_n.err_s = "bad (data name time-job #..) (" + s2_si + ")";
                    return false;
                }
                find_name_i = i_i;
                bool found_b = find_name_b(s_buff_s, z_n.common_a);
                i_i = find_name_i;
                c = find_name_data_n;
                if (found_b)
                {
                    step_i = STEP_ITEM_c;
                    break;
                }
                if (sw_ii == 1)
                {
                    z_n.err_s = "not found (data name) (#" + s2_si + ")";
                    return false;
                }
                value_s = "";
                step_i = STEP_TEXT_c;
                break;
            }
            // !
            else if (z_n.starts_with_b(s_buff_s, "!"))
            {
                if (z_mt_n.program_c == 'T')
                {
                    z_n.err_s = "bad (data name time-job !..) (" + s2_si + ")";
                    return false;
                }
                // '!' names always resolve to empty text. They fail in 'T' programs and while
                // now_kind_s begins with STOP.
                if (z_n.starts_with_b(now_kind_s, "STOP"))
                {
                    z_n.err_s = "bad (data name STOP.. !..) (" + s2_si + ")";
                    return false;
                }
                value_s = "";
                step_i = STEP_TEXT_c;
                break;
            }
            // Tokens that matched nothing leave step_i at 0 or POSITION, so the data lookup below
            // handles them.
            break;
        }

        // Plain names are looked up in data_a, then set_a, then work_a; the first match wins. A
        // name found in none is reported as an unknown data name.
        if (STEP_FIND_c >= step_i)
        {
            // data name
            if (set_data_data_b(s_buff_s, data_a))
            {
                step_i = STEP_FOUND_c;
            }
            else if (set_data_data_b(s_buff_s, set_a))
            {
                step_i = STEP_FOUND_c;
            }
            else if (set_data_data_b(s_buff_s, work_a))
            {
                step_i = STEP_FOUND_c;
            }
            else
            {
                return set_data_err_b(s2_si);
            }
        }

        // A found name copies its value and type from the set_data_data_ fields and keeps the item
        // in c for the item escapes.
        if (STEP_FOUND_c >= step_i)
        {
            c = set_data_data_n;
            value_s = set_data_data_s;
            type_c_ni.c = set_data_type_c;
            step_i = STEP_EDIT_c;
        }

        // ITEM values come from c.data_s. The type is the first character of type1_s, or ' ' when
        // type1_s is empty.
        if (STEP_ITEM_c >= step_i)
        {
            value_s = c.data_s;
            type_c_ni.c = 1 <= z_n.length(c.type1_s) ? z_n.get_c(c.type1_s, 0) : ' ';
            step_i = STEP_EDIT_c;
        }

        // NUMBER only overrides the type. The block below still runs next, because 5 is not above
        // TEXT.
        if (STEP_NUMBER_c >= step_i)
        {
            type_c_ni.c = '+';
        }

        // Clearing c makes item-only escapes fail for keyword, function and number results.
        if (STEP_TEXT_c >= step_i)
        {
            c = null;
        }

        // The slice is taken from the value before any escape, and the escape then works on the
        // sliced text. For NAME@LENGTH[1;3], @LENGTH counts the three sliced characters.
        if (STEP_EDIT_c >= step_i)
        {
            if (x1_ni.i == -1)
            {
                s_ni.s = value_s;
            }
            else
            {
                s_ni.s = z_n.set_unicode_s(value_s, x1_ni.i, x2_ni.i, ss_i);
            }
            if (!z_n.equal_b(esc_s, ""))
            {
                // The escapes listed first work on any value and most of them reset the type: to
                // '+' for counts and codes, to ' ' for text.
                if (z_n.equal_b(esc_s, "@COUNT"))
                {
                    s_ni.s = "" + z_n.unicode_length(s_ni.s);
                    type_c_ni.c = '+';
                }
                else if (z_n.equal_b(esc_s, "@FORM_LENGTH"))
                {
                    s_ni.s = "" + z_n.form_length(s_ni.s);
                    type_c_ni.c = '+';
                }
                else if (z_n.equal_b(esc_s, "@LENGTH"))
                {
                    s_ni.s = "" + z_n.length(s_ni.s);
                    type_c_ni.c = '+';
                }
                else if (z_n.equal_b(esc_s, "@LOWER"))
                {
                    s_ni.s = z_n.lower_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@UPPER"))
                {
                    s_ni.s = z_n.upper_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@ARG"))
                {
                    s_ni.s = z_n.arg_set_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@CODE"))
                {
                    s_ni.s = !z_n.equal_b(s_ni.s, "") ? "" + z_n.kind_code(z_n.get_c(s_ni.s, 0)) : "1";
                    type_c_ni.c = '+';
                }
                else if (z_n.equal_b(esc_s, "@CODE39"))
                {
                    s_ni.s = z_n.code39_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@DATE_GOOD"))
                {
                    s_ni.s = z_n.date_good_s(s_ni.s, 0);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@DATETIME"))
                {
                    s_ni.s = z_n.date_time_edit_s(s_ni.s, 2);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@DATETIME_GOOD"))
                {
                    s_ni.s = z_n.date_time_good_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@DIGIT11"))
                {
                    s_ni.s = z_n.digit11_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@EDIT_ERROR"))
                {
                    z_mt_n.edit_b(s_ni, s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@FULL_SIZE"))
                {
                    s_ni.s = z_n.full_size_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@JAN"))
                {
                    s_ni.s = z_n.jan_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@NEXT"))
                {
                    s_ni.s = z_n.next_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@SPACE"))
                {
                    string space_from_s = s_ni.s;
                    s_ni.s = "";
                    i_i = 0;
                    while (i_i < z_n.length(space_from_s))
                    {
                        // Characters below a space become spaces and the length is kept. The type
                        // is left as it was.
                        s_ni.s += ' ' <= z_n.get_c(space_from_s, i_i) ? z_n.get_c(space_from_s, i_i) : ' ';
                        i_i++;
                    }
                }
                else if (z_n.equal_b(esc_s, "@SPACE_ERASE"))
                {
                    s_ni.s = z_n.replace_s(s_ni.s, " ", "");
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(esc_s, "@TRIM"))
                {
                    s_ni.s = z_n.trim_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else
                {
                    // The escapes after this one read fields of c, so they need a value that came
                    // from a data item. When c is null they fail through set_data_err2_b, as does
                    // any unknown escape.
                    if (c == null) return set_data_err2_b(esc_s);
                    else if (z_n.equal_b(esc_s, "@LENGTH0"))
                    {
                        s_ni.s = "" + c.length0;
                        type_c_ni.c = '+';
                    }
                    else if (z_n.equal_b(esc_s, "@LENGTH1"))
                    {
                        s_ni.s = "" + c.length1;
                        type_c_ni.c = '+';
                    }
                    else if (z_n.equal_b(esc_s, "@LENGTH2"))
                    {
                        s_ni.s = "" + c.length2;
                        type_c_ni.c = '+';
                    }
                    else if (z_n.equal_b(esc_s, "@MARK1"))
                    {
                        s_ni.s = "" + c.mark1_c;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(esc_s, "@MARK2"))
                    {
                        s_ni.s = "" + c.mark2_c;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(esc_s, "@MARK3"))
                    {
                        s_ni.s = c.mark3_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(esc_s, "@MARK4"))
                    {
                        s_ni.s = c.mark4_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(esc_s, "@OLD"))
                    {
                        // @OLD returns the item's saved previous value and ignores any position
                        // slice. Its type comes from type1_s, as in the ITEM step.
                        s_ni.s = c.data_save_s;
                        type_c_ni.c = 1 <= z_n.length(c.type1_s) ? z_n.get_c(c.type1_s, 0) : ' ';
                    }
                    else if (z_n.equal_b(esc_s, "@SELECT"))
                    {
                        s_ni.s = c.select_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(esc_s, "@TITLE"))
                    {
                        s_ni.s = c.title_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(esc_s, "@TYPE1"))
                    {
                        s_ni.s = c.type1_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(esc_s, "@TYPE2"))
                    {
                        s_ni.s = "" + c.type2_c;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(esc_s, "@WHERE"))
                    {
                        s_ni.s = c.where_s;
                        type_c_ni.c = ' ';
                    }
                    else
                    {
                        return set_data_err2_b(esc_s);
                    }
                }
            }
        }

        // Reached by every path that did not return early, including DONE, which writes s_ni.s
        // before the step chain and skips it.
        return true;
    }
}
