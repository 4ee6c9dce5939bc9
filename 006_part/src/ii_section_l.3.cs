/*
 * Evaluates short assignment statements, copies delimited fields from a read record into named
 * data items, synchronises an output table from an input table through generated SQL, and fills
 * the output, CSV-write and INSERT buffers. Each parser reads tokens with edit_word_b, which
 * leaves the delimiter it stopped at in edit_c, so the next step branches on edit_c. Named items
 * are selected with w_set_name_b into w_data_n and are stored through w_data_set_b. Most methods
 * return 0 on success, 9 on a syntax or name error and 5 on a conversion, store or I/O failure.
 */
using System;

public partial class ii_section_l
{
    /// <summary>
    /// Runs one or more statements of the form NAME=A op B or NAME op=B, separated by commas and
    /// ended by '}'. The target's type decides between double arithmetic ('F') and decimal
    /// arithmetic. compute_cut_ii selects how a decimal result is shortened: 0 rounds, 1 truncates
    /// and any other value leaves it as is.
    /// </summary>
    private int compute(int compute_cut_ii)
    {
        ii_zz_l i1_ni = new ii_zz_l();
        ii_zz_l i2_ni = new ii_zz_l();
        ii_zz_l w1_ni = new ii_zz_l();
        char w1_c;
        decimal d1_d = z_n.decimal_d(0);
        decimal d2_d = z_n.decimal_d(0);
        double f1_d = 0.0;
        double f2_d = 0.0;
        char i4_c = ' ';

        // The first token is the target name, and edit_c keeps the delimiter it stopped at. '='
        // means an explicit first operand follows; an operator means the target's current value is
        // the first operand.
        if (!edit_word_b(i1_ni, "+-*=/%")) return 9;
        if (!w_set_name_b(i1_ni.s)) return 9;
        while (true)
        {
            int digit_i;
            // For a "+" or "-" target, length2 gives the number of decimal places that are kept.
            if (z_n.equal_b(w_data_n.type1_s, "+", "-"))
            {
                i4_c = z_n.get_c(w_data_n.type1_s, 0);
                digit_i = w_data_n.length2;
            }
            else
            {
                digit_i = 0;
                // Other targets keep every digit, so neither rounding nor truncation applies.
                compute_cut_ii = -1;
                if (z_n.equal_b(w_data_n.type1_s, "F"))
                    i4_c = z_n.get_c(w_data_n.type1_s, 0);
                else
                    i4_c = '+';
            }

            // In the NAME=A op B form, A is read up to the operator and resolved through
            // set_data_b.
            if ('=' == edit_c)
            {
                if (!edit_word_b(i1_ni, "+*-/%")) return 9;
                if (!set_data_b(i1_ni, w1_ni, i1_ni.s)) return 9;
            }
            else
            {
                i1_ni.s = w_data_n.data_s;
                // In the operator form, such as X+=5, an '=' must follow the operator.
                if (!edit_left_b("=")) return 9;
            }
            // The operator is whatever edit_c holds at this point, and it is applied after the
            // second operand is read.
            w1_c = edit_c;
            if ('F' == i4_c)
            {
                f1_d = z_n.to_double_o(i1_ni.s, 1, 0);
                if (!z_n.return_b) return 5;
            }
            else
            {
                d1_d = z_n.to_decimal_d(i1_ni.s, i4_c, z_n.decimal_d(0), 1);
                if (!z_n.return_b) return 5;
            }

            if (!edit_word_b(i1_ni, ",}")) return 9;
            if (!set_data_b(i1_ni, w1_ni, i1_ni.s)) return 9;

            if ('F' == i4_c)
            {
                f2_d = z_n.to_double_o(i1_ni.s, 1, 0);
                if (!z_n.return_b) return 5;

                if ('+' == w1_c) f1_d = f1_d + f2_d;
                else if ('-' == w1_c) f1_d = f1_d - f2_d;
                else if ('*' == w1_c) f1_d = f1_d * f2_d;
                else if ('/' == w1_c) f1_d = f1_d / f2_d;
                else if ('%' == w1_c) f1_d = f1_d % f2_d;

                i2_ni.s = z_n.to_string_s(f1_d);
            }
            else
            {
                // The second operand is parsed with '-' whatever the target's type char is.
                d2_d = z_n.to_decimal_d(i1_ni.s, '-', z_n.decimal_d(0), 1);
                if (!z_n.return_b) return 5;

                // If no operator matches, the first operand is stored unchanged.
                if ('+' == w1_c) d1_d = d1_d + d2_d;
                else if ('-' == w1_c) d1_d = d1_d - d2_d;
                else if ('*' == w1_c) d1_d = d1_d * d2_d;
                else if ('/' == w1_c) d1_d = d1_d / d2_d;
                else if ('%' == w1_c) d1_d = d1_d % d2_d;

                // Math.Round with no mode rounds a midpoint to even, so with 0 places 2.5 becomes
                // 2 and 3.5 becomes 4.
                if (0 == compute_cut_ii) d1_d = Math.Round(d1_d, digit_i);
                i2_ni.s = z_n.to_string_s(d1_d);
                // Truncation cuts the text after digit_i decimals: "12.3456" with 2 places gives
                // index 2+2+1=5, so "12.34"; with 0 places the cut at 2 also drops the point and
                // gives "12".
                if (1 == compute_cut_ii)
                {
                    int index_i;
                    if (-1 != (index_i = z_n.index(i2_ni.s, '.')))
                    {
                        if (0 < digit_i) index_i = index_i + digit_i + 1;
                        i2_ni.s = z_n.substring_s(i2_ni.s, 0, index_i);
                    }
                }
            }
            if (0 != w_data_set_b(i2_ni.s)) return 5;

            // A '}' ends the statement list successfully, while a ',' continues with the next
            // target.
            if ('}' == edit_c) return 0;
            if (!edit_word_b(i1_ni, "+*-/%=")) break;
            // An empty name keeps the previous target, whose type and places are read again on the
            // next pass.
            if (!z_n.equal_b(i1_ni.s, ""))
                if (!w_set_name_b(i1_ni.s)) return 9;
        }
        // Only reached when the next target name cannot be read.
        return 9;
    }

