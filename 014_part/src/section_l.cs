/*
 * Holds one command section's state and turns it into SQL and stored values. Column names in
 * key_sx and data_sx, with their SQL value text in key_a and data_a, are joined by the sql_data_s
 * overloads and sql_insert_s into the statements that program() runs through z_mt_n.sql_n.sql_usr.
 * opt1_s gives the mode char, opt3_s the table, a non-empty opt4_s turns on the key filter and
 * opt5_s adds an extra condition. prog_edit1_b and prog_edit2_b fill edit_s and reset the shared
 * cursor edit, which the edit_*_b matchers then advance, so they must run first. w_set_name_b
 * resolves a target name into w_data_n and w_kind_s before a value is stored.
 */
using System;using System.IO;using System.Runtime.InteropServices;using System.Diagnostics;using System.Collections;public partial class ii_section_l{
private char[] type_cx ;private string in_kind_s;private ii_data_l in_data_n;
private readonly int CONTINUE_IF=-1;private readonly int CONTINUE_NORMAL=0;private readonly int SKIP_NORMAL=1;private readonly int SKIP_IF=2;private readonly int IF_ERROR=3;	
private ii_zz_l cmd_s_n=new ii_zz_l();private ii_zz_l w_s_n=new ii_zz_l();private bool sw_counter_b=true;private bool sw_data_b=false;
private int counter=1;private int counter_len_0=1;private int counter_len_m=1;private int counter_len_p=1;private int counter_len_old_0=1;
private int counter_len_old_m=1;private int counter_len_old_p=1;private char edit_c='\0';private int edit=0;private string w_name_top_s="";
private int prog_cmd=0;private int sw_continue=0;private int sw_if_error=0;private int sw_jump_null=0;private int cnt_back_null=0;
private readonly string[] RESERV_SX={"_PART","_JOB_PART","_JOB_PERMISSION","_SQL_PERMISSION","_WMI","_CLICK","_CODE","_CODE39","_DATE",
 "_DATE_GOOD","_DIGIT11","_EDIT","_DATETIME","_DATETIME_GOOD","_EDIT_ERROR","_ENVIRONMENT","_SPACE","_SPACE_ERASE","_ESC","_RETURN_SQL",
 "_FULL_SIZE","_JAN","_NEXT","_RANDOM","_REAL_TEST","_RESTORE_DB","_TRACE","_JOB","_JOB_CGI",
 "_HEAD","_TITLE","_PASSWORD","_SQL_LIMIT","_PAGE_SW","_LOGIN_PASSWORD","_LOGIN_ID",
 "_UPPER","_LOWER","_X","_SET","_TRIM","_HAVING","_ARG","_FIND_CHAR","_FIND_CHAR_NOT","_FIND_CHAR_LAST","_FIND_CHAR_LAST_NOT","_FIND_COUNT",
 "_FIND_STRING","_FIND_STRING_NOT","_FIND_STRING_LAST","_FIND_STRING_LAST_NOT","_AND_SPACE","_VARIABLE"};
private readonly string[] RESERV2_SX={"_SETUP","_DB_SOFT","_INSTANCE","_SYSTEM","_SYSTEM_NAME","_SERVER_NAME","_PASSWORD_LINK","_PASSWORD_REAL","_PASSWORD_TEST","_PASSWORD64_CHECK","_REGISTRY","_REGISTRY_WRITE",
 "_LANG_SYSTEM","_PERSON"};
private readonly char[] FILE_CX={':','/','\\'};private string opt1_s="",opt2_s="",opt3_s="",opt4_s="",opt5_s="",opt6_s="",opt7_s="";
/// <summary>
/// Both start as one empty entry, and program() reads a single blank data_sx entry as meaning no
/// data columns.
/// </summary>
private string[] key_sx=new string[1]; private string[] data_sx=new string[1];
/// <summary>
/// Holds the SQL value text for key_sx by index; sql_data_s pairs names and values by position, so
/// the counts have to line up.
/// </summary>
private System.Collections.ArrayList key_a=new System.Collections.ArrayList();
private System.Collections.ArrayList data_a=new System.Collections.ArrayList();
private System.Collections.ArrayList o_cursor_table_a=new System.Collections.ArrayList();
private string o_select_s="";private string o_order1_s="";private string o_order2_s="";private string o_declare_s="";
private string o_into_s="";private string o_sql_key1_s="";private string o_sql_key2_s="";
private ii_z_l z_n;private ii_z_mt_l z_mt_n;private ii_data_l w_data_n;private ii_read_l read_n;
private bool sw_e_program_b;private bool sw_p_program_b;private bool sw_n_program_b;
private ii_zz_l prog_edit_s_n=new ii_zz_l();private ii_zz_l prog_edit_org_s_n=new ii_zz_l();
private string edit_s;private string w_kind_s;
private bool split_data_b=false; private string cmd2_s; private string usr_s;
private int SKIP_LOOP=1;private int LOOP=2;private int COUNTER_SET=3;private int COUNTER_NOT_SET=4;private int IF_NOT_CHECK=5;
private int SERVER_PROG=6;private int SQL_NEXT=8;private int SQL_CHECK_RC=9;private int CHECK_RC=10;private int ERROR_OPT1_NULL=11;
private int ERROR_OPT2_NULL=12;private int ERROR_OPT3_NULL=13;private int ERROR_OPT4_NULL=14;private int ERROR_OPT5_NULL=15;
private int ERROR=16;private int CONTINUE=17;private int ABORT_SET=18;private int ABORT_PROGRAM=19;private int ABORT_CMD=20;
private int ABORT_TABLE_SPACE=21;private int ABORT_OBJECT_SPACE=22;private int ABORT_MENU=23;private int ABORT=24;private int ABORT2=25;
private int ERR=26;private int ERR_ERR=27;private int RETURN_1=28;private int RETURN_0=29;private int RETURN_RETURN=30;
private int sw_error; private int sw_set;private int rc; private int sw;private string error_s;
private string property_s;private string set_s;private bool sw_b; private ii_zz_l w1_s_n=new ii_zz_l(); private ii_zz_l w2_s_n=new ii_zz_l(); 
private ii_zz_l w3_s_n=new ii_zz_l(); private ii_zz_l w_type_c_n=new ii_zz_l();private bool sw_ok_password_b;
/// <summary>
/// Fills the one slot of key_sx and data_sx with "", the empty state program() tests for, and
/// builds read_n over the same z_n.
/// </summary>
public ii_section_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni){key_sx[0]="";data_sx[0]="";z_n=z_ni;z_mt_n=z_mt_ni;read_n=new ii_read_l(z_n);}
/// <summary>
/// Matches s1_si case-insensitively at the cursor edit after skipping control and space chars; e.g.
/// edit=0, s2=" set x", s1="SET" gives i1=1, a match, and edit=4.
/// </summary>
public bool edit_equal_left_b(string s1_si,string s2_si){int i1=edit;
 while(z_n.length(s2_si)>i1 && ' '>=z_n.get_c(s2_si,i1))i1++;if(z_n.length(s2_si)<=i1)return false;string s3_s=z_n.upper_s(z_n.substring_s(s2_si,i1));
 // On a miss edit stays where it was, so a caller can try several words in turn.
 if(!z_n.starts_with_b(s3_s,z_n.upper_s(s1_si)))return false;else {edit=i1+z_n.length(s1_si);return true;}}
