/*
 * Turns script section commands into database work. The table name, the key and data column lists
 * and their value lists drive program(), which reads the row by its keys. Then, depending on the
 * first character of opt4_s, it copies columns into named data items, cancels or deletes, inserts,
 * or updates only rows whose values differ. w_set_name_b resolves each name to a target data item
 * and a kind, by prefix and program lookup. The shared cursor edit moves through edit_s as
 * edit_equal_left_b and edit_word_b consume it, so prog_edit1_b or prog_edit2_b must load edit_s
 * and reset edit first.
 */
using System.Collections;
using System.Management;

//----------------------------------------------------------
public partial class ii_section_l
{
	private ii_z_l z_n;
	private ii_z_mt_l z_mt_n;
	private ii_data_l w_data_n;
	private ii_read_l read_n;
	/// <summary>
	/// When cmd2_s is "PROGRAM2", program() drops every Z_CANCEL condition, deletes rows instead of
	/// cancelling them, and leaves out the extra insert and update columns from z_mt_n.
	/// </summary>
	private bool sw_e_program_b;
	private bool sw_p_program_b;
	private bool sw_n_program_b;
	private string edit_s;
	private string w_kind_s;
	private string cmd2_s;
	private string usr_s;
 //work
	private ii_zz_l cmd_s_n = new ii_zz_l();
	private ii_zz_l w_s_n = new ii_zz_l();
	private readonly int CONTINUE_IF = -1;
	private readonly int CONTINUE_NORMAL = 0;
	private readonly int SKIP_NORMAL = 1;
	private readonly int SKIP_IF = 2;
	private readonly int IF_ERROR = 3;
	private bool sw_counter_b = true;
	private bool sw_data_b = false;
	private int counter = 1;
	private int counter_len_0 = 1;
	private int counter_len_m = 1;
	private int counter_len_p = 1;
	private int counter_len_old_0 = 1;
	private int counter_len_old_m = 1;
	private int counter_len_old_p = 1;
	/// <summary>
	/// Cursor into edit_s; it only moves forward on a successful match or word read.
	/// </summary>
	private int edit = 0;
	private int prog_cmd = 0;
	private int sw_continue = 0;
	private int sw_if_error = 0;
	private int sw_jump_null = 0;
	private int cnt_back_null = 0;
	private readonly string[] RESERV_SX = {"_PART","_JOB_PERMISSION","_SQL_PERMISSION"
										,"_WMI","_CLICK","_CODE","_CODE39","_DATE","_DATE_GOOD","_DIGIT11"
										,"_EDIT","_DATETIME","_DATETIME_GOOD","_EDIT_ERROR"
										,"_ENVIRONMENT","_SPACE","_SPACE_ERASE","_ESC","_RETURN_SQL","_FULL_SIZE"
										,"_JAN","_NEXT","_REAL_TEST","_TRACE","_JOB","_HEAD","_TITLE"
										,"_PASSWORD","_SQL_LIMIT","_PAGE_SW"
										,"_LOGIN_PASSWORD","_LOGIN_ID"
										,"_UPPER","_LOWER","_X","_SET","_DATA","_TRIM"
										,"_HAVING","_ARG"
										,"_FIND_CHAR","_FIND_CHAR_NOT","_FIND_CHAR_LAST","_FIND_CHAR_LAST_NOT"
										,"_FIND_COUNT"
										,"_FIND_STRING","_FIND_STRING_NOT","_FIND_STRING_LAST","_FIND_STRING_LAST_NOT"};
	private readonly string[] RESERV2_SX = {"_SETUP","_DB_SOFT","_INSTANCE","_SYSTEM","_SYSTEM_NAME","_SERVER_NAME"
										,"_PASSWORD_LINK","_PASSWORD_REAL","_PASSWORD_TEST"
										,"_PASSWORD64_CHECK"
										,"_REGISTRY","_REGISTRY_WRITE"
										,"_LANG_SYSTEM"
										,"_PERSON"};
	private readonly char[] FILE_CX = {':','/','\\'};
	private char edit_c = (char)0;
	//work
	private string opt1_s = "";
	private string opt2_s = "";
	private string opt3_s = "";
	private string opt4_s = "";
	private string opt5_s = "";
	private string opt6_s = "";
	/// <summary>
	/// Column names, index-aligned with key_a and data_a: sql_data_s pairs name i with value i.
	/// </summary>
	private string[] key_sx = new string[1];
	private string[] data_sx = new string[1];
	private ArrayList key_a = new ArrayList();
	private ArrayList data_a = new ArrayList();
	private ii_zz_l prog_edit_s_n = new ii_zz_l();
	private ii_zz_l prog_edit_org_s_n = new ii_zz_l();
	private bool split_data_b = false;
	//----------------------------------------------------------
	public ii_section_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
	{
		// Start as one blank name, which program() reads as "no data columns".
		key_sx[0] = "";
		data_sx[0] = "";
		z_n = z_ni;
		z_mt_n = z_mt_ni;
		read_n = new ii_read_l(z_n);
	}
	//----------------------------------------------------------
	public bool edit_equal_left_b(string s1_si, string s2_si)
	{
		// Skips every character at or below space from the cursor; if the text runs out first, it
		// fails and leaves edit unchanged.
		int i1 = edit;
		for (;;)
		{
			if(z_n.length(s2_si)<=i1)
			{
return false;
			}
if(' '<z_n.get_c(s2_si,i1))
			{
				break;
			}
i1++;
		}
		// Case-insensitive prefix test: with edit=0, s2="  set x" and s1="SET", i1 stops at 2,
		// "SET X" matches, and edit becomes 5.
		string s_work = z_n.upper_s(z_n.substring_s(s2_si ,i1 ))
									;
if(!z_n.starts_with_b(s_work ,z_n.upper_s(s1_si)))
		{
return false;
		}
edit = i1+z_n.length(s1_si);
		return true;
	}
	//----------------------------------------------------------
	public string sql_insert_s(bool sw_program2_bi)
	{
		string s_wks = "";
		int i1;
		// Builds "(names)VALUES(values)"; s_wks is empty before the first item, so the first item
		// gets no leading comma.
		string s_wk = "(";
if(sw_program2_bi)
		{
			s_wk += z_mt_n.z_insert_name_s();
			s_wks = ",";
		}
		for (i1=0;i1<z_n.count(key_sx);i1++)
		{
			s_wk += s_wks + z_n.dot_string_s(key_sx[i1]);
			s_wks = ",";
		}
if(sw_data_b)
		{
			for (i1=0;i1<z_n.count(data_sx);i1++)
			{
				s_wk += s_wks + z_n.dot_string_s(data_sx[i1]);
				s_wks = ",";
			}
		}
// The separator resets so the VALUES list starts without a comma.
s_wks = "";
			s_wk += ")VALUES(";
		if(sw_program2_bi)
		{
			s_wk += z_mt_n.z_insert_value_s();
			s_wks = ",";
		}
		for (i1=0;i1<z_n.count(key_a);i1++)
		{
			s_wk += s_wks + (string)z_n.get_n(key_a,i1);
			s_wks = ",";
		}
if(sw_data_b)
		{
			for (i1=0;i1<z_n.count(data_a);i1++)
				s_wk += "," + (string)z_n.get_n(data_a,i1);
		}
return s_wk + ")";
	}
	//----------------------------------------------------------
	public int program()
	{
string sql_s;
string s_add="";
		// Slot 3 of the program SQL counters records this command's statistics.
		int prog_i=3;
bool sw_check_kill_b = true;
if(z_n.equal_b(cmd2_s ,"PROGRAM2"))	sw_check_kill_b = false;
	//edit key
	z_mt_n.program_n.sql_cnt_ix[prog_i] = 0;
// opt4_s's first character picks the mode. Modes other than '0', or no data columns, read only the
// Z_CANCEL flag (a blank literal under PROGRAM2), so sql_a[0] is that flag in every later mode
// test.
if('0' != z_n.get_c(opt4_s ,0)
|| z_n.equal_b(z_n.trim_s( data_sx[0] ),"") && 1==z_n.count(data_sx))
		{
			sql_s = "SELECT " + ((sw_check_kill_b)?"Z_CANCEL":"' '")+ " FROM "
						+ opt1_s + z_mt_n.db_n.lock1_s
						+ sql_data_s(" WHERE ", " AND ",key_sx ,"=",key_a)
						+ ((('0' != z_n.get_c(opt4_s ,0) && !sw_p_program_b) || !sw_check_kill_b)?"":" AND Z_CANCEL=' '")
						+ z_mt_n.db_n.lock2_s;
		}
else
		{
			sql_s = "SELECT " + sql_data_s("",",",data_sx)
						+ " FROM " + opt1_s + z_mt_n.db_n.lock1_s
						+ sql_data_s(" WHERE ", " AND ",key_sx ,"=",key_a)
						+ ((('0' != z_n.get_c(opt4_s ,0) && !sw_p_program_b) || !sw_check_kill_b)?"":" AND Z_CANCEL=' '")
						+ z_mt_n.db_n.lock2_s;
		}
// A failed read stops here with 1, before the row count is recorded.
if(0 != z_mt_n.sql_n.sql_usr(sql_s ,usr_s))	return 1;
z_mt_n.program_n.sql_record_cnt_ix[prog_i] = z_n.db_record_cnt;
// Mode '0' only reads: each data column goes into the item its name resolves to, or "" when no row
// matched. A bad name or a failed set returns 9.
if('0' == z_n.get_c(opt4_s ,0))
		{
if(z_n.equal_b(z_n.trim_s( data_sx[0] ),"") && 1==z_n.count(data_sx))
return 0 ;
			int index_i;
			for (index_i=0;index_i<z_n.count(data_sx);index_i++)
			{
				if(!w_set_name_b(z_n.trim_s( data_sx[index_i] )))
return 9;
				if(0 !=  w_data_set_b((0==z_n.db_record_cnt)?""
										:(string)z_n.get_n(z_mt_n.sql_n.sql_a,index_i)))	return 9;
			}
return 0 ;
		}
// With sw_n_program_b set, some cases write nothing. A missing or cancelled row ends modes equal_b
// matches against '1','3'. A live row ends mode '2'.
if(sw_n_program_b)
		{
if(0==z_n.db_record_cnt
|| !z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),""))
			{
				if(z_n.equal_b(z_n.get_c(opt4_s ,0),'1','3'))
return 0 ;
			}
else
			{
				if('2' == z_n.get_c(opt4_s ,0))
return 0 ;
			}
		}
