/// <summary>
/// Holds SQL text fragments for one target database dialect and builds qualified database names
/// from them. set_b takes a dialect letter and first resets a common baseline of fragments. It then
/// overwrites the fragments that differ in that dialect: name prefixes and separators, date and
/// time expressions, string functions, locking clauses, and the pieces of cursor loops, functions,
/// triggers and procedure calls. Other code reads these public fields and splices them together, so
/// they are shared mutable state reflecting the latest set_b call. db_s reads the prefixes and
/// separators, so its names only fit a dialect after set_b has run for that letter.
/// </summary>
public class ii_db_l
        {
/// <summary>
/// These three start null and are assigned only by set_b for a recognized letter; string
/// concatenation in db_s treats a null as empty text.
/// </summary>
public string m_test1_s,m_test2_s,link_s;
/// <summary>
/// Per-dialect scalar fragments; all start empty except from_s and for_s, which default to a comma
/// and become the FROM and FOR keywords in the 'D' and 'F' branches.
/// </summary>
public string 
  m_real1_s="",w_real1_s="",w_test1_s="" ,m_real2_s="",w_real2_s="",w_test2_s="" ,cursor1_s="",cursor2_s="",
  set1_s="", set2_s="" ,e_s="",d_s="" ,from_dual_s="" ,substr_s="" ,lock1_s="" ,now_date_s="" ,now0_s="" ,
  now8_s="" ,now17_s="" ,c_s="" ,cl_s="" ,cr_s="" ,lock2_s="" ,v_s="" ,ec_s="" ,sql_yyyymm_s="" ,
  sql_date_time_s="" ,sql_null_s="" ,end_s="" ,sql_length_s="" ,admin_s="" ,ix_s="" ,found_s="" ,not_found_s="" ,
  n_s="", grant_add_s="" ,sql_nchar_s="" ,sql_nvarchar_s="" ,sql_varchar_s="" ,repeat_s="" ,user_sep_s="" ,
  db_sep_s="" ,rd_data_s="" ,rd_index_s="" ,
  sql_char_set_s="",from_s=",",for_s=",",mod1_s="",mod2_s="",mod3_s=""; 
/// <summary>
/// Comma-separated list of column type keywords; it is readonly and does not vary with the dialect
/// letter.
/// </summary>
public readonly string CHECK_TYPE_S = "CHAR,NCHAR,DECIMAL,INT,FLOAT,VARCHAR,NVARCHAR,DATETIME,DATE";
/// <summary>
/// Both default to 1; set_b raises them only for 'I' (both 3), 'L' (utf8_get 3) and 'D' (utf8_get
/// 4), and the baseline never resets them.
/// </summary>
public int utf8_get=1,utf8_set=1; 
/// <summary>
/// Fragments for procedural SQL: c_ pieces frame a loop over O_CURSOR and cursor_ pieces a loop
/// over C_CURSOR, where the fetch pieces open the cursor and start the loop ahead of the FETCH ...
/// INTO text and the stop pieces end the loop and close the cursor; o_, object_, func_ and proc_
/// pieces shape variables, conditions, triggers, functions and calls.
/// </summary>
public string 
              c_begin1_s="",c_begin2_s="",c_begin3_s="",c_begin9_s="",o_fd_s="",o_fs_s="",o_wd_s="",
  o_ws_s="",o_end_sw_s="" ,c_cursor_s="" ,c_start_s="" ,c_fetch_s="" ,c_loop_s="" ,c_stop_s="" ,c_end0_s="" ,
  c_end1_s="" ,c_end2_s="" ,c_end3_s="" ,cursor_begin1_s="" ,cursor_begin2_s="" ,
                cursor_begin3_s="",cursor_begin9_s="",cursor_cursor_s="",
  cursor_start_s="",cursor_start_new_s="",cursor_fetch_s="" ,cursor_loop_s="" ,cursor_stop_s="" ,cursor_end0_s="" ,
  cursor_end1_s="" ,cursor_end2_s="" ,cursor_end3_s="" ,func_returns_s="" ,func_begin_s="" ,
  func_end_s="",o_in1_s="" ,o_in2_s="", o_set_s="",o_equal_s="",o_from_s="",o_default_s="",o_data_s="" ,
  o_data_sql_s="" ,o_l_s="" ,o_r_s="",o_then_s="",o_end_if_s="" ,o_new_s="" ,o_old_s="" ,
  o_end_s="",o_declare_s="",o_trig1_s="",o_trig2_s="",o_trig3_s="",
  object_begin_s="",object_end_s="",object_as_s="",object_main_s="",proc_s="",
  proc_l_s="",proc_r_s="",o_if_s="" ,find1_s="" ,find2_s="" ,find3_s="" ,trunc_s="TRUNC",day1_s="" ,
  day2_s="" ,day3_s="",week1_s="",week2_s="",date1_s="",date2_s="" ,date3_s="" ,date4_s="";



/// <summary>
/// Selection uses characters that z_ni.get_c reads from _pmx_si: position 2 equal to 'M' picks the
/// m_ prefixes, anything else the w_ prefixes, and real_test_si equal to "REAL" picks the real pair
/// over the test pair. A suffix follows unless _pmx_si is longer than 3 with 'X' at position 3. The
/// suffix is permission_si, then either part_si or, when position 1 is '_', "__" (empty if position
/// 2 is 'M'), then inp_out_si's first character unless position 2 is 'M'.
/// </summary>
public string db_s(string _pmx_si,string real_test_si,string inp_out_si,string permission_si,string part_si,char db_ci,ii_z_l z_ni)
   {
         // Middle part: for 'O', 'H' and 'D' a one-letter tag (inp_out_si's first character on the
         // w_ side, "D" on the m_ side), for 'F' "W" or "M", else nothing; then db_sep_s and
         // permission_si, dropped for 'D' and lower-cased for 'L'. Example after
         // set_b('M',"AB",...): w_ side, real, permission "P1", part_si "A", inp_out_si "IN", no
         // '_' or 'X' → "I_AB_R_W_P1.DBO." plus suffix "P1AI".
         return (z_ni.get_c(_pmx_si,2)!='M'?
              (z_ni.equal_b(real_test_si,"REAL")?w_real1_s:w_test1_s)+(z_ni.equal_b(db_ci,'O','H','D')?z_ni.substring_s(inp_out_si,0,1):'F'==db_ci?"W":"")+db_sep_s+('D'==db_ci?"":'L'==db_ci?z_ni.lower_s(permission_si):permission_si)+(z_ni.equal_b(real_test_si,"REAL")?w_real2_s:w_test2_s)
            : (z_ni.equal_b(real_test_si,"REAL")?m_real1_s:m_test1_s)+(z_ni.equal_b(db_ci,'O','H','D')?"D":'F'==db_ci?"M":"")+db_sep_s+('D'==db_ci?"":'L'==db_ci?z_ni.lower_s(permission_si):permission_si)+(z_ni.equal_b(real_test_si,"REAL")?m_real2_s:m_test2_s))+
              (!(3>=z_ni.length(_pmx_si)||'X'!=z_ni.get_c(_pmx_si,3))?"":
              permission_si+('_'==z_ni.get_c(_pmx_si,1)?'M'==z_ni.get_c(_pmx_si,2)?"":"__":part_si)+('M'==z_ni.get_c(_pmx_si,2)?"":z_ni.substring_s(inp_out_si,0,1)));
   }
/// <summary>
/// Recognized letters are 'M', 'O', 'I', 'P' or 'X', 'L', 'D', 'F' and 'H'; system_si goes into the
/// name prefixes, db_soft_si is read only for 'M', and z_ni supplies lower-casing, the OS letter
/// and environment lookup. Any other letter applies only the baseline, leaving name prefixes from
/// an earlier call.
/// </summary>
public int set_b(char db_ci,string system_si,string db_soft_si,ii_z_l z_ni)
   { 
   // The baseline is reassigned on every call, so a branch overrides only what differs. Branch
   // lines that prepend to c_fetch_s, cursor_fetch_s and cursor_begin9_s, or append to c_cursor_s
   // and cursor_cursor_s, build on these values, so they must run after this block; resetting
   // first keeps repeated calls from stacking prefixes. Fields absent here, such as cl_s, cr_s,
   // c_stop_s, cursor_stop_s, trunc_s, sql_char_set_s and rd_data_s, keep earlier values.
   user_sep_s="_";db_sep_s="_";
   from_dual_s="";v_s="V_";e_s=";";d_s="D";ix_s="";sql_length_s="LENGTH";grant_add_s="";
   o_fd_s="F_";o_fs_s="F_";o_wd_s="W_";o_ws_s="W_";c_begin1_s="";c_begin2_s="";c_begin3_s="";c_begin9_s="";
   c_cursor_s="DECLARE O_CURSOR CURSOR FOR ";c_start_s=";";c_fetch_s="FETCH O_CURSOR INTO ";
   c_loop_s="";o_end_sw_s="O_END_SW";c_end0_s="";c_end1_s="";c_end2_s="";
            c_end3_s="";cursor_begin1_s="";cursor_begin2_s="";cursor_begin3_s="";cursor_begin9_s=" DECLARE ";
   cursor_cursor_s=";DECLARE C_CURSOR CURSOR FOR ";cursor_start_s=";";cursor_fetch_s=" FETCH C_CURSOR INTO ";
   cursor_loop_s="";cursor_end0_s="";cursor_end1_s="";cursor_end2_s="";cursor_end3_s="";o_declare_s="DECLARE ";o_in1_s=" ";
   o_in2_s=" ";func_returns_s=" RETURNS ";func_begin_s="";func_end_s="";o_data_s=" D_";
   o_data_sql_s=" D_";o_set_s="SET ";o_equal_s="=";o_from_s="=";o_default_s=" DEFAULT ";o_l_s="";o_r_s="";
   o_then_s=" THEN ";o_end_if_s=" END IF;";o_new_s=" NEW.";o_old_s=" OLD.";o_if_s=" IF ";o_trig1_s=" AFTER UPDATE OR INSERT OR DELETE ON ";
   o_trig2_s="";o_trig3_s="";object_begin_s=" BEGIN ";object_end_s=" END;END ";object_as_s="";
   // mod1_s, mod2_s and mod3_s wrap a remainder: with operand A and 7 the baseline gives "A%7",
   // while every branch except 'M' and 'P'/'X' switches to "MOD(A,7)".
   o_end_s=" END;";object_main_s=" BEGIN ";proc_s="CALL";proc_l_s="(";proc_r_s=")";mod1_s="";mod2_s="%";mod3_s="";
   // 'M' dialect: "@"-prefixed variables, GETDATE-based time, SUBSTRING, CHARINDEX and DATALENGTH,
   // EXEC calls, and names ending in ".DBO.".
   if('M'==db_ci)
       { 
       d_s="@";
           // For system_si "AB", m_real1_s is "I_AB_R_M" and w_test1_s is "I_AB_T_W"; R or T
           // separates real from test, and the trailing M or W marks the m_ or w_ family.
           m_real1_s="I_"+system_si+"_R_M";m_real2_s=".DBO.";m_test1_s="I_"+system_si+"_T_M";
           m_test2_s=".DBO.";w_real1_s="I_"+system_si+"_R_W";w_real2_s=".DBO.";
           w_test1_s="I_"+system_si+"_T_W";w_test2_s=".DBO.";link_s=".";c_s="+";end_s="";
           // now0_s and now_date_s get the same expression through a chained assignment.
           ec_s=",";cursor1_s="DECLARE";cursor2_s="CURSOR FOR";set1_s="SELECT";set2_s="=";now0_s=now_date_s="GETDATE()";
           // CONVERT style 121 gives 'yyyy-mm-dd hh:mi:ss.mmm' in 23 characters; stripping '-',
           // ':', '.' and ' ' leaves 17 digits.
           now8_s="CONVERT(CHAR(8),GETDATE(),112)";now17_s="REPLACE(REPLACE(REPLACE(REPLACE(CONVERT(CHAR(23),GETDATE(),121),'-',''),':',''),'.',''),' ','')";
           substr_s="SUBSTRING";lock1_s="(UPDLOCK)";lock2_s="";
           sql_yyyymm_s="CONVERT(CHAR(6),GETDATE(),112)";sql_date_time_s="DATETIME";sql_null_s="NULL";sql_nchar_s="NCHAR";sql_nvarchar_s="NVARCHAR";sql_varchar_s="VARCHAR";
           admin_s="SA";found_s="M2714";not_found_s="M208";
                    // grant_add_s gains the VIEW DEFINITION privilege unless db_soft_si starts
                    // with "M2000".
                    if(!z_ni.starts_with_b(db_soft_si,"M2000"))grant_add_s="VIEW DEFINITION,";
           sql_length_s="DATALENGTH";v_s="@";e_s="";n_s="N";repeat_s="REPLICATE";
           o_data_s=" @_";o_data_sql_s=" @_";o_fd_s="@F_";o_fs_s="@F_";o_wd_s="@W_";o_ws_s="@W_";o_then_s=" ";o_end_if_s=" ";
           // Prepending to the baseline fetch text gives " OPEN O_CURSOR; WHILE 0 = 0 BEGIN FETCH
           // O_CURSOR INTO "; c_loop_s sets @O_END_SW when @@FETCH_STATUS is nonzero, and c_stop_s
           // breaks on that flag, then closes and deallocates the cursor.
           o_end_sw_s="@O_END_SW";c_fetch_s=" OPEN O_CURSOR; WHILE 0 = 0 BEGIN "+c_fetch_s;c_loop_s="IF @@FETCH_STATUS<>0 SET @O_END_SW=1;";
           c_stop_s="IF @O_END_SW<>0 BREAK;END; CLOSE O_CURSOR; DEALLOCATE O_CURSOR;";
           cursor_fetch_s=" OPEN C_CURSOR; WHILE 0 = 0 BEGIN"+cursor_fetch_s;
           // The C_CURSOR loop breaks right after the fetch instead; cursor_fetch_s has no space
           // after BEGIN because the baseline fetch text starts with one.
           cursor_loop_s=";IF @@FETCH_STATUS <> 0 BREAK;";cursor_stop_s=" END; CLOSE C_CURSOR; DEALLOCATE C_CURSOR;";
           func_begin_s=" AS BEGIN RETURN ";func_end_s=" END ";o_default_s="=";
           // The event list moves from o_trig1_s to o_trig2_s, leaving o_trig1_s as just " ON ";
           // row values become @_NEW_ and @_OLD_ variables.
           o_trig1_s=" ON ";o_trig2_s=" AFTER UPDATE,INSERT,DELETE AS ";o_new_s=" @_NEW_";o_old_s=" @_OLD_";object_as_s=" AS ";
           proc_s="EXEC";proc_l_s="";proc_r_s="";
           find1_s="CHARINDEX(";find2_s=",";find3_s=")";
           date1_s="CONVERT(DATE,";date2_s="";date3_s="";date4_s=")";
           day1_s="CONVERT(CHAR(8),DATEADD(DAY,";day2_s=",";day3_s="),112)";
           week1_s="DATEPART(DW,";week2_s=")";
           // trunc_s becomes ROUND here, and the baseline never resets it.
           trunc_s="ROUND";
       }
   else if('O'==db_ci)
       { 
           // m_ and w_ prefixes are identical here, so db_s tells them apart only by its tag; e.g.
           // m_ side, real, system "AB", permission "P1" gives "I_AB_R_D_P1.".
           m_real1_s="I_"+system_si+"_R_";m_real2_s=".";m_test1_s="I_"+system_si+"_T_";
           m_test2_s=".";w_real1_s="I_"+system_si+"_R_";w_real2_s=".";w_test1_s="I_"+system_si+"_T_";
           w_test2_s=".";link_s="..";c_s="||";end_s=";";
           // Assignments use ":=" with an empty set1_s, and constant selects need from_dual_s.
           ec_s=";";cursor1_s="CURSOR";cursor2_s="IS";set1_s="";set2_s=":=";from_dual_s="FROM DUAL";now_date_s=now0_s="SYSDATE";
           // Fourteen digits from the format mask plus '000' give 17 characters.
           now8_s="TO_CHAR(SYSDATE,'YYYYMMDD')";now17_s="TO_CHAR(SYSDATE,'YYYYMMDDHH24MISS')||'000'";
           substr_s="SUBSTR";lock1_s="";lock2_s=" FOR UPDATE";
           sql_yyyymm_s="TO_CHAR(SYSDATE,'YYYYMM')";sql_date_time_s="TIMESTAMP";sql_null_s="NULL";sql_nchar_s="NCHAR";sql_nvarchar_s="NVARCHAR2";sql_varchar_s="VARCHAR2";
           // repeat_s is LPAD here, as in 'F' and 'H', instead of a repeat function.
           admin_s="SYSTEM";n_s="N";repeat_s="LPAD";c_cursor_s=" CURSOR O_CURSOR IS ";
           // %NOTFOUND after each fetch records end of data in O_END_SW, which c_stop_s tests
           // before leaving the loop.
           c_fetch_s=" OPEN O_CURSOR; LOOP "+c_fetch_s;c_loop_s="IF (O_CURSOR%NOTFOUND) THEN O_END_SW:=1;END IF;";
           c_stop_s="EXIT WHEN (O_END_SW<>0);END LOOP; CLOSE O_CURSOR;";
           cursor_cursor_s="; CURSOR C_CURSOR IS ";
           cursor_fetch_s=" OPEN C_CURSOR; LOOP "+cursor_fetch_s;cursor_loop_s="; EXIT WHEN C_CURSOR%NOTFOUND;";
           cursor_stop_s=" END LOOP; CLOSE C_CURSOR;";func_returns_s=" RETURN ";func_begin_s=" AS ";func_end_s=" ";
           o_equal_s=":=";o_from_s=":=";o_declare_s="";o_in2_s=" IN ";o_new_s=" :NEW.";o_old_s=" :OLD.";
           o_trig2_s=" FOR EACH ROW ";
           object_as_s=" AS ";object_end_s=" END;END;";find1_s="INSTR(";find2_s=",";find3_s=")";
           // date1_s + x + date4_s gives TO_DATE(SUBSTR(x,1,8),'YYYYMMDD'), reading the first
           // eight characters as a date.
           date1_s="TO_DATE(SUBSTR(";date2_s="";date3_s="";date4_s=",1,8),'YYYYMMDD')";
           day1_s="TO_CHAR(";day2_s="+";day3_s=",'YYYYMMDD')";week1_s="TO_CHAR(";week2_s=",'D')";
           // o_fd_s and o_fs_s become "F.", while o_wd_s and o_ws_s keep the baseline "W_".
           o_fd_s="F.";o_fs_s="F.";o_set_s="";
           mod1_s="MOD(";mod2_s=",";mod3_s=")";
       }
   else if('I'==db_ci)
        { 
        // Only this branch sets ix_s; the baseline clears it.
        ix_s="ix";
        m_real1_s="I_"+system_si+"_R_M";m_real2_s=".";m_test1_s="I_"+system_si+"_T_M";m_test2_s=".";
        w_real1_s="I_"+system_si+"_R_W";w_real2_s=".";w_test1_s="I_"+system_si+"_T_W";
        w_test2_s=".";link_s="";c_s="||";end_s=";";
        ec_s=";";cursor1_s="CURSOR";cursor2_s="IS";set1_s="";set2_s="=";from_dual_s="FROM SYSIBM.SYSDUMMY1";
        now_date_s="CURRENT DATE";now0_s="CURRENT TIMESTAMP";now8_s="REPLACE(CHAR(CURRENT DATE),'-','')";
        now17_s="CAST(REPLACE(REPLACE(CHAR(CURRENT TIMESTAMP),'-',''),'.','') AS CHAR(17))";
        substr_s="SUBSTR";lock1_s="";lock2_s=" FOR UPDATE WITH RS";
        // sql_yyyymm_s reuses now8_s from three lines above, so that assignment must stay earlier;
        // CHAR(6) keeps yyyymm.
        sql_yyyymm_s="CAST("+now8_s+" AS CHAR(6))";sql_date_time_s="TIMESTAMP";sql_null_s="";sql_nchar_s="CHAR";
        sql_nvarchar_s="VARCHAR";sql_varchar_s="VARCHAR";
        // The administrator name depends on z_ni.os_c: 'W' gives "db2admin", anything else
        // "db2inst1".
        admin_s='W'==z_ni.os_c?"db2admin":"db2inst1";
        n_s="";repeat_s="REPEAT";utf8_get=utf8_set=3;
        // An EXIT handler for NOT FOUND sets O_END_SW, so c_loop_s stays empty.
        c_start_s=";DECLARE EXIT HANDLER FOR NOT FOUND SET O_END_SW=1;";
        c_fetch_s=" OPEN O_CURSOR;O_LOOP: LOOP "+c_fetch_s;
        c_loop_s="";
        c_stop_s="IF O_END_SW<>0 THEN LEAVE O_LOOP;END IF;END LOOP O_LOOP; CLOSE O_CURSOR;";
        // Prepending to the baseline gives " DECLARE C_END INT DEFAULT 0;  DECLARE ", the flag
        // that the NOT FOUND handler sets.
        cursor_begin9_s=" DECLARE C_END INT DEFAULT 0; "+cursor_begin9_s;
        cursor_start_s=";DECLARE EXIT HANDLER FOR NOT FOUND SET C_END=1;";
        cursor_fetch_s=" OPEN C_CURSOR;C_LOOP: LOOP "+cursor_fetch_s;
        cursor_loop_s=";IF C_END=1 THEN LEAVE C_LOOP; END IF;";
        cursor_stop_s=" END LOOP C_LOOP; CLOSE C_CURSOR;";
        func_begin_s=" LANGUAGE SQL CONTAINS SQL NO EXTERNAL ACTION DETERMINISTIC RETURN ";
        func_end_s=" ";
        // Triggers name the rows XNEW and XOLD, which o_new_s and o_old_s then use.
        o_trig2_s=" REFERENCING NEW ROW AS XNEW OLD ROW AS XOLD FOR EACH ROW MODE DB2SQL ";
        // find2_s opens a CAST to VARCHAR(3000) around POSSTR's second argument and find3_s closes
        // it; user_sep_s is empty here.
        o_new_s=" XNEW.";o_old_s=" XOLD.";user_sep_s="";db_sep_s="_";find1_s="POSSTR(";find2_s=",CAST(";find3_s=" AS VARCHAR(3000)))";
        // date1_s + x + date4_s gives TIMESTAMP(CAST(x AS CHAR(8))||'000000'): eight date digits
        // plus six zero time digits.
        date1_s="TIMESTAMP(CAST(";date2_s="";date3_s="";date4_s=" AS CHAR(8))||'000000')";
        day1_s="SUBSTR(REPLACE(CHAR(";day2_s="+(";day3_s=") DAYS),'-',''),1,8)";
        week1_s="DAYOFWEEK(";week2_s=")";
        mod1_s="MOD(";mod2_s=",";mod3_s=")";
        }
   else if('P'==db_ci||'X'==db_ci)
        { 
        // X (ODBC, ii_sql2x_l) reaches PostgreSQL through its ODBC driver and speaks its SQL.
        m_real1_s="I_"+system_si+"_R_M";m_real2_s=".";m_test1_s="I_"+system_si+"_T_M";m_test2_s=".";
        w_real1_s="I_"+system_si+"_R_W";w_real2_s=".";w_test1_s="I_"+system_si+"_T_W";w_test2_s=".";
        link_s="...";c_s="||";end_s=";";ec_s=";";cursor1_s="CURSOR";cursor2_s="IS";set1_s="";set2_s="=";
        now_date_s="CURRENT_DATE";now0_s="CURRENT_TIMESTAMP";now8_s="REPLACE(CAST(CURRENT_DATE AS CHAR(10)),'-','')";
        now17_s="REPLACE(REPLACE(REPLACE(REPLACE(CAST(CURRENT_TIMESTAMP AS CHAR(23)),'-',''),':',''),'.',''),' ','')";
        substr_s="SUBSTR";lock1_s="";lock2_s=" FOR UPDATE";
        // CHAR(7) of CURRENT_DATE keeps 'yyyy-mm', and removing '-' leaves yyyymm.
        sql_yyyymm_s="REPLACE(CAST(CURRENT_DATE AS CHAR(7)),'-','')";sql_date_time_s="TIMESTAMP";sql_null_s="";sql_nchar_s="CHAR";sql_nvarchar_s="VARCHAR";sql_varchar_s="VARCHAR";
        admin_s="postgres";
        // Cursor loops run inside a throwaway function: with a name placed after c_begin1_s,
        // c_end1_s and c_end2_s, the pieces give "CREATE OR REPLACE FUNCTION name__() RETURNS INT
        // ...", c_end0_s returns 0, and the end text is " SELECT name__(); DROP FUNCTION
        // name__();".
        n_s="";repeat_s="REPEAT";c_begin1_s="CREATE OR REPLACE FUNCTION ";c_begin2_s="__() RETURNS INT ";
        c_cursor_s="O_CURSOR CURSOR IS ";c_fetch_s=" OPEN O_CURSOR; LOOP "+c_fetch_s;
        c_loop_s="IF NOT FOUND THEN O_END_SW:=1;END IF;";
        c_stop_s="IF O_END_SW<>0 THEN EXIT;END IF;END LOOP; CLOSE O_CURSOR;";
        c_end0_s=" RETURN 0;";c_end1_s=" SELECT ";c_end2_s="__(); DROP FUNCTION ";c_end3_s="__();";
        // The cursor_ pieces repeat the same create, call and drop wrapping for the C_CURSOR loop.
        cursor_begin1_s="CREATE OR REPLACE FUNCTION ";cursor_begin2_s="__() RETURNS INT ";
        cursor_cursor_s=";C_CURSOR CURSOR IS ";
        cursor_fetch_s=" OPEN C_CURSOR; LOOP "+cursor_fetch_s;cursor_loop_s="IF NOT FOUND THEN EXIT;END IF;";
        cursor_stop_s="END LOOP; CLOSE C_CURSOR;";cursor_end0_s=" RETURN 0;";
        cursor_end1_s=" SELECT ";cursor_end2_s="__(); DROP FUNCTION ";cursor_end3_s="__();";
        // Function bodies are dollar-quoted with $SENTENCE__SENTENCE$, so quotes inside need no
        // doubling; func_end_s declares plain SQL, while object_end_s declares plpgsql.
        func_begin_s=" AS $SENTENCE__SENTENCE$ ";func_end_s=" $SENTENCE__SENTENCE$ LANGUAGE SQL;";
        o_equal_s=":=";o_from_s=":=";o_default_s=":=";
        o_declare_s="";
        // The trigger executes a procedure, and o_trig3_s adds the empty argument list after its
        // name.
        o_trig2_s=" FOR EACH ROW EXECUTE PROCEDURE ";o_trig3_s="()";
        object_as_s=" RETURNS INT ";object_begin_s=" AS $SENTENCE__SENTENCE$ ";
        object_end_s=" END; $SENTENCE__SENTENCE$ LANGUAGE 'plpgsql';";
        proc_s="SELECT";
        find1_s="POSITION(";find2_s=" IN ";find3_s=")";
        date1_s="TO_DATE(CAST(";date2_s="";date3_s="";date4_s=" AS CHAR(8)),'YYYYMMDD')";
        day1_s="TO_CHAR(";day2_s="+";day3_s=",'YYYYMMDD')";
        // EXTRACT(DOW) counts 0 to 6, so adding 1 gives the 1 to 7 range that DAYOFWEEK yields in
        // 'I' and 'L'.
        week1_s="CAST(EXTRACT(DOW FROM ";week2_s=")+1 AS INT)";
        o_set_s="";
        }
   else if('L'==db_ci)
        { 
        // Prefixes are lower-cased through z_ni.lower_s, and db_s also lower-cases permission_si
        // for 'L'; system "AB" gives "i_ab_r_m".
        m_real1_s=z_ni.lower_s("I_"+system_si+"_R_M");m_real2_s=".";
        m_test1_s=z_ni.lower_s("I_"+system_si+"_T_M");m_test2_s=".";
        w_real1_s=z_ni.lower_s("I_"+system_si+"_R_W");w_real2_s=".";
        w_test1_s=z_ni.lower_s("I_"+system_si+"_T_W");w_test2_s=".";link_s="...";
        // Concatenation uses a function: cl_s, the parts joined by c_s, then cr_s give
        // CONCAT(a,b). Only this branch sets cl_s and cr_s.
        cl_s="CONCAT(";c_s=",";cr_s=")";end_s=";";ec_s=";";cursor1_s="CURSOR";cursor2_s="IS";set1_s="";set2_s="=";
        now_date_s="CURRENT_DATE";now0_s="NOW()";now8_s="LEFT(REPLACE(CURRENT_DATE,'-',''),8)";
        // Appending '000' before LEFT(...,17) pads to 17 characters when NOW() has no fractional
        // digits: 14 digits plus "000".
        now17_s="LEFT(CONCAT(REPLACE(REPLACE(REPLACE(REPLACE(NOW(),'-',''),':',''),'.',''),' ',''),'000'),17)";
        substr_s="SUBSTRING";lock1_s="";lock2_s=" FOR UPDATE";
        sql_yyyymm_s="LEFT(REPLACE(CURRENT_DATE,'-',''),6)";sql_date_time_s="DATETIME";sql_null_s="";sql_nchar_s="CHAR";sql_nvarchar_s="VARCHAR";sql_varchar_s="VARCHAR";
        admin_s="I_ROOT";
        n_s="";
        repeat_s="REPEAT";
        utf8_get=3;
        // Cursor loops run through a temporary procedure: drop it if present, create name__(),
        // then the end pieces call it and drop it again.
        c_begin1_s="DROP PROCEDURE IF EXISTS ";c_begin2_s="__;CREATE PROCEDURE ";c_begin3_s="__()";
        c_start_s=";DECLARE CONTINUE HANDLER FOR NOT FOUND SET O_END_SW=1;";
        c_fetch_s=" OPEN O_CURSOR;O_LOOP: LOOP "+c_fetch_s;c_loop_s="";
        c_stop_s="IF O_END_SW<>0 THEN LEAVE O_LOOP;END IF;END LOOP; CLOSE O_CURSOR;";
        c_end1_s=";CALL ";c_end2_s="__(); DROP PROCEDURE IF EXISTS ";c_end3_s="__;";
        cursor_end1_s=";CALL ";cursor_end2_s="__(); DROP PROCEDURE IF EXISTS ";cursor_end3_s="__;";
        cursor_begin1_s="DROP PROCEDURE IF EXISTS ";cursor_begin2_s="__;CREATE PROCEDURE ";cursor_begin3_s="__()";
        cursor_begin9_s=" DECLARE C_END INT DEFAULT 0;"+cursor_begin9_s;
        // SQLSTATE '02000' is the standard no-data condition; CONTINUE sets C_END so cursor_loop_s
        // can leave C_LOOP.
        cursor_start_s=";DECLARE CONTINUE HANDLER FOR SQLSTATE '02000' SET C_END=1;";
        cursor_fetch_s=" OPEN C_CURSOR;C_LOOP: LOOP "+cursor_fetch_s;
        cursor_loop_s=";IF C_END=1 THEN LEAVE C_LOOP; END IF;";
        cursor_stop_s=" END LOOP; CLOSE C_CURSOR;";
        cursor_end1_s=";CALL ";cursor_end2_s="__(); DROP PROCEDURE IF EXISTS ";cursor_end3_s="__;";
        func_begin_s=" RETURN (";func_end_s=")";
        o_trig2_s=" FOR EACH ROW ";
        find1_s="INSTR(";find2_s=",";find3_s=")";
        // The same yyyymmdd expression must follow date1_s, date2_s and date3_s. For x = D8 this
        // gives CONCAT(SUBSTRING(D8,1,4),'-',SUBSTRING(D8,5,2),'-',SUBSTRING(D8,7,2)), i.e.
        // 'yyyy-mm-dd' text.
        date1_s="CONCAT(SUBSTRING(";date2_s=",1,4),'-',SUBSTRING(";date3_s=",5,2),'-',SUBSTRING(";date4_s=",7,2))";
        day1_s="LEFT(REPLACE(ADDDATE(";day2_s=",";day3_s="),'-',''),8)";
        week1_s="DAYOFWEEK(";week2_s=")";
        trunc_s="TRUNCATE";
        mod1_s="MOD(";mod2_s=",";mod3_s=")";
        }
   else if('D'==db_ci)
       { 
        // Prefixes are just R or T, and db_sep_s is emptied below; db_s drops permission_si, so
        // the real m_ side gives "RD" and the w_ side with inp_out_si "OUT" gives "RO".
        m_real1_s="R";m_real2_s="";m_test1_s="T";m_test2_s="";
        w_real1_s="R";w_real2_s="";w_test1_s="T";w_test2_s="";link_s="...";
        c_s="||";end_s=";";ec_s=";";cursor1_s="CURSOR";cursor2_s="IS";set1_s="";set2_s="=";
        from_dual_s="FROM RDB$DATABASE";
        now_date_s="CURRENT_DATE";now0_s="CURRENT_TIMESTAMP";now8_s="LEFT(REPLACE(CURRENT_DATE,'-',''),8)";
        now17_s="LEFT(REPLACE(REPLACE(REPLACE(REPLACE(CURRENT_TIMESTAMP,'-',''),':',''),'.',''),' ',''),17)";
        substr_s="SUBSTRING";lock1_s="";lock2_s=" FOR UPDATE";
        sql_yyyymm_s="LEFT(REPLACE(CURRENT_DATE,'-',''),6)";sql_date_time_s="TIMESTAMP";sql_null_s="";sql_nchar_s="CHAR";sql_nvarchar_s="VARCHAR";
        // Only this branch sets sql_char_set_s.
        sql_varchar_s="VARCHAR";sql_char_set_s="CHARACTER SET UTF8";
        admin_s="SYSDBA";
        n_s="";
        repeat_s="REPEAT";
        utf8_get=4;
        // Argument separators switch from the comma to FROM and FOR, the style of this branch's
        // own SUBSTRING texts.
        from_s=" FROM ";for_s=" FOR ";
        // Cursor code runs as an EXECUTE BLOCK; c_cursor_s becomes "DECLARE O_CURSOR CURSOR FOR
        // (", and c_start_s closes that parenthesis, so the query goes between them.
        c_begin1_s="EXECUTE BLOCK AS ";c_cursor_s+="(";
        c_start_s=");";
        c_fetch_s=" OPEN O_CURSOR; WHILE (0=0) DO  BEGIN "+c_fetch_s;
        // A ROW_COUNT of 0 after a fetch sets O_END_SW, and c_stop_s's LEAVE exits the WHILE
        // before the cursor is closed.
        c_loop_s="IF (ROW_COUNT=0) THEN O_END_SW=1;";
        c_stop_s="IF (O_END_SW<>0) THEN LEAVE;END CLOSE O_CURSOR;";
        cursor_begin1_s="EXECUTE BLOCK AS ";cursor_cursor_s+="(";
        cursor_start_s=");";
        cursor_fetch_s=" OPEN C_CURSOR; WHILE (0=0) DO  BEGIN "+cursor_fetch_s;
        cursor_loop_s=";IF (ROW_COUNT = 0) THEN LEAVE;";
        cursor_stop_s=" END CLOSE C_CURSOR;";
        // Variables are declared plain (F_, W_) but referenced inside SQL with a leading colon.
        o_data_sql_s=" :D_";o_fd_s="F_";o_fs_s=":F_";o_wd_s="W_";o_ws_s=":W_";
        // Conditions are parenthesized: o_if_s opens " IF (" and o_then_s closes it with ") THEN
        // ", with no END IF.
        o_end_s=" END ";o_l_s="(";o_if_s=" IF (";o_r_s=")";o_then_s=") THEN ";
        o_end_if_s="";o_trig1_s=" FOR ";o_trig2_s=" AFTER UPDATE OR INSERT OR DELETE AS ";
        object_as_s=" AS ";
        object_begin_s=" ";object_end_s=" END ";proc_s="EXECUTE PROCEDURE";
        db_sep_s="";find1_s="POSITION(";find2_s=" IN ";find3_s=")";
        date1_s="CAST(SUBSTRING(";date2_s=" FROM 1 FOR 4)||'-'||SUBSTRING(";
        date3_s=" FROM 5 FOR 2)||'-'||SUBSTRING(";date4_s=" FROM 7 FOR 2) AS DATE)";
        day1_s="REPLACE(DATEADD(DAY,";day2_s=",";day3_s="),'-','')";
        // Days since the fixed reference date, taken mod 7 and plus 1, give a weekday number from
        // 1 to 7.
        week1_s="1+MOD(DATEDIFF(DAY,CAST('0001-01-07' AS DATE),";week2_s="),7)";
        o_set_s="";
        mod1_s="MOD(";mod2_s=",";mod3_s=")";
        }
   else if('F'==db_ci)
        { 
        // Prefixes carry no underscores and the separators are emptied below, so with system "AB"
        // and permission "P1", db_s gives "IABRWP1." on the real w_ side.
        m_real1_s="I"+system_si+"R";m_real2_s=".";m_test1_s="I"+system_si+"T";m_test2_s=".";
        w_real1_s="I"+system_si+"R";w_real2_s=".";w_test1_s="I"+system_si+"T";w_test2_s=".";
        link_s="..";c_s="||";end_s=";";ec_s=";";cursor1_s="CURSOR";cursor2_s="IS";set1_s="";set2_s="=";
        from_dual_s="FROM RDBII_SYSTEM.RDBII_ASSISTTABLE";
        now_date_s="CURRENT_DATE";now0_s="CURRENT_TIMESTAMP";
        now8_s="SUBSTRING(REPLACE(CAST(CURRENT_DATE AS CHAR(10)),'-','') FROM 1 FOR 8)";
        now17_s="SUBSTRING(REPLACE(REPLACE(REPLACE(REPLACE(CAST(CURRENT_TIMESTAMP AS CHAR(24)),'-',''),':',''),'.',''),' ','') FROM 1 FOR 17)";
        substr_s="SUBSTRING";lock1_s="";lock2_s=" FOR UPDATE";
        sql_yyyymm_s="SUBSTRING(REPLACE(CAST(CURRENT_DATE AS CHAR(8)),'-','') FROM 1 FOR 6)";sql_date_time_s="TIMESTAMP";sql_null_s="NULL";
        // The admin name is read from the USERNAME environment variable through
        // z_ni.environment_s.
        sql_nchar_s="CHAR";sql_nvarchar_s="VARCHAR";sql_varchar_s="VARCHAR";admin_s=z_ni.environment_s("USERNAME");
        n_s="";repeat_s="LPAD";user_sep_s="";db_sep_s="";from_s=" FROM ";for_s=" FOR ";
        mod1_s="MOD(";mod2_s=",";mod3_s=")";
        }
   else if('H'==db_ci)
        { 
        // Same unseparated prefixes as 'F', but db_s tags them with inp_out_si's first letter or
        // "D" instead of W or M.
        m_real1_s="I"+system_si+"R";m_real2_s=".";m_test1_s="I"+system_si+"T";
        m_test2_s=".";w_real1_s="I"+system_si+"R";w_real2_s=".";w_test1_s="I"+system_si+"T";
        w_test2_s=".";link_s="..";c_s="||";end_s=";";ec_s=";";cursor1_s="CURSOR";cursor2_s="IS";set1_s="";set2_s="=";
        from_dual_s="FROM I*DZZZZ.ZZZZZZ_DUAL_TABLE";now_date_s="CURRENT_DATE";now0_s="CURRENT_TIMESTAMP";
        now8_s="REPLACE(CAST(CURRENT_DATE AS CHAR(10)),'-','')";
        now17_s="REPLACE(REPLACE(REPLACE(CAST(CURRENT_TIMESTAMP AS CHAR(20)),'-',''),':',''),' ','')||'000'";
        substr_s="SUBSTR";lock1_s="";lock2_s=" FOR UPDATE";
        // The first six characters of now8_s give yyyymm, so now8_s must be assigned first.
        sql_yyyymm_s="SUBSTR("+now8_s+",1,6)";sql_date_time_s="TIMESTAMP";sql_null_s="NULL";sql_nchar_s="MCHAR";
        sql_nvarchar_s="MVARCHAR";sql_varchar_s="VARCHAR";admin_s="root";n_s="";repeat_s="LPAD";
        // Only this branch sets rd_data_s and rd_index_s.
        user_sep_s="";db_sep_s="";rd_data_s=" IN(RDDATA10)";rd_index_s=" IN(RDINDX10)";
        // Cursor loops are wrapped in CREATE PROCEDURE name__(); c_end1_s to c_end3_s stay empty,
        // so no call or drop follows.
        c_begin1_s="CREATE PROCEDURE ";c_begin2_s="__() ";
        c_fetch_s=" OPEN O_CURSOR;O_LOOP: WHILE 0 = 0 DO "+c_fetch_s;
        // SQLCODE 100 signals no more rows and leaves the loop at once, so O_END_SW is not used.
        c_loop_s="IF SQLCODE = 100 THEN LEAVE O_LOOP; END IF;";
        // c_end0_s ends the labelled WHILE and closes the cursor, the job c_stop_s does elsewhere.
        c_end0_s=" END O_LOOP;CLOSE O_CURSOR;";
        cursor_begin1_s="CREATE PROCEDURE ";cursor_begin2_s="__() ";
        cursor_fetch_s=" OPEN C_CURSOR;C_LOOP: WHILE 0 = 0 DO "+cursor_fetch_s;
        cursor_loop_s=";IF SQLCODE = 100 THEN LEAVE C_LOOP; END IF;";
        cursor_end0_s=" END C_LOOP;CLOSE C_CURSOR;";
        func_begin_s="  LANGUAGE SQL BEGIN RETURN ";
        // As in 'I', triggers name the rows XNEW and XOLD, but without MODE DB2SQL.
        func_end_s=" END ";o_in1_s=" IN ";o_trig2_s=" REFERENCING NEW ROW AS XNEW OLD ROW AS XOLD FOR EACH ROW ";
        o_new_s=" XNEW.";o_old_s=" XOLD.";
        mod1_s="MOD(";mod2_s=",";mod3_s=")";
        }
   // The result is 0 for every letter, recognized or not.
   return 0;
   }
}