// (insert set code1,...,value )
public string sql_insert_s(bool sw_program2_bi){
// Builds "(columns)VALUES(values)": the z_mt_n name and value lists come first when sw_program2_bi
// is set, then the keys, then the data columns only when sw_data_b is set.
string s1_s="";int i; string s_s="("; 
 if(sw_program2_bi)
{s_s+=z_mt_n.z_insert_name_s();s1_s=",";}
for(i=0;i<z_n.count(key_sx);i++
   ){s_s+=s1_s+z_n.dot_string_s(key_sx[i]);s1_s=",";}
 if(sw_data_b)for(i=0;i<z_n.count(data_sx);i++
   ){s_s+=s1_s+z_n.dot_string_s(data_sx[i]);s1_s=",";}s1_s="";s_s+=")VALUES(";
 if(sw_program2_bi)
{s_s+=z_mt_n.z_insert_value_s();s1_s=",";}
for(i=0;i<z_n.count(key_a);i++){s_s+=s1_s+(string)z_n.get_n(key_a,i);s1_s=",";}
if(sw_data_b)
for(i=0;i<z_n.count(data_a);i++)s_s+=","+(string)z_n.get_n(data_a,i);
return s_s+")";}
/// <summary>
/// Selects the target row, then picks by the mode in opt1_s: '0' copies columns into work data, '1'
/// deletes, '2' inserts, '3' inserts or updates. Returns 0 when done or skipped, 1 on an SQL or
/// row-count error, and 9 when a name cannot be set.
/// </summary>
public int program(){string s_s,s1_s,s2_s="";int cnt_i=3;bool sw1_b=true; string pkarr;
 // The extra opt5_s condition opens the WHERE clause itself when opt4_s is empty, since no key
 // WHERE exists then.
 if(!z_n.equal_b(opt5_s,"")) pkarr=" "+(z_n.equal_b(opt4_s,"")?"WHERE":"AND")+" ("+opt5_s+") ";else pkarr="";s_s=pkarr;
 // PROGRAM2 clears sw1_b, which drops every Z_CANCEL read, filter and update, so mode '1' becomes
 // a physical DELETE.
 if(z_n.equal_b(cmd2_s,"PROGRAM2"))sw1_b=false;z_mt_n.program_n.sql_cnt_ix[cnt_i]=0;
 // Mode '0' with real data names selects those columns; otherwise only the first column is read,
 // Z_CANCEL or a blank.
 s1_s="SELECT "+(('0'==z_n.get_c(opt1_s,0)&&(!z_n.equal_b(z_n.trim_s(data_sx[0]),"")||1!=z_n.count(data_sx)))
 ?sql_data_s("",",",data_sx):(sw1_b?"Z_CANCEL":"' '"))
   +" FROM "+opt3_s+z_mt_n.db_n.lock1_s+(!z_n.equal_b(opt4_s,"")?sql_data_s(" WHERE "," AND ",key_sx,"=",key_a):"")+s_s
   +((sw1_b&&('0'==z_n.get_c(opt1_s,0)||sw_p_program_b))?" "+(z_n.equal_b(opt4_s,"")&&z_n.equal_b(opt5_s,"")?"WHERE":"AND")+" Z_CANCEL=' '":"")+z_mt_n.db_n.lock2_s;
 // Slot 3 of the record-count arrays holds the select count here and the affected count after the
 // write.
 if(0!=z_mt_n.sql_n.sql_usr(s1_s,usr_s)){return 1;}else
{z_mt_n.program_n.sql_record_cnt_ix[cnt_i]=z_n.db_record_cnt;
 // Each data name in turn becomes the target and gets the matching result column, or "" when no
 // row came back.
 if('0'==z_n.get_c(opt1_s,0)){if(z_n.equal_b(z_n.trim_s(data_sx[0]),"")&&1==z_n.count(data_sx))return 0;
for(int ii=0
  ;ii<z_n.count(data_sx);ii++)
{if(!w_set_name_b(z_n.trim_s(data_sx[ii])))return 9;
if(0!=w_data_set_b(0==z_n.db_record_cnt?"":(string)z_n.get_n(z_mt_n.sql_n.sql_a,ii)))return 9;}
 return 0;}
 // For this program kind a missing row or non-blank first column ends modes tested by the '1','3'
 // check, and a present blank one ends mode '2'.
 if(sw_n_program_b)
 {if(0==z_n.db_record_cnt || !z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),""))
  {if(z_n.equal_b(z_n.get_c(opt1_s,0),'1','3'))return 0;
  }else
  {if('2'==z_n.get_c(opt1_s,0))return 0;}
 }
 // Outside sw_p_program_b more than one row, or one blank-first-column row for a mode '2' insert,
 // is an error unless sw_e_program_b allows it.
 if(!sw_p_program_b && (1<z_n.db_record_cnt || 0<z_n.db_record_cnt && '2'==z_n.get_c(opt1_s,0)
     && !sw_e_program_b && z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),"")))
    {z_n.err_s="over (data count) \""+z_n.db_record_cnt+"\"";return 1;}
 // No row, or a non-blank first column, is an error for the '1','3' check unless sw_e_program_b;
 // then '1', or '3' with sw_p_program_b also set, ends here.
 if((0==z_n.db_record_cnt || !z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),""))
   && z_n.equal_b(z_n.get_c(opt1_s,0),'1','3'))
{if(!sw_e_program_b){z_n.err_s="bad (data count is zero) \""+0+"\"";return 1;}
 if('1'==z_n.get_c(opt1_s,0) ||  '3'==z_n.get_c(opt1_s,0) && sw_p_program_b && sw_e_program_b)return 0;}
 // The first else binds to if(sw1_b), so mode '1' cancels by UPDATE when Z_CANCEL is in use and
 // deletes otherwise.
 if('1'==z_n.get_c(opt1_s,0))if(sw1_b)
     s1_s="UPDATE "+opt3_s+" SET " + z_mt_n.z_update_s("CANCEL","","")+sql_data_s(" WHERE "," AND ",key_sx,"=",key_a)+s_s+" AND Z_CANCEL=' '";
 else s1_s="DELETE FROM "+opt3_s+sql_data_s(" WHERE "," AND ",key_sx,"=",key_a)+s_s;
 else if(0==z_n.db_record_cnt && ('2'==z_n.get_c(opt1_s,0) ||  '3'==z_n.get_c(opt1_s,0) && sw_e_program_b))
     s1_s="INSERT INTO "+opt3_s+sql_insert_s(sw1_b);
 else if(sw_data_b || 0<z_n.db_record_cnt && !z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),""))
 {s1_s="UPDATE "+opt3_s+" SET ";if(sw1_b){s1_s+=z_mt_n.z_update_s("ADD_CHANGE_PROGRAM","","");s2_s=",";} 
 // The trailing AND(... <> ... OR Z_CANCEL<>' ') limits the update to rows whose data or cancel
 // flag differs, so unchanged rows add nothing to the affected count.
 s1_s+=(sw_data_b?sql_data_s(s2_s,",",data_sx,"=",data_a):"")+sql_data_s(" WHERE "," AND ",key_sx,"=",key_a)
  +s_s+('3'!=z_n.get_c(opt1_s,0)||!sw_p_program_b||!sw1_b?"":" AND Z_CANCEL=' '")
  +(sw_data_b?sql_data_s(" AND("," OR ",data_sx,"<>",data_a)+(sw1_b?" OR Z_CANCEL<>' '":"")+")":"");
 }
 // When no branch applies s1_s still holds the SELECT, which is run again here.
 int i_r=z_mt_n.sql_n.sql_usr(s1_s,usr_s);if(0==i_r)z_mt_n.program_n.sql_record_cnt_ix[cnt_i]=z_n.db_affected_cnt;
 return i_r;}}
