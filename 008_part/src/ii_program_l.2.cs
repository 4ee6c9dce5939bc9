/*
 * Parses the script rows in z_n.program_a into field definitions for DATA, SET and WORK sections,
 * FORM lines, join and SQL settings, and per-section text, then lays out the screen and starts
 * input. Rows are stored as triples of file number, sequence and text, and program_cnt moves
 * through them in steps of 3. A single while loop is driven by the step code: each block runs when
 * its code is at least step, so setting step and continuing resumes at that block and falls
 * through the later ones. Condition prefixes, COPY includes, NAME ranges and REPEAT loops redirect
 * program_cnt. After the last row, SET fields and FORM lines are placed, the display is painted,
 * and either the login prompt or begin2_v runs; error paths break out of the loop to build
 * messages and return false.
 */
using System;
public partial class ii_program_l
{
/// <summary>
/// Returns true once parsing and layout finish, or early when z_n.main_program_s is "TIME" or fewer
/// PROGRAM= sections exist than the program list asks for. Returns false on any error step or when
/// form_data_b fails.
/// </summary>
public bool fetch_b()
{
// The step codes are ordered to match the blocks below, because every block is guarded by "code >=
// step". Renumbering them changes which blocks fall through into which.
int step_read = 1;
int step_line = 2;
int step_switch = 3;
int step_true = 4;
int step_false = 5;
int step_command = 6;
int step_unknown = 7;
int step_data = 8;
int step_mark = 9;
int step_option = 10;
int step_section = 11;
int step_section_end = 12;
int step_data_end = 13;
int step_next = 14;
int step_copy_end = 15;
int step_repeat = 16;
int step_repeat0 = 17;
int step_repeat2 = 18;
int step_finish = 19;
int step_begin2 = 20;
// All error codes are at or above step_error, so each "step_error <= step" test catches every kind
// of error. The codes above step_error only choose which message is built after the loop.
int step_error = 21;
int step_error_name = 22;
int step_error_type1 = 23;
int step_error_type2 = 24;
int step_error_mark = 25;
int step_error_filler = 26;
string name_dot_s = "";
ii_zz_l set_type_n = new ii_zz_l();
ii_zz_l old_type_n = new ii_zz_l();
int or_sw = 0;
char[] sign_c = {'+', '-'};
string file_no_s = "";
string work_s = "";
int i = 0;
int j = 0;
// Per-run screen and parse state is reset here, so a second call starts with no fields, no open
// loops and no pending copies.
z_n.prog_save_s = "";
sw_data = SW_NON;
sw_comment = 0;
sw_comment2 = 0;
column = 0;
line = begin_line;
name_start = 0;
name2_start = 0;
repeat_start = 0;
repeat_max = 0;
repeat_cnt = 0;
repeat2_start = 0;
repeat2_max = 0;
repeat2_cnt = 0;
repeat0_start = 0;
repeat0_max = 0;
repeat0_cnt = 0;
program_cnt = 0;
set_input_start = 0;
keyboard_start_cnt = -1;
keyboard_cnt = -1;
now_cnt = 0;
sw_program_next = 0;
set_input_end_cnt = -1;
data_input_end_cnt = -1;
data_key_cnt = -1;
set_input_start = 0;
click_set_top = -1;
click_set_bottom = -1;
click_data_top = -1;
click_data_bottom = -1;
sw_x_scroll = 0;
line_start = 4;
line_occurs = 0;
line_offset = 1;
column_max = 0;
column_occurs = 0;
form_column_offset = 0;
column_offset = 0;
scroll_cnt_start = 0;
scroll_x_line_top = z_n.max_value();
scroll_y_line_top = z_n.max_value();
record_max = 0;
sw_y_scroll = 0;
record_cnt = 1;
record_start_cnt = 1;
sw_set_input_b = false;
sw_set_key_input_b = false;
page_now = 0;
page_max = 0;
line_now = 1;
form_y_max = z_n.Y_MAX;
line_max = z_n.Y_MAX;
form_right_max = form_x_max = column_max = scroll_cnt_max = z_n.X_MAX;
program_s = "";
w_data_dummy_s_n.s = "";
wmi_s = "";
code39_s = "";
digit11_s = "";
jan_s = "";
full_size_s = "";
page_s = "";
z_n.sw_program = -1;
int section_end = 0;
int brace = 0;
int section_begin = 0;
string key_mark_s = "";
string input_mark_s = "";
string set_title_s = "";
int data_cnt = 0;
int set_cnt;
int pos = 0;
int tab_pos = 0;
int title_length;
int set_column = 1;
int set_line = 4;
int sw_check = 0;
int sw_check2 = 0;
int sw_title = 0;
int sw_message = 0;
sw_resize_b = false;
sw_form = 0;
sw_caret_keep = 0;
form_occurs_start = -1;
data_start = 1;
set_start = 0;
// For program_c 'M' or 'T', program_no starts at 1 and program_s is already "NOT", so commands are
// accepted without a PROGRAM= line. Otherwise program_s stays empty until a PROGRAM= line is
// selected, and most commands are skipped until then.
if(z_n.equal_b(z_mt_n.program_c, 'M' , 'T' ))
{
program_no = 1;
program_s = "NOT";
}
else
{
program_no = 0;
}
// With program_c 'T', permissions come from the menu and text goes to the BEGIN section from the
// start. The same assignments are made by PROGRAM= in other modes.
if(z_mt_n.program_c == 'T' )
{
job_permission_default_s = z_n.menu_permission_s ;
job_permission_s = job_permission_default_s ;
sql_permission_s = job_permission_s ;
sw_data = SW_ETC;
section_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
w_data_n = section_data_n;
program_s = "NOT";
}
// With step at 0, every guard holds on the first pass, so parsing begins with the read block.
int step = 0;
while(true)
{
if(step_read >= step)
{
or_sw = 0;
// Outside a COPY, reading ends when program_cnt reaches z_n.program_a_max. A join still waiting
// for its JOIN_KEY or JOIN_ON lines is flushed first, and the row fields are cleared so an error
// message built later shows no stale row.
if(z_n.count(copy_end_a) == 0 && program_cnt >= z_n.program_a_max)
{
if(!z_n.equal_b(join_cmd_s, ""))
{
join_after_v();
}
z_n.prog_s_n.s = "";
seq_s = z_n.prog_s_n.s ;
file_no_s = z_n.prog_s_n.s ;
step = step_finish;
continue;
}
// Past the end of the list, the row goes to step_next, which advances and then checks whether a
// COPY range has ended.
if(program_cnt >= z_n.count(z_n.program_a))
{
step = step_next;
continue;
}
// Each row is a triple: file number at program_cnt, sequence at +1 and text at +2.
file_no_s = (string)z_n.get_n(z_n.program_a, program_cnt);
seq_s = z_n.trim_s((string)z_n.get_n(z_n.program_a, program_cnt + 1));
z_n.prog_s_n.s = z_n.trim_s((string)z_n.get_n(z_n.program_a, program_cnt + 2));
// Loop counters are written into the text. Inside REPEAT0 the "$" forms use repeat0_cnt, otherwise
// they use repeat2_cnt; the "#" forms use repeat_cnt. For example, with repeat_cnt 3, "##" becomes
// "3", "#-" becomes "2" and "#+" becomes "4".
if(repeat0_cnt != 0)
{
z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.prog_s_n.s, "$$", "" + repeat0_cnt), "$-", "" + (repeat0_cnt - 1)), "$+", "" + (repeat0_cnt + 1));
}
else
if(repeat2_cnt != 0)
{
z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.prog_s_n.s, "$$", "" + repeat2_cnt), "$-", "" + (repeat2_cnt - 1)), "$+", "" + (repeat2_cnt + 1));
}
if(repeat_cnt != 0)
{
z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.prog_s_n.s, "##", "" + repeat_cnt), "#-", "" + (repeat_cnt - 1)), "#+", "" + (repeat_cnt + 1));
}
// "~~" is replaced before "~+" and "~-", so each two-character marker is matched only once.
z_n.prog_s_n.s = z_n.replace_s(z_n.prog_s_n.s, "~~", z_n.menu_permission_s );
z_n.prog_s_n.s = z_n.replace_s(z_n.prog_s_n.s, "~+", (z_n.menu_permission_s  + z_n.part_s) );
z_n.prog_s_n.s = z_n.replace_s(z_n.prog_s_n.s, "~-", z_n.part_s );
// z_n.prog_n.i is the read cursor in the current row. Each prog_left_b and prog_word_b call below
// works from it.
z_n.prog_n.i = 0;
}
if(step_line >= step)
{
// Rows starting with "*" are always skipped, even inside comment blocks.
if(z_n.prog_left_b("*"))
{
step = step_next;
continue;
}
if(z_n.prog_left_b("COMMENT_BEGIN"))
{
sw_comment = 1;
step = step_next;
continue;
}
if(z_n.prog_left_b("COMMENT2_BEGIN"))
{
sw_comment2 = 1;
step = step_next;
continue;
}
if(z_n.prog_left_b("COMMENT_END"))
{
sw_comment = 0;
sw_comment2 = 0;
step = step_next;
continue;
}
if(z_n.prog_left_b("COMMENT2_END"))
{
sw_comment2 = 0;
step = step_next;
continue;
}
// Inside a comment block, rows still go through condition evaluation, so a condition prefix can
// decide whether a COMMENT_END on that row takes effect. Rows with no condition end at step_next.
if(sw_comment == 1 || sw_comment2 == 1)
{
step = step_switch;
continue;
}
// A row starting with "=" continues the current section's text in section2_s. Under BEGIN_END the
// same text is also added to the END section.
if(z_n.prog_left_b("="))
{
if(z_n.equal_b(program_s, ""))
{
step = step_next;
continue;
}
if(SW_NON == sw_data)
{
z_n.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)";
step = step_error;
break;
}
section_data_n.section2_s = section_data_n.section2_s + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) + z_n.new_line_s() ;
if(SW_BEGIN_END == sw_data)
{
((ii_data_l)z_n.get_n(etc_a, END)).section2_s = ((ii_data_l)z_n.get_n(etc_a, END)).section2_s + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) + z_n.new_line_s() ;
}
step = step_next;
continue;
}
}
if(step_switch >= step)
{
// "%name+" or "%name-" tests a switch in z_n.sw_a. The name ends at the first '+' or '-', and a
// missing sign or an empty name is an error.
if(z_n.prog_left_b("%"))
{
i = z_n.index_any(z_n.prog_s_n.s, sign_c, z_n.prog_n.i);
if(z_n.equal_b(i, -1, z_n.prog_n.i))
{
step = step_error;
break;
}
// A switch whose stored value is not "-", or that is not found at all, counts as "+".
work_s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i, i - z_n.prog_n.i);
if(z_mt_n.get_name_b(z_n.sw_a, work_s))
{
work_s = z_mt_n.get_name_data_n.data_s;
if(!z_n.equal_b(work_s, "-"))
{
work_s = "+";
}
}
else
{
work_s = "+";
}
z_n.prog_n.i = i + 1;
// The condition holds when the sign written after the name equals the switch's value. For example,
// "%X-" is true only after MINUS=%X has set X to "-".
if(z_n.get_c(z_n.prog_s_n.s, i) == z_n.get_c(work_s, 0))
{
step = step_true;
}
else
{
step = step_false;
}
}
else
{
// A run of digits is handed to sw_check_b together with repeat_cnt formatted to the same width. A
// result of 2 means true, 1 means false, and any other result means the digits were not a
// condition, so the tests below are tried.
i = z_n.prog_n.i;
for( ; z_n.length(z_n.prog_s_n.s) > i && ('0' <= z_n.get_c(z_n.prog_s_n.s, i) && '9' >= z_n.get_c(z_n.prog_s_n.s, i)) ; i++)
{
}
if(i != z_n.prog_n.i)
{
if((i = sw_check_b(i - z_n.prog_n.i, "" + z_n.to_string_s(repeat_cnt, i - z_n.prog_n.i)  , "")) == 2)
{
step = step_true;
continue;
}
if(i == 1)
{
step = step_false;
continue;
}
}
// "$" followed by digits works the same way, but against repeat0_cnt when it is nonzero and
// otherwise against repeat2_cnt.
if(z_n.prog_left_b("$"))
{
i = z_n.prog_n.i;
for( ; z_n.length(z_n.prog_s_n.s) > i && ('0' <= z_n.get_c(z_n.prog_s_n.s, i) && '9' >= z_n.get_c(z_n.prog_s_n.s, i)) ; i++)
{
}
if(i != z_n.prog_n.i)
{
if(repeat0_cnt != 0)
{
if((i = sw_check_b(i - z_n.prog_n.i, "" + z_n.to_string_s(repeat0_cnt, i - z_n.prog_n.i)  , "")) == 2)
{
step = step_true;
continue;
}
}
else
if((i = sw_check_b(i - z_n.prog_n.i, "" + z_n.to_string_s(repeat2_cnt, i - z_n.prog_n.i)  , "")) == 2)
{
step = step_true;
continue;
}
if(i == 1)
{
step = step_false;
continue;
}
}
}
// Each sw_check_b code is tested in turn. The first one that returns 1 or 2 decides the row, so
// the order sets precedence.
if((i = sw_check_b(1, "" + z_n.os_c  , "" + z_n.db_c )) == 2)
{
step = step_true;
}
else
if(i == 1)
{
step = step_false;
}
else
if((i = sw_check_b(2, z_n.lang_s , "" )) == 2)
{
step = step_true;
}
else
if(i == 1)
{
step = step_false;
}
else
if((i = sw_check_b(3, program_s , "" )) == 2)
{
step = step_true;
}
else
if(i == 1)
{
step = step_false;
}
else
if((i = sw_check_b(4, z_n.test_s , "" )) == 2)
{
step = step_true;
}
else
if(i == 1)
{
step = step_false;
}
else
if((i = sw_check_b(5, program_s , "" )) == 2)
{
step = step_true;
}
else
if(i == 1)
{
step = step_false;
}
else
if((i = sw_check_b(6, program_s , "" )) == 2)
{
step = step_true;
}
else
if(i == 1)
{
step = step_false;
}
else
if((i = sw_check_b(10, "MENU_" + z_n.menu_kind_s , "" )) == 2)
{
step = step_true;
}
else
if(i == 1)
{
step = step_false;
}
else
if((i = sw_check_b(11, "MENU_" + z_n.menu_kind_s , "" )) == 2)
{
step = step_true;
}
else
if(i == 1)
{
step = step_false;
}
else
if(sw_comment == 1 || sw_comment2 == 1 || or_sw == 1)
{
step = step_next;
}
else
{
step = step_command;
}
}
}
else
if(step_true >= step)
{
// or_sw joins prefixes with "|". After a true prefix followed by "|", or_sw becomes 2 and later
// false alternatives cannot cancel the row. Prefixes without "|" act as AND: the first false one
// ends the row.
if(z_n.prog_left_b("|"))
{
or_sw = 2;
}
else
{
or_sw = 0;
}
step = step_line;
}
else
if(step_false >= step)
{
// Trace of "%A+|%B+CMD" with A false: or_sw becomes 1 and B is tested. If B is true, or_sw is
// cleared and CMD runs. If B is false, or_sw is still 1 rather than 2, so the row is skipped.
if(z_n.prog_left_b("|"))
{
if(or_sw == 0)
{
or_sw = 1;
}
step = step_line;
}
else
if(or_sw == 2)
{
or_sw = 0;
step = step_line;
}
else
{
step = step_next;
}
}
else
{
if(step_command >= step)
{
// Section keywords apply only under the MENU main program once program_s is set. They only pick
// which section object later "=" and CHECK lines write to.
if((z_n.equal_b(z_n.main_program_s, "MENU")) && !z_n.equal_b(program_s, ""))
{
if(z_n.prog_left_b("START"))
{
sw_data = SW_START;
section_data_n = (ii_data_l)z_n.get_n(data_a, START);
w_data_n = section_data_n;
step = step_next;
continue;
}
if(z_n.prog_left_b("STOP_BEFORE"))
{
sw_data = SW_ETC;
section_data_n = (ii_data_l)z_n.get_n(etc_a, STOP_BEFORE);
w_data_n = section_data_n;
step = step_next;
continue;
}
// STOP_AFTER is tested before STOP, and BEGIN_END before BEGIN, because the shorter keyword is a
// prefix of the longer one and would otherwise match first.
if(z_n.prog_left_b("STOP_AFTER") || z_n.prog_left_b("STOP"))
{
sw_data = SW_ETC;
section_data_n = (ii_data_l)z_n.get_n(etc_a, STOP_AFTER);
w_data_n = section_data_n;
step = step_next;
continue;
}
if(z_n.prog_left_b("BEGIN_END"))
{
sw_data = SW_BEGIN_END;
section_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
w_data_n = section_data_n;
step = step_next;
continue;
}
if(z_n.prog_left_b("BEGIN"))
{
sw_data = SW_ETC;
section_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
w_data_n = section_data_n;
step = step_next;
continue;
}
if(z_n.prog_left_b("END"))
{
sw_data = SW_ETC;
section_data_n = (ii_data_l)z_n.get_n(etc_a, END);
w_data_n = section_data_n;
step = step_next;
continue;
}
if(z_n.prog_left_b("COLOR"))
{
sw_data = SW_ETC;
section_data_n = (ii_data_l)z_n.get_n(etc_a, COLOR);
w_data_n = section_data_n;
step = step_next;
continue;
}
}
// A row without "=" is a bare word. It is ignored before PROGRAM= selection and otherwise reported
// as an unknown command, unless it is empty.
if(!z_n.prog_word_b(w_s_n, "="))
{
cmd_s = w_s_n.s ;
if(z_n.equal_b(program_s, ""))
{
step = step_next;
continue;
}
step = step_unknown;
continue;
}
cmd_s = z_n.upper_s(w_s_n.s);
// JOIN_KEY must follow a join command other than COMMA. Its text accumulates across rows, and the
// number of comma-separated keys may not exceed the index keys collected for the join. With two
// keys collected, "A,B,C" fails with "count over index(2)".
if(z_n.equal_b(cmd_s, "JOIN_KEY"))
{
if(z_n.equal_b(program_s, ""))
{
step = step_next;
continue;
}
if(z_n.equal_b(join_cmd_s, "", "COMMA"))
{
z_n.err_s = "not found (INNER=,LEFT=,RIGHT=,FULL=)";
step = step_error;
break;
}
join_key_s = join_key_s + z_n.trim_s(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i)) ;
sx = z_n.split_sx(join_key_s, ',');
if(z_n.count(sx) > z_n.count(join_key_my_a))
{
z_n.err_s = "count over index(" + z_n.count(join_key_my_a) + ")";
step = step_error;
break;
}
step = step_next;
continue;
}
// JOIN_ON and JOIN_WHERE lines collect into join_on_s, one line each, for the pending join.
if(z_n.equal_b(cmd_s, "JOIN_ON", "JOIN_WHERE"))
{
if(z_n.equal_b(program_s, ""))
{
step = step_next;
continue;
}
if(z_n.equal_b(join_cmd_s, "", "COMMA"))
{
z_n.err_s = "not found (INNER=,LEFT=,RIGHT=,FULL=)";
step = step_error;
break;
}
join_on_s = join_on_s + (!z_n.equal_b(join_on_s, "") ? z_n.new_line_s() : "" ) + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) ;
step = step_next;
continue;
}
// Any other command first closes a pending join, so JOIN_KEY and JOIN_ON rows must come directly
// after their join row.
if(!z_n.equal_b(join_cmd_s, ""))
{
join_after_v();
}
// step_command marks "not handled here". A case that leaves it unchanged, including the default,
// passes the command on to the second switch below.
step = step_command;
switch(cmd_s)
{
case "COPY":
// COPY inserts a previously named range of rows. It looks in name_a first, and falls back to a
// stored range for names starting with "@".
z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
if( ! data_set_b(name_copy_s_n)  )
{
step = step_error;
break;
}
z_mt_n.space_cut_v(name_copy_s_n);
if((i = z_n.index(name_a, name_copy_s_n.s )) == -1)
{
// "@" ranges are cached in copy_etc_name_a with start and end indexes, so each is loaded from the
// table at most once per run.
if(z_n.starts_with_b(name_copy_s_n.s, "@"))
{
if((i = z_n.index(z_n.copy_etc_name_a, name_copy_s_n.s )) == -1)
{
// The three selected columns, a constant '9', a sequence cut from ZZZZZZ_KEY2 and the ZZZZZZ_ETC
// text, match the file/sequence/text triple of program_a. The name after "@" is compared with its
// quotes doubled. RTRIM is used unless z_n.db_c is 'F'.
if(z_mt_n.sql_n.sql_dbo_zzzz("SELECT '9'," + z_mt_n.db_n.substr_s + "(ZZZZZZ_KEY2" + z_mt_n.db_n.from_s + "26" + z_mt_n.db_n.for_s + "5),ZZZZZZ_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE ZZZZZZ_KEY1='ZZZZZZ_COPY' AND " + (z_n.db_c != 'F' ? "R" : "" ) + "TRIM(" + z_mt_n.db_n.substr_s + "(ZZZZZZ_KEY2" + z_mt_n.db_n.from_s + "1" + z_mt_n.db_n.for_s + "25))='" + z_n.replace_s(z_n.substring_s(name_copy_s_n.s, 1), "'", "''") + "' AND Z_CANCEL=' ' ORDER BY 2") != 0)
{
z_n.err_s = "program error ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_n.substring_s(name_copy_s_n.s, 1) + ")";
step = step_error;
break;
}
if(z_n.count(z_mt_n.sql_n.sql_a) == 0)
{
z_n.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_n.substring_s(name_copy_s_n.s, 1) + ")";
step = step_error;
break;
}
// The loaded rows are appended to the end of program_a, and their start and end indexes are
// recorded for the name.
z_n.add_v(z_n.copy_etc_name_a, name_copy_s_n.s );
z_n.add_v(z_n.copy_etc_start_a, (object)z_n.count(z_n.program_a) );
for(i = 0; i < z_n.count(z_mt_n.sql_n.sql_a) ; i++)
{
z_n.add_v(z_n.program_a, z_n.get_n(z_mt_n.sql_n.sql_a, i) );
}
z_n.clear_v(z_mt_n.sql_n.sql_a );
z_n.add_v(z_n.copy_etc_end_a, (object)z_n.count(z_n.program_a) );
i = z_n.count(z_n.copy_etc_end_a) - 1;
}
z_n.add_v(name_a, z_n.get_n(z_n.copy_etc_name_a, i) );
z_n.add_v(name_start_a, z_n.get_n(z_n.copy_etc_start_a, i) );
z_n.add_v(name_end_a, z_n.get_n(z_n.copy_etc_end_a, i) );
i = z_n.count(name_end_a) - 1;
}
else
{
z_n.err_s = "not found (NAME=" + name_copy_s_n.s + ")";
step = step_error;
break;
}
}
// A range with no rows is skipped as if the COPY row were plain.
if((int)z_n.get_n(name_end_a, i) <= (int)z_n.get_n(name_start_a, i) )
{
step = step_next;
break;
}
// The return point (the row after COPY) and the range end are pushed as a pair. The copy-end block
// pops them when program_cnt reaches the end, which allows nested copies.
z_n.add_v(copy_save_a, (object)(program_cnt + 3) );
z_n.add_v(copy_end_a, (object)z_n.get_n(name_end_a, i) );
program_cnt = (int)z_n.get_n(name_start_a, i);
step = step_read;
break;
case "DICTIONARY":
if(z_n.equal_b(program_s, ""))
{
step = step_next;
break;
}
z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
if( ! data_set_b(w_s_n)  )
{
step = step_error;
break;
}
if(z_mt_n.sql_n.set_dictionary(table_a, w_s_n.s, z_n.inp_out_s ) != 0)
{
step = step_error;
break;
}
step = step_next;
break;
// FORM rows are collected as layout lines. The first FORM0 marks where the repeated record block
// begins in form_a.
case "FORM0":
case "FORM1":
case "FORM":
if(z_n.equal_b(program_s, ""))
{
step = step_next;
break;
}
if(z_mt_n.program_c == 'T' )
{
z_n.err_s = z_n.equal_b(cmd_s, "FORM0") ? "not use [time]" : "not use　[time]";
step = step_error;
break;
}
if(z_n.equal_b(cmd_s, "FORM0") && form_occurs_start == -1)
{
form_occurs_start = z_n.count(form_a);
}
z_n.add_v(form_a, z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i));
sw_form = 1;
step = step_next;
break;
// FORM2 appends its text to the last FORM line and is only valid directly after a FORM, FORM0 or
// FORM1 row.
case "FORM2":
if(z_n.equal_b(program_s, ""))
{
step = step_next;
break;
}
if(z_mt_n.program_c == 'T' )
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
if(sw_form != 1)
{
z_n.err_s = "Not after FORM0,FORM1 =";
step = step_error;
break;
}
z_n.set_v(form_a, z_n.count(form_a) - 1, (string)z_n.get_n(form_a, z_n.count(form_a) - 1) + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i));
sw_form = 0;
step = step_next;
break;
case "LINE":
if(z_n.equal_b(program_s, ""))
{
step = step_next;
break;
}
if(z_mt_n.program_c == 'T' )
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
if( ! data_set_b(w_s_n)  )
{
step = step_error;
break;
}
// The value becomes line_default, which later caps how many record blocks are drawn.
line_default = z_n.to_int(w_s_n.s, '0', 0, 1);
if( ! z_n.return_b )
{
step = step_error;
break;
}
step = step_next;
break;
// A NAME row closes any open NAME2 range and then any open NAME range at this row, so the NAME row
// itself is excluded. A range with no rows, where the start equals program_cnt, is an error.
case "NAME":
if(name2_start != 0)
{
if(name2_start == program_cnt)
{
z_n.err_s = "NAME=" + name2_name_n.s + " is space";
step = step_error;
break;
}
z_n.add_v(name_a, name2_name_n.s );
z_n.add_v(name_start_a, (object)name2_start );
z_n.add_v(name_end_a, (object)program_cnt );
name2_start = 0;
}
if(name_start != 0)
{
if(name_start == program_cnt)
{
z_n.err_s = "NAME=" + name_name_n.s + " is space";
step = step_error;
break;
}
z_n.add_v(name_a, name_name_n.s );
z_n.add_v(name_start_a, (object)name_start );
z_n.add_v(name_end_a, (object)program_cnt );
name_start = 0;
}
z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
if( ! data_set_b(name_name_n)  )
{
step = step_error;
break;
}
z_mt_n.space_cut_v(name_name_n);
if(z_n.index(name_a, name_name_n.s) != -1)
{
z_n.err_s = "same found  NAME=" + name_name_n.s;
step = step_error;
break;
}
// An empty name only closes ranges. A nonempty one opens a new range starting at the next row.
if(!z_n.equal_b(name_name_n.s, ""))
{
name_start = program_cnt + 3;
}
step = step_next;
break;
// NAME2 is ignored while a COPY is being expanded. It closes only the NAME2 range, so it can nest
// inside a NAME range, and it may not reuse the open NAME range's name.
case "NAME2":
if(z_n.count(copy_save_a) > 0)
{
step = step_next;
break;
}
if(name2_start != 0)
{
if(name2_start == program_cnt)
{
z_n.err_s = "NAME=" + name2_name_n.s + " is space";
step = step_error;
break;
}
z_n.add_v(name_a, name2_name_n.s );
z_n.add_v(name_start_a, (object)name2_start );
z_n.add_v(name_end_a, (object)program_cnt );
name2_start = 0;
}
z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
if( ! data_set_b(name2_name_n)  )
{
step = step_error;
break;
}
z_mt_n.space_cut_v(name2_name_n);
if(z_n.index(name_a, name2_name_n.s) != -1 || !z_n.equal_b(name2_name_n.s, "") && z_n.equal_b(name_name_n.s, name2_name_n.s))
{
z_n.err_s = "same found NAME=" + name2_name_n.s;
step = step_error;
break;
}
if(!z_n.equal_b(name2_name_n.s, ""))
{
name2_start = program_cnt + 3;
}
step = step_next;
break;
case "PERMISSION":
case "JOB_PERMISSION":
if(z_n.equal_b(program_s, ""))
{
step = step_next;
break;
}
if(z_mt_n.program_c == 'M')
{
z_n.err_s = "i?_menu.txt not use";
step = step_error;
break;
}
if(z_mt_n.program_c == 'T')
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
if( ! data_set_b(w_s_n)  )
{
step = step_error;
break;
}
if( ! z_mt_n.check_permission_b(w_s_n.s, cmd_s + "=") )
{
step = step_error;
break;
}
job_permission_default_s = w_s_n.s ;
job_permission_s = job_permission_default_s ;
sql_permission_s = job_permission_s ;
step = step_next;
break;
// The program list count chooses which PROGRAM= section is parsed. With a count of 2, the first
// PROGRAM= raises program_no to 1 and is skipped, the second reaches 2 and is parsed, and a third
// finishes parsing with sw_program_next set.
case "PROGRAM":
if(z_mt_n.program_c == 'M')
{
z_n.err_s = "i?_menu.txt not use";
step = step_error;
break;
}
if(z_mt_n.program_c == 'T')
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
if(program_no == z_n.count(z_mt_n.program_list_n.a))
{
sw_program_next = 1;
step = step_finish;
break;
}
program_no++;
if(program_no < z_n.count(z_mt_n.program_list_n.a))
{
step = step_next;
break;
}
job_permission_default_s = z_n.menu_permission_s ;
job_permission_s = job_permission_default_s ;
sql_permission_s = job_permission_s ;
// Arguments are kind, alias, table. An empty kind falls back to z_n.menu_kind_s, and the kind must
// be OUTPUT, INPUT or NOT. INPUT sets data_start to 0 so the first data entry is displayed as
// well.
sx = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
program_s = z_n.upper_s(z_n.trim_s(sx[0]));
if(z_n.equal_b(program_s, ""))
{
program_s = z_n.menu_kind_s;
}
if(!z_n.equal_b(program_s, "OUTPUT", "INPUT", "NOT"))
{
z_n.err_s = "(" + program_s + ") not in('OUTPUT','INPUT','NOT')";
step = step_error;
break;
}
if(z_n.equal_b(program_s, "INPUT"))
{
data_start = 0;
}
sw_data = SW_ETC;
section_data_n = (ii_data_l)z_n.get_n(etc_a, BEGIN);
w_data_n = section_data_n;
sel_s = z_n.inp_out_s ;
// The Z_CANCEL switches are set in opposite directions: for OUTPUT, Z_CANCEL_SELECT is "-" and
// Z_CANCEL_WHERE is "+", and the reverse for the other kinds. All ZZZZZZ_SQL_* switches are turned
// on.
z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_SELECT", (!z_n.equal_b(program_s, "OUTPUT") ? "+" : "-") );
z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_WHERE", (!z_n.equal_b(program_s, "OUTPUT") ? "-" : "+") );
z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_SELECT", "+");
z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_FROM", "+");
z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_LEFT", "+");
z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_WHERE", "+");
z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_GROUP", "+");
z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_HAVING", "+");
z_mt_n.set_name_data_b(z_n.sw_a, "ZZZZZZ_SQL_ORDER", "+");
// When a table is given, its alias becomes the first join alias with no partner and is registered
// for duplicate checks. Aliases starting with "S" are refused.
if(2 < z_n.count(sx))
{
table_alias_s = z_mt_n.alias_s(z_n.trim_s(sx[1]));
table_s = z_n.trim_s(sx[2]) ;
if(z_n.starts_with_b(table_alias_s, "S"))
{
z_n.err_s = "(" + table_alias_s + ") not right(S...)";
step = step_error;
break;
}
z_n.add_v(join_alias_my_a, table_alias_s );
z_n.add_v(join_alias_other_a,  "" );
z_n.add_v(join_a, "FROM " + table_s + " " + table_alias_s );
z_n.add_v(keep_alias_a, table_alias_s );
z_n.add_v(keep_table_a, table_s );
if(z_mt_n.sql_n.set_table(table_a, "&" + table_alias_s , z_mt_n.edit_s(table_s), z_n.inp_out_s ) != 0)
{
step = step_error;
break;
}
if(z_n.equal_b(z_mt_n.sql_n.z_value_sx[0], "0"))
{
z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_WHERE", "-");
}
}
step = step_next;
break;
// REPEAT closes loops from the inside out: an unfinished REPEAT2 loop jumps back first, then an
// unfinished REPEAT loop. Only when both are done does the row's own bounds open a new loop. The
// loop opens only if the first bound is not below the second, and the counter then runs from the
// second bound to the first inclusive; bounds 3 and 1 give passes 1, 2 and 3.
case "REPEAT":
if(repeat2_cnt < repeat2_max)
{
step = step_repeat2;
break;
}
repeat2_cnt = repeat2_max = repeat2_start = 0;
if(repeat_cnt < repeat_max)
{
step = step_repeat;
break;
}
repeat_cnt = repeat_max = repeat_start = 0;
if(!repeat_set_b(i_n, j_n))
{
step = step_error;
break;
}
if(i_n.i >= j_n.i)
{
repeat_max = i_n.i ;
repeat_cnt = j_n.i ;
repeat_start = program_cnt + 3;
}
step = step_next;
break;
// REPEAT0 is the outermost level. It closes REPEAT2 and REPEAT before its own loop, in the same
// way.
case "REPEAT0":
if(repeat2_cnt < repeat2_max)
{
step = step_repeat2;
break;
}
repeat2_cnt = repeat2_max = repeat2_start = 0;
if(repeat_cnt < repeat_max)
{
step = step_repeat;
break;
}
repeat_cnt = repeat_max = repeat_start = 0;
if(repeat0_cnt < repeat0_max)
{
step = step_repeat0;
break;
}
repeat0_cnt = repeat0_max = repeat0_start = 0;
if(!repeat_set_b(i_n, j_n))
{
step = step_error;
break;
}
if(i_n.i >= j_n.i)
{
repeat0_max = i_n.i ;
repeat0_cnt = j_n.i ;
repeat0_start = program_cnt + 3;
}
step = step_next;
break;
// REPEAT2 is the innermost level and closes only its own loop.
case "REPEAT2":
if(repeat2_cnt < repeat2_max)
{
step = step_repeat2;
break;
}
repeat2_cnt = repeat2_max = repeat2_start = 0;
if(!repeat_set_b(i_n, j_n))
{
step = step_error;
break;
}
if(i_n.i >= j_n.i)
{
repeat2_max = i_n.i ;
repeat2_cnt = j_n.i ;
repeat2_start = program_cnt + 3;
}
step = step_next;
break;
// Join rows take alias, table, optional partner alias and optional index number. TABLE only
// registers the table, while the others also start a pending join and need a PROGRAM= table first.
case "FULL":
case "FULL2":
case "INNER":
case "INNER2":
case "LEFT":
case "LEFT2":
case "RIGHT":
case "RIGHT2":
case "COMMA":
case "TABLE":
if(z_n.equal_b(program_s, ""))
{
step = step_next;
break;
}
if(!z_n.equal_b(cmd_s, "TABLE"))
{
join_cmd_s = cmd_s;
if(z_n.equal_b(table_alias_s, ""))
{
z_n.err_s = "(PROGRAM=...TABLE) not found";
step = step_error;
break;
}
}
sx = z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ',');
if(2 > z_n.count(sx))
{
z_n.err_s = "(,) not found";
step = step_error;
break;
}
w_s_n.s = z_mt_n.alias_s(z_n.trim_s(sx[0]));
if(z_n.starts_with_b(w_s_n.s, "S"))
{
z_n.err_s = "(" + w_s_n.s + ") not right(S...)";
step = step_error;
break;
}
// The alias must not already be registered by PROGRAM=, TABLE or an earlier join. The inner break
// only leaves the for loop, so the step test that follows ends the case.
for(i = 0; i < z_n.count(keep_alias_a) ; i++)
{
if(z_n.equal_b(w_s_n.s, (string)z_n.get_n(keep_alias_a, i)))
{
z_n.err_s = "Alias name (&" + w_s_n.s + ") found";
step = step_error;
break;
}
}
if(step_error <= step)
{
break;
}
z_n.add_v(keep_alias_a, w_s_n.s );
z_n.add_v(keep_table_a, z_n.trim_s(sx[1]) );
if(z_mt_n.sql_n.set_table(table_a, "&" + w_s_n.s , z_mt_n.edit_s(z_n.trim_s(sx[1])), z_n.inp_out_s ) != 0)
{
step = step_error;
break;
}
if(!z_n.equal_b(join_cmd_s, ""))
{
for(i = 0; i < z_n.count(join_alias_my_a) ; i++)
{
if(z_n.equal_b(w_s_n.s, (string)z_n.get_n(join_alias_my_a, i)))
{
z_n.err_s = "Alias name (&" + w_s_n.s + ") found";
step = step_error;
break;
}
}
if(step_error <= step)
{
break;
}
z_n.add_v(join_alias_my_a, w_s_n.s );
join_table_s = z_n.trim_s(sx[1]);
// When no partner alias is given, the join links to the first join alias, the PROGRAM= table. A
// partner that is given must already be a join alias.
w_s_n.s = 2 >= z_n.count(sx) ? "" : z_mt_n.alias_s(z_n.trim_s(sx[2]));
if(z_n.equal_b(w_s_n.s, ""))
{
w_s_n.s = (string)z_n.get_n(join_alias_my_a, 0);
}
else
{
for(i = 0; i < z_n.count(join_alias_my_a) ; i++)
{
if(z_n.equal_b(w_s_n.s, (string)z_n.get_n(join_alias_my_a, i)))
{
break;
}
}
if(i == z_n.count(join_alias_my_a) )
{
z_n.err_s = "Alias name (&" + w_s_n.s + ") not found";
step = step_error;
break;
}
}
z_n.add_v(join_alias_other_a, w_s_n.s );
// The index number defaults to "0". "*" or a COMMA join skips key lookup. Otherwise it must be a
// non-negative number no greater than 9.
w_s_n.s = 3 >= z_n.count(sx) ? "0" : z_n.trim_s(sx[3]);
if(!z_n.equal_b(w_s_n.s, "*") && !z_n.equal_b(join_cmd_s, "COMMA"))
{
if(z_n.equal_b(w_s_n.s, ""))
{
w_s_n.s = "0";
}
i = z_n.to_int(w_s_n.s, '+', 0, 0);
if( ! z_n.return_b )
{
z_n.err_s = "Index(" + w_s_n.s + ") not right(not plus)";
step = step_error;
break;
}
if(9 < i)
{
z_n.err_s = "INDEX(" + w_s_n.s + ")>9";
step = step_error;
break;
}
// index_a is read in strides of 3. Where an entry's first element equals the index text, its third
// element is added as both the own key and the partner key.
for(i = 0; i < z_n.count(z_mt_n.sql_n.index_a) ; i += 3)
{
if(z_n.equal_b(w_s_n.s, (string)z_n.get_n(z_mt_n.sql_n.index_a, i)))
{
z_n.add_v(join_key_my_a, z_n.get_n(z_mt_n.sql_n.index_a, i + 2) );
z_n.add_v(join_key_othor_a, z_n.get_n(z_mt_n.sql_n.index_a, i + 2) );
}
}
if(z_n.count(join_key_my_a) == 0)
{
z_n.err_s = "Index(" + w_s_n.s + ") not found";
step = step_error;
break;
}
}
}
step = step_next;
break;
// MINUS=%X and PLUS=%X set switch X to "-" or "+", and "%" conditions then test that value. A
// value without a leading '%' or with nothing after it is an error.
case "MINUS":
z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
if( ! data_set_b(w_s_n)  )
{
step = step_error;
break;
}
z_mt_n.space_cut_v(w_s_n);
if(z_n.length(w_s_n.s) < 2 || z_n.get_c(w_s_n.s, 0) != '%')
{
step = step_error;
break;
}
z_mt_n.set_name_data_b(z_n.sw_a, (z_n.substring_s(w_s_n.s, 1)), "-");
step = step_next;
break;
case "PLUS":
z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
if( ! data_set_b(w_s_n)  )
{
step = step_error;
break;
}
z_mt_n.space_cut_v(w_s_n);
if(z_n.length(w_s_n.s) < 2 || z_n.get_c(w_s_n.s, 0) != '%')
{
step = step_error;
break;
}
z_mt_n.set_name_data_b(z_n.sw_a, (z_n.substring_s(w_s_n.s, 1)), "+");
step = step_next;
break;
default:
break;
}
// Errors from the first switch end the loop. A case that set any other step resumes there, and
// only unhandled commands go on to the second switch.
if(step_error <= step)
{
break;
}
if(step_command != step)
{
continue;
}
// Everything below requires a selected PROGRAM= section.
if(z_n.equal_b(program_s, ""))
{
step = step_next;
continue;
}
switch(cmd_s)
{
// WORK adds a field to work_a but leaves section_data_n on the previous DATA or SET, so CHECK,
// TITLE and similar rows still go to that section. sw_data is restored after the field is parsed.
case "WORK":
sw_data_save = sw_data;
sw_data = SW_WORK;
z_n.add_v(work_a, w_data_n = new ii_data_l(z_n) );
step = step_data;
break;
case "CHECK":
case "CHECK1":
if(z_mt_n.program_c == 'T' )
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
if(!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK))
{
z_n.err_s = "Not after DATA= or SET=";
step = step_error;
break;
}
// The first CHECK after a DATA, SET or WORK clears any earlier text; later CHECK rows append to
// it.
if(sw_check == 0)
{
sw_check = 1;
section_data_n.check_s = "";
}
// For OUTPUT programs, CHECK text is kept only in SET sections. Setting CHECK clears CHECK2, so
// the later of the two wins.
if((!z_n.equal_b(program_s, "OUTPUT")) || SW_SET == sw_data)
{
section_data_n.check_s = section_data_n.check_s + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
section_data_n.check2_s = "";
}
step = step_next;
break;
case "CHECK2":
if(z_mt_n.program_c == 'T' )
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
if(!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK))
{
z_n.err_s = "Not after DATA= or SET=";
step = step_error;
break;
}
if(sw_check2 == 0)
{
sw_check2 = 1;
section_data_n.check2_s = "";
}
if((!z_n.equal_b(program_s, "OUTPUT")) || SW_SET == sw_data)
{
// CHECK2 pieces are joined with a space unless the new piece starts with ','. Setting CHECK2
// clears CHECK.
section_data_n.check2_s = section_data_n.check2_s + (!z_n.starts_with_b(z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i), ",") && !z_n.equal_b(section_data_n.check2_s, "") ? " " : "" ) + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
section_data_n.check_s = "";
}
step = step_next;
break;
case "CLICK":
if(z_mt_n.program_c == 'T' )
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
if(!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK))
{
z_n.err_s = "Not after DATA= or SET=";
step = step_error;
break;
}
section_data_n.click_s = section_data_n.click_s + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
step = step_next;
break;
case "DATA":
if(z_mt_n.program_c == 'T' )
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
sw_data = SW_DATA;
z_n.add_v(data_a, w_data_n = section_data_n = new ii_data_l(z_n) );
step = step_data;
break;
case "INPUT":
if(z_mt_n.program_c == 'T' )
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
if(!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK))
{
z_n.err_s = "Not after DATA= or SET=";
step = step_error;
break;
}
section_data_n.input_s = section_data_n.input_s + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) ;
step = step_next;
break;
case "SET":
if(z_mt_n.program_c == 'T')
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
sw_data = SW_SET;
z_n.add_v(set_a, w_data_n = section_data_n = new ii_data_l(z_n) );
step = step_data;
break;
case "SQL":
if(z_mt_n.program_c == 'M')
{
z_n.err_s = "i?_menu.txt not use";
step = step_error;
break;
}
if(z_mt_n.program_c == 'T')
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
sql_s = sql_s + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) + z_n.new_line_s() ;
sw_data = SW_ETC;
section_data_n = (ii_data_l)z_n.get_n(etc_a, SQL);
w_data_n = section_data_n;
step = step_next;
break;
case "SQL_SELECT":
if(z_mt_n.program_c == 'M')
{
z_n.err_s = "i?_menu.txt not use";
step = step_error;
break;
}
if(z_mt_n.program_c == 'T')
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
sql_select_s = sql_select_s + (!z_n.equal_b(sql_select_s, "") ? z_n.new_line_s() : "" ) + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) ;
step = step_next;
break;
// Each comma item must be one of CONTROL_SX and sets its flag to 1. The SQL-related items also
// need menu_check_b to succeed and choose sel_s or sel_test_s. Empty items are skipped.
case "CONTROL":
z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
z_n.prog_word_b(w_s_n, "\t");
sx = z_n.split_sx(z_n.upper_s(w_s_n.s), ',');
for(i = 0; z_n.count(sx) > i ; i++)
{
if(z_n.equal_b(z_n.trim_s(sx[i]), ""))
{
continue;
}
if((j = z_n.index(CONTROL_SX, z_n.trim_s(sx[i]))) == -1)
{
z_n.err_s = "(CONTROL=" + z_n.trim_s(sx[i]) + ") not right";
step = step_error;
break;
}
CONTROL_IX[j] = 1;
if(z_n.equal_b(j, C_SQL_DBO , C_SQL_D , C_SQL_OUT , C_SQL_O , C_SQL_LOGIN , C_SQL_TEST ))
{
if( ! z_mt_n.menu_check_b("CONTROL=" + z_n.trim_s(sx[i])) )
{
step = step_error;
break;
}
if(z_n.equal_b(j, C_SQL_DBO , C_SQL_D) )
{
sel_s = "DBO";
}
else
if(z_n.equal_b(j, C_SQL_OUT , C_SQL_O) )
{
sel_s = "OUT";
}
else
if(j == C_SQL_LOGIN)
{
sel_s = "LOGIN";
}
else
if(j == C_SQL_TEST)
{
sel_test_s = "TEST";
}
}
}
if(step_error <= step)
{
break;
}
step = step_next;
break;
case "MESSAGE":
if(z_mt_n.program_c == 'T' )
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
if(!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK))
{
z_n.err_s = "Not after DATA=,SET=";
step = step_error;
break;
}
if(sw_message == 0)
{
sw_message = 1;
section_data_n.message_s = "";
}
section_data_n.message_s = section_data_n.message_s + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
step = step_next;
break;
case "TITLE":
if(z_mt_n.program_c == 'T')
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
if(!z_n.equal_b(sw_data, SW_DATA, SW_SET, SW_WORK))
{
z_n.err_s = "Not after DATA=,SET=";
step = step_error;
break;
}
if(sw_title == 0)
{
sw_title = 1;
section_data_n.title_s = "";
}
section_data_n.title_s = section_data_n.title_s + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
// The accumulated title is passed through edit_b again after each addition.
ii_zz_l title_n = new ii_zz_l();
title_n.s = section_data_n.title_s;
z_mt_n.edit_b(title_n, section_data_n.title_s);
section_data_n.title_s = title_n.s;
step = step_next;
break;
case "SELECT":
if(z_mt_n.program_c == 'T' )
{
z_n.err_s = "not use　[time]";
step = step_error;
break;
}
if(!z_n.equal_b(sw_data, SW_DATA, SW_SET))
{
z_n.err_s = "Not after DATA=,SET=";
step = step_error;
break;
}
section_data_n.select_s = section_data_n.select_s + (!z_n.equal_b(section_data_n.select_s, "") ? z_n.new_line_s() : "" ) + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i) ;
step = step_next;
break;
default:
break;
}
if(step_command > step)
{
continue;
}
if(step_error <= step)
{
break;
}
}
if(step_unknown >= step)
{
// An empty command, or one starting with a NUL character, is skipped. Anything else still
// unhandled is an error.
if(z_n.equal_b(cmd_s, "") || 0 < z_n.length(cmd_s) && z_n.get_c(cmd_s, 0) == 0)
{
step = step_next;
continue;
}
z_n.err_s = "command (" + cmd_s + ") error";
step = step_error;
break;
}
if(step_data >= step)
{
// Under MENU, each new DATA or SET resets the first-use flags, so its CHECK, CHECK2, MESSAGE and
// TITLE rows start from empty.
if(z_n.equal_b(z_n.main_program_s, "MENU") && !z_n.equal_b(cmd_s, "WORK"))
{
sw_message = sw_title = sw_check2 = sw_check = 0;
}
z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
// Without a leading "{", the field has no mark group and the name starts at the cursor.
if(!z_n.prog_left_b("{"))
{
sx = z_n.split_sx("", ',');
step = step_mark;
continue;
}
if(!z_n.prog_word_b(w_s_n, "}"))
{
step = step_error;
break;
}
if(!z_mt_n.edit_b(w_s_n, w_s_n.s))
{
step = step_error;
break;
}
// The mark group is "marks,alias,filler,color".
sx = z_n.split_sx(w_s_n.s, ',');
}
if(step_mark >= step)
{
// Spaces are removed from the marks and each character fills one slot. K or * go to mark1; O, N,
// /, ! or # go to mark2; comparison characters build mark3; G goes to mark4; 1 to 9 go to mark5.
// For example, "K<=3" gives K, "<=" and 3. A second character for the same slot is an error.
w_s_n.s = z_n.replace_s(z_n.upper_s(z_n.trim_s(sx[0])), " ", "");
if(!z_n.equal_b(z_n.trim_s(sx[0]), ""))
{
for(i = 0; z_n.length(w_s_n.s) > i ; i++)
{
if(z_n.equal_b(z_n.get_c(w_s_n.s, i), 'K', '*'))
{
if(w_data_n.mark1_c == ' ')
{
w_data_n.mark1_c = z_n.get_c(w_s_n.s, i);
}
else
{
step = step_error_mark;
break;
}
}
else
if(z_n.equal_b(z_n.get_c(w_s_n.s, i), 'O', 'N', '/', '!', '#'))
{
if(w_data_n.mark2_c == ' ')
{
w_data_n.mark2_c = z_n.get_c(w_s_n.s, i);
if(z_n.get_c(w_s_n.s, i) == 'O')
{
w_data_n.org_color_v("L", z_n );
}
}
else
{
step = step_error_mark;
break;
}
}
else
if(z_n.get_c(w_s_n.s, i) == '=')
{
// '=' is accepted alone or after '<' or '>', and '>' alone or after '<', so mark3 can be "=",
// "<=", ">=", ">" or "<>". The letters below are accepted only as its first character.
if(z_n.equal_b(w_data_n.mark3_s, "", "<" , ">" ))
{
w_data_n.mark3_s = w_data_n.mark3_s + z_n.get_c(w_s_n.s, i);
}
else
{
step = step_error_mark;
break;
}
}
else
if(z_n.get_c(w_s_n.s, i) == '>')
{
if(z_n.equal_b(w_data_n.mark3_s, "", "<"))
{
w_data_n.mark3_s = w_data_n.mark3_s + z_n.get_c(w_s_n.s, i);
}
else
{
step = step_error_mark;
break;
}
}
else
if(z_n.equal_b(z_n.get_c(w_s_n.s, i), '<', 'L', 'I', 'E', 'A', 'C', 'D'))
{
if(z_n.equal_b(w_data_n.mark3_s, ""))
{
w_data_n.mark3_s = w_data_n.mark3_s + z_n.get_c(w_s_n.s, i);
}
else
{
step = step_error_mark;
break;
}
}
else
if(z_n.get_c(w_s_n.s, i) == 'G')
{
if(z_n.equal_b(w_data_n.mark4_s, ""))
{
w_data_n.mark4_s = w_data_n.mark4_s + z_n.get_c(w_s_n.s, i);
}
else
{
step = step_error_mark;
break;
}
}
else
if('1' <= z_n.get_c(w_s_n.s, i) && '9' >= z_n.get_c(w_s_n.s, i))
{
if(w_data_n.mark5 == 0)
{
w_data_n.mark5 = z_n.to_int(z_n.get_c(w_s_n.s, i));
}
else
{
step = step_error_mark;
break;
}
}
else
{
step = step_error_mark;
break;
}
}
}
if(step_error_mark == step)
{
break;
}
// Under MENU, a DATA field that is a key (unless mark3 is "C"), or whose mark3 is "A" or "D",
// records its data_a index in order_count. The last such field wins.
if(z_n.equal_b(z_n.main_program_s, "MENU") && SW_DATA == sw_data)
{
if(w_data_n.mark1_c == 'K' && !z_n.equal_b(w_data_n.mark3_s, "C") || z_n.equal_b(w_data_n.mark3_s, "A", "D"))
{
order_count = z_n.count(data_a) - 1;
}
}
if(1 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[1]), ""))
{
w_data_n.alias_s = z_n.trim_s(sx[1]) ;
}
if(2 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[2]), ""))
{
w_data_n.filler = z_n.to_int(z_n.trim_s(sx[2]), '+', 0, 1);
if( ! z_n.return_b )
{
step = step_error_filler;
break;
}
}
if(3 < z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[3]), ""))
{
w_data_n.org_color_v(z_n.trim_s(sx[3]), z_n );
}
// The name runs up to the next "{". With no "{" left, the rest of the row is the name.
if(!z_n.prog_word_b(w_s_n, "{") && z_n.length(z_n.prog_s_n.s) > z_n.prog_n.i)
{
w_s_n.s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
z_n.prog_n.i = z_n.length(z_n.prog_s_n.s);
}
w_s_n.s = z_n.upper_s(w_s_n.s);
if(z_n.starts_with_b(w_s_n.s, "_") || z_n.starts_with_b(w_s_n.s, "#") || z_n.starts_with_b(w_s_n.s, "&") || z_n.starts_with_b(w_s_n.s, "@") || z_n.starts_with_b(w_s_n.s, "!") || z_n.starts_with_b(w_s_n.s, "^"))
{
z_n.err_s = "Data name (" + w_s_n.s + ") not right(_,#,&,@,!,^...)";
step = step_error;
break;
}
// A "$" name is allowed for DATA only under NOT programs, and otherwise for SET and WORK. It takes
// its data and type from set_old_data_data_b and adds a "SET{name=$name};" statement to the BEGIN
// section.
if(z_n.starts_with_b(w_s_n.s, "$"))
{
w_s_n.s = z_n.trim_s(z_n.substring_s(w_s_n.s, 1));
if(z_n.equal_b(program_s, "NOT") && (z_n.equal_b(cmd_s, "DATA")) || !z_n.equal_b(cmd_s, "DATA"))
{
bool sw_old = set_old_data_data_b(w_s_n.s);
w_data_n.data_s = set_data_data_s ;
old_type_n.c = set_data_type_c;
if( ! sw_old )
{
step = step_error_name;
break;
}
((ii_data_l)z_n.get_n(etc_a, BEGIN)).section1_s = ((ii_data_l)z_n.get_n(etc_a, BEGIN)).section1_s + "SET{" + w_s_n.s + "=$" + w_s_n.s + "};" ;
}
else
{
step = step_error_name;
break;
}
}
if(find_name_b(w_s_n.s))
{
z_n.err_s = "same data name[" + w_s_n.s + "]";
step = step_error;
break;
}
w_data_n.name_s = w_s_n.s ;
name_dot_s = z_n.dot_string_s(w_data_n.name_s);
// When the dotted name starts with the job permission, the title drops a fixed prefix. It starts
// at 5 if '_' is at index 4 and at 4 otherwise, or at 7 or 6 when the permission plus part prefix
// matches. For example, "XXXX_TOTAL" gives "TOTAL".
if(z_n.length(name_dot_s) > 3 && z_n.starts_with_b(name_dot_s, job_permission_s))
{
i = z_n.index(name_dot_s, '_');
if(z_n.length(name_dot_s) > 5 && z_n.starts_with_b(name_dot_s, job_permission_s + z_n.part_s))
{
if(i == 6)
{
i = 7;
}
else
{
i = 6;
}
}
else
if(i == 4)
{
i = 5;
}
else
{
i = 4;
}
w_data_n.title_s = z_n.substring_s(name_dot_s, i );
}
else
{
w_data_n.title_s = name_dot_s ;
}
if(!z_n.prog_word_b(w_s_n, "}"))
{
step = step_error;
break;
}
if(!z_mt_n.edit_b(w_s_n, w_s_n.s))
{
step = step_error;
break;
}
// The size group is "length1,length2,type1,type2". Items starting with "$" are replaced through
// set_data_b before parsing.
sx = z_n.split_sx(w_s_n.s, ',');
for(i = 0; z_n.count(sx) > i ; i++)
{
w_s_n.s = z_n.trim_s(sx[i]);
if(!z_n.equal_b(w_s_n.s, "") && z_n.get_c(w_s_n.s, 0) == '$')
{
ii_zz_l set_n = new ii_zz_l();
bool sw_set = set_data_b(set_n, set_type_n, w_s_n.s);
sx[i] = set_n.s;
if( ! sw_set )
{
step = step_error;
break;
}
}
}
if(step_error <= step)
{
break;
}
w_data_n.length1 = z_n.to_int(z_n.trim_s(sx[0]), '+', 0, 1);
if( ! z_n.return_b )
{
step = step_error;
break;
}
if(1 < z_n.count(sx))
{
w_data_n.length2 = z_n.to_int(z_n.trim_s(sx[1]), '+', 0, 1);
if( ! z_n.return_b )
{
step = step_error;
break;
}
}
if(2 < z_n.count(sx))
{
// An empty type1 becomes a single space. A type1 of more than one character may not contain any of
// + - D F T E.
w_data_n.type1_s = !z_n.equal_b(z_n.trim_s(sx[2]), "") ? z_n.trim_s(sx[2]) : " ";
if(1 < z_n.length(w_data_n.type1_s))
{
if(z_n.index(w_data_n.type1_s, '+') != -1)
{
step = step_error_type1;
break;
}
if(z_n.index(w_data_n.type1_s, '-') != -1)
{
step = step_error_type1;
break;
}
if(z_n.index(w_data_n.type1_s, 'D') != -1)
{
step = step_error_type1;
break;
}
if(z_n.index(w_data_n.type1_s, 'F') != -1)
{
step = step_error_type1;
break;
}
if(z_n.index(w_data_n.type1_s, 'T') != -1)
{
step = step_error_type1;
break;
}
if(z_n.index(w_data_n.type1_s, 'E') != -1)
{
step = step_error_type1;
break;
}
}
}
// Numeric types ('+' or '-') accept type2 C, Z or E. Other types accept I, L, K, X, * or R.
if(3 < z_n.count(sx))
{
w_s_n.s = z_n.trim_s(sx[3]);
if(!z_n.equal_b(w_s_n.s, ""))
{
if(z_n.equal_b(w_data_n.type1_s, "+", "-"))
{
if(z_n.equal_b(w_s_n.s, "C", "Z", "E"))
{
w_data_n.type2_c = z_n.get_c(w_s_n.s, 0);
}
else
{
step = step_error_type2;
break;
}
}
else
if(z_n.equal_b(w_s_n.s, "I", "L", "K", "X", "*", "R"))
{
w_data_n.type2_c = z_n.get_c(w_s_n.s, 0);
}
else
{
step = step_error_type2;
break;
}
}
}
// mark5 widens length1. length0 is the display width, capped at 80 unless mark2 is 'N'. A zero
// width skips sizing here, and the width is taken later from the FORM placeholder or from the
// remaining SET row.
w_data_n.length1 = w_data_n.length1 + w_data_n.mark5;
w_data_n.length0 = w_data_n.length1;
if(w_data_n.length0 == 0)
{
step = step_option;
continue;
}
if(w_data_n.mark2_c != 'N' && 80 < w_data_n.length1)
{
w_data_n.length0 = 80;
}
// For numeric fields the width adds room for a sign, a decimal point, one separator per three
// integer digits unless type2 is C or E, and one more when there are no integer digits. For
// example, "-" with 7,2 and Z gives 7+1+1+(7-1-2)/3 = 10.
switch(z_n.get_c(w_data_n.type1_s, 0))
{
case '-':
case '+':
if(z_n.get_c(w_data_n.type1_s, 0) == '-')
{
w_data_n.length0 = w_data_n.length0 + 1;
}
if(0 < w_data_n.length2)
{
w_data_n.length0 = w_data_n.length0 + 1;
}
if(!z_n.equal_b(w_data_n.type2_c, 'C', 'E'))
{
w_data_n.length0 = w_data_n.length0 + (w_data_n.length1 - 1 - w_data_n.length2) / 3;
}
if(w_data_n.length1 == w_data_n.length2)
{
w_data_n.length0 = w_data_n.length0 + 1;
}
break;
// Date widths 8 or 9 are raised to 10.
case 'D':
if(7 < w_data_n.length0 && 10 > w_data_n.length0)
{
w_data_n.length0 = 10;
}
break;
// Types E and T round the width up: 8–9 becomes 10, 12–13 becomes 16, 14–16 becomes 19 and 17–22
// becomes 23.
case 'E':
case 'T':
if(7 < w_data_n.length0 && 10 > w_data_n.length0)
{
w_data_n.length0 = 10;
}
if(11 < w_data_n.length0 && 14 > w_data_n.length0)
{
w_data_n.length0 = 16;
}
else
if(13 < w_data_n.length0 && 17 > w_data_n.length0)
{
w_data_n.length0 = 19;
}
else
if(16 < w_data_n.length0 && 23 > w_data_n.length0)
{
w_data_n.length0 = 23 ;
}
break;
}
}
if(step_option >= step)
{
// Up to six single-brace groups may follow, in a fixed order: check, check2, message, dictionary
// check, dictionary table, dictionary left. A "{{" at any of these points starts the section body
// instead.
if(z_n.prog_left_b("{"))
{
section_begin = z_n.prog_n.i;
if(z_n.prog_left_b("{"))
{
step = step_section;
continue;
}
z_n.prog_n.i = section_begin;
if(!z_n.prog_word_b(w_s_n, "}"))
{
step = step_error;
break;
}
w_data_n.check_s = w_s_n.s ;
}
if(z_n.prog_left_b("{"))
{
section_begin = z_n.prog_n.i;
if(z_n.prog_left_b("{"))
{
step = step_section;
continue;
}
z_n.prog_n.i = section_begin;
if(!z_n.prog_word_b(w_s_n, "}"))
{
step = step_error;
break;
}
w_data_n.check2_s = w_s_n.s ;
}
if(z_n.prog_left_b("{"))
{
section_begin = z_n.prog_n.i;
if(z_n.prog_left_b("{"))
{
step = step_section;
continue;
}
z_n.prog_n.i = section_begin;
if(!z_n.prog_word_b(w_s_n, "}"))
{
step = step_error;
break;
}
w_data_n.message_s = w_s_n.s ;
}
if(z_n.prog_left_b("{"))
{
section_begin = z_n.prog_n.i;
if(z_n.prog_left_b("{"))
{
step = step_section;
continue;
}
z_n.prog_n.i = section_begin;
if(!z_n.prog_word_b(w_s_n, "}"))
{
step = step_error;
break;
}
w_data_n.dictionary_check_s = w_s_n.s ;
}
if(z_n.prog_left_b("{"))
{
section_begin = z_n.prog_n.i;
if(z_n.prog_left_b("{"))
{
step = step_section;
continue;
}
z_n.prog_n.i = section_begin;
if(!z_n.prog_word_b(w_s_n, "}"))
{
step = step_error;
break;
}
w_data_n.dictionary_table_s = w_s_n.s ;
}
if(z_n.prog_left_b("{"))
{
section_begin = z_n.prog_n.i;
if(z_n.prog_left_b("{"))
{
step = step_section;
continue;
}
z_n.prog_n.i = section_begin;
if(!z_n.prog_word_b(w_s_n, "}"))
{
step = step_error;
break;
}
w_data_n.dictionary_left_s = w_s_n.s ;
}
// The cursor is saved because a lone "{" accepted by the first test must be given back when the
// second "{" is missing.
section_begin = z_n.prog_n.i;
if(z_n.prog_left_b("{") && z_n.prog_left_b("{"))
{
step = step_section;
continue;
}
z_n.prog_n.i = section_begin;
step = step_data_end;
}
else
{
if(step_section >= step)
{
section_begin = z_n.prog_n.i;
}
// Text is read up to each "}" until one is followed directly by a second "}", so single braces
// stay inside the body. For "{{ a } b }}" the body becomes "a } b".
if(step_section_end >= step)
{
if(!z_n.prog_word_b(w_s_n, "}"))
{
step = step_error;
break;
}
section_end = z_n.prog_n.i;
if(!z_n.prog_left_b("}"))
{
step = step_section_end;
continue;
}
w_data_n.section1_s = z_n.trim_s(z_n.substring_s(z_n.prog_s_n.s, section_begin, section_end - section_begin - 1));
}
if(step_data_end >= step)
{
// Any text after the brace groups replaces the title derived from the name.
if(z_n.length(z_n.prog_s_n.s) > z_n.prog_n.i)
{
w_data_n.title_s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
}
// Unmarked fields whose name starts with "Z_" become '*' fields, with mark2 'O' if it was blank.
if(w_data_n.mark1_c == ' ' && z_n.starts_with_b(name_dot_s, "Z_") )
{
w_data_n.mark1_c = '*';
if(w_data_n.mark2_c == ' ')
{
w_data_n.mark2_c = 'O';
}
}
// Key fields from DATA or SET are added to the comma list program_name_key_s. The separator starts
// empty and becomes ",", so the list has no leading comma. Unmarked DATA fields go to
// program_name_data_s.
if(w_data_n.mark1_c == 'K' && !z_n.equal_b(cmd_s, "WORK"))
{
if(z_n.equal_b(cmd_s, "DATA"))
{
data_key_cnt = z_n.count(data_a) - 1;
}
program_name_key_s = program_name_key_s + program_name_key_sep_s + name_dot_s;
program_name_key_sep_s = ",";
}
else
if(w_data_n.mark1_c == ' ' && z_n.equal_b(cmd_s, "DATA"))
{
program_name_data_s = program_name_data_s + program_name_data_sep_s + name_dot_s;
program_name_data_sep_s = ",";
if(CONTROL_IX[C_3] == 2)
{
CONTROL_IX[C_3] = 0;
}
}
if(z_n.equal_b(cmd_s, "DATA"))
{
data_name_all_s = data_name_all_s + data_name_all_sep_s + w_data_n.name_s  ;
data_name_all_sep_s = ",";
}
// Fields open for input (mark2 blank, '/', '!' or '#') record their index, so after parsing these
// hold the last input field of DATA and of SET.
if(z_n.equal_b(w_data_n.mark2_c,  ' ' , '/' , '!' , '#' ) )
{
if(z_n.equal_b(cmd_s, "DATA"))
{
data_input_end_cnt = z_n.count(data_a) - 1;
}
else
if(z_n.equal_b(cmd_s, "SET"))
{
set_input_end_cnt = z_n.count(set_a) - 1;
}
}
int sw_clear = 0;
ii_zz_l flag1_n = new ii_zz_l();
ii_zz_l flag2_n = new ii_zz_l();
ii_zz_l flag3_n = new ii_zz_l();
ii_zz_l flag4_n = new ii_zz_l();
// alias_s returns the field's alias text in z_n.x_s and sets the four flags that decide below
// which texts are cleared.
z_n.x_s = z_mt_n.alias_s(flag1_n, flag2_n, flag3_n, flag4_n , w_data_n);
ii_zz_l dictionary_table_n = new ii_zz_l();
ii_zz_l table_n = new ii_zz_l();
ii_zz_l alias_table_n = new ii_zz_l();
ii_zz_l alias_type_n = new ii_zz_l();
// For dictionary fields, section1, check and check2 are all cleared when the dictionary table
// equals the main table (unless CONTROL SAME is set) or when flag4 is zero. Otherwise the alias's
// table must equal the dictionary table.
if(z_n.equal_b(w_data_n.dictionary_check_s, "SECTION1", "SECTION2") || z_n.starts_with_b(w_data_n.dictionary_check_s, "LISTBOX") )
{
z_mt_n.edit_b(dictionary_table_n, w_data_n.dictionary_table_s);
z_mt_n.edit_b(table_n, table_s);
if(z_n.equal_b(dictionary_table_n.s, table_n.s) && CONTROL_IX[C_SAME]==0 || flag4_n.i == 0)
{
sw_clear = 9;
w_data_n.section1_s = "";
}
else
if(set_data_b(alias_table_n, alias_type_n, "&" + z_n.x_s + ".TABLE"))
{
z_mt_n.edit_b(table_n, alias_table_n.s);
if( ! z_n.equal_b(dictionary_table_n.s, table_n.s) )
{
z_n.err_s = "(&" + z_n.x_s + ")!='" + z_n.dot_string_s(dictionary_table_n.s) + "' Table name not equal";
step = step_error;
break;
}
if(flag3_n.i != 0 || flag1_n.i != 0 || z_n.equal_b(w_data_n.mark2_c,  'O' , 'N' ) )
{
if(z_n.starts_with_b(w_data_n.dictionary_check_s, "LISTBOX") || z_n.equal_b(w_data_n.mark2_c,  'O' , 'N' ) )
{
w_data_n.section1_s = "";
}
else
if(z_n.equal_b(w_data_n.dictionary_check_s, "SECTION2"))
{
if(z_n.starts_with_b(w_data_n.section1_s, "SQL_SET{"))
{
// SECTION2 keeps only the frame of an "SQL_SET{...}" body. For example, "SQL_SET{X=1}R" becomes
// "SQL_SET{}R", because the first 8 characters are kept and the text resumes at the '}'.
if(7 < (brace = z_n.index(w_data_n.section1_s, '}')))
{
w_data_n.section1_s = z_n.substring_s(w_data_n.section1_s, 0, 8) + z_n.substring_s(w_data_n.section1_s, brace);
}
}
}
}
}
}
else
{
// Non-dictionary fields drop a check2 that begins "SELECT ", and when flag2 is set they drop
// check2, check and section1.
if(z_n.starts_with_b(z_n.trim_s(z_n.upper_s(w_data_n.check2_s)), "SELECT "))
{
w_data_n.check2_s = "";
}
if(flag2_n.i != 0)
{
w_data_n.check2_s = w_data_n.check_s = w_data_n.section1_s = "";
}
}
if(sw_clear == 9)
{
w_data_n.section1_s = w_data_n.check2_s = w_data_n.check_s = "";
}
if(z_n.equal_b(cmd_s, "WORK"))
{
sw_data = sw_data_save;
}
}
if(step_next >= step)
{
// Advance to the next row triple.
program_cnt = program_cnt + 3;
}
if(step_copy_end >= step)
{
// When the innermost COPY range ends, control returns to the row after its COPY and the pair is
// popped. step_copy_end repeats the test, so several copies ending at once unwind in turn.
if(z_n.count(copy_end_a) > 0 && (int)z_n.get_n(copy_end_a, z_n.count(copy_end_a) - 1) <= program_cnt)
{
program_cnt = (int)z_n.get_n(copy_save_a, z_n.count(copy_save_a) - 1);
z_n.remove_v(copy_end_a, z_n.count(copy_end_a) - 1);
z_n.remove_v(copy_save_a, z_n.count(copy_save_a) - 1);
step = step_copy_end;
}
else
{
step = step_read;
}
}
else
if(step_repeat >= step)
{
// Continue a loop: raise its counter and jump back to the first row after the row that opened it.
repeat_cnt++;
program_cnt = repeat_start;
step = step_read;
}
else
if(step_repeat0 >= step)
{
repeat0_cnt++;
program_cnt = repeat0_start;
step = step_read;
}
else
if(step_repeat2 >= step)
{
repeat2_cnt++;
program_cnt = repeat2_start;
step = step_read;
}
else
{
if(step_finish >= step)
{
// At the end of input, loops that are still running are resumed, innermost first.
if(repeat2_cnt < repeat2_max)
{
step = step_repeat2;
continue;
}
if(repeat_cnt < repeat_max)
{
step = step_repeat;
continue;
}
if(repeat0_cnt < repeat0_max)
{
step = step_repeat0;
continue;
}
if(z_n.equal_b(z_n.main_program_s, "TIME"))
{
return true;
}
// Fewer PROGRAM= sections were found than the list asks for. The last list index is stored in
// z_n.sw_program and no layout is done.
if(program_no < z_n.count(z_mt_n.program_list_n.a))
{
z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - 1;
return true;
}
for(i = 1; i < z_n.count(set_a) ; i++)
{
w_data_n = (ii_data_l)z_n.get_n(set_a, i);
if(w_data_n.mark1_c == 'K' && w_data_n.mark2_c != 'O')
{
sw_set_key_input_b = true;
}
if(w_data_n.mark1_c == 'K')
{
key_mark_s = "+";
}
else
{
key_mark_s = "*";
}
if(z_n.equal_b(w_data_n.mark2_c, ' ' , '!' , '/' , '#'))
{
sw_set_input_b = true;
input_mark_s = "#";
if(set_start == 0)
{
set_input_start = i;
}
set_start = 1;
}
else
{
if(w_data_n.mark2_c == 'N')
{
if(w_data_n.length0 == 0)
{
w_data_n.length0 = 80;
}
continue;
}
input_mark_s = "=";
}
ii_zz_l set_title_n = new ii_zz_l();
z_mt_n.edit_b(set_title_n, w_data_n.title_s);
w_data_n.title_s = set_title_n.s;
set_title_s = w_data_n.title_s + key_mark_s + input_mark_s;
title_length = z_n.form_length(set_title_s);
// Numeric SET fields default type2 to Z, and C is turned into E.
if(z_n.equal_b(w_data_n.type1_s, "+", "-"))
{
if(w_data_n.type2_c == ' ')
{
w_data_n.type2_c = 'Z';
}
else
if(w_data_n.type2_c == 'C')
{
w_data_n.type2_c = 'E';
}
}
// A field with no width takes the rest of the 80-column row. At column 1 with a 10-column title it
// gets 80-(1+10) = 69, or 79 minus the title if nothing is left.
if(w_data_n.length0 == 0)
{
j = 80 - (set_column + title_length);
if(1 > j)
{
j = 79 - title_length;
}
w_data_n.length0 = j;
w_data_n.length1 = j;
}
if(click_set_top == -1)
{
click_set_top = set_line;
}
// The title wraps to a new line if title and value do not fit in 80 columns; the value is not
// counted when the two together reach 81. If only the value overflows, the second check moves the
// value alone to the next line.
if(80 < set_column + title_length + (81 <= title_length + w_data_n.length0 ? 0 : w_data_n.length0))
{
set_line++;
set_column = 1;
}
display_v(set_title_s, set_line, set_column, title_length, 'N');
set_column = set_column + title_length;
if(80 < set_column + w_data_n.length0)
{
set_line++;
set_column = 1;
}
if(13 < set_line)
{
z_n.err_s = "[set=]Display 10 Line over";
step = step_error;
break;
}
w_data_n.line = set_line;
// Values after column 1 start one column after the title. Each field then advances by its width,
// one gap column and its filler.
w_data_n.column = set_column + (set_column == 1 ? 0 : 1);
set_column = set_column + w_data_n.length0;
set_column = set_column + 1 + w_data_n.filler;
click_set_bottom = set_line ;
}
if(step_error <= step)
{
break;
}
if(click_set_top == -1)
{
click_set_top = 2 ;
click_set_bottom = 2 ;
}
// The last input field of DATA and of SET is marked '/' or '#' if its mark was blank.
if(data_input_end_cnt != -1)
{
if(((ii_data_l)z_n.get_n(data_a, data_input_end_cnt)).mark2_c == ' ')
{
((ii_data_l)z_n.get_n(data_a, data_input_end_cnt)).mark2_c = '/';
}
}
if(set_input_end_cnt != -1)
{
if(((ii_data_l)z_n.get_n(set_a, set_input_end_cnt)).mark2_c == ' ')
{
((ii_data_l)z_n.get_n(set_a, set_input_end_cnt)).mark2_c = '#';
}
}
bool sw_first = true;
int start_column = 0;
// The first FORM placeholder is pushed to at least column 13 for INPUT programs, or column 2 for
// OUTPUT with CONTROL flag 0.
if(z_n.equal_b(program_s, "INPUT"))
{
start_column = 13;
}
else
if(z_n.equal_b(program_s, "OUTPUT"))
{
if(CONTROL_IX[C_0] == 1)
{
start_column = 2;
}
}
i = j = data_cnt = 0;
for( ; i < z_n.count(form_a) ; i++)
{
int form_column = 1;
pos = 0;
int field_length;
string form_s = z_n.replace_s((string)z_n.get_n(form_a, i), '\t', ' ');
work_s = "";
pos = tab_pos = 0;
// Each run of '@' becomes a tab followed by a character whose code is the run length. For example,
// "Qty @@@@ x" becomes "Qty ", a tab, char 4, then " x".
for( ; pos < z_n.length(form_s) ; pos = j)
{
if((tab_pos = z_n.index(form_s, '@', pos)) == -1)
{
work_s = work_s + z_n.substring_s(form_s, pos);
break;
}
j = tab_pos;
for( ; j < z_n.length(form_s) ; j++)
{
if(z_n.get_c(form_s, j) != '@')
{
break;
}
}
work_s = work_s + z_n.substring_s(form_s, pos, tab_pos - pos) + '\t' + (char)(j - tab_pos);
}
ii_zz_l form_n = new ii_zz_l();
z_mt_n.edit_b(form_n, work_s);
work_s = form_n.s;
pos = tab_pos = 0;
while(pos < z_n.length(work_s))
{
if((tab_pos = z_n.index(work_s, '\t', pos)) == -1)
{
tab_pos = z_n.length(work_s);
}
else
{
if(form_occurs_start == -1)
{
form_occurs_start = i ;
}
// The first placeholder marks the line of data entry 0. When the row's first non-space is left of
// start_column it is shifted right: first text at 3 with start 13 adds 10 spaces, and tab_pos
// moves with it.
if(sw_first)
{
sw_first = false;
if(0 < start_column )
{
((ii_data_l)z_n.get_n(data_a, 0)).line = i ;
for(int k = 0; k < z_n.length(work_s) ; k++)
{
if(z_n.get_c(work_s, k) == ' ')
{
continue;
}
if(k < start_column )
{
k = start_column - k ;
work_s = z_n.pad_end_s("", k, ' ') + work_s ;
tab_pos += k ;
}
break;
}
start_column = 0;
}
}
}
while(z_n.length(work_s) > pos && z_n.get_c(work_s, pos) == ' ' )
{
pos++;
form_column++;
}
// Literal text before a placeholder becomes a display-only entry in form_data_a. One gap column is
// added when the text does not end in a space.
if(pos < tab_pos)
{
ii_data_l form_data_n = new ii_data_l(z_n);
form_data_n.data_s = z_n.substring_s(work_s, pos, tab_pos - pos);
form_data_n.line = i ;
form_data_n.column = form_column ;
if(0 < tab_pos && z_n.get_c(work_s, tab_pos - 1) != ' ')
{
form_column++;
}
form_column = form_column + z_n.form_length(form_data_n.data_s);
form_data_n.data_s = z_n.trim_end_s(form_data_n.data_s);
form_data_n.length0 = z_n.form_length(form_data_n.data_s);
form_data_n.length1 = form_data_n.length0 ;
form_data_n.org_color_v("N", z_n );
if(0 < form_data_n.length0 )
{
z_n.add_v(form_data_a, form_data_n);
}
if(form_x_max < form_column)
{
form_width_v(form_column);
}
}
if(tab_pos == z_n.length(work_s))
{
break;
}
// Placeholders are assigned to data_a entries in order, starting at index 1 and skipping 'N'
// fields. Extra placeholders, once the entries run out, end this FORM row.
data_cnt++;
for( ; data_cnt < z_n.count(data_a) && ((ii_data_l)z_n.get_n(data_a, data_cnt)).mark2_c == 'N' ; data_cnt++)
{
}
if(data_cnt >= z_n.count(data_a))
{
break;
}
if(((ii_data_l)z_n.get_n(data_a, data_cnt)).line == 0)
{
((ii_data_l)z_n.get_n(data_a, data_cnt)).line = i ;
}
if(((ii_data_l)z_n.get_n(data_a, data_cnt)).column == 0)
{
((ii_data_l)z_n.get_n(data_a, data_cnt)).column = form_column ;
}
// The character after the tab holds the placeholder length. A field with no width of its own takes
// it.
field_length = z_n.get_c(work_s, tab_pos + 1);
if(((ii_data_l)z_n.get_n(data_a, data_cnt)).length0 == 0)
{
((ii_data_l)z_n.get_n(data_a, data_cnt)).length0 = field_length;
((ii_data_l)z_n.get_n(data_a, data_cnt)).length1 = ((ii_data_l)z_n.get_n(data_a, data_cnt)).length0 ;
// For numeric fields, length1 becomes the digit count by taking away the sign, the point and
// separators. A 10-column "-" field with 2 decimals and Z loses 1+1+(10-2-2)/4 = 3, leaving 7.
if(z_n.equal_b(z_n.get_c(((ii_data_l)z_n.get_n(data_a, data_cnt)).type1_s, 0), '+', '-'))
{
int edit_length = 0;
if(z_n.get_c(((ii_data_l)z_n.get_n(data_a, data_cnt)).type1_s, 0) == '-')
{
edit_length++;
}
if(0 < ((ii_data_l)z_n.get_n(data_a, data_cnt)).length2 )
{
edit_length++;
}
if(!z_n.equal_b(((ii_data_l)z_n.get_n(data_a, data_cnt)).type2_c, 'C', 'E'))
{
edit_length += (((ii_data_l)z_n.get_n(data_a, data_cnt)).length1 - edit_length - ((ii_data_l)z_n.get_n(data_a, data_cnt)).length2) / 4;
}
((ii_data_l)z_n.get_n(data_a, data_cnt)).length1 = ((ii_data_l)z_n.get_n(data_a, data_cnt)).length1 - edit_length;
}
}
pos = tab_pos + 2;
form_column = form_column + ((ii_data_l)z_n.get_n(data_a, data_cnt)).length0;
// The column advances by the field width. A shorter field pads to the placeholder; a wider one
// uses up following spaces and adds a gap if text comes next.
if(field_length > ((ii_data_l)z_n.get_n(data_a, data_cnt)).length0)
{
form_column += field_length - ((ii_data_l)z_n.get_n(data_a, data_cnt)).length0 ;
}
else
{
j = ((ii_data_l)z_n.get_n(data_a, data_cnt)).length0 - field_length;
for( ; 0 < j && pos < z_n.length(work_s) ; j--, pos++)
{
if(z_n.get_c(work_s, pos) != ' ')
{
break;
}
}
if(pos < z_n.length(work_s) && z_n.get_c(work_s, pos) != ' ')
{
form_column++;
}
}
if(form_x_max < form_column)
{
form_width_v(form_column);
}
}
}
// Data fields left without a placeholder each get a new empty FORM line below, at column
// start_column+1.
if(z_n.count(form_a) != 0)
{
data_cnt++;
for( ; data_cnt < z_n.count(data_a) ; data_cnt++)
{
if(((ii_data_l)z_n.get_n(data_a, data_cnt)).mark2_c != 'N')
{
if(sw_first)
{
sw_first = false;
((ii_data_l)z_n.get_n(data_a, 0)).line = i ;
if(form_occurs_start == -1)
{
form_occurs_start = i;
}
}
if(((ii_data_l)z_n.get_n(data_a, data_cnt)).line == 0)
{
((ii_data_l)z_n.get_n(data_a, data_cnt)).line = i ;
}
if(((ii_data_l)z_n.get_n(data_a, data_cnt)).column == 0)
{
((ii_data_l)z_n.get_n(data_a, data_cnt)).column = start_column + 1 ;
}
start_column = 0;
z_n.add_v(form_a, "" );
i++;
}
}
}
// With no FORM lines, the layout is handed to ii_format_l.format.
if(z_n.count(form_a) == 0)
{
ii_format_l.format(z_n, z_mt_n );
}
else
if(z_mt_n.program_c == 'M' || z_n.equal_b(program_s, "NOT" ))
{
scroll_y_line_top = 4;
for(i = 0; i < z_n.count(form_data_a) ; i++)
{
display_v(1, (ii_data_l)z_n.get_n(form_data_a, i), line_offset + line_start - 1, column_offset);
}
line_max = line_start + z_n.count(form_a) - 1;
if(line_max > form_y_max)
{
form_high_v(line_max);
}
else
{
if(CONTROL_IX[C_HIGH]==0)
{
form_y_max = line_max;
sw_resize_b = true;
}
}
for(i = data_start; i < z_n.count(data_a) ; i++)
{
display_v(1, (ii_data_l)z_n.get_n(data_a, i), line_offset + line_start - 1, column_offset);
}
}
else
{
sw_y_scroll = 2;
sw_resize_b = true;
y_largechange = 0;
y_maximum = 0;
if(line_start == -1)
{
line_offset = 1;
line_start = 3;
}
else
{
line_offset = z_n.count(form_a) - form_occurs_start;
if(4 > click_set_bottom)
{
line_start = 5;
}
else
{
line_start = click_set_bottom + 2;
}
click_data_top = line_start - 1 ;
if(line_offset != 0 && !z_n.equal_b(program_s, "NOT"))
{
// The number of record blocks is the height left divided by the block height. With height 30, data
// top 4, 2 header rows and 3-line blocks, (30-4-1-2)/3 = 7, capped by LINE= when it is set.
line_occurs = ((CONTROL_IX[C_HIGH] != 0 ? form_y_max : z_mt_n.form_y_desktop) - click_data_top - 1- form_occurs_start) / line_offset;
if(line_default != 0 && line_occurs > line_default)
{
line_occurs = line_default;
}
}
if(0 < form_occurs_start)
{
form_display_v(0, form_occurs_start - 1, line_start);
}
if(line_occurs == 0)
{
line_occurs = 1;
}
data_cnt = line_start;
// The header rows are drawn once, the record block line_occurs times, and a full-width '=' rule is
// drawn above and below the records.
for(i = 0; i < line_occurs ; i++)
{
form_display_v(form_occurs_start, z_n.count(form_a), data_cnt);
data_cnt = data_cnt + line_offset;
}
w_s_n.s = z_n.pad_end_s("", z_n.X_MAX, '=');
paint_list_n.add_v(w_s_n.s, click_data_top, 1, z_n.X_MAX , z_n.font_s, z_n.Font_n, z_n.Brush_nx[z_mt_n.BACKCOLOR], z_n, z_mt_n );
data_cnt = data_cnt + form_occurs_start;
form_y_max = data_cnt + 1 ;
click_data_bottom = data_cnt;
paint_list_n.add_v(w_s_n.s, click_data_bottom, 1, z_n.X_MAX , z_n.font_s, z_n.Font_n, z_n.Brush_nx[z_mt_n.BACKCOLOR], z_n, z_mt_n );
column_occurs = 1;
}
}
if( ! form_data_b(0)  )
{
return false;
}
// Each visible SET field gets an empty painted box in its colour at its place.
for(set_cnt = 1; z_n.count(set_a) > set_cnt ; set_cnt++)
{
w_data_n = (ii_data_l)z_n.get_n(set_a, set_cnt);
if(w_data_n.mark2_c != 'N' && w_data_n.length0 != 0)
{
paint_list_n.add_v("", w_data_n.line, w_data_n.column, w_data_n.length0 , w_data_n.font_s, w_data_n.Font_n, w_data_n.org_Brush_n, z_n, z_mt_n );
}
}
form_max = line_occurs * column_occurs;
record_limit = record_down_limit = 0 ;
z_n.clear_v(sql0_a );
// INPUT programs get one message slot (-1) per record and three empty SQL strings per data entry
// per record. For example, 7 records and 5 entries give 105 strings.
if(z_n.equal_b(program_s, "INPUT"))
{
((ii_data_l)z_n.get_n(data_a, 0)).column = 12;
z_n.clear_v(msg_a );
record_limit = form_max;
if(CONTROL_IX[C_2] == 0 && CONTROL_IX[C_MAX]==0)
{
record_down_limit = record_limit;
}
for(i = 0; i < form_max ; i++)
{
z_n.add_v(msg_a, (object)(-1 ));
for(j = 0; j < z_n.count(data_a) ; j++)
{
z_n.add_v(sql0_a, "" );
z_n.add_v(sql0_a, "" );
z_n.add_v(sql0_a, "" );
}
}
}
else
{
((ii_data_l)z_n.get_n(data_a, 0)).column = 1;
}
((ii_data_l)z_n.get_n(data_a, 0)).length0 = 1;
((ii_data_l)z_n.get_n(data_a, 0)).length1 = 1;
((ii_data_l)z_n.get_n(data_a, 0)).title_s = "_START";
if(sw_y_scroll == 1)
{
sw_resize_b = true;
scroll_y_line_top = 4 ;
if(CONTROL_IX[C_HIGH] == 0)
{
form_y_max = z_mt_n.form_y_desktop;
}
form_max = y_largechange = form_y_max - scroll_y_line_top + 1 ;
y_maximum = line_max - scroll_y_line_top + 1 ;
// y_maximum is rounded up to whole pages, minus one. 47 lines with a page of 27 gives 2*27-1 = 53.
y_maximum = (y_maximum / y_largechange + (y_maximum % y_largechange == 0 ? 0 : 1)) * y_largechange - 1 ;
scroll_cnt_start = 0 ;
scroll_cnt_max = line_max - form_y_max;
}
if(sw_resize_b)
{
z_mt_n.sc_n.resize_v(1) ;
}
z_mt_n.title_bar_v() ;
if(z_n.equal_b(z_n.test_s, "TEST"))
{
display_v("****[ TEST ]****", 1, 1, 16 , 'R');
z_n.head_c = 'R';
}
else
{
display_v(z_n.person_name_s, 1, 1, 16 , 'N');
z_n.head_c = 'N';
}
display_v((z_mt_n.program_c != 'M' ? "(" + z_n.job_name_s + ")" : "[" + z_n.title_s + "]"), 1, 28, 32, z_n.head_c);
// Security applies to the first program outside modes 'M' and 'F'. A stored pass date other than
// today's first 8 date characters clears the person's security, which forces the login prompt
// shown below.
if(!z_n.equal_b(z_n.menu_security_s, "X") && z_mt_n.program_c != 'M' && z_mt_n.program_c != 'F' && program_no == 1)
{
if( z_n.equal_b(z_mt_n.pass_date_s, "" ) || ! z_n.equal_b(z_mt_n.pass_date_s, z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0),0,8)) )
{
z_n.person_security_s = "";
}
if(!z_n.equal_b(z_n.menu_security_s, "A") && !z_n.equal_b(z_n.person_security_s, "") && password_b(1) )
{
step = step_begin2;
continue;
}
column = line = 0;
display_v((string)z_n.get_n(z_n.lang_a, z_mt_n.txt_person), 2, 4, z_mt_n.txt_person_cnt, 'N');
display_v((string)z_n.get_n(z_n.lang_a, z_mt_n.txt_password), 2, 14 + z_mt_n.txt_person_cnt, z_mt_n.txt_password_cnt, 'N');
// The login prompt edits z_n.security_a. PASSWORD is cleared, PERSON is filled with the current
// person, and the cursor is left on PERSON.
now_a = z_n.security_a;
now_kind_s = "PASSWORD";
now_n = (ii_data_l)z_n.get_n(z_n.security_a, PASSWORD);
now_n.data_s = "" ;
display_v(2);
now_cnt = PERSON;
now_n = (ii_data_l)z_n.get_n(now_a, now_cnt);
now_n.data_s = z_n.person_s;
display_v(2);
main_v(System.Windows.Forms.Keys.None, false, 0 );
return true;
}
}
if(step_begin2 >= step)
{
begin2_v();
return true;
}
}
}
}
}
// The error message is built from the token that failed, taken from the saved name or the size and
// mark groups.
if(step_error_name == step)
{
z_n.err_s = "name[" + w_s_n.s + "] error";
}
else
if(step_error_type1 == step)
{
z_n.err_s = "type1[" + z_n.trim_s(sx[2]) + "] error";
}
else
if(step_error_type2 == step)
{
z_n.err_s = "type2[" + z_n.trim_s(sx[3]) + "] error";
}
else
if(step_error_mark == step)
{
z_n.err_s = "mark[" + z_n.get_c(sx[0], i) + "] error";
}
else
if(step_error_filler == step)
{
z_n.err_s = "filler[" + z_n.trim_s(sx[1]) + "] not numeric or < 1";
}
if(step_error <= step)
{
if(z_n.equal_b(file_no_s, ""))
{
z_n.err2_s = "";
}
else
{
i = z_n.to_int(file_no_s);
if(i == 0)
{
i = 9 ;
}
// The source location is built from the file name indexed by file number (0 is read as 9) and the
// sequence padded to 6 digits. For example, file 2 and sequence "15" give "name [000015] text".
z_n.err2_s = (z_n.count(z_n.program_name_a) <= i ? "" : (string)z_n.get_n(z_n.program_name_a, i)) + " [" + z_n.pad_start_s(seq_s, 6, '0') + "] " + z_n.prog_s_n.s ;
}
z_n.err3_s = "" ;
z_mt_n.sw_err = z_n.SW_ABORT ;
return false ;
}
return false;
}
}