    /// <summary>
    /// Reads one record, splits it as CSV and assigns field i to the i-th name in a comma list
    /// ending with '}'.
    /// </summary>
    private int read(ii_read_l read_n)
    {
        ii_zz_l s_ni = new ii_zz_l();
        int result_i;
        int i_i = 0;
        System.Collections.ArrayList a_n = new System.Collections.ArrayList();

        // A read result of 1 is passed up as 1, and any other non-zero result becomes 5.
        if (0 != (result_i = read_n.read()))
            if (1 == result_i) return 1;
            else return 5;

        z_n.csv_in_v(a_n, read_n.data_s, read_n.file_s);
        while (true)
        {
            if (!edit_word_b(w_s_n, ",}")) return 9;
            // An empty name skips assignment but still uses up a field: "{A,,B}" over "1,2,3" sets
            // A=1 and B=3.
            if (!z_n.equal_b(w_s_n.s, ""))
            {
                if (!w_set_name_b(w_s_n.s)) return 9;
                // Names beyond the last field receive an empty string.
                if (i_i < z_n.count(a_n)) s_ni.s = (String)z_n.get_n(a_n, i_i);
                else s_ni.s = "";
                if (0 != w_data_set_b(s_ni.s)) return 5;
            }
            if (',' != edit_c) break;
            i_i++;
        }
        return 0;
    }

