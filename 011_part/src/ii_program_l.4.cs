/*
 * Resolves one data-name token into its text and a one-character type marker. Resolution tries, in
 * order, quoted literals, numeric and hex literals, an optional [position;length] slice, an
 * @-suffix, built-in underscore keywords, underscore function forms that emit SQL fragments for
 * the current database kind, prefixed lookups (@, ^, &, $, #, !) and finally a search of data_a,
 * set_a and work_a. An integer step records how far resolution got, and a cascade of guarded
 * blocks after the main block fills in the value, type and data item, then applies the slice and
 * the suffix. Several keywords read and update instance fields such as where_and_s, order_by_s,
 * group_by_s, cube_rollup_s, continue_s, o_into_s and o_sql_s, so the order in which tokens are
 * resolved changes their output. Results come back through the ii_zz_l holders, and a failure
 * returns false after setting z_n.err_s or through set_data_err_b.
 */
using System;
using System.Management;
using System.Net.Mail;
using System.Drawing.Imaging;
using System.Data.OleDb;
using FirebirdSql.Data.FirebirdClient;
using Fujitsu.Symfoware;
using IBM.Data.DB2;
using MySql.Data.MySqlClient;
using Npgsql;
using NpgsqlTypes;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;
using System.Windows.Forms;
using System.IO.Compression;

