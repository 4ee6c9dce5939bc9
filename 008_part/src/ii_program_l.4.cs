public partial class ii_program_l {//2024.12.27
	
		//データ[]
		//データ名[]
		//数字(0,+,-背桁)
		//定数文字列
		//数字ab('a',+,-背桁)
		//数字[ab](\)('a',+,-背桁)
		//定数文字列[]（暗号化しない）
		//16進数[]
		//KSYS001_PARM1[]
		//定数に"のみを入れる場合("")
		public bool set_data_b(ii_zz_l s_ni,ii_zz_l type_c_ni,string s_si,int sw_ii) {
			// Both outputs are reset first. An early return, including a failing one, therefore
			// leaves an empty string and a blank type unless a branch wrote them before returning.
			s_ni.s = "";
			type_c_ni.c = ' ';
			ii_data_l data_n = new ii_data_l();
			ii_zz_l A_i = new ii_zz_l();
			ii_zz_l Z_i = new ii_zz_l();
			// range_b staying false means no [a;z] range was given. The result step tests it
			// to decide whether to cut a substring.
			bool range_b = false;
			// A_i and Z_i receive the start and end of an optional bracket range. Z_i stays -1
			// when only a start is given, and both values go unchanged to set_unicode_s at the
			// result step.
			A_i.i = -1;
			Z_i.i = -1;
			int set_2_i = 0;
			// set_1_i is 1 by default and drops to 0 only when a second ';' follows the first
			// separator inside the brackets, as in NAME[2;;5]. It is passed as the last argument
			// of set_unicode_s.
			int set_1_i = 1;
			string set_s = "";
			string a_as = "";
			string s_work_s;
			ii_zz_l pos_n = new ii_zz_l();
			ii_zz_l i_n = new ii_zz_l();
			ii_zz_l c_n = new ii_zz_l();
			data_n = new ii_data_l();
			// These where_ pieces are read by the '&' comparison parser further down and by the
			// compound statement at the end of the method.
			string where_rel_s = " LIKE ";
			string where_mark1_s = "'";
			string where_space_s = "";
			string where_len_s = "";
			int where_ij_i = 0;
			string where_col_s = "";
			string where_head_s = "";
			string where_kind_s = "";
			string where_n_s = "";
			// An empty input is accepted at once, with an empty result and a blank type.
			if(z_n.equal_b(s_si,"")) {
				s_ni.s = "";
				return true;
			}
			// A quoted literal needs at least two characters and a single quote at each end. The
			// outer quotes are removed and each doubled quote becomes one, so 'it''s' gives it's.
			// The test runs on the untrimmed input, so leading or trailing blanks make it fall
			// through to the name lookup instead.
			if(z_n.length(s_si)>1 && z_n.get_c(s_si,0)=='\'' && z_n.get_c(s_si,z_n.length(s_si)-1)=='\'') {
				s_ni.s = z_n.replace_s(z_n.substring_s(s_si,1,z_n.length(s_si)-2),"''","'");
				return true;
			}
			// Names are matched in upper case after trimming, so the lookup ignores case and
			// surrounding blanks. Later branches may replace s_work_s.
			s_work_s = z_n.trim_s(z_n.upper_s(s_si));
			// The states are ordered. The result steps near the end each test "state >=
			// check_id_i", so a branch that stops at a low state also runs every later step,
			// SET_RESULT runs only the final one, and DONE skips them all. A check_id_i of 0 means
			// nothing has been decided yet.
			int CHECK_NAME = 1;
			int CHECK_DATA = 2;
			int SET_DATA = 3;
			int DATA = 4;
			int SET_NUMBER = 5;
			int SET_STRING = 6;
			int SET_RESULT = 7;
			int DONE = 8;
			int check_id_i = 0;
			// Only a '[' after position 0 starts a range. The for(;;) runs once and exists so that
			// break can leave it.
			pos_n.i = z_n.index(s_si,'[');
			if(0<pos_n.i) {
				for(;;) {
					// The text before '[' becomes the name to look up, and pos_n then points just
					// past the bracket for word_b.
					s_work_s = z_n.upper_s(z_n.trim_s(z_n.substring_s(s_si,0,pos_n.i)));
					pos_n.i++;
					// When nothing but blanks precedes '[', the whole input is taken as the name,
					// pos_n is reset and no range is recorded. The numeric literal checks below
					// therefore still run.
					if(z_n.equal_b(s_work_s,"")) {
						s_work_s = z_n.trim_s(z_n.upper_s(s_si));
						pos_n.i = 0;
						break;
					}
					// word_b reads the next token up to ';' or ']' into i_n.s and leaves the
					// delimiter it stopped on in c_n.c. A false result aborts the whole call.
					if(!z_n.word_b(i_n,pos_n,c_n,s_si,";]",1)) {
						return false;
					}
					if(c_n.c==';') {
						// Characters with codes below a space are skipped before looking for a
						// second ';', which selects set_1_i = 0.
						while(z_n.length(s_si)>pos_n.i && ' '>z_n.get_c(s_si,pos_n.i)) {
							pos_n.i++;
						}
						if(z_n.length(s_si)>pos_n.i && z_n.get_c(s_si,pos_n.i)==';') {
							set_1_i = 0;
							pos_n.i++;
						}
					}
					// The start may be an expression evaluated by compute_b. Zero is rejected with
					// its own message, while negative values pass on to set_unicode_s.
					if(!compute_b(A_i,i_n.s)) {
						return false;
					}
					if(A_i.i==0) {
						z_n.err_s = "("+i_n.s+") not right(Zero,Position)";
						return false;
					}
					// An end value is read only when a ';' separated it from the start; with
					// NAME[3] the end stays -1.
					if(c_n.c==';') {
						if(!z_n.word_b(i_n,pos_n,c_n,s_si,"]",1)) {
							return false;
						}
						if(!compute_b(Z_i,i_n.s)) {
							return false;
						}
					}
					// With a range in place the numeric literal checks are skipped, since
					// check_id_i is no longer 0.
					range_b = true;
					check_id_i = CHECK_NAME;
					break;
				}
			}
			// Without a range, the input is first tried as a literal: a decimal, then a double,
			// then a short hex code. A numeric literal is returned exactly as typed, not
			// normalized, with type '-', and DONE skips every later step including the '@'
			// modifiers.
			if(check_id_i==0) {
				int int_1 = 0;
				for(;;) {
					z_n.to_decimal_d(s_si,'-',z_n.decimal_d(0),0);
					if(z_n.return_b) {
						s_ni.s = s_si;
						type_c_ni.c = '-';
						check_id_i = DONE;
						break;
					}
					z_n.to_double_o(s_si,0,0);
					if(z_n.return_b) {
						s_ni.s = s_si;
						type_c_ni.c = '-';
						check_id_i = DONE;
						break;
					}
					set_s = z_n.upper_s(s_si);
					// The hex form is 0X with one to four digits, a total length of 3 to 6. Digits
					// accumulate in base 16 and stop at the first non-hex character, so 0X41 gives
					// 4*16+1 = 65, and the result is the single character with that code. The type
					// stays blank.
					if(z_n.starts_with_b(set_s,"0X") && 3<=z_n.length(set_s) && 6>=z_n.length(set_s)) {
						for(i=2; z_n.length(set_s)>i; i++) {
							if(z_n.hex(z_n.get_c(set_s,i))==-1) {
								break;
							}
							int_1 = int_1*16+z_n.hex(z_n.get_c(set_s,i));
						}
						s_ni.s = z_n.to_string_s((char)(int_1)); //2013.04.04
						check_id_i = DONE;
						break;
					}
					// Not a literal: check_id_i stays 0 and the name lookup loop below runs.
					break;
				}
			}
			// In practice the while runs once, since every path ends in break or return. It lets
			// each branch leave with the state it has chosen.
			while(CHECK_NAME>=check_id_i) {
				// A '@' at position 1 or later splits off a modifier, so NAME@LENGTH looks up NAME
				// and keeps @LENGTH in a_as for the result step. A '@' at position 0 is the
				// fixed-data prefix and is not split, and names of two characters or fewer are
				// never split.
				if(z_n.length(s_work_s)>2 && (i=z_n.index(s_work_s,'@',1))!=-1) { //2009.04.16
					a_as = z_n.upper_s(z_n.substring_s(s_work_s,i));
					s_work_s = z_n.upper_s(z_n.substring_s(s_work_s,0,i));
				}
				// Names starting with '_' are built-in values. An exact match in the switch sets
				// set_s and the state. SET_STRING leaves the type as set so far, while SET_NUMBER
				// later forces type '+'.
				if(z_n.starts_with_b(s_work_s,"_")) {
					switch(s_work_s) {
					case "_":
						set_s = " ";
						check_id_i = SET_STRING;
						break;
					case "_A":
						set_s = "@";
						check_id_i = SET_STRING;
						break;
					case "_ARG":
						set_s = arg_s;
						check_id_i = SET_STRING;
						break;
					case "_C":
						set_s = z_mt_n.db_n.c_s;
						check_id_i = SET_STRING;
						break;
					case "_CGI_INFO":
						set_s = z_n.cgi_info_s;
						check_id_i = SET_STRING;
						break;
					case "_CGI_INFO_BEGIN":
						set_s = z_n.cgi_info_begin_s;
						check_id_i = SET_STRING;
						break;
					case "_CGI_INFO_JOB":
						set_s = z_n.cgi_info_job_s;
						check_id_i = SET_STRING;
						break;
					case "_CGI_INFO_END":
						set_s = z_n.cgi_info_end_s;
						check_id_i = SET_STRING;
						break;
					case "_CHECK_TYPE":
						set_s = z_mt_n.db_n.CHECK_TYPE_S;
						check_id_i = SET_STRING;
						break;
					case "_CHECK1_TYPE":
						set_s = z_mt_n.db_n.CHECK_TYPE_S;
						check_id_i = SET_STRING;
						break;
					case "_CHECK2_TYPE1":
						// The combined list joins five of the type strings with commas; the INT
						// string that _CHECK2_TYPE1_INT returns is not among them.
						set_s = z_n.CHECK2_TYPE1_CHAR_S
		                +","+z_n.CHECK2_TYPE1_NCHAR_S
                        +","+z_n.CHECK2_TYPE1_DECIMAL_S
                        +","+z_n.CHECK2_TYPE1_DATETIME_S
                        +","+z_n.CHECK2_TYPE1_FLOAT_S
                        ;
						check_id_i = SET_STRING;
						break;
					case "_CHECK2_TYPE1_CHAR":
						set_s = z_n.CHECK2_TYPE1_CHAR_S;
						check_id_i = SET_STRING;
						break;
					case "_CHECK2_TYPE1_NCHAR":
						set_s = z_n.CHECK2_TYPE1_NCHAR_S;
						check_id_i = SET_STRING;
						break;
					case "_CHECK2_TYPE1_DECIMAL":
						set_s = z_n.CHECK2_TYPE1_DECIMAL_S;
						check_id_i = SET_STRING;
						break;
					case "_CHECK2_TYPE1_FLOAT":
						set_s = z_n.CHECK2_TYPE1_FLOAT_S;
						check_id_i = SET_STRING;
						break;
					case "_CHECK2_TYPE1_DATETIME":
						set_s = z_n.CHECK2_TYPE1_DATETIME_S;
						check_id_i = SET_STRING;
						break;
					case "_CHECK2_TYPE1_INT":
						set_s = z_n.CHECK2_TYPE1_INT_S;
						check_id_i = SET_STRING;
						break;
					case "_CHECK2_TYPE2_CHAR":
						set_s = z_n.CHECK2_TYPE2_CHAR_S;
						check_id_i = SET_STRING;
						break;
					case "_CHECK2_TYPE2_NCHAR":
						set_s = z_n.CHECK2_TYPE2_NCHAR_S;
						check_id_i = SET_STRING;
						break;
					case "_CHECK2_TYPE2_DECIMAL":
						set_s = z_n.CHECK2_TYPE2_DECIMAL_S;
						check_id_i = SET_STRING;
						break;
					case "_CL":
						set_s = z_mt_n.db_n.cl_s;
						check_id_i = SET_STRING;
						break;
					case "_CODE":
						set_s = code_s;
						check_id_i = SET_STRING;
						break;
					case "_CODE39":
						set_s = code39_s;
						check_id_i = SET_STRING;
						break;
					case "_COMPUTER":
						// _COMPUTER upper-cases the machine name and turns each '-' into '_',
						// while _COMPUTER_NAME keeps the dashes. _SERVER treats server_name_s the
						// same way.
						set_s = z_n.replace_s(z_n.upper_s(z_n.machine_name_s()),'-','_'); //2011.10.26
						check_id_i = SET_STRING;
						break;
					case "_COMPUTER_NAME":
						set_s = z_n.upper_s(z_n.machine_name_s());
						check_id_i = SET_STRING;
						break;
					case "_COUNTER":
						// _COUNTER reads element 0 of common_a for both the value and the type.
						// The type survives because the SET_STRING step does not touch it.
						set_s = ((ii_data_l)z_n.get_n(z_n.common_a,0)).data_s;
						type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(z_n.common_a,0)).type1_s,0);
						check_id_i = SET_STRING;
						break;
					case "_CR":
						set_s = z_mt_n.db_n.cr_s;
						check_id_i = SET_STRING;
						break;
					case "_CURSOR_BEGIN":
						set_s = z_mt_n.db_n.cursor_begin9_s;
						check_id_i = SET_STRING;
						break;
					case "_CURSOR_CURSOR":
						set_s = z_mt_n.db_n.cursor_cursor_s;
						check_id_i = SET_STRING;
						break;
					case "_CURSOR_END":
						set_s = z_mt_n.db_n.cursor_end0_s;
						check_id_i = SET_STRING;
						break;
					case "_CURSOR_FETCH":
						set_s = z_mt_n.db_n.cursor_fetch_s;
						check_id_i = SET_STRING;
						break;
					case "_CURSOR_LOOP":
						set_s = z_mt_n.db_n.cursor_loop_s;
						check_id_i = SET_STRING;
						break;
					case "_CURSOR_START":
						set_s = z_mt_n.db_n.cursor_start_s;
						check_id_i = SET_STRING;
						break;
					case "_CURSOR_STOP":
						set_s = z_mt_n.db_n.cursor_stop_s;
						check_id_i = SET_STRING;
						break;
					case "_D":
						set_s = z_mt_n.db_n.d_s;
						check_id_i = SET_STRING;
						break;
					case "_DATA":
						// _DATA yields the current item when now_kind_b accepts it. The DATA step
						// then reads the item's value and type, and data_n stays set so '@'
						// modifiers can work on it.
						if(now_kind_b()) {
							data_n = now_n;
							check_id_i = DATA;
						}
						else {
							return set_data_err_b(s_si);
						}
						break;
					case "_GROUP_COUNT":
					case "_LEFT_COUNT":
					case "_SELECT_COUNT":
					case "_DATA_COUNT":
						// The count leaves out element 0 of data_a, which _START reads separately,
						// so five elements give "4".
						set_s = ""+(z_n.count(data_a)-1);
						check_id_i = SET_NUMBER;
						break;
					case "_DATA_ALL":
						set_s = data_name_all_s;
						check_id_i = SET_STRING;
						break;
					case "_DATE":
						set_s = date_s;
						check_id_i = SET_STRING;
						break;
					case "_DATE_GOOD":
						set_s = date_good_s;
						check_id_i = SET_STRING;
						break;
					case "_DATETIME":
						set_s = date_time_s;
						check_id_i = SET_STRING;
						break;
					case "_DATETIME_GOOD":
						set_s = date_time_good_s;
						check_id_i = SET_STRING;
						break;
					case "_DIGIT11":
						set_s = digit11_s;
						check_id_i = SET_STRING;
						break;
					case "_DB":
						set_s = ""+z_n.db_c;
						check_id_i = SET_STRING;
						break;
					case "_DB_ERROR":
						set_s = z_n.db_error_s;
						check_id_i = SET_STRING;
						break;
					case "_DB_HEADER":
						// The header is empty for db_c 'D'. Otherwise it is "I", a separator, the
						// system name and a separator, where the separator is "_" for db_c 'I' and
						// user_sep_s for anything else. The first character of real_test_s is
						// appended in every case. With db_c 'I', system ABC and real_test_s REAL
						// this gives I_ABC_R, and db_c 'P' lowercases the result.
						set_s = (z_n.db_c!='D' ?"I"+(z_n.db_c!='I' ?z_mt_n.db_n.user_sep_s :"_")+z_n.system_s+(z_n.db_c!='I' ?z_mt_n.db_n.user_sep_s :"_") :"")+ z_n.substring_s(z_n.real_test_s,0,1); //2013.05.09
						if(z_n.db_c=='P') { //2013.09.01
							set_s = z_n.lower_s(set_s);
						}
						check_id_i = SET_STRING;
						break;
					case "_DB_I_ERROR":
						set_s = z_n.db_i_error_s;
						check_id_i = SET_STRING;
						break;
					case "_DB_SOFT":
						set_s = z_n.db_soft_s;
						check_id_i = SET_STRING;
						break;
					case "_DRIVES":
						set_s = z_n.drives_s();
						check_id_i = SET_STRING;
						break;
					case "_E":
						set_s = z_mt_n.db_n.e_s;
						check_id_i = SET_STRING;
						break;
					case "_EC":
						set_s = z_mt_n.db_n.ec_s;
						check_id_i = SET_STRING;
						break;
					case "_EDIT":
						set_s = edit_s;
						check_id_i = SET_STRING;
						break;
					case "_EDIT_ERROR":
						set_s = edit_error_s;
						check_id_i = SET_STRING;
						break;
					case "_ENVIRONMENT":
						set_s = environment_s;
						check_id_i = SET_STRING;
						break;
					case "_ERROR":
						set_s = z_n.err_s;
						check_id_i = SET_STRING;
						break;
					case "_EXE_NAME":
						set_s = z_n.exe_name_s;
						check_id_i = SET_STRING;
						break;
					case "_EXE_OPTION":
						set_s = z_n.exe_option_s;
						check_id_i = SET_STRING;
						break;
					case "_EXE_PARAM":
						set_s = z_n.exe_param_s;
						check_id_i = SET_STRING;
						break;
					case "_EXE_PATH":
						set_s = z_n.exe_path_s;
						check_id_i = SET_STRING;
						break;
					case "_FIND_CHAR":
						set_s = find_char_s;
						check_id_i = SET_NUMBER;
						break;
					case "_FIND_CHAR_NOT":
						set_s = find_char_not_s;
						check_id_i = SET_NUMBER;
						break;
					case "_FIND_CHAR_LAST":
						set_s = find_char_last_s;
						check_id_i = SET_NUMBER;
						break;
					case "_FIND_CHAR_LAST_NOT":
						set_s = find_char_last_not_s;
						check_id_i = SET_NUMBER;
						break;
					case "_FIND_COUNT":
						set_s = find_count_s;
						check_id_i = SET_NUMBER;
						break;
					case "_FIND_STRING":
						set_s = find_string_s;
						check_id_i = SET_NUMBER;
						break;
					case "_FIND_STRING_NOT":
						set_s = find_string_not_s;
						check_id_i = SET_NUMBER;
						break;
					case "_FIND_STRING_LAST":
						set_s = find_string_last_s;
						check_id_i = SET_NUMBER;
						break;
					case "_FIND_STRING_LAST_NOT":
						set_s = find_string_last_not_s;
						check_id_i = SET_NUMBER;
						break;
					case "_FOR":
						set_s = z_mt_n.db_n.for_s;
						check_id_i = SET_NUMBER;
						break;
					case "_FROM":
						set_s = z_mt_n.db_n.from_s;
						check_id_i = SET_NUMBER;
						break;
					case "_PART":
						set_s = z_n.part_s;
						check_id_i = SET_STRING;
						break;
					case "_SETUP":
						set_s = z_n.setup_s;
						check_id_i = SET_STRING;
						break;
					case "_SPACE":
						set_s = space_s;
						check_id_i = SET_STRING;
						break;
					case "_SPACE_ERASE":
						set_s = space_erase_s;
						check_id_i = SET_STRING;
						break;
					case "_SQL":
						set_s = z_n.sql_s;
						check_id_i = SET_STRING;
						break;
					case "_SQL_FILE":
						// The file name is job_s followed by hh_s and mm_s, the same hour and
						// minute pair that _HHMM returns.
						set_s = z_n.job_s+z_n.hh_s+z_n.mm_s;
						check_id_i = SET_STRING;
						break;
					case "_SQL_FILE_COUNT":
						set_s = ""+file_record_cnt;
						check_id_i = SET_NUMBER;
						break;
					case "_SQL_FILE_COLUMN":
						set_s = ""+file_column_cnt;
						check_id_i = SET_NUMBER;
						break;
					case "_SQL_OLD":
						set_s = z_n.sql_old_s;
						check_id_i = SET_STRING;
						break;
					case "_FONT":
						set_s = ""+z_n.font_org_s;
						check_id_i = SET_STRING;
						break;
					case "_FONT_SIZE":
						set_s = ""+z_mt_n.font_org_i;
						check_id_i = SET_NUMBER;
						break;
					case "_FRAMEWORK":
						set_s = ""+z_n.FRAMEWORK_C;
						check_id_i = SET_STRING;
						break;
					case "_FROM_WORK":
						set_s = "";
						check_id_i = SET_NUMBER;
						break;
					case "_FROM_COUNT":
						set_s = ""+z_n.count(join_a);
						check_id_i = SET_NUMBER;
						break;
					case "_FROM_DUAL":
						// Each '*' in the dual-table text is replaced by the system name plus the
						// first character of real_test_s.
						set_s = z_n.replace_s(z_mt_n.db_n.from_dual_s,"*",z_n.system_s+z_n.substring_s(z_n.real_test_s,0,1));
						check_id_i = SET_STRING;
						break;
					case "_FULL_SIZE":
						set_s = full_size_s;
						check_id_i = SET_STRING;
						break;
					case "_FUNC_BEGIN":
						set_s = z_mt_n.db_n.func_begin_s;
						check_id_i = SET_STRING;
						break;
					case "_FUNC_END":
						set_s = z_mt_n.db_n.func_end_s;
						check_id_i = SET_STRING;
						break;
					case "_FUNC_RETURNS":
						set_s = z_mt_n.db_n.func_returns_s;
						check_id_i = SET_STRING;
						break;
					case "_HAVING":
						set_s = having_s;
						check_id_i = SET_STRING;
						break;
					case "_HHMM":
						set_s = z_n.hh_s+z_n.mm_s;
						check_id_i = SET_STRING;
						break;
					case "_IPRINT":
						// The path is built from the bin path, IPRINT, os_c, FRAMEWORK_C and .EXE.
						set_s = z_n.get_bin_path_s()+"IPRINT"+z_n.os_c+z_n.FRAMEWORK_C+".EXE";
						check_id_i = SET_STRING;
						break;
					case "_IPRINT2":
						set_s = "";
						check_id_i = SET_STRING;
						break;
					case "_INP_OUT":
						set_s = z_n.inp_out_s;
						check_id_i = SET_STRING;
						break;
					case "_INPUT":
						set_s = ""+z_n.input_c;
						check_id_i = SET_STRING;
						break;
					case "_INSTANCE":
						set_s = z_n.instance_s;
						check_id_i = SET_STRING;
						break;
					case "_I":
						set_s = z_n.get_bin_path_s();
						check_id_i = SET_STRING;
						break;
					case "_IDB_L":
						// This is the lowercased concatenation of I_, the system name, '_' and the
						// whole real_test_s, whereas _DB_HEADER keeps only the first character of
						// real_test_s.
						set_s = z_n.lower_s("I_"+z_n.system_s+"_"+z_n.real_test_s); //2013.09.03
						check_id_i = SET_STRING;
						break;
					case "_IV":
						set_s = z_n.iv_s;
						check_id_i = SET_STRING;
						break;
					case "_JAN":
						set_s = jan_s;
						check_id_i = SET_STRING;
						break;
					case "_JOB":
						set_s = z_n.job_s;
						check_id_i = SET_STRING;
						break;
					case "_JOB_NAME":
						set_s = z_n.job_name_s;
						check_id_i = SET_STRING;
						break;
					case "_JOB_PERMISSION":
						set_s = job_permission_s;
						check_id_i = SET_STRING;
						break;
					case "_SQL_PERMISSION":
						set_s = sql_permission_s;
						check_id_i = SET_STRING;
						break;
					case "_L":
						set_s = "{";
						check_id_i = SET_STRING;
						break;
					case "_LANG":
						set_s = z_n.lang_s;
						check_id_i = SET_STRING;
						break;
					case "_LANG_SYSTEM":
						set_s = z_n.lang_system_s;
						check_id_i = SET_STRING;
						break;
					case "_LIST_BOX_COMMENT":
						set_s = z_mt_n.listbox_n.comment_s;
						check_id_i = SET_STRING;
						break;
					case "_LOCK1":
						set_s = z_mt_n.db_n.lock1_s;
						check_id_i = SET_STRING;
						break;
					case "_LOCK2":
						set_s = z_mt_n.db_n.lock2_s;
						check_id_i = SET_STRING;
						break;
					case "_LOGIN_ID":
						set_s = login_id_s;
						check_id_i = SET_STRING;
						break;
					case "_LOGIN_ID_ADMIN":
						set_s = z_mt_n.db_n.admin_s;
						check_id_i = SET_STRING;
						break;
					case "_LOWER":
						set_s = lower_s;
						check_id_i = SET_STRING;
						break;
					case "_M":
					case "_MM":
					case "_MX":
						// _M, _MM and _MX hand the name itself to _pmx_s, together with
						// real_test_s, an empty third argument and job_permission_s.
						set_s = _pmx_s(s_work_s,z_n.real_test_s,"",job_permission_s);
						check_id_i = SET_STRING;
						break;
					case "_M_REAL":
					case "_M_TEST":
						// substring(3,4) takes REAL or TEST from the name, so _M_TEST passes TEST.
						// The _MM_ names start one position later, at 4.
						set_s = _pmx_s(s_work_s,z_n.substring_s(s_work_s,3,4),"",job_permission_s);
						check_id_i = SET_STRING;
						break;
					case "_MM_REAL":
					case "_MM_TEST":
						set_s = _pmx_s(s_work_s,z_n.substring_s(s_work_s,4,4),"",job_permission_s);
						check_id_i = SET_STRING;
						break;
					case "_MENU_KIND":
						set_s = z_n.menu_kind_s;
						check_id_i = SET_STRING;
						break;
					case "_MENU_PERMISSION":
						set_s = z_n.menu_permission_s;
						check_id_i = SET_STRING;
						break;
					case "_MENU_SECURITY":
						set_s = z_n.menu_security_s;
						check_id_i = SET_STRING;
						break;
					case "_N":
						set_s = z_mt_n.db_n.n_s;
						check_id_i = SET_STRING;
						break;
					case "_NAME":
						// When now_kind_b fails, _NAME sets no state. It then goes on to the
						// pattern checks below and finally to the data lookup.
						if(now_kind_b()) {
							set_s = now_n.name_s;
							check_id_i = SET_STRING;
						}
						break;
					case "_NEXT":
						set_s = next_s;
						check_id_i = SET_STRING;
						break;
					case "_NEW_LINE": //2008.10.06
						set_s = z_n.new_line_s();
						check_id_i = SET_STRING;
						break;
					case "_NOW_DATE": //2013.09.03
						set_s = z_mt_n.db_n.now_date_s;
						check_id_i = SET_STRING;
						break;
					case "_NOW0": //2008.04.02,2010.08.19
						set_s = z_mt_n.db_n.now0_s;
						check_id_i = SET_STRING;
						break;
					case "_NOW8":
						set_s = z_mt_n.db_n.now8_s;
						check_id_i = SET_STRING;
						break;
					case "_NOW17":
						set_s = z_mt_n.db_n.now17_s;
						check_id_i = SET_STRING;
						break;
					case "_O":
						set_s = o_o_s;
						check_id_i = SET_STRING;
						break;
					case "_O_DATA":
						set_s = z_mt_n.db_n.o_data_s;
						check_id_i = SET_STRING;
						break;
					case "_O_DATA_SQL":
						set_s = z_mt_n.db_n.o_data_sql_s;
						check_id_i = SET_STRING;
						break;
					case "_O_DEFAULT":
						set_s = z_mt_n.db_n.o_default_s;
						check_id_i = SET_STRING;
						break;
					case "_O_END":
						set_s = z_mt_n.db_n.o_end_s;
						check_id_i = SET_STRING;
						break;
					case "_O_END_IF":
						set_s = z_mt_n.db_n.o_end_if_s;
						check_id_i = SET_STRING;
						break;
					case "_O_EQUAL":
						set_s = z_mt_n.db_n.o_equal_s;
						check_id_i = SET_STRING;
						break;
					case "_O_IF":
						set_s = z_mt_n.db_n.o_if_s;
						check_id_i = SET_STRING;
						break;
					case "_O_IN1":
						set_s = z_mt_n.db_n.o_in1_s;
						check_id_i = SET_STRING;
						break;
					case "_O_IN2":
						set_s = z_mt_n.db_n.o_in2_s;
						check_id_i = SET_STRING;
						break;
					case "_O_NEW":
						set_s = z_mt_n.db_n.o_new_s;
						check_id_i = SET_STRING;
						break;
					case "_O_OLD":
						set_s = z_mt_n.db_n.o_old_s;
						check_id_i = SET_STRING;
						break;
					case "_O_DECLARE":
						set_s = z_mt_n.db_n.o_declare_s;
						check_id_i = SET_STRING;
						break;
					case "_O_SET":
						set_s = z_mt_n.db_n.o_set_s;
						check_id_i = SET_STRING;
						break;
					case "_O_THEN":
						set_s = z_mt_n.db_n.o_then_s;
						check_id_i = SET_STRING;
						break;
					case "_OBJECT_AS":
						set_s = z_mt_n.db_n.object_as_s;
						check_id_i = SET_STRING;
						break;
					case "_OBJECT_BEGIN":
						set_s = z_mt_n.db_n.object_begin_s;
						check_id_i = SET_STRING;
						break;
					case "_OBJECT_END":
						set_s = z_mt_n.db_n.object_end_s;
						check_id_i = SET_STRING;
						break;
					case "_OBJECT_MAIN":
						set_s = z_mt_n.db_n.object_main_s; //2013.09.07
						check_id_i = SET_STRING;
						break;
					case "_ORDER_COUNT":
						// order_count is used when it is nonzero; otherwise the data count without
						// element 0 is used, as for _DATA_COUNT.
						set_s = ""+(order_count!=0 ?order_count :(z_n.count(data_a)-1));
						check_id_i = SET_NUMBER;
						break;
					case "_OS":
						set_s = ""+z_n.os_c; //2010.07.26
						check_id_i = SET_STRING;
						break;
					case "_OS_DRIVE":
						set_s = z_n.os_drive_s;
						check_id_i = SET_STRING;
						break;
					case "_OS_VERSION":
						set_s = z_n.os_ver_s; //2010.07.26
						check_id_i = SET_STRING;
						break;
					case "_P":
						set_s = z_n.dir_s;
						check_id_i = SET_STRING;
						break;
					case "_PASS_DAY":
						// Characters 6 and 7 of pass_date_s are taken, so a stored date of at
						// least eight characters is expected. An empty date gives an empty result.
						set_s = !z_n.equal_b(z_mt_n.pass_date_s,"") ?z_n.substring_s(z_mt_n.pass_date_s,6,2) : ""; //2008.04.03
						check_id_i = SET_STRING;
						break;
					case "_PASSWORD":
						set_s = z_n.password_s;
						check_id_i = SET_STRING;
						break;
					case "_PASSWORD64_CHECK": //2014.09.27
						set_s = z_n.password64_check_s;
						check_id_i = SET_STRING;
						break;
					case "_PASSWORD_LINK":
						set_s = z_n.password_s;
						check_id_i = SET_STRING;
						break;
					case "_PAGE_SW":
						set_s = z_n.page_sw_s;
						check_id_i = SET_STRING;
						break;
					case "_PATH": //2011.07.15
						set_s = z_n.get_tmp_path_s("");
						check_id_i = SET_STRING;
						break;
					case "_PERMISSION":
						// The person and security values need sw_security_b. Before it is set, the
						// call fails with NOT READY and the name.
						if(!sw_security_b) {
							z_n.err_s = "NOT READY("+s_work_s+")";
							return false;
						}
						set_s = z_n.person_permission_s;
						check_id_i = SET_STRING;
						break;
					case "_PERSON":
						if(!sw_security_b) {
							z_n.err_s = "NOT READY("+s_work_s+")";
							return false;
						}
						set_s = z_n.person_s;
						check_id_i = SET_STRING;
						break;
					case "_SECURITY":
						if(!sw_security_b) {
							z_n.err_s = "NOT READY("+s_work_s+")";
							return false;
						}
						set_s = z_n.person_security_s;
						check_id_i = SET_STRING;
						break;
					case "_PERSON_NAME": //2013.04.29
						if(!sw_security_b) {
							z_n.err_s = "NOT READY("+s_work_s+")";
							return false;
						}
						set_s = z_n.person_name_s;
						check_id_i = SET_STRING;
						break;
					case "_PROC":
						set_s = z_mt_n.db_n.proc_s;
						check_id_i = SET_STRING;
						break;
					case "_PROC_L":
						set_s = z_mt_n.db_n.proc_l_s;
						check_id_i = SET_STRING;
						break;
					case "_PROC_R":
						set_s = z_mt_n.db_n.proc_r_s;
						check_id_i = SET_STRING;
						break;
					case "_PROGRAM_COUNT":
						// sql_record_cnt_ix and sql_column_cnt_ix are indexed by slot, as the
						// cases in this switch show: 0 for _SQL_, 1 and 2 for _SQL1_ and _SQL2_, 3
						// for the program count, 4 for the set counts and 5 for the repeat counts.
						set_s = ""+(sql_record_cnt_ix[3]);
						check_id_i = SET_NUMBER;
						break;
					case "_PROGRAM_DATA": //2007.06.15
						set_s = program_name_data_s;
						check_id_i = SET_STRING;
						break;
					case "_PROGRAM_KEY": //2007.06.15
						set_s = program_name_key_s;
						check_id_i = SET_STRING;
						break;
					case "_PROGRAM_NO":
						set_s = ""+z_n.count(z_mt_n.program_list_n.a);
						check_id_i = SET_NUMBER;
						break;
					case "_Q":
						set_s = "?";
						check_id_i = SET_STRING;
						break;
					case "_R":
						set_s = "}";
						check_id_i = SET_STRING;
						break;
					case "_READ1_DATA":
						set_s = read_nx[0].data_s;
						check_id_i = SET_STRING;
						break;
					case "_READ2_DATA":
						set_s = read_nx[1].data_s;
						check_id_i = SET_STRING;
						break;
					case "_REAL_TEST":
						set_s = z_n.real_test_s;
						check_id_i = SET_STRING;
						break;
					case "_REAL_TEST_L":
						set_s = z_n.lower_s(z_n.real_test_s);
						check_id_i = SET_STRING;
						break;
					case "_RECEIVE_LANG":
						set_s = z_n.receive_lang_s;
						check_id_i = SET_STRING;
						break;
					case "_RECEIVE_SYSTEM":
						set_s = z_n.receive_system_s;
						check_id_i = SET_STRING;
						break;
					case "_RECEIVE_JOB":
						set_s = z_n.receive_job_s;
						check_id_i = SET_STRING;
						break;
					case "_RECEIVE_PERSON":
						set_s = z_n.receive_person_s;
						check_id_i = SET_STRING;
						break;
					case "_RECEIVE_COMPUTER_NAME":
						set_s = z_n.receive_computer_name_s;
						check_id_i = SET_STRING;
						break;
					case "_RECEIVE": //2020.11.27
						set_s = z_n.receive_s;
						check_id_i = SET_STRING;
						break;
					case "_RECEIVE_SW": //2020.11.27
						set_s = z_n.receive_sw_s;
						check_id_i = SET_STRING;
						break;
					case "_REGISTRY":
						set_s = z_n.registry_s;
						check_id_i = SET_STRING;
						break;
					case "_REPEAT":
						set_s = z_mt_n.db_n.repeat_s;
						check_id_i = SET_STRING;
						break;
					case "_S":
						set_s = "#";
						check_id_i = SET_STRING;
						break;
					case "_PERSON_ADMIN":
						if(!sw_security_b) {
							z_n.err_s = "NOT READY("+s_work_s+")";
							return false;
						}
						// && binds tighter than ||, so GUEST qualifies on its own, while PERSON or
						// ADMIN also needs the menu permission to be ZZZZ or equal to the person's
						// own. Every other case yields an empty string. Both outcomes get type
						// '+'.
						if(z_n.equal_b(z_n.person_security_s,"PERSON","ADMIN") && z_n.equal_b(z_n.menu_permission_s,"ZZZZ",z_n.person_permission_s) || z_n.equal_b(z_n.person_security_s,"GUEST")) {
							set_s = z_n.person_security_s;
						}
						else {
							set_s = "";
						}
						check_id_i = SET_NUMBER;
						break;
					case "_SERVER":
						set_s = z_n.replace_s(z_n.server_name_s,'-','_'); //2011.10.26
						check_id_i = SET_STRING;
						break;
					case "_SERVER_NAME":
						set_s = z_n.server_name_s;
						check_id_i = SET_STRING;
						break;
					case "_SET":
						set_s = z_n.set_s;
						check_id_i = SET_STRING;
						break;
					case "_WHERE_COUNT":
					case "_SET_COUNT":
						set_s = ""+(z_n.count(set_a)-1);
						check_id_i = SET_NUMBER;
						break;
					case "_SET1":
						set_s = ""+z_mt_n.db_n.set1_s;
						check_id_i = SET_STRING;
						break;
					case "_SET2":
						set_s = ""+z_mt_n.db_n.set2_s;
						check_id_i = SET_STRING;
						break;
					case "_SPLIT_COUNT":
						set_s = ""+z_n.split_count;
						check_id_i = SET_NUMBER;
						break;
					case "_SQL_1_UPDATE":
						set_s = ""+z_n.db_record_cnt;
						check_id_i = SET_NUMBER;
						break;
					case "_SQL_CHAR_SET":
						set_s = z_mt_n.db_n.sql_char_set_s;
						check_id_i = SET_STRING;
						break;
					case "_SQL_COUNT":
						set_s = ""+sql_record_cnt_ix[0];
						check_id_i = SET_NUMBER;
						break;
					case "_SQL_COUNT_123":
						set_s = ""+z_n.sql_count_123;
						check_id_i = SET_NUMBER;
						break;
					case "_SQL_COLUMN":
						set_s = ""+sql_column_cnt_ix[0];
						check_id_i = SET_NUMBER;
						break;
					case "_SQL_DATETIME":
						set_s = z_mt_n.db_n.sql_date_time_s;
						check_id_i = SET_STRING;
						break;
					case "_SQL_LENGTH":
						set_s = z_mt_n.db_n.sql_length_s;
						check_id_i = SET_NUMBER;
						break;
					case "_SQL_NCHAR":
						set_s = z_mt_n.db_n.sql_nchar_s;
						check_id_i = SET_STRING;
						break;
					case "_SQL_NULL":
						set_s = z_mt_n.db_n.sql_null_s;
						check_id_i = SET_STRING;
						break;
					case "_SQL_NVARCHAR":
						set_s = z_mt_n.db_n.sql_nvarchar_s;
						check_id_i = SET_STRING;
						break;
					case "_SQL_REPEAT_COUNT":
						set_s = ""+sql_record_cnt_ix[5];
						check_id_i = SET_NUMBER;
						break;
					case "_SQL_REPEAT_COLUMN":
						set_s = ""+sql_column_cnt_ix[5]; //2008.12.26
						check_id_i = SET_NUMBER;
						break;
					case "_SQL_SET_COUNT":
						set_s = ""+sql_record_cnt_ix[4];
						check_id_i = SET_NUMBER;
						break;
					case "_SQL_SET_COLUMN":
						set_s = ""+sql_column_cnt_ix[4];
						check_id_i = SET_NUMBER;
						break;
					case "_SQL_VARCHAR":
						set_s = z_mt_n.db_n.sql_varchar_s;
						check_id_i = SET_STRING;
						break;
					case "_SQL1_COUNT":
						set_s = ""+sql_record_cnt_ix[1];
						check_id_i = SET_NUMBER;
						break;
					case "_SQL1_COLUMN":
						set_s = ""+sql_column_cnt_ix[1];
						check_id_i = SET_NUMBER;
						break;
					case "_SQL2_COUNT":
						set_s = ""+sql_record_cnt_ix[2];
						check_id_i = SET_NUMBER;
						break;
					case "_SQL2_COLUMN":
						set_s = ""+sql_column_cnt_ix[2];
						check_id_i = SET_NUMBER;
						break;
					case "_START":
						set_s = ((ii_data_l)z_n.get_n(data_a,0)).data_s;
						check_id_i = SET_STRING;
						break;
					case "_STRING_0_9":
						set_s = "0123456789";
						check_id_i = SET_STRING;
						break;
					case "_STRING_A_Z":
						set_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
						check_id_i = SET_STRING;
						break;
					case "_SUBSTR":
						set_s = z_mt_n.db_n.substr_s;
						check_id_i = SET_STRING;
						break;
					case "_SYSTEM":
						set_s = z_n.system_s;
						check_id_i = SET_STRING;
						break;
					case "_SYSTEM_L":
						set_s = z_n.lower_s(z_n.system_s);
						check_id_i = SET_STRING;
						break;
					case "_SYSTEM_NAME":
						set_s = z_n.system_name_s;
						check_id_i = SET_STRING;
						break;
					case "_T":
						// _T and _TABLE fail when no alias or table is known. Otherwise the stored
						// text is passed through edit_b and its output is used.
						if(z_n.equal_b(table_alias_s,"")) {
							return set_data_err_b(s_si);
						}
						z_mt_n.edit_b(i_n,table_alias_s);
						set_s = i_n.s;
						check_id_i = SET_STRING;
						break;
					case "_TILDE":
						set_s = "~";
						check_id_i = SET_STRING;
						break;
					case "_TT":
						set_s = "~~";
						check_id_i = SET_STRING;
						break;
					case "_TABLE":
						if(z_n.equal_b(table_s,"")) {
							return set_data_err_b(s_si);
						}
						z_mt_n.edit_b(i_n,table_s);
						set_s = i_n.s;
						check_id_i = SET_STRING;
						break;
					case "_TIMEOUT_CONNECT":
						set_s = ""+z_n.timeout_connect;
						check_id_i = SET_NUMBER;
						break;
					case "_TIMEOUT_SQL":
						set_s = ""+z_n.timeout_sql;
						check_id_i = SET_NUMBER;
						break;
					case "_TMP":
						set_s = ""+z_n.get_tmp_path_s(z_n.dir_s);
						check_id_i = SET_STRING;
						break;
					case "_TODAY":
						set_s = z_mt_n.sql_n.sql_date_s();
						check_id_i = SET_STRING;
						break;
					case "_TODAY_CLIENT":
						// The client clock is formatted by date_time_s and cut to 8 characters
						// here and to 17 for _TODAY_TIME_CLIENT. _TODAY and _TODAY_TIME come from
						// sql_n instead.
						set_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(),0),0,8);
						check_id_i = SET_STRING;
						break;
					case "_TODAY_TIME":
						set_s = z_mt_n.sql_n.sql_time_s();
						check_id_i = SET_STRING;
						break;
					case "_TODAY_TIME_CLIENT":
						set_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(),0),0,17);
						check_id_i = SET_STRING;
						break;
					case "_TRIM":
						set_s = z_n.trim_trim_s;
						check_id_i = SET_STRING;
						break;
					case "_UPPER":
						set_s = upper_s;
						check_id_i = SET_STRING;
						break;
					case "_USER":
						set_s = z_n.user_name_s();
						check_id_i = SET_STRING;
						break;
					case "_USER_DOMAIN": //2014.03.06
						set_s = System.Environment.UserDomainName;
						check_id_i = SET_STRING;
						break;
					case "_UTF8_GET":
						set_s = ""+z_mt_n.db_n.utf8_get; //2008.12.23
						check_id_i = SET_NUMBER;
						break;
					case "_UTF8_SET":
						set_s = ""+z_mt_n.db_n.utf8_set; //2008.12.23
						check_id_i = SET_NUMBER;
						break;
					case "_VERSION1":
						set_s = ""+ii_version_l.VERSION1; //2008.04.04
						check_id_i = SET_NUMBER;
						break;
					case "_VERSION2":
						set_s = ""+ii_version_l.VERSION2; //2008.04.04
						check_id_i = SET_NUMBER;
						break;
					case "_W":
					case "_WW":
					case "_WX":
						set_s = _pmx_s(s_work_s,z_n.real_test_s,z_n.inp_out_s,job_permission_s);
						check_id_i = SET_STRING;
						break;
					case "_W_I":
					case "_W_INP":
					case "_W_O":
					case "_W_OUT":
						set_s = _pmx_s(s_work_s,z_n.real_test_s,z_n.substring_s(s_work_s,3,1),job_permission_s);
						check_id_i = SET_STRING;
						break;
					case "_W_REAL":
					case "_W_TEST":
						set_s = _pmx_s(s_work_s,z_n.substring_s(s_work_s,3,4),z_n.inp_out_s,job_permission_s);
						check_id_i = SET_STRING;
						break;
					case "_W_REAL_I":
					case "_W_REAL_INP":
					case "_W_REAL_O":
					case "_W_REAL_OUT":
					case "_W_TEST_I":
					case "_W_TEST_INP":
					case "_W_TEST_O":
					case "_W_TEST_OUT":
						set_s = _pmx_s(s_work_s,z_n.substring_s(s_work_s,3,4),z_n.substring_s(s_work_s,8,1),job_permission_s);
						check_id_i = SET_STRING;
						break;
					case "_WW_I":
					case "_WW_INP":
					case "_WW_O":
					case "_WW_OUT":
						set_s = _pmx_s(s_work_s,z_n.real_test_s,z_n.substring_s(s_work_s,4,1),job_permission_s);
						check_id_i = SET_STRING;
						break;
					case "_WW_REAL":
					case "_WW_TEST":
						set_s = _pmx_s(s_work_s,z_n.substring_s(s_work_s,4,4),z_n.inp_out_s,job_permission_s);
						check_id_i = SET_STRING;
						break;
					case "_WW_REAL_I":
					case "_WW_REAL_INP":
					case "_WW_REAL_O":
					case "_WW_REAL_OUT":
					case "_WW_TEST_I":
					case "_WW_TEST_INP":
					case "_WW_TEST_O":
					case "_WW_TEST_OUT":
						set_s = _pmx_s(s_work_s,z_n.substring_s(s_work_s,4,4),z_n.substring_s(s_work_s,9,1),job_permission_s);
						check_id_i = SET_STRING;
						break;
					case "_WHERE_AND": //2008.11.29
						// Each _WHERE_AND returns the current joiner and then sets it to AND. The
						// first use after a reset yields the reset value and later uses yield AND;
						// _WHERE## and _WHERE1 reset it to WHERE.
						set_s = where_and_s;
						where_and_s = "AND";
						check_id_i = SET_STRING;
						break;
					case "_WINDOW":
						set_s = z_mt_n.window_s;
						check_id_i = SET_STRING;
						break;
					case "_WMI":
						set_s = wmi_s;
						check_id_i = SET_STRING;
						break;
					case "_WORK":
						set_s = z_mt_n.work_s();
						check_id_i = SET_STRING;
						break;
					case "_WORK_TABLE": //2008.02.06 _TABLE->_WORK_TABLE
						// The work table name is the _pmx_s result for _WP, followed by M,
						// computer_s and window_s.
						set_s = _pmx_s("_WP",z_n.real_test_s,z_n.inp_out_s,job_permission_s)+"M"+z_n.computer_s+z_mt_n.window_s;
						check_id_i = SET_STRING;
						break;
					case "_X":
						set_s = z_n.x_s;
						check_id_i = SET_STRING;
						break;
					case "_YEN":
						set_s = "\\";
						check_id_i = SET_STRING;
						break;
					case "_Z_ALL_NAME":
						set_s = z_mt_n.z_all_name_s("");
						check_id_i = SET_STRING;
						break;
					case "_Z_ALL_NAME_VALUE":
						set_s = z_mt_n.z_all_name_s("'");
						check_id_i = SET_STRING;
						break;
					case "_Z_CREATE":
						set_s = z_mt_n.z_create_s();
						check_id_i = SET_STRING;
						break;
					case "_Z_INSERT_NAME":
						set_s = z_mt_n.z_insert_name_s();
						check_id_i = SET_STRING;
						break;
					case "_Z_INSERT_VALUE":
						set_s = z_mt_n.z_insert_value_s();
						check_id_i = SET_STRING;
						break;
					case "_Z_UPDATE_ADD":
						set_s = z_mt_n.z_update_s("ADD","","");
						check_id_i = SET_STRING;
						break;
					case "_Z_UPDATE_CANCEL":
						set_s = z_mt_n.z_update_s("CANCEL","","");
						check_id_i = SET_STRING;
						break;
					case "_Z_UPDATE_CHANGE":
						set_s = z_mt_n.z_update_s("CHANGE","","");
						check_id_i = SET_STRING;
						break;
					}
					// An exact built-in was found, and any state above CHECK_NAME leaves the loop.
					// Otherwise the patterned forms below are tried in order.
					if(CHECK_NAME<check_id_i) {
						break;
					}
					i = 1;
					if(0<z_n.index(s_work_s,'&')) {
						if(i>=z_n.length(s_work_s)) {
							return set_data_err_b(s_si);
						}
						if(z_n.equal_b(z_n.get_c(s_work_s,i),'L','I','E')) {
							where_col_s = "?";
							where_kind_s = " LIKE ";
							where_head_s = ""+z_n.get_c(s_work_s,i);
						}
						else if(z_n.get_c(s_work_s,i)=='N') {
							where_ij_i = 1;
						}
						else if(z_n.get_c(s_work_s,i)=='V') {
							where_col_s = "?";
						}
						else {
							return set_data_err_b(s_si);
						}
						if(++i>=z_n.length(s_work_s)) {
							return set_data_err_b(s_si);
						}
						// R sets the same after-the-last-dot trimming as N and is refused when N
						// has already set it. C then marks that no left side is written at all.
						if(z_n.get_c(s_work_s,i)=='R') {
							if(where_ij_i==0) {
								where_ij_i = 1;
								i++;
							}
							else {
								return set_data_err_b(s_si);
							}
						}
						if(z_n.get_c(s_work_s,i)=='C') {
							where_ij_i = -9;
							i++;
						}
						if(i>z_n.length(s_work_s)) {
							return set_data_err_b(s_si);
						}
						// When LIKE has already been chosen, no operator letter is read. Otherwise
						// E gives "=", G gives ">" (or ">=" when E follows), and L gives "<", "<="
						// with E or "<>" with G. Any other letter leaves the operator empty.
						if(z_n.equal_b(where_kind_s,"")) {
							if(z_n.get_c(s_work_s,i)=='E') {
								where_kind_s = "=";
								i++;
							}
							else if(z_n.get_c(s_work_s,i)=='G') {
								where_kind_s = ">";
								if(++i<z_n.length(s_work_s) && z_n.get_c(s_work_s,i)=='E') {
									where_n_s = "=";
									i++;
								}
							}
							else if(z_n.get_c(s_work_s,i)=='L') {
								where_kind_s = "<";
								if(++i<z_n.length(s_work_s)) {
									if(z_n.get_c(s_work_s,i)=='E') {
										where_n_s = "=";
										i++;
									}
									else if(z_n.get_c(s_work_s,i)=='G') {
										where_n_s = ">";
										i++;
									}
								}
							}
						}
						if(i>=z_n.length(s_work_s)) {
							return set_data_err_b(s_si);
						}
						// The operator must be followed directly by '&'. Everything after it is
						// the column name, which serves both as the left side and as the source of
						// the value.
						if(z_n.get_c(s_work_s,i)!='&') {
							return set_data_err_b(s_si);
						}
						i++;
						string where_name_s = z_n.substring_s(s_work_s,i);
						string where_value_s = z_n.substring_s(s_work_s,i);
						// For N or R, where_ij_i becomes the index of the last '.', and the left
						// side later starts one past it, so T.PRICE becomes PRICE. With no '.' the
						// index is -1 and the whole name is kept.
						if(where_ij_i==1) {
							where_ij_i = z_n.last_index(where_name_s,'.');
						}
						int where_set_i = 0;
						// A value kind looks the name up: old values first when it starts with
						// '$', then data_a, set_a and work_a. A name found nowhere is an error.
						// Without a value kind, the right side is the aliased column name.
						if(z_n.equal_b(where_col_s,"?")) {
							if(z_n.starts_with_b(where_name_s,"$") && set_old_data_data_b(z_n.substring_s(where_name_s,1))) {
								where_set_i = 1;
							}
							if(where_set_i==0) {
								if(set_data_data_b(where_name_s,data_a)) {
									where_set_i = 1;
								}
								else if(set_data_data_b(where_name_s,set_a)) {
									where_set_i = 1;
								}
								else if(set_data_data_b(where_name_s,work_a)) {
									where_set_i = 1;
								}
								else {
									return set_data_err_b(s_si);
								}
							}
						}
						else {
							where_value_s = z_mt_n.set_alias_column_name_s(where_value_s);
						}
						// The found item is formatted for SQL by sql_data_s using the kind letter,
						// and the item's type becomes the result type.
						if(where_set_i==1) {
							data_n = set_data_data_n;
							where_value_s = set_data_data_s;
							type_c_ni.c = set_data_type_c;
							where_value_s = z_mt_n.sql_data_s(data_n,where_head_s);
						}
						if(where_ij_i==0) {
							where_name_s = z_mt_n.set_alias_column_name_s(where_name_s);
						}
						string where_left_s;
						if(where_ij_i==-9) {
							where_left_s = "";
						}
						else {
							// Example: _VGE&PRICE reads V, no flags, G then E, the '&', and the
							// name PRICE. It gives the aliased PRICE, then ">=", then the
							// formatted value of PRICE. SET_RESULT then keeps this text and the
							// item's type.
							where_left_s = z_n.substring_s(where_name_s,1>where_ij_i ?0 :++where_ij_i);
						}
						set_s = where_left_s+where_kind_s+where_n_s+where_value_s;
						check_id_i = SET_RESULT;
						break;
					}
					// _A_ plus one capital letter gives that letter's position in the alphabet, so
					// _A_C gives 67-65+1 = 3. This test must come before the _A number form, which
					// would also match.
					if(z_n.starts_with_b(s_work_s,"_A_")) { //2007.06.11
						set_s = "";
						if(z_n.length(s_work_s)==4 && 'A'<=z_n.get_c(s_work_s,3) && 'Z'>=z_n.get_c(s_work_s,3)) {
							set_s = ""+(z_n.get_c(s_work_s,3)-0x41+1);
							check_id_i = SET_NUMBER;
							break;
						}
						return set_data_err_b(s_si);
					}
					// _A followed by a number from 1 to 26 gives the matching capital letter, so
					// _A3 gives C. Anything else is an error.
					if(z_n.starts_with_b(s_work_s,"_A") && 2<z_n.length(s_work_s)) { //2007.06.11
						set_s = "";
						i = z_n.to_int(z_n.substring_s(s_work_s,2),'-',0,1);
						if(z_n.length(s_work_s)>2 && z_n.return_b && 0<i && 27>i) {
							set_s = ""+(char)(0x41+i-1);
							check_id_i = SET_STRING;
							break;
						}
						return set_data_err_b(s_si);
					}
					if(z_n.starts_with_b(s_work_s,"_SELECT")) { //2007.06.10
						// The ## and $$ forms give SELECT ' ' and need no index.
						if(z_n.equal_b(s_work_s,"_SELECT##","_SELECT$$")) { //2008.03.19
							set_s = "SELECT ' '";
							check_id_i = SET_STRING;
							break;
						}
						i = z_n.to_int(z_n.substring_s(s_work_s,7),'-',0,1);
						//errors
						if(z_n.length(s_work_s)>7 && z_n.return_b) {
							// _SELECTn needs 1 <= n < the count of data_a. The column comes from
							// the item's edited select text, or from its aliased name when that
							// text is blank.
							if(1>i || z_n.count(data_a)<=i) {
								z_n.err_s = "data count["+i+"]";
								return false;
							}
						}
						else {
							return set_data_err_b(s_si);
						}
						if(z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(data_a,i)).select_s),"")) {
							set_s = z_mt_n.set_alias_column_name_s(((ii_data_l)z_n.get_n(data_a,i)).name_s);
						}
						else {
							set_s = z_mt_n.edit_s(z_n.trim_s(((ii_data_l)z_n.get_n(data_a,i)).select_s));
						}
						// _SELECT1 is prefixed with SELECT and any edited sql_select_s, and every
						// other number with a comma, so _SELECT1, _SELECT2, ... build one select
						// list.
						set_s = (z_n.equal_b(s_work_s,"_SELECT1") ?"SELECT " +(!z_n.equal_b(sql_select_s,"") ?z_mt_n.edit_s(sql_select_s)+" " : "") : ",")+set_s;
						check_id_i = SET_STRING;
						break;
					}
					ii_zz_l work_n = new ii_zz_l();
					// _TEXTn reads text_sx through edit_b, for n from 1 to 6.
					if(z_n.starts_with_b(s_work_s,"_TEXT")) { //2007.07.06
						set_s = "";
						i = z_n.to_int(z_n.substring_s(s_work_s,5),'-',0,1);
						if(z_n.length(s_work_s)>5 && z_n.return_b && 0<i && 7>i) {
							z_mt_n.edit_b(work_n,text_sx[i]);
							set_s = work_n.s;
							check_id_i = SET_STRING;
							break;
						}
						return set_data_err_b(s_si);
					}
					// _EXE_PARAMETERn is a 1-based index into parameter_sx. An out-of-range or
					// missing parameter gives an empty string rather than an error.
					if(z_n.starts_with_b(s_work_s,"_EXE_PARAMETER")) { //2007.07.07
						set_s = "";
						i = z_n.to_int(z_n.substring_s(s_work_s,14),'-',0,1);
						if(z_n.return_b && 0<i && z_n.parameter_sx!=null && i-1<z_n.count(z_n.parameter_sx)) {
							set_s = z_n.parameter_sx[i-1];
						}
						check_id_i = SET_STRING;
						break;
					}
					// This is checked before _ORDER, which is its prefix. _ORDER_BY1 gives ORDER
					// BY 1, and the ## and $$ forms give a single space. Any other suffix gives a
					// comma and the suffix, so _ORDER_BY2 gives ",2".
					if(z_n.starts_with_b(s_work_s,"_ORDER_BY")) { //2007.06.11,2008.10.29
						set_s =(!z_n.equal_b(s_work_s,"_ORDER_BY1") ?!z_n.equal_b(s_work_s,"_ORDER_BY##","_ORDER_BY$$") ?(","+z_n.substring_s(s_work_s,9)): " " : "ORDER BY 1");
						check_id_i = SET_STRING;
						break;
					}
					// _ORDERn shares order_by_s across calls. n = 1 or the ## form resets it to
					// ORDER BY, and each emitted entry uses it as a prefix and then sets it to a
					// comma. The number itself is emitted, with DESC when the item's mark3 is D
					// and nothing at all when mark3 is C. For example, _ORDER1 then _ORDER3, with
					// item 3 marked D, give "ORDER BY 1" and ",3 DESC".
					if(z_n.starts_with_b(s_work_s,"_ORDER")) { //2007.06.11
						if(z_n.equal_b(s_work_s,"_ORDER##","_ORDER$$")) { //2008.03.19
							set_s = " ";
							order_by_s = "ORDER BY ";
							check_id_i = SET_STRING;
							break;
						}
						// A suffix that is not a number skips this block and drops through to the
						// later checks.
						i = z_n.to_int(z_n.substring_s(s_work_s,6),'-',0,1);
						//errors
						if(z_n.length(s_work_s)>6 && z_n.return_b) {
							if(i==1) {
								order_by_s = "ORDER BY ";
							}
							string s_1 = "";
							if(z_n.count(data_a)>i) {
								if(z_n.equal_b(((ii_data_l)z_n.get_n(data_a,i)).mark3_s,"C")) { //2007.08.15
									set_s = "";
									check_id_i = SET_STRING;
									break;
								}
								else if(z_n.equal_b(((ii_data_l)z_n.get_n(data_a,i)).mark3_s,"D")) {
									s_1 = " DESC";
								}
							}
							set_s = order_by_s+z_n.substring_s(s_work_s,6)+s_1;
							order_by_s = ",";
							check_id_i = SET_STRING;
							break;
						}
					}
					// _GROUPn works like _ORDERn but uses group_by_s. Only items whose mark4 is G
					// are emitted, either as their name or as their edited select text in
					// parentheses. Other items, and numbers beyond data_a, give an empty string.
					if(z_n.starts_with_b(s_work_s,"_GROUP")) { //2007.09.16
						if(z_n.equal_b(s_work_s,"_GROUP##","_GROUP$$")) { //2008.03.19
							set_s = " ";
							group_by_s = "GROUP BY ";
							check_id_i = SET_STRING;
							break;
						}
						i = z_n.to_int(z_n.substring_s(s_work_s,6),'-',0,1);
						//errors
						if(z_n.length(s_work_s)>6 && z_n.return_b) {
							if(i==1) {
								group_by_s = "GROUP BY ";
							}
							if(z_n.count(data_a)<=i || !z_n.equal_b(((ii_data_l)z_n.get_n(data_a,i)).mark4_s,"G")) {
								set_s = "";
								check_id_i = SET_STRING;
								break;
							}
							if(z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(data_a,i)).select_s),"")) {
								set_s = ((ii_data_l)z_n.get_n(data_a,i)).name_s;
							}
							else {
								set_s = "("+z_mt_n.edit_s(z_n.trim_s(((ii_data_l)z_n.get_n(data_a,i)).select_s))+")";
							}
							set_s = group_by_s+set_s;
							group_by_s = ",";
							check_id_i = SET_STRING;
							break;
						}
					}
					// _SQL_VALUE_n is a 1-based index into the flat list sql0_a, and past its end
					// the value is empty. The type comes from the matching column: with c columns,
					// value n belongs to column 1+(n-1)%c, so c = 3 and n = 5 give column 2. With
					// no columns the type is left unchanged.
					if(z_n.starts_with_b(s_work_s,"_SQL_VALUE_")) { //2007.06.15
						i = z_n.to_int(z_n.substring_s(s_work_s,11),'-',0,1);
						//errors
						if(z_n.length(s_work_s)>11 && z_n.return_b) {
							if(1>i) {
								z_n.err_s = "_SQL_VALUE_["+i+"]";
								return false;
							}
						}
						else {
							return set_data_err_b(s_si);
						}
						if(z_n.count(sql0_a)<i) {
							set_s = "";
						}
						else {
							set_s = (string)z_n.get_n(sql0_a,--i);
						}
						i = 0 != sql_column_cnt_ix[0] ? 1 + i % sql_column_cnt_ix[0] : z_n.count(data_a);
						if(z_n.count(data_a)>i) {
							type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(data_a,i)).type1_s,0);
						}
						check_id_i = SET_STRING;
						break;
					}
					// These forms are decoded by length. Length 8 takes a permission from
					// positions 4 to 7. Length 13 with '_' at 8 also takes real/test from
					// positions 4 to 7 and the permission from 9 to 12.
					if(z_n.starts_with_b(s_work_s,"_MP_") || z_n.starts_with_b(s_work_s,"_MX_") || z_n.starts_with_b(s_work_s,"_WP_") || z_n.starts_with_b(s_work_s,"_WX_")) {
						if(z_n.length(s_work_s)==8) {
							set_s = _pmx_s(s_work_s,z_n.real_test_s,z_n.inp_out_s,z_n.substring_s(s_work_s,4,4));
							check_id_i = SET_STRING;
							break;
						}
						if(z_n.length(s_work_s)==13 && z_n.get_c(s_work_s,8)=='_') {
							set_s = _pmx_s(s_work_s,z_n.substring_s(s_work_s,4,4),z_n.inp_out_s,z_n.substring_s(s_work_s,9,4));
							check_id_i = SET_STRING;
							break;
						}
						// Only the W forms accept the remaining layouts: one input/output letter
						// at 4 (length 10), three letters at 4 (length 12), or real/test plus one
						// or three letters (lengths 15 and 17).
						if(z_n.get_c(s_work_s,2)=='M') {
							return set_data_err_b(s_si);
						}
						if(z_n.length(s_work_s)==10 && z_n.get_c(s_work_s,5)=='_') {
							set_s = _pmx_s(s_work_s,z_n.real_test_s,z_n.substring_s(s_work_s,4,1),z_n.substring_s(s_work_s,6,4));
							check_id_i = SET_STRING;
							break;
						}
						if(z_n.length(s_work_s)==12 && z_n.get_c(s_work_s,7)=='_') {
							set_s = _pmx_s(s_work_s,z_n.real_test_s,z_n.substring_s(s_work_s,4,3),z_n.substring_s(s_work_s,8,4));
							check_id_i = SET_STRING;
							break;
						}
						if(z_n.length(s_work_s)==15 && z_n.get_c(s_work_s,8)=='_' && z_n.get_c(s_work_s,10)=='_') {
							set_s = _pmx_s(s_work_s,z_n.substring_s(s_work_s,4,4),z_n.substring_s(s_work_s,9,1),z_n.substring_s(s_work_s,11,4));
							check_id_i = SET_STRING;
							break;
						}
						if(z_n.length(s_work_s)==17 && z_n.get_c(s_work_s,8)=='_' && z_n.get_c(s_work_s,12)=='_') {
							set_s = _pmx_s(s_work_s,z_n.substring_s(s_work_s,4,4),z_n.substring_s(s_work_s,9,3),z_n.substring_s(s_work_s,13,4));
							check_id_i = SET_STRING;
							break;
						}
						return set_data_err_b(s_si);
					}
					// _UNION_ALL is tested before _UNION, which is its prefix. The first member
					// and the ## and $$ forms give nothing, and every other member gives the
					// keyword, so a run of _UNION_ALLn puts the keyword only between members.
					if(z_n.starts_with_b(s_work_s,"_UNION_ALL")) { //2008.03.04
						if(z_n.equal_b(s_work_s,"_UNION_ALL1","_UNION_ALL##","_UNION_ALL$$")) { //2008.03.19
							set_s = "";
						}
						else {
							set_s = "UNION ALL";
						}
						check_id_i = SET_STRING;
						break;
					}
					if(z_n.starts_with_b(s_work_s,"_UNION")) { //2008.03.04
						if(z_n.equal_b(s_work_s,"_UNION1","_UNION##","_UNION$$")) { //2008.03.19
							set_s = "";
						}
						else {
							set_s = "UNION";
						}
						check_id_i = SET_STRING;
						break;
					}
					// _FROMn needs 1 <= n <= the count of join_a and reads entry n-1. Besides
					// returning the edited join text, it sets the shared x_s to the alias of the
					// same entry.
					if(z_n.starts_with_b(s_work_s,"_FROM")) { //2008.09.17
						if(z_n.equal_b(s_work_s,"_FROM##","_FROM$$")) { //2008.09.17
							set_s = " ";
							check_id_i = SET_STRING;
							break;
						}
						i = z_n.to_int(z_n.substring_s(s_work_s,5),'-',0,1);
						//errors
						if(z_n.length(s_work_s)>5 && z_n.return_b) {
							if(1>i || z_n.count(join_a)<i) {
								z_n.err_s = "_FROM"+i+" _FROM_COUNT("+z_n.count(join_a)+") OVER";
								return false;
							}
							z_n.x_s = z_mt_n.alias_s((string)z_n.get_n(join_alias_my_a,i-1));
							set_s = (string)z_n.get_n(join_a,i-1);
							z_mt_n.edit_b(work_n,set_s);
							set_s = work_n.s;
							check_id_i = SET_STRING;
							break;
						}
					}
					// _WHEREn skips items whose where_s is blank. The first non-blank item after a
					// reset becomes " WHERE(cond)" and later ones become " AND  (cond)", because
					// where_and_s turns to AND after each. n runs from 1 to the count of set_a
					// minus 1, and n = 1 resets the joiner.
					if(z_n.starts_with_b(s_work_s,"_WHERE")) { //2008.09.19,2009.01.31
						if(z_n.equal_b(s_work_s,"_WHERE##","_WHERE$$")) {
							set_s = " ";
							where_and_s = "WHERE";
							check_id_i = SET_STRING;
							break;
						}
						i = z_n.to_int(z_n.substring_s(s_work_s,6),'-',0,1);
						//errors
						if(z_n.length(s_work_s)>6 && z_n.return_b) {
							if(1>i || z_n.count(set_a)<=i) {
								z_n.err_s = "_WHERE"+i+" _SET_COUNT("+(z_n.count(set_a)-1)+") OVER";
								return false;
							}
							if(i==1) { //2009.01.31
								where_and_s = "WHERE";
							}
							if(z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(set_a,i)).where_s),"")) {
								set_s = "";
							}
							else {
								set_s = " "+where_and_s+(!z_n.equal_b(where_and_s,"AND") ?"" : "  ")+"("+z_n.trim_s(((ii_data_l)z_n.get_n(set_a,i)).where_s)+")"; //2009.01.29
								where_and_s = "AND";
							}
							check_id_i = SET_STRING;
							break;
						}
					}
					// _LEFTn builds a LEFT OUTER JOIN only when two things hold. First, alias_s
					// must report zero in the three dictionary counters and a nonzero sw_n.
					// Second, the item's dictionary check must start with SECTION2 or LISTBOX2.
					// Otherwise it yields an empty string. x_s receives the alias in either case.
					if(z_n.starts_with_b(s_work_s,"_LEFT")) { //2008.01.14
						if(z_n.equal_b(s_work_s,"_LEFT##","_LEFT$$")) { //2008.03.19
							set_s = " ";
							check_id_i = SET_STRING;
							break;
						}
						i = z_n.to_int(z_n.substring_s(s_work_s,5),'-',0,1);
						//errors
						if(z_n.length(s_work_s)>5 && z_n.return_b) {
							if(1>i || z_n.count(data_a)<=i) {
								z_n.err_s = "_LEFT"+i+" _DATA_COUNT("+(z_n.count(data_a)-1)+") OVER";
								return false;
							}
							ii_zz_l dictionary_table_n = new ii_zz_l();
							ii_zz_l dictionary_column_n = new ii_zz_l();
							ii_zz_l dictionary_link_n = new ii_zz_l();
							ii_zz_l sw_n = new ii_zz_l();
							z_n.x_s = z_mt_n.alias_s(dictionary_table_n,dictionary_column_n,dictionary_link_n,sw_n,(ii_data_l)z_n.get_n(data_a,i));
							if(dictionary_link_n.i!=0 || sw_n.i==0 || dictionary_column_n.i!=0 || dictionary_table_n.i!=0 ) {
								set_s = "";
								check_id_i = SET_STRING;
								break;
							}
							if(!z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a,i)).dictionary_check_s,"SECTION2") && !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a,i)).dictionary_check_s,"LISTBOX2")) {
								set_s = "";
								check_id_i = SET_STRING;
								break;
							}
							// The join text carries ?_X? markers and a new line, and is passed
							// through edit_b like the other generated fragments.
							set_s = "LEFT OUTER JOIN "+((ii_data_l)z_n.get_n(data_a,i)).dictionary_table_s+" ?_X?"+z_n.new_line_s()+" ON  "+z_mt_n.set_alias_s(z_n.trim_s(((ii_data_l)z_n.get_n(data_a,i)).name_s))+"."+z_n.dot_string_s(((ii_data_l)z_n.get_n(data_a,i)).name_s)+"=?_X?."+((ii_data_l)z_n.get_n(data_a,i)).dictionary_left_s;
							z_mt_n.edit_b(work_n,set_s);
							set_s = work_n.s;
							check_id_i = SET_STRING;
							break;
						}
					}
					// This is the last underscore form: '_' followed by a number n from 1 to
					// count-1 gives the aliased name of data item n, so _2 gives the second item.
					// An underscore name that matches nothing here goes on to the general checks.
					i = z_n.to_int(z_n.substring_s(s_work_s,1),'-',0,1);
					//errors
					if(z_n.length(s_work_s)>1 && z_n.return_b) {
						if(1>i || z_n.count(data_a)<=i) {
							z_n.err_s = "data count["+i+"]";
							return false;
						}
						set_s = z_mt_n.set_alias_column_name_s(((ii_data_l)z_n.get_n(data_a,i)).name_s);
						check_id_i = SET_STRING;
						break;
					}
				}
				i = 0;
				// One-character names skip the prefix checks and go straight to the data lookup.
				if(2>z_n.length(s_work_s)) {
					check_id_i = CHECK_DATA;
					break;
				}
				int int_16 = 0;
				// A '^' name is rewritten into a fixed-data link name. ^NAME becomes
				// @ZZZZZZ_LINK_NAME_ followed by the first character of real_test_s, '_' and
				// job_permission_s. When a '_' appears at position 2 or later and is not the last
				// character, the part after it replaces job_permission_s.
				if(z_n.starts_with_b(s_work_s,"^")) { //2006.04.25
					// int_16 remembers the rewrite, so a hit returns "I_", the system name, '_'
					// and the item's value instead of the item itself.
					int_16 = 1;
					int i_16 = z_n.index(s_work_s,'_');
					if(2>i_16 || i_16+1==z_n.length(s_work_s)) {
						s_work_s = "@ZZZZZZ_LINK_"+z_n.substring_s(s_work_s,1)+"_"+z_n.substring_s(z_n.real_test_s,0,1)+'_'+job_permission_s;
					} else {
						s_work_s = "@ZZZZZZ_LINK_"+z_n.substring_s(s_work_s,1,i_16-1)+"_"+z_n.substring_s(z_n.real_test_s,0,1)+'_'+z_n.substring_s(s_work_s,i_16+1);
					}
				}
				// '@' names are fixed data from fix_a and are refused for program kind F.
				// find_name_b reads find_name_i as its input and leaves its position there and the
				// item in find_name_data_n, which is why i is copied in and out around the call.
				if(z_n.starts_with_b(s_work_s,"@")) {
					if(z_mt_n.program_c=='F') {
						z_n.err_s = "FILE JOB Data name ("+s_si+") not right(@...)";
						return false;
					}
					find_name_i = i;
					bool b_1 = find_name_b(z_n.substring_s(s_work_s,1),z_n.fix_a);
					i = find_name_i;
					data_n = find_name_data_n;
					if(b_1) {
						if(int_16==1) {
							set_s = "I_"+z_n.system_s+"_"+data_n.data_s;
							check_id_i = SET_STRING;
							break;
						}
						check_id_i = DATA;
					} else {
						// A missing fixed name yields an empty string when the C_ERROR control is
						// nonzero, and an error otherwise.
						if(CONTROL_IX[C_ERROR]!=0) {
							set_s = "";
							check_id_i = SET_STRING;
						}
						else {
							return set_data_err_b(s_si);
						}
					}
					break;
				}
				// '&' names are table columns in table_a. A leading "&." is expanded with the
				// current table alias, so &.QTY with alias T is searched for as &T.QTY.
				if(z_n.starts_with_b(s_work_s,"&")) {
					find_name_i = i;
					bool b_1 = find_name_b(!z_n.starts_with_b(s_work_s,"&.") ?s_work_s :"&"+table_alias_s+z_n.substring_s(s_work_s,1),table_a);
					i = find_name_i;
					data_n = find_name_data_n;
					if(b_1) {
						check_id_i = DATA;
					} else {
						return set_data_err_b(s_si);
					}
					break;
				}
				// '$' names read values kept from earlier programs through set_old_data_data_b;
				// they are not allowed for program kind T. When that lookup fails, only
				// $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_n are still answered.
				if(z_n.starts_with_b(s_work_s,"$")) {
					if(z_mt_n.program_c=='T') {
						z_n.err_s = "TIME Data name ("+s_si+") not right($...)";
						return false;
					}
					bool b_1 = set_old_data_data_b(z_n.substring_s(s_work_s,1));
					set_s = set_data_data_s;
					type_c_ni.c = set_data_type_c;
					if(b_1) {
						check_id_i = SET_STRING;
						break;
					}
					// The defaults are "0" for the counts and empty for values. program_list is
					// then scanned backward from its second-to-last entry, skipping programs named
					// NOT, and the first other program answers, since every path through the loop
					// body ends in break or return.
					if(z_n.equal_b(s_work_s,"$_SQL_COUNT","$_SQL_COLUMN") || z_n.starts_with_b(s_work_s,"$_SQL_VALUE_")) { //2008.05.02
						if(z_n.equal_b(s_work_s,"$_SQL_COUNT","$_SQL_COLUMN")) {
							set_s = "0";
							check_id_i = SET_NUMBER;
						}
						else {
							set_s = "";
							check_id_i = SET_STRING;
						}
						for(int ji=z_n.count(z_mt_n.program_list_n.a)-2;0<=ji;ji--) {
							ii_program_l program_n = (ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,ji);
							if(z_n.equal_b(program_n.program_s,"NOT")) {
								continue;
							}
							if(z_n.starts_with_b(s_work_s,"$_SQL_VALUE_")) {
								i = z_n.to_int(z_n.substring_s(s_work_s,12),'-',0,1);
								if(z_n.length(s_work_s)>12 && z_n.return_b) {
									if(1>i) {
										return set_data_err_b(s_si);
									}
								}
								else {
									return set_data_err_b(s_si);
								}
								if(z_n.count(program_n.sql0_a)>=i) {
									set_s = (string)z_n.get_n(program_n.sql0_a,--i);
								}
								// This is the same value-to-column mapping as for _SQL_VALUE_,
								// applied to that program's own lists.
								i = 0 != program_n.sql_column_cnt_ix[0] ? 1 + i % program_n.sql_column_cnt_ix[0] : z_n.count(program_n.data_a);
								if(program_n.z_n.count(program_n.data_a)>i) {
									type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(program_n.data_a,i)).type1_s,0);
								}
								break;
							}
							if(z_n.equal_b(s_work_s,"$_SQL_COUNT")) {
								set_s = ""+program_n.sql_record_cnt_ix[0];
								check_id_i = SET_NUMBER;
								break;
							}
							if(z_n.equal_b(s_work_s,"$_SQL_COLUMN")) {
								set_s = ""+program_n.sql_column_cnt_ix[0];
								check_id_i = SET_NUMBER;
								break;
							}
						}
						break;
					}
					return set_data_err_b(s_si);
				}
				// '#' names come from common_a. Program kind T may use them only when sw_cgi is
				// nonzero. A missing name fails when sw_ii is 1 and otherwise yields an empty
				// string.
				if(z_n.starts_with_b(s_work_s,"#")) {
					if(z_mt_n.program_c=='T' && z_n.sw_cgi==0) { //2013.06.05
						z_n.err_s = "TIME Data name ("+s_si+") not right(#...)";
						return false;
					}
					find_name_i = i;
					bool b_1 = find_name_b(z_n.substring_s(s_work_s,1),z_n.common_a);
					i = find_name_i;
					data_n = find_name_data_n;
					if(b_1) {
						check_id_i = DATA;
					} else {
						if(sw_ii==1) {
							z_n.err_s = "(#"+s_si+") not found";
							return false;
						}
						set_s = "";
						check_id_i = SET_STRING;
					}
					break;
				}
				// '!' names run get_keep on the rest of the name. The result is used only when
				// sql_n.sql_a then holds exactly two entries and the second is empty; otherwise
				// the result is empty. These names are refused for kind T and while now_kind_s
				// starts with STOP.
				if(z_n.starts_with_b(s_work_s,"!")) {
					if(z_mt_n.program_c=='T') {
						z_n.err_s = "TIME Data name ("+s_si+") not right(!...)";
						return false;
					}
					if(z_n.starts_with_b(now_kind_s, "STOP")) { //2012.09.01
						z_n.err_s = "STOP Data name ("+s_si+") not right(!...)";
						return false;
					}
					get_keep(z_n.substring_s(s_work_s,1));
					if(z_n.count(z_mt_n.sql_n.sql_a)==2 && z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,1),"")) {
						set_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a,0);
					}
					else {
						set_s = "";
					}
					check_id_i = SET_STRING;
					break;
				}
				// Any other name leaves check_id_i at 0 or CHECK_NAME and falls into the data
				// lookup.
				break;
			}
			// The lookup order is data_a, then set_a, then work_a. The first list that knows the
			// name wins, so a name present in several lists gives the data_a value.
			if(CHECK_DATA>=check_id_i) {
				//$0-数字ab
				if(set_data_data_b(s_work_s,data_a)) {
					check_id_i = SET_DATA;
				}
				else if(set_data_data_b(s_work_s,set_a)) {
					check_id_i = SET_DATA;
				}
				else if(set_data_data_b(s_work_s,work_a)) {
					check_id_i = SET_DATA;
				}
				else {
					return set_data_err_b(s_si);
				}
			}
			// set_data_data_b leaves its item, value and type in fields, which are copied here.
			// Jumping to SET_RESULT keeps the DATA, SET_NUMBER and SET_STRING steps from
			// overwriting them, and keeps data_n available for '@' modifiers.
			if(SET_DATA>=check_id_i) {
				data_n = set_data_data_n;
				set_s = set_data_data_s;
				type_c_ni.c = set_data_type_c;
				check_id_i = SET_RESULT;
			}
			// A found item's type is the first character of type1_s, or blank when type1_s is
			// empty.
			if(DATA>=check_id_i) {
				set_s = data_n.data_s;
				type_c_ni.c = (1<=z_n.length(data_n.type1_s) ?z_n.get_c(data_n.type1_s,0) :' ');
				check_id_i = SET_RESULT;
			}
			// Counts and other numeric built-ins get type '+', which replaces any type set
			// earlier.
			if(SET_NUMBER>=check_id_i) {
				type_c_ni.c = '+';
			}
			// Built-ins and literals have no item, so data_n is cleared, and '@' modifiers that
			// need an item then fail.
			if(SET_STRING>=check_id_i) {
				data_n = null;
			}
			// A bracket range cuts the value through set_unicode_s; without a range the value is
			// used as it is.
			if(SET_RESULT>=check_id_i) {
				if(!range_b) {
					s_ni.s = set_s;
				}
				else {
					s_ni.s = z_n.set_unicode_s(set_s,A_i.i,Z_i.i,set_1_i);
				}
				// @COUNT, @FORM_LENGTH and @LENGTH measure the result after any range cut and give
				// type '+'. @COUNT uses unicode_length, while @LENGTH uses plain length.
				if(!z_n.equal_b(a_as,"")) {
					if(z_n.equal_b(a_as,"@COUNT")) {
						s_ni.s = z_n.to_string_s(z_n.unicode_length(s_ni.s));
						type_c_ni.c = '+';
					}
					else if(z_n.equal_b(a_as,"@FORM_LENGTH")) {
						s_ni.s = z_n.to_string_s(z_n.form_length(s_ni.s));
						type_c_ni.c = '+';
					}
					else if(z_n.equal_b(a_as,"@LENGTH")) {
						s_ni.s = z_n.to_string_s(z_n.length(s_ni.s));
						type_c_ni.c = '+';
					}
					else {
						// The remaining modifiers need an item and read its fields, mostly its raw
						// value rather than the cut result. @LOWER and @UPPER are the exceptions
						// and change the cut result instead. An unknown modifier is an error.
						if(data_n==null) {
							return set_data_err2_b(a_as);
						}
						if(z_n.equal_b(a_as,"@ARG")) {
							s_ni.s = z_n.arg_set_s(data_n.data_s);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@CODE")) {
							// @CODE classifies the first character of the value with kind_code,
							// and an empty value gives "1".
							s_ni.s = !z_n.equal_b(data_n.data_s,"")? ""+z_n.kind_code(z_n.get_c(data_n.data_s,0)) : "1";
							type_c_ni.c = '+';
						}
						else if(z_n.equal_b(a_as,"@CODE39")) {
							s_ni.s = z_n.code39_s(data_n.data_s);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@DATE_GOOD")) {
							s_ni.s = z_n.date_good_s(data_n.data_s,0);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@DATETIME")) {
							s_ni.s = z_n.date_time_edit_s(data_n.data_s,2);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@DATETIME_GOOD")) {
							s_ni.s = z_n.date_time_good_s(data_n.data_s);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@DIGIT11")) {
							s_ni.s = z_n.digit11_s(data_n.data_s);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@EDIT_ERROR")) {
							z_mt_n.edit_b(s_ni,data_n.data_s);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@FULL_SIZE")) {
							s_ni.s = z_n.full_size_s(data_n.data_s);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@JAN")) {
							s_ni.s = z_n.jan_s(data_n.data_s);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@LENGTH0")) {
							s_ni.s = z_n.to_string_s(data_n.length0);
							type_c_ni.c = '+';
						}
						else if(z_n.equal_b(a_as,"@LENGTH1")) {
							s_ni.s = z_n.to_string_s(data_n.length1);
							type_c_ni.c = '+';
						}
						else if(z_n.equal_b(a_as,"@LENGTH2")) {
							s_ni.s = z_n.to_string_s(data_n.length2);
							type_c_ni.c = '+';
						}
						else if(z_n.equal_b(a_as,"@LOWER")) {
							s_ni.s = z_n.lower_s(s_ni.s);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@MARK1")) {
							s_ni.s = ""+data_n.mark1_c;
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@MARK2")) {
							s_ni.s = ""+data_n.mark2_c;
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@MARK3")) {
							s_ni.s = data_n.mark3_s;
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@MARK4")) {
							s_ni.s = data_n.mark4_s;
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@NEXT")) {
							s_ni.s = z_n.next_s(data_n.data_s);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@OLD")) {
							// @OLD returns the saved value together with the item's own type.
							s_ni.s = data_n.data_save_s;
							type_c_ni.c = (1<=z_n.length(data_n.type1_s) ?z_n.get_c(data_n.type1_s,0) : ' ');
						}
						else if(z_n.equal_b(a_as,"@SELECT")) {
							s_ni.s = data_n.select_s;
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@SPACE")) { //2009.03.04
							s_ni.s = "";
							// @SPACE replaces each character below a space with a space and leaves
							// the type as it was.
							for(i=0;z_n.length(data_n.data_s)>i;i++) {
								s_ni.s = s_ni.s+(' '<=z_n.get_c(data_n.data_s,i) ? z_n.get_c(data_n.data_s,i) : ' '); //2010.02.16
							}
						}
						else if(z_n.equal_b(a_as,"@SPACE_ERASE")) { //2008.09.19
							s_ni.s = z_n.replace_s(data_n.data_s," ",""); //2009.01.29
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@TRIM")) {
							s_ni.s = z_n.trim_s(data_n.data_s);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@TITLE")) {
							s_ni.s = data_n.title_s;
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@TYPE1")) { //2008.09.21
							s_ni.s = data_n.type1_s;
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@TYPE2")) { //2009.12.22
							s_ni.s = ""+data_n.type2_c;
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@UPPER")) {
							s_ni.s = z_n.upper_s(s_ni.s);
							type_c_ni.c = ' ';
						}
						else if(z_n.equal_b(a_as,"@WHERE")) {
							s_ni.s = data_n.where_s;
							type_c_ni.c = ' ';
						}
						else {
							return set_data_err2_b(a_as);
						}
					}
				}
			}
			if(set_2_i==0) {
				return true;
			}
			s_ni.s = s_si+where_rel_s+(!z_n.equal_b(where_mark1_s,"'") ?"" : z_mt_n.db_n.n_s)+where_mark1_s+where_len_s+(!z_n.equal_b(where_mark1_s,"") || !z_n.equal_b(s_ni.s,"") ?"" : "0")+s_ni.s+where_space_s+where_mark1_s; //2009.01.31
			return true;
		}
}