// Unless sw_p_program_b is set, keys must match at most one row. Mode '2' without sw_e_program_b
// also rejects an existing live row.
if(!sw_p_program_b
		&& (1 < z_n.db_record_cnt ||
				(0<z_n.db_record_cnt && '2' == z_n.get_c(opt4_s ,0)
				&& !sw_e_program_b && z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),"")) ))
		{
z_n.err_s = "DATA COUNT (" + z_n.db_record_cnt + ") error" ;
return 1 ;
		}
// A missing or cancelled row is an error for these modes unless sw_e_program_b is set. Mode '1',
// and mode '3' with both p and e flags, then return 0 without writing.
if((0==z_n.db_record_cnt || !z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),""))
		&& z_n.equal_b(z_n.get_c(opt4_s ,0),'1','3'))
		{
if(!sw_e_program_b)
{
z_n.err_s = "DATA COUNT[0]";
return 1 ;
}
if(('1' == z_n.get_c(opt4_s ,0))
		|| ('3' == z_n.get_c(opt4_s ,0) && sw_p_program_b && sw_e_program_b))
		return 0 ;
		}
// Mode '1' marks the live row cancelled through z_update_s, or under PROGRAM2 deletes it outright.
if('1' == z_n.get_c(opt4_s ,0))
		{
if(sw_check_kill_b)
					sql_s = "UPDATE " + opt1_s + " SET "
							+ z_mt_n.z_update_s("CANCEL","","")
							+ sql_data_s(" WHERE ", " AND ",key_sx ,"=",key_a)
							+ " AND Z_CANCEL=' '";
else
					sql_s = "DELETE FROM " + opt1_s  
							+ sql_data_s(" WHERE ", " AND ",key_sx ,"=",key_a);
		}