public partial class ii_program_l
{
  /// <summary>
  /// Returns true with the resolved text in s_ni.s and a type marker in type_c_ni.c. The marker is
  /// ' ' for plain text, '-' for a numeric literal taken as written, '+' for values produced as
  /// numbers, or the first character of a data item's type1_s. s1_si and s2_si are joined to form
  /// the name, but error messages quote only s2_si. When sw_ii is 1, an unknown #-name is an error
  /// instead of an empty value.
  /// </summary>
  private bool set_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii)
  {
    string name_s = (s1_si + s2_si);
    // Both outputs are cleared first, so an early return never leaves a value from a previous call
    // in the holders.
    s_ni.s = "";
    type_c_ni.c = ' ';
    ii_data_l data_n = new ii_data_l();
    ii_zz_l pos_ni = new ii_zz_l();
    ii_zz_l len_ni = new ii_zz_l();
    // -1 in pos_ni means no slice was requested, and the output stage tests exactly this value
    // before calling z_n.set_unicode_s; len_ni stays -1 when the bracket holds only a position.
    pos_ni.i = -1;
    len_ni.i = -1;
    int like_sw = 0;
    // Slice mode passed to z_n.set_unicode_s; a doubled ';' in the bracket, as in NAME[2;;3],
    // turns it to 0.
    int unicode_sw = 1;
    String value_s = "";
    String suffix_s = "";
    String key_s;
    ii_zz_l word_pos_ni = new ii_zz_l();
    ii_zz_l word_ni = new ii_zz_l();
    ii_zz_l word_end_ni = new ii_zz_l();

    data_n = new ii_data_l();
    string like_s = " LIKE ";
    string quote_s = "'";
    string like_right_s = "";
    string like_left_s = "";
    // dot_pos acts as a mode in the comparison form: -5 means qualify the column through its
    // alias, 0 asks for the text after the last '.', and -9 drops the column part entirely; after
    // the last-dot search it holds a real index.
    int dot_pos = -5;
    string mark_s = "";
    string like_kind_s = "";
    string compare_s = "";
    string compare2_s = "";

    // An empty name resolves to empty text and success, with the type left ' '.
    if (z_n.equal_b(name_s,""))
    {
      s_ni.s = "";
      return true;
    }
    else if (z_n.length(name_s) > 1 && '\'' == z_n.get_c(name_s,0) && '\'' == z_n.get_c(name_s,z_n.length(name_s) - 1))
    {
      // A name wrapped in single quotes is a literal: the outer quotes are removed and each
      // doubled quote collapses to one, so 'it''s' yields it's. A length above 1 is required so
      // that a lone quote does not count as both ends.
      s_ni.s = z_n.replace_s(z_n.substring_s(name_s,1,z_n.length(name_s) - 2),"''","'");
      return true;
    }

    // All keyword matching uses this trimmed, uppercased key, so keywords and names are matched
    // without regard to case; the slice parsing below replaces it with the part before the
    // bracket.
    key_s = z_n.trim_s(z_n.upper_s(name_s));

    // Stages in resolution order. Each later block runs when step is at or below its stage, so a
    // low step passes through every later stage, while step_done skips them all because the
    // literal branch has already written s_ni.
    int step_position = 1;
    int step_lookup = 2;
    int step_set = 3;
    int step_data = 4;
    int step_number = 5;
    int step_value = 6;
    int step_output = 7;
    int step_done = 8;
    int step = 0;
    int i = 0;

    // A '[' after at least one character starts a slice, NAME[pos] or NAME[pos;len]. The for(;;)
    // is only a breakable block and runs once.
    word_pos_ni.i = z_n.index(name_s,'[');
    if (0 < word_pos_ni.i)
    {
      for (;;)
      {
        // The key becomes the text before the bracket, so an @-suffix written before the bracket
        // is still split off later and applied to the sliced text.
        key_s = z_n.upper_s(z_n.trim_s(z_n.substring_s(name_s,0,word_pos_ni.i)));
        word_pos_ni.i++;
        if (z_n.equal_b(key_s,""))
        {
          // Only blanks before '[' means the bracket is not a slice: the whole name stays the key
          // and resolution continues with step 0.
          key_s = z_n.trim_s(z_n.upper_s(name_s));
          word_pos_ni.i = 0;
          break;
        }

        // z_n.word_b reads the position text up to ';' or ']' into word_ni and records the
        // delimiter that ended it in word_end_ni.c; if it fails, the whole resolution fails.
        if (!z_n.word_b(word_ni,word_pos_ni,word_end_ni,name_s,";]",1))
        {
          return false;
        }
        if (';' == word_end_ni.c)
        {
          // Characters below space are skipped between the separators so that a second ';' can
          // still be detected.
          while(z_n.length(name_s) > word_pos_ni.i && ' ' > z_n.get_c(name_s,word_pos_ni.i))
          {
            word_pos_ni.i++;
          }
          // A doubled ';' switches unicode_sw to 0, which changes the mode passed to
          // z_n.set_unicode_s at output.
          if (z_n.length(name_s) > word_pos_ni.i && ';' == z_n.get_c(name_s,word_pos_ni.i))
          {
            unicode_sw = 0;
            word_pos_ni.i++;
          }
        }

        // The position text goes through compute_b, so it may be an expression rather than a plain
        // number; a computed position of 0 is rejected as a bad position.
        if (!compute_b(pos_ni,word_ni.s))
        {
          return false;
        }
        if (0 == pos_ni.i)
        {
          z_n.err_s = "bad (position) (" + word_ni.s + ") ";
          return false;
        }

        // A length part exists only when the position ended at ';'. It is read up to ']' and also
        // computed, otherwise len_ni keeps -1.
        if (';' == word_end_ni.c)
        {
          if (!z_n.word_b(word_ni,word_pos_ni,word_end_ni,name_s,"]",1))
          {
            return false;
          }
          if (!compute_b(len_ni,word_ni.s))
          {
            return false;
          }
        }

        // step_position tells the later blocks that a slice is pending but the value itself has
        // not been found yet.
        step = step_position;
        break;
      }
    }

    // Literal checks run only when there is no slice. Each attempt sits in a once-through for(;;)
    // so the first match can break out.
    if (0 == step)
    {
      int hex_code = 0;

      for (;;)
      {
        // The conversion helpers report success through the shared flag z_n.return_b, which is
        // read immediately after each call because the next conversion overwrites it. A decimal or
        // double literal is returned exactly as written, with type '-'.
        z_n.to_decimal_d(name_s,'-',z_n.decimal_d(0),0);
        if (z_n.return_b)
        {
          s_ni.s = name_s;
          type_c_ni.c = '-';
          step = step_done;
          break;
        }

        z_n.to_double_o(name_s,0.0,0);
        if (z_n.return_b)
        {
          s_ni.s = name_s;
          type_c_ni.c = '-';
          step = step_done;
          break;
        }

        value_s = z_n.upper_s(name_s);
        // "0X" followed by one to four characters is a character code. Hex digits accumulate left
        // to right, and the loop stops at the first non-hex character, keeping the value so far.
        // Example "0X41": 4*16 + 1 = 65, so s_ni.s receives the single character with code 65.
        if (z_n.starts_with_b(value_s,"0X") && 3 <= z_n.length(value_s) && 6 >= z_n.length(value_s))
        {
          for (i = 2; z_n.length(value_s) > i; i++)
          {
            if (-1 == z_n.hex(z_n.get_c(value_s,i)))
            {
              break;
            }

            hex_code = hex_code * 16 + z_n.hex(z_n.get_c(value_s,i));
          }

          // The type stays ' ' here, and step_done bypasses both slice and suffix handling.
          s_ni.s = z_n.to_string_s((char)hex_code);
          step = step_done;
          break;
        }
        break;
      }
    }

    // Breakable block entered with step 0 or step_position. Every path inside ends in break or
    // return, so it runs at most once and leaves step at the stage it chose.
    while (step_position >= step)
    {
      // An '@' found from index 1 onward splits off a suffix such as @LENGTH. Starting at 1 keeps
      // a leading '@' fixed-name prefix in the key, so "@ABC@UPPER" gives key "@ABC" and suffix
      // "@UPPER". The key must be longer than 2 characters.
      if (0 < z_n.length(key_s) - 2 && -1 != z_n.index(key_s,'@',1))
      {
        i = z_n.index(key_s,'@',1);
        suffix_s = z_n.upper_s(z_n.substring_s(key_s,i));
        key_s = z_n.upper_s(z_n.substring_s(key_s,0,i));
      }

      // Underscore keywords. Fixed names resolve through the switch. Keys that match no case fall
      // through to the function forms and to the numbered or patterned keywords below, and keys
      // that still match nothing leave the block for the prefix checks and list lookups.
      if (z_n.starts_with_b(key_s,"_"))
      {
        switch (key_s)
        {
          // Each case sets step_value for text, or step_number for counts, positions and similar
          // values, which gives type '+' in the later stage. Either way step now exceeds
          // step_position, so the function-form check is skipped and the block ends.
          case "_":
            value_s = " ";
            step = step_value;
            break;
          case "_A":
            value_s = "@";
            step = step_value;
            break;
          case "_ARG":
            value_s = arg_s;
            step = step_value;
            break;
          case "_C":
            value_s = z_mt_n.db_n.c_s;
            step = step_value;
            break;
          case "_CGI_INFO":
            value_s = z_n.cgi_info_s;
            step = step_value;
            break;
          case "_CGI_INFO_BEGIN":
            value_s = z_n.cgi_info_begin_s;
            step = step_value;
            break;
          case "_CGI_INFO_JOB":
            value_s = z_n.cgi_info_job_s;
            step = step_value;
            break;
          case "_CGI_INFO_END":
            value_s = z_n.cgi_info_end_s;
            step = step_value;
            break;
          case "_CHECK_TYPE":
            value_s = z_mt_n.db_n.CHECK_TYPE_S;
            step = step_value;
            break;
          case "_CHECK1_TYPE":
            value_s = z_mt_n.db_n.CHECK_TYPE_S;
            step = step_value;
            break;
          case "_CHECK2_TYPE1":
            value_s = z_n.CHECK2_TYPE1_CHAR_S + ","
  + z_n.CHECK2_TYPE1_NCHAR_S + ","
  + z_n.CHECK2_TYPE1_DECIMAL_S + ","
  + z_n.CHECK2_TYPE1_DATETIME_S + ","
  + z_n.CHECK2_TYPE1_FLOAT_S;
            step = step_value;
            break;
          case "_CHECK2_TYPE1_CHAR":
            value_s = z_n.CHECK2_TYPE1_CHAR_S;
            step = step_value;
            break;
          case "_CHECK2_TYPE1_NCHAR":
            value_s = z_n.CHECK2_TYPE1_NCHAR_S;
            step = step_value;
            break;
          case "_CHECK2_TYPE1_DECIMAL":
            value_s = z_n.CHECK2_TYPE1_DECIMAL_S;
            step = step_value;
            break;
          case "_CHECK2_TYPE1_FLOAT":
            value_s = z_n.CHECK2_TYPE1_FLOAT_S;
            step = step_value;
            break;
          case "_CHECK2_TYPE1_DATETIME":
            value_s = z_n.CHECK2_TYPE1_DATETIME_S;
            step = step_value;
            break;
          case "_CHECK2_TYPE1_INT":
            value_s = z_n.CHECK2_TYPE1_INT_S;
            step = step_value;
            break;
          case "_CHECK2_TYPE2_CHAR":
            value_s = z_n.CHECK2_TYPE2_CHAR_S;
            step = step_value;
            break;
          case "_CHECK2_TYPE2_NCHAR":
            value_s = z_n.CHECK2_TYPE2_NCHAR_S;
            step = step_value;
            break;
          case "_CHECK2_TYPE2_DECIMAL":
            value_s = z_n.CHECK2_TYPE2_DECIMAL_S;
            step = step_value;
            break;
          case "_C(":
          case "_CL":
            value_s = z_mt_n.db_n.cl_s;
            step = step_value;
            break;
          case "_CODE":
            value_s = code_s;
            step = step_value;
            break;
          case "_CODE39":
            value_s = code39_s;
            step = step_value;
            break;
          case "_COMPUTER":
            value_s = z_n.replace_s(z_n.upper_s(z_n.machine_name_s()),'-','_');
            step = step_value;
            break;
          case "_COMPUTER_NAME":
            value_s = z_n.upper_s(z_n.machine_name_s());
            step = step_value;
            break;
          case "_COUNTER":
            value_s = ((ii_data_l)( z_n.common_a[0])).data_s;
            // _COUNTER takes both its value and its type from the first entry of z_n.common_a
            // instead of being marked as a number.
            type_c_ni.c = z_n.get_c(((ii_data_l)( z_n.common_a[0])).type1_s,0);
            step = step_value;
            break;
          case "_C)":
          case "_CR":
            value_s = z_mt_n.db_n.cr_s;
            step = step_value;
            break;
          case "_CURSOR_BEGIN":
            value_s = z_mt_n.db_n.cursor_begin9_s;
            step = step_value;
            break;
          case "_CURSOR_CURSOR":
            value_s = z_mt_n.db_n.cursor_cursor_s;
            step = step_value;
            break;
          case "_CURSOR_END":
            value_s = z_mt_n.db_n.cursor_end0_s;
            step = step_value;
            break;
          case "_CURSOR_FETCH":
            value_s = z_mt_n.db_n.cursor_fetch_s;
            step = step_value;
            break;
          case "_CURSOR_LOOP":
            value_s = z_mt_n.db_n.cursor_loop_s;
            step = step_value;
            break;
          case "_CURSOR_START":
            value_s = z_mt_n.db_n.cursor_start_s;
            step = step_value;
            break;
          case "_CURSOR_STOP":
            value_s = z_mt_n.db_n.cursor_stop_s;
            step = step_value;
            break;
          case "_DATE":
            value_s = date_s;
            step = step_value;
            break;
          case "_DATE_GOOD":
            value_s = date_good_s;
            step = step_value;
            break;
          case "_DATETIME":
            value_s = date_time_s;
            step = step_value;
            break;
          case "_DATETIME_GOOD":
            value_s = date_time_good_s;
            step = step_value;
            break;
          case "_DIGIT11":
            value_s = digit11_s;
            step = step_value;
            break;
          case "_DB":
            value_s = "" + z_n.db_c;
            step = step_value;
            break;
          case "_DB_ERROR":
            value_s = z_n.db_error_s;
            step = step_value;
            break;
          case "_DB_HEADER":
            // Kind 'D' gives only the first character of real_test_s. Other kinds give "I", a
            // separator, the system name, a separator and that character, with '_' as the
            // separator for 'I' and user_sep_s otherwise, and 'P' lowercases the result. Example:
            // kind 'I', system "ABC", real_test_s "REAL" gives "I_ABC_R".
            value_s = ('D' == z_n.db_c ? "" : "I" + ('I' == z_n.db_c ? "_" : z_mt_n.db_n.user_sep_s) + z_n.system_s + ('I' == z_n.db_c ? "_" : z_mt_n.db_n.user_sep_s)) + z_n.substring_s(z_n.real_test_s,0,1);
            if ('P' == z_n.db_c)
              value_s = z_n.lower_s(value_s);
            step = step_value;
            break;
          case "_DB_I_ERROR":
            value_s = z_n.db_i_error_s;
            step = step_value;
            break;
          case "_DB_SOFT":
            value_s = z_n.db_soft_s;
            step = step_value;
            break;
          case "_DRIVES":
            value_s = z_n.drives_s();
            step = step_value;
            break;
          case "_E":
            value_s = z_mt_n.db_n.e_s;
            step = step_value;
            break;
          case "_EC":
            value_s = z_mt_n.db_n.ec_s;
            step = step_value;
            break;
          case "_EDIT":
            value_s = edit_s;
            step = step_value;
            break;
          case "_EDIT_ERROR":
            value_s = edit_error_s;
            step = step_value;
            break;
          case "_ENVIRONMENT":
            value_s = environment_s;
            step = step_value;
            break;
          case "_ERROR":
            value_s = z_n.err_s;
            step = step_value;
            break;
          case "_EXE_NAME":
            value_s = z_n.exe_name_s;
            step = step_value;
            break;
          case "_EXE_OPTION":
            value_s = z_n.exe_option_s;
            step = step_value;
            break;
          case "_EXE_PARAM":
            value_s = z_n.exe_param_s;
            step = step_value;
            break;
          case "_EXE_PATH":
            value_s = z_n.exe_path_s;
            step = step_value;
            break;
          case "_FIND_CHAR":
            value_s = find_char_s;
            step = step_number;
            break;
          case "_FIND_CHAR_NOT":
            value_s = find_char_not_s;
            step = step_number;
            break;
          case "_FIND_CHAR_LAST":
            value_s = find_char_last_s;
            step = step_number;
            break;
          case "_FIND_CHAR_LAST_NOT":
            value_s = find_char_last_not_s;
            step = step_number;
            break;
          case "_FIND_COUNT":
            value_s = find_count_s;
            step = step_number;
            break;
          case "_FIND_STRING":
            value_s = find_string_s;
            step = step_number;
            break;
          case "_FIND_STRING_NOT":
            value_s = find_string_not_s;
            step = step_number;
            break;
          case "_FIND_STRING_LAST":
            value_s = find_string_last_s;
            step = step_number;
            break;
          case "_FIND_STRING_LAST_NOT":
            value_s = find_string_last_not_s;
            step = step_number;
            break;
          case "_FOR":
            value_s = z_mt_n.db_n.for_s;
            step = step_number;
            break;
          case "_FROM":
            value_s = z_mt_n.db_n.from_s;
            step = step_number;
            break;
          case "_PART":
            value_s = z_n.part_s;
            step = step_value;
            break;
          case "_SETUP":
            value_s = z_n.setup_s;
            step = step_value;
            break;
          case "_SPACE":
            value_s = space_s;
            step = step_value;
            break;
          case "_SPACE_ERASE":
            value_s = space_erase_s;
            step = step_value;
            break;
          case "_SQL":
            value_s = z_n.sql_s;
            step = step_value;
            break;
          case "_SQL_FILE":
            // Joins the job name with the hour and minute strings.
            value_s = z_n.job_s + z_n.hh_s + z_n.mm_s;
            step = step_value;
            break;
          case "_SQL_FILE_COUNT":
            value_s = "" + file_record_cnt;
            step = step_number;
            break;
          case "_SQL_FILE_COLUMN":
            value_s = "" + file_column_cnt;
            step = step_number;
            break;
          case "_SQL_OLD":
            value_s = z_n.sql_old_s;
            step = step_value;
            break;
          case "_FRAMEWORK":
            value_s = "" + z_n.FRAMEWORK_C;
            step = step_value;
            break;
          case "_FROM_WORK":
            value_s = "";
            step = step_number;
            break;
          case "_FROM_COUNT":
            value_s = "" + z_n.count(join_a);
            step = step_number;
            break;
          case "_FROM_DUAL":
            value_s = z_n.replace_s(z_mt_n.db_n.from_dual_s,"*",z_n.system_s + z_n.substring_s(z_n.real_test_s,0,1));
            step = step_value;
            break;
          case "_FULL_SIZE":
            value_s = full_size_s;
            step = step_value;
            break;
          case "_FUNC_BEGIN":
            value_s = z_mt_n.db_n.func_begin_s;
            step = step_value;
            break;
          case "_FUNC_END":
            value_s = z_mt_n.db_n.func_end_s;
            step = step_value;
            break;
          case "_FUNC_RETURNS":
            value_s = z_mt_n.db_n.func_returns_s;
            step = step_value;
            break;
          case "_HAVING":
            value_s = having_s;
            step = step_value;
            break;
          case "_HHMM":
            value_s = z_n.hh_s + z_n.mm_s;
            step = step_value;
            break;
          case "_IPRINT":
            value_s = ("" + z_n.get_bin_path_s()) + "IPRINT" + z_n.os_c + z_n.FRAMEWORK_C + ".EXE";
            step = step_value;
            break;
          case "_IPRINT2":
            value_s = "";
            step = step_value;
            break;
          case "_INP_OUT":
            value_s = z_n.inp_out_s;
            step = step_value;
            break;
          case "_INPUT":
            value_s = "" + z_n.input_c;
            step = step_value;
            break;
          case "_INSTANCE":
            value_s = z_n.instance_s;
            step = step_value;
            break;
          case "_I":
            value_s = z_n.get_bin_path_s();
            step = step_value;
            break;
          case "_IDB_L":
            value_s = z_n.lower_s("" + "I_" + z_n.system_s + "_" + z_n.real_test_s);
            step = step_value;
            break;
          case "_IV":
            value_s = z_n.iv_s;
            step = step_value;
            break;
          case "_JAN":
            value_s = jan_s;
            step = step_value;
            break;
          case "_JOB":
            value_s = z_n.job_s;
            step = step_value;
            break;
          case "_JOB_NAME":
            value_s = z_n.job_name_s;
            step = step_value;
            break;
          case "_JOB_PERMISSION":
            value_s = job_permission_s;
            step = step_value;
            break;
          case "_SQL_PERMISSION":
            value_s = sql_permission_s;
            step = step_value;
            break;
          case "_L":
            value_s = "" + '{';
            step = step_value;
            break;
          case "_LANG_SYSTEM":
            value_s = z_n.lang_system_s;
            step = step_value;
            break;
          case "_LOCK1":
            value_s = z_mt_n.db_n.lock1_s;
            step = step_value;
            break;
          case "_LOCK2":
            value_s = z_mt_n.db_n.lock2_s;
            step = step_value;
            break;
          case "_LOGIN_ID":
            value_s = login_id_s;
            step = step_value;
            break;
          case "_LOGIN_ID_ADMIN":
            value_s = z_mt_n.db_n.admin_s;
            step = step_value;
            break;
          case "_LOWER":
            value_s = lower_s;
            step = step_value;
            break;
          case "_M":
          case "_MM":
          case "_MX":
            // The _M and _W families all go through _pmx_s with the key, a real/test word, an
            // input/output part and a permission. These three cases take real/test from
            // z_n.real_test_s and pass an empty input/output part.
            value_s = _pmx_s(key_s,z_n.real_test_s,"",job_permission_s);
            step = step_value;
            break;
          case "_M_REAL":
          case "_M_TEST":
            // The real/test word is cut from the key itself: "_M_TEST" at offset 3 gives "TEST",
            // and "_MM_REAL" at offset 4 in the next case gives "REAL".
            value_s = _pmx_s(key_s,z_n.substring_s(key_s,3,4),"",job_permission_s);
            step = step_value;
            break;
          case "_MM_REAL":
          case "_MM_TEST":
            value_s = _pmx_s(key_s,z_n.substring_s(key_s,4,4),"",job_permission_s);
            step = step_value;
            break;
          case "_MENU_KIND":
            value_s = z_n.menu_kind_s;
            step = step_value;
            break;
          case "_MENU_PERMISSION":
            value_s = z_n.menu_permission_s;
            step = step_value;
            break;
          case "_MENU_SECURITY":
            value_s = z_n.menu_security_s;
            step = step_value;
            break;
          case "_N":
            value_s = z_mt_n.db_n.n_s;
            step = step_value;
            break;
          case "_NEXT":
            value_s = next_s;
            step = step_value;
            break;
          case "_NEW_LINE":
            value_s = z_n.new_line_s();
            step = step_value;
            break;
          case "_NOW_DATE":
            value_s = z_mt_n.db_n.now_date_s;
            step = step_value;
            break;
          case "_NOW0":
            value_s = z_mt_n.db_n.now0_s;
            step = step_value;
            break;
          case "_NOW8":
            value_s = z_mt_n.db_n.now8_s;
            step = step_value;
            break;
          case "_NOW17":
            value_s = z_mt_n.db_n.now17_s;
            step = step_value;
            break;
          case "_O":
            value_s = o_o_s;
            step = step_value;
            break;
          case "_O_INSERT":
          case "_O_INSERT2":
          case "_O_UPDATE_ADD":
          case "_O_UPDATE_ADD2":
          case "_O_UPDATE_CHANGE":
          case "_O_UPDATE_CHANGE2":
            // The same names also exist as function forms below, which first store their parameter
            // values in o_insert_update_sx and then call o_insert_update_s.
            value_s = o_insert_update_s(key_s);
            step = step_value;
            break;
          case "_O_DATA":
            value_s = z_mt_n.db_n.o_data_s;
            step = step_value;
            break;
          case "_O_DATA_SQL":
            value_s = z_mt_n.db_n.o_data_sql_s;
            step = step_value;
            break;
          case "_O_DEFAULT":
            value_s = z_mt_n.db_n.o_default_s;
            step = step_value;
            break;
          case "_O_ELSE":
            value_s = z_mt_n.db_n.o_end_s + "  ELSE BEGIN ";
            step = step_value;
            break;
          case "_O_END":
            value_s = z_mt_n.db_n.o_end_s;
            step = step_value;
            break;
          case "_O_END_IF":
            value_s = z_mt_n.db_n.o_end_if_s;
            step = step_value;
            break;
          case "_O_EQUAL":
            value_s = z_mt_n.db_n.o_equal_s;
            step = step_value;
            break;
          case "_O_FD":
            value_s = z_mt_n.db_n.o_fd_s;
            step = step_value;
            break;
          case "_O_FROM":
            value_s = z_mt_n.db_n.o_from_s;
            step = step_value;
            break;
          case "_O_FS":
            value_s = z_mt_n.db_n.o_fs_s;
            step = step_value;
            break;
          case "_O_IF":
            value_s = z_mt_n.db_n.o_if_s;
            step = step_value;
            break;
          case "_O_IF_END":
            value_s = z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s;
            step = step_value;
            break;
          case "_O_IN1":
            value_s = z_mt_n.db_n.o_in1_s;
            step = step_value;
            break;
          case "_O_IN2":
            value_s = z_mt_n.db_n.o_in2_s;
            step = step_value;
            break;
          case "_O_INTO":
            value_s = o_into_s;
            step = step_value;
            break;
          case "_O_NEW":
            value_s = z_mt_n.db_n.o_new_s;
            step = step_value;
            break;
          case "_O_OLD":
            value_s = z_mt_n.db_n.o_old_s;
            step = step_value;
            break;
          case "_O_DECLARE":
            value_s = z_mt_n.db_n.o_declare_s;
            step = step_value;
            break;
          case "_O_SET":
            value_s = z_mt_n.db_n.o_set_s;
            step = step_value;
            break;
          case "_O_SQL":
            value_s = o_sql_s;
            step = step_value;
            break;
          case "_O_THEN":
            value_s = z_mt_n.db_n.o_then_s;
            step = step_value;
            break;
          case "_O_WD":
            value_s = z_mt_n.db_n.o_wd_s;
            step = step_value;
            break;
          case "_O_WHERE":
            // _O_WHERE adds the Z_CANCEL=' ' condition to o_where_s, while _O_WHERE2 returns
            // o_where_s alone.
            value_s = o_where_s + " AND Z_CANCEL=' '";
            step = step_value;
            break;
          case "_O_WHERE2":
            value_s = o_where_s;
            step = step_value;
            break;
          case "_O_WS":
            value_s = z_mt_n.db_n.o_ws_s;
            step = step_value;
            break;
          case "_OBJECT_AS":
            value_s = z_mt_n.db_n.object_as_s;
            step = step_value;
            break;
          case "_OBJECT_BEGIN":
            value_s = z_mt_n.db_n.object_begin_s;
            step = step_value;
            break;
          case "_OBJECT_END":
            value_s = z_mt_n.db_n.object_end_s;
            step = step_value;
            break;
          case "_OBJECT_MAIN":
            value_s = z_mt_n.db_n.object_main_s;
            step = step_value;
            break;
          case "_ORDER_COUNT":
            // When order_count is 0, the count of data_a minus one is used; for example, five
            // entries give 4.
            value_s = "" + (0 == order_count ? z_n.count(data_a) - 1 : order_count);
            step = step_number;
            break;
          case "_OS":
            value_s = "" + z_n.os_c;
            step = step_value;
            break;
          case "_OS_DRIVE":
            value_s = z_n.os_drive_s;
            step = step_value;
            break;
          case "_OS_VERSION":
            value_s = z_n.os_ver_s;
            step = step_value;
            break;
          case "_P":
            value_s = z_n.dir_s;
            step = step_value;
            break;
          case "_PASS_DAY":
            // Takes the two characters at offset 6 of pass_date_s, or empty when no pass date is
            // set.
            value_s = z_n.equal_b(z_mt_n.pass_date_s,"") ? "" : z_n.substring_s(z_mt_n.pass_date_s,6,2);
            step = step_value;
            break;
          case "_PASSWORD":
            value_s = z_n.password_s;
            step = step_value;
            break;
          case "_PASSWORD64_CHECK":
            value_s = z_n.password64_check_s;
            step = step_value;
            break;
          case "_PASSWORD_LINK":
            value_s = z_n.password_s;
            step = step_value;
            break;
          case "_PAGE_SW":
            value_s = z_n.page_sw_s;
            step = step_value;
            break;
          case "_PATH":
            value_s = z_n.get_tmp_path_s("");
            step = step_value;
            break;
          case "_PERMISSION":
            // The person-related keywords fail with "not ready" until sw_security_b is set.
            if (!sw_security_b)
            {
              z_n.err_s = "not ready (" + key_s + ")";
              return false;
            }
            value_s = z_n.person_permission_s;
            step = step_value;
            break;
          case "_PERSON":
            if (!sw_security_b)
            {
              z_n.err_s = "not ready (" + key_s + ")";
              return false;
            }
            value_s = z_n.person_s;
            step = step_value;
            break;
          case "_SECURITY":
            if (!sw_security_b)
            {
              z_n.err_s = "not ready (" + key_s + ")";
              return false;
            }
            value_s = z_n.person_security_s;
            step = step_value;
            break;
          case "_PERSON_NAME":
            if (!sw_security_b)
            {
              z_n.err_s = "not ready (" + key_s + ")";
              return false;
            }
            value_s = z_n.person_name_s;
            step = step_value;
            break;
          case "_PROC":
            value_s = z_mt_n.db_n.proc_s;
            step = step_value;
            break;
          case "_PROC_L":
            value_s = z_mt_n.db_n.proc_l_s;
            step = step_value;
            break;
          case "_PROC_R":
            value_s = z_mt_n.db_n.proc_r_s;
            step = step_value;
            break;
          case "_PROGRAM_COUNT":
            value_s = "" + ((int)( sql_record_cnt_ix[3]));
            step = step_number;
            break;
          case "_PROGRAM_NO":
            value_s = "" + z_n.count(z_mt_n.program_list_n.a);
            step = step_number;
            break;
          case "_Q":
            value_s = "" + '?';
            step = step_value;
            break;
          case "_R":
            value_s = "" + '}';
            step = step_value;
            break;
          case "_READ1_DATA":
            value_s = ((ii_data_l)( read_nx[0])).data_s;
            step = step_value;
            break;
          case "_READ2_DATA":
            value_s = ((ii_data_l)( read_nx[1])).data_s;
            step = step_value;
            break;
          case "_REAL_TEST":
            value_s = z_n.real_test_s;
            step = step_value;
            break;
          case "_REAL_TEST_L":
            value_s = z_n.lower_s(z_n.real_test_s);
            step = step_value;
            break;
          case "_RECEIVE_LANG":
            value_s = z_n.receive_lang_s;
            step = step_value;
            break;
          case "_RECEIVE_SYSTEM":
            value_s = z_n.receive_system_s;
            step = step_value;
            break;
          case "_RECEIVE_JOB":
            value_s = z_n.receive_job_s;
            step = step_value;
            break;
          case "_RECEIVE_PERSON":
            value_s = z_n.receive_person_s;
            step = step_value;
            break;
          case "_RECEIVE_COMPUTER_NAME":
            value_s = z_n.receive_computer_name_s;
            step = step_value;
            break;
          case "_RECEIVE":
            value_s = z_n.receive_s;
            step = step_value;
            break;
          case "_RECEIVE_SW":
            value_s = z_n.receive_sw_s;
            step = step_value;
            break;
          case "_REGISTRY":
            value_s = z_n.registry_s;
            step = step_value;
            break;
          case "_REPEAT":
            value_s = z_mt_n.db_n.repeat_s;
            step = step_value;
            break;
          case "_S":
            value_s = "" + '#';
            step = step_value;
            break;
          case "_PERSON_ADMIN":
            if (!sw_security_b)
            {
              z_n.err_s = "not ready (" + key_s + ")";
              return false;
            }
            // && binds tighter than ||. The security word is returned when it is PERSON or ADMIN
            // and the menu permission is ZZZZ or equals the person permission, or whenever it is
            // GUEST; otherwise the result is empty. step_number marks the result with type '+'.
            if (
                z_n.equal_b(z_n.person_security_s,"PERSON","ADMIN") &&
                z_n.equal_b(z_n.menu_permission_s,"ZZZZ",z_n.person_permission_s) ||
                z_n.equal_b(z_n.person_security_s,"GUEST")
            )
              value_s = z_n.person_security_s;
            else
              value_s = "";
            step = step_number;
            break;
          case "_SERVER":
            value_s = z_n.replace_s(z_n.server_name_s,'-','_');
            step = step_value;
            break;
          case "_SERVER_NAME":
            value_s = z_n.server_name_s;
            step = step_value;
            break;
          case "_SET":
            value_s = z_n.set_s;
            step = step_value;
            break;
          case "_SET1":
            value_s = z_mt_n.db_n.set1_s + "";
            step = step_value;
            break;
          case "_SET2":
            value_s = z_mt_n.db_n.set2_s + "";
            step = step_value;
            break;
          case "_SPLIT_COUNT":
            value_s = "" + z_n.split_count;
            step = step_number;
            break;
          case "_SQL_1_UPDATE":
            value_s = "" + z_n.db_record_cnt;
            step = step_number;
            break;
          case "_SQL_CHAR_SET":
            value_s = z_mt_n.db_n.sql_char_set_s;
            step = step_value;
            break;
          case "_SQL_COUNT":
            value_s = "" + ((int)( sql_record_cnt_ix[0]));
            step = step_number;
            break;
          case "_SQL_COUNT_123":
            value_s = "" + z_n.sql_count_123;
            step = step_number;
            break;
          case "_SQL_COLUMN":
            value_s = "" + ((int)( sql_column_cnt_ix[0]));
            step = step_number;
            break;
          case "_SQL_DATETIME":
            value_s = z_mt_n.db_n.sql_date_time_s;
            step = step_value;
            break;
          case "_SQL_LENGTH":
            value_s = z_mt_n.db_n.sql_length_s;
            step = step_number;
            break;
          case "_SQL_NCHAR":
            value_s = z_mt_n.db_n.sql_nchar_s;
            step = step_value;
            break;
          case "_SQL_NULL":
            value_s = z_mt_n.db_n.sql_null_s;
            step = step_value;
            break;
          case "_SQL_NVARCHAR":
            value_s = z_mt_n.db_n.sql_nvarchar_s;
            step = step_value;
            break;
          case "_SQL_REPEAT_COUNT":
            value_s = "" + ((int)( sql_record_cnt_ix[5]));
            step = step_number;
            break;
          case "_SQL_REPEAT_COLUMN":
            value_s = "" + ((int)( sql_column_cnt_ix[5]));
            step = step_number;
            break;
          case "_SQL_SET_COUNT":
            value_s = "" + ((int)( sql_record_cnt_ix[4]));
            step = step_number;
            break;
          case "_SQL_SET_COLUMN":
            value_s = "" + ((int)( sql_column_cnt_ix[4]));
            step = step_number;
            break;
          case "_SQL_VARCHAR":
            value_s = z_mt_n.db_n.sql_varchar_s;
            step = step_value;
            break;
          case "_SQL1_COUNT":
            value_s = "" + ((int)( sql_record_cnt_ix[1]));
            step = step_number;
            break;
          case "_SQL1_COLUMN":
            value_s = "" + ((int)( sql_column_cnt_ix[1]));
            step = step_number;
            break;
          case "_SQL2_COUNT":
            value_s = "" + ((int)( sql_record_cnt_ix[2]));
            step = step_number;
            break;
          case "_SQL2_COLUMN":
            value_s = "" + ((int)( sql_column_cnt_ix[2]));
            step = step_number;
            break;
          case "_START":
            value_s = ((ii_data_l)( data_a[0])).data_s;
            step = step_value;
            break;
          case "_STRING_0_9":
            value_s = "0123456789";
            step = step_value;
            break;
          case "_STRING_A_Z":
            value_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
            step = step_value;
            break;
          case "_SUBSTR":
            value_s = z_mt_n.db_n.substr_s;
            step = step_value;
            break;
          case "_SYSTEM":
            value_s = z_n.system_s;
            step = step_value;
            break;
          case "_SYSTEM_L":
            value_s = z_n.lower_s(z_n.system_s);
            step = step_value;
            break;
          case "_SYSTEM_NAME":
            value_s = z_n.system_name_s;
            step = step_value;
            break;
          case "_T":
            value_s = table_alias_s;
            step = step_value;
            break;
          case "_TILDE":
            value_s = "" + '~';
            step = step_value;
            break;
          case "_TT":
            value_s = "" + "~~";
            step = step_value;
            break;
          case "_TABLE":
            if (z_n.equal_b(table_s,""))
            {
              // Without a current table this is an error. Otherwise table_s passes through
              // z_mt_n.edit_b, with word_ni reused as the output holder.
              return set_data_err_b(s2_si);
            }

            z_mt_n.edit_b(word_ni,table_s);
            value_s = word_ni.s;
            step = step_value;
            break;
          case "_TIMEOUT_CONNECT":
            value_s = "" + z_n.timeout_connect;
            step = step_number;
            break;
          case "_TIMEOUT_SQL":
            value_s = "" + z_n.timeout_sql;
            step = step_number;
            break;
          case "_TMP":
            value_s = z_n.get_tmp_path_s(z_n.dir_s) + "";
            step = step_value;
            break;
          case "_TODAY":
            value_s = z_mt_n.sql_n.sql_date_s();
            step = step_value;
            break;
          case "_TODAY_CLIENT":
            // The client clock is used here: the first 8 characters of the formatted current time,
            // where _TODAY_TIME_CLIENT takes 17. _TODAY and _TODAY_TIME come from z_mt_n.sql_n
            // instead.
            value_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(),0),0,8);
            step = step_value;
            break;
          case "_TODAY_TIME":
            value_s = z_mt_n.sql_n.sql_time_s();
            step = step_value;
            break;
          case "_TODAY_TIME_CLIENT":
            value_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(),0),0,17);
            step = step_value;
            break;
          case "_TRIM":
            value_s = z_n.trim_trim_s;
            step = step_value;
            break;
          case "_UPPER":
            value_s = upper_s;
            step = step_value;
            break;
          case "_URL":
            value_s = url_s;
            step = step_value;
            break;
          case "_USER":
            value_s = z_n.user_name_s();
            step = step_value;
            break;
          case "_USER_DOMAIN":
            value_s = System.Environment.UserDomainName;
            step = step_value;
            break;
          case "_UTF8_GET":
            value_s = z_n.to_string_s(z_mt_n.db_n.utf8_get);
            step = step_number;
            break;
          case "_UTF8_SET":
            value_s = z_n.to_string_s(z_mt_n.db_n.utf8_set);
            step = step_number;
            break;
          case "_VERSION1":
            value_s = "" + ii_version_l.VERSION1;
            step = step_number;
            break;
          case "_VERSION2":
            value_s = "" + ii_version_l.VERSION2;
            step = step_number;
            break;
          case "_W":
          case "_WW":
          case "_WX":
            value_s = _pmx_s(key_s,z_n.real_test_s,z_n.inp_out_s,job_permission_s);
            step = step_value;
            break;
          case "_W_I":
          case "_W_INP":
          case "_W_O":
          case "_W_OUT":
            // The short and long forms pass the same letter, since offset 3 of both "_W_INP" and
            // "_W_I" is "I".
            value_s = _pmx_s(key_s,z_n.real_test_s,z_n.substring_s(key_s,3,1),job_permission_s);
            step = step_value;
            break;
          case "_W_REAL":
          case "_W_TEST":
            value_s = _pmx_s(key_s,z_n.substring_s(key_s,3,4),z_n.inp_out_s,job_permission_s);
            step = step_value;
            break;
          case "_W_REAL_I":
          case "_W_REAL_INP":
          case "_W_REAL_O":
          case "_W_REAL_OUT":
          case "_W_TEST_I":
          case "_W_TEST_INP":
          case "_W_TEST_O":
          case "_W_TEST_OUT":
            // Example "_W_TEST_OUT": offset 3 for 4 characters gives "TEST", and offset 8 gives
            // "O".
            value_s = _pmx_s(key_s,z_n.substring_s(key_s,3,4),z_n.substring_s(key_s,8,1),job_permission_s);
            step = step_value;
            break;
          case "_WW_I":
          case "_WW_INP":
          case "_WW_O":
          case "_WW_OUT":
            value_s = _pmx_s(key_s,z_n.real_test_s,z_n.substring_s(key_s,4,1),job_permission_s);
            step = step_value;
            break;
          case "_WW_REAL":
          case "_WW_TEST":
            value_s = _pmx_s(key_s,z_n.substring_s(key_s,4,4),z_n.inp_out_s,job_permission_s);
            step = step_value;
            break;
          case "_WW_REAL_I":
          case "_WW_REAL_INP":
          case "_WW_REAL_O":
          case "_WW_REAL_OUT":
          case "_WW_TEST_I":
          case "_WW_TEST_INP":
          case "_WW_TEST_O":
          case "_WW_TEST_OUT":
            // Example "_WW_REAL_INP": offset 4 gives "REAL", and offset 9 gives "I".
            value_s = _pmx_s(key_s,z_n.substring_s(key_s,4,4),z_n.substring_s(key_s,9,1),job_permission_s);
            step = step_value;
            break;
          // Returns the current connector and then switches it to AND, so the first use after
          // _WHERE1 or a _WHERE sentinel yields WHERE and later uses yield AND.
          case "_WHERE_AND":
            value_s = where_and_s;
            where_and_s = "AND";
            step = step_value;
            break;
          case "_WINDOW":
            value_s = z_mt_n.window_s;
            step = step_value;
            break;
          case "_WMI":
            value_s = wmi_s;
            step = step_value;
            break;
          case "_WORK":
            value_s = z_mt_n.work_s();
            step = step_value;
            break;
          case "_WORK_TABLE":
            value_s = z_mt_n.work_table_s();
            step = step_value;
            break;
          case "_X":
            value_s = z_n.x_s;
            step = step_value;
            break;
          case "_YEN":
            value_s = "" + '\\';
            step = step_value;
            break;
          case "_Z_ALL_NAME":
            value_s = z_mt_n.z_all_name_s("");
            step = step_value;
            break;
          case "_Z_ALL_NAME_VALUE":
            value_s = z_mt_n.z_all_name_s("'");
            step = step_value;
            break;
          case "_Z_CREATE":
            value_s = z_mt_n.z_create_s();
            step = step_value;
            break;
          case "_Z_INSERT_NAME":
            value_s = z_mt_n.z_insert_name_s();
            step = step_value;
            break;
          case "_Z_INSERT_VALUE":
            value_s = z_mt_n.z_insert_value_s();
            step = step_value;
            break;
          case "_Z_UPDATE_ADD":
            value_s = z_mt_n.z_update_s("ADD","","");
            step = step_value;
            break;
          case "_Z_UPDATE_CANCEL":
            value_s = z_mt_n.z_update_s("CANCEL","","");
            step = step_value;
            break;
          case "_Z_UPDATE_CHANGE":
            value_s = z_mt_n.z_update_s("CHANGE","","");
            step = step_value;
            break;
        }

        // Function forms: the key ends with ')' and no switch case matched. func_len is the prefix
        // length including '(' and later selects the output shape. param_count is the minimum
        // number of parameters, or a negative code for the three SQL-rewrite forms. func_kind
        // marks _CONTINUE (-1) and the date forms (1), and insert_sw routes to o_insert_update_s.
        if (step_position >= step && z_n.ends_with_b(key_s,")"))
        {
          int func_len = 0;

          int func_kind = 0;

          int param_count = 1;

          int insert_sw = 0;

          if (z_n.starts_with_b(key_s,"_CONCAT("))
          {
            func_len = 8;
            param_count = 2;
          }
          else if (z_n.starts_with_b(key_s,"_CONTINUE("))
          {
            func_len = 10;
            func_kind = -1;
          }
          else if (z_n.starts_with_b(key_s,"_DATE("))
          {
            func_len = 6;
            func_kind = 1;
          }
          else if (z_n.starts_with_b(key_s,"_DAY_CHAR("))
          {
            func_len = 10;
            param_count = 2;
          }
          else if (z_n.starts_with_b(key_s,"_DAY_DATE("))
          {
            func_len = 10;
            param_count = 2;
            func_kind = 1;
          }
          else if (z_n.starts_with_b(key_s,"_FIND("))
          {
            func_len = 6;
            param_count = 2;
          }
          else if (z_n.starts_with_b(key_s,"_FUNC("))
          {
            func_len = 6;
          }
          else if (z_n.starts_with_b(key_s,"_MOD("))
          {
            func_len = 5;
          }
          else if (z_n.starts_with_b(key_s,"_O_IF("))
          {
            func_len = 6;
            param_count = -1;
          }
          else if (z_n.starts_with_b(key_s,"_O_INSERT("))
          {
            func_len = 10;
            param_count = 1;
            insert_sw = 1;
          }
          else if (z_n.starts_with_b(key_s,"_O_INSERT2("))
          {
            func_len = 11;
            param_count = 1;
            insert_sw = 1;
          }
          else if (z_n.starts_with_b(key_s,"_O_INTO("))
          {
            func_len = 8;
            param_count = 2;
          }
          else if (z_n.starts_with_b(key_s,"_O_SET("))
          {
            func_len = 7;
            param_count = -2;
          }
          else if (z_n.starts_with_b(key_s,"_O_SQL("))
          {
            func_len = 7;
            param_count = -5;
          }
          else if (z_n.starts_with_b(key_s,"_O_UPDATE_ADD("))
          {
            func_len = 14;
            param_count = 1;
            insert_sw = 1;
          }
          else if (z_n.starts_with_b(key_s,"_O_UPDATE_ADD2("))
          {
            func_len = 15;
            param_count = 1;
            insert_sw = 1;
          }
          else if (z_n.starts_with_b(key_s,"_O_UPDATE_CHANGE("))
          {
            func_len = 17;
            param_count = 1;
            insert_sw = 1;
          }
          else if (z_n.starts_with_b(key_s,"_O_UPDATE_CHANGE2("))
          {
            func_len = 18;
            param_count = 1;
            insert_sw = 1;
          }
          else if (z_n.starts_with_b(key_s,"_SUBSTR("))
          {
            func_len = 8;
            param_count = 3;
          }
          else if (z_n.starts_with_b(key_s,"_TRUNC("))
          {
            func_len = 7;
            param_count = 2;
          }
          else if (z_n.starts_with_b(key_s,"_WEEK_CHAR("))
          {
            func_len = 11;
          }
          else if (z_n.starts_with_b(key_s,"_WEEK_DATE("))
          {
            func_len = 11;
            func_kind = 1;
          }

          // An unknown "_X(...)" key keeps func_len 0 and falls through to the patterned keywords
          // below.
          if (0 < func_len)
          {
            // The text between the prefix and the final ')'. For example, "_SUBSTR(A;1;2)" with
            // func_len 8 gives "A;1;2".
            string param_s = z_n.substring_s(key_s,func_len,z_n.length(key_s) - func_len - 1);
            // A whole parameter in extra parentheses, with no ';' or space, is an indirect name.
            // In "_MOD((X))" the parameter is "(X)", and the value of X, resolved by the
            // three-argument set_data_b, replaces it before splitting, so that value may itself
            // contain ';'.
            if (z_n.starts_with_b(param_s,"(") && z_n.ends_with_b(param_s,")") && -1 == z_n.index(param_s,';') && -1 == z_n.index(param_s,' '))
            {
              ii_zz_l param_ni = new ii_zz_l();
              ii_zz_l param_type_ni = new ii_zz_l();

              if (set_data_b(param_ni,param_type_ni,z_n.substring_s(param_s,1,z_n.length(param_s) - 2)))
              {
                param_s = param_ni.s;
              }
              else
              {
                z_n.err_s = "not found (data name) " + param_s + " (" + key_s + ")";
                return false;
              }
            }

            // _CONTINUE appends its parameter text to continue_s and yields empty text. The next
            // function form prepends and clears it: "_CONTINUE(A;B;)" followed by "_CONCAT(C)"
            // gives the parameters A, B and C.
            if (-1 == func_kind)
            {
              continue_s += param_s;
              value_s = "";
              step = step_value;
              break;
            }

            // Any function form consumes the pending continuation, so continue_s is state that
            // carries across calls.
            param_s = continue_s + param_s;
            continue_s = "";

            // SQL-rewrite forms (-1 _O_IF, -2 _O_SET, -5 _O_SQL) take the parameter as raw text
            // and rewrite column qualifiers C., F. and W. into the dialect's prefixes.
            if (param_count < 0)
            {
              string prev_column_s = "";
              string sql_text_s = "";
              string prefix_s = "";
              const string separator_s = " ()+-*/%=<>!,;:";

              int copy_pos = 0;
              int prefix_len = 0;

              // _O_SQL restarts o_sql_s, which receives a space plus the rewritten text at the
              // end.
              if (-5 == param_count)
              {
                o_sql_s = "";
              }

              if (-2 == param_count)
              {
                // In _O_SET, "(=)" becomes o_from_s before scanning.
                param_s = z_n.replace_s(param_s,"(=)",z_mt_n.db_n.o_from_s);
              }

              // The scan starts at 1 because a qualifier needs a letter before the dot. Other
              // dots, such as in T.COL, are not preceded by a lone C, F or W and are copied
              // unchanged through the continue.
              for (int j = 1; j < z_n.length(param_s); j++)
              {
                if ('.' == z_n.get_c(param_s,j))
                {
                  prefix_len = 0;
                  prefix_s = "";
                  // The letter must start the text or follow a separator. For _O_IF and _O_SET, F
                  // maps to o_fd_s and W to o_wd_s; for _O_SQL they map to o_fs_s and o_ws_s. C
                  // has an empty prefix, so the letter and dot are simply dropped.
                  if (z_n.equal_b(z_n.to_upper_c(z_n.get_c(param_s,j - 1)),'C','F','W') && (1 == j || -1 != z_n.index(separator_s,z_n.get_c(param_s,j - 2))))
                  {
                    prefix_len = 1;
                    if ('F' == z_n.to_upper_c(z_n.get_c(param_s,j - 1)))
                      prefix_s = -5 < param_count ? z_mt_n.db_n.o_fd_s : z_mt_n.db_n.o_fs_s;
                    else if ('W' == z_n.to_upper_c(z_n.get_c(param_s,j - 1)))
                      prefix_s = -5 < param_count ? z_mt_n.db_n.o_wd_s : z_mt_n.db_n.o_ws_s;
                  }
                  else
                  {
                    continue;
                  }
                  // Copies the text since the last qualifier without its letter, then adds the
                  // prefix; copy_pos moves past the dot.
                  sql_text_s += z_n.substring_s(param_s,copy_pos,j - prefix_len - copy_pos) + prefix_s;
                  copy_pos = j + 1;
                  // A qualifier followed by the end or a separator reuses the previous column
                  // name. Trace "F.QTY>W.": the first dot gives o_fd_s and remembers "QTY", and
                  // the final dot adds o_wd_s plus "QTY", so the text becomes o_fd_s + "QTY>" +
                  // o_wd_s + "QTY".
                  if (j + 1 == z_n.length(param_s) || -1 != z_n.index(separator_s,z_n.get_c(param_s,j + 1)))
                  {
                    sql_text_s += prev_column_s;
                  }
                  else
                  {
                    int k = copy_pos;

                    for (; k < z_n.length(param_s); k++)
                    {
                      if (-1 != z_n.index(separator_s,z_n.get_c(param_s,k)))
                      {
                        break;
                      }
                    }

                    // Only remembers the column name up to the next separator; the name itself is
                    // copied with the following text segment.
                    prev_column_s = z_n.substring_s(param_s,copy_pos,k - copy_pos);
                  }
                }
              }

              sql_text_s += z_n.substring_s(param_s,copy_pos);
              // _O_IF wraps the text in o_if_s and o_then_s plus " BEGIN", _O_SET wraps it in
              // o_set_s and ";", and _O_SQL returns it bare while adding it to o_sql_s.
              if (-1 == param_count)
              {
                value_s = z_mt_n.db_n.o_if_s + sql_text_s + z_mt_n.db_n.o_then_s + " BEGIN";
              }
              else if (-2 == param_count)
              {
                value_s = z_mt_n.db_n.o_set_s + sql_text_s + ";";
              }
              else
              {
                value_s = sql_text_s;
                o_sql_s = o_sql_s + " " + sql_text_s;
              }

              step = step_value;
            }
            else
            {
              // The other forms split on ';'. Fewer parameters than param_count is an error, and
              // extra ones are kept, which _FUNC, _CONCAT and _O_INTO use.
              string[] param_sx = z_n.split_sx(param_s,';');
              int param_cnt = z_n.count(param_sx);

              if (param_cnt < param_count)
              {
                z_n.err_s = "under (parameter count) (" + param_cnt + "<" + param_count + ")(" + key_s + ")";
                return false;
              }

              string[] value_sx = new string[param_cnt];

              for (int j = 0; j < param_cnt; j++)
              {
                param_sx[j] = z_n.trim_s(param_sx[j]);

                // A parameter in () or "" is resolved as a data name by the three-argument
                // set_data_b. The "" form additionally becomes an SQL string literal through
                // sql_string_s inside single quotes. Because key_s is uppercase, the inner name is
                // uppercase too. Other parameters are used as written.
                if (z_n.starts_with_b(param_sx[j],"(") && z_n.ends_with_b(param_sx[j],")") || z_n.starts_with_b(param_sx[j],"\"") && z_n.ends_with_b(param_sx[j],"\""))
                {
                  ii_zz_l value_ni = new ii_zz_l();
                  ii_zz_l param_type_ni = new ii_zz_l();
                  if (set_data_b(value_ni,param_type_ni,z_n.substring_s(param_sx[j],1,z_n.length(param_sx[j]) - 2)))
                  {
                    value_sx[j] = value_ni.s;
                  }
                  else
                  {
                    z_n.err_s = "not found (data name) " + param_sx[j] + " (" + key_s + ")";
                    return false;
                  }

                  if (z_n.starts_with_b(param_sx[j],"\"") && z_n.ends_with_b(param_sx[j],"\""))
                  {
                    value_sx[j] = "'" + z_mt_n.sql_string_s(value_sx[j]) + "'";
                  }
                }
                else
                {
                  value_sx[j] = param_sx[j];
                }

                // A leading '.' gets table_alias_s, so ".COL" refers to the current table's
                // column.
                if (z_n.starts_with_b(value_sx[j],"."))
                {
                  value_sx[j] = table_alias_s + value_sx[j];
                }
              }

              // Insert and update forms pass their values to o_insert_update_s through
              // o_insert_update_sx, keyed by the prefix without '(': "_O_INSERT(" becomes
              // "_O_INSERT", the same key the plain switch cases use.
              if (0 != insert_sw)
              {
                o_insert_update_sx = value_sx;
                value_s = o_insert_update_s(z_n.substring_s(key_s,0,func_len - 1));
                step = step_value;
                break;
              }

              // func_len identifies the form: 5 is _MOD; 6 is _FUNC, _FIND or _DATE; 7 is _TRUNC;
              // 8 is _SUBSTR, _CONCAT or _O_INTO; 10 is _DAY_CHAR or _DAY_DATE; and the rest is
              // _WEEK_CHAR or _WEEK_DATE. _CONTINUE, the rewrite forms and the insert forms have
              // already left.
              if (5 == func_len)
              {
                // _MOD places the first two values between mod1_s, mod2_s and mod3_s.
                value_s = z_mt_n.db_n.mod1_s + value_sx[0] + z_mt_n.db_n.mod2_s + value_sx[1] + z_mt_n.db_n.mod3_s;
              }
              else if (6 == func_len)
              {
                if (0 == func_kind)
                {
                  // _FUNC writes the first value as a function name followed by the others in
                  // parentheses: "_FUNC(UPPER;A;B)" gives "UPPER(A,B)".
                  if (1 == param_count)
                  {
                    value_s = value_sx[0] + "(";

                    for (int j = 1; j < param_cnt; j++)
                    {
                      value_s = value_s + (1 == j ? "" : ",") + value_sx[j];
                    }

                    value_s = value_s + ")";
                  }
                  else
                  {
                    // _FIND swaps its two values for kinds D, M and P, which put the second value
                    // right after find1_s; other kinds put the first value there.
                    value_s = z_mt_n.db_n.find1_s + (!z_n.equal_b(z_n.db_c,'D','M','P') ? value_sx[0] : value_sx[1]) + z_mt_n.db_n.find2_s + (z_n.equal_b(z_n.db_c,'D','M','P') ? value_sx[0] : value_sx[1]) + z_mt_n.db_n.find3_s;
                  }
                }
                else
                {
                  // _DATE formats the first value through func_date_s with kind 0.
                  value_s = func_date_s(value_sx[0],0);
                }
              }
              else if (7 == func_len)
              {
                // _TRUNC adds a third argument of 1 for kind M.
                value_s = z_mt_n.db_n.trunc_s + "(" + value_sx[0] + "," + value_sx[1] + ('M' == z_n.db_c ? ",1" : "") + ")";
              }
              else if (8 == func_len)
              {
                if (3 == param_count)
                {
                  // _SUBSTR builds substr_s(value from_s start for_s length) using the dialect's
                  // keyword strings.
                  value_s = z_mt_n.db_n.substr_s + "(" + value_sx[0] + z_mt_n.db_n.from_s + value_sx[1] + z_mt_n.db_n.for_s + value_sx[2] + ")";
                }
                else if (z_n.starts_with_b(key_s,"_CONCAT("))
                {
                  // _CONCAT puts cl_s before the values, joins them with c_s and closes with cr_s.
                  value_s = z_mt_n.db_n.cl_s + value_sx[0];

                  for (int j = 1; j < param_cnt; j++)
                  {
                    value_s = value_s + z_mt_n.db_n.c_s + value_sx[j];
                  }

                  value_s = value_s + z_mt_n.db_n.cr_s;
                }
                else
                {
                  o_into_s = "";
                  value_s = "";

                  // _O_INTO takes (target; source) pairs. A target with "W." or no prefix maps to
                  // o_ws_s, and "F." maps to o_fs_s; the letter and dot are removed.
                  for (int j = 0; j < param_cnt; j += 2)
                  {
                    string prefix_s = z_mt_n.db_n.o_ws_s;
                    if (z_n.starts_with_b(z_n.upper_s(value_sx[j]),"W."))
                      value_sx[j] = z_n.substring_s(value_sx[j],2);
                    else if (z_n.starts_with_b(z_n.upper_s(value_sx[j]),"F."))
                    {
                      value_sx[j] = z_n.substring_s(value_sx[j],2);
                      prefix_s = z_mt_n.db_n.o_fs_s;
                    }

                    // A missing or empty source falls back to the target name. For kind M each
                    // item is prefix+target=source; other kinds list only the sources and collect
                    // "INTO prefix target,..." in o_into_s. Example, non-M with "W.A;X;B": the
                    // value is "X,B" and o_into_s is "INTO " + o_ws_s + "A," + o_ws_s + "B".
                    value_s = value_s + (z_n.equal_b(value_s,"") ? "" : ",") + ('M' == z_n.db_c ? prefix_s + value_sx[j] + "=" : "") + ((j + 1 < param_cnt && !z_n.equal_b(value_sx[j + 1],"")) ? value_sx[j + 1] : value_sx[j]);

                    if (!('M' == z_n.db_c))
                      o_into_s = o_into_s + (z_n.equal_b(o_into_s,"") ? "INTO " : ",") + prefix_s + value_sx[j];
                  }

                  // Kinds other than D and M append the INTO clause here and clear it. Kind D
                  // keeps o_into_s for a later _O_INTO keyword, and kind M never builds one.
                  if ('D' != z_n.db_c && 'M' != z_n.db_c)
                  {
                    value_s = value_s + " " + o_into_s;
                    o_into_s = "";
                  }
                }
              }
              else if (10 == func_len)
              {
                // _DAY_* formats the first value with func_date_s using func_kind (0 for CHAR, 1
                // for DATE), and swaps its place with the second value for kinds D and M.
                value_s = z_mt_n.db_n.day1_s + (!z_n.equal_b(z_n.db_c,'D','M') ? func_date_s(value_sx[0],func_kind) : value_sx[1]) + z_mt_n.db_n.day2_s + (z_n.equal_b(z_n.db_c,'D','M') ? func_date_s(value_sx[0],func_kind) : value_sx[1]) + z_mt_n.db_n.day3_s;
              }
              else
              {
                // Only prefix length 11 reaches here: _WEEK_CHAR and _WEEK_DATE.
                value_s = z_mt_n.db_n.week1_s + func_date_s(value_sx[0],func_kind) + z_mt_n.db_n.week2_s;
              }

              step = step_value;
            }

            break;
          }
        }

        // Any step chosen by the switch or the function forms ends the block here.
        if (step_position < step)
        {
          break;
        }

        i = 1;
        if (0 < z_n.index(key_s,'&'))
        {
          dot_pos = -5;

          if (!(i < z_n.length(key_s)))
          {
            return set_data_err_b(s2_si);
          }

          if (z_n.equal_b(z_n.get_c(key_s,i),'L','I','E'))
          {
            mark_s = "?";
            compare_s = " LIKE ";
            like_kind_s = "" + z_n.get_c(key_s,i);
          }
          else if ('N' == z_n.get_c(key_s,i))
            dot_pos = 0;
          else if ('V' == z_n.get_c(key_s,i))
            mark_s = "?";
          else
          {
            return set_data_err_b(s2_si);
          }

          if (++i >= z_n.length(key_s))
          {
            return set_data_err_b(s2_si);
          }

          // R (not allowed with N) also selects the text after the last dot. C drops the column,
          // so the result starts with the operator.
          if ('R' == z_n.get_c(key_s,i))
            if (-5 == dot_pos)
            {
              dot_pos = 0;
              i++;
            }
            else
            {
              return set_data_err_b(s2_si);
            }

          if ('C' == z_n.get_c(key_s,i))
          {
            dot_pos = -9;
            i++;
          }

          if (i > z_n.length(key_s))
          {
            return set_data_err_b(s2_si);
          }

          // LIKE already fixes the operator. Otherwise E gives "=", G gives ">" or ">=", and L
          // gives "<", "<=" or "<>". With no operator letter, compare_s stays empty.
          if (z_n.equal_b(compare_s,""))
            if ('E' == z_n.get_c(key_s,i))
            {
              compare_s = "=";
              i++;
            }
            else if ('G' == z_n.get_c(key_s,i))
            {
              compare_s = ">";

              if (++i < z_n.length(key_s))
                if ('E' == z_n.get_c(key_s,i))
                {
                  compare2_s = "=";
                  i++;
                }
            }
            else if ('L' == z_n.get_c(key_s,i))
            {
              compare_s = "<";

              if (++i < z_n.length(key_s))
                if ('E' == z_n.get_c(key_s,i))
                {
                  compare2_s = "=";
                  i++;
                }
                else if ('G' == z_n.get_c(key_s,i))
                {
                  compare2_s = ">";
                  i++;
                }
            }

          if (!(i < z_n.length(key_s)))
          {
            return set_data_err_b(s2_si);
          }

          // The operator must be followed directly by '&'.
          if ('&' != z_n.get_c(key_s,i))
          {
            return set_data_err_b(s2_si);
          }

          i++;
          string column_s = z_n.substring_s(key_s,i);
          string compare_value_s = z_n.substring_s(key_s,i);
          if (0 == dot_pos)
          {
            dot_pos = z_n.last_index(column_s,'.');
          }

          int found_sw = 0;
          // For L, I, E and V the right side is a data value: "$NAME" tries the old value first,
          // then data_a, set_a and work_a are searched in order, and a miss is an error. For N the
          // right side is the aliased column name.
          if (z_n.equal_b(mark_s,"?"))
          {
            if (z_n.starts_with_b(column_s,"$"))
              if (set_old_data_data_b(z_n.substring_s(column_s,1)))
                found_sw = 1;

            if (0 == found_sw)
              if (set_data_data_b(column_s,data_a))
                found_sw = 1;
              else if (set_data_data_b(column_s,set_a))
                found_sw = 1;
              else if (set_data_data_b(column_s,work_a))
                found_sw = 1;
              else
              {
                return set_data_err_b(s2_si);
              }
          }
          else
          {
            compare_value_s = z_mt_n.set_alias_column_name_s(compare_value_s);
          }

          // The found value is formatted by z_mt_n.sql_data_s with the LIKE kind, replacing the
          // raw text, and the type comes from the item.
          if (1 == found_sw)
          {
            data_n = set_data_data_n;
            compare_value_s = set_data_data_s;
            type_c_ni.c = set_data_type_c;
            compare_value_s = z_mt_n.sql_data_s(data_n,like_kind_s);
          }

          if (-5 == dot_pos)
          {
            column_s = z_mt_n.set_alias_column_name_s(column_s);
          }

          // The column part is none for -9, the aliased full text for -5, or the text after index
          // dot_pos otherwise. Example "_VE&QTY" gives aliased QTY + "=" + the formatted value of
          // QTY. step_output skips the number and value stages, so data_n is kept for suffixes.
          value_s = ((-9 != dot_pos ? z_n.substring_s(column_s,-1 <= dot_pos ? (dot_pos++) + 1 : 0) : "") + compare_s + compare2_s) + compare_value_s;
          step = step_output;
          break;
        }

        // Letter to number: "_A_C" gives 67 - 65 + 1 = 3, as a number. Anything but a single
        // letter A–Z is an error.
        if (z_n.starts_with_b(key_s,"_A_"))
        {
          value_s = "";
          if (z_n.length(key_s) == 4)
            if ('A' <= z_n.get_c(key_s,3) && 'Z' >= z_n.get_c(key_s,3))
            {
              value_s = z_n.to_string_s(z_n.get_c(key_s,3) - 65 + 1);
              step = step_number;
              break;
            }

          return set_data_err_b(s2_si);
        }

        // Number to letter: "_A3" gives 'C', for 1 to 26. "_A_..." is caught above, and "_A" and
        // "_ARG" by the switch.
        if (z_n.starts_with_b(key_s,"_A") && 2 < z_n.length(key_s))
        {
          value_s = "";

          i = z_n.to_int(z_n.substring_s(key_s,2),'-',0,1);

          if (z_n.length(key_s) > 2 && z_n.return_b)
            if (0 < i && 27 > i)
            {
              value_s = "" + (char)(65 + i - 1);
              step = step_value;
              break;
            }

          return set_data_err_b(s2_si);
        }

        // _NAME<n> returns data_a[n].name_s for n from 1 to count-1. The "##" and "$$" forms give
        // empty text, and a non-numeric tail is an error.
        if (z_n.starts_with_b(key_s,"_NAME"))
        {
          if (z_n.equal_b(key_s,"_NAME##","_NAME$$"))
          {
            value_s = "";
            step = step_value;
            break;
          }

          i = z_n.to_int(z_n.substring_s(key_s,5),'-',0,1);

          if (z_n.length(key_s) > 5 && z_n.return_b)
          {
            if (1 > i || z_n.count(data_a) <= i)
            {
              z_n.err_s = "bad number count[" + i + "]";
              return false;
            }
          }
          else
          {
            return set_data_err_b(s2_si);
          }

          value_s = ((ii_data_l)( data_a[i])).name_s;
          step = step_value;
          break;
        }

        if (z_n.starts_with_b(key_s,"_SELECT"))
        {
          if (z_n.equal_b(key_s,"_SELECT##","_SELECT$$"))
          {
            value_s = "SELECT ' '";
            step = step_value;
            break;
          }

          i = z_n.to_int(z_n.substring_s(key_s,7),'-',0,1);

          if (z_n.length(key_s) > 7 && z_n.return_b)
          {
            if (1 > i || z_n.count(data_a) <= i)
            {
              z_n.err_s = "bad number count[" + i + "]";
              return false;
            }
          }
          else
          {
            return set_data_err_b(s2_si);
          }

          // "_SELECT1" opens with "SELECT " plus the edited sql_select_s when it is set, while
          // higher numbers start with ','. Each appends select_s of data_a[n], so _SELECT1 and
          // _SELECT2 give "SELECT c1" and ",c2".
          value_s = (z_n.equal_b(key_s,"_SELECT1") ? "SELECT " + (z_n.equal_b(sql_select_s,"") ? "" : z_mt_n.edit_s(sql_select_s) + " ") : ",") + select_s(((ii_data_l)( data_a[i])));
          step = step_value;
          break;
        }

        // One-based index into o_table_sx; out of range yields "?????" instead of an error.
        if (z_n.starts_with_b(key_s,"_O_TABLE"))
        {
          i = z_n.to_int(z_n.substring_s(key_s,8),'-',0,1) - 1;

          if (0 > i || z_n.count(o_table_sx) <= i)
            value_s = "?????";
          else
            value_s = o_table_sx[i];

          step = step_value;
          break;
        }

        ii_zz_l edit_ni = new ii_zz_l();
        // _TEXT1 to _TEXT6 pass text_sx[n] through z_mt_n.edit_b; other numbers are errors.
        if (z_n.starts_with_b(key_s,"_TEXT"))
        {
          value_s = "";

          i = z_n.to_int(z_n.substring_s(key_s,5),'-',0,1);

          if (z_n.length(key_s) > 5 && z_n.return_b)
            if (0 < i && 7 > i)
            {
              z_mt_n.edit_b(edit_ni,text_sx[i]);
              value_s = edit_ni.s;
              step = step_value;
              break;
            }

          return set_data_err_b(s2_si);
        }

        // One-based index into z_n.parameter_sx; a missing list or an out-of-range number yields
        // empty text rather than an error.
        if (z_n.starts_with_b(key_s,"_EXE_PARAMETER"))
        {
          value_s = "";

          i = z_n.to_int(z_n.substring_s(key_s,14),'-',0,1);

          if (z_n.return_b)
            if (0 < i && z_n.parameter_sx != null && i - 1 < z_n.count(z_n.parameter_sx))
            {
              value_s = z_n.parameter_sx[i - 1];
            }

          step = step_value;
          break;
        }

        // Checked before _ORDER because both share that prefix. _ORDER_BY1 opens the clause, and
        // later numbers append: "_ORDER_BY3" gives ",3".
        if (z_n.starts_with_b(key_s,"_ORDER_BY"))
        {
          value_s = z_n.equal_b(key_s,"_ORDER_BY1") ? "ORDER BY 1" : z_n.equal_b(key_s,"_ORDER_BY##","_ORDER_BY$$") ? " " : "," + z_n.substring_s(key_s,9);
          step = step_value;
          break;
        }

        // order_by_s holds the connector, and the sentinels reset it to "ORDER BY ". _ORDER<n>
        // emits the connector plus the number text, not a column name, then sets ','. Example
        // _ORDER1 then _ORDER3 with mark3 "D" gives "ORDER BY 1" and ",3 DESC".
        if (z_n.starts_with_b(key_s,"_ORDER"))
        {
          if (z_n.equal_b(key_s,"_ORDER##","_ORDER$$"))
          {
            value_s = " ";
            order_by_s = "ORDER BY ";
            step = step_value;
            break;
          }

          i = z_n.to_int(z_n.substring_s(key_s,6),'-',0,1);

          if (z_n.length(key_s) > 6 && z_n.return_b)
          {
            // _ORDER1 prefixes cube_rollup_s, which closes a CUBE( or ROLLUP( opened by _GROUP1,
            // so the GROUP tokens must be resolved before the ORDER tokens.
            if (1 == i)
              order_by_s = cube_rollup_s + "ORDER BY ";

            string desc_s = "";
            if (z_n.count(data_a) > i)
            {
              // A column with mark3 "C" is left out without using the connector.
              if (z_n.equal_b(((ii_data_l)( data_a[i])).mark3_s,"C"))
              {
                value_s = "";
                step = step_value;
                break;
              }
              else if (z_n.equal_b(((ii_data_l)( data_a[i])).mark3_s,"D"))
                desc_s = " DESC";
            }

            value_s = order_by_s + z_n.substring_s(key_s,6) + desc_s;
            order_by_s = ",";
            step = step_value;
            break;
          }
        }

        if (z_n.starts_with_b(key_s,"_GROUP"))
        {
          if (z_n.equal_b(key_s,"_GROUP##","_GROUP$$"))
          {
            value_s = " ";
            group_by_s = "GROUP BY ";
            step = step_value;
            break;
          }

          i = z_n.to_int(z_n.substring_s(key_s,6),'-',0,1);

          if (z_n.length(key_s) > 6 && z_n.return_b)
          {
            // _GROUP1 resets the clause. For kinds I, M and O with the CUBE or ROLLUP control set
            // (CUBE checked first), it opens the parenthesis and stores ") " for _ORDER1 to close.
            if (1 == i)
            {
              cube_rollup_s = "";
              group_by_s = "GROUP BY ";
              if (z_n.equal_b(z_n.db_c,'I','M','O'))
                if (1 == CONTROL_IX[C_CUBE])
                {
                  group_by_s += "CUBE(";
                  cube_rollup_s = ") ";
                }
                else if (1 == CONTROL_IX[C_ROLLUP])
                {
                  group_by_s += "ROLLUP(";
                  cube_rollup_s = ") ";
                }
            }

            // Only columns with mark4 "G" contribute; others yield empty text and leave the
            // connector unused.
            if (z_n.count(data_a) <= i || !z_n.equal_b(((ii_data_l)( data_a[i])).mark4_s,"G"))
              {
                value_s = "";
                step = step_value;
                break;
              }

            value_s = group_by_s + select_s(((ii_data_l)( data_a[i])));
            group_by_s = ",";
            step = step_value;
            break;
          }
        }

        // _SQL_VALUE_<n> reads the nth (one-based) value of sql0_a; a number beyond the list
        // yields empty text.
        if (z_n.starts_with_b(key_s,"_SQL_VALUE_"))
        {
          i = z_n.to_int(z_n.substring_s(key_s,11),'-',0,1);

          if (z_n.length(key_s) > 11 && z_n.return_b)
          {
            if (1 > i)
            {
              z_n.err_s = "bad _SQL_VALUE_[" + i + "]";
              return false;
            }
          }
          else
          {
            return set_data_err_b(s2_si);
          }

          if (z_n.count(sql0_a) < i)
            value_s = "";
          else
          {
            i--;
            value_s = (string)( z_n.get_n(sql0_a,i));
          }

          // The formula treats sql0_a as rows of sql_column_cnt_ix[0] values each. With 3 columns,
          // _SQL_VALUE_5 has index 4, and 1 + 4 % 3 = 2, so the type comes from data_a[2]. With a
          // column count of 0 the index equals the count, and no type is set.
          i = 0 != sql_column_cnt_ix[0] ? 1 + i % sql_column_cnt_ix[0] : z_n.count(data_a);
          if (z_n.count(data_a) > i)
            type_c_ni.c = z_n.get_c(((ii_data_l)( data_a[i])).type1_s,0);

          step = step_value;
          break;
        }

        // Permission keywords with an explicit four-character permission at the end, told apart by
        // key length. The _M forms accept only lengths 8 and 13.
        if (z_n.starts_with_b(key_s,"_MP_") || z_n.starts_with_b(key_s,"_MX_") || z_n.starts_with_b(key_s,"_WP_") || z_n.starts_with_b(key_s,"_WX_"))
        {
          // Example "_MX_ABCD": the permission is "ABCD", and real/test and input/output come from
          // the current settings.
          if (8 == z_n.length(key_s))
          {
            value_s = _pmx_s(key_s,z_n.real_test_s,z_n.inp_out_s,z_n.substring_s(key_s,4,4));
            step = step_value;
            break;
          }

          // Example "_WX_TEST_ABCD": real/test is "TEST", and the permission is "ABCD".
          if (13 == z_n.length(key_s) && '_' == z_n.get_c(key_s,8))
          {
            value_s = _pmx_s(key_s,z_n.substring_s(key_s,4,4),z_n.inp_out_s,z_n.substring_s(key_s,9,4));
            step = step_value;
            break;
          }

          if ('M' == z_n.get_c(key_s,2))
          {
            return set_data_err_b(s2_si);
          }

          // Example "_WP_I_ABCD": the input/output part is "I", and the permission is "ABCD".
          if (10 == z_n.length(key_s) && '_' == z_n.get_c(key_s,5))
          {
            value_s = _pmx_s(key_s,z_n.real_test_s,z_n.substring_s(key_s,4,1),z_n.substring_s(key_s,6,4));
            step = step_value;
            break;
          }

          // Example "_WP_INP_ABCD": the input/output part is "INP".
          if (12 == z_n.length(key_s) && '_' == z_n.get_c(key_s,7))
          {
            value_s = _pmx_s(key_s,z_n.real_test_s,z_n.substring_s(key_s,4,3),z_n.substring_s(key_s,8,4));
            step = step_value;
            break;
          }

          // Example "_WP_REAL_O_ABCD": "REAL", "O" and "ABCD".
          if (15 == z_n.length(key_s) && '_' == z_n.get_c(key_s,8) && '_' == z_n.get_c(key_s,10))
          {
            value_s = _pmx_s(key_s,z_n.substring_s(key_s,4,4),z_n.substring_s(key_s,9,1),z_n.substring_s(key_s,11,4));
            step = step_value;
            break;
          }

          // Example "_WP_REAL_OUT_ABCD": "REAL", "OUT" and "ABCD".
          if (17 == z_n.length(key_s) && '_' == z_n.get_c(key_s,8) && '_' == z_n.get_c(key_s,12))
          {
            value_s = _pmx_s(key_s,z_n.substring_s(key_s,4,4),z_n.substring_s(key_s,9,3),z_n.substring_s(key_s,13,4));
            step = step_value;
            break;
          }

          return set_data_err_b(s2_si);
        }

        // Checked before _UNION because both share that prefix. Number 1 and the sentinels give
        // empty text, so UNION ALL appears only between the first query and later ones.
        if (z_n.starts_with_b(key_s,"_UNION_ALL"))
        {
          if (z_n.equal_b(key_s,"_UNION_ALL1","_UNION_ALL##","_UNION_ALL$$"))
            value_s = "";
          else
            value_s = "UNION ALL";

          step = step_value;
          break;
        }

        if (z_n.starts_with_b(key_s,"_UNION"))
        {
          if (z_n.equal_b(key_s,"_UNION1","_UNION##","_UNION$$"))
            value_s = "";
          else
            value_s = "UNION";

          step = step_value;
          break;
        }

        if (z_n.starts_with_b(key_s,"_FROM"))
        {
          if (z_n.equal_b(key_s,"_FROM##","_FROM$$"))
          {
            value_s = " ";
            step = step_value;
            break;
          }

          i = z_n.to_int(z_n.substring_s(key_s,5),'-',0,1);

          if (z_n.length(key_s) > 5 && z_n.return_b)
          {
            if (1 > i || z_n.count(join_a) < i)
            {
              z_n.err_s = "over (_FROM" + i + " > _FROM_COUNT(" + z_n.count(join_a) + "))";
              return false;
            }

            // The join's alias is stored in z_n.x_s, which the _X keyword also returns, before the
            // join text passes through edit_b. n runs from 1 to the count of join_a.
            z_n.x_s = z_mt_n.alias_s((string)( z_n.get_n(join_alias_my_a,i - 1)));
            value_s = (string)( z_n.get_n(join_a,i - 1));
            z_mt_n.edit_b(edit_ni,value_s);
            value_s = edit_ni.s;
            step = step_value;
            break;
          }
        }

        // where_and_s holds the connector, and _WHERE1 resets it. A non-empty where_s gives "
        // WHERE(...)" or " AND  (...)" and then sets AND; empty ones yield nothing and keep the
        // connector. n runs from 1 to the count of set_a minus 1.
        if (z_n.starts_with_b(key_s,"_WHERE"))
        {
          if (z_n.equal_b(key_s,"_WHERE##","_WHERE$$"))
          {
            value_s = " ";
            where_and_s = "WHERE";
            step = step_value;
            break;
          }

          i = z_n.to_int(z_n.substring_s(key_s,6),'-',0,1);

          if (z_n.length(key_s) > 6 && z_n.return_b)
          {
            if (1 > i || z_n.count(set_a) <= i)
            {
              z_n.err_s = "over (_WHERE" + i + " > _SET_COUNT(" + (z_n.count(set_a) - 1) + "))";
              return false;
            }

            if (1 == i)
            {
              where_and_s = "WHERE";
            }

            if (z_n.equal_b(z_n.trim_s(((ii_data_l)( set_a[i])).where_s),""))
            {
              value_s = "";
            }
            else
            {
              value_s = " " + where_and_s + (z_n.equal_b(where_and_s,"AND") ? "  " : "") + "(" + z_n.trim_s(((ii_data_l)( set_a[i])).where_s) + ")";
              where_and_s = "AND";
            }

            step = step_value;
            break;
          }
        }

        if (z_n.starts_with_b(key_s,"_LEFT"))
        {
          if (z_n.equal_b(key_s,"_LEFT##","_LEFT$$"))
          {
            value_s = " ";
            step = step_value;
            break;
          }

          i = z_n.to_int(z_n.substring_s(key_s,5),'-',0,1);

          if (z_n.length(key_s) > 5 && z_n.return_b)
          {
            if (1 > i || z_n.count(data_a) <= i)
            {
              z_n.err_s = "over (_LEFT" + i + " > _DATA_COUNT(" + (z_n.count(data_a) - 1) + "))";
              return false;
            }

            ii_zz_l alias1_ni = new ii_zz_l();
            ii_zz_l alias2_ni = new ii_zz_l();
            ii_zz_l alias3_ni = new ii_zz_l();
            ii_zz_l alias4_ni = new ii_zz_l();

            z_n.x_s = z_mt_n.alias_s(alias1_ni,alias2_ni,alias3_ni,alias4_ni,((ii_data_l)( data_a[i])));
            // A join is built only when alias_s reports its fourth flag nonzero and the other
            // three zero.
            if (alias3_ni.i != 0 || alias4_ni.i == 0 || alias2_ni.i != 0 || 0 != alias1_ni.i)
            {
              value_s = "";
              step = step_value;
              break;
            }

            // It is also built only for dictionary checks starting with SECTION2 or LISTBOX2.
            if (!z_n.starts_with_b(((ii_data_l)( data_a[i])).dictionary_check_s,"SECTION2") && !z_n.starts_with_b(((ii_data_l)( data_a[i])).dictionary_check_s,"LISTBOX2"))
            {
              value_s = "";
              step = step_value;
              break;
            }

            // The text uses the ?_X? placeholder, and z_n.x_s holds the alias just assigned,
            // before edit_b processes it.
            value_s = "LEFT OUTER JOIN " + ((ii_data_l)( data_a[i])).dictionary_table_s + " ?_X?" + z_n.new_line_s() + " ON  " + z_mt_n.set_alias_s(z_n.trim_s(((ii_data_l)( data_a[i])).name_s)) + "." + z_n.dot_string_s(((ii_data_l)( data_a[i])).name_s) + "=?_X?." + ((ii_data_l)( data_a[i])).dictionary_left_s;
            z_mt_n.edit_b(edit_ni,value_s);
            value_s = edit_ni.s;
            step = step_value;
            break;
          }
        }

        // "_<n>" gives the aliased name of data_a[n], for n from 1 to count-1. A non-numeric tail
        // falls out to the generic lookup.
        i = z_n.to_int(z_n.substring_s(key_s,1),'-',0,1);

        if (z_n.length(key_s) > 1 && z_n.return_b)
        {
          if (1 > i || z_n.count(data_a) <= i)
          {
            z_n.err_s = "bad (data count[" + i + "])";
            return false;
          }

          value_s = z_mt_n.set_alias_column_name_s(((ii_data_l)( data_a[i])).name_s);
          step = step_value;
          break;
        }
      }

      // i is reset because it serves as the find_name start index. Keys shorter than 2 characters
      // skip prefix handling and go straight to the list search.
      i = 0;
      if (z_n.length(key_s) < 2)
      {
        step = step_lookup;
        break;
      }

      int link_sw = 0;
      // Link names: "^ABC" becomes "@ZZZZZZ_LINK_ABC_" + the first character of real_test_s + "_"
      // + job_permission_s. "^ABC_XYZ" becomes "@ZZZZZZ_LINK_ABC_" + that character + "_XYZ",
      // which needs the underscore at index 2 or later and not last. The '@' branch then resolves
      // it.
      if (z_n.starts_with_b(key_s,"^"))
      {
        link_sw = 1;

        int underscore_pos = z_n.index(key_s,'_');
        if (2 > underscore_pos || underscore_pos + 1 == z_n.length(key_s))
        {
          key_s = "" + "@ZZZZZZ_LINK_" + z_n.substring_s(key_s,1) + "_" + z_n.substring_s(z_n.real_test_s,0,1) + '_' + job_permission_s;
        }
        else
        {
          key_s = "" + "@ZZZZZZ_LINK_" + z_n.substring_s(key_s,1,underscore_pos - 1) + "_" + z_n.substring_s(z_n.real_test_s,0,1) + '_' + z_n.substring_s(key_s,underscore_pos + 1);
        }
      }

      // '@' names are searched in z_n.fix_a and are rejected when program_c is F. find_name_b
      // takes its start index in find_name_i and returns its item in find_name_data_n.
      if (z_n.starts_with_b(key_s,"@"))
      {
        if ('F' == z_mt_n.program_c)
        {
          z_n.err_s = "bad (data name file-job @..) (" + s2_si + ")";
          return false;
        }

        find_name_i = i;
        bool l_find_name2_b = find_name_b(z_n.substring_s(key_s,1),z_n.fix_a);
        i = find_name_i;
        data_n = find_name_data_n;

        if (l_find_name2_b)
        {
          // A link lookup returns "I_" + system + "_" + the item's value instead of the value
          // itself.
          if (1 == link_sw)
          {
            value_s = "I_" + z_n.system_s + "_" + data_n.data_s;
            step = step_value;
            break;
          }

          step = step_data;
          break;
        }

        // A nonzero C_ERROR control turns a missing @-name into empty text instead of an error.
        if (!(0 == CONTROL_IX[C_ERROR]))
        {
          value_s = "";
          step = step_value;
          break;
        }

        return set_data_err_b(s2_si);
      }

      if (z_n.starts_with_b(key_s,"&"))
      {
        find_name_i = i;
        // "&." is expanded with the table alias, so "&.COL" is searched in table_a as "&" + alias
        // + ".COL"; the '&' stays in the searched name.
        bool l_find_name3_b = find_name_b(z_n.starts_with_b(key_s,"&.") ? "&" + table_alias_s + z_n.substring_s(key_s,1) : key_s,table_a);
        i = find_name_i;
        data_n = find_name_data_n;

        if (l_find_name3_b)
        {
          step = step_data;
          break;
        }

        return set_data_err_b(s2_si);
      }

      if (z_n.starts_with_b(key_s,"$"))
      {
        if ('T' == z_mt_n.program_c)
        {
          z_n.err_s = "bad (data name time-job $..) (" + s2_si + ")";
          return false;
        }

        // '$' names read old values through set_old_data_data_b. Value and type are copied from
        // its output fields before the result is tested. Not allowed when program_c is T.
        bool l_set_old_data_data2_b = set_old_data_data_b(z_n.substring_s(key_s,1));
        value_s = set_data_data_s;
        type_c_ni.c = set_data_type_c;

        if (l_set_old_data_data2_b)
        {
          step = step_value;
          break;
        }

        // If no old value is found, $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_n read from an
        // earlier program in program_list_n, defaulting to "0" and "".
        if (z_n.equal_b(key_s,"$_SQL_COUNT","$_SQL_COLUMN") || z_n.starts_with_b(key_s,"$_SQL_VALUE_"))
        {
          if (z_n.equal_b(key_s,"$_SQL_COUNT","$_SQL_COLUMN"))
          {
            value_s = "0";
            step = step_number;
          }
          else
          {
            value_s = "";
            step = step_value;
          }

          // Walks the program list backward from the second-to-last entry, skipping programs whose
          // program_s is "NOT". The first other entry answers, and with none the defaults remain.
          for (int program_i = z_n.count(z_mt_n.program_list_n.a) - 2; 0 <= program_i; program_i--)
          {
            if (z_n.equal_b(((ii_program_l)( z_n.get_n(z_mt_n.program_list_n.a,program_i))).program_s,"NOT"))
            {
              continue;
            }

            if (z_n.starts_with_b(key_s,"$_SQL_VALUE_"))
            {
              i = z_n.to_int(z_n.substring_s(key_s,12),'-',0,1);

              if (z_n.length(key_s) > 12 && z_n.return_b)
              {
                if (1 > i)
                {
                  return set_data_err_b(s2_si);
                }
              }
              else
              {
                return set_data_err_b(s2_si);
              }

              if (z_n.count(((ii_program_l)( z_n.get_n(z_mt_n.program_list_n.a,program_i))).sql0_a) < i)
                value_s = "";
              else
              {
                i--;
                value_s = (string)( z_n.get_n(((ii_program_l)( z_n.get_n(z_mt_n.program_list_n.a,program_i))).sql0_a,i));
              }

              // The same type-column formula as _SQL_VALUE_, applied to that program's fields.
              i = 0 != ((ii_program_l)( z_n.get_n(z_mt_n.program_list_n.a,program_i))).sql_column_cnt_ix[0] ? 1 + i % ((ii_program_l)( z_n.get_n(z_mt_n.program_list_n.a,program_i))).sql_column_cnt_ix[0] : z_n.count(((ii_program_l)( z_n.get_n(z_mt_n.program_list_n.a,program_i))).data_a);

              if (z_n.count(((ii_program_l)( z_n.get_n(z_mt_n.program_list_n.a,program_i))).data_a) > i)
                type_c_ni.c = z_n.get_c(((ii_data_l)( ((ii_program_l)( z_n.get_n(z_mt_n.program_list_n.a,program_i))).data_a[i])).type1_s,0);

              break;
            }
            else if (z_n.equal_b(key_s,"$_SQL_COUNT"))
            {
              value_s = "" + ((ii_program_l)( z_n.get_n(z_mt_n.program_list_n.a,program_i))).sql_record_cnt_ix[0];
              step = step_number;
              break;
            }
            else if (z_n.equal_b(key_s,"$_SQL_COLUMN"))
            {
              value_s = "" + ((ii_program_l)( z_n.get_n(z_mt_n.program_list_n.a,program_i))).sql_column_cnt_ix[0];
              step = step_number;
              break;
            }
          }

          break;
        }

        return set_data_err_b(s2_si);
      }

      // '#' names are searched in z_n.common_a. For program_c T they are allowed only with sw_cgi
      // set, and a miss is an error only when sw_ii is 1.
      if (z_n.starts_with_b(key_s,"#"))
      {
        if ('T' == z_mt_n.program_c && 0 == z_n.sw_cgi)
        {
          z_n.err_s = "bad (data name time-job #..) (" + s2_si + ")";
          return false;
        }

        find_name_i = i;
        bool l_find_name4_b = find_name_b(z_n.substring_s(key_s,1),z_n.common_a);
        i = find_name_i;
        data_n = find_name_data_n;

        if (l_find_name4_b)
        {
          step = step_data;
          break;
        }

        if (1 == sw_ii)
        {
          z_n.err_s = "not found (data name) (#" + s2_si + ")";
          return false;
        }

        value_s = "";
        step = step_value;
        break;
      }

      // '!' names never look anything up: they give empty text unless program_c is T or now_kind_s
      // starts with STOP.
      if (z_n.starts_with_b(key_s,"!"))
      {
        if ('T' == z_mt_n.program_c)
        {
          z_n.err_s = "bad (data name time-job !..) (" + s2_si + ")";
          return false;
        }

        if (z_n.starts_with_b(now_kind_s,"STOP"))
        {
          z_n.err_s = "bad (data name STOP.. !..) (" + s2_si + ")";
          return false;
        }
        value_s = "";
        step = step_value;
        break;
      }

      break;
    }

    // step 2 or below means no keyword or prefix resolved the key. data_a, set_a and work_a are
    // searched in that order, and the first match wins.
    if (step_lookup >= step)
    {
      if (set_data_data_b(key_s,data_a))
        step = step_set;
      else if (set_data_data_b(key_s,set_a))
        step = step_set;
      else if (set_data_data_b(key_s,work_a))
        step = step_set;
      else
      {
        return set_data_err_b(s2_si);
      }
    }

    if (step_set >= step)
    {
      // set_data_data_b leaves its match in set_data_data_n, set_data_data_s and set_data_type_c.
      data_n = set_data_data_n;
      value_s = set_data_data_s;
      type_c_ni.c = set_data_type_c;
      step = step_output;
    }

    if (step_data >= step)
    {
      // Items found by prefix lookup supply their own data_s and the first character of type1_s,
      // with ' ' when type1_s is empty.
      value_s = data_n.data_s;
      type_c_ni.c = 1 > z_n.length(data_n.type1_s) ? ' ' : z_n.get_c(data_n.type1_s,0);
      step = step_output;
    }

    // step_number also falls into the next block, so numeric keyword results lose data_n as well.
    if (step_number >= step)
    {
      type_c_ni.c = '+';
    }

    if (step_value >= step)
    {
      // Keyword and literal results have no backing data item. Clearing data_n makes the
      // item-property suffixes fail below.
      data_n = null;
    }

    if (step_output >= step)
    {
      if (-1 == pos_ni.i)
      {
        s_ni.s = value_s;
      }
      else
      {
        // The slice is applied before the suffix, so a suffix such as @LENGTH sees the sliced
        // text.
        s_ni.s = z_n.set_unicode_s(value_s,pos_ni.i,len_ni.i,unicode_sw);
      }

      if (!z_n.equal_b(suffix_s,""))
      {
        if (z_n.equal_b(suffix_s,"@COUNT"))
        {
          // Counting suffixes set type '+', and text-transform suffixes reset the type to ' '.
          s_ni.s = z_n.to_string_s(z_n.unicode_length(s_ni.s));
          type_c_ni.c = '+';
        }
        else if (z_n.equal_b(suffix_s,"@FORM_LENGTH"))
        {
          s_ni.s = z_n.to_string_s(z_n.form_length(s_ni.s));
          type_c_ni.c = '+';
        }
        else if (z_n.equal_b(suffix_s,"@LENGTH"))
        {
          s_ni.s = z_n.to_string_s(z_n.length(s_ni.s));
          type_c_ni.c = '+';
        }
        else if (z_n.equal_b(suffix_s,"@LOWER"))
        {
          s_ni.s = z_n.lower_s(s_ni.s);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@UPPER"))
        {
          s_ni.s = z_n.upper_s(s_ni.s);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@ARG"))
        {
          s_ni.s = z_n.arg_set_s(s_ni.s);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@CODE"))
        {
          // @CODE of empty text is "1"; otherwise it is the kind code of the first character.
          s_ni.s = z_n.equal_b(s_ni.s,"") ? "1" : "" + z_n.kind_code(z_n.get_c(s_ni.s,0));
          type_c_ni.c = '+';
        }
        else if (z_n.equal_b(suffix_s,"@CODE39"))
        {
          s_ni.s = z_n.code39_s(s_ni.s);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@DATE_GOOD"))
        {
          s_ni.s = z_n.date_good_s(s_ni.s,0);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@DATETIME"))
        {
          s_ni.s = z_n.date_time_edit_s(s_ni.s,2);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@DATETIME_GOOD"))
        {
          s_ni.s = z_n.date_time_good_s(s_ni.s);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@DIGIT11"))
        {
          s_ni.s = z_n.digit11_s(s_ni.s);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@EDIT_ERROR"))
        {
          z_mt_n.edit_b(s_ni,s_ni.s);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@FULL_SIZE"))
        {
          s_ni.s = z_n.full_size_s(s_ni.s);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@JAN"))
        {
          s_ni.s = z_n.jan_s(s_ni.s);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@NEXT"))
        {
          s_ni.s = z_n.next_s(s_ni.s);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@SPACE"))
        {
          string before_space_s = s_ni.s;
          s_ni.s = "";

          // @SPACE turns characters below space into spaces and leaves the type unchanged.
          for (i = 0; i < z_n.length(before_space_s); i++)
            s_ni.s = s_ni.s + (' ' > z_n.get_c(before_space_s,i) ? ' ' : z_n.get_c(before_space_s,i));
        }
        else if (z_n.equal_b(suffix_s,"@SPACE_ERASE"))
        {
          s_ni.s = z_n.replace_s(s_ni.s," ","");
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@TRIM"))
        {
          s_ni.s = z_n.trim_s(s_ni.s);
          type_c_ni.c = ' ';
        }
        else if (null == data_n)
        {
          // The suffixes after this point read properties of the data item, so keyword and literal
          // values reject them as errors.
          return set_data_err2_b(suffix_s);
        }
        else if (z_n.equal_b(suffix_s,"@LENGTH0"))
        {
          s_ni.s = z_n.to_string_s(data_n.length0);
          type_c_ni.c = '+';
        }
        else if (z_n.equal_b(suffix_s,"@LENGTH1"))
        {
          s_ni.s = z_n.to_string_s(data_n.length1);
          type_c_ni.c = '+';
        }
        else if (z_n.equal_b(suffix_s,"@LENGTH2"))
        {
          s_ni.s = z_n.to_string_s(data_n.length2);
          type_c_ni.c = '+';
        }
        else if (z_n.equal_b(suffix_s,"@MARK1"))
        {
          s_ni.s = z_n.to_string_s(data_n.mark1_c);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@MARK2"))
        {
          s_ni.s = z_n.to_string_s(data_n.mark2_c);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@MARK3"))
        {
          s_ni.s = data_n.mark3_s;
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@MARK4"))
        {
          s_ni.s = data_n.mark4_s;
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@OLD"))
        {
          // @OLD gives the saved value with the item's type, the same as a normal lookup would.
          s_ni.s = data_n.data_save_s;
          type_c_ni.c = 1 > z_n.length(data_n.type1_s) ? ' ' : z_n.get_c(data_n.type1_s,0);
        }
        else if (z_n.equal_b(suffix_s,"@SELECT"))
        {
          s_ni.s = data_n.select_s;
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@TITLE"))
        {
          s_ni.s = data_n.title_s;
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@TYPE1"))
        {
          s_ni.s = data_n.type1_s;
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@TYPE2"))
        {
          s_ni.s = z_n.to_string_s(data_n.type2_c);
          type_c_ni.c = ' ';
        }
        else if (z_n.equal_b(suffix_s,"@WHERE"))
        {
          s_ni.s = data_n.where_s;
          type_c_ni.c = ' ';
        }
        else
        {
          // An unrecognised suffix is reported through set_data_err2_b.
          return set_data_err2_b(suffix_s);
        }
      }
    }

    if (0 == like_sw)
    {
      return true;
    }

    s_ni.s = name_s + like_s + (z_n.equal_b(quote_s,"'") ? z_mt_n.db_n.n_s : "") + quote_s + like_left_s + (z_n.equal_b(quote_s,"") && z_n.equal_b(s_ni.s,"") ? "0" : "") + s_ni.s + like_right_s + quote_s;
    return true;
  }
}