/// <summary>
/// Reads the text up to "}" into prog_edit_org_s_n, edits it (lowercased when b_bi) into edit_s and
/// resets edit so the matchers start at 0.
/// </summary>
private bool prog_edit1_b(bool b_bi){bool b_b=true;edit=0;prog_edit_s_n.s="";
 if(b_b=z_n.prog_word_b(prog_edit_org_s_n,"}")) 
  b_b=z_mt_n.edit_b(prog_edit_s_n,b_bi?z_n.lower_s(prog_edit_org_s_n.s):prog_edit_org_s_n.s);edit_s=prog_edit_s_n.s;return b_b;}
private bool prog_edit2_b(){
bool b_b=true;edit=0;prog_edit_s_n.s="";
 // Unlike prog_edit1_b this one first needs a "{" and keeps the case; edit_s is set even when a
 // step fails.
 if(!(b_b=z_n.prog_left_b("{")))z_n.err_s="not found \"{\" or bad command \""+cmd_s_n.s+"\"";
 else
 if(b_b=z_n.prog_word_b(prog_edit_org_s_n,"}")) 
  b_b=z_mt_n.edit_b(prog_edit_s_n,prog_edit_org_s_n.s);
 edit_s=prog_edit_s_n.s;return b_b;}


/// <summary>
/// Splits s_si on commas after removing line breaks and adds each found name's SQL value text to
/// data_ai; the returned pieces keep their surrounding spaces.
/// </summary>
private string[] split_data_sx(System.Collections.ArrayList data_ai,string s_si){
 string[] sx=z_n.split_sx(z_n.replace_s(s_si,z_n.new_line_s(),""),',');z_n.clear_v(data_ai);
 for(int i=0;i<z_n.count(sx);i++
 )
 {if(!z_mt_n.program_n.find_name_b(z_n.trim_s(sx[i])))
  {z_n.err_s="not found (name) \""+z_n.trim_s(sx[i])+"\"";split_data_b=false;return sx;}
  z_n.add_v(data_ai,z_mt_n.sql_data_s(z_mt_n.program_n.find_name_data_n,""));}    
 split_data_b=true;return sx;}
