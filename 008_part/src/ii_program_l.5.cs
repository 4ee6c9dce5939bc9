/*
 * Runs the helper steps of a program object that executes a script, working on the shared state in
 * z_n and z_mt_n. Data lookups walk outward through the program objects held in
 * z_mt_n.program_list_n. SQL text is built from the data_a and set_a entries. The login path
 * checks the password against the security table and limits wrong tries to five, then checks job
 * or group access and resets the error count. Other methods show messages and the clock, work out
 * record and screen positions, store values per computer in the keep table, evaluate one-operator
 * integer expressions, run sections and compare version numbers.
 */
using System.Collections.Concurrent;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Web;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Linq;
using System.IO.Ports;
using System.Security.Principal; //WindowsIdentity
using System.Management; //add reference
using System.Net.Http;
using System.Security.Cryptography;
using System.Resources;
using FirebirdSql.Data.FirebirdClient;

/// <summary>プログラム</summary>
public partial class ii_program_l
{
	/// <summary>占有</summary>
	private bool set_data_err_b(string s_si)
	{
		// Stores the message in the shared error text and returns false, so a caller can report
		// and fail in one return statement.
		z_n.err_s = "Data name (" + s_si + ") " + "not found";
		return false;
	}
	/// <summary>占有</summary>
	private bool set_data_err2_b(string property_s)
	{
		// Same pattern as set_data_err_b, but for a missing property name.
		z_n.err_s = "Property name (" + property_s + ") " + "not found";
		return false;
	}
	/// <summary>占有</summary>
	private int sw_check_b(int i_ii, string s1_si, string s2_si)
	{
		// Returns 0 in three cases: the text ends within the next i_ii characters, one of them is
		// '=', or the character after them is not '+' or '-'. Otherwise it returns 1 or 2, first
		// by trying s1_si and then s2_si, each with a trailing '+' and then '-', through
		// prog_left_b.
		int a = 0;
		// Every one of the i_ii characters from the current program position must exist and must
		// not be '='.
		for(a=0; a<i_ii; a++)
		{
			if(z_n.length(z_n.prog_s_n.s) <= z_n.prog_n.i+a
			|| z_n.get_c(z_n.prog_s_n.s,z_n.prog_n.i+a) == '='
			)
			{
				return 0;
			}
		}
		// The sign must sit exactly i_ii characters past the current position.
		if(z_n.length(z_n.prog_s_n.s) > z_n.prog_n.i+i_ii
		&& z_n.equal_b(z_n.get_c(z_n.prog_s_n.s,z_n.prog_n.i+i_ii),'+','-')
		)
		{
			if(z_n.prog_left_b(s1_si+"+"))
			{
				return 2;
			}
			if(z_n.prog_left_b(s1_si+"-"))
			{
				return 1;
			}
			// An empty s2_si means there is no second spelling to try.
			if(!z_n.equal_b(s2_si,""))
			{
				if(z_n.prog_left_b(s2_si+"+"))
				{
					return 2;
				}
				if(z_n.prog_left_b(s2_si+"-"))
				{
					return 1;
				}
			}
			// When no prefix matched, the position is moved past the sign itself. For example,
			// with i_ii 3 and a '-' at i+3, i becomes i+4 and the result is 2; a '+' gives 1.
			if(z_n.get_c(z_n.prog_s_n.s,z_n.prog_n.i+i_ii) == '-')
			{
				z_n.prog_n.i = z_n.prog_n.i+i_ii+1;
				return 2;
			}
			z_n.prog_n.i = z_n.prog_n.i+i_ii+1;
			return 1;
		}
		return 0;
	}
	/// <summary>占有</summary>
	private bool set_old_data_data_b(string name_si)
	{
		int a = 0;
		// Clears the lookup results first, so a caller sees empty values whenever no match is
		// found.
		set_data_data_n = null;
		set_data_data_s = "";
		set_data_type_c = ' ';
		if(z_n.length(name_si) > 0)
		{
			// With only one entry there is no outer program, so the method returns true while the
			// cleared results stay empty.
			if(z_n.count(z_mt_n.program_list_n.a) == 1)
			{
				return true;
			}
			// Starts at the entry just below the last one and walks outward to index 0.
			for(a = z_n.count(z_mt_n.program_list_n.a) - 2; 0 <= a; a--)
			{
				string s = name_si;
				// A name starting with "&." gets that entry's table alias inserted. With alias T,
				// "&.X" becomes "&T.X", because substring_s from index 1 keeps ".X".
				if(z_n.starts_with_b(name_si, "&."))
				{
					s = "&" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, a)).table_alias_s + z_n.substring_s(name_si, 1);
				}
				// Looks in data_a, then set_a, then work_a, then table_a; the first match at the
				// nearest level wins.
				if(set_data_data_b(s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, a)).data_a))
				{
					return true;
				}
				if(set_data_data_b(s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, a)).set_a))
				{
					return true;
				}
				if(set_data_data_b(s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, a)).work_a))
				{
					return true;
				}
					if(set_data_data_b(s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, a)).table_a))
					{
						return true;
					}
			}
		}
		return false;
	}
	/// <summary>占有</summary>
	public bool now_kind_b()
	{
		// True when the current section kind is DATA, SET, PASSWORD or START.
		return z_n.equal_b(now_kind_s,"DATA","SET","PASSWORD","START");
	}
	/// <summary>占有</summary>
	public void display_msg_v(string s_si)
	{
		// Sets the text before the -1 redraw, which picks the colour from whether this text is
		// empty.
		msg_data_n.data_s = s_si;
		display_msg_v(-1);
	}
	/// <summary>占有</summary>
	public void display_msg_v(int sw_ii)
	{
		// Nothing is drawn during the PASSWORD section.
		if(z_n.equal_b(now_kind_s,"PASSWORD"))
		{
			return;
		}
		ii_zz_l zz_n = new ii_zz_l();
		// 0 clears the message. -1 keeps the current text, with brush 'L' if it has text and 'N'
		// if it is empty. Other values show the edited message_s, or the error text in 'R' when
		// sw_err is on.
		if(sw_ii == 0)
		{
			msg_data_n.org_Brush_n = z_n.Brush_n('N');
			msg_data_n.data_s = "";
		}
		else if(sw_ii == -1)
		{
				msg_data_n.org_Brush_n = z_n.Brush_n((!z_n.equal_b(msg_data_n.data_s,"")) ? 'L' : 'N');
		}
		else if (z_n.SW_OFF == z_mt_n.sw_err) {
			// edit_b writes the edited form of message_s into zz_n.s.
			z_mt_n.edit_b(zz_n, now_n.message_s);
			msg_data_n.data_s = zz_n.s;
			msg_data_n.org_Brush_n = z_n.Brush_n((!z_n.equal_b(msg_data_n.data_s,"")) ? 'L' : 'N');
		}
		else
		{
			msg_data_n.org_Brush_n = z_n.Brush_n('R');
			msg_data_n.data_s = z_n.err_s;
				// A database error, if present, is traced before the general error text.
				if(!z_n.equal_b(z_n.db_error_s,""))
				{
					z_mt_n.trace_v(1,"DB_ERROR:"+z_n.db_error_s);
				}
				z_mt_n.trace_v(1,z_n.err_s);
			}
		display_v(0, msg_data_n, 2, 4);
	}
	/// <summary>占有</summary>
	private string get_sql_select_s(string s_si, int lock_ii)
	{
		ii_zz_l zz_n = new ii_zz_l();
		// The edited table name is kept in table_edit_s as well as used here.
		z_mt_n.edit_b(zz_n,table_s);
		table_edit_s = zz_n.s;
		// Only key entries (mark 'K') form the WHERE clause, joined by " AND ". The lock text is
		// added only when lock_ii is 1. For example, with columns "*", table T and keys A and B,
		// the text is "SELECT * FROM T WHERE A=... AND B=...".
		return "SELECT "
		+s_si
		+" FROM "
		+table_edit_s
		+((lock_ii != 1) ? "" : z_mt_n.db_n.lock1_s)
		+" WHERE"
		+sql_data_all_s(" AND ",'K',1,"")
		+((lock_ii != 1) ? "" : z_mt_n.db_n.lock2_s)
		;
	}
	/// <summary>占有</summary>
	private string sql_data_s(ii_zz_l sep_s_ni,ii_data_l data_ni,string sep_si,int name_ii,string chg_si)
	{
		// sep_s_ni carries the separator between calls. Each included item is prefixed with the
		// current separator, which is then replaced by sep_si, so the first item gets " " and
		// later items get sep_si.
		string s = sep_s_ni.s;
		// In an INPUT program with CHANGE, unchanged items are dropped. They return before the
		// separator is touched, so the next included item still gets the right prefix.
		if(z_n.equal_b(chg_si,"CHANGE")
		&& z_n.equal_b(program_s,"INPUT")
		)
		{
			if (z_n.equal_b(data_ni.data_s, data_ni.data_save_s)) {
				return "";
			}
			if(data_ni.compare_save_b(data_ni.data_s, z_n)) {
				return "";
			}
		}
		sep_s_ni.s = sep_si;
		// An entry of type1 "E" with empty data is compared with " IS " instead of "=".
		string equal_s = ((!z_n.equal_b(data_ni.type1_s,"E")
		                  || !z_n.equal_b(data_ni.data_s,"")
		) ? "=" : " IS ");
		return s
		+
			((name_ii != 1) ? "" : z_n.dot_string_s(data_ni.name_s)+equal_s)
		+z_mt_n.sql_data_s(data_ni,"")
		;
	}
	/// <summary>占有</summary>
	public string sql_data_all_s(string sep_si,char mark_ci,int name_ii,string chg_si)
	{
		int i;
		string s = "";
		ii_zz_l sep_s_n = new ii_zz_l();
		// The first condition follows a single space, because the caller's text ends with "WHERE".
		sep_s_n.s = " ";
		// For keys, set_a entries marked 'K' come before the data_a entries.
		if(mark_ci == 'K')
		{
			// Both loops start at index 1, so the entry at index 0 of each array is never
			// included.
			for(i=1; z_n.count(set_a) > i; i++)
			{
				if(((ii_data_l)z_n.get_n(set_a,i)).mark1_c == 'K')
				{
					s = s+sql_data_s(sep_s_n,(ii_data_l)z_n.get_n(set_a,i),sep_si,name_ii,chg_si);
				}
			}
		}
		for(i=1; z_n.count(data_a) > i; i++)
		{
			if(mark_ci == ((ii_data_l)z_n.get_n(data_a,i)).mark1_c)
			{
				s = s+sql_data_s(sep_s_n,(ii_data_l)z_n.get_n(data_a,i),sep_si,name_ii,chg_si);
			}
		}
		return s;
	}
	/// <summary>占有</summary>
	private bool password_b(int sw_ii)
	{
		int count_i = 0;
		string pwd_s;
		string ZZZZ_s;
		pwd_s = "";
		// Assignment text for the use time and computer, added to every UPDATE below.
		ZZZZ_s =
		  "ZZZZZZ_USE_DATE17="+z_mt_n.db_n.now17_s
		+",ZZZZZZ_USE_COMPUTER="+z_mt_n.sql_char_s(z_n.computer_s)
		;
		// When sw_ii is 1, the password check is skipped and only job or group access is checked.
		if(sw_ii != 1) /// ===== PASSWORD =====
		{
			// The query returns these columns: 0 password, 1 security mark, 2 name, 3 permission,
			// 4 status and 5 error count. The status is the begin date if it is in the future, the
			// end date if it has passed, 'LIMIT' if the password limit date has passed, and a
			// blank otherwise. When db_c is 'D', two columns are cast to VARCHAR.
			if(z_mt_n.sql_n.sql_dbo_zzzz(
			"SELECT "
			+((z_n.db_c != 'D') ? "" : "CAST(")
			+"ZZZZZZ_PASSWORD"
			+((z_n.db_c != 'D') ? "" : " AS VARCHAR(16))")
			+",ZZZZZZ_SECURITY_MARK"
			+",ZZZZZZ_PERSON_NAME"
			+","+((z_n.db_c != 'D') ? "" : "CAST(")
			+"ZZZZZZ_PERMISSION"
			+((z_n.db_c != 'D') ? "" : " AS VARCHAR(4))")
			+",CASE WHEN ZZZZZZ_BEGIN_DATE>"+z_mt_n.db_n.now8_s+" THEN ZZZZZZ_BEGIN_DATE "
			+" WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<"
			+z_mt_n.db_n.now8_s+" THEN ZZZZZZ_END_DATE "
			+" WHEN ZZZZZZ_PASSWORD_LIMIT_DATE!=' ' AND ZZZZZZ_PASSWORD_LIMIT_DATE<"+z_mt_n.db_n.now8_s
			+" THEN 'LIMIT' "
			+"ELSE ' ' END"
			+",ZZZZZZ_ERROR_COUNT"
			+" FROM "
			+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
			+"_I_SECURITY_TABLE "
			+"WHERE ZZZZZZ_PERSON="
			+z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s)
			+" AND ZZZZZZ_SECURITY_MARK"
			+" IN('PERSON','ADMIN','GUEST')"
			+" AND Z_CANCEL=' '"
			) != 0)
			{
				return false;
			}
			// Exactly one matching active person row is required.
			if(z_n.db_record_cnt != 1)
			{
				return false;
			}
			display_v(z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),"LIMIT")
				? "Change Password" : (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),"")
				? ""
				: "Person " + z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),1)
				)
				,2,10+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,17,
				!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),"") ? 'R' : 'N'
			);
			// The stored error count is parsed into count_i.
			count_i = z_n.to_int((string)z_n.get_n(z_mt_n.sql_n.sql_a,5),'+',5,0);
			// Reaching five errors or an expired password starts job ZZZZ010121 through process_i,
			// with this person as the argument.
			if (count_i == 5 || z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 4), "LIMIT"))
			{
				z_mt_n.process_i("ZZZZ010121","ZZZZZZ_ARG_PERSON="+z_n.arg_set_s(((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s),"REAL");
			}
			display_v((count_i <= 0) ? "" : (string)z_n.get_n(z_mt_n.sql_n.sql_a,5)+"/5",2,6+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,3,(count_i >= 5) ? 'R' : 'N');
			// After five wrong tries no further password is checked.
			if(count_i > 4)
			{
				return false;
			}
			// A dated or LIMIT status blocks the login even before the password is compared.
			if(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),""))
			{
				return false;
			}
			pwd_s = ii_password_l.pwd_s(((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s,z_n.setup_s,((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).data_s,z_n);
			string pass_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a,0);
			// The stored password is padded with spaces to 16 characters before the comparison.
			// For example, a 3-character value gains 13 spaces.
			for(; z_n.length(pass_s)<16; pass_s+=" ");
			if(!z_n.equal_b(pwd_s,pass_s))
			{
				// The count in the database is raised only while it is below five. The screen then
				// shows the new count, for example "5/5" in red after the fifth miss.
				if(count_i < 5)
				{
					z_mt_n.sql_n.sql_dbo_zzzz(
					"UPDATE "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
					+"_I_SECURITY_TABLE"
					+" SET "+ZZZZ_s+",ZZZZZZ_ERROR_COUNT=ZZZZZZ_ERROR_COUNT+1"
					+" WHERE ZZZZZZ_PERSON="+z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s)
					);
				}
				count_i = count_i+1;
				display_v(""+count_i+"/5",2,6+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,3,(count_i >= 5) ? 'R' : 'N');
				return false;
			}
			count_i = 0;
			// On success the mark, name and permission are copied into the shared state that
			// security_check_b reads.
			z_n.person_security_s =   (string)z_n.get_n(z_mt_n.sql_n.sql_a, 1);
			z_n.person_name_s =       (string)z_n.get_n(z_mt_n.sql_n.sql_a, 2);
			z_n.person_permission_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 3);
			if(!z_n.equal_b(z_n.person_s,((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s))
			{
				z_n.person_s = ((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s;
			}
			display_v(z_n.person_name_s,1,1,16,'N');
			// Keeps the first 8 characters of the formatted current date and time.
			z_mt_n.pass_date_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(),0),0,8);
		}
		// If the permission rules do not grant access, a job row for this person is required;
		// failing that, a group row.
		if(!security_check_b())
		{
			if(z_mt_n.sql_n.sql_dbo_zzzz(
			"SELECT CASE WHEN ZZZZZZ_BEGIN_DATE>"+z_mt_n.db_n.now8_s+" THEN ZZZZZZ_BEGIN_DATE "
			+" WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<"
			+z_mt_n.db_n.now8_s+" THEN ZZZZZZ_END_DATE "
			+"ELSE ' ' END"
			+" FROM "
			+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
			+"_I_SECURITY_J_TABLE "
			+"WHERE ZZZZZZ_PERSON="
			+z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s)
			+" AND ZZZZZZ_JOB="+z_mt_n.sql_char_s(z_n.job_s)
			+" AND Z_CANCEL=' '"
			) != 0)
			{
				return false;
			}
			// A result of zero rows falls back to the groups that hold this job.
			if(1 > z_n.db_record_cnt)
			{
				if(z_mt_n.sql_n.sql_dbo_zzzz(
				"SELECT CASE WHEN ZZZZZZ_BEGIN_DATE>"+z_mt_n.db_n.now8_s+" THEN ZZZZZZ_BEGIN_DATE "
				+" WHEN ZZZZZZ_END_DATE!=' ' AND ZZZZZZ_END_DATE<"
				+z_mt_n.db_n.now8_s+" THEN ZZZZZZ_END_DATE "
				+"ELSE ' ' END"
				+",G2.ZZZZZZ_GROUP"
				+" FROM "
				+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
				+"_I_SECURITY_G_TABLE G2"
				+","
				+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
				+"_I_SECURITY_G_J_TABLE G3"
				+" WHERE ZZZZZZ_PERSON="
				+z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s)
				+" AND ZZZZZZ_JOB="+z_mt_n.sql_char_s(z_n.job_s)
				+" AND G2.ZZZZZZ_GROUP=G3.ZZZZZZ_GROUP"
				+" AND G2.Z_CANCEL=' '"
				+" AND G3.Z_CANCEL=' '"
				+" ORDER BY 1"
				) != 0)
				{
					return false;
				}
				// Without a job row or a group row, access is refused.
				if(1 > z_n.db_record_cnt)
				{
					return false;
				}
				// Only the first row of the ordered result is checked. A date in its status column
				// refuses access and shows "Group" with that date in red.
				if(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),""))
				{
					display_v("Group "+z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),1)
					,2,10+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,17
					,'R');
					return false;
				}
				// The use time and computer are recorded on the matching group row.
				z_mt_n.sql_n.sql_dbo_zzzz(
				"UPDATE "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
				+"_I_SECURITY_G_TABLE SET "+ZZZZ_s
				+" WHERE ZZZZZZ_PERSON="+z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s)
				+" AND ZZZZZZ_GROUP="+z_mt_n.sql_char_s((string)z_n.get_n(z_mt_n.sql_n.sql_a,1))
				);
			}
			else
			{
				if(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),""))
				{
					display_v("Job "+z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),1)
					,2,10+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,17
					,'R');
					return false;
				}
				z_mt_n.sql_n.sql_dbo_zzzz(
				"UPDATE "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
				+"_I_SECURITY_J_TABLE SET "+ZZZZ_s
				+"  WHERE ZZZZZZ_PERSON="+z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s)
				+" AND ZZZZZZ_JOB="+z_mt_n.sql_char_s(z_n.job_s)
				);
			}
		}
		// Any success path resets the error count to 0 and records the use.
		z_mt_n.sql_n.sql_dbo_zzzz(
		"UPDATE "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
		+"_I_SECURITY_TABLE SET "
		+ZZZZ_s
		+",ZZZZZZ_ERROR_COUNT=0"
		+" WHERE ZZZZZZ_PERSON="+z_mt_n.sql_char_s(((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s)
		);
		// Removes paint entry 2 from the paint list and marks security as passed.
		paint_list_n.remove_v(2,z_n);
		sw_security_b = true;
		return true;
	}
	/// <summary>占有</summary>
	private bool security_check_b()
	{
		// ADMIN, or PERSON on a menu marked 'P', passes when the menu permission is "ZZZZ" or
		// equals the person's permission.
		if(z_n.equal_b(z_n.person_security_s,"ADMIN")
		||  (z_n.equal_b(z_n.menu_security_s,"P") 
		&& z_n.equal_b(z_n.person_security_s,"PERSON"))
		)
		{
			if(z_n.equal_b(z_n.menu_permission_s,"ZZZZ",z_n.person_permission_s))
			{
				return true;
			}
		}
		// When test_s is "TEST", a non-GUEST passes when either permission is "ZZZZ" or the two
		// permissions match, unless the menu is marked 'A' and the person is not ADMIN.
		if(z_n.equal_b(z_n.test_s,"TEST")
		&& !z_n.equal_b(z_n.person_security_s,"GUEST"))
		{
			if((z_n.equal_b(z_n.person_permission_s,"ZZZZ",z_n.menu_permission_s)
			|| z_n.equal_b(z_n.menu_permission_s,"ZZZZ",z_n.person_permission_s)
			)
			&& !(z_n.equal_b(z_n.menu_security_s,"A")
			&& !z_n.equal_b(z_n.person_security_s,"ADMIN")
			))
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>占有</summary>
	public void display_time_v()
	{
		// The clock comes from the database time, cut to 16 characters and stored in time_s before
		// it is drawn.
		z_mt_n.time_s = z_n.substring_s(z_n.date_time_edit_s((z_mt_n.sql_n.sql_time_s()),1),0,16);
		display_v(z_mt_n.time_s,1,62,16,'N');
	}
	/// <summary>占有</summary>
	public void set_record_cnt_first_v()
	{
		set_record_cnt_v((int)0);
	}
	/// <summary>占有</summary>
	public void set_record_cnt_v()
	{
		set_record_cnt_v((int)1);
	}
	/// <summary>占有</summary>
	private void set_record_cnt_v(int sw_ii)
	{
		// Records on earlier pages plus the line on this page. For example, form_max 20, page_now
		// 3 and line_now 5 give 45.
		record_cnt = form_max*(page_now-1)+line_now;
		if(sw_ii == 0)
		{
			// The first call resets both counters to 1 and keeps the base count.
			line_cnt = 1;
			column_cnt = 1;
		}
		else
		{
			// Later calls add the line and column offsets. For example, line_cnt 2, column_cnt 3
			// and line_occurs 4 turn 45 into 45+1+8=54.
			record_cnt = record_cnt+(line_cnt-1)+(column_cnt-1)*line_occurs;
		}
	}
	/// <summary>占有</summary>
	public int  section_color()
	{
		// The COLOR section runs only from DATA, SQL or START sections; otherwise the result is 0.
		if(!z_n.equal_b(now_kind_s,"DATA","SQL","START"))
		{
			return 0;
		}
		string save_now_kind_s = now_kind_s;
		string save_real_test_s = z_n.real_test_s;
		string save_sw_trace_s = z_n.sw_trace_s;
		now_kind_s = "COLOR";
		// Tracing is switched off for the COLOR run. The kind, real_test_s and trace switch are
		// restored afterwards, whatever the section changed.
		z_n.sw_trace_s = "0";
		int result_i = section_n.section("COLOR",((ii_data_l)z_n.get_n(etc_a,COLOR)),0);
		now_kind_s = save_now_kind_s;
		z_n.real_test_s = save_real_test_s;
		z_n.sw_trace_s = save_sw_trace_s;
		return result_i;
	}
	/// <summary>占有</summary>
	public bool scroll_set_b(ii_zz_l x_ni,ii_zz_l y_ni)
	{
		// A point above scroll_y_line_top is left unchanged. Lower points are shifted by the
		// vertical offset and rejected if they then land above the top. For example, with top 5
		// and offset 10, y 12 becomes 2 and fails.
		if(sw_y_scroll == 1)
		{
			if(y_ni.i < scroll_y_line_top)
			{
				return true;
			}
			y_ni.i = y_ni.i-scroll_y_offset;
			if(y_ni.i < scroll_y_line_top)
			{
				return false;
			}
		}
		// The horizontal shift applies only when horizontal scrolling is on and the point lies
		// below click_set_bottom.
		if(sw_x_scroll == 0
		|| y_ni.i <= click_set_bottom
		)
		{
			return true;
		}
		x_ni.i = x_ni.i-scroll_x_offset;
		if(x_ni.i > form_x_max)
		{
			return false;
		}
		return true;
	}
	/// <summary>占有</summary>
	public int get_keep(string name_si)
	{
		// Returns the status code of the query; the stored value and its cancel mark are left in
		// sql_a.
		return z_mt_n.sql_n.sql_dbo_zzzz_real_test(
		 "SELECT ZZZZZZ_KEEP,Z_CANCEL"
		+" FROM "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
		+"_KEEP_TABLE"
		+" WHERE ZZZZZZ_COMPUTER="+z_mt_n.sql_char_s(z_n.computer_s)
		+" AND ZZZZZZ_NAME="+z_mt_n.sql_nchar_s(name_si)
		);
	}
	/// <summary>占有</summary>
	public bool set_keep_b(string name_si,string data_si)
	{
		// form_length limits the name to 30 and the value to 80. The error text then names the
		// offending entry.
		if(z_n.form_length(name_si) > 30)
		{
			z_n.err_s = "from length(NAME)>30 (!" + name_si + ")";
			return false;
		}
		if(z_n.form_length(data_si) > 80)
		{
			z_n.err_s = "from length(VALUE)>80 (!" + name_si + ")";
			return false;
		}
		get_keep(name_si);
		// Two columns in sql_a mean a row already exists, so it is updated; any other count
		// inserts a new row.
		if(z_n.count(z_mt_n.sql_n.sql_a) != 2)
		{
			if(z_mt_n.sql_n.sql_dbo_zzzz_real_test(
			"INSERT INTO "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
			+"_KEEP_TABLE("+z_mt_n.z_insert_name_s()+",ZZZZZZ_COMPUTER,ZZZZZZ_NAME,ZZZZZZ_KEEP"
			+")VALUES("+z_mt_n.z_insert_value_s()+","
			+z_mt_n.sql_char_s(z_n.computer_s)
			+","+z_mt_n.sql_nchar_s(name_si)+","+z_mt_n.sql_nchar_s(data_si)+")"
			) != 0)
			{
				return false;
			}
		}
		else
		{
			if(z_mt_n.sql_n.sql_dbo_zzzz_real_test(
			"UPDATE "
			+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
			+"_KEEP_TABLE SET "
			+z_mt_n.z_update_s((!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,1),"")) ? "ADD" : "CHANGE","","")
			+",ZZZZZZ_KEEP="+z_mt_n.sql_nchar_s(data_si)
			+" WHERE ZZZZZZ_COMPUTER="+z_mt_n.sql_char_s(z_n.computer_s)
			+" AND ZZZZZZ_NAME="+z_mt_n.sql_nchar_s(name_si)
			) != 0)
			{
				return false;
			}
		}
		return true;
	}
	/// <summary>占有</summary>
	public bool compute_b(ii_zz_l i_ni,string s_si)
	{
		char[] sp_n = {'+','-','*','/','%'};
		int i = 0;
		int i1 = 0;
		int i2 = 0;
		string[] s_sx = {"",""};
		ii_zz_l s_n = new ii_zz_l();
		ii_zz_l x_n = new ii_zz_l();
		// Finds the first of + - * / %. A second operator anywhere after it is rejected, so
		// "A+B-C" fails.
		if((i = z_n.index_any(s_si,sp_n)) != -1)
		{
			if (z_n.index_any(z_n.substring_s(s_si, i + 1), sp_n) != -1) {
				z_n.err_s = "Only One(+-*/%)";
				return false;
			}
			// The text is split at that operator, and each side is resolved as a data name through
			// set_data_b, then trimmed and parsed as an integer.
			s_sx = z_n.split_sx(s_si, z_n.get_c(s_si, i));
			if(!set_data_b(s_n,x_n,s_sx[0]))
			{
				z_n.err_s = "Data name (" + s_sx[0] + ") " + "not found";
				return false;
			}
			i1 = z_n.to_int(z_n.trim_s(s_n.s),'-',0,0);
			if(!z_n.return_b)
			{
				z_n.err_s = "("+z_n.trim_s(s_n.s)+") not right(not numeric)";
				return false;
			}
			if(!set_data_b(s_n,x_n,s_sx[1]))
			{
				z_n.err_s = "Data name (" + s_sx[1] + ") " + "not found";
				return false;
			}
			i2 = z_n.to_int(z_n.trim_s(s_n.s),'-',0,0);
			if(!z_n.return_b)
			{
				z_n.err_s = "("+z_n.trim_s(s_n.s)+") not right(not numeric)";
				return false;
			}
			// Rejects a zero right-hand value for / and %.
			if(i2 == 0 && z_n.equal_b(z_n.get_c(s_si,i),'/','%'))
			{
				z_n.err_s = "("+s_si+") not right(divide by zero)";
				return false;
			}
			if(z_n.get_c(s_si,i) == '+')
			{
				i1 = i1+i2;
			}
			else if(z_n.get_c(s_si,i) == '-')
			{
				i1 = i1-i2;
			}
			else if(z_n.get_c(s_si, i) == '*')
			{
				i1 = i1 * i2;
			}
			else if(z_n.get_c(s_si, i) == '/')
			{
				// Integer division truncates, so "7/2" gives 3 and "7%2" gives 1.
				i1 = i1 / i2;
			}
			else
			{
				i1 = i1 % i2;
			}
		}
		else
		{
			if(!set_data_b(s_n,x_n,s_si))
			{
				z_n.err_s = "Data name (" + s_si + ") " + "not found";
				return false;
			}
			i1 = z_n.to_int(z_n.trim_s(s_n.s),'-',0,0);
			if(!z_n.return_b)
			{
				z_n.err_s = "("+z_n.trim_s(s_n.s)+") not right(not numeric)";
				return false;
			}
		}
		// A negative result is an error. For example, "3-5" gives -2 and fails, leaving i_ni
		// unchanged.
		if(0 > i1)
		{
			z_n.err_s = "("+s_si+"="+i1+") "+"not right(minus)";
			return false;
		}
		i_ni.i = i1;
		return true;
	}
	/// <summary>占有</summary>
	public int section(string kind_si,int cnt_ii)
	{
		// The current kind, array and count are saved in fields and restored after the run.
		save_now_kind_s = now_kind_s;
		save_now_a = now_a;
		save_now_cnt = now_cnt;
		now_kind_s = kind_si;
		now_a = etc_a;
		now_cnt = cnt_ii;
		// Writes a trace line only when the kind differs from the kind last traced.
		if(!z_n.equal_b(section_nld_kind_s,now_kind_s))
		{
			z_mt_n.trace_v(0,"*=*=*("+now_kind_s+")*=*=*");
			section_nld_kind_s = now_kind_s;
		}
		// set_s is "S" only while a SET section runs.
		z_n.set_s = (!z_n.equal_b(now_kind_s,"SET")) ? "" : "S";
		// Passes the position remembered by the previous call, then clears it. If sw_program is -2
		// after the run, the current program position and kind are kept for the next call.
		int result_i = section_n.section(modori_prog);
		modori_prog = 0;
		if(z_n.sw_program == -2)
		{
			modori_prog = z_n.prog_n.i;
			modori_now_kind_s = kind_si;
		}
		now_kind_s = save_now_kind_s;
		now_a = save_now_a;
		now_cnt = save_now_cnt;
		return result_i;
	}
	/// <summary>占有</summary>
	public void set_line_column_v()
	{
		line = line_start+line_offset*(line_cnt-1);
		column = column_offset*(column_cnt-1);
	}
	/// <summary>占有</summary>
	public bool  read_etc_b()
	{
		// find_name_i is reset before the lookups below use it.
		find_name_i = 0;
		int i = 0;
		int i2 = 0;
		// Both setup steps must succeed before the version entries in fix_a can be read.
		if(!z_mt_n.init_sw_b())
		{
			return false;
		}
		if (!z_mt_n.init_fix_b()) {
			return false;
		}
		if(!find_name_b("ZZZZZZ_VERSION1",z_n.fix_a))
		{
			z_n.err_s = "(@ZZZZZZ_VERSION1) not found";
			return false;
		}
		i = z_n.to_int(find_name_data_n.data_s,'+',0,0);
		if(!z_n.return_b)
		{
			z_n.err_s = "@ZZZZZZ_VERSION1 NOT NUMERIC";
			return false;
		}
		// The stored VERSION1 must equal the program's constant exactly.
		if(i != ii_version_l.VERSION1)
		{
			z_n.err_s = "@ZZZZZZ_VERSION1(" + i + ") != " + ii_version_l.VERSION1 + " UNMATCH";
			return false;
		}
		// For jobs other than the four listed, the stored VERSION2 must not exceed the program's
		// VERSION2. For example, 3 against 4 passes, while 5 against 4 fails.
		if(!z_n.equal_b(z_n.job_s,"ZZZZ010511","ZZZZ010531","ZZZZ010121","ZZZZ010137"))
		{
			if(!find_name_b("ZZZZZZ_VERSION2",z_n.fix_a))
			{
				z_n.err_s = "(@ZZZZZZ_VERSION2) not found";
				return false;
			}
			i2 = z_n.to_int(find_name_data_n.data_s,'+',0,0);
			if(!z_n.return_b)
			{
				z_n.err_s = "@ZZZZZZ_VERSION2 NOT NUMERIC";
				return false;
			}
			if(i2 > ii_version_l.VERSION2)
			{
				z_n.err_s = "@ZZZZZZ_VERSION2(" + i2 + ") > " + ii_version_l.VERSION2 + "OLD VERSION(ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531 OK)";
				return false;
			}
		}
		return true;
	}
}