    /// <summary>
    /// Brings table opt1_s (alias O) in line with table opt2_s (alias I) on key columns opt3_s and
    /// compare columns opt4_s, in up to three SQL statements whose use depends on cmd2_s.
    /// Z_CANCEL=' ' marks an active row. opt5_s adds a condition on the output rows and opt6_s one
    /// inside the input-side matching.
    /// </summary>
    private int replace_s()
    {
        String[] k1_a;
        String[] k2_a;
        String s3_s;
        String s4_s = "";
        String s5_s = "";
        ii_zz_l s1_ni = new ii_zz_l();
        int ret_i = 0;

        // Output table, input table and keys are required, and each missing one returns 1 with
        // err_s set.
        if (z_n.equal_b(opt1_s, ""))
        {
            z_n.err_s = "OUTPUT TABLE NAME IS NULL";
            return (1);
        }
        else if (z_n.equal_b(opt2_s, ""))
        {
            z_n.err_s = "INPUT TABLE NAME IS NULL";
            return (1);
        }
        else if (z_n.equal_b(opt3_s, ""))
        {
            z_n.err_s = "KEYS NAME IS NULL";
            return (1);
        }

        // k1_a must have at least one entry, since k1_a[0] is the column selected in the EXISTS
        // subqueries.
        k1_a = z_n.split_sx(opt3_s, ',');
        k2_a = z_n.split_sx(opt4_s, ',');
        if (!z_n.equal_b(opt5_s, ""))
            s4_s = " AND (" + opt5_s + ")";
        if (!z_n.equal_b(opt6_s, ""))
            s5_s = " AND (" + opt6_s + ")";

        // Step one cancels active output rows. REPLACE_ALL and REPLACE_ALL2 cancel those with no
        // matching input row, while REPLACE_PART and REPLACE_PART_CANCEL cancel those whose input
        // row is cancelled.
        if (!z_n.equal_b(cmd2_s, "REPLACE_PART2", "REPLACE_PART_ADD", "REPLACE_PART_ADD2", "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2"))
        {
            // The UPDATE head differs by db_c: 'M' names alias O and adds FROM opt1_s O, 'P' and
            // 'F' use the bare table name, and others use "table O".
            s3_s = "UPDATE " + ('M' == z_n.db_c ? "" : (opt1_s + " "))
                    + (z_n.equal_b(z_n.db_c, 'P', 'F') ? "" : "O ") + " SET "
                    + z_mt_n.z_update_s("CANCEL", "", "")
                    + ('M' == z_n.db_c ? " FROM " + opt1_s + " O" : "")
                    + " WHERE" + (z_n.equal_b(cmd2_s, "REPLACE_ALL", "REPLACE_ALL2") ? " NOT" : "")
                    + " EXISTS(SELECT " + z_n.dot_string_s(k1_a[0]) + " FROM " + opt2_s + " I";
            s1_ni.s = " WHERE ";
            for (var i = 0; i < z_n.count(k1_a); i++)
            {
                var s2_s = k1_a[i];
                s3_s = s3_s + s1_ni.s + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s2_s) + "=I." + z_n.dot_string_s(s2_s);
                s1_ni.s = " AND ";
            }
            // For REPLACE_ALL only active input rows count as matches, so an output row matched
            // only by cancelled input rows is cancelled as well.
            if (z_n.equal_b(cmd2_s, "REPLACE_PART", "REPLACE_PART_CANCEL")) s3_s += " AND I.Z_CANCEL<>' '";
            else if (z_n.equal_b(cmd2_s, "REPLACE_ALL")) s3_s += " AND I.Z_CANCEL=' '";

            s3_s = s3_s + s5_s + ")AND " + z_mt_n.program_n.o_o_s + "Z_CANCEL=' '" + s4_s;

            if (0 != (ret_i = z_mt_n.sql_n.sql_usr(s3_s, usr_s))) return ret_i;
            // REPLACE_PART_CANCEL performs only the cancel step.
            if (z_n.equal_b(cmd2_s, "REPLACE_PART_CANCEL")) return ret_i;
        }

