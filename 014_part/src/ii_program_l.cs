/*
 * Resolves one data-name token (s1_si followed by s2_si) into a text value in s_ni.s and a
 * one-character type marker in type_c_ni.c. It returns false on failure, with an error message set
 * either here or through set_data_err_b. The token is tried in a fixed order: a quoted literal,
 * then a number or short hex code, then an optional [start;length] slice and an optional @suffix.
 * After that come a large table of underscore keywords, function-like forms that emit SQL
 * fragments, numbered clause builders, and lookups keyed by the leading character (^ @ & $ # !).
 * The stage number to_i records how far resolution got, and a trailing chain of stage checks fills
 * in the value and type, then applies the slice and the suffix. Instance fields such as
 * where_and_s, order_by_s, group_by_s, cube_rollup_s and continue_s keep state between calls, so
 * the order in which a statement's tokens are resolved matters.
 */
using System;
using System.Management;
using System.Windows.Forms;
using System.Runtime.InteropServices;

public partial class ii_program_l
{
    /// <summary>
    /// s_ni and type_c_ni are output holders that are overwritten, not read. s2_si alone is passed
    /// to set_data_err_b and used in several error texts, so messages quote only that part of the
    /// name. sw_ii matters only for '#' names: when it is 1, a missing common entry is an error
    /// rather than an empty value. Argument tokens nested in brackets or quotes are resolved by
    /// further get_data_b calls.
    /// </summary>
    private bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii)
    {
        // The full token is the plain concatenation of the two parts, so a caller can split a name
        // anywhere. For example, s1_si "#" and s2_si "NAME" give "#NAME".
        string name_s = s1_si + s2_si;

        // Both outputs are reset before any branch writes them. An empty name, or a failure before
        // a value is chosen, therefore leaves an empty value and a blank type rather than data
        // from an earlier call.
        s_ni.s = "";
        type_c_ni.c = ' ';

        // c is the field record picked up by a lookup. The closing stages set it to null for
        // keyword results, and the @LENGTH0 to @WHERE suffixes then report an error instead of
        // reading metadata.
        ii_data_l c = new ii_data_l();
        ii_zz_l start_ni = new ii_zz_l();
        ii_zz_l length_ni = new ii_zz_l();
        // -1 in start_ni means no [start;length] slice was given. The output stage tests exactly
        // this value to choose between the raw value and set_unicode_s.
        start_ni.i = -1;
        length_ni.i = -1;
        int f_point_i = 0;
        // The slice mode passed to set_unicode_s. It stays 1 unless the bracket holds a doubled
        // ';' (as in "NAME[2;;3]"), which switches it to 0.
        int unicode_sw_i = 1;
        string value_s = "";
        string suffix_s = "";
        string s_s;
        ii_zz_l pos_ni = new ii_zz_l();
        ii_zz_l word_ni = new ii_zz_l();
        ii_zz_l delim_ni = new ii_zz_l();
        c = new ii_data_l();

        string like_s = " LIKE ";
        string quot1_s = "'";
        string end_s = "";
        string quot2_s = "";
        int like_length_i = -5;
        string data_mark_s = "";
        string like_esc_s = "";
        string op_s = "";
        string op_end_s = "";

        // An empty token resolves to an empty value and counts as success, not as a lookup
        // failure.
        if (z_n.equal_b(name_s, "")) { s_ni.s = ""; return true; }

        // A token wrapped in single quotes is a literal. The quotes are stripped and each doubled
        // quote is collapsed, so 'it''s' yields it's. A lone "'" has length 1 and goes on to the
        // normal lookup.
        if (z_n.length(name_s) > 1 && '\'' == z_n.get_c(name_s, 0) &&
            '\'' == z_n.get_c(name_s, z_n.length(name_s) - 1))
        {
            s_ni.s = z_n.replace_s(z_n.substring_s(name_s, 1, z_n.length(name_s) - 2), "\'\'", "\'");
            return true;
        }

        // All keyword and prefix matching below runs on this trimmed, upper-cased copy. Text taken
        // from s_s, such as function arguments, is therefore upper case as well. name_s keeps its
        // case for the number checks.
        s_s = z_n.trim_s(z_n.upper_s(name_s));

        // These constants are the stage numbers held in to_i. 0 is unresolved and 1 means a slice
        // was parsed; both of these run the main lookup loop. 2 asks for a plain data lookup and 3
        // means set_data_data_b found the name. 4 means find_name_b found it. 5 marks a value
        // typed '+', 6 a value with field metadata dropped, and 7 a value ready for output. 8 is a
        // finished numeric or hex literal that skips every later stage.
        int to1_i = 1;
        int to2_i = 2;
        int to3_i = 3;
        int to4_i = 4;
        int to5_i = 5;
        int to6_i = 6;
        int to7_i = 7;
        int to8_i = 8;
        int to0_i = 0;
        int to_i = to0_i;

        // UNICODE文字
        pos_ni.i = z_n.index(name_s, '[');
        // A slice is recognised only when '[' appears after the first character. A name that
        // begins with '[' is looked up as written.
        if (to0_i < pos_ni.i)
        {
            // This loop is a single-pass block; break is used as an early exit, and the loop never
            // repeats.
            while (true)
            {
                // The text before '[' becomes the name to resolve. pos_ni is then moved past the
                // '[' so word_b reads the start expression.
                s_s = z_n.upper_s(z_n.trim_s(z_n.substring_s(name_s, to0_i, pos_ni.i)));
                pos_ni.i++;
                // When only blanks come before '[', the bracket is not treated as a slice: s_s is
                // rebuilt from the whole name and to_i stays 0.
                if (z_n.equal_b(s_s, ""))
                {
                    s_s = z_n.trim_s(z_n.upper_s(name_s));
                    pos_ni.i = 0;
                    break;
                }
                // The start expression runs up to ';' or ']', and delim_ni records which of the
                // two ended it.
                if (!(z_n.word_b(word_ni, pos_ni, delim_ni, name_s, ";]", 1))) return false;
                // After ';', control characters are skipped. A second ';' right away switches
                // set_unicode_s into mode 0; "NAME[2;;3]" is an example.
                if (';' == delim_ni.c)
                {
                    while (z_n.length(name_s) > pos_ni.i && ' ' > z_n.get_c(name_s, pos_ni.i)) pos_ni.i++;
                    if (z_n.length(name_s) > pos_ni.i && ';' == z_n.get_c(name_s, pos_ni.i))
                    {
                        unicode_sw_i = to0_i;
                        pos_ni.i++;
                    }
                }
                // The start text is evaluated by compute_b rather than parsed as a plain integer.
                // A result of 0 is rejected, which shows that slice positions count from 1.
                if (!(compute_b(start_ni, word_ni.s))) return false;
                if (0 == start_ni.i)
                {
                    z_n.err_s = "bad (position) (" + word_ni.s + ") ";
                    return false;
                }
                // A length is present only when ';' followed the start. Without it, length_ni
                // keeps -1 and "NAME[3]" passes only a start position.
                if (';' == delim_ni.c)
                {
                    if (!(z_n.word_b(word_ni, pos_ni, delim_ni, name_s, "]", 1))) return false;
                    if (!(compute_b(length_ni, word_ni.s))) return false;
                }
                // Stage 1 still runs the name lookup, but the number and hex checks below are
                // skipped because they require to_i 0.
                to_i = to1_i;
                break;
            }
        }

        // The literal checks run on the original-case name_s. Any token that parses as a number is
        // returned unchanged.
        if (to0_i == to_i)
        {
            int data_i = to0_i;

            while (true)
            {
                // The z_n.return_b flag reports whether the parse succeeded. "12.5" is one
                // example: it comes back as "12.5" with type '-'.
                decimal dec_d = z_n.to_decimal_d(name_s, '-', z_n.decimal_d(to0_i), to0_i);
                if (z_n.return_b)
                {
                    s_ni.s = name_s;
                    type_c_ni.c = '-';
                    to_i = to8_i;
                    break;
                }

                // A second parse covers text the decimal conversion rejected but the double
                // conversion accepts. It gives the same '-' result.
                z_n.to_double_o(name_s, to0_i, to0_i);
                if (z_n.return_b)
                {
                    s_ni.s = name_s;
                    type_c_ni.c = '-';
                    to_i = to8_i;
                    break;
                }

                value_s = z_n.upper_s(name_s);
                // Short hex codes of 3 to 6 characters, such as "0X20", become a single character.
                if (z_n.starts_with_b(value_s, "0X")
                     && z_n.length(value_s) >= 3
                     && z_n.length(value_s) <= 6)
                {
                    // Hex digits are accumulated until the first non-hex character. For "0X20",
                    // data_i becomes 2*16+0 = 32, and that character code is returned.
                    for (i = 2; z_n.length(value_s) > i; i++)
                    {
                        if (-1 == z_n.hex(z_n.get_c(value_s, i))) break;
                        data_i = data_i * 16 + z_n.hex(z_n.get_c(value_s, i));
                    }

                    // Stage 8 bypasses every closing stage, so a hex result gets no slice or
                    // suffix and its type stays ' '.
                    s_ni.s = z_n.to_string_s((char)(data_i));
                    to_i = to8_i;
                    break;
                }

                break;
            }
        }

        // The main lookup runs only at stage 0 or 1 and is a single pass. Each branch that
        // resolves the name sets to_i higher and breaks out.
        while (to1_i >= to_i)
        {
            // @???
            if (z_n.length(s_s) > 2 && -1 != (i = z_n.index(s_s, '@', 1)))
            {
                suffix_s = z_n.upper_s(z_n.substring_s(s_s, i));
                s_s = z_n.upper_s(z_n.substring_s(s_s, to0_i, i));
            }

            // Every keyword, function form and numbered builder in this block begins with '_'. If
            // nothing here matches, control falls through to the prefix checks and finally to the
            // plain data lookup.
            if (z_n.starts_with_b(s_s, "_"))
            {
                while (true)
                {
                    // A matched keyword sets to_i to 6 for a plain text result or to 5 for
                    // count-like results, which are typed '+'. If no case matches, to_i stays
                    // below 2 and the function-form parser runs next.
                    switch (s_s)
                    {
                        case "_": value_s = " "; to_i = to6_i; break;
                        case "_A": value_s = "@"; to_i = to6_i; break;
                        // This yields nothing when and_space_s is empty; otherwise it yields "
                        // AND(" + and_space_s + ")", ready to append to an existing condition.
                        case "_AND_SPACE": value_s = (z_n.equal_b(and_space_s, "") ? "" : " AND(" + and_space_s + ")"); to_i = to6_i; break;
                        case "_ARG": value_s = arg_s; to_i = to6_i; break;
                        case "_C": value_s = z_mt_n.db_n.c_s; to_i = to6_i; break;
                        case "_CGI_INFO": value_s = z_n.cgi_info_s; to_i = to6_i; break;
                        case "_CGI_INFO_BEGIN": value_s = z_n.cgi_info_begin_s; to_i = to6_i; break;
                        case "_CGI_INFO_JOB": value_s = z_n.cgi_info_job_s; to_i = to6_i; break;
                        case "_CGI_INFO_END": value_s = z_n.cgi_info_end_s; to_i = to6_i; break;
                        case "_CHECK_TYPE": value_s = z_mt_n.db_n.CHECK_TYPE_S; to_i = to6_i; break;
                        case "_CHECK1_TYPE": value_s = z_mt_n.db_n.CHECK_TYPE_S; to_i = to6_i; break;
                        case "_CHECK2_TYPE1":
                            value_s = z_n.CHECK2_TYPE1_CHAR_S + "," + z_n.CHECK2_TYPE1_NCHAR_S + ","
                                    + z_n.CHECK2_TYPE1_DECIMAL_S + "," + z_n.CHECK2_TYPE1_DATETIME_S + ","
                                    + z_n.CHECK2_TYPE1_FLOAT_S;
                            to_i = to6_i;
                            break;
                        case "_CHECK2_TYPE1_CHAR": value_s = z_n.CHECK2_TYPE1_CHAR_S; to_i = to6_i; break;
                        case "_CHECK2_TYPE1_NCHAR": value_s = z_n.CHECK2_TYPE1_NCHAR_S; to_i = to6_i; break;
                        case "_CHECK2_TYPE1_DECIMAL": value_s = z_n.CHECK2_TYPE1_DECIMAL_S; to_i = to6_i; break;
                        case "_CHECK2_TYPE1_FLOAT": value_s = z_n.CHECK2_TYPE1_FLOAT_S; to_i = to6_i; break;
                        case "_CHECK2_TYPE1_DATETIME": value_s = z_n.CHECK2_TYPE1_DATETIME_S; to_i = to6_i; break;
                        case "_CHECK2_TYPE1_INT": value_s = z_n.CHECK2_TYPE1_INT_S; to_i = to6_i; break;
                        case "_CHECK2_TYPE2_CHAR": value_s = z_n.CHECK2_TYPE2_CHAR_S; to_i = to6_i; break;
                        case "_CHECK2_TYPE2_NCHAR": value_s = z_n.CHECK2_TYPE2_NCHAR_S; to_i = to6_i; break;
                        case "_CHECK2_TYPE2_DECIMAL": value_s = z_n.CHECK2_TYPE2_DECIMAL_S; to_i = to6_i; break;
                        case "_(C":
                        case "_C(":
                        case "_CL": value_s = z_mt_n.db_n.cl_s; to_i = to6_i; break;
                        case "_CODE": value_s = code_s; to_i = to6_i; break;
                        case "_CODE39": value_s = code39_s; to_i = to6_i; break;
                        case "_COMPUTER": value_s = z_n.replace_s(z_n.upper_s(z_n.machine_name_s()), '-', '_'); to_i = to6_i; break;
                        case "_COMPUTER_NAME": value_s = z_n.upper_s(z_n.machine_name_s()); to_i = to6_i; break;
                        case "_COUNTER":
                            // _COUNTER reads the first entry of common_a and also takes that
                            // entry's type from the first character of type1_s.
                            value_s = ((ii_data_l)z_n.get_n(z_n.common_a, to0_i)).data_s;
                            type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(z_n.common_a, to0_i)).type1_s, to0_i);
                            to_i = to6_i;
                            break;
                        case "_)C":
                        case "_C)":
                        case "_CR": value_s = z_mt_n.db_n.cr_s; to_i = to6_i; break;
                        case "_CURSOR_BEGIN": value_s = z_mt_n.db_n.cursor_begin9_s; to_i = to6_i; break;
                        case "_CURSOR_CURSOR": value_s = z_mt_n.db_n.cursor_cursor_s; to_i = to6_i; break;
                        case "_CURSOR_END": value_s = z_mt_n.db_n.cursor_end0_s; to_i = to6_i; break;
                        case "_CURSOR_FETCH": value_s = z_mt_n.db_n.cursor_fetch_s; to_i = to6_i; break;
                        case "_CURSOR_LOOP": value_s = z_mt_n.db_n.cursor_loop_s; to_i = to6_i; break;
                        case "_CURSOR_START": value_s = z_mt_n.db_n.cursor_start_s; to_i = to6_i; break;
                        case "_CURSOR_STOP": value_s = z_mt_n.db_n.cursor_stop_s; to_i = to6_i; break;
                        case "_DATE": value_s = date_s; to_i = to6_i; break;
                        case "_DATE_GOOD": value_s = date_good_s; to_i = to6_i; break;
                        case "_DATETIME": value_s = date_time_s; to_i = to6_i; break;
                        case "_DATETIME_GOOD": value_s = date_time_good_s; to_i = to6_i; break;
                        case "_DIGIT11": value_s = digit11_s; to_i = to6_i; break;
                        case "_DB": value_s = "" + z_n.db_c; to_i = to6_i; break;
                        case "_DB_ERROR": value_s = z_n.db_error_s; to_i = to6_i; break;
                        case "_DB_HEADER":
                            // For db_c 'D' only the first character of real_test_s is returned.
                            // Otherwise the result is "I", a separator, system_s, another
                            // separator, and that character. The separator is "_" for 'I' and
                            // user_sep_s for other engines, and 'P' lowercases the result.
                            value_s = ('D' == z_n.db_c ? "" : "I" + ('I' == z_n.db_c ? "_" : z_mt_n.db_n.user_sep_s)
                                        + z_n.system_s + ('I' == z_n.db_c ? "_" : z_mt_n.db_n.user_sep_s))
                                    + z_n.substring_s(z_n.real_test_s, to0_i, to1_i);
                            if ('P' == z_n.db_c) value_s = z_n.lower_s(value_s);
                            to_i = to6_i;
                            break;
                        case "_DB_I_ERROR": value_s = z_n.db_i_error_s; to_i = to6_i; break;
                        case "_DB_SOFT": value_s = z_n.db_soft_s; to_i = to6_i; break;
                        case "_DRIVES": value_s = z_n.drives_s(); to_i = to6_i; break;
                        case "_E": value_s = z_mt_n.db_n.e_s; to_i = to6_i; break;
                        case "_EC": value_s = z_mt_n.db_n.ec_s; to_i = to6_i; break;
                        case "_EDIT": value_s = edit_s; to_i = to6_i; break;
                        case "_EDIT_ERROR": value_s = edit_error_s; to_i = to6_i; break;
                        case "_ENVIRONMENT": value_s = environment_s; to_i = to6_i; break;
                        case "_ERROR": value_s = z_n.err_s; to_i = to6_i; break;
                        case "_EXE_NAME": value_s = z_n.exe_name_s; to_i = to6_i; break;
                        case "_EXE_OPTION": value_s = z_n.exe_option_s; to_i = to6_i; break;
                        case "_EXE_PARAM": value_s = z_n.exe_param_s; to_i = to6_i; break;
                        case "_EXE_PATH": value_s = z_n.exe_path_s; to_i = to6_i; break;
                        // The _FIND_* values and the other to5 cases are marked '+' by the closing
                        // stage; the to6 cases keep a blank type.
                        case "_FIND_CHAR": value_s = find_char_s; to_i = to5_i; break;
                        case "_FIND_CHAR_NOT": value_s = find_char_not_s; to_i = to5_i; break;
                        case "_FIND_CHAR_LAST": value_s = find_char_last_s; to_i = to5_i; break;
                        case "_FIND_CHAR_LAST_NOT": value_s = find_char_last_not_s; to_i = to5_i; break;
                        case "_FIND_COUNT": value_s = find_count_s; to_i = to5_i; break;
                        case "_FIND_REPEAT": value_s = find_repeat_s; to_i = to5_i; break;
                        case "_FIND_STRING": value_s = find_string_s; to_i = to5_i; break;
                        case "_FIND_STRING_NOT": value_s = find_string_not_s; to_i = to5_i; break;
                        case "_FIND_STRING_LAST": value_s = find_string_last_s; to_i = to5_i; break;
                        case "_FIND_STRING_LAST_NOT": value_s = find_string_last_not_s; to_i = to5_i; break;
                        case "_FOR": value_s = z_mt_n.db_n.for_s; to_i = to5_i; break;
                        case "_FROM": value_s = z_mt_n.db_n.from_s; to_i = to5_i; break;
                        case "_PART": value_s = z_n.part_s; to_i = to6_i; break;
                        case "_PI": value_s = "3.14159265358979"; to_i = to5_i; break;
                        case "_SETUP": value_s = z_n.setup_s; to_i = to6_i; break;
                        case "_SPACE": value_s = space_s; to_i = to6_i; break;
                        case "_SPACE_ERASE": value_s = space_erase_s; to_i = to6_i; break;
                        case "_SQL": value_s = z_n.sql_s; to_i = to6_i; break;
                        // _SQL_FILE joins the job name with the hour and minute strings; for
                        // example, a job "J1" at 09:05 gives "J10905".
                        case "_SQL_FILE": value_s = z_n.job_s + z_n.hh_s + z_n.mm_s; to_i = to6_i; break;
                        case "_SQL_FILE_COUNT": value_s = "" + file_record_cnt; to_i = to5_i; break;
                        case "_SQL_FILE_COLUMN": value_s = "" + file_column_cnt; to_i = to5_i; break;
                        case "_SQL_OLD": value_s = z_n.sql_old_s; to_i = to6_i; break;
                        case "_FRAMEWORK": value_s = "" + z_n.FRAMEWORK_C; to_i = to6_i; break;
                        case "_FROM_WORK": value_s = ""; to_i = to5_i; break;
                        case "_FROM_COUNT": value_s = "" + z_n.count(join_a); to_i = to5_i; break;
                        case "_FROM_DUAL":
                            // Each '*' in from_dual_s is replaced with system_s plus the first
                            // character of real_test_s.
                            value_s = z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, to0_i, to1_i));
                            to_i = to6_i;
                            break;
                        case "_FULL_SIZE": value_s = full_size_s; to_i = to6_i; break;
                        case "_FUNC_BEGIN": value_s = z_mt_n.db_n.func_begin_s; to_i = to6_i; break;
                        case "_FUNC_END": value_s = z_mt_n.db_n.func_end_s; to_i = to6_i; break;
                        case "_FUNC_RETURNS": value_s = z_mt_n.db_n.func_returns_s; to_i = to6_i; break;
                        case "_HAVING": value_s = having_s; to_i = to6_i; break;
                        case "_HHMM": value_s = z_n.hh_s + z_n.mm_s; to_i = to6_i; break;
                        case "_ICHART":
                        case "_IPRINT":
                            // The keyword without its leading '_' ("ICHART" or "IPRINT") is placed
                            // between the bin path and the OS and framework characters. ".EXE" is
                            // appended.
                            value_s = z_n.get_bin_path_s() + z_n.substring_s(s_s, to1_i) + z_n.os_c + z_n.FRAMEWORK_C + ".EXE";
                            to_i = to6_i;
                            break;
                        case "_ICHART2":
                        case "_IPRINT2": value_s = ""; to_i = to6_i; break;
                        case "_INP_OUT": value_s = z_n.inp_out_s; to_i = to6_i; break;
                        case "_INSTANCE": value_s = z_n.instance_s; to_i = to6_i; break;
                        case "_I": value_s = z_n.get_bin_path_s(); to_i = to6_i; break;
                        case "_IDB_L": value_s = z_n.lower_s("I_" + z_n.system_s + "_" + z_n.real_test_s); to_i = to6_i; break;
                        case "_IV": value_s = z_n.iv_s; to_i = to6_i; break;
                        case "_JAN": value_s = jan_s; to_i = to6_i; break;
                        case "_JOB": value_s = z_n.job_s; to_i = to6_i; break;
                        case "_JOB_CGI": value_s = z_n.job_cgi_s; to_i = to6_i; break;
                        case "_JOB_NAME": value_s = z_n.job_name_s; to_i = to6_i; break;
                        case "_JOB_PART": value_s = job_part_s; to_i = to6_i; break;
                        case "_JOB_PERMISSION": value_s = job_permission_s; to_i = to6_i; break;
                        case "_SQL_PERMISSION": value_s = sql_permission_s; to_i = to6_i; break;
                        case "_L": value_s = "{"; to_i = to6_i; break;
                        case "_LANG": value_s = z_n.lang_s; to_i = to6_i; break;
                        case "_LANG_SYSTEM": value_s = z_n.lang_system_s; to_i = to6_i; break;
                        case "_LOCK1": value_s = z_mt_n.db_n.lock1_s; to_i = to6_i; break;
                        case "_LOCK2": value_s = z_mt_n.db_n.lock2_s; to_i = to6_i; break;
                        case "_LOGIN_ID": value_s = login_id_s; to_i = to6_i; break;
                        case "_LOGIN_ID_ADMIN": value_s = z_mt_n.db_n.admin_s; to_i = to6_i; break;
                        case "_LOWER": value_s = lower_s; to_i = to6_i; break;
                        case "_M":
                        case "_MM":
                        case "_MX":
                            // _pmx_s receives the whole keyword, the real/test setting, an empty
                            // input/output part, and the current job permission and part. Each
                            // _pmx_s call below varies only the second, third and fourth
                            // arguments.
                            value_s = _pmx_s(s_s, z_n.real_test_s, "", job_permission_s, job_part_s);
                            to_i = to6_i;
                            break;
                        case "_M_REAL":
                        case "_M_TEST":
                            // The four letters after "_M_" (for example "REAL" in "_M_REAL")
                            // replace real_test_s. The "_MM_" forms take them one position later.
                            value_s = _pmx_s(s_s, z_n.substring_s(s_s, 3, 4), "", job_permission_s, job_part_s);
                            to_i = to6_i;
                            break;
                        case "_MM_REAL":
                        case "_MM_TEST":
                            value_s = _pmx_s(s_s, z_n.substring_s(s_s, 4, 4), "", job_permission_s, job_part_s);
                            to_i = to6_i;
                            break;
                        case "_MENU_KIND": value_s = z_n.menu_kind_s; to_i = to6_i; break;
                        case "_MENU_PERMISSION": value_s = z_n.menu_permission_s; to_i = to6_i; break;
                        case "_MENU_SECURITY": value_s = z_n.menu_security_s; to_i = to6_i; break;
                        case "_N": value_s = z_mt_n.db_n.n_s; to_i = to6_i; break;
                        case "_NEXT": value_s = next_s; to_i = to6_i; break;
                        case "_NEW_LINE": value_s = z_n.new_line_s(); to_i = to6_i; break;
                        case "_NOW_DATE": value_s = z_mt_n.db_n.now_date_s; to_i = to6_i; break;
                        case "_NOW0": value_s = z_mt_n.db_n.now0_s; to_i = to6_i; break;
                        case "_NOW8": value_s = z_mt_n.db_n.now8_s; to_i = to6_i; break;
                        case "_NOW17": value_s = z_mt_n.db_n.now17_s; to_i = to6_i; break;
                        case "_O": value_s = o_o_s; to_i = to6_i; break;
                        case "_O_INSERT":
                        case "_O_INSERT2":
                        case "_O_UPDATE_ADD":
                        case "_O_UPDATE_ADD2":
                        case "_O_UPDATE_CHANGE":
                        case "_O_UPD_CHA":
                        case "_O_UPDATE_CHANGE2":
                        case "_O_UPD_CHA2":
                            // Without brackets, the whole keyword is passed to o_insert_update_s;
                            // the bracketed forms further down store their arguments in
                            // o_insert_update_sx first.
                            value_s = o_insert_update_s(s_s);
                            to_i = to6_i;
                            break;
                        case "_O_DATA": value_s = z_mt_n.db_n.o_data_s; to_i = to6_i; break;
                        case "_O_DATA_SQL": value_s = z_mt_n.db_n.o_data_sql_s; to_i = to6_i; break;
                        case "_O_DEFAULT": value_s = z_mt_n.db_n.o_default_s; to_i = to6_i; break;
                        // _O_ELSE closes the open block with o_end_s and then opens an ELSE block.
                        case "_O_ELSE": value_s = z_mt_n.db_n.o_end_s + "  ELSE BEGIN "; to_i = to6_i; break;
                        case "_O_END": value_s = z_mt_n.db_n.o_end_s; to_i = to6_i; break;
                        case "_O_END_IF": value_s = z_mt_n.db_n.o_end_if_s; to_i = to6_i; break;
                        case "_O_EQUAL": value_s = z_mt_n.db_n.o_equal_s; to_i = to6_i; break;
                        case "_O_FD": value_s = z_mt_n.db_n.o_fd_s; to_i = to6_i; break;
                        case "_O_FROM": value_s = z_mt_n.db_n.o_from_s; to_i = to6_i; break;
                        case "_O_FS": value_s = z_mt_n.db_n.o_fs_s; to_i = to6_i; break;
                        case "_O_IF": value_s = z_mt_n.db_n.o_if_s; to_i = to6_i; break;
                        case "_O_IF_END": value_s = z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s; to_i = to6_i; break;
                        case "_O_IN1": value_s = z_mt_n.db_n.o_in1_s; to_i = to6_i; break;
                        case "_O_IN2": value_s = z_mt_n.db_n.o_in2_s; to_i = to6_i; break;
                        case "_O_INTO": value_s = o_into_s; to_i = to6_i; break;
                        case "_O_NEW": value_s = z_mt_n.db_n.o_new_s; to_i = to6_i; break;
                        case "_O_OLD": value_s = z_mt_n.db_n.o_old_s; to_i = to6_i; break;
                        case "_O_DECLARE": value_s = z_mt_n.db_n.o_declare_s; to_i = to6_i; break;
                        case "_O_SET": value_s = z_mt_n.db_n.o_set_s; to_i = to6_i; break;
                        case "_O_SQL": value_s = o_sql_s; to_i = to6_i; break;
                        case "_O_THEN": value_s = z_mt_n.db_n.o_then_s; to_i = to6_i; break;
                        case "_O_WD": value_s = z_mt_n.db_n.o_wd_s; to_i = to6_i; break;
                        // _O_WHERE adds a filter on Z_CANCEL being blank, while _O_WHERE2 returns
                        // o_where_s unchanged.
                        case "_O_WHERE": value_s = o_where_s + " AND Z_CANCEL=' '"; to_i = to6_i; break;
                        case "_O_WHERE2": value_s = o_where_s; to_i = to6_i; break;
                        case "_O_WS": value_s = z_mt_n.db_n.o_ws_s; to_i = to6_i; break;
                        case "_OBJECT_AS": value_s = z_mt_n.db_n.object_as_s; to_i = to6_i; break;
                        case "_OBJECT_BEGIN": value_s = z_mt_n.db_n.object_begin_s; to_i = to6_i; break;
                        case "_OBJECT_END": value_s = z_mt_n.db_n.object_end_s; to_i = to6_i; break;
                        case "_OBJECT_MAIN": value_s = z_mt_n.db_n.object_main_s; to_i = to6_i; break;
                        // When order_count is 0, the entry count of data_a minus one is used; with
                        // 5 entries this gives "4".
                        case "_ORDER_COUNT": value_s = "" + (0 == order_count ? z_n.count(data_a) - 1 : order_count); to_i = to5_i; break;
                        case "_OS": value_s = "" + z_n.os_c; to_i = to6_i; break;
                        case "_OS_DRIVE": value_s = z_n.os_drive_s; to_i = to6_i; break;
                        case "_OS_VERSION": value_s = z_n.os_ver_s; to_i = to6_i; break;
                        case "_P": value_s = z_n.dir_s; to_i = to6_i; break;
                        case "_PASS_DAY":
                            // _PASS_DAY takes characters 6 and 7 of pass_date_s. An empty pass
                            // date gives an empty value instead of a substring call.
                            value_s = (z_n.equal_b(z_mt_n.pass_date_s, "") ? "" : z_n.substring_s(z_mt_n.pass_date_s, 6, 2));
                            to_i = to6_i;
                            break;
                        case "_PASSWORD": value_s = z_n.password_s; to_i = to6_i; break;
                        case "_PASSWORD64_CHECK": value_s = z_n.password64_check_s; to_i = to6_i; break;
                        case "_PASSWORD_LINK": value_s = z_n.password_s; to_i = to6_i; break;
                        case "_PAGE_SW": value_s = z_n.page_sw_s; to_i = to6_i; break;
                        case "_PATH": value_s = z_n.get_tmp_path_s(""); to_i = to6_i; break;
                        case "_PERMISSION":
                            // The person-related keywords fail with "not ready" while
                            // sw_security_b is false, rather than returning stale or empty data.
                            if (!sw_security_b)
                            {
                                z_n.err_s = "not ready (" + s_s + ")";
                                return false;
                            }
                            value_s = z_n.person_permission_s;
                            to_i = to6_i;
                            break;
                        case "_PERSON":
                            if (!sw_security_b)
                            {
                                z_n.err_s = "not ready (" + s_s + ")";
                                return false;
                            }
                            value_s = z_n.person_s;
                            to_i = to6_i;
                            break;
                        case "_SECURITY":
                            if (!sw_security_b)
                            {
                                z_n.err_s = "not ready (" + s_s + ")";
                                return false;
                            }
                            value_s = z_n.person_security_s;
                            to_i = to6_i;
                            break;
                        case "_PERSON_NAME":
                            if (!sw_security_b)
                            {
                                z_n.err_s = "not ready (" + s_s + ")";
                                return false;
                            }
                            value_s = z_n.person_name_s;
                            to_i = to6_i;
                            break;
                        case "_PP": value_s = z_n.menu_permission_s + z_n.part_s; to_i = to6_i; break;
                        case "_PP1": value_s = z_n.menu_permission_s; to_i = to6_i; break;
                        case "_PP2": value_s = z_n.part_s; to_i = to6_i; break;
                        case "_PROC": value_s = z_mt_n.db_n.proc_s; to_i = to6_i; break;
                        case "_PROC_L": value_s = z_mt_n.db_n.proc_l_s; to_i = to6_i; break;
                        case "_PROC_R": value_s = z_mt_n.db_n.proc_r_s; to_i = to6_i; break;
                        // sql_record_cnt_ix and sql_column_cnt_ix are indexed as follows: 0 for
                        // _SQL_*, 1 for _SQL1_*, 2 for _SQL2_*, 3 for _PROGRAM_COUNT, 4 for
                        // _SQL_SET_* and 5 for _SQL_REPEAT_*.
                        case "_PROGRAM_COUNT": value_s = "" + sql_record_cnt_ix[3]; to_i = to5_i; break;
                        case "_PROGRAM_NO": value_s = "" + z_n.count(z_mt_n.program_list_n.a); to_i = to5_i; break;
                        case "_Q": value_s = "?"; to_i = to6_i; break;
                        case "_R": value_s = "}"; to_i = to6_i; break;
                        case "_RAND()":
                            value_s = z_mt_n.db_n.cast_oracle1_s + z_mt_n.db_n.rand_s + z_mt_n.db_n.cast_oracle2_s;
                            to_i = to6_i;
                            break;
                        case "_RANDOM": value_s = z_mt_n.random_s(random_i); to_i = to5_i; break;
                        case "_READ1_DATA": value_s = read_nx[0].data_s; to_i = to6_i; break;
                        case "_READ2_DATA": value_s = read_nx[1].data_s; to_i = to6_i; break;
                        case "_REAL_TEST": value_s = z_n.real_test_s; to_i = to6_i; break;
                        case "_REAL_TEST_L": value_s = z_n.lower_s(z_n.real_test_s); to_i = to6_i; break;
                        case "_RECEIVE_LANG": value_s = z_n.receive_lang_s; to_i = to6_i; break;
                        case "_RECEIVE_SYSTEM": value_s = z_n.receive_system_s; to_i = to6_i; break;
                        case "_RECEIVE_JOB": value_s = z_n.receive_job_s; to_i = to6_i; break;
                        case "_RECEIVE_PERSON": value_s = z_n.receive_person_s; to_i = to6_i; break;
                        case "_RECEIVE_COMPUTER_NAME": value_s = z_n.receive_computer_name_s; to_i = to6_i; break;
                        case "_RECEIVE": value_s = z_n.receive_s; to_i = to6_i; break;
                        case "_RECEIVE_SW": value_s = z_n.receive_sw_s; to_i = to6_i; break;
                        case "_REGISTRY": value_s = z_n.registry_s; to_i = to6_i; break;
                        case "_REPEAT": value_s = z_mt_n.db_n.repeat_s; to_i = to6_i; break;
                        case "_S": value_s = "#"; to_i = to6_i; break;
                        case "_PERSON_ADMIN":
                            if (!sw_security_b)
                            {
                                z_n.err_s = "not ready (" + s_s + ")";
                                return false;
                            }
                            // && binds tighter than ||. The security text is returned either for
                            // PERSON or ADMIN whose menu permission is "ZZZZ" or equals the person
                            // permission, or for any GUEST. Everyone else gets an empty value.
                            if (z_n.equal_b(z_n.person_security_s, "PERSON", "ADMIN") && z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s)
                                || z_n.equal_b(z_n.person_security_s, "GUEST")) value_s = z_n.person_security_s;
                            else value_s = "";
                            to_i = to5_i;
                            break;
                        case "_SERVER": value_s = z_n.replace_s(z_n.server_name_s, '-', '_'); to_i = to6_i; break;
                        case "_SERVER_NAME": value_s = z_n.server_name_s; to_i = to6_i; break;
                        case "_SET": value_s = z_n.set_s; to_i = to6_i; break;
                        // The ?? guards keep a null set1_s or set2_s from reaching the output as
                        // null.
                        case "_SET1": value_s = z_mt_n.db_n.set1_s ?? ""; to_i = to6_i; break;
                        case "_SET2": value_s = z_mt_n.db_n.set2_s ?? ""; to_i = to6_i; break;
                        case "_SPLIT_COUNT": value_s = "" + z_n.split_count; to_i = to5_i; break;
                        case "_SPLIT_CHAR_COUNT": value_s = "" + split_char_count; to_i = to5_i; break;
                        case "_SPLIT_FORM_COUNT": value_s = "" + split_form_count; to_i = to5_i; break;
                        case "_SQL_1_UPDATE": value_s = "" + z_n.db_record_cnt; to_i = to5_i; break;
                        case "_SQL_CHAR_SET": value_s = z_mt_n.db_n.sql_char_set_s; to_i = to6_i; break;
                        case "_SQL_COUNT": value_s = "" + sql_record_cnt_ix[0]; to_i = to5_i; break;
                        case "_SQL_COUNT_123": value_s = "" + z_n.sql_count_123; to_i = to5_i; break;
                        case "_SQL_COLUMN": value_s = "" + sql_column_cnt_ix[0]; to_i = to5_i; break;
                        case "_SQL_DATETIME": value_s = z_mt_n.db_n.sql_date_time_s; to_i = to6_i; break;
                        case "_SQL_LENGTH": value_s = z_mt_n.db_n.sql_length_s; to_i = to5_i; break;
                        case "_SQL_NCHAR": value_s = z_mt_n.db_n.sql_nchar_s; to_i = to6_i; break;
                        case "_SQL_NULL": value_s = z_mt_n.db_n.sql_null_s; to_i = to6_i; break;
                        case "_SQL_NVARCHAR": value_s = z_mt_n.db_n.sql_nvarchar_s; to_i = to6_i; break;
                        case "_SQL_REPEAT_COUNT": value_s = "" + sql_record_cnt_ix[5]; to_i = to5_i; break;
                        case "_SQL_REPEAT_COLUMN": value_s = "" + sql_column_cnt_ix[5]; to_i = to5_i; break;
                        case "_SQL_SET_COUNT": value_s = "" + sql_record_cnt_ix[4]; to_i = to5_i; break;
                        case "_SQL_SET_COLUMN": value_s = "" + sql_column_cnt_ix[4]; to_i = to5_i; break;
                        case "_SQL_VARCHAR": value_s = z_mt_n.db_n.sql_varchar_s; to_i = to6_i; break;
                        case "_SQL1_COUNT": value_s = "" + sql_record_cnt_ix[1]; to_i = to5_i; break;
                        case "_SQL1_COLUMN": value_s = "" + sql_column_cnt_ix[1]; to_i = to5_i; break;
                        case "_SQL2_COUNT": value_s = "" + sql_record_cnt_ix[2]; to_i = to5_i; break;
                        case "_SQL2_COLUMN": value_s = "" + sql_column_cnt_ix[2]; to_i = to5_i; break;
                        // _START returns the data text of data_a entry 0; the numbered forms
                        // further down start counting at 1.
                        case "_START": value_s = ((ii_data_l)z_n.get_n(data_a, to0_i)).data_s; to_i = to6_i; break;
                        case "_STRING_0_9": value_s = "0123456789"; to_i = to6_i; break;
                        case "_STRING_A_Z": value_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; to_i = to6_i; break;
                        case "_SUBSTR": value_s = z_mt_n.db_n.substr_s; to_i = to6_i; break;
                        case "_SYSTEM": value_s = z_n.system_s; to_i = to6_i; break;
                        case "_SYSTEM_L": value_s = z_n.lower_s(z_n.system_s); to_i = to6_i; break;
                        case "_SYSTEM_NAME": value_s = z_n.system_name_s; to_i = to6_i; break;
                        case "_T": value_s = table_alias_s; to_i = to6_i; break;
                        case "_TILDE": value_s = "~"; to_i = to6_i; break;
                        case "_TT": value_s = "~~"; to_i = to6_i; break;
                        case "_TABLE":
                            // An empty table_s is reported as an unknown name. Otherwise, the
                            // table text goes through edit_b and the edited result is used.
                            if (z_n.equal_b(table_s, "")) return set_data_err_b(s2_si);
                            z_mt_n.edit_b(word_ni, table_s);
                            value_s = word_ni.s;
                            to_i = to6_i;
                            break;
                        case "_TIMEOUT_CONNECT": value_s = "" + z_n.timeout_connect; to_i = to5_i; break;
                        case "_TIMEOUT_SQL": value_s = "" + z_n.timeout_sql; to_i = to5_i; break;
                        case "_TMP": value_s = z_n.get_tmp_path_s(z_n.dir_s) ?? ""; to_i = to6_i; break;
                        case "_TODAY": value_s = z_mt_n.sql_n.sql_date_s(); to_i = to6_i; break;
                        case "_TODAY_CLIENT":
                            // The client clock is formatted with date_time_s and cut to 8
                            // characters; _TODAY_TIME_CLIENT keeps 17.
                            value_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), to0_i), to0_i, 8);
                            to_i = to6_i;
                            break;
                        case "_TODAY_TIME": value_s = z_mt_n.sql_n.sql_time_s(); to_i = to6_i; break;
                        case "_TODAY_TIME_CLIENT":
                            value_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), to0_i), to0_i, 17);
                            to_i = to6_i;
                            break;
                        case "_TRIM": value_s = z_n.trim_trim_s; to_i = to6_i; break;
                        case "_UPPER": value_s = upper_s; to_i = to6_i; break;
                        case "_URL": value_s = url_s; to_i = to6_i; break;
                        case "_USER": value_s = z_n.user_name_s(); to_i = to6_i; break;
                        case "_USER_DOMAIN": value_s = Environment.UserDomainName; to_i = to6_i; break;
                        case "_UTF8_GET": value_s = z_n.to_string_s(z_mt_n.db_n.utf8_get); to_i = to5_i; break;
                        case "_UTF8_SET": value_s = z_n.to_string_s(z_mt_n.db_n.utf8_set); to_i = to5_i; break;
                        case "_VARIABLE": value_s = variable_s; to_i = to6_i; break;
                        case "_VERSION1": value_s = "" + ii_version_l.VERSION1; to_i = to5_i; break;
                        case "_VERSION2": value_s = "" + ii_version_l.VERSION2; to_i = to5_i; break;
                        case "_W":
                        case "_WW":
                        case "_WX":
                            value_s = _pmx_s(s_s, z_n.real_test_s, z_n.inp_out_s, job_permission_s, job_part_s);
                            to_i = to6_i;
                            break;
                        case "_W_I":
                        case "_W_INP":
                        case "_W_O":
                        case "_W_OUT":
                            value_s = _pmx_s(s_s, z_n.real_test_s, z_n.substring_s(s_s, 3, 1), job_permission_s, job_part_s);
                            to_i = to6_i;
                            break;
                        case "_W_REAL":
                        case "_W_TEST":
                            value_s = _pmx_s(s_s, z_n.substring_s(s_s, 3, 4), z_n.inp_out_s, job_permission_s, job_part_s);
                            to_i = to6_i;
                            break;
                        case "_W_REAL_I":
                        case "_W_REAL_INP":
                        case "_W_REAL_O":
                        case "_W_REAL_OUT":
                        case "_W_TEST_I":
                        case "_W_TEST_INP":
                        case "_W_TEST_O":
                        case "_W_TEST_OUT":
                            // In "_W_REAL_INP", characters 3 to 6 give "REAL" and character 8
                            // gives "I". The _WW_ forms below shift each offset by one.
                            value_s = _pmx_s(s_s, z_n.substring_s(s_s, 3, 4), z_n.substring_s(s_s, 8, 1), job_permission_s, job_part_s);
                            to_i = to6_i;
                            break;
                        case "_WW_I":
                        case "_WW_INP":
                        case "_WW_O":
                        case "_WW_OUT":
                            value_s = _pmx_s(s_s, z_n.real_test_s, z_n.substring_s(s_s, 4, 1), job_permission_s, job_part_s);
                            to_i = to6_i;
                            break;
                        case "_WW_REAL":
                        case "_WW_TEST":
                            value_s = _pmx_s(s_s, z_n.substring_s(s_s, 4, 4), z_n.inp_out_s, job_permission_s, job_part_s);
                            to_i = to6_i;
                            break;
                        case "_WW_REAL_I":
                        case "_WW_REAL_INP":
                        case "_WW_REAL_O":
                        case "_WW_REAL_OUT":
                        case "_WW_TEST_I":
                        case "_WW_TEST_INP":
                        case "_WW_TEST_O":
                        case "_WW_TEST_OUT":
                            value_s = _pmx_s(s_s, z_n.substring_s(s_s, 4, 4), z_n.substring_s(s_s, 9, 1), job_permission_s, job_part_s);
                            to_i = to6_i;
                            break;
                        case "_WHERE_AND":
                            // This returns the current connector and then switches it to "AND".
                            // The first use after a reset to "WHERE" opens the clause, and every
                            // later use continues it.
                            value_s = where_and_s;
                            where_and_s = "AND";
                            to_i = to6_i;
                            break;
                        case "_WINDOW": value_s = z_mt_n.window_s; to_i = to6_i; break;
                        case "_WMI": value_s = wmi_s; to_i = to6_i; break;
                        case "_WORK": value_s = z_mt_n.work_s(); to_i = to6_i; break;
                        case "_WORK_TABLE": value_s = z_mt_n.work_table_s(); to_i = to6_i; break;
                        case "_X": value_s = z_n.x_s; to_i = to6_i; break;
                        case "_YEN": value_s = "\\"; to_i = to6_i; break;
                        case "_Z_ALL_NAME": value_s = z_mt_n.z_all_name_s(""); to_i = to6_i; break;
                        case "_Z_ALL_NAME_VALUE": value_s = z_mt_n.z_all_name_s("'"); to_i = to6_i; break;
                        case "_Z_CREATE": value_s = z_mt_n.z_create_s(); to_i = to6_i; break;
                        case "_Z_INSERT_NAME": value_s = z_mt_n.z_insert_name_s(); to_i = to6_i; break;
                        case "_Z_INSERT_VALUE": value_s = z_mt_n.z_insert_value_s(); to_i = to6_i; break;
                        case "_Z_UPDATE_ADD": value_s = z_mt_n.z_update_s("ADD", "", ""); to_i = to6_i; break;
                        case "_Z_UPDATE_CANCEL": value_s = z_mt_n.z_update_s("CANCEL", "", ""); to_i = to6_i; break;
                        case "_Z_UPDATE_CHANGE": value_s = z_mt_n.z_update_s("CHANGE", "", ""); to_i = to6_i; break;
                        case "_(SUBSTR": value_s = z_mt_n.db_n.substr_s + "("; to_i = to6_i; break;
                        case "_)SUBSTR": value_s = ")"; to_i = to6_i; break;
                    }

                    // A keyword match ends the inner loop here. Otherwise, the token is parsed as
                    // a function form such as "_NAME(args)".
                    if (to1_i < to_i) break;

                    string name1_s = "";
                    string name2_s = "";
                    int name_i = -1;
                    int to_point_i = to1_i;

                    // The search for '(' starts at index 2, so the '(' in "_(" and "_)" forms is
                    // not treated as an argument list.
                    int start_bracket_i = z_n.index(s_s, '(', 2);

                    if (-1 == start_bracket_i)
                    {
                        // "_(X" and "_)X" name X with no bracketed arguments. They return only the
                        // opening or only the closing part of X's wrapper, so a caller can place
                        // its own text between the two.
                        if (z_n.starts_with_b(s_s, "_(") || z_n.starts_with_b(s_s, "_)"))
                        {
                            to_point_i = to2_i;
                            start_bracket_i = z_n.length(s_s);
                        }
                    }

                    // The name between the '_' (or "_(") and the bracket is looked up in k_a;
                    // name_i stays -1 if it is not found.
                    if (-1 != start_bracket_i) name_i = z_n.index(z_mt_n.db_n.k_a, z_n.substring_s(s_s, to_point_i, start_bracket_i - to_point_i));

                    if (-1 != name_i)
                    {
                        // s1_a and s2_a hold the opening and closing text for the matched name at
                        // the same index as k_a.
                        name1_s = (string)z_n.get_n(z_mt_n.db_n.s1_a, name_i);
                        name2_s = (string)z_n.get_n(z_mt_n.db_n.s2_a, name_i);

                        // With no mapping at all, the key itself is used as the function name.
                        if (z_n.equal_b(name1_s + name2_s, "")) name1_s = (string)z_n.get_n(z_mt_n.db_n.k_a, name_i);
                        // With no closing text, a plain call is built, so a key "UPPER" gives
                        // "UPPER(" and ")".
                        if (z_n.equal_b(name2_s, ""))
                        {
                            name1_s = name1_s + "(";
                            name2_s = ")";
                        }

                        // Entries flagged 1 in oracle_a are wrapped in cast_oracle1_s and
                        // cast_oracle2_s around the whole call.
                        if ((int)z_n.get_n(z_mt_n.db_n.oracle_a, name_i) == to1_i)
                        {
                            name1_s = z_mt_n.db_n.cast_oracle1_s + name1_s;
                            name2_s = name2_s + z_mt_n.db_n.cast_oracle2_s;
                        }

                        // Only the bracketless "_(" and "_)" forms return here; calls with
                        // arguments are handled below.
                        if (to_point_i == to2_i)
                        {
                            if (z_n.starts_with_b(s_s, "_(")) { value_s = name1_s; to_i = to6_i; break; }
                            value_s = name2_s; to_i = to6_i; break;
                        }
                    }

                    // A token without a closing ')' is not a function form; the break leaves it
                    // unresolved for the later checks.
                    if (!(z_n.ends_with_b(s_s, ")"))) break;

                    // from_i is the index just after '(' (for example, 8 for "_CONCAT("), and it
                    // also selects the output branch further down. arg_i is the minimum argument
                    // count; negative values select the SQL-head modes. cnt_i selects date
                    // handling, or -1 for _CONTINUE. sql_i routes to o_insert_update_s, and
                    // bracket_i marks a generic pass-through call.
                    int from_i = 0;
                    int cnt_i = 0;
                    int arg_i = 1;
                    int bracket_i = 0;
                    int sql_i = 0;

                    // A mapped function takes its argument minimum from cnt_a, at the same index
                    // as k_a.
                    if (-1 != name_i)
                    {
                        from_i = start_bracket_i + 1;
                        arg_i = (int)z_n.get_n(z_mt_n.db_n.cnt_a, name_i);
                    }
                    else if (z_n.starts_with_b(s_s, "_CONCAT("))
                    {
                        from_i = 8;
                        arg_i = 2;
                    }
                    else if (z_n.starts_with_b(s_s, "_CONTINUE("))
                    {
                        // _CONTINUE needs no argument count, because its text is only stored for
                        // the next function token.
                        from_i = 10;
                        cnt_i = -1;
                    }
                    else if (z_n.starts_with_b(s_s, "_DATE("))
                    {
                        // cnt_i 1 sends the first argument through func_date_s; the _DAY_DATE and
                        // _WEEK_DATE forms further down use the same flag.
                        from_i = 6;
                        cnt_i = 1;
                    }
                    else if (z_n.starts_with_b(s_s, "_DAY_CHAR("))
                    {
                        from_i = 10;
                        arg_i = 2;
                    }
                    else if (z_n.starts_with_b(s_s, "_DAY_DATE("))
                    {
                        from_i = 10;
                        arg_i = 2;
                        cnt_i = 1;
                    }
                    else if (z_n.starts_with_b(s_s, "_DIV("))
                    {
                        from_i = 5;
                        arg_i = 2;
                    }
                    else if (z_n.starts_with_b(s_s, "_FIND("))
                    {
                        from_i = 6;
                        arg_i = 2;
                    }
                    else if (z_n.starts_with_b(s_s, "_FUNC("))
                    {
                        // _FUNC keeps the default minimum of one argument. The offset-6 branch
                        // uses that value to tell it apart from _FIND, which needs two.
                        from_i = 6;
                    }
                    else if (z_n.starts_with_b(s_s, "_INPUT("))
                    {
                        // _INPUT(name;size;label) becomes the label followed by an HTML text
                        // input. The input's name is lowercased and its value is looked up as "#"
                        // + name; the size is used for both size and maxlength.
                        from_i = 7;
                        arg_i = 3;
                    }
                    else if (z_n.starts_with_b(s_s, "_L("))
                    {
                        from_i = 3;
                    }
                    else if (z_n.starts_with_b(s_s, "_MOD("))
                    {
                        from_i = 5;
                        arg_i = 2;
                    }
                    else if (z_n.starts_with_b(s_s, "_O_IF("))
                    {
                        // Negative arg_i values switch to SQL-head rewriting: -1 is _O_IF, -2 is
                        // _O_SET and -5 is _O_SQL.
                        from_i = 6;
                        arg_i = -1;
                    }
                    else if (z_n.starts_with_b(s_s, "_O_INSERT("))
                    {
                        from_i = 10;
                        arg_i = 1;
                        // The insert and update forms hand their resolved arguments to
                        // o_insert_update_s instead of building text here.
                        sql_i = 1;
                    }
                    else if (z_n.starts_with_b(s_s, "_O_INSERT2("))
                    {
                        from_i = 11;
                        arg_i = 1;
                        sql_i = 1;
                    }
                    else if (z_n.starts_with_b(s_s, "_O_INTO("))
                    {
                        from_i = 8;
                        arg_i = 2;
                    }
                    else if (z_n.starts_with_b(s_s, "_O_SET("))
                    {
                        from_i = 7;
                        arg_i = -2;
                    }
                    else if (z_n.starts_with_b(s_s, "_O_SQL("))
                    {
                        from_i = 7;
                        arg_i = -5;
                    }
                    else if (z_n.starts_with_b(s_s, "_O_UPDATE_ADD("))
                    {
                        from_i = 14;
                        arg_i = 1;
                        sql_i = 1;
                    }
                    else if (z_n.starts_with_b(s_s, "_O_UPDATE_ADD2("))
                    {
                        from_i = 15;
                        arg_i = 1;
                        sql_i = 1;
                    }
                    else if (z_n.starts_with_b(s_s, "_O_UPDATE_CHANGE("))
                    {
                        from_i = 17;
                        arg_i = 1;
                        sql_i = 1;
                    }
                    else if (z_n.starts_with_b(s_s, "_O_UPD_CHA("))
                    {
                        from_i = 11;
                        arg_i = 1;
                        sql_i = 1;
                    }
                    else if (z_n.starts_with_b(s_s, "_O_UPDATE_CHANGE2("))
                    {
                        from_i = 18;
                        arg_i = 1;
                        sql_i = 1;
                    }
                    else if (z_n.starts_with_b(s_s, "_O_UPD_CHA2("))
                    {
                        from_i = 12;
                        arg_i = 1;
                        sql_i = 1;
                    }
                    else if (z_n.starts_with_b(s_s, "_P("))
                    {
                        from_i = 3;
                    }
                    else if (z_n.starts_with_b(s_s, "_R("))
                    {
                        from_i = 3;
                        arg_i = 3;
                    }
                    else if (z_n.starts_with_b(s_s, "_REPEAT("))
                    {
                        from_i = 8;
                        arg_i = 2;
                    }
                    else if (z_n.starts_with_b(s_s, "_ROUNDUP("))
                    {
                        from_i = 9;
                        arg_i = 2;
                    }
                    else if (z_n.starts_with_b(s_s, "_SUBSTR("))
                    {
                        from_i = 8;
                        arg_i = 3;
                    }
                    else if (z_n.starts_with_b(s_s, "_WEEK_CHAR("))
                    {
                        from_i = 11;
                    }
                    else if (z_n.starts_with_b(s_s, "_WEEK_DATE("))
                    {
                        from_i = 11;
                        cnt_i = 1;
                    }
                    else if (-1 != (from_i = (z_n.index(s_s, '(')) + 1))
                    {
                        bracket_i = 1;
                    }

                    else break;

                    // param_s is the text between the opening '(' and the final ')'. For "_L(ABC)"
                    // this is "ABC".
                    string param_s = z_n.substring_s(s_s, from_i, z_n.length(s_s) - from_i - 1);

                    // The _L and _P forms use the raw parameter text and return before argument
                    // splitting. As s_s is upper case, _L produces lowercase.
                    if (0 == bracket_i && 3 == from_i)
                    {
                        if (z_n.starts_with_b(s_s, "_L(")) { value_s = z_n.lower_s(param_s); to_i = to6_i; break; }
                        // _P capitalises only the first character, so "_P(ABC)" gives "Abc".
                        if (z_n.starts_with_b(s_s, "_P(")) { value_s = z_n.upper_s(z_n.substring_s(param_s, to0_i, to1_i)) + z_n.lower_s(z_n.substring_s(param_s, 1)); to_i = to6_i; break; }
                    }

                    // A parameter that is a single bracketed name with no ';' or space is first
                    // resolved as a data name; "_L((#X))" lowercases the value of #X.
                    if (z_n.starts_with_b(param_s, "(") && z_n.ends_with_b(param_s, ")") &&
                         -1 == z_n.index(param_s, ';') && -1 == z_n.index(param_s, ' '))
                    {
                        ii_zz_l s_ni2 = new ii_zz_l();
                        ii_zz_l type_c_ni2 = new ii_zz_l();

                        if (get_data_b(s_ni2, type_c_ni2,
                                         z_n.substring_s(param_s, 1, z_n.length(param_s) - 2))) param_s = s_ni2.s;
                        else { z_n.err_s = "not found (data name) " + param_s + " (" + s_s + ")"; return false; }
                    }

                    // _CONTINUE stores its text in continue_s and emits nothing. The parameter of
                    // the next function token to reach this point is prefixed with it, which lets
                    // a long argument list be spread over several tokens.
                    if (-1 == cnt_i) { continue_s = continue_s + param_s; value_s = ""; to_i = to6_i; break; }

                    // continue_s is cleared once it has been used, so saved text goes to only one
                    // following call.
                    param_s = continue_s + param_s;
                    continue_s = "";

                    int last_i;

                    // SQL先頭
                    if (arg_i < to0_i)
                    {
                        string top_first_s = "";
                        string top_format_s = "";
                        string top_last_s = "";
                        // The characters that may come before a C., F. or W. prefix and that end
                        // the word after it.
                        string bracket_s = " ()+-*/%=<>!,;:";
                        int cast_bracket_i = to0_i;

                        // hs_i marks the start of text not yet copied into top_first_s.
                        int hs_i = to0_i;

                        // _O_SQL starts a fresh o_sql_s; the other negative modes leave it
                        // untouched.
                        if (-5 == arg_i) o_sql_s = "";

                        // SET句( = )
                        if (-2 == arg_i) param_s = z_n.replace_s(param_s, "(=)", z_mt_n.db_n.o_from_s);

                        // Scans for one-letter prefixes C., F. or W. that stand at the start or
                        // after a delimiter. For example, "F.A=W." with arg_i -1 becomes o_fd_s +
                        // "A=" + o_wd_s + "A". The trailing bare "W." reuses the last named
                        // column, A.
                        for (last_i = to1_i; last_i < z_n.length(param_s); last_i++)
                        {
                            if ('.' == z_n.get_c(param_s, last_i))
                            {
                                cast_bracket_i = to0_i;
                                top_format_s = "";

                                // A '.' that does not follow C, F or W at a word boundary is kept
                                // as ordinary text, and the scan moves on.
                                if (!(z_n.equal_b(z_n.to_upper_c(z_n.get_c(param_s, last_i - to1_i)), 'C', 'F', 'W') &&
                                         (to1_i == last_i || -1 != z_n.index(bracket_s, z_n.get_c(param_s, last_i - to2_i)))))
                                    continue;

                                // Set to 1 so that the prefix letter itself is left out when the
                                // text before it is copied.
                                cast_bracket_i = to1_i;

                                // F maps to o_fd_s and W to o_wd_s, or to o_fs_s and o_ws_s in
                                // _O_SQL mode (arg_i -5). C adds no prefix and only drops the
                                // "C.".
                                if ('F' == z_n.to_upper_c(z_n.get_c(param_s, last_i - to1_i)))
                                    top_format_s = (-5 < arg_i ? z_mt_n.db_n.o_fd_s : z_mt_n.db_n.o_fs_s);
                                else
                                     if ('W' == z_n.to_upper_c(z_n.get_c(param_s, last_i - to1_i)))
                                    top_format_s = (-5 < arg_i ? z_mt_n.db_n.o_wd_s : z_mt_n.db_n.o_ws_s);

                                top_first_s = top_first_s
                                        + z_n.substring_s(param_s, hs_i, last_i - cast_bracket_i - hs_i)
                                        + top_format_s;
                                hs_i = last_i + to1_i;

                                // A prefix with nothing after it repeats the most recent column
                                // name, top_last_s.
                                if (last_i + to1_i == z_n.length(param_s) || -1 != z_n.index(bracket_s, z_n.get_c(param_s, last_i + to1_i)))
                                {
                                    top_first_s = top_first_s + top_last_s;
                                    continue;
                                }

                                int end_i;
                                // The column name after the prefix runs up to the next delimiter,
                                // and it is remembered for later bare prefixes.
                                for (end_i = hs_i; end_i < z_n.length(param_s); end_i++)
                                {
                                    if (-1 != z_n.index(bracket_s, z_n.get_c(param_s, end_i))) break;
                                }

                                top_last_s = z_n.substring_s(param_s, hs_i, end_i - hs_i);
                            }
                        }

                        // Text after the last prefix is appended as it stands.
                        top_first_s = top_first_s + z_n.substring_s(param_s, hs_i);
                        // _O_IF wraps the condition in o_if_s, o_then_s and " BEGIN". _O_SET
                        // prefixes o_set_s and ends with ';'. _O_SQL also appends the rewritten
                        // text to o_sql_s.
                        if (-1 == arg_i)
                            value_s = z_mt_n.db_n.o_if_s + top_first_s + z_mt_n.db_n.o_then_s + " BEGIN";
                        else if (-2 == arg_i) value_s = z_mt_n.db_n.o_set_s + top_first_s + ";";
                        else { value_s = top_first_s; o_sql_s = o_sql_s + " " + top_first_s; }
                        to_i = to6_i;
                        break;
                    }

                    // Arguments are separated by ';'. Fewer arguments than the minimum fails with
                    // a message showing both counts, for example "(1<2)".
                    string[] argz_s = z_n.split_sx(param_s, ';');
                    int argz_i = z_n.count(argz_s);
                    if (argz_i < arg_i)
                    {
                        z_n.err_s = "under (parameter count) (" + argz_i + "<" + arg_i
                                           + ")(" + s_s + ")";
                        return false;
                    }

                    // s2_s holds the resolved form of each argument, while argz_s keeps the
                    // trimmed source text.
                    string[] s2_s = new string[argz_i];
                    for (last_i = to0_i; last_i < argz_i; last_i++)
                    {
                        argz_s[last_i] = z_n.trim_s(argz_s[last_i]);
                        // An argument in brackets or double quotes is resolved as a data name. A
                        // quoted argument's value is then turned into an SQL string literal
                        // through sql_string_s, so a value X becomes 'X'.
                        if (z_n.starts_with_b(argz_s[last_i], "(") && z_n.ends_with_b(argz_s[last_i], ")") ||
                             z_n.starts_with_b(argz_s[last_i], "\"") && z_n.ends_with_b(argz_s[last_i], "\""))
                        {
                            ii_zz_l s_ni2 = new ii_zz_l();
                            ii_zz_l type_c_ni2 = new ii_zz_l();
                            if (get_data_b(s_ni2, type_c_ni2,
                                     z_n.substring_s(argz_s[last_i], 1, z_n.length(argz_s[last_i]) - 2))) s2_s[last_i] = s_ni2.s;
                            else { z_n.err_s = "not found (data name) " + argz_s[last_i] + " (" + s_s + ")"; return false; }
                            if (z_n.starts_with_b(argz_s[last_i], "\"") && z_n.ends_with_b(argz_s[last_i], "\""))
                                s2_s[last_i] = "'" + z_mt_n.sql_string_s(s2_s[last_i]) + "'";
                        }
                        else s2_s[last_i] = argz_s[last_i];

                        // Outside _R(, an argument starting with '.' gets table_alias_s in front;
                        // with alias "T1", ".COL" becomes "T1.COL".
                        if (!z_n.starts_with_b(s_s, "_R(")) if (z_n.starts_with_b(s2_s[last_i], "."))
                                s2_s[last_i] = table_alias_s + s2_s[last_i];
                    }

                    if (0 != sql_i)
                    {
                        o_insert_update_sx = s2_s;
                        // The insert or update name is the part of s_s before '(', such as
                        // "_O_INSERT".
                        value_s = o_insert_update_s(z_n.substring_s(s_s, to0_i, from_i - to1_i));
                        to_i = to6_i;
                        break;
                    }

                    if (1 == bracket_i)
                    {
                        // The generic form keeps the token's own name. "_ABC(X;Y)" gives
                        // "ABC(X,Y)".
                        value_s = z_n.substring_s(s_s, to1_i, from_i - to1_i) + s2_s[to0_i];
                        for (last_i = to1_i; last_i < z_n.count(s2_s); last_i++)
                            value_s = value_s + "," + s2_s[last_i];
                        value_s = value_s + ")";
                        to_i = to6_i;
                        break;
                    }

                    if (-1 != name_i)
                    {
                        // _ATAN2 swaps its two arguments when db_c is 'I', and otherwise keeps the
                        // given order.
                        if (z_n.starts_with_b(s_s, "_ATAN2"))
                            value_s = name1_s + s2_s[('I' == z_n.db_c ? 1 : 0)] + "," + s2_s['I' == z_n.db_c ? 0 : 1] + name2_s;
                        else
                        {
                            // A mapped function joins its arguments with commas between name1_s
                            // and name2_s.
                            value_s = name1_s + s2_s[to0_i];
                            for (last_i = to1_i; last_i < z_n.count(s2_s); last_i++)
                                value_s = value_s + "," + s2_s[last_i];
                            value_s += name2_s;
                            to_i = to6_i;
                            break;
                        }
                    }
                    else if (3 == from_i) value_s = z_n.replace_s(s2_s[to0_i], s2_s[to1_i], s2_s[to2_i]);
                    else if (5 == from_i)
                    {
                        // Offset 5 is _DIV or _MOD. _R (offset 3), on the line before this branch,
                        // replaces the second argument's text with the third within the first, in
                        // this method rather than in SQL. DIV is div1_s a/b div2_s, and MOD is
                        // mod1_s a mod2_s b mod3_s.
                        if (z_n.starts_with_b(s_s, "_DIV("))
                            value_s = z_mt_n.db_n.div1_s + s2_s[to0_i] + "/" + s2_s[to1_i] + z_mt_n.db_n.div2_s;
                        else value_s = z_mt_n.db_n.mod1_s + s2_s[to0_i] + z_mt_n.db_n.mod2_s + s2_s[to1_i] + z_mt_n.db_n.mod3_s;
                    }
                    else if (6 == from_i)
                    {
                        // Offset 6 covers three forms. _FUNC has cnt_i 0 and arg_i 1, and builds
                        // the first argument as a function name, so "_FUNC(F;A;B)" gives "F(A,B)".
                        // _FIND puts its two arguments between find1_s, find2_s and find3_s, with
                        // their order swapped for db_c 'D', 'M' and 'P'. _DATE passes its argument
                        // through func_date_s.
                        if (0 == cnt_i)
                            if (to1_i == arg_i)
                            {
                                value_s = s2_s[to0_i] + "(";
                                for (last_i = to1_i; last_i < argz_i; last_i++)
                                    value_s = value_s + (to1_i == last_i ? "" : ",") + s2_s[last_i];
                                value_s += ")";
                            }
                            else value_s = z_mt_n.db_n.find1_s
                                         + (!(z_n.equal_b(z_n.db_c, 'D', 'M', 'P')) ?
                                             s2_s[to0_i] : s2_s[to1_i]) + z_mt_n.db_n.find2_s
                                         + (z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ?
                                             s2_s[to0_i] : s2_s[to1_i]) + z_mt_n.db_n.find3_s;
                        else value_s = func_date_s(s2_s[to0_i], to0_i);
                    }
                    else if (7 == from_i) value_s = s2_s[to2_i] + " <input type=\"text\" name=\""
                                       + z_n.lower_s(s2_s[to0_i]) + "\" value=\""
                                       + get_data_s("#" + s2_s[to0_i]) + "\" size=\"" + s2_s[to1_i] + "\" maxlength=\"" + s2_s[to1_i] + "\">";
                    else if (8 == from_i)
                    {
                        // Offset 8 covers four forms. _REPEAT(x;n) becomes REPLICATE(x,n) for 'M',
                        // RPAD(x,LENGTH(x)*n,x) for 'O', and REPEAT(x,n) otherwise. _SUBSTR needs
                        // three arguments; _CONCAT and _O_INTO are told apart by prefix.
                        if (z_n.starts_with_b(s_s, "_REPEAT("))
                            value_s = ('O' != z_n.db_c ? ('M' == z_n.db_c ? "REPLICATE" : "REPEAT") + "(" :
                                  "RPAD(" + s2_s[to0_i] + ",LENGTH(" + s2_s[to0_i] + ")*" + s2_s[to1_i] + ",")
                                  + s2_s[to0_i] + ('O' == z_n.db_c ? "" : "," + s2_s[to1_i]) + ")";
                        else if (to3_i == arg_i) value_s = z_mt_n.db_n.substr_s + "(" + s2_s[to0_i] + z_mt_n.db_n.from_s + s2_s[to1_i] + z_mt_n.db_n.for_s + s2_s[to2_i] + ")";
                        else if (z_n.starts_with_b(s_s, "_CONCAT("))
                        {
                            // Arguments are joined with c_s inside cl_s and cr_s, the same
                            // fragments that the _CL, _C and _CR keywords return.
                            value_s = z_mt_n.db_n.cl_s + s2_s[to0_i];
                            for (last_i = to1_i; last_i < argz_i; last_i++)
                                value_s = value_s + z_mt_n.db_n.c_s + s2_s[last_i];
                            value_s += z_mt_n.db_n.cr_s;
                        }
                        else // SQL更新
                        {
                            // _O_INTO reads its arguments as (column; value) pairs. Building
                            // starts from an empty o_into_s each time.
                            o_into_s = "";
                            value_s = "";
                            for (last_i = to0_i; last_i < argz_i; last_i = last_i + to2_i)
                            {
                                // A column defaults to o_ws_s. An "F." prefix switches it to
                                // o_fs_s, and both "F." and "W." are stripped from the name.
                                string top_format_s = z_mt_n.db_n.o_ws_s;

                                if (z_n.starts_with_b(z_n.upper_s(s2_s[last_i]), "W."))
                                {
                                    s2_s[last_i] = z_n.substring_s(s2_s[last_i], 2);
                                }
                                else
                                     if (z_n.starts_with_b(z_n.upper_s(s2_s[last_i]), "F."))
                                {
                                    s2_s[last_i] = z_n.substring_s(s2_s[last_i], 2);
                                    top_format_s = z_mt_n.db_n.o_fs_s;
                                }

                                // An empty or missing value falls back to the column name. For
                                // 'M', each item is written as prefix + column + "=" + value. For
                                // example, "F.A;X;B" gives o_fs_s + "A=X," + o_ws_s + "B=B" on
                                // 'M', and "X,B" on other engines.
                                value_s = value_s + (z_n.equal_b(value_s, "") ? "" : ",")
                                        + ('M' == z_n.db_c ?
                                            top_format_s + s2_s[last_i] + "=" : "")
                                        + (!(last_i + to1_i < argz_i
                                              && !z_n.equal_b(s2_s[last_i + to1_i], "")) ?
                                            s2_s[last_i] : s2_s[last_i + to1_i]);

                                // Engines other than 'M' collect the columns separately as "INTO "
                                // + prefix + column, joined by commas.
                                if (!('M' == z_n.db_c)) o_into_s = o_into_s + (z_n.equal_b(o_into_s, "") ? "INTO " : ",")
                                        + top_format_s + s2_s[last_i];
                            }

                            // Except on 'D' and 'M', the INTO list is appended directly and
                            // cleared. On 'D' it stays in o_into_s for the _O_INTO keyword to emit
                            // later.
                            if ('D' != z_n.db_c && 'M' != z_n.db_c)
                            {
                                value_s = value_s + " " + o_into_s;
                                o_into_s = "";
                            }
                        }
                    }
                    else if (9 == from_i)
                        value_s = "CASE WHEN " + s2_s[to1_i] + "<0 THEN " + z_mt_n.db_n.ceil_s + "((" + s2_s[to0_i] + ")/POWER(10,0-(" + s2_s[to1_i] + ")))*POWER(10,0-(" + s2_s[to1_i] + ")) ELSE " + z_mt_n.db_n.ceil_s + "((" + s2_s[to0_i] + ")*POWER(10," + s2_s[to1_i] + "))/POWER(10," + s2_s[to1_i] + ") END";
                    // YYYYMMD? -> YYYYMMD?(DAY)
                    else if (10 == from_i)
                    {
                        // _DAY_CHAR and _DAY_DATE put the date and the second argument between
                        // day1_s, day2_s and day3_s, with the date first except on 'D' and 'M'.
                        // The last branch below wraps _WEEK_* in week1_s and week2_s.
                        value_s = z_mt_n.db_n.day1_s
                            + (!(z_n.equal_b(z_n.db_c, 'D', 'M')) ?
                                     func_date_s(s2_s[to0_i], cnt_i) : s2_s[to1_i])
                            + z_mt_n.db_n.day2_s
                            + (z_n.equal_b(z_n.db_c, 'D', 'M') ?
                                     func_date_s(s2_s[to0_i], cnt_i) : s2_s[to1_i])
                            + z_mt_n.db_n.day3_s;
                    }
                    else
                        value_s = z_mt_n.db_n.week1_s + func_date_s(s2_s[to0_i], cnt_i) + z_mt_n.db_n.week2_s;

                    // All function results, including _ATAN2, leave through stage 6.
                    to_i = to6_i;
                    break;
                }

                // Once the keyword or function section has resolved the token, the numbered and
                // operator forms are skipped.
                if (to1_i < to_i) break;

                // i now points at the character after '_'; the '&' condition syntax is read from
                // there.
                i = to1_i;

                // &項目
                if (0 < z_n.index(s_s, '&'))
                {
                    // A token such as "_VE&NAME" builds a comparison. The letters between '_' and
                    // '&' choose the operator and how each side is written, and the text after '&'
                    // names the column.
                    string col_s = "";
                    like_length_i = -5;
                    // The letters are read one by one, and a token that ends before the '&' is
                    // reported as an unknown name.
                    if (!(i < z_n.length(s_s))) return set_data_err_b(s2_si);

                    // LIKE : '*'  inS inE
                    if (z_n.equal_b(z_n.get_c(s_s, i), 'L', 'I', 'E'))
                    {
                        data_mark_s = "?";
                        op_s = " LIKE ";
                        like_esc_s = z_n.to_string_s(z_n.get_c(s_s, i));
                    }
                    else if ('N' == z_n.get_c(s_s, i)) like_length_i = to0_i;
                    else if ('V' == z_n.get_c(s_s, i)) data_mark_s = "?";
                    else return set_data_err_b(s2_si);

                    // V also marks the right side for a data lookup. N instead keeps the text
                    // after '&' as a column reference and cuts the left side after its last '.'.
                    i = i + to1_i;
                    if (!(i < z_n.length(s_s))) return set_data_err_b(s2_si);

                    // R is allowed only when N was not given. It adds the same cut after the last
                    // '.' while keeping the data lookup.
                    if ('R' == z_n.get_c(s_s, i))
                    {
                        if (-5 == like_length_i)
                        {
                            like_length_i = to0_i;
                            i++;
                        }
                        else return set_data_err_b(s2_si);
                    }

                    if ('C' == z_n.get_c(s_s, i))
                    {
                        // C drops the left column entirely, so only the operator and the right
                        // side are emitted.
                        like_length_i = -9;
                        i++;
                    }

                    if (i > z_n.length(s_s)) return set_data_err_b(s2_si);

                    // Without LIKE, E gives "=", G gives ">" or ">=" and L gives "<", "<=" or
                    // "<>". If none of these letters appears, no operator is written.
                    if (z_n.equal_b(op_s, ""))
                        if ('E' == z_n.get_c(s_s, i))
                        {
                            op_s = "=";
                            i++;
                        }
                        else
                            if ('G' == z_n.get_c(s_s, i))
                        {
                            op_s = ">";
                            i = i + to1_i;
                            if (i < z_n.length(s_s))
                                if ('E' == z_n.get_c(s_s, i))
                                {
                                    op_end_s = "=";
                                    i++;
                                }
                        }
                        else
                                if ('L' == z_n.get_c(s_s, i))
                        {
                            op_s = "<";
                            i = i + to1_i;
                            if (i < z_n.length(s_s))
                                if ('E' == z_n.get_c(s_s, i))
                                {
                                    op_end_s = "=";
                                    i++;
                                }
                                else
                                    if ('G' == z_n.get_c(s_s, i))
                                {
                                    op_end_s = ">";
                                    i++;
                                }
                        }

                    // The letters must be followed directly by '&'; any other character makes the
                    // token an unknown name.
                    if (!(i < z_n.length(s_s))) return set_data_err_b(s2_si);
                    if ('&' != z_n.get_c(s_s, i)) return set_data_err_b(s2_si);
                    i++;

                    // top_s and right_s both start as the text after '&'; top_s becomes the left
                    // column and right_s the value.
                    string top_s = z_n.substring_s(s_s, i);
                    string right_s = z_n.substring_s(s_s, i);

                    // With the cut active, like_length_i becomes the index of the last '.'. For
                    // "A.B" this is 1, and the column written is "B".
                    if (0 == like_length_i) like_length_i = z_n.last_index(top_s, '.');

                    int sw_data_i = to0_i;

                    // A '$' name is looked up as old data first. Otherwise data_a, set_a and
                    // work_a are searched in that order, then old data again, and an unknown name
                    // fails.
                    if (z_n.equal_b(data_mark_s, "?"))
                    {
                        if (z_n.starts_with_b(top_s, "$"))
                        {
                            if (set_old_data_data_b(z_n.substring_s(top_s, to1_i))) sw_data_i = to1_i;
                        }

                        if (0 == sw_data_i)
                        {
                            if (set_data_data_b(top_s, data_a)) sw_data_i = to1_i;
                            else if (set_data_data_b(top_s, set_a)) sw_data_i = to1_i;
                            else if (set_data_data_b(top_s, work_a)) sw_data_i = to1_i;
                            else if (set_old_data_data_b(top_s)) sw_data_i = to1_i;
                            else return set_data_err_b(s2_si);
                        }
                    }
                    else right_s = z_mt_n.set_alias_column_name_s(right_s);

                    // A found value is converted by sql_data_s, and the field's type becomes the
                    // output type.
                    if (to1_i == sw_data_i)
                    {
                        c = set_data_data_n;
                        right_s = set_data_data_s;
                        type_c_ni.c = set_data_type_c;
                        right_s = z_mt_n.sql_data_s(c, like_esc_s);
                    }

                    // When no cut is active, the left column is qualified through
                    // set_alias_column_name_s.
                    if (-5 == like_length_i)
                        top_s = z_mt_n.set_alias_column_name_s(top_s);

                    // For example, "_VE&NAME" gives the aliased NAME column + "=" + the SQL form
                    // of NAME's value, while "_NE&A.B" gives "B=" + the aliased "A.B".
                    value_s = col_s
                        + (-9 == like_length_i ? "" : z_n.substring_s(top_s,
                                   (-1 <= like_length_i) ? like_length_i + to1_i : to0_i))
                        + op_s + op_end_s + right_s;

                    // Stage 7 keeps c, so suffixes that read field metadata still work on a
                    // comparison.
                    to_i = to7_i;
                    break;
                }

                // _A_
                // データ文字変数
                if (z_n.starts_with_b(s_s, "_A_"))
                {
                    value_s = "";
                    // "_A_" plus one letter gives that letter's position in A..Z as a number, so
                    // "_A_C" gives "3" with type '+'.
                    if (4 == z_n.length(s_s))
                    {
                        if ('A' <= z_n.get_c(s_s, 3) && 'Z' >= z_n.get_c(s_s, 3))
                        {
                            value_s = z_n.to_string_s(z_n.get_c(s_s, 3) - 65 + 1);
                            to_i = to5_i;
                            break;
                        }
                    }

                    return set_data_err_b(s2_si);
                }

                // _A(n)character変数
                if (z_n.starts_with_b(s_s, "_A")
                     && 2 < z_n.length(s_s))
                {
                    value_s = "";
                    // "_A" plus a number from 1 to 26 gives the matching letter, so "_A3" gives
                    // "C". Other numbers, or a non-numeric tail, fail as an unknown name.
                    i = z_n.to_int(z_n.substring_s(s_s, 2), '-', to0_i, to1_i);

                    if (z_n.length(s_s) > 2 && z_n.return_b)
                        if (0 < i && 27 > i)
                        {
                            value_s = z_n.to_string_s((char)(65 + i - 1));
                            to_i = to6_i;
                            break;
                        }

                    return set_data_err_b(s2_si);
                }

                // _NAME$
                if (z_n.starts_with_b(s_s, "_NAME"))
                {
                    // The ## and $$ forms give an empty value. The numbered form returns the
                    // name_s of data_a entry n, where n must be at least 1 and below the entry
                    // count.
                    if (z_n.equal_b(s_s, "_NAME##", "_NAME$$"))
                    {
                        value_s = "";
                        to_i = to6_i;
                        break;
                    }

                    i = z_n.to_int(z_n.substring_s(s_s, 5), '-', to0_i, to1_i);
                    if (z_n.length(s_s) > 5 && z_n.return_b)
                    {
                        if (1 > i || z_n.count(data_a) <= i)
                        {
                            z_n.err_s = "bad number count[" + i + "]";
                            return false;
                        }
                    }
                    else return set_data_err_b(s2_si);

                    value_s = ((ii_data_l)z_n.get_n(data_a, i)).name_s;
                    to_i = to6_i;
                    break;
                }

                // _SELECT
                if (z_n.starts_with_b(s_s, "_SELECT"))
                {
                    // "_SELECT##" and "_SELECT$$" give "SELECT ' '", a select list with a single
                    // blank literal.
                    if (z_n.equal_b(s_s, "_SELECT##", "_SELECT$$"))
                    {
                        value_s = "SELECT ' '";
                        to_i = to6_i;
                        break;
                    }

                    i = z_n.to_int(z_n.substring_s(s_s, 7), '-', to0_i, to1_i);
                    if (z_n.length(s_s) > 7 && z_n.return_b)
                    {
                        if (1 > i || z_n.count(data_a) <= i)
                        {
                            z_n.err_s = "bad number count[" + i + "]";
                            return false;
                        }
                    }
                    else return set_data_err_b(s2_si);

                    // Only _SELECT1 starts with "SELECT " plus the edited sql_select_s; every
                    // other number starts with ",". Used in order, _SELECT1, _SELECT2 and so on
                    // build one column list from select_s of each data_a entry.
                    value_s =
                             (z_n.equal_b(s_s, "_SELECT1") ? "SELECT " +
                             (z_n.equal_b(sql_select_s, "") ? ""
                                      : z_mt_n.edit_s(sql_select_s) + " ") : ",")
                           + select_s((ii_data_l)z_n.get_n(data_a, i));

                    to_i = to6_i;
                    break;
                }

                // _O_TABLE
                if (z_n.starts_with_b(s_s, "_O_TABLE"))
                {
                    // The number is 1-based, so _O_TABLE1 reads o_table_sx[0]. A number out of
                    // range, or one that does not parse, gives the placeholder text "?????"
                    // instead of failing.
                    i = z_n.to_int(z_n.substring_s(s_s, 8), '-', to0_i, to1_i) - 1;
                    if (to0_i > i || z_n.count(o_table_sx) <= i) value_s = "?????";
                    else value_s = o_table_sx[i];
                    to_i = to6_i;
                    break;
                }

                // _TEXT
                ii_zz_l edit_ni = new ii_zz_l();
                if (z_n.starts_with_b(s_s, "_TEXT"))
                {
                    value_s = "";
                    // Only _TEXT1 to _TEXT6 are accepted, and the number is used directly as the
                    // index into text_sx; the text goes through edit_b.
                    i = z_n.to_int(z_n.substring_s(s_s, 5), '-', to0_i, to1_i);
                    if (z_n.length(s_s) > 5 && z_n.return_b)
                        if (0 < i && 7 > i)
                        {
                            z_mt_n.edit_b(edit_ni, text_sx[i]);
                            value_s = edit_ni.s;
                            to_i = to6_i;
                            break;
                        }

                    return set_data_err_b(s2_si);
                }

                // _EXE_PARAMETERn
                if (z_n.starts_with_b(s_s, "_EXE_PARAMETER"))
                {
                    value_s = "";
                    // _EXE_PARAMETER1 reads parameter_sx[0]. A missing array or an index past its
                    // end gives an empty value rather than an error.
                    i = z_n.to_int(z_n.substring_s(s_s, 14), '-', to0_i, to1_i);
                    if (z_n.return_b)
                        if (0 < i && null != z_n.parameter_sx && i - 1 < z_n.count(z_n.parameter_sx))
                            value_s = z_n.parameter_sx[i - 1];
                    to_i = to6_i;
                    break;
                }

                // _ORDER_BY
                if (z_n.starts_with_b(s_s, "_ORDER_BY"))
                {
                    // "_ORDER_BY1" gives "ORDER BY 1" and the ## and $$ forms give a blank. Any
                    // other tail is appended after a comma, so "_ORDER_BY2" gives ",2".
                    value_s = (z_n.equal_b(s_s, "_ORDER_BY1") ? "ORDER BY 1" :
                             z_n.equal_b(s_s, "_ORDER_BY##", "_ORDER_BY$$") ? " " : ","
                             + z_n.substring_s(s_s, 9));
                    to_i = to6_i;
                    break;
                }

                // _ORDER1
                if (z_n.starts_with_b(s_s, "_ORDER"))
                {
                    // The ## and $$ forms reset order_by_s, so that the next numbered _ORDER opens
                    // a fresh clause.
                    if (z_n.equal_b(s_s, "_ORDER##", "_ORDER$$"))
                    {
                        value_s = " ";
                        order_by_s = "ORDER BY ";
                        to_i = to6_i;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(s_s, 6), '-', to0_i, to1_i);
                    if (z_n.length(s_s) > 6 && z_n.return_b)
                    {
                        // When _GROUP1 has set up a CUBE or ROLLUP wrapper, ORDER BY output is
                        // suppressed: _ORDER1 emits only cube_rollup_s to close the wrapper, and
                        // other numbers emit nothing. _GROUP tokens therefore have to be resolved
                        // before _ORDER tokens.
                        if (z_n.equal_b(cube_rollup_s, ""))
                        {
                            if (1 == i) order_by_s = "ORDER BY ";
                            string asc_desc_s = "";
                            if (z_n.count(data_a) > i)
                            {
                                // A field with mark3_s "C" is left out without consuming the
                                // "ORDER BY " prefix, and "D" adds " DESC".
                                if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark3_s, "C"))
                                {
                                    value_s = "";
                                    to_i = to6_i;
                                    break;
                                }
                                if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark3_s, "D"))
                                    asc_desc_s = " DESC";
                            }

                            // For example, _ORDER1 and then _ORDER3 with mark3_s "D" give "ORDER
                            // BY 1" and then ",3 DESC". The column is written by its number, not
                            // its name.
                            value_s = order_by_s + z_n.substring_s(s_s, 6) + asc_desc_s;
                            order_by_s = ",";
                        }
                        else
                            value_s = (to1_i == i ? cube_rollup_s : "");

                        to_i = to6_i;
                        break;
                    }
                }

                // GROUP1
                if (z_n.starts_with_b(s_s, "_GROUP"))
                {
                    // The ## and $$ forms reset group_by_s to start a new GROUP BY clause.
                    if (z_n.equal_b(s_s, "_GROUP##", "_GROUP$$"))
                    {
                        value_s = " ";
                        group_by_s = "GROUP BY ";
                        to_i = to6_i;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(s_s, 6), '-', to0_i, to1_i);
                    if (z_n.length(s_s) > 6 && z_n.return_b)
                    {
                        // cube/rollup
                        if (1 == i)
                        {
                            // _GROUP1 starts a new clause and, based on the CONTROL_IX flags, may
                            // open a CUBE or ROLLUP wrapper. The matching close goes into
                            // cube_rollup_s, which is ")" when no second fragment exists.
                            cube_rollup_s = "";
                            group_by_s = "GROUP BY ";

                            if (to1_i == CONTROL_IX[C_CUBE])
                            {
                                group_by_s = group_by_s + (z_n.equal_b(z_mt_n.db_n.cube1_s,
                                                                                 "") ? "" : z_mt_n.db_n.cube1_s + "(");
                                cube_rollup_s = (z_n.equal_b(z_mt_n.db_n.cube2_s,
                                                                 "") ? ")" : z_mt_n.db_n.cube2_s + " ");
                            }
                            else
                                    if (to1_i == CONTROL_IX[C_ROLLUP])
                            {
                                group_by_s = group_by_s + (z_n.equal_b(z_mt_n.db_n.rollup1_s,
                                                                                 "") ? "" : z_mt_n.db_n.rollup1_s + "(");
                                cube_rollup_s = (z_n.equal_b(z_mt_n.db_n.rollup2_s,
                                                                 "") ? ")" : z_mt_n.db_n.rollup2_s + " ");
                            }
                        }

                        // Only fields whose mark4_s is "G" are written, with the first prefixed by
                        // group_by_s ("GROUP BY " plus any wrapper) and later ones by ",". Other
                        // numbers give nothing.
                        if (z_n.count(data_a) <= i
                           || !(z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark4_s,
                                          "G")))
                        {
                            value_s = "";
                            to_i = to6_i;
                            break;
                        }

                        value_s = group_by_s + select_s((ii_data_l)z_n.get_n(data_a, i));
                        group_by_s = ",";
                        to_i = to6_i;
                        break;
                    }
                }

                // _SQL_VALUE_
                if (z_n.starts_with_b(s_s, "_SQL_VALUE_"))
                {
                    // _SQL_VALUE_n reads the n-th value, counting from 1, from the flat list in
                    // sql0_a. Numbers below 1 are an error.
                    i = z_n.to_int(z_n.substring_s(s_s, 11), '-', to0_i, to1_i);
                    if (z_n.length(s_s) > 11 && z_n.return_b)
                    {
                        if (1 > i)
                        {
                            z_n.err_s = "bad _SQL_VALUE_[" + i + "]";
                            return false;
                        }
                    }
                    else return set_data_err_b(s2_si);

                    // A number past the end of the list gives an empty value, not an error.
                    if (z_n.count(sql0_a) < i) value_s = "";
                    else value_s = (string)z_n.get_n(sql0_a, i = i - 1);
                    // The list is row-major, so the position is mapped back to a data_a column
                    // through the column count. With 3 columns, _SQL_VALUE_5 reads index 4, whose
                    // column is 1 + 4 % 3 = 2. Its type then comes from data_a entry 2.
                    if (0 != sql_column_cnt_ix[to0_i]) i = to1_i + i % sql_column_cnt_ix[to0_i];
                    if (0 != sql_column_cnt_ix[to0_i] && z_n.count(data_a) > i)
                        type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(data_a, i)).type1_s, to0_i);
                    to_i = to6_i;
                    break;
                }

                if (z_n.starts_with_b(s_s, "_MP_") || z_n.starts_with_b(s_s, "_MX_") ||
                     z_n.starts_with_b(s_s, "_WP_") || z_n.starts_with_b(s_s, "_WX_"))
                {
                    // An 8-character form such as "_WP_0001" passes characters 4 to 7 as the
                    // permission argument of _pmx_s, with the current real/test and input/output
                    // settings.
                    if (8 == z_n.length(s_s))
                    {
                        value_s = _pmx_s(s_s, z_n.real_test_s, z_n.inp_out_s,
                                                z_n.substring_s(s_s, 4, 4), job_part_s);
                        to_i = to6_i;
                        break;
                    }

                    // A 13-character form such as "_WP_REAL_0001" also replaces the real/test
                    // argument with characters 4 to 7.
                    if (13 == z_n.length(s_s) && '_' == z_n.get_c(s_s, 8))
                    {
                        value_s = _pmx_s(s_s, z_n.substring_s(s_s, 4, 4), z_n.inp_out_s,
                                      z_n.substring_s(s_s, 9, 4), job_part_s);
                        to_i = to6_i;
                        break;
                    }

                    if ('M' == z_n.get_c(s_s, 2)) return set_data_err_b(s2_si);

                    // A 10-character form such as "_WP_I_0001" passes character 4 as the
                    // input/output argument, with the permission after the second '_'.
                    if (10 == z_n.length(s_s) && '_' == z_n.get_c(s_s, 5))
                    {
                        value_s = _pmx_s(s_s, z_n.real_test_s,
                            z_n.substring_s(s_s, 4, 1), z_n.substring_s(s_s, 6, 4), job_part_s);
                        to_i = to6_i;
                        break;
                    }

                    // A 12-character form such as "_WP_INP_0001" passes three input/output
                    // characters.
                    if (12 == z_n.length(s_s) && '_' == z_n.get_c(s_s, 7))
                    {
                        value_s = _pmx_s(s_s, z_n.real_test_s,
                            z_n.substring_s(s_s, 4, 3), z_n.substring_s(s_s, 8, 4), job_part_s);
                        to_i = to6_i;
                        break;
                    }

                    // The 15-character and 17-character forms give real/test, input/output and
                    // permission together; "_WP_REAL_I_0001" is one example.
                    if (15 == z_n.length(s_s) && '_' == z_n.get_c(s_s, 8) &&
                         '_' == z_n.get_c(s_s, 10))
                    {
                        value_s = _pmx_s(s_s, z_n.substring_s(s_s, 4, 4),
                                      z_n.substring_s(s_s, 9, 1), z_n.substring_s(s_s, 11, 4), job_part_s);
                        to_i = to6_i;
                        break;
                    }

                    if (17 == z_n.length(s_s) && '_' == z_n.get_c(s_s, 8) &&
                         '_' == z_n.get_c(s_s, 12))
                    {
                        value_s = _pmx_s(s_s, z_n.substring_s(s_s, 4, 4),
                                      z_n.substring_s(s_s, 9, 3), z_n.substring_s(s_s, 13, 4), job_part_s);
                        to_i = to6_i;
                        break;
                    }

                    return set_data_err_b(s2_si);
                }

                // _MA_0000_00
                if (z_n.starts_with_b(s_s, "_MA_"))
                {
                    // The permission is read from the database. The key combines
                    // menu_permission_s, part_s and the text after "_MA_", and each part is passed
                    // through sql_string_s before it is placed in the query.
                    rc = z_mt_n.sql_n.sql_dbo_zzzz("SELECT SYSTEM_ETC FROM "
                         + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_PART2:"
                         + z_mt_n.sql_string_s(z_n.menu_permission_s) + z_mt_n.sql_string_s(z_n.part_s)
                         + "' AND SYSTEM_KEY2='" + z_mt_n.sql_string_s(z_n.substring_s(s_s, 4)) + "' AND Z_CANCEL=' '");

                    // A failed query, or one that returns no rows, is an error that names the key
                    // that was searched.
                    if (rc != 0 || 0 == z_n.count(z_mt_n.sql_n.sql_a))
                    {
                        z_n.err_s = "(" + s_s + ") not found ZZZZZZ_ETC_TABLE/"
                             + "ZZZZZZ_PART2:" + z_n.menu_permission_s + z_n.part_s
                             + "/" + z_n.substring_s(s_s, 4);
                        return false;
                    }

                    // From the first row returned, the first 4 characters are used as the
                    // permission for _pmx_s("_MP", ...), and characters 4 and 5 are appended to
                    // the result.
                    string etc_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, to0_i);
                    value_s = _pmx_s("_MP", z_n.real_test_s, "",
                                          z_n.substring_s(etc_s, to0_i, 4), job_part_s) + z_n.substring_s(etc_s, 4, 2);
                    to_i = to6_i;
                    break;
                }

                // _UNION_ALL
                if (z_n.starts_with_b(s_s, "_UNION_ALL"))
                {
                    // The ##, $$ and 1 forms give nothing and every other form gives the keyword,
                    // so a series of queries gets UNION ALL only between them. _UNION_ALL is
                    // tested first because it also starts with "_UNION".
                    if (z_n.equal_b(s_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$"))
                        value_s = "";
                    else value_s = "UNION ALL";

                    to_i = to6_i;
                    break;
                }

                // _UNION
                if (z_n.starts_with_b(s_s, "_UNION"))
                {
                    if (z_n.equal_b(s_s, "_UNION1", "_UNION##", "_UNION$$"))
                        value_s = "";
                    else value_s = "UNION";

                    to_i = to6_i;
                    break;
                }

                // _FROM
                if (z_n.starts_with_b(s_s, "_FROM"))
                {
                    // The ## and $$ forms give a blank. _FROMn returns join_a entry n-1 and
                    // accepts numbers from 1 up to the join count, which _FROM_COUNT reports.
                    if (z_n.equal_b(s_s, "_FROM##", "_FROM$$"))
                    {
                        value_s = " ";
                        to_i = to6_i;
                        break;
                    }

                    i = z_n.to_int(z_n.substring_s(s_s, 5), '-', to0_i, to1_i);
                    if (z_n.length(s_s) > 5 && z_n.return_b)
                    {
                        if (to1_i > i || z_n.count(join_a) < i)
                        {
                            z_n.err_s = "over (_FROM" + i + " > _FROM_COUNT(" + z_n.count(join_a) + "))";
                            return false;
                        }

                        // x_s is set to the alias of this join before its text goes through
                        // edit_b; the _X keyword returns x_s afterwards.
                        z_n.x_s = z_mt_n.alias_s(
                               ((string)z_n.get_n(join_alias_my_a, i - to1_i)));
                        value_s = (string)z_n.get_n(join_a, i - to1_i);

                        z_mt_n.edit_b(edit_ni, value_s);
                        value_s = edit_ni.s;
                        to_i = to6_i;
                        break;
                    }
                }

                // WHEREword
                if (z_n.starts_with_b(s_s, "_WHERE"))
                {
                    // The ## and $$ forms reset the connector to "WHERE" for the next condition.
                    // _WHERE_AND and the numbered _WHERE forms use the same where_and_s state.
                    if (z_n.equal_b(s_s, "_WHERE##", "_WHERE$$"))
                    {
                        value_s = " ";
                        where_and_s = "WHERE";
                        to_i = to6_i;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(s_s, 6), '-', to0_i, to1_i);
                    if (z_n.length(s_s) > 6 && z_n.return_b)
                    {
                        if (to1_i > i || z_n.count(set_a) <= i)
                        {
                            z_n.err_s = "over (_WHERE" + i + " > _SET_COUNT(" + (z_n.count(set_a) - to1_i) + "))";
                            return false;
                        }

                        // _WHERE1 always restarts with "WHERE". A set_a entry with a blank where_s
                        // emits nothing and leaves the connector unchanged.
                        if (to1_i == i) where_and_s = "WHERE";

                        if (z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(set_a, i)).where_s), ""))
                            value_s = "";
                        else
                        {
                            // For example, "A=1" in entry 1 and "B=2" in entry 2 give "
                            // WHERE(A=1)" and then " AND  (B=2)". If entry 1 is blank, _WHERE2
                            // opens with " WHERE(B=2)" instead.
                            value_s = " " + where_and_s + (z_n.equal_b(where_and_s, "AND") ? "  " : "")
                                     + "(" + z_n.trim_s(
                                     ((ii_data_l)z_n.get_n(set_a, i)).where_s) + ")";
                            where_and_s = "AND";
                        }

                        to_i = to6_i;
                        break;
                    }
                }

                // outer _LEFTI
                if (z_n.starts_with_b(s_s, "_LEFT"))
                {
                    // The ## and $$ forms give a blank. _LEFTn may emit a LEFT OUTER JOIN for
                    // data_a entry n, where n must be at least 1 and below the entry count.
                    if (z_n.equal_b(s_s, "_LEFT##", "_LEFT$$"))
                    {
                        value_s = " ";
                        to_i = to6_i;
                        break;
                    }

                    i = z_n.to_int(z_n.substring_s(s_s, 5), '-', to0_i, to1_i);
                    if (z_n.length(s_s) > 5 && z_n.return_b)
                    {
                        if (to1_i > i || z_n.count(data_a) <= i)
                        {
                            z_n.err_s = "over (_LEFT" + i + " > _DATA_COUNT("
                                 + (z_n.count(data_a) - to1_i) + "))";
                            return false;
                        }

                        ii_zz_l alias1_ni = new ii_zz_l();
                        ii_zz_l alias2_ni = new ii_zz_l();
                        ii_zz_l alias3_ni = new ii_zz_l();
                        ii_zz_l alias4_ni = new ii_zz_l();

                        // alias_s fills four flags through alias1_ni to alias4_ni from the field,
                        // and its result becomes x_s for the join text below.
                        z_n.x_s = z_mt_n.alias_s(alias1_ni, alias2_ni, alias3_ni, alias4_ni,
                                                         (ii_data_l)z_n.get_n(data_a, i));

                        // A join is written only when the fourth flag is set and the other three
                        // are all zero; every other combination gives an empty value.
                        if (0 != alias3_ni.i || 0 == alias4_ni.i || 0 != alias2_ni.i || 0 != alias1_ni.i)
                        {
                            value_s = "";
                            to_i = to6_i;
                            break;
                        }

                        // Fields whose dictionary check does not start with SECTION2, SELECT2 or
                        // LISTBOX2 get no join either.
                        if (!z_n.starts_with_b(
                                 ((ii_data_l)z_n.get_n(data_a, i)).dictionary_check_s, "SECTION2")
                              && !z_n.starts_with_b(
                                 ((ii_data_l)z_n.get_n(data_a, i)).dictionary_check_s, "SELECT2")
                              && !z_n.starts_with_b(
                                 ((ii_data_l)z_n.get_n(data_a, i)).dictionary_check_s, "LISTBOX2"))
                        {
                            value_s = "";
                            to_i = to6_i;
                            break;
                        }

                        // The join text joins the dictionary table on the field's column equal to
                        // dictionary_left_s. It carries "?_X?" markers and is passed through
                        // edit_b after x_s has been set above.
                        value_s = "LEFT OUTER JOIN "
                                         + ((ii_data_l)z_n.get_n(data_a, i)).dictionary_table_s
                                         + " ?_X?" + z_n.new_line_s()
                                         + " ON  " + z_mt_n.set_alias_s(
                                     z_n.trim_s(((ii_data_l)z_n.get_n(data_a, i)).name_s))
                                         + "." + z_n.dot_string_s(
                                                      ((ii_data_l)z_n.get_n(data_a, i)).name_s) + "=?_X?."
                                         + ((ii_data_l)z_n.get_n(data_a, i)).dictionary_left_s;

                        z_mt_n.edit_b(edit_ni, value_s);
                        value_s = edit_ni.s;

                        to_i = to6_i;
                        break;
                    }
                }

                // data項目変換
                i = z_n.to_int(z_n.substring_s(s_s, to1_i), '-', to0_i, to1_i);
                // A plain "_n" gives the aliased column name of data_a entry n; "_2", for example,
                // names entry 2. Any other unmatched '_' token goes on to the prefix checks.
                if (z_n.length(s_s) > to1_i && z_n.return_b)
                {
                    if (to1_i > i || z_n.count(data_a) <= i)
                    {
                        z_n.err_s = "bad (data count[" + i + "])";
                        return false;
                    }

                    value_s = z_mt_n.set_alias_column_name_s(((ii_data_l)z_n.get_n(data_a, i)).name_s);

                    to_i = to6_i;
                    break;
                }
            }

            // i is reset before the prefix lookups, which pass it to find_name_b through
            // find_name_i.
            i = to0_i;
            // Names shorter than 2 characters skip the prefix checks and go straight to the data
            // lookup at stage 2.
            if (z_n.length(s_s) < 2) { to_i = to2_i; break; }

            int table_sw_i = to0_i;

            // ^_?????_
            if (z_n.starts_with_b(s_s, "^"))
            {
                // table_sw_i makes a found '^' link return a table name instead of the stored
                // value.
                table_sw_i = to1_i;
                int under_i = z_n.index(s_s, '_');
                // "^ABC" becomes "@ZZZZZZ_LINK_ABC_" + the first character of real_test_s + "_" +
                // job_permission_s. "^ABC_0001" uses 0001 in place of the job permission. A '_' at
                // position 1 or at the very end counts as no separator.
                if (2 > under_i || under_i + to1_i == z_n.length(s_s))
                {
                    s_s = "@ZZZZZZ_LINK_" + z_n.substring_s(s_s, to1_i) + "_"
                        + z_n.substring_s(z_n.real_test_s, to0_i, to1_i) + '_' + job_permission_s;
                }
                else
                {
                    s_s = "@ZZZZZZ_LINK_" + z_n.substring_s(s_s, to1_i, under_i - to1_i) + "_"
                        + z_n.substring_s(z_n.real_test_s, to0_i, to1_i) + '_' + z_n.substring_s(s_s, under_i + to1_i);
                }
            }

            if (z_n.starts_with_b(s_s, "@"))
            {
                // '@' names are refused when program_c is 'F'.
                if ('F' == z_mt_n.program_c)
                {
                    z_n.err_s = "bad (data name file-job @..) (" + s2_si + ")";
                    return false;
                }

                // find_name_b gets the index through find_name_i and hands back its result through
                // find_name_i and find_name_data_n, which are copied into i and c.
                find_name_i = i;
                bool bool_b;
                bool_b = find_name_b(z_n.substring_s(s_s, to1_i), z_n.fix_a);
                i = find_name_i;
                c = find_name_data_n;
                if (bool_b)
                {
                    // A '^' link returns "I_" + system_s + "_" + the stored data. A plain '@' name
                    // goes to stage 4, which reads c.data_s and its type.
                    if (to1_i == table_sw_i)
                    {
                        value_s = "I_" + z_n.system_s + "_" + c.data_s;
                        to_i = to6_i;
                        break;
                    }

                    to_i = to4_i;
                    break;
                }

                // When the error control flag is set, an unknown '@' name yields an empty value
                // instead of failing.
                if (0 != CONTROL_IX[C_ERROR])
                {
                    value_s = "";
                    to_i = to6_i;
                    break;
                }

                return set_data_err_b(s2_si);
            }

            if (z_n.starts_with_b(s_s, "&"))
            {
                find_name_i = i;
                bool bool_b;
                // Names of the form "&.COL" get table_alias_s inserted after the '&' before they
                // are searched for in table_a.
                bool_b = find_name_b(z_n.starts_with_b(s_s, "&.") ? "&" + table_alias_s
                                                              + z_n.substring_s(s_s, to1_i) : s_s, table_a);
                i = find_name_i;
                c = find_name_data_n;
                if (bool_b)
                {
                    to_i = to4_i;
                    break;
                }

                return set_data_err_b(s2_si);
            }

            // '$' names read saved old data; program_c 'T' refuses them.
            if (z_n.starts_with_b(s_s, "$"))
            {
                if ('T' == z_mt_n.program_c)
                {
                    z_n.err_s = "bad (data name time-job $..) (" + s2_si + ")";
                    return false;
                }

                bool bool_b = set_old_data_data_b(z_n.substring_s(s_s, to1_i));
                value_s = set_data_data_s;
                type_c_ni.c = set_data_type_c;
                if (bool_b)
                {
                    to_i = to6_i;
                    break;
                }

                // If old data has no such name, $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_n are
                // answered from an earlier program in the list. The defaults are "0" for the
                // counts and "" for the value.
                if (z_n.equal_b(s_s, "$_SQL_COUNT", "$_SQL_COLUMN") ||
                     z_n.starts_with_b(s_s, "$_SQL_VALUE_"))
                {
                    if (z_n.equal_b(s_s, "$_SQL_COUNT", "$_SQL_COLUMN"))
                    {
                        value_s = "0"; to_i = to5_i;
                    }
                    else
                    {
                        value_s = ""; to_i = to6_i;
                    }

                    // The search starts at the second-to-last entry and walks backward, skipping
                    // entries whose program_s is "NOT".
                    int program_i = z_n.count(z_mt_n.program_list_n.a) - to2_i;
                    while (to0_i <= program_i)
                    {
                        ii_program_l program_n = (ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, program_i);

                        // The first program that is not skipped answers the query, and the loop
                        // stops there even if the value is missing.
                        if (!z_n.equal_b(program_n.program_s, "NOT"))
                        {
                            if (z_n.starts_with_b(s_s, "$_SQL_VALUE_"))
                            {
                                i = z_n.to_int(z_n.substring_s(s_s, 12), '-', to0_i, to1_i);
                                if (z_n.length(s_s) > 12 && z_n.return_b)
                                {
                                    if (to1_i > i) return set_data_err_b(s2_si);
                                }
                                else return set_data_err_b(s2_si);

                                // This has the same layout as _SQL_VALUE_: a 1-based row-major
                                // value, with its type taken from the matching column of that
                                // program's data_a.
                                if (!(z_n.count(program_n.sql0_a) < i))
                                    value_s = (string)z_n.get_n(program_n.sql0_a, i = i - to1_i);
                                // With no column count, i is set to the data count, so the type
                                // check below fails and the type stays as set before.
                                i = 0 != program_n.sql_column_cnt_ix[to0_i] ? to1_i + i % program_n.sql_column_cnt_ix[to0_i] : z_n.count(program_n.data_a);
                                if (z_n.count(program_n.data_a) > i)
                                    type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(program_n.data_a, i)).type1_s, to0_i);
                                break;
                            }

                            if (z_n.equal_b(s_s, "$_SQL_COUNT"))
                            {
                                value_s = "" + program_n.sql_record_cnt_ix[to0_i];
                                to_i = to5_i;
                                break;
                            }

                            if (z_n.equal_b(s_s, "$_SQL_COLUMN"))
                            {
                                value_s = "" + program_n.sql_column_cnt_ix[to0_i];
                                to_i = to5_i;
                                break;
                            }
                        }

                        program_i--;
                    }

                    break;
                }

                return set_data_err_b(s2_si);
            }

            // '#' names are searched in common_a. program_c 'T' refuses them unless sw_cgi is
            // nonzero.
            if (z_n.starts_with_b(s_s, "#"))
            {
                if ('T' == z_mt_n.program_c && 0 == z_n.sw_cgi)
                {
                    z_n.err_s = "bad (data name time-job #..) (" + s2_si + ")";
                    return false;
                }

                find_name_i = i;
                bool bool_b;
                bool_b = find_name_b(s_s, z_n.common_a);
                i = find_name_i;
                c = find_name_data_n;
                if (bool_b)
                {
                    to_i = to4_i;
                    break;
                }

                // A missing '#' name fails only when sw_ii is 1; otherwise it resolves to an empty
                // value.
                if (to1_i == sw_ii)
                {
                    z_n.err_s = "not found (data name) (#" + s2_si + ")";
                    return false;
                }

                value_s = "";
                to_i = to6_i;
                break;
            }

            // '!' names always resolve to empty, but are refused when program_c is 'T' or when
            // now_kind_s starts with "STOP".
            if (z_n.starts_with_b(s_s, "!"))
            {
                if ('T' == z_mt_n.program_c)
                {
                    z_n.err_s = "bad (data name time-job !..) (" + s2_si + ")";
                    return false;
                }

                if (z_n.starts_with_b(now_kind_s, "STOP"))
                {
                    z_n.err_s = "bad (data name STOP.. !..) (" + s2_si + ")";
                    return false;
                }
                value_s = "";
                to_i = to6_i;
                break;
            }

            // Any other name leaves to_i below 2 and is looked up as a plain data name next.
            break;
        }

        // A plain name is searched in data_a, then set_a, then work_a, and failure in all three is
        // reported as an unknown name.
        if (to2_i >= to_i)
        {
            if (set_data_data_b(s_s, data_a)) to_i = to3_i;
            else if (set_data_data_b(s_s, set_a)) to_i = to3_i;
            else if (set_data_data_b(s_s, work_a)) to_i = to3_i;
            else return set_data_err_b(s2_si);
        }
        // The closing stages cascade: each one runs for every to_i up to its number. A stage-3
        // result therefore also reaches the output stage, while a stage-5 result also passes
        // through stage 6.
        if (to3_i >= to_i)
        {
            c = set_data_data_n;
            value_s = set_data_data_s;
            type_c_ni.c = set_data_type_c;
            to_i = to7_i;
        }
        // Stage 4 takes the value and the first character of type1_s from c, with an empty type1_s
        // giving ' '.
        if (to4_i >= to_i) { value_s = c.data_s; type_c_ni.c = 1 > z_n.length(c.type1_s) ? ' ' : z_n.get_c(c.type1_s, to0_i); to_i = to7_i; }
        // Stage 5 results are count-like and always typed '+', replacing any type set earlier.
        if (to5_i >= to_i) type_c_ni.c = '+';
        // Stages 5 and 6 drop c, so a metadata suffix on a keyword result fails instead of reading
        // an unrelated record.
        if (to6_i >= to_i) c = null;
        if (to7_i >= to_i)
        {
            // Without a slice the value passes through unchanged; with one, set_unicode_s gets the
            // start, the length (-1 if none was given) and the mode.
            if (-1 == start_ni.i) s_ni.s = value_s;
            else s_ni.s = z_n.set_unicode_s(value_s, start_ni.i, length_ni.i, unicode_sw_i);

            // The suffix works on the sliced value. The first group of suffixes needs only the
            // text, and any other suffix needs the field record in c.
            if (!(z_n.equal_b(suffix_s, "")))
            {
                if (z_n.equal_b(suffix_s, "@COUNT"))
                {
                    // The count suffixes replace the value with a number and set type '+'; for
                    // example, @LENGTH on "ABC" gives "3".
                    s_ni.s = z_n.to_string_s(z_n.unicode_length(s_ni.s));

                    type_c_ni.c = '+';
                }
                else if (z_n.equal_b(suffix_s, "@FORM_LENGTH"))
                {
                    s_ni.s = z_n.to_string_s(z_n.form_length(s_ni.s));

                    type_c_ni.c = '+';
                }
                else if (z_n.equal_b(suffix_s, "@LENGTH"))
                {
                    s_ni.s = z_n.to_string_s(z_n.length(s_ni.s));

                    type_c_ni.c = '+';
                }
                else if (z_n.equal_b(suffix_s, "@LOWER"))
                {
                    s_ni.s = z_n.lower_s(s_ni.s);

                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@UPPER"))
                {
                    s_ni.s = z_n.upper_s(s_ni.s);

                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@ARG"))
                {
                    s_ni.s = z_n.arg_set_s(s_ni.s);

                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@CODE"))
                {
                    // @CODE gives "1" for an empty value; otherwise kind_code is applied to the
                    // first character.
                    s_ni.s = (z_n.equal_b(s_ni.s, "") ? "1" :
                                z_n.to_string_s(
                                     z_n.kind_code(z_n.get_c(s_ni.s, to0_i))));

                    type_c_ni.c = '+';
                }
                else if (z_n.equal_b(suffix_s, "@CODE39"))
                {
                    s_ni.s = z_n.code39_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@DATE_GOOD"))
                {
                    s_ni.s = z_n.date_good_s(s_ni.s, to0_i);

                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@DATETIME"))
                {
                    s_ni.s = z_n.date_time_edit_s(s_ni.s, 2);

                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@DATETIME_GOOD"))
                {
                    s_ni.s = z_n.date_time_good_s(s_ni.s);

                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@DIGIT11"))
                {
                    s_ni.s = z_n.digit11_s(s_ni.s);

                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@EDIT_ERROR"))
                {
                    z_mt_n.edit_b(s_ni, s_ni.s);

                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@FULL_SIZE"))
                {
                    s_ni.s = z_n.full_size_s(s_ni.s);

                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@JAN"))
                {
                    s_ni.s = z_n.jan_s(s_ni.s);

                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@NEXT"))
                {
                    s_ni.s = z_n.next_s(s_ni.s);

                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@SPACE"))
                {
                    // @SPACE replaces every character below ' ' with a space and keeps the length.
                    // It does not change the type.
                    string space_src_s = s_ni.s;
                    s_ni.s = "";
                    for (i = to0_i; i < z_n.length(space_src_s); i++)
                        s_ni.s = s_ni.s + (' ' > z_n.get_c(space_src_s, i) ?
                                             ' ' : z_n.get_c(space_src_s, i));
                }
                else if (z_n.equal_b(suffix_s, "@SPACE_ERASE"))
                {
                    s_ni.s = z_n.replace_s(s_ni.s, " ", "");

                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(suffix_s, "@TRIM"))
                {
                    s_ni.s = z_n.trim_s(s_ni.s);

                    type_c_ni.c = ' ';
                }
                else
                {
                    // The remaining suffixes read fields of c; when c was dropped, or when a
                    // suffix is unknown, set_data_err2_b reports it.
                    if (null == c) return set_data_err2_b(suffix_s);
                    if (z_n.equal_b(suffix_s, "@LENGTH0"))
                    {
                        s_ni.s = z_n.to_string_s(c.length0);

                        type_c_ni.c = '+';
                    }
                    else if (z_n.equal_b(suffix_s, "@LENGTH1"))
                    {
                        s_ni.s = z_n.to_string_s(c.length1);

                        type_c_ni.c = '+';
                    }
                    else if (z_n.equal_b(suffix_s, "@LENGTH2"))
                    {
                        s_ni.s = z_n.to_string_s(c.length2);

                        type_c_ni.c = '+';
                    }
                    else if (z_n.equal_b(suffix_s, "@MARK1"))
                    {
                        s_ni.s = z_n.to_string_s(c.mark1_c);

                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(suffix_s, "@MARK2"))
                    {
                        s_ni.s = z_n.to_string_s(c.mark2_c);

                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(suffix_s, "@MARK3"))
                    {
                        s_ni.s = c.mark3_s;

                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(suffix_s, "@MARK4"))
                    {
                        s_ni.s = c.mark4_s;

                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(suffix_s, "@OLD"))
                    {
                        // @OLD returns the saved data_save_s and restores the field's own type in
                        // the same way stage 4 does.
                        s_ni.s = c.data_save_s;

                        type_c_ni.c = 1 > z_n.length(c.type1_s) ? ' ' : z_n.get_c(c.type1_s, to0_i);
                    }
                    else if (z_n.equal_b(suffix_s, "@SELECT"))
                    {
                        s_ni.s = c.select_s;

                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(suffix_s, "@TITLE"))
                    {
                        s_ni.s = c.title_s;

                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(suffix_s, "@TYPE1"))
                    {
                        s_ni.s = c.type1_s;

                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(suffix_s, "@TYPE2"))
                    {
                        s_ni.s = z_n.to_string_s(c.type2_c);

                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(suffix_s, "@WHERE"))
                    {
                        s_ni.s = c.where_s;
                        type_c_ni.c = ' ';
                    }
                    else return set_data_err2_b(suffix_s);
                }
            }
        }

        if (to0_i == f_point_i) return true;

        s_ni.s = name_s + like_s + (z_n.equal_b(quot1_s, "'") ? z_mt_n.db_n.n_s : "")
                   + quot1_s + quot2_s + ((z_n.equal_b(quot1_s, "") && z_n.equal_b(s_ni.s, "")) ? "0" : "") + s_ni.s + end_s + quot1_s;

        return true;
    }
}