/// <summary>
/// Joins name+pat_si+value with sep1_si before the first and sep2_si between; e.g. (" WHERE "," AND
/// ",{A,B},"=",{x,y}) gives " WHERE A=x AND B=y" with names passed through dot_string_s. No names
/// give "".
/// </summary>
private string sql_data_s(string sep1_si,string sep2_si,string[] name_sxi,string pat_si,System.Collections.ArrayList data_ai){
string s_s="";
for(int i=0;i<z_n.count(name_sxi);i++)
 s_s+=(i==0?sep1_si:sep2_si)+z_n.dot_string_s(name_sxi[i])+pat_si+z_n.get_n(data_ai,i);
return s_s;}
private string sql_data_s(string sep1_si,string sep2_si,string[] name_sxi){
string s_s="";
for(int i=0;i<z_n.count(name_sxi);i++)
 s_s+=(i==0?sep1_si:sep2_si)+z_n.dot_string_s(name_sxi[i]);
return s_s;}

//--------------------------------------------------------
public bool edit_left_b(string s_si){
 return edit_equal_left_b(s_si,edit_s);
}
//--------------------------------------------------------
private bool edit_word_b(ii_zz_l s_ni,string s_si){ii_zz_l z1_n=new ii_zz_l();ii_zz_l z2_n=new ii_zz_l();
 // The scan runs over edit_s+"}" so word_b always finds a closing "}"; the stop position goes back
 // into edit and z2_n.c into edit_c.
 z1_n.i=edit;bool b_b=z_n.word_b(s_ni,z1_n,z2_n,edit_s+"}",s_si,1);
 edit=z1_n.i;edit_c=z2_n.c;return b_b;}
