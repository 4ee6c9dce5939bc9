/*
 * Runs one section of a brace-operand command script and returns its result code. It picks the
 * script text from the data record, expands the $$, $- and $+ counter markers, indexes every
 * "name:" tag, then repeatedly reads a command name and its operands and acts on it. All control
 * runs through the state value sw inside one while loop: commands set sw and mostly leave with
 * continue, and threshold blocks at the top and bottom of the loop read sw to advance, skip,
 * branch, step through result rows or stop. Commands are dispatched in stages by operand count,
 * with one switch after each further operand is read, while the statement's run/skip state lives
 * in if_cnt_c. After the loop, a cascade of exit blocks turns the final sw into error text, error
 * switches and rc.
 */
using System;
using System.IO.Compression;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Runtime.InteropServices.ComTypes;
using System.Management;
using System.Net.Mail;
using System.Data.Common;
using System.Data.Sql;
using System.Data.SqlClient;

using Oracle.DataAccess.Client;

using FirebirdSql.Data.FirebirdClient;

using IBM.Data.DB2;

using MySql.Data.MySqlClient;

using Npgsql;

public partial class ii_section_l {

/// <summary>
/// kind_si chooses the script text: CLICK and INPUT take those strings from data_ni, and any other
/// kind joins its two section strings. The kind "?" is also the only one that allows EXIT{+1}, and
/// it clears receive_sw_s at the end. prog_i is the offset in the expanded text where reading
/// starts. The returned rc is 0 after a normal end, 1 after ERROR{}, and otherwise whatever rc held
/// when the loop ended.
/// </summary>
public int section(string kind_si, ii_data_l data_ni, int prog_i) {

  // Stored in fields because this method reads them again later: in_kind_s for the EXIT{+1} check
  // and the final cleanup, and in_data_n for its name in the error context.
  in_kind_s = kind_si;
  in_data_n = data_ni;

// Per-call work lists. data_sa points at whichever SQL result list SQL_NEXT reads from. csv_a
// holds one parsed CSV row and type_a one type code per named column for INSERT_FILE. tag_sa and
// tag_iz are parallel lists of upper-cased tag names and the text offsets just after their ':'.
ArrayList
  data_sa = new ArrayList(),
  csv_a = new ArrayList(),
  type_a = new ArrayList(),
  tag_sa = new ArrayList(),
  tag_iz = new ArrayList();
// sw_edit_section_b records that the tag index matches the current expanded text. It starts false,
// so the first COUNTER_NOT_SET pass builds the index, and the counter remap clears it when
// expansion widths change. sw_not_b marks an IF clause whose left operand had a leading '!'.
bool
  sw_edit_section_b = false,
  sw_not_b = false,
  ok_b;
// Scratch integers reused by many commands. file_ix picks slot 0 for the *1 forms of READ, WRITE
// and SERIALPORT and slot 1 for the *2 forms. sql_j_ix picks the result-set slot: 1 or 2 for the
// SQL1/SQL2 forms, 4 for SQL_SET and 5 for SQL_REPEAT. repeat_i numbers the rows of SQL_REPEAT.
int
  i = 0,
  count = 0,
  count2 = 0,
  width_i = 0,
  quote_i = 0,
  found_i = 0,
  sql_j_ix = 0,
  column_i = 0,
  type_i = 0,
  j = 0,
  repeat_i = 0,
  file_ix;
// add_values_s, columns_s, insert_s and separator_s build INSERT_FILE statements. path_s and
// file_s carry the path and file from SERVER_PUT, SERVER_GET and SERVER_BAT into the SERVER_PROG
// state.
string
  add_values_s = "",
  columns_s = "",
  kind_s = "",
  file_s = "",
  path_s = "",
  insert_s = "",
  separator_s = "";
string[]
  data_name_sx;
// Run/skip state of the current statement, which ends at ';'. CONTINUE_NORMAL runs commands and
// SKIP_NORMAL skips them. CONTINUE_IF and SKIP_IF hold an IF result until the next command
// consumes it. IF_ERROR marks a failed IF_ERROR_ command that is waiting for a handler command.
int
  if_cnt_c = CONTINUE_NORMAL;
  // Operand type codes of the current comparison: slot 0 comes from the left operand and slot 1
  // from the right; type_i picks which one the compare uses.
  type_cx = new char[2];
  type_cx[0] = ' ';
  type_cx[1] = ' ';

  // Shared per-call state is reset so result codes, error text and password or SET handling from
  // an earlier section do not carry into this one.
  rc = 0;
  sw_set = 0;

  sw_error = 0;

  error_s = "";
  property_s = "";
  set_s = "";

  sw_ok_password_b = false;

  // Slots 1 to 7 of the text and raw-operand arrays match opt1_s to opt7_s; slot 0 is left
  // untouched.
  i = 1;
  for ( ; i < 8; i++) {
    z_mt_n.program_n.text_sx[i] = "";
    z_mt_n.program_n.opt_org_sx[i] = "";
  }

  // Start offset into the expanded text; the counter remap below may move it when the expansion
  // width changes.
  z_n.prog_n.i = prog_i;

  ii_zz_l
    cmd3_s_n = new ii_zz_l();

  // prog_cmd remembers where the current command started, so the error context after the loop can
  // show the script from that point on.
  prog_cmd = 0;

  // For example, in_kind_s "CLICK" reads click_s, "INPUT" reads input_s, and any other kind
  // concatenates section1_s and section2_s.
  if (z_n.equal_b(in_kind_s, "CLICK")) {
    kind_s = in_data_n.click_s;
  } else if (z_n.equal_b(in_kind_s, "INPUT")) {
    kind_s = in_data_n.input_s;
  } else {
    kind_s = in_data_n.section1_s + in_data_n.section2_s;
  }

  // An empty script goes straight to RETURN_0, so the exit blocks report rc 0 with all error text
  // cleared.
  if (z_n.equal_b(kind_s, "")) {
    sw = RETURN_0;
  } else {
    // The counter starts at 1 and is also written as "1" into the first common entry, where later
    // LOOP passes reread it. sw_counter_b set to true makes the first pass expand the markers.
    counter = 1;
    sw_counter_b = true;
    ( (ii_data_l)z_n.get_n(z_n.common_a, 0)).data_s = "1";
    sw = COUNTER_SET;
  }

  // State loop: sw chooses what happens next. Each block tests sw against a constant with >=, so a
  // state that passes one test also runs every later test in the same chain. A continue inside the
  // switches below restarts this while loop with the new sw, not the switch.
  while (CONTINUE >= sw) {

    // sw_b lets nested loops and switches signal that sw has been set and the outer loop must
    // restart. It is cleared at the start of every pass.
    sw_b = false;

    // SKIP_LOOP is how a command skips the rest of its statement: it sets SKIP_NORMAL, so commands
    // up to the next ';' leave without acting.
    if (SKIP_LOOP >= sw) {
      z_mt_n.trace_v(0, ":(skip)");
      if_cnt_c = SKIP_NORMAL;
    }

    // While sw_counter_b is set, each LOOP pass rereads the counter from the first common entry's
    // text. A change made to that entry reaches the expansion below once the flag is set again.
    if (LOOP >= sw) {
      if (sw_counter_b) {
        counter = z_n.
          to_int(((ii_data_l)z_n.get_n(z_n.common_a, 0)).data_s, '+', 1, 0);
      }
    }

    // Counter markers are expanded only when sw_counter_b is set. The flag is then cleared so the
    // text is not rebuilt on every pass.
    if (COUNTER_SET >= sw) {
      if (sw_counter_b) {

        sw_counter_b = false;

        // The printed widths of counter, counter-1 and counter+1 decide whether offsets into the
        // expanded text still line up. Going from counter 9 to 10 turns "$$" from one digit into
        // two, while "$-" stays one digit (8, then 9).
        counter_len_0 = z_n.length("" + counter);
        counter_len_m = z_n.length("" + (counter - 1));
        counter_len_p = z_n.length("" + (counter + 1));

        // When a start offset exists and any width changed, the offset is mapped from the old
        // expansion to the new one by walking the template. If no width changed, every offset and
        // the tag index stay valid.
        if (z_n.prog_n.i != 0) {
          if (counter_len_0 != counter_len_old_0 || counter_len_m != counter_len_old_m || counter_len_p != counter_len_old_p) {

            i = 0;
            count = 0;
            count2 = 0;
            // count tracks the offset in the old expansion and count2 the same point in the new
            // one. Each marker adds its old width minus one to count and its new width minus one
            // to count2. Example: template "A$+B", old offset 2 (at B in "A9B"), counter going
            // from 8 to 9. The marker adds 0 and 1, so the walk ends with count 2 and count2 3,
            // the offset of B in "A10B".
            while (count < z_n.prog_n.i) {
              if (z_n.get_c(kind_s, i) == '$' && i + 1 < z_n.length(kind_s)) {
                if (z_n.get_c(kind_s, i + 1 ) == '$') {
                  i++;
                  count +=  counter_len_old_0 - 1;
                  count2 += counter_len_0 - 1;
                } else if (z_n.get_c(kind_s, i + 1) == '-') {
                  i++;
                  count +=  counter_len_old_m - 1;
                  count2 += counter_len_m - 1;
                } else if (z_n.get_c(kind_s, i + 1) == '+') {
                  i++;
                  count +=  counter_len_old_p - 1;
                  count2 += counter_len_p - 1;
                }
              }

              i++;
              count++;
              count2++;
            }

            // The mapped offset is adopted and the tag index is marked stale, because tag offsets
            // shift by the same width change.
            z_n.prog_n.i = count2;
            sw_edit_section_b = false;

          }
        }

        // Markers are replaced in the order "$$", "$-", "$+". With counter 9, "T$$,$-,$+" becomes
        // "T9,8,10".
        z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(z_n.
          replace_s(kind_s, "$$", "" + counter), "$-", "" + (counter - 1)),
          "$+", "" + (counter + 1));

        // The widths are saved so the next expansion can tell whether offsets moved.
        counter_len_old_0 = counter_len_0;
        counter_len_old_m = counter_len_m;
        counter_len_old_p = counter_len_p;
      }
    }

    // Reads the next command. Runs for COUNTER_NOT_SET and any state at or below it.
    if (COUNTER_NOT_SET >= sw) {
      if (!sw_edit_section_b) {

        // The tag scan reads from offset 0, so the current offset is saved here and restored once
        // every tag is found.
        i = z_n.prog_n.i;

        z_n.clear_v(tag_sa);
        z_n.clear_v(tag_iz);

        z_n.prog_n.i = 0;

        // Every "name:" in the whole text is recorded. After each '{' the brace operand is
        // skipped, so a ':' inside an operand is not taken as a tag.
        while (z_n.prog_word_b(cmd_s_n, "{}:;*")) {

          if (z_n.prog_c_n.c == ':') {
            if (!z_n.equal_b(cmd_s_n.s, "")) {
              // The tag name is the text after the last newline before ':', trimmed and passed
              // through edit_b, then stored upper-cased so JUMP and BACK match it without regard
              // to case.
              count = z_n.last_index(cmd_s_n.s, '\n');
              cmd_s_n.s = z_n.trim_s(z_n.substring_s(cmd_s_n.s, count + 1));
              z_mt_n.edit_b(cmd_s_n, cmd_s_n.s);
              z_n.add_v(tag_sa, z_n.upper_s(cmd_s_n.s));
              // The saved offset is the position just after the ':', so JUMP and BACK resume
              // reading right behind the tag.
              z_n.add_v(tag_iz, z_n.prog_n.i);
            } else {
              // A ':' with no name before it stops the section; the message shows the next 25
              // characters of the script.
              z_n.err_s = "tag is null" + "(:" + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i, 25) + ")";
              sw = ABORT;
              sw_b = true;
              break;
            }
          }
          if (z_n.prog_c_n.c == '{') {
            z_n.prog_word_b(cmd_s_n, "}");
          }
        }

        // The break above only left the scan loop; this restarts the state loop so the ABORT takes
        // effect.
        if (sw_b) {
          continue;
        }

        // After a successful scan the error text is cleared and the index is marked current, so
        // the scan does not repeat until the counter remap clears the flag.
        z_n.err_s = "";
        sw_edit_section_b = true;

        z_n.prog_n.i = i;

      }

      prog_cmd = z_n.prog_n.i;

      // Reads up to the next '{', ':', ';' or '*'. If the text runs out with only blank text or a
      // newline left, the section ends normally; leftover text with no terminator is an unknown
      // command.
      if (!z_n.prog_word_b(cmd_s_n, "{:;*")) {
        if (z_n.equal_b(cmd_s_n.s, "", z_n.new_line_s())) {
          sw = RETURN_0;
        } else {
          sw = ABORT_CMD;
        }
      } else {
        // Command names are upper-cased, so the case used in the script does not matter for
        // matching.
        cmd_s_n.s = z_n.upper_s(cmd_s_n.s);

        // Per-command defaults: no CONTINUE_ prefix, and IF_ERROR behaviour taken from the
        // C_IF_ERROR control unless an IF_ERROR_ prefix overrides it below.
        sw_continue = 0;
        sw_if_error = z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR];

        // A ':' ends a tag name that is already indexed, so reading simply continues past it; '*'
        // is treated the same way.
        if (z_n.equal_b(z_n.prog_c_n.c, ':', '*')) {
          sw = LOOP;
        } else {

          // A ';' ends a statement and resets the run/skip state, except in the cases handled
          // below.
          if (z_n.prog_c_n.c == ';') {
            // BACK{} with no tag returns here, to the start of the statement after this ';'.
            cnt_back_null = z_n.prog_n.i;
            // JUMP{} with no tag sets sw_jump_null, so the first ';' reached afterwards keeps the
            // skip state and the following statement is skipped too. In "JUMP{};A{};B{};", A is
            // skipped and B runs.
            if (sw_jump_null == 1) {
              sw_jump_null = 0;
            } else {
              // An IF whose result was not used by a command before ';' is a script error.
              if (z_n.equal_b(if_cnt_c, CONTINUE_IF, SKIP_IF)) {
                z_n.err_s = "find \";\" (IF...{...})";
                sw = ABORT;
                continue;
              } else {
                // A failed IF_ERROR_ command that reaches ';' with no handler command fails the
                // section: it aborts when the C_ERROR control is 0 and takes the ERR route
                // otherwise.
                if (z_n.equal_b(if_cnt_c, IF_ERROR)) {
                  if (z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_ERROR] == 0) {
                    sw = ABORT;
                    continue;
                  } else {
                    sw = ERR;
                    continue;
                  }
                } else {
                  if_cnt_c = CONTINUE_NORMAL;
                }
              }
            }
          }

          // A command that follows a failed IF_ERROR_ command in the same statement acts as its
          // handler: the error is dropped and that command runs normally. In "IF_ERROR_A{x}B{y};",
          // B runs only when A fails, because a successful A skips the rest of the statement.
          if (z_n.equal_b(if_cnt_c, IF_ERROR)) {
            if_cnt_c = CONTINUE_NORMAL;
          }

          // Text ended by anything other than '{' is valid only when it is blank or a newline;
          // otherwise that text becomes the error message.
          if (z_n.prog_c_n.c != '{') {
            if (z_n.equal_b(cmd_s_n.s, "", "\n")) {
              sw = LOOP;
            } else {
              z_n.err_s = cmd_s_n.s;
              sw = ABORT;
            }
          } else if (z_n.equal_b(cmd_s_n.s, "")) {
            z_n.err_s = "command is space {" + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
            sw = ABORT;
          } else {

            // The command after an IF consumes its result. A true IF lets this command and the
            // later ones in the statement run; a false one skips them until ';'.
            if (CONTINUE_IF == if_cnt_c) {
              if_cnt_c = CONTINUE_NORMAL;
            } else if (SKIP_IF == if_cnt_c) {
              if_cnt_c = SKIP_NORMAL;
            }

            // When the previous command left sw_text_b set, its raw operands are copied into
            // text_sx. Commands that must not replace text_sx clear the flag in their case.
            if (z_mt_n.program_n.sw_text_b) {
              for (j = 1; j < 8; j++) {
                z_mt_n.program_n.text_sx[j] = z_mt_n.program_n.opt_org_sx[j];
              }
            }

            // Reads and edits the first operand into prog_edit_s_n, keeping the raw text in
            // prog_edit_org_s_n. The flag passed is true only for HEAD, BODY and BODY_FORM.
            ok_b = prog_edit1_b(
              z_n.equal_b(cmd_s_n.s,
              "HEAD", "BODY", "BODY_FORM")
            );

            opt1_s = prog_edit_s_n.s;
            z_mt_n.program_n.opt_org_sx[1] = prog_edit_org_s_n.s;
            // err21_s rebuilds the command with each operand, using the edited text when the edit
            // produced some and the raw text otherwise; each later operand stage appends to it.
            z_n.err21_s = cmd_s_n.s + "{" + (!z_n.equal_b(prog_edit_s_n.s, "") ? prog_edit_s_n.s : prog_edit_org_s_n.s) + "}";

            // An operand edit failure aborts only when the command would run; while skipping, a
            // bad operand is tolerated.
            if (!ok_b && CONTINUE_NORMAL == if_cnt_c) {
              sw = ABORT;
            } else {

              // err11_s keeps the last command other than ERROR, BACK, JUMP and the *_CLOSE
              // commands, so ERROR{} can name the command that failed before it.
              if (
                !z_n.equal_b(cmd_s_n.s,
                "ERROR", "BACK", "JUMP")
                && !z_n.ends_with_b(cmd_s_n.s, "_CLOSE")
              ) {
                z_n.err11_s = cmd_s_n.s + "{" + prog_edit_org_s_n.s + "}";
              }

              if (CONTINUE_NORMAL == if_cnt_c) {
                z_mt_n.trace_v(0, "=" + cmd_s_n.s + "{" + z_n.replace_rn_s(opt1_s, ' ') + "}");
              }

              // cmd2_s is the name with its prefixes removed, while cmd_s_n.s keeps the full name
              // for messages.
              cmd2_s = cmd_s_n.s;

              // A RESTORE_DB_ prefix (11 characters) copies the program's restore_db_s setting and
              // is stripped, so RESTORE_DB_SQL is dispatched as SQL.
              if (11 < z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s, "RESTORE_DB_")) {
                z_mt_n.restore_db_s = z_mt_n.program_n.restore_db_s;
                cmd2_s = z_n.substring_s(cmd2_s, 11);
              }

              // An IF_ERROR_ prefix (9 characters) forces IF_ERROR handling for this command and
              // is stripped. This happens only when the rest does not start with IF_ERROR_IF and
              // does not end in _NEXT, BACK, EXIT, EXIT2, EXIT3 or JUMP; for those, the full name
              // reaches the dispatch unchanged.
              if (
                9 < z_n.length(cmd2_s)
                && z_n.starts_with_b(cmd2_s, "IF_ERROR_")
                && !z_n.starts_with_b(cmd2_s, "IF_ERROR_IF")
                && !z_n.ends_with_b(cmd2_s, "_NEXT")
                && !z_n.ends_with_b(cmd2_s, "BACK")
                && !z_n.ends_with_b(cmd2_s, "EXIT")
                && !z_n.ends_with_b(cmd2_s, "EXIT2")
                && !z_n.ends_with_b(cmd2_s, "EXIT3")
                && !z_n.ends_with_b(cmd2_s, "JUMP")
              ) {
                sw_if_error = 1;
                cmd2_s = z_n.substring_s(cmd2_s, 9);
              } else if (9 < z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s, "CONTINUE_")) {
                // CONTINUE_ (9 characters) is the alternative prefix: sw_continue stops a
                // successful command from skipping the rest of its statement.
                sw_continue = 1;
                cmd2_s = z_n.substring_s(cmd2_s, 9);
              }

              // The DBO_, LOGIN_ and OUT_ prefixes pick the user for SQL calls. The stripped name
              // followed by '{' must pass menu_check_b, and a refused name aborts the section.
              if (4 < z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s, "DBO_")) {
                usr_s = "DBO";
                cmd2_s = z_n.substring_s(cmd2_s, 4);
                if (!z_mt_n.menu_check_b(cmd2_s + "{")) {
                  sw = ABORT;
                  continue;
                }
              } else if (6 < z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s, "LOGIN_")) {
                usr_s = "LOGIN";
                cmd2_s = z_n.substring_s(cmd2_s, 6);
                if (!z_mt_n.menu_check_b(cmd2_s + "{")) {
                  sw = ABORT;
                  continue;
                }
              } else if (4 < z_n.length(cmd2_s) && z_n.starts_with_b(cmd2_s, "OUT_")) {
                usr_s = "OUT";
                cmd2_s = z_n.substring_s(cmd2_s, 4);
                if (!z_mt_n.menu_check_b(cmd2_s + "{")) {
                  sw = ABORT;
                  continue;
                }
              } else {
                // Without a user prefix, SQL runs as inp_out_s.
                usr_s = z_n.inp_out_s;
              }

              // REPLACE commands set the prefix later substituted for "*O*." in operand 5. It is
              // "O." normally, operand 1 plus "." when db_c is 'P', and the last dot-separated
              // part of operand 1 plus "." when db_c is 'F' ("A.B.T" gives "T.").
              if (z_n.starts_with_b(cmd2_s, "REPLACE")) {
                z_mt_n.program_n.o_o_s = (z_n.db_c != 'P' ? "O" : opt1_s) + ".";
                if (z_n.db_c == 'F') {
                  data_name_sx = z_n.split_sx(opt1_s, '.');
                  z_mt_n.program_n.o_o_s = data_name_sx[z_n.count(data_name_sx) - 1] + ".";
                }
              }

              if (z_n.equal_b(cmd2_s, "")) {
                z_n.err_s = "command is space " + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
                sw = ABORT;
              } else {

                // Per-command defaults: result 0, file slot 1 and SQL slot 2 unless a case sets
                // them. sw_text_b stays on unless the case clears it.
                rc = 0;
                file_ix = 1;
                sql_j_ix = 2;

                z_mt_n.program_n.sw_text_b = true;

                // Dispatch for commands that are complete after one operand. continue restarts the
                // state loop with the sw just set, while break leaves the switch so the next
                // operand is read and the next switch tries the name. Each command checks the skip
                // state in the stage where its last operand is read, so a skipped command still
                // consumes all of its operands.
                switch (cmd2_s) {

                  // SET runs through set_set_b(true). A false result restarts the loop with the
                  // state that call left; a true result leaves the switch.
                  case "SET":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (!set_set_b(true)) {
                      continue;
                    }
                    break;

                  // IF and IF_NOT test clauses written as "left op right", with several clauses
                  // separated by ','. The first true clause makes the IF true.
                  case "IF":
                  case "IF_NOT":
                    z_mt_n.program_n.sw_text_b = false;

                    // An IF inside a skipped statement counts as false, so the statement stays
                    // skipped.
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      if_cnt_c = SKIP_IF;
                      sw = LOOP;
                      continue;
                    }

                    sw_not_b = false;

                    // A leading '!' that is not part of a '!=', '!/' or '!%' operator is stepped
                    // over before the word is read and added back to the name, because '!' is also
                    // one of the stop characters.
                    if (
                      z_n.length(edit_s) > edit + 2
                      && z_n.get_c(edit_s, edit) == '!'
                      && !z_n.equal_b(z_n.get_c(edit_s, edit + 1), '=','/','%')
                    ) {
                      edit++;
                      sw_not_b = true;
                    }

                    // Reads the left operand up to an operator character; edit_c then holds the
                    // character that stopped it.
                    if (!edit_word_b(cmd3_s_n, "=><!/%")) {
                      sw = ABORT;
                      continue;
                    }
                    if (sw_not_b) {
                      cmd3_s_n.s = "!" + cmd3_s_n.s;
                    }

                    // step_i decides whether a clause fetches a new left value: 0 or left_i
                    // fetches one, while right_i keeps the previous clause's left value.
                    int left_i = 1;
                    int right_i = 2;
                    int step_i = 0;

                    while (true) {

                      // Fetches the left value and its type.
                      if (left_i >= step_i) {
                        if (!get_data_b(w1_s_n, w_type_c_n, cmd3_s_n.s)) {
                          sw = ABORT;
                          sw_b = true;
                          break;
                        }
                        // The left operand's type is used unless its name, after an optional
                        // leading '$', starts with '#', '!' or '@' and is longer than one
                        // character; in that case type_i 1 selects the right operand's type.
                        type_cx[0] = w_type_c_n.c;
                        type_i = 0;
                        if (z_n.length(cmd3_s_n.s) > 1) {
                          if (z_n.get_c(cmd3_s_n.s, 0) == '$') {
                            count = 1;
                          } else {
                            count = 0;
                          }
                          if (z_n.equal_b(
                            z_n.get_c(cmd3_s_n.s, count),
                            '#', '!', '@')
                          ) {
                            type_i = 1;
                          }
                        }
                      }

                      // Compare flags set by the operator below: the first for '>', the second for
                      // '=' and the third for '<'. So '>=' sets the first two and '<>' the first
                      // and third. if_6_s holds '/' or '%' for the prefix and suffix tests.
                      int if_3_i = 0;
                      int if_4_i = 0;
                      int if_5_i = 0;
                      string if_6_s = "";

                      // After '!' the operator is inverted: '!<' sets '>' and '=', '!>' sets '='
                      // and '<', and '!=' sets '>' and '<'. '!/' and '!%' keep only the test
                      // character and leave the '=' flag at 0.
                      if (edit_c == '!') {
                        if (edit_left_b("<")) {
                          if_3_i = if_4_i = 1;
                        } else if (edit_left_b(">")) {
                          if_4_i = if_5_i = 1;
                        } else if (edit_left_b("=")) {
                          if_3_i = if_5_i = 1;
                        } else if (edit_left_b("/")) {
                          if_6_s = "/";
                        } else if (edit_left_b("%")) {
                          if_6_s = "%";
                        } else {
                          sw = ABORT;
                          sw_b = true;
                          break;
                        }
                      } else if (edit_c == '=') {
                        // '=' sets only the '=' flag. For '/' and '%' the same flag marks the
                        // positive form of the test.
                        if_4_i = 1;
                      } else if (edit_c == '/') {
                        if_4_i = 1;
                        if_6_s = "/";
                      } else if (edit_c == '%') {
                        if_4_i = 1;
                        if_6_s = "%";
                      } else if (edit_c == '<') {
                        // '<' may be followed by '>' for not-equal or '=' for less-or-equal.
                        if_5_i = 1;
                        if (edit_left_b(">")) {
                          if_3_i = 1;
                        } else if (edit_left_b("=")) {
                          if_4_i = 1;
                        }
                      } else {
                        // The remaining stop character is '>', which may be followed by '<' or
                        // '='.
                        if_3_i = 1;
                        if (edit_left_b("<")) {
                          if_5_i = 1;
                        } else if (edit_left_b("=")) {
                          if_4_i = 1;
                        }
                      }

                      // The right operand runs to ',' when another clause follows, or to '}' at
                      // the end of the IF.
                      if (
                        !edit_word_b(cmd3_s_n, ",}")
                      ) {
                        sw = ABORT;
                        sw_b = true;
                        break;
                      }

                      if (!get_data_b(w2_s_n, w_type_c_n, cmd3_s_n.s)) {
                        sw = ABORT;
                        sw_b = true;
                        break;
                      }
                      type_cx[1] = w_type_c_n.c;

                      // Ordinary comparisons go to compare with the chosen type and flags.
                      // compare_s_n is seeded with w3_s_n.s and its text is copied back for the
                      // trace.
                      if (z_n.equal_b(if_6_s, "")) {
                          ii_zz_l compare_s_n = new ii_zz_l();
                          compare_s_n.s = w3_s_n.s;
                          rc = z_n.compare(compare_s_n,
                          w1_s_n.s,
                              type_cx[type_i],
                              if_3_i, if_4_i, if_5_i,
                              w2_s_n.s);
                          w3_s_n.s = compare_s_n.s;
                      } else {
                          // '/' tests whether the left value starts with the right one, and '%'
                          // whether it ends with it; rc 0 means the test held.
                          if ( z_n.equal_b(if_6_s, "/") ) {
                              if ( z_n.starts_with_b( w1_s_n.s, w2_s_n.s ) ) {
                                  rc = 0;
                              } else {
                                  rc = 1;
                              }
                          } else if ( z_n.ends_with_b( w1_s_n.s, w2_s_n.s ) ) {
                              rc = 0;
                          } else {
                              rc = 1;
                          }
                          // With the '=' flag at 0 (the '!/' and '!%' forms) the result is
                          // inverted. "!/" with left "ABC" and right "AB" gives rc 1.
                          if ( if_4_i == 0 ) {
                              if ( rc == 0 ) {
                                  rc = 1;
                              }
                              else
                              {
                                  rc = 0;
                              }
                          }
                          // Operator text for the trace, such as "!%".
                          w3_s_n.s = (if_4_i != 0 ? "" : "!") + if_6_s;
                      }

                      z_mt_n.trace_v(0, ":(" + type_cx[type_i] + ")\""
                          + w1_s_n.s
                          + "\"" + w3_s_n.s + "\"" + w2_s_n.s + "\"");

                      // rc 0 makes the whole IF true at once, so clauses are joined by OR. rc 9
                      // from the compare aborts the section.
                      if (rc == 0) {
                        if_cnt_c = CONTINUE_IF;
                        sw = IF_NOT_CHECK;
                        sw_b = true;
                        break;
                      } else if (rc == 9) {
                        sw = ABORT;
                        sw_b = true;
                        break;
                      }

                      // No clause held and the closing '}' was reached, so the IF is false.
                      if (edit_c == '}') {
                        if_cnt_c = SKIP_IF;
                        sw = IF_NOT_CHECK;
                        sw_b = true;
                        break;
                      }

                      // Next clause: the same '!' handling and left-operand read as for the first
                      // clause.
                      sw_not_b = false;
                      if (
                        z_n.length(edit_s) > edit + 2
                        &&
                        z_n.get_c(edit_s, edit) == '!'
                        && !z_n.equal_b(z_n.get_c(edit_s, edit + 1), '=','/','%')
                      ) {
                        edit++;
                        sw_not_b = true;
                      }

                      if (!edit_word_b(cmd3_s_n, "=><!/%")) {
                        sw = ABORT;
                        sw_b = true;
                        break;
                      }

                      if (sw_not_b) {
                        cmd3_s_n.s = "!" + cmd3_s_n.s;
                      }

                      // An empty left operand reuses the previous left value: "IF{A=1,=2}" tests A
                      // against 1 and then A against 2.
                      if (!z_n.equal_b(cmd3_s_n.s, "")) {
                          step_i = left_i;
                      } else {
                          step_i = right_i;
                      }

                    }

                    // Every exit from the clause loop sets sw_b, so IF always restarts the state
                    // loop here.
                    if (sw_b) {
                      continue;
                    }
                    break;

                  // JUMP{tag} moves forward to the first recorded tag of that name that lies after
                  // the current offset; matching tags before it are ignored.
                  case "JUMP":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }

                    // JUMP{} skips the rest of this statement and the one after it, through
                    // SKIP_LOOP and sw_jump_null.
                    if (z_n.equal_b(opt1_s, "")) {
                      sw = SKIP_LOOP;
                      sw_jump_null = 1;
                      continue;
                    }

                    // Tag names were stored upper-cased, so the target is upper-cased too.
                    opt1_s = z_n.upper_s(opt1_s);

                    // Tags are searched in text order, so the nearest following match wins.
                    i = 0;
                    for ( ; z_n.count(tag_sa) > i; i++) {
                      if (
                        z_n.equal_b(opt1_s, (string)z_n.get_n(tag_sa, i))
                        && (int)z_n.get_n(tag_iz, i) > z_n.prog_n.i
                      ) {
                        z_n.prog_n.i = (int)z_n.get_n(tag_iz, i);
                        sw = LOOP;
                        sw_b = true;
                        break;
                      }
                    }
                    if (sw_b) {
                      continue;
                    }
                    // No later tag matched, so the section aborts and the message names the tag.
                    z_n.err_s = "not found (tag) \"" + opt1_s + ":\"";
                    sw = ABORT;
                    continue;

                  // BACK{tag} searches from the last recorded tag downward and takes the nearest
                  // match before the current offset, which lets a loop return to a tag written
                  // above it.
                  case "BACK":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    // BACK{} restarts the current statement at the offset saved at the last ';'.
                    if (z_n.equal_b(opt1_s, "")) {
                      sw = LOOP;
                      z_n.prog_n.i = cnt_back_null;
                      continue;
                    }
                    opt1_s = z_n.upper_s(opt1_s);
                    // The search runs backward so the nearest earlier tag is found first.
                    i = z_n.count(tag_sa) - 1;
                    for ( ; i >= 0; i--) {
                      if (
                        z_n.equal_b(opt1_s, (string)z_n.get_n(tag_sa, i))
                        && (int)z_n.get_n(tag_iz, i) < z_n.prog_n.i
                      ) {
                        z_n.prog_n.i = (int)z_n.get_n(tag_iz, i);
                        sw = LOOP;
                        sw_b = true;
                        break;
                      }
                    }
                    if (sw_b) {
                      continue;
                    }
                    z_n.err_s = "not found (tag) \"" + opt1_s + ":\"";
                    sw = ABORT;
                    continue;

                  // COMPUTE and COMPUTE_CUT differ only in the flag passed to compute; the result
                  // goes through the common result check.
                  case "COMPUTE":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    rc = compute(0);
                    sw = CHECK_RC;
                    continue;

                  case "COMPUTE_CUT":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    rc = compute(1);
                    sw = CHECK_RC;
                    continue;

                  // EXIT{} ends this section with rc 0. Other operands set sw_program or go
                  // through exit_b, as described below.
                  case "EXIT":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (z_n.equal_b(opt1_s, "")) {
                      sw = RETURN_0;
                      continue;
                    }
                    opt1_s = z_n.upper_s(opt1_s);
                    // _END selects the last entry of the program list.
                    if (z_n.equal_b(opt1_s, "_END")) {
                      z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - 1;
                      sw = RETURN_0;
                      continue;
                    }
                    // A leading sign is skipped before parsing; return_b then tells whether the
                    // rest was numeric.
                    if (z_n.equal_b(z_n.get_c(opt1_s, 0), '-', '+')) {
                      i = 1;
                    } else {
                      i = 0;
                    }

                    i = z_n.to_int(z_n.substring_s(opt1_s, i), '+', 0, 0);

                    if (z_n.return_b) {
                      // EXIT{+1} is accepted only as exactly +1, only when this section was
                      // started with kind "?", and not while the current kind is END or SQL. It
                      // sets sw_program to -2.
                      if (z_n.get_c(opt1_s, 0) == '+') {
                        if (1 != i) {
                          z_n.err_s = "bad number \"EXIT{" + i + "}\"";
                          sw = ABORT;
                          continue;
                        }
                        if (!z_n.equal_b(in_kind_s, "?")) {
                          z_n.err_s = "not use (" + in_kind_s + ") \"EXIT{+1}\"";
                          sw = ABORT;
                          continue;
                        }
                        if (z_n.equal_b(z_mt_n.program_n.now_kind_s, "END", "SQL")) {
                          z_n.err_s = "not use (" + z_mt_n.program_n.now_kind_s + ") \"EXIT{+1};\"";
                          sw = ABORT;
                          continue;
                        }
                        z_n.sw_program = -2;
                        sw = RETURN_0;
                        continue;
                      } else if (z_n.get_c(opt1_s, 0) == '-') {
                        // EXIT{-n} counts back from the end of the program list and stops at 0:
                        // with 5 entries, -2 gives 3 and -9 gives 0.
                        z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - i;
                        if (0 > z_n.sw_program) {
                          z_n.sw_program = 0;
                        }
                      } else {
                        // EXIT{n} selects entry n and fails when n is greater than the list count:
                        // with 5 entries, 5 is accepted and 6 aborts.
                        if (i > z_n.count(z_mt_n.program_list_n.a)) {
                          z_n.err_s = "orver \"EXIT[" + i + "]\">" + z_n.count(z_mt_n.program_list_n.a);
                          sw = ABORT;
                          continue;
                        }
                        z_n.sw_program = i;
                      }
                      sw = RETURN_0;
                      continue;
                    }
                    // A non-numeric operand is a name passed to exit_b; on success sw_exit becomes
                    // 1.
                    if (!z_mt_n.program_n.exit_b(opt1_s, cmd2_s)) {
                      sw = ABORT;
                      continue;
                    }
                    z_mt_n.sw_exit = 1;
                    sw = RETURN_0;
                    continue;

                  // EXIT2 and EXIT3 move to another data entry. With no operand, the next entry is
                  // used only when one exists and the current kind is DATA or SET.
                  case "EXIT2":
                  case "EXIT3":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }

                    opt1_s = z_n.upper_s(opt1_s);
                    if (z_n.equal_b(opt1_s, "")) {
                      if (z_mt_n.program_n.now_cnt + 1 < z_n.count(z_mt_n.program_n.now_a)
                        && z_n.equal_b(z_mt_n.program_n.now_kind_s, "DATA", "SET")
                      ) {
                        z_mt_n.program_n.exit_cnt = z_mt_n.program_n.now_cnt + 1;
                      } else {
                        z_n.err_s = "bad (last data) (" + cmd2_s + "{})";
                        sw = ABORT;
                        continue;
                      }
                    } else if (!z_mt_n.program_n.exit_b(opt1_s, cmd2_s)) {
                      sw = ABORT;
                      continue;
                    }

                    // The target entry must not have mark2_c 'O' or 'N'.
                    if (z_n.equal_b(((ii_data_l)z_n.
                      get_n(z_mt_n.program_n.now_a,
                      z_mt_n.program_n.exit_cnt)).
                      mark2_c, 'O', 'N')
                    ) {
                      z_n.err_s = "bad (mark2 in('O','N')["
                        + ((ii_data_l)z_n.get_n(z_mt_n.program_n.now_a,
                        z_mt_n.program_n.exit_cnt)).name_s + "]";
                      sw = ABORT;
                      continue;
                    }

                    // sw_exit becomes 2 for EXIT2 and 3 for EXIT3.
                    z_mt_n.sw_exit = !z_n.equal_b(cmd2_s, "EXIT2") ? 3 : 2;

                    sw = RETURN_0;
                    continue;

                  // SQL runs one statement as usr_s and keeps the affected-row count in
                  // sql_count_123.
                  case "SQL":
                    // Program kind 'M', which the exit messages call menu-job, refuses this
                    // command.
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }

                    rc = z_mt_n.sql_n.sql_usr(opt1_s, usr_s);
                    z_n.sql_count_123 = z_n.db_affected_cnt;
                    sw = SQL_CHECK_RC;
                    continue;

                  // SQL1 and SQL2 fill separate result lists (sql1_a or sql2_a), so two queries
                  // can be read side by side with SQL1_NEXT and SQL2_NEXT.
                  case "SQL1":
                  case "SQL2":
                    sql_j_ix = z_n.equal_b(cmd2_s, "SQL1") ? 1 : 2;
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }

                    data_sa = sql_j_ix != 1 ? z_mt_n.program_n.sql2_a : z_mt_n.program_n.sql1_a;

                    // Marks the slot as filled; the FIRST and NEXT commands refuse to run until it
                    // is 1.
                    z_mt_n.program_n.sw_sql_ix[sql_j_ix] = 1; // 1:on

                    // A pending limit in sql_limit_org applies to this query only and is then
                    // cleared.
                    z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
                    z_mt_n.program_n.sql_limit_org = 0;

                    // The read position starts at 0. The record and column counts are kept because
                    // SQL_NEXT needs the column count to find row boundaries.
                    z_mt_n.program_n.sql_cnt_ix[sql_j_ix] = 0;
                    rc = z_mt_n.sql_n.sql_usr(data_sa, opt1_s, usr_s);

                    z_mt_n.program_n.sql_record_cnt_ix[sql_j_ix] = z_n.db_record_cnt;
                    z_mt_n.program_n.sql_column_cnt_ix[sql_j_ix] = z_n.db_column_cnt;

                    sw = CHECK_RC;
                    continue;

                  // SQL1_MENU builds a menu query into slot 1 from the job code in job_s.
                  // Characters 0-3 select SYSTEM_MENU0, and characters 4-5 and 6-7 choose the
                  // level.
                  case "SQL1_MENU":
                    sql_j_ix = 1;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }

                    // If characters 4-5 are "00", the query lists level-1 entries up to opt1_s.
                    // Otherwise, if characters 6-7 are "00", it lists level-2 entries under
                    // characters 4-5; otherwise it lists level-3 entries under both. w1_s_n holds
                    // the level digit and w2_s_n the SYSTEM_MENU1 condition.
                    if (z_n.equal_b(z_n.substring_s(z_n.job_s, 4, 2), "00")) {
                      w1_s_n.s = "1";
                      w2_s_n.s = "<='" + opt1_s + "' AND SYSTEM_MENU2='00' AND SYSTEM_MENU3='00'";
                    } else if (z_n.equal_b(z_n.substring_s(z_n.job_s, 6, 2), "00")) {
                      w1_s_n.s = "2";
                      w2_s_n.s = "='" + z_n.substring_s(z_n.job_s, 4, 2) + "' AND SYSTEM_MENU2<='" + opt1_s + "' AND SYSTEM_MENU3='00'";
                    } else {
                      w1_s_n.s = "3";
                      w2_s_n.s = "='" + z_n.substring_s(z_n.job_s, 4, 2)
                        + "' AND SYSTEM_MENU2 in('00','" + z_n.substring_s(z_n.job_s, 6, 2)
                        + "') AND SYSTEM_MENU3<='" + opt1_s + "'";
                    }

                    // The mark column is '-', '+' or '*' depending on the person's security and
                    // permission checks, or a constant when person_security_s is empty. The '+'
                    // branch is added only outside REAL mode and for non-GUEST users. db_c 'H'
                    // gets the same checks written as LEFT OUTER JOINs instead of EXISTS
                    // subqueries.
                    if (z_n.db_c != 'H') {
                        w3_s_n.s = "SELECT SYSTEM_MENU" + w1_s_n.s
                        + ",SYSTEM_MENU1,SYSTEM_MENU2,SYSTEM_MENU3,SYSTEM_MENU,SYSTEM_SECURITY,"
                        +
                        (!z_n.equal_b(z_n.person_security_s, "")
                        ?
                          "CASE"
                          + " WHEN SYSTEM_SECURITY IN('X',' ')"
                          + " OR ('" + z_n.person_security_s + "'='ADMIN'"
                          + " OR SYSTEM_SECURITY='P' AND '" + z_n.person_security_s + "'='PERSON')"
                          + " AND SYSTEM_PERMISSION IN('ZZZZ','" + z_n.person_permission_s + "')"
                          + " OR (EXISTS "
                          + "(SELECT 'A' FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE X2"
                          + " WHERE " + z_mt_n.db_n.cl_s + "SYSTEM_MENU0" + z_mt_n.db_n.c_s
                          + "SYSTEM_MENU1" + z_mt_n.db_n.c_s + "SYSTEM_MENU2"
                          + z_mt_n.db_n.c_s + "SYSTEM_MENU3=SYSTEM_JOB" + z_mt_n.db_n.cr_s
                          + " AND SYSTEM_PERSON='" + z_n.person_s + "' AND X2.Z_CANCEL=' '"
                          + " AND (SYSTEM_END_DATE=' ' OR SYSTEM_END_DATE>=" + z_mt_n.db_n.now8_s
                          + ") AND (SYSTEM_BEGIN_DATE=' '"
                          + " OR SYSTEM_BEGIN_DATE<=" + z_mt_n.db_n.now8_s + "))"
                          + " OR EXISTS"
                          + " (SELECT 'A' FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_J_TABLE X2"
                          + " WHERE " + z_mt_n.db_n.cl_s + "SYSTEM_MENU0" + z_mt_n.db_n.c_s + "SYSTEM_MENU1"
                          + z_mt_n.db_n.c_s + "SYSTEM_MENU2" + z_mt_n.db_n.c_s + "SYSTEM_MENU3" + z_mt_n.db_n.cr_s
                          + "=SYSTEM_JOB  AND X2.Z_CANCEL=' ' AND EXISTS (SELECT 'A' FROM "
                          + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE X3"
                          + " WHERE X3.SYSTEM_GROUP=X2.SYSTEM_GROUP AND X3.SYSTEM_PERSON='"
                          + z_n.person_s + "' AND X3.Z_CANCEL=' '"
                          + " AND (SYSTEM_END_DATE=' ' OR SYSTEM_END_DATE>=" + z_mt_n.db_n.now8_s + ")"
                          + " AND (SYSTEM_BEGIN_DATE=' ' OR SYSTEM_BEGIN_DATE<=" + z_mt_n.db_n.now8_s
                          + ")))) THEN '-' "
                          +
                          (!z_n.equal_b(z_n.test_s, "REAL") && !z_n.equal_b(z_n.person_security_s, "GUEST")
                          ?
                            "WHEN ('" + z_n.person_permission_s + "' IN ('ZZZZ',SYSTEM_PERMISSION)"
                            + " OR SYSTEM_PERMISSION IN('ZZZZ','" + z_n.person_permission_s + "'))"
                            + " AND ('A'<>SYSTEM_SECURITY"
                            + " OR 'ADMIN'='" + z_n.person_security_s + "') THEN '+' "
                          :
                            ""
                          )
                          + "ELSE '*' END"
                        :
                          "'='"
                        )
                        + " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE X1"
                        + " WHERE SYSTEM_LANG='" + z_n.lang_s + "'"
                        + " AND (SYSTEM_MENU0='" + z_n.substring_s(z_n.job_s, 0, 4)
                        + "' AND (SYSTEM_MENU1" + w2_s_n.s + " OR SYSTEM_MENU1='00' AND SYSTEM_MENU2='00')"
                        + " OR SYSTEM_MENU0='" + z_n.substring_s(z_n.job_s, 0, 4) + "'"
                        + " AND SYSTEM_MENU1='00' AND SYSTEM_MENU2='00' AND SYSTEM_MENU3 IN('98','99'))"
                        + " AND SYSTEM_TEST IN(' '"
                        + (!z_n.equal_b(z_n.test_s, "REAL") ? ",'TEST'" : "") + ")"
                        + " AND Z_CANCEL=' ' ORDER BY 2,3,4";
                    } else {
                        w3_s_n.s = "SELECT SYSTEM_MENU" + w1_s_n.s
                            + ",SYSTEM_MENU1,SYSTEM_MENU2,SYSTEM_MENU3,SYSTEM_MENU,SYSTEM_SECURITY,"
                            +
                            (!z_n.equal_b( z_n.person_security_s, "" )
                            ?
                            "CASE"
                            + " WHEN SYSTEM_SECURITY IN('X',' ')"
                            + " OR ('" + z_n.person_security_s + "'='ADMIN'"
                            + " OR SYSTEM_SECURITY='P' AND '" + z_n.person_security_s + "'='PERSON')"
                            + " AND SYSTEM_PERMISSION IN('ZZZZ','" + z_n.person_permission_s + "')"
                            + " OR X2.SYSTEM_JOB IS NOT NULL OR X3.SYSTEM_JOB IS NOT NULL THEN '-' "
                            +
                            (!z_n.equal_b( z_n.test_s, "REAL" ) && !z_n.equal_b( z_n.person_security_s, "GUEST" )
                            ?
                            "WHEN ('" + z_n.person_permission_s + "' IN ('ZZZZ',SYSTEM_PERMISSION)"
                            + " OR SYSTEM_PERMISSION IN('ZZZZ','" + z_n.person_permission_s + "'))"
                            + " AND ('A'<>SYSTEM_SECURITY"
                            + " OR 'ADMIN'='" + z_n.person_security_s + "') THEN '+' "
                            :
                            ""
                            )
                            + "ELSE '*' END"
                            :
                            "'='"
                            )
                            + " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE X1 LEFT OUTER JOIN "
                            + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE X2 ON "
                            + z_mt_n.db_n.cl_s + "SYSTEM_MENU0" + z_mt_n.db_n.c_s + "SYSTEM_MENU1"
                            + z_mt_n.db_n.c_s + "SYSTEM_MENU2" + z_mt_n.db_n.c_s + "SYSTEM_MENU3"
                            + z_mt_n.db_n.cr_s + "=X2.SYSTEM_JOB AND X2.SYSTEM_PERSON='" + z_n.person_s
                            + "' AND X2.Z_CANCEL=' ' AND (X2.SYSTEM_END_DATE=' '   OR X2.SYSTEM_END_DATE  >="
                            + z_mt_n.db_n.now8_s + ") AND (X2.SYSTEM_BEGIN_DATE=' ' OR X2.SYSTEM_BEGIN_DATE<="
                            + z_mt_n.db_n.now8_s + ")  LEFT OUTER JOIN " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
                            + "_I_SECURITY_G_J_TABLE X3 ON " + z_mt_n.db_n.cl_s + "SYSTEM_MENU0"
                            + z_mt_n.db_n.c_s + "SYSTEM_MENU1" + z_mt_n.db_n.c_s + "SYSTEM_MENU2"
                            + z_mt_n.db_n.c_s + "SYSTEM_MENU3" + z_mt_n.db_n.cr_s + "=X3.SYSTEM_JOB  "
                            + "AND X3.Z_CANCEL=' ' AND EXISTS (SELECT 'A' FROM "
                            + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE X4 WHERE "
                            + "X4.SYSTEM_GROUP=X3.SYSTEM_GROUP AND X4.SYSTEM_PERSON='"
                            + z_n.person_s + "' AND X4.Z_CANCEL=' '"
                            + " AND (X4.SYSTEM_END_DATE=' '   OR X4.SYSTEM_END_DATE>=" + z_mt_n.db_n.now8_s
                            + ") AND (X4.SYSTEM_BEGIN_DATE=' ' OR X4.SYSTEM_BEGIN_DATE<=" + z_mt_n.db_n.now8_s
                            + "))  WHERE SYSTEM_LANG='" + z_n.lang_s + "' AND (SYSTEM_MENU0='"
                            + z_n.substring_s(z_n.job_s, 0, 4) + "' AND (SYSTEM_MENU1" + w2_s_n.s
                            + " OR SYSTEM_MENU1='00' AND SYSTEM_MENU2='00') OR SYSTEM_MENU0='"
                            + z_n.substring_s(z_n.job_s, 0, 4) + "' AND SYSTEM_MENU1='00' AND SYSTEM_MENU2='00' "
                            + "AND SYSTEM_MENU3 IN('98','99')) AND SYSTEM_TEST IN(' '"
                            + (!z_n.equal_b(z_n.test_s, "REAL") ? ",'TEST'" : "") + ") AND X1.Z_CANCEL=' ' ORDER BY 2,3,4";
                    }
                    // The built text replaces opt1_s and runs through sql_dbo_zzzz into sql1_a,
                    // with slot 1's counters set as for SQL1.
                    opt1_s = w3_s_n.s;
                    data_sa = z_mt_n.program_n.sql1_a;

                    z_mt_n.program_n.sw_sql_ix[sql_j_ix] = 1; // 1:on
                    z_mt_n.program_n.sql_cnt_ix[sql_j_ix] = 0;
                    rc = z_mt_n.sql_n.sql_dbo_zzzz(data_sa, opt1_s);

                    z_mt_n.program_n.sql_record_cnt_ix[sql_j_ix] = z_n.db_record_cnt;
                    z_mt_n.program_n.sql_column_cnt_ix[sql_j_ix] = z_n.db_column_cnt;

                    sw = CHECK_RC;
                    continue;

                  // SQL1_FIRST and SQL2_FIRST rewind a filled slot's read position to 0 so its
                  // rows can be read again.
                  case "SQL1_FIRST":
                  case "SQL2_FIRST":
                    sql_j_ix = z_n.equal_b(cmd2_s, "SQL1_FIRST") ? 1 : 2;

                    z_mt_n.program_n.sw_text_b = false;

                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }

                    // A slot that no SQL command has filled cannot be rewound.
                    if (1 != z_mt_n.program_n.sw_sql_ix[sql_j_ix]) {
                      sw = ABORT;
                      z_n.err_s = "not after (SQL" + sql_j_ix + ")";
                      continue;
                    }

                    z_mt_n.program_n.sql_cnt_ix[sql_j_ix] = 0;

                    sw = CHECK_RC;
                    continue;

                  // SQL1_NEXT and SQL2_NEXT hand over to the SQL_NEXT state, which reads the
                  // target names from the rest of the operand text.
                  case "SQL1_NEXT":
                  case "SQL2_NEXT":
                    sql_j_ix = z_n.equal_b(cmd2_s, "SQL1_NEXT") ? 1 : 2;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (1 != z_mt_n.program_n.sw_sql_ix[sql_j_ix]) {
                      sw = ABORT;
                      z_n.err_s = "not after (SQL" + sql_j_ix + ")";
                      continue;
                    }
                    data_sa = sql_j_ix != 1 ? z_mt_n.program_n.sql2_a : z_mt_n.program_n.sql1_a;

                    sw = SQL_NEXT;
                    continue;

                  // DROP_TABLE takes one name without spaces. db_c 'P' and 'F' add CASCADE, and
                  // 'H' adds WITH PROGRAM.
                  case "DROP_TABLE":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.index(opt1_s, ' ') != -1 || z_n.equal_b(opt1_s, "")) {
                      sw = ABORT_TABLE_SPACE;
                      continue;
                    }
                    rc = z_mt_n.sql_n.sql_usr("DROP TABLE " + opt1_s
                      + (!z_n.equal_b(z_n.db_c, 'P', 'F') ? "" : " CASCADE")
                      + (z_n.db_c != 'H' ? "" : " WITH PROGRAM"), usr_s);
                    // A missing table is not an error: db_i_error_s NOT_EXIST clears the error
                    // text and resets rc to 0.
                    if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST")) {
                      z_n.db_error_s = "";
                      rc = 0;
                    }
                    sw = SQL_CHECK_RC;
                    continue;

                  // SLEEP takes whole seconds, so SLEEP{3} waits 3000 ms; a non-numeric operand
                  // aborts.
                  case "SLEEP":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    count = z_n.to_int(opt1_s, '+', 0, 0);
                    if (!z_n.return_b) {
                      z_n.err_s = "not numeric (" + opt1_s + ")";
                      sw = ABORT;
                      continue;
                    }
                    z_n.sleep_v(count * 1000);
                    sw = CHECK_RC;
                    continue;

                  // COMMAND is refused for program kind 'T'. It passes a copy of the operand
                  // through set_password_v, turns line breaks into spaces and runs the result.
                  case "COMMAND":
                    if (z_mt_n.program_c == 'T') {
                      sw = ABORT_PROGRAM;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    ii_zz_l command_s_n = new ii_zz_l();
                    command_s_n.s = opt1_s;
                    z_mt_n.set_password_v(command_s_n);
                    rc = z_n.command(z_n.replace_rn_s(command_s_n.s, ' '));
                    // An error text set by the call is kept; the generic text is added only when
                    // the call failed and left err_s empty.
                    if (rc != 0 && "" == z_n.err_s) {
                      z_n.err_s = "error (command{" + opt1_s + "})";
                    }
                    sw = CHECK_RC;
                    continue;

                  // DIR and DIR_DIR open listings of the named temp location, files with 'F' and
                  // directories with 'D', for the matching *_NEXT command.
                  case "DIR":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    // A failed open becomes SW_ERROR for the result check.
                    if (z_mt_n.program_n.dir_n.open_b(z_mt_n.get_tmp_file_s(opt1_s), 'F')) {
                      rc = 0;
                    } else {
                      rc = z_n.SW_ERROR;
                    }
                    sw = CHECK_RC;
                    continue;

                  case "DIR_DIR":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (z_mt_n.program_n.dir_dir_n.open_b(z_mt_n.get_tmp_file_s(opt1_s), 'D')) {
                      rc = 0;
                    } else {
                      rc = z_n.SW_ERROR;
                    }
                    sw = CHECK_RC;
                    continue;

                  // DIR_DIR_NEXT stores the next directory name into one target. At the end of the
                  // list it lets the rest of the statement run, and after a name it skips it. So
                  // in "DIR_DIR_NEXT{d}JUMP{DONE};" the JUMP runs only once the list is exhausted.
                  case "DIR_DIR_NEXT":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    // No further entry: LOOP leaves the rest of the statement running.
                    if (!z_mt_n.program_n.dir_dir_n.next_b()) {
                      sw = LOOP;
                      continue;
                    }
                    if (!edit_word_b(w1_s_n, ",}")) {
                      sw = ABORT;
                      continue;
                    }
                    // Only one target is allowed, so a ',' after it is an error.
                    if (edit_c == ',') {
                      z_n.err_s = "find ','";
                      sw = ABORT;
                      continue;
                    }
                    // An empty target name reads the entry without storing it.
                    if (!z_n.equal_b(w1_s_n.s, "")) {
                      if (!w_set_name_b(w1_s_n.s)) {
                        sw = ABORT;
                        continue;
                      }
                      w_data_set_b(z_mt_n.program_n.dir_dir_n.dir_file_s);
                    }
                    sw = SKIP_LOOP;
                    continue;

                  // DIR_NEXT accepts up to two targets, the file name and then its last-write
                  // time. As with DIR_DIR_NEXT, a found entry skips the rest of the statement.
                  case "DIR_NEXT":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (!z_mt_n.program_n.dir_n.next_b()) {
                      sw = LOOP;
                      continue;
                    }
                    if (!edit_word_b(w1_s_n, ",}")) {
                      sw = ABORT;
                      continue;
                    }
                    if (!z_n.equal_b(w1_s_n.s, "")) {
                      if (!w_set_name_b(w1_s_n.s)) {
                        sw = ABORT;
                        continue;
                      }
                      w_data_set_b(z_mt_n.program_n.dir_n.dir_file_s);
                    }
                    if (edit_c == '}') {
                      sw = SKIP_LOOP;
                      continue;
                    }
                    if (!edit_word_b(w1_s_n, ",}")) {
                      sw = ABORT;
                      continue;
                    }
                    if (edit_c == ',') {
                      z_n.err_s = "find ','";
                      sw = ABORT;
                      continue;
                    }
                    if (!z_n.equal_b(w1_s_n.s, "")) {
                      if (!w_set_name_b(w1_s_n.s)) {
                        sw = ABORT;
                        continue;
                      }
                      w_data_set_b(z_mt_n.program_n.dir_n.last_write_time_s);
                    }
                    sw = SKIP_LOOP;
                    continue;

                  // ERASE_DIR and ERASE_FILE work only inside the temp path: a name containing the
                  // directory separator is refused.
                  case "ERASE_DIR":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (z_n.index(opt1_s, z_n.dir_s) != -1) {
                      z_n.err_s = "bad dir char \"" + z_n.dir_s + "\"";
                      rc = z_n.SW_ERROR;
                    } else if (!z_n.delete_dir_b(z_n.get_tmp_path_s(z_n.dir_s) + opt1_s, cmd2_s + "{")) {
                      rc = z_n.SW_ERROR;
                    }
                    sw = CHECK_RC;
                    continue;

                  case "ERASE_FILE":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (z_n.index(opt1_s, z_n.dir_s) != -1) {
                      z_n.err_s = "bad file char \"" + z_n.dir_s + "\"";
                      rc = z_n.SW_ERROR;
                    } else if (!z_n.delete_file_b(z_n.get_tmp_path_s(z_n.dir_s) + opt1_s, cmd2_s + "{")) {
                      rc = z_n.SW_ERROR;
                    }
                    sw = CHECK_RC;
                    continue;

                  // ERROR ends the section with rc 1 after a rollback, setting sw_err to SW_ERROR.
                  case "ERROR":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    // ERROR{} reuses the current error text plus err11_s. The message is built
                    // before the rollback and assigned after it, so the rollback cannot replace
                    // it.
                    string error_message_s = z_n.equal_b(opt1_s, "") ? z_n.err_s + " " + z_n.err11_s : opt1_s;
                    z_mt_n.sql_n.sql_close_v(z_n.ROLLBACK, 1);
                    z_n.err_s = error_message_s;
                    z_mt_n.sw_err = z_n.SW_ERROR;
                    sw = RETURN_1;
                    continue;

                  // IF_FILE tests whether the temp file opens. The handle is closed at once, and
                  // IF_NOT_CHECK flips the result for IF_FILE_NOT.
                  case "IF_FILE":
                  case "IF_FILE_NOT":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      if_cnt_c = SKIP_IF;
                      sw = LOOP;
                      continue;
                    }
                    if (read_n.open_b(z_mt_n.get_tmp_file_s(opt1_s), "/")) {
                      if_cnt_c = CONTINUE_IF;
                    } else {
                      if_cnt_c = SKIP_IF;
                    }
                    read_n.close_v();
                    sw = IF_NOT_CHECK;
                    continue;

                  // IF_NAME tests whether the name resolves through get_data_b; on success the
                  // type is kept in type_cx[0].
                  case "IF_NAME":
                  case "IF_NAME_NOT":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      if_cnt_c = SKIP_IF;
                      sw = LOOP;
                      continue;
                    }
                    if (z_mt_n.program_n.get_data_b(w1_s_n, w_type_c_n, opt1_s, 1)) {
                      type_cx[0] = w_type_c_n.c;
                      if_cnt_c = CONTINUE_IF;
                    } else {
                      if_cnt_c = SKIP_IF;
                    }
                    sw = IF_NOT_CHECK;
                    continue;

                  // IF_TABLE validates the name before the skip check, so a name with spaces
                  // aborts even in a skipped statement.
                  case "IF_TABLE":
                  case "IF_TABLE_NOT":
                    z_mt_n.program_n.sw_text_b = false;
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.index(opt1_s, ' ') != -1 || z_n.equal_b(opt1_s, "")) {
                      sw = ABORT_TABLE_SPACE;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      if_cnt_c = SKIP_IF;
                      sw = LOOP;
                      continue;
                    }
                    // rc 0 means the table was found. The sql_n.table_a list filled by the lookup
                    // is cleared before the name is passed to table_found_v.
                    rc = z_mt_n.sql_n.get_table(opt1_s, 0, usr_s);
                    if (rc == 0) {
                      z_n.clear_v(z_mt_n.sql_n.table_a);
                      table_found_v(opt1_s);
                      if_cnt_c = CONTINUE_IF;
                    } else {
                      if_cnt_c = SKIP_IF;
                    }
                    sw = IF_NOT_CHECK;
                    continue;

                  // MAKE_DIR is allowed only for program kind 'F'.
                  case "MAKE_DIR":
                    if (z_mt_n.program_c != 'F') {
                      sw = ABORT_PROGRAM;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (!z_n.make_directory_b(opt1_s, cmd2_s + "{")) {
                      rc = z_n.SW_ERROR;
                    }
                    sw = CHECK_RC;
                    continue;

                  // MESSAGE writes a time-log entry only when main_program_s is TIME. It uses the
                  // operand with line breaks as spaces or, when that is empty, the current error
                  // text; otherwise it does nothing.
                  case "MESSAGE":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (z_n.equal_b(z_n.main_program_s, "TIME")) {
                      z_mt_n.insert_time_log("", z_n.job_s, "", !z_n.equal_b(opt1_s, "") ? z_n.replace_rn_s(opt1_s, ' ') : z_n.err_s);
                    }
                    sw = CHECK_RC;
                    continue;

                  // NOP only passes through the result check with rc 0.
                  case "NOP":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    sw = CHECK_RC;
                    continue;

                  case "OUTPUT_CLEAR":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    output_clear_v();
                    sw = CHECK_RC;
                    continue;

                  // OUTPUT's result goes through the SQL result check, which also traces the
                  // database error.
                  case "OUTPUT":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    rc = output();
                    sw = SQL_CHECK_RC;
                    continue;

                  // READ1_CLOSE uses slot 0 and READ2_CLOSE uses slot 1.
                  case "READ1_CLOSE":
                  case "READ2_CLOSE":
                    file_ix = z_n.equal_b(cmd2_s, "READ1_CLOSE") ? 0 : 1;
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    z_mt_n.program_n.read_nx[file_ix].close_v();

                    sw = CHECK_RC;
                    continue;

                  // For READ1_NEXT and READ2_NEXT, read returns 0 for a record, which skips the
                  // rest of the statement, and 1 at the end, which lets the statement run. Any
                  // other value aborts.
                  case "READ1_NEXT":
                  case "READ2_NEXT":
                    file_ix = z_n.equal_b(cmd2_s, "READ1_NEXT") ? 0 : 1;
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }

                    rc = read(z_mt_n.program_n.read_nx[file_ix]);
                    if (0 == rc) {
                      sw = SKIP_LOOP;
                      continue;
                    }
                    if (1 == rc) {
                      sw = LOOP;
                      continue;
                    }

                    sw = ABORT;
                    continue;

                  // SET_DICTIONARY loads into table_a using the job permission, which the cleanup
                  // after the loop resets to its default.
                  case "SET_DICTIONARY":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    rc = z_mt_n.sql_n.set_dictionary(z_mt_n.program_n.table_a, opt1_s, usr_s, z_mt_n.program_n.job_permission_s);
                    sw = CHECK_RC;
                    continue;

                  // SQL_REAL_TEST runs the statement once. In REAL mode with real_test_s also
                  // REAL, it edits text_sx[1] again while real_test_s is TEST, runs that result as
                  // well, and then sets real_test_s back to REAL.
                  case "SQL_REAL_TEST":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    rc = z_mt_n.sql_n.sql_usr(opt1_s, usr_s);
                    if (rc != 0) {
                      sw = SQL_CHECK_RC;
                      continue;
                    }
                    // The affected count recorded is the one from the first run.
                    z_n.sql_count_123 = z_n.db_affected_cnt;
                    if (z_n.equal_b(z_n.test_s, "REAL") && z_n.equal_b(z_n.real_test_s, "REAL")) {
                      z_n.real_test_s = "TEST";
                      ii_zz_l test_sql_s_n = new ii_zz_l();
                      if (!z_mt_n.edit_b(test_sql_s_n, z_mt_n.program_n.text_sx[1])) {
                        sw = ABORT;
                        continue;
                      }
                      opt1_s = test_sql_s_n.s;
                      rc = z_mt_n.sql_n.sql_usr(opt1_s, usr_s);
                      z_n.real_test_s = "REAL";
                    }
                    sw = SQL_CHECK_RC;
                    continue;

                  // WRITE_SYSTEM needs sw_setup 1 and an existing .CFG file for this server and
                  // system under BIN. It then opens the matching .I file for UTF-8 writing.
                  case "WRITE_SYSTEM":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (z_n.sw_setup != 1) {
                      z_n.err_s = "not setup";
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    if (!read_n.open_b(z_n.server_file_path_s() + z_n.dir_s + "BIN" + z_n.dir_s
                      + z_n.server_name_s + "_" + z_n.system_s + ".CFG", "/")) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    read_n.close_v();
                    ii_write_l write_n = new ii_write_l(z_n);
                    if (!write_n.open_b(z_n.server_file_path_s() + z_n.dir_s + "BIN" + z_n.dir_s
                      + z_n.server_name_s + "_" + z_n.system_s + ".I", "", "UTF-8,W")) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    // The operand is padded to 64 characters. The tab-separated settings line is
                    // written only when pwd64_s returns OK, and the file is closed either way.
                    opt1_s = z_n.pad_end_s(opt1_s, 64);
                    if (z_n.equal_b(ii_password_l.pwd64_s(opt1_s, z_n), "OK")) {
                      write_n.write_b(z_n.lang_s + "\t" + z_n.server_name_s + "\t" + z_n.system_s
                        + "\t" + z_n.db_soft_s + "\t" + z_n.setup_s + "\t" + z_n.instance_s
                        + "\t" + z_n.system_name_s + "\t" + z_n.password_real_s + "\t" + z_n.password_test_s
                        + "\t" + z_n.password_link_s + "\t" + ii_password_l.pwd32set_s(opt1_s, z_n));
                    }
                    write_n.close_v();
                    sw = CHECK_RC;
                    continue;

                  // WRITE1 and WRITE2 write through write slot 0 or 1.
                  case "WRITE1":
                  case "WRITE2":
                    file_ix = z_n.equal_b(cmd2_s, "WRITE1") ? 0 : 1;

                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    rc = write(z_mt_n.program_n.write_nx[file_ix]);

                    sw = CHECK_RC;
                    continue;

                  case "WRITE1_CLOSE":
                  case "WRITE2_CLOSE":
                    file_ix = z_n.equal_b(cmd2_s, "WRITE1_CLOSE") ? 0 : 1;

                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    z_mt_n.program_n.write_nx[file_ix].close_v();

                    sw = CHECK_RC;
                    continue;

                  // SERIALPORT1_CLOSE and SERIALPORT2_CLOSE close an open port and null its slot;
                  // closing a port that is not open is not an error.
                  case "SERIALPORT1_CLOSE":
                  case "SERIALPORT2_CLOSE":
                    file_ix = z_n.equal_b(cmd2_s, "SERIALPORT1_CLOSE") ? 0 : 1;

                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }

                    if (z_mt_n.program_n.serialport_nx[file_ix] != null) {
                      z_mt_n.program_n.serialport_nx[file_ix].close_v();
                      z_mt_n.program_n.serialport_nx[file_ix] = null;
                    }

                    sw = CHECK_RC;
                    continue;

                  // SERIALPORT1_WRITE and SERIALPORT2_WRITE resolve the operand to its value
                  // first, then require the port to be open.
                  case "SERIALPORT1_WRITE":
                  case "SERIALPORT2_WRITE":
                    file_ix = z_n.equal_b(cmd2_s, "SERIALPORT1_WRITE") ? 0 : 1;

                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }

                    if (!(get_data_b(w1_s_n, w_type_c_n, opt1_s))) {
                      sw = ABORT;
                      continue;
                    }

                    type_cx[0] = w_type_c_n.c;

                    if (z_mt_n.program_n.serialport_nx[file_ix] == null) {
                      z_n.err_s = "not open serialport";
                      sw = ABORT;
                      continue;
                    }

                    // The result of write_b is not used, so rc keeps its default of 0.
                    z_mt_n.program_n.serialport_nx[file_ix].write_b(w1_s_n.s);

                    sw = CHECK_RC;
                    continue;

                  // SERVER_PUT is refused for kinds 'T' and 'M'. It passes an empty path to
                  // SERVER_PROG, which then uses TMP.
                  case "SERVER_PUT":
                    if (z_mt_n.program_c == 'T') {
                      sw = ABORT_PROGRAM;
                      continue;
                    }
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }

                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }

                    path_s = "";
                    file_s = opt1_s;
                    sw = SERVER_PROG;
                    continue;

                  // RECEIVE_BEEP sets sw_beep to 2 and then does what RECEIVE does; RECEIVE itself
                  // only checks the kind and returns 0.
                  case "RECEIVE_BEEP":
                  case "RECEIVE":
                    if (z_n.equal_b(cmd2_s, "RECEIVE_BEEP")) {
                      if (CONTINUE_NORMAL != if_cnt_c) {
                        sw = LOOP;
                        continue;
                      }

                      z_n.sw_beep = 2;
                    }

                    if (z_mt_n.program_c == 'T') {
                      sw = ABORT_PROGRAM;
                      continue;
                    }

                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    rc = 0;
                    sw = CHECK_RC;
                    continue;

                  // BEEP sounds and passes through the result check.
                  case "BEEP":
                    z_mt_n.program_n.sw_text_b = false;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }

                    z_n.beep_v();

                    sw = CHECK_RC;
                    continue;

                  // BODY writes only when cgi_password_b is set. HEAD writes unconditionally, and
                  // BODY_FORM goes to form_v.
                  case "BODY":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }

                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }

                    if (z_n.cgi_password_b) {
                      z_mt_n.cgi_n.body_v();
                      z_mt_n.cgi_n.console_write_v(opt1_s);
                    }

                    sw = CHECK_RC;
                    continue;

                  case "BODY_FORM":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }

                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    z_mt_n.cgi_n.form_v(opt1_s);
                    sw = CHECK_RC;
                    continue;

                  case "HEAD":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }

                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    z_mt_n.cgi_n.console_write_v(opt1_s);
                    sw = CHECK_RC;
                    continue;

                  // ZIP refuses names that contain the directory separator and zips inside the
                  // temp path.
                  case "ZIP":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (z_n.index(opt1_s, z_n.dir_s) != -1) {
                      z_n.err_s = "bad zip char \"" + z_n.dir_s + "\"";
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    rc = z_mt_n.zip_n.zip(z_n.get_tmp_path_s(z_n.dir_s) + opt1_s);
                    sw = CHECK_RC;
                    continue;

                  // First stage of CURSOR and CURSOR2: operand 1 is edited and split on ',' into
                  // o_table_sx, and the columns of its first table are loaded into
                  // o_cursor_table_a. break is used even when skipping, so all seven operands are
                  // read before the last stage applies the skip.
                  case "CURSOR":
                  case "CURSOR2":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      break;
                    }

                    ii_zz_l cursor_table_s_n = new ii_zz_l();

                    z_mt_n.edit_b(
                      cursor_table_s_n,
                      opt1_s
                    );

                    z_mt_n.program_n.o_table_sx = z_n.split_sx(cursor_table_s_n.s, ',');

                    z_n.clear_v(o_cursor_table_a);
                    rc = z_mt_n.sql_n.set_table(o_cursor_table_a, "", z_mt_n.program_n.o_table_sx[0], usr_s, 1);

                    break;
                }

                // Second operand, read like the first; err21_s and the trace each grow by one
                // brace group.
                ok_b = prog_edit2_b();
                opt2_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[2] = prog_edit_org_s_n.s;
                z_n.err21_s += "{" + (!z_n.equal_b(prog_edit_s_n.s, "") ? prog_edit_s_n.s : prog_edit_org_s_n.s) + "}";

                if (CONTINUE_NORMAL == if_cnt_c) {
                  z_mt_n.trace_v(0, "{" + z_n.replace_rn_s(opt2_s, ' ') + "}");
                }

                if (!ok_b && CONTINUE_NORMAL == if_cnt_c) {
                  sw = ABORT;
                  continue;
                }

                switch (cmd2_s) {

                  // SQL_REPEAT and SQL_SET run operand 2 into sql3_a; operand 1 lists the names
                  // that SQL_NEXT fills. With C_IF_ERROR at 1, a failure goes to the result check
                  // when there is no database error text or the command is SQL_REPEAT, and aborts
                  // otherwise.
                  case "SQL_REPEAT":
                  case "SQL_SET":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    rc = z_mt_n.sql_n.sql_usr(z_mt_n.program_n.sql3_a, opt2_s, usr_s);
                    if (z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR] == 1 && rc != 0) {
                      if (z_n.equal_b(z_n.db_error_s, "") || z_n.equal_b(cmd2_s, "SQL_REPEAT")) {
                        sw = SQL_CHECK_RC;
                        continue;
                      }
                      sw = ABORT;
                      continue;
                    }
                    data_sa = z_mt_n.program_n.sql3_a;
                    sql_j_ix = 4;
                    if (z_n.equal_b(cmd2_s, "SQL_REPEAT")) {
                      sql_j_ix = 5;
                    }
                    z_mt_n.program_n.sql_record_cnt_ix[sql_j_ix] = z_n.db_record_cnt;
                    z_mt_n.program_n.sql_column_cnt_ix[sql_j_ix] = z_n.db_column_cnt;
                    z_mt_n.program_n.sql_cnt_ix[sql_j_ix] = 0;
                    // The name list in operand 1 becomes the edit text for SQL_NEXT, and repeat_i
                    // starts at 1 for the SQL_REPEAT suffixes.
                    edit_s = opt1_s;
                    edit = 0;
                    repeat_i = 1;
                    // With C_IF_ERROR at 0, a failed query goes straight to the result check
                    // instead of reading rows.
                    if (z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR] == 0 && rc != 0) {
                      sw = SQL_CHECK_RC;
                      continue;
                    }
                    sw = SQL_NEXT;
                    continue;

                  // BAT_SERVER is only for kind 'T'. The batch argument is operand 1, then the
                  // batch parameters, then operand 2 with line breaks as spaces.
                  case "BAT_SERVER":
                    if (z_mt_n.program_c != 'T') {
                      sw = ABORT_PROGRAM;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    rc = z_n.server_bat(z_mt_n.work_s(), opt1_s + z_mt_n.bat_param_s() + z_n.replace_rn_s(opt2_s, ' '));
                    sw = CHECK_RC;
                    continue;

                  // COPY_FILE is refused for kind 'T' and passes operand 2, then operand 1, to
                  // copy_file_b.
                  case "COPY_FILE":
                    if (z_mt_n.program_c == 'T') {
                      sw = ABORT_PROGRAM;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (!z_n.copy_file_b(opt2_s, opt1_s, cmd2_s + "{")) {
                      rc = z_n.SW_ERROR;
                    }
                    sw = CHECK_RC;
                    continue;

                  // DROP_OBJECT allows spaces only inside parentheses, so "F(A, B)" passes and "F
                  // X" aborts. Operand 2 must be one of the listed object types, and a missing
                  // object counts as success.
                  case "DROP_OBJECT":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.equal_b(opt1_s, "")) {
                      sw = ERROR_OPT1_NULL;
                      continue;
                    }
                    // count is 1 inside '(' and 0 after ')', so only a space outside parentheses
                    // aborts.
                    count = 0;
                    for (i = 0; i < z_n.length(opt1_s); i++) {
                      if (count == 0 && z_n.get_c(opt1_s, i) == ' ') {
                        sw = ABORT_OBJECT_SPACE;
                        break;
                      } else if (z_n.get_c(opt1_s, i) == '(') {
                        count = 1;
                      } else if (z_n.get_c(opt1_s, i) == ')') {
                        count = 0;
                      }
                    }
                    if (ABORT_OBJECT_SPACE == sw) {
                      continue;
                    }
                    if (!z_n.equal_b(opt2_s, "VIEW", "FUNC", "PROC", "TRIG", "FUNCTION", "PROCEDURE", "TRIGGER")) {
                      z_n.err_s = z_n.equal_err_s;
                      sw = ERROR;
                      continue;
                    }
                    rc = z_mt_n.sql_n.drop_object(opt1_s, opt2_s, usr_s);
                    if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST")) {
                      rc = 0;
                    }
                    sw = SQL_CHECK_RC;
                    continue;

                  // DROP_INDEX with an empty operand 2 calls drop_index without a number and
                  // ignores a missing index. Otherwise operand 2 must be a number no greater than
                  // 9.
                  case "DROP_INDEX":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.index(opt1_s, ' ') != -1 || z_n.equal_b(opt1_s, "")) {
                      sw = ABORT_TABLE_SPACE;
                      continue;
                    }
                    if (z_n.equal_b(opt2_s, "")) {
                      rc = z_mt_n.sql_n.drop_index(opt1_s, 1, usr_s);
                      if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST")) {
                        rc = 0;
                      }
                      sw = SQL_CHECK_RC;
                      continue;
                    }
                    i = z_n.to_int(opt2_s, '+', 0, 1);
                    if (!z_n.return_b) {
                      sw = ERROR;
                      continue;
                    }
                    if (9 < i) {
                      z_n.err_s = "index[" + opt2_s + "] error";
                      sw = ERROR;
                      continue;
                    }
                    // A numbered index is dropped by table name and number.
                    rc = z_mt_n.sql_n.drop_index(opt1_s, i, 1, usr_s);
                    sw = SQL_CHECK_RC;
                    continue;

                  // EXE, EXE_I and EXE_WAIT are refused for kind 'T'. EXE_I goes through process_i
                  // with the test mode, and the last argument to process is false only for plain
                  // EXE.
                  case "EXE":
                  case "EXE_I":
                  case "EXE_WAIT":
                    if (z_mt_n.program_c == 'T') {
                      sw = ABORT_PROGRAM;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (z_n.equal_b(cmd2_s, "EXE_I")) {
                      rc = z_mt_n.process_i(opt1_s, opt2_s, z_n.test_s);
                    } else {
                      rc = z_n.process(opt1_s, opt2_s, !z_n.equal_b(cmd2_s, "EXE"));
                    }
                    sw = CHECK_RC;
                    continue;

                  // FIND_REPEAT looks for the value named by operand 2 among the numbered
                  // variables of operand 1, counting down from the number in NAME_COUNT. The index
                  // found goes into find_repeat_s: with ITEM_COUNT 3 and a match only at ITEM2,
                  // the result is "2".
                  case "FIND_REPEAT":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (!get_data_b(cmd3_s_n, w_type_c_n, opt1_s + "_COUNT")) {
                      sw = ERROR;
                      continue;
                    }
                    i = z_n.to_int(cmd3_s_n.s, '+', 0, 1);
                    if (!z_n.return_b) {
                      sw = ERROR;
                      z_n.err_s = "not numeric " + opt1_s + "_COUNT(" + cmd3_s_n.s + ")";
                      continue;
                    }
                    if (!get_data_b(cmd3_s_n, w_type_c_n, opt2_s)) {
                      sw = ERROR;
                      continue;
                    }
                    string find_s = cmd3_s_n.s;
                    ii_zz_l find_compare_s_n = new ii_zz_l();
                    // The search stops at the first equal value, comparing with only the '=' flag
                    // set and each item's own type. i ends at 0 when nothing matched.
                    for ( ; i > 0; i--) {
                      if (!get_data_b(cmd3_s_n, w_type_c_n, opt1_s + i)) {
                        sw = ERROR;
                      } else if (z_n.compare(find_compare_s_n, cmd3_s_n.s, w_type_c_n.c, 0, 1, 0, find_s) == 0) {
                        break;
                      }
                    }
                    z_mt_n.program_n.find_repeat_s = "" + i;
                    sw = CHECK_RC;
                    continue;

                  // INSERT checks the table name and prepares operand 2 with set_set_b(false),
                  // which must leave sw at CHECK_RC. It then inserts using only the names from
                  // operand 2.
                  case "INSERT":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.index(opt1_s, ' ') != -1 || z_n.equal_b(opt1_s, "")) {
                      sw = ABORT_TABLE_SPACE;
                      continue;
                    }
                    edit_s = opt2_s;
                    edit = 0;
                    set_set_b(false);
                    if (CHECK_RC != sw) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      sw_b = true;
                      continue;
                    }
                    rc = insert(opt1_s, z_n.name_only_s(opt2_s));
                    sw = SQL_CHECK_RC;
                    continue;

                  // READ1_OPEN and READ2_OPEN open a temp file with operand 2 as the open mode.
                  case "READ1_OPEN":
                  case "READ2_OPEN":
                    file_ix = z_n.equal_b(cmd2_s, "READ1_OPEN") ? 0 : 1;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (z_mt_n.program_n.read_nx[file_ix].open_b(z_mt_n.get_tmp_file_s(opt1_s), opt2_s)) {
                      rc = 0;
                    } else {
                      rc = z_n.SW_ERROR;
                    }
                    sw = CHECK_RC;
                    continue;

                  case "SERIALPORT1_OPEN":
                  case "SERIALPORT2_OPEN":
                    file_ix = z_n.equal_b(cmd2_s, "SERIALPORT1_OPEN") ? 0 : 1;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    // A port slot already in use is an error, so each OPEN needs a CLOSE before
                    // the port is opened again.
                    if (z_mt_n.program_n.serialport_nx[file_ix] != null) {
                      z_n.err_s = "alreay open serialport";
                      sw = ERROR;
                      continue;
                    }
                    z_mt_n.program_n.serialport_nx[file_ix] = new ii_serialport_l(z_n);
                    if (z_mt_n.program_n.serialport_nx[file_ix].open_b(opt1_s, opt2_s)) {
                      rc = 0;
                    } else {
                      rc = z_n.SW_ERROR;
                    }
                    sw = CHECK_RC;
                    continue;

                  // SERIALPORT1_READ and SERIALPORT2_READ set the target first and parse operand 2
                  // as a number. They then read that from the open port and store data_s in the
                  // target.
                  case "SERIALPORT1_READ":
                  case "SERIALPORT2_READ":
                    file_ix = z_n.equal_b(cmd2_s, "SERIALPORT1_READ") ? 0 : 1;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (!w_set_name_b(opt1_s)) {
                      sw = ABORT;
                      continue;
                    }
                    i = z_n.to_int(opt2_s, '0', 0, 1);
                    if (!z_n.return_b) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    if (z_mt_n.program_n.serialport_nx[file_ix] == null) {
                      sw = ABORT;
                      z_n.err_s = "not open serialport";
                      continue;
                    }
                    if (z_mt_n.program_n.serialport_nx[file_ix].read(i) != 0) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    if (w_data_set_b(z_mt_n.program_n.serialport_nx[file_ix].data_s) != 0) {
                      rc = z_n.SW_ERROR;
                    }
                    sw = CHECK_RC;
                    continue;

                  // SERVER_BAT and SERVER_GET are refused for kinds 'M' and 'F' and go to
                  // SERVER_PROG with operand 1 as the path. SERVER_BAT turns line breaks in
                  // operand 2 into spaces.
                  case "SERVER_BAT":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (z_mt_n.program_c == 'F') {
                      sw = ABORT_PROGRAM;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    path_s = opt1_s;
                    file_s = z_n.replace_rn_s(opt2_s, ' ');
                    sw = SERVER_PROG;
                    continue;

                  case "SERVER_GET":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (z_mt_n.program_c == 'F') {
                      sw = ABORT_PROGRAM;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    path_s = opt1_s;
                    file_s = opt2_s;
                    sw = SERVER_PROG;
                    continue;

                  // SET_TABLE binds the alias in operand 1 to the table text in operand 2. An
                  // alias listed in keep_alias_a is refused; otherwise entries of table_a named
                  // "&ALIAS." are removed before set_table loads the new ones.
                  case "SET_TABLE":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    opt1_s = z_mt_n.alias_s(z_n.trim_s(opt1_s));
                    ii_zz_l table_s_n = new ii_zz_l();
                    z_mt_n.edit_b(table_s_n, opt2_s);
                    opt2_s = table_s_n.s;
                    for (i = 0; i < z_n.count(z_mt_n.program_n.keep_alias_a); i++) {
                      if (z_n.equal_b(opt1_s, (string)z_n.get_n(z_mt_n.program_n.keep_alias_a, i))) {
                        z_n.err_s = "find (same alias name) \"&" + opt1_s + "\"";
                        rc = z_n.SW_ERROR;
                        break;
                      }
                    }
                    if (z_n.SW_ERROR != rc) {
                      i = 0;
                      // i advances only when nothing was removed, because a removal shifts the
                      // next entry into position i.
                      while (i < z_n.count(z_mt_n.program_n.table_a)) {
                        if (z_n.starts_with_b(z_n.upper_s(((ii_data_l)z_n.get_n(z_mt_n.program_n.table_a, i)).name_s), "&" + z_n.upper_s(opt1_s) + ".")) {
                          z_n.remove_v(z_mt_n.program_n.table_a, i);
                        } else {
                          i++;
                        }
                      }
                      rc = z_mt_n.sql_n.set_table(z_mt_n.program_n.table_a, "&" + opt1_s, opt2_s, usr_s, 0);
                    }
                    sw = CHECK_RC;
                    continue;

                  // URL passes both operands to url and checks the result.
                  case "URL":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    rc = z_mt_n.url_n.url(opt1_s, opt2_s);
                    sw = CHECK_RC;
                    continue;

                  // Second stage of CURSOR: operand 2 lists column and flag pairs, where K marks a
                  // key, A or D a sort order, and an empty flag nothing. These pairs produce the
                  // SELECT list, the fetch targets, declarations, ORDER BY parts, key-change tests
                  // and key copies used by the last stage.
                  case "CURSOR":
                  case "CURSOR2":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      break;
                    }
                    // A ',' is appended and the piece count rounded down to even so the pieces are
                    // taken in pairs: "A,K,B,D" gives A with K and B with D.
                    string[] cursor_sx = z_n.split_sx(opt2_s + ",", ',');
                    int cursor_cnt_i = z_n.count(cursor_sx) / 2 * 2;
                    o_select_s = "";
                    o_order1_s = "";
                    o_order2_s = "";
                    o_declare_s = "";
                    o_into_s = "";
                    o_sql_key1_s = "";
                    o_sql_key2_s = "";
                    z_mt_n.program_n.o_where_s = "";
                    // For db_c 'O' the fetch target is the single record "F" instead of a column
                    // list.
                    if (z_n.db_c == 'O') {
                      o_into_s = "F";
                    }
                    int cursor_i;
                    int table_i;
                    for (cursor_i = 0; cursor_i < cursor_cnt_i; cursor_i += 2) {
                      cursor_sx[cursor_i] = z_n.trim_s(cursor_sx[cursor_i]);
                      cursor_sx[cursor_i + 1] = z_n.trim_s(cursor_sx[cursor_i + 1]);
                      o_select_s = o_select_s + (!z_n.equal_b(o_select_s, "") ? "," : "SELECT ") + cursor_sx[cursor_i];
                      if (z_n.db_c != 'O') {
                        o_into_s = o_into_s + (!z_n.equal_b(o_into_s, "") ? "," : "") + z_mt_n.db_n.o_fs_s + cursor_sx[cursor_i];
                      }
                      for (table_i = 0; table_i < z_n.count(o_cursor_table_a); table_i++) {
                        // Each column must appear in o_cursor_table_a as "&C&" plus its name; its
                        // data_s is added to the declaration list.
                        if (z_n.equal_b("&C&" + cursor_sx[cursor_i], ((ii_data_l)z_n.get_n(o_cursor_table_a, table_i)).name_s)) {
                          o_declare_s = o_declare_s + (!z_n.equal_b(o_declare_s, "") ? "," : "")
                            + ((ii_data_l)z_n.get_n(o_cursor_table_a, table_i)).data_s;
                          break;
                        }
                      }
                      // Reaching the end of the search means the column was not found, and the
                      // error stops the pair loop.
                      if (z_n.count(o_cursor_table_a) == table_i) {
                        z_n.err_s = "not found (column name)(" + cursor_sx[cursor_i] + ")";
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        break;
                      }
                      // A key column is added to the first ORDER BY part, to the change test
                      // against its fetched copy, to the statements that copy it, and to
                      // o_where_s.
                      if (z_n.equal_b(cursor_sx[cursor_i + 1], "K")) {
                        o_order1_s = o_order1_s + (!z_n.equal_b(o_order1_s, "") ? "," : "") + cursor_sx[cursor_i];
                        o_sql_key1_s += z_mt_n.db_n.o_wd_s + cursor_sx[cursor_i] + "<>" + z_mt_n.db_n.o_fd_s + cursor_sx[cursor_i] + " OR ";
                        o_sql_key2_s += z_mt_n.db_n.o_set_s + z_mt_n.db_n.o_wd_s + cursor_sx[cursor_i]
                          + z_mt_n.db_n.o_from_s + z_mt_n.db_n.o_fd_s + cursor_sx[cursor_i] + ";";
                        z_mt_n.program_n.o_where_s += (!z_n.equal_b(z_mt_n.program_n.o_where_s, "") ? " AND " : " WHERE ")
                          + cursor_sx[cursor_i] + "=" + z_mt_n.db_n.o_ws_s + cursor_sx[cursor_i];
                      } else if (z_n.equal_b(cursor_sx[cursor_i + 1], "A", "D")) {
                        // A and D columns sort after the keys; D adds DESC.
                        o_order2_s = o_order2_s + (!z_n.equal_b(o_order2_s, "") ? "," : "") + cursor_sx[cursor_i];
                        if (z_n.equal_b(cursor_sx[cursor_i + 1], "D")) {
                          o_order2_s += " DESC";
                        }
                      } else if (!z_n.equal_b(cursor_sx[cursor_i + 1], "")) {
                        z_n.err_s = "bad in(K,A,D,) (" + cursor_sx[cursor_i + 1] + ")";
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        break;
                      }
                    }
                    // Both error paths in the pair loop set CHECK_RC, so they restart the state
                    // loop here.
                    if (CHECK_RC == sw) {
                      continue;
                    }
                    ii_zz_l cursor_declare_s_n = new ii_zz_l();
                    ii_zz_l cursor_fd_s_n = new ii_zz_l();
                    ii_zz_l cursor_create_s_n = new ii_zz_l();
                    cursor_fd_s_n.s = z_mt_n.db_n.o_fd_s;
                    // The declaration list goes through create_table with o_fd_s, except for db_c
                    // 'O'. A nonzero result fails the command; otherwise break moves on to read
                    // operand 3.
                    if (z_n.db_c != 'O' && z_mt_n.sql_n.create_table(cursor_declare_s_n, cursor_fd_s_n, z_n.split_sx(o_declare_s, ','), "", usr_s, cursor_create_s_n, 1, "") != 0) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    break;
                }

                if (sw_b) {
                  continue;
                }

                // Third operand stage, read the same way as the second.
                ok_b = prog_edit2_b();
                opt3_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[3] = prog_edit_org_s_n.s;
                z_n.err21_s += "{" + (!z_n.equal_b(prog_edit_s_n.s, "") ? prog_edit_s_n.s : prog_edit_org_s_n.s) + "}";

                if (CONTINUE_NORMAL == if_cnt_c) {
                  z_mt_n.trace_v(0, "{" + z_n.replace_rn_s(opt3_s, ' ') + "}");
                }

                if (!ok_b && CONTINUE_NORMAL == if_cnt_c) {
                  sw = ABORT;
                  continue;
                }

                ii_zz_l opt_s_n = new ii_zz_l();

                switch (cmd2_s) {

                  // CREATE_TABLE and its 0 and 2 variants pass operands 2 and 3 and the command
                  // name to create_table.
                  case "CREATE_TABLE0":
                  case "CREATE_TABLE2":
                  case "CREATE_TABLE":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.index(opt1_s, ' ') != -1 || z_n.equal_b(opt1_s, "")) {
                      sw = ABORT_TABLE_SPACE;
                      continue;
                    }
                    rc = z_mt_n.sql_n.create_table(opt1_s, opt2_s, opt3_s, "", usr_s, cmd2_s);
                    sw = SQL_CHECK_RC;
                    continue;

                  // COPY_TABLE reads the definition of operand 2 and creates operand 1. Unless
                  // operand 3 is NOT, it copies rows with an INSERT ... SELECT built by
                  // link_set_b, passing "I" when operand 3 is not blank.
                  case "COPY_TABLE":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.index(opt1_s, ' ') != -1 || z_n.equal_b(opt1_s, "")) {
                      sw = ABORT_TABLE_SPACE;
                      continue;
                    }
                    rc = z_mt_n.sql_n.get_table(opt2_s, 1, usr_s);
                    if (rc != 0) {
                      sw = SQL_CHECK_RC;
                      continue;
                    }
                    rc = z_mt_n.sql_n.create_table(opt1_s, "", usr_s);
                    if (rc != 0) {
                      sw = SQL_CHECK_RC;
                      continue;
                    }
                    if (!z_n.equal_b(opt3_s, "NOT")) {
                      rc = z_mt_n.sql_n.sql_usr("INSERT INTO " + opt1_s + " "
                        + z_mt_n.sql_n.link_set_b("SELECT * FROM", opt2_s, !z_n.equal_b(opt3_s, "", " ") ? "I" : "", opt3_s), usr_s);
                    }
                    sw = SQL_CHECK_RC;
                    continue;

                  // GRANT accepts PUBLIC, LINK or an empty operand 3.
                  case "GRANT":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (!z_n.equal_b(opt3_s, "PUBLIC", "", "LINK")) {
                      z_n.err_s = z_n.equal_err_s;
                      sw = ERROR;
                      continue;
                    }
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.index(opt1_s, ' ') != -1 || z_n.equal_b(opt1_s, "")) {
                      sw = ABORT_TABLE_SPACE;
                      continue;
                    }
                    z_mt_n.sql_n.define_table_b(opt1_s, usr_s);
                    rc = z_mt_n.sql_n.grant_all(opt1_s, opt2_s, opt3_s, usr_s, 1);
                    sw = SQL_CHECK_RC;
                    continue;

                  // CREATE_OBJECT allows no spaces in the name and uses the same type list as
                  // DROP_OBJECT.
                  case "CREATE_OBJECT":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.index(opt1_s, ' ') != -1 || z_n.equal_b(opt1_s, "")) {
                      sw = ABORT_OBJECT_SPACE;
                      continue;
                    }
                    if (!z_n.equal_b(opt2_s, "VIEW", "FUNC", "PROC", "TRIG", "FUNCTION", "PROCEDURE", "TRIGGER")) {
                      z_n.err_s = z_n.equal_err_s;
                      sw = ERROR;
                      continue;
                    }
                    rc = z_mt_n.sql_n.create_object(opt1_s, opt2_s, opt3_s, "", usr_s);
                    sw = SQL_CHECK_RC;
                    continue;

                  // ICHART and IPRINT write query results into numbered .TXT files in the temp
                  // path and start a separate program, named after the command, with those files.
                  // Operand 1 is NAME[,MODE], operand 2 is added to the file names, and operand 3
                  // holds the data queries.
                  case "ICHART":
                  case "IPRINT": {
                    bool data_b = false;
                    bool wait_b = false;
                    if (z_mt_n.program_c == 'T') {
                      sw = ABORT_PROGRAM;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    // A pending SQL limit applies here and is then cleared.
                    z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
                    z_mt_n.program_n.sql_limit_org = 0;
                    string chart_sql_s = "";
                    string param_s = "";
                    string files_s = "";
                    string[] chart_sx = z_n.split_sx(z_n.upper_s(opt1_s), ',');
                    int file_cnt_i = z_n.count(chart_sx);
                    // For IPRINT, no mode or PRINT or REAL gives parameter PRINT, while DISPLAY or
                    // TEST become the parameter themselves. Both set the file counter to 1, so the
                    // mode check below is passed over.
                    if (z_n.equal_b(cmd2_s, "IPRINT")) {
                      if (file_cnt_i == 1 || 1 < file_cnt_i && z_n.equal_b(chart_sx[1], "PRINT", "REAL")) {
                        file_cnt_i = 1;
                        param_s = "PRINT";
                      } else if (z_n.equal_b(chart_sx[1], "DISPLAY", "TEST")) {
                        file_cnt_i = 1;
                        param_s = chart_sx[1];
                      }
                    }
                    // The other modes: VERSION or SETTING produce no files and wait for the
                    // program, passing the mode word twice. HELP produces no files, and DATA or
                    // TEST_DATA use built-in sample data. Any other mode is an error.
                    if (1 < file_cnt_i) {
                      if (z_n.equal_b(chart_sx[1], "VERSION", "SETTING")) {
                        file_cnt_i = 0;
                        wait_b = true;
                        param_s = chart_sx[1] + " " + chart_sx[1];
                      } else if (z_n.equal_b(chart_sx[1], "HELP")) {
                        file_cnt_i = 0;
                      } else if (z_n.equal_b(chart_sx[1], "DATA", "TEST_DATA")) {
                        data_b = true;
                        param_s = !z_n.equal_b(cmd2_s, "IPRINT") ? "" : chart_sx[1];
                      } else {
                        z_n.err_s = cmd2_s + "{...," + opt1_s + "}";
                        sw = ERROR;
                        continue;
                      }
                    }
                    // For ICHART, file 1 holds the settings of chart NAME. For IPRINT, file 2
                    // holds the print layout lines, leaving file 1 for the data query. An empty
                    // NAME writes no settings file.
                    if (0 < file_cnt_i) {
                      if (z_n.equal_b(cmd2_s, "ICHART")) {
                        file_cnt_i = 1;
                        chart_sql_s = "SELECT  " + z_mt_n.db_n.cl_s
                          + "RTRIM(SYSTEM_CHART_KEY1)" + z_mt_n.db_n.c_s
                          + "CASE SYSTEM_CHART_KEY1 WHEN ' ' THEN '' ELSE '.' END" + z_mt_n.db_n.c_s
                          + "RTRIM(SYSTEM_CHART_KEY2)" + z_mt_n.db_n.c_s
                          + "CASE SYSTEM_CHART_KEY3 WHEN ' ' THEN '' ELSE '.' END" + z_mt_n.db_n.c_s
                          + "RTRIM(SYSTEM_CHART_KEY3)" + z_mt_n.db_n.c_s
                          + "'='" + z_mt_n.db_n.c_s
                          + "RTRIM(SYSTEM_CHART_CUSTOM_PROPERTIES)" + z_mt_n.db_n.c_s
                          + "CASE SYSTEM_CHART_CUSTOM_PROPERTIES WHEN ' ' THEN '' ELSE '=' END" + z_mt_n.db_n.c_s
                          + "RTRIM(SYSTEM_CHART_DATA1)" + z_mt_n.db_n.c_s
                          + "CASE SYSTEM_CHART_DATA2 WHEN ' ' THEN '' ELSE ',' END" + z_mt_n.db_n.c_s
                          + "RTRIM(SYSTEM_CHART_DATA2)" + z_mt_n.db_n.c_s
                          + "CASE SYSTEM_CHART_DATA3 WHEN ' ' THEN '' ELSE ',' END" + z_mt_n.db_n.c_s
                          + "RTRIM(SYSTEM_CHART_DATA3)" + z_mt_n.db_n.c_s
                          + "CASE SYSTEM_CHART_DATA4 WHEN ' ' THEN '' ELSE ',' END" + z_mt_n.db_n.c_s
                          + "RTRIM(SYSTEM_CHART_DATA4)" + z_mt_n.db_n.cr_s
                          + " FROM " + z_mt_n.program_n._pmx_s("_MP_", z_n.real_test_s, z_n.inp_out_s, "ZZZZ", "ZZ")
                          + "ZZ_CHART_TABLE WHERE SYSTEM_CHART='" + chart_sx[0] + "' AND Z_CANCEL=' '"
                          + "  ORDER BY SYSTEM_CHART_NO,SYSTEM_CHART_KEY1,CASE SYSTEM_CHART_KEY2 WHEN 'CHART_TYPE' THEN 1 ELSE 2 END,SYSTEM_CHART_KEY2,SYSTEM_CHART_KEY3";
                      } else {
                        file_cnt_i = 2;
                        chart_sql_s = "SELECT SYSTEM_PRINT_DATA FROM "
                          + z_mt_n.program_n._pmx_s("_MP_", z_n.real_test_s, z_n.inp_out_s, "ZZZZ", "ZZ")
                          + "ZZ_PRINT_TABLE WHERE SYSTEM_PRINT='" + chart_sx[0] + "' AND Z_CANCEL=' ' ORDER BY SYSTEM_SEQ";
                      }
                      // The settings query must return rows; zero rows is an error that names the
                      // chart.
                      if (!z_n.equal_b(chart_sx[0], "")) {
                        rc = z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a, "FILE", z_n.real_test_s, usr_s, "", chart_sql_s,
                          z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s + cmd2_s + opt2_s + (file_cnt_i++) + ".TXT", "OT", "");
                        if (rc != 0) {
                          sw = ERROR;
                          continue;
                        }
                        if (z_n.db_record_cnt == 0) {
                          z_n.err_s = cmd2_s + "{" + chart_sx[0] + "} zero count";
                          sw = ERROR;
                          continue;
                        }
                      }
                      // ICHART writes each ';'-separated statement of operand 3 to its own file,
                      // numbered from 2. A ';' inside single quotes does not split a statement.
                      if (z_n.equal_b(cmd2_s, "ICHART")) {
                        i = 0;
                        int begin_i = 0;
                        int chart_quote_i = 0;
                        // The sample data is a five-row SELECT ending in ';', repeated five times,
                        // which yields five statements and files 2 to 6.
                        if (data_b) {
                          string dual_s = z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1));
                          chart_sql_s = "SELECT            1,1,2,3,4 " + dual_s
                            + " UNION ALL SELECT 2,4,3,2,1 " + dual_s
                            + " UNION ALL SELECT 3,5,1,9,9 " + dual_s
                            + " UNION ALL SELECT 4,9,1,9,1 " + dual_s
                            + " UNION ALL SELECT 5,2,8,2,8 " + dual_s + ";";
                          chart_sql_s = chart_sql_s + chart_sql_s + chart_sql_s + chart_sql_s + chart_sql_s;
                        } else {
                          chart_sql_s = opt3_s;
                        }
                        // The outer loop goes statement by statement. The inner loop stops at an
                        // unquoted ';' or at the end, and begin_i marks where the current
                        // statement starts.
                        while (i < z_n.length(chart_sql_s)) {
                          for ( ; i < z_n.length(chart_sql_s); i++) {
                            if (z_n.get_c(chart_sql_s, i) == '\'') {
                              if (chart_quote_i == 0) {
                                chart_quote_i = 1;
                              } else {
                                chart_quote_i = 0;
                              }
                            } else if (chart_quote_i == 0 && z_n.get_c(chart_sql_s, i) == ';') {
                              break;
                            }
                          }
                          // Blank pieces, such as text after the last ';', produce no file and use
                          // no number.
                          if (!z_n.equal_b(z_n.trim_s(z_n.substring_s(chart_sql_s, begin_i, i - begin_i - 1)), "")) {
                            if (z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a, "FILE", z_n.real_test_s, usr_s, "",
                              z_n.substring_s(chart_sql_s, begin_i, i - begin_i),
                              z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s + cmd2_s + opt2_s + (file_cnt_i++) + ".TXT", "OT", "") != 0) {
                              sw = ERROR;
                              break;
                            }
                          }
                          // i steps over the ';' so the next statement starts after it.
                          i++;
                          if (ERROR == sw) {
                            break;
                          }
                          begin_i = i;
                        }
                        if (ERROR == sw) {
                          continue;
                        }
                      } else {
                        // IPRINT writes operand 3's query to file 1 unless sample data is used or
                        // operand 3 is empty. The counter is set to 3 so files 1 and 2 are listed.
                        file_cnt_i = 3;
                        if (!data_b && !z_n.equal_b(opt3_s, "")
                          && z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a, "FILE", z_n.real_test_s, usr_s, "", opt3_s,
                          z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s + cmd2_s + opt2_s + "1.TXT", "OT", "") != 0) {
                          sw = ERROR;
                          continue;
                        }
                      }
                    }
                    // File list for the program: with file_cnt_i 3 it names files 1 and 2, each
                    // followed by a space.
                    for (i = 1; i < file_cnt_i; i++) {
                      files_s = files_s + z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s + cmd2_s + opt2_s + i + ".TXT ";
                    }
                    // When os_c is not 'U', the program's .EXE is started directly. Otherwise a
                    // fixed launcher is started with the .EXE path as its first argument. wait_b
                    // is true only for VERSION and SETTING.
                    rc = z_n.process(
                      z_n.os_c != 'U' ? z_n.get_bin_path_s() + cmd2_s + z_n.os_c + z_n.FRAMEWORK_C + ".EXE" : "mono",
                      (z_n.os_c != 'U' ? "" : z_n.get_bin_path_s() + cmd2_s + z_n.os_c + z_n.FRAMEWORK_C + ".EXE ") + param_s + " " + files_s,
                      wait_b);
                    sw = CHECK_RC;
                    continue;
                  }

                  // SEND is refused for kind 'F'. Operand 1 must be a number from 1 to 99 and is
                  // formatted to two places for the socket send of operands 2 and 3. A 500 ms
                  // pause follows every send, plus another 500 ms after a failure.
                  case "SEND":
                    if (z_mt_n.program_c == 'F') {
                      sw = ABORT_PROGRAM;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    i = z_n.to_int(opt1_s, '-', 0, 0);
                    if (!z_n.return_b) {
                      z_n.err_s = cmd_s_n.s + "{" + opt1_s + "} not numeic";
                      sw = ERROR;
                      continue;
                    }
                    if (1 > i || 99 < i) {
                      z_n.err_s = cmd_s_n.s + "{" + opt1_s + "} number error";
                      sw = ERROR;
                      continue;
                    }
                    if (z_mt_n.socket_n.send(z_n.to_string_s(i, 2), opt2_s, opt3_s, z_n) != 0) {
                      z_n.sleep_v(500);
                      rc = z_n.SW_ERROR;
                    }
                    z_n.sleep_v(500);
                    sw = CHECK_RC;
                    continue;

                  // SPLIT_CHAR splits operand 2 on any of the characters in operand 3 (a space by
                  // default) and stores the pieces as operand 1 followed by 1, 2, 3 and so on;
                  // split_char_count ends as the piece count. Single quotes protect separators
                  // inside them.
                  case "SPLIT_CHAR": {
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    z_n.split_count = 0;
                    z_mt_n.program_n.split_char_count = 0;
                    ii_zz_l split_char_s_n = new ii_zz_l();
                    // Operand 3 and then operand 2 go through edit_opt_b, so both are used as
                    // edited values.
                    if (!z_n.equal_b(opt3_s, "") && !edit_opt_b(split_char_s_n)) {
                      sw = ERROR;
                      continue;
                    }
                    // An empty separator set becomes a single space, which also turns on the
                    // dropping of empty pieces below.
                    if (z_n.equal_b(split_char_s_n.s, "")) {
                      split_char_s_n.s = " ";
                    }
                    // Operand 1 is the name prefix and must not be empty.
                    if (z_n.equal_b(opt1_s, "")) {
                      sw = ERROR_OPT1_NULL;
                      continue;
                    }
                    i = 0;
                    count = 0;
                    count2 = 0;
                    quote_i = 0;
                    edit = 0;
                    edit_s = opt2_s;
                    if (!edit_opt_b(opt_s_n)) {
                      sw = ERROR;
                      continue;
                    }
                    // state_i 0 starts a piece, 1 scans it and 2 stores it. count is the start of
                    // the piece, count2 the index of the separator found, and i the scan position.
                    int state_i = 0;
                    while (true) {
                      if (0 >= state_i && i >= z_n.length(opt_s_n.s)) {
                        w2_s_n.s = "";
                        state_i = 2;
                      } else if (1 >= state_i) {
                        if (i < z_n.length(opt_s_n.s) && z_n.get_c(opt_s_n.s, i) == '\'') {
                          if (quote_i == 0) {
                            quote_i = 1;
                          } else {
                            quote_i = 0;
                          }
                        }
                        // A piece ends at the end of the text or at an unquoted separator; the
                        // separator is stepped over so the next piece starts after it.
                        if (i >= z_n.length(opt_s_n.s)
                          || quote_i == 0 && (count2 = z_n.index(split_char_s_n.s, z_n.get_c(opt_s_n.s, i))) != -1) {
                          if (i >= count) {
                            w2_s_n.s = z_n.substring_s(opt_s_n.s, count, i - count);
                          }
                          count = i = i + 1;
                          state_i = 2;
                        } else {
                          i++;
                          state_i = 1;
                        }
                      } else {
                        // With the default space separator, empty pieces are dropped, so a run of
                        // spaces acts as one separator. Any other separator stores empty pieces:
                        // "a,,b" split on ',' gives a, "" and b.
                        if (!z_n.equal_b(split_char_s_n.s, " ") || !z_n.equal_b(w2_s_n.s, "")) {
                          if (!w_set_name_b(opt1_s + (++z_n.split_count))) {
                            rc = z_n.SW_ERROR;
                            sw = CHECK_RC;
                            sw_b = true;
                            break;
                          }
                          if (w_data_set_b(w2_s_n.s) != 0) {
                            rc = z_n.SW_ERROR;
                            sw = CHECK_RC;
                            sw_b = true;
                            break;
                          }
                        }
                        // Text that ends with a non-space separator gets one more empty piece:
                        // "a,b," split on ',' gives a, b and "". count2 keeps the result of the
                        // last separator test, while a trailing space adds nothing.
                        if (i >= z_n.length(opt_s_n.s)) {
                          if (count2 != -1 && 0 < i && z_n.get_c(split_char_s_n.s, count2) != ' ') {
                            if (!w_set_name_b(opt1_s + (++z_n.split_count))) {
                              sw = ERROR;
                              sw_b = true;
                              break;
                            }
                            if (w_data_set_b("") != 0) {
                              rc = z_n.SW_ERROR;
                              sw = CHECK_RC;
                              sw_b = true;
                              break;
                            }
                          }
                          z_mt_n.program_n.split_char_count = z_n.split_count;
                          sw = CHECK_RC;
                          sw_b = true;
                          break;
                        }
                        state_i = 0;
                      }
                    }
                    if (sw_b) {
                      continue;
                    }
                    break;
                  }

                  // SPLIT_CHAR_VALUE works like SPLIT_CHAR but uses operand 2 and the separators
                  // in operand 3 as given, without edit_opt_b.
                  case "SPLIT_CHAR_VALUE": {
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    z_n.split_count = 0;
                    z_mt_n.program_n.split_char_count = 0;
                    if (z_n.equal_b(opt3_s, "")) {
                      opt3_s = " ";
                    }
                    if (z_n.equal_b(opt1_s, "")) {
                      sw = ERROR_OPT1_NULL;
                      continue;
                    }
                    i = 0;
                    count = 0;
                    count2 = 0;
                    quote_i = 0;
                    int state_i = 0;
                    while (true) {
                      if (0 >= state_i && i >= z_n.length(opt2_s)) {
                        w2_s_n.s = "";
                        state_i = 2;
                      } else if (1 >= state_i) {
                        if (i < z_n.length(opt2_s) && z_n.get_c(opt2_s, i) == '\'') {
                          if (quote_i == 0) {
                            quote_i = 1;
                          } else {
                            quote_i = 0;
                          }
                        }
                        if (i >= z_n.length(opt2_s)
                          || quote_i == 0 && (count2 = z_n.index(opt3_s, z_n.get_c(opt2_s, i))) != -1) {
                          if (i >= count) {
                            w2_s_n.s = z_n.substring_s(opt2_s, count, i - count);
                          }
                          count = i = i + 1;
                          state_i = 2;
                        } else {
                          i++;
                          state_i = 1;
                        }
                      } else {
                        if (!z_n.equal_b(opt3_s, " ") || !z_n.equal_b(w2_s_n.s, "")) {
                          if (!w_set_name_b(opt1_s + (++z_n.split_count))) {
                            rc = z_n.SW_ERROR;
                            sw = CHECK_RC;
                            sw_b = true;
                            break;
                          }
                          if (w_data_set_b(w2_s_n.s) != 0) {
                            rc = z_n.SW_ERROR;
                            sw = CHECK_RC;
                            sw_b = true;
                            break;
                          }
                        }
                        if (i >= z_n.length(opt2_s)) {
                          if (count2 != -1 && 0 < i && z_n.get_c(opt3_s, count2) != ' ') {
                            if (!w_set_name_b(opt1_s + (++z_n.split_count))) {
                              sw = ERROR;
                              sw_b = true;
                              break;
                            }
                            if (w_data_set_b("") != 0) {
                              rc = z_n.SW_ERROR;
                              sw = CHECK_RC;
                              sw_b = true;
                              break;
                            }
                          }
                          z_mt_n.program_n.split_char_count = z_n.split_count;
                          sw = CHECK_RC;
                          sw_b = true;
                          break;
                        }
                        state_i = 0;
                      }
                    }
                    if (sw_b) {
                      continue;
                    }
                    break;
                  }

                  // SPLIT_FORM cuts operand 2 into pieces no wider than the width named by operand
                  // 3 (default "80", resolved through get_data_b). Both the character count and
                  // the form_length total are limited, and the pieces are stored as operand 1
                  // followed by 1, 2, 3 and so on.
                  case "SPLIT_FORM":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    z_n.split_count = 0;
                    i = 0;
                    z_mt_n.program_n.split_form_count = 0;
                    if (z_n.equal_b(opt3_s, "")) {
                      opt3_s = "80";
                    }
                    if (!get_data_b(cmd3_s_n, w_type_c_n, opt3_s)) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    // The width must parse as a number.
                    width_i = z_n.to_int(cmd3_s_n.s, '+', 0, 1);
                    if (!z_n.return_b) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    if (z_n.equal_b(opt1_s, "")) {
                      sw = ERROR_OPT1_NULL;
                      continue;
                    }
                    edit = 0;
                    edit_s = opt2_s;
                    if (!edit_opt_b(opt_s_n)) {
                      sw = ERROR;
                      continue;
                    }
                    // One piece per pass: a surrogate pair advances two chars at once, and
                    // characters of kind UNION stay with the character before them. The loop stops
                    // before the character that would exceed the width, so if each character has
                    // form_length 1, width 3 splits "abcdefg" into "abc", "def" and "g".
                    while (true) {
                      count2 = 0;
                      j = count = i;
                      for ( ; i < z_n.length(opt_s_n.s); i = j) {
                        count2 += z_n.form_length(z_n.get_c(opt_s_n.s, j));
                        if (j < z_n.length(opt_s_n.s) && z_n.SURROGATE == z_n.kind_code(z_n.get_c(opt_s_n.s, j))) {
                          j++;
                          j++;
                        } else {
                          j++;
                          while (j < z_n.length(opt_s_n.s) && z_n.UNION == z_n.kind_code(z_n.get_c(opt_s_n.s, j))) {
                            j++;
                          }
                        }
                        if (j - count > width_i || count2 > width_i) {
                          break;
                        }
                      }
                      // No progress means the first character alone exceeds the width. That is an
                      // error, unless the whole text is empty, in which case one empty piece is
                      // stored.
                      if (i == count) {
                        if (z_n.length(opt_s_n.s) != 0) {
                          z_n.err_s = "length==0 found";
                          rc = z_n.SW_ERROR;
                          sw = CHECK_RC;
                          sw_b = true;
                          break;
                        }
                        w2_s_n.s = "";
                      } else {
                        w2_s_n.s = z_n.substring_s(opt_s_n.s, count, i - count);
                      }
                      if (!w_set_name_b(opt1_s + (++z_n.split_count))) {
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        sw_b = true;
                        break;
                      }
                      if (w_data_set_b(w2_s_n.s) != 0) {
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        sw_b = true;
                        break;
                      }
                      // split_form_count is updated after every stored piece, so it stays correct
                      // if a later store fails.
                      z_mt_n.program_n.split_form_count = z_n.split_count;
                      if (i >= z_n.length(opt_s_n.s)) {
                        sw = CHECK_RC;
                        sw_b = true;
                        break;
                      }
                    }
                    if (sw_b) {
                      continue;
                    }
                    break;

                  // SPLIT_FORM_VALUE does the same on operand 2 as given, without edit_opt_b.
                  case "SPLIT_FORM_VALUE":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    z_n.split_count = 0;
                    i = 0;
                    z_mt_n.program_n.split_form_count = 0;
                    if (z_n.equal_b(opt3_s, "")) {
                      opt3_s = "80";
                    }
                    if (!get_data_b(cmd3_s_n, w_type_c_n, opt3_s)) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    width_i = z_n.to_int(cmd3_s_n.s, '+', 0, 1);
                    if (!z_n.return_b) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    if (z_n.equal_b(opt1_s, "")) {
                      sw = ERROR_OPT1_NULL;
                      continue;
                    }
                    while (true) {
                      count2 = 0;
                      j = count = i;
                      for ( ; i < z_n.length(opt2_s); i = j) {
                        count2 += z_n.form_length(z_n.get_c(opt2_s, j));
                        if (j < z_n.length(opt2_s) && z_n.SURROGATE == z_n.kind_code(z_n.get_c(opt2_s, j))) {
                          j++;
                          j++;
                        } else {
                          j++;
                          while (j < z_n.length(opt2_s) && z_n.UNION == z_n.kind_code(z_n.get_c(opt2_s, j))) {
                            j++;
                          }
                        }
                        if (j - count > width_i || count2 > width_i) {
                          break;
                        }
                      }
                      if (i == count) {
                        if (z_n.length(opt2_s) != 0) {
                          z_n.err_s = "length==0 found";
                          rc = z_n.SW_ERROR;
                          sw = CHECK_RC;
                          sw_b = true;
                          break;
                        }
                        w2_s_n.s = "";
                      } else {
                        w2_s_n.s = z_n.substring_s(opt2_s, count, i - count);
                      }
                      if (!w_set_name_b(opt1_s + (++z_n.split_count))) {
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        sw_b = true;
                        break;
                      }
                      if (w_data_set_b(w2_s_n.s) != 0) {
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        sw_b = true;
                        break;
                      }
                      z_mt_n.program_n.split_form_count = z_n.split_count;
                      if (i >= z_n.length(opt2_s)) {
                        sw = CHECK_RC;
                        sw_b = true;
                        break;
                      }
                    }
                    if (sw_b) {
                      continue;
                    }
                    break;

                  // WRITE1_OPEN and WRITE2_OPEN: for kind 'T' the name must contain none of the
                  // characters in FILE_CX. Operand 2 must be empty, ADD or OT, and operand 3 is
                  // also passed to open_b.
                  case "WRITE1_OPEN":
                  case "WRITE2_OPEN":
                    file_ix = z_n.equal_b(cmd2_s, "WRITE1_OPEN") ? 0 : 1;
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (z_mt_n.program_c == 'T' && z_n.index_any(opt1_s, FILE_CX) != -1) {
                      z_n.err_s = "find file name (" + new string(FILE_CX) + ")";
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    if (!z_n.equal_b(opt2_s, "", "ADD", "OT")) {
                      z_n.err_s = z_n.equal_err_s;
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    if (z_mt_n.program_n.write_nx[file_ix].open_b(z_mt_n.get_tmp_file_s(opt1_s), opt2_s, opt3_s)) {
                      rc = 0;
                    } else {
                      rc = z_n.SW_ERROR;
                    }
                    sw = CHECK_RC;
                    continue;
                }

                if (sw_b) {
                  continue;
                }

                // Fourth operand stage.
                ok_b = prog_edit2_b();
                opt4_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[4] = prog_edit_org_s_n.s;
                z_n.err21_s += "{" + (!z_n.equal_b(prog_edit_s_n.s, "") ? prog_edit_s_n.s : prog_edit_org_s_n.s) + "}";

                if (CONTINUE_NORMAL == if_cnt_c) {
                  z_mt_n.trace_v(0, "{" + z_n.replace_rn_s(opt4_s, ' ') + "}");
                }

                if (!ok_b && CONTINUE_NORMAL == if_cnt_c) {
                  sw = ABORT;
                  continue;
                }

                switch (cmd2_s) {

                  // CREATE_INDEX defines the table for usr_s and then creates the index from
                  // operands 2 to 4.
                  case "CREATE_INDEX":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.index(opt1_s, ' ') != -1 || z_n.equal_b(opt1_s, "")) {
                      sw = ABORT_TABLE_SPACE;
                      continue;
                    }
                    z_mt_n.sql_n.define_table_b(opt1_s, usr_s);
                    rc = z_mt_n.sql_n.create_index(opt1_s, opt2_s, opt3_s, opt4_s, usr_s);
                    sw = SQL_CHECK_RC;
                    continue;

                  // SQL_FILE writes the query in operand 4 to a temp file whose name is the job,
                  // the hour, the minute and operand 1. Operand 2 is the write mode and operand 3
                  // is passed to sql; the counts are kept for later commands.
                  case "SQL_FILE":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (!z_n.equal_b(opt2_s, "", "ADD", "OT")) {
                      z_n.err_s = z_n.equal_err_s;
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
                    z_mt_n.program_n.sql_limit_org = 0;
                    rc = z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a, "FILE", z_n.real_test_s, usr_s, "", opt4_s,
                      z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_n.hh_s + z_n.mm_s + opt1_s, opt2_s, opt3_s);
                    z_mt_n.program_n.file_record_cnt = z_n.db_record_cnt;
                    z_mt_n.program_n.file_column_cnt = z_n.db_column_cnt;
                    sw = SQL_CHECK_RC;
                    continue;

                  // SQL_FILE2 does the same with operand 1 used directly as the path, and it is
                  // also refused for kind 'T'.
                  case "SQL_FILE2":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (z_mt_n.program_c == 'T') {
                      sw = ABORT_PROGRAM;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (!z_n.equal_b(opt2_s, "", "ADD", "OT")) {
                      z_n.err_s = z_n.equal_err_s;
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
                    z_mt_n.program_n.sql_limit_org = 0;
                    rc = z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a, "FILE2", z_n.real_test_s, usr_s, "", opt4_s, opt1_s, opt2_s, opt3_s);
                    z_mt_n.program_n.file_record_cnt = z_n.db_record_cnt;
                    z_mt_n.program_n.file_column_cnt = z_n.db_column_cnt;
                    sw = SQL_CHECK_RC;
                    continue;

                  // GRANT_PERMISSION and REVOKE_PERMISSION require operand 3 and a table name
                  // without spaces; operand 4 may be empty, L or LNK.
                  case "REVOKE_PERMISSION":
                  case "GRANT_PERMISSION":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (!z_n.equal_b(opt4_s, "", "L", "LNK")) {
                      z_n.err_s = z_n.equal_err_s;
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    if (z_n.equal_b(opt3_s, "")) {
                      sw = ERROR_OPT3_NULL;
                      continue;
                    }
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.index(opt1_s, ' ') != -1 || z_n.equal_b(opt1_s, "")) {
                      sw = ABORT_TABLE_SPACE;
                      continue;
                    }
                    z_mt_n.sql_n.define_table_b(opt1_s, usr_s);
                    rc = z_mt_n.sql_n.grant_permission(cmd2_s, opt1_s, opt2_s, opt3_s, opt4_s, usr_s);
                    sw = SQL_CHECK_RC;
                    continue;

                  // INSERT_FILE loads rows from the temp file named by operand 3 into the table in
                  // operand 1. Operand 2 lists the target columns by position, an empty entry
                  // skips that field, and operand 4 is the open mode.
                  case "INSERT_FILE":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.index(opt1_s, ' ') != -1 || z_n.equal_b(opt1_s, "")) {
                      sw = ABORT_TABLE_SPACE;
                      continue;
                    }
                    if (z_n.equal_b(opt2_s, "")) {
                      sw = ERROR_OPT2_NULL;
                      continue;
                    }
                    if (z_n.equal_b(opt3_s, "")) {
                      sw = ERROR_OPT3_NULL;
                      continue;
                    }
                    // data_name_sx keeps operand 2's entries in order, so entry i of type_a and
                    // field i of each CSV row refer to the same position.
                    data_name_sx = z_n.split_sx(opt2_s, ',');
                    columns_s = "";
                    add_values_s = "";
                    z_n.clear_v(type_a);
                    // The lookup fills sql_n.table_a as name and type pairs, which is why the
                    // searches below step by 2 and read the type at i + 1.
                    rc = z_mt_n.sql_n.get_table(opt1_s, 0, usr_s);
                    if (rc != 0) {
                      sw = SQL_CHECK_RC;
                      continue;
                    }
                    found_i = 0;
                    // Each non-empty name must be a column of the table; its type code is added to
                    // type_a and its name to columns_s. An empty name puts a blank code into
                    // type_a to keep positions aligned with the CSV fields.
                    for (int name_i = 0; name_i < z_n.count(data_name_sx); name_i++) {
                      string name_s = z_n.dot_string_s(data_name_sx[name_i]);
                      if (z_n.equal_b(name_s, "")) {
                        z_n.add_v(type_a, " ");
                      } else {
                        i = 0;
                        while (true) {
                          if (z_n.count(z_mt_n.sql_n.table_a) <= i) {
                            z_n.err_s = "not found (Table data name (" + name_s + ")) ";
                            rc = z_n.SW_ERROR;
                            sw = CHECK_RC;
                            sw_b = true;
                            break;
                          }
                          if (z_n.equal_b(name_s, (string)z_n.get_n(z_mt_n.sql_n.table_a, i))) {
                            z_n.add_v(type_a, z_n.type_s((string)z_n.get_n(z_mt_n.sql_n.table_a, i + 1)));
                            columns_s = columns_s + (!z_n.equal_b(columns_s, "") ? "," : "") + name_s;
                            found_i = 1;
                            break;
                          }
                          i += 2;
                        }
                      }
                      if (sw_b) {
                        break;
                      }
                    }
                    if (sw_b) {
                      continue;
                    }
                    // At least one real column is required.
                    if (found_i == 0) {
                      z_n.err_s = cmd_s_n.s + "{.}{} data name is null";
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    // Audit columns present in the table are always filled: Z_ADD with the current
                    // time, and Z_ADD_PERSON, Z_LAST_COMPUTER and Z_LAST_JOB with the person,
                    // computer and job, or a blank when the value is empty.
                    for (i = 0; z_n.count(z_mt_n.sql_n.table_a) > i; i += 2) {
                      string table_name_s = (string)z_n.get_n(z_mt_n.sql_n.table_a, i);
                      if (z_n.equal_b(table_name_s, "Z_ADD")) {
                        columns_s = columns_s + (!z_n.equal_b(columns_s, "") ? "," : "") + table_name_s;
                        add_values_s = add_values_s + "," + z_mt_n.db_n.now17_s;
                      } else if (z_n.equal_b(table_name_s, "Z_ADD_PERSON")) {
                        columns_s = columns_s + (!z_n.equal_b(columns_s, "") ? "," : "") + table_name_s;
                        add_values_s = add_values_s + ",'" + (!z_n.equal_b(z_n.person_s, "") ? z_n.person_s : " ") + "'";
                      } else if (z_n.equal_b(table_name_s, "Z_LAST_COMPUTER")) {
                        columns_s = columns_s + (!z_n.equal_b(columns_s, "") ? "," : "") + table_name_s;
                        add_values_s = add_values_s + ",'" + (!z_n.equal_b(z_n.computer_s, "") ? z_n.computer_s : " ") + "'";
                      } else if (z_n.equal_b(table_name_s, "Z_LAST_JOB")) {
                        columns_s = columns_s + (!z_n.equal_b(columns_s, "") ? "," : "") + table_name_s;
                        add_values_s = add_values_s + ",'" + (!z_n.equal_b(z_n.job_s, "") ? z_n.job_s : " ") + "'";
                      }
                    }
                    // The column list is no longer needed once the types and audit values are
                    // built.
                    z_n.clear_v(z_mt_n.sql_n.table_a);
                    if (!read_n.open_b(z_mt_n.get_tmp_file_s(opt3_s), opt4_s)) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    // separator_s starts each batch with SELECT. After the first row it becomes a
                    // line break plus UNION ALL SELECT, and inside a row it is ','.
                    insert_s = "";
                    separator_s = "SELECT ";
                    int read_rc_i = 0;
                    j = 0;
                    while (true) {
                      // Rows are batched and sent as one INSERT every 63 rows, after every row
                      // when db_c is 'F', and at the end of the file. The read that triggers a
                      // flush is not lost: after the flush the loop goes on to parse that same
                      // line.
                      if ((read_rc_i = read_n.read()) != 0 || j == 63 || z_n.db_c == 'F' && j == 1) {
                        if (!z_n.equal_b(insert_s, "")) {
                          // The column list in parentheses, then a line break, then the batched
                          // SELECTs.
                          rc = z_mt_n.sql_n.sql_usr("INSERT INTO " + opt1_s + "(" + columns_s + ")" + z_n.new_line_s() + insert_s, usr_s);
                          // A failed batch closes the file and stops with SW_ERROR through the
                          // result check.
                          if (rc != 0) {
                            read_n.close_v();
                            rc = z_n.SW_ERROR;
                            sw = CHECK_RC;
                            break;
                          }
                        }
                        if (read_rc_i != 0) {
                          break;
                        }
                        separator_s = "SELECT ";
                        insert_s = "";
                        j = 0;
                      }
                      // csv_in_v splits the line into csv_a, with operand 3 passed along; fields
                      // missing at the end of a line become empty values.
                      z_n.csv_in_v(csv_a, read_n.data_s, opt3_s);
                      for (i = 0; z_n.count(type_a) > i; i++) {
                        if (z_n.equal_b(z_n.dot_string_s(data_name_sx[i]), "")) continue;
                        string value_s = z_n.count(csv_a) > i ? (string)z_n.get_n(csv_a, i) : "";
                        string value_type_s = (string)z_n.get_n(type_a, i);
                        // Values are formatted by type code: blank gives a char literal, '/' an
                        // nchar literal, and 'E' an edited date-time in a char literal. Any other
                        // type is used as written, with an empty value becoming 0.
                        if (value_type_s == " ") {
                          value_s = z_mt_n.sql_char_s(value_s);
                        } else if (value_type_s == "/") {
                          value_s = z_mt_n.sql_nchar_s(value_s);
                        } else if (value_type_s == "E") {
                          value_s = z_mt_n.sql_char_s(z_n.date_time_edit_s(value_s, 2));
                        } else if (z_n.equal_b(value_s, "")) {
                          value_s = "0";
                        }
                        insert_s = insert_s + separator_s + value_s;
                        separator_s = ",";
                      }
                      // Each row ends with the audit values and the one-row FROM clause from
                      // from_dual_s, where '*' is replaced by the system name plus the first
                      // letter of real_test_s.
                      insert_s = insert_s + add_values_s + " "
                        + z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1));
                      separator_s = z_n.new_line_s() + "UNION ALL SELECT ";
                      j++;
                    }
                    if (ERROR == sw) {
                      continue;
                    }
                    // On success the type list and sql_a are cleared and the file is closed; the
                    // failure path has already closed it.
                    z_n.clear_v(type_a);
                    z_n.clear_v(z_mt_n.sql_n.sql_a);
                    read_n.close_v();
                    sw = CHECK_RC;
                    continue;

                  // SQL_CURSOR wraps its operands in a database procedure: operand 1 holds
                  // ';'-separated declarations, operand 2 the cursor query, operand 3 the fetch
                  // targets and operand 4 the loop body. The db_n fragments supply the dialect.
                  case "SQL_CURSOR": {
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    // For db_c 'H', any procedure left from an earlier run is dropped first; a
                    // missing one is fine.
                    if (z_n.db_c == 'H') {
                      cmd3_s_n.s = "DROP PROCEDURE " + z_mt_n.program_n._pmx_wp_s() + "__";
                      rc = z_mt_n.sql_n.sql_usr(cmd3_s_n.s, usr_s);
                      if (rc != 0) {
                        if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST")) {
                          z_n.db_error_s = "";
                          z_n.db_i_error_s = "";
                          rc = 0;
                        } else {
                          sw = SQL_CHECK_RC;
                          continue;
                        }
                      }
                    }
                    // Procedure header: the begin fragments, with the work-program prefix in front
                    // of each non-empty begin2 and begin3 fragment, then the object and cursor
                    // begin fragments.
                    cmd3_s_n.s = z_mt_n.db_n.cursor_begin1_s
                      + (!z_n.equal_b(z_mt_n.db_n.cursor_begin2_s, "") ? z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_begin2_s : "")
                      + (!z_n.equal_b(z_mt_n.db_n.cursor_begin3_s, "") ? z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_begin3_s : "")
                      + z_mt_n.db_n.object_begin_s + z_mt_n.db_n.cursor_begin9_s;
                    // Each declaration after the first is preceded by o_declare_s.
                    string[] declare_sx = z_n.split_sx(opt1_s, ';');
                    for (i = 0; i < z_n.count(declare_sx); i++) {
                      cmd3_s_n.s = cmd3_s_n.s + (i != 0 ? z_mt_n.db_n.o_declare_s : "") + z_n.new_line_s() + declare_sx[i];
                    }
                    cmd3_s_n.s = cmd3_s_n.s + z_mt_n.db_n.cursor_cursor_s + z_n.new_line_s() + opt2_s
                      + z_mt_n.db_n.cursor_start_s + z_mt_n.db_n.object_main_s + z_mt_n.db_n.cursor_fetch_s
                      + z_n.new_line_s() + opt3_s + z_mt_n.db_n.cursor_loop_s + z_n.new_line_s() + opt4_s
                      + z_mt_n.db_n.cursor_stop_s + z_mt_n.db_n.cursor_end0_s + z_mt_n.db_n.object_end_s
                      + z_mt_n.db_n.cursor_end1_s
                      + (!z_n.equal_b(z_mt_n.db_n.cursor_end2_s, "") ? z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_end2_s : "")
                      + (!z_n.equal_b(z_mt_n.db_n.cursor_end3_s, "") ? z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_end3_s : "");
                    rc = z_mt_n.sql_n.sql_usr(cmd3_s_n.s, usr_s);
                    // For db_c 'H', the new procedure is called and then dropped. The error text
                    // of the first failure is kept over any drop error, and on success the drop's
                    // result becomes rc.
                    if (z_n.db_c == 'H') {
                      if (rc == 0) {
                        cmd3_s_n.s = "CALL " + z_mt_n.program_n._pmx_wp_s() + "__()";
                        rc = z_mt_n.sql_n.sql_usr(cmd3_s_n.s, usr_s);
                      }
                      string db_error_save_s = "";
                      string db_i_error_save_s = "";
                      int drop_rc_i = 0;
                      if (rc != 0) {
                        db_error_save_s = z_n.db_error_s;
                        db_i_error_save_s = z_n.db_i_error_s;
                      }
                      cmd3_s_n.s = "DROP PROCEDURE " + z_mt_n.program_n._pmx_wp_s() + "__";
                      drop_rc_i = z_mt_n.sql_n.sql_usr(cmd3_s_n.s, usr_s);
                      if (rc != 0) {
                        z_n.db_error_s = db_error_save_s;
                        z_n.db_i_error_s = db_i_error_save_s;
                      } else {
                        rc = drop_rc_i;
                      }
                    }
                    sw = SQL_CHECK_RC;
                    continue;
                  }

                  // UPDATE sets the columns in operand 2 from the values in operand 3, using rows
                  // from operand 4. Names and values must be equal in number, and the statement's
                  // form depends on db_c.
                  case "UPDATE": {
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    opt1_s = z_n.trim_s(opt1_s);
                    if (z_n.index(opt1_s, ' ') != -1 || z_n.equal_b(opt1_s, "")) {
                      sw = ABORT_TABLE_SPACE;
                      continue;
                    }
                    if (z_n.equal_b(opt2_s, "")) {
                      sw = ERROR_OPT2_NULL;
                      continue;
                    }
                    if (z_n.equal_b(opt3_s, "")) {
                      sw = ERROR_OPT3_NULL;
                      continue;
                    }
                    if (z_n.equal_b(opt4_s, "")) {
                      sw = ERROR_OPT4_NULL;
                      continue;
                    }
                    string[] update_names_sx = z_n.split_sx(opt2_s, ',');
                    ArrayList update_values_a = z_n.split_comma_a(opt3_s);
                    string comma_s = " ";
                    if (z_n.count(update_names_sx) != z_n.count(update_values_a)) {
                      z_n.err_s = "name_count=" + z_n.count(update_names_sx) + ",values_count=" + z_n.count(update_values_a);
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    // For db_c 'O', 'I' and 'H' the form is "SET (names)=(SELECT values FROM
                    // source)", with parentheses only when there is more than one name. 'M' omits
                    // the table after UPDATE, and 'F' omits the alias O.
                    cmd3_s_n.s = "UPDATE" + (z_n.db_c != 'M' ? " " + opt1_s : "") + (z_n.db_c != 'F' ? " O" : "") + " SET "
                      + (!z_n.equal_b(z_n.db_c, 'O', 'I', 'H')
                        ? ""
                        : (z_n.count(update_names_sx) != 1 ? "(" : "") + opt2_s + (z_n.count(update_names_sx) != 1 ? ")" : "")
                          + "=(SELECT " + opt3_s + " FROM " + opt4_s + ")");
                    // 'P' and 'M' use name=value pairs followed by FROM, and 'M' lists the target
                    // table aliased O first. 'L' and 'D' give each column its own subquery.
                    if (z_n.equal_b(z_n.db_c, 'P', 'M')) {
                      for (i = 0; i < z_n.count(update_names_sx); i++) {
                        cmd3_s_n.s = cmd3_s_n.s + comma_s + z_n.dot_string_s(update_names_sx[i]) + "=" + z_n.get_n(update_values_a, i);
                        comma_s = ",";
                      }
                      cmd3_s_n.s += " FROM ";
                      if (z_n.db_c == 'M') {
                        cmd3_s_n.s = cmd3_s_n.s + opt1_s + " O,";
                      }
                      cmd3_s_n.s += opt4_s;
                    } else if (z_n.equal_b(z_n.db_c, 'L', 'D')) {
                      for (i = 0; i < z_n.count(update_names_sx); i++) {
                        cmd3_s_n.s = cmd3_s_n.s + comma_s + z_n.dot_string_s(update_names_sx[i]) + "=(SELECT "
                          + z_n.get_n(update_values_a, i) + " FROM " + opt4_s + ")";
                        comma_s = ",";
                      }
                    }
                    // 'O', 'I', 'L', 'D' and 'H' add WHERE EXISTS on the source, so only rows with
                    // a match are updated.
                    cmd3_s_n.s += !z_n.equal_b(z_n.db_c, 'O', 'I', 'L', 'D', 'H') ? "" : " WHERE EXISTS(SELECT " + opt3_s + " FROM " + opt4_s + ")";
                    rc = z_mt_n.sql_n.sql_usr(cmd3_s_n.s, usr_s);
                    z_n.sql_count_123 = z_n.db_affected_cnt;
                    sw = SQL_CHECK_RC;
                    continue;
                  }
                }

                if (sw_b) {
                  continue;
                }

                // Fifth operand stage.
                ok_b = prog_edit2_b();
                opt5_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[5] = prog_edit_org_s_n.s;
                z_n.err21_s += "{" + (!z_n.equal_b(prog_edit_s_n.s, "") ? prog_edit_s_n.s : prog_edit_org_s_n.s) + "}";

                if (CONTINUE_NORMAL == if_cnt_c) {
                  z_mt_n.trace_v(0, "{" + z_n.replace_rn_s(opt5_s, ' ') + "}");
                }

                if (!ok_b && CONTINUE_NORMAL == if_cnt_c) {
                  sw = ABORT;
                  continue;
                }

                switch (cmd2_s) {

                  // PROGRAM and PROGRAM2: operand 1 is a mode digit 0-3 plus up to two flag
                  // letters, operand 2 the data names, and operand 3 the table. Operand 4 holds
                  // the key names and is required unless the mode is 0; operand 5 must be empty
                  // for mode 2, and mode 3 also needs operand 2.
                  case "PROGRAM":
                  case "PROGRAM2":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    // The E, P and N flags are reset for each run and set from operand 1's
                    // letters.
                    sw_e_program_b = sw_p_program_b = sw_n_program_b = false;
                    opt3_s = z_n.trim_s(opt3_s);
                    if (z_n.index(opt3_s, ' ') != -1 || z_n.equal_b(opt3_s, "")) {
                      sw = ABORT_TABLE_SPACE;
                      continue;
                    }
                    // Operand 4 may be empty only in mode 0.
                    if (z_n.equal_b(opt4_s, "") && z_n.get_c(opt1_s, 0) != '0') {
                      sw = ERROR_OPT4_NULL;
                      continue;
                    }
                    // key_sx and data_sx start with one empty entry each and are replaced only
                    // when their operands are given.
                    key_sx = new string[1];
                    data_sx = new string[1];
                    key_sx[0] = "";
                    data_sx[0] = "";
                    if (z_n.equal_b(opt1_s, "")) {
                      sw = ERROR_OPT1_NULL;
                      continue;
                    }
                    // sw_data_b records whether data names were given; mode 3 without them is an
                    // error.
                    if (z_n.equal_b(opt2_s, "")) {
                      sw_data_b = false;
                      if (z_n.get_c(opt1_s, 0) == '3') {
                        z_n.err_s = "operand2 is null [CHANGE]";
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        continue;
                      }
                    } else {
                      sw_data_b = true;
                    }
                    // For example, "1EP" and "3N" pass. "0E" fails because E needs a nonzero mode,
                    // "2P" fails because P needs mode 1 or 3, and "1EPN" fails on length.
                    if ((z_n.get_c(opt1_s, 0) != '0' && z_n.get_c(opt1_s, 0) != '1'
                      && z_n.get_c(opt1_s, 0) != '2' && z_n.get_c(opt1_s, 0) != '3')
                      || 3 < z_n.length(opt1_s)) {
                      z_n.err_s = "operand1 {" + opt1_s + "} error";
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    if (z_n.get_c(opt1_s, 0) == '2' && !z_n.equal_b(opt5_s, "")) {
                      z_n.err_s = "operand5 {" + opt5_s + "}{2 not space";
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    for (i = 1; i < z_n.length(opt1_s); i++) {
                      if (z_n.get_c(opt1_s, i) == 'E' && z_n.get_c(opt1_s, 0) != '0') {
                        sw_e_program_b = true;
                      } else if (z_n.get_c(opt1_s, i) == 'P' && z_n.equal_b(z_n.get_c(opt1_s, 0), '1', '3')) {
                        sw_p_program_b = true;
                      } else if (z_n.get_c(opt1_s, i) == 'N') {
                        sw_n_program_b = true;
                      } else {
                        z_n.err_s = "operand1 {" + z_n.get_c(opt1_s, i) + "} error";
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        sw_b = true;
                        break;
                      }
                    }
                    if (sw_b) {
                      continue;
                    }
                    // The key and data operands are each prepared by set_set_b(false) and then
                    // split into key_sx and data_sx by split_data_sx against key_a and data_a.
                    if (!z_n.equal_b(opt4_s, "")) {
                      edit_s = opt4_s;
                      edit = 0;
                      set_set_b(false);
                      if (CHECK_RC != sw) {
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        sw_b = true;
                        continue;
                      }
                      key_sx = split_data_sx(key_a, z_n.name_only_s(opt4_s));
                      if (!split_data_b) {
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        continue;
                      }
                    }
                    edit_s = opt2_s;
                    edit = 0;
                    set_set_b(false);
                    if (CHECK_RC != sw) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      sw_b = true;
                      continue;
                    }
                    if (sw_data_b) {
                      data_sx = split_data_sx(data_a, z_n.name_only_s(opt2_s));
                      if (!split_data_b) {
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        continue;
                      }
                    }
                    // program() does the work using the key, data and flag state set above.
                    if (program() != 0) {
                      rc = z_n.SW_ERROR;
                    }
                    sw = SQL_CHECK_RC;
                    continue;

                  // LINK_SET stores link_set_b's result for operands 2 to 5 in the target named by
                  // operand 1. A bad target name ends the section with rc 9.
                  case "LINK_SET":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (!w_set_name_b(opt1_s)) {
                      rc = 9;
                      sw = RETURN_RETURN;
                      continue;
                    }
                    w_data_n.data_s = z_mt_n.sql_n.link_set_b(opt2_s, opt3_s, opt4_s, opt5_s);
                    sw = CHECK_RC;
                    continue;
                }

                // Before operand 6 is read, REPLACE commands have "*O*." in operand 5 replaced by
                // the prefix chosen at the start.
                if (z_n.starts_with_b(cmd2_s, "REPLACE")) {
                  opt5_s = z_n.replace_s(opt5_s, "*O*.", z_mt_n.program_n.o_o_s);
                }

                ok_b = prog_edit2_b();
                opt6_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[6] = prog_edit_org_s_n.s;
                z_n.err21_s += "{" + (!z_n.equal_b(prog_edit_s_n.s, "") ? prog_edit_s_n.s : prog_edit_org_s_n.s) + "}";

                if (CONTINUE_NORMAL == if_cnt_c) {
                  z_mt_n.trace_v(0, "{" + z_n.replace_rn_s(opt6_s, ' ') + "}");
                }

                if (!ok_b && CONTINUE_NORMAL == if_cnt_c) {
                  sw = ABORT;
                  continue;
                }

                switch (cmd2_s) {

                  // REPLACE commands do their work in replace_s using the operands read so far.
                  case "REPLACE_ALL2":
                  case "REPLACE_PART":
                  case "REPLACE_PART2":
                  case "REPLACE_PART_ADD":
                  case "REPLACE_PART_ADD2":
                  case "REPLACE_PART_CHANGE":
                  case "REPLACE_PART_CHANGE2":
                  case "REPLACE_PART_CANCEL":
                  case "REPLACE_ALL":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    rc = replace_s();
                    sw = SQL_CHECK_RC;
                    continue;

                  // SMTP sends operand 6 with subject operand 5 from sender operand 4 to each
                  // ';'-separated address in operand 3, through the server in operand 1 and the
                  // port in operand 2. An empty server or port is looked up under its fixed name
                  // in fix_a.
                  case "SMTP":
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (z_n.equal_b(opt3_s, "")) {
                      sw = ERROR_OPT3_NULL;
                      continue;
                    }
                    if (z_n.equal_b(opt4_s, "")) {
                      sw = ERROR_OPT4_NULL;
                      continue;
                    }
                    if (z_n.equal_b(opt1_s, "")) {
                      z_mt_n.program_n.find_name_i = 0;
                      if (!z_mt_n.program_n.find_name_b("ZZZZZZ_SMTP_SERVER", z_n.fix_a)) {
                        z_n.err_s = "(@ZZZZZZ_SMTP_SERVER) not found";
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        continue;
                      }
                      opt1_s = z_n.lower_s(z_mt_n.program_n.find_name_data_n.data_s);
                    }
                    opt1_s = z_n.lower_s(opt1_s);
                    int port_i = 0;
                    if (z_n.equal_b(opt2_s, "")) {
                      z_mt_n.program_n.find_name_i = 0;
                      if (!z_mt_n.program_n.find_name_b("ZZZZZZ_SMTP_PORT", z_n.fix_a)) {
                        z_n.err_s = "(@ZZZZZZ_SMTP_PORT) not found";
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        continue;
                      }
                      opt2_s = z_n.lower_s(z_mt_n.program_n.find_name_data_n.data_s);
                    }
                    // The port must be numeric, whether it was given or looked up.
                    port_i = z_n.to_int(opt2_s, '-', 0, 0);
                    if (!z_n.return_b) {
                      z_n.err_s = "port not numeric";
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    // Addresses are lower-cased, and outside REAL mode the subject and body are
                    // marked "*(TEST)*".
                    opt3_s = z_n.lower_s(opt3_s);
                    opt4_s = z_n.lower_s(opt4_s);
                    if (!z_n.equal_b(z_n.real_test_s, "REAL")) {
                      opt5_s = "*(TEST)*" + opt5_s;
                      opt6_s = "*(TEST)*" + opt6_s;
                    }
                    // One message is sent per address, and empty entries are skipped. The first
                    // failure stops sending and keeps the exception text. For "x;y" the loop sends
                    // to x, then to y, then stops because no ';' follows.
                    i = 0;
                    while (true) {
                      count = z_n.index(opt3_s, ';', i);
                      cmd3_s_n.s = count != -1 ? z_n.trim_s(z_n.substring_s(opt3_s, i, count - i)) : z_n.substring_s(opt3_s, i);
                      try {
                        if (!z_n.equal_b(cmd3_s_n.s, "")) {
                          MailMessage mail_n = new MailMessage(opt4_s, cmd3_s_n.s, opt5_s, opt6_s);
                          SmtpClient smtp_n = new SmtpClient(opt1_s, port_i);
                          smtp_n.Send(mail_n);
                        }
                      } catch (Exception ex) {
                        z_n.err_s = ex.Message;
                        rc = z_n.SW_ERROR;
                        break;
                      }
                      i = count + 1;
                      if (count == -1 || z_n.length(opt3_s) <= i) {
                        break;
                      }
                    }
                    sw = CHECK_RC;
                    continue;
                }

                if (sw_b) {
                  continue;
                }

                // Sixth and last operand stage: CURSOR and CURSOR2 finish here, and any other name
                // that reaches it is unknown.
                ok_b = prog_edit2_b();
                opt7_s = prog_edit_s_n.s;
                z_mt_n.program_n.opt_org_sx[7] = prog_edit_org_s_n.s;
                z_n.err21_s += "{" + (!z_n.equal_b(prog_edit_s_n.s, "") ? prog_edit_s_n.s : prog_edit_org_s_n.s) + "}";

                if (CONTINUE_NORMAL == if_cnt_c) {
                  z_mt_n.trace_v(0, "{" + z_n.replace_rn_s(opt7_s, ' ') + "}");
                }

                if (!ok_b && CONTINUE_NORMAL == if_cnt_c) {
                  sw = ABORT;
                  continue;
                }

                switch (cmd2_s) {

                  // Last stage of CURSOR: operand 3 adds a WHERE condition and operand 4 extra
                  // declarations. With key columns, the generated loop runs operand 7, then the
                  // key copies and operand 5, whenever a key differs from its copy or the end
                  // switch is set, and runs operand 6 for every fetched row. Without key columns,
                  // operands 5, 6 and 7 all run for every row.
                  case "CURSOR":
                  case "CURSOR2":
                    if (z_mt_n.program_c == 'M') {
                      sw = ABORT_MENU;
                      continue;
                    }
                    if (CONTINUE_NORMAL != if_cnt_c) {
                      sw = LOOP;
                      continue;
                    }
                    if (z_n.equal_b(opt1_s, "")) {
                      sw = ERROR_OPT1_NULL;
                      continue;
                    }
                    if (z_n.equal_b(opt2_s, "")) {
                      sw = ERROR_OPT2_NULL;
                      continue;
                    }
                    // CURSOR reads only rows whose Z_CANCEL is blank; CURSOR2 reads all rows.
                    string where_s = !z_n.equal_b(cmd2_s, "CURSOR") ? "" : " WHERE Z_CANCEL=' '";
                    if (z_n.db_c == 'H') {
                      cmd3_s_n.s = "DROP PROCEDURE " + z_mt_n.program_n._pmx_wp_s() + "__";
                      rc = z_mt_n.sql_n.sql_usr(cmd3_s_n.s, usr_s);
                      if (rc != 0) {
                        if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST")) {
                          z_n.db_error_s = "";
                          z_n.db_i_error_s = "";
                          rc = 0;
                        } else {
                          sw = SQL_CHECK_RC;
                          continue;
                        }
                      }
                    }
                    ii_zz_l declare_s_n = new ii_zz_l();
                    ii_zz_l fd_s_n = new ii_zz_l();
                    ii_zz_l create_s_n = new ii_zz_l();
                    fd_s_n.s = z_mt_n.db_n.o_fd_s;
                    // The cursor declarations are created with the o_fd_s prefix unless db_c is
                    // 'O'.
                    if (z_n.db_c != 'O' && z_mt_n.sql_n.create_table(declare_s_n, fd_s_n, z_n.split_sx(o_declare_s, ','), "", usr_s, create_s_n, 1, "") != 0) {
                      rc = z_n.SW_ERROR;
                      sw = CHECK_RC;
                      continue;
                    }
                    if (!z_n.equal_b(opt3_s, "")) {
                      // Operand 3 is added in parentheses, joined with AND to the Z_CANCEL filter
                      // for CURSOR.
                      where_s += (!z_n.equal_b(where_s, "") ? " AND (" : " WHERE (") + z_n.new_line_s() + opt3_s + ")";
                    }
                    // Operand 4 adds declarations, which are created together with the cursor
                    // columns using the o_wd_s prefix.
                    if (!z_n.equal_b(opt4_s, "")) {
                      fd_s_n.s = z_mt_n.db_n.o_wd_s;
                      if (z_mt_n.sql_n.create_table(declare_s_n, fd_s_n,
                        z_n.split_sx(o_declare_s + (!z_n.equal_b(opt4_s, "") ? "," + opt4_s : ""), ','),
                        "", usr_s, create_s_n, 1, "") != 0) {
                        rc = z_n.SW_ERROR;
                        sw = CHECK_RC;
                        continue;
                      }
                    }
                    // Procedure text: the dialect fragments around a DECLARE of the end switch set
                    // to 0, the declarations, and the cursor SELECT over the first table aliased
                    // X1. It includes the WHERE clause and an ORDER BY with keys first and sort
                    // columns after, then the fetch into o_into_s and the loop body.
                    cmd3_s_n.s = z_mt_n.db_n.c_begin1_s
                      + (!z_n.equal_b(z_mt_n.db_n.c_begin2_s, "") ? z_mt_n.work_table_s() + z_mt_n.db_n.c_begin2_s : "")
                      + (!z_n.equal_b(z_mt_n.db_n.c_begin3_s, "") ? z_mt_n.work_table_s() + z_mt_n.db_n.c_begin3_s : "")
                      + z_mt_n.db_n.object_begin_s + z_mt_n.db_n.c_begin9_s
                      + " DECLARE " + z_mt_n.db_n.o_end_sw_s + " INT" + z_mt_n.db_n.o_default_s + "0;"
                      + declare_s_n.s + z_mt_n.db_n.c_cursor_s + o_select_s
                      + " FROM " + z_mt_n.program_n.o_table_sx[0] + " X1 " + where_s
                      + (!z_n.equal_b(o_order1_s, "")
                        ? " ORDER BY " + o_order1_s + (!z_n.equal_b(o_order2_s, "") ? "," + o_order2_s : "")
                        : (!z_n.equal_b(o_order2_s, "") ? " ORDER BY " + o_order2_s : ""))
                      + (z_n.db_c == 'O' ? ";F O_CURSOR%ROWTYPE" : "")
                      + z_mt_n.db_n.c_start_s + z_mt_n.db_n.object_main_s + z_mt_n.db_n.c_fetch_s + o_into_s + ";"
                      + z_mt_n.db_n.c_loop_s
                      + (!z_n.equal_b(o_sql_key1_s, "")
                        ? z_n.new_line_s() + z_mt_n.db_n.o_if_s + " " + o_sql_key1_s + z_mt_n.db_n.o_end_sw_s + "<>0 "
                          + z_mt_n.db_n.o_then_s + " BEGIN" + z_n.new_line_s() + opt7_s + z_n.new_line_s()
                          + z_mt_n.db_n.o_if_s + " " + z_mt_n.db_n.o_end_sw_s + "=0 " + z_mt_n.db_n.o_then_s + " BEGIN "
                          + o_sql_key2_s + z_n.new_line_s() + opt5_s + z_n.new_line_s()
                          + z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s + z_n.new_line_s()
                          + z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s
                        : "")
                      + z_n.new_line_s() + z_mt_n.db_n.o_if_s + " " + z_mt_n.db_n.o_end_sw_s + "=0 " + z_mt_n.db_n.o_then_s + " BEGIN"
                      + (!z_n.equal_b(o_sql_key1_s, "") ? "" : z_n.new_line_s() + opt5_s)
                      + z_n.new_line_s() + opt6_s
                      + (!z_n.equal_b(o_sql_key1_s, "") ? "" : z_n.new_line_s() + opt7_s)
                      + z_n.new_line_s() + z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s
                      + z_mt_n.db_n.c_stop_s + z_mt_n.db_n.c_end0_s + z_mt_n.db_n.object_end_s + z_mt_n.db_n.c_end1_s
                      + (!z_n.equal_b(z_mt_n.db_n.c_end2_s, "") ? z_mt_n.work_table_s() + z_mt_n.db_n.c_end2_s : "")
                      + (!z_n.equal_b(z_mt_n.db_n.c_end3_s, "") ? z_mt_n.work_table_s() + z_mt_n.db_n.c_end3_s : "");
                    rc = z_mt_n.sql_n.sql_usr(cmd3_s_n.s, usr_s);
                    // For db_c 'H' the procedure is called and dropped, keeping the first error as
                    // SQL_CURSOR does.
                    if (z_n.db_c == 'H') {
                      if (rc == 0) {
                        cmd3_s_n.s = "CALL " + z_mt_n.work_table_s() + "__()";
                        rc = z_mt_n.sql_n.sql_usr(cmd3_s_n.s, usr_s);
                      }
                      string db_error_save_s = "";
                      string db_i_error_save_s = "";
                      int drop_rc_i = 0;
                      if (rc != 0) {
                        db_error_save_s = z_n.db_error_s;
                        db_i_error_save_s = z_n.db_i_error_s;
                      }
                      cmd3_s_n.s = "DROP PROCEDURE " + z_mt_n.work_table_s() + "__";
                      drop_rc_i = z_mt_n.sql_n.sql_usr(cmd3_s_n.s, usr_s);
                      if (rc != 0) {
                        z_n.db_error_s = db_error_save_s;
                        z_n.db_i_error_s = db_i_error_save_s;
                      } else {
                        rc = drop_rc_i;
                      }
                    }
                    sw = CHECK_RC;
                    continue;
                }

                // No stage matched the name, so it is an unknown command.
                z_n.err_s = "commnd (" + cmd_s_n.s + ") error";
                sw = ABORT;
              }
            }
          }
        }
      }

    } else if (IF_NOT_CHECK >= sw) {
      // IF_NOT_CHECK finishes IF-type commands: names ending in _NOT swap SKIP_IF and CONTINUE_IF,
      // so IF_NOT{A=1} is true when A is not 1.
      if (z_n.ends_with_b(cmd2_s, "_NOT")) {
        if_cnt_c = (SKIP_IF == if_cnt_c ? CONTINUE_IF : SKIP_IF);
      }

      if (if_cnt_c == SKIP_IF) {
        z_mt_n.trace_v(0, ":(skip)");
      }

      sw = LOOP;
    } else if (SERVER_PROG >= sw) {
      // SERVER_PROG: the path must contain no spaces, and both path and file must pass
      // dot_dot_check_b. An empty path means TMP, and the command name is passed to the socket
      // client.
      if (z_n.index(path_s, ' ') != -1) {
        z_n.err_s = "find ' ' (path name) " + cmd2_s + "{" + path_s + "}";
        rc = z_n.SW_ERROR;
        sw = CHECK_RC;
      } else if (!z_n.dot_dot_check_b(path_s)) {
        rc = z_n.SW_ERROR;
        sw = CHECK_RC;
      } else if (!z_n.dot_dot_check_b(file_s)) {
        rc = z_n.SW_ERROR;
        sw = CHECK_RC;
      } else {
        if (z_n.equal_b(path_s, "")) {
          path_s = "TMP";
        }

        rc = z_mt_n.socket_n.client(
          cmd2_s, path_s, file_s,
          z_n, z_mt_n
        );

        sw = CHECK_RC;
      }
    } else if (SQL_NEXT >= sw) {

      // SQL_NEXT gives each target name the next value of data_sa from the slot's read position.
      // Rows are one column count long: with 3 columns and targets "a,b", a and b get the first
      // two values and the position then skips one to reach the next row.
      column_i = 0;
      while (true) {
        // No values left: SQL_REPEAT and SQL_SET with C_IF_ERROR at 0 go to the result check.
        // Otherwise LOOP lets the rest of the statement run, which is how a NEXT loop notices the
        // end.
        if (z_n.count(data_sa) <= z_mt_n.program_n.sql_cnt_ix[sql_j_ix]) {
          if (
            z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR] == 0
            && z_n.equal_b(cmd2_s,
              "SQL_REPEAT",
              "SQL_SET")
          ) {
            sw = CHECK_RC;
          } else {
            sw = LOOP;
          }
          sw_b = true;
          break;
        }

        // Reads one target name up to ',' or '}'; edit_c then tells whether more names follow.
        if (!edit_word_b(cmd3_s_n, ",}")) {
          sw = ABORT;
          sw_b = true;
          break;
        }
        // An empty target name still uses up its value, so "a,,c" skips the middle column.
        if (!z_n.equal_b(cmd3_s_n.s, "")) {

          // SQL_REPEAT appends the row number to each name: row 1 fills a1 and b1, row 2 fills a2
          // and b2.
          if (z_n.equal_b(cmd2_s, "SQL_REPEAT")) {
            cmd3_s_n.s += "" + repeat_i;
          }

          if (!w_set_name_b(cmd3_s_n.s)) {
            sw = ABORT;
            sw_b = true;
            break;
          }
        }

        // A target beyond the column count, such as a fourth name with 3 columns, gets an empty
        // value and does not advance the position.
        column_i++;
        if (z_n.count(data_sa) <= z_mt_n.program_n.sql_cnt_ix[sql_j_ix]
          || column_i > z_mt_n.program_n.sql_column_cnt_ix[sql_j_ix]
        ) {
          w2_s_n.s = "";
        } else {
          // The value is taken only inside the row while data remains, and the read position then
          // advances.
          w2_s_n.s = (string)z_n.get_n(data_sa,
            z_mt_n.program_n.sql_cnt_ix[sql_j_ix]++);
        }

        if (
          !z_n.equal_b(cmd3_s_n.s, "")
          && w_data_set_b(w2_s_n.s) != 0
        ) {
          sw = ABORT;
          sw_b = true;
          break;
        }

        // After '}' the name list is finished.
        if (edit_c != ',') {
          break;
        }
      }

      if (sw_b) {
        continue;
      }

      // When there are fewer targets than columns, the position jumps to the start of the next
      // row.
      if (
        column_i < z_mt_n.program_n.sql_column_cnt_ix[sql_j_ix]
      ) {
        z_mt_n.program_n.sql_cnt_ix[sql_j_ix]
          += z_mt_n.program_n.sql_column_cnt_ix[sql_j_ix] - column_i;
      }

      // SQL_REPEAT rewinds the name list and reads the next row until the data runs out, and
      // SQL_SET reads one row. SQL1_NEXT and SQL2_NEXT skip the rest of the statement after a row.
      if (z_n.equal_b(cmd2_s, "SQL_REPEAT")) {
        edit = 0;
        repeat_i++;
        sw = SQL_NEXT;
      } else if (z_n.equal_b(cmd2_s, "SQL_SET")) {
        sw = CHECK_RC;
      } else {
        sw = SKIP_LOOP;
      }
    } else {

      // For SQL-type results, the database error text is traced when rc is nonzero, before the
      // shared result handling.
      if (SQL_CHECK_RC >= sw && rc != 0) {
        z_mt_n.trace_v(0, "*?(db_error)?*=" + z_n.db_error_s);
      }

      // rc 9 is a hard abort. rc 0 continues, but skips the rest of the statement when IF_ERROR
      // handling is on and no CONTINUE_ prefix was given. A failure under IF_ERROR handling
      // without CONTINUE_ sets IF_ERROR so the next command can handle it. Otherwise C_ERROR 0
      // aborts and any other value takes the ERR route.
      if (CHECK_RC >= sw) {
        if (rc == 9) {
          sw = ABORT2;
        } else if (rc == 0) {
          sw = (sw_continue != 1 && sw_if_error != 0 ? SKIP_LOOP : LOOP);
        } else if (sw_if_error == 1 && sw_continue == 0) {
          sw = LOOP;
          if_cnt_c = IF_ERROR;
        } else if (z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_ERROR] == 0) {
          sw = ABORT2;
        } else {
          sw = ERR;
        }
      } else if (ERROR_OPT1_NULL >= sw) {
        // The missing-operand states set the matching message and take the ERR route.
        z_n.err_s = " operand1 is null";
        sw = ERR;
      } else if (ERROR_OPT2_NULL >= sw) {
        z_n.err_s = " operand2 is null";
        sw = ERR;
      } else if (ERROR_OPT3_NULL >= sw) {
        z_n.err_s = " operand3 is null";
        sw = ERR;
      } else if (ERROR_OPT4_NULL >= sw) {
        z_n.err_s = " operand4 is null";
        sw = ERR;
      } else if (ERROR_OPT5_NULL >= sw) {
        z_n.err_s = " operand5 is null";
        sw = ERR;
      } else {

        // Any other state clears rc and scans the rest of the current statement. If another '{'
        // comes before ';', reading resumes at LOOP; otherwise the section ends as ERR when
        // C_ERROR is 1 and as ABORT otherwise.
        rc = 0;
        i = z_n.prog_n.i;
        for ( ; z_n.length(z_n.prog_s_n.s) > i; i++) {
          if (z_n.get_c(z_n.prog_s_n.s, i) == ';') {
            break;
          }
          if (z_n.get_c(z_n.prog_s_n.s, i) == '{') {
            sw = LOOP;
            sw_b = true;
            break;
          }
        }
        if (sw_b) {
          continue;
        }

        if (z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_ERROR] == 1) {
          sw = ERR;
        } else {
          sw = ABORT;
        }
      }
    }
  }

  // Exit cascade: each block runs when sw is at or below its constant and may rewrite sw. The
  // specific aborts set their message and become ABORT, and later blocks turn that into switches
  // and rc.
  if (ABORT_SET >= sw) {
    z_n.err_s = "(SET{" + w1_s_n.s + "=...})error";
    sw = ABORT;
  }

  // The wording follows the program kind: 'M' is a menu-job, 'T' a time-job, and anything else a
  // file-job.
  if (ABORT_PROGRAM >= sw) {
    if (z_mt_n.program_c == 'M') {
      z_n.err_s = "menu-job command (" + cmd_s_n.s + ") error";
    } else if (z_mt_n.program_c == 'T') {
      z_n.err_s = "time-job command (" + cmd_s_n.s + ") error";
    } else {
      z_n.err_s = "file-job command (" + cmd_s_n.s + ") error";
    }

    sw = ABORT;
  }

  if (ABORT_CMD >= sw) {
    z_n.err_s = "command(" + cmd_s_n.s + ") error";
    sw = ABORT;
  }

  if (ABORT_TABLE_SPACE >= sw) {
    z_n.err_s = "table name space found [" + cmd_s_n.s + "{" + opt1_s + "}]";
    sw = ABORT;
  }

  if (ABORT_OBJECT_SPACE >= sw) {
    z_n.err_s = "object name space found [" + cmd_s_n.s + "{" + opt1_s + "}]";
    sw = ABORT;
  }

  if (ABORT_MENU >= sw) {
    z_n.err_s = "menu not use(" + cmd_s_n.s + "{})";
    sw = ABORT;
  }

  // An abort clears the database error text.
  if (ABORT >= sw) {
    z_n.db_error_s = "";
  }

  // ABORT2 sets sw_err to SW_ABORT and continues as ERR_ERR.
  if (ABORT2 >= sw) {
    z_mt_n.sw_err = z_n.SW_ABORT;
    sw = ERR_ERR;
  }

  if (ERR >= sw) {
    z_mt_n.sw_err = z_n.SW_ERROR;
  }

  // Error context: err2_s gets the program-list count and the section name. err3_s gets the script
  // text from the failing command on, but only when there is no database error and sw_cgi is 0.
  if (ERR_ERR >= sw) {
    z_n.err2_s = "[" + z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a))
      + "," + in_data_n.name_s + "]";

    if (z_n.equal_b(z_n.db_error_s, "") && z_n.sw_cgi == 0) {
      z_n.err3_s = z_n.substring_s(z_n.prog_s_n.s, prog_cmd);
    }
  }

  // RETURN_1, set by ERROR{}, gives rc 1.
  if (RETURN_1 >= sw) {
    rc = 1;
    sw = RETURN_RETURN;
  }

  // A normal end gives rc 0 and clears all error text.
  if (RETURN_0 >= sw) {
    rc = 0;
    z_n.err_s = "";
    z_n.db_error_s = "";
    z_n.db_i_error_s = "";
  }

  // Per-section settings are restored whatever the outcome: the default job permission, and
  // real_test_s back to test_s.
  z_mt_n.program_n.job_permission_s = z_mt_n.program_n.job_permission_default_s;

  z_n.real_test_s = z_n.test_s;

  // Sections run with kind "?" clear receive_sw_s on the way out.
  if (z_n.equal_b(in_kind_s, "?")) {
    z_n.receive_sw_s = "";
  }

  return rc;
}
}