else
if(0==z_n.db_record_cnt && ('2'==z_n.get_c(opt4_s ,0)
				|| ('3' == z_n.get_c(opt4_s ,0) && sw_e_program_b)))
			sql_s = "INSERT INTO " + opt1_s + sql_insert_s(sw_check_kill_b);
else
if(sw_data_b || (0<z_n.db_record_cnt
				&& !z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),"")))
		{
			// The update stamps the change through z_update_s. When data columns exist, the
			// trailing AND(col<>value OR ... OR Z_CANCEL<>' ') limits it to rows that would
			// actually change or that were cancelled.
			sql_s = "UPDATE " + opt1_s + " SET ";
if(sw_check_kill_b)
			{
				sql_s += z_mt_n.z_update_s("ADD_CHANGE_PROGRAM","","");
				s_add = ",";
			}
			sql_s += ((sw_data_b)?sql_data_s(s_add,",",data_sx,"=",data_a):"")
						+ sql_data_s(" WHERE ", " AND ",key_sx ,"=",key_a)
						+ ((('3' == z_n.get_c(opt4_s ,0) && sw_p_program_b) && sw_check_kill_b)?" AND Z_CANCEL=' '":"")
						+ ((sw_data_b)?
						(sql_data_s(" AND(", " OR ",data_sx ,"<>",data_a)
								+ ((sw_check_kill_b)?" OR Z_CANCEL<>' '":"")+ ")"):"");
		}
