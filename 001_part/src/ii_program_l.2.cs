public partial class ii_program_l {
    /// <summary>
    /// Resolves one data reference (s1_si followed by s2_si) into its text in s_ni.s and a
    /// one-character type mark in type_c_ni.c, returning false on failure with z_n.err_s set or
    /// with whatever set_data_err_b or set_data_err2_b yields. The later blocks are gated by a
    /// stage ladder: each block runs only while stage is at or below its constant, and most
    /// resolving branches jump ahead by assigning a higher stage. sw_ii is read only for '#' names,
    /// where 1 makes a missing name an error instead of an empty value.
    /// </summary>
    private bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii) {
      // The two parts are parsed as one text, but error paths report only s2_si.
      string whole_s=s1_si+s2_si;
      // Both outputs are cleared first, so every early return leaves an empty string and a blank
      // type unless a later step sets them.
      s_ni.s="";
      type_c_ni.c=' ';
      ii_data_l data_n=new ii_data_l();
      ii_zz_l from_ni=new ii_zz_l();
      ii_zz_l to_ni=new ii_zz_l();
      // A from value of -1 means no bracket range was given; the final step at the end of the
      // method tests for exactly -1 to decide whether set_unicode_s is applied.
      from_ni.i=-1;
      to_ni.i=-1;
      // fill_i stays 1 unless the range is written with a doubled separator, as in NAME[3;;5],
      // which clears it to 0 before the value is passed to set_unicode_s.
      int fill_i=1;
      string value_s="";
      string suffix_s="";
      string key_s;
      ii_zz_l pos_ni=new ii_zz_l();
      ii_zz_l word_ni=new ii_zz_l();
      ii_zz_l delim_ni=new ii_zz_l();
      data_n=new ii_data_l();
      // dot_i drives how the column part of an '&' condition is written: -5 means alias the full
      // column name, 0 means cut at the last dot, and -9 means drop the column entirely.
      int dot_i=-5;
      string value_mark_s="";
      string like_kind_s="";
      string op_s="";
      string op2_s="";
      // An empty reference is a valid request and yields an empty string with the blank type.
      if (z_n.equal_b(whole_s,"")) {
        s_ni.s="";
        return true;
      }
      // A reference wrapped in single quotes is a literal; the quotes are stripped and doubled
      // quotes are undone, so 'ab''c' (7 characters) becomes ab'c. A lone quote character is not
      // treated this way because the length must exceed 1.
      if (1 < z_n.length(whole_s) && '\''==z_n.get_c(whole_s,0) && '\''==z_n.get_c(whole_s,z_n.length(whole_s)-1)) {
        s_ni.s=z_n.replace_s(z_n.substring_s(whole_s,1,z_n.length(whole_s)-2),"''","'");
        return true;
      }
      // key_s is the upper-cased, trimmed name used by every later lookup, so names and function
      // keys are matched case-insensitively and function arguments arrive upper-cased.
      key_s=z_n.trim_s(z_n.upper_s(whole_s));
      // The stage values are ordered: range 1, lookup 2, set_data 3, found 4, number 5, value 6,
      // done 7, literal 8. Because each later block tests constant>=stage, a stage falls through
      // every block at or after its own level, and 8 skips them all.
      int st_range=1;
      int st_lookup=2;
      int st_set_data=3;
      int st_found=4;
      int st_number=5;
      int st_value=6;
      int st_done=7;
      int st_literal=8;
      int stage=0;
      // A '[' after at least one character starts a range suffix; a '[' at position 0 is ignored
      // here because the test needs an index above zero.
      pos_ni.i=z_n.index(whole_s,'[');
      // For NAME[3;5] the key becomes NAME, the word before ';' gives the from value 3 and the
      // word before ']' gives the to value 5.
      if (0<pos_ni.i) {
        // The while(true) runs once and exists only so break can leave the range parsing early.
        while (true) {
          key_s=z_n.upper_s(z_n.trim_s(z_n.substring_s(whole_s,0,pos_ni.i)));
          pos_ni.i++;
          // Text before '[' that trims to empty, such as "  [x]", drops the range idea: the whole
          // text becomes the key again and no range is kept.
          if (z_n.equal_b(key_s,"")) {
            key_s=z_n.trim_s(z_n.upper_s(whole_s));
            pos_ni.i=0;
            break;
          }
          // word_b is given the stop set ";]" and reports the character it stopped on in delim_ni,
          // which decides whether a second bound follows.
          if (!z_n.word_b(word_ni,pos_ni,delim_ni,whole_s,";]",1)) {
            return false;
          }
          // After a ';', characters below space are skipped, and a second ';' immediately after
          // sets fill_i to 0.
          if (';'==delim_ni.c) {
            while (z_n.length(whole_s)>pos_ni.i && ' '>z_n.get_c(whole_s,pos_ni.i)) {
              pos_ni.i++;
            }
            if (z_n.length(whole_s)>pos_ni.i && ';'==z_n.get_c(whole_s,pos_ni.i)) {
              fill_i=0;
              pos_ni.i++;
            }
          }
          // Both bounds go through compute_b, so they may be expressions rather than plain
          // numbers; a failed evaluation aborts the whole lookup.
          if (!compute_b(from_ni,word_ni.s)) {
            return false;
          }
          // A start of 0 is refused with a "bad (position)" message. -1 stays reserved as the
          // no-range marker.
          if (0==from_ni.i) {
            z_n.err_s="bad (position) ("+word_ni.s+") ";
            return false;
          }
          // The to bound is read only when the first word ended at ';'. With NAME[3] to_ni.i keeps
          // -1.
          if (';'==delim_ni.c) {
            if (!z_n.word_b(word_ni,pos_ni,delim_ni,whole_s,"]",1)) {
              return false;
            }
            if (!compute_b(to_ni,word_ni.s)) {
              return false;
            }
          }
          // Marking the range stage skips the literal checks below and enters the name loop with a
          // range already recorded.
          stage=st_range;
          break;
        }
      }
      // With no range, the raw text is first tried as a decimal, then a double, then a short 0X
      // hex code. Any match ends resolution with the text returned as is.
      if (0==stage) {
        int hex_i=0;
        while (true) {
          // Success of the conversion is read from z_n.return_b, not from the returned value, so
          // the call must come right before the test.
          z_n.to_decimal_d(whole_s,'-',z_n.decimal_d(0),0);
          if (z_n.return_b) {
            s_ni.s=whole_s;
            type_c_ni.c='-';
            stage=st_literal;
            break;
          }
          // Numbers that fail as decimals but parse as doubles, for example ones with exponents,
          // still count as numeric literals with type '-'.
          z_n.to_double_o(whole_s,0.0,0);
          if (z_n.return_b) {
            s_ni.s=whole_s;
            type_c_ni.c='-';
            stage=st_literal;
            break;
          }
          // Only "0X" plus one to four further characters qualifies, since the total length is
          // limited to 3..6.
          value_s=z_n.upper_s(whole_s);
          // The loop consumes hex digits from index 2 and stops at the first non-hex character;
          // "0x41" gives 4*16+1 = 65, and the result is the single character with that code.
          if (z_n.starts_with_b(value_s,"0X") && 3<=z_n.length(value_s) && 6>=z_n.length(value_s)) {
            i=2;
            while (z_n.length(value_s)>i) {
              if (-1==z_n.hex(z_n.get_c(value_s,i))) {
                break;
              }
              hex_i=hex_i*16+z_n.hex(z_n.get_c(value_s,i));
              i++;
            }
            // A prefix with no valid digits, such as "0XZZ", leaves hex_i at 0 and still returns
            // one character. The type mark stays blank because it is not set on this path.
            s_ni.s=z_n.to_string_s((char)hex_i);
            stage=st_literal;
            break;
          }
          // Not a literal: stage stays 0, so the name loop below runs.
          break;
        }
      }
      // This loop also runs a single pass; every resolving branch ends it with break, so the order
      // of the checks inside decides which meaning a key gets.
      while (st_range>=stage) {
        // An '@' suffix is split off only when it appears after the first character and the key is
        // longer than 2. "#NAME@LENGTH" gives key "#NAME" and suffix "@LENGTH", which is applied
        // to the final text near the end of the method.
        if (2<z_n.length(key_s)) {
          i=z_n.index(key_s,'@',1);
          if (-1!=i) {
            suffix_s=z_n.upper_s(z_n.substring_s(key_s,i));
            key_s=z_n.upper_s(z_n.substring_s(key_s,0,i));
          }
        }
        // Keys starting with '_' are system names. The switch maps exact names, the ")"-ending
        // checks handle function forms, and the prefix checks after them handle numbered forms. A
        // '_' key that none of them claims drops through to the ordinary data lookup.
        if (z_n.starts_with_b(key_s,"_")) {
          switch (key_s) {
            case "_":
              value_s=" ";
              stage=st_value;
              break;
            case "_A":
              value_s="@";
              stage=st_value;
              break;
            case "_AND_SPACE":
              // Produces " AND(...)" around and_space_s, or nothing when that field is empty, so
              // it can be appended to a WHERE clause unconditionally.
              value_s=!z_n.equal_b(and_space_s,"")?" AND("+and_space_s+")":"";
              stage=st_value;
              break;
            case "_ARG":
              value_s=arg_s;
              stage=st_value;
              break;
            case "_C":
              value_s=z_mt_n.db_n.c_s;
              stage=st_value;
              break;
            case "_CGI_INFO":
              value_s=z_n.cgi_info_s;
              stage=st_value;
              break;
            case "_CGI_INFO_BEGIN":
              value_s=z_n.cgi_info_begin_s;
              stage=st_value;
              break;
            case "_CGI_INFO_JOB":
              value_s=z_n.cgi_info_job_s;
              stage=st_value;
              break;
            case "_CGI_INFO_END":
              value_s=z_n.cgi_info_end_s;
              stage=st_value;
              break;
            case "_CHECK_TYPE":
            case "_CHECK1_TYPE":
              value_s=z_mt_n.db_n.CHECK_TYPE_S;
              stage=st_value;
              break;
            case "_CHECK2_TYPE1":
              // Joins five CHECK2_TYPE1 strings with commas in a fixed order. The INT variant is
              // not part of this list.
              value_s=z_n.CHECK2_TYPE1_CHAR_S+","+z_n.CHECK2_TYPE1_NCHAR_S+","+z_n.CHECK2_TYPE1_DECIMAL_S+","+z_n.CHECK2_TYPE1_DATETIME_S+","+z_n.CHECK2_TYPE1_FLOAT_S;
              stage=st_value;
              break;
            case "_CHECK2_TYPE1_CHAR":
              value_s=z_n.CHECK2_TYPE1_CHAR_S;
              stage=st_value;
              break;
            case "_CHECK2_TYPE1_NCHAR":
              value_s=z_n.CHECK2_TYPE1_NCHAR_S;
              stage=st_value;
              break;
            case "_CHECK2_TYPE1_DECIMAL":
              value_s=z_n.CHECK2_TYPE1_DECIMAL_S;
              stage=st_value;
              break;
            case "_CHECK2_TYPE1_FLOAT":
              value_s=z_n.CHECK2_TYPE1_FLOAT_S;
              stage=st_value;
              break;
            case "_CHECK2_TYPE1_DATETIME":
              value_s=z_n.CHECK2_TYPE1_DATETIME_S;
              stage=st_value;
              break;
            case "_CHECK2_TYPE1_INT":
              value_s=z_n.CHECK2_TYPE1_INT_S;
              stage=st_value;
              break;
            case "_CHECK2_TYPE2_CHAR":
              value_s=z_n.CHECK2_TYPE2_CHAR_S;
              stage=st_value;
              break;
            case "_CHECK2_TYPE2_NCHAR":
              value_s=z_n.CHECK2_TYPE2_NCHAR_S;
              stage=st_value;
              break;
            case "_CHECK2_TYPE2_DECIMAL":
              value_s=z_n.CHECK2_TYPE2_DECIMAL_S;
              stage=st_value;
              break;
            case "_C(":
            case "_CL":
              value_s=z_mt_n.db_n.cl_s;
              stage=st_value;
              break;
            case "_CODE":
              value_s=code_s;
              stage=st_value;
              break;
            case "_CODE39":
              value_s=code39_s;
              stage=st_value;
              break;
            case "_COMPUTER":
              // Same machine name as _COMPUTER_NAME, but with '-' replaced by '_' so it can be
              // embedded in identifiers.
              value_s=z_n.replace_s(z_n.upper_s(z_n.machine_name_s()),'-','_');
              stage=st_value;
              break;
            case "_COMPUTER_NAME":
              value_s=z_n.upper_s(z_n.machine_name_s());
              stage=st_value;
              break;
            case "_COUNTER":
              // Reads the first entry of z_n.common_a, taking its text and the first character of
              // its type1_s as the type mark.
              value_s=((ii_data_l)z_n.get_n(z_n.common_a,0)).data_s;
              type_c_ni.c=z_n.get_c(((ii_data_l)z_n.get_n(z_n.common_a,0)).type1_s,0);
              stage=st_value;
              break;
            case "_C)":
            case "_CR":
              value_s=z_mt_n.db_n.cr_s;
              stage=st_value;
              break;
            case "_CURSOR_BEGIN":
              value_s=z_mt_n.db_n.cursor_begin9_s;
              stage=st_value;
              break;
            case "_CURSOR_CURSOR":
              value_s=z_mt_n.db_n.cursor_cursor_s;
              stage=st_value;
              break;
            case "_CURSOR_END":
              value_s=z_mt_n.db_n.cursor_end0_s;
              stage=st_value;
              break;
            case "_CURSOR_FETCH":
              value_s=z_mt_n.db_n.cursor_fetch_s;
              stage=st_value;
              break;
            case "_CURSOR_LOOP":
              value_s=z_mt_n.db_n.cursor_loop_s;
              stage=st_value;
              break;
            case "_CURSOR_START":
              value_s=z_mt_n.db_n.cursor_start_s;
              stage=st_value;
              break;
            case "_CURSOR_STOP":
              value_s=z_mt_n.db_n.cursor_stop_s;
              stage=st_value;
              break;
            case "_DATE":
              value_s=date_s;
              stage=st_value;
              break;
            case "_DATE_GOOD":
              value_s=date_good_s;
              stage=st_value;
              break;
            case "_DATETIME":
              value_s=date_time_s;
              stage=st_value;
              break;
            case "_DATETIME_GOOD":
              value_s=date_time_good_s;
              stage=st_value;
              break;
            case "_DIGIT11":
              value_s=digit11_s;
              stage=st_value;
              break;
            case "_DB":
              value_s=""+z_n.db_c;
              stage=st_value;
              break;
            case "_DB_ERROR":
              value_s=z_n.db_error_s;
              stage=st_value;
              break;
            case "_DB_HEADER":
              // For db_c 'I' with system AB and real_test REAL this builds "I_AB_R"; other non-'D'
              // databases use user_sep_s instead of '_', and 'D' keeps only the first real_test
              // character.
              value_s=('D'!=z_n.db_c?"I"+('I'!=z_n.db_c?z_mt_n.db_n.user_sep_s:"_")+z_n.system_s+('I'!=z_n.db_c?z_mt_n.db_n.user_sep_s:"_"):"")+z_n.substring_s(z_n.real_test_s,0,1);
              // For 'P' the whole header is lower-cased.
              if ('P'==z_n.db_c) {
                value_s=z_n.lower_s(value_s);
              }
              stage=st_value;
              break;
            case "_DB_I_ERROR":
              value_s=z_n.db_i_error_s;
              stage=st_value;
              break;
            case "_DB_SOFT":
              value_s=z_n.db_soft_s;
              stage=st_value;
              break;
            case "_DRIVES":
              value_s=z_n.drives_s();
              stage=st_value;
              break;
            case "_E":
              value_s=z_mt_n.db_n.e_s;
              stage=st_value;
              break;
            case "_EC":
              value_s=z_mt_n.db_n.ec_s;
              stage=st_value;
              break;
            case "_EDIT":
              value_s=edit_s;
              stage=st_value;
              break;
            case "_EDIT_ERROR":
              value_s=edit_error_s;
              stage=st_value;
              break;
            case "_ENVIRONMENT":
              value_s=environment_s;
              stage=st_value;
              break;
            case "_ERROR":
              value_s=z_n.err_s;
              stage=st_value;
              break;
            case "_EXE_NAME":
              value_s=z_n.exe_name_s;
              stage=st_value;
              break;
            case "_EXE_OPTION":
              value_s=z_n.exe_option_s;
              stage=st_value;
              break;
            case "_EXE_PARAM":
              value_s=z_n.exe_param_s;
              stage=st_value;
              break;
            case "_EXE_PATH":
              value_s=z_n.exe_path_s;
              stage=st_value;
              break;
            // The _FIND_* counters and the _FOR/_FROM fragments end at the number stage, so the
            // caller receives type '+'.
            case "_FIND_CHAR":
              value_s=find_char_s;
              stage=st_number;
              break;
            case "_FIND_CHAR_NOT":
              value_s=find_char_not_s;
              stage=st_number;
              break;
            case "_FIND_CHAR_LAST":
              value_s=find_char_last_s;
              stage=st_number;
              break;
            case "_FIND_CHAR_LAST_NOT":
              value_s=find_char_last_not_s;
              stage=st_number;
              break;
            case "_FIND_COUNT":
              value_s=find_count_s;
              stage=st_number;
              break;
            case "_FIND_REPEAT":
              value_s=find_repeat_s;
              stage=st_number;
              break;
            case "_FIND_STRING":
              value_s=find_string_s;
              stage=st_number;
              break;
            case "_FIND_STRING_NOT":
              value_s=find_string_not_s;
              stage=st_number;
              break;
            case "_FIND_STRING_LAST":
              value_s=find_string_last_s;
              stage=st_number;
              break;
            case "_FIND_STRING_LAST_NOT":
              value_s=find_string_last_not_s;
              stage=st_number;
              break;
            case "_FOR":
              value_s=z_mt_n.db_n.for_s;
              stage=st_number;
              break;
            case "_FROM":
              value_s=z_mt_n.db_n.from_s;
              stage=st_number;
              break;
            case "_PART":
              value_s=z_n.part_s;
              stage=st_value;
              break;
            case "_SETUP":
              value_s=z_n.setup_s;
              stage=st_value;
              break;
            case "_SPACE":
              value_s=space_s;
              stage=st_value;
              break;
            case "_SPACE_ERASE":
              value_s=space_erase_s;
              stage=st_value;
              break;
            case "_SQL":
              value_s=z_n.sql_s;
              stage=st_value;
              break;
            case "_SQL_FILE":
              value_s=z_n.job_s+z_n.hh_s+z_n.mm_s;
              stage=st_value;
              break;
            case "_SQL_FILE_COUNT":
              // Numeric counters are turned into text here. Their stage gives type '+', and data_n
              // is cleared, so item-specific suffixes cannot be used on them.
              value_s=""+file_record_cnt;
              stage=st_number;
              break;
            case "_SQL_FILE_COLUMN":
              value_s=""+file_column_cnt;
              stage=st_number;
              break;
            case "_SQL_OLD":
              value_s=z_n.sql_old_s;
              stage=st_value;
              break;
            case "_FRAMEWORK":
              value_s=""+z_n.FRAMEWORK_C;
              stage=st_value;
              break;
            case "_FROM_WORK":
              value_s="";
              stage=st_number;
              break;
            case "_FROM_COUNT":
              // Returns how many join entries exist; this is the upper bound that _FROMn checks.
              value_s=""+z_n.count(join_a);
              stage=st_number;
              break;
            case "_FROM_DUAL":
              // Every '*' in from_dual_s is replaced by the system name followed by the first
              // real_test character.
              value_s=z_n.replace_s(z_mt_n.db_n.from_dual_s,"*",z_n.system_s+z_n.substring_s(z_n.real_test_s,0,1));
              stage=st_value;
              break;
            case "_FULL_SIZE":
              value_s=full_size_s;
              stage=st_value;
              break;
            case "_FUNC_BEGIN":
              value_s=z_mt_n.db_n.func_begin_s;
              stage=st_value;
              break;
            case "_FUNC_END":
              value_s=z_mt_n.db_n.func_end_s;
              stage=st_value;
              break;
            case "_FUNC_RETURNS":
              value_s=z_mt_n.db_n.func_returns_s;
              stage=st_value;
              break;
            case "_HAVING":
              value_s=having_s;
              stage=st_value;
              break;
            case "_HHMM":
              value_s=z_n.hh_s+z_n.mm_s;
              stage=st_value;
              break;
            case "_ICHART":
            case "_IPRINT":
              value_s="mono";
              stage=st_value;
              break;
            case "_ICHART2":
            case "_IPRINT2":
              // key_s is "_ICHART2" or "_IPRINT2", so characters 1..6 give ICHART or IPRINT. The
              // result is bin path + that word + "U" + FRAMEWORK_C + ".EXE".
              value_s=z_n.get_bin_path_s()+z_n.substring_s(key_s,1,6)+"U"+z_n.FRAMEWORK_C+".EXE";
              stage=st_value;
              break;
            case "_INP_OUT":
              value_s=z_n.inp_out_s;
              stage=st_value;
              break;
            case "_INSTANCE":
              value_s=z_n.instance_s;
              stage=st_value;
              break;
            case "_I":
              value_s=z_n.get_bin_path_s();
              stage=st_value;
              break;
            case "_IDB_L":
              value_s=z_n.lower_s("I_"+z_n.system_s+"_"+z_n.real_test_s);
              stage=st_value;
              break;
            case "_IV":
              value_s=z_n.iv_s;
              stage=st_value;
              break;
            case "_JAN":
              value_s=jan_s;
              stage=st_value;
              break;
            case "_JOB":
              value_s=z_n.job_s;
              stage=st_value;
              break;
            case "_JOB_CGI":
              value_s=z_n.job_cgi_s;
              stage=st_value;
              break;
            case "_JOB_NAME":
              value_s=z_n.job_name_s;
              stage=st_value;
              break;
            case "_JOB_PERMISSION":
              value_s=job_permission_s;
              stage=st_value;
              break;
            case "_SQL_PERMISSION":
              value_s=sql_permission_s;
              stage=st_value;
              break;
            case "_L":
              value_s="{";
              stage=st_value;
              break;
            case "_LANG":
              value_s=z_n.lang_s;
              stage=st_value;
              break;
            case "_LANG_SYSTEM":
              value_s=z_n.lang_system_s;
              stage=st_value;
              break;
            case "_LOCK1":
              value_s=z_mt_n.db_n.lock1_s;
              stage=st_value;
              break;
            case "_LOCK2":
              value_s=z_mt_n.db_n.lock2_s;
              stage=st_value;
              break;
            case "_LOGIN_ID":
              value_s=login_id_s;
              stage=st_value;
              break;
            case "_LOGIN_ID_ADMIN":
              value_s=z_mt_n.db_n.admin_s;
              stage=st_value;
              break;
            case "_LOWER":
              value_s=lower_s;
              stage=st_value;
              break;
            case "_M":
            case "_MM":
            case "_MX":
              // The plain forms pass the current real_test_s, an empty in/out mark and the job
              // permission to _pmx_s, along with the key.
              value_s=_pmx_s(key_s,z_n.real_test_s,"",job_permission_s);
              stage=st_value;
              break;
            case "_M_REAL":
            case "_M_TEST":
              // "_M_REAL" and "_M_TEST" pass characters 3..6 of the key, REAL or TEST, in place of
              // the current real_test_s.
              value_s=_pmx_s(key_s,z_n.substring_s(key_s,3,4),"",job_permission_s);
              stage=st_value;
              break;
            case "_MM_REAL":
            case "_MM_TEST":
              // For the MM forms the REAL or TEST word starts at index 4, one place later because
              // of the extra M.
              value_s=_pmx_s(key_s,z_n.substring_s(key_s,4,4),"",job_permission_s);
              stage=st_value;
              break;
            case "_MENU_KIND":
              value_s=z_n.menu_kind_s;
              stage=st_value;
              break;
            case "_MENU_PERMISSION":
              value_s=z_n.menu_permission_s;
              stage=st_value;
              break;
            case "_MENU_SECURITY":
              value_s=z_n.menu_security_s;
              stage=st_value;
              break;
            case "_N":
              value_s=z_mt_n.db_n.n_s;
              stage=st_value;
              break;
            case "_NEXT":
              value_s=next_s;
              stage=st_value;
              break;
            case "_NEW_LINE":
              value_s=z_n.new_line_s();
              stage=st_value;
              break;
            case "_NOW_DATE":
              value_s=z_mt_n.db_n.now_date_s;
              stage=st_value;
              break;
            case "_NOW0":
              value_s=z_mt_n.db_n.now0_s;
              stage=st_value;
              break;
            case "_NOW8":
              value_s=z_mt_n.db_n.now8_s;
              stage=st_value;
              break;
            case "_NOW17":
              value_s=z_mt_n.db_n.now17_s;
              stage=st_value;
              break;
            case "_O":
              value_s=o_o_s;
              stage=st_value;
              break;
            case "_O_INSERT":
            case "_O_INSERT2":
            case "_O_UPDATE_ADD":
            case "_O_UPDATE_ADD2":
            case "_O_UPDATE_CHANGE":
            case "_O_UPDATE_CHANGE2":
              // All six O_INSERT/O_UPDATE names are passed whole to o_insert_update_s. The ")"
              // forms below store their arguments in o_insert_update_sx and then call the same
              // function.
              value_s=o_insert_update_s(key_s);
              stage=st_value;
              break;
            case "_O_DATA":
              value_s=z_mt_n.db_n.o_data_s;
              stage=st_value;
              break;
            case "_O_DATA_SQL":
              value_s=z_mt_n.db_n.o_data_sql_s;
              stage=st_value;
              break;
            case "_O_DEFAULT":
              value_s=z_mt_n.db_n.o_default_s;
              stage=st_value;
              break;
            case "_O_ELSE":
              // Closes the current block with o_end_s and opens an ELSE block in the same text.
              value_s=z_mt_n.db_n.o_end_s+"  ELSE BEGIN ";
              stage=st_value;
              break;
            case "_O_END":
              value_s=z_mt_n.db_n.o_end_s;
              stage=st_value;
              break;
            case "_O_END_IF":
              value_s=z_mt_n.db_n.o_end_if_s;
              stage=st_value;
              break;
            case "_O_EQUAL":
              value_s=z_mt_n.db_n.o_equal_s;
              stage=st_value;
              break;
            case "_O_FD":
              value_s=z_mt_n.db_n.o_fd_s;
              stage=st_value;
              break;
            case "_O_FROM":
              value_s=z_mt_n.db_n.o_from_s;
              stage=st_value;
              break;
            case "_O_FS":
              value_s=z_mt_n.db_n.o_fs_s;
              stage=st_value;
              break;
            case "_O_IF":
              value_s=z_mt_n.db_n.o_if_s;
              stage=st_value;
              break;
            case "_O_IF_END":
              value_s=z_mt_n.db_n.o_end_s+" "+z_mt_n.db_n.o_end_if_s;
              stage=st_value;
              break;
            case "_O_IN1":
              value_s=z_mt_n.db_n.o_in1_s;
              stage=st_value;
              break;
            case "_O_IN2":
              value_s=z_mt_n.db_n.o_in2_s;
              stage=st_value;
              break;
            case "_O_INTO":
              value_s=o_into_s;
              stage=st_value;
              break;
            case "_O_NEW":
              value_s=z_mt_n.db_n.o_new_s;
              stage=st_value;
              break;
            case "_O_OLD":
              value_s=z_mt_n.db_n.o_old_s;
              stage=st_value;
              break;
            case "_O_DECLARE":
              value_s=z_mt_n.db_n.o_declare_s;
              stage=st_value;
              break;
            case "_O_SET":
              value_s=z_mt_n.db_n.o_set_s;
              stage=st_value;
              break;
            case "_O_SQL":
              value_s=o_sql_s;
              stage=st_value;
              break;
            case "_O_THEN":
              value_s=z_mt_n.db_n.o_then_s;
              stage=st_value;
              break;
            case "_O_WD":
              value_s=z_mt_n.db_n.o_wd_s;
              stage=st_value;
              break;
            case "_O_WHERE":
              // _O_WHERE adds a Z_CANCEL=' ' filter to o_where_s; _O_WHERE2 returns o_where_s
              // without it.
              value_s=o_where_s+" AND Z_CANCEL=' '";
              stage=st_value;
              break;
            case "_O_WHERE2":
              value_s=o_where_s;
              stage=st_value;
              break;
            case "_O_WS":
              value_s=z_mt_n.db_n.o_ws_s;
              stage=st_value;
              break;
            case "_OBJECT_AS":
              value_s=z_mt_n.db_n.object_as_s;
              stage=st_value;
              break;
            case "_OBJECT_BEGIN":
              value_s=z_mt_n.db_n.object_begin_s;
              stage=st_value;
              break;
            case "_OBJECT_END":
              value_s=z_mt_n.db_n.object_end_s;
              stage=st_value;
              break;
            case "_OBJECT_MAIN":
              value_s=z_mt_n.db_n.object_main_s;
              stage=st_value;
              break;
            case "_ORDER_COUNT":
              // Uses order_count when non-zero, otherwise the data_a size minus one. With 5
              // entries in data_a and no order_count this gives 4.
              value_s=""+(0!=order_count?order_count:z_n.count(data_a)-1);
              stage=st_number;
              break;
            case "_OS":
              value_s=""+z_n.os_c;
              stage=st_value;
              break;
            case "_OS_DRIVE":
              value_s=z_n.os_drive_s;
              stage=st_value;
              break;
            case "_OS_VERSION":
              value_s=z_n.os_ver_s;
              stage=st_value;
              break;
            case "_P":
              value_s=z_n.dir_s;
              stage=st_value;
              break;
            case "_PASS_DAY":
              // Takes two characters from index 6 of pass_date_s, or nothing when that date is
              // empty.
              value_s=!z_n.equal_b(z_mt_n.pass_date_s,"")?z_n.substring_s(z_mt_n.pass_date_s,6,2):"";
              stage=st_value;
              break;
            case "_PASSWORD":
              value_s=z_n.password_s;
              stage=st_value;
              break;
            case "_PASSWORD64_CHECK":
              value_s=z_n.password64_check_s;
              stage=st_value;
              break;
            case "_PASSWORD_LINK":
              value_s=z_n.password_s;
              stage=st_value;
              break;
            case "_PAGE_SW":
              value_s=z_n.page_sw_s;
              stage=st_value;
              break;
            case "_PATH":
              value_s=z_n.get_tmp_path_s("");
              stage=st_value;
              break;
            case "_PERMISSION":
              // These person-related names fail with "not ready" until sw_security_b is set, so
              // they cannot be expanded before security state is loaded.
              if (!sw_security_b) {
                z_n.err_s="not ready ("+key_s+")";
                return false;
              }
              value_s=z_n.person_permission_s;
              stage=st_value;
              break;
            case "_PERSON":
              if (!sw_security_b) {
                z_n.err_s="not ready ("+key_s+")";
                return false;
              }
              value_s=z_n.person_s;
              stage=st_value;
              break;
            case "_SECURITY":
              if (!sw_security_b) {
                z_n.err_s="not ready ("+key_s+")";
                return false;
              }
              value_s=z_n.person_security_s;
              stage=st_value;
              break;
            case "_PERSON_NAME":
              if (!sw_security_b) {
                z_n.err_s="not ready ("+key_s+")";
                return false;
              }
              value_s=z_n.person_name_s;
              stage=st_value;
              break;
            case "_PROC":
              value_s=z_mt_n.db_n.proc_s;
              stage=st_value;
              break;
            case "_PROC_L":
              value_s=z_mt_n.db_n.proc_l_s;
              stage=st_value;
              break;
            case "_PROC_R":
              value_s=z_mt_n.db_n.proc_r_s;
              stage=st_value;
              break;
            case "_PROGRAM_COUNT":
              // The sql_record_cnt_ix and sql_column_cnt_ix slots are shared by several names: 0
              // for _SQL, 1 and 2 for _SQL1 and _SQL2, 3 for _PROGRAM_COUNT, 4 for _SQL_SET, 5 for
              // _SQL_REPEAT.
              value_s=""+sql_record_cnt_ix[3];
              stage=st_number;
              break;
            case "_PROGRAM_NO":
              value_s=""+z_n.count(z_mt_n.program_list_n.a);
              stage=st_number;
              break;
            case "_Q":
              value_s="?";
              stage=st_value;
              break;
            case "_R":
              value_s="}";
              stage=st_value;
              break;
            case "_RANDOM":
              // _RANDOM is driven by random_i and is typed as a number.
              value_s=z_mt_n.random_s(random_i);
              stage=st_number;
              break;
            case "_READ1_DATA":
              // _READ1_DATA and _READ2_DATA read slots 0 and 1 of read_nx.
              value_s=read_nx[0].data_s;
              stage=st_value;
              break;
            case "_READ2_DATA":
              value_s=read_nx[1].data_s;
              stage=st_value;
              break;
            case "_REAL_TEST":
              value_s=z_n.real_test_s;
              stage=st_value;
              break;
            case "_REAL_TEST_L":
              value_s=z_n.lower_s(z_n.real_test_s);
              stage=st_value;
              break;
            case "_RECEIVE_LANG":
              value_s=z_n.receive_lang_s;
              stage=st_value;
              break;
            case "_RECEIVE_SYSTEM":
              value_s=z_n.receive_system_s;
              stage=st_value;
              break;
            case "_RECEIVE_JOB":
              value_s=z_n.receive_job_s;
              stage=st_value;
              break;
            case "_RECEIVE_PERSON":
              value_s=z_n.receive_person_s;
              stage=st_value;
              break;
            case "_RECEIVE_COMPUTER_NAME":
              value_s=z_n.receive_computer_name_s;
              stage=st_value;
              break;
            case "_RECEIVE":
              value_s=z_n.receive_s;
              stage=st_value;
              break;
            case "_RECEIVE_SW":
              value_s=z_n.receive_sw_s;
              stage=st_value;
              break;
            case "_REGISTRY":
              value_s=z_n.registry_s;
              stage=st_value;
              break;
            case "_REPEAT":
              value_s=z_mt_n.db_n.repeat_s;
              stage=st_value;
              break;
            case "_S":
              value_s="#";
              stage=st_value;
              break;
            case "_PERSON_ADMIN":
              if (!sw_security_b) {
                z_n.err_s="not ready ("+key_s+")";
                return false;
              }
              // Returns the person's security text when it is PERSON or ADMIN and the menu
              // permission is ZZZZ or equals the person's permission, or when the security is
              // GUEST; otherwise it returns an empty string. Because && binds tighter than ||,
              // GUEST alone is enough.
              if (z_n.equal_b(z_n.person_security_s,"PERSON","ADMIN") && z_n.equal_b(z_n.menu_permission_s,"ZZZZ",z_n.person_permission_s) || z_n.equal_b(z_n.person_security_s,"GUEST")) {
                value_s=z_n.person_security_s;
              }
              else {
                value_s="";
              }
              // This result is typed '+' by using the number stage, even though the text is a word
              // or empty.
              stage=st_number;
              break;
            case "_SERVER":
              value_s=z_n.replace_s(z_n.server_name_s,'-','_');
              stage=st_value;
              break;
            case "_SERVER_NAME":
              value_s=z_n.server_name_s;
              stage=st_value;
              break;
            case "_SET":
              value_s=z_n.set_s;
              stage=st_value;
              break;
            case "_SET1":
              value_s=""+z_mt_n.db_n.set1_s;
              stage=st_value;
              break;
            case "_SET2":
              value_s=""+z_mt_n.db_n.set2_s;
              stage=st_value;
              break;
            case "_SPLIT_COUNT":
              value_s=""+z_n.split_count;
              stage=st_number;
              break;
            case "_SQL_1_UPDATE":
              value_s=""+z_n.db_record_cnt;
              stage=st_number;
              break;
            case "_SQL_CHAR_SET":
              value_s=z_mt_n.db_n.sql_char_set_s;
              stage=st_value;
              break;
            case "_SQL_COUNT":
              value_s=""+sql_record_cnt_ix[0];
              stage=st_number;
              break;
            case "_SQL_COUNT_123":
              value_s=""+z_n.sql_count_123;
              stage=st_number;
              break;
            case "_SQL_COLUMN":
              value_s=""+sql_column_cnt_ix[0];
              stage=st_number;
              break;
            case "_SQL_DATETIME":
              value_s=z_mt_n.db_n.sql_date_time_s;
              stage=st_value;
              break;
            case "_SQL_LENGTH":
              value_s=z_mt_n.db_n.sql_length_s;
              stage=st_number;
              break;
            case "_SQL_NCHAR":
              value_s=z_mt_n.db_n.sql_nchar_s;
              stage=st_value;
              break;
            case "_SQL_NULL":
              value_s=z_mt_n.db_n.sql_null_s;
              stage=st_value;
              break;
            case "_SQL_NVARCHAR":
              value_s=z_mt_n.db_n.sql_nvarchar_s;
              stage=st_value;
              break;
            case "_SQL_REPEAT_COUNT":
              value_s=""+sql_record_cnt_ix[5];
              stage=st_number;
              break;
            case "_SQL_REPEAT_COLUMN":
              value_s=""+sql_column_cnt_ix[5];
              stage=st_number;
              break;
            case "_SQL_SET_COUNT":
              value_s=""+sql_record_cnt_ix[4];
              stage=st_number;
              break;
            case "_SQL_SET_COLUMN":
              value_s=""+sql_column_cnt_ix[4];
              stage=st_number;
              break;
            case "_SQL_VARCHAR":
              value_s=z_mt_n.db_n.sql_varchar_s;
              stage=st_value;
              break;
            case "_SQL1_COUNT":
              value_s=""+sql_record_cnt_ix[1];
              stage=st_number;
              break;
            case "_SQL1_COLUMN":
              value_s=""+sql_column_cnt_ix[1];
              stage=st_number;
              break;
            case "_SQL2_COUNT":
              value_s=""+sql_record_cnt_ix[2];
              stage=st_number;
              break;
            case "_SQL2_COLUMN":
              value_s=""+sql_column_cnt_ix[2];
              stage=st_number;
              break;
            case "_START":
              // _START returns the text of entry 0 of data_a.
              value_s=((ii_data_l)z_n.get_n(data_a,0)).data_s;
              stage=st_value;
              break;
            case "_STRING_0_9":
              value_s="0123456789";
              stage=st_value;
              break;
            case "_STRING_A_Z":
              value_s="ABCDEFGHIJKLMNOPQRSTUVWXYZ";
              stage=st_value;
              break;
            case "_SUBSTR":
              value_s=z_mt_n.db_n.substr_s;
              stage=st_value;
              break;
            case "_SYSTEM":
              value_s=z_n.system_s;
              stage=st_value;
              break;
            case "_SYSTEM_L":
              value_s=z_n.lower_s(z_n.system_s);
              stage=st_value;
              break;
            case "_SYSTEM_NAME":
              value_s=z_n.system_name_s;
              stage=st_value;
              break;
            case "_T":
              value_s=table_alias_s;
              stage=st_value;
              break;
            case "_TILDE":
              value_s="~";
              stage=st_value;
              break;
            case "_TT":
              value_s="~~";
              stage=st_value;
              break;
            case "_TABLE":
              // With no table_s the call ends through set_data_err_b; otherwise the table text is
              // expanded by edit_b before it is used.
              if (z_n.equal_b(table_s,"")) {
                return set_data_err_b(s2_si);
              }
              // word_ni is reused here as the output holder for edit_b.
              z_mt_n.edit_b(word_ni,table_s);
              value_s=word_ni.s;
              stage=st_value;
              break;
            case "_TIMEOUT_CONNECT":
              value_s=""+z_n.timeout_connect;
              stage=st_number;
              break;
            case "_TIMEOUT_SQL":
              value_s=""+z_n.timeout_sql;
              stage=st_number;
              break;
            case "_TMP":
              value_s=""+z_n.get_tmp_path_s(z_n.dir_s);
              stage=st_value;
              break;
            case "_TODAY":
              value_s=z_mt_n.sql_n.sql_date_s();
              stage=st_value;
              break;
            case "_TODAY_CLIENT":
              // Characters 0..7 of the formatted local date-time; _TODAY_TIME_CLIENT below takes
              // the first 17.
              value_s=z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(),0),0,8);
              stage=st_value;
              break;
            case "_TODAY_TIME":
              value_s=z_mt_n.sql_n.sql_time_s();
              stage=st_value;
              break;
            case "_TODAY_TIME_CLIENT":
              value_s=z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(),0),0,17);
              stage=st_value;
              break;
            case "_TRIM":
              value_s=z_n.trim_trim_s;
              stage=st_value;
              break;
            case "_UPPER":
              value_s=upper_s;
              stage=st_value;
              break;
            case "_URL":
              value_s=url_s;
              stage=st_value;
              break;
            case "_USER":
              value_s=z_n.user_name_s();
              stage=st_value;
              break;
            case "_USER_DOMAIN":
              value_s=System.Environment.UserDomainName;
              stage=st_value;
              break;
            case "_UTF8_GET":
              value_s=z_n.to_string_s(z_mt_n.db_n.utf8_get);
              stage=st_number;
              break;
            case "_UTF8_SET":
              value_s=z_n.to_string_s(z_mt_n.db_n.utf8_set);
              stage=st_number;
              break;
            case "_VERSION1":
              value_s=""+ii_version_l.VERSION1;
              stage=st_number;
              break;
            case "_VERSION2":
              value_s=""+ii_version_l.VERSION2;
              stage=st_number;
              break;
            case "_W":
            case "_WW":
            case "_WX":
              // The W forms pass the current in/out mark inp_out_s in addition to what the M forms
              // pass.
              value_s=_pmx_s(key_s,z_n.real_test_s,z_n.inp_out_s,job_permission_s);
              stage=st_value;
              break;
            case "_W_I":
            case "_W_INP":
            case "_W_O":
            case "_W_OUT":
              // The key is passed first and real_test_s second, as in the other _W forms;
              // the fourth key character ('I' or 'O') is the in/out mark.
              value_s=_pmx_s(key_s,z_n.real_test_s,z_n.substring_s(key_s,3,1),job_permission_s);
              stage=st_value;
              break;
            case "_W_REAL":
            case "_W_TEST":
              // "_W_REAL" gives REAL from index 3 and keeps the current in/out mark.
              value_s=_pmx_s(key_s,z_n.substring_s(key_s,3,4),z_n.inp_out_s,job_permission_s);
              stage=st_value;
              break;
            case "_W_REAL_I":
            case "_W_REAL_INP":
            case "_W_REAL_O":
            case "_W_REAL_OUT":
            case "_W_TEST_I":
            case "_W_TEST_INP":
            case "_W_TEST_O":
            case "_W_TEST_OUT":
              value_s=_pmx_s(key_s,z_n.substring_s(key_s,3,4),z_n.substring_s(key_s,8,1),job_permission_s);
              stage=st_value;
              break;
            case "_WW_I":
            case "_WW_INP":
            case "_WW_O":
            case "_WW_OUT":
              value_s=_pmx_s(key_s,z_n.real_test_s,z_n.substring_s(key_s,4,1),job_permission_s);
              stage=st_value;
              break;
            case "_WW_REAL":
            case "_WW_TEST":
              value_s=_pmx_s(key_s,z_n.substring_s(key_s,4,4),z_n.inp_out_s,job_permission_s);
              stage=st_value;
              break;
            case "_WW_REAL_I":
            case "_WW_REAL_INP":
            case "_WW_REAL_O":
            case "_WW_REAL_OUT":
            case "_WW_TEST_I":
            case "_WW_TEST_INP":
            case "_WW_TEST_O":
            case "_WW_TEST_OUT":
              // "_WW_TEST_OUT" gives TEST from index 4 and O from index 9.
              value_s=_pmx_s(key_s,z_n.substring_s(key_s,4,4),z_n.substring_s(key_s,9,1),job_permission_s);
              stage=st_value;
              break;
            case "_WHERE_AND":
              // Returns the current joiner and then switches it to AND, so the first use after
              // _WHERE## or _WHERE1 reads WHERE and every later use reads AND.
              value_s=where_and_s;
              where_and_s="AND";
              stage=st_value;
              break;
            case "_WINDOW":
              value_s=z_mt_n.window_s;
              stage=st_value;
              break;
            case "_WMI":
              value_s=wmi_s;
              stage=st_value;
              break;
            case "_WORK":
              value_s=z_mt_n.work_s();
              stage=st_value;
              break;
            case "_WORK_TABLE":
              value_s=z_mt_n.work_table_s();
              stage=st_value;
              break;
            case "_X":
              value_s=z_n.x_s;
              stage=st_value;
              break;
            case "_YEN":
              value_s="\\";
              stage=st_value;
              break;
            case "_Z_ALL_NAME":
              // The "'" argument selects the variant used for value lists, while the plain form
              // passes an empty string.
              value_s=z_mt_n.z_all_name_s("");
              stage=st_value;
              break;
            case "_Z_ALL_NAME_VALUE":
              value_s=z_mt_n.z_all_name_s("'");
              stage=st_value;
              break;
            case "_Z_CREATE":
              value_s=z_mt_n.z_create_s();
              stage=st_value;
              break;
            case "_Z_INSERT_NAME":
              value_s=z_mt_n.z_insert_name_s();
              stage=st_value;
              break;
            case "_Z_INSERT_VALUE":
              value_s=z_mt_n.z_insert_value_s();
              stage=st_value;
              break;
            case "_Z_UPDATE_ADD":
              value_s=z_mt_n.z_update_s("ADD","","");
              stage=st_value;
              break;
            case "_Z_UPDATE_CANCEL":
              value_s=z_mt_n.z_update_s("CANCEL","","");
              stage=st_value;
              break;
            case "_Z_UPDATE_CHANGE":
              value_s=z_mt_n.z_update_s("CHANGE","","");
              stage=st_value;
              break;
          }
          // Function-style keys are recognised only when the switch left the stage unset and the
          // key ends in ")". Each prefix sets the text length to strip, the minimum argument
          // count, a date mode, and whether the insert/update builder is used. The later dispatch
          // relies on prefix_len, so keys with equal prefix lengths are told apart by param_cnt,
          // date_sw or a second prefix test.
          if (st_range>=stage && z_n.ends_with_b(key_s,")")) {
            int prefix_len=0;
            int date_sw=0;
            int param_cnt=1;
            int insert_sw=0;
            // Because key_s is upper-cased, the inner text of every function arrives upper-cased
            // too.
            if (z_n.starts_with_b(key_s,"_CONCAT(")) {
              prefix_len=8;
              param_cnt=2;
            }
            else if (z_n.starts_with_b(key_s,"_CONTINUE(")) {
              prefix_len=10;
              date_sw=-1;
            }
            else if (z_n.starts_with_b(key_s,"_DATE(")) {
              prefix_len=6;
              date_sw=1;
            }
            else if (z_n.starts_with_b(key_s,"_DAY_CHAR(")) {
              prefix_len=10;
              param_cnt=2;
            }
            else if (z_n.starts_with_b(key_s,"_DAY_DATE(")) {
              prefix_len=10;
              param_cnt=2;
              date_sw=1;
            }
            else if (z_n.starts_with_b(key_s,"_FIND(")) {
              prefix_len=6;
              param_cnt=2;
            }
            else if (z_n.starts_with_b(key_s,"_FUNC(")) {
              prefix_len=6;
            }
            else if (z_n.starts_with_b(key_s,"_L(")) {
              prefix_len=3;
            }
            else if (z_n.starts_with_b(key_s,"_P(")) {
              prefix_len=3;
            }
            else if (z_n.starts_with_b(key_s,"_R(")) {
              prefix_len=3;
              param_cnt=3;
            }
            else if (z_n.starts_with_b(key_s,"_INPUT(")) {
              prefix_len=7;
              param_cnt=3;
            }
            else if (z_n.starts_with_b(key_s,"_MOD(")) {
              prefix_len=5;
            }
            else if (z_n.starts_with_b(key_s,"_O_IF(")) {
              // Negative counts select SQL-text rewriting instead of splitting on ';': -1 for
              // _O_IF, -2 for _O_SET, -5 for _O_SQL.
              prefix_len=6;
              param_cnt=-1;
            }
            else if (z_n.starts_with_b(key_s,"_O_INSERT(")) {
              prefix_len=10;
              param_cnt=1;
              insert_sw=1;
            }
            else if (z_n.starts_with_b(key_s,"_O_INSERT2(")) {
              prefix_len=11;
              param_cnt=1;
              insert_sw=1;
            }
            else if (z_n.starts_with_b(key_s,"_O_INTO(")) {
              prefix_len=8;
              param_cnt=2;
            }
            else if (z_n.starts_with_b(key_s,"_O_SET(")) {
              prefix_len=7;
              param_cnt=-2;
            }
            else if (z_n.starts_with_b(key_s,"_O_SQL(")) {
              prefix_len=7;
              param_cnt=-5;
            }
            else if (z_n.starts_with_b(key_s,"_O_UPDATE_ADD(")) {
              prefix_len=14;
              param_cnt=1;
              insert_sw=1;
            }
            else if (z_n.starts_with_b(key_s,"_O_UPDATE_ADD2(")) {
              prefix_len=15;
              param_cnt=1;
              insert_sw=1;
            }
            else if (z_n.starts_with_b(key_s,"_O_UPDATE_CHANGE(")) {
              prefix_len=17;
              param_cnt=1;
              insert_sw=1;
            }
            else if (z_n.starts_with_b(key_s,"_O_UPDATE_CHANGE2(")) {
              prefix_len=18;
              param_cnt=1;
              insert_sw=1;
            }
            else if (z_n.starts_with_b(key_s,"_SUBSTR(")) {
              prefix_len=8;
              param_cnt=3;
            }
            else if (z_n.starts_with_b(key_s,"_TRUNC(")) {
              prefix_len=7;
              param_cnt=2;
            }
            else if (z_n.starts_with_b(key_s,"_WEEK_CHAR(")) {
              prefix_len=11;
            }
            else if (z_n.starts_with_b(key_s,"_WEEK_DATE(")) {
              prefix_len=11;
              date_sw=1;
            }
            // Keys ending in ")" whose prefix is not listed leave prefix_len at 0 and continue to
            // the numbered-form checks below.
            if (0<prefix_len) {
              // For "_SUBSTR(#A;2;3)" (15 characters, prefix 8) the inner text is the 6 characters
              // "#A;2;3".
              string inner_s=z_n.substring_s(key_s,prefix_len,z_n.length(key_s)-prefix_len-1);
              // _L( and _P( use the inner text directly, with no nesting and no splitting:
              // "_L(ABC)" gives abc and "_P(ABC)" gives Abc.
              if (3==prefix_len && z_n.starts_with_b(key_s,"_L(")) {
                value_s=z_n.lower_s(inner_s);
                stage=st_value;
              }
              else if (3==prefix_len && z_n.starts_with_b(key_s,"_P(")) {
                value_s=z_n.upper_s(z_n.substring_s(inner_s,0,1))+z_n.lower_s(z_n.substring_s(inner_s,1));
                stage=st_value;
              }
              else {
                // An inner text that is entirely one parenthesised name with no ';' or space, such
                // as "((#X))" inside a function, is first resolved as a nested reference, and its
                // value replaces the inner text.
                if (z_n.starts_with_b(inner_s,"(") && z_n.ends_with_b(inner_s,")") && -1==z_n.index(inner_s,';') && -1==z_n.index(inner_s,' ')) {
                  ii_zz_l sub_ni=new ii_zz_l();
                  ii_zz_l sub_type_ni=new ii_zz_l();
                  if (get_data_b(sub_ni,sub_type_ni,z_n.substring_s(inner_s,1,z_n.length(inner_s)-2))) {
                    inner_s=sub_ni.s;
                  }
                  else {
                    z_n.err_s="not found (data name) "+inner_s+" ("+key_s+")";
                    return false;
                  }
                }
                // _CONTINUE( only appends its text to continue_s and returns nothing. The next
                // function call prepends the saved text and clears it, so a long argument list can
                // be spread over several references.
                if (-1==date_sw) {
                  continue_s=continue_s+inner_s;
                  value_s="";
                  stage=st_value;
                }
                else {
                  // This is the only place that consumes continue_s. A _CONTINUE( followed by _L(
                  // or _P( leaves the saved text waiting for a later function.
                  inner_s=continue_s+inner_s;
                  continue_s="";
                  // SQL-rewrite mode: the inner text is scanned for C., F. and W. qualifiers,
                  // which are replaced by database-specific prefixes.
                  if (0>param_cnt) {
                    string last_name_s="";
                    string sql_part_s="";
                    string alias_prefix_s="";
                    string delims_s=" ()+-*/%=<>!,;:";
                    int start_i=0;
                    int skip_i=0;
                    // _O_SQL starts a fresh o_sql_s, so after the call it holds this call's
                    // rewritten text with a leading space.
                    if (-5==param_cnt) {
                      o_sql_s="";
                    }
                    // In _O_SET the token (=) is replaced by o_from_s before qualifiers are
                    // rewritten.
                    if (-2==param_cnt) {
                      inner_s=z_n.replace_s(inner_s,"(=)",z_mt_n.db_n.o_from_s);
                    }
                    // The scan starts at index 1, so a dot in the first position is never treated
                    // as a qualifier.
                    for (int pos_i=1; pos_i<z_n.length(inner_s); pos_i++) {
                      if ('.'==z_n.get_c(inner_s,pos_i)) {
                        skip_i=0;
                        alias_prefix_s="";
                        // A dot counts only when the letter before it is C, F or W (any case) and
                        // that letter starts a token, meaning it sits at index 0 or follows one of
                        // delims_s. In "A.B" or "XF.B" the dot is left alone.
                        if (z_n.equal_b(z_n.to_upper_c(z_n.get_c(inner_s,pos_i-1)),'C','F','W') && (1==pos_i || -1!=z_n.index(delims_s,z_n.get_c(inner_s,pos_i-2)))) {
                          skip_i=1;
                          if ('F'==z_n.to_upper_c(z_n.get_c(inner_s,pos_i-1))) {
                            // Only _O_SQL (-5) uses the source-side o_fs_s/o_ws_s; _O_IF and
                            // _O_SET use o_fd_s/o_wd_s.
                            alias_prefix_s=-5>=param_cnt?z_mt_n.db_n.o_fs_s:z_mt_n.db_n.o_fd_s;
                          }
                          else if ('W'==z_n.to_upper_c(z_n.get_c(inner_s,pos_i-1))) {
                            alias_prefix_s=-5>=param_cnt?z_mt_n.db_n.o_ws_s:z_mt_n.db_n.o_wd_s;
                          }
                          // The text since the last cut, minus the qualifier letter, is copied,
                          // followed by the prefix. A C qualifier leaves the prefix empty, so "C."
                          // simply disappears.
                          sql_part_s=sql_part_s+z_n.substring_s(inner_s,start_i,pos_i-skip_i-start_i)+alias_prefix_s;
                          start_i=pos_i+1;
                          // A bare qualifier with no name after it reuses the previous name.
                          // "F.QTY>W." becomes o_fd_s+"QTY>"+o_wd_s+"QTY", so both sides can be
                          // written briefly.
                          if (pos_i+1==z_n.length(inner_s) || -1!=z_n.index(delims_s,z_n.get_c(inner_s,pos_i+1))) {
                            sql_part_s=sql_part_s+last_name_s;
                          }
                          else {
                            // Otherwise the name after the dot is scanned up to the next delimiter
                            // and remembered as last_name_s for a later bare qualifier. The name
                            // itself is copied by the cut at the next match or after the loop.
                            int end_i=start_i;
                            while (end_i<z_n.length(inner_s)) {
                              if (-1!=z_n.index(delims_s,z_n.get_c(inner_s,end_i))) {
                                break;
                              }
                              end_i++;
                            }
                            last_name_s=z_n.substring_s(inner_s,start_i,end_i-start_i);
                          }
                        }
                      }
                    }
                    // Whatever follows the last qualifier is appended unchanged.
                    sql_part_s=sql_part_s+z_n.substring_s(inner_s,start_i);
                    // The rewritten text is wrapped as o_if_s ... o_then_s " BEGIN", as o_set_s
                    // ... ";", or returned bare and also added to o_sql_s for _O_SQL.
                    if (-1==param_cnt) {
                      value_s=z_mt_n.db_n.o_if_s+sql_part_s+z_mt_n.db_n.o_then_s+" BEGIN";
                    }
                    else if (-2==param_cnt) {
                      value_s=z_mt_n.db_n.o_set_s+sql_part_s+";";
                    }
                    else {
                      value_s=sql_part_s;
                      o_sql_s=o_sql_s+" "+sql_part_s;
                    }
                    stage=st_value;
                  }
                  else {
                    // The inner text is split on ';' and must have at least param_cnt parts.
                    // "_SUBSTR(#A;2)" fails with "under (parameter count) (2<3)". Extra parts are
                    // kept and used by _FUNC(, _CONCAT( and _O_INTO(.
                    string[] params_sx=z_n.split_sx(inner_s,';');
                    int param_count=z_n.count(params_sx);
                    // Only a lower bound is enforced here; a function that needs more arguments
                    // than param_cnt can still receive too few.
                    if (param_count<param_cnt) {
                      z_n.err_s="under (parameter count) ("+param_count+"<"+param_cnt+")("+key_s+")";
                      return false;
                    }
                    string[] args_sx=new string[param_count];
                    for (int k=0; k<param_count; k++) {
                      params_sx[k]=z_n.trim_s(params_sx[k]);
                      // An argument in parentheses or double quotes is resolved as a nested
                      // reference with the outer character pair removed. Any other argument is
                      // used literally after trimming.
                      if (z_n.starts_with_b(params_sx[k],"(") && z_n.ends_with_b(params_sx[k],")") || z_n.starts_with_b(params_sx[k],"\"") && z_n.ends_with_b(params_sx[k],"\"")) {
                        ii_zz_l item_ni=new ii_zz_l();
                        ii_zz_l item_type_ni=new ii_zz_l();
                        if (get_data_b(item_ni,item_type_ni,z_n.substring_s(params_sx[k],1,z_n.length(params_sx[k])-2))) {
                          args_sx[k]=item_ni.s;
                        }
                        else {
                          z_n.err_s="not found (data name) "+params_sx[k]+" ("+key_s+")";
                          return false;
                        }
                        // A double-quoted argument becomes an SQL string literal: its resolved
                        // value is passed through sql_string_s and wrapped in single quotes.
                        if (z_n.starts_with_b(params_sx[k],"\"") && z_n.ends_with_b(params_sx[k],"\"")) {
                          args_sx[k]="'"+z_mt_n.sql_string_s(args_sx[k])+"'";
                        }
                      }
                      else {
                        args_sx[k]=params_sx[k];
                      }
                      // An argument that starts with '.' is qualified with table_alias_s, except
                      // in _R( where arguments are plain replacement text.
                      if (!z_n.starts_with_b(key_s,"_R(") && z_n.starts_with_b(args_sx[k],".")) {
                        args_sx[k]=table_alias_s+args_sx[k];
                      }
                    }
                    // For the insert/update functions the arguments are left in the shared
                    // o_insert_update_sx, which o_insert_update_s reads when given the key name
                    // without its "(", for example "_O_INSERT(" → "_O_INSERT".
                    if (0!=insert_sw) {
                      o_insert_update_sx=args_sx;
                      value_s=o_insert_update_s(z_n.substring_s(key_s,0,prefix_len-1));
                      stage=st_value;
                    }
                    else {
                      if (3==prefix_len) {
                        // Prefix length 3 here can only be _R(text;old;new), which replaces old
                        // with new in text.
                        value_s=z_n.replace_s(args_sx[0],args_sx[1],args_sx[2]);
                      }
                      else if (5==prefix_len) {
                        // Prefix length 5 is _MOD(, wrapping two arguments in the mod1/mod2/mod3
                        // fragments.
                        value_s=z_mt_n.db_n.mod1_s+args_sx[0]+z_mt_n.db_n.mod2_s+args_sx[1]+z_mt_n.db_n.mod3_s;
                      }
                      else if (6==prefix_len) {
                        // Prefix length 6 covers _FUNC( (date_sw 0, count 1), _FIND( (date_sw 0,
                        // count 2) and _DATE( (date_sw 1). _O_IF( was already handled in rewrite
                        // mode.
                        if (0==date_sw) {
                          if (1==param_cnt) {
                            value_s=args_sx[0]+"(";
                            for (int j=1; j<param_count; j++) {
                              value_s=value_s+(1!=j?",":"")+args_sx[j];
                            }
                            value_s=value_s+")";
                          }
                          else {
                            // _FIND( swaps the two arguments around find2_s for db_c D, M and P
                            // compared with other databases.
                            value_s=z_mt_n.db_n.find1_s+(z_n.equal_b(z_n.db_c,'D','M','P')?args_sx[1]:args_sx[0])+z_mt_n.db_n.find2_s+(!z_n.equal_b(z_n.db_c,'D','M','P')?args_sx[1]:args_sx[0])+z_mt_n.db_n.find3_s;
                          }
                        }
                        else {
                          // _DATE( passes only the first argument, with a mode of 0, to
                          // func_date_s.
                          value_s=func_date_s(args_sx[0],0);
                        }
                      }
                      else if (7==prefix_len) {
                        // _INPUT(name;size;label) builds a text input after the label: the name is
                        // lower-cased, both size and maxlength use the second argument, and the
                        // value comes from the common entry "#"+name through get_data_s.
                        if (3==param_cnt) {
                          value_s=args_sx[2]+" <input type=\"text\" name=\""+z_n.lower_s(args_sx[0])+"\" value=\""+get_data_s("#"+args_sx[0])+"\" size=\""+args_sx[1]+"\" maxlength=\""+args_sx[1]+"\">";
                        }
                        else {
                          // _TRUNC( adds a third argument ",1" only for db_c 'M'.
                          value_s=z_mt_n.db_n.trunc_s+"("+args_sx[0]+","+args_sx[1]+('M'!=z_n.db_c?"":",1")+")";
                        }
                      }
                      else if (8==prefix_len) {
                        if (3==param_cnt) {
                          // _SUBSTR(a;b;c) becomes substr_s(a from_s b for_s c), so each database
                          // supplies its own separators.
                          value_s=z_mt_n.db_n.substr_s+"("+args_sx[0]+z_mt_n.db_n.from_s+args_sx[1]+z_mt_n.db_n.for_s+args_sx[2]+")";
                        }
                        else if (z_n.starts_with_b(key_s,"_CONCAT(")) {
                          // _CONCAT( joins all arguments with c_s between cl_s and cr_s, so two or
                          // more are accepted.
                          value_s=z_mt_n.db_n.cl_s+args_sx[0];
                          for (int j=1; j<param_count; j++) {
                            value_s=value_s+z_mt_n.db_n.c_s+args_sx[j];
                          }
                          value_s=value_s+z_mt_n.db_n.cr_s;
                        }
                        else {
                          // _O_INTO( takes pairs of name;value. A "W." or "F." prefix on the name
                          // is stripped and chooses o_ws_s or o_fs_s, with W as the default, and a
                          // missing or empty value falls back to the name itself.
                          o_into_s="";
                          value_s="";
                          for (int j=0; j<param_count; j+=2) {
                            string prefix_s=z_mt_n.db_n.o_ws_s;
                            if (z_n.starts_with_b(z_n.upper_s(args_sx[j]),"W.")) {
                              args_sx[j]=z_n.substring_s(args_sx[j],2);
                            }
                            else if (z_n.starts_with_b(z_n.upper_s(args_sx[j]),"F.")) {
                              args_sx[j]=z_n.substring_s(args_sx[j],2);
                              prefix_s=z_mt_n.db_n.o_fs_s;
                            }
                            // For db 'M' each pair is written as prefix+name=value; for the others
                            // only values are listed, and the names go into o_into_s. With args
                            // W.A;1;F.B; on a non-D, non-M database the result is "1,B INTO
                            // "+o_ws_s+"A,"+o_fs_s+"B".
                            value_s=value_s+(!z_n.equal_b(value_s,"")?",":"")+('M'!=z_n.db_c?"":prefix_s+args_sx[j]+"=")+(j+1<param_count && !z_n.equal_b(args_sx[j+1],"")?args_sx[j+1]:args_sx[j]);
                            if ('M'!=z_n.db_c) {
                              o_into_s=o_into_s+(!z_n.equal_b(o_into_s,"")?",":"INTO ")+prefix_s+args_sx[j];
                            }
                          }
                          // Except for 'D' and 'M' the INTO list is appended at once and cleared.
                          // For 'D' it stays in o_into_s, where the _O_INTO name can pick it up
                          // later.
                          if (z_n.db_c!='D' && z_n.db_c!='M') {
                            value_s=value_s+" "+o_into_s;
                            o_into_s="";
                          }
                        }
                      }
                      else if (10==prefix_len) {
                        // Prefix length 10 is _DAY_CHAR( or _DAY_DATE(. For D and M the raw second
                        // argument comes first and the converted date second; other databases swap
                        // them.
                        value_s=z_mt_n.db_n.day1_s+(z_n.equal_b(z_n.db_c,'D','M')?args_sx[1]:func_date_s(args_sx[0],date_sw))+z_mt_n.db_n.day2_s+(!z_n.equal_b(z_n.db_c,'D','M')?args_sx[1]:func_date_s(args_sx[0],date_sw))+z_mt_n.db_n.day3_s;
                      }
                      else {
                        // The remaining prefix length, 11, is _WEEK_CHAR( or _WEEK_DATE(, which
                        // wrap the converted date between week1_s and week2_s.
                        value_s=z_mt_n.db_n.week1_s+func_date_s(args_sx[0],date_sw)+z_mt_n.db_n.week2_s;
                      }
                      stage=st_value;
                    }
                  }
                }
              }
            }
          }
          // Any stage beyond range means a result has been produced, so the numbered-form checks
          // below are skipped.
          if (st_range<stage) {
            break;
          }
          // i is not a local of this method, so this parsing position and the later numeric
          // results are written to a member shared with other code.
          i=1;
          // A '&' after the leading '_' marks a condition key of the form
          // _<kind>[R][C]<op>&column, for example "_VGE&ITEM", which yields the aliased ITEM
          // column followed by >= and the SQL form of ITEM's value.
          if (0<z_n.index(key_s,'&')) {
            dot_i=-5;
            if (i>=z_n.length(key_s)) {
              return set_data_err_b(s2_si);
            }
            if (z_n.equal_b(z_n.get_c(key_s,i),'L','I','E')) {
              value_mark_s="?";
              op_s=" LIKE ";
              like_kind_s=""+z_n.get_c(key_s,i);
            }
            else if ('N'==z_n.get_c(key_s,i)) {
              dot_i=0;
            }
            else if ('V'==z_n.get_c(key_s,i)) {
              value_mark_s="?";
            }
            else {
              return set_data_err_b(s2_si);
            }
            if (++i>=z_n.length(key_s)) {
              return set_data_err_b(s2_si);
            }
            // R, allowed only when N was not given, switches the column to last-dot cutting.
            if ('R'==z_n.get_c(key_s,i)) {
              if (-5==dot_i) {
                dot_i=0;
                i++;
              }
              else {
                return set_data_err_b(s2_si);
              }
            }
            // C drops the column part, so only the operator and the compared text are produced.
            if ('C'==z_n.get_c(key_s,i)) {
              dot_i=-9;
              i++;
            }
            if (i>z_n.length(key_s)) {
              return set_data_err_b(s2_si);
            }
            // For non-LIKE kinds the operator letters map as E → "=", G → ">", GE → ">=", L → "<",
            // LE → "<=", LG → "<>".
            if (z_n.equal_b(op_s,"")) {
              if ('E'==z_n.get_c(key_s,i)) {
                op_s="=";
                i++;
              }
              else if ('G'==z_n.get_c(key_s,i)) {
                op_s=">";
                if (++i<z_n.length(key_s) && 'E'==z_n.get_c(key_s,i)) {
                  op2_s="=";
                  i++;
                }
              }
              else if ('L'==z_n.get_c(key_s,i)) {
                op_s="<";
                if (++i<z_n.length(key_s)) {
                  if ('E'==z_n.get_c(key_s,i)) {
                    op2_s="=";
                    i++;
                  }
                  else if ('G'==z_n.get_c(key_s,i)) {
                    op2_s=">";
                    i++;
                  }
                }
              }
            }
            if (i>=z_n.length(key_s)) {
              return set_data_err_b(s2_si);
            }
            if ('&'!=z_n.get_c(key_s,i)) {
              return set_data_err_b(s2_si);
            }
            i++;
            // Both strings start as the name after '&'; compare_s is replaced later by either an
            // aliased column or a value.
            string column_s=z_n.substring_s(key_s,i);
            string compare_s=z_n.substring_s(key_s,i);
            // With N or R the cut position becomes the last dot in the name, or -1 when there is
            // none. The final build turns -1 into 0 and a dot at k into k+1.
            if (dot_i==0) {
              dot_i=z_n.last_index(column_s,'.');
            }
            int found_sw=0;
            // Value kinds look the name up: a '$' name is tried in the old data first, then the
            // name in data_a, set_a and work_a in that order. If none holds it, the call ends
            // through set_data_err_b.
            if (z_n.equal_b(value_mark_s,"?")) {
              if (z_n.starts_with_b(column_s,"$") && set_old_data_data_b(z_n.substring_s(column_s,1))) {
                found_sw=1;
              }
              if (0==found_sw) {
                if (set_data_data_b(column_s,data_a)) {
                  found_sw=1;
                }
                else if (set_data_data_b(column_s,set_a)) {
                  found_sw=1;
                }
                else if (set_data_data_b(column_s,work_a)) {
                  found_sw=1;
                }
                else {
                  return set_data_err_b(s2_si);
                }
              }
            }
            else {
              // N kinds compare against another column, so the name is only aliased.
              compare_s=z_mt_n.set_alias_column_name_s(compare_s);
            }
            // The compared text is the SQL literal built from the found item by sql_data_s, and
            // the type mark comes from the lookup.
            if (1==found_sw) {
              data_n=set_data_data_n;
              compare_s=set_data_data_s;
              type_c_ni.c=set_data_type_c;
              compare_s=z_mt_n.sql_data_s(data_n,like_kind_s);
            }
            if (-5==dot_i) {
              column_s=z_mt_n.set_alias_column_name_s(column_s);
            }
            // With N, "T.QTY" contributes QTY. With the default -5 the column is aliased and used
            // whole; with -9 it is omitted.
            value_s=(-9==dot_i?"":z_n.substring_s(column_s,-1>dot_i?0:++dot_i))+op_s+op2_s+compare_s;
            stage=st_done;
            break;
          }
          // "_A_C" returns the letter's position in the alphabet, 3, as a number; only a single
          // letter A–Z is accepted.
          if (z_n.starts_with_b(key_s,"_A_")) {
            value_s="";
            if (4==z_n.length(key_s) && 'A'<=z_n.get_c(key_s,3) && 'Z'>=z_n.get_c(key_s,3)) {
              value_s=z_n.to_string_s(z_n.get_c(key_s,3)-65+1);
              stage=st_number;
              break;
            }
            return set_data_err_b(s2_si);
          }
          // The reverse mapping: "_A3" gives "C". The number must lie in 1..26.
          if (z_n.starts_with_b(key_s,"_A") && 2<z_n.length(key_s)) {
            value_s="";
            i=z_n.to_int(z_n.substring_s(key_s,2),'-',0,1);
            if (z_n.length(key_s)>2 && z_n.return_b && 0<i && 27>i) {
              value_s=""+(char)(65+i-1);
              stage=st_value;
              break;
            }
            return set_data_err_b(s2_si);
          }
          // _NAMEn returns name_s of entry n of data_a, where n runs from 1 to count-1. _NAME##
          // and _NAME$$ give an empty string.
          if (z_n.starts_with_b(key_s,"_NAME")) {
            if (z_n.equal_b(key_s,"_NAME##","_NAME$$")) {
              value_s="";
              stage=st_value;
              break;
            }
            i=z_n.to_int(z_n.substring_s(key_s,5),'-',0,1);
            if (z_n.length(key_s)>5 && z_n.return_b) {
              if (1>i || z_n.count(data_a)<=i) {
                z_n.err_s="bad number count["+i+"]";
                return false;
              }
            }
            else {
              return set_data_err_b(s2_si);
            }
            value_s=((ii_data_l)z_n.get_n(data_a,i)).name_s;
            stage=st_value;
            break;
          }
          // _SELECT1 opens a SELECT list, with the edited sql_select_s inserted when present.
          // Every other _SELECTn adds a comma, followed by the select text of entry n.
          if (z_n.starts_with_b(key_s,"_SELECT")) {
            if (z_n.equal_b(key_s,"_SELECT##","_SELECT$$")) {
              value_s="SELECT ' '";
              stage=st_value;
              break;
            }
            i=z_n.to_int(z_n.substring_s(key_s,7),'-',0,1);
            if (z_n.length(key_s)>7 && z_n.return_b) {
              if (1>i || z_n.count(data_a)<=i) {
                z_n.err_s="bad number count["+i+"]";
                return false;
              }
            }
            else {
              return set_data_err_b(s2_si);
            }
            // _SELECT## and _SELECT$$ give "SELECT ' '", which serves as a complete placeholder
            // select.
            value_s=(!z_n.equal_b(key_s,"_SELECT1")?",":"SELECT "+(!z_n.equal_b(sql_select_s,"")?z_mt_n.edit_s(sql_select_s)+" ":""))+select_s((ii_data_l)z_n.get_n(data_a,i));
            stage=st_value;
            break;
          }
          // _O_TABLEn is 1-based, so "_O_TABLE2" reads o_table_sx[1]. An out-of-range or
          // non-numeric index gives "?????" rather than an error.
          if (z_n.starts_with_b(key_s,"_O_TABLE")) {
            i=z_n.to_int(z_n.substring_s(key_s,8),'-',0,1)-1;
            if (0>i || z_n.count(o_table_sx)<=i) {
              value_s="?????";
            }
            else {
              value_s=o_table_sx[i];
            }
            stage=st_value;
            break;
          }
          ii_zz_l edit_ni=new ii_zz_l();
          // _TEXT1 to _TEXT6 index text_sx directly with that number and pass it through edit_b.
          if (z_n.starts_with_b(key_s,"_TEXT")) {
            value_s="";
            i=z_n.to_int(z_n.substring_s(key_s,5),'-',0,1);
            if (z_n.length(key_s)>5 && z_n.return_b && 0<i && 7>i) {
              z_mt_n.edit_b(edit_ni,text_sx[i]);
              value_s=edit_ni.s;
              stage=st_value;
              break;
            }
            return set_data_err_b(s2_si);
          }
          // _EXE_PARAMETERn is 1-based into z_n.parameter_sx. A missing list or index silently
          // gives an empty string.
          if (z_n.starts_with_b(key_s,"_EXE_PARAMETER")) {
            value_s="";
            i=z_n.to_int(z_n.substring_s(key_s,14),'-',0,1);
            if (z_n.return_b && 0<i && null!=z_n.parameter_sx && i-1<z_n.count(z_n.parameter_sx)) {
              value_s=z_n.parameter_sx[i-1];
            }
            stage=st_value;
            break;
          }
          // "_ORDER_BY1" gives "ORDER BY 1", the ## and $$ forms give " ", and any other form such
          // as "_ORDER_BY3" gives ",3".
          if (z_n.starts_with_b(key_s,"_ORDER_BY")) {
            value_s=!z_n.equal_b(key_s,"_ORDER_BY1")?(!z_n.equal_b(key_s,"_ORDER_BY##","_ORDER_BY$$")?","+z_n.substring_s(key_s,9):" "):"ORDER BY 1";
            stage=st_value;
            break;
          }
          // _ORDERn emits numeric ORDER BY positions. The leading text lives in order_by_s and
          // becomes "," after each emitted item, so _ORDER1 then _ORDER2 (entry 2 marked D) gives
          // "ORDER BY 1" and ",2 DESC".
          if (z_n.starts_with_b(key_s,"_ORDER")) {
            if (z_n.equal_b(key_s,"_ORDER##","_ORDER$$")) {
              value_s=" ";
              order_by_s="ORDER BY ";
              stage=st_value;
              break;
            }
            i=z_n.to_int(z_n.substring_s(key_s,6),'-',0,1);
            if (z_n.length(key_s)>6 && z_n.return_b) {
              // _ORDER1 prefixes cube_rollup_s, which the most recent _GROUP1 set, so the group
              // keys have to be expanded before the order keys.
              if (1==i) {
                order_by_s=cube_rollup_s+"ORDER BY ";
              }
              string desc_s="";
              if (z_n.count(data_a)>i) {
                // mark3 C suppresses the item. mark3 D appends DESC. Positions beyond data_a are
                // emitted without either check.
                if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a,i)).mark3_s,"C")) {
                  value_s="";
                  stage=st_value;
                  break;
                }
                if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a,i)).mark3_s,"D")) {
                  desc_s=" DESC";
                }
              }
              value_s=order_by_s+z_n.substring_s(key_s,6)+desc_s;
              order_by_s=",";
              stage=st_value;
              break;
            }
          }
          // _GROUPn emits GROUP BY items for data entries whose mark4 is G. The leading text lives
          // in group_by_s and becomes "," after each emitted item.
          if (z_n.starts_with_b(key_s,"_GROUP")) {
            if (z_n.equal_b(key_s,"_GROUP##","_GROUP$$")) {
              value_s=" ";
              group_by_s="GROUP BY ";
              stage=st_value;
              break;
            }
            i=z_n.to_int(z_n.substring_s(key_s,6),'-',0,1);
            if (z_n.length(key_s)>6 && z_n.return_b) {
              // _GROUP1 resets the state. For db_c I, M and O it may open CUBE( or ROLLUP(
              // according to CONTROL_IX and store the closing ") " in cube_rollup_s.
              if (1==i) {
                cube_rollup_s="";
                group_by_s="GROUP BY ";
                if (z_n.equal_b(z_n.db_c,'I','M','O')) {
                  if (CONTROL_IX[C_CUBE]==1) {
                    group_by_s=group_by_s+"CUBE(";
                    cube_rollup_s=") ";
                  }
                  else if (CONTROL_IX[C_ROLLUP]==1) {
                    group_by_s=group_by_s+"ROLLUP(";
                    cube_rollup_s=") ";
                  }
                }
              }
              // Entries out of range or not marked G produce nothing and leave group_by_s
              // unchanged, so the next emitted item still gets the correct lead.
              if (z_n.count(data_a)<=i || !z_n.equal_b(((ii_data_l)z_n.get_n(data_a,i)).mark4_s,"G")) {
                value_s="";
                stage=st_value;
                break;
              }
              value_s=group_by_s+select_s((ii_data_l)z_n.get_n(data_a,i));
              group_by_s=",";
              stage=st_value;
              break;
            }
          }
          // _SQL_VALUE_n reads the n-th stored result value, 1-based. A value beyond sql0_a gives
          // an empty string, while n below 1 is an error.
          if (z_n.starts_with_b(key_s,"_SQL_VALUE_")) {
            i=z_n.to_int(z_n.substring_s(key_s,11),'-',0,1);
            if (z_n.length(key_s)>11 && z_n.return_b) {
              if (1>i) {
                z_n.err_s="bad _SQL_VALUE_["+i+"]";
                return false;
              }
            }
            else {
              return set_data_err_b(s2_si);
            }
            if (z_n.count(sql0_a)<i) {
              value_s="";
            }
            else {
              // The pre-decrement turns n into a 0-based index, which the column arithmetic below
              // also uses.
              value_s=(string)z_n.get_n(sql0_a,--i);
            }
            // The type comes from the column the value falls in. With 3 columns, n=5 gives index 4
            // and entry 1+4%3 = 2 of data_a. With no columns i equals the data_a count, so the
            // type is left unchanged.
            i=0!=sql_column_cnt_ix[0]?1+i%sql_column_cnt_ix[0]:z_n.count(data_a);
            if (z_n.count(data_a)>i) {
              type_c_ni.c=z_n.get_c(((ii_data_l)z_n.get_n(data_a,i)).type1_s,0);
            }
            stage=st_value;
            break;
          }
          // Permission keys are parsed by total length, and each form passes its parts to _pmx_s
          // along with the key.
          if (z_n.starts_with_b(key_s,"_MP_") || z_n.starts_with_b(key_s,"_MX_") || z_n.starts_with_b(key_s,"_WP_") || z_n.starts_with_b(key_s,"_WX_")) {
            // Length 8, as in "_MP_ABCD": the last four characters are the permission, with the
            // current real_test_s and in/out mark.
            if (8==z_n.length(key_s)) {
              value_s=_pmx_s(key_s,z_n.real_test_s,z_n.inp_out_s,z_n.substring_s(key_s,4,4));
              stage=st_value;
              break;
            }
            // Length 13, as in "_MP_REAL_ABCD": REAL or TEST comes from index 4 and the permission
            // from index 9.
            if (13==z_n.length(key_s) && '_'==z_n.get_c(key_s,8)) {
              value_s=_pmx_s(key_s,z_n.substring_s(key_s,4,4),z_n.inp_out_s,z_n.substring_s(key_s,9,4));
              stage=st_value;
              break;
            }
            // The M forms accept only those two lengths; the in/out variants below apply to the W
            // forms.
            if ('M'==z_n.get_c(key_s,2)) {
              return set_data_err_b(s2_si);
            }
            // Length 10, as in "_WP_I_ABCD": the one-letter in/out mark comes from index 4 and the
            // permission from index 6.
            if (10==z_n.length(key_s) && '_'==z_n.get_c(key_s,5)) {
              value_s=_pmx_s(key_s,z_n.real_test_s,z_n.substring_s(key_s,4,1),z_n.substring_s(key_s,6,4));
              stage=st_value;
              break;
            }
            // Length 12, as in "_WP_INP_ABCD": the three-letter mark comes from index 4 and the
            // permission from index 8.
            if (12==z_n.length(key_s) && '_'==z_n.get_c(key_s,7)) {
              value_s=_pmx_s(key_s,z_n.real_test_s,z_n.substring_s(key_s,4,3),z_n.substring_s(key_s,8,4));
              stage=st_value;
              break;
            }
            // Length 15, as in "_WP_REAL_I_ABCD": REAL from index 4, the mark from index 9, the
            // permission from index 11.
            if (15==z_n.length(key_s) && '_'==z_n.get_c(key_s,8) && '_'==z_n.get_c(key_s,10)) {
              value_s=_pmx_s(key_s,z_n.substring_s(key_s,4,4),z_n.substring_s(key_s,9,1),z_n.substring_s(key_s,11,4));
              stage=st_value;
              break;
            }
            // Length 17, as in "_WP_REAL_INP_ABCD": REAL from index 4, the three-letter mark from
            // index 9, the permission from index 13.
            if (17==z_n.length(key_s) && '_'==z_n.get_c(key_s,8) && '_'==z_n.get_c(key_s,12)) {
              value_s=_pmx_s(key_s,z_n.substring_s(key_s,4,4),z_n.substring_s(key_s,9,3),z_n.substring_s(key_s,13,4));
              stage=st_value;
              break;
            }
            return set_data_err_b(s2_si);
          }
          // The first item (1, ## or $$) gives nothing and every later number gives the joiner.
          // This check has to come before the _UNION one, because "_UNION" is also a prefix of
          // these keys.
          if (z_n.starts_with_b(key_s,"_UNION_ALL")) {
            if (z_n.equal_b(key_s,"_UNION_ALL1","_UNION_ALL##","_UNION_ALL$$")) {
              value_s="";
            }
            else {
              value_s="UNION ALL";
            }
            stage=st_value;
            break;
          }
          // _UNION follows the same rule as _UNION_ALL but with the plain UNION joiner.
          if (z_n.starts_with_b(key_s,"_UNION")) {
            if (z_n.equal_b(key_s,"_UNION1","_UNION##","_UNION$$")) {
              value_s="";
            }
            else {
              value_s="UNION";
            }
            stage=st_value;
            break;
          }
          // _FROMn returns join entry n (1..count of join_a), expanded through edit_b. _FROM##
          // gives " ". Names such as _FROM_COUNT were already handled by the switch.
          if (z_n.starts_with_b(key_s,"_FROM")) {
            if (z_n.equal_b(key_s,"_FROM##","_FROM$$")) {
              value_s=" ";
              stage=st_value;
              break;
            }
            i=z_n.to_int(z_n.substring_s(key_s,5),'-',0,1);
            if (z_n.length(key_s)>5 && z_n.return_b) {
              if (1>i || z_n.count(join_a)<i) {
                z_n.err_s="over (_FROM"+i+" > _FROM_COUNT("+z_n.count(join_a)+"))";
                return false;
              }
              // z_n.x_s is set to the alias of the matching join before the edit, so the edit sees
              // that alias.
              z_n.x_s=z_mt_n.alias_s((string)z_n.get_n(join_alias_my_a,i-1));
              value_s=(string)z_n.get_n(join_a,i-1);
              z_mt_n.edit_b(edit_ni,value_s);
              value_s=edit_ni.s;
              stage=st_value;
              break;
            }
          }
          // _WHEREn emits the WHERE text of set entry n. The joiner lives in where_and_s, which
          // _WHERE## and _WHERE1 reset to WHERE and every non-empty item switches to AND.
          if (z_n.starts_with_b(key_s,"_WHERE")) {
            if (z_n.equal_b(key_s,"_WHERE##","_WHERE$$")) {
              value_s=" ";
              where_and_s="WHERE";
              stage=st_value;
              break;
            }
            i=z_n.to_int(z_n.substring_s(key_s,6),'-',0,1);
            if (z_n.length(key_s)>6 && z_n.return_b) {
              if (1>i || z_n.count(set_a)<=i) {
                z_n.err_s="over (_WHERE"+i+" > _SET_COUNT("+(z_n.count(set_a)-1)+"))";
                return false;
              }
              // With "A=1" in set entry 1 and "B=2" in entry 2 the output is " WHERE(A=1)" then "
              // AND  (B=2)". Empty conditions produce nothing and leave the joiner unchanged.
              if (1==i) {
                where_and_s="WHERE";
              }
              if (z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(set_a,i)).where_s),"")) {
                value_s="";
              }
              else {
                // Only the AND form gets two extra spaces before the parenthesis.
                value_s=" "+where_and_s+(!z_n.equal_b(where_and_s,"AND")?"":"  ")+"("+z_n.trim_s(((ii_data_l)z_n.get_n(set_a,i)).where_s)+")";
                where_and_s="AND";
              }
              stage=st_value;
              break;
            }
          }
          // _LEFTn builds a LEFT OUTER JOIN for data entry n when it refers to a dictionary table.
          // z_n.x_s receives the alias computed from the entry.
          if (z_n.starts_with_b(key_s,"_LEFT")) {
            if (z_n.equal_b(key_s,"_LEFT##","_LEFT$$")) {
              value_s=" ";
              stage=st_value;
              break;
            }
            i=z_n.to_int(z_n.substring_s(key_s,5),'-',0,1);
            if (z_n.length(key_s)>5 && z_n.return_b) {
              if (1>i || z_n.count(data_a)<=i) {
                z_n.err_s="over (_LEFT"+i+" > _DATA_COUNT("+(z_n.count(data_a)-1)+"))";
                return false;
              }
              ii_zz_l alias_a_ni=new ii_zz_l();
              ii_zz_l alias_b_ni=new ii_zz_l();
              ii_zz_l alias_c_ni=new ii_zz_l();
              ii_zz_l alias_d_ni=new ii_zz_l();
              z_n.x_s=z_mt_n.alias_s(alias_a_ni,alias_b_ni,alias_c_ni,alias_d_ni,(ii_data_l)z_n.get_n(data_a,i));
              // The join is produced only when alias_s reports its first three flags as 0 and the
              // fourth as non-zero; in all other cases the result is empty.
              if (0!=alias_c_ni.i || 0==alias_d_ni.i || 0!=alias_b_ni.i || 0!=alias_a_ni.i) {
                value_s="";
                stage=st_value;
                break;
              }
              // Only entries whose dictionary_check_s starts with SECTION2, SELECT2 or LISTBOX2
              // are joined.
              if (!z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a,i)).dictionary_check_s,"SECTION2") && !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a,i)).dictionary_check_s,"SELECT2") && !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a,i)).dictionary_check_s,"LISTBOX2")) {
                value_s="";
                stage=st_value;
                break;
              }
              // The ?_X? markers are placeholders that edit_b expands, along with the rest of the
              // join text.
              value_s="LEFT OUTER JOIN "+((ii_data_l)z_n.get_n(data_a,i)).dictionary_table_s+" ?_X?"+z_n.new_line_s()+" ON  "+z_mt_n.set_alias_s(z_n.trim_s(((ii_data_l)z_n.get_n(data_a,i)).name_s))+"."+z_n.dot_string_s(((ii_data_l)z_n.get_n(data_a,i)).name_s)+"=?_X?."+((ii_data_l)z_n.get_n(data_a,i)).dictionary_left_s;
              z_mt_n.edit_b(edit_ni,value_s);
              value_s=edit_ni.s;
              stage=st_value;
              break;
            }
          }
          // A plain numbered key such as "_3" returns the aliased column name of data entry 3,
          // which must lie in 1..count-1.
          i=z_n.to_int(z_n.substring_s(key_s,1),'-',0,1);
          if (z_n.length(key_s)>1 && z_n.return_b) {
            if (1>i || z_n.count(data_a)<=i) {
              z_n.err_s="bad (data count["+i+"])";
              return false;
            }
            value_s=z_mt_n.set_alias_column_name_s(((ii_data_l)z_n.get_n(data_a,i)).name_s);
            stage=st_value;
            break;
          }
        }
        // i is the starting index handed to find_name_b through find_name_i.
        i=0;
        // A one-character key skips the prefix handling and goes straight to the data lookup.
        if (2>z_n.length(key_s)) {
          stage=st_lookup;
          break;
        }
        int link_sw=0;
        // A '^' link is rewritten into an '@' fixed name. With real_test REAL, "^ABC_XY" becomes
        // "@ZZZZZZ_LINK_ABC_R_XY", while "^ABC", or an underscore too early or at the end, uses
        // the whole rest followed by _R_ and job_permission_s.
        if (z_n.starts_with_b(key_s,"^")) {
          link_sw=1;
          int under_i=z_n.index(key_s,'_');
          // under_i below 2 means there is no name part before the underscore, so the rest is used
          // whole.
          if (2>under_i || under_i+1==z_n.length(key_s)) {
            key_s="@ZZZZZZ_LINK_"+z_n.substring_s(key_s,1)+"_"+z_n.substring_s(z_n.real_test_s,0,1)+'_'+job_permission_s;
          }
          else {
            key_s="@ZZZZZZ_LINK_"+z_n.substring_s(key_s,1,under_i-1)+"_"+z_n.substring_s(z_n.real_test_s,0,1)+'_'+z_n.substring_s(key_s,under_i+1);
          }
        }
        // '@' names are searched in z_n.fix_a and are refused when program_c is 'F'.
        if (z_n.starts_with_b(key_s,"@")) {
          if ('F'==z_mt_n.program_c) {
            z_n.err_s="bad (data name file-job @..) ("+s2_si+")";
            return false;
          }
          // find_name_b takes its starting index from find_name_i and leaves the index and the
          // found item in find_name_i and find_name_data_n. Both are copied back right after the
          // call.
          find_name_i=i;
          bool fixed_found_b=find_name_b(z_n.substring_s(key_s,1),z_n.fix_a);
          i=find_name_i;
          data_n=find_name_data_n;
          if (fixed_found_b) {
            if (1==link_sw) {
              value_s="I_"+z_n.system_s+"_"+data_n.data_s;
              stage=st_value;
              break;
            }
            stage=st_found;
            break;
          }
          // A missing fixed name gives an empty value when CONTROL_IX[C_ERROR] is non-zero;
          // otherwise it ends through set_data_err_b.
          if (0!=CONTROL_IX[C_ERROR]) {
            value_s="";
            stage=st_value;
            break;
          }
          return set_data_err_b(s2_si);
        }
        // '&' names are searched in table_a. "&.X" is first expanded with table_alias_s, so alias
        // T gives "&T.X".
        if (z_n.starts_with_b(key_s,"&")) {
          find_name_i=i;
          // Only a name beginning "&." is expanded; any other '&' name is searched as written.
          bool table_found_b=find_name_b(!z_n.starts_with_b(key_s,"&.")?key_s:"&"+table_alias_s+z_n.substring_s(key_s,1),table_a);
          i=find_name_i;
          data_n=find_name_data_n;
          if (table_found_b) {
            stage=st_found;
            break;
          }
          return set_data_err_b(s2_si);
        }
        // '$' names read the old data of the current program and are refused when program_c is
        // 'T'. The value and type are copied before the found test, so a miss can still leave them
        // changed.
        if (z_n.starts_with_b(key_s,"$")) {
          if ('T'==z_mt_n.program_c) {
            z_n.err_s="bad (data name time-job $..) ("+s2_si+")";
            return false;
          }
          bool old_found_b=set_old_data_data_b(z_n.substring_s(key_s,1));
          value_s=set_data_data_s;
          type_c_ni.c=set_data_type_c;
          if (old_found_b) {
            stage=st_value;
            break;
          }
          // When no old value exists, $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_n fall back to the
          // program list, with defaults "0" or "" if nothing qualifies.
          if (z_n.equal_b(key_s,"$_SQL_COUNT","$_SQL_COLUMN") || z_n.starts_with_b(key_s,"$_SQL_VALUE_")) {
            if (z_n.equal_b(key_s,"$_SQL_COUNT","$_SQL_COLUMN")) {
              value_s="0";
              stage=st_number;
            }
            else {
              value_s="";
              stage=st_value;
            }
            // The walk starts at the second-to-last entry of program_list_n.a, skips entries whose
            // program_s is NOT, and stops at the first remaining one.
            for (int p=z_n.count(z_mt_n.program_list_n.a)-2; 0<=p; p--) {
              if (z_n.equal_b(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,p)).program_s,"NOT")) {
                continue;
              }
              if (z_n.starts_with_b(key_s,"$_SQL_VALUE_")) {
                i=z_n.to_int(z_n.substring_s(key_s,12),'-',0,1);
                if (z_n.length(key_s)>12 && z_n.return_b) {
                  if (1>i) {
                    return set_data_err_b(s2_si);
                  }
                }
                else {
                  return set_data_err_b(s2_si);
                }
                // This follows the same 1-based rule and column-type arithmetic as _SQL_VALUE_n,
                // applied to the other program's sql0_a, column count and data_a.
                if (z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,p)).sql0_a)>=i) {
                  value_s=(string)z_n.get_n(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,p)).sql0_a,--i);
                }
                i=0!=((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,p)).sql_column_cnt_ix[0]?1+i%((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,p)).sql_column_cnt_ix[0]:z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,p)).data_a);
                if (z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,p)).data_a)>i) {
                  type_c_ni.c=z_n.get_c(((ii_data_l)z_n.get_n(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,p)).data_a,i)).type1_s,0);
                }
                break;
              }
              if (z_n.equal_b(key_s,"$_SQL_COUNT")) {
                value_s=""+((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,p)).sql_record_cnt_ix[0];
                stage=st_number;
                break;
              }
              if (z_n.equal_b(key_s,"$_SQL_COLUMN")) {
                value_s=""+((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,p)).sql_column_cnt_ix[0];
                stage=st_number;
                break;
              }
            }
            break;
          }
          return set_data_err_b(s2_si);
        }
        // '#' names are searched in z_n.common_a. A 'T' program may use them only when z_n.sw_cgi
        // is non-zero.
        if (z_n.starts_with_b(key_s,"#")) {
          if ('T'==z_mt_n.program_c && 0==z_n.sw_cgi) {
            z_n.err_s="bad (data name time-job #..) ("+s2_si+")";
            return false;
          }
          find_name_i=i;
          bool common_found_b=find_name_b(key_s,z_n.common_a);
          i=find_name_i;
          data_n=find_name_data_n;
          if (common_found_b) {
            stage=st_found;
            break;
          }
          // A missing '#' name is an error only when sw_ii is 1; otherwise it yields an empty
          // value.
          if (1==sw_ii) {
            z_n.err_s="not found (data name) (#"+s2_si+")";
            return false;
          }
          value_s="";
          stage=st_value;
          break;
        }
        // '!' names always resolve to an empty string. They are refused for 'T' programs and while
        // now_kind_s starts with STOP.
        if (z_n.starts_with_b(key_s,"!")) {
          if ('T'==z_mt_n.program_c) {
            z_n.err_s="bad (data name time-job !..) ("+s2_si+")";
            return false;
          }
          if (z_n.starts_with_b(now_kind_s,"STOP")) {
            z_n.err_s="bad (data name STOP.. !..) ("+s2_si+")";
            return false;
          }
          value_s="";
          stage=st_value;
          break;
        }
        // Any other key leaves stage at 0 or 1 so that the ordinary data lookup below runs.
        break;
      }
      // Ordinary names are searched in data_a, then set_a, then work_a. The first hit wins, so a
      // name in data_a hides the same name in the later lists.
      if (st_lookup>=stage) {
        if (set_data_data_b(key_s,data_a)) {
          stage=st_set_data;
        }
        else if (set_data_data_b(key_s,set_a)) {
          stage=st_set_data;
        }
        else if (set_data_data_b(key_s,work_a)) {
          stage=st_set_data;
        }
        else {
          return set_data_err_b(s2_si);
        }
      }
      // set_data_data_b reports its result through the members set_data_data_n, set_data_data_s
      // and set_data_type_c, which are read here.
      if (st_set_data>=stage) {
        data_n=set_data_data_n;
        value_s=set_data_data_s;
        type_c_ni.c=set_data_type_c;
        stage=st_done;
      }
      // Fixed, table and common hits take the item's text and the first character of its type1_s,
      // or a blank for an empty type.
      if (st_found>=stage) {
        value_s=data_n.data_s;
        type_c_ni.c=1<=z_n.length(data_n.type1_s)?(char)z_n.get_c(data_n.type1_s,0):' ';
        stage=st_done;
      }
      // Both the set_data and found blocks end by setting st_done, so only the number and value
      // stages reach this block and the next. Number results get type '+', and both lose data_n.
      if (st_number>=stage) {
        type_c_ni.c='+';
      }
      // Clearing data_n is what later makes item-specific suffixes fail for system values and
      // computed numbers.
      if (st_value>=stage) {
        data_n=null;
      }
      // Literal results (stage 8) skip this block and return the text already placed in s_ni.s.
      if (st_done>=stage) {
        if (-1==from_ni.i) {
          s_ni.s=value_s;
        }
        else {
          // The range read from brackets is applied by passing the from bound, the to bound (-1
          // when none was given) and the fill flag to set_unicode_s; NAME[3;5] calls it with 3, 5
          // and 1.
          s_ni.s=z_n.set_unicode_s(value_s,from_ni.i,to_ni.i,fill_i);
        }
        // Suffixes are applied to the text after any range. The generic ones work on any result;
        // the group in the final else needs a data item.
        if (!z_n.equal_b(suffix_s,"")) {
          if (z_n.equal_b(suffix_s,"@COUNT")) {
            s_ni.s=z_n.to_string_s(z_n.unicode_length(s_ni.s));
            type_c_ni.c='+';
          }
          else if (z_n.equal_b(suffix_s,"@FORM_LENGTH")) {
            s_ni.s=z_n.to_string_s(z_n.form_length(s_ni.s));
            type_c_ni.c='+';
          }
          else if (z_n.equal_b(suffix_s,"@LENGTH")) {
            s_ni.s=z_n.to_string_s(z_n.length(s_ni.s));
            type_c_ni.c='+';
          }
          else if (z_n.equal_b(suffix_s,"@LOWER")) {
            s_ni.s=z_n.lower_s(s_ni.s);
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@UPPER")) {
            s_ni.s=z_n.upper_s(s_ni.s);
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@ARG")) {
            s_ni.s=z_n.arg_set_s(s_ni.s);
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@CODE")) {
            // @CODE gives kind_code of the first character, or "1" for an empty text.
            s_ni.s=!z_n.equal_b(s_ni.s,"")?""+z_n.kind_code(z_n.get_c(s_ni.s,0)):"1";
            type_c_ni.c='+';
          }
          else if (z_n.equal_b(suffix_s,"@CODE39")) {
            s_ni.s=z_n.code39_s(s_ni.s);
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@DATE_GOOD")) {
            s_ni.s=z_n.date_good_s(s_ni.s,0);
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@DATETIME")) {
            s_ni.s=z_n.date_time_edit_s(s_ni.s,2);
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@DATETIME_GOOD")) {
            s_ni.s=z_n.date_time_good_s(s_ni.s);
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@DIGIT11")) {
            s_ni.s=z_n.digit11_s(s_ni.s);
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@EDIT_ERROR")) {
            z_mt_n.edit_b(s_ni,s_ni.s);
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@FULL_SIZE")) {
            s_ni.s=z_n.full_size_s(s_ni.s);
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@JAN")) {
            s_ni.s=z_n.jan_s(s_ni.s);
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@NEXT")) {
            s_ni.s=z_n.next_s(s_ni.s);
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@SPACE")) {
            // @SPACE replaces every character below space with a space. Unlike the other text
            // suffixes it leaves type_c_ni.c as it was.
            string src_s=s_ni.s;
            s_ni.s="";
            i=0;
            while (i<z_n.length(src_s)) {
              s_ni.s=s_ni.s+(' '<=z_n.get_c(src_s,i)?z_n.get_c(src_s,i):' ');
              i++;
            }
          }
          else if (z_n.equal_b(suffix_s,"@SPACE_ERASE")) {
            s_ni.s=z_n.replace_s(s_ni.s," ","");
            type_c_ni.c=' ';
          }
          else if (z_n.equal_b(suffix_s,"@TRIM")) {
            s_ni.s=z_n.trim_s(s_ni.s);
            type_c_ni.c=' ';
          }
          else {
            // Item-specific suffixes need data_n. After a system value or a computed number it is
            // null, and the call ends through set_data_err2_b with the suffix.
            if (null==data_n) {
              return set_data_err2_b(suffix_s);
            }
            if (z_n.equal_b(suffix_s,"@LENGTH0")) {
              s_ni.s=z_n.to_string_s(data_n.length0);
              type_c_ni.c='+';
            }
            else if (z_n.equal_b(suffix_s,"@LENGTH1")) {
              s_ni.s=z_n.to_string_s(data_n.length1);
              type_c_ni.c='+';
            }
            else if (z_n.equal_b(suffix_s,"@LENGTH2")) {
              s_ni.s=z_n.to_string_s(data_n.length2);
              type_c_ni.c='+';
            }
            else if (z_n.equal_b(suffix_s,"@MARK1")) {
              s_ni.s=z_n.to_string_s(data_n.mark1_c);
              type_c_ni.c=' ';
            }
            else if (z_n.equal_b(suffix_s,"@MARK2")) {
              s_ni.s=z_n.to_string_s(data_n.mark2_c);
              type_c_ni.c=' ';
            }
            else if (z_n.equal_b(suffix_s,"@MARK3")) {
              s_ni.s=data_n.mark3_s;
              type_c_ni.c=' ';
            }
            else if (z_n.equal_b(suffix_s,"@MARK4")) {
              s_ni.s=data_n.mark4_s;
              type_c_ni.c=' ';
            }
            else if (z_n.equal_b(suffix_s,"@OLD")) {
              // @OLD returns the item's saved text, data_save_s, with the item's own type mark
              // rather than a blank.
              s_ni.s=data_n.data_save_s;
              type_c_ni.c=1<=z_n.length(data_n.type1_s)?(char)z_n.get_c(data_n.type1_s,0):' ';
            }
            else if (z_n.equal_b(suffix_s,"@SELECT")) {
              s_ni.s=data_n.select_s;
              type_c_ni.c=' ';
            }
            else if (z_n.equal_b(suffix_s,"@TITLE")) {
              s_ni.s=data_n.title_s;
              type_c_ni.c=' ';
            }
            else if (z_n.equal_b(suffix_s,"@TYPE1")) {
              s_ni.s=data_n.type1_s;
              type_c_ni.c=' ';
            }
            else if (z_n.equal_b(suffix_s,"@TYPE2")) {
              s_ni.s=z_n.to_string_s(data_n.type2_c);
              type_c_ni.c=' ';
            }
            else if (z_n.equal_b(suffix_s,"@WHERE")) {
              s_ni.s=data_n.where_s;
              type_c_ni.c=' ';
            }
            else {
              return set_data_err2_b(suffix_s);
            }
          }
        }
      }
      // Reached by every successful path, including literals, empty references and suffix-adjusted
      // results.
      return true;
    }
}