        String s6_s = "";
        String s7_s = "";
        // Step two updates matched rows. For 'M' the join lists both tables in FROM, and for the
        // other dialects the FROM names only the input table.
        s1_ni.s = " FROM " + ('M' != z_n.db_c ? "" : (opt1_s + " O,")) + opt2_s + " I WHERE ";
        for (var i = 0; i < z_n.count(k1_a); i++)
        {
            var s2_s = k1_a[i];
            s6_s = s6_s + s1_ni.s + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s2_s) + "=I." + z_n.dot_string_s(s2_s);
            s1_ni.s = " AND ";
        }
        // s7_s is the key join plus the opt6_s condition, without change detection, and it is used
        // by the per-column subqueries below.
        s7_s = s6_s + s5_s;

        // With compare columns, a row qualifies if any column differs, counting NULL against
        // non-NULL as a difference, or if the output row is cancelled. Without them, only
        // cancelled output rows qualify.
        if (!z_n.equal_b(z_n.trim_s(opt4_s), ""))
        {
            s1_ni.s = " AND(";
            for (var i = 0; i < z_n.count(k2_a); i++)
            {
                var s2_s = k2_a[i];
                s6_s = s6_s + s1_ni.s + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s2_s) + "<>I." + z_n.dot_string_s(s2_s)
                        + " OR " + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s2_s) + " IS NULL AND I." + z_n.dot_string_s(s2_s)
                        + " IS NOT NULL OR " + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s2_s) + " IS NOT NULL AND I." + z_n.dot_string_s(s2_s) + " IS NULL";
                s1_ni.s = " OR ";
            }
            s6_s = s6_s + " OR " + z_mt_n.program_n.o_o_s + "Z_CANCEL<>' ')";
        }
        else
            s6_s = s6_s + " AND " + z_mt_n.program_n.o_o_s + "Z_CANCEL<>' '";
        // Command names ending in "2" also take cancelled input rows.
        if (!z_n.ends_with_b(cmd2_s, "2")) s6_s += " AND I.Z_CANCEL=' '";
        // Every dialect other than 'M', 'P', 'L' and 'F' closes the EXISTS here so opt5_s applies
        // to the outer update. 'L' and 'F' close it at the end, and 'M' and 'P' have no EXISTS.
        s6_s = s6_s + s5_s + (z_n.equal_b(z_n.db_c, 'M', 'P', 'L', 'F') ? "" : ")") + s4_s;

        // CHANGE commands touch only active output rows, and ADD commands touch only cancelled
        // ones.
        if (z_n.equal_b(cmd2_s, "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2"))
            s6_s = s6_s + " AND " + z_mt_n.program_n.o_o_s + "Z_CANCEL=' '";
        else if (z_n.equal_b(cmd2_s, "REPLACE_PART_ADD", "REPLACE_PART_ADD2"))
            s6_s = s6_s + " AND " + z_mt_n.program_n.o_o_s + "Z_CANCEL<>' '";

        s3_s = "UPDATE " + ('M' == z_n.db_c ? "" : opt1_s) + (z_n.equal_b(z_n.db_c, 'P', 'F') ? "" : " O") + " SET ";
        // 'M' and 'P' assign col=I.col directly from the joined input row.
        if (z_n.equal_b(z_n.db_c, 'M', 'P'))
        {
            s3_s = s3_s + z_mt_n.z_update_s("ADD_CHANGE", z_mt_n.program_n.o_o_s, "");
            if (!z_n.equal_b(z_n.trim_s(opt4_s), ""))
            {
                for (var i = 0; i < z_n.count(k2_a); i++)
                {
                    var s2_s = k2_a[i];
                    s3_s = s3_s + "," + z_n.dot_string_s(s2_s) + "=I." + z_n.dot_string_s(s2_s);
                }
            }
        }
        else if (z_n.equal_b(z_n.db_c, 'O', 'I'))
        {
            // 'O' and 'I' assign the whole column list as a tuple from a single correlated SELECT
            // on the keys.
            s3_s = s3_s + '(' + z_mt_n.z_update_s("ADD_CHANGE1", z_mt_n.program_n.o_o_s, "");
            if (!z_n.equal_b(z_n.trim_s(opt4_s), ""))
            {
                for (var i = 0; i < z_n.count(k2_a); i++)
                {
                    var s2_s = k2_a[i];
                    s3_s = s3_s + "," + z_n.dot_string_s(s2_s);
                }
            }
            s3_s = s3_s + ")=(SELECT " + z_mt_n.z_update_s("ADD_CHANGE2", z_mt_n.program_n.o_o_s, "");
            if (!z_n.equal_b(z_n.trim_s(opt4_s), ""))
            {
                for (var i = 0; i < z_n.count(k2_a); i++)
                {
                    var s2_s = k2_a[i];
                    s3_s = s3_s + ",I." + z_n.dot_string_s(s2_s);
                }
            }
            s1_ni.s = " FROM " + opt2_s + " I WHERE ";
            for (var i = 0; i < z_n.count(k1_a); i++)
            {
                var s2_s = k1_a[i];
                s3_s = s3_s + s1_ni.s + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s2_s) + "=I." + z_n.dot_string_s(s2_s);
                s1_ni.s = " AND ";
            }
            s3_s = s3_s + s5_s + ")";
            s3_s = s3_s + " WHERE EXISTS(SELECT 'X' ";
        }
        else
        {
            // All other dialects assign each compare column from its own scalar subquery built on
            // s7_s.
            s3_s = s3_s + z_mt_n.z_update_s("ADD_CHANGE", z_mt_n.program_n.o_o_s, "");
            if (!z_n.equal_b(z_n.trim_s(opt4_s), ""))
            {
                for (var i = 0; i < z_n.count(k2_a); i++)
                {
                    var s2_s = k2_a[i];
                    s3_s = s3_s + "," + z_n.dot_string_s(s2_s) + "=(SELECT I." + z_n.dot_string_s(s2_s) + s7_s + ")";
                }
            }
            s3_s = s3_s + " WHERE EXISTS(SELECT 'X' ";
        }
        s3_s = s3_s + s6_s;
        if (z_n.equal_b(z_n.db_c, 'L', 'F')) s3_s += ")";

        if (0 != (ret_i = z_mt_n.sql_n.sql_usr(s3_s, usr_s))) return ret_i;

        // These commands do not insert new rows.
        if (z_n.equal_b(cmd2_s, "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2", "REPLACE_PART_CANCEL")) return ret_i;

        {
            // Step three inserts input rows whose keys are absent from the output table, copying
            // keys and compare columns after the standard insert columns.
            s3_s = "INSERT INTO " + opt1_s + "(" + z_mt_n.z_insert_name_s();
            for (var i = 0; i < z_n.count(k1_a); i++) s3_s = s3_s + "," + z_n.dot_string_s(k1_a[i]);

            if (!z_n.equal_b(opt4_s, ""))
                for (var i = 0; i < z_n.count(k2_a); i++) s3_s = s3_s + "," + z_n.dot_string_s(k2_a[i]);

            s3_s = s3_s + ")SELECT " + z_mt_n.z_insert_value_s();
            for (var i = 0; i < z_n.count(k1_a); i++) s3_s = s3_s + "," + z_n.dot_string_s(k1_a[i]);

            if (!z_n.equal_b(opt4_s, ""))
                for (var i = 0; i < z_n.count(k2_a); i++) s3_s = s3_s + "," + z_n.dot_string_s(k2_a[i]);

            s3_s = s3_s + " FROM " + opt2_s + " I WHERE NOT EXISTS(SELECT " + z_n.dot_string_s(k1_a[0]) + " FROM " + opt1_s;

            s1_ni.s = ('P' == z_n.db_c ? "" : " O") + " WHERE ";
            for (var i = 0; i < z_n.count(k1_a); i++)
            {
                var s2_s = k1_a[i];
                s3_s = s3_s + s1_ni.s + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s2_s) + "=I." + z_n.dot_string_s(s2_s);
                s1_ni.s = " AND ";
            }
            s3_s = s3_s + ")";

            // Unless the command ends in "2", only active input rows are inserted.
            if (!z_n.ends_with_b(cmd2_s, "2")) s3_s = s3_s + "AND I.Z_CANCEL=' '";

            s3_s = s3_s + s5_s;

            if (0 != (ret_i = z_mt_n.sql_n.sql_usr(s3_s, usr_s))) return ret_i;
        }

        return ret_i;
    }

    /// <summary>
    /// Stores the value into the current w_data_n item and traces "name=value" whether or not the
    /// store succeeded.
    /// </summary>
    private int w_data_set_b(String s_si)
    {
        int result_i = 0;
        result_i = w_data_n.set_i(s_si, z_n);
        z_mt_n.trace_v(0, w_data_n.name_s + "=" + w_data_n.data_s);
        return result_i;
    }

    /// <summary>
    /// Resets the output buffer, which output() otherwise keeps adding to across calls.
    /// </summary>
    private int output_clear_v()
    {
        z_mt_n.program_n.output_record_cnt = 0;
        z_mt_n.program_n.output_column_cnt = 0;
        z_n.clear_v(z_mt_n.program_n.sql0_a);
        return 0;
    }

    /// <summary>
    /// Appends one record of resolved values to sql0_a. The column count starts again for each
    /// record, while the record count adds up until output_clear_v.
    /// </summary>
    private int output()
    {
        ii_zz_l s1_ni = new ii_zz_l();
        ii_zz_l s2_ni = new ii_zz_l();
        ii_zz_l s3_ni = new ii_zz_l();

        z_mt_n.program_n.output_column_cnt = 0;
        while (true)
        {
            if (!edit_word_b(s1_ni, ",}")) return 9;
            if (!set_data_b(s2_ni, s3_ni, s1_ni.s)) return 9;
            z_n.add_v(z_mt_n.program_n.sql0_a, s2_ni.s);
            z_mt_n.program_n.output_column_cnt++;
            if ('}' == edit_c) break;
        }
        z_mt_n.program_n.output_record_cnt++;
        // Slot 0 always holds the column count of the most recent record.
        z_mt_n.program_n.sql_column_cnt_ix[0] = z_mt_n.program_n.output_column_cnt;

        return 0;
    }

    /// <summary>
    /// Builds one CSV line from values ending with '}' and writes it in a single call, returning 5
    /// if the write fails.
    /// </summary>
    private int write(ii_write_l write_ni)
    {
        ii_zz_l s1_ni = new ii_zz_l();
        ii_zz_l s2_ni = new ii_zz_l();
        ii_zz_l dot_ni = new ii_zz_l();
        ii_zz_l s6_ni = new ii_zz_l();
        ii_zz_l s7_ni = new ii_zz_l();
        ii_zz_l dot0_ni = new ii_zz_l();

        while (true)
        {
            if (!edit_word_b(s1_ni, ",}")) return 9;
            if (!set_data_b(s2_ni, s7_ni, s1_ni.s)) return 9;
            // csv_out_s returns the encoded field and sets dot0_ni to the separator, which is put
            // in front of the next field. The first field therefore has no separator.
            s6_ni.s = s6_ni.s + dot_ni.s + z_n.csv_out_s(dot0_ni, s2_ni.s, write_ni.file_s);
            dot_ni.s = dot0_ni.s;
            if ('}' == edit_c) break;
        }
        if (!write_ni.write_b(s6_ni.s)) return 5;
        return 0;
    }

    /// <summary>
    /// Sets the "found" message and error code.
    /// </summary>
    private void table_found_v(String s_si)
    {
        z_n.err_s = "Table (" + s_si + ") found";
        z_n.db_error_s = z_mt_n.db_n.found_s;
    }

    /// <summary>
    /// Inserts one row whose named columns take the current values of the matching data items. An
    /// unknown name returns 9 before any SQL is run.
    /// </summary>
    public int insert(String table_si, String datas_si)
    {
        String[] name_a;
        String s1_s = "";

        s1_s = "INSERT INTO " + table_si + "(" + z_mt_n.z_insert_name_s();

        name_a = z_n.split_sx(datas_si, ',');
        for (var i = 0; i < z_n.count(name_a); i++)
            s1_s = s1_s + "," + z_n.dot_string_s(name_a[i]);

        s1_s = s1_s + ")VALUES(" + z_mt_n.z_insert_value_s();

        for (var i = 0; i < z_n.count(name_a); i++)
        {
            if (!z_mt_n.program_n.find_name_b(z_n.trim_s(name_a[i])))
            {
                z_n.err_s = "Data name (" + z_n.trim_s(name_a[i]) + ") not found";
                return 9;
            }
            s1_s = s1_s + "," + z_mt_n.sql_data_s(z_mt_n.program_n.find_name_data_n, "");
        }
        s1_s = s1_s + ")";

        return z_mt_n.sql_n.sql_usr(s1_s, usr_s);
    }
}