// The write's return code becomes program()'s result.
return z_mt_n.sql_n.sql_usr(sql_s,usr_s)	;
	}
	//----------------------------------------------------------
	private bool prog_edit1_b(bool b_bi)
	{
bool b1 = true;
		edit = 0;
		prog_edit_s_n.s = "";
		// Reads text up to "}" into prog_edit_org_s_n, then passes it, lowercased when b_bi is
		// true, through z_mt_n.edit_b. edit_s is set even when a step fails.
		if(b1 = z_n.prog_word_b(prog_edit_org_s_n,"}"))
			b1 = z_mt_n.edit_b(prog_edit_s_n ,(b_bi) ? z_n.lower_s(prog_edit_org_s_n.s)
													: prog_edit_org_s_n.s);
		edit_s = prog_edit_s_n.s;
return b1;
	}
	//----------------------------------------------------------
	private bool prog_edit2_b()
	{
bool b1 = true;
		edit = 0;
		prog_edit_s_n.s = "";
// Same as prog_edit1_b, but a "{" must come first, and its absence sets err_s.
if(!(b1 = z_n.prog_left_b( "{")))
z_n.err_s = "({) not found  or command (" + cmd_s_n.s + ") error";
		else
		if(b1 = z_n.prog_word_b(prog_edit_org_s_n,"}"))
			b1 = z_mt_n.edit_b(prog_edit_s_n ,prog_edit_org_s_n.s);
		edit_s = prog_edit_s_n.s;
return b1;
	}
	//----------------------------------------------------------
	private string[] split_data_sx(ArrayList data_ai,string s_si)
	{
		int i1;
		// Line breaks are removed before splitting on commas. "A,\r\nB" therefore yields "A" and
		// "B", and each name is trimmed only for lookup.
		string[] s_wk = z_n.split_sx(z_n.replace_s(s_si ,z_n.new_line_s(),"") ,',');
		z_n.clear_v(data_ai);
		for (i1=0;i1<z_n.count(s_wk);i1++)
		{
		// On the first unknown name, data_ai keeps the values already added and split_data_b
		// becomes false. Callers must check that flag, since the names are returned either way.
		if(!z_mt_n.program_n.find_name_b(z_n.trim_s( s_wk[i1] )))
{
z_n.err_s = "NAME (" + z_n.trim_s( s_wk[i1] ) + ") not found";
split_data_b = false;
return s_wk;
}
z_n.add_v( data_ai,
							z_mt_n.sql_data_s(z_mt_n.program_n.find_name_data_n ,""));
		}
split_data_b = true;
return s_wk;
	}
	//----------------------------------------------------------
	private string sql_data_s(string sep1_si,string sep2_si,string[] name_sxi, string pat_si,ArrayList data_ai)
	{
		int i1;
		string s_wk = "";
		// sep1 goes before the first pair and sep2 between pairs: (" WHERE "," AND
		// ",{K1,K2},"=",{v1,v2}) gives " WHERE K1=v1 AND K2=v2" after dot_string_s on each name.
		// An empty name list gives "".
		for (i1=0;i1<z_n.count(name_sxi);i1++)
			s_wk = s_wk + ((i1==0)? sep1_si : sep2_si) + z_n.dot_string_s(name_sxi[i1])
							+ pat_si + z_n.get_n(data_ai,i1);
return s_wk;
	}
	//----------------------------------------------------------
	private string sql_data_s(string sep1_si,string sep2_si,string[] name_sxi)
	{
		int i1;
		string s_wk = "";
		for (i1=0;i1<z_n.count(name_sxi);i1++)
			s_wk = s_wk + ((i1==0)? sep1_si : sep2_si) + z_n.dot_string_s(name_sxi[i1]);
return s_wk;
	}
	//----------------------------------------------------------
	public bool edit_left_b(string s_si)
	{
return edit_equal_left_b(s_si , edit_s );
	}
	//----------------------------------------------------------
	private bool edit_word_b(ii_zz_l s_ni, string s_si)
	{
		ii_zz_l left_n = new ii_zz_l();
		ii_zz_l c_n = new ii_zz_l();
left_n.i = edit;
// A "}" is appended to edit_s for the scan. The cursor and the delimiter found are copied back
// into edit and edit_c.
bool b_wks = z_n.word_b(s_ni,left_n,c_n,edit_s + "}" ,s_si ,1 );
		edit = left_n.i;
		edit_c = c_n.c;
		return b_wks;
	}
	//----------------------------------------------------------
	private bool set_data_b(ii_zz_l s_ni ,ii_zz_l c_ni, string s_si)
	{
bool b_wk = z_mt_n.program_n.set_data_b(s_ni ,c_ni ,s_si);
		return b_wk;
	}
	//----------------------------------------------------------
	private bool w_set_name_b(string s_si)
	{
//----name none--stop---
if(!z_n.equal_b(s_si ,""))
{
//---W---COUNTER---
		if(z_n.equal_b(s_si,"_COUNTER"))
		{
			sw_counter_b = true;
			w_data_n = (ii_data_l)z_n.get_n(z_n.common_a,0);
			w_kind_s = "WORK";
return true;
		}
//---NORMAL----
		if(z_mt_n.program_n.find_name_b(s_si))
		{
w_data_n = z_mt_n.program_n.find_name_data_n;
w_kind_s = z_mt_n.program_n.find_name_kind_s;
			return true;
		}
//---W----
		if('W' == z_n.to_upper_c(z_n.get_c(s_si ,0)))
		{
			// A new work item is appended and becomes the target.
			z_n.add_v(z_mt_n.program_n.work_a,
						new  ii_data_l(s_si, z_n));
			w_data_n = (ii_data_l)z_n.get_n(z_mt_n.program_n.work_a,z_n.count(z_mt_n.program_n.work_a)-1);
if(1<z_n.length(s_si))
{
	if('0'<=z_n.get_c(s_si ,1) && '9' >= z_n.get_c(s_si ,1))
	{
		// Digits after W give the length: for "W12X", i1 stops at 3, substring_s(s,1,2) is "12",
		// length2 becomes 12, and type1_s becomes "-".
		int i1 = 2;
		for (;z_n.length(s_si)>i1;i1++)
		{
			if('0'>z_n.get_c(s_si ,i1) || '9'<z_n.get_c(s_si ,i1))
		break;
		}
		w_data_n.length2 = z_n.to_int(z_n.substring_s(s_si,1 , i1-1));
		w_data_n.type1_s = "-";
	}
	else
	if(z_n.equal_b(z_n.get_c(s_si ,1) , 'E','F'))
		w_data_n.type1_s = "" + z_n.get_c(s_si ,1);
	else
	if( 'C'!=z_n.get_c(s_si ,1))
		w_data_n.type1_s = "!";
}
			w_kind_s = "WORK";
return true;
		}
//---hensuu---
if(1<z_n.length(s_si))
{
// A "#" name maps to a common data item through common_set_data_n. In a 'T' program it is refused
// when sw_cgi is 0.
if(z_n.starts_with_b(s_si ,"#"))
{
if('T'== z_mt_n.program_c)
if(0 == z_n.sw_cgi)
{
		z_n.err_s = "TIME JOB Data name (" + s_si + ")error(#...)";
		return false;
}
w_data_n = z_mt_n.common_set_data_n(z_n.substring_s(s_si ,1) ,"");
w_kind_s = "COMMON";
return true;
}
//---set_hensuu---
if(z_n.starts_with_b(s_si ,"%"))
{
z_mt_n.get_name_add_b(z_n.sw_a ,z_n.substring_s(s_si ,1));
w_data_n = z_mt_n.get_name_data_n;
w_kind_s = "SW";
return true;
}
//---hold---
if(z_n.starts_with_b(s_si ,"!"))
{
if('T'== z_mt_n.program_c)
{
		z_n.err_s = "TIME JOB Data name (" + s_si + ")error";
		return false;
}
if(z_n.starts_with_b(z_mt_n.program_n.now_kind_s ,"STOP"))
{
		z_n.err_s = "STOP_... Data name (" + s_si + ")error";
		return false;
}
			// "!" names all share common_a[1], renamed on each use. They are refused in 'T'
			// programs and when the current kind starts with "STOP".
			w_data_n = (ii_data_l)z_n.get_n(z_n.common_a,1);
			w_data_n.name_s = s_si;
			w_kind_s = "KEEP";
return true;
}
//---hensuu_set---
if(z_n.starts_with_b(s_si ,"@"))
{
		// "@" names are always refused here.
		z_n.err_s = "Data name SET (" + s_si + ")error";
		return false;
}
}
}
// Empty names, one-character names not starting with W, and every unmatched name reach this error.
z_n.err_s = "Data name (" + s_si + ") not found";
return false;
	}
	//----------------------------------------------------------
	public int section(int prog_i)
	{
// Forwards with "?" and the now_a entry at now_cnt as the current item.
return section("?" ,(ii_data_l)z_n.get_n(z_mt_n.program_n.now_a,z_mt_n.program_n.now_cnt),prog_i);
	}
}
//----------------------------------------------------------
