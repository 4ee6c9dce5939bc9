/*
 * Resolves one data name into its text value and a one-character type code, both handed back
 * through the two ii_zz_l holders, and returns false with an error recorded when the name cannot
 * be resolved. Quoted literals and numeric or hex constants are settled at once; otherwise a
 * trailing [start;end] range and an @attribute are split off, underscore names are matched against
 * a large table of built-ins and function forms, names starting with ^, @, &, $, # or ! are looked
 * up in their own lists, and anything left is searched in data_a, set_a and work_a. The state
 * number get_data_move_sw_i carries the chosen path through a chain of ordered checks that fill in
 * value, type and data_n, then apply the range and the attribute. Several handlers read and
 * rewrite fields kept between calls (where_and_s, order_by_s, group_by_s, cube_rollup_s,
 * continue_s, o_sql_s, o_into_s), so the order in which a caller resolves names changes the text
 * produced.
 */
using System;

public partial class ii_program_l
{
    /// <summary>
    /// Returns true with s_ni.s holding the resolved text and type_c_ni.c its type code: '+' for
    /// numeric results, '-' for literal numbers, and ' ' or a data item's type letter otherwise.
    /// Returns false on any lookup or syntax error, mostly with z_n.err_s set or through
    /// set_data_err_b. The name is s1_si followed by s2_si, while error messages quote only s2_si.
    /// sw_ii is read only for '#' names, where the value 1 turns a missing common item into an
    /// error instead of an empty result.
    /// </summary>
    private bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii)
    {
        // Scratch index shared by the hex loop, the attribute split, the numbered-suffix handlers
        // and the @SPACE loop; each of these assigns it before reading it, so no value is carried
        // from one handler to the next.
        int position_i = 0;

        // The lookup works on the two parts joined, so a caller may pass a prefix in s1_si and the
        // rest in s2_si, or the whole name in either one.
        string data_name_s = s1_si + s2_si;
        // Outputs start as an empty string with type ' '; these are the values left behind by
        // every early return that does not set them itself.
        s_ni.s = "";
        type_c_ni.c = ' ';
        ii_data_l data_n = new ii_data_l();

        // Start and end of the optional [start;end] range; -1 means no range was given, and in
        // that case the value is returned whole at the end.
        ii_zz_l unicode_start_ni = new ii_zz_l();
        ii_zz_l unicode_end_ni = new ii_zz_l();
        unicode_start_ni.i = -1;
        unicode_end_ni.i = -1;
        // Stays 1 unless the range is written with two semicolons, as in "NAME[2;;5]", which sets
        // it to 0; it is passed unchanged to z_n.set_unicode_s together with the start and end.
        int request_sw_i = 1;
        // value_s holds the resolved value before the range and the attribute are applied;
        // attribute_s holds the upper-cased "@..." suffix, or "" when there is none.
        string value_s = "";
        string attribute_s = "";

        string unicode_form_s;

        // Holders for word_b and compute_b: position_ni is the scan position inside the range
        // text, get_data_1_s_ni the word just read, and get_data_1_type_c_ni the terminator that
        // ended it.
        ii_zz_l position_ni = new ii_zz_l();
        ii_zz_l get_data_1_s_ni = new ii_zz_l();
        ii_zz_l get_data_1_type_c_ni = new ii_zz_l();

        data_n = new ii_data_l();

        // Working values for the "_xx&name" comparison handler. get_keep_length_i -5 means the
        // left side is the whole aliased column name, 0 means it is cut after the last '.', and -9
        // means the left side is left out; the two parameter strings mark a LIKE or value
        // comparison, and find_class2_s/find_class3_s hold the operator text.
        int get_keep_length_i = -5;
        string get_keep_parameter1_s = "";
        string get_keep_parameter2_s = "";
        string find_class2_s = "";
        string find_class3_s = "";

        // An empty name resolves to an empty value and counts as success, so callers need no
        // special case for blank fields.
        if (z_n.equal_b(data_name_s, ""))
        {
            s_ni.s = "";
            return true;
        }

        // A name wrapped in single quotes is a literal: the quotes are stripped and doubled quotes
        // inside are undone, so "'it''s'" yields "it's". The length check keeps a lone "'" out of
        // this path. It runs before the range check, so "'A[1]'" stays a literal.
        if
        (
            1 < z_n.length(data_name_s) && '\'' == z_n.get_c(data_name_s, 0) &&
            '\'' == z_n.get_c(data_name_s, z_n.length(data_name_s) - 1)
        )
        {
            s_ni.s = z_n.replace_s
            (
                z_n.substring_s
                (
                    data_name_s,
                    1,
                    z_n.length(data_name_s) - 2
                ),
                "''",
                "'"
            );
            return true;
        }

        // Default form of the name for lookups when no range is present; upper-casing makes every
        // later comparison case-insensitive.
        unicode_form_s = z_n.trim_s(z_n.upper_s(data_name_s));

        // Path states, in rising order. Each later stage runs only when the state is at or below
        // its constant, so a low state passes through several stages: G_NEXT gets a list lookup
        // that turns it into G_KEEP, G_KEEP copies the lookup result, G_EMPTY copies value and
        // type from data_n, G_NUMBER forces type '+', G_NUMBER and G_CHANGE clear data_n, and
        // everything up to G_START_NEXT gets the range and the attribute. G_CHANGE_CHANGE skips
        // all of that.
        const int G_START = 1;
        const int G_NEXT = 2;
        const int G_KEEP = 3;
        const int G_EMPTY = 4;
        const int G_NUMBER = 5;
        const int G_CHANGE = 6;
        const int G_START_NEXT = 7;
        const int G_CHANGE_CHANGE = 8;

        // 0 means no path is chosen yet; G_START is the same as 0 for the main loop but also marks
        // that a range was parsed, which skips the constant detection below.
        int get_data_move_sw_i = 0;

        // Only a '[' after at least one character starts a range, so a name that begins with '['
        // is looked up as it stands.
        position_ni.i = z_n.index(data_name_s, '[');
        if (0 < position_ni.i)
        {
            // Runs once; the loop exists only so that break can leave the range parsing early.
            for (; ; )
            {
                // The part before '[' becomes the name to resolve, and position then points just
                // past the bracket.
                unicode_form_s = z_n.upper_s(z_n.trim_s(z_n.substring_s(data_name_s, 0, position_ni.i)));
                position_ni.i++;

                // A blank part before '[' (for example "  [1]") cancels range handling: the whole
                // name is used as it stands, with no range.
                if (z_n.equal_b(unicode_form_s, ""))
                {
                    unicode_form_s = z_n.trim_s(z_n.upper_s(data_name_s));
                    position_ni.i = 0;
                    break;
                }

                // Reads the start expression up to ';' or ']', leaving the terminator in
                // get_data_1_type_c_ni so the code below knows whether an end expression follows.
                if (!z_n.word_b(get_data_1_s_ni, position_ni, get_data_1_type_c_ni, data_name_s, ";]", 1))
                {
                    return false;
                }

                if (';' == get_data_1_type_c_ni.c)
                {
                    // Steps over characters below space after the ';', so line breaks or tabs may
                    // sit between the two semicolons of a "[a;;b]" range.
                    for (; ; )
                    {
                        if
                        (
                            z_n.length(data_name_s) > position_ni.i && ' ' > z_n.get_c(data_name_s, position_ni.i)
                        )
                        {
                            position_ni.i++;
                        }
                        else
                        {
                            break;
                        }
                    }

                    // A second ';' right after the first selects the other request mode for
                    // z_n.set_unicode_s and is consumed so the end expression starts after it.
                    if
                    (
                        z_n.length(data_name_s) > position_ni.i && ';' == z_n.get_c(data_name_s, position_ni.i)
                    )
                    {
                        request_sw_i = 0;
                        position_ni.i++;
                    }
                }

                // The start expression is evaluated by compute_b, so it may be a number or an
                // expression; a failed evaluation fails the whole lookup.
                if (!compute_b(unicode_start_ni, get_data_1_s_ni.s))
                {
                    return false;
                }

                // A start of 0 is rejected with its own message naming the expression; other
                // values, including negatives, are not checked here.
                if (0 == unicode_start_ni.i)
                {
                    z_n.err_s = "bad (position) (" + get_data_1_s_ni.s + ") ";
                    return false;
                }

                // The end expression exists only when the start ended at ';'; with "[3]" the end
                // stays -1.
                if (';' == get_data_1_type_c_ni.c)
                {
                    if
                    (
                        !z_n.word_b
                        (
                            get_data_1_s_ni,
                            position_ni,
                            get_data_1_type_c_ni,
                            data_name_s,
                            "]",
                            1
                        )
                    )
                    {
                        return false;
                    }

                    if (!compute_b(unicode_end_ni, get_data_1_s_ni.s))
                    {
                        return false;
                    }
                }

                // Marks that a range was parsed; the main loop still runs for state G_START, but
                // the constant detection just below is skipped.
                get_data_move_sw_i = G_START;
                break;
            }
        }

        if (0 == get_data_move_sw_i)
        {
            // Only for names with no range: a name that parses as a decimal, a double or a short
            // hex constant is returned at once with state G_CHANGE_CHANGE, which skips the range
            // and attribute stages.
            int hex_value_i = 0;

            for (; ; )
            {
                // When the whole name parses as a decimal (z_n.return_b reports success), the text
                // is returned unchanged with type '-', so "12.50" stays "12.50" and is not
                // normalized.
                z_n.to_decimal_d(data_name_s, '-', z_n.decimal_d(0), 0);
                if (z_n.return_b)
                {
                    s_ni.s = data_name_s;
                    type_c_ni.c = '-';
                    get_data_move_sw_i = G_CHANGE_CHANGE;
                    break;
                }

                // Second try with a double parse catches forms the decimal parser rejects; the
                // result is again the original text with type '-'.
                z_n.to_double_o(data_name_s, 0d, 0);
                if (z_n.return_b)
                {
                    s_ni.s = data_name_s;
                    type_c_ni.c = '-';
                    get_data_move_sw_i = G_CHANGE_CHANGE;
                    break;
                }

                value_s = z_n.upper_s(data_name_s);

                // "0X" followed by one to four characters (total length 3 to 6) is read as a
                // character code; at most four hex digits keep the value within a single char.
                if
                (
                    z_n.starts_with_b(value_s, "0X") &&
                    3 <= z_n.length(value_s) && 6 >= z_n.length(value_s)
                )
                {
                    for
                    (
                        position_i = 2;
                        z_n.length(value_s) > position_i;
                        position_i++
                    )
                    {
                        // Reading stops at the first non-hex character, so "0X4G" uses only the 4;
                        // with no valid digit at all the result is the character with code 0.
                        if (-1 == z_n.hex(z_n.get_c(value_s, position_i)))
                        {
                            break;
                        }

                        // Accumulates base 16: for "0X41" the loop gives 4, then 4*16+1 = 65.
                        hex_value_i = hex_value_i * 16 + z_n.hex(z_n.get_c(value_s, position_i));
                    }

                    // The result is the single character with that code; the type stays ' ', and
                    // the state skips the range and attribute stages.
                    s_ni.s = z_n.to_string_s((char)hex_value_i);
                    get_data_move_sw_i = G_CHANGE_CHANGE;
                    break;
                }

                // Not a constant: leave with state 0 so the main loop handles the name.
                break;
            }
        }

        // Runs at most once, as a breakable block: every handler that settles the name sets a
        // state above G_START and breaks out, and a name no handler matches leaves with the state
        // unchanged for the list lookup after the loop.
        while (G_START >= get_data_move_sw_i)
        {
            // The attribute is searched from index 1, so the leading '@' of a fix-table name such
            // as "@NAME" is not taken as an attribute; "NAME@LENGTH" splits into "NAME" and
            // "@LENGTH". Names of two characters or fewer are never split.
            if (2 < z_n.length(unicode_form_s))
            {
                position_i = z_n.index(unicode_form_s, '@', 1);
                if (-1 != position_i)
                {
                    attribute_s = z_n.upper_s(z_n.substring_s(unicode_form_s, position_i));
                    unicode_form_s = z_n.upper_s(z_n.substring_s(unicode_form_s, 0, position_i));
                }
            }

            // Names starting with '_' are built-ins. The switch matches exact names; anything
            // unmatched goes to the default function-call parser, then to the prefix handlers
            // after the switch.
            if (z_n.starts_with_b(unicode_form_s, "_"))
            {
                switch (unicode_form_s)
                {
                    // The single-character built-ins "_", "_A", "_L", "_R", "_Q", "_S", "_TILDE",
                    // "_YEN" and similar return characters that are awkward to write directly in a
                    // name.
                    case "_":
                        value_s = " ";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_A":
                        value_s = "@";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_AND_SPACE":
                        // Returns " AND(" + and_space_s + ")" when and_space_s is set, or "" when
                        // it is empty, so the result can be appended to a condition without
                        // checking first.
                        value_s = !z_n.equal_b(and_space_s, "") ? " AND(" + and_space_s + ")" : "";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_ARG":
                        value_s = arg_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_C":
                        value_s = z_mt_n.db_n.c_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CGI_INFO":
                        value_s = z_n.cgi_info_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CGI_INFO_BEGIN":
                        value_s = z_n.cgi_info_begin_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CGI_INFO_JOB":
                        value_s = z_n.cgi_info_job_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CGI_INFO_END":
                        value_s = z_n.cgi_info_end_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CHECK_TYPE":
                    case "_CHECK1_TYPE":
                        // Both spellings return the same db_n value.
                        value_s = z_mt_n.db_n.CHECK_TYPE_S;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CHECK2_TYPE1":
                        // A comma-joined list of five of the CHECK2_TYPE1 constants (char, nchar,
                        // decimal, datetime, float); the _INT constant is not part of this list.
                        value_s = z_n.CHECK2_TYPE1_CHAR_S + "," + z_n.CHECK2_TYPE1_NCHAR_S + "," + z_n.CHECK2_TYPE1_DECIMAL_S + "," + z_n.CHECK2_TYPE1_DATETIME_S + "," + z_n.CHECK2_TYPE1_FLOAT_S;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CHECK2_TYPE1_CHAR":
                        value_s = z_n.CHECK2_TYPE1_CHAR_S;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CHECK2_TYPE1_NCHAR":
                        value_s = z_n.CHECK2_TYPE1_NCHAR_S;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CHECK2_TYPE1_DECIMAL":
                        value_s = z_n.CHECK2_TYPE1_DECIMAL_S;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CHECK2_TYPE1_FLOAT":
                        value_s = z_n.CHECK2_TYPE1_FLOAT_S;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CHECK2_TYPE1_DATETIME":
                        value_s = z_n.CHECK2_TYPE1_DATETIME_S;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CHECK2_TYPE1_INT":
                        value_s = z_n.CHECK2_TYPE1_INT_S;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CHECK2_TYPE2_CHAR":
                        value_s = z_n.CHECK2_TYPE2_CHAR_S;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CHECK2_TYPE2_NCHAR":
                        value_s = z_n.CHECK2_TYPE2_NCHAR_S;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CHECK2_TYPE2_DECIMAL":
                        value_s = z_n.CHECK2_TYPE2_DECIMAL_S;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    // Three spellings map to the same db_n.cl_s value, just as "_)C", "_C)" and
                    // "_CR" map to cr_s below; _CONCAT( also uses cl_s, c_s and cr_s around its
                    // arguments.
                    case "_(C":
                    case "_C(":
                    case "_CL":
                        value_s = z_mt_n.db_n.cl_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CODE":
                        value_s = code_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CODE39":
                        value_s = code39_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_COMPUTER":
                        // The machine name is upper-cased and '-' becomes '_', so "web-01" becomes
                        // "WEB_01"; _COMPUTER_NAME below keeps the dashes.
                        value_s = z_n.replace_s(z_n.upper_s(z_n.machine_name_s()), '-', '_');
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_COMPUTER_NAME":
                        value_s = z_n.upper_s(z_n.machine_name_s());
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_COUNTER":
                        // Reads slot 0 of z_n.common_a, taking both its data text and the first
                        // letter of its type as the result type; the state G_CHANGE keeps that
                        // type because only G_NUMBER forces '+'.
                        value_s = ((ii_data_l)z_n.get_n(z_n.common_a, 0)).data_s;
                        type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(z_n.common_a, 0)).type1_s, 0);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_)C":
                    case "_C)":
                    case "_CR":
                        value_s = z_mt_n.db_n.cr_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CURSOR_BEGIN":
                        value_s = z_mt_n.db_n.cursor_begin9_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CURSOR_CURSOR":
                        value_s = z_mt_n.db_n.cursor_cursor_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CURSOR_END":
                        value_s = z_mt_n.db_n.cursor_end0_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CURSOR_FETCH":
                        value_s = z_mt_n.db_n.cursor_fetch_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CURSOR_LOOP":
                        value_s = z_mt_n.db_n.cursor_loop_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CURSOR_START":
                        value_s = z_mt_n.db_n.cursor_start_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CURSOR_STOP":
                        value_s = z_mt_n.db_n.cursor_stop_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_D":
                        value_s = z_mt_n.db_n.d_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DATA":
                        // Returns the current item now_n through the G_EMPTY stage, which copies
                        // its data text and type; when now_kind_b is false the lookup fails.
                        if (now_kind_b())
                        {
                            data_n = now_n;
                            get_data_move_sw_i = G_EMPTY;
                            break;
                        }
                        return set_data_err_b(s2_si);
                    case "_GROUP_COUNT":
                    case "_LEFT_COUNT":
                    case "_SELECT_COUNT":
                    case "_DATA_COUNT":
                        // The counts subtract one because slot 0 of data_a is not a numbered item:
                        // the numbered handlers below accept only 1 to count-1, and _START reads
                        // slot 0. G_NUMBER gives these results type '+'.
                        value_s = "" + (z_n.count(data_a) - 1);
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_DATA_ALL":
                        value_s = data_all_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DATA_ALL_SQL":
                        value_s = data_all_sql_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DATE":
                        value_s = date_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DATE_GOOD":
                        value_s = date_good_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DATETIME":
                        value_s = date_time_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DATETIME_GOOD":
                        value_s = date_time_good_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DIGIT11":
                        value_s = digit11_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DB":
                        value_s = "" + z_n.db_c;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DB_ERROR":
                        value_s = z_n.db_error_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DB_HEADER":
                        // Builds a name prefix from db_c, system_s and the first letter of
                        // real_test_s. With system "AB" and real_test "REAL": db_c 'I' gives
                        // "I_AB_R"; any other letter except 'D' gives "I" + user_sep_s + "AB" +
                        // user_sep_s + "R"; 'D' gives just "R".
                        value_s = (z_n.db_c != 'D' ? "I" + (z_n.db_c != 'I' ? z_mt_n.db_n.user_sep_s : "_") + z_n.system_s + (z_n.db_c != 'I' ? z_mt_n.db_n.user_sep_s : "_") : "") + z_n.substring_s(z_n.real_test_s, 0, 1);
                        // For db_c 'P' the whole prefix is lower-cased.
                        if ('P' == z_n.db_c)
                        {
                            value_s = z_n.lower_s(value_s);
                        }
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DB_I_ERROR":
                        value_s = z_n.db_i_error_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DB_SOFT":
                        value_s = z_n.db_soft_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_DRIVES":
                        value_s = z_n.drives_s();
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_E":
                        value_s = z_mt_n.db_n.e_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_EC":
                        value_s = z_mt_n.db_n.ec_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_EDIT":
                        value_s = edit_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_EDIT_ERROR":
                        value_s = edit_error_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_ENVIRONMENT":
                        value_s = environment_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_ERROR":
                        value_s = z_n.err_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_EXE_NAME":
                        value_s = z_n.exe_name_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_EXE_OPTION":
                        value_s = z_n.exe_option_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_EXE_PARAM":
                        value_s = z_n.exe_param_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_EXE_PATH":
                        value_s = z_n.exe_path_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_FIND_CHAR":
                        // The _FIND_ values and the _FOR/_FROM values are marked numeric with
                        // G_NUMBER, unlike most string values here, so their type becomes '+'.
                        value_s = find_char_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FIND_CHAR_NOT":
                        value_s = find_char_not_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FIND_CHAR_LAST":
                        value_s = find_char_last_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FIND_CHAR_LAST_NOT":
                        value_s = find_char_last_not_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FIND_COUNT":
                        value_s = find_count_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FIND_REPEAT":
                        value_s = find_repeat_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FIND_STRING":
                        value_s = find_string_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FIND_STRING_NOT":
                        value_s = find_string_not_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FIND_STRING_LAST":
                        value_s = find_string_last_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FIND_STRING_LAST_NOT":
                        value_s = find_string_last_not_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FOR":
                        value_s = z_mt_n.db_n.for_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FROM":
                        value_s = z_mt_n.db_n.from_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_PART":
                        value_s = z_n.part_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PI":
                        value_s = "3.14159265358979";
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SETUP":
                        value_s = z_n.setup_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SPACE":
                        value_s = space_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SPACE_ERASE":
                        value_s = space_erase_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SQL":
                        value_s = z_n.sql_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SQL_FILE":
                        value_s = z_n.job_s + z_n.hh_s + z_n.mm_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SQL_FILE_COUNT":
                        value_s = "" + file_record_cnt;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL_FILE_COLUMN":
                        value_s = "" + file_column_cnt;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL_OLD":
                        value_s = z_n.sql_old_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_FONT":
                        value_s = "" + z_n.font_org_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_FONT_SIZE":
                        value_s = "" + z_mt_n.font_org_i;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FRAMEWORK":
                        value_s = "" + z_n.FRAMEWORK_C;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_FROM_WORK":
                        // Always empty, though marked numeric.
                        value_s = "";
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FROM_COUNT":
                        value_s = "" + z_n.count(join_a);
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_FROM_DUAL":
                        // Each '*' in from_dual_s is replaced by system_s plus the first letter of
                        // real_test_s.
                        value_s = z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1));
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_FULL_SIZE":
                        value_s = full_size_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_FUNC_BEGIN":
                        value_s = z_mt_n.db_n.func_begin_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_FUNC_END":
                        value_s = z_mt_n.db_n.func_end_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_FUNC_RETURNS":
                        value_s = z_mt_n.db_n.func_returns_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_HAVING":
                        value_s = having_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_HHMM":
                        value_s = z_n.hh_s + z_n.mm_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_ICHART":
                    case "_IPRINT":
                        value_s = "mono";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_ICHART2":
                    case "_IPRINT2":
                        // Characters 1 to 6 of the name ("ICHART" or "IPRINT") are placed after
                        // the bin path, followed by "U", the framework character and ".EXE"; so
                        // "_IPRINT2" gives the bin path + "IPRINTU" + FRAMEWORK_C + ".EXE".
                        value_s = z_n.get_bin_path_s() + z_n.substring_s(unicode_form_s, 1, 6) + "U" + z_n.FRAMEWORK_C + ".EXE";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_INP_OUT":
                        value_s = z_n.inp_out_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_INPUT":
                        value_s = z_n.to_string_s(z_n.input_c);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_INPUT_POSITION":
                        // The keyboard position is raised by one before it is returned.
                        value_s = "" + (keyboard_n.get_unicode() + 1);
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_INSTANCE":
                        value_s = z_n.instance_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_I":
                        value_s = z_n.get_bin_path_s();
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_IDB_L":
                        value_s = z_n.lower_s("I_" + z_n.system_s + "_" + z_n.real_test_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_IV":
                        value_s = z_n.iv_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_JAN":
                        value_s = jan_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_JOB":
                        value_s = z_n.job_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_JOB_CGI":
                        value_s = z_n.job_cgi_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_JOB_NAME":
                        value_s = z_n.job_name_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_JOB_PART":
                        value_s = job_part_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_JOB_PERMISSION":
                        value_s = job_permission_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SQL_PERMISSION":
                        value_s = sql_permission_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_L":
                        value_s = "{";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_LANG":
                        value_s = z_n.lang_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_LANG_SYSTEM":
                        value_s = z_n.lang_system_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_CHECK2":
                    case "_LIST_BOX_COMMENT":
                        value_s = z_mt_n.listbox_n.comment_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_LOCK1":
                        value_s = z_mt_n.db_n.lock1_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_LOCK2":
                        value_s = z_mt_n.db_n.lock2_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_LOGIN_ID":
                        value_s = login_id_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_LOGIN_ID_ADMIN":
                        value_s = z_mt_n.db_n.admin_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_LOWER":
                        value_s = lower_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_M":
                    case "_MM":
                    case "_MX":
                        // The _M, _MM and _MX forms pass the whole name to _pmx_s with the current
                        // real_test_s, an empty input/output part and the job's permission and
                        // part.
                        value_s = _pmx_s(unicode_form_s, z_n.real_test_s, "", job_permission_s, job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_M_REAL":
                    case "_M_TEST":
                        // The mode is cut from the name itself: for "_M_REAL" substring(3,4) is
                        // "REAL", for "_M_TEST" it is "TEST".
                        value_s = _pmx_s(unicode_form_s, z_n.substring_s(unicode_form_s, 3, 4), "", job_permission_s, job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_MM_REAL":
                    case "_MM_TEST":
                        // Same as above with one more letter of prefix: substring(4,4) of
                        // "_MM_TEST" is "TEST".
                        value_s = _pmx_s(unicode_form_s, z_n.substring_s(unicode_form_s, 4, 4), "", job_permission_s, job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_MENU_KIND":
                        value_s = z_n.menu_kind_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_MENU_PERMISSION":
                        value_s = z_n.menu_permission_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_MENU_SECURITY":
                        value_s = z_n.menu_security_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_N":
                        value_s = z_mt_n.db_n.n_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_NAME":
                        // When now_kind_b is false the state stays 0, so the name falls through to
                        // the "_NAME" prefix handler below; there it fails, because nothing
                        // follows "_NAME".
                        if (now_kind_b())
                        {
                            value_s = now_n.name_s;
                            get_data_move_sw_i = G_CHANGE;
                        }
                        break;
                    case "_NAME_SQL":
                        try
                        {
                            // Any exception from this call is caught, including a null now_n being
                            // dereferenced, and the value becomes "" instead of failing the
                            // lookup.
                            value_s = z_mt_n.set_alias_column_name_s(now_n.name_s);
                        }
                        catch (Exception)
                        {
                            value_s = "";
                        }
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_NEXT":
                        value_s = next_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_NEW_LINE":
                        value_s = z_n.new_line_s();
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_NOW_DATE":
                        value_s = z_mt_n.db_n.now_date_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_NOW0":
                        value_s = z_mt_n.db_n.now0_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_NOW8":
                        value_s = z_mt_n.db_n.now8_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_NOW17":
                        value_s = z_mt_n.db_n.now17_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O":
                        value_s = o_o_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_INSERT":
                    case "_O_INSERT2":
                    case "_O_UPDATE_ADD":
                    case "_O_UPDATE_ADD2":
                    case "_O_UPDATE_CHANGE":
                    case "_O_UPD_CHA":
                    case "_O_UPDATE_CHANGE2":
                    case "_O_UPD_CHA2":
                        // All eight insert/update spellings go to one builder that tells them
                        // apart by the full name.
                        value_s = o_insert_update_s(unicode_form_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_DATA":
                        value_s = z_mt_n.db_n.o_data_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_DATA_SQL":
                        value_s = z_mt_n.db_n.o_data_sql_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_DEFAULT":
                        value_s = z_mt_n.db_n.o_default_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_ELSE":
                        value_s = z_mt_n.db_n.o_end_s + "  ELSE BEGIN ";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_END":
                        value_s = z_mt_n.db_n.o_end_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_END_IF":
                        value_s = z_mt_n.db_n.o_end_if_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_EQUAL":
                        value_s = z_mt_n.db_n.o_equal_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_FD":
                        value_s = z_mt_n.db_n.o_fd_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_FROM":
                        value_s = z_mt_n.db_n.o_from_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_FS":
                        value_s = z_mt_n.db_n.o_fs_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_IF":
                        value_s = z_mt_n.db_n.o_if_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_IF_END":
                        value_s = z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_IN1":
                        value_s = z_mt_n.db_n.o_in1_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_IN2":
                        value_s = z_mt_n.db_n.o_in2_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_INTO":
                        value_s = o_into_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_NEW":
                        value_s = z_mt_n.db_n.o_new_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_OLD":
                        value_s = z_mt_n.db_n.o_old_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_DECLARE":
                        value_s = z_mt_n.db_n.o_declare_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_SET":
                        value_s = z_mt_n.db_n.o_set_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_SQL":
                        value_s = o_sql_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_THEN":
                        value_s = z_mt_n.db_n.o_then_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_WD":
                        value_s = z_mt_n.db_n.o_wd_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_WHERE":
                        // _O_WHERE adds the Z_CANCEL=' ' filter to o_where_s; _O_WHERE2 returns
                        // o_where_s without it.
                        value_s = o_where_s + " AND Z_CANCEL=' '";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_WHERE2":
                        value_s = o_where_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_O_WS":
                        value_s = z_mt_n.db_n.o_ws_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_OBJECT_AS":
                        value_s = z_mt_n.db_n.object_as_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_OBJECT_BEGIN":
                        value_s = z_mt_n.db_n.object_begin_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_OBJECT_END":
                        value_s = z_mt_n.db_n.object_end_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_OBJECT_MAIN":
                        value_s = z_mt_n.db_n.object_main_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_ORDER_COUNT":
                        // Falls back to the item count (excluding slot 0) when order_count is 0.
                        value_s = "" + (order_count != 0 ? order_count : z_n.count(data_a) - 1);
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_OS":
                        value_s = "" + z_n.os_c;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_OS_DRIVE":
                        value_s = z_n.os_drive_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_OS_VERSION":
                        value_s = z_n.os_ver_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_P":
                        value_s = z_n.dir_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PASS_DAY":
                        // Characters 6 and 7 of pass_date_s, or "" when no pass date is stored.
                        value_s = !z_n.equal_b(z_mt_n.pass_date_s, "") ? z_n.substring_s(z_mt_n.pass_date_s, 6, 2) : "";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PASSWORD":
                        value_s = z_n.password_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PASSWORD64_CHECK":
                        value_s = z_n.password64_check_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PASSWORD_LINK":
                        value_s = z_n.password_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PAGE_SW":
                        value_s = z_n.page_sw_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PATH":
                        value_s = z_n.get_tmp_path_s("");
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PERMISSION":
                        // The person and security values are refused until sw_security_b is set,
                        // with the message "not ready (name)"; the same guard repeats for _PERSON,
                        // _SECURITY, _PERSON_NAME and _PERSON_ADMIN.
                        if (!sw_security_b)
                        {
                            z_n.err_s = "not ready (" + unicode_form_s + ")";
                            return false;
                        }
                        value_s = z_n.person_permission_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PERSON":
                        if (!sw_security_b)
                        {
                            z_n.err_s = "not ready (" + unicode_form_s + ")";
                            return false;
                        }
                        value_s = z_n.person_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SECURITY":
                        if (!sw_security_b)
                        {
                            z_n.err_s = "not ready (" + unicode_form_s + ")";
                            return false;
                        }
                        value_s = z_n.person_security_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PERSON_NAME":
                        if (!sw_security_b)
                        {
                            z_n.err_s = "not ready (" + unicode_form_s + ")";
                            return false;
                        }
                        value_s = z_n.person_name_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PP":
                        value_s = z_n.menu_permission_s + z_n.part_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PP1":
                        value_s = z_n.menu_permission_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PP2":
                        value_s = z_n.part_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PROC":
                        value_s = z_mt_n.db_n.proc_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PROC_L":
                        value_s = z_mt_n.db_n.proc_l_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PROC_R":
                        value_s = z_mt_n.db_n.proc_r_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    // sql_record_cnt_ix and sql_column_cnt_ix share one slot layout across these
                    // cases: 0 for _SQL_COUNT/_SQL_COLUMN, 1 for _SQL1_, 2 for _SQL2_, 3 for
                    // _PROGRAM_COUNT, 4 for _SQL_SET_ and 5 for _SQL_REPEAT_.
                    case "_PROGRAM_COUNT":
                        value_s = "" + sql_record_cnt_ix[3];
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_PROGRAM_DATA":
                        value_s = program_name_data_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PROGRAM_KEY":
                        value_s = program_name_key_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PROGRAM_NO":
                        value_s = "" + z_n.count(z_mt_n.program_list_n.a);
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_Q":
                        value_s = "?";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_R":
                        value_s = "}";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_RAND()":
                        // The db_n rand_s text is wrapped in cast_oracle1_s and cast_oracle2_s.
                        value_s = z_mt_n.db_n.cast_oracle1_s + z_mt_n.db_n.rand_s + z_mt_n.db_n.cast_oracle2_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_RANDOM":
                        value_s = z_mt_n.random_s(random_i);
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_READ1_DATA":
                        // _READ1_DATA and _READ2_DATA read slots 0 and 1 of read_nx.
                        value_s = read_nx[0].data_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_READ2_DATA":
                        value_s = read_nx[1].data_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_REAL_TEST":
                        value_s = z_n.real_test_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_REAL_TEST_L":
                        value_s = z_n.lower_s(z_n.real_test_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_RECEIVE_LANG":
                        value_s = z_n.receive_lang_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_RECEIVE_SYSTEM":
                        value_s = z_n.receive_system_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_RECEIVE_JOB":
                        value_s = z_n.receive_job_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_RECEIVE_PERSON":
                        value_s = z_n.receive_person_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_RECEIVE_COMPUTER_NAME":
                        value_s = z_n.receive_computer_name_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_RECEIVE":
                        value_s = z_n.receive_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_RECEIVE_SW":
                        value_s = z_n.receive_sw_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_REGISTRY":
                        value_s = z_n.registry_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_REPEAT":
                        value_s = z_mt_n.db_n.repeat_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_S":
                        value_s = "#";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_PERSON_ADMIN":
                        if (!sw_security_b)
                        {
                            z_n.err_s = "not ready (" + unicode_form_s + ")";
                            return false;
                        }
                        if
                        (
                            z_n.equal_b(z_n.person_security_s, "PERSON", "ADMIN") && z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s) ||
                            z_n.equal_b(z_n.person_security_s, "GUEST")
                        )
                        {
                            value_s = z_n.person_security_s;
                        }
                        else
                        {
                            value_s = "";
                        }
                        // Marked numeric, so the result type is '+' even though the value is text.
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SERVER":
                        value_s = z_n.replace_s(z_n.server_name_s, '-', '_');
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SERVER_NAME":
                        value_s = z_n.server_name_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SET":
                        value_s = z_n.set_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_WHERE_COUNT":
                    case "_SET_COUNT":
                        // Both names count set_a minus its slot 0, the same range the _WHERE
                        // handler below accepts.
                        value_s = "" + (z_n.count(set_a) - 1);
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SET1":
                        value_s = "" + z_mt_n.db_n.set1_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SET2":
                        value_s = "" + z_mt_n.db_n.set2_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SPLIT_COUNT":
                        value_s = "" + z_n.split_count;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SPLIT_CHAR_COUNT":
                        value_s = "" + split_char_count;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SPLIT_FORM_COUNT":
                        value_s = "" + split_form_count;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL_1_UPDATE":
                        value_s = "" + z_n.db_record_cnt;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL_CHAR_SET":
                        value_s = z_mt_n.db_n.sql_char_set_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SQL_COUNT":
                        value_s = "" + sql_record_cnt_ix[0];
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL_COUNT_123":
                        value_s = "" + z_n.sql_count_123;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL_COLUMN":
                        value_s = "" + sql_column_cnt_ix[0];
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL_DATETIME":
                        value_s = z_mt_n.db_n.sql_date_time_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SQL_LENGTH":
                        value_s = z_mt_n.db_n.sql_length_s;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL_NCHAR":
                        value_s = z_mt_n.db_n.sql_nchar_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SQL_NULL":
                        value_s = z_mt_n.db_n.sql_null_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SQL_NVARCHAR":
                        value_s = z_mt_n.db_n.sql_nvarchar_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SQL_REPEAT_COUNT":
                        value_s = "" + sql_record_cnt_ix[5];
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL_REPEAT_COLUMN":
                        value_s = "" + sql_column_cnt_ix[5];
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL_SET_COUNT":
                        value_s = "" + sql_record_cnt_ix[4];
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL_SET_COLUMN":
                        value_s = "" + sql_column_cnt_ix[4];
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL_VARCHAR":
                        value_s = z_mt_n.db_n.sql_varchar_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SQL1_COUNT":
                        value_s = "" + sql_record_cnt_ix[1];
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL1_COLUMN":
                        value_s = "" + sql_column_cnt_ix[1];
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL2_COUNT":
                        value_s = "" + sql_record_cnt_ix[2];
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_SQL2_COLUMN":
                        value_s = "" + sql_column_cnt_ix[2];
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_START":
                        // Slot 0 of data_a, the slot the counts and the numbered handlers leave
                        // out.
                        value_s = ((ii_data_l)z_n.get_n(data_a, 0)).data_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_STRING_0_9":
                        value_s = "0123456789";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_STRING_A_Z":
                        value_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SUBSTR":
                        value_s = z_mt_n.db_n.substr_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SYSTEM":
                        value_s = z_n.system_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SYSTEM_L":
                        value_s = z_n.lower_s(z_n.system_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_SYSTEM_NAME":
                        value_s = z_n.system_name_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_T":
                        value_s = table_alias_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_TILDE":
                        value_s = "~";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_TT":
                        value_s = "~~";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_TABLE":
                        // An empty table_s fails the lookup; otherwise the table text is passed
                        // through edit_b and the result of that edit is returned.
                        if (z_n.equal_b(table_s, ""))
                        {
                            return set_data_err_b(s2_si);
                        }
                        z_mt_n.edit_b(get_data_1_s_ni, table_s);
                        value_s = get_data_1_s_ni.s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_TIMEOUT_CONNECT":
                        value_s = "" + z_n.timeout_connect;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_TIMEOUT_SQL":
                        value_s = "" + z_n.timeout_sql;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_TMP":
                        value_s = "" + z_n.get_tmp_path_s(z_n.dir_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_TODAY":
                        value_s = z_mt_n.sql_n.sql_date_s();
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_TODAY_CLIENT":
                        // Keeps the first 8 characters of the client's formatted current time;
                        // _TODAY_TIME_CLIENT below keeps 17.
                        value_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 8);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_TODAY_TIME":
                        value_s = z_mt_n.sql_n.sql_time_s();
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_TODAY_TIME_CLIENT":
                        value_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 17);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_TRIM":
                        value_s = z_n.trim_trim_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_UPPER":
                        value_s = upper_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_URL":
                        value_s = url_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_USER":
                        value_s = z_n.user_name_s();
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_USER_DOMAIN":
                        value_s = Environment.UserDomainName;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_UTF8_GET":
                        value_s = z_n.to_string_s(z_mt_n.db_n.utf8_get);
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_UTF8_SET":
                        value_s = z_n.to_string_s(z_mt_n.db_n.utf8_set);
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_VARIABLE":
                        value_s = variable_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_VERSION1":
                        value_s = "" + ii_version_l.VERSION1;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_VERSION2":
                        value_s = "" + ii_version_l.VERSION2;
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    case "_W":
                    case "_WW":
                    case "_WX":
                        // The W forms differ from the M forms only in passing z_n.inp_out_s as the
                        // input/output part.
                        value_s = _pmx_s(unicode_form_s, z_n.real_test_s, z_n.inp_out_s, job_permission_s, job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_W_I":
                    case "_W_INP":
                    case "_W_O":
                    case "_W_OUT":
                        // The input/output letter is taken from the name: substring(3,1) of
                        // "_W_INP" is "I", of "_W_OUT" it is "O".
                        value_s = _pmx_s(unicode_form_s, z_n.real_test_s, z_n.substring_s(unicode_form_s, 3, 1), job_permission_s, job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_W_REAL":
                    case "_W_TEST":
                        value_s = _pmx_s(unicode_form_s, z_n.substring_s(unicode_form_s, 3, 4), z_n.inp_out_s, job_permission_s, job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_W_REAL_I":
                    case "_W_REAL_INP":
                    case "_W_REAL_O":
                    case "_W_REAL_OUT":
                    case "_W_TEST_I":
                    case "_W_TEST_INP":
                    case "_W_TEST_O":
                    case "_W_TEST_OUT":
                        // Both parts come from the name: for "_W_REAL_INP" substring(3,4) is
                        // "REAL" and substring(8,1) is "I".
                        value_s = _pmx_s(unicode_form_s, z_n.substring_s(unicode_form_s, 3, 4), z_n.substring_s(unicode_form_s, 8, 1), job_permission_s, job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_WW_I":
                    case "_WW_INP":
                    case "_WW_O":
                    case "_WW_OUT":
                        // The WW forms are shifted one character right: for "_WW_OUT"
                        // substring(4,1) is "O".
                        value_s = _pmx_s(unicode_form_s, z_n.real_test_s, z_n.substring_s(unicode_form_s, 4, 1), job_permission_s, job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_WW_REAL":
                    case "_WW_TEST":
                        value_s = _pmx_s(unicode_form_s, z_n.substring_s(unicode_form_s, 4, 4), z_n.inp_out_s, job_permission_s, job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_WW_REAL_I":
                    case "_WW_REAL_INP":
                    case "_WW_REAL_O":
                    case "_WW_REAL_OUT":
                    case "_WW_TEST_I":
                    case "_WW_TEST_INP":
                    case "_WW_TEST_O":
                    case "_WW_TEST_OUT":
                        // For "_WW_TEST_O" substring(4,4) is "TEST" and substring(9,1) is "O".
                        value_s = _pmx_s(unicode_form_s, z_n.substring_s(unicode_form_s, 4, 4), z_n.substring_s(unicode_form_s, 9, 1), job_permission_s, job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_WHERE_AND":
                        // Returns the pending keyword and then sets it to "AND", so after _WHERE##
                        // or _WHERE1 has set "WHERE" the first _WHERE_AND gives "WHERE" and every
                        // later one gives "AND".
                        value_s = where_and_s;
                        where_and_s = "AND";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_WINDOW":
                        value_s = z_mt_n.window_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_WMI":
                        value_s = wmi_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_WORK":
                        value_s = z_mt_n.work_s();
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_WORK_TABLE":
                        value_s = z_mt_n.work_table_s();
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_X":
                        value_s = z_n.x_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_YEN":
                        value_s = "\\";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_Z_ALL_NAME":
                        value_s = z_mt_n.z_all_name_s("");
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_Z_ALL_NAME_VALUE":
                        value_s = z_mt_n.z_all_name_s("'");
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_Z_CREATE":
                        value_s = z_mt_n.z_create_s();
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_Z_INSERT_NAME":
                        value_s = z_mt_n.z_insert_name_s();
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_Z_INSERT_VALUE":
                        value_s = z_mt_n.z_insert_value_s();
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_Z_UPDATE_ADD":
                        value_s = z_mt_n.z_update_s("ADD", "", "");
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_Z_UPDATE_CANCEL":
                        value_s = z_mt_n.z_update_s("CANCEL", "", "");
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_Z_UPDATE_CHANGE":
                        value_s = z_mt_n.z_update_s("CHANGE", "", "");
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_(SUBSTR":
                        // "_(SUBSTR" and "_)SUBSTR" give the opening and closing halves of a
                        // substring call, so a caller can place the arguments between them.
                        value_s = z_mt_n.db_n.substr_s + "(";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    case "_)SUBSTR":
                        value_s = ")";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    default:
                        // Everything not matched exactly is tried as a function form. First the
                        // name before '(' is looked up in the db_n function table k_a; "_(NAME"
                        // and "_)NAME" with no other '(' ask for only the opening or closing half
                        // of that function's text.
                        string function1_s = "";
                        string function2_s = "";
                        int function_index_i = -1;
                        int function_name_start_i = 1;
                        // Searching from index 2 skips the '(' of "_(NAME"; in "_ABS(X)" the '('
                        // is found at index 4, so the function name is "ABS".
                        int function_paren_i = z_n.index(unicode_form_s, '(', 2);

                        if (-1 == function_paren_i)
                        {
                            // With no call parenthesis, "_(" or "_)" names take the rest of the
                            // name as the function name, starting at index 2.
                            if (z_n.starts_with_b(unicode_form_s, "_(") || z_n.starts_with_b(unicode_form_s, "_)"))
                            {
                                function_name_start_i = 2;
                                function_paren_i = z_n.length(unicode_form_s);
                            }
                        }

                        if (-1 != function_paren_i)
                        {
                            // function_index_i stays -1 when the name is not in k_a; the fixed
                            // prefixes and the generic call below then take over.
                            function_index_i = z_n.index(z_mt_n.db_n.k_a, z_n.substring_s(unicode_form_s, function_name_start_i, function_paren_i - function_name_start_i));
                        }

                        if (-1 != function_index_i)
                        {
                            function1_s = (string)z_n.get_n(z_mt_n.db_n.s1_a, function_index_i);
                            function2_s = (string)z_n.get_n(z_mt_n.db_n.s2_a, function_index_i);

                            // When both templates are empty the function is written under its own
                            // table name.
                            if (z_n.equal_b(function1_s + function2_s, ""))
                            {
                                function1_s = (string)z_n.get_n(z_mt_n.db_n.k_a, function_index_i);
                            }

                            // An empty closing template means a plain call: "(" is added to the
                            // opening and ")" becomes the closing, so "ABS" with empty s1/s2
                            // becomes "ABS(" and ")".
                            if (z_n.equal_b(function2_s, ""))
                            {
                                function1_s += "(";
                                function2_s = ")";
                            }

                            // An oracle_a flag of 1 wraps the call in the cast_oracle1_s and
                            // cast_oracle2_s texts.
                            if (1 == (int)z_n.get_n(z_mt_n.db_n.oracle_a, function_index_i))
                            {
                                function1_s = z_mt_n.db_n.cast_oracle1_s + function1_s;
                                function2_s += z_mt_n.db_n.cast_oracle2_s;
                            }

                            // For "_(NAME" the opening half is returned and for "_)NAME" the
                            // closing half; the break leaves the switch with state G_CHANGE.
                            if (2 == function_name_start_i)
                            {
                                value_s = z_n.starts_with_b(unicode_form_s, "_(") ? function1_s : function2_s;
                                get_data_move_sw_i = G_CHANGE;
                                break;
                            }
                        }

                        // Call forms must end with ')'. Each known prefix sets where the arguments
                        // start (the prefix length), the minimum number of ';'-separated
                        // arguments, and a date mode; anything else becomes a generic call.
                        if (z_n.ends_with_b(unicode_form_s, ")"))
                        {
                            int argument_start_i = 0;
                            int date_mode_i = 0;
                            int parameter_count_i = 1;
                            int generic_function_i = 0;
                            int insert_update_i = 0;

                            // For table functions the arguments start after the '(' found above
                            // and the minimum count comes from cnt_a.
                            if (-1 != function_index_i)
                            {
                                argument_start_i = function_paren_i + 1;
                                parameter_count_i = (int)z_n.get_n(z_mt_n.db_n.cnt_a, function_index_i);
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_CONCAT("))
                            {
                                argument_start_i = 8;
                                parameter_count_i = 2;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_CONTINUE("))
                            {
                                argument_start_i = 10;
                                // _CONTINUE is marked with date mode -1: its argument text is
                                // stored for the next call instead of producing a value.
                                date_mode_i = -1;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_DATE("))
                            {
                                argument_start_i = 6;
                                date_mode_i = 1;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_DAY_CHAR("))
                            {
                                argument_start_i = 10;
                                parameter_count_i = 2;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_DAY_DATE("))
                            {
                                argument_start_i = 10;
                                parameter_count_i = 2;
                                date_mode_i = 1;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_DIV("))
                            {
                                argument_start_i = 5;
                                parameter_count_i = 2;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_FIND("))
                            {
                                argument_start_i = 6;
                                parameter_count_i = 2;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_FUNC("))
                            {
                                argument_start_i = 6;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_INPUT("))
                            {
                                argument_start_i = 7;
                                parameter_count_i = 3;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_L("))
                            {
                                argument_start_i = 3;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_MOD("))
                            {
                                argument_start_i = 5;
                                parameter_count_i = 2;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_O_IF("))
                            {
                                argument_start_i = 6;
                                // Negative counts select the column-prefix rewriting below instead
                                // of splitting: -1 for _O_IF, -2 for _O_SET and -5 for _O_SQL.
                                parameter_count_i = -1;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_O_INSERT("))
                            {
                                argument_start_i = 10;
                                parameter_count_i = 1;
                                // The insert/update forms take one or more arguments and hand the
                                // whole argument array to o_insert_update_s.
                                insert_update_i = 1;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_O_INSERT2("))
                            {
                                argument_start_i = 11;
                                parameter_count_i = 1;
                                insert_update_i = 1;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_O_INTO("))
                            {
                                argument_start_i = 8;
                                parameter_count_i = 2;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_O_SET("))
                            {
                                argument_start_i = 7;
                                parameter_count_i = -2;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_O_SQL("))
                            {
                                argument_start_i = 7;
                                parameter_count_i = -5;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_O_UPDATE_ADD("))
                            {
                                argument_start_i = 14;
                                parameter_count_i = 1;
                                insert_update_i = 1;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_O_UPDATE_ADD2("))
                            {
                                argument_start_i = 15;
                                parameter_count_i = 1;
                                insert_update_i = 1;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_O_UPDATE_CHANGE("))
                            {
                                argument_start_i = 17;
                                parameter_count_i = 1;
                                insert_update_i = 1;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_O_UPD_CHA("))
                            {
                                argument_start_i = 11;
                                parameter_count_i = 1;
                                insert_update_i = 1;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_O_UPDATE_CHANGE2("))
                            {
                                argument_start_i = 18;
                                parameter_count_i = 1;
                                insert_update_i = 1;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_O_UPD_CHA2("))
                            {
                                argument_start_i = 12;
                                parameter_count_i = 1;
                                insert_update_i = 1;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_P("))
                            {
                                argument_start_i = 3;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_R("))
                            {
                                argument_start_i = 3;
                                parameter_count_i = 3;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_REPEAT("))
                            {
                                argument_start_i = 8;
                                parameter_count_i = 2;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_ROUNDUP("))
                            {
                                argument_start_i = 9;
                                parameter_count_i = 2;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_SUBSTR("))
                            {
                                argument_start_i = 8;
                                parameter_count_i = 3;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_WEEK_CHAR("))
                            {
                                argument_start_i = 11;
                            }
                            else if (z_n.starts_with_b(unicode_form_s, "_WEEK_DATE("))
                            {
                                argument_start_i = 11;
                                date_mode_i = 1;
                            }
                            else
                            {
                                // Any other "_NAME(...)" is passed through as a call of NAME, with
                                // its arguments resolved and joined by commas.
                                argument_start_i = z_n.index(unicode_form_s, '(') + 1;
                                generic_function_i = 1;
                            }

                            // The text between the prefix and the final ')': for "_DIV(A;B)" it
                            // starts at 5 and is 9-5-1 = 3 long, giving "A;B".
                            string argument_s = z_n.substring_s(unicode_form_s, argument_start_i, z_n.length(unicode_form_s) - argument_start_i - 1);

                            // The later dispatch picks a branch by argument_start_i, so prefixes
                            // of equal length share a branch; _L( and _P( are settled here first,
                            // leaving _R( as the only prefix of length 3 below. A new prefix whose
                            // length matches an existing one falls into that branch.
                            if (0 == generic_function_i && 3 == argument_start_i)
                            {
                                if (z_n.starts_with_b(unicode_form_s, "_L("))
                                {
                                    // The argument is already upper-cased with the whole name, so
                                    // _L( gives all lowercase and _P( gives one capital followed
                                    // by lowercase: "_P(ABC)" gives "Abc".
                                    value_s = z_n.lower_s(argument_s);
                                    get_data_move_sw_i = G_CHANGE;
                                    break;
                                }

                                if (z_n.starts_with_b(unicode_form_s, "_P("))
                                {
                                    value_s = z_n.upper_s(z_n.substring_s(argument_s, 0, 1)) + z_n.lower_s(z_n.substring_s(argument_s, 1));
                                    get_data_move_sw_i = G_CHANGE;
                                    break;
                                }
                            }

                            // An argument that is a single parenthesized name with no ';' or
                            // space, such as "(PRICE)", is replaced by that name's value; failure
                            // is reported with both the argument and the full name.
                            if
                            (
                                z_n.starts_with_b(argument_s, "(") && z_n.ends_with_b(argument_s, ")") &&
                                -1 == z_n.index(argument_s, ';') && -1 == z_n.index(argument_s, ' ')
                            )
                            {
                                ii_zz_l argument_s_ni = new ii_zz_l();
                                ii_zz_l argument_type_c_ni = new ii_zz_l();

                                if (get_data_b(argument_s_ni, argument_type_c_ni, z_n.substring_s(argument_s, 1, z_n.length(argument_s) - 2)))
                                {
                                    argument_s = argument_s_ni.s;
                                }
                                else
                                {
                                    z_n.err_s = "not found (data name) " + argument_s + " (" + unicode_form_s + ")";
                                    return false;
                                }
                            }

                            if (-1 == date_mode_i)
                            {
                                // _CONTINUE appends its argument to continue_s and returns "". The
                                // next call form gets continue_s in front of its own argument, so
                                // "_CONTINUE(X;)" followed by "_CONCAT(Y)" builds the argument
                                // "X;Y".
                                continue_s += argument_s;
                                value_s = "";
                                get_data_move_sw_i = G_CHANGE;
                            }
                            else
                            {
                                // The stored text is used once and cleared, even when this call
                                // then fails.
                                argument_s = continue_s + argument_s;
                                continue_s = "";

                                if (0 > parameter_count_i)
                                {
                                    string last_word_s = "";
                                    string result_s = "";
                                    string prefix_s = "";
                                    string delimiter_s = " ()+-*/%=<>!,;:";
                                    int copied_i = 0;
                                    int prefix_length_i = 0;

                                    // _O_SQL starts o_sql_s afresh, so after this call o_sql_s
                                    // holds only " " plus the rewritten text.
                                    if (-5 == parameter_count_i)
                                    {
                                        o_sql_s = "";
                                    }

                                    if (-2 == parameter_count_i)
                                    {
                                        // For _O_SET the marker "(=)" becomes db_n.o_from_s before
                                        // scanning.
                                        argument_s = z_n.replace_s(argument_s, "(=)", z_mt_n.db_n.o_from_s);
                                    }

                                    // Rewrites qualified names: each '.' preceded by C, F or W,
                                    // that letter standing at the start or after a delimiter, is
                                    // replaced by a column prefix (F and W by the o_f/o_w texts, C
                                    // by nothing). A '.' followed by a delimiter or the end
                                    // repeats the word that followed the previous such '.'.
                                    for (int scan_i = 1; z_n.length(argument_s) > scan_i; scan_i++)
                                    {
                                        if ('.' == z_n.get_c(argument_s, scan_i))
                                        {
                                            prefix_length_i = 0;
                                            prefix_s = "";

                                            if
                                            (
                                                z_n.equal_b(z_n.to_upper_c(z_n.get_c(argument_s, scan_i - 1)), 'C', 'F', 'W') &&
                                                (1 == scan_i || -1 != z_n.index(delimiter_s, z_n.get_c(argument_s, scan_i - 2)))
                                            )
                                            {
                                                // Only the single prefix letter is removed; the text
                                                // before it, from copied_i, is kept unchanged.
                                                prefix_length_i = 1;

                                                if ('F' == z_n.to_upper_c(z_n.get_c(argument_s, scan_i - 1)))
                                                {
                                                    // _O_SQL (-5) uses o_fs_s and o_ws_s; _O_IF and
                                                    // _O_SET use o_fd_s and o_wd_s.
                                                    prefix_s = -5 >= parameter_count_i ? z_mt_n.db_n.o_fs_s : z_mt_n.db_n.o_fd_s;
                                                }
                                                else if ('W' == z_n.to_upper_c(z_n.get_c(argument_s, scan_i - 1)))
                                                {
                                                    prefix_s = -5 >= parameter_count_i ? z_mt_n.db_n.o_ws_s : z_mt_n.db_n.o_wd_s;
                                                }

                                                result_s = result_s + z_n.substring_s(argument_s, copied_i, scan_i - prefix_length_i - copied_i) + prefix_s;
                                                copied_i = scan_i + 1;

                                                // Worked case "F.QTY>W." for _O_IF: the first '.'
                                                // gives o_fd_s and records "QTY"; the second '.' is
                                                // at the end, so "QTY" is repeated, giving o_fd_s +
                                                // "QTY>" + o_wd_s + "QTY".
                                                if (scan_i + 1 == z_n.length(argument_s) || -1 != z_n.index(delimiter_s, z_n.get_c(argument_s, scan_i + 1)))
                                                {
                                                    result_s += last_word_s;
                                                }
                                                else
                                                {
                                                    int word_end_i;

                                                    for (word_end_i = copied_i; z_n.length(argument_s) > word_end_i; word_end_i++)
                                                    {
                                                        if (-1 != z_n.index(delimiter_s, z_n.get_c(argument_s, word_end_i)))
                                                        {
                                                            break;
                                                        }
                                                    }

                                                    // last_word_s keeps the word after the latest '.' up
                                                    // to the next delimiter, for use by a later bare
                                                    // "X." form.
                                                    last_word_s = z_n.substring_s(argument_s, copied_i, word_end_i - copied_i);
                                                }
                                            }
                                        }
                                    }

                                    // Copies whatever follows the last rewritten '.', which is the
                                    // whole argument when there was none.
                                    result_s += z_n.substring_s(argument_s, copied_i);

                                    if (-1 == parameter_count_i)
                                    {
                                        // _O_IF wraps the condition as o_if_s + condition +
                                        // o_then_s + " BEGIN"; _O_SET adds o_set_s in front and a
                                        // ';' after.
                                        value_s = z_mt_n.db_n.o_if_s + result_s + z_mt_n.db_n.o_then_s + " BEGIN";
                                    }
                                    else if (-2 == parameter_count_i)
                                    {
                                        value_s = z_mt_n.db_n.o_set_s + result_s + ";";
                                    }
                                    else
                                    {
                                        value_s = result_s;
                                        // The _O_SQL text is also kept in o_sql_s, which the
                                        // "_O_SQL" name returns.
                                        o_sql_s = o_sql_s + " " + result_s;
                                    }

                                    get_data_move_sw_i = G_CHANGE;
                                }
                                else
                                {
                                    // Arguments are split on ';'; fewer pieces than the minimum
                                    // fails, so "_SUBSTR(A;1)" reports "(2<3)". Extra pieces are
                                    // accepted and, where a branch loops over all pieces, used.
                                    string[] piece_sx = z_n.split_sx(argument_s, ';');
                                    int piece_count_i = z_n.count(piece_sx);

                                    if (piece_count_i < parameter_count_i)
                                    {
                                        z_n.err_s = "under (parameter count) (" + piece_count_i + "<" + parameter_count_i + ")(" + unicode_form_s + ")";
                                        return false;
                                    }

                                    string[] argument_sx = new string[piece_count_i];

                                    for (int piece_i = 0; piece_count_i > piece_i; piece_i++)
                                    {
                                        // Each piece is trimmed, then either resolved as a name,
                                        // when wrapped in parentheses or double quotes, or used as
                                        // it stands.
                                        piece_sx[piece_i] = z_n.trim_s(piece_sx[piece_i]);

                                        if
                                        (
                                            z_n.starts_with_b(piece_sx[piece_i], "(") && z_n.ends_with_b(piece_sx[piece_i], ")") ||
                                            z_n.starts_with_b(piece_sx[piece_i], "\"") && z_n.ends_with_b(piece_sx[piece_i], "\"")
                                        )
                                        {
                                            ii_zz_l piece_s_ni = new ii_zz_l();
                                            ii_zz_l piece_type_c_ni = new ii_zz_l();

                                            if (get_data_b(piece_s_ni, piece_type_c_ni, z_n.substring_s(piece_sx[piece_i], 1, z_n.length(piece_sx[piece_i]) - 2)))
                                            {
                                                argument_sx[piece_i] = piece_s_ni.s;
                                            }
                                            else
                                            {
                                                z_n.err_s = "not found (data name) " + piece_sx[piece_i] + " (" + unicode_form_s + ")";
                                                return false;
                                            }

                                            if (z_n.starts_with_b(piece_sx[piece_i], "\"") && z_n.ends_with_b(piece_sx[piece_i], "\""))
                                            {
                                                // A piece in double quotes becomes a SQL string
                                                // literal: the resolved value goes through
                                                // sql_string_s and is placed in single quotes.
                                                argument_sx[piece_i] = "'" + z_mt_n.sql_string_s(argument_sx[piece_i]) + "'";
                                            }
                                        }
                                        else
                                        {
                                            argument_sx[piece_i] = piece_sx[piece_i];
                                        }

                                        // A piece starting with '.' gets table_alias_s in front,
                                        // so ".QTY" with alias "T1" becomes "T1.QTY"; _R( is left
                                        // out so its search and replace texts stay literal.
                                        if (!z_n.starts_with_b(unicode_form_s, "_R(") && z_n.starts_with_b(argument_sx[piece_i], "."))
                                        {
                                            argument_sx[piece_i] = table_alias_s + argument_sx[piece_i];
                                        }
                                    }

                                    if (0 != insert_update_i)
                                    {
                                        o_insert_update_sx = argument_sx;
                                        // The builder gets the name without "(", for example
                                        // "_O_INSERT" from "_O_INSERT(", the same name the
                                        // argument-less cases above pass to it.
                                        value_s = o_insert_update_s(z_n.substring_s(unicode_form_s, 0, argument_start_i - 1));
                                        get_data_move_sw_i = G_CHANGE;
                                    }
                                    else if (1 == generic_function_i)
                                    {
                                        // substring(1, argument_start_i-1) includes the '(', so
                                        // "_FOO(A;B)" becomes "FOO(A,B)".
                                        value_s = z_n.substring_s(unicode_form_s, 1, argument_start_i - 1) + argument_sx[0];

                                        for (int generic_i = 1; z_n.count(argument_sx) > generic_i; generic_i++)
                                        {
                                            value_s = value_s + "," + argument_sx[generic_i];
                                        }

                                        value_s += ")";
                                        get_data_move_sw_i = G_CHANGE;
                                    }
                                    else
                                    {
                                        if (-1 != function_index_i)
                                        {
                                            if (z_n.starts_with_b(unicode_form_s, "_ATAN2"))
                                            {
                                                // For table functions named _ATAN2 the two arguments
                                                // are swapped when db_c is 'I'.
                                                value_s = function1_s + argument_sx[z_n.db_c != 'I' ? 0 : 1] + "," + argument_sx[z_n.db_c == 'I' ? 0 : 1] + function2_s;
                                            }
                                            else
                                            {
                                                value_s = function1_s + argument_sx[0];

                                                for (int function_i = 1; z_n.count(argument_sx) > function_i; function_i++)
                                                {
                                                    value_s = value_s + "," + argument_sx[function_i];
                                                }

                                                value_s += function2_s;
                                            }
                                        }
                                        else if (3 == argument_start_i)
                                        {
                                            // _R(text;from;to) replaces each occurrence of 'from'
                                            // in 'text' with 'to'.
                                            value_s = z_n.replace_s(argument_sx[0], argument_sx[1], argument_sx[2]);
                                        }
                                        else if (5 == argument_start_i)
                                        {
                                            if (z_n.starts_with_b(unicode_form_s, "_DIV("))
                                            {
                                                value_s = z_mt_n.db_n.div1_s + argument_sx[0] + "/" + argument_sx[1] + z_mt_n.db_n.div2_s;
                                            }
                                            else
                                            {
                                                value_s = z_mt_n.db_n.mod1_s + argument_sx[0] + z_mt_n.db_n.mod2_s + argument_sx[1] + z_mt_n.db_n.mod3_s;
                                            }
                                        }
                                        else if (6 == argument_start_i)
                                        {
                                            if (0 == date_mode_i)
                                            {
                                                if (1 == parameter_count_i)
                                                {
                                                    // _FUNC(NAME;A;B) writes NAME(A,B); pieces after the
                                                    // first are comma-joined.
                                                    value_s = argument_sx[0] + "(";

                                                    for (int func_i = 1; piece_count_i > func_i; func_i++)
                                                    {
                                                        value_s = value_s + (func_i != 1 ? "," : "") + argument_sx[func_i];
                                                    }

                                                    value_s += ")";
                                                }
                                                else
                                                {
                                                    // _FIND(a;b) puts b first for db_c 'D', 'M' and 'P'
                                                    // and a first otherwise, between the
                                                    // find1/find2/find3 texts.
                                                    value_s = z_mt_n.db_n.find1_s + (z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ? argument_sx[1] : argument_sx[0]) + z_mt_n.db_n.find2_s + (!z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ? argument_sx[1] : argument_sx[0]) + z_mt_n.db_n.find3_s;
                                                }
                                            }
                                            else
                                            {
                                                // _DATE( passes only its first argument and always
                                                // calls func_date_s with mode 0, not the date mode
                                                // set above.
                                                value_s = func_date_s(argument_sx[0], 0);
                                            }
                                        }
                                        else if (7 == argument_start_i)
                                        {
                                            // _INPUT(name;size;label) writes the label followed by
                                            // an HTML text input: the field name is lower-cased,
                                            // the value is that name's "#" common value, and size
                                            // and maxlength both take the size argument.
                                            value_s = argument_sx[2] + " <input type=\"text\" name=\"" + z_n.lower_s(argument_sx[0]) + "\" value=\"" + get_data_s("#" + argument_sx[0]) + "\" size=\"" + argument_sx[1] + "\" maxlength=\"" + argument_sx[1] + "\">";
                                        }
                                        else if (8 == argument_start_i)
                                        {
                                            if (z_n.starts_with_b(unicode_form_s, "_REPEAT("))
                                            {
                                                // Traced: db_c 'O' gives "RPAD(a,LENGTH(a)*b,a)",
                                                // 'M' gives "REPLICATE(a,b)", and any other value
                                                // gives "REPEAT(a,b)".
                                                value_s = (z_n.db_c != 'O' ? (z_n.db_c != 'M' ? "REPEAT" : "REPLICATE") + "(" : "RPAD(" + argument_sx[0] + ",LENGTH(" + argument_sx[0] + ")*" + argument_sx[1] + ",") + argument_sx[0] + (z_n.db_c != 'O' ? "," + argument_sx[1] : "") + ")";
                                            }
                                            else if (3 == parameter_count_i)
                                            {
                                                // Prefixes of length 8 with a minimum of 3 arguments
                                                // here are _SUBSTR( only: the db_n substring text,
                                                // from_s and for_s go between the three arguments.
                                                value_s = z_mt_n.db_n.substr_s + "(" + argument_sx[0] + z_mt_n.db_n.from_s + argument_sx[1] + z_mt_n.db_n.for_s + argument_sx[2] + ")";
                                            }
                                            else if (z_n.starts_with_b(unicode_form_s, "_CONCAT("))
                                            {
                                                value_s = z_mt_n.db_n.cl_s + argument_sx[0];

                                                for (int concat_i = 1; piece_count_i > concat_i; concat_i++)
                                                {
                                                    value_s = value_s + z_mt_n.db_n.c_s + argument_sx[concat_i];
                                                }

                                                value_s += z_mt_n.db_n.cr_s;
                                            }
                                            else
                                            {
                                                // _O_INTO(target;source;...) takes pairs. Targets
                                                // may start with "W." (the default o_ws_s prefix) or
                                                // "F." (o_fs_s); the prefix is removed, and upper_s
                                                // makes the check work for resolved values as well.
                                                o_into_s = "";
                                                value_s = "";

                                                for (int into_i = 0; piece_count_i > into_i; into_i += 2)
                                                {
                                                    string column_prefix_s = z_mt_n.db_n.o_ws_s;

                                                    if (z_n.starts_with_b(z_n.upper_s(argument_sx[into_i]), "W."))
                                                    {
                                                        argument_sx[into_i] = z_n.substring_s(argument_sx[into_i], 2);
                                                    }
                                                    else if (z_n.starts_with_b(z_n.upper_s(argument_sx[into_i]), "F."))
                                                    {
                                                        argument_sx[into_i] = z_n.substring_s(argument_sx[into_i], 2);
                                                        column_prefix_s = z_mt_n.db_n.o_fs_s;
                                                    }

                                                    // For db_c 'M' each pair becomes
                                                    // prefix+target=source; otherwise only the source is
                                                    // listed, or the target when the source is missing
                                                    // or empty, and the targets go into o_into_s.
                                                    value_s = value_s + (!z_n.equal_b(value_s, "") ? "," : "") + (z_n.db_c != 'M' ? "" : column_prefix_s + argument_sx[into_i] + "=") + (into_i + 1 < piece_count_i && !z_n.equal_b(argument_sx[into_i + 1], "") ? argument_sx[into_i + 1] : argument_sx[into_i]);

                                                    if (z_n.db_c != 'M')
                                                    {
                                                        o_into_s = o_into_s + (!z_n.equal_b(o_into_s, "") ? "," : "INTO ") + column_prefix_s + argument_sx[into_i];
                                                    }
                                                }

                                                // Except for 'D' and 'M', the INTO list is appended
                                                // here and o_into_s cleared; for 'D' it stays in
                                                // o_into_s for a later "_O_INTO" name. Example with
                                                // db_c 'X': "_O_INTO(W.A;X;F.B;Y)" gives "X,Y INTO "
                                                // + o_ws_s + "A," + o_fs_s + "B".
                                                if (z_n.db_c != 'D' && z_n.db_c != 'M')
                                                {
                                                    value_s = value_s + " " + o_into_s;
                                                    o_into_s = "";
                                                }
                                            }
                                        }
                                        else if (9 == argument_start_i)
                                        {
                                            // Rounds up to a number of decimals using powers of
                                            // ten: with digits 2, 1.231 becomes CEIL(123.1)/100 =
                                            // 1.24; with digits -1, 123 becomes CEIL(12.3)*10 =
                                            // 130.
                                            value_s = "CASE WHEN " + argument_sx[1] + "<0 THEN " + z_mt_n.db_n.ceil_s + "((" + argument_sx[0] + ")/POWER(10,0-(" + argument_sx[1] + ")))*POWER(10,0-(" + argument_sx[1] + ")) ELSE " + z_mt_n.db_n.ceil_s + "((" + argument_sx[0] + ")*POWER(10," + argument_sx[1] + "))/POWER(10," + argument_sx[1] + ") END";
                                        }
                                        else if (10 == argument_start_i)
                                        {
                                            // _DAY_CHAR and _DAY_DATE place the second argument
                                            // first for db_c 'D' and 'M', and the date formatted
                                            // by func_date_s first otherwise; _DAY_DATE uses date
                                            // mode 1.
                                            value_s = z_mt_n.db_n.day1_s + (z_n.equal_b(z_n.db_c, 'D', 'M') ? argument_sx[1] : func_date_s(argument_sx[0], date_mode_i)) + z_mt_n.db_n.day2_s + (!z_n.equal_b(z_n.db_c, 'D', 'M') ? argument_sx[1] : func_date_s(argument_sx[0], date_mode_i)) + z_mt_n.db_n.day3_s;
                                        }
                                        else
                                        {
                                            // The remaining prefixes reaching this point are
                                            // _WEEK_CHAR( and _WEEK_DATE(, of length 11.
                                            value_s = z_mt_n.db_n.week1_s + func_date_s(argument_sx[0], date_mode_i) + z_mt_n.db_n.week2_s;
                                        }

                                        get_data_move_sw_i = G_CHANGE;
                                    }
                                }
                            }
                        }
                        break;
                }

                // A settled underscore name leaves the loop here; otherwise the prefix handlers
                // below try the name.
                if (G_START < get_data_move_sw_i)
                {
                    break;
                }

                position_i = 1;

                if (0 < z_n.index(unicode_form_s, '&'))
                {
                    get_keep_length_i = -5;

                    if (position_i >= z_n.length(unicode_form_s))
                    {
                        return set_data_err_b(s2_si);
                    }

                    if (z_n.equal_b(z_n.get_c(unicode_form_s, position_i), 'L', 'I', 'E'))
                    {
                        get_keep_parameter1_s = "?";
                        find_class2_s = " LIKE ";
                        // For LIKE the letter itself is kept and later passed to sql_data_s, which
                        // formats the resolved value.
                        get_keep_parameter2_s = "" + z_n.get_c(unicode_form_s, position_i);
                    }
                    else if ('N' == z_n.get_c(unicode_form_s, position_i))
                    {
                        // N compares with another column: the left side is cut after the last '.',
                        // and the right side is the aliased column name, not a value.
                        get_keep_length_i = 0;
                    }
                    else if ('V' == z_n.get_c(unicode_form_s, position_i))
                    {
                        get_keep_parameter1_s = "?";
                    }
                    else
                    {
                        return set_data_err_b(s2_si);
                    }

                    position_i++;

                    if (position_i >= z_n.length(unicode_form_s))
                    {
                        return set_data_err_b(s2_si);
                    }

                    // R also cuts the left side after the last '.', but is accepted only with V or
                    // a LIKE letter, so "N" followed by "R" is rejected.
                    if ('R' == z_n.get_c(unicode_form_s, position_i))
                    {
                        if (-5 == get_keep_length_i)
                        {
                            get_keep_length_i = 0;
                            position_i++;
                        }
                        else
                        {
                            return set_data_err_b(s2_si);
                        }
                    }

                    // C leaves the left side out entirely (-9), so the result starts with the
                    // operator.
                    if ('C' == z_n.get_c(unicode_form_s, position_i))
                    {
                        get_keep_length_i = -9;
                        position_i++;
                    }

                    if (position_i > z_n.length(unicode_form_s))
                    {
                        return set_data_err_b(s2_si);
                    }

                    // Operators: E gives "=", G gives ">" or with E ">=", L gives "<", with E "<="
                    // or with G "<>". A LIKE form has already set its operator and skips this
                    // part.
                    if (z_n.equal_b(find_class2_s, ""))
                    {
                        if ('E' == z_n.get_c(unicode_form_s, position_i))
                        {
                            find_class2_s = "=";
                            position_i++;
                        }
                        else if ('G' == z_n.get_c(unicode_form_s, position_i))
                        {
                            find_class2_s = ">";
                            position_i++;

                            if
                            (
                                position_i < z_n.length(unicode_form_s) && 'E' == z_n.get_c(unicode_form_s, position_i)
                            )
                            {
                                find_class3_s = "=";
                                position_i++;
                            }
                        }
                        else if ('L' == z_n.get_c(unicode_form_s, position_i))
                        {
                            find_class2_s = "<";
                            position_i++;

                            if (position_i < z_n.length(unicode_form_s))
                            {
                                if ('E' == z_n.get_c(unicode_form_s, position_i))
                                {
                                    find_class3_s = "=";
                                    position_i++;
                                }
                                else if ('G' == z_n.get_c(unicode_form_s, position_i))
                                {
                                    find_class3_s = ">";
                                    position_i++;
                                }
                            }
                        }
                    }

                    if (position_i >= z_n.length(unicode_form_s))
                    {
                        return set_data_err_b(s2_si);
                    }

                    // The letters must be followed directly by '&'; any other character fails the
                    // lookup.
                    if ('&' != z_n.get_c(unicode_form_s, position_i))
                    {
                        return set_data_err_b(s2_si);
                    }

                    position_i++;

                    string get_keep_data_s = z_n.substring_s(unicode_form_s, position_i);
                    string get_keep_data2_s = z_n.substring_s(unicode_form_s, position_i);

                    // A cut position of 0 becomes the index of the last '.', so "T.QTY" keeps
                    // "QTY"; with no '.' the index is -1 and the whole name is kept.
                    if (0 == get_keep_length_i)
                    {
                        get_keep_length_i = z_n.last_index(get_keep_data_s, '.');
                    }

                    int get_data_data_b_i = 0;

                    if (z_n.equal_b(get_keep_parameter1_s, "?"))
                    {
                        // A value name may start with '$' for the older saved values; otherwise
                        // data_a, set_a, work_a and then the saved values are tried in that order,
                        // and if none finds the name the lookup fails.
                        if (z_n.starts_with_b(get_keep_data_s, "$") && set_old_data_data_b(z_n.substring_s(get_keep_data_s, 1)))
                        {
                            get_data_data_b_i = 1;
                        }

                        if (0 == get_data_data_b_i)
                        {
                            if (set_data_data_b(get_keep_data_s, data_a))
                            {
                                get_data_data_b_i = 1;
                            }
                            else if (set_data_data_b(get_keep_data_s, set_a))
                            {
                                get_data_data_b_i = 1;
                            }
                            else if (set_data_data_b(get_keep_data_s, work_a))
                            {
                                get_data_data_b_i = 1;
                            }
                            else if (set_old_data_data_b(get_keep_data_s))
                            {
                                get_data_data_b_i = 1;
                            }
                            else
                            {
                                return set_data_err_b(s2_si);
                            }
                        }
                    }
                    else
                    {
                        // Without a value (the N form), the right side is the other column's
                        // aliased name.
                        get_keep_data2_s = z_mt_n.set_alias_column_name_s(get_keep_data2_s);
                    }

                    if (1 == get_data_data_b_i)
                    {
                        // On a hit the right side becomes the found value formatted by sql_data_s,
                        // and the found item and type become this result's data_n and type.
                        data_n = set_data_data_n;
                        get_keep_data2_s = set_data_data_s;
                        type_c_ni.c = set_data_type_c;
                        get_keep_data2_s = z_mt_n.sql_data_s(data_n, get_keep_parameter2_s);
                    }

                    if (-5 == get_keep_length_i)
                    {
                        get_keep_data_s = z_mt_n.set_alias_column_name_s(get_keep_data_s);
                    }

                    // Worked example "_VE&T.QTY": V asks for a value, E gives "=", and the cut
                    // mode stays -5, so the result is the aliased "T.QTY" + "=" + the formatted
                    // value of T.QTY.
                    value_s =
                        ((-9 == get_keep_length_i) ? ("") : (z_n.substring_s(get_keep_data_s, (-1 > get_keep_length_i) ? (0) : (get_keep_length_i + 1)))) +
                        find_class2_s +
                        find_class3_s +
                        get_keep_data2_s;
                    // G_START_NEXT keeps the type and data_n set above and still applies the range
                    // and the attribute.
                    get_data_move_sw_i = G_START_NEXT;
                    break;
                }

                if (z_n.starts_with_b(unicode_form_s, "_A_"))
                {
                    value_s = "";
                    // "_A_C" gives the letter's position, 3, as a number; only one letter from A
                    // to Z is accepted, and anything else fails.
                    if (z_n.length(unicode_form_s) == 4 && 'A' <= z_n.get_c(unicode_form_s, 3) && 'Z' >= z_n.get_c(unicode_form_s, 3))
                    {
                        value_s = z_n.to_string_s(z_n.get_c(unicode_form_s, 3) - 'A' + 1);
                        get_data_move_sw_i = G_NUMBER;
                        break;
                    }

                    return set_data_err_b(s2_si);
                }

                if (z_n.starts_with_b(unicode_form_s, "_A") && 2 < z_n.length(unicode_form_s))
                {
                    value_s = "";
                    // The reverse: "_A3" gives "C". Numbers 1 to 26 are accepted, and anything
                    // else fails.
                    position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 2), '-', 0, 1);

                    if (z_n.length(unicode_form_s) > 2 && z_n.return_b && 0 < position_i && 27 > position_i)
                    {
                        value_s = "" + (char)('A' + position_i - 1);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    return set_data_err_b(s2_si);
                }

                if (z_n.starts_with_b(unicode_form_s, "_NAME"))
                {
                    // The "##" and "$$" forms give an empty name; other forms need a number after
                    // "_NAME" within 1 to count-1 and return that data_a item's name.
                    if (z_n.equal_b(unicode_form_s, "_NAME##", "_NAME$$"))
                    {
                        value_s = "";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 5), '-', 0, 1);

                    if (z_n.length(unicode_form_s) > 5 && z_n.return_b)
                    {
                        if (1 > position_i || z_n.count(data_a) <= position_i)
                        {
                            z_n.err_s = "bad number count[" + position_i + "]";
                            return false;
                        }
                    }
                    else
                    {
                        return set_data_err_b(s2_si);
                    }

                    value_s = ((ii_data_l)z_n.get_n(data_a, position_i)).name_s;
                    get_data_move_sw_i = G_CHANGE;
                    break;
                }

                if (z_n.starts_with_b(unicode_form_s, "_SELECT"))
                {
                    if (z_n.equal_b(unicode_form_s, "_SELECT##", "_SELECT$$"))
                    {
                        value_s = "SELECT ' '";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 7), '-', 0, 1);

                    if (z_n.length(unicode_form_s) > 7 && z_n.return_b)
                    {
                        if (1 > position_i || z_n.count(data_a) <= position_i)
                        {
                            z_n.err_s = "bad number count[" + position_i + "]";
                            return false;
                        }
                    }
                    else
                    {
                        return set_data_err_b(s2_si);
                    }

                    // "_SELECT1" opens the list with "SELECT ", adding the edited sql_select_s
                    // when set; "_SELECT2" and later add "," before the item's select text, so
                    // resolving them in order builds one SELECT list.
                    value_s = (!z_n.equal_b(unicode_form_s, "_SELECT1") ? "," : "SELECT " + (!z_n.equal_b(sql_select_s, "") ? z_mt_n.edit_s(sql_select_s) + " " : "")) + select_s((ii_data_l)z_n.get_n(data_a, position_i));
                    get_data_move_sw_i = G_CHANGE;
                    break;
                }

                if (z_n.starts_with_b(unicode_form_s, "_O_TABLE"))
                {
                    // "_O_TABLE1" reads o_table_sx[0]; an index outside the array gives "?????"
                    // instead of an error.
                    position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 8), '-', 0, 1) - 1;

                    if (0 > position_i || z_n.count(o_table_sx) <= position_i)
                    {
                        value_s = "?????";
                    }
                    else
                    {
                        value_s = o_table_sx[position_i];
                    }
                    get_data_move_sw_i = G_CHANGE;
                    break;
                }

                ii_zz_l edit_ni = new ii_zz_l();

                if (z_n.starts_with_b(unicode_form_s, "_TEXT"))
                {
                    value_s = "";
                    position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 5), '-', 0, 1);

                    // "_TEXT1" to "_TEXT6" index text_sx directly with the number, and the text is
                    // passed through edit_b before it is returned.
                    if (z_n.length(unicode_form_s) > 5 && z_n.return_b && 0 < position_i && 7 > position_i)
                    {
                        z_mt_n.edit_b(edit_ni, text_sx[position_i]);
                        value_s = edit_ni.s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    return set_data_err_b(s2_si);
                }

                if (z_n.starts_with_b(unicode_form_s, "_EXE_PARAMETER"))
                {
                    value_s = "";
                    position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 14), '-', 0, 1);

                    // "_EXE_PARAMETER1" is the first program parameter; a missing number or
                    // parameter gives "" instead of an error.
                    if (z_n.return_b && 0 < position_i && null != z_n.parameter_sx && position_i - 1 < z_n.count(z_n.parameter_sx))
                    {
                        value_s = z_n.parameter_sx[position_i - 1];
                    }
                    get_data_move_sw_i = G_CHANGE;
                    break;
                }

                // Checked before "_ORDER" because both share that prefix. "_ORDER_BY1" gives
                // "ORDER BY 1", the "##"/"$$" forms a space, and any other suffix "," plus the
                // suffix, so "_ORDER_BY2" gives ",2".
                if (z_n.starts_with_b(unicode_form_s, "_ORDER_BY"))
                {
                    value_s = (!z_n.equal_b(unicode_form_s, "_ORDER_BY1") ? (!z_n.equal_b(unicode_form_s, "_ORDER_BY##", "_ORDER_BY$$") ? ("," + z_n.substring_s(unicode_form_s, 9)) : (" ")) : ("ORDER BY 1"));
                    get_data_move_sw_i = G_CHANGE;
                    break;
                }

                if (z_n.starts_with_b(unicode_form_s, "_ORDER"))
                {
                    // The "##"/"$$" forms reset order_by_s, so the next numbered _ORDER starts a
                    // new clause.
                    if (z_n.equal_b(unicode_form_s, "_ORDER##", "_ORDER$$"))
                    {
                        value_s = " ";
                        order_by_s = "ORDER BY ";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 6), '-', 0, 1);

                    if (z_n.length(unicode_form_s) > 6 && z_n.return_b)
                    {
                        // Without a CUBE/ROLLUP group, "_ORDER1" starts "ORDER BY " and each
                        // listed item adds its number, with " DESC" when its mark3 is "D"; an item
                        // with mark3 "C" is left out without using up the separator. Example:
                        // items 1 and 2 with item 2 marked D give "ORDER BY 1" then ",2 DESC".
                        if (z_n.equal_b(cube_rollup_s, ""))
                        {
                            if (1 == position_i)
                            {
                                order_by_s = "ORDER BY ";
                            }

                            string order_by2_s = "";

                            if (z_n.count(data_a) > position_i)
                            {
                                if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, position_i)).mark3_s, "C"))
                                {
                                    value_s = "";
                                    get_data_move_sw_i = G_CHANGE;
                                    break;
                                }

                                if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, position_i)).mark3_s, "D"))
                                {
                                    order_by2_s = " DESC";
                                }
                            }

                            value_s = order_by_s + z_n.substring_s(unicode_form_s, 6) + order_by2_s;
                            order_by_s = ",";
                        }
                        else
                        {
                            // After a CUBE/ROLLUP group, "_ORDER1" returns the closing text saved
                            // by "_GROUP1" and other numbers return nothing, so no ORDER BY is
                            // written.
                            value_s = (1 != position_i ? "" : cube_rollup_s);
                        }
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }
                }

                if (z_n.starts_with_b(unicode_form_s, "_GROUP"))
                {
                    if (z_n.equal_b(unicode_form_s, "_GROUP##", "_GROUP$$"))
                    {
                        value_s = " ";
                        group_by_s = "GROUP BY ";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 6), '-', 0, 1);

                    // A suffix that does not parse as a number leaves the state unchanged, and the
                    // name goes on to the later handlers, as with "_ORDER" above.
                    if (z_n.length(unicode_form_s) > 6 && z_n.return_b)
                    {
                        // "_GROUP1" starts the clause and, when the CUBE or ROLLUP control is set,
                        // opens it with that db_n text and "(" while saving in cube_rollup_s the
                        // text the later "_ORDER1" uses to close it. Resolving "_GROUP1" before
                        // the numbered _ORDER names is needed for that.
                        if (1 == position_i)
                        {
                            cube_rollup_s = "";
                            group_by_s = "GROUP BY ";

                            if (1 == CONTROL_IX[C_CUBE])
                            {
                                group_by_s +=
                                    !z_n.equal_b(z_mt_n.db_n.cube1_s, "") ? (z_mt_n.db_n.cube1_s + "(") : "";

                                cube_rollup_s =
                                    !z_n.equal_b(z_mt_n.db_n.cube2_s, "") ? (z_mt_n.db_n.cube2_s + " ") : (")");
                            }
                            else if (1 == CONTROL_IX[C_ROLLUP])
                            {
                                group_by_s +=
                                    !z_n.equal_b(z_mt_n.db_n.rollup1_s, "") ? (z_mt_n.db_n.rollup1_s + "(") : "";

                                cube_rollup_s =
                                    !z_n.equal_b(z_mt_n.db_n.rollup2_s, "") ? (z_mt_n.db_n.rollup2_s + " ") : (")");
                            }
                        }

                        // Only items whose mark4 is "G" are grouped; others, and numbers past the
                        // list, give "" and leave the separator for the next item.
                        if (z_n.count(data_a) <= position_i || !z_n.equal_b(((ii_data_l)z_n.get_n(data_a, position_i)).mark4_s, "G"))
                        {
                            value_s = "";
                            get_data_move_sw_i = G_CHANGE;
                            break;
                        }

                        value_s = group_by_s + select_s((ii_data_l)z_n.get_n(data_a, position_i));
                        group_by_s = ",";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }
                }

                if (z_n.starts_with_b(unicode_form_s, "_SQL_VALUE_"))
                {
                    position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 11), '-', 0, 1);

                    if (z_n.length(unicode_form_s) > 11 && z_n.return_b)
                    {
                        if (1 > position_i)
                        {
                            z_n.err_s = "bad _SQL_VALUE_[" + position_i + "]";
                            return false;
                        }
                    }
                    else
                    {
                        return set_data_err_b(s2_si);
                    }

                    // sql0_a holds the result cells one after another; "_SQL_VALUE_n" reads cell n
                    // counting from 1, and a number past the end gives "".
                    if (z_n.count(sql0_a) < position_i)
                    {
                        value_s = "";
                    }
                    else
                    {
                        position_i--;
                        value_s = (string)z_n.get_n(sql0_a, position_i);
                    }

                    // The column of the cell chooses the type: with 3 columns, cell 5 (index 4)
                    // maps to 1 + 4 % 3 = 2, the type of data_a[2]. With no column count the index
                    // becomes the list length, so the type is left unchanged.
                    position_i = 0 != sql_column_cnt_ix[0] ? 1 + position_i % sql_column_cnt_ix[0] : z_n.count(data_a);

                    if (z_n.count(data_a) > position_i)
                    {
                        type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(data_a, position_i)).type1_s, 0);
                    }

                    get_data_move_sw_i = G_CHANGE;
                    break;
                }

                if
                (
                    z_n.starts_with_b(unicode_form_s, "_MP_") || z_n.starts_with_b(unicode_form_s, "_MX_") ||
                    z_n.starts_with_b(unicode_form_s, "_WP_") || z_n.starts_with_b(unicode_form_s, "_WX_")
                )
                {
                    // "_MP_ABCD": the four letters after the prefix are the permission, with the
                    // current real/test and input/output values.
                    if (8 == z_n.length(unicode_form_s))
                    {
                        value_s = _pmx_s(unicode_form_s, z_n.real_test_s, z_n.inp_out_s, z_n.substring_s(unicode_form_s, 4, 4), job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    // "_MP_REAL_ABCD": real/test from characters 4 to 7 and the permission from
                    // characters 9 to 12.
                    if
                    (
                        13 == z_n.length(unicode_form_s) && '_' == z_n.get_c(unicode_form_s, 8)
                    )
                    {
                        value_s = _pmx_s(unicode_form_s, z_n.substring_s(unicode_form_s, 4, 4), z_n.inp_out_s, z_n.substring_s(unicode_form_s, 9, 4), job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    // The M forms allow only those two layouts; the longer layouts below apply to
                    // _WP_ and _WX_.
                    if ('M' == z_n.get_c(unicode_form_s, 2))
                    {
                        return set_data_err_b(s2_si);
                    }

                    // The remaining layouts add an input/output part: "_WP_I_ABCD" (10
                    // characters), "_WP_INP_ABCD" (12), "_WP_REAL_I_ABCD" (15) and
                    // "_WP_REAL_INP_ABCD" (17); each length is checked with its '_' positions.
                    if
                    (
                        10 == z_n.length(unicode_form_s) && '_' == z_n.get_c(unicode_form_s, 5)
                    )
                    {
                        value_s = _pmx_s(unicode_form_s, z_n.real_test_s, z_n.substring_s(unicode_form_s, 4, 1), z_n.substring_s(unicode_form_s, 6, 4), job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    if
                    (
                        12 == z_n.length(unicode_form_s) && '_' == z_n.get_c(unicode_form_s, 7)
                    )
                    {
                        value_s = _pmx_s(unicode_form_s, z_n.real_test_s, z_n.substring_s(unicode_form_s, 4, 3), z_n.substring_s(unicode_form_s, 8, 4), job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    if
                    (
                        15 == z_n.length(unicode_form_s) && '_' == z_n.get_c(unicode_form_s, 8) &&
                        '_' == z_n.get_c(unicode_form_s, 10)
                    )
                    {
                        value_s = _pmx_s(unicode_form_s, z_n.substring_s(unicode_form_s, 4, 4), z_n.substring_s(unicode_form_s, 9, 1), z_n.substring_s(unicode_form_s, 11, 4), job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    if
                    (
                        17 == z_n.length(unicode_form_s) && '_' == z_n.get_c(unicode_form_s, 8) &&
                        '_' == z_n.get_c(unicode_form_s, 12)
                    )
                    {
                        value_s = _pmx_s(unicode_form_s, z_n.substring_s(unicode_form_s, 4, 4), z_n.substring_s(unicode_form_s, 9, 3), z_n.substring_s(unicode_form_s, 13, 4), job_part_s);
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    return set_data_err_b(s2_si);
                }

                if (z_n.starts_with_b(unicode_form_s, "_MA_"))
                {
                    // Reads one setting row whose first key is built from menu_permission_s and
                    // part_s and whose second key is the name after "_MA_"; both keys are quoted
                    // with sql_string_s.
                    int sql_return_i = z_mt_n.sql_n.sql_dbo_zzzz("SELECT SYSTEM_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_PART2:" + z_mt_n.sql_string_s(z_n.menu_permission_s + z_n.part_s) + "' AND SYSTEM_KEY2='" + z_mt_n.sql_string_s(z_n.substring_s(unicode_form_s, 4)) + "' AND Z_CANCEL=' '");

                    // A query error or an empty result fails the lookup, with both keys in the
                    // message.
                    if (0 != sql_return_i || 0 == z_n.count(z_mt_n.sql_n.sql_a))
                    {
                        z_n.err_s = "(" + unicode_form_s + ") not found ZZZZZZ_ETC_TABLE/ZZZZZZ_PART2:" + z_n.menu_permission_s + z_n.part_s + "/" + z_n.substring_s(unicode_form_s, 4);
                        return false;
                    }

                    string column1_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 0);

                    // The first four characters of the row's value become the permission for
                    // _pmx_s, and characters 4 and 5 are appended to its result.
                    value_s = _pmx_s("_MP", z_n.real_test_s, "", z_n.substring_s(column1_s, 0, 4), job_part_s) + z_n.substring_s(column1_s, 4, 2);
                    get_data_move_sw_i = G_CHANGE;
                    break;
                }

                // Checked before "_UNION"; the first query of a set ("1") and the "##"/"$$" forms
                // give "" so the keyword only appears between queries.
                if (z_n.starts_with_b(unicode_form_s, "_UNION_ALL"))
                {
                    if (z_n.equal_b(unicode_form_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$"))
                    {
                        value_s = "";
                    }
                    else
                    {
                        value_s = "UNION ALL";
                    }
                    get_data_move_sw_i = G_CHANGE;
                    break;
                }

                if (z_n.starts_with_b(unicode_form_s, "_UNION"))
                {
                    if (z_n.equal_b(unicode_form_s, "_UNION1", "_UNION##", "_UNION$$"))
                    {
                        value_s = "";
                    }
                    else
                    {
                        value_s = "UNION";
                    }
                    get_data_move_sw_i = G_CHANGE;
                    break;
                }

                if (z_n.starts_with_b(unicode_form_s, "_FROM"))
                {
                    if (z_n.equal_b(unicode_form_s, "_FROM##", "_FROM$$"))
                    {
                        value_s = " ";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 5), '-', 0, 1);

                    if (z_n.length(unicode_form_s) > 5 && z_n.return_b)
                    {
                        if (1 > position_i || z_n.count(join_a) < position_i)
                        {
                            z_n.err_s = "over (_FROM" + position_i + " > _FROM_COUNT(" + z_n.count(join_a) + "))";
                            return false;
                        }

                        // x_s is set to this join's alias before edit_b runs on the join text, and
                        // the "_X" name above reads x_s.
                        z_n.x_s = z_mt_n.alias_s((string)z_n.get_n(join_alias_my_a, position_i - 1));
                        // join_a and join_alias_my_a are read at n-1, so "_FROM1" is the first
                        // join; numbers past _FROM_COUNT are rejected with a message naming both.
                        value_s = (string)z_n.get_n(join_a, position_i - 1);

                        z_mt_n.edit_b(edit_ni, value_s);
                        value_s = edit_ni.s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }
                }

                if (z_n.starts_with_b(unicode_form_s, "_WHERE"))
                {
                    if (z_n.equal_b(unicode_form_s, "_WHERE##", "_WHERE$$"))
                    {
                        value_s = " ";
                        where_and_s = "WHERE";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 6), '-', 0, 1);

                    if (z_n.length(unicode_form_s) > 6 && z_n.return_b)
                    {
                        if (1 > position_i || z_n.count(set_a) <= position_i)
                        {
                            z_n.err_s = "over (_WHERE" + position_i + " > _SET_COUNT(" + (z_n.count(set_a) - 1) + "))";
                            return false;
                        }

                        // "_WHERE1" resets the keyword to "WHERE", so the first non-empty
                        // condition opens the clause and later ones join with "AND".
                        if (1 == position_i)
                        {
                            where_and_s = "WHERE";
                        }

                        if (z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(set_a, position_i)).where_s), ""))
                        {
                            value_s = "";
                        }
                        else
                        {
                            // Example: conditions "A=1" and "B=2" give " WHERE(A=1)" then " AND
                            // (B=2)"; an item with a blank where_s adds nothing and keeps the
                            // keyword pending.
                            value_s = " " + where_and_s + (!z_n.equal_b(where_and_s, "AND") ? "" : "  ") + "(" + z_n.trim_s(((ii_data_l)z_n.get_n(set_a, position_i)).where_s) + ")";
                            where_and_s = "AND";
                        }
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }
                }

                if (z_n.starts_with_b(unicode_form_s, "_LEFT"))
                {
                    if (z_n.equal_b(unicode_form_s, "_LEFT##", "_LEFT$$"))
                    {
                        value_s = " ";
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 5), '-', 0, 1);

                    if (z_n.length(unicode_form_s) > 5 && z_n.return_b)
                    {
                        if (1 > position_i || z_n.count(data_a) <= position_i)
                        {
                            z_n.err_s = "over (_LEFT" + position_i + " > _DATA_COUNT(" + (z_n.count(data_a) - 1) + "))";
                            return false;
                        }

                        ii_zz_l alias_dict_ni = new ii_zz_l();
                        ii_zz_l alias_dict_left_ni = new ii_zz_l();
                        ii_zz_l alias_name_left_ni = new ii_zz_l();
                        ii_zz_l alias_max_ni = new ii_zz_l();

                        // alias_s fills the four flags for the item and sets x_s, which the "?_X?"
                        // markers in the join text below are left for edit_b to use.
                        z_n.x_s = z_mt_n.alias_s
                        (
                            alias_dict_ni,
                            alias_dict_left_ni,
                            alias_name_left_ni,
                            alias_max_ni,
                            (ii_data_l)z_n.get_n(data_a, position_i)
                        );

                        // The join is written only when all three alias flags are 0 and the alias
                        // count is not 0; otherwise the result is "".
                        if (0 != alias_name_left_ni.i || 0 == alias_max_ni.i || 0 != alias_dict_left_ni.i || 0 != alias_dict_ni.i)
                        {
                            value_s = "";
                            get_data_move_sw_i = G_CHANGE;
                            break;
                        }

                        // Only items whose dictionary check starts with SECTION2, SELECT2 or
                        // LISTBOX2 get a LEFT OUTER JOIN to their dictionary table.
                        if
                        (
                            !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, position_i)).dictionary_check_s, "SECTION2") &&
                            !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, position_i)).dictionary_check_s, "SELECT2") &&
                            !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, position_i)).dictionary_check_s, "LISTBOX2")
                        )
                        {
                            value_s = "";
                            get_data_move_sw_i = G_CHANGE;
                            break;
                        }

                        // Joins the dictionary table on the item's aliased column equal to its
                        // dictionary_left_s column of that table.
                        value_s = "LEFT OUTER JOIN " + ((ii_data_l)z_n.get_n(data_a, position_i)).dictionary_table_s + " ?_X?" + z_n.new_line_s() + " ON  "
                            + z_mt_n.set_alias_s(z_n.trim_s(((ii_data_l)z_n.get_n(data_a, position_i)).name_s)) + "." + z_n.dot_string_s(((ii_data_l)z_n.get_n(data_a, position_i)).name_s)
                            + "=?_X?." + ((ii_data_l)z_n.get_n(data_a, position_i)).dictionary_left_s;

                        z_mt_n.edit_b(edit_ni, value_s);
                        value_s = edit_ni.s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }
                }

                // "_3" gives the aliased column name of data_a[3]; numbers outside 1 to count-1
                // fail. Underscore names that match nothing here reach the list lookup after the
                // loop.
                position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 1), '-', 0, 1);

                if (z_n.length(unicode_form_s) > 1 && z_n.return_b)
                {
                    if (1 > position_i || z_n.count(data_a) <= position_i)
                    {
                        z_n.err_s = "bad (data count[" + position_i + "])";
                        return false;
                    }

                    value_s = z_mt_n.set_alias_column_name_s(((ii_data_l)z_n.get_n(data_a, position_i)).name_s);
                    get_data_move_sw_i = G_CHANGE;
                    break;
                }
            }

            position_i = 0;

            // Names of one character go straight to the list lookup.
            if (z_n.length(unicode_form_s) < 2)
            {
                get_data_move_sw_i = G_NEXT;
                break;
            }

            int link_sw_i = 0;

            // "^NAME" and "^NAME_PERM" become "@ZZZZZZ_LINK_NAME_" + first letter of real_test_s +
            // "_" + permission, using job_permission_s when no permission part follows; with
            // real_test "REAL", "^ABC_XY" becomes "@ZZZZZZ_LINK_ABC_R_XY".
            if (z_n.starts_with_b(unicode_form_s, "^"))
            {
                link_sw_i = 1;

                int underscore_i = z_n.index(unicode_form_s, '_');

                // An underscore at index 0 or 1, no underscore, or one at the very end all use the
                // job permission.
                if (2 > underscore_i || underscore_i + 1 == z_n.length(unicode_form_s))
                {
                    unicode_form_s = "@ZZZZZZ_LINK_" + z_n.substring_s(unicode_form_s, 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + '_' + job_permission_s;
                }
                else
                {
                    unicode_form_s = "@ZZZZZZ_LINK_" + z_n.substring_s(unicode_form_s, 1, underscore_i - 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + '_' + z_n.substring_s(unicode_form_s, underscore_i + 1);
                }
            }

            if (z_n.starts_with_b(unicode_form_s, "@"))
            {
                // '@' names are refused when program_c is 'F'.
                if (z_mt_n.program_c == 'F')
                {
                    z_n.err_s = "bad (data name file-job @..) (" + s2_si + ")";
                    return false;
                }

                // find_name_b takes its start position in find_name_i and leaves the found item in
                // find_name_data_n, so both are set before the call and read after it.
                find_name_i = position_i;
                bool find_fix_b = find_name_b(z_n.substring_s(unicode_form_s, 1), z_n.fix_a);
                position_i = find_name_i;
                data_n = find_name_data_n;

                if (find_fix_b)
                {
                    // A link name returns "I_" + system_s + "_" + the item's data text instead of
                    // the data itself.
                    if (1 == link_sw_i)
                    {
                        value_s = "I_" + z_n.system_s + "_" + data_n.data_s;
                        get_data_move_sw_i = G_CHANGE;
                        break;
                    }

                    get_data_move_sw_i = G_EMPTY;
                    break;
                }

                // When the C_ERROR control is set, a missing '@' name resolves to "" instead of
                // failing.
                if (0 != CONTROL_IX[C_ERROR])
                {
                    value_s = "";
                    get_data_move_sw_i = G_CHANGE;
                    break;
                }

                return set_data_err_b(s2_si);
            }

            if (z_n.starts_with_b(unicode_form_s, "&"))
            {
                find_name_i = position_i;
                // "&.X" is looked up as "&" + table_alias_s + ".X", so ".X" refers to a column of
                // the current table.
                bool find_table_b = find_name_b(!z_n.starts_with_b(unicode_form_s, "&.") ? unicode_form_s : "&" + table_alias_s + z_n.substring_s(unicode_form_s, 1), table_a);
                position_i = find_name_i;
                data_n = find_name_data_n;

                if (find_table_b)
                {
                    get_data_move_sw_i = G_EMPTY;
                    break;
                }

                return set_data_err_b(s2_si);
            }

            if (z_n.starts_with_b(unicode_form_s, "$"))
            {
                if (z_mt_n.program_c == 'T')
                {
                    z_n.err_s = "bad (data name time-job $..) (" + s2_si + ")";
                    return false;
                }

                // value and type are copied before checking the result, and are used only when the
                // name was found.
                bool find_gun_b = set_old_data_data_b(z_n.substring_s(unicode_form_s, 1));
                value_s = set_data_data_s;
                type_c_ni.c = set_data_type_c;

                if (find_gun_b)
                {
                    get_data_move_sw_i = G_CHANGE;
                    break;
                }

                // $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_n read the SQL results of an earlier
                // program. Defaults are "0" for the counts and "" for values when no program
                // qualifies.
                if (z_n.equal_b(unicode_form_s, "$_SQL_COUNT", "$_SQL_COLUMN") || z_n.starts_with_b(unicode_form_s, "$_SQL_VALUE_"))
                {
                    if (z_n.equal_b(unicode_form_s, "$_SQL_COUNT", "$_SQL_COLUMN"))
                    {
                        value_s = "0";
                        get_data_move_sw_i = G_NUMBER;
                    }
                    else
                    {
                        value_s = "";
                        get_data_move_sw_i = G_CHANGE;
                    }

                    // Walks the program list from the second-to-last entry backwards, skipping
                    // entries whose program_s is "NOT", and uses the first remaining one.
                    for
                    (
                        int program_i = z_n.count(z_mt_n.program_list_n.a) - 2;
                        0 <= program_i;
                        program_i--
                    )
                    {
                        if (z_n.equal_b(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, program_i)).program_s, "NOT"))
                        {
                            continue;
                        }

                        if (z_n.starts_with_b(unicode_form_s, "$_SQL_VALUE_"))
                        {
                            // The cell number is parsed only once a program is found, so a bad
                            // number is reported only in that case.
                            position_i = z_n.to_int(z_n.substring_s(unicode_form_s, 12), '-', 0, 1);

                            if (z_n.length(unicode_form_s) > 12 && z_n.return_b)
                            {
                                if (1 > position_i)
                                {
                                    return set_data_err_b(s2_si);
                                }
                            }
                            else
                            {
                                return set_data_err_b(s2_si);
                            }

                            if (z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, program_i)).sql0_a) >= position_i)
                            {
                                position_i--;
                                value_s = (string)z_n.get_n(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, program_i)).sql0_a, position_i);
                            }

                            // Same column-to-type mapping as _SQL_VALUE_n above, applied to that
                            // program's data_a and column count.
                            position_i = 0 != ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, program_i)).sql_column_cnt_ix[0] ? 1 + position_i % ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, program_i)).sql_column_cnt_ix[0] : z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, program_i)).data_a);

                            if (z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, program_i)).data_a) > position_i)
                            {
                                type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, program_i)).data_a, position_i)).type1_s, 0);
                            }

                            break;
                        }

                        if (z_n.equal_b(unicode_form_s, "$_SQL_COUNT"))
                        {
                            value_s = "" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, program_i)).sql_record_cnt_ix[0];
                            get_data_move_sw_i = G_NUMBER;
                            break;
                        }

                        if (z_n.equal_b(unicode_form_s, "$_SQL_COLUMN"))
                        {
                            value_s = "" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, program_i)).sql_column_cnt_ix[0];
                            get_data_move_sw_i = G_NUMBER;
                            break;
                        }
                    }
                    // Leaves the main loop with the state set in the branch above.
                    break;
                }

                return set_data_err_b(s2_si);
            }

            if (z_n.starts_with_b(unicode_form_s, "#"))
            {
                // '#' names are refused for program_c 'T' unless sw_cgi is set.
                if (z_mt_n.program_c == 'T' && 0 == z_n.sw_cgi)
                {
                    z_n.err_s = "bad (data name time-job #..) (" + s2_si + ")";
                    return false;
                }

                find_name_i = position_i;
                bool find_common_b = find_name_b(unicode_form_s, z_n.common_a);
                position_i = find_name_i;
                data_n = find_name_data_n;

                if (find_common_b)
                {
                    get_data_move_sw_i = G_EMPTY;
                    break;
                }

                if (1 == sw_ii)
                {
                    z_n.err_s = "not found (data name) (#" + s2_si + ")";
                    return false;
                }

                value_s = "";
                get_data_move_sw_i = G_CHANGE;
                break;
            }

            // '!' names are refused for program_c 'T' and while now_kind_s starts with "STOP".
            if (z_n.starts_with_b(unicode_form_s, "!"))
            {
                if (z_mt_n.program_c == 'T')
                {
                    z_n.err_s = "bad (data name time-job !..) (" + s2_si + ")";
                    return false;
                }

                if (z_n.starts_with_b(now_kind_s, "STOP"))
                {
                    z_n.err_s = "bad (data name STOP.. !..) (" + s2_si + ")";
                    return false;
                }

                // get_keep is called with the rest of the name; the value is taken only when the
                // result list holds exactly two entries and the second is empty, otherwise it is
                // "".
                get_keep(z_n.substring_s(unicode_form_s, 1));

                if (2 == z_n.count(z_mt_n.sql_n.sql_a) && z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 1), ""))
                {
                    value_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 0);
                }
                else
                {
                    value_s = "";
                }
                get_data_move_sw_i = G_CHANGE;
                break;
            }
            break;
        }

        // Names no handler settled are searched in data_a, then set_a, then work_a; the first list
        // that has the name wins, and a name found in none of them fails.
        if (G_NEXT >= get_data_move_sw_i)
        {
            if (set_data_data_b(unicode_form_s, data_a))
            {
                get_data_move_sw_i = G_KEEP;
            }
            else if (set_data_data_b(unicode_form_s, set_a))
            {
                get_data_move_sw_i = G_KEEP;
            }
            else if (set_data_data_b(unicode_form_s, work_a))
            {
                get_data_move_sw_i = G_KEEP;
            }
            else
            {
                return set_data_err_b(s2_si);
            }
        }

        // Copies the item, value and type left by the list lookup, then jumps to the final stage
        // with data_n kept.
        if (G_KEEP >= get_data_move_sw_i)
        {
            data_n = set_data_data_n;
            value_s = set_data_data_s;
            type_c_ni.c = set_data_type_c;
            get_data_move_sw_i = G_START_NEXT;
        }

        // For G_EMPTY the value and type come from data_n; an empty type1_s gives type ' '.
        if (G_EMPTY >= get_data_move_sw_i)
        {
            value_s = data_n.data_s;
            type_c_ni.c = 1 <= z_n.length(data_n.type1_s) ? z_n.get_c(data_n.type1_s, 0) : ' ';
            get_data_move_sw_i = G_START_NEXT;
        }

        // G_NUMBER results are numeric whatever their text; the next stage also clears data_n for
        // them.
        if (G_NUMBER >= get_data_move_sw_i)
        {
            type_c_ni.c = '+';
        }

        // Clearing data_n makes the item-bound attributes (@LENGTH0, @MARK1, @OLD and others) fail
        // for built-in values that have no data item.
        if (G_CHANGE >= get_data_move_sw_i)
        {
            data_n = null;
        }

        if (G_START_NEXT >= get_data_move_sw_i)
        {
            // Without a range the value is returned whole; otherwise z_n.set_unicode_s applies
            // start, end and request mode from the bracket.
            if (-1 == unicode_start_ni.i)
            {
                s_ni.s = value_s;
            }
            else
            {
                s_ni.s = z_n.set_unicode_s(value_s, unicode_start_ni.i, unicode_end_ni.i, request_sw_i);
            }

            // The attribute works on the value after the range. Most attributes replace the text
            // and set type '+' for counts or ' ' for text; @EDIT_ERROR writes through edit_b into
            // s_ni, and @SPACE keeps the current type.
            if (!z_n.equal_b(attribute_s, ""))
            {
                if (z_n.equal_b(attribute_s, "@COUNT"))
                {
                    s_ni.s = z_n.to_string_s(z_n.unicode_length(s_ni.s));
                    type_c_ni.c = '+';
                }
                else if (z_n.equal_b(attribute_s, "@FORM_LENGTH"))
                {
                    s_ni.s = z_n.to_string_s(z_n.form_length(s_ni.s));
                    type_c_ni.c = '+';
                }
                else if (z_n.equal_b(attribute_s, "@LENGTH"))
                {
                    s_ni.s = z_n.to_string_s(z_n.length(s_ni.s));
                    type_c_ni.c = '+';
                }
                else if (z_n.equal_b(attribute_s, "@LOWER"))
                {
                    s_ni.s = z_n.lower_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@UPPER"))
                {
                    s_ni.s = z_n.upper_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@ARG"))
                {
                    s_ni.s = z_n.arg_set_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@CODE"))
                {
                    // @CODE gives the kind code of the first character, or "1" for an empty value.
                    s_ni.s = !z_n.equal_b(s_ni.s, "") ? ("" + z_n.kind_code(z_n.get_c(s_ni.s, 0))) : ("1");
                    type_c_ni.c = '+';
                }
                else if (z_n.equal_b(attribute_s, "@CODE39"))
                {
                    s_ni.s = z_n.code39_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@DATE_GOOD"))
                {
                    s_ni.s = z_n.date_good_s(s_ni.s, 0);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@DATETIME"))
                {
                    s_ni.s = z_n.date_time_edit_s(s_ni.s, 2);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@DATETIME_GOOD"))
                {
                    s_ni.s = z_n.date_time_good_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@DIGIT11"))
                {
                    s_ni.s = z_n.digit11_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@EDIT_ERROR"))
                {
                    z_mt_n.edit_b(s_ni, s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@FULL_SIZE"))
                {
                    s_ni.s = z_n.full_size_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@JAN"))
                {
                    s_ni.s = z_n.jan_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@NEXT"))
                {
                    s_ni.s = z_n.next_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@SPACE"))
                {
                    // @SPACE turns each character below space into a space, keeping the length: a
                    // tab becomes one space.
                    string space_source_s = s_ni.s;
                    s_ni.s = "";

                    for (position_i = 0; z_n.length(space_source_s) > position_i; position_i++)
                    {
                        s_ni.s +=
                            z_n.get_c(space_source_s, position_i) >= ' ' ? z_n.get_c(space_source_s, position_i) : ' ';
                    }
                }
                else if (z_n.equal_b(attribute_s, "@SPACE_ERASE"))
                {
                    s_ni.s = z_n.replace_s(s_ni.s, " ", "");
                    type_c_ni.c = ' ';
                }
                else if (z_n.equal_b(attribute_s, "@TRIM"))
                {
                    s_ni.s = z_n.trim_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else
                {
                    // The remaining attributes read fields of the data item, so a value with no
                    // item fails here, as does any attribute name not listed.
                    if (null == data_n)
                    {
                        return set_data_err2_b(attribute_s);
                    }

                    if (z_n.equal_b(attribute_s, "@LENGTH0"))
                    {
                        s_ni.s = z_n.to_string_s(data_n.length0);
                        type_c_ni.c = '+';
                    }
                    else if (z_n.equal_b(attribute_s, "@LENGTH1"))
                    {
                        s_ni.s = z_n.to_string_s(data_n.length1);
                        type_c_ni.c = '+';
                    }
                    else if (z_n.equal_b(attribute_s, "@LENGTH2"))
                    {
                        s_ni.s = z_n.to_string_s(data_n.length2);
                        type_c_ni.c = '+';
                    }
                    else if (z_n.equal_b(attribute_s, "@MARK1"))
                    {
                        s_ni.s = z_n.to_string_s(data_n.mark1_c);
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(attribute_s, "@MARK2"))
                    {
                        s_ni.s = z_n.to_string_s(data_n.mark2_c);
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(attribute_s, "@MARK3"))
                    {
                        s_ni.s = data_n.mark3_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(attribute_s, "@MARK4"))
                    {
                        s_ni.s = data_n.mark4_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(attribute_s, "@OLD"))
                    {
                        // @OLD returns the item's saved value with the item's own type letter.
                        s_ni.s = data_n.data_save_s;
                        type_c_ni.c = 1 <= z_n.length(data_n.type1_s) ? z_n.get_c(data_n.type1_s, 0) : ' ';
                    }
                    else if (z_n.equal_b(attribute_s, "@SELECT"))
                    {
                        s_ni.s = data_n.select_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(attribute_s, "@TITLE"))
                    {
                        s_ni.s = data_n.title_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(attribute_s, "@TYPE1"))
                    {
                        s_ni.s = data_n.type1_s;
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(attribute_s, "@TYPE2"))
                    {
                        s_ni.s = z_n.to_string_s(data_n.type2_c);
                        type_c_ni.c = ' ';
                    }
                    else if (z_n.equal_b(attribute_s, "@WHERE"))
                    {
                        s_ni.s = data_n.where_s;
                        type_c_ni.c = ' ';
                    }
                    else
                    {
                        return set_data_err2_b(attribute_s);
                    }
                }
            }
        }

        // Reached only when no stage failed; s_ni and type_c_ni hold the result.
        return true;
    }
}
