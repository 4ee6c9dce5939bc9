/*
 * Builds and runs the SQL for one record-level program step and resolves data names to the data
 * objects that step works on. program() reads a mode from the first character of opt4_s and a
 * table from opt1_s. It pairs the column names in key_sx and data_sx with the values in key_a and
 * data_a. It first selects the matching row, then either loads columns into data names or issues a
 * DELETE, an INSERT or an UPDATE. The edit helpers share a cursor, the edit field, over edit_s, so
 * prog_edit1_b or prog_edit2_b must reset it before edit_left_b or edit_word_b scan the text.
 */
using System.Collections;
using System.Net.Sockets;

public partial class ii_section_l
{
  ii_z_l       z_n;
  ii_z_mt_l    z_mt_n;
  ii_data_l    w_data_n;
  ii_read_l    read_n;
  bool        sw_e_program_b;
  bool        sw_p_program_b;
  bool        sw_n_program_b;
  string edit_s;
  string w_kind_s;
  string cmd2_s;
  string usr_s;
  //
  readonly       int CONTINUE_IF =-1;
  readonly       int CONTINUE_NORMAL = 0;
  readonly       int SKIP_NORMAL = 1;
  readonly       int SKIP_IF = 2;
  readonly       int IF_ERROR = 3;
  //
  bool        sw_counter_b = true;
  bool        sw_data_b = false;
  int         counter = 1;
  int         counter_len_0 = 1;
  int         counter_len_m = 1;
  int         counter_len_p = 1;
  int         counter_len_old_0 = 1;
  int         counter_len_old_m = 1;
  int         counter_len_old_p = 1;
  int         edit = 0;
  int         prog_cmd = 0;
  int         sw_continue = 0;
  int         sw_if_error = 0;
  int         sw_jump_null = 0;
  int         cnt_back_null = 0;
  /// <summary>
  /// Reserved names, each starting with an underscore.
  /// </summary>
  readonly  string[] RESERV_SX = new string[]{"_PART", "_JOB_PERMISSION", "_SQL_PERMISSION", "_WMI", "_CLICK", "_CODE", "_CODE39", "_DATE", "_DATE_GOOD", "_DIGIT11", "_EDIT", "_DATETIME", "_DATETIME_GOOD", "_EDIT_ERROR", "_ENVIRONMENT", "_SPACE", "_SPACE_ERASE", "_ESC", "_RETURN_SQL", "_FULL_SIZE", "_JAN", "_NEXT", "_REAL_TEST", "_TRACE", "_JOB", "_HEAD", "_TITLE", "_PASSWORD", "_SQL_LIMIT", "_PAGE_SW", "_LOGIN_PASSWORD", "_LOGIN_ID", "_UPPER", "_LOWER", "_X", "_SET", "_DATA", "_TRIM", "_HAVING", "_ARG", "_FIND_CHAR", "_FIND_CHAR_NOT", "_FIND_CHAR_LAST", "_FIND_CHAR_LAST_NOT", "_FIND_COUNT", "_FIND_STRING", "_FIND_STRING_NOT", "_FIND_STRING_LAST", "_FIND_STRING_LAST_NOT"};
  readonly  string[] RESERV2_SX = new string[]{"_SETUP", "_DB_SOFT", "_INSTANCE", "_SYSTEM", "_SYSTEM_NAME", "_SERVER_NAME", "_PASSWORD_LINK", "_PASSWORD_REAL", "_PASSWORD_TEST", "_PASSWORD64_CHECK", "_REGISTRY", "_REGISTRY_WRITE", "_LANG_SYSTEM", "_PERSON" };
  //
  char       edit_c = (char)0;
  ii_zz_l      cmd_s_n = new ii_zz_l();
  ii_zz_l      w_s_n = new ii_zz_l();
  //
  readonly  char[] FILE_CX = new char[]{':', '/', '\\'};
  //
  string  opt1_s = "", opt2_s = "", opt3_s = "", opt4_s = "", opt5_s = "", opt6_s = "";
  /// <summary>
  /// Each array starts with one empty entry, which program() treats as "no data columns".
  /// </summary>
  string[]       key_sx = new string[1], data_sx = new string[1];
  ArrayList      key_a = new ArrayList(), data_a = new ArrayList();
  ii_zz_l        prog_edit_s_n = new ii_zz_l();
  ii_zz_l        prog_edit_org_s_n = new ii_zz_l();
  bool           split_data_b = false;
  //-------------------------------------
  public ii_section_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
  {
    key_sx[0] = "";
    data_sx[0] = "";
    z_n = z_ni;
    z_mt_n = z_mt_ni;
    read_n = new ii_read_l(z_n);
  }
  //---------------------------------
  public bool edit_equal_left_b(string s1_si, string s2_si)
  {
    //left equal
    int i = edit;
    while (true)
    {
      // Reaching the end of s2_si while still on blanks means there is nothing to match.
      if (z_n.length(s2_si) <= i)
      {
        return false;
      }
      else if (' ' < z_n.get_c(s2_si, i))
      {
        break;
      }
      i++;
    }
    // Both sides are upper-cased, so the match ignores case, e.g. "set" matches " SET X".
    string s_s = z_n.upper_s(z_n.substring_s(s2_si, i));
    if (!z_n.starts_with_b(s_s, z_n.upper_s(s1_si)))
    {
      return false;
    }
    // The cursor only moves on success; on failure edit stays where it was.
    edit = i + z_n.length(s1_si);
    return true;
    //*********** Equal left *************
  }
  //****************************
  public string sql_insert_s(bool sw_program2_bi)
  {
    string s_s = "", s2_s = "(";
    // With sw_program2_bi, the extra name and value pair from z_mt_n leads both lists.
    if (sw_program2_bi)
    {
      s2_s += z_mt_n.z_insert_name_s();
      s_s = ",";
    }
    for (int j = 0; j < z_n.count(key_sx); j++)
    {
      s2_s += s_s + z_n.dot_string_s(key_sx[j]);
      s_s = ",";
    }
    if(sw_data_b)
    {
      for (int j = 0; j < z_n.count(data_sx); j++)
      {
        s2_s += s_s + z_n.dot_string_s(data_sx[j]);
        s_s = ",";
      }
    }
    s_s = "";
    s2_s += ")VALUES(";
    if (sw_program2_bi)
    {
      s2_s += z_mt_n.z_insert_value_s();
      s_s = ",";
    }
    for (int j = 0; j < z_n.count(key_a); j++)
    {
      s2_s += s_s + (string)z_n.get_n(key_a, j);
      s_s = ",";
    }
    if(sw_data_b)
    {
      for (int j = 0; j < z_n.count(data_a); j++)
      {
        // The data values are always joined with a comma, unlike the keys, which use the s_s
        // separator.
        s2_s += "," + (string)z_n.get_n(data_a, j);
      }
    }
    return s2_s + ")";
  }
  //--------------------------------------------------
  public int program()
  {
    //-----------------------
    //          I17
    //-----------------------
    string s_s, sep2_s = "";
    int cnt_i = 3;
    bool sw1_b = true;
    // Under PROGRAM2 sw1_b is false: no Z_CANCEL column is used, and deletes are physical.
    if (z_n.equal_b(cmd2_s, "PROGRAM2"))
    {
      sw1_b = false;
    }
    z_mt_n.program_n.sql_cnt_ix[cnt_i] = 0;
    // Except in load mode, or when no data columns are given, only one probe column is selected,
    // which later tests read as sql_a[0].
    if (z_n.get_c(opt4_s,0) != '0' || z_n.equal_b(z_n.trim_s(data_sx[0]), "") && z_n.count(data_sx) == 1)
    {
      // The Z_CANCEL=' ' filter is left off when mode is not '0' and sw_p_program_b is false, or
      // under PROGRAM2.
      s_s = "SELECT " + (!sw1_b? "' '" : "Z_CANCEL") + " FROM " + opt1_s + z_mt_n.db_n.lock1_s + sql_data_s(" WHERE ", " AND ", key_sx, "=", key_a) +  (z_n.get_c(opt4_s,0) != '0' && !sw_p_program_b || !sw1_b? "" : " AND Z_CANCEL=' '") + z_mt_n.db_n.lock2_s;
    } 
    else
    {
      s_s = "SELECT " + sql_data_s("", ",", data_sx) + " FROM " + opt1_s + z_mt_n.db_n.lock1_s + sql_data_s(" WHERE ", " AND ", key_sx, "=", key_a) + (z_n.get_c(opt4_s,0) != '0' && !sw_p_program_b || !sw1_b? "" : " AND Z_CANCEL=' '") + z_mt_n.db_n.lock2_s;
    }
    //
    if (z_mt_n.sql_n.sql_usr(s_s, usr_s) != 0)
    {
      return 1;
    }
    // Slot 3 holds this step's row count; cnt_i picks the slot.
    z_mt_n.program_n.sql_record_cnt_ix[cnt_i] = z_n.db_record_cnt;
    //
    if (z_n.get_c(opt4_s, 0) == '0')
    {
      //-----------------------
      // load (0)
      //-----------------------
      if (z_n.equal_b(z_n.trim_s(data_sx[0]), "") && z_n.count(data_sx) == 1)
      {
        return 0;
      }
      // Each selected column i is stored in the i-th data name; with no row, every name gets an
      // empty string.
      for (int i = 0; i < z_n.count(data_sx); i++)
      {
        if (!w_set_name_b(z_n.trim_s(data_sx[i])))
        {
          return 9;
        }
        if (w_data_set_b(z_n.db_record_cnt != 0 ? (string)z_n.get_n(z_mt_n.sql_n.sql_a, i) : "") != 0)
        {
          return 9;
        }
      }
      return 0;
      //***********************
    }
    //
    // IF
    if (sw_n_program_b)
    {
      if (z_n.db_record_cnt == 0 || !z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), ""))
      {
        if (z_n.equal_b(z_n.get_c(opt4_s, 0), '1', '3'))
        {
          return 0;
        }
      }
      else if (z_n.get_c(opt4_s, 0) == '2')
      {
        return 0;
      }
    }
    if (!sw_p_program_b)
    {
      // Unless sw_p_program_b is set, more than one matching row is always an error. One present
      // row is also an error in mode '2' when sw_e_program_b is false.
      if (1 < z_n.db_record_cnt || 0 < z_n.db_record_cnt && z_n.get_c(opt4_s, 0) == '2' && !sw_e_program_b && (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), "")))
      {
        z_n.err_s = "DATA COUNT (" + z_n.db_record_cnt + ") error";
        return 1;
      }
    }
    //
    // IF2
    if (z_n.db_record_cnt == 0 || !z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), ""))
    {
      if (z_n.equal_b(z_n.get_c(opt4_s, 0), '1', '3'))
      {
        if (!sw_e_program_b)
        {
          z_n.err_s = "DATA COUNT[0]";
          return 1;
        }
        if (z_n.get_c(opt4_s, 0) == '1' || z_n.get_c(opt4_s, 0) == '3' && sw_p_program_b && sw_e_program_b)
        {
          return 0;
        }
      }
    }
    if (z_n.get_c(opt4_s, 0) == '1')
    {
      //-----------------------
      // SQL DELETE 
      //-----------------------
      if (sw1_b)
      {
        s_s = "UPDATE " + opt1_s + " SET " + z_mt_n.z_update_s("CANCEL", "", "") + sql_data_s(" WHERE ", " AND ", key_sx, "=", key_a) + " AND Z_CANCEL=' '";
      }
      else
      {
        s_s = "DELETE FROM " + opt1_s + sql_data_s(" WHERE ", " AND ", key_sx, "=", key_a);
      }
    }
    else
    {
      //-----------------------
      // insert / update
      //-----------------------
      if (z_n.db_record_cnt == 0 && (z_n.get_c(opt4_s, 0) == '2' || z_n.get_c(opt4_s, 0) == '3' && sw_e_program_b))
      {
        s_s = "INSERT INTO " + opt1_s + sql_insert_s(sw1_b);
      }
      else if(sw_data_b || 0 < z_n.db_record_cnt && !z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), ""))
      {
        s_s = "UPDATE " + opt1_s + " SET ";
        if (sw1_b)
        {
          s_s += z_mt_n.z_update_s("ADD_CHANGE_PROGRAM", "", "");
          sep2_s = ",";
        }
        // The AND( col<>value OR ... ) group limits the UPDATE to rows whose data differs, or,
        // with Z_CANCEL, that are cancelled. An example is " AND(A<>1 OR B<>2 OR Z_CANCEL<>' ')".
        s_s += (!sw_data_b? "" : sql_data_s(sep2_s, ",", data_sx, "=", data_a)) + 
          sql_data_s(" WHERE ", " AND ", key_sx, "=", key_a) + (z_n.get_c(opt4_s, 0) != '3' || !sw_p_program_b || !sw1_b? "" : " AND Z_CANCEL=' '") + (!sw_data_b? "" : sql_data_s(" AND(", " OR ", data_sx, "<>", data_a) + (!sw1_b? "" : " OR Z_CANCEL<>' '") + ")");
      }
    }
    return z_mt_n.sql_n.sql_usr(s_s, usr_s);
    //***********************
  }
  //-------------------------
  bool prog_edit1_b(bool b_bi)
  {
    bool b_b = true;
    edit = 0;
    prog_edit_s_n.s = "";
    if(b_b=z_n.prog_word_b(prog_edit_org_s_n, "}"))
    {
      b_b = z_mt_n.edit_b(prog_edit_s_n, b_bi? z_n.lower_s(prog_edit_org_s_n.s) : prog_edit_org_s_n.s); 
    }
    edit_s = prog_edit_s_n.s;
    return b_b;
  }
  //-------------------------
  bool prog_edit2_b()
  {
    bool b_b = true;
    edit = 0;
    prog_edit_s_n.s = "";
    // Unlike prog_edit1_b, an opening "{" must come first; if it is missing, err_s names the
    // current command.
    if ((b_b = z_n.prog_left_b("{")) == false)
    {
      z_n.err_s = "({) not found  or command (" + cmd_s_n.s + ") error";
    }
    else if (b_b = z_n.prog_word_b(prog_edit_org_s_n, "}"))
    {
      b_b = z_mt_n.edit_b(prog_edit_s_n, prog_edit_org_s_n.s); 
    }
    edit_s = prog_edit_s_n.s;
    return b_b;
  }
  /// <summary>
  /// Line breaks are removed before splitting on commas, so a name list may span lines.
  /// </summary>
  string[] split_data_sx(ArrayList data_ai, string s_si)
  {
    int i;
    string[] s_sx = z_n.split_sx(z_n.replace_s(s_si, z_n.new_line_s(), ""), ',');
    z_n.clear_v(data_ai);
    for (i = 0; i < z_n.count(s_sx); i++)
    {
      // On the first unknown name, data_ai keeps only the values of the names before it, and
      // split_data_b is false.
      if (!z_mt_n.program_n.find_name_b(z_n.trim_s(s_sx[i])))
      {
        z_n.err_s = "NAME (" + z_n.trim_s(s_sx[i]) + ") not found";
        split_data_b = false;
        return s_sx;
      }
      z_n.add_v(data_ai, z_mt_n.sql_data_s(z_mt_n.program_n.find_name_data_n, ""));
    }
    split_data_b = true;
    return s_sx;
  }
  //------------------------------------------
  string sql_data_s(string sep1_si, string sep2_si, string[] name_sxi, string pat_si, ArrayList data_ai)
  {
    string s_s = "";
    for(int i = 0; i < z_n.count(name_sxi); i++)
     {
      s_s += (i != 0? sep2_si : sep1_si) + z_n.dot_string_s(name_sxi[i]) + pat_si + z_n.get_n(data_ai, i);
    }
    return s_s;
  }
  string sql_data_s(string sep1_si, string sep2_si, string[] name_sxi)
  {
    string s_s = "";
    for (int i = 0; i < z_n.count(name_sxi); i++)
    {
      s_s += (i != 0 ? sep2_si : sep1_si) + z_n.dot_string_s(name_sxi[i]);
    }
    return s_s;
  }
  public bool edit_left_b(string s_si)
  {
    return edit_equal_left_b(s_si, edit_s);
  }
  //-----------
  bool edit_word_b(ii_zz_l s_ni, string s_si)
  {
    ii_zz_l edit_n = new ii_zz_l();
    ii_zz_l edit_c_n = new ii_zz_l();
    edit_n.i = edit;
    // A "}" is appended so the word scan has an end marker even at the end of edit_s. The cursor
    // moves through a temporary object, and the stopping character is kept in edit_c.
    bool b_b = z_n.word_b(s_ni, edit_n, edit_c_n, this.edit_s + "}", s_si, 1);
    edit = edit_n.i;
    edit_c = edit_c_n.c;
    return b_b;
  }
  //-----------
  bool set_data_b(ii_zz_l s_ni, ii_zz_l c_ni, string s_si)
  {
    bool b_b;
    b_b = z_mt_n.program_n.set_data_b(s_ni, c_ni, s_si);
    return b_b;
  }
  //--------------------
  bool w_set_name_b(string s_si)
  {
    if (!z_n.equal_b(s_si, ""))
    {
      //-------
      // system
      //-------
      if (z_n.equal_b(s_si, "_COUNTER"))
      {
        sw_counter_b = true;
        // _COUNTER maps to the shared object at common_a index 0.
        w_data_n = (ii_data_l)z_n.get_n(z_n.common_a, 0);
        w_kind_s = "WORK";
        return true;
      }
      if (z_mt_n.program_n.find_name_b(s_si))
      {
        //-------
        // SW COMMON WORK KEEP
        //-------
        w_data_n = z_mt_n.program_n.find_name_data_n;
        w_kind_s = z_mt_n.program_n.find_name_kind_s;
        return true;
      }
      else if (z_n.to_upper_c(z_n.get_c(s_si, 0)) == 'W')
      {
        // work name
        // W data definition
        z_n.add_v(z_mt_n.program_n.work_a, new ii_data_l(s_si,z_n));
        w_data_n = (ii_data_l)z_n.get_n(z_mt_n.program_n.work_a, z_n.count(z_mt_n.program_n.work_a)-1);
        if (z_n.length(s_si) > 1)
        {
          // Digits after the W, as in W12, set length2 and type "-". E or F as the second letter
          // becomes the type, C sets no type, and any other letter gives "!". A bare "W" gets no
          // type.
          if ('0' <= z_n.get_c(s_si,1) && '9' >= z_n.get_c(s_si,1))
          {
            int i = 2;
            while (z_n.length(s_si) > i && ('0' <= z_n.get_c(s_si, i) && '9' >= z_n.get_c(s_si, i)))
            {
              i++;
            }
            w_data_n.length2 = z_n.to_int(z_n.substring_s(s_si,1,i - 1));
            w_data_n.type1_s = "-";
          }
          else if (z_n.equal_b(z_n.get_c(s_si, 1), 'E', 'F'))
          {
            w_data_n.type1_s = "" + z_n.get_c(s_si, 1);
          }
          else if (z_n.get_c(s_si, 1) != 'C')
          {
            w_data_n.type1_s = "!";
          }
        }
        w_kind_s = "WORK";
        return true;
      }
      else if (z_n.length(s_si) >= 2)
      {
        if (z_n.starts_with_b(s_si, "#"))
        {
          // common name
          if (z_mt_n.program_c == 'T' && z_n.sw_cgi == 0)
          {
            z_n.err_s = "TIME JOB Data name (" + s_si + ")error(#...)";
            return false;
          }
          w_data_n = z_mt_n.common_set_data_n(z_n.substring_s(s_si,1), "");
          w_kind_s = "COMMON";
          return true;
        }
        else if (z_n.starts_with_b(s_si, "%"))
        {
          // sw
          z_mt_n.get_name_add_b(z_n.sw_a, z_n.substring_s(s_si, 1));
          w_data_n = z_mt_n.get_name_data_n;
          w_kind_s = "SW";
          return true;
        }
        else if (z_n.starts_with_b(s_si, "!"))
        {
          // keep program name
          if (z_mt_n.program_c == 'T')
          {
            z_n.err_s = "TIME JOB Data name (" + s_si + ")error";
            return false;
          }
          if (z_n.starts_with_b(z_mt_n.program_n.now_kind_s, "STOP"))
          {
            z_n.err_s = "STOP_... Data name (" + s_si + ")error";
            return false;
          }
          // Every keep name shares the one object at common_a index 1, and is renamed on each
          // call.
          w_data_n = (ii_data_l)z_n.get_n(z_n.common_a, 1);
          w_data_n.name_s = s_si;
          w_kind_s = "KEEP";
          return true;
        }
        else if (z_n.starts_with_b(s_si, "@"))
        {
          z_n.err_s = "Data name SET (" + s_si + ")error";
          return false;
        }
      }
    }
    z_n.err_s = "Data name (" + s_si + ") not found";
    return false;
  }
  /// <summary>
  /// Runs section for the current entry of now_a, at index now_cnt, with "?" as the first argument.
  /// </summary>
  public int section(int prog_i)
  {
    return section("?", (ii_data_l)z_n.get_n(z_mt_n.program_n.now_a, z_mt_n.program_n.now_cnt), prog_i);
  }
}
