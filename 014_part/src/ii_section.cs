/*
 * Runs the statement-level actions of a small script interpreter: compute does arithmetic into
 * named items, read and write move one CSV record between named items and a reader or writer,
 * output queues values into a shared list, and replace_s and insert build SQL and run it through
 * sql_usr. All parsing goes through edit_word_b, which fills a word and leaves the delimiter it
 * stopped at in edit_c, so the loops run item by item until that delimiter is '}' or no longer
 * ','. Results go through w_data_set_b into the item chosen by w_set_name_b. The methods return 0
 * on success, 9 when reading a word, name or value fails, and 5 when a conversion, store or I/O
 * step fails. ii_serialport_l wraps a System.IO.Ports.SerialPort, puts failure text in z_n.err_s
 * and closes the port after any exception.
 */
using System;
using System.Text;
using System.Collections;
//
public partial class ii_section_l
{
  //
  //******************************************
  //  compute
  //******************************************
  //
  int compute(int compute_cut_ii) {
    // Each pass reads one assignment: a target name, a first operand, and a second operand ending
    // at ',' or '}' after the operator held in edit_c. The target's type1_s decides the
    // arithmetic: 'F' uses double, '+' and '-' use decimal with length2 as the decimal places, and
    // anything else uses decimal with opc_c '+'. compute_cut_ii picks how a decimal result is
    // finished: 0 rounds it, 1 cuts its text, and other values leave it as is. Once a target that
    // is not '+' or '-' sets it to -1, it stays -1 for the later passes.
    ii_zz_l        opr_n;
    ii_zz_l        data_n;
    ii_zz_l        w_n;
    //
    decimal        pac_d;
    decimal        pac2_d;
    double         dou_o;
    double         dou2_o;
    char           opc_c;
    int            length_i;
    //
    opr_n = new ii_zz_l();
    w_n = new ii_zz_l();
    data_n = new ii_zz_l();
    pac_d = z_n.decimal_d(0);
    pac2_d = z_n.decimal_d(0);
    dou_o = 0;
    dou2_o = 0;
    opc_c = ' ';
    //
    if (!edit_word_b(opr_n, "+-*=/%"))
      return 9;
    // The first word is the target name, and the delimiter after it, kept in edit_c, decides below
    // whether an explicit first operand follows.
    if (!w_set_name_b(opr_n.s))
      return 9;
    while (true) {
      if (z_n.equal_b(w_data_n.type1_s, "+", "-")) {
        opc_c = z_n.get_c(w_data_n.type1_s, 0);
        length_i = w_data_n.length2;
      } else {
        length_i = 0;
        compute_cut_ii = -1;
        if (z_n.equal_b(w_data_n.type1_s, "F"))
          opc_c = z_n.get_c(w_data_n.type1_s, 0);
        else
          opc_c = '+';
      }
      //
      // set compute data
      //
      if ('=' == edit_c) {
        // With '=' after the name, the next word up to an operator is the first operand, resolved
        // by get_data_b into opr_n.s. Otherwise the target's own current data is the first operand
        // and edit_left_b must accept '='.
        if (!edit_word_b(opr_n, "+*-/%"))
          return 9;
        if (!get_data_b(opr_n, data_n, opr_n.s))
          return 9;
      } else {
        opr_n.s = w_data_n.data_s;
        if (!edit_left_b("="))
          return 9;
      }
      //
      // compute
      //
      int  pre_opcode_i = edit_c;
      // pre_opcode_i was saved before the second operand is read, because the next edit_word_b
      // call overwrites edit_c with ',' or '}'.
      if ('F' == opc_c) {
        dou_o =  z_n.to_double_o(opr_n.s, 1, 0);
        if (!z_n.return_b)
          return 5;
      } else {
        pac_d = z_n.to_decimal_d(opr_n.s, opc_c, z_n.decimal_d(0));
        if (!z_n.return_b)
          return 5;
      }
      //
      if (!edit_word_b(opr_n, ",}"))
        return 9;
      if (!get_data_b(opr_n, data_n, opr_n.s))
        return 9;
      //
      if ('F' == opc_c) {
        dou2_o = z_n.to_double_o(opr_n.s, 1, 0);
        if (!z_n.return_b)
          return 5;
        // An operator outside + - * / % leaves dou_o equal to the first operand; double division
        // by zero gives infinity or NaN rather than an exception.
        if ('+' == pre_opcode_i)
          dou_o += dou2_o;
        else if ('-' == pre_opcode_i)
          dou_o -= dou2_o;
        else if ('*' == pre_opcode_i)
          dou_o *= dou2_o;
        else if ('/' == pre_opcode_i)
          dou_o /= dou2_o;
        else if ('%' == pre_opcode_i)
          dou_o %= dou2_o;
        w_n.s = z_n.to_string_s(dou_o);
       }else {
        // The second operand passes '-' to to_decimal_d, while the first passed the target's
        // opc_c.
        pac2_d = z_n.to_decimal_d(opr_n.s, '-', z_n.decimal_d(0));
        if (!z_n.return_b)
          return 5;
        // After the operator is applied, compute_cut_ii 0 rounds with Math.Round's default to-even
        // rule, so 2.345 with length_i 2 becomes 2.34; 1 cuts the formatted text instead.
        if ('+' == pre_opcode_i)
          pac_d += pac2_d;
        else if ('-' == pre_opcode_i)
          pac_d -= pac2_d;
        else if ('*' == pre_opcode_i)
          pac_d *= pac2_d;
        else if ('/' == pre_opcode_i)
          pac_d /= pac2_d;
        else if ('%' == pre_opcode_i)
          pac_d %= pac2_d;
        //
        if (0 == compute_cut_ii)
           pac_d = Math.Round(pac_d, length_i);
        w_n.s = z_n.to_string_s(pac_d);
        if (1 == compute_cut_ii) {
          int dot_pos_i;
          // If the text is "2.345" and length_i is 2, the dot is at 1, the cut point moves to 4
          // and "2.34" is kept; with length_i 0 the cut falls on the dot and "2" is kept. Text
          // with no dot is left whole.
          if (-1 != (dot_pos_i = z_n.index(w_n.s, '.'))) {
           // truncate text
           if (0 < length_i) 
             dot_pos_i += length_i+1;
           w_n.s = z_n.substring_s(w_n.s, 0, dot_pos_i);
          }
        }
      }
      // The result is stored into the current target, and '}' ends the statement. Otherwise the
      // next word up to an operator may name a new target, and an empty word keeps the same target
      // for the next pass.
      if (0 != w_data_set_b(w_n.s))
        return 5;
      if ('}' == edit_c)
        return 0;
      if (!edit_word_b(opr_n, "+*-/%=")) {
        return 9;
      } else {
        if (!z_n.equal_b(opr_n.s, ""))
          if (!w_set_name_b(opr_n.s))
            return 9;
      }
    }
  }
  //
  //******************************************
  //  read
  //******************************************
  //
  int  read(ii_read_l read_n) {
    // Reads one record, splits it with csv_in_v, and then matches the statement's comma-separated
    // names to its columns by position. An empty name skips its column, and a name past the last
    // column gets an empty string. Returns 1 when the reader's read returns 1, and 5 for any other
    // nonzero status.
    ii_zz_l        data_n;
    int            status_ii;
    int            column_cnt_ii;
    ArrayList      record_a;
    //
    data_n = new ii_zz_l();
    column_cnt_ii = 0;
    record_a = new ArrayList();
    //
    //  read in data
    //
    if (0 != (status_ii = read_n.read())) {
      if (1 == status_ii)
        return 1;
      else
        return 5;
    }
    z_n.csv_in_v(record_a, read_n.data_s, read_n.file_s);
    while (true) {
      if (!edit_word_b(w_s_n, ",}"))
        return 9;
      if (!z_n.equal_b(w_s_n.s, "")) {
        if (!w_set_name_b(w_s_n.s))
          return 9;
        if (column_cnt_ii < z_n.count(record_a))
          data_n.s = (string)z_n.get_n(record_a, column_cnt_ii);
        else
          data_n.s = "";
        if (0 != w_data_set_b(data_n.s))
          return 5;
      }
      if (',' != edit_c)
        break;
      // The column index advances even for skipped names, so later names stay lined up with their
      // columns.
      column_cnt_ii++;
    }
    return 0;
  }
  //
  //******************************************
  //
  //  replace_part: remove update insert select
  //  replace_all : remove and insert
  //
  //        cut POSTGRESQL
  //        cut DB2
  //        option,for ORACLE SQLSERVER MYSQL MSACCESS
  //
  //******************************************
  //
  int replace_s() {
    string[] option1_as;
    string[] option2_as;
    string   update_s="";
    string   extension_s="";
    string   extension_o_s="";
    string   a_s;
    string   where_s="";
    int      i_i, exec_i;
    //
    //  check option,table_new
    //
    if (z_n.equal_b(opt1_s, "")) {
      z_n.err_s = "output table name is null";
      return 1;
    }
    //
    //  check option,file_imput
    //
    if (z_n.equal_b(opt2_s, "")) {
      z_n.err_s = "input table name is null";
      return 1;
    }
    //
    //  check option,key
    //
    if (z_n.equal_b(opt3_s, "")) {
      z_n.err_s = "keys name is null";
      return 1;
    }
    //
    //  set parameter
    //
    option1_as = z_n.split_sx(opt3_s, ',');
    // opt5_s and opt6_s become extra AND (...) conditions; where each one lands differs from
    // statement to statement below.
    option2_as = z_n.split_sx(opt4_s, ',');
    if (!z_n.equal_b(opt5_s, ""))
      extension_s = " AND (" + opt5_s + ")";
    if (!z_n.equal_b(opt6_s, ""))
      extension_o_s = " AND (" + opt6_s + ")";
    //
    if (!z_n.equal_b(cmd2_s, "REPLACE_PART2", "REPLACE_PART_ADD", "REPLACE_PART_ADD2",
                      "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2")) {
      //
      //  set query SQL
      //
      update_s = "UPDATE " + ('M' == z_n.db_c ? "" : (opt1_s + " "))
               + (z_n.equal_b(z_n.db_c, 'P', 'F') ? "" : "O ")
               + " SET " + z_mt_n.z_update_s("CANCEL", "", "")
               + ('M' == z_n.db_c ? " FROM " + opt1_s + " O" : "")
               + " WHERE" + (z_n.equal_b(cmd2_s, "REPLACE_ALL", "REPLACE_ALL2") ? " NOT" : "") + " EXISTS(SELECT "
               + z_n.dot_string_s(option1_as[0]) + " FROM " + opt2_s + " I";
      where_s = " WHERE ";
      // With keys "K1,K2" this appends " WHERE " + prefix + "K1=I.K1 AND " + prefix + "K2=I.K2",
      // where prefix is program_n.o_o_s and each name passes through dot_string_s.
      for (i_i=0; i_i<z_n.count(option1_as); i_i++) {
        a_s = option1_as[i_i];
        update_s = update_s + where_s
                 + z_mt_n.program_n.o_o_s + z_n.dot_string_s(a_s) + "=I." + z_n.dot_string_s(a_s);
        where_s = " AND ";
      }
      if (z_n.equal_b(cmd2_s, "REPLACE_PART", "REPLACE_PART_CANCEL"))
         update_s += " AND I.Z_CANCEL<>' '";
      else if (z_n.equal_b(cmd2_s, "REPLACE_ALL"))
         update_s += " AND I.Z_CANCEL=' '";
      //
      update_s = update_s + extension_o_s + ")AND " + z_mt_n.program_n.o_o_s + "Z_CANCEL=' '"
               + extension_s;
      //
      //  execute
      //
      if (0 != (exec_i = z_mt_n.sql_n.sql_usr(update_s, usr_s)))
        return exec_i;
      //
      if (z_n.equal_b(cmd2_s, "REPLACE_PART_CANCEL"))
        return exec_i;
    }
    // Step two's condition starts with the key join, built as a FROM clause that names O too only
    // for 'M'. When opt4_s has columns, an AND(...) group is true if any data column differs, is
    // null on only one side, or the O row is not live. Without data columns, the step picks only O
    // rows that are not live.
    string   key_extension_s="";
    string   compare_s="";
    //
    where_s = " FROM " + ('M' != z_n.db_c ? "" : (opt1_s + " O,")) + opt2_s + " I WHERE ";
    for (i_i=0; i_i<z_n.count(option1_as); i_i++) {
      a_s = option1_as[i_i];
      compare_s = compare_s + where_s
                + z_mt_n.program_n.o_o_s + z_n.dot_string_s(a_s) + "=I." + z_n.dot_string_s(a_s);
      where_s = " AND ";
    }
    // key_extension_s keeps the key join without the data comparison, for the per-column
    // subqueries in the last dialect branch.
    key_extension_s = compare_s + extension_o_s;
    //
    if (!z_n.equal_b(z_n.trim_s(opt4_s), "")) {
      where_s = " AND(";
      for (i_i=0; i_i<z_n.count(option2_as); i_i++) {
        a_s = option2_as[i_i];
        compare_s = compare_s + where_s
                  + z_mt_n.program_n.o_o_s + z_n.dot_string_s(a_s) + "<>I." + z_n.dot_string_s(a_s)
                  + " OR " + z_mt_n.program_n.o_o_s + z_n.dot_string_s(a_s) + " IS NULL AND I."
                  + z_n.dot_string_s(a_s) + " IS NOT NULL OR " + z_mt_n.program_n.o_o_s
                  + z_n.dot_string_s(a_s) + " IS NOT NULL AND I." + z_n.dot_string_s(a_s)
                  + " IS NULL";
        where_s = " OR ";
      }
      compare_s = compare_s + " OR " + z_mt_n.program_n.o_o_s + "Z_CANCEL<>' ')";
    } else {
      compare_s = compare_s + " AND " + z_mt_n.program_n.o_o_s + "Z_CANCEL<>' '";
    }
    if (!z_n.ends_with_b(cmd2_s, "2"))
      compare_s += " AND I.Z_CANCEL=' '";
    // For dialects other than 'M', 'P', 'L' and 'F', this ')' closes the EXISTS that the else
    // branch opens below. 'L' and 'F' get their ')' after compare_s, and 'M' and 'P' join instead
    // of opening one.
    compare_s = compare_s + extension_o_s 
              + (z_n.equal_b(z_n.db_c, 'M','P','L','F') ? "" : ")")
              + extension_s;
    if (z_n.equal_b(cmd2_s, "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2"))
      compare_s = compare_s + " AND " + z_mt_n.program_n.o_o_s + "Z_CANCEL=' '";
    else if (z_n.equal_b(cmd2_s, "REPLACE_PART_ADD", "REPLACE_PART_ADD2"))
      compare_s = compare_s + " AND " + z_mt_n.program_n.o_o_s + "Z_CANCEL<>' '";
    // db_c picks the dialect. 'M' names the table in FROM rather than after UPDATE, and 'P' and
    // 'F' leave out the O alias. 'O' and 'I' assign a column tuple from one subquery, while the
    // other dialects besides 'M' and 'P' use one subquery per column.
    update_s = "UPDATE " + ('M' == z_n.db_c ? "" : opt1_s)
               + (z_n.equal_b(z_n.db_c, 'P', 'F') ? "" : " O")
               + " SET ";
    if (z_n.equal_b(z_n.db_c, 'M', 'P')) {
      update_s = update_s
               + z_mt_n.z_update_s("ADD_CHANGE", z_mt_n.program_n.o_o_s, "");
      if (!z_n.equal_b(z_n.trim_s(opt4_s), "")) {
        for (i_i=0; i_i<z_n.count(option2_as); i_i++) {
          a_s = option2_as[i_i];
          update_s = update_s + "," + z_n.dot_string_s(a_s) + "=I." + z_n.dot_string_s(a_s);
        }
      }
    } else {
      if (z_n.equal_b(z_n.db_c, 'O','I')) {
        update_s = update_s + "(" + z_mt_n.z_update_s("ADD_CHANGE1", z_mt_n.program_n.o_o_s, "");
        if (!z_n.equal_b(z_n.trim_s(opt4_s), "")) {
          for (i_i=0; i_i<z_n.count(option2_as); i_i++) {
            a_s = option2_as[i_i];
            update_s = update_s + "," + z_n.dot_string_s(a_s);
          }
        }
        update_s = update_s + ")=(SELECT " + z_mt_n.z_update_s("ADD_CHANGE2", z_mt_n.program_n.o_o_s, "");
        if (!z_n.equal_b(z_n.trim_s(opt4_s), "")) {
          for (i_i=0; i_i<z_n.count(option2_as); i_i++) {
            a_s = option2_as[i_i];
            update_s = update_s + ",I." + z_n.dot_string_s(a_s);
          }
        }
        where_s = " FROM " + opt2_s + " I WHERE ";
        for (i_i=0; i_i<z_n.count(option1_as); i_i++) {
          a_s = option1_as[i_i];
          update_s = update_s + where_s
                             + z_mt_n.program_n.o_o_s + z_n.dot_string_s(a_s) + "=I." + z_n.dot_string_s(a_s);
          where_s = " AND ";
        }
        update_s = update_s + extension_o_s + ")";
      } else {
        update_s = update_s + z_mt_n.z_update_s("ADD_CHANGE", z_mt_n.program_n.o_o_s, "");
        if (!z_n.equal_b(z_n.trim_s(opt4_s), "")) {
          for (i_i=0; i_i<z_n.count(option2_as); i_i++) {
            a_s = option2_as[i_i];
            update_s = update_s + "," + z_n.dot_string_s(a_s) + "=(SELECT I."
                     + z_n.dot_string_s(a_s) + key_extension_s + ")";
          }
        }
      }
      update_s = update_s + " WHERE EXISTS(SELECT 'X' ";
    }
    update_s = update_s + compare_s ;
    if (z_n.equal_b(z_n.db_c, 'L','F'))
      update_s = update_s + ")";
    //
    if (0 != (exec_i = z_mt_n.sql_n.sql_usr(update_s, usr_s)))
      return exec_i;
    else if (z_n.equal_b(cmd2_s, "REPLACE_PART_CHANGE", "REPLACE_PART_CHANGE2", "REPLACE_PART_CANCEL"))
      return exec_i;
    //
    //  insert rest of input data
    //
    update_s = "INSERT INTO " + opt1_s + "(" + z_mt_n.z_insert_name_s();
    for (i_i=0; i_i<z_n.count(option1_as); i_i++)
      update_s = update_s + "," + z_n.dot_string_s(option1_as[i_i]);
    if (!z_n.equal_b(opt4_s, "")) {
      for (i_i=0; i_i<z_n.count(option2_as); i_i++)
        update_s = update_s + "," + z_n.dot_string_s(option2_as[i_i]);
    }
    //
    update_s = update_s + ")SELECT " + z_mt_n.z_insert_value_s();
    for (i_i=0; i_i<z_n.count(option1_as); i_i++)
      update_s = update_s + "," + z_n.dot_string_s(option1_as[i_i]);
    if (!z_n.equal_b(opt4_s, "")) {
      for (i_i=0; i_i<z_n.count(option2_as); i_i++)
        update_s = update_s + "," + z_n.dot_string_s(option2_as[i_i]);
    }
    update_s = update_s + " FROM " + opt2_s + " I WHERE NOT EXISTS(SELECT "
           + z_n.dot_string_s(option1_as[0]) + " FROM " + opt1_s;
    where_s = ('P' == z_n.db_c ? "" : " O") + " WHERE ";
    for (i_i=0; i_i<z_n.count(option1_as); i_i++) {
      a_s = option1_as[i_i];
      update_s = update_s + where_s
                 + z_mt_n.program_n.o_o_s + z_n.dot_string_s(a_s) + "=I." + z_n.dot_string_s(a_s);
      where_s = " AND ";
    }
    update_s = update_s + ")";
    if (!z_n.ends_with_b(cmd2_s, "2"))
      update_s = update_s + "AND I.Z_CANCEL=' '";
    update_s = update_s + extension_o_s;
    //
    //  execute
    //
    if (0 != (exec_i = z_mt_n.sql_n.sql_usr(update_s, usr_s)))
      return exec_i;
    //
    return exec_i;
  }
  /// <summary>
  /// Stores text into the current target through set_i, traces the name and value, and returns
  /// set_i's status; callers turn a nonzero status into 5.
  /// </summary>
  int w_data_set_b(string s_si) {
    int   status_i;
    //
    status_i = w_data_n.set_i(s_si, z_n);
    z_mt_n.trace_v(0, ":"+w_name_top_s+w_data_n.name_s+"=\""+w_data_n.data_s+"\"");
    return status_i;
  }
  //
  //******************************************
  //  output
  //******************************************
  //
  int output_clear_v() {
    // Resets both counters and empties sql0_a, which output keeps appending to.
    z_mt_n.program_n.output_record_cnt = 0;
    z_mt_n.program_n.output_column_cnt = 0;
    z_n.clear_v(z_mt_n.program_n.sql0_a);
    return 0;
  }
  //
  int output() {
    // Adds each resolved value in the list to sql0_a and counts it in output_column_cnt, which
    // restarts at zero on each call, while output_record_cnt grows by one per call. sql0_a itself
    // keeps growing across calls until output_clear_v.
    ii_zz_l      opr_n;
    ii_zz_l      data_n;
    ii_zz_l      work_n;
    //
    opr_n = new ii_zz_l();
    data_n = new ii_zz_l();
    work_n = new ii_zz_l();
    z_mt_n.program_n.output_column_cnt = 0;
    while (true) {
      if (!edit_word_b(opr_n, ",}"))
        return 9;
      if (!get_data_b(data_n, work_n, opr_n.s))
        return 9;
      z_n.add_v(z_mt_n.program_n.sql0_a, data_n.s);
      z_mt_n.program_n.output_column_cnt++;
      if ('}' == edit_c)
        break;
    }
    z_mt_n.program_n.output_record_cnt++;
 
    return 0;
  }
  /// <summary>
  /// Builds one record by formatting each resolved value with csv_out_s and writes it once at the
  /// end, returning 5 if write_b fails. The text that csv_out_s leaves in next_after_n for one
  /// field is written before the following field.
  /// </summary>
  int write(ii_write_l write_ni) {
    ii_zz_l      opr_n;
    ii_zz_l      value_n;
    ii_zz_l      data_n;
    ii_zz_l      record_n;
    ii_zz_l      next_before_n;
    ii_zz_l      next_after_n;
    //
    opr_n = new ii_zz_l();
    value_n = new ii_zz_l();
    data_n = new ii_zz_l();
    record_n = new ii_zz_l();
    next_before_n = new ii_zz_l();
    next_after_n = new ii_zz_l();
    while (true) {
      if (!edit_word_b(opr_n, ",}"))
        return 9;
      if (!get_data_b(value_n, data_n, opr_n.s))
        return 9;
      record_n.s += next_before_n.s + z_n.csv_out_s(next_after_n, value_n.s, write_ni.file_s);
      next_before_n.s = next_after_n.s;
      if ('}' == edit_c)
        break;
    }
    if (!write_ni.write_b(record_n.s))
      return 5;
    return 0;
  }
    //
    //******************************************
    //   edit_opt
    //******************************************
    //
    bool edit_opt_b(ii_zz_l s_ni) {
        // Resolves each comma-separated name and appends its value to s_ni.s with no separator; an
        // empty name sets an error and fails.
        ii_zz_l        opr_n;
        ii_zz_l        value_n;
        ii_zz_l        data_n;
        //
        opr_n = new ii_zz_l();
        value_n = new ii_zz_l();
        data_n = new ii_zz_l();
        //
        while (true) {
            if (!edit_word_b(opr_n, ",}"))
                return false;
            if (z_n.equal_b(opr_n.s, "")) {
                z_n.err_s = "data name is null";
                return false;
            }
            if (!get_data_b(value_n, data_n, opr_n.s))
                return false;
            s_ni.s += value_n.s;
            //
            if ('}' == edit_c)
                break;
        }
        return true;
    }
    /// <summary>
    /// Records a "found" error for table s_si and copies the database's found_s text into
    /// db_error_s.
    /// </summary>
    void table_found_v(string s_si) {
        z_n.err_s = "table ("+s_si+") found";
        z_n.db_error_s= z_mt_n.db_n.found_s;
    }
    //
    //******************************************
    //
    //  insert into tablename Value
    //
    //******************************************
    //
    public int  insert(string table_si, string datas_si) {
        // Builds INSERT ... VALUES for table_si from the comma-separated names in datas_si. Each
        // name is added as a column after the z_insert names, and its value is found under the
        // trimmed name and formatted by sql_data_s. An unknown name returns 9 before any SQL runs;
        // otherwise the sql_usr status is returned.
        string[]   opr_a;
        string     sql_s = "";
        //
        sql_s = "INSERT INTO " + table_si + "(" + z_mt_n.z_insert_name_s();
        opr_a = z_n.split_sx(datas_si, ',');
        for (int i_i=0; i_i<z_n.count(opr_a); i_i++)
          sql_s = sql_s + "," + z_n.dot_string_s(opr_a[i_i]);
        sql_s = sql_s + ")VALUES(" + z_mt_n.z_insert_value_s();
        for (int i_i=0; i_i<z_n.count(opr_a); i_i++) {
          if (!z_mt_n.program_n.find_name_b(z_n.trim_s(opr_a[i_i]))) {
            z_n.err_s = "data name ("+z_n.trim_s(opr_a[i_i])+") not found";
            return 9;
          }
          sql_s = sql_s + ","
                 + z_mt_n.sql_data_s(z_mt_n.program_n.find_name_data_n, "");
        }
        sql_s += ")";
        return z_mt_n.sql_n.sql_usr(sql_s, usr_s);
    }
}
/*
* =================================================================
*  SERIALPORT
* =================================================================
*/
public class ii_serialport_l
{
    ii_z_l z_n;
    /// <summary>
    /// file_s keeps the port name from open_b, and data_s holds the text from the last read.
    /// </summary>
    public string file_s = "", data_s = "";
    /// <summary>
    /// Holds the open port, or null when none is open; each public method checks it first.
    /// </summary>
    System.IO.Ports.SerialPort SerialPort_n=null;
    public ii_serialport_l(ii_z_l z_ni)
    {
        z_n = z_ni;
    }
    /// <summary>
    /// Writes text to the open port. Any exception closes the port, so later calls fail with "not
    /// open serialport" until open_b succeeds again.
    /// </summary>
    public bool write_b(string data_si)
    {
        if (null == SerialPort_n) {
            z_n.err_s = "not open serialport";
            return false;
        }
        //
        try {
            SerialPort_n.Write(data_si);
        } catch (System.Exception e_i) {
            z_n.err_s = e_i.Message;
            close_v();
            return false;
        }
        return true;
    }
    /// <summary>
    /// Reads up to i_ii chars into data_s and returns 0. It returns 5 when no port is open, or when
    /// the read throws, in which case the port is also closed.
    /// </summary>
    public int read(int i_ii)
    {
        if (null == SerialPort_n) {
            z_n.err_s = "not open serialport";
            return 5;
        }
        try {
            char[] buffer = new char[i_ii];
            // Read can return fewer chars than asked, and only the chars read go into data_s.
            // With the default timeout it waits until data arrives.
            int read_cnt_i = SerialPort_n.Read(buffer, 0, i_ii);
            data_s = new string(buffer, 0, read_cnt_i);
        } catch (System.Exception e_i) {
            z_n.err_s = e_i.Message;
            close_v();
            return 5;
        }
        //
        return 0;
    }
    /// <summary>
    /// s1_si is "port,baud,parity,databits,stopbits", and missing parts default to 9600, NONE, 8
    /// and ONE; parity and stop bit names match in any letter case. For "COM3,19200,even" it opens
    /// COM3 at 19200 baud with even parity, 8 data bits and one stop bit. A non-empty s2_si sets
    /// the text encoding.
    /// </summary>
    public bool open_b(string s1_si, string s2_si)
    {
        if (null != SerialPort_n) {
            z_n.err_s = "alread open serialport";
            return false;
        }
        //
        string[] s_a= z_n.split_sx(s1_si, ',');
        file_s = s_a[0];
        int baudrate_i = 9600;
        if (1 < z_n.count(s_a)) {
            // A baud rate or data bits value that does not convert fails through z_n.return_b
            // before any port is created.
            baudrate_i = z_n.to_int(s_a[1], '-', 0);
            if (!z_n.return_b)
                return false;
        }
        //
        System.IO.Ports.Parity  parity_o;
        switch (2 < z_n.count(s_a) ? z_n.upper_s(s_a[2]) : "NONE") {
        case "EVEN":
          parity_o = System.IO.Ports.Parity.Even;
          break;
        case "MARK":
          parity_o = System.IO.Ports.Parity.Mark;
          break;
        case "NONE":
          parity_o = System.IO.Ports.Parity.None;
          break;
        case "ODD":
          parity_o = System.IO.Ports.Parity.Odd;
          break;
        case "SPACE":
          parity_o = System.IO.Ports.Parity.Space;
          break;
        default:
          z_n.err_s = "(Parity="+s_a[2]+ ")(EVEN,MARK,NONE,ODD,SPACE) error";
          return false;
        }
        //
        int      databits_i = 8;
        if (3 < z_n.count(s_a)) {
            databits_i = z_n.to_int(s_a[3], '-', 0);
            if (!z_n.return_b)
                return false;
        }
        //
        System.IO.Ports.StopBits stopbit_o;
        switch(4 < z_n.count(s_a) ? z_n.upper_s(s_a[4]) : "ONE") {
        case "NONE":
          stopbit_o = System.IO.Ports.StopBits.None;
          break;
        case "ONE":
          stopbit_o = System.IO.Ports.StopBits.One;
          break;
        case "ONEPOINTFIVE":
          stopbit_o = System.IO.Ports.StopBits.OnePointFive;
          break;
        case "TWO":
          stopbit_o = System.IO.Ports.StopBits.Two;
          break;
        default:
          z_n.err_s = "(StopBits="+s_a[4]+ ")(NONE,ONE,ONEPOINTFIVE,TWO) Error";
          return false;
        }
        //
        try {
            SerialPort_n = new System.IO.Ports.SerialPort(file_s, baudrate_i, parity_o, databits_i, stopbit_o);
            if (!z_n.equal_b(s2_si, ""))
                SerialPort_n.Encoding = z_n.Encoding_n(s2_si);
            SerialPort_n.Open();
            // DTR and RTS are raised only after Open succeeds; an exception anywhere in this block
            // closes and clears the port.
            SerialPort_n.DtrEnable = true;
            SerialPort_n.RtsEnable = true;
        } catch (System.Exception e_i) {
            z_n.err_s = e_i.Message;
            close_v();
            return false;
        }
        return true;
    }
    /// <summary>
    /// SerialPort_n always ends up null, even when Close or Dispose throws, so open_b can be called
    /// again.
    /// </summary>
    public void close_v()
    {
        try {
            if (null != SerialPort_n) {
                SerialPort_n.Close();
                SerialPort_n.Dispose();
            }
        } catch (System.Exception) {
            // close failure must not stop processing
        }
        //
        SerialPort_n = null;
    }
}
