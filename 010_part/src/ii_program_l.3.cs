public partial class ii_program_l
{
    /// <summary>
    /// Resolves one data reference into text. The value goes to s_ni.s and a one-character type to
    /// type_c_ni.c: ' ' for plain text, '+' for counts and other numbers made here, '-' for numeric
    /// literals, or the first letter of an item's type1_s. The reference is s1_si followed by
    /// s2_si, and s2_si alone is quoted in most error messages. On a malformed or unknown reference
    /// it returns false, either after setting z_n.err_s or through set_data_err_b or
    /// set_data_err2_b. sw_ii set to 1 makes an unknown #name an error instead of an empty value.
    /// </summary>
    private bool
    set_data_b( ii_zz_l s_ni, ii_zz_l
      type_c_ni, string s1_si, string s2_si, int
      sw_ii )
    {
        // The two parts are used only joined. s2_si is kept apart because the error paths report
        // it on its own.
        string
          s_si = s1_si + s2_si ;
        // Both outputs are cleared first, so an early return leaves an empty value and a blank
        // type unless a later step has already written them.
        s_ni .s = "" ;
        type_c_ni .c = ' ' ;
        // variable
        ii_data_l
          data_n ;
        // These ii_zz_l objects are mutable holders. word_b, compute_b, edit_b and alias_s are
        // given them and their .i, .s or .c members are read back afterward. i_n serves both as a
        // scan cursor and as a scratch integer throughout the method.
        ii_zz_l
          i_n = new ii_zz_l() ,
          position_n = new ii_zz_l() ,
          length_n = new ii_zz_l() ,
          word_n = new ii_zz_l() ,
          c_n = new ii_zz_l() ;
        // -1 marks that no [position;length] subscript was given. The final step calls
        // set_unicode_s only when position_n.i has changed, and length_n stays -1 when the
        // subscript has no length part.
        position_n .i = -1 ;
        length_n .i = -1 ;
        //
        int
          length_sw_i = 1 ;
        //
        int
          n_i = 1 ;
        // s_s collects the resolved value. It becomes the output at the bc_end2_i stage; bc_end3_i
        // results write s_ni directly instead.
        string
          s_s = "" ;
        // filename_s holds an @suffix split off the name, such as @LENGTH. like_s, k_s, and_kind_s
        // and and_equal_s are filled only by the &-bind parser further down.
        string
          upper_s ,
          filename_s = "" ,
          like_s = "" ,
          k_s = "" ,
          and_kind_s = "" ,
          and_equal_s = "" ;
        // dot_i steers how the &-bind parser prints the column name. -5 means alias it through
        // set_alias_column_name_s and print it whole, 0 means cut it at the last '.', and -9 means
        // print no name at all.
        int
          dot_i = -5 ;
        // data_n starts as a fresh item rather than null. The bc_end_i stage sets it to null, and
        // the @LENGTH0-style suffixes test for that null to reject values that did not come from a
        // data item.
        data_n = new ii_data_l() ;
        // An empty reference succeeds with an empty value before any parsing.
        if ( z_n .equal_b( s_si , "" ) ) {
            s_ni .s = "" ;
            return true ;
        }
        // A reference wrapped in single quotes is a literal: the quotes are dropped and each
        // doubled quote becomes one, so 'it''s' yields it's. A lone quote has length 1, fails the
        // length test and goes on to normal parsing.
        if ( 1 < z_n .length( s_si )
          && z_n .get_c( s_si , 0 ) == '\''
          && z_n .get_c( s_si , z_n .length( s_si ) - 1 ) == '\''
      ) {
            s_ni .s = z_n .replace_s( z_n .substring_s( s_si , 1
              , z_n .length( s_si ) - 2 ) , "''" , "'" ) ;
            return true ;
        }
        // upper_s is the trimmed, uppercased reference that every name test below compares
        // against. The bc_ constants are stage numbers in rising order. Each block below runs only
        // while bc_i is at or below its own number, then raises bc_i to skip the stages it has
        // covered, so their relative order must be kept. bc_i 0 means nothing has matched yet.
        // bc_error_i (1) marks a parsed [..] subscript here, not an error.
        upper_s = z_n .trim_s( z_n .upper_s( s_si ) ) ;
        // bc switch
        int
          bc_error_i = 1 ,
          bc_first_i = 2 ,
          bc_next_i = 3 ,
          bc_next2_i = 4 ,
          bc_br_quart_i = 5 ,
          bc_end_i = 6 ,
          bc_end2_i = 7 ,
          bc_end3_i = 8 ,
          bc_i = 0 ;
        // [searching]
        i_n .i = z_n .index( s_si , '[' ) ;
        // A '[' at index 0 is not a subscript. For NAME[p] or NAME[p;l], the name before '['
        // replaces upper_s and the bracket gives a start position and an optional length, applied
        // at the end through set_unicode_s. The for(;;) is only a breakable block and runs once.
        if ( 0 < i_n .i )
            for ( ; ; ) {
                // The name part is cut from s_si and uppercased, so upper_s no longer holds the
                // bracket while s_si still holds the whole text.
                upper_s = z_n .trim_s( z_n .upper_s( z_n .substring_s( s_si ,
                  0 , i_n .i ) ) ) ;
                // Steps past '[' so the word reader starts on the position expression.
                i_n .i++ ;
                // Only blanks before '[' means there is no name. The whole text is taken again,
                // i_n is reset and bc_i stays 0, so the numeric-literal checks still run.
                if ( z_n .equal_b( upper_s , "" ) ) {
                    upper_s = z_n .trim_s( z_n .upper_s( s_si ) ) ;
                    i_n .i = 0 ;
                    break ;
                }
                // Reads the position expression up to ';' or ']'. The character it stopped at is
                // in c_n.c and decides whether a length part follows.
                if ( ! z_n .word_b( word_n , i_n , c_n , s_si
                  , ";]" , 1 ) )
                    return false ;
                // After the first ';', characters below space are skipped and a second ';' sets
                // length_sw_i to 0. NAME[3;;5] gives position 3, length 5 and switch 0, while
                // NAME[3;5] keeps the switch at 1. All three values go to set_unicode_s.
                if ( c_n .c == ';' ) {
                    while ( z_n .length( s_si ) > i_n .i
                      && ' ' > z_n .get_c( s_si , i_n .i )
            
          ) {
                        i_n .i++ ;
                    }
                    if ( z_n .length( s_si ) > i_n .i
                      && z_n .get_c( s_si , i_n .i ) == ';'
            
          ) {
                        length_sw_i = 0 ;
                        i_n .i++ ;
                    }
                }
                // compute_b evaluates the position expression into position_n.i. A result of 0 is
                // refused with an error that names the expression.
                if ( ! compute_b( position_n , word_n .s ) )
                    return false ;
                if ( position_n .i == 0 ) {
                    z_n .err_s = "bad (position) (" + word_n .s + ") " ;
                    return false ;
                }
                // The length is read only after a ';', up to ']'. Without it length_n.i stays -1.
                if ( c_n .c == ';' ) {
                    if ( ! z_n .word_b( word_n , i_n , c_n , s_si
                      , "]" , 1 ) )
                        return false ;
                    if ( ! compute_b( length_n , word_n .s ) )
                        return false ;
                }
                // Setting bc_error_i records the subscript as handled. That skips the
                // numeric-literal checks, but the name loop still runs because its condition
                // accepts bc_i up to 1.
                bc_i = bc_error_i ;
                break ;
            }
        // Runs only when no subscript was parsed. A reference that parses whole as a decimal or a
        // double is returned unchanged with type '-'. A short hex form becomes one character. Both
        // jump to bc_end3_i, which skips every later stage, including @suffix handling.
        if ( bc_i == 0 ) {
            int
              s_col_i = 0 ;
            for ( ; ; ) {
                // edit
                z_n .to_decimal_d( s_si , '-' , z_n .decimal_d( 0 ) , 0 ) ;
                if ( z_n .return_b ) {
                    s_ni .s = s_si ;
                    type_c_ni .c = '-' ;
                    bc_i = bc_end3_i ;
                    break ;
                }
                z_n .to_double_o( s_si , 0.0 , 0 ) ;
                if ( z_n .return_b ) {
                    s_ni .s = s_si ;
                    type_c_ni .c = '-' ;
                    bc_i = bc_end3_i ;
                    break ;
                }
                s_s = z_n .upper_s( s_si ) ;
                // The 0X form takes one to four digits. At most 6 characters keeps the code within
                // 0xFFFF, the char range. Digits accumulate base 16 until the first non-hex
                // character, so 0X41 gives 4*16+1 = 65 and the one character with that code. 0XG1
                // stops at once and gives character 0. The type stays blank.
                if ( z_n .starts_with_b( s_s , "0X" )
                  && 3 <= z_n .length( s_s )
                  && 6 >= z_n .length( s_s )
        
        ) {
                    for ( i_n .i = 2 ;
                      z_n .length( s_s )
                      > i_n .i ;
                      i_n .i++
           ) {
                        if ( z_n .hex( z_n .get_c( s_s , i_n .i ) )
                          == -1 )
                            break ;
                        s_col_i = s_col_i * 16
                          + z_n .hex( z_n .get_c( s_s , i_n .i ) ) ;
                    }
                    // The accumulated code becomes a one-character value. bc_end3_i then skips the
                    // later copy from s_s, so this s_ni.s is final.
                    s_ni .s = z_n .to_string_s(
                      (char) s_col_i ) ;
                    bc_i = bc_end3_i ;
                    break ;
                }
                // Neither number form matched, so the block is left with bc_i still 0.
                break ;
            }
        }
        // The main resolver is a breakable loop that runs once while bc_i is 0 or 1. Each
        // recognised form sets s_s or data_n and a stage, then breaks. Reaching the bottom without
        // a match leaves bc_i below bc_first_i, and the name is then looked up as a plain data
        // name.
        while ( bc_error_i >= bc_i ) {
            // An @suffix is split off only from position 1 on, and only for names longer than 2,
            // so a leading @ stays part of a fixed-item name. NAME@UPPER becomes upper_s NAME with
            // filename_s @UPPER, and @X@LENGTH keeps @X as the name.
            if ( z_n .length( upper_s ) > 2 ) {
                i_n .i = z_n .index( upper_s , '@' , 1 ) ;
                if ( i_n .i != -1 ) {
                    filename_s = z_n .upper_s( z_n .substring_s( upper_s ,
                      i_n .i ) ) ;
                    upper_s = z_n .upper_s( z_n .substring_s( upper_s ,
                      0 , i_n .i ) ) ;
                }
            }
            //  _name
            if ( z_n .starts_with_b( upper_s , "_" ) ) {
                // Fixed names starting with '_'. Most cases copy a setting into s_s and choose
                // either bc_end_i (plain text) or bc_br_quart_i (the final type becomes '+', used
                // for counts and sizes). A case that leaves bc_i unchanged falls on to the
                // function-style and numbered forms below.
                switch ( upper_s ) {
                    // _, _A, _L, _R, _Q, _S, _TILDE, _TT and _YEN produce fixed characters: a
                    // space, @, {, }, ?, #, ~, ~~ and a backslash.
                    case
                      "_" :
                        s_s = " " ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_A" :
                        s_s = "@" ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_ARG" :
                        s_s = arg_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_C" :
                        s_s = z_mt_n .db_n .c_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CGI_INFO" :
                        s_s = z_n .cgi_info_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CGI_INFO_BEGIN" :
                        s_s = z_n .cgi_info_begin_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CGI_INFO_JOB" :
                        s_s = z_n .cgi_info_job_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CGI_INFO_END" :
                        s_s = z_n .cgi_info_end_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // _CHECK_TYPE and _CHECK1_TYPE return the same db_n setting.
                    case
                      "_CHECK_TYPE" :
                        s_s = z_mt_n .db_n .CHECK_TYPE_S ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CHECK1_TYPE" :
                        s_s = z_mt_n .db_n .CHECK_TYPE_S ;
                        bc_i = bc_end_i ;
                        break ;
                    // The combined form joins the five TYPE1 lists CHAR, NCHAR, DECIMAL, DATETIME
                    // and FLOAT with commas. TYPE1_INT is returned only under its own name.
                    case
                      "_CHECK2_TYPE1" :
                        s_s = z_n .CHECK2_TYPE1_CHAR_S
                          + "," + z_n .CHECK2_TYPE1_NCHAR_S
                          + "," + z_n .CHECK2_TYPE1_DECIMAL_S
                          + "," + z_n .CHECK2_TYPE1_DATETIME_S
                          + "," + z_n .CHECK2_TYPE1_FLOAT_S ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CHECK2_TYPE1_CHAR" :
                        s_s = z_n .CHECK2_TYPE1_CHAR_S ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CHECK2_TYPE1_NCHAR" :
                        s_s = z_n .CHECK2_TYPE1_NCHAR_S ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CHECK2_TYPE1_DECIMAL" :
                        s_s = z_n .CHECK2_TYPE1_DECIMAL_S ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CHECK2_TYPE1_FLOAT" :
                        s_s = z_n .CHECK2_TYPE1_FLOAT_S ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CHECK2_TYPE1_DATETIME" :
                        s_s = z_n .CHECK2_TYPE1_DATETIME_S ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CHECK2_TYPE1_INT" :
                        s_s = z_n .CHECK2_TYPE1_INT_S ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CHECK2_TYPE2_CHAR" :
                        s_s = z_n .CHECK2_TYPE2_CHAR_S ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CHECK2_TYPE2_NCHAR" :
                        s_s = z_n .CHECK2_TYPE2_NCHAR_S ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CHECK2_TYPE2_DECIMAL" :
                        s_s = z_n .CHECK2_TYPE2_DECIMAL_S ;
                        bc_i = bc_end_i ;
                        break ;
                    // _C( and _CL both give db_n.cl_s, and _C) and _CR give db_n.cr_s. _CONCAT(
                    // wraps its arguments in that same pair, with db_n.c_s between them.
                    case
                      "_C(" :
                    case
                      "_CL" :
                        s_s = z_mt_n .db_n .cl_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CODE" :
                        s_s = code_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CODE39" :
                        s_s = code39_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // The machine name is uppercased, and _COMPUTER also turns each '-' into '_'
                    // while _COMPUTER_NAME keeps the dashes. _SERVER treats server_name_s the same
                    // way.
                    case
                      "_COMPUTER" :
                        s_s = z_n .replace_s( z_n .upper_s(
                          z_n .machine_name_s() ) , '-' , '_' ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_COMPUTER_NAME" :
                        s_s = z_n .upper_s( z_n .machine_name_s() ) ;
                        bc_i = bc_end_i ;
                        break ;
                    // Reads entry 0 of z_n.common_a, taking the type from the first character of
                    // that entry's type1_s.
                    case
                      "_COUNTER" :
                        s_s = ((ii_data_l) z_n .get_n( z_n .common_a
                          , 0
                  )).data_s ;
                        type_c_ni .c = z_n .get_c(
                          ((ii_data_l) z_n .get_n( z_n .common_a
                          , 0
                  )).type1_s , 0 ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_C)" :
                    case
                      "_CR" :
                        s_s = z_mt_n .db_n .cr_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CURSOR_BEGIN" :
                        s_s = z_mt_n .db_n .cursor_begin9_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CURSOR_CURSOR" :
                        s_s = z_mt_n .db_n .cursor_cursor_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CURSOR_END" :
                        s_s = z_mt_n .db_n .cursor_end0_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CURSOR_FETCH" :
                        s_s = z_mt_n .db_n .cursor_fetch_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CURSOR_LOOP" :
                        s_s = z_mt_n .db_n .cursor_loop_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CURSOR_START" :
                        s_s = z_mt_n .db_n .cursor_start_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_CURSOR_STOP" :
                        s_s = z_mt_n .db_n .cursor_stop_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_D" :
                        s_s = z_mt_n .db_n .d_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // Takes the current item now_n when now_kind_b() allows it and hands it to the
                    // bc_next2_i stage, which reads its data_s and type. Otherwise the reference
                    // is reported through set_data_err_b.
                    case
                      "_DATA" :
                        if ( now_kind_b() ) {
                            data_n = now_n ;
                            bc_i = bc_next2_i ;
                            break ;
                        }
                        return set_data_err_b( s2_si )
                          ;
                    // Counts of data_a leave out entry 0, the one _START reads, so these four
                    // names all give the count minus 1.
                    case
                      "_GROUP_COUNT" :
                    case
                      "_LEFT_COUNT" :
                    case
                      "_SELECT_COUNT" :
                    case
                      "_DATA_COUNT" :
                        s_s = ""
                          + ( z_n .count( data_a ) - 1 ) ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_DATA_ALL" :
                        s_s = data_all_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_DATA_ALL_SQL" :
                        s_s = data_all_sql_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_DATE" :
                        s_s = date_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_DATE_GOOD" :
                        s_s = date_good_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_DATETIME" :
                        s_s = date_time_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_DATETIME_GOOD" :
                        s_s = date_time_good_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_DIGIT11" :
                        s_s = digit11_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_DB" :
                        s_s = "" + z_n .db_c ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_DB_ERROR" :
                        s_s = z_n .db_error_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // Builds a prefix from the database kind z_n.db_c. Any kind but 'D' gets "I",
                    // a separator, system_s and a separator; the separator is user_sep_s except
                    // for kind 'I', which uses '_'. Kind 'D' gets no prefix. The first letter of
                    // real_test_s is then appended, and kind 'P' lowercases the lot. With kind
                    // 'I', system_s AB and real_test_s starting with X, the result is I_AB_X.
                    case
                      "_DB_HEADER" :
                        s_s = ( z_n .db_c != 'D' ) ? ( "I" +
                          ( z_n .db_c != 'I' ?
                          z_mt_n .db_n .user_sep_s : "_" ) + z_n .system_s
                          + ( z_n .db_c != 'I' ? z_mt_n .db_n .user_sep_s
                          : "_" ) ) :
                          "" ;
                        s_s = s_s + z_n .substring_s( z_n .real_test_s , 0
                          , 1 ) ;
                        if ( z_n .db_c == 'P' ) {
                            s_s = z_n .lower_s( s_s ) ;
                        }
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_DB_I_ERROR" :
                        s_s = z_n .db_i_error_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_DB_SOFT" :
                        s_s = z_n .db_soft_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_DRIVES" :
                        s_s = z_n .drives_s() ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_E" :
                        s_s = z_mt_n .db_n .e_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_EC" :
                        s_s = z_mt_n .db_n .ec_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_EDIT" :
                        s_s = edit_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_EDIT_ERROR" :
                        s_s = edit_error_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_ENVIRONMENT" :
                        s_s = environment_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_ERROR" :
                        s_s = z_n .err_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_EXE_NAME" :
                        s_s = z_n .exe_name_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_EXE_OPTION" :
                        s_s = z_n .exe_option_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_EXE_PARAM" :
                        s_s = z_n .exe_param_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_EXE_PATH" :
                        s_s = z_n .exe_path_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // The _FIND_ values come from the class's find_ fields and are typed '+'
                    // through bc_br_quart_i.
                    case
                      "_FIND_CHAR" :
                        s_s = find_char_s ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_FIND_CHAR_NOT" :
                        s_s = find_char_not_s ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_FIND_CHAR_LAST" :
                        s_s = find_char_last_s ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_FIND_CHAR_LAST_NOT" :
                        s_s = find_char_last_not_s ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_FIND_COUNT" :
                        s_s = find_count_s ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_FIND_STRING" :
                        s_s = find_string_s ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_FIND_STRING_NOT" :
                        s_s = find_string_not_s ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_FIND_STRING_LAST" :
                        s_s = find_string_last_s ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_FIND_STRING_LAST_NOT" :
                        s_s = find_string_last_not_s ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    // _FOR and _FROM give db_n.for_s and from_s, the same pieces _SUBSTR( places
                    // between its arguments. Like the counts, they are typed '+'.
                    case
                      "_FOR" :
                        s_s = z_mt_n .db_n .for_s ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_FROM" :
                        s_s = z_mt_n .db_n .from_s ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_PART" :
                        s_s = z_n .part_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SETUP" :
                        s_s = z_n .setup_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SPACE" :
                        s_s = space_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SPACE_ERASE" :
                        s_s = space_erase_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SQL" :
                        s_s = z_n .sql_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // Joins job_s with hh_s and mm_s, the pair _HHMM returns on its own.
                    case
                      "_SQL_FILE" :
                        s_s = z_n .job_s + z_n .hh_s + z_n .mm_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SQL_FILE_COUNT" :
                        s_s = "" + file_record_cnt ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL_FILE_COLUMN" :
                        s_s = "" + file_column_cnt ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL_OLD" :
                        s_s = z_n .sql_old_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_FONT" :
                        s_s = "" + z_n .font_org_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_FONT_SIZE" 
                        :
                        s_s = ""
                          + z_mt_n .font_org_i ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_FRAMEWORK" :
                        s_s = "" + z_n .FRAMEWORK_C ;
                        bc_i = bc_end_i ;
                        break ;
                    // Gives an empty value typed '+'.
                    case
                      "_FROM_WORK" :
                        s_s = "" ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_FROM_COUNT" :
                        s_s = "" + z_n .count( join_a 
                          ) ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    // Each '*' in db_n.from_dual_s is replaced by system_s plus the first letter
                    // of real_test_s.
                    case
                      "_FROM_DUAL" :
                        s_s = z_n .replace_s( z_mt_n .db_n .from_dual_s
                          , "*" , z_n .system_s + z_n .substring_s(
                          z_n .real_test_s , 0 , 1 ) ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_FULL_SIZE" :
                        s_s = full_size_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_FUNC_BEGIN" :
                        s_s = z_mt_n .db_n .func_begin_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_FUNC_END" :
                        s_s = z_mt_n .db_n .func_end_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_FUNC_RETURNS" :
                        s_s = z_mt_n .db_n .func_returns_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_HAVING" :
                        s_s = having_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // ----------
                    //  _time
                    // ----------
                    case
                      "_HHMM" :
                        s_s = z_n .hh_s + z_n .mm_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // Builds a path from the bin path, IPRINT, the os character, the framework
                    // character and .EXE. _IPRINT2 gives an empty value.
                    case
                      "_IPRINT" :
                        s_s = z_n .get_bin_path_s()
                          + "IPRINT" + z_n .os_c + z_n .FRAMEWORK_C
                          + ".EXE" ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_IPRINT2" :
                        s_s = ""
                          ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_INP_OUT" :
                        s_s = z_n .inp_out_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_INPUT" :
                        s_s = z_n .to_string_s( z_n .input_c ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_INSTANCE" :
                        s_s = z_n .instance_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_I" :
                        s_s = z_n .get_bin_path_s() ;
                        bc_i = bc_end_i ;
                        break ;
                    // Lowercases I_, system_s, _ and the whole real_test_s. _DB_HEADER uses only
                    // the first letter of real_test_s.
                    case
                      "_IDB_L" :
                        s_s = z_n .lower_s( "I_" + z_n .system_s + "_"
                          + z_n .real_test_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_IV" :
                        s_s = z_n .iv_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_JAN" :
                        s_s = jan_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_JOB" :
                        s_s = z_n .job_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_JOB_NAME" :
                        s_s = z_n .job_name_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_JOB_PERMISSION" :
                        s_s = job_permission_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SQL_PERMISSION" :
                        s_s = sql_permission_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // -----
                    // misc
                    // -----
                    case
                      "_L" :
                        s_s = "{" ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_LANG" :
                        s_s = z_n .lang_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_LANG_SYSTEM" :
                        s_s = z_n .lang_system_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_LIST_BOX_COMMENT" :
                        s_s = z_mt_n .listbox_n .comment_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_LOCK1" :
                        s_s = z_mt_n .db_n .lock1_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_LOCK2" :
                        s_s = z_mt_n .db_n .lock2_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_LOGIN_ID" :
                        s_s = login_id_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_LOGIN_ID_ADMIN" :
                        s_s = z_mt_n .db_n .admin_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_LOWER" :
                        s_s = lower_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // These names, together with the _M_, _MM_, _W and _WW families, all call
                    // _pmx_s with the name itself, a real/test token, an input/output token and a
                    // permission. The plain forms pass z_n.real_test_s, an empty token here
                    // (z_n.inp_out_s for _W) and job_permission_s. The longer names replace one of
                    // these with part of the name.
                    case
                      "_M" :
                    case
                      "_MM" :
                    case
                      "_MX" :
                        s_s = _pmx_s( upper_s ,
                          z_n .real_test_s , "" , 
                          job_permission_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    // _M_REAL and _M_TEST pass the four letters from index 3, REAL or TEST, in
                    // place of z_n.real_test_s.
                    case
                      "_M_REAL" :
                    case
                      "_M_TEST" :
                        s_s = _pmx_s( upper_s ,
                          z_n .substring_s( upper_s , 3 , 4 ) , "" 
                          , job_permission_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    // Same as above, with the letters taken from index 4 after the longer _MM_
                    // prefix.
                    case
                      "_MM_REAL" :
                    case
                      "_MM_TEST" :
                        s_s = _pmx_s( upper_s ,
                          z_n .substring_s( upper_s , 4 , 4 ) , "" 
                          , job_permission_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_MENU_KIND" :
                        s_s = z_n .menu_kind_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_MENU_PERMISSION" :
                        s_s = z_n .menu_permission_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_MENU_SECURITY" :
                        s_s = z_n .menu_security_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_N" :
                        s_s = z_mt_n .db_n .n_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // When now_kind_b() is false, bc_i stays unset and _NAME goes on to the
                    // numbered _NAMEn check below. There the missing number ends in
                    // set_data_err_b.
                    case
                      "_NAME" :
                        if ( now_kind_b() ) {
                            s_s = now_n .name_s ;
                            bc_i = bc_end_i ;
                        }
                        break ;
                    // Any exception raised while aliasing now_n.name_s gives an empty value
                    // instead of a failure.
                    case
                      "_NAME_SQL" :
                        try {
                            s_s = z_mt_n .set_alias_column_name_s( now_n .name_s ) ;
                        }
                        catch ( System .Exception e_n ) {
                            s_s = "" ;
                        }
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_NEXT" :
                        s_s = next_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_NEW_LINE" :
                        s_s = z_n .new_line_s() ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_NOW_DATE" :
                        s_s = z_mt_n .db_n .now_date_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_NOW0" :
                        s_s = z_mt_n .db_n .now0_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_NOW8" :
                        s_s = z_mt_n .db_n .now8_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_NOW17" :
                        s_s = z_mt_n .db_n .now17_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O" :
                        s_s = o_o_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // The function forms of these names, handled further down through k_random_i,
                    // store their arguments in o_insert_update_sx before making this same
                    // o_insert_update_s call with the name minus '('.
                    case
                      "_O_INSERT" :
                    case
                      "_O_INSERT2" :
                    case
                      "_O_UPDATE_ADD" :
                    case
                      "_O_UPDATE_ADD2" :
                    case
                      "_O_UPDATE_CHANGE" :
                    case
                      "_O_UPDATE_CHANGE2" :
                        s_s = o_insert_update_s( upper_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_DATA" :
                        s_s = z_mt_n .db_n .o_data_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_DATA_SQL" :
                        s_s = z_mt_n .db_n .o_data_sql_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_DEFAULT" :
                        s_s = z_mt_n .db_n .o_default_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // Closes the current block with db_n.o_end_s and opens the else part with the
                    // literal ELSE BEGIN. _O_IF( ends its own text with BEGIN.
                    case
                      "_O_ELSE" :
                        s_s = z_mt_n .db_n .o_end_s
                          + "  ELSE BEGIN " ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_END" :
                        s_s = z_mt_n .db_n .o_end_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_END_IF" :
                        s_s = z_mt_n .db_n .o_end_if_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_EQUAL" :
                        s_s = z_mt_n .db_n .o_equal_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_FD" :
                        s_s = z_mt_n .db_n .o_fd_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_FROM" :
                        s_s = z_mt_n .db_n .o_from_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_FS" :
                        s_s = z_mt_n .db_n .o_fs_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_IF" :
                        s_s = z_mt_n .db_n .o_if_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // Joins o_end_s and o_end_if_s with a space, giving both closers under one
                    // name.
                    case
                      "_O_IF_END" :
                        s_s = z_mt_n .db_n .o_end_s + " "
                          + z_mt_n .db_n .o_end_if_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_IN1" :
                        s_s = z_mt_n .db_n .o_in1_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_IN2" :
                        s_s = z_mt_n .db_n .o_in2_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // o_into_s holds the INTO list left by the last _O_INTO( call. It stays there
                    // only for database kind 'D'; kind M never builds it, and other kinds append
                    // it inline and clear it.
                    case
                      "_O_INTO" :
                        s_s = o_into_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_NEW" :
                        s_s = z_mt_n .db_n .o_new_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_OLD" :
                        s_s = z_mt_n .db_n .o_old_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_DECLARE" :
                        s_s = z_mt_n .db_n .o_declare_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_SET" :
                        s_s = z_mt_n .db_n .o_set_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // o_sql_s is the text built by the last _O_SQL( call, led by a space.
                    case
                      "_O_SQL" :
                        s_s = o_sql_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_THEN" :
                        s_s = z_mt_n .db_n .o_then_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_WD" :
                        s_s = z_mt_n .db_n .o_wd_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // _O_WHERE appends the Z_CANCEL condition to o_where_s, and _O_WHERE2 returns
                    // o_where_s bare.
                    case
                      "_O_WHERE" :
                        s_s = o_where_s + " AND Z_CANCEL=' '"
                          ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_WHERE2" :
                        s_s = o_where_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_O_WS" :
                        s_s = z_mt_n .db_n .o_ws_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_OBJECT_AS" :
                        s_s = z_mt_n .db_n .object_as_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_OBJECT_BEGIN" :
                        s_s = z_mt_n .db_n .object_begin_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_OBJECT_END" :
                        s_s = z_mt_n .db_n .object_end_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_OBJECT_MAIN" :
                        s_s = z_mt_n .db_n .object_main_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // Uses order_count unless it is 0, then falls back to the field count without
                    // entry 0.
                    case
                      "_ORDER_COUNT" :
                        s_s = "" + ( order_count
                          != 0 ? order_count : z_n .count( data_a ) - 1 ) ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_OS" :
                        s_s = "" + z_n .os_c ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_OS_DRIVE" :
                        s_s = z_n .os_drive_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_OS_VERSION" :
                        s_s = z_n .os_ver_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_P" :
                        s_s = z_n .dir_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // Gives the two characters at index 6 of pass_date_s, or an empty value when
                    // that date is empty.
                    case
                      "_PASS_DAY" :
                        s_s = !z_n .equal_b( z_mt_n .pass_date_s , "" ) ? z_n
                          .substring_s( z_mt_n .pass_date_s , 6 , 2 )
                           : "" ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_PASSWORD" :
                        s_s = z_n .password_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_PASSWORD64_CHECK" :
                        s_s = z_n .password64_check_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_PASSWORD_LINK" :
                        s_s = z_n .password_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_PAGE_SW" :
                        s_s = z_n .page_sw_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_PATH" :
                        s_s = z_n .get_tmp_path_s( "" ) ;
                        bc_i = bc_end_i ;
                        break ;
                    // These four names require sw_security_b. Before it is set, the call fails
                    // with a not ready error that names the reference. The inner switch then picks
                    // the field by name.
                    case
                      "_PERMISSION" :
                    case
                      "_PERSON" :
                    case
                      "_SECURITY" :
                    case
                      "_PERSON_NAME" :
                        if ( ! sw_security_b ) {
                            z_n .err_s = "not ready (" + upper_s + ")" ;
                            return false ;
                        }
                        switch ( upper_s ) {
                            case
                              "_PERMISSION" :
                                s_s = z_n .person_permission_s ;
                                break ;
                            case
                              "_PERSON" :
                                s_s = z_n .person_s ;
                                break ;
                            case
                              "_SECURITY" :
                                s_s = z_n .person_security_s ;
                                break ;
                            case
                              "_PERSON_NAME" :
                                s_s = z_n .person_name_s ;
                                break ;
                        }
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_PROC" :
                        s_s = z_mt_n .db_n .proc_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_PROC_L" :
                        s_s = z_mt_n .db_n .proc_l_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_PROC_R" :
                        s_s = z_mt_n .db_n .proc_r_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // sql_record_cnt_ix and sql_column_cnt_ix are indexed by slot: 0 for _SQL_, 1
                    // for _SQL1_, 2 for _SQL2_, 3 for _PROGRAM_COUNT, 4 for _SQL_SET_ and 5 for
                    // _SQL_REPEAT_. Slot 0 also drives the _SQL_VALUE_ column arithmetic.
                    case
                      "_PROGRAM_COUNT" :
                        s_s = "" + sql_record_cnt_ix[3] ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_PROGRAM_DATA" :
                        s_s = program_name_data_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_PROGRAM_KEY" :
                        s_s = program_name_key_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // Counts the entries in program_list_n.a, the same list the $_SQL_ lookups
                    // walk.
                    case
                      "_PROGRAM_NO" :
                        s_s = "" + z_n .count( z_mt_n .program_list_n .a 
          ) ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_Q" :
                        s_s = "?" ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_R" :
                        s_s = "}" ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_READ1_DATA" :
                        s_s = read_nx[0] .data_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_READ2_DATA" :
                        s_s = read_nx[1] .data_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_REAL_TEST" :
                        s_s = z_n .real_test_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_REAL_TEST_L" :
                        s_s = z_n .lower_s( z_n .real_test_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_RECEIVE_LANG" :
                        s_s = z_n .receive_lang_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_RECEIVE_SYSTEM" :
                        s_s = z_n .receive_system_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_RECEIVE_JOB" :
                        s_s = z_n .receive_job_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_RECEIVE_PERSON" :
                        s_s = z_n .receive_person_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_RECEIVE_COMPUTER_NAME" :
                        s_s = z_n .receive_computer_name_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_RECEIVE" :
                        s_s = z_n .receive_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_RECEIVE_SW" :
                        s_s = z_n .receive_sw_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_REGISTRY" :
                        s_s = z_n .registry_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_REPEAT" :
                        s_s = z_mt_n .db_n .repeat_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_S" :
                        s_s = "#" ;
                        bc_i = bc_end_i ;
                        break ;
                    // Needs sw_security_b, as _PERSON does. The security value is returned when it
                    // is PERSON or ADMIN and menu_permission_s equals ZZZZ or the person's own
                    // permission, or when it is GUEST. Otherwise the value is empty. Either way
                    // the type is '+'.
                    case
                      "_PERSON_ADMIN" :
                        if ( ! sw_security_b ) {
                            z_n .err_s = "not ready (" + upper_s + ")" ;
                            return false ;
                        }
                        if ( (
                          ( z_n .equal_b( z_n .person_security_s , "PERSON",
                          "ADMIN" )
                          && z_n .equal_b( z_n .menu_permission_s , "ZZZZ"
                          , z_n .person_permission_s ) )
                            || z_n .equal_b( z_n .person_security_s , "GUEST" )
                            ) ) {
                            s_s = z_n .person_security_s ;
                        }
                        else

                            s_s = ""
                              ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SERVER" :
                        s_s = z_n .replace_s( z_n .server_name_s , '-' ,
                          '_' ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SERVER_NAME" :
                        s_s = z_n .server_name_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SET" :
                        s_s = z_n .set_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // Both names count set_a without entry 0, matching the 1-based range the
                    // _WHEREn form accepts.
                    case
                      "_WHERE_COUNT" :
                    case
                      "_SET_COUNT" :
                        s_s = "" + ( z_n .count( set_a 
                          ) - 1 ) ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SET1" :
                        s_s = "" + z_mt_n .db_n .set1_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SET2" :
                        s_s = "" + z_mt_n .db_n .set2_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SPLIT_COUNT" :
                        s_s = "" + z_n .split_count
                          ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    // Gives z_n.db_record_cnt typed '+'.
                    case
                      "_SQL_1_UPDATE" :
                        s_s = "" + z_n .db_record_cnt ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL_CHAR_SET" :
                        s_s = z_mt_n .db_n .sql_char_set_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SQL_COUNT" :
                        s_s = "" + sql_record_cnt_ix[0] ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL_COUNT_123" :
                        s_s = "" + z_n .sql_count_123 ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL_COLUMN" :
                        s_s = "" + sql_column_cnt_ix[0] ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL_DATETIME" :
                        s_s = z_mt_n .db_n .sql_date_time_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SQL_LENGTH" :
                        s_s = z_mt_n .db_n .sql_length_s ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL_NCHAR" :
                        s_s = z_mt_n .db_n .sql_nchar_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SQL_NULL" :
                        s_s = z_mt_n .db_n .sql_null_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SQL_NVARCHAR" :
                        s_s = z_mt_n .db_n .sql_nvarchar_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SQL_REPEAT_COUNT" :
                        s_s = "" + sql_record_cnt_ix[5] ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL_REPEAT_COLUMN" :
                        s_s = "" + sql_column_cnt_ix[5] ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL_SET_COUNT" :
                        s_s = "" + sql_record_cnt_ix[4] ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL_SET_COLUMN" :
                        s_s = "" + sql_column_cnt_ix[4] ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL_VARCHAR" :
                        s_s = z_mt_n .db_n .sql_varchar_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SQL1_COUNT" :
                        s_s = "" + sql_record_cnt_ix[1] ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL1_COLUMN" :
                        s_s = "" + sql_column_cnt_ix[1] ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL2_COUNT" :
                        s_s = "" + sql_record_cnt_ix[2] ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_SQL2_COLUMN" :
                        s_s = "" + sql_column_cnt_ix[2] ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    // Reads entry 0 of data_a, the slot that the counts and numbered forms leave
                    // out.
                    case
                      "_START" :
                        s_s = ((ii_data_l) z_n .get_n( data_a , 0
                  )).data_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_STRING_0_9" :
                        s_s = "0123456789" ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_STRING_A_Z" :
                        s_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ" ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SUBSTR" :
                        s_s = z_mt_n .db_n .substr_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SYSTEM" :
                        s_s = z_n .system_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SYSTEM_L" :
                        s_s = z_n .lower_s( z_n .system_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_SYSTEM_NAME" :
                        s_s = z_n .system_name_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_T" :
                        s_s = table_alias_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_TILDE" :
                        s_s = "~" ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_TT" :
                        s_s = "~~" ;
                        bc_i = bc_end_i ;
                        break ;
                    // An empty table_s is an error. Otherwise table_s is run through edit_b and
                    // the edited text returned.
                    case
                      "_TABLE" :
                        if ( z_n .equal_b( table_s , "" ) ) {
                            return set_data_err_b(
                              s2_si ) ;
                        }
                        z_mt_n .edit_b( word_n , table_s ) ;
                        s_s = word_n .s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_TIMEOUT_CONNECT" :
                        s_s = "" + z_n
                          .timeout_connect ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_TIMEOUT_SQL" :
                        s_s = "" + z_n .timeout_sql
                          ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_TMP" :
                        s_s = "" + z_n .get_tmp_path_s( z_n .dir_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_TODAY" :
                        s_s = z_mt_n .sql_n .sql_date_s() ;
                        bc_i = bc_end_i ;
                        break ;
                    // Computed from date_time_now_s rather than through sql_n, as _TODAY and
                    // _TODAY_TIME are. The value keeps the first 8 or the first 17 characters.
                    case
                      "_TODAY_CLIENT" :
                        s_s = z_n .substring_s( z_n .date_time_s(
                          z_n .date_time_now_s() , 0 ) , 0 , 8 ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_TODAY_TIME" :
                        s_s = z_mt_n .sql_n .sql_time_s() ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_TODAY_TIME_CLIENT" :
                        s_s = z_n .substring_s( z_n .date_time_s(
                          z_n .date_time_now_s() , 0 ) , 0 , 17 ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_TRIM" :
                        s_s = z_n .trim_trim_s ;
                        bc_i = bc_end_i ;
                        break ;
                    // this.upper_s reads the class field, not the local upper_s that holds the
                    // reference.
                    case
                      "_UPPER" :
                        s_s = this .upper_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_URL" :
                        s_s = url_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_USER" :
                        s_s = z_n .user_name_s() ;
                        bc_i = bc_end_i ;
                        break ;
                    // Taken directly from System.Environment.UserDomainName.
                    case
                      "_USER_DOMAIN" :
                        s_s = System .Environment .UserDomainName ;
                        bc_i = bc_end_i ;
                        break ;
                    // The utf8 settings are converted with to_string_s and typed '+' like the
                    // counts.
                    case
                      "_UTF8_GET" :
                        s_s = "" + z_n .to_string_s( z_mt_n .db_n
                          .utf8_get ) ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_UTF8_SET" :
                        s_s = "" + z_n .to_string_s( z_mt_n .db_n
                          .utf8_set ) ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    // Version constants from ii_version_l, typed '+'.
                    case
                      "_VERSION1" :
                        s_s = "" + ii_version_l .VERSION1 ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    case
                      "_VERSION2" :
                        s_s = "" + ii_version_l .VERSION2 ;
                        bc_i = bc_br_quart_i ;
                        break ;
                    // _W, _WW and _WX pass z_n.inp_out_s as the third _pmx_s argument. The longer
                    // _W_ and _WW_ names below replace it, or the real/test token, with letters
                    // cut from fixed positions.
                    case
                      "_W" :
                    case
                      "_WW" :
                    case
                      "_WX" :
                        s_s = _pmx_s( upper_s ,
                          z_n .real_test_s , z_n .inp_out_s , 
                          job_permission_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    // Only the letter at index 3 is used, so _W_I and _W_INP both pass I, and _W_O
                    // and _W_OUT pass O.
                    case
                      "_W_I" :
                    case
                      "_W_INP" :
                    case
                      "_W_O" :
                    case
                      "_W_OUT" :
                        s_s = _pmx_s( upper_s , z_n .real_test_s , z_n .substring_s( upper_s , 3 , 1 ) , job_permission_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_W_REAL" :
                    case
                      "_W_TEST" :
                        s_s = _pmx_s( upper_s , z_n .substring_s( upper_s , 3 , 4 ) , z_n .inp_out_s , job_permission_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    // Both tokens come from the name: _W_REAL_INP passes REAL (four letters from
                    // index 3) and I (index 8).
                    case
                      "_W_REAL_I" :
                    case
                      "_W_REAL_INP" :
                    case
                      "_W_REAL_O" :
                    case
                      "_W_REAL_OUT" :
                    case
                      "_W_TEST_I" :
                    case
                      "_W_TEST_INP" :
                    case
                      "_W_TEST_O" :
                    case
                      "_W_TEST_OUT" :
                        s_s = _pmx_s( upper_s , z_n .substring_s( upper_s , 3 , 4 ) , z_n .substring_s( upper_s , 8 , 1 ) , job_permission_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    // Same as _W_I, shifted by one for the _WW_ prefix, so the letter at index 4
                    // is used.
                    case
                      "_WW_I" :
                    case
                      "_WW_INP" :
                    case
                      "_WW_O" :
                    case
                      "_WW_OUT" :
                        s_s = _pmx_s( upper_s , z_n .real_test_s , z_n .substring_s( upper_s , 4 , 1 ) , job_permission_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_WW_REAL" :
                    case
                      "_WW_TEST" :
                        s_s = _pmx_s( upper_s , z_n .substring_s( upper_s , 4 , 4 ) , z_n .inp_out_s , job_permission_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    // _WW_TEST_OUT passes TEST (from index 4) and O (index 9).
                    case
                      "_WW_REAL_I" :
                    case
                      "_WW_REAL_INP" :
                    case
                      "_WW_REAL_O" :
                    case
                      "_WW_REAL_OUT" :
                    case
                      "_WW_TEST_I" :
                    case
                      "_WW_TEST_INP" :
                    case
                      "_WW_TEST_O" :
                    case
                      "_WW_TEST_OUT" :
                        s_s = _pmx_s( upper_s , z_n .substring_s( upper_s , 4 , 4 ) , z_n .substring_s( upper_s , 9 , 1 ) , job_permission_s ) ;
                        bc_i = bc_end_i ;
                        break ;
                    // Returns the current joiner and then sets it to AND. After _WHERE## has set
                    // WHERE, the first use gives WHERE and later uses give AND. The _WHEREn form
                    // shares where_and_s.
                    case
                      "_WHERE_AND" :
                        s_s = where_and_s ;
                        where_and_s = "AND" ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_WINDOW" :
                        s_s = z_mt_n .window_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_WMI" :
                        s_s = wmi_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_WORK" :
                        s_s = z_mt_n .work_s() ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_WORK_TABLE" :
                        s_s = z_mt_n .work_table_s() ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_X" :
                        s_s = z_n .x_s ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_YEN" :
                        s_s = "\\" ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_Z_ALL_NAME" :
                        s_s = z_mt_n .z_all_name_s( "" ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_Z_ALL_NAME_VALUE" :
                        s_s = z_mt_n .z_all_name_s( "'" ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_Z_CREATE" :
                        s_s = z_mt_n .z_create_s() ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_Z_INSERT_NAME" :
                        s_s = z_mt_n .z_insert_name_s() ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_Z_INSERT_VALUE" :
                        s_s = z_mt_n .z_insert_value_s() ;
                        bc_i = bc_end_i ;
                        break ;
                    // The three _Z_UPDATE_ names differ only in the mode word passed to
                    // z_update_s.
                    case
                      "_Z_UPDATE_ADD" :
                        s_s = z_mt_n .z_update_s( "ADD" , "" , "" ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_Z_UPDATE_CANCEL" :
                        s_s = z_mt_n .z_update_s( "CANCEL" , "" ,
                          "" ) ;
                        bc_i = bc_end_i ;
                        break ;
                    case
                      "_Z_UPDATE_CHANGE" :
                        s_s = z_mt_n .z_update_s( "CHANGE" , "" ,
                          "" ) ;
                        bc_i = bc_end_i ;
                        break ;
                }
                // function style
                if ( bc_error_i >= bc_i && z_n .ends_with_b( upper_s , ")" ) ) {
                    int
                      k_skip_i = 0 ,
                      k_find_i = 0 ,
                      k_value_i = 1 ,
                      k_random_i = 0 ;
                    if ( z_n .starts_with_b( upper_s , "_CONCAT(" ) ) {
                        k_skip_i = 8 ;
                        k_value_i = 2 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_CONTINUE(" ) ) {
                        k_skip_i = 10 ;
                        k_find_i = -1 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_DATE(" ) ) {
                        k_skip_i = 6 ;
                        k_find_i = 1 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_DAY_CHAR(" ) ) {
                        k_skip_i = 10 ;
                        k_value_i = 2 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_DAY_DATE(" ) ) {
                        k_skip_i = 10 ;
                        k_value_i = 2 ;
                        k_find_i = 1 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_FIND(" ) ) {
                        k_skip_i = 6 ;
                        k_value_i = 2 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_FUNC(" ) ) {
                        k_skip_i = 6 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_MOD(" ) ) {
                        k_skip_i = 5 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_O_IF(" ) ) {
                        k_skip_i = 6 ;
                        k_value_i = -1 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_O_INSERT(" ) ) {
                        k_skip_i = 10 ;
                        k_value_i = 1 ;
                        k_random_i = 1 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_O_INSERT2(" ) ) {
                        // _O_INSERT2( has the same length as the _WEEK_ prefixes. Only k_random_i
                        // keeps it out of the week branch.
                        k_skip_i = 11 ;
                        k_value_i = 1 ;
                        k_random_i = 1 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_O_INTO(" ) ) {
                        k_skip_i = 8 ;
                        k_value_i = 2 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_O_SET(" ) ) {
                        k_skip_i = 7 ;
                        k_value_i = -2 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_O_SQL(" ) ) {
                        k_skip_i = 7 ;
                        k_value_i = -5 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_O_UPDATE_ADD(" ) ) {
                        k_skip_i = 14 ;
                        k_value_i = 1 ;
                        k_random_i = 1 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_O_UPDATE_ADD2(" ) ) {
                        k_skip_i = 15 ;
                        k_value_i = 1 ;
                        k_random_i = 1 ;
                    }
                    else if ( z_n .starts_with_b( upper_s ,
                      "_O_UPDATE_CHANGE(" ) ) {
                        k_skip_i = 17 ;
                        k_value_i = 1 ;
                        k_random_i = 1 ;
                    }
                    else if ( z_n .starts_with_b( upper_s ,
                      "_O_UPDATE_CHANGE2(" ) ) {
                        k_skip_i = 18 ;
                        k_value_i = 1 ;
                        k_random_i = 1 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_SUBSTR(" ) ) {
                        k_skip_i = 8 ;
                        k_value_i = 3 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_TRUNC(" ) ) {
                        k_skip_i = 7 ;
                        k_value_i = 2 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_WEEK_CHAR(" ) ) {
                        k_skip_i = 11 ;
                    }
                    else if ( z_n .starts_with_b( upper_s , "_WEEK_DATE(" ) ) {
                        k_skip_i = 11 ;
                        k_find_i = 1 ;
                    }
                    if ( k_skip_i != 0 ) {
                    // The argument text lies between the prefix and the final ')'. _MOD(A;3) has
                    // length 9 and prefix 5, giving substring(5, 9-5-1) = A;3. It is cut from
                    // upper_s, so arguments arrive already uppercased.
                    s_s = z_n .substring_s( upper_s , k_skip_i , z_n .length(
                      upper_s ) - k_skip_i - 1 ) ;
                    // An argument that is itself one parenthesised name, with no ';' or space, is
                    // resolved first, and its value replaces the argument text. For example,
                    // _FUNC((X)) works on the value of X. A failed inner lookup is reported as not
                    // found, quoting the whole reference.
                    if ( z_n .starts_with_b( s_s , "(" )
                      && z_n .ends_with_b( s_s , ")" )
                      && z_n .index( s_s , ';' ) == -1
                      && z_n .index( s_s , ' ' ) == -1
      
    ) {
                        // bind
                        ii_zz_l
                          ii_s = new ii_zz_l() ,
                          type_c_ii = new ii_zz_l() ;
                        // The inner call uses the three-argument set_data_b with the text between
                        // the parentheses. Only its .s result is kept; the inner type is dropped.
                        if ( set_data_b( ii_s , type_c_ii , z_n .substring_s(
                          s_s , 1 , z_n .length( s_s ) - 2 ) 
                      ) ) {
                            s_s = ii_s .s ;
                        }
                        else {
                            z_n .err_s = "not found (data name) " + s_s
                              + " (" + upper_s + ")" ;
                            return false ;
                        }
                    }
                    //
                    if ( k_find_i == -1 ) {
                        continue_s = continue_s + s_s ;
                        s_s = "" ;
                        bc_i = bc_end_i ;
                    }
                    else {
                        s_s = continue_s + s_s ;
                        continue_s = "" ;
                        // A negative k_value_i means the argument is a condition or assignment
                        // text, not a list. Each C., F. or W. qualifier that starts the text, or
                        // follows a character in left_s, is rewritten. C. is dropped, and F. and
                        // W. become db_n prefixes.
                        if ( k_value_i < 0 ) {
                            // left_s lists the characters that may stand before a qualifier
                            // letter, and that end the name after a qualifier.
                            string
                              split_s = "" ,
                              bind_s = "" ,
                              bind2_s = "" ,
                              left_s = " ()+-*/%=<>!,;:" ;
                            int
                              bind_i = 0 ,
                              k_after_i = 0 ;
                            // _O_SQL starts o_sql_s afresh, so afterward it holds only this call's
                            // text.
                            if ( k_value_i == -5 ) {
                                o_sql_s = "" ;
                            }
                            // _O_SET turns the literal (=) into db_n.o_from_s before the qualifier
                            // scan.
                            if ( k_value_i == -2 ) {
                                s_s = z_n .replace_s( s_s , "(=)" , z_mt_n
                                  .db_n .o_from_s ) ;
                            }
                            // The scan starts at index 1 because a qualifier letter must come
                            // before the dot. bind_i marks where the next uncopied text begins,
                            // and bind_s collects the output.
                            for ( int source_i = 1 ;
                              source_i < z_n .length( s_s ) ;
                              source_i++
            ) {
                                // At each dot, k_after_i and bind2_s are reset. A dot that does
                                // not follow C, F or W, or whose letter is preceded by a character
                                // outside left_s (as in AB.C), stays as plain text.
                                if ( z_n .get_c( s_s , source_i ) == '.' ) {
                                    k_after_i = 0 ;
                                    bind2_s = "" ;
                                    if ( ! z_n .equal_b( z_n .to_upper_c( z_n
                                      .get_c( s_s , source_i - 1 ) ) , 'C' 
                                      ,
                                      'F' , 'W' )
                                      || source_i != 1 && z_n .index( left_s
                                      , z_n .get_c( s_s , source_i - 2 ) ) == -1 )
                                        continue ;
                                    // k_after_i set to 1 leaves the qualifier letter out of the
                                    // copied text.
                                    k_after_i = 1 ;
                                    if ( z_n .to_upper_c( z_n .get_c
                                      ( s_s , source_i - 1 ) ) == 'F' ) {
                                        // F selects o_fs_s for _O_SQL (-5) and o_fd_s otherwise. W
                                        // does the same with o_ws_s and o_wd_s. C leaves bind2_s
                                        // empty, so only the prefix is removed.
                                        bind2_s = -5 >= k_value_i
                                          ? z_mt_n .db_n .o_fs_s : z_mt_n
                                          .db_n .o_fd_s ;
                                    }
                                    else if ( z_n .to_upper_c( z_n .get_c
                                      ( s_s , source_i - 1 ) ) == 'W' ) {
                                        bind2_s = -5 >= k_value_i
                                          ? z_mt_n .db_n .o_ws_s : z_mt_n
                                          .db_n .o_wd_s ;
                                    }
                                    // Copies the text up to, but not including, the qualifier
                                    // letter, then the replacement. bind_i moves past the dot.
                                    bind_s = bind_s
                                      + z_n .substring_s( s_s , bind_i , source_i
                                      - k_after_i - bind_i ) + bind2_s ;
                                    bind_i = source_i + 1 ;
                                    // A qualifier with no name after it, at the end or before a
                                    // character in left_s, repeats the name that followed the
                                    // previous qualifier. Otherwise the following name is
                                    // remembered in split_s and copied later with the next chunk.
                                    // For _O_IF(F.A=W.), the output is o_fd_s, A=, o_wd_s, then A
                                    // again from split_s.
                                    if ( source_i + 1 == z_n .length( s_s ) || z_n
                                      .index( left_s , z_n .get_c( s_s , source_i
                                      + 1 ) ) != -1 ) {
                                        bind_s = bind_s + split_s ;
                                    }
                                    else {
                                        int
                                          bind_j ;
                                        for ( bind_j = bind_i ;
                                          z_n .length( s_s ) > bind_j ;
                                          bind_j++ ) {
                                            if ( z_n .index( left_s , z_n
                                              .get_c( s_s , bind_j )
                                              ) != -1 )
                                                break ;
                                        }
                                        split_s = z_n .substring_s( s_s ,
                                          bind_i , bind_j - bind_i ) ;
                                    }
                                }
                            }
                            // Copies whatever follows the last rewritten qualifier.
                            bind_s = bind_s + z_n .substring_s( s_s , bind_i ) ;
                            // _O_IF wraps the text as o_if_s + text + o_then_s + BEGIN, and _O_SET
                            // as o_set_s + text + ;. _O_SQL returns the text and also stores it,
                            // led by a space, in o_sql_s.
                            if ( k_value_i == -1 ) {
                                s_s = z_mt_n .db_n .o_if_s + bind_s
                                  + z_mt_n .db_n .o_then_s + " BEGIN" ;
                            }
                            else if ( k_value_i == -2 ) {
                                s_s = z_mt_n .db_n .o_set_s + bind_s + ";" ;
                            }
                            else {
                                s_s = bind_s ;
                                o_sql_s = o_sql_s + " " + bind_s ;
                            }
                            bc_i = bc_end_i ;
                        }
                        else {
                            // A positive k_value_i means the argument is a ';'-separated list.
                            // Fewer items than k_value_i is an error that shows both counts.
                            string[]
                              ii_col_sx = z_n .split_sx( s_s , ';' ) ,
                              ii_col_sy ;
                            int
                              ii_col_count_i = z_n .count( ii_col_sx ) ;
                            if ( ii_col_count_i < k_value_i ) {
                                z_n .err_s = "under (parameter count) ("
                                  + ii_col_count_i + "<" + k_value_i + ")" + "(" + upper_s
                                  + ")" ;
                                return false ;
                            }
                            // Resolved items go to ii_col_sy at the same index they had in
                            // ii_col_sx.
                            ii_col_sy = new string[ii_col_count_i] ;
                            for ( int k_i = 0 ;
                              k_i < ii_col_count_i ;
                              k_i++ ) {
                                // Each item is trimmed, then resolved or copied. (NAME) is
                                // replaced by NAME's value. "NAME" is replaced by that value
                                // passed through sql_string_s and wrapped in single quotes.
                                // Anything else is kept as written.
                                ii_col_sx[k_i] = z_n .trim_s(
                                  ii_col_sx[k_i] ) ;
                                if ( z_n .starts_with_b( ii_col_sx[k_i] , "(" )
                                  && z_n .ends_with_b( ii_col_sx[k_i] , ")" )
                                 || z_n .starts_with_b( ii_col_sx[k_i] , "\""
                                  ) && z_n .ends_with_b( ii_col_sx[k_i] , "\"" )
                              
                  ) {
                                    // bind
                                    ii_zz_l
                                      ii_s = new ii_zz_l() ,
                                      type_c_ii = new ii_zz_l() ;
                                    if ( set_data_b( ii_s , type_c_ii , z_n
                                      .substring_s( ii_col_sx[k_i] , 1 , z_n
                                      .length( ii_col_sx[k_i] ) - 2 ) 
                      ) ) {
                                        ii_col_sy[k_i] = ii_s .s ;
                                    }
                                    else {
                                        z_n .err_s = "not found (data name) "
                                          + ii_col_sx[k_i] + " (" + upper_s
                                          + ")" ;
                                        return false ;
                                    }
                                    if ( z_n .starts_with_b( ii_col_sx[k_i] , "\"" )
                                      && z_n .ends_with_b( ii_col_sx[k_i] , "\"" )) {
                                        ii_col_sy[k_i] = "'"
                                          + z_mt_n .sql_string_s( ii_col_sy[k_i]
                          )
                                          + "'" ;
                                    }
                                }
                                else {
                                    ii_col_sy[k_i] = ii_col_sx[k_i] ;
                                }
                                // An item starting with '.' gets the table alias in front, so .COL
                                // becomes table_alias_s + .COL.
                                if ( z_n .starts_with_b( ii_col_sy[k_i] , "." )
                  
                  ) {
                                    ii_col_sy[k_i] = table_alias_s
                                      + ii_col_sy[k_i] ;
                                }
                            }
                            // Insert/update forms hand the finished items over in
                            // o_insert_update_sx. They then call o_insert_update_s with the name
                            // before '(', which is k_skip_i - 1 characters long: _O_INSERT( gives
                            // _O_INSERT. This is the same call the bare names make.
                            if ( k_random_i != 0 ) {
                                o_insert_update_sx = ii_col_sy ;
                                s_s = o_insert_update_s( z_n .substring_s(
                                  upper_s , 0 , k_skip_i - 1 ) 
                  ) ;
                            }
                            else if ( k_skip_i == 5 ) {
                                // _MOD gives db_n.mod1_s, the first item, mod2_s, the second item,
                                // then mod3_s.
                                s_s = z_mt_n .db_n .mod1_s + ii_col_sy[0]
                                  + z_mt_n .db_n .mod2_s + ii_col_sy[1]
                                  + z_mt_n .db_n .mod3_s ;
                            }
                            else if ( k_skip_i == 6 ) {
                                // Prefix length 6 here covers _FUNC, _FIND and _DATE, since _O_IF
                                // left earlier. _FUNC(F;A;B) builds the call text F(A,B), and
                                // _DATE passes its first item to func_date_s with 0.
                                if ( k_find_i == 0 ) {
                                    if ( k_value_i == 1 ) {
                                        s_s = ii_col_sy[0] + "(" ;
                                        for ( int k_i = 1 ;
                                          k_i < ii_col_count_i ;
                                          k_i++
                  ) {
                                            s_s = s_s + ( k_i != 1 ? "," : "" 
                                              ) + ii_col_sy[k_i] ;
                                        }
                                        s_s = s_s + ")" ;
                                    }
                                    else {
                                        // _FIND gives db_n.find1_s, one item, find2_s, the other
                                        // item, then find3_s. The database kind sets the order:
                                        // for D, M and P the second item comes first, and for
                                        // other kinds the first item does.
                                        s_s = z_mt_n .db_n .find1_s
                                          + ( z_n .equal_b( z_n .db_c 
                                          , 'D'
                                          , 'M' , 'P' ) ?
                                          ii_col_sy[1] : ii_col_sy[0] )
                                          + z_mt_n .db_n .find2_s
                                          +
                                          ( ! z_n .equal_b( z_n .db_c
                                          , 'D' , 'M' , 'P' ) 
                          ?
                                          ii_col_sy[1] : ii_col_sy[0] )
                                          + z_mt_n .db_n .find3_s ;
                                    }
                                }
                                else {
                                    s_s = func_date_s( ii_col_sy[0] , 0
                                       ) ;
                                }
                            }
                            else if ( k_skip_i == 7 ) {
                                // _TRUNC gives trunc_s(a,b), with a third argument 1 added for
                                // database kind M.
                                s_s = z_mt_n .db_n .trunc_s
                                  + "(" + ii_col_sy[0]
                                  + "," + ii_col_sy[1] + ( z_n .db_c != 'M'
                                     ? ""
                                     : ",1"
                                  ) + ")" ;
                            }
                            else if ( k_skip_i == 8 ) {
                                // Prefix length 8 covers three functions. _SUBSTR takes three
                                // items (value, start, length) joined with from_s and for_s. The
                                // other two are _CONCAT and _O_INTO.
                                if ( k_value_i == 3 ) {
                                    s_s = z_mt_n .db_n .substr_s
                                      + "(" + ii_col_sy[0]
                                      + z_mt_n .db_n .from_s
                                      + ii_col_sy[1] + z_mt_n .db_n .for_s
                                      + ii_col_sy[2] + ")" ;
                                }
                                else if ( z_n .starts_with_b( upper_s , "_CONCAT(" )) {
                                    // _CONCAT(A;B;C) gives cl_s + A + c_s + B + c_s + C + cr_s.
                                    s_s = z_mt_n .db_n .cl_s
                                      + ii_col_sy[0] ;
                                    for ( int k_i = 1 ;
                                      k_i < ii_col_count_i ;
                                      k_i++
                  ) {
                                        s_s = s_s + z_mt_n .db_n .c_s
                                          + ii_col_sy[k_i] ;
                                    }
                                    s_s = s_s + z_mt_n .db_n .cr_s ;
                                }
                                else {
                                    // _O_INTO reads items in pairs, target then value, reusing the
                                    // target when the value is missing or empty. A W. or F. target
                                    // prefix is removed and chooses o_ws_s (the default) or o_fs_s
                                    // as the bind prefix. Kind M writes prefix+target=value items.
                                    // Other kinds write only the values and collect INTO
                                    // prefix+target items in o_into_s.
                                    o_into_s = "" ;
                                    s_s = "" ;
                                    for ( int k_i = 0 ;
                                      k_i < ii_col_count_i ;
                                      k_i = k_i + 2
                    ) {
                                        string
                                          ii_bind_s = z_mt_n .db_n .o_ws_s ;
                                        if ( z_n .starts_with_b( z_n .upper_s(
                                          ii_col_sy[k_i] )
                                          , "W." 
                                      ) ) {
                                            ii_col_sy[k_i] =
                                              z_n .substring_s( ii_col_sy[k_i] , 2 
                                              ) ;
                                        }
                                        else if ( z_n .starts_with_b( z_n .upper_s(
                                          ii_col_sy[k_i] ) 
                                          , "F." ) ) {
                                            ii_col_sy[k_i] =
                                              z_n .substring_s( ii_col_sy[k_i] , 2 
                                              ) ;
                                            ii_bind_s = z_mt_n .db_n .o_fs_s ;
                                        }
                                        s_s = s_s + ( ! z_n .equal_b( s_s 
                                          , "" ) ? "," : "" ) + (
                                          z_n .db_c != 'M'
                                          ? ""
                                          :
                                          ii_bind_s + ii_col_sy[k_i] + "=" )
                                          + ( k_i + 1 < ii_col_count_i
                                           && ! z_n .equal_b( ii_col_sy
                                          [k_i + 1] , "" ) ? ii_col_sy
                                          [k_i + 1] : ii_col_sy[k_i] ) ;
                                        if ( z_n .db_c != 'M' ) {
                                            o_into_s = o_into_s + ( !
                                              z_n .equal_b( o_into_s , "" ) ? "," :
                                              "INTO " ) + ii_bind_s + ii_col_sy
                                              [k_i] ;
                                        }
                                    }
                                    // Kinds other than D and M append the INTO list to the output
                                    // at once and clear it. For D it stays in o_into_s for a later
                                    // _O_INTO reference. For example, _O_INTO(A;X;F.B;Y) gives X,Y
                                    // INTO o_ws_sA,o_fs_sB.
                                    if ( z_n .db_c != 'D' && z_n .db_c !=
                                      'M' ) {
                                        s_s = s_s + " " + o_into_s ;
                                        o_into_s = "" ;
                                    }
                                }
                            }
                            else if ( k_skip_i == 10 ) {
                                // _DAY_CHAR and _DAY_DATE give day1_s, one part, day2_s, the other
                                // part, then day3_s. The parts are the second item and func_date_s
                                // of the first item, with k_find_i 0 for CHAR and 1 for DATE.
                                // Kinds D and M put the second item first.
                                s_s = z_mt_n .db_n .day1_s + ( z_n .equal_b(
                                  z_n .db_c , 'D' , 'M' ) ? 
                                  ii_col_sy[1]
                                  : func_date_s( ii_col_sy[0] , k_find_i )
                                  ) + z_mt_n .db_n .day2_s + ( !
                                  z_n .equal_b( z_n .db_c , 'D' , 'M' ) ?
                                  ii_col_sy[1] :
                                  func_date_s( ii_col_sy[0] , k_find_i )
                                  ) + z_mt_n .db_n .day3_s ;
                            }
                            else {
                                // The remaining case is the _WEEK_ pair: week1_s +
                                // func_date_s(first item, k_find_i) + week2_s.
                                s_s = z_mt_n .db_n .week1_s + func_date_s(
                                  ii_col_sy[0] , k_find_i ) + z_mt_n .db_n .week2_s
                                  ;
                            }
                            bc_i = bc_end_i ;
                        }
                    }
                    }
                }
                // Any form above that produced a value ends the loop here. Otherwise the bind,
                // letter, numbered and prefix forms below are tried in turn.
                if ( bc_error_i < bc_i )
                    break ;
                n_i = 1 ;
                // check bind
                if ( 0 < z_n .index( upper_s , '&' ) ) {
                    dot_i = -5 ;
                    if ( n_i >= z_n .length( upper_s ) )
                        return set_data_err_b( s2_si ) ;
                    if ( z_n .equal_b( z_n .get_c( upper_s , n_i ) , 'L' , 'I' , 'E' ) 
                      ) {
                        // LIKE IN EQUAL
                        k_s = "?" ;
                        like_s = " LIKE " ;
                        and_kind_s = "" + z_n .get_c( upper_s , n_i ) ;
                    }
                    else if ( z_n .get_c( upper_s , n_i )
                      == 'N' ) {
                        dot_i = 0 ;
                    }
                    else if ( z_n .get_c( upper_s , n_i )
                      == 'V' ) {
                        k_s = "?" ;
                    }
                    else {
                        return set_data_err_b( s2_si ) ;
                    }
                    n_i++ ;
                    if ( n_i >= z_n .length( upper_s ) )
                        return set_data_err_b( s2_si ) ;
                    // R is accepted only while dot_i is still -5, so an N kind followed by R is an
                    // error.
                    if ( z_n .get_c( upper_s , n_i ) == 'R' ) {
                        // real
                        if ( dot_i == -5 ) {
                            dot_i = 0 ;
                            n_i++ ;
                        }
                        else {
                            return set_data_err_b( s2_si ) ;
                        }
                    }
                    // C sets dot_i to -9, so the output starts at the operator, with no column
                    // name.
                    if ( z_n .get_c( upper_s , n_i ) == 'C' ) {
                        dot_i = -9 ;
                        n_i++ ;
                    }
                    if ( n_i > z_n .length( upper_s ) )
                        return set_data_err_b( s2_si ) ;
                    // LIKE kinds have already set like_s, so no comparison letters are read for
                    // them.
                    if ( z_n .equal_b( like_s , "" ) ) {
                        if ( z_n .get_c( upper_s , n_i ) == 'E' 
                          ) {
                            like_s = "=" ;
                            n_i++ ;
                        }
                        else if ( z_n .get_c( upper_s , n_i ) == 'G' ) {
                            like_s = ">" ;
                            n_i++ ;
                            if ( n_i < z_n .length( upper_s )
                              && z_n .get_c( upper_s , n_i ) == 'E' ) {
                                and_equal_s = "=" ;
                                n_i++ ;
                            }
                        }
                        else if ( z_n .get_c( upper_s , n_i )
                          == 'L' ) {
                            like_s = "<" ;
                            n_i++ ;
                            if ( n_i < z_n .length( upper_s ) ) {
                                if ( z_n .get_c( upper_s , n_i ) == 'E' ) {
                                    and_equal_s = "=" ;
                                    n_i++ ;
                                }
                                else if ( z_n .get_c( upper_s , n_i ) == 'G' ) {
                                    and_equal_s = ">" ;
                                    n_i++ ;
                                }
                            }
                        }
                    }
                    if ( n_i >= z_n .length( upper_s ) )
                        return set_data_err_b( s2_si ) ;
                    // The name must be introduced by '&'. Everything after it starts out as both
                    // the name and the value text.
                    if ( z_n .get_c( upper_s , n_i ) != '&' )
                        return set_data_err_b( s2_si ) ;
                    n_i++ ;
                    string
                      and_name_s = z_n .substring_s( upper_s , n_i ) ,
                      and_value_s = z_n .substring_s( upper_s , n_i ) ;
                    // Under N or R, dot_i becomes the index of the last '.', and the printed name
                    // starts after it, so T.COL prints COL.
                    if ( dot_i == 0 ) {
                        dot_i = z_n .last_index( and_name_s , '.' ) ;
                    }
                    // n_i is reused from here as a found flag for the value lookup.
                    n_i = 0 ;
                    // For the ? kinds, the value comes from a data item. A $NAME is tried as old
                    // data first; then NAME is searched in data_a, set_a and work_a in that order,
                    // and not found is an error. The N kind takes the name run through
                    // set_alias_column_name_s as its value.
                    if ( z_n .equal_b( k_s , "?" ) ) {
                        // check input
                        if ( z_n .starts_with_b( and_name_s , "$" )
                          && set_old_data_data_b( z_n .substring_s(
                          and_name_s , 1 ) ) ) {
                            n_i = 1 ;
                        }
                        if ( n_i == 0 ) {
                            if ( set_data_data_b( and_name_s , data_a
                                  ) ) {
                                n_i = 1 ;
                            }
                            else if ( set_data_data_b( and_name_s
                                  , set_a ) ) {
                                n_i = 1 ;
                            }
                            else if ( set_data_data_b( and_name_s
                                  , work_a ) ) {
                                n_i = 1 ;
                            }
                            else {
                                return set_data_err_b( s2_si ) ;
                            }
                        }
                    }
                    else {
                        and_value_s = z_mt_n .set_alias_column_name_s( and_value_s ) 
                          ;
                    }
                    // A found item replaces data_n and supplies the type. The value text is then
                    // rebuilt by sql_data_s from the item and the LIKE-kind letter, overwriting
                    // the set_data_data_s copy just made.
                    if ( n_i == 1 ) {
                        data_n = set_data_data_n ;
                        and_value_s = set_data_data_s ;
                        type_c_ni .c = set_data_type_c ;
                        and_value_s = z_mt_n .sql_data_s( data_n , and_kind_s
                           ) ;
                    }
                    // With none of N, R or C, the printed name is aliased whole.
                    if ( dot_i == -5 ) {
                        and_name_s = z_mt_n .set_alias_column_name_s(
                          and_name_s ) ;
                    }
                    // The output is the name part, the operator, then the value: _VE&CODE gives
                    // aliased CODE, =, and the SQL form of CODE's value. bc_end2_i skips the stage
                    // that clears data_n, so item suffixes such as @LENGTH0 still work after a
                    // bind.
                    s_s = ( dot_i == -9 ? "" : z_n
                      .substring_s( and_name_s ,
                      ( -1 > dot_i ? 0 : ( dot_i + 1 ) )
                       ) ) + like_s + and_equal_s + and_value_s ;
                    bc_i = bc_end2_i ;
                    break ;
                }
                // _A_X turns one letter into its place in the alphabet, so _A_C gives 3, typed
                // '+'. Any other _A_ form is an error. This check comes before the numeric _An
                // form, which shares the _A prefix.
                if ( z_n .starts_with_b( upper_s , "_A_" ) ) {
                    s_s = "" ;
                    if ( z_n .length( upper_s ) == 4 && 'A'
                      <= z_n .get_c( upper_s , 3 ) && 'Z'
                      >= z_n .get_c( upper_s , 3 ) ) {
                        s_s = "" + ( z_n .get_c( upper_s , 3
                      ) - 'A' + 1 ) ;
                        bc_i = bc_br_quart_i ;
                    }
                    else
                        return set_data_err_b( s2_si ) ;
                    break ;
                }
                // _An is the reverse: a number from 1 to 26 gives the letter, so _A3 gives C. Bare
                // _A never reaches here, because the switch maps it to @.
                if ( z_n .starts_with_b( upper_s , "_A" ) && 2
                  < z_n .length( upper_s ) ) {
                    s_s = "" ;
                    i_n .i = z_n .to_int( z_n .substring_s( upper_s
                      , 2
                      ) , '-' , 0 , 1 ) ;
                    if ( z_n .length( upper_s ) > 2 && z_n
                      .return_b && 0 < i_n .i && 27
                      > i_n .i ) {
                        s_s = "" + ( char ) ( 'A' + i_n
                      .i - 1 ) ;
                        bc_i = bc_end_i ;
                    }
                    else
                        return set_data_err_b( s2_si ) ;
                    break ;
                }
                // _NAME .. name by data name
                if ( z_n .starts_with_b( upper_s , "_NAME" ) ) {
                    // _NAMEn gives the name of data_a[n], for n from 1 to the count minus 1.
                    // _NAME## and _NAME$$ give an empty value. A non-numeric tail is an error, and
                    // an out-of-range number gives a bad number count error.
                    if ( z_n .equal_b( upper_s , "_NAME##" ,
                      "_NAME$$" ) ) {
                        s_s = "" ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    i_n .i = z_n .to_int( z_n .substring_s(
                      upper_s , 5 ) , '-' , 0 , 1 ) ;
                    if ( z_n .length( upper_s ) > 5 && z_n
                      .return_b ) {
                        if ( 1 > i_n .i || z_n .count(
                      data_a ) <= i_n .i ) {
                            z_n .err_s = "bad number count[" + i_n
                              .i + "]" ;
                            return false ;
                        }
                    }
                    else
                        return set_data_err_b( s2_si ) ;
                    s_s = ((ii_data_l) z_n .get_n( data_a ,
                      i_n .i )).name_s ;
                    bc_i = bc_end_i ;
                    break ;
                }
                if ( z_n .starts_with_b( upper_s , "_SELECT" ) ) {
                    // _SELECT1 starts a select list: SELECT, then sql_select_s run through edit_s
                    // plus a space when it is not empty, then select_s of field 1. Any other
                    // _SELECTn adds a comma and select_s of field n, so repeated markers build one
                    // column list. _SELECT## and _SELECT$$ give SELECT ' '.
                    if ( z_n .equal_b( upper_s , "_SELECT##"
                      , "_SELECT$$" ) ) {
                        s_s = "SELECT ' '" ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    else {
                        i_n .i = z_n .to_int( z_n .substring_s(
                                  upper_s , 7 ) , '-' , 0 , 1 ) ;
                        if ( z_n .length( upper_s ) >
                                  7 && z_n .return_b ) {
                            if ( 1 > i_n .i || z_n .count( data_a ) <= i_n .i ) {
                                z_n .err_s = "bad number count[" + i_n .i + "]" 
                                  ;
                                return false ;
                            }
                        }
                        else {
                            return set_data_err_b( s2_si ) ;
                        }
                        s_s =
                          ! z_n .equal_b( upper_s , "_SELECT1" ) ?
                          "," :
                          "SELECT " + ( ! z_n .equal_b( sql_select_s , "" ) ?
                            z_mt_n .edit_s( sql_select_s ) + " " : "" ) 
                      ;
                        s_s = s_s + select_s( ((ii_data_l) z_n .get_n(
                          data_a , i_n .i
                      )) ) ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                }
                if ( z_n .starts_with_b( upper_s , "_O_TABLE" ) ) {
                    // _O_TABLEn is a 1-based index into o_table_sx, and a number outside the array
                    // gives ?????. return_b is not checked, so only the range decides.
                    i_n .i = z_n .to_int( z_n .substring_s( upper_s
                      , 8
                      ) , '-' , 0 , 1 ) - 1 ;
                    if ( 0 > i_n .i || z_n .count(
                      o_table_sx ) <= i_n .i ) {
                        s_s = "?????" ;
                    }
                    else {
                        s_s = o_table_sx[i_n .i] ;
                    }
                    bc_i = bc_end_i ;
                    break ;
                }
                ii_zz_l
                  edit_n = new ii_zz_l() ;
                // _TEXT1 to _TEXT6 read text_sx[1..6] through edit_b. Entry 0 cannot be reached
                // this way, and other numbers are an error.
                if ( z_n .starts_with_b( upper_s , "_TEXT" ) ) {
                    s_s = "" ;
                    i_n .i = z_n .to_int( z_n .substring_s(
                      upper_s , 5
                      ) , '-' , 0 , 1 ) ;
                    if ( z_n .length( upper_s ) > 5 && z_n
                      .return_b && 0 < i_n .i && 7
                      > i_n .i ) {
                        z_mt_n .edit_b( edit_n , text_sx[i_n .i] ) ;
                        s_s = edit_n .s ;
                        bc_i = bc_end_i ;
                    }
                    else
                        return set_data_err_b( s2_si ) ;
                    break ;
                }
                if ( z_n .starts_with_b( upper_s , "_EXE_PARAMETER" ) )

                {
                    s_s = "" ;
                    // 14 is the length of _EXE_PARAMETER. The number is a 1-based index into
                    // z_n.parameter_sx. A missing array, a bad number or one past the end gives an
                    // empty value, never an error.
                    i_n .i = z_n .to_int( z_n .substring_s(
                      upper_s , 14
                      ) , '-' , 0 , 1 ) ;
                    if ( z_n .return_b && 0 < i_n .i && z_n .parameter_sx 
                      != null && ( i_n .i -
                      1 ) < z_n .count( z_n .parameter_sx )
                     ) {
                        s_s = z_n .parameter_sx[i_n .i - 1] ;
                    }
                    bc_i = bc_end_i ;
                    break ;
                }
                // _ORDER_BY1 gives ORDER BY 1, _ORDER_BY## and $$ give a space, and any other
                // suffix adds a comma and the text after the prefix, so _ORDER_BY3 gives ,3. This
                // check must come before the _ORDER test, whose prefix it shares.
                if ( z_n .starts_with_b( upper_s , "_ORDER_BY" ) ) {
                    s_s =
                      ! z_n .equal_b( upper_s , "_ORDER_BY1" ) ? ( z_n .equal_b( upper_s , "_ORDER_BY##" , "_ORDER_BY$$" )
                       ?
                      " " : "," + z_n .substring_s( upper_s , 9 )
                      ) : "ORDER BY 1" ;
                    bc_i = bc_end_i ;
                    break ;
                }
                if ( z_n .starts_with_b( upper_s , "_ORDER" ) ) {
                    // Builds one ORDER BY across repeated _ORDERn markers through order_by_s.
                    // _ORDER## resets it, and _ORDER1 sets it to cube_rollup_s plus ORDER BY,
                    // closing any CUBE( or ROLLUP( opened by _GROUP1. A field with mark3_s C is
                    // left out without using up the joiner; D adds DESC. With field 2 marked D,
                    // _ORDER1 and _ORDER2 give ORDER BY 1 and ,2 DESC.
                    if ( z_n .equal_b( upper_s , "_ORDER##"
                      , "_ORDER$$" ) ) {
                        s_s = " " ;
                        order_by_s = "ORDER BY " ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    i_n .i = z_n .to_int( z_n .substring_s( upper_s , 6 )
                      , '-' , 0 , 1 ) ;
                    if ( z_n .length( upper_s ) > 6 && z_n
                      .return_b ) {
                        if ( i_n .i == 1 ) {
                            order_by_s = cube_rollup_s + "ORDER BY " ;
                        }
                        string
                          order_by1_s = "" ;
                        if ( z_n .count( data_a ) > i_n .i ) {
                            if ( z_n .equal_b(
                              ((ii_data_l) z_n .get_n( data_a , i_n
                                  .i )).mark3_s , "C" ) ) {
                                s_s = "" ;
                                bc_i = bc_end_i ;
                                break ;
                            }
                            else if ( z_n .equal_b( ((ii_data_l) z_n .get_n( data_a ,
                              i_n .i ) ).mark3_s , "D" ) ) {
                                order_by1_s = " DESC" ;
                            }
                        }
                        s_s = order_by_s + z_n .substring_s( upper_s
                          , 6 ) + order_by1_s ;
                        order_by_s = "," ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                }
                if ( z_n .starts_with_b( upper_s , "_GROUP" ) ) {
                    // Builds GROUP BY the same way through group_by_s, using select_s of field n
                    // for each item. _GROUP1 resets the joiner and, for database kinds I, M and O,
                    // opens CUBE( or ROLLUP( when CONTROL_IX asks for it, leaving the matching ')
                    // ' in cube_rollup_s for _ORDER1. _GROUP## resets only the joiner.
                    if ( z_n .equal_b( upper_s , "_GROUP##"
                      , "_GROUP$$" ) ) {
                        s_s = " " ;
                        group_by_s = "GROUP BY " ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    i_n .i = z_n .to_int( z_n .substring_s( upper_s , 6 )
                      , '-' , 0 , 1 ) ;
                    if ( z_n .length( upper_s ) > 6 && z_n
                      .return_b ) {
                        if ( i_n .i == 1 ) {
                            cube_rollup_s = "" ;
                            group_by_s = "GROUP BY " ;
                            if ( z_n .equal_b( z_n .db_c , 'I' , 'M' , 'O' )
                              ) {
                                if ( CONTROL_IX[C_CUBE] == 1 ) {
                                    group_by_s = group_by_s + "CUBE(" ;
                                    cube_rollup_s = ") " ;
                                }
                                else if ( CONTROL_IX[C_ROLLUP] == 1 ) {
                                    group_by_s = group_by_s + "ROLLUP(" ;
                                    cube_rollup_s = ") " ;
                                }
                            }
                        }
                        // Only fields marked mark4 "G" are grouped. Other fields, and a number past
                        // the last field, give "" and leave group_by_s unchanged, so the next
                        // grouped field still gets the right joiner.
                        if ( z_n .count( data_a ) <= i_n .i || ! z_n .equal_b( ((ii_data_l) z_n .get_n
                          ( data_a , i_n .i )) .mark4_s , "G" ) ) {
                            s_s = "" ;
                            bc_i = bc_end_i ;
                        }
                        else {
                            s_s = group_by_s
                              + select_s( ((ii_data_l) z_n .get_n(
                                  data_a , i_n .i ))
                          ) ;
                            group_by_s = "," ;
                            bc_i = bc_end_i ;
                        }
                        break ;
                    }
                }
                if ( z_n .starts_with_b( upper_s , "_SQL_VALUE_" ) ) {
                    // The number must be 1 or more. The value is element n-1 of sql0_a, or empty
                    // past its end.
                    i_n .i = z_n .to_int( z_n .substring_s( upper_s
                      , 11
                      ) , '-' , 0 , 1 ) ;
                    if ( z_n .length( upper_s ) > 11 && z_n
                      .return_b ) {
                        if ( 1 > i_n .i ) {
                            z_n .err_s = "bad _SQL_VALUE_["
                              + i_n .i + "]" ;
                            return false ;
                        }
                    }
                    else
                        return set_data_err_b( s2_si ) ;
                    if ( z_n .count( sql0_a ) < i_n .i ) {
                        s_s = "" ;
                    }
                    else {
                        // The pre-decrement turns n into the zero-based index used both here and
                        // in the column formula below.
                        s_s = (string) z_n .get_n( sql0_a ,
                                      --i_n .i ) ;
                    }
                    // "_SQL_VALUE_n" is a flat 1-based index into the result cells. The type is
                    // taken from the column the cell falls in, 1 + (n-1) mod the column count. For
                    // example, with 3 columns, n=5 is cell 4 and column 2. A cell past the end
                    // gives "", and so does any cell before a query has given columns.
                    i_n .i = 0 != sql_column_cnt_ix[0] ? 1 + i_n .i % sql_column_cnt_ix[0] : z_n .count( data_a ) ;
                    // The type changes only when that column exists in data_a. Otherwise it stays
                    // blank.
                    if ( z_n .count( data_a ) > i_n .i ) {
                        type_c_ni .c = z_n .get_c(
                          ((ii_data_l) z_n .get_n( data_a , i_n .i
                      )).type1_s , 0
                        ) ;
                    }
                    bc_i = bc_end_i ;
                    break ;
                }
                // _MP_, _MX_, _WP_ and _WX_ names pass fixed-position slices to _pmx_s, chosen by
                // total length. Length 8, as in _MP_AAAA, passes the permission AAAA with the
                // default real/test and input/output tokens. Length 13 with '_' at index 8, as in
                // _MP_RRRR_AAAA, also passes the real/test token RRRR. The _M forms allow only
                // these two shapes.
                if ( z_n .starts_with_b( upper_s , "_MP_" )
                 || z_n .starts_with_b( upper_s , "_MX_"
                  ) || z_n .starts_with_b( upper_s , "_WP_"
                  ) || z_n .starts_with_b( upper_s , "_WX_"
                  ) ) {
                    if ( z_n .length( upper_s ) == 8 ) {
                        s_s = _pmx_s( upper_s , z_n .real_test_s , z_n .inp_out_s , 
                          z_n .substring_s( upper_s , 4 , 4 ) ) ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    else if ( z_n .length( upper_s ) == 13
                      && z_n .get_c( upper_s , 8 ) == '_' ) {
                        s_s = _pmx_s( upper_s , z_n .substring_s( upper_s ,
                          4 , 4 ) , z_n .inp_out_s , z_n .substring_s( upper_s
                          , 9 , 4 )
                            ) ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    else if ( z_n .get_c( upper_s , 2 )
                      == 'M' ) {
                        // Index 2 holds M for _MP_ and _MX_, which allow no other length.
                        return set_data_err_b( s2_si ) ;
                    }
                    else if ( z_n .length( upper_s ) == 10
                      && z_n .get_c( upper_s , 5 ) == '_' ) {
                        // The _W forms may carry an input/output token after the prefix.
                        // _WP_I_AAAA (length 10) passes I, _WP_INP_AAAA (length 12) passes INP,
                        // and the 15- and 17-character shapes _WP_RRRR_I_AAAA and
                        // _WP_RRRR_INP_AAAA carry all three tokens. Any other length is an error.
                        s_s = _pmx_s( upper_s , z_n .real_test_s , z_n .substring_s( upper_s , 4 
                          , 1 )
                            , z_n .substring_s( upper_s , 6 , 4 ) ) ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    else if ( z_n .length( upper_s ) == 12
                      && z_n .get_c( upper_s , 7 ) == '_' ) {
                        s_s = _pmx_s( upper_s , z_n .real_test_s , z_n .substring_s( upper_s , 4 
                          , 3
                            )
                          , z_n .substring_s( upper_s , 8 , 4 ) ) ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    else if ( z_n .length( upper_s ) == 15
                      && z_n .get_c( upper_s , 8 ) == '_'
                      && z_n .get_c( upper_s , 10 ) == '_' ) {
                        s_s = _pmx_s( upper_s , z_n .substring_s( upper_s
                          , 4
                          ,
                          4 ) , z_n .substring_s( upper_s , 9 , 1 )
                            , z_n .substring_s( upper_s , 11 , 4 ) )
                          ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    else if ( z_n .length( upper_s ) == 17
                      && z_n .get_c( upper_s , 8 ) == '_'
                      && z_n .get_c( upper_s , 12 ) == '_' ) {
                        s_s = _pmx_s( upper_s , z_n .substring_s( upper_s
                          , 4
                          ,
                          4 )
                          , z_n .substring_s( upper_s , 9 , 3 )
                            , z_n .substring_s( upper_s , 13 , 4 ) ) ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    else {
                        return set_data_err_b( s2_si ) ;
                    }
                }
                // _UNION_ALL1, ## and $$ give nothing, and any other suffix gives UNION ALL, so
                // the first part of a union stays bare and each later part is joined. This check
                // precedes _UNION because of the shared prefix. _UNION works the same way with
                // UNION.
                if ( z_n .starts_with_b( upper_s , "_UNION_ALL" ) ) {
                    if ( z_n .equal_b( upper_s , "_UNION_ALL1",
                      "_UNION_ALL##" , "_UNION_ALL$$" ) ) {
                        s_s = "" ;
                    }
                    else {
                        s_s = "UNION ALL" ;
                    }
                    bc_i = bc_end_i ;
                    break ;
                }
                if ( z_n .starts_with_b( upper_s , "_UNION" ) ) {
                    if ( z_n .equal_b( upper_s , "_UNION1",
                      "_UNION##" , "_UNION$$" ) ) {
                        s_s = "" ;
                    }
                    else {
                        s_s = "UNION" ;
                    }
                    bc_i = bc_end_i ;
                    break ;
                }
                if ( z_n .starts_with_b( upper_s , "_FROM" ) ) {
                    // _FROMn, for n from 1 to the count of join_a, gives join_a[n-1] run through
                    // edit_b. Before that, z_n.x_s is set to the alias of join_alias_my_a[n-1],
                    // the field _X returns. ## and $$ give a space. Bare _FROM and the other
                    // _FROM_ names were already taken by the switch.
                    if ( z_n .equal_b( upper_s , "_FROM##"
                      , "_FROM$$" ) ) {
                        s_s = " " ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    i_n .i = z_n .to_int( z_n .substring_s( upper_s
                      , 5
                      ) , '-' , 0 , 1 ) ;
                    if ( z_n .length( upper_s ) > 5 && z_n
                      .return_b ) {
                        if ( 1 > i_n .i || z_n .count(
                      join_a ) < i_n .i ) {
                            z_n .err_s = "over (_FROM" + i_n .i + " > _FROM_COUNT("
                              + z_n .count( join_a ) + "))" ;
                            return false ;
                        }
                        z_n .x_s = z_mt_n .alias_s( (string) z_n .get_n( join_alias_my_a 
                          ,
                          i_n .i - 1
                          ) ) ;
                        s_s = (string) z_n .get_n( join_a ,
                                      i_n .i - 1 ) ;
                        z_mt_n .edit_b( edit_n , s_s ) ;
                        s_s = edit_n .s ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                }
                if ( z_n .starts_with_b( upper_s , "_WHERE" ) ) {
                    // _WHEREn adds where_s of set_a[n], for n from 1 to the count minus 1, in
                    // brackets. The first gets WHERE and later ones AND plus two spaces, so
                    // conditions from several entries chain. _WHERE1 and _WHERE## restart at
                    // WHERE. An entry with a blank condition gives nothing and leaves the joiner
                    // as it is.
                    if ( z_n .equal_b( upper_s , "_WHERE##"
                      , "_WHERE$$" ) ) {
                        s_s = " " ;
                        where_and_s = "WHERE" ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    i_n .i = z_n .to_int( z_n .substring_s( upper_s , 6 )
                      , '-' , 0 , 1 ) ;
                    if ( z_n .length( upper_s ) > 6 && z_n
                      .return_b ) {
                        if ( 1 > i_n .i || z_n .count( set_a
                      ) <= i_n .i ) {
                            z_n .err_s = "over (_WHERE" + i_n .i
                              + " > _SET_COUNT(" + ( z_n .count( set_a ) - 1 ) +
                              "))" ;
                            return false ;
                        }
                        if ( i_n .i == 1 ) {
                            where_and_s = "WHERE" ;
                        }
                        if ( z_n .equal_b( z_n .trim_s( ((ii_data_l) z_n .get_n( set_a , i_n .i )) .where_s ) 
                          , "" ) ) {
                            s_s = "" ;
                        }
                        else {
                            s_s = " " + where_and_s + (
                              ! z_n .equal_b( where_and_s , "AND" ) ?
                              "" : "  " ) + "(" + z_n .trim_s( ((ii_data_l) z_n .get_n
                              ( set_a , i_n .i )) .where_s )
                              + ")" ;
                            where_and_s = "AND" ;
                        }
                        bc_i = bc_end_i ;
                        break ;
                    }
                }
                if ( z_n .starts_with_b( upper_s , "_LEFT" ) ) {
                    // _LEFTn makes a LEFT OUTER JOIN for field n from its dictionary table.
                    // alias_s fills the four holders, and its result goes to z_n.x_s. The join is
                    // written only when left3_n.i is non-zero, the other three are zero, and the
                    // field's dictionary_check_s starts with SECTION2 or LISTBOX2. Otherwise the
                    // value is empty.
                    if ( z_n .equal_b( upper_s , "_LEFT##"
                      , "_LEFT$$" ) ) {
                        s_s = " " ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    i_n .i = z_n .to_int( z_n .substring_s( upper_s , 5 )
                      , '-' , 0 , 1 ) ;
                    if ( z_n .length( upper_s ) > 5 && z_n
                      .return_b ) {
                        if ( 1 > i_n .i || z_n .count( data_a ) <= i_n .i ) {
                            z_n .err_s = "over (_LEFT" + i_n .i + " > _DATA_COUNT("
                              + ( z_n .count( data_a ) - 1 ) + "))" ;
                            return false ;
                        }
                        ii_zz_l
                          name2_n = new ii_zz_l() ,
                          location_n = new ii_zz_l() ,
                          left2_n = new ii_zz_l() ,
                          left3_n = new ii_zz_l() ;
                        z_n .x_s = z_mt_n .alias_s(
                          name2_n , location_n , left2_n ,
                          left3_n , ( (ii_data_l) z_n .get_n( data_a , i_n .i )) ) ;
                        if ( left2_n .i != 0
                          || left3_n .i == 0
                          ||
                          location_n .i != 0
                          || name2_n .i
                          != 0 ) {
                            s_s = "" ;
                            bc_i = bc_end_i ;
                            break ;
                        }
                        else if ( ! z_n .starts_with_b(
                          ((ii_data_l) z_n .get_n( data_a ,
                          i_n .i )).dictionary_check_s , "SECTION2"
                          ) && ! z_n .starts_with_b( ((ii_data_l) z_n .get_n( data_a ,
                          i_n .i )) .dictionary_check_s , "LISTBOX2"
                          ) ) {
                            s_s = "" ;
                            bc_i = bc_end_i ;
                            break ;
                        }
                        // The join text uses ?_X? as the dictionary-table alias on both sides of
                        // ON and then goes through edit_b. The left side of ON is the field's
                        // aliased name, a dot, and dot_string_s of that name.
                        s_s = "LEFT OUTER JOIN " + ((ii_data_l) z_n .get_n( data_a ,
                          i_n .i )).dictionary_table_s + " ?_X?" + z_n .new_line_s()
                          + " ON  " + z_mt_n .set_alias_s( z_n .trim_s( ((ii_data_l) z_n .get_n
                          ( data_a , i_n .i )) .name_s ) ) + "." + z_n
                          .dot_string_s( ((ii_data_l) z_n .get_n(
                          data_a , i_n .i )).name_s ) + "=?_X?." + ((ii_data_l) z_n .get_n
                          ( data_a , i_n .i )).dictionary_left_s ;
                        z_mt_n .edit_b( edit_n , s_s ) ;
                        s_s = edit_n .s ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                }
                // The last _ form is _n alone, which gives the aliased column name of data_a[n]
                // for n from 1 to the count minus 1. A _ name that matches nothing leaves the
                // block with bc_i 0 and is then looked up as an ordinary data name.
                i_n .i = z_n .to_int( z_n .substring_s( upper_s , 1 )
                  , '-' , 0 , 1 ) ;
                if ( z_n .length( upper_s ) > 1 && z_n
                  .return_b ) {
                    if ( 1 > i_n .i || z_n .count( data_a
                      ) <= i_n .i ) {
                        z_n .err_s = "bad (data count[" + i_n .i + "])" ;
                        return false ;
                    }
                    s_s = z_mt_n .set_alias_column_name_s( ((ii_data_l) z_n .get_n( data_a 
                      , i_n .i )).name_s ) ;
                    bc_i = bc_end_i ;
                    break ;
                }
            }
            // -----------------
            // NOT FOUND THEN
            // -----------------
            i_n .i = 0 ;
            // A one-character name skips the prefix forms and goes straight to the data-name
            // lookup.
            if ( z_n .length( upper_s ) < 2 ) {
                bc_i = bc_first_i ;
                break ;
            }
            // link
            int
              k_link_i = 0 ;
            // ^NAME is rewritten as an @ reference. ^AB_CD becomes @ZZZZZZ_LINK_AB_r_CD, where r
            // is the first letter of real_test_s. With no '_' after the first name character, or
            // with '_' last, job_permission_s takes the place of CD. k_link_i then makes the @
            // branch return I_ + system_s + _ + the item's data_s instead of its value.
            if ( z_n .starts_with_b( upper_s , "^" ) ) {
                k_link_i = 1 ;
                int
                  k_link_i2 = z_n .index( upper_s , '_' ) ;
                if ( 2 > k_link_i2 || k_link_i2
                  + 1 == z_n .length( upper_s ) ) {
                    upper_s = "@ZZZZZZ_LINK_" + z_n .substring_s( upper_s , 1 )
                      + "_" + z_n .substring_s( z_n .real_test_s , 0 , 1 ) + '_' + job_permission_s ;
                }
                else {
                    upper_s = "@ZZZZZZ_LINK_" + z_n .substring_s( upper_s , 1
                      , k_link_i2 - 1 ) + "_"
                      + z_n .substring_s( z_n .real_test_s , 0 , 1 ) + '_' + z_n .substring_s
                      ( upper_s , k_link_i2 + 1 ) ;
                }
            }
            // @NAME is looked up in z_n.fix_a and is refused when program_c is F. find_name_b
            // reports through the find_name_i and find_name_data_n fields, and i_n is saved into
            // find_name_i and restored around the call. A found item goes to bc_next2_i. A missing
            // one gives an empty value when CONTROL_IX[C_ERROR] is non-zero, and an error
            // otherwise.
            if ( z_n .starts_with_b( upper_s , "@" ) ) {
                if ( z_mt_n .program_c == 'F' ) {
                    z_n .err_s = "bad (data name file-job @..) ("
                      + s2_si + ")" ;
                    return false ;
                }
                find_name_i = i_n .i ;
                bool
                  find_name_bl = find_name_b(
                  z_n .substring_s( upper_s , 1 ) ,
                  z_n .fix_a ) ;
                i_n .i = find_name_i ;
                data_n = find_name_data_n ;
                if ( find_name_bl ) {
                    if ( k_link_i == 1 ) {
                        s_s = "I_" + z_n .system_s + "_" + data_n .data_s ;
                        bc_i = bc_end_i ;
                        break ;
                    }
                    bc_i = bc_next2_i ;
                    break ;
                }
                else if ( CONTROL_IX[C_ERROR] != 0 ) {
                    s_s = "" ;
                    bc_i = bc_end_i ;
                    break ;
                }
                return set_data_err_b( s2_si ) ;
            }
            // &NAME is looked up in table_a with the & kept. &.COL is first expanded to & +
            // table_alias_s + .COL.
            if ( z_n .starts_with_b( upper_s , "&" ) ) {
                find_name_i = i_n .i ;
                bool
                  find_name_bl = find_name_b(
                  ! z_n .starts_with_b( upper_s , "&."
                       ) ?
                  upper_s : "&" + table_alias_s + z_n .substring_s( upper_s
                  , 1
                  ) , table_a ) ;
                i_n .i = find_name_i ;
                data_n = find_name_data_n ;
                if ( find_name_bl ) {
                    bc_i = bc_next2_i ;
                    break ;
                }
                return set_data_err_b( s2_si ) ;
            }
            // $NAME reads old data through set_old_data_data_b, and set_data_data_s and
            // set_data_type_c are copied before its result is checked. It is refused when
            // program_c is T.
            if ( z_n .starts_with_b( upper_s , "$"
              ) ) {
                // OLD data
                if ( z_mt_n .program_c == 'T' ) {
                    z_n .err_s = "bad (data name time-job $..) ("
                      + s2_si
                      + ")" ;
                    return false ;
                }
                bool
                  set_old_data_data_bl =
                  set_old_data_data_b( z_n .substring_s(
                  upper_s , 1 ) ) ;
                s_s = set_data_data_s ;
                type_c_ni .c = set_data_type_c ;
                if ( set_old_data_data_bl ) {
                    bc_i = bc_end_i ;
                    break ;
                }
                else if ( z_n .equal_b( upper_s , "$_SQL_COUNT",
                  "$_SQL_COLUMN" )
                 || z_n .starts_with_b( upper_s , "$_SQL_VALUE_" ) ) {
                    // When no old item matched, $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_n read
                    // the values their _SQL_ forms give, but from another entry of program_list_n.
                    // The defaults are 0, typed '+', for the counts and an empty value for values.
                    if ( z_n .equal_b( upper_s , "$_SQL_COUNT"
                      , "$_SQL_COLUMN" ) ) {
                        s_s = "0" ;
                        bc_i = bc_br_quart_i ;
                    }
                    else {
                        s_s = "" ;
                        bc_i = bc_end_i ;
                    }
                    // Walks program_list_n.a backwards from the second-to-last entry, skips
                    // entries whose program_s is NOT, and uses the first one left. With fewer than
                    // two entries, the defaults stand.
                    for ( int ii_i = z_n .count( z_mt_n .program_list_n
                      .a ) - 2 ; 0 <= ii_i
                      ; ii_i-- ) {
                        if ( z_n .equal_b( ((ii_program_l) z_n .get_n( z_mt_n
                      .program_list_n .a , ii_i )) .program_s 
                      , "NOT"
                          ) )
                            continue ;
                        if ( z_n .starts_with_b( upper_s , "$_SQL_VALUE_" )
                          ) {
                            // Follows the same rules as _SQL_VALUE_n, using that entry's sql0_a,
                            // sql_column_cnt_ix[0] and data_a. A column count of 0 leaves the type
                            // unchanged.
                            i_n .i = z_n .to_int( z_n .substring_s(
                          upper_s , 12
                          ) , '-' , 0 , 1 ) ;
                            if ( z_n .length( upper_s ) > 12 && z_n
                      .return_b ) {
                                if ( 1 > i_n .i ) {
                                    return set_data_err_b( s2_si ) ;
                                }
                            }
                            else {
                                return set_data_err_b( s2_si ) ;
                            }
                            if ( z_n .count( ((ii_program_l) z_n .get_n(
                      z_mt_n .program_list_n .a , ii_i )) .sql0_a
                      ) >= i_n .i ) {
                                s_s = (string) z_n .get_n( ( (ii_program_l) z_n .get_n
                                  ( z_mt_n .program_list_n .a
                                  , ii_i )) .sql0_a , --i_n .i ) ;
                            }
                            if ( 0 == ((ii_program_l) z_n .get_n( z_mt_n .program_list_n .a , ii_i )) .sql_column_cnt_ix[0] ) break ;
                            i_n .i = 1 + i_n .i % ((ii_program_l) z_n .get_n(
                      z_mt_n .program_list_n .a , ii_i )) .sql_column_cnt_ix[0] ;
                            if ( z_n .count( ((ii_program_l) z_n .get_n( z_mt_n .program_list_n
                      .a , ii_i )) .data_a ) > i_n .i ) {
                                type_c_ni .c = z_n .get_c(
                          ((ii_data_l) z_n .get_n(
                                  ((ii_program_l) z_n .get_n
                                  ( z_mt_n .program_list_n
                                  .a , ii_i )) .data_a ,
                          i_n .i ) ).type1_s , 0
                          ) ;
                            }
                            break ;
                        }
                        else if ( z_n .equal_b( upper_s ,
                                  "$_SQL_COUNT" ) ) {
                            s_s = "" + ((ii_program_l) z_n .get_n( z_mt_n .program_list_n
                      .a , ii_i )) .sql_record_cnt_ix[0] ;
                            bc_i = bc_br_quart_i ;
                            break ;
                        }
                        else if ( z_n .equal_b( upper_s ,
                                  "$_SQL_COLUMN" ) ) {
                            s_s = "" + ((ii_program_l) z_n .get_n( z_mt_n .program_list_n
                      .a , ii_i )) .sql_column_cnt_ix[0] ;
                            bc_i = bc_br_quart_i ;
                            break ;
                        }
                    }
                    break ;
                }
                return set_data_err_b( s2_si ) ;
            }
            // #NAME is looked up in z_n.common_a and is refused for program_c T unless z_n.sw_cgi
            // is non-zero. A missing name is an error only when sw_ii is 1; otherwise it gives an
            // empty value.
            if ( z_n .starts_with_b( upper_s , "#"
              ) ) {
                // common
                if ( z_mt_n .program_c == 'T' && z_n .sw_cgi 
                  == 0 ) {
                    z_n .err_s = "bad (data name time-job #..) ("
                      + s2_si + ")" ;
                    return false ;
                }
                find_name_i = i_n .i ;
                bool
                  find_name_bl = find_name_b(
                  z_n .substring_s( upper_s , 1 ) ,
                  z_n .common_a ) ;
                i_n .i = find_name_i ;
                data_n = find_name_data_n ;
                if ( find_name_bl ) {
                    bc_i = bc_next2_i ;
                    break ;
                }
                if ( sw_ii == 1 ) {
                    z_n .err_s = "not found (data name) (#" +
                      s2_si + ")" ;
                    return false ;
                }
                s_s = "" ;
                bc_i = bc_end_i ;
                break ;
            }
            // !NAME calls get_keep with the name, then reads z_mt_n.sql_n.sql_a. Exactly two
            // entries with an empty second give the first entry as the value; anything else gives
            // an empty value. It is refused for program_c T and while now_kind_s starts with STOP.
            if ( z_n .starts_with_b( upper_s , "!"
              ) ) {
                // old
                if ( z_mt_n .program_c == 'T' ) {
                    z_n .err_s = "bad (data name time-job !..) ("
                      + s2_si + ")" ;
                    return false ;
                }
                if ( z_n .starts_with_b( now_kind_s , "STOP" ) ) {
                    z_n .err_s = "bad (data name STOP.. !..) ("
                      + s2_si + ")" ;
                    return false ;
                }
                get_keep( z_n .substring_s( upper_s , 1
                  ) ) ;
                if ( z_n .count( z_mt_n .sql_n .sql_a ) == 2
                  && z_n .equal_b( (string) z_n .get_n(
                  z_mt_n .sql_n .sql_a , 1 ) , "" ) )

                    s_s = (string) z_n .get_n(
                      z_mt_n .sql_n .sql_a , 0 ) ;
                else
                    s_s = "" ;
                bc_i = bc_end_i ;
                break ;
            }
            // Any other name leaves the loop with bc_i unchanged and is looked up as a data name
            // below.
            break ;
        }
        // Plain data names are searched in data_a, then set_a, then work_a. The first list holding
        // the name wins, and a name found in none of them is an error.
        if ( bc_first_i >= bc_i ) {
            // find data_name
            if ( set_data_data_b( upper_s , data_a ) ) {
                bc_i = bc_next_i ;
            }
            else if ( set_data_data_b( upper_s , set_a
              ) ) {
                bc_i = bc_next_i ;
            }
            else if ( set_data_data_b( upper_s , work_a )
              ) {
                bc_i = bc_next_i ;
            }
            else {
                return set_data_err_b( s2_si ) ;
            }
        }
        // Values found by set_data_data_b are read from the set_data_data_ fields, and data_n
        // keeps the item for the suffix checks.
        if ( bc_next_i >= bc_i ) {
            data_n = set_data_data_n ;
            s_s = set_data_data_s ;
            type_c_ni .c = set_data_type_c ;
            bc_i = bc_end2_i ;
        }
        // Items chosen directly (_DATA and the @, & and # names) give their data_s and the first
        // letter of type1_s, or a blank type when type1_s is empty.
        if ( bc_next2_i >= bc_i ) {
            s_s = data_n .data_s ;
            type_c_ni .c = 1 <= z_n .length( data_n .type1_s 
              ) ? z_n .get_c( data_n .type1_s , 0 ) : ' ' ;
            bc_i = bc_end2_i ;
        }
        // Counts and other bc_br_quart_i results are typed '+'.
        if ( bc_br_quart_i >= bc_i )

            type_c_ni .c = '+' ;
        // Fixed values have no data item. Clearing data_n here makes the item suffixes below fail
        // for them.
        if ( bc_end_i >= bc_i ) {
            data_n = null ;
        }
        if ( bc_end2_i >= bc_i ) {
            // Applies the [position;length] subscript, if any, through set_unicode_s. position_n.i
            // stays -1 when no subscript was given.
            if ( position_n .i == -1 ) {
                s_ni .s = s_s ;
            }
            else {
                s_ni .s = z_n .set_unicode_s( s_s , position_n .i
                  , length_n .i , length_sw_i ) ;
            }
            // Applies the @suffix split off at the start. The first group works on the text alone:
            // @COUNT (unicode_length), @LENGTH (length) and @FORM_LENGTH give numbers typed '+',
            // and the rest transform the text. The second group reads fields of data_n and needs a
            // data item. An unknown suffix fails through set_data_err2_b.
            if ( ! z_n .equal_b( filename_s , "" ) ) {
                if ( z_n .equal_b( filename_s , "@COUNT" ) ) {
                    // count
                    s_ni .s = z_n
                      .to_string_s(
                      z_n .unicode_length( s_ni .s ) ) ;
                    type_c_ni .c = '+' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@FORM_LENGTH" ) ) {
                    s_ni .s = "" + z_n .form_length( s_ni .s
                       ) ;
                    type_c_ni .c = '+' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@LENGTH" ) ) {
                    s_ni .s = z_n
                      .to_string_s( z_n
                      .length( s_ni .s ) ) ;
                    type_c_ni .c = '+' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@LOWER" ) ) {
                    s_ni .s = z_n .lower_s( s_ni .s ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@UPPER" ) ) {
                    s_ni .s = z_n .upper_s( s_ni .s ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@ARG" ) ) {
                    s_ni .s = z_n .arg_set_s( s_ni .s ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@CODE" ) ) {
                    // @CODE gives kind_code of the first character, or 1 for an empty value.
                    s_ni .s = ! z_n .equal_b( s_ni .s ,
                      "" ) ? "" + z_n .kind_code( z_n .get_c( s_ni .s , 0 ) ) : "1" ;
                    type_c_ni .c = '+' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@CODE39" ) ) {
                    s_ni .s = z_n .code39_s( s_ni .s ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@DATE_GOOD" ) ) {
                    s_ni .s = z_n .date_good_s( s_ni .s
                      , 0 ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@DATETIME" ) ) {
                    s_ni .s = z_n .date_time_edit_s( s_ni .s
                      , 2 ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@DATETIME_GOOD" ) ) {
                    s_ni .s = z_n .date_time_good_s( s_ni .s
                       ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@DIGIT11" ) ) {
                    s_ni .s = z_n .digit11_s( s_ni .s ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@EDIT_ERROR" ) ) {
                    // edit_b writes its result straight into s_ni.
                    z_mt_n .edit_b( s_ni , s_ni .s
                       ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@FULL_SIZE" ) ) {
                    s_ni .s = z_n .full_size_s( s_ni .s ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@JAN" ) ) {
                    s_ni .s = z_n .jan_s( s_ni .s ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@NEXT" ) ) {
                    s_ni .s = z_n .next_s( s_ni .s ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@SPACE" ) ) {
                    // Every character below space becomes a space, and the type is left as it was.
                    string
                      space_org_s = s_ni .s ;
                    s_ni .s = "" ;
                    i_n .i = 0 ;
                    while ( i_n .i
                      < z_n .length( space_org_s ) ) {
                        s_ni .s = s_ni .s + ( ' '
                          <= z_n .get_c( space_org_s , i_n .i
                          ) ?
                          z_n .get_c( space_org_s , i_n .i
                          ) : ' ' ) ;
                        i_n .i++ ;
                    }
                }
                else if ( z_n
                  .equal_b( filename_s , "@SPACE_ERASE" ) ) {
                    s_ni .s = z_n .replace_s( s_ni .s
                      , " " , "" ) ;
                    type_c_ni .c = ' ' ;
                }
                else if ( z_n
                  .equal_b( filename_s , "@TRIM" ) ) {
                    s_ni .s = z_n .trim_s( s_ni .s ) ;
                    type_c_ni .c = ' ' ;
                }
                else {
                    // From here on the suffixes read the data item, so a null data_n, meaning a
                    // fixed value cleared at bc_end_i, is an error.
                    if ( data_n == null ) {
                        return set_data_err2_b( filename_s ) ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@LENGTH0" ) ) {
                        s_ni .s = z_n .to_string_s( data_n .length0
                           ) ;
                        type_c_ni .c = '+' ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@LENGTH1" ) ) {
                        s_ni .s = z_n .to_string_s( data_n .length1
                           ) ;
                        type_c_ni .c = '+' ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@LENGTH2" ) ) {
                        s_ni .s = z_n .to_string_s( data_n .length2
                           ) ;
                        type_c_ni .c = '+' ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@MARK1" ) ) {
                        s_ni .s = z_n .to_string_s( data_n .mark1_c
                           ) ;
                        type_c_ni .c = ' ' ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@MARK2" ) ) {
                        s_ni .s = z_n .to_string_s( data_n .mark2_c
                           ) ;
                        type_c_ni .c = ' ' ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@MARK3" ) ) {
                        s_ni .s = data_n .mark3_s ;
                        type_c_ni .c = ' ' ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@MARK4" ) ) {
                        s_ni .s = data_n .mark4_s ;
                        type_c_ni .c = ' ' ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@OLD" ) ) {
                        // @OLD gives data_save_s, with the item's type taken the same way as in
                        // the bc_next2_i stage.
                        s_ni .s = data_n .data_save_s ;
                        type_c_ni .c = 1 <= z_n
                      .length( data_n .type1_s ) ? z_n .get_c( data_n .type1_s , 0 )
                       : ' ' ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@SELECT" ) ) {
                        s_ni .s = data_n .select_s ;
                        type_c_ni .c = ' ' ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@TITLE" ) ) {
                        s_ni .s = data_n .title_s ;
                        type_c_ni .c = ' ' ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@TYPE1" ) ) {
                        s_ni .s = data_n .type1_s ;
                        type_c_ni .c = ' ' ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@TYPE2" ) ) {
                        s_ni .s = z_n .to_string_s( data_n
                      .type2_c ) ;
                        type_c_ni .c = ' ' ;
                    }
                    else if ( z_n
                      .equal_b( filename_s , "@WHERE" ) ) {
                        s_ni .s = data_n .where_s ;
                        type_c_ni .c = ' ' ;
                    }
                    else {
                        return set_data_err2_b( filename_s ) ;
                    }
                }
            }
        }
        // bc_end3_i results, the numbers and hex characters, reach here untouched because they set
        // s_ni before the stages ran.
        return true ;
    }
}