//--------------------------------------------------------
private bool get_data_b(ii_zz_l s_ni,ii_zz_l c_ni,string s_si){bool a_b=z_mt_n.program_n.get_data_b(s_ni,c_ni,s_si);return a_b;}
/// <summary>
/// Resolves a target name in order: _COUNTER, known program names, W work names, then #, % and !
/// prefixes; anything else, including "", sets err_s and returns false.
/// </summary>
private bool w_set_name_b(string s_si){w_name_top_s="";
if(!z_n.equal_b(s_si,"")){
 if(z_n.equal_b(s_si,"_COUNTER")){sw_counter_b=true;
  w_data_n=(ii_data_l)z_n.get_n(z_n.common_a,0);w_kind_s="WORK";return true;}
 if(z_mt_n.program_n.find_name_b(s_si)){w_data_n=z_mt_n.program_n.find_name_data_n;w_kind_s=z_mt_n.program_n.find_name_kind_s;
  return true;}	
 // Each W name adds a new work entry. "W12" sets length2 12 and type "-", and a second char 'C'
 // leaves the type unset. Other chars set the type through the 'E','F' check or to "!", and a lone
 // "W" sets nothing.
 if('W'==z_n.to_upper_c(z_n.get_c(s_si,0))){
   z_n.add_v(z_mt_n.program_n.work_a,new ii_data_l(s_si,z_n));
   w_data_n=(ii_data_l)z_n.get_n(z_mt_n.program_n.work_a,z_n.count(z_mt_n.program_n.work_a)-1);
   if(z_n.length(s_si)>1)
   if('0'<=z_n.get_c(s_si,1)&&'9'>=z_n.get_c(s_si,1)){
    int ix=2;while(z_n.length(s_si)>ix && '0'<=z_n.get_c(s_si,ix)&&'9'>=z_n.get_c(s_si,ix))ix++;
    w_data_n.length2=z_n.to_int(z_n.substring_s(s_si,1,ix-1));w_data_n.type1_s="-";}
   else if(z_n.equal_b(z_n.get_c(s_si,1),'E','F'))w_data_n.type1_s=""+z_n.get_c(s_si,1);
   else if(!('C'==z_n.get_c(s_si,1)))w_data_n.type1_s="!";
   w_kind_s="WORK";return true;}
 if(!(z_n.length(s_si)<2))
 {
// The # and ! prefixes are refused in time jobs (program_c 'T'), except that # is allowed when
// sw_cgi is non-zero.
if(z_n.starts_with_b(s_si,"#"))
 {
if('T'==z_mt_n.program_c)
if(0==z_n.sw_cgi){z_n.err_s="not use (data name time-job #..) \""+s_si+"\"";return false;}
w_data_n=z_mt_n.common_set_data_n(s_si,"");w_kind_s="COMMON";w_name_top_s="#";
return true;
 }
if(z_n.starts_with_b(s_si,"%"))
 {z_mt_n.get_name_add_b(z_n.sw_a,z_n.substring_s(s_si,1));w_data_n=z_mt_n.get_name_data_n;
 w_kind_s="SW";w_name_top_s="%";return true;}
if(z_n.starts_with_b(s_si,"!"))
 {
if('T'==z_mt_n.program_c){z_n.err_s="not use (data name time-job !..)  \""+s_si+"\"";return false;}
if(z_n.starts_with_b(z_mt_n.program_n.now_kind_s,"STOP")){z_n.err_s="not use (data name STOP.. !..) \""+s_si+"\"";return false;}
 // Every ! name shares common_a slot 1 and renames it, so the last ! name set wins.
 w_data_n=(ii_data_l)z_n.get_n(z_n.common_a,1);w_data_n.name_s=s_si;w_kind_s="KEEP";return true;}
if(z_n.starts_with_b(s_si,"@")){z_n.err_s="not set (data name @..) \""+s_si+"\"";return false;}
}}z_n.err_s="not found (data name) \""+s_si+"\"";return false;}
//--------------------------------------------------------
public int section(int prog_i){return section("?",(ii_data_l)z_n.get_n(z_mt_n.program_n.now_a,z_mt_n.program_n.now_cnt),prog_i);}

}
