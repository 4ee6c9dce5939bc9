/*
 * Interprets one block of command text: section picks the click, input or joined section text of
 * an ii_data_l item, substitutes the $$, $- and $+ counter tokens, indexes its 'name:' tags, then
 * reads commands written NAME{op}{op}... from position z_n.prog_n.i. A single state value, sw,
 * drives a loop whose stages run in order, and each command case ends its pass by setting sw and
 * continuing. Operands are parsed one per stage, each followed by a switch for the commands that
 * take that many operands. The mode value tracks IF, IF_ERROR and skipping, and the final sw
 * becomes the return code and error texts.
 */
using System.Net.Mail;
using System;

public partial class ii_section_l{

/// <summary>
/// Doubles each single quote so the value can sit between quotes in the SQL text built below, so
/// it's becomes it''s; a null value comes back as null.
/// </summary>
private static String sql_literal_s(String value_s){
  return null==value_s?value_s:value_s.Replace("'","''");
}

/// <summary>
/// Returns rc as the final state leaves it: 0 after RETURN_0, 1 after ERROR{}, 9 after a failed
/// LINK_SET name, otherwise what the last command set. kind_si 'CLICK' or 'INPUT' chooses that text
/// of data_ni and any other kind the two section parts joined; the kind '?' is also the only one
/// that permits EXIT{+1}. prog_i is the character position to start from.
/// </summary>
public int section(String kind_si,ii_data_l data_ni,int prog_i){
  // Kept in fields; EXIT{+1} and the code after the loop test in_kind_s, and ERR_ERR reports
  // in_data_n's name.
  in_kind_s=kind_si;
  in_data_n=data_ni;
  System.Collections.ArrayList sql_data_a	=new System.Collections.ArrayList();
  System.Collections.ArrayList csv_a		=new System.Collections.ArrayList();
  System.Collections.ArrayList column_type_a	=new System.Collections.ArrayList();
  // tag_name_a and tag_index_a are filled together, so entry n of each describes one tag: its
  // upper-cased name and the text position prog_word_b had reached after the ':'.
  System.Collections.ArrayList tag_name_a	=new System.Collections.ArrayList();
  System.Collections.ArrayList tag_index_a	=new System.Collections.ArrayList();
  System.Collections.ArrayList values_a;
  bool sw_tag_b=false;
  bool sw_not_b=false;
  bool edit_ok_b;
  bool test_data_b,wait_b;
  // file_ix and sql_ix are reset before each command's first switch; the commands with a 1 in
  // their name lower them to pick the other file slot or SQL result.
  int ix=0,ix2=0,ix3=0,width_i=0,quote_i=0,found_i=0,sql_ix=0,column_i=0,type_ix=0,next_i=0,file_ix=1;
  int step=0,gt_i=0,eq_i=0,lt_i=0;
  int pair_cnt,pair_i,column_ix;
  int file_cnt,start_i,in_quote_i,name_i,read_rc=0,drop_rc,port_i;
  String add_values_s="",column_names_s="",section_s="",server_data_s="",server_path_s="",insert_s="",select_s="";
  String match_s,error_text_s,find_s,query_s,param_s,files_s,dual_s,column_s,value_s,keep_error_s,keep_i_error_s,separator_s,where_s;
  String []column_sx=null;
  String []part_sx;
  String []declare_sx;
  // CONTINUE_NORMAL is the only mode in which a command's action runs; in the IF and skip modes
  // commands are only parsed.
  int mode=CONTINUE_NORMAL;
  ii_zz_l compare_n,command_n,edit_n,table_list_n,alias_n,declare_n,table_n,other_n,opt_n,delimiter_n;
  ii_write_l system_write_n;
  MailMessage message;
  SmtpClient client;
  // type_cx holds the type codes of the left and right IF operands; type_ix picks which of the two
  // z_n.compare receives.
  type_cx=new char[2];
  type_cx[0]		=' ';type_cx[1]		=' ';
  rc				=0;
  sw_set			=0;
  sw_error			=0;
  error_s			="";
  property_s		="";
  set_s				="";
  sw_ok_password_b	=false;
  // Clears operand slots 1 to 7; slot 0 is not used by this method.
  for(ix=1;ix<8;ix++){
	    z_mt_n.program_n.text_sx[ix]		= "";
	    z_mt_n.program_n.opt_org_sx[ix]	="";
  }
  // The start position indexes the counter-substituted text prog_s_n.s, not section_s; the
  // COUNTER_SET stage remaps it when the counter's digit count changes.
  z_n.prog_n.i=prog_i;
  ii_zz_l work_n	=new ii_zz_l();
  // prog_cmd marks where the current command began; ERR_ERR uses it to copy the text from that
  // point into err3_s.
  prog_cmd		=0;
  if(z_n.equal_b(in_kind_s,"CLICK"))section_s=in_data_n.click_s;
  else if(z_n.equal_b(in_kind_s,"INPUT"))section_s=in_data_n.input_s;
  else section_s=in_data_n.section1_s+in_data_n.section2_s;
  // An empty text returns 0 without running anything. Otherwise the counter starts at 1 and its
  // text form is also written to the first common entry, which the LOOP stage reads back.
  if(z_n.equal_b(section_s,""))sw=RETURN_0;
  else{counter=1;sw_counter_b=true;((ii_data_l)z_n.get_n(z_n.common_a,0)).data_s="1";
       sw=COUNTER_SET;
  }

  // Each stage below is guarded by a test of the form CONSTANT>=sw. The first four guards are
  // separate ifs checked in sequence, so one pass can run several of them; the rest form an
  // else-if chain. Every command ends its pass by setting sw and continuing, and the loop stops
  // once sw exceeds CONTINUE.
  while(CONTINUE>=sw){
   sw_b=false;
   // SKIP_LOOP puts the loop into SKIP_NORMAL, so commands are parsed but not run until the next
   // ';' restores CONTINUE_NORMAL; NEXT-style commands and successful IF_ERROR_ commands use it.
   if(SKIP_LOOP>=sw){z_mt_n.trace_v(0,":(skip)");mode=SKIP_NORMAL;}
   if(LOOP>=sw){
    if(sw_counter_b){
     // While sw_counter_b is set, the counter is read back from the first common entry, so a value
     // stored there replaces it before the text is rebuilt; the next stage clears the flag.
     counter=z_n.to_int(((ii_data_l)z_n.get_n(z_n.common_a,0)).data_s,'+',1,0);
    }
   }
   if(COUNTER_SET>=sw){
    if(sw_counter_b){
     sw_counter_b=false;
     // Digit counts of counter, counter-1 and counter+1 as text; the counts from the previous
     // rebuild are kept in the counter_len_old_ fields.
     counter_len_0=z_n.length(""+counter);
     counter_len_m=z_n.length(""+(counter-1));
     counter_len_p=z_n.length(""+(counter+1));
     // The position only needs remapping when it is past the start and one of the three
     // substitutions changed length.
     if(0!=z_n.prog_n.i && (counter_len_0!=counter_len_old_0||
                       counter_len_m!=counter_len_old_m||
                       counter_len_p!=counter_len_old_p) ){
      ix=ix2=ix3=0;
      // Walks section_s with ix while ix2 follows the same point in the old substituted text and
      // ix3 in the new one; a $$, $- or $+ token advances ix2 and ix3 by its old and new length
      // less one, the loop step adding the last one. With 'A$$B{' and counter 9 to 10, old
      // position 3 (the '{' of 'A9B{') becomes 4, the '{' of 'A10B{'.
      for(;ix2<z_n.prog_n.i;ix++,ix2++,ix3++){
       if('$'==z_n.get_c(section_s,ix) && ix+1<z_n.length(section_s)){
        if('$'==z_n.get_c(section_s,ix+1)){
         ix++;
         ix2+=counter_len_old_0-1;
         ix3+=counter_len_0-1;
        }else if('-'==z_n.get_c(section_s,ix+1)){
         ix++;
         ix2+=counter_len_old_m-1;
         ix3+=counter_len_m-1;
        }else if('+'==z_n.get_c(section_s,ix+1)){
         ix++;
         ix2+=counter_len_old_p-1;
         ix3+=counter_len_p-1;
        }
       }
      }
      // The command position is moved into the new text; tag positions shift as well, so sw_tag_b
      // is cleared to force a rescan.
      z_n.prog_n.i=ix3;
      sw_tag_b=false;
     }
     // Rebuilds the running text from section_s each time: $$ becomes counter, $- counter-1 and $+
     // counter+1, $$ being replaced first. With counter 9, 'X$-Y$$Z$+' reads 'X8Y9Z10'.
     z_n.prog_s_n.s=z_n.replace_s(
                    z_n.replace_s(
                    z_n.replace_s(section_s,"$$",""+counter)
                      ,"$-",""+(counter-1))
                      ,"$+",""+(counter+1));
     // Saved so the next counter change is measured against these lengths.
     counter_len_old_0=counter_len_0;
     counter_len_old_m=counter_len_m;
     counter_len_old_p=counter_len_p;
    }
   }
   if(COUNTER_NOT_SET>=sw){
    // Tags are indexed once per text version: on the first pass and after a counter length change.
    if(!sw_tag_b){
     // Saves the current position, since the scan below moves z_n.prog_n.i from 0 to the end.
     ix=z_n.prog_n.i;
     z_n.clear_v(tag_name_a);
     z_n.clear_v(tag_index_a);
     z_n.prog_n.i=0;
     // Reads words up to any of { } : ; *. A word ending at ':' is a tag definition; words ending
     // at the other delimiters are passed over.
     while(z_n.prog_word_b(cmd_s_n,"{}:;*")){
      if(':'==z_n.prog_c_n.c){
       if(!z_n.equal_b(cmd_s_n.s,"")){
        // Only the part after the last newline, trimmed and passed through z_mt_n.edit_b, is the
        // tag name, so a line break separates a tag from the text before it; storing it
        // upper-cased makes JUMP and BACK match names case-insensitively.
        ix2=z_n.last_index(cmd_s_n.s,'\n');
        cmd_s_n.s=z_n.trim_s(z_n.substring_s(cmd_s_n.s,ix2+1));
        z_mt_n.edit_b(cmd_s_n,cmd_s_n.s);
        z_n.add_v(tag_name_a,z_n.upper_s(cmd_s_n.s));
        z_n.add_v(tag_index_a,z_n.prog_n.i);
       }
       else{
        // A ':' with no word before it stops the section with an error quoting the next 25
        // characters.
        z_n.err_s="tag is null(:"+z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i,25)+")";
        sw=ABORT;sw_b=true;break;}
      }
      // After '{' the scan reads straight to '}', so a ':' inside an operand never defines a tag.
      if('{'==z_n.prog_c_n.c)z_n.prog_word_b(cmd_s_n,"}");
     }
     if(sw_b)continue;
     z_n.err_s="";
     sw_tag_b=true;
     // Back to the saved position; the tag table now matches the current text.
     z_n.prog_n.i=ix;
    }

    // Start of the command about to be read, kept for err3_s.
    prog_cmd=z_n.prog_n.i;
    // When no delimiter is found, only blank text or a newline may remain and the section ends
    // with RETURN_0; any other leftover is a command without '{' and becomes ABORT_CMD.
    if(!z_n.prog_word_b(cmd_s_n,"{:;*"))
     if(z_n.equal_b(cmd_s_n.s,"",z_n.new_line_s()))sw=RETURN_0;
     else sw=ABORT_CMD;
    else{
     cmd_s_n.s=z_n.upper_s(cmd_s_n.s);
     sw_continue	=0;
     // Each command starts with the IF_ERROR control setting; an IF_ERROR_ prefix below forces it
     // to 1.
     sw_if_error	=  z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR];
     // A ':' closes a tag already indexed and a '*' is passed over likewise; neither runs
     // anything.
     if(z_n.equal_b(z_n.prog_c_n.c,':','*'))sw=LOOP;
     else{
      if(';'==z_n.prog_c_n.c){
       // The position after each ';' is where BACK{} returns, the start of the statement that
       // follows.
       cnt_back_null=z_n.prog_n.i;
       // JUMP{} sets sw_jump_null, so the ';' that ends the JUMP only clears it, leaves mode at
       // SKIP_NORMAL, and skipping lasts to the next ';'.
       if(1==sw_jump_null)sw_jump_null=0;
       else{
        // An IF result holds only for the command read next, so a ';' straight after IF{...} is an
        // error; the guarded command must follow with no ';' between.
        if(z_n.equal_b(mode,CONTINUE_IF,SKIP_IF)){z_n.err_s="find \";\" (IF...{...})";sw=ABORT;
         continue;
        }
        // A failing IF_ERROR_ command sets mode IF_ERROR; reaching ';' before a handler command
        // means the failure stands, as ERR when the C_ERROR control is set and ABORT when it is 0.
        if(z_n.equal_b(mode,IF_ERROR)){
         if(0==z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_ERROR]){
          sw=ABORT;
          continue;
         }
         sw=ERR;
         continue;
        }
        // A ';' ends the statement, which also ends SKIP_NORMAL skipping.
        mode=CONTINUE_NORMAL;
       }
      }
      // A command right after a failing IF_ERROR_ command runs as its handler.
      if(z_n.equal_b(mode,IF_ERROR))mode=CONTINUE_NORMAL;
      // A word without '{' is only accepted when blank, such as the text left before a ';';
      // anything else aborts with the word as the message.
      if('{'!=z_n.prog_c_n.c)
       if(z_n.equal_b(cmd_s_n.s,"","\n"))sw=LOOP;
       else{z_n.err_s=cmd_s_n.s;sw=ABORT;}
      else if(z_n.equal_b(cmd_s_n.s,"")){
       // A '{' with no name before it is an error.
       z_n.err_s="command is space {"+z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);sw=ABORT;
      }else{
       // The IF result is used by the command after it: CONTINUE_IF lets it run, while SKIP_IF
       // becomes SKIP_NORMAL, which lasts to the next ';', so a false IF skips the rest of its
       // statement. IF{a}IF{b}CMD{} therefore runs CMD only when both hold.
       if(CONTINUE_IF==mode)mode=CONTINUE_NORMAL;
       else if(SKIP_IF==mode)mode=SKIP_NORMAL;
       // sw_text_b is still the previous command's setting here: when it was left true,
       // text_sx[1..7] receive that command's original operands before opt_org_sx is overwritten
       // below; commands that clear the flag leave text_sx as it was.
       if(z_mt_n.program_n.sw_text_b){
        for(next_i=1;next_i<8;next_i++){
         z_mt_n.program_n.text_sx[next_i]		= z_mt_n.program_n.opt_org_sx[next_i];
        }
       }
       // Parses operand 1 into prog_edit_s_n (edited) and prog_edit_org_s_n (as written); the flag
       // passed is true for HEAD, BODY and BODY_FORM.
       edit_ok_b=prog_edit1_b(z_n.equal_b(cmd_s_n.s,"HEAD","BODY","BODY_FORM"));
       opt1_s=prog_edit_s_n.s;
       z_mt_n.program_n.opt_org_sx[1]=prog_edit_org_s_n.s;
       // err21_s collects the command with each operand, the edited form when it is not empty, for
       // messages.
       z_n.err21_s=cmd_s_n.s+"{"+(z_n.equal_b(prog_edit_s_n.s,"") ? prog_edit_org_s_n.s : prog_edit_s_n.s)+"}";
       // A parse failure only stops the section in CONTINUE_NORMAL; skipped commands are parsed
       // just to move past them.
       if(!edit_ok_b)
        if(CONTINUE_NORMAL==mode){sw=ABORT;continue;}
       // err11_s keeps the last command text other than ERROR, BACK, JUMP and the *_CLOSE
       // commands; ERROR{} with no operand adds it to err_s.
       if(!z_n.equal_b(cmd_s_n.s,"ERROR","BACK","JUMP") && !z_n.ends_with_b(cmd_s_n.s,"_CLOSE"))
        z_n.err11_s=cmd_s_n.s+"{"+prog_edit_org_s_n.s+"}";
       if(CONTINUE_NORMAL==mode)z_mt_n.trace_v(0,"="+cmd_s_n.s+"{"+z_n.replace_rn_s(opt1_s,' ')+"}");
       cmd2_s=cmd_s_n.s;
       // RESTORE_DB_ is stripped after copying program_n.restore_db_s into z_mt_n; the length test
       // requires something after the prefix.
       if(11<z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s,"RESTORE_DB_")){
        z_mt_n.restore_db_s=z_mt_n.program_n.restore_db_s;
        cmd2_s=z_n.substring_s(cmd2_s,11);
       }
       // IF_ERROR_ is stripped to set sw_if_error, except in names starting IF_ERROR_IF or ending
       // _NEXT, BACK, EXIT, EXIT2, EXIT3 or JUMP, which keep their full text; IF_ERROR_SQL, for
       // example, runs SQL with sw_if_error 1. Only one of IF_ERROR_ and CONTINUE_ is stripped.
       if(9<z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s,"IF_ERROR_")
          && !z_n.starts_with_b(cmd2_s,"IF_ERROR_IF")
          && !z_n.ends_with_b(cmd2_s,"_NEXT")
          && !z_n.ends_with_b(cmd2_s,"BACK")
          && !z_n.ends_with_b(cmd2_s,"EXIT")
          && !z_n.ends_with_b(cmd2_s,"EXIT2")
          && !z_n.ends_with_b(cmd2_s,"EXIT3")
          && !z_n.ends_with_b(cmd2_s,"JUMP")
          ){
        sw_if_error=1;
        cmd2_s=z_n.substring_s(cmd2_s,9);
       }else if(9<z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s,"CONTINUE_")){
        sw_continue=1;
        cmd2_s=z_n.substring_s(cmd2_s,9);
       }
       // DBO_, LOGIN_ and OUT_ set the user class passed to the SQL and file calls, and the
       // remaining name must pass menu_check_b; without a prefix usr_s is z_n.inp_out_s.
       if(4<z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s,"DBO_")){
        usr_s="DBO";
        cmd2_s=z_n.substring_s(cmd2_s,4);
        if(!z_mt_n.menu_check_b(cmd2_s+"{")){
         sw=ABORT;continue;
        }
       }else if(6<z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s,"LOGIN_")){
        usr_s="LOGIN";
        cmd2_s=z_n.substring_s(cmd2_s,6);
        if(!z_mt_n.menu_check_b(cmd2_s+"{")){
         sw=ABORT;continue;
        }
       }else if(4<z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s,"OUT_")){
        usr_s="OUT";
        cmd2_s=z_n.substring_s(cmd2_s,4);
        if(!z_mt_n.menu_check_b(cmd2_s+"{")){
         sw=ABORT;continue;
        }
       }else{
        usr_s=z_n.inp_out_s;
       }
       // For REPLACE commands o_o_s is opt1 plus '.' when db_c is 'P', the last dot-separated part
       // of opt1 plus '.' when it is 'F' ('S.T' gives 'T.'), and 'O.' otherwise; it later replaces
       // '*O*.' in operand 5.
       if(z_n.starts_with_b(cmd2_s,"REPLACE")){
        z_mt_n.program_n.o_o_s=((('P'==z_n.db_c)?opt1_s:"O")+".");
        if('F'==z_n.db_c){
         part_sx=z_n.split_sx(opt1_s,'.');
         z_mt_n.program_n.o_o_s=part_sx[z_n.count(part_sx)-1]+".";}
       }
       if(z_n.equal_b(cmd2_s,"")){
        z_n.err_s="command is space "+z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);sw=ABORT;
       }else{
        // Per-command defaults: rc 0, file slot 1 and SQL result 2. sw_text_b is set here and
        // cleared by the commands whose operands are not to be copied into text_sx at the next
        // command.
        rc=0;
        file_ix=1;
        sql_ix=2;
        z_mt_n.program_n.sw_text_b=true;
        // Stage 1: commands that are complete after one operand. Each case checks mode after its
        // own operands are parsed, so a skipped command still consumes exactly its operands and
        // then goes to LOOP.
        switch(cmd2_s){
         // set_set_b(true) does the assignments; when it returns false the pass ends there.
         case "SET":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              if(!set_set_b(true))continue;
              break;
         // Outside CONTINUE_NORMAL, IF sets SKIP_IF so the command it guards is parsed and skipped
         // too.
         case "IF":case "IF_NOT":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){mode=SKIP_IF;sw=LOOP;continue;}
              sw_not_b=false;
              // A leading '!' that does not start '!=', '!/' or '!%' belongs to the left name and
              // is put back in front of it; edit indexes edit_s, the operand text being parsed.
              if( z_n.length(edit_s)>edit+2
              && '!'==z_n.get_c(edit_s,edit)
              && !z_n.equal_b(z_n.get_c(edit_s,edit+1)
                   ,'=','/','%')
                ){
               edit++;
               sw_not_b=true;
              }
              // The left name ends at the first operator character, left in edit_c.
              if(!edit_word_b(work_n,"=><!/%")){
               sw=ABORT;continue;
              }
              if(sw_not_b)work_n.s="!"+work_n.s;
              // Steps 0 and 1 read the left value; step 2, for an alternative with an empty left
              // side, reuses it, so IF{A=1,=2} is true when A is 1 or 2.
              step=0;
              while(true){
               if(1>=step){
                if(!get_data_b(w1_s_n,w_type_c_n,work_n.s)){
                 sw=ABORT;sw_b=true;break;}
                type_cx[0]=w_type_c_n.c;
                // type_ix becomes 1, using the right operand's type, when the left name starts
                // with '#', '!' or '@' after an optional '$'; one-character names keep the left
                // type.
                type_ix=0;if(1<z_n.length(work_n.s)){
                 if('$'==z_n.get_c(work_n.s,0))ix2=1;else ix2=0;
                 if(z_n.equal_b(z_n.get_c(work_n.s,ix2),'#','!','@'))type_ix=1;
                }
               }
               gt_i=eq_i=lt_i=0;
               match_s="";
               // The flags list the outcomes that count as true: '!<' means gt or eq, '!>' eq or
               // lt, '!=' gt or lt, and '!/' and '!%' negate starts-with and ends-with. '<>' and
               // '><' also mean not equal, '<=' and '>=' add eq, and any other delimiter is read
               // as '>'. A '!' followed by anything else aborts.
               if('!'==edit_c){
                if(edit_left_b("<"))gt_i=eq_i=1;
                else if(edit_left_b(">"))eq_i=lt_i=1;
                else if(edit_left_b("="))gt_i=lt_i=1;
                else if(edit_left_b("/"))match_s="/";
                else if(edit_left_b("%"))match_s="%";
                else{sw=ABORT;sw_b=true;break;}
               }
               else if('='==edit_c)eq_i=1;
               else if('/'==edit_c){eq_i=1;match_s="/";}
               else if('%'==edit_c){eq_i=1;match_s="%";}
               else if('<'==edit_c){lt_i=1;
                if(edit_left_b(">"))gt_i=1;
                else if(edit_left_b("="))eq_i=1;
               }
               else{
                gt_i=1;if(edit_left_b("<"))lt_i=1;
                else if(edit_left_b("="))eq_i=1;}
               // The right value ends at ',' when another alternative follows or at '}' for the
               // last one.
               if(!edit_word_b(work_n,",}")){sw=ABORT;sw_b=true;break;}
               if(!get_data_b(w2_s_n,w_type_c_n,work_n.s)){sw=ABORT;sw_b=true;break;}
               type_cx[1]=w_type_c_n.c;
               // Plain comparisons go to z_n.compare with the chosen type and outcome flags; the
               // text compare leaves in compare_n.s goes to w3_s_n, which the trace prints between
               // the two values.
               if(z_n.equal_b(match_s,"")){
                compare_n=new ii_zz_l();compare_n.s=w3_s_n.s;
                rc=z_n.compare(compare_n,w1_s_n.s,type_cx[type_ix]
                     ,gt_i,eq_i,lt_i,w2_s_n.s);
                w3_s_n.s=compare_n.s;
               }else{
                // '/' tests that the left value starts with the right one and '%' that it ends
                // with it, rc 0 meaning true; with eq_i 0, the '!' forms, the result is inverted
                // and w3_s_n becomes '!/' or '!%' for the trace.
                if(z_n.equal_b(match_s,"/")){
                 if(z_n.starts_with_b(w1_s_n.s,w2_s_n.s))rc=0;
                 else rc=1;
                }else{
                 if(z_n.ends_with_b(w1_s_n.s,w2_s_n.s))rc=0;
                 else rc=1;
                }
                if(0==eq_i){if(0==rc)rc=1;else rc=0;}
                w3_s_n.s=((0==eq_i)?"!":"")+match_s;
               }
               z_mt_n.trace_v(0,":("+type_cx[type_ix]+")\""+w1_s_n.s
               +"\""+w3_s_n.s+"\""+w2_s_n.s+"\"");
               // The first true alternative decides: the guarded command will run, unless
               // IF_NOT_CHECK inverts the result.
               if(0==rc){
                mode=CONTINUE_IF;sw=IF_NOT_CHECK;sw_b=true;break;
               }
               // rc 9 from compare aborts the section.
               if(9==rc){sw=ABORT;sw_b=true;break;}
               // No alternative was true by the time '}' is reached.
               if('}'==edit_c){mode=SKIP_IF;sw=IF_NOT_CHECK;sw_b=true;break;}
               sw_not_b=false;
               // Next alternative, with the same '!' handling as the first left name.
               if( z_n.length(edit_s)>edit+2
                   && '!'==z_n.get_c(edit_s,edit)
                   && !z_n.equal_b(z_n.get_c(edit_s,edit+1)
                                   ,'=','/','%')
                 ){
                edit++;
                sw_not_b=true;
               }
               if(!edit_word_b(work_n,"=><!/%")){
                sw=ABORT;sw_b=true;break;
               }
               if(sw_not_b)work_n.s="!"+work_n.s;
               // An empty left name makes the next comparison reuse the previous left value.
               if(!z_n.equal_b(work_n.s,""))step=1;else step=2;
              }
              if(sw_b)continue;
              break;
         // JUMP{} with no tag skips to the second ';'; see sw_jump_null.
         case "JUMP":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              if(z_n.equal_b(opt1_s,"")){
                 sw=SKIP_LOOP;sw_jump_null=1;
                 continue;
              }
              opt1_s=z_n.upper_s(opt1_s);
              // Looks through tags in scan order and takes the first with a position beyond the
              // current one, so JUMP only moves forward and an earlier tag of the same name is
              // ignored.
              for(ix=0;z_n.count(tag_name_a)>ix;ix++){
               if(z_n.equal_b(opt1_s,(string)z_n.get_n(tag_name_a,ix)) && (int)z_n.get_n(tag_index_a,ix)>z_n.prog_n.i){
                z_n.prog_n.i=(int)z_n.get_n(tag_index_a,ix);sw=LOOP;sw_b=true;break;}
              }
              if(sw_b)continue;
              // No later tag of that name stops the section.
              z_n.err_s="not found (tag) \""+opt1_s+":\"";sw=ABORT;
              continue;
         case "BACK":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // BACK{} returns to the position after the last ';', the start of the statement
              // holding the BACK, so a statement IF{...}BACK{}; repeats until the IF is false. A
              // named BACK searches from the last tag down for the first one before the current
              // position, the nearest earlier tag of that name.
              if(z_n.equal_b(opt1_s,"")){
               sw=LOOP;z_n.prog_n.i=cnt_back_null;continue;
              }
              opt1_s=z_n.upper_s(opt1_s);
              for(ix=z_n.count(tag_name_a)-1;!(0>ix);ix--){
               if(z_n.equal_b(opt1_s,(string)z_n.get_n(tag_name_a,ix)) && (int)z_n.get_n(tag_index_a,ix)<z_n.prog_n.i){
                z_n.prog_n.i=(int)z_n.get_n(tag_index_a,ix);sw=LOOP;sw_b=true;break;}
              }
              if(sw_b)continue;
              z_n.err_s="not found (tag) \""+opt1_s+":\"";sw=ABORT;
              continue;
         // COMPUTE and COMPUTE_CUT differ only in the argument to compute, 0 or 1; CHECK_RC maps
         // its result.
         case "COMPUTE":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              rc=compute(0);
              sw=CHECK_RC;
              continue;
         case "COMPUTE_CUT":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              rc=compute(1);
              sw=CHECK_RC;
              continue;
         case "EXIT":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // EXIT{} ends this section with 0.
              if(z_n.equal_b(opt1_s,"")){sw=RETURN_0;continue;}
              opt1_s=z_n.upper_s(opt1_s);
              // _END sets sw_program to one less than the length of program_list_n.a.
              if(z_n.equal_b(opt1_s,"_END")){
               z_n.sw_program=z_n.count(z_mt_n.program_list_n.a)-1;sw=RETURN_0;continue;
              }
              // A sign is skipped before the number is read; if the rest is not a number, the
              // operand goes to program_n.exit_b as a name.
              if(z_n.equal_b(z_n.get_c(opt1_s,0),'-','+'))ix=1;else ix=0;
              ix=z_n.to_int(z_n.substring_s(opt1_s,ix),'+',0,0);
              if(z_n.return_b){
               // EXIT{+1} is accepted only as exactly +1, only when section was called with kind
               // '?', and not while now_kind_s is END or SQL; it sets sw_program to -2.
               if('+'==z_n.get_c(opt1_s,0)){
                    if(1!=ix){z_n.err_s="bad number \"EXIT{"+ix+"}\"";sw=ABORT;continue;}
                    if(!z_n.equal_b(in_kind_s,"?")){z_n.err_s="not use ("+in_kind_s+") \"EXIT{+1}\"";sw=ABORT;continue;}
                    if(z_n.equal_b(z_mt_n.program_n.now_kind_s,"END","SQL")){z_n.err_s="not use ("+z_mt_n.program_n.now_kind_s+") \"EXIT{+1};\"";sw=ABORT;continue;}
                    z_n.sw_program=-2;sw=RETURN_0;continue;
               }
               // EXIT{-n} counts back from the list length, floored at 0: with 5 programs listed,
               // EXIT{-2} sets 3. EXIT{n} sets n directly and may not exceed the length.
               if('-'==z_n.get_c(opt1_s,0)){z_n.sw_program=z_n.count(z_mt_n.program_list_n.a)-ix;if(0>z_n.sw_program)z_n.sw_program=0;}
               else{
                if(ix>z_n.count(z_mt_n.program_list_n.a)){
                 z_n.err_s="orver \"EXIT["+ix+"]\">"+z_n.count(z_mt_n.program_list_n.a);sw=ABORT;continue;
                }
                z_n.sw_program=ix;
               }
               sw=RETURN_0;continue;
              }
              // A named EXIT is resolved by exit_b and flagged with sw_exit 1.
              if(!z_mt_n.program_n.exit_b(opt1_s,cmd2_s)){sw=ABORT;continue;}
              z_mt_n.sw_exit=1;sw=RETURN_0;
              continue;
         case "EXIT2":case "EXIT3":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              opt1_s=z_n.upper_s(opt1_s);
              if(z_n.equal_b(opt1_s,"")){
               // EXIT2{} and EXIT3{} with no operand target the next item of now_a, which must
               // exist, and only while now_kind_s is DATA or SET; a name goes through exit_b,
               // which sets exit_cnt.
               if(z_mt_n.program_n.now_cnt+1<z_n.count(z_mt_n.program_n.now_a) && z_n.equal_b(z_mt_n.program_n.now_kind_s,"DATA","SET"))z_mt_n.program_n.exit_cnt=z_mt_n.program_n.now_cnt+1;
               else{z_n.err_s="bad (last data) ("+cmd2_s+"{})";sw=ABORT;continue;}
              }else if(!z_mt_n.program_n.exit_b(opt1_s,cmd2_s)){
               sw=ABORT;continue;
              }
              // The target item may not have mark2_c 'O' or 'N'.
              if(z_n.equal_b(((ii_data_l)z_n.get_n(z_mt_n.program_n.now_a,z_mt_n.program_n.exit_cnt)).mark2_c,'O','N')){
               z_n.err_s="bad (mark2 in('O','N')["+((ii_data_l)z_n.get_n(z_mt_n.program_n.now_a,z_mt_n.program_n.exit_cnt)).name_s+"]";sw=ABORT;continue;
              }
              // sw_exit records which form ran, 2 or 3.
              z_mt_n.sw_exit=z_n.equal_b(cmd2_s,"EXIT2")?2:3;
              sw=RETURN_0;
              continue;
         case "SQL":
              // Menu jobs (program_c 'M') refuse SQL; this test comes before the mode test, so it
              // applies even while skipping.
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              rc=z_mt_n.sql_n.sql_usr(opt1_s,usr_s);
              // sql_count_123 keeps the affected row count; SQL_REAL_TEST and UPDATE set it too.
              z_n.sql_count_123=z_n.db_affected_cnt;
              sw=SQL_CHECK_RC;
              continue;
         case "SQL1":case "SQL2":
              if(z_n.equal_b(cmd2_s,"SQL1"))sql_ix=1;
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // SQL1 and SQL2 fetch into their own arrays. sw_sql_ix marks the slot as filled for
              // SQL1_FIRST and SQL1_NEXT, the read position is reset, and sql_limit_org is moved
              // into z_n.sql_limit and cleared, so a limit applies to one query only.
              sql_data_a=1==sql_ix?z_mt_n.program_n.sql1_a:z_mt_n.program_n.sql2_a;
              z_mt_n.program_n.sw_sql_ix[sql_ix]=1;
              z_n.sql_limit=z_mt_n.program_n.sql_limit_org;
              z_mt_n.program_n.sql_limit_org=0;
              z_mt_n.program_n.sql_cnt_ix[sql_ix]=0;
              rc=z_mt_n.sql_n.sql_usr(sql_data_a,opt1_s,usr_s);
              // Row and column counts are kept per slot; SQL_NEXT uses the column count to step
              // through the flat value array.
              z_mt_n.program_n.sql_record_cnt_ix[sql_ix]=z_n.db_record_cnt;
              z_mt_n.program_n.sql_column_cnt_ix[sql_ix]=z_n.db_column_cnt;
              sw=CHECK_RC;
              continue;
         // Builds the menu query itself for result slot 1 and runs it through sql_dbo_zzzz; every
         // value placed between quotes goes through sql_literal_s.
         case "SQL1_MENU":
              sql_ix=1;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // Characters 4-5 and 6-7 of job_s are menu levels, '00' meaning unset: at level 1
              // rows up to opt1 in SYSTEM_MENU1 are listed, at level 2 the job's MENU1 with MENU2
              // up to opt1, otherwise MENU3 up to opt1 under the job's MENU1 and a MENU2 of '00'
              // or the job's. w1_s_n names the level column selected first.
              if(z_n.equal_b(z_n.substring_s(z_n.job_s,4,2),"00")){
               w1_s_n.s="1";w2_s_n.s="<='"+sql_literal_s(opt1_s)+"' AND SYSTEM_MENU2='00' AND SYSTEM_MENU3='00'";
              }else if(z_n.equal_b(z_n.substring_s(z_n.job_s,6,2),"00")){
               w1_s_n.s="2";w2_s_n.s="='"+sql_literal_s(z_n.substring_s(z_n.job_s,4,2))
                                   +"' AND SYSTEM_MENU2<='"+sql_literal_s(opt1_s)+"' AND SYSTEM_MENU3='00'";
              }else{
               w1_s_n.s="3";w2_s_n.s="='"+sql_literal_s(z_n.substring_s(z_n.job_s,4,2))
                                   +"' AND SYSTEM_MENU2 in('00','"+sql_literal_s(z_n.substring_s(z_n.job_s,6,2))+"') AND SYSTEM_MENU3<='"+sql_literal_s(opt1_s)+"'";
              }
              // With person_security_s set, a CASE marks each row '-', '+' or '*' from the row's
              // SYSTEM_SECURITY and SYSTEM_PERMISSION and from person and group grants whose begin
              // and end dates enclose now8_s; the '+' branch is only added when test_s is not REAL
              // and the person is not GUEST. Without a security value every row gets '='.
              if('H'!=z_n.db_c){
               w3_s_n.s="SELECT SYSTEM_MENU"+w1_s_n.s
                        +",SYSTEM_MENU1,SYSTEM_MENU2,SYSTEM_MENU3,SYSTEM_MENU,SYSTEM_SECURITY,"
                        +(!z_n.equal_b(z_n.person_security_s,"")?
                       "CASE WHEN SYSTEM_SECURITY IN('X',' ') OR ('"+sql_literal_s(z_n.person_security_s)+"'='ADMIN' OR SYSTEM_SECURITY='P' AND '"+sql_literal_s(z_n.person_security_s)+"'='PERSON') AND SYSTEM_PERMISSION IN('ZZZZ','"+sql_literal_s(z_n.person_permission_s)+"')"
                      +  " OR (EXISTS (SELECT 'A' FROM "
                      +   z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_J_TABLE X2 WHERE "+z_mt_n.db_n.cl_s+"SYSTEM_MENU0"
                      +   z_mt_n.db_n.c_s+"SYSTEM_MENU1"+z_mt_n.db_n.c_s+"SYSTEM_MENU2"+z_mt_n.db_n.c_s+"SYSTEM_MENU3"+z_mt_n.db_n.cr_s
                      +  "=SYSTEM_JOB AND SYSTEM_PERSON='"+sql_literal_s(z_n.person_s)+"' AND X2.Z_CANCEL=' ' AND (SYSTEM_END_DATE=' ' OR SYSTEM_END_DATE>="+z_mt_n.db_n.now8_s+") AND (SYSTEM_BEGIN_DATE=' ' OR SYSTEM_BEGIN_DATE<="+z_mt_n.db_n.now8_s+"))"
                      +  " OR EXISTS (SELECT 'A' FROM "
                      +   z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_G_J_TABLE X2 WHERE "+z_mt_n.db_n.cl_s+"SYSTEM_MENU0"
                      +  z_mt_n.db_n.c_s+"SYSTEM_MENU1"+z_mt_n.db_n.c_s+"SYSTEM_MENU2"+z_mt_n.db_n.c_s+"SYSTEM_MENU3"+z_mt_n.db_n.cr_s
                      +  "=SYSTEM_JOB  AND X2.Z_CANCEL=' ' AND EXISTS (SELECT 'A' FROM "
                      +  z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_G_TABLE X3 WHERE X3.SYSTEM_GROUP=X2.SYSTEM_GROUP AND X3.SYSTEM_PERSON='"+sql_literal_s(z_n.person_s)+"' AND X3.Z_CANCEL=' ' AND (SYSTEM_END_DATE=' ' OR SYSTEM_END_DATE>="+z_mt_n.db_n.now8_s+") AND (SYSTEM_BEGIN_DATE=' ' OR SYSTEM_BEGIN_DATE<="+z_mt_n.db_n.now8_s+")))) THEN '-' "
                      +(!z_n.equal_b(z_n.test_s,"REAL") && !z_n.equal_b(z_n.person_security_s,"GUEST")?
                       "WHEN ('"+sql_literal_s(z_n.person_permission_s)+"' IN ('ZZZZ',SYSTEM_PERMISSION) OR SYSTEM_PERMISSION IN('ZZZZ','"+sql_literal_s(z_n.person_permission_s)+"')) AND ('A'<>SYSTEM_SECURITY OR 'ADMIN'='"+sql_literal_s(z_n.person_security_s)+"') THEN '+' ":"")
                      +  "ELSE '*' END":"'='");
               // Rows come from the job's SYSTEM_MENU0 (job_s characters 0-3) in the current
               // language, together with its rows whose MENU1 and MENU2 are '00' and MENU3 98 or
               // 99; TEST rows are included unless test_s is REAL. ORDER BY 2,3,4 sorts by MENU1,
               // MENU2 and MENU3.
               w3_s_n.s=w3_s_n.s+" FROM "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_MENU_TABLE X1 WHERE SYSTEM_LANG='"
                        +sql_literal_s(z_n.lang_s)+"' AND (SYSTEM_MENU0='"+sql_literal_s(z_n.substring_s(z_n.job_s,0,4))+"' AND (SYSTEM_MENU1"
                        +w2_s_n.s+" OR SYSTEM_MENU1='00' AND SYSTEM_MENU2='00') OR SYSTEM_MENU0='"+sql_literal_s(z_n.substring_s(z_n.job_s,0,4))+"' AND SYSTEM_MENU1='00' AND SYSTEM_MENU2='00' AND SYSTEM_MENU3 IN('98','99')) AND SYSTEM_TEST IN(' '"
                        +(z_n.equal_b(z_n.test_s,"REAL")?"":",'TEST'")+") AND Z_CANCEL=' ' ORDER BY 2,3,4";
              }else{
               // For db_c 'H' the same marks come from LEFT OUTER JOINs on the person grant table
               // (X2) and the group grant table (X3, filtered through X4) instead of EXISTS
               // subqueries; a matching join row gives '-'.
               w3_s_n.s="SELECT SYSTEM_MENU"+w1_s_n.s
                        +",SYSTEM_MENU1,SYSTEM_MENU2,SYSTEM_MENU3,SYSTEM_MENU,SYSTEM_SECURITY,"
                        +(!z_n.equal_b(z_n.person_security_s,"")?
                       "CASE WHEN SYSTEM_SECURITY IN('X',' ') OR ('"+sql_literal_s(z_n.person_security_s)+"'='ADMIN' OR SYSTEM_SECURITY='P' AND '"+sql_literal_s(z_n.person_security_s)+"'='PERSON') AND SYSTEM_PERMISSION IN('ZZZZ','"+sql_literal_s(z_n.person_permission_s)+"')"
                      +  " OR X2.SYSTEM_JOB IS NOT NULL OR X3.SYSTEM_JOB IS NOT NULL THEN '-' "
                      +(!z_n.equal_b(z_n.test_s,"REAL") && !z_n.equal_b(z_n.person_security_s,"GUEST")?
                       "WHEN ('"+sql_literal_s(z_n.person_permission_s)+"' IN ('ZZZZ',SYSTEM_PERMISSION) OR SYSTEM_PERMISSION IN('ZZZZ','"+sql_literal_s(z_n.person_permission_s)+"')) AND ('A'<>SYSTEM_SECURITY OR 'ADMIN'='"+sql_literal_s(z_n.person_security_s)+"') THEN '+' ":"")
                      +  "ELSE '*' END":"'='");
               w3_s_n.s=w3_s_n.s+" FROM "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_MENU_TABLE X1 LEFT OUTER JOIN "
                      +z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_J_TABLE X2 ON "+z_mt_n.db_n.cl_s+"SYSTEM_MENU0"
                      +z_mt_n.db_n.c_s+"SYSTEM_MENU1"+z_mt_n.db_n.c_s+"SYSTEM_MENU2"+z_mt_n.db_n.c_s+"SYSTEM_MENU3"+z_mt_n.db_n.cr_s
                      +"=X2.SYSTEM_JOB AND X2.SYSTEM_PERSON='"+sql_literal_s(z_n.person_s)
                      +"' AND X2.Z_CANCEL=' ' AND (X2.SYSTEM_END_DATE=' '   OR X2.SYSTEM_END_DATE  >="+z_mt_n.db_n.now8_s
                      +") AND (X2.SYSTEM_BEGIN_DATE=' ' OR X2.SYSTEM_BEGIN_DATE<="+z_mt_n.db_n.now8_s
                      +")  LEFT OUTER JOIN "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_G_J_TABLE X3 ON "+z_mt_n.db_n.cl_s+"SYSTEM_MENU0"
                      +z_mt_n.db_n.c_s+"SYSTEM_MENU1"+z_mt_n.db_n.c_s+"SYSTEM_MENU2"+z_mt_n.db_n.c_s+"SYSTEM_MENU3"+z_mt_n.db_n.cr_s
                      +"=X3.SYSTEM_JOB  AND X3.Z_CANCEL=' ' AND EXISTS (SELECT 'A' FROM "
                      +z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_G_TABLE X4 WHERE X4.SYSTEM_GROUP=X3.SYSTEM_GROUP AND X4.SYSTEM_PERSON='"+sql_literal_s(z_n.person_s)
                      +"' AND X4.Z_CANCEL=' ' AND (X4.SYSTEM_END_DATE=' '   OR X4.SYSTEM_END_DATE>="+z_mt_n.db_n.now8_s+") AND (X4.SYSTEM_BEGIN_DATE=' ' OR X4.SYSTEM_BEGIN_DATE<="+z_mt_n.db_n.now8_s
                      +"))  WHERE SYSTEM_LANG='"+sql_literal_s(z_n.lang_s)+"' AND (SYSTEM_MENU0='"+sql_literal_s(z_n.substring_s(z_n.job_s,0,4))+"' AND (SYSTEM_MENU1"
                      +w2_s_n.s+" OR SYSTEM_MENU1='00' AND SYSTEM_MENU2='00') OR SYSTEM_MENU0='"+sql_literal_s(z_n.substring_s(z_n.job_s,0,4))+"' AND SYSTEM_MENU1='00' AND SYSTEM_MENU2='00' AND SYSTEM_MENU3 IN('98','99')) AND SYSTEM_TEST IN(' '"
                        +(z_n.equal_b(z_n.test_s,"REAL")?"":",'TEST'")+") AND X1.Z_CANCEL=' ' ORDER BY 2,3,4";
              }
              // The result goes to sql1_a, the array SQL1 uses, so SQL1_NEXT reads it.
              opt1_s=w3_s_n.s;
              sql_data_a=z_mt_n.program_n.sql1_a;
              z_mt_n.program_n.sw_sql_ix[sql_ix]=1;
              z_mt_n.program_n.sql_cnt_ix[sql_ix]=0;
              rc=z_mt_n.sql_n.sql_dbo_zzzz(sql_data_a,opt1_s);
              z_mt_n.program_n.sql_record_cnt_ix[sql_ix]=z_n.db_record_cnt;
              z_mt_n.program_n.sql_column_cnt_ix[sql_ix]=z_n.db_column_cnt;
              sw=CHECK_RC;
              continue;
         case "SQL1_FIRST":case "SQL2_FIRST":
              if(z_n.equal_b(cmd2_s,"SQL1_FIRST"))sql_ix=1;
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // SQL1_FIRST only rewinds: it needs an earlier SQL1 or SQL2 (sw_sql_ix 1) and resets
              // the read position to the first value.
              if(1!=z_mt_n.program_n.sw_sql_ix[sql_ix]){
               sw=ABORT;z_n.err_s="not after (SQL"+sql_ix+")";continue;}
              z_mt_n.program_n.sql_cnt_ix[sql_ix]=0;
              sw=CHECK_RC;
              continue;
         case "SQL1_NEXT":case "SQL2_NEXT":
              if(z_n.equal_b(cmd2_s,"SQL1_NEXT"))sql_ix=1;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              if(1!=z_mt_n.program_n.sw_sql_ix[sql_ix]){
               sw=ABORT;z_n.err_s="not after (SQL"+sql_ix+")";continue;}
              // The SQL_NEXT stage then assigns one row to the names in the operand.
              sql_data_a=1==sql_ix?z_mt_n.program_n.sql1_a:z_mt_n.program_n.sql2_a;
              sw=SQL_NEXT;
              continue;
         case "DROP_TABLE":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              opt1_s=z_n.trim_s(opt1_s);
              // Trimmed; a name with an inner space, or no name, goes to ABORT_TABLE_SPACE.
              if(-1!=z_n.index(opt1_s,' ')||z_n.equal_b(opt1_s,"")){sw=ABORT_TABLE_SPACE;continue;}
              // CASCADE is added for db_c 'P' and 'F' and WITH PROGRAM for 'H'.
              rc=z_mt_n.sql_n.sql_usr("DROP TABLE "+opt1_s
                   +(z_n.equal_b(z_n.db_c,'P','F')?" CASCADE":"")
                   +('H'==z_n.db_c?" WITH PROGRAM":""),usr_s);
              // A table that does not exist counts as success, with the error text cleared.
              if(z_n.equal_b(z_n.db_i_error_s,"NOT_EXIST")){z_n.db_error_s="";rc=0;}
              sw=SQL_CHECK_RC;
              continue;
         case "SLEEP":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // The operand must be an integer; it is multiplied by 1000 for sleep_v.
              ix2=z_n.to_int(opt1_s,'+',0,0);
              if(!z_n.return_b){z_n.err_s="not numeric ("+opt1_s+")";sw=ABORT;continue;}
              z_n.sleep_v(ix2*1000);
              sw=CHECK_RC;
              continue;
         case "COMMAND":
              // Refused in time jobs (program_c 'T') before the mode test.
              if('T'==z_mt_n.program_c){sw=ABORT_PROGRAM;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              command_n=new ii_zz_l();
              command_n.s=opt1_s;
              // set_password_v gets command_n, a copy holding opt1_s; the text it leaves there has
              // line breaks turned to spaces and is run by z_n.command. A failure with no err_s
              // gets a message quoting opt1_s.
              z_mt_n.set_password_v(command_n);
              rc=z_n.command(z_n.replace_rn_s(command_n.s,' '));
              if(rc!=0 && ""==z_n.err_s )
                   z_n.err_s="error (command{"+opt1_s+"})";
              sw=CHECK_RC;
              continue;
         case "DIR":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // DIR opens a file list and DIR_DIR a directory list of the path from
              // get_tmp_file_s, 'F' and 'D' telling open_b which; the matching *_NEXT commands
              // read them.
              if(z_mt_n.program_n.dir_n.
                  open_b(z_mt_n.get_tmp_file_s(opt1_s),'F')
                        )rc=0;else rc=z_n.SW_ERROR;
              sw=CHECK_RC;
              continue;
         case "DIR_DIR":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              if(z_mt_n.program_n.
                 dir_dir_n.open_b(
                  z_mt_n.get_tmp_file_s(opt1_s),'D'
                      ))rc=0;
              else rc=z_n.SW_ERROR;
              sw=CHECK_RC;
              continue;
         case "DIR_DIR_NEXT":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // At the end of the list the statement carries on (LOOP); otherwise the entry is
              // stored in the one variable named in the operand, if any, and the rest of the
              // statement is skipped (SKIP_LOOP). A second name is an error.
              if(!z_mt_n.program_n.dir_dir_n.next_b()){sw=LOOP;continue;}
              if(!edit_word_b(w1_s_n,",}")){sw=ABORT;continue;}
              if(','==edit_c){z_n.err_s="find ','";sw=ABORT;continue;}
              if(!z_n.equal_b(w1_s_n.s,"")){
               if(!w_set_name_b(w1_s_n.s)){sw=ABORT;continue;}
               w_data_set_b(z_mt_n.program_n.dir_dir_n.dir_file_s);
              }
              sw=SKIP_LOOP;
              continue;
         case "DIR_NEXT":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // DIR_NEXT takes up to two names, for the file name and its last write time, an
              // empty name skipping that value. The end of the list lets the statement run on; a
              // file found skips the rest of it.
              if(!z_mt_n.program_n.dir_n.next_b()){sw=LOOP;continue;}
              if(!edit_word_b(w1_s_n,",}")){sw=ABORT;continue;}
              if(!z_n.equal_b(w1_s_n.s,"")){
               if(!w_set_name_b(w1_s_n.s)){sw=ABORT;continue;}
               w_data_set_b(z_mt_n.program_n.dir_n.dir_file_s);
              }
              if('}'==edit_c){sw=SKIP_LOOP;continue;}
              if(!edit_word_b(w1_s_n,",}")){sw=ABORT;continue;}
              if(','==edit_c){z_n.err_s="find ','";sw=ABORT;continue;}
              if(!z_n.equal_b(w1_s_n.s,"")){
               if(!w_set_name_b(w1_s_n.s)){sw=ABORT;continue;}
               w_data_set_b(z_mt_n.program_n.dir_n.last_write_time_s);
              }
              sw=SKIP_LOOP;
              continue;
         case "ERASE_DIR":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // A directory separator in the name is refused, so only entries directly in the temp
              // path can be removed.
              if(-1!=z_n.index(opt1_s,z_n.dir_s)){
               z_n.err_s="bad dir char \""+z_n.dir_s+"\"";rc=z_n.SW_ERROR;
              }else if(!z_n.delete_dir_b(z_n.get_tmp_path_s(z_n.dir_s)+opt1_s,cmd2_s+"{")){
               rc=z_n.SW_ERROR;
              }
              sw=CHECK_RC;
              continue;
         case "ERASE_FILE":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              if(-1!=z_n.index(opt1_s,z_n.dir_s)){
               z_n.err_s="bad file char \""+z_n.dir_s+"\"";rc=z_n.SW_ERROR;
              }else if(!z_n.delete_file_b(z_n.get_tmp_path_s(z_n.dir_s)+opt1_s,cmd2_s+"{")){
               rc=z_n.SW_ERROR;
              }
              sw=CHECK_RC;
              continue;
         case "ERROR":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // ERROR{text} fails with that text and ERROR{} with err_s plus err11_s. The SQL
              // session is rolled back first, and RETURN_1 makes the section return 1.
              error_text_s=!z_n.equal_b(opt1_s,"")?opt1_s:z_n.err_s+" "+z_n.err11_s;
              z_mt_n.sql_n.sql_close_v(z_n.ROLLBACK,1);
              z_n.err_s=error_text_s;
              z_mt_n.sw_err=z_n.SW_ERROR;
              sw=RETURN_1;
              continue;
         case "IF_FILE":case "IF_FILE_NOT":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){mode=SKIP_IF;sw=LOOP;continue;}
              // IF_FILE tests by opening the file for reading and closing it again; success lets
              // the guarded command run, and IF_FILE_NOT inverts that in IF_NOT_CHECK.
              if(read_n.open_b(z_mt_n.get_tmp_file_s(opt1_s),"/"))mode=CONTINUE_IF;
              else mode=SKIP_IF;
              read_n.close_v();
              sw=IF_NOT_CHECK;
              continue;
         case "IF_NAME":case "IF_NAME_NOT":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){mode=SKIP_IF;sw=LOOP;continue;}
              // IF_NAME is true when get_data_b finds the named value; its type is kept in
              // type_cx[0].
              if(z_mt_n.program_n.get_data_b(w1_s_n,w_type_c_n,opt1_s,1)){
               type_cx[0]=w_type_c_n.c;
               mode=CONTINUE_IF;}
              else mode=SKIP_IF;
              sw=IF_NOT_CHECK;
              continue;
         case "IF_TABLE":case "IF_TABLE_NOT":
              z_mt_n.program_n.sw_text_b=false;
              // The table name test runs before the mode test, so a bad name aborts even inside a
              // skipped branch.
              opt1_s=z_n.trim_s(opt1_s);
              if(-1!=z_n.index(opt1_s,' ')||z_n.equal_b(opt1_s,"")){
               sw=ABORT_TABLE_SPACE;continue;
              }
              if(CONTINUE_NORMAL!=mode){mode=SKIP_IF;sw=LOOP;continue;}
              // get_table returning 0 means the table exists; the columns it loaded are cleared
              // and table_found_v is called with the name.
              if(0==(rc=z_mt_n.sql_n.get_table(opt1_s,0,usr_s))){
               z_n.clear_v(z_mt_n.sql_n.table_a);
               table_found_v(opt1_s);
               mode=CONTINUE_IF;
              }else mode=SKIP_IF;
              sw=IF_NOT_CHECK;
              continue;
         case "MAKE_DIR":
              // Only file jobs (program_c 'F') may create directories.
              if('F'!=z_mt_n.program_c){sw=ABORT_PROGRAM;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              if(!z_n.make_directory_b(opt1_s,cmd2_s+"{")) rc=z_n.SW_ERROR;
              sw=CHECK_RC;
              continue;
         case "MESSAGE":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // MESSAGE only writes when the main program is TIME, logging opt1 with line breaks
              // as spaces, or err_s when opt1 is empty; elsewhere it just succeeds.
              if(z_n.equal_b(z_n.main_program_s,"TIME")){
                  z_mt_n.insert_time_log("",z_n.job_s,"",z_n.equal_b(opt1_s,"")?z_n.err_s:z_n.replace_rn_s(opt1_s,' '));
              }
              sw=CHECK_RC;
              continue;
         case "NOP":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              sw=CHECK_RC;
              continue;
         case "OUTPUT_CLEAR":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              output_clear_v();
              sw=CHECK_RC;
              continue;
         case "OUTPUT":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              rc=output();
              sw=SQL_CHECK_RC;
              continue;
         case "READ1_CLOSE":case "READ2_CLOSE":
              if(z_n.equal_b(cmd2_s,"READ1_CLOSE"))file_ix=0;
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              z_mt_n.program_n.read_nx[file_ix].close_v();
              sw=CHECK_RC;
              continue;
         case "READ1_NEXT":case "READ2_NEXT":
              if(z_n.equal_b(cmd2_s,"READ1_NEXT"))file_ix=0;
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // read returning 0 skips the rest of the statement, 1 lets it run, and any other
              // value aborts.
              if(0==(rc=read(z_mt_n.program_n.read_nx[file_ix]))){sw=SKIP_LOOP;continue;}
              if(1==rc){sw=LOOP;continue;}
              sw=ABORT;
              continue;
         case "SET_DICTIONARY":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              rc=z_mt_n.sql_n.set_dictionary(z_mt_n.program_n.table_a
                     ,opt1_s,usr_s,z_mt_n.program_n.job_permission_s);
              sw=CHECK_RC;
              continue;
         case "SQL_REAL_TEST":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              if(0!=(rc=z_mt_n.sql_n.sql_usr(opt1_s,usr_s))){sw=SQL_CHECK_RC;continue;}
              z_n.sql_count_123=z_n.db_affected_cnt;
              // After the first run, when both test_s and real_test_s are REAL, text_sx[1] is
              // edited again and run once more with real_test_s set to TEST, then set back to
              // REAL.
              if(z_n.equal_b(z_n.test_s,"REAL")
               && z_n.equal_b(z_n.real_test_s,"REAL")){
               z_n.real_test_s="TEST";
               edit_n=new ii_zz_l();
               if(!z_mt_n.edit_b(edit_n,z_mt_n.program_n.text_sx[1])){
                sw=ABORT;continue;
               }
               opt1_s=edit_n.s;
               rc=z_mt_n.sql_n.sql_usr(opt1_s,usr_s);
               z_n.real_test_s="REAL";
               sw=SQL_CHECK_RC;continue;
              }
              sw=SQL_CHECK_RC;
              continue;
         case "WRITE_SYSTEM":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // Needs setup mode (sw_setup 1) and an existing .CFG file for this server and
              // system, which is opened only as a test.
              if(1!=z_n.sw_setup){z_n.err_s="not setup";rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              if(!read_n.open_b(z_n.server_file_path_s()+z_n.dir_s+"BIN"+z_n.dir_s+z_n.server_name_s+"_"+z_n.system_s+".CFG","/")
                ){rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              read_n.close_v();
              system_write_n=new ii_write_l(z_n);
              if(!system_write_n.open_b(z_n.server_file_path_s()+z_n.dir_s+"BIN"+z_n.dir_s+z_n.server_name_s+"_"+z_n.system_s+".I","","UTF-8,W")){rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              // The operand is padded to 64 characters; the .I file gets one tab-separated line of
              // the current settings only when pwd64_s answers OK for it, and is opened for
              // writing and closed either way.
              opt1_s=z_n.pad_end_s(opt1_s,64);
              if(z_n.equal_b(ii_password_l.pwd64_s(opt1_s,z_n),"OK"))
                system_write_n.write_b(z_n.lang_s+"\t"+z_n.server_name_s+"\t"+z_n.system_s+"\t"+z_n.db_soft_s+"\t"+z_n.setup_s+"\t"+z_n.instance_s+"\t"+z_n.system_name_s+"\t"+z_n.password_real_s+"\t"+z_n.password_test_s+"\t"+z_n.password_link_s+"\t"+ii_password_l.pwd32set_s(opt1_s,z_n));
              system_write_n.close_v();
              sw=CHECK_RC;
              continue;
         // WRITE1 uses write slot 0 and WRITE2 slot 1; write() is given the slot.
         case "WRITE1":case "WRITE2":
              if(z_n.equal_b(cmd2_s,"WRITE1"))file_ix=0;
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              rc=write(z_mt_n.program_n.write_nx[file_ix]);
              sw=CHECK_RC;
              continue;
         case "WRITE1_CLOSE":case "WRITE2_CLOSE":
              if(z_n.equal_b(cmd2_s,"WRITE1_CLOSE"))file_ix=0;
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              z_mt_n.program_n.write_nx[file_ix].close_v();
              sw=CHECK_RC;
              continue;
         case "SERIALPORT1_CLOSE":case "SERIALPORT2_CLOSE":
              if(z_n.equal_b(cmd2_s,"SERIALPORT1_CLOSE"))file_ix=0;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // Closing an unopened port is not an error; the slot is set to null so
              // SERIALPORTn_OPEN can use it again.
              if(null!=z_mt_n.program_n.serialport_nx[file_ix]){
               z_mt_n.program_n.serialport_nx[file_ix].close_v();
               z_mt_n.program_n.serialport_nx[file_ix]=null;
              }
              sw=CHECK_RC;
              continue;
         case "SERIALPORT1_WRITE":case "SERIALPORT2_WRITE":
              if(z_n.equal_b(cmd2_s,"SERIALPORT1_WRITE"))file_ix=0;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // The operand is evaluated by get_data_b and its value written; a port never opened
              // aborts.
              if(!get_data_b(w1_s_n,w_type_c_n,opt1_s)){sw=ABORT;continue;}
              type_cx[0]=w_type_c_n.c;
              if(null==z_mt_n.program_n.serialport_nx[file_ix]){
               z_n.err_s="not open serialport";sw=ABORT;continue;
              }
              z_mt_n.program_n.serialport_nx[file_ix].write_b(w1_s_n.s);
              sw=CHECK_RC;
              continue;
         case "SERVER_PUT":
              if('T'==z_mt_n.program_c){sw=ABORT_PROGRAM;continue;}
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // SERVER_PUT sends its operand with an empty path; SERVER_PROG below checks and
              // sends it.
              server_path_s="";server_data_s=opt1_s;
              sw=SERVER_PROG;
              continue;
         case "RECEIVE_BEEP":case "RECEIVE":
              // RECEIVE_BEEP sets sw_beep 2 when it runs; both forms are refused in time jobs and
              // otherwise only succeed.
              if(z_n.equal_b(cmd2_s,"RECEIVE_BEEP")){
               if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
               z_n.sw_beep=2;
              }
              if('T'==z_mt_n.program_c){sw=ABORT_PROGRAM;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              rc=0;sw=CHECK_RC;
              continue;
         case "BEEP":
              z_mt_n.program_n.sw_text_b=false;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              z_n.beep_v();
              sw=CHECK_RC;
              continue;
         case "BODY":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // BODY writes only when cgi_password_b is set: body_v first, then the operand.
              if(z_n.cgi_password_b){
               z_mt_n.cgi_n.body_v();
               z_mt_n.cgi_n.console_write_v(opt1_s);
              }
              sw=CHECK_RC;
              continue;
         case "BODY_FORM":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              z_mt_n.cgi_n.form_v(opt1_s);
              sw=CHECK_RC;
              continue;
         case "HEAD":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              z_mt_n.cgi_n.console_write_v(opt1_s);
              sw=CHECK_RC;
              continue;
         case "ZIP":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // A directory separator in the zip name is refused; the archive path is the temp
              // path plus the name.
              if(-1!=z_n.index(opt1_s,z_n.dir_s)){
               z_n.err_s="bad zip char \""+z_n.dir_s+"\"";rc=z_n.SW_ERROR;
               sw=CHECK_RC;continue;
              }
              rc=z_mt_n.zip_n.zip(z_n.get_tmp_path_s(z_n.dir_s)+opt1_s);
              sw=CHECK_RC;
              continue;
         // First CURSOR stage: operand 1 is edited into a comma list of tables, kept in
         // o_table_sx, and the columns of the first table are loaded into o_cursor_table_a. It
         // breaks rather than continues, in every mode, so operands 2 to 7 are read and the later
         // stages finish the command.
         case "CURSOR":case "CURSOR2":
              if(CONTINUE_NORMAL==mode){
               table_list_n=new ii_zz_l();
               z_mt_n.edit_b(table_list_n,opt1_s);
               z_mt_n.program_n.o_table_sx=z_n.split_sx(table_list_n.s,',');
               z_n.clear_v(o_cursor_table_a);
               rc=z_mt_n.sql_n.set_table(o_cursor_table_a,"",z_mt_n.program_n.o_table_sx[0],usr_s,1);
              }
              break;
         default:
              break;
        }
        // Stage 2: operand 2 is parsed and traced like operand 1, then commands with two operands
        // are handled.
        edit_ok_b=prog_edit2_b();
        opt2_s=prog_edit_s_n.s;
        z_mt_n.program_n.opt_org_sx[2]=prog_edit_org_s_n.s;
        z_n.err21_s=z_n.err21_s+"{"+(z_n.equal_b(prog_edit_s_n.s,"")?prog_edit_org_s_n.s:prog_edit_s_n.s)+"}";
        if(CONTINUE_NORMAL==mode)z_mt_n.trace_v(0,"{"+z_n.replace_rn_s(opt2_s,' ')+"}");
        if(!edit_ok_b)
         if(CONTINUE_NORMAL==mode){sw=ABORT;continue;}
        switch(cmd2_s){
         // SQL_SET fetches one row and SQL_REPEAT every row, both into sql3_a, and both assign
         // values through the SQL_NEXT stage using the names in opt1.
         case "SQL_REPEAT":case "SQL_SET":
              if('M'==z_mt_n.program_c){
               sw=ABORT_MENU;continue;
              }
              if(CONTINUE_NORMAL!=mode){
               sw=LOOP;continue;}
              rc=z_mt_n.sql_n.sql_usr(z_mt_n.program_n.sql3_a,opt2_s,usr_s);
              // With the C_IF_ERROR control at 1, a failure goes to SQL_CHECK_RC when there is no
              // db error text or the command is SQL_REPEAT, and aborts otherwise.
              if(1==z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR])
               if(0!=rc){
                 if(z_n.equal_b(z_n.db_error_s,"") || z_n.equal_b(cmd2_s,"SQL_REPEAT")){
                  sw=SQL_CHECK_RC;continue;
                 }sw=ABORT;continue;
               }
              // Result slot 4 is for SQL_SET and 5 for SQL_REPEAT.
              sql_data_a=z_mt_n.program_n.sql3_a;sql_ix=4;
              if(z_n.equal_b(cmd2_s,"SQL_REPEAT"))sql_ix=5;
              z_mt_n.program_n.sql_record_cnt_ix[sql_ix]=z_n.db_record_cnt;
              z_mt_n.program_n.sql_column_cnt_ix[sql_ix]=z_n.db_column_cnt;
              z_mt_n.program_n.sql_cnt_ix[sql_ix]=0;
              // edit_s and edit point SQL_NEXT at the name list in opt1_s; ix numbers the rows for
              // SQL_REPEAT, starting at 1.
              edit_s=opt1_s;edit=0;ix=1;
              // With the control at 0 a failure goes to SQL_CHECK_RC before any value is assigned.
              if(0==z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR])
               if(0!=rc){
                sw=SQL_CHECK_RC;continue;
               }
              sw=SQL_NEXT;
              continue;
         case "BAT_SERVER":
              // Time jobs only; opt1 is followed by bat_param_s and opt2 with line breaks as
              // spaces.
              if('T'!=z_mt_n.program_c){sw=ABORT_PROGRAM;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              rc=z_n.server_bat(z_mt_n.work_s(),opt1_s+z_mt_n.bat_param_s()+z_n.replace_rn_s(opt2_s,' '));
              sw=CHECK_RC;
              continue;
         case "COPY_FILE":
              if('T'==z_mt_n.program_c){sw=ABORT_PROGRAM;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // copy_file_b receives opt2 first and opt1 second.
              if(!z_n.copy_file_b(opt2_s,opt1_s,cmd2_s+"{")) rc=z_n.SW_ERROR;
              sw=CHECK_RC;
              continue;
         case "DROP_OBJECT":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              opt1_s=z_n.trim_s(opt1_s);
              if(z_n.equal_b(opt1_s,"")){
               sw=ERROR_OPT1_NULL;continue;}
              // Spaces are refused outside parentheses only, ix2 being 1 between '(' and ')', so
              // 'F(INT, CHAR)' passes while 'A B' goes to ABORT_OBJECT_SPACE.
              for(ix=0,ix2=0;ix<z_n.length(opt1_s);ix++)if(ix2==0 && ' '==z_n.get_c(opt1_s,ix)){
                   sw=ABORT_OBJECT_SPACE;sw_b=true;break;
              }else if('('==z_n.get_c(opt1_s,ix))ix2=1;else if(')'==z_n.get_c(opt1_s,ix))ix2=0;
              if(sw_b)continue;
              // The object kind in opt2 must be one of the listed words; z_n.equal_err_s supplies
              // the message.
              if(!z_n.equal_b(opt2_s,"VIEW","FUNC","PROC","TRIG","FUNCTION","PROCEDURE","TRIGGER")){z_n.err_s=z_n.equal_err_s;sw=ERROR;continue;}
              rc=z_mt_n.sql_n.drop_object(opt1_s,opt2_s,usr_s);
              if(z_n.equal_b(z_n.db_i_error_s,"NOT_EXIST"))rc=0;
              sw=SQL_CHECK_RC;
              continue;
         case "DROP_INDEX":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              opt1_s=z_n.trim_s(opt1_s);
              if(-1!=z_n.index(opt1_s,' ')||z_n.equal_b(opt1_s,"")){
               sw=ABORT_TABLE_SPACE;continue;
              }
              // With no opt2 drop_index gets 1 and no index number, and only this form treats a
              // missing index as success; otherwise opt2 must be a number up to 9.
              if(z_n.equal_b(opt2_s,"")){
               rc=z_mt_n.sql_n.drop_index(opt1_s,1,usr_s);
               if(z_n.equal_b(z_n.db_i_error_s,"NOT_EXIST"))rc=0;
               sw=SQL_CHECK_RC;
               continue;
              }
              ix=z_n.to_int(opt2_s,'+',0,1);
              if(!z_n.return_b){sw=ERROR;continue;}
              if(9<ix){z_n.err_s="index["+opt2_s+"] error";sw=ERROR;continue;}
              rc=z_mt_n.sql_n.drop_index(opt1_s,ix,1,usr_s);
              sw=SQL_CHECK_RC;
              continue;
         case "EXE":case "EXE_I":case "EXE_WAIT":
              if('T'==z_mt_n.program_c){sw=ABORT_PROGRAM;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // EXE_I goes through process_i with test_s; EXE and EXE_WAIT go to z_n.process with
              // false and true as the third argument.
              if(z_n.equal_b(cmd2_s,"EXE_I"))rc=z_mt_n.process_i(opt1_s,opt2_s,z_n.test_s);
              else rc=z_n.process(opt1_s,opt2_s
                             ,z_n.equal_b(cmd2_s,"EXE")?false:true);
              sw=CHECK_RC;
              continue;
         case "FIND_REPEAT":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // FIND_REPEAT reads the count from opt1+'_COUNT', then compares opt1+n for n from
              // the count down to 1 with the value of opt2, stopping at the first equal one.
              // find_repeat_s gets that n, or 0 when none matches: with X_COUNT 3 and only X2
              // equal it is '2'.
              if(!get_data_b(work_n,w_type_c_n,opt1_s+"_COUNT")){sw=ERROR;continue;}
              ix=z_n.to_int(work_n.s,'+',0,1);
              if(!z_n.return_b){sw=ERROR;z_n.err_s="not numeric "+opt1_s+"_COUNT("+work_n.s+")";
               continue;}
              if(!get_data_b(work_n,w_type_c_n,opt2_s)){sw=ERROR;continue;}
              find_s=work_n.s;
              compare_n=new ii_zz_l();
              // compare with only eq_i set tests equality.
              while(0<ix){
               if(!get_data_b(work_n,w_type_c_n,opt1_s+ix)){sw=ERROR;
               }
               else if(0==z_n.compare(compare_n,work_n.s,w_type_c_n.c,0,1,0,find_s))break;
               ix--;
              }
              z_mt_n.program_n.find_repeat_s=""+ix;
              sw=CHECK_RC;
              continue;
         case "INSERT":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              opt1_s=z_n.trim_s(opt1_s);
              if(-1!=z_n.index(opt1_s,' ')||z_n.equal_b(opt1_s,"")){
               sw=ABORT_TABLE_SPACE;continue;
              }
              // opt2 is applied as SET assignments first; set_set_b(false) must leave sw at
              // CHECK_RC, and insert then gets the table and the names from opt2.
              edit_s=opt2_s;edit=0;
              set_set_b(false);
              if(CHECK_RC!=sw){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;continue;}
              rc=insert(opt1_s,z_n.name_only_s(opt2_s));
              sw=SQL_CHECK_RC;
              continue;
         case "READ1_OPEN":case "READ2_OPEN":
              if(z_n.equal_b(cmd2_s,"READ1_OPEN"))file_ix=0;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // READn_OPEN opens the file from get_tmp_file_s with opt2 as the open mode.
              if(z_mt_n.program_n.read_nx[file_ix].open_b(z_mt_n.get_tmp_file_s(opt1_s),opt2_s))rc=0;else rc=z_n.SW_ERROR;
              sw=CHECK_RC;
              continue;
         case "SERIALPORT1_OPEN":case "SERIALPORT2_OPEN":
              if(z_n.equal_b(cmd2_s,"SERIALPORT1_OPEN"))file_ix=0;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // A slot can hold one open port; a new ii_serialport_l is created for each open.
              if(null!=z_mt_n.program_n.serialport_nx[file_ix]){
               z_n.err_s="alreay open serialport";sw=ERROR;
               continue;
              }
              z_mt_n.program_n.serialport_nx[file_ix]=new ii_serialport_l(z_n);
              if(z_mt_n.program_n.serialport_nx[file_ix].open_b(opt1_s,opt2_s))rc=0;
              else rc=z_n.SW_ERROR;
              sw=CHECK_RC;
              continue;
         case "SERIALPORT1_READ":case "SERIALPORT2_READ":
              if(z_n.equal_b(cmd2_s,"SERIALPORT1_READ"))file_ix=0;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // opt1 names the variable that receives the data; opt2 is the count passed to read
              // and must be numeric.
              if(!w_set_name_b(opt1_s)){sw=ABORT;continue;}
              ix=z_n.to_int(opt2_s,'0',0,1);
              if(!z_n.return_b){rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              if(null==z_mt_n.program_n.serialport_nx[file_ix]){
               sw=ABORT;z_n.err_s="not open serialport";continue;
              }
              if(0!=z_mt_n.program_n.serialport_nx[file_ix].read(ix)){rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              if(0!=w_data_set_b(z_mt_n.program_n.serialport_nx[file_ix].data_s))rc=z_n.SW_ERROR;
              sw=CHECK_RC;
              continue;
         case "SERVER_BAT":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if('F'==z_mt_n.program_c){sw=ABORT_PROGRAM;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // SERVER_BAT and SERVER_GET are refused in menu and file jobs; both pass a path and
              // data to SERVER_PROG, SERVER_BAT with line breaks in the data turned to spaces.
              server_path_s=opt1_s;
              server_data_s=z_n.replace_rn_s(opt2_s,' ');
              sw=SERVER_PROG;
              continue;
         case "SERVER_GET":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if('F'==z_mt_n.program_c){sw=ABORT_PROGRAM;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              server_path_s=opt1_s;
              server_data_s=opt2_s;
              sw=SERVER_PROG;
              continue;
         case "SET_TABLE":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // The alias in opt1 goes through alias_s and opt2 through edit_b. An alias listed in
              // keep_alias_a is refused; otherwise entries of program_n.table_a whose names begin
              // with '&ALIAS.' (compared upper-cased) are removed before set_table loads the table
              // again under '&' plus the alias.
              opt1_s=z_mt_n.alias_s(z_n.trim_s(opt1_s));
              alias_n=new ii_zz_l();
              z_mt_n.edit_b(alias_n,opt2_s);
              opt2_s=alias_n.s;
              for(ix=0;ix<z_n.count(z_mt_n.program_n.keep_alias_a);ix++)if(z_n.equal_b(opt1_s,(string)z_n.get_n(z_mt_n.program_n.keep_alias_a,ix))){
               z_n.err_s="find (same alias name) \"&"+opt1_s+"\"";
               rc=z_n.SW_ERROR;break;
              }
              if(z_n.SW_ERROR!=rc){
               // ix only advances when nothing was removed, since a removal shifts the next entry
               // into ix.
               for(ix=0;ix<z_n.count(z_mt_n.program_n.table_a);)if(z_n.starts_with_b(z_n.upper_s(((ii_data_l)z_n.get_n(z_mt_n.program_n.table_a,ix)).name_s),"&"+z_n.upper_s(opt1_s)+"."))z_n.remove_v(z_mt_n.program_n.table_a,ix);
                                                                        else ix++;
               rc=z_mt_n.sql_n.set_table(z_mt_n.program_n.table_a,"&"+opt1_s,opt2_s,usr_s,0);
              }
              sw=CHECK_RC;
              continue;
         case "URL":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              rc=z_mt_n.url_n.url(opt1_s,opt2_s);
              sw=CHECK_RC;
              continue;
         case "CURSOR":case "CURSOR2":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode)break;
              // Operand 2 lists column,flag pairs. A ',' is appended so a trailing column without
              // a flag gets an empty one, and pair_cnt drops a lone leftover: 'A,K,B' splits into
              // A, K, B and '' and gives two pairs.
              part_sx=z_n.split_sx(opt2_s+",",',');
              pair_cnt=(z_n.count(part_sx)/2)*2;
              o_select_s="";o_order1_s="";o_order2_s="";o_declare_s="";
              o_into_s="";o_sql_key1_s="";o_sql_key2_s="";
              z_mt_n.program_n.o_where_s="";
              // For db_c 'O' the fetch target is the single row variable F; other dialects fetch
              // into one o_fs_s-prefixed name per column.
              if('O'==z_n.db_c)o_into_s="F";
              for(pair_i=0;pair_i<pair_cnt;pair_i+=2){
               part_sx[pair_i]=z_n.trim_s(part_sx[pair_i]);part_sx[pair_i+1]=z_n.trim_s(part_sx[pair_i+1]);
               o_select_s=o_select_s+(z_n.equal_b(o_select_s,"")?"SELECT ":",")+part_sx[pair_i];
               if('O'!=z_n.db_c)o_into_s=o_into_s+(z_n.equal_b(o_into_s,"")?"":",")+z_mt_n.db_n.o_fs_s+part_sx[pair_i];
               // Each column must exist in the first table as '&C&name'; its data_s, the column
               // declaration, is added to o_declare_s.
               for(column_ix=0;column_ix<z_n.count(o_cursor_table_a);column_ix++){
                if(z_n.equal_b("&C&"+part_sx[pair_i],((ii_data_l)z_n.get_n(o_cursor_table_a,column_ix)).name_s)){
                 o_declare_s=o_declare_s+(z_n.equal_b(o_declare_s,"")?"":",")+((ii_data_l)z_n.get_n(o_cursor_table_a,column_ix)).data_s;
                 break;
                }
               }
               if(z_n.count(o_cursor_table_a)==column_ix){z_n.err_s="not found (column name)("+part_sx[pair_i]+")";rc=z_n.SW_ERROR;sw=CHECK_RC;
                break;
               }
               // Flag K makes a key column: it heads the ORDER BY, adds a '<>' test between its
               // o_wd_s and o_fd_s forms for the key-change check, an o_set_s assignment from the
               // o_fd_s form to the o_wd_s form, and an equality to program_n.o_where_s. A and D
               // add ascending or descending order after the keys, an empty flag only selects, and
               // any other flag is an error.
               if(z_n.equal_b(part_sx[pair_i+1],"K")){
                o_order1_s=o_order1_s+(z_n.equal_b(o_order1_s,"")?"":",")+part_sx[pair_i];
                o_sql_key1_s=o_sql_key1_s+z_mt_n.db_n.o_wd_s+part_sx[pair_i]+"<>"+z_mt_n.db_n.o_fd_s+part_sx[pair_i]+" OR ";
                o_sql_key2_s=o_sql_key2_s+z_mt_n.db_n.o_set_s+z_mt_n.db_n.o_wd_s+part_sx[pair_i]+z_mt_n.db_n.o_from_s
                                                                             +z_mt_n.db_n.o_fd_s+part_sx[pair_i]+";";
                z_mt_n.program_n.o_where_s=z_mt_n.program_n.o_where_s+(z_n.equal_b(z_mt_n.program_n.o_where_s,"")?" WHERE ":" AND ")+part_sx[pair_i]+"="+z_mt_n.db_n.o_ws_s+part_sx[pair_i];
               }else if(z_n.equal_b(part_sx[pair_i+1],"A","D")){
                o_order2_s=o_order2_s+(z_n.equal_b(o_order2_s,"")?"":",")+part_sx[pair_i];
                if(z_n.equal_b(part_sx[pair_i+1],"D"))o_order2_s=o_order2_s+" DESC";
               }else if(!z_n.equal_b(part_sx[pair_i+1],"")){
                z_n.err_s="bad in(K,A,D,) ("+part_sx[pair_i+1]+")";rc=z_n.SW_ERROR;sw=CHECK_RC;
                break;
               }
              }
              // An error above already set CHECK_RC, which ends the command here.
              if(CHECK_RC==sw){
               continue;
              }
              declare_n=new ii_zz_l();
              table_n=new ii_zz_l();
              other_n=new ii_zz_l();
              table_n.s=z_mt_n.db_n.o_fd_s;
              // Except for 'O', create_table runs on the column declarations with the o_fd_s
              // prefix; declare_n from this call is not used again here, as operand 7 builds new
              // declarations. A failure ends the command with an error.
              if('O'!=z_n.db_c)
               if(0!=z_mt_n.sql_n.create_table(
                          declare_n,table_n
                          ,z_n.split_sx(o_declare_s,',')
                          ,""
                          ,usr_s
                          ,other_n
                          ,1
                          ,""
                          )){
                 rc=z_n.SW_ERROR;sw=CHECK_RC;continue;
               }
              break;
         default:
              break;
        }
        if(sw_b)continue;
        // Stage 3: operand 3, parsed like the others.
        edit_ok_b=prog_edit2_b();
        opt3_s=prog_edit_s_n.s;
        z_mt_n.program_n.opt_org_sx[3]=prog_edit_org_s_n.s;
        z_n.err21_s=z_n.err21_s+"{"+(z_n.equal_b(prog_edit_s_n.s,"")?prog_edit_org_s_n.s:prog_edit_s_n.s)+"}";
        if(CONTINUE_NORMAL==mode)z_mt_n.trace_v(0,"{"+z_n.replace_rn_s(opt3_s,' ')+"}");
        if(!edit_ok_b)
         if(CONTINUE_NORMAL==mode){sw=ABORT;continue;}
        // opt_n receives the operand text read by edit_opt_b in the SPLIT commands.
        opt_n=new ii_zz_l();
        switch(cmd2_s){
         // The three CREATE_TABLE forms differ only in cmd2_s, which create_table receives.
         case "CREATE_TABLE0":case "CREATE_TABLE2":case "CREATE_TABLE":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              opt1_s=z_n.trim_s(opt1_s);
              if(-1!=z_n.index(opt1_s,' ')||z_n.equal_b(opt1_s,"")){sw=ABORT_TABLE_SPACE;continue;}
              rc=z_mt_n.sql_n.create_table(opt1_s,opt2_s,opt3_s,"",usr_s,cmd2_s);
              sw=SQL_CHECK_RC;
              continue;
         case "COPY_TABLE":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              opt1_s=z_n.trim_s(opt1_s);
              if(-1!=z_n.index(opt1_s,' ')||z_n.equal_b(opt1_s,"")){sw=ABORT_TABLE_SPACE;continue;}
              // COPY_TABLE loads the column list of the source table (opt2), creates opt1 from it
              // and, unless opt3 is NOT, copies rows with INSERT INTO ... SELECT * FROM built by
              // link_set_b, which gets 'I' and opt3 when opt3 is neither empty nor a space.
              if(0!=(rc=z_mt_n.sql_n.get_table(opt2_s,1,usr_s))){sw=SQL_CHECK_RC;continue;}
              if(0!=(rc=z_mt_n.sql_n.create_table(opt1_s,"",usr_s))){sw=SQL_CHECK_RC;continue;}
              if(!z_n.equal_b(opt3_s,"NOT"))rc=z_mt_n.sql_n.sql_usr("INSERT INTO "+opt1_s+" "+z_mt_n.sql_n.link_set_b("SELECT * FROM",opt2_s,z_n.equal_b(opt3_s,""," ")?"":"I",opt3_s),usr_s);
              sw=SQL_CHECK_RC;
              continue;
         case "GRANT":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // opt3 must be PUBLIC, empty or LINK; define_table_b runs before grant_all and its
              // result is not tested.
              if(!z_n.equal_b(opt3_s,"PUBLIC","","LINK")){z_n.err_s=z_n.equal_err_s;sw=ERROR;continue;}
              opt1_s=z_n.trim_s(opt1_s);
              if(-1!=z_n.index(opt1_s,' ')||z_n.equal_b(opt1_s,"")){sw=ABORT_TABLE_SPACE;continue;}
              z_mt_n.sql_n.define_table_b(opt1_s,usr_s);
              rc=z_mt_n.sql_n.grant_all(opt1_s,opt2_s,opt3_s,usr_s,1);
              sw=SQL_CHECK_RC;
              continue;
         case "CREATE_OBJECT":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              opt1_s=z_n.trim_s(opt1_s);
              if(-1!=z_n.index(opt1_s,' ')||z_n.equal_b(opt1_s,"")){sw=ABORT_OBJECT_SPACE;continue;}
              if(!z_n.equal_b(opt2_s,"VIEW","FUNC","PROC","TRIG","FUNCTION","PROCEDURE","TRIGGER")){z_n.err_s=z_n.equal_err_s;sw=ERROR;continue;}
              rc=z_mt_n.sql_n.create_object(opt1_s,opt2_s,opt3_s,"",usr_s);
              sw=SQL_CHECK_RC;
              continue;
         // ICHART and IPRINT write query results to numbered text files and start an external
         // program named after the command on them. Refused in time jobs; the pending
         // sql_limit_org is used for these queries and cleared.
         case "ICHART":case "IPRINT":
              test_data_b=false;
              wait_b=false;
              if('T'==z_mt_n.program_c){sw=ABORT_PROGRAM;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              z_n.sql_limit=z_mt_n.program_n.sql_limit_org;
              z_mt_n.program_n.sql_limit_org=0;
              query_s="";
              param_s="";
              files_s="";
              // opt1 is NAME[,MODE], upper-cased. IPRINT alone or with PRINT or REAL runs with
              // param PRINT, and with DISPLAY or TEST passes that word; each of these sets
              // file_cnt to 1.
              part_sx=z_n.split_sx(z_n.upper_s(opt1_s),',');
              file_cnt=z_n.count(part_sx);
              if(z_n.equal_b(cmd2_s,"IPRINT")){
               if(1==file_cnt || 1<file_cnt && z_n.equal_b(part_sx[1],"PRINT","REAL")){file_cnt=1;param_s="PRINT";}
               else if(z_n.equal_b(part_sx[1],"DISPLAY","TEST")){file_cnt=1;param_s=part_sx[1];}
              }
              // With a second part still to handle: VERSION and SETTING start the program with no
              // files and wait for it, the word passed twice; HELP starts it with no files; DATA
              // and TEST_DATA use built-in test data; anything else is an error.
              if(1<file_cnt){
               if(z_n.equal_b(part_sx[1],"VERSION","SETTING")){file_cnt=0;wait_b=true;param_s=part_sx[1]+" "+part_sx[1];}
               else if(z_n.equal_b(part_sx[1],"HELP"))file_cnt=0;
               else if(z_n.equal_b(part_sx[1],"DATA","TEST_DATA")){
                test_data_b=true;
                param_s=z_n.equal_b(cmd2_s,"IPRINT")?part_sx[1]:"";
               }else{
                z_n.err_s=cmd2_s+"{...,"+opt1_s+"}";sw=ERROR;continue;
               }
              }
              // file_cnt is the next file number. ICHART writes its chart definition to file 1 and
              // IPRINT its print definition to file 2, each queried by the name in part 0; a
              // definition with no rows is an error.
              if(0<file_cnt){
               if(z_n.equal_b(cmd2_s,"ICHART")){
                file_cnt=1;
                query_s="SELECT  "+z_mt_n.db_n.cl_s+"RTRIM(SYSTEM_CHART_KEY1)"
                        +z_mt_n.db_n.c_s+"CASE SYSTEM_CHART_KEY1 WHEN ' ' THEN '' ELSE '.' END"
                        +z_mt_n.db_n.c_s+"RTRIM(SYSTEM_CHART_KEY2)"
                        +z_mt_n.db_n.c_s+"CASE SYSTEM_CHART_KEY3 WHEN ' ' THEN '' ELSE '.' END"
                        +z_mt_n.db_n.c_s+"RTRIM(SYSTEM_CHART_KEY3)"
                        +z_mt_n.db_n.c_s+"'='"
                        +z_mt_n.db_n.c_s+"RTRIM(SYSTEM_CHART_CUSTOM_PROPERTIES)"
                        +z_mt_n.db_n.c_s+"CASE SYSTEM_CHART_CUSTOM_PROPERTIES WHEN ' ' THEN '' ELSE '=' END"
                        +z_mt_n.db_n.c_s+"RTRIM(SYSTEM_CHART_DATA1)"
                        +z_mt_n.db_n.c_s+"CASE SYSTEM_CHART_DATA2 WHEN ' ' THEN '' ELSE ',' END"
                        +z_mt_n.db_n.c_s+"RTRIM(SYSTEM_CHART_DATA2)"
                        +z_mt_n.db_n.c_s+"CASE SYSTEM_CHART_DATA3 WHEN ' ' THEN '' ELSE ',' END"
                        +z_mt_n.db_n.c_s+"RTRIM(SYSTEM_CHART_DATA3)"
                        +z_mt_n.db_n.c_s+"CASE SYSTEM_CHART_DATA4 WHEN ' ' THEN '' ELSE ',' END"
                        +z_mt_n.db_n.c_s+"RTRIM(SYSTEM_CHART_DATA4)"
                        +z_mt_n.db_n.cr_s+" FROM "+z_mt_n.program_n._pmx_s("_MP_",z_n.real_test_s,z_n.inp_out_s,"ZZZZ","ZZ")
                        +"ZZ_CHART_TABLE WHERE SYSTEM_CHART='"+sql_literal_s(part_sx[0])
                        +"' AND Z_CANCEL=' '  ORDER BY SYSTEM_CHART_NO,SYSTEM_CHART_KEY1,CASE SYSTEM_CHART_KEY2 WHEN 'CHART_TYPE' THEN 1 ELSE 2 END,SYSTEM_CHART_KEY2,SYSTEM_CHART_KEY3";
               }else{
                file_cnt=2;
                query_s="SELECT SYSTEM_PRINT_DATA FROM "+z_mt_n.program_n._pmx_s("_MP_",z_n.real_test_s,z_n.inp_out_s,"ZZZZ","ZZ")
                        +"ZZ_PRINT_TABLE WHERE SYSTEM_PRINT='"+sql_literal_s(part_sx[0])+"' AND Z_CANCEL=' ' ORDER BY SYSTEM_SEQ";
               }
               if(!z_n.equal_b(part_sx[0],"")){
                // Files are named temp path + job_s + window_s + command + opt2 + number + '.TXT',
                // the number taken from file_cnt before it is incremented.
                rc=z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a,"FILE",z_n.real_test_s,usr_s,"",query_s
                    ,z_n.get_tmp_path_s(z_n.dir_s)+z_n.job_s+z_mt_n.window_s+cmd2_s+opt2_s+(file_cnt++)+".TXT","OT","");
                if(0!=rc){sw=ERROR;continue;}
                if(0==z_n.db_record_cnt){
                 z_n.err_s=cmd2_s+"{"+part_sx[0]+"} zero count";sw=ERROR;continue;
                }
               }
               if(z_n.equal_b(cmd2_s,"ICHART")){
                ix=0;
                start_i=0;
                in_quote_i=0;
                // For ICHART the data comes from opt3 or, with DATA or TEST_DATA, five copies of a
                // five-row test query; each ';'-separated statement is run into the next numbered
                // file. After a chart file, 'SELECT 1;SELECT 2' gives files 2 and 3.
                if(test_data_b){
                 // from_dual_s with '*' replaced by the system name and the first letter of
                 // real_test_s is the one-row source the test rows are selected from.
                 dual_s=z_n.replace_s(z_mt_n.db_n.from_dual_s,"*",z_n.system_s+z_n.substring_s(z_n.real_test_s,0,1));
                 query_s="SELECT            1,1,2,3,4 "+dual_s
                        +" UNION ALL SELECT 2,4,3,2,1 "+dual_s
                        +" UNION ALL SELECT 3,5,1,9,9 "+dual_s
                        +" UNION ALL SELECT 4,9,1,9,1 "+dual_s
                        +" UNION ALL SELECT 5,2,8,2,8 "+dual_s+";";
                 query_s=query_s+query_s+query_s+query_s+query_s;
                }else query_s=opt3_s;
                // in_quote_i flips at each single quote, so a ';' inside a literal does not split
                // and a doubled quote flips twice and leaves the state unchanged.
                for(;ix<z_n.length(query_s);start_i=ix){
                 for(;ix<z_n.length(query_s);ix++)
                  if('\''==z_n.get_c(query_s,ix)){
                   if(0==in_quote_i)in_quote_i=1;else in_quote_i=0;
                  }else if(0==in_quote_i && ';'==z_n.get_c(query_s,ix))break;
                 if(!z_n.equal_b(z_n.trim_s(z_n.substring_s(query_s,start_i,ix-start_i-1)),"")){
                  if(0!=z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a,"FILE",z_n.real_test_s,usr_s,"",z_n.substring_s(query_s,start_i,ix-start_i)
                      ,z_n.get_tmp_path_s(z_n.dir_s)+z_n.job_s+z_mt_n.window_s+cmd2_s+opt2_s+(file_cnt++)+".TXT","OT","")){
                   sw=ERROR;break;
                  }
                 }
                 ix++;
                 if(ERROR==sw)break;
                }
                if(ERROR==sw)continue;
               }else{
                // IPRINT always lists files 1 and 2; opt3, when given and no test data was asked
                // for, is run into file 1.
                file_cnt=3;
                if(!test_data_b){
                 if(!z_n.equal_b(opt3_s,"")){
                  if(0!=z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a,"FILE",z_n.real_test_s,usr_s,"",opt3_s
                      ,z_n.get_tmp_path_s(z_n.dir_s)+z_n.job_s+z_mt_n.window_s+cmd2_s+opt2_s+"1.TXT","OT","")){
                   sw=ERROR;continue;
                  }
                 }
                }
               }
              }
              // Lists files 1 to file_cnt-1 as arguments, with the names they were written
              // under.
              for(ix=1;ix<file_cnt;ix++)files_s=files_s+z_n.get_tmp_path_s(z_n.dir_s)+z_n.job_s+z_mt_n.window_s+cmd2_s+opt2_s+ix+".TXT ";
              // On any os_c but 'U' the program file is started directly; for 'U' mono is started
              // with that path as its first argument. The path is the bin path plus the command,
              // os_c and FRAMEWORK_C with '.EXE', and wait_b is only true for VERSION and SETTING.
              rc=z_n.process(('U'!=z_n.os_c)?z_n.get_bin_path_s()+cmd2_s+z_n.os_c+z_n.FRAMEWORK_C+".EXE":"mono"
                            ,(('U'!=z_n.os_c)?"":z_n.get_bin_path_s()+cmd2_s+z_n.os_c+z_n.FRAMEWORK_C+".EXE ")+param_s+" "+files_s
                            ,wait_b);
              sw=CHECK_RC;
              continue;
         case "SEND":
              if('F'==z_mt_n.program_c){sw=ABORT_PROGRAM;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // opt1 must be a number from 1 to 99, sent as two digits with opt2 and opt3 to
              // socket_n.send; sleep_v(500) follows the send, twice when it fails.
              ix=z_n.to_int(opt1_s,'-',0,0);
              if(!z_n.return_b){z_n.err_s=cmd_s_n.s+"{"+opt1_s+"} not numeic";sw=ERROR;continue;}
              if(1>ix || 99<ix){z_n.err_s=cmd_s_n.s+"{"+opt1_s+"} number error";sw=ERROR;continue;}
              if(0!=z_mt_n.socket_n.send(z_n.to_string_s(ix,2),opt2_s,opt3_s,z_n)){
               z_n.sleep_v(500);
               rc=z_n.SW_ERROR;
              }
              z_n.sleep_v(500);
              sw=CHECK_RC;
              continue;
         case "SPLIT_CHAR":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // Both split counters start at 0; split_char_count is only set at the end, so a
              // failed split leaves it 0.
              z_n.split_count=0;
              z_mt_n.program_n.split_char_count=0;
              delimiter_n=new ii_zz_l();
              // With operand 3 present the delimiter characters are read with edit_opt_b; an empty
              // set means space. Any one of them ends a piece.
              if(!z_n.equal_b(opt3_s,""))
               if(!edit_opt_b(delimiter_n)){sw=ERROR;continue;}
              if(z_n.equal_b(delimiter_n.s,""))delimiter_n.s=" ";
              if(z_n.equal_b(opt1_s,"")){sw=ERROR_OPT1_NULL;continue;}
              ix=ix2=ix3=quote_i=0;
              edit=0;
              edit_s=opt2_s;
              // The text to split is operand 2, read with edit_opt_b from edit_s.
              if(!edit_opt_b(opt_n)){sw=ERROR;continue;}
              step=0;
              // Step 0 starts a piece, 1 scans characters and 2 stores the piece in opt1+1, opt1+2
              // and so on; delimiters between single quotes do not split. With only space as
              // delimiter empty pieces are dropped. A text ending in a non-space delimiter gets a
              // last empty piece, so 'a,b,' with ',' stores a, b and ''; empty text stores one
              // empty piece unless the delimiter is space.
              while(true){
               if(0==step && !(ix<z_n.length(opt_n.s))){
                w2_s_n.s="";
                step=2;
                continue;
               }
               if(1>=step){
                if(ix<z_n.length(opt_n.s) && '\''==z_n.get_c(opt_n.s,ix)){if(0==quote_i)quote_i=1;else quote_i=0;}
                if(ix>=z_n.length(opt_n.s) || 0==quote_i && -1!=(ix3=z_n.index(delimiter_n.s,z_n.get_c(opt_n.s,ix)))){
                 if(ix>=ix2)w2_s_n.s=z_n.substring_s(opt_n.s,ix2,ix-ix2);
                 ix2=ix=ix+1;
                 step=2;
                }else{
                 ix++;
                 step=1;
                }
               }else{
                if(!z_n.equal_b(delimiter_n.s," ") || !z_n.equal_b(w2_s_n.s,"")){
                 if(!w_set_name_b(opt1_s+(++z_n.split_count))){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;}
                 if(0!=w_data_set_b(w2_s_n.s)){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;}
                }
                if(!(ix<z_n.length(opt_n.s))){
                 // ix3 is the delimiter's index from the last test, and -1 means the text ended on
                 // an ordinary character.
                 if(-1!=ix3 && 0<ix && ' '!=z_n.get_c(delimiter_n.s,ix3)){
                  if(!w_set_name_b(opt1_s+(++z_n.split_count))){sw=ERROR;sw_b=true;break;}
                  if(0!=w_data_set_b("")){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;}
                 }
                 z_mt_n.program_n.split_char_count=z_n.split_count;
                 sw=CHECK_RC;sw_b=true;break;
                }
                step=0;
               }
              }
              if(sw_b)continue;
              break;
         // SPLIT_CHAR_VALUE splits opt2 as given, with opt3 itself as the delimiter set (space
         // when empty); otherwise it works like SPLIT_CHAR.
         case "SPLIT_CHAR_VALUE":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              z_n.split_count=0;
              z_mt_n.program_n.split_char_count=0;
              if(z_n.equal_b(opt3_s,""))opt3_s=" ";
              if(z_n.equal_b(opt1_s,"")){sw=ERROR_OPT1_NULL;continue;}
              ix=ix2=ix3=quote_i=0;
              step=0;
              while(true){
               if(0==step && !(ix<z_n.length(opt2_s))){
                w2_s_n.s="";
                step=2;
                continue;
               }
               if(1>=step){
                if(ix<z_n.length(opt2_s) && '\''==z_n.get_c(opt2_s,ix)){if(0==quote_i)quote_i=1;else quote_i=0;}
                if(ix>=z_n.length(opt2_s) || 0==quote_i && -1!=(ix3=z_n.index(opt3_s,z_n.get_c(opt2_s,ix)))){
                 if(ix>=ix2)w2_s_n.s=z_n.substring_s(opt2_s,ix2,ix-ix2);
                 ix2=ix=ix+1;
                 step=2;
                }else{
                 ix++;
                 step=1;
                }
               }else{
                if(!z_n.equal_b(opt3_s," ") || !z_n.equal_b(w2_s_n.s,"")){
                 if(!w_set_name_b(opt1_s+(++z_n.split_count))){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;}
                 if(0!=w_data_set_b(w2_s_n.s)){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;}
                }
                if(!(ix<z_n.length(opt2_s))){
                 if(-1!=ix3 && 0<ix && ' '!=z_n.get_c(opt3_s,ix3)){
                  if(!w_set_name_b(opt1_s+(++z_n.split_count))){sw=ERROR;sw_b=true;break;}
                  if(0!=w_data_set_b("")){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;}
                 }
                 z_mt_n.program_n.split_char_count=z_n.split_count;
                 sw=CHECK_RC;sw_b=true;break;
                }
                step=0;
               }
              }
              if(sw_b)continue;
              break;
         case "SPLIT_FORM":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              z_n.split_count=ix=0;
              z_mt_n.program_n.split_form_count=0;
              // Width comes from the value of opt3, 80 when empty. Pieces of opt2, read by
              // edit_opt_b, are cut so that neither their UTF-16 length nor their summed
              // form_length exceeds it; a surrogate pair, or a character with the UNION-kind
              // characters after it, is never split. If form_length gives 1 per character, width 4
              // cuts 'abcdef' into 'abcd' and 'ef'.
              if(z_n.equal_b(opt3_s,""))opt3_s="80";
              if(!get_data_b(work_n,w_type_c_n,opt3_s)){rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              width_i=z_n.to_int(work_n.s,'+',0,1);
              if(!z_n.return_b){rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              if(z_n.equal_b(opt1_s,"")){sw=ERROR_OPT1_NULL;continue;}
              edit=0;
              edit_s=opt2_s;
              if(!edit_opt_b(opt_n)){sw=ERROR;continue;}
              while(true){
               ix3=0;
               next_i=ix2=ix;
               for(;ix<z_n.length(opt_n.s);ix=next_i){
                // ix3 sums form_length from the piece start; the character that takes either total
                // past width_i is left for the next piece.
                ix3+=z_n.form_length(z_n.get_c(opt_n.s,next_i));
                if(next_i<z_n.length(opt_n.s) && z_n.SURROGATE==z_n.kind_code(z_n.get_c(opt_n.s,next_i))){
                 next_i++;
                 next_i++;
                }else{
                 next_i++;
                 while(next_i<z_n.length(opt_n.s) && z_n.UNION==z_n.kind_code(z_n.get_c(opt_n.s,next_i)))next_i++;
                }
                if(next_i-ix2>width_i || ix3>width_i)break;
               }
               // A piece that cannot take even its first character is an error unless the whole
               // text is empty, which stores one empty piece.
               if(ix==ix2){
                if(0!=z_n.length(opt_n.s)){
                 z_n.err_s="length==0 found";rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;
                }
                w2_s_n.s="";
               }else w2_s_n.s=z_n.substring_s(opt_n.s,ix2,ix-ix2);
               if(!w_set_name_b(opt1_s+(++z_n.split_count))){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;}
               if(0!=w_data_set_b(w2_s_n.s)){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;}
               z_mt_n.program_n.split_form_count=z_n.split_count;
               if(!(ix<z_n.length(opt_n.s))){sw=CHECK_RC;sw_b=true;break;}
              }
              if(sw_b)continue;
              break;
         // Works like SPLIT_FORM on opt2 as given.
         case "SPLIT_FORM_VALUE":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              z_n.split_count=ix=0;
              z_mt_n.program_n.split_form_count=0;
              if(z_n.equal_b(opt3_s,""))opt3_s="80";
              if(!get_data_b(work_n,w_type_c_n,opt3_s)){rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              width_i=z_n.to_int(work_n.s,'+',0,1);
              if(!z_n.return_b){rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              if(z_n.equal_b(opt1_s,"")){sw=ERROR_OPT1_NULL;continue;}
              while(true){
               ix3=0;
               next_i=ix2=ix;
               for(;ix<z_n.length(opt2_s);ix=next_i){
                ix3+=z_n.form_length(z_n.get_c(opt2_s,next_i));
                if(next_i<z_n.length(opt2_s) && z_n.SURROGATE==z_n.kind_code(z_n.get_c(opt2_s,next_i))){
                 next_i++;
                 next_i++;
                }else{
                 next_i++;
                 while(next_i<z_n.length(opt2_s) && z_n.UNION==z_n.kind_code(z_n.get_c(opt2_s,next_i)))next_i++;
                }
                if(next_i-ix2>width_i || ix3>width_i)break;
               }
               if(ix==ix2){
                if(0!=z_n.length(opt2_s)){
                 z_n.err_s="length==0 found";rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;
                }
                w2_s_n.s="";
               }else w2_s_n.s=z_n.substring_s(opt2_s,ix2,ix-ix2);
               if(!w_set_name_b(opt1_s+(++z_n.split_count))){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;}
               if(0!=w_data_set_b(w2_s_n.s)){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;}
               z_mt_n.program_n.split_form_count=z_n.split_count;
               if(!(ix<z_n.length(opt2_s))){sw=CHECK_RC;sw_b=true;break;}
              }
              if(sw_b)continue;
              break;
         case "WRITE1_OPEN":case "WRITE2_OPEN":
              if(z_n.equal_b(cmd2_s,"WRITE1_OPEN"))file_ix=0;
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // Time jobs may not use the characters of FILE_CX in the file name; the mode in opt2
              // must be empty, ADD or OT, and opt3 goes to open_b with it.
              if('T'==z_mt_n.program_c)
               if(-1!=z_n.index_any(opt1_s,FILE_CX)){
                z_n.err_s="find file name ("+new string(FILE_CX)+")";rc=z_n.SW_ERROR;sw=CHECK_RC;continue;
               }
              if(!z_n.equal_b(opt2_s,"","ADD","OT")){z_n.err_s=z_n.equal_err_s;rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              if(z_mt_n.program_n.write_nx[file_ix].open_b(z_mt_n.get_tmp_file_s(opt1_s),opt2_s,opt3_s))rc=0;else rc=z_n.SW_ERROR;
              sw=CHECK_RC;
              continue;
         default:
              break;
        }
        if(sw_b)continue;
        // Stage 4: operand 4.
        edit_ok_b=prog_edit2_b();
        opt4_s=prog_edit_s_n.s;
        z_mt_n.program_n.opt_org_sx[4]=prog_edit_org_s_n.s;
        z_n.err21_s=z_n.err21_s+"{"+(z_n.equal_b(prog_edit_s_n.s,"")?prog_edit_org_s_n.s:prog_edit_s_n.s)+"}";
        if(CONTINUE_NORMAL==mode)z_mt_n.trace_v(0,"{"+z_n.replace_rn_s(opt4_s,' ')+"}");
        if(!edit_ok_b)
         if(CONTINUE_NORMAL==mode){sw=ABORT;continue;}
        switch(cmd2_s){
         case "CREATE_INDEX":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              opt1_s=z_n.trim_s(opt1_s);
              if(-1!=z_n.index(opt1_s,' ')||z_n.equal_b(opt1_s,"")){sw=ABORT_TABLE_SPACE;continue;}
              // define_table_b runs before create_index and its result is not tested.
              z_mt_n.sql_n.define_table_b(opt1_s,usr_s);
              rc=z_mt_n.sql_n.create_index(opt1_s,opt2_s,opt3_s,opt4_s,usr_s);
              sw=SQL_CHECK_RC;
              continue;
         case "SQL_FILE":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              if(!z_n.equal_b(opt2_s,"","ADD","OT")){z_n.err_s=z_n.equal_err_s;rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              z_n.sql_limit=z_mt_n.program_n.sql_limit_org;
              z_mt_n.program_n.sql_limit_org=0;
              // The output file is temp path + job_s + hh_s + mm_s + opt1, opt2 the write mode and
              // opt4 the query; SQL_FILE2 passes opt1 as the file name unchanged and is refused in
              // time jobs. Both use the pending sql_limit_org once.
              rc=z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a,"FILE",z_n.real_test_s,usr_s,"",opt4_s
                  ,z_n.get_tmp_path_s(z_n.dir_s)+z_n.job_s+z_n.hh_s+z_n.mm_s+opt1_s,opt2_s,opt3_s);
              z_mt_n.program_n.file_record_cnt=z_n.db_record_cnt;
              z_mt_n.program_n.file_column_cnt=z_n.db_column_cnt;
              sw=SQL_CHECK_RC;
              continue;
         case "SQL_FILE2":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if('T'==z_mt_n.program_c){sw=ABORT_PROGRAM;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              if(!z_n.equal_b(opt2_s,"","ADD","OT")){z_n.err_s=z_n.equal_err_s;rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              z_n.sql_limit=z_mt_n.program_n.sql_limit_org;
              z_mt_n.program_n.sql_limit_org=0;
              rc=z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a,"FILE2",z_n.real_test_s,usr_s,"",opt4_s,opt1_s,opt2_s,opt3_s);
              z_mt_n.program_n.file_record_cnt=z_n.db_record_cnt;
              z_mt_n.program_n.file_column_cnt=z_n.db_column_cnt;
              sw=SQL_CHECK_RC;
              continue;
         case "REVOKE_PERMISSION":case "GRANT_PERMISSION":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // opt4 may be empty, L or LNK and opt3 is required; cmd2_s tells grant_permission
              // whether to grant or revoke.
              if(!z_n.equal_b(opt4_s,"","L","LNK")){z_n.err_s=z_n.equal_err_s;rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              if(z_n.equal_b(opt3_s,"")){sw=ERROR_OPT3_NULL;continue;}
              opt1_s=z_n.trim_s(opt1_s);
              if(-1!=z_n.index(opt1_s,' ')||z_n.equal_b(opt1_s,"")){sw=ABORT_TABLE_SPACE;continue;}
              z_mt_n.sql_n.define_table_b(opt1_s,usr_s);
              rc=z_mt_n.sql_n.grant_permission(cmd2_s,opt1_s,opt2_s,opt3_s,opt4_s,usr_s);
              sw=SQL_CHECK_RC;
              continue;
         // opt1 is the table, opt2 a column list matched to CSV fields by position with empty
         // entries skipping a field, opt3 the file (also passed to csv_in_v) and opt4 the read
         // mode; ',NAME' puts field 1 into NAME and ignores field 0.
         case "INSERT_FILE":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              opt1_s=z_n.trim_s(opt1_s);
              if(-1!=z_n.index(opt1_s,' ')||z_n.equal_b(opt1_s,"")){sw=ABORT_TABLE_SPACE;continue;}
              if(z_n.equal_b(opt1_s,"")){sw=ERROR_OPT1_NULL;continue;}
              if(z_n.equal_b(opt2_s,"")){sw=ERROR_OPT2_NULL;continue;}
              if(z_n.equal_b(opt3_s,"")){sw=ERROR_OPT3_NULL;continue;}
              column_sx=z_n.split_sx(opt2_s,',');
              column_names_s="";
              add_values_s="";
              z_n.clear_v(column_type_a);
              if(0!=(rc=z_mt_n.sql_n.get_table(opt1_s,0,usr_s))){sw=SQL_CHECK_RC;continue;}
              found_i=0;
              // sql_n.table_a holds name and type in turn, so names sit at even indexes and types
              // at ix+1. column_type_a gets type_s of each listed column and ' ' for a skipped
              // entry; at least one column must be found.
              for(name_i=0;name_i<z_n.count(column_sx);name_i++){
               column_s=z_n.dot_string_s(column_sx[name_i]);
               if(z_n.equal_b(column_s,""))z_n.add_v(column_type_a," ");
               else{
                for(ix=0;;ix+=2){
                 if(!(z_n.count(z_mt_n.sql_n.table_a)>ix)){
                  z_n.err_s="not found (Table data name ("+column_s+")) ";
                  rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;
                 }
                 if(z_n.equal_b(column_s,(string)z_n.get_n(z_mt_n.sql_n.table_a,ix))){
                  z_n.add_v(column_type_a,z_n.type_s((string)z_n.get_n(z_mt_n.sql_n.table_a,ix+1)));
                  column_names_s=column_names_s+(z_n.equal_b(column_names_s,"")?"":",")+column_s;
                  found_i=1;
                  break;
                 }
                }
               }
               if(sw_b)break;
              }
              if(sw_b)continue;
              if(0==found_i){
               z_n.err_s=cmd_s_n.s+"{.}{} data name is null";rc=z_n.SW_ERROR;sw=CHECK_RC;continue;
              }
              // Z_ADD, Z_ADD_PERSON, Z_LAST_COMPUTER and Z_LAST_JOB, when the table has them, are
              // filled in every row with now17_s, the person, the computer and the job, a single
              // space being written for an empty value.
              for(ix=0;z_n.count(z_mt_n.sql_n.table_a)>ix;ix+=2){
               if(z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a,ix),"Z_ADD")){
                column_names_s=column_names_s+(z_n.equal_b(column_names_s,"")?"":",")+(string)z_n.get_n(z_mt_n.sql_n.table_a,ix);
                add_values_s=add_values_s+","+z_mt_n.db_n.now17_s;
               }else if(z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a,ix),"Z_ADD_PERSON")){
                column_names_s=column_names_s+(z_n.equal_b(column_names_s,"")?"":",")+(string)z_n.get_n(z_mt_n.sql_n.table_a,ix);
                add_values_s=add_values_s+",'"+(z_n.equal_b(z_n.person_s,"")?" ":sql_literal_s(z_n.person_s))+"'";
               }else if(z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a,ix),"Z_LAST_COMPUTER")){
                column_names_s=column_names_s+(z_n.equal_b(column_names_s,"")?"":",")+(string)z_n.get_n(z_mt_n.sql_n.table_a,ix);
                add_values_s=add_values_s+",'"+(z_n.equal_b(z_n.computer_s,"")?" ":sql_literal_s(z_n.computer_s))+"'";
               }else if(z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a,ix),"Z_LAST_JOB")){
                column_names_s=column_names_s+(z_n.equal_b(column_names_s,"")?"":",")+(string)z_n.get_n(z_mt_n.sql_n.table_a,ix);
                add_values_s=add_values_s+",'"+(z_n.equal_b(z_n.job_s,"")?" ":sql_literal_s(z_n.job_s))+"'";
               }
              }
              z_n.clear_v(z_mt_n.sql_n.table_a);
              if(!read_n.open_b(z_mt_n.get_tmp_file_s(opt3_s),opt4_s)){rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              insert_s="";
              select_s="SELECT ";
              read_rc=0;
              next_i=0;
              // Rows are gathered as SELECT parts joined by UNION ALL and sent as one INSERT every
              // 63 rows, every row when db_c is 'F', and at end of file. read() is evaluated
              // before the count test, so the line read when a batch is sent becomes the first row
              // of the next one.
              while(true){
               if(!(0==(read_rc=read_n.read()) && 63!=next_i && ('F'!=z_n.db_c || 1!=next_i))){
                if(!z_n.equal_b(insert_s,"")){
                 if(0!=(rc=z_mt_n.sql_n.sql_usr("INSERT INTO "+opt1_s+"("+column_names_s+")"+z_n.new_line_s()+insert_s,usr_s))){
                  read_n.close_v();
                  rc=z_n.SW_ERROR;sw=CHECK_RC;break;
                 }
                }
                if(0!=read_rc)break;
                select_s="SELECT ";
                insert_s="";
                next_i=0;
               }
               z_n.csv_in_v(csv_a,read_n.data_s,opt3_s);
               for(ix=0;z_n.count(column_type_a)>ix;ix++){
                if(z_n.equal_b(z_n.dot_string_s(column_sx[ix]),""))continue;
                value_s=z_n.count(csv_a)<=ix?"":(string)z_n.get_n(csv_a,ix);
                // Type ' ' is quoted with sql_char_s and '/' with sql_nchar_s, 'E' goes through
                // date_time_edit_s and is then quoted, and other types go in as read, an empty
                // value becoming 0.
                switch((string)z_n.get_n(column_type_a,ix)){
                 case " ":
                      value_s=z_mt_n.sql_char_s(value_s);
                      break;
                 case "/":
                      value_s=z_mt_n.sql_nchar_s(value_s);
                      break;
                 case "E":
                      value_s=z_mt_n.sql_char_s(z_n.date_time_edit_s(value_s,2));
                      break;
                 default:
                      if(z_n.equal_b(value_s,""))value_s="0";
                      break;
                }
                insert_s=insert_s+select_s+value_s;
                select_s=",";
               }
               // Each row ends with the audit values and the one-row source from from_dual_s.
               insert_s=insert_s+add_values_s+" "+z_n.replace_s(z_mt_n.db_n.from_dual_s,"*",z_n.system_s+z_n.substring_s(z_n.real_test_s,0,1));
               select_s=z_n.new_line_s()+"UNION ALL SELECT ";
               next_i++;
              }
              if(ERROR==sw)continue;
              z_n.clear_v(column_type_a);
              z_n.clear_v(z_mt_n.sql_n.sql_a);
              read_n.close_v();
              sw=CHECK_RC;
              continue;
         case "SQL_CURSOR":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // For db_c 'H' the block is a stored procedure named _pmx_wp_s() plus '__'; an old
              // one is dropped first, a missing one being no error.
              if('H'==z_n.db_c){
               work_n.s="DROP PROCEDURE "+z_mt_n.program_n._pmx_wp_s()+"__";
               rc=z_mt_n.sql_n.sql_usr(work_n.s,usr_s);
               if(0!=rc){
                if(z_n.equal_b(z_n.db_i_error_s,"NOT_EXIST")){
                 z_n.db_error_s="";
                 z_n.db_i_error_s="";
                 rc=0;
                }else{sw=SQL_CHECK_RC;continue;}
               }
              }
              // The block is assembled from the dialect pieces in db_n: opt1 holds ';'-separated
              // declarations joined with o_declare_s, opt2 the cursor query, opt3 the fetch target
              // and opt4 the loop body.
              work_n.s=z_mt_n.db_n.cursor_begin1_s
                      +(z_n.equal_b(z_mt_n.db_n.cursor_begin2_s,"")?"":z_mt_n.program_n._pmx_wp_s()+z_mt_n.db_n.cursor_begin2_s)
                      +(z_n.equal_b(z_mt_n.db_n.cursor_begin3_s,"")?"":z_mt_n.program_n._pmx_wp_s()+z_mt_n.db_n.cursor_begin3_s)
                      +z_mt_n.db_n.object_begin_s
                      +z_mt_n.db_n.cursor_begin9_s;
              declare_sx=z_n.split_sx(opt1_s,';');
              for(ix=0;ix<z_n.count(declare_sx);ix++)work_n.s=work_n.s+(0==ix?"":z_mt_n.db_n.o_declare_s)+z_n.new_line_s()+declare_sx[ix];
              work_n.s=work_n.s+z_mt_n.db_n.cursor_cursor_s+z_n.new_line_s()+opt2_s
                      +z_mt_n.db_n.cursor_start_s+z_mt_n.db_n.object_main_s
                      +z_mt_n.db_n.cursor_fetch_s+z_n.new_line_s()+opt3_s
                      +z_mt_n.db_n.cursor_loop_s+z_n.new_line_s()+opt4_s
                      +z_mt_n.db_n.cursor_stop_s+z_mt_n.db_n.cursor_end0_s
                      +z_mt_n.db_n.object_end_s+z_mt_n.db_n.cursor_end1_s
                      +(z_n.equal_b(z_mt_n.db_n.cursor_end2_s,"")?"":z_mt_n.program_n._pmx_wp_s()+z_mt_n.db_n.cursor_end2_s)
                      +(z_n.equal_b(z_mt_n.db_n.cursor_end3_s,"")?"":z_mt_n.program_n._pmx_wp_s()+z_mt_n.db_n.cursor_end3_s);
              rc=z_mt_n.sql_n.sql_usr(work_n.s,usr_s);
              // For 'H' the procedure is called and then always dropped; the first error's texts
              // are kept over the drop's, and a drop failure only counts when the rest succeeded.
              if('H'==z_n.db_c){
               if(0==rc){
                work_n.s="CALL "+z_mt_n.program_n._pmx_wp_s()+"__()";
                rc=z_mt_n.sql_n.sql_usr(work_n.s,usr_s);
               }
               keep_error_s="";
               keep_i_error_s="";
               if(0!=rc){
                keep_error_s=z_n.db_error_s;
                keep_i_error_s=z_n.db_i_error_s;
               }
               work_n.s="DROP PROCEDURE "+z_mt_n.program_n._pmx_wp_s()+"__";
               drop_rc=z_mt_n.sql_n.sql_usr(work_n.s,usr_s);
               if(0!=rc){
                z_n.db_error_s=keep_error_s;
                z_n.db_i_error_s=keep_i_error_s;
               }else rc=drop_rc;
              }
              sw=SQL_CHECK_RC;
              continue;
         case "UPDATE":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              opt1_s=z_n.trim_s(opt1_s);
              if(-1!=z_n.index(opt1_s,' ')||z_n.equal_b(opt1_s,"")){sw=ABORT_TABLE_SPACE;continue;}
              if(z_n.equal_b(opt2_s,"")){sw=ERROR_OPT2_NULL;continue;}
              if(z_n.equal_b(opt3_s,"")){sw=ERROR_OPT3_NULL;continue;}
              if(z_n.equal_b(opt4_s,"")){sw=ERROR_OPT4_NULL;continue;}
              // opt2 lists the target columns, opt3 the matching values (split by split_comma_a)
              // and opt4 the source; the counts must match.
              part_sx=z_n.split_sx(opt2_s,',');
              values_a=z_n.split_comma_a(opt3_s);
              separator_s=" ";
              if(z_n.count(part_sx)!=z_n.count(values_a)){
               z_n.err_s="name_count="+z_n.count(part_sx)+",values_count="+z_n.count(values_a);
               rc=z_n.SW_ERROR;sw=CHECK_RC;continue;
              }
              // Syntax depends on db_c: 'O', 'I' and 'H' set the column list from one subquery, as
              // in UPDATE T O SET (A,B)=(SELECT X,Y FROM S), without parentheses for one column;
              // 'P' and 'M' set each column and add FROM, 'M' naming the table there as O instead
              // of after UPDATE; 'L' and 'D' set each column from its own subquery. Only 'F'
              // leaves out the O alias.
              work_n.s="UPDATE"+('M'==z_n.db_c?"":" "+opt1_s)+('F'==z_n.db_c?"":" O")+" SET "
                      +(!z_n.equal_b(z_n.db_c,'O','I','H')?"":
                        (1==z_n.count(part_sx)?"":"(")+opt2_s+(1==z_n.count(part_sx)?"":")")+"=(SELECT "+opt3_s+" FROM "+opt4_s+")");
              if(z_n.equal_b(z_n.db_c,'P','M')){
               for(ix=0;ix<z_n.count(part_sx);ix++){
                work_n.s=work_n.s+separator_s+z_n.dot_string_s(part_sx[ix])+"="+z_n.get_n(values_a,ix);
                separator_s=",";
               }
               work_n.s+=" FROM ";
               if('M'==z_n.db_c)work_n.s=work_n.s+opt1_s+" O,";
               work_n.s+=opt4_s;
              }else if(z_n.equal_b(z_n.db_c,'L','D')){
               for(ix=0;ix<z_n.count(part_sx);ix++){
                work_n.s=work_n.s+separator_s+z_n.dot_string_s(part_sx[ix])+"=(SELECT "+z_n.get_n(values_a,ix)+" FROM "+opt4_s+")";
                separator_s=",";
               }
              }
              // 'O', 'I', 'L', 'D' and 'H' limit the update with WHERE EXISTS on the same source.
              work_n.s=work_n.s+(!z_n.equal_b(z_n.db_c,'O','I','L','D','H')?"":" WHERE EXISTS(SELECT "+opt3_s+" FROM "+opt4_s+")");
              rc=z_mt_n.sql_n.sql_usr(work_n.s,usr_s);
              z_n.sql_count_123=z_n.db_affected_cnt;
              sw=SQL_CHECK_RC;
              continue;
         default:
              break;
        }
        if(sw_b)continue;
        // Stage 5: operand 5.
        edit_ok_b=prog_edit2_b();
        opt5_s=prog_edit_s_n.s;
        z_mt_n.program_n.opt_org_sx[5]=prog_edit_org_s_n.s;
        z_n.err21_s=z_n.err21_s+"{"+(z_n.equal_b(prog_edit_s_n.s,"")?prog_edit_org_s_n.s:prog_edit_s_n.s)+"}";
        if(CONTINUE_NORMAL==mode)z_mt_n.trace_v(0,"{"+z_n.replace_rn_s(opt5_s,' ')+"}");
        if(!edit_ok_b)
         if(CONTINUE_NORMAL==mode){sw=ABORT;continue;}
        switch(cmd2_s){
         case "PROGRAM":case "PROGRAM2":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // opt1 is a digit 0-3 plus up to two letters: E (not with 0), P (with 1 or 3) and N
              // set the sw_*_program_b flags. opt3 is a table name, opt4 the key names (needed
              // unless opt1 starts with 0), opt2 the data names (needed for 3), and opt5 must be
              // empty for 2.
              sw_n_program_b=sw_p_program_b=sw_e_program_b=false;
              opt3_s=z_n.trim_s(opt3_s);
              if(-1!=z_n.index(opt3_s,' ')||z_n.equal_b(opt3_s,"")){
               sw=ABORT_TABLE_SPACE;continue;
              }
              if(z_n.equal_b(opt4_s,"") && '0'!=z_n.get_c(opt1_s,0)){sw=ERROR_OPT4_NULL;continue;}
              key_sx=new string[1];data_sx=new string[1];
              key_sx[0]="";data_sx[0]="";
              if(z_n.equal_b(opt1_s,"")){sw=ERROR_OPT1_NULL;continue;}
              if(z_n.equal_b(opt2_s,"")){
               sw_data_b=false;
               if('3'==z_n.get_c(opt1_s,0)){z_n.err_s="operand2 is null [CHANGE]";rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              }else sw_data_b=true;
              if(('0'!=z_n.get_c(opt1_s,0)
               && '1'!=z_n.get_c(opt1_s,0)
               && '2'!=z_n.get_c(opt1_s,0)
               && '3'!=z_n.get_c(opt1_s,0)
               ) || 3<z_n.length(opt1_s)){
               z_n.err_s="operand1 {"+opt1_s+"} error";rc=z_n.SW_ERROR;sw=CHECK_RC;continue;
              }
              if('2'==z_n.get_c(opt1_s,0) && !z_n.equal_b(opt5_s,"")){
               z_n.err_s="operand5 {"+opt5_s+"}{2 not space";rc=z_n.SW_ERROR;sw=CHECK_RC;continue;
              }
              for(ix=1;ix<z_n.length(opt1_s);ix++){
               if('E'==z_n.get_c(opt1_s,ix) && '0'!=z_n.get_c(opt1_s,0))sw_e_program_b=true;
               else if('P'==z_n.get_c(opt1_s,ix) && z_n.equal_b(z_n.get_c(opt1_s,0),'1','3'))sw_p_program_b=true;
               else if('N'==z_n.get_c(opt1_s,ix))sw_n_program_b=true;
               else{z_n.err_s="operand1 {"+z_n.get_c(opt1_s,ix)+"} error";rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;break;
               }
              }
              if(sw_b)continue;
              // Key and data operands are applied with set_set_b(false) and split into key_sx and
              // data_sx from their name lists before program() runs.
              if(!z_n.equal_b(opt4_s,"")){
               edit_s=opt4_s;edit=0;set_set_b(false);
               if(CHECK_RC!=sw){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;continue;}
               key_sx=split_data_sx(key_a,(z_n.name_only_s(opt4_s)));
               if(!split_data_b){rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              }
              edit_s=opt2_s;edit=0;set_set_b(false);
              if(CHECK_RC!=sw){rc=z_n.SW_ERROR;sw=CHECK_RC;sw_b=true;continue;}
              if(sw_data_b){
               data_sx=split_data_sx(data_a,(z_n.name_only_s(opt2_s)));
               if(!split_data_b){rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              }
              if(0!=program())rc=z_n.SW_ERROR;
              sw=SQL_CHECK_RC;
              continue;
         case "LINK_SET":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              // A bad name returns 9 from the section at once through RETURN_RETURN.
              if(!w_set_name_b(opt1_s)){rc=9;sw=RETURN_RETURN;continue;}
              w_data_n.data_s=z_mt_n.sql_n.link_set_b(opt2_s,opt3_s,opt4_s,opt5_s);
              sw=CHECK_RC;
              continue;
         default:
              break;
        }
        // In REPLACE commands '*O*.' in operand 5 becomes o_o_s, set when the command was read.
        if(z_n.starts_with_b(cmd2_s,"REPLACE"))opt5_s=z_n.replace_s(opt5_s,"*O*.",z_mt_n.program_n.o_o_s);
        // Stage 6: operand 6.
        edit_ok_b=prog_edit2_b();
        opt6_s=prog_edit_s_n.s;
        z_mt_n.program_n.opt_org_sx[6]=prog_edit_org_s_n.s;
        z_n.err21_s=z_n.err21_s+"{"+(z_n.equal_b(prog_edit_s_n.s,"")?prog_edit_org_s_n.s:prog_edit_s_n.s)+"}";
        if(CONTINUE_NORMAL==mode)z_mt_n.trace_v(0,"{"+z_n.replace_rn_s(opt6_s,' ')+"}");
        if(!edit_ok_b)
         if(CONTINUE_NORMAL==mode){sw=ABORT;continue;}
        switch(cmd2_s){
         case "REPLACE_ALL2":case "REPLACE_PART":case "REPLACE_PART2":
         case "REPLACE_PART_ADD" :case "REPLACE_PART_ADD2":
         case "REPLACE_PART_CHANGE":case "REPLACE_PART_CHANGE2":
         case "REPLACE_PART_CANCEL":case "REPLACE_ALL":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              rc=replace_s();
              sw=SQL_CHECK_RC;
              continue;
         case "SMTP":
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              if(z_n.equal_b(opt3_s,"")){sw=ERROR_OPT3_NULL;continue;}
              if(z_n.equal_b(opt4_s,"")){sw=ERROR_OPT4_NULL;continue;}
              // opt1 server and opt2 port default to the fixed values ZZZZZZ_SMTP_SERVER and
              // ZZZZZZ_SMTP_PORT. opt3 lists recipients separated by ';', opt4 is the sender, opt5
              // the subject and opt6 the body; outside REAL, subject and body get the '*(TEST)*'
              // prefix. Server, port, recipients and sender are lower-cased.
              if(z_n.equal_b(opt1_s,"")){
               z_mt_n.program_n.find_name_i=0;
               if(!z_mt_n.program_n.find_name_b("ZZZZZZ_SMTP_SERVER",z_n.fix_a)){z_n.err_s="(@ZZZZZZ_SMTP_SERVER) not found";rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
               opt1_s=z_n.lower_s(z_mt_n.program_n.find_name_data_n.data_s);
              }
              opt1_s=z_n.lower_s(opt1_s);
              port_i=0;
              if(z_n.equal_b(opt2_s,"")){
               z_mt_n.program_n.find_name_i=0;
               if(!z_mt_n.program_n.find_name_b("ZZZZZZ_SMTP_PORT",z_n.fix_a)){z_n.err_s="(@ZZZZZZ_SMTP_PORT) not found";rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
               opt2_s=z_n.lower_s(z_mt_n.program_n.find_name_data_n.data_s);
              }
              port_i=z_n.to_int(opt2_s,'-',0,0);
              if(!z_n.return_b){z_n.err_s="port not numeric";rc=z_n.SW_ERROR;sw=CHECK_RC;continue;}
              opt3_s=z_n.lower_s(opt3_s);
              opt4_s=z_n.lower_s(opt4_s);
              if(!z_n.equal_b(z_n.real_test_s,"REAL")){
               opt5_s="*(TEST)*"+opt5_s;
               opt6_s="*(TEST)*"+opt6_s;
              }
              ix=0;
              // Each non-empty recipient gets its own MailMessage and SmtpClient. The first
              // exception stops the loop with its message in err_s, so earlier recipients were
              // already sent to. 'a;b;' sends to a and b, the loop ending when no ';' remains or
              // one ends the text.
              while(true){
               ix2=z_n.index(opt3_s,';',ix);
               work_n.s=-1==ix2?z_n.substring_s(opt3_s,ix):z_n.trim_s(z_n.substring_s(opt3_s,ix,ix2-ix));
               try{
                if(!z_n.equal_b(work_n.s,"")){
                 message=new MailMessage(opt4_s,work_n.s,opt5_s,opt6_s);
                 client=new SmtpClient(opt1_s,port_i);
                 client.Send(message);
                }
               }catch(Exception ex){
                z_n.err_s=ex.Message;
                rc=z_n.SW_ERROR;
                break;
               }
               ix=ix2+1;
               if(-1==ix2 || z_n.length(opt3_s)<=ix)break;
              }
              sw=CHECK_RC;
              continue;
         default:
              break;
        }
        if(sw_b)continue;
        // Stage 7: operand 7, used only by CURSOR.
        edit_ok_b=prog_edit2_b();
        opt7_s=prog_edit_s_n.s;
        z_mt_n.program_n.opt_org_sx[7]=prog_edit_org_s_n.s;
        z_n.err21_s=z_n.err21_s+"{"+(z_n.equal_b(prog_edit_s_n.s,"")?prog_edit_org_s_n.s:prog_edit_s_n.s)+"}";
        if(CONTINUE_NORMAL==mode)z_mt_n.trace_v(0,"{"+z_n.replace_rn_s(opt7_s,' ')+"}");
        if(!edit_ok_b)
         if(CONTINUE_NORMAL==mode){sw=ABORT;continue;}
        switch(cmd2_s){
         case "CURSOR":case "CURSOR2":
              if('M'==z_mt_n.program_c){sw=ABORT_MENU;continue;}
              if(CONTINUE_NORMAL!=mode){sw=LOOP;continue;}
              if(z_n.equal_b(opt1_s,"")){sw=ERROR_OPT1_NULL;continue;}
              if(z_n.equal_b(opt2_s,"")){sw=ERROR_OPT2_NULL;continue;}
              // CURSOR reads rows whose Z_CANCEL is blank and CURSOR2 all rows; opt3 is ANDed in
              // parentheses.
              where_s=z_n.equal_b(cmd2_s,"CURSOR")?" WHERE Z_CANCEL=' '":"";
              if('H'==z_n.db_c){
               work_n.s="DROP PROCEDURE "+z_mt_n.program_n._pmx_wp_s()+"__";
               rc=z_mt_n.sql_n.sql_usr(work_n.s,usr_s);
               if(0!=rc){
                if(z_n.equal_b(z_n.db_i_error_s,"NOT_EXIST")){
                 z_n.db_error_s="";
                 z_n.db_i_error_s="";
                 rc=0;
                }else{sw=SQL_CHECK_RC;continue;}
               }
              }
              declare_n=new ii_zz_l();
              table_n=new ii_zz_l();
              other_n=new ii_zz_l();
              table_n.s=z_mt_n.db_n.o_fd_s;
              if('O'!=z_n.db_c)
               if(0!=z_mt_n.sql_n.create_table(declare_n,table_n,z_n.split_sx(o_declare_s,','),"",usr_s,other_n,1,"")){
                rc=z_n.SW_ERROR;sw=CHECK_RC;continue;
               }
              if(!z_n.equal_b(opt3_s,"")){
               where_s=where_s+(z_n.equal_b(where_s,"")?" WHERE (":" AND (")+z_n.new_line_s()+opt3_s+")";
              }
              // opt4 adds declarations: when given, create_table runs again with the o_wd_s prefix
              // over the cursor columns plus opt4.
              if(!z_n.equal_b(opt4_s,"")){
               table_n.s=z_mt_n.db_n.o_wd_s;
               if(0!=z_mt_n.sql_n.create_table(declare_n,table_n
                     ,z_n.split_sx(o_declare_s+(z_n.equal_b(opt4_s,"")?"":","+opt4_s),',')
                     ,"",usr_s,other_n,1,"")){
                rc=z_n.SW_ERROR;sw=CHECK_RC;continue;
               }
              }
              // The generated loop fetches each row. With key columns, a change in any key or a
              // nonzero o_end_sw_s runs opt7 and then, while o_end_sw_s is 0, sets each o_wd_s key
              // from its o_fd_s value and runs opt5; each row with o_end_sw_s 0 then runs opt6.
              // Without keys opt5, opt6 and opt7 all run per row.
              work_n.s=z_mt_n.db_n.c_begin1_s
                      +(z_n.equal_b(z_mt_n.db_n.c_begin2_s,"")?"":z_mt_n.work_table_s()+z_mt_n.db_n.c_begin2_s)
                      +(z_n.equal_b(z_mt_n.db_n.c_begin3_s,"")?"":z_mt_n.work_table_s()+z_mt_n.db_n.c_begin3_s)
                      +z_mt_n.db_n.object_begin_s
                      +z_mt_n.db_n.c_begin9_s
                      +" DECLARE "+z_mt_n.db_n.o_end_sw_s+" INT"+z_mt_n.db_n.o_default_s+"0;"
                      +declare_n.s
                      +z_mt_n.db_n.c_cursor_s+o_select_s+" FROM "+z_mt_n.program_n.o_table_sx[0]+" X1 "+where_s
                      +(z_n.equal_b(o_order1_s,"")
                        ?(z_n.equal_b(o_order2_s,"")?"":" ORDER BY "+o_order2_s)
                        :" ORDER BY "+o_order1_s+(z_n.equal_b(o_order2_s,"")?"":","+o_order2_s))
                      +('O'!=z_n.db_c?"":";F O_CURSOR%ROWTYPE")
                      +z_mt_n.db_n.c_start_s
                      +z_mt_n.db_n.object_main_s
                      +z_mt_n.db_n.c_fetch_s+o_into_s+";"
                      +z_mt_n.db_n.c_loop_s
                      +(!z_n.equal_b(o_sql_key1_s,"")
                        ?z_n.new_line_s()+z_mt_n.db_n.o_if_s+" "+o_sql_key1_s+z_mt_n.db_n.o_end_sw_s+"<>0 "+z_mt_n.db_n.o_then_s+" BEGIN"
                         +z_n.new_line_s()+opt7_s
                         +z_n.new_line_s()+z_mt_n.db_n.o_if_s+" "+z_mt_n.db_n.o_end_sw_s+"=0 "+z_mt_n.db_n.o_then_s+" BEGIN "+o_sql_key2_s
                         +z_n.new_line_s()+opt5_s
                         +z_n.new_line_s()+z_mt_n.db_n.o_end_s+" "+z_mt_n.db_n.o_end_if_s
                         +z_n.new_line_s()+z_mt_n.db_n.o_end_s+" "+z_mt_n.db_n.o_end_if_s
                        :"")
                      +z_n.new_line_s()+z_mt_n.db_n.o_if_s+" "+z_mt_n.db_n.o_end_sw_s+"=0 "+z_mt_n.db_n.o_then_s+" BEGIN"
                      +(z_n.equal_b(o_sql_key1_s,"")?z_n.new_line_s()+opt5_s:"")
                      +z_n.new_line_s()+opt6_s
                      +(z_n.equal_b(o_sql_key1_s,"")?z_n.new_line_s()+opt7_s:"")
                      +z_n.new_line_s()+z_mt_n.db_n.o_end_s+" "+z_mt_n.db_n.o_end_if_s
                      +z_mt_n.db_n.c_stop_s
                      +z_mt_n.db_n.c_end0_s
                      +z_mt_n.db_n.object_end_s
                      +z_mt_n.db_n.c_end1_s
                      +(z_n.equal_b(z_mt_n.db_n.c_end2_s,"")?"":z_mt_n.work_table_s()+z_mt_n.db_n.c_end2_s)
                      +(z_n.equal_b(z_mt_n.db_n.c_end3_s,"")?"":z_mt_n.work_table_s()+z_mt_n.db_n.c_end3_s);
              rc=z_mt_n.sql_n.sql_usr(work_n.s,usr_s);
              // For 'H' the block is a procedure named after work_table_s(), called and then
              // dropped as in SQL_CURSOR.
              if('H'==z_n.db_c){
               if(0==rc){
                work_n.s="CALL "+z_mt_n.work_table_s()+"__()";
                rc=z_mt_n.sql_n.sql_usr(work_n.s,usr_s);
               }
               keep_error_s="";
               keep_i_error_s="";
               if(0!=rc){
                keep_error_s=z_n.db_error_s;
                keep_i_error_s=z_n.db_i_error_s;
               }
               work_n.s="DROP PROCEDURE "+z_mt_n.work_table_s()+"__";
               drop_rc=z_mt_n.sql_n.sql_usr(work_n.s,usr_s);
               if(0!=rc){
                z_n.db_error_s=keep_error_s;
                z_n.db_i_error_s=keep_i_error_s;
               }else rc=drop_rc;
              }
              sw=CHECK_RC;
              continue;
         default:
              break;
        }
        // Reached by a name no stage's case ended, after all seven operands were parsed.
        z_n.err_s="commnd ("+cmd_s_n.s+") error";
        sw=ABORT;
       }
      }
     }
    }
   }
   else if(IF_NOT_CHECK>=sw){
    // The *_NOT forms invert the IF result here, after the test.
    if(z_n.ends_with_b(cmd2_s,"_NOT"))mode=SKIP_IF==mode?CONTINUE_IF:SKIP_IF;
    if(SKIP_IF==mode)z_mt_n.trace_v(0,":(skip)");
    sw=LOOP;
   }
   else if(SERVER_PROG>=sw){
    // SERVER_PROG: the path may not contain a space, and path and data must both pass
    // dot_dot_check_b; an empty path becomes TMP before socket_n.client sends cmd2_s.
    if(-1!=z_n.index(server_path_s,' ')){
     z_n.err_s="find ' ' (path name) "+cmd2_s+"{"+server_path_s+"}";
     rc=z_n.SW_ERROR;sw=CHECK_RC;
    }else if(!z_n.dot_dot_check_b(server_path_s)){
     rc=z_n.SW_ERROR;sw=CHECK_RC;
    }else if(!z_n.dot_dot_check_b(server_data_s)){
     rc=z_n.SW_ERROR;sw=CHECK_RC;
    }else{
     if(z_n.equal_b(server_path_s,""))server_path_s="TMP";
     rc=z_mt_n.socket_n.client(cmd2_s,server_path_s,server_data_s,z_n,z_mt_n);
     sw=CHECK_RC;
    }
   }
   else if(SQL_NEXT>=sw){
    // SQL_NEXT assigns one row: sql_data_a is flat, values row after row, and sql_cnt_ix[sql_ix]
    // is the next value to read. Names come from edit_s up to '}'.
    column_i=0;
    while(true){
     // No values left: SQL_REPEAT and SQL_SET go to CHECK_RC when C_IF_ERROR is 0, everything else
     // to LOOP, which lets the rest of the statement run.
     if(!(z_n.count(sql_data_a)>z_mt_n.program_n.sql_cnt_ix[sql_ix])){
      if(0==z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR] && z_n.equal_b(cmd2_s,"SQL_REPEAT","SQL_SET"))sw=CHECK_RC;
      else sw=LOOP;
      sw_b=true;break;
     }
     if(!edit_word_b(work_n,",}")){sw=ABORT;sw_b=true;break;}
     if(!z_n.equal_b(work_n.s,"")){
      // SQL_REPEAT appends the row number, so names A,B become A1,B1, then A2,B2.
      if(z_n.equal_b(cmd2_s,"SQL_REPEAT"))work_n.s=work_n.s+ix;
      if(!w_set_name_b(work_n.s)){sw=ABORT;sw_b=true;break;}
     }
     column_i++;
     // Names past the column count get an empty value and consume nothing; an empty name still
     // consumes its column.
     if(z_n.count(sql_data_a)<=z_mt_n.program_n.sql_cnt_ix[sql_ix] || column_i>z_mt_n.program_n.sql_column_cnt_ix[sql_ix])w2_s_n.s="";
     else w2_s_n.s=(string)z_n.get_n(sql_data_a,z_mt_n.program_n.sql_cnt_ix[sql_ix]++);
     if(!z_n.equal_b(work_n.s,""))
      if(0!=w_data_set_b(w2_s_n.s)){sw=ABORT;sw_b=true;break;}
     if(','!=edit_c)break;
    }
    if(sw_b)continue;
    // With fewer names than columns the unread columns are passed over so the next call starts a
    // new row: with 3 columns and names 'A,B', 2 values are read and the position moves 1 further.
    if(column_i<z_mt_n.program_n.sql_column_cnt_ix[sql_ix])z_mt_n.program_n.sql_cnt_ix[sql_ix]+=z_mt_n.program_n.sql_column_cnt_ix[sql_ix]-column_i;
    // SQL_REPEAT restarts the name list for the next row, SQL_SET ends after one row, and
    // SQL1_NEXT and SQL2_NEXT skip the rest of the statement after a row.
    if(z_n.equal_b(cmd2_s,"SQL_REPEAT")){
     edit=0;
     ix++;
     sw=SQL_NEXT;
    }else if(z_n.equal_b(cmd2_s,"SQL_SET")){
     sw=CHECK_RC;
    }else sw=SKIP_LOOP;
   }
   else{
    if(SQL_CHECK_RC>=sw){
     // A failing SQL command writes the database error to the trace.
     if(0!=rc)z_mt_n.trace_v(0,"*?(db_error)?*="+z_n.db_error_s);
    }
    if(CHECK_RC>=sw){
     // rc 9 aborts. Success goes to SKIP_LOOP when sw_if_error is set without CONTINUE_, skipping
     // an IF_ERROR handler, otherwise to LOOP. A failure with IF_ERROR and no CONTINUE_ leaves
     // mode IF_ERROR for the next command; otherwise it is ABORT2 when the C_ERROR control is 0
     // and ERR when it is set.
     if(9==rc){sw=ABORT2;}
     else if(0==rc){sw=(1!=sw_continue && 0!=sw_if_error)?SKIP_LOOP:LOOP;}
     else if(1==sw_if_error && 0==sw_continue){sw=LOOP;mode=IF_ERROR;}
     else if(0==z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_ERROR]){sw=ABORT2;}
     else sw=ERR;
    }
    else if(ERROR_OPT1_NULL>=sw){z_n.err_s=" operand1 is null";sw=ERR;}
    else if(ERROR_OPT2_NULL>=sw){z_n.err_s=" operand2 is null";sw=ERR;}
    else if(ERROR_OPT3_NULL>=sw){z_n.err_s=" operand3 is null";sw=ERR;}
    else if(ERROR_OPT4_NULL>=sw){z_n.err_s=" operand4 is null";sw=ERR;}
    else if(ERROR_OPT5_NULL>=sw){z_n.err_s=" operand5 is null";sw=ERR;}
    else{
     // Other states, such as ERROR: when a '{' comes before the next ';', another command follows
     // in the statement, so rc is cleared and the loop goes on with it; otherwise the error ends
     // the section as ERR or ABORT by the C_ERROR control.
     rc=0;
     for(ix=z_n.prog_n.i;z_n.length(z_n.prog_s_n.s)>ix;ix++){
      if(';'==z_n.get_c(z_n.prog_s_n.s,ix))break;
      if('{'==z_n.get_c(z_n.prog_s_n.s,ix)){sw=LOOP;sw_b=true;
       break;
      }
     }
     if(sw_b)continue;
     if(1==z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_ERROR]){
      sw=ERR;
     }
     else sw=ABORT;
    }
   }
  }
  // After the loop each check tests CONSTANT>=sw in turn, so a check that rewrites sw to ABORT or
  // ERR_ERR hands it on to the checks after it.
  if(ABORT_SET>=sw){z_n.err_s="(SET{"+w1_s_n.s+"=...})error";sw=ABORT;}
  if(ABORT_PROGRAM>=sw){
   if('M'==z_mt_n.program_c)z_n.err_s="menu-job command ("+cmd_s_n.s+") error";
   else if('T'==z_mt_n.program_c)z_n.err_s="time-job command ("+cmd_s_n.s+") error";
   else z_n.err_s="file-job command ("+cmd_s_n.s+") error";
   sw=ABORT;
  }
  if(ABORT_CMD>=sw){z_n.err_s="command("+cmd_s_n.s+") error";sw=ABORT;}
  if(ABORT_TABLE_SPACE>=sw){z_n.err_s="table name space found ["+cmd_s_n.s+"{"+opt1_s+"}]";sw=ABORT;}
  if(ABORT_OBJECT_SPACE>=sw){z_n.err_s="object name space found ["+cmd_s_n.s+"{"+opt1_s+"}]";sw=ABORT;}
  if(ABORT_MENU>=sw){z_n.err_s="menu not use("+cmd_s_n.s+"{})";sw=ABORT;}
  // ABORT clears db_error_s. ERR_ERR puts the program list length and item name in err2_s and,
  // when no db error is held and sw_cgi is 0, the text from the failing command onward in err3_s.
  if(ABORT>=sw)z_n.db_error_s="";
  if(ABORT2>=sw){z_mt_n.sw_err=z_n.SW_ABORT;sw=ERR_ERR;}
  if(ERR>=sw)z_mt_n.sw_err=z_n.SW_ERROR;
  if(ERR_ERR>=sw){
   z_n.err2_s="["+z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a))+","+in_data_n.name_s+"]";
   if(z_n.equal_b(z_n.db_error_s,"") && 0==z_n.sw_cgi)z_n.err3_s=z_n.substring_s(z_n.prog_s_n.s,prog_cmd);
  }
  // RETURN_1 gives rc 1; RETURN_0 gives rc 0 and clears every error text.
  if(RETURN_1>=sw){rc=1;sw=RETURN_RETURN;}
  if(RETURN_0>=sw){rc=0;z_n.err_s="";z_n.db_error_s="";z_n.db_i_error_s="";}

  // Restored on every exit: the job permission to its default, real_test_s to test_s, and for kind
  // '?' receive_sw_s to empty.
  z_mt_n.program_n.job_permission_s	
   =z_mt_n.program_n.job_permission_default_s;
  z_n.real_test_s=z_n.test_s;
  if(z_n.equal_b(in_kind_s,"?"))z_n.receive_sw_s="";
  return rc;
}
}
