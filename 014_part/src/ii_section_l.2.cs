public partial class ii_section_l {
    private bool set_set_b(bool set_bi) {
        int w1_i;
        int w2_i;
        int w_i;
        // In strict mode sw_b keeps whatever value the caller left in it.
        if (!set_bi) sw_b = false;
        // The soft error state starts clean on each call, and only the '}' exits copy it out.
        sw_error = z_n.SW_OFF;
        error_s = "";
        // Reads the first target name, with edit_c holding the character that ended the word. In
        // non-strict mode "A,B=1" skips A at the ',' and stops on B with edit_c '='.
        while (true) {
            if (!edit_word_b(w1_s_n, "+=,}")) {
                sw = ABORT;
                return false;
            }
            // A '+' here is the "+=" form, whose '=' is consumed later in the PROPERTY stage.
            if (z_n.equal_b(edit_c, '+', '=')) break;
            if (set_bi) {
                z_n.err_s = "'=' not found";
                sw = ABORT;
                return false;
            }
            // A list with no assignment closes here, and the soft error state is still SW_OFF and
            // empty on this path.
            if (z_n.equal_b(edit_c, '}')) {
                rc = sw_error;
                z_n.err_s = error_s;
                sw = CHECK_RC;
                sw_b = true;
                return false;
            }
        }
        // Stage numbers for the main loop. A stage runs when its number is at least sw_exit_i, so
        // setting sw_exit_i and continuing resumes at that stage. A value of 0 or 1 starts at name
        // resolution and PROPERTY_i skips it. VAR_i re-reads a value after '+', HENSU_UPDATE_i
        // jumps to the trace line, and RET_i goes straight to reading the next name.
        int SET_i = 1;
        int PROPERTY_i = 2;
        int VAR_i = 3;
        const int HENSU_UPDATE_i = 4;
        const int RET_i = 5;
        int sw_exit_i = 0;
        while (true) {
            Microsoft.Win32.RegistryKey registry_key;
            object obj;
            // Name resolution. sw_set gets the name's index in RESERV_SX, or else in RESERV2_SX,
            // and stays -1 only for a name found in neither. The VAR stage later uses -1 to choose
            // the data-item path.
            if (!(SET_i < sw_exit_i)) {
                property_s = "";
                const int SET_FUNCTION_X_i = -1;
                int SET_FUNCTION_Y_i;
                sw_set = SET_FUNCTION_Y_i = z_n.index(RESERV_SX, z_n.upper_s(w1_s_n.s));
                // Names in RESERV_SX need no lookup and go straight to reading the value.
                if (SET_FUNCTION_X_i != SET_FUNCTION_Y_i) {
                    sw_exit_i = PROPERTY_i;
                    continue;
                }
                const int SET2_FUNCTION_X_i = -1;
                int SET2_FUNCTION_Y_i;
                sw_set = SET2_FUNCTION_Y_i = z_n.index(RESERV2_SX, z_n.upper_s(w1_s_n.s));
                if (SET2_FUNCTION_X_i != SET2_FUNCTION_Y_i) {
                    // Names found only in RESERV2_SX are accepted when program_c is 'F'; elsewhere
                    // the list ends with ABORT_SET.
                    if ('F' == z_mt_n.program_c) {
                        sw_exit_i = PROPERTY_i;
                        continue;
                    }
                    sw = ABORT_SET;
                    sw_b = true;
                    break;
                }
                // The search for '@' starts at index 1, so a leading '@' never splits the name.
                // For "W1@MARK2", set_s becomes "W1" and property_s "@MARK2", keeping the '@' that
                // the property cases match on.
                if (!z_n.equal_b(w1_s_n.s, "") && -1 != (w1_i = z_n.index(w1_s_n.s, '@', 1))) {
                    property_s = z_n.substring_s(w1_s_n.s, w1_i);
                    set_s = z_n.substring_s(w1_s_n.s, 0, w1_i);
                } else set_s = w1_s_n.s;
                // "_DATA" targets in_data_n only when the current kind is DATA or SET, or is START
                // with a property given. Any other name goes to w_set_name_b, and the lines after
                // this read w_data_n and w_kind_s as the chosen target.
                if (z_n.equal_b(set_s, "_DATA")) if (z_n.equal_b(z_mt_n.program_n.now_kind_s, "DATA", "SET") || z_n.equal_b(z_mt_n.program_n.now_kind_s, "START") && !z_n.equal_b(property_s, "")) {
                    w_data_n = in_data_n;
                    w_kind_s = z_mt_n.program_n.now_kind_s;
                } else {
                    sw = ABORT;
                    sw_b = true;
                    break;
                } else if (!w_set_name_b(set_s)) {
                    sw = ABORT;
                    sw_b = true;
                    break;
                }
                // A plain value may not be written to a DATA item outside the DATA, START, SQL or
                // STOP kinds, unless program_s is "NOT" or in_kind_s is "COLOR". Property writes
                // stay allowed.
                if (!z_n.equal_b(z_mt_n.program_n.program_s, "NOT") && z_n.equal_b(w_kind_s, "DATA") && !z_n.equal_b(z_mt_n.program_n.now_kind_s, "DATA", "START", "SQL") && !z_n.starts_with_b(z_mt_n.program_n.now_kind_s, "STOP") && !z_n.equal_b(in_kind_s, "COLOR")) if (z_n.equal_b(property_s, "")) {
                    z_n.err_s = string.Concat("not set \"", w_data_n.name_s, "\"");
                    sw = ABORT;
                    sw_b = true;
                    break;
                }
                // From here on the item's own name replaces the typed name, so the trace and the
                // reserved-name switches see that name.
                w1_s_n.s = w_data_n.name_s;
            }
            if (!(PROPERTY_i < sw_exit_i)) {
                // w2 holds the accumulated left part of the value. For "+=" it starts with the
                // item's current data_s, so "A+=X" appends X to A's value.
                w2_s_n.s = "";
                if ('+' == edit_c) {
                    if (!edit_left_b("=")) {
                        sw = ABORT;
                        sw_b = true;
                        break;
                    }
                    w2_s_n.s = w_data_n.data_s;
                }
            }
            if (!(VAR_i < sw_exit_i)) {
                // Reads one value word ending at '+', ',' or '}'. get_data_b then replaces it with
                // its resolved value and type.
                if (!edit_word_b(w_s_n, "+,}")) {
                    sw = ABORT;
                    sw_b = true;
                    break;
                }
                if (!get_data_b(w_s_n, w_type_c_n, w_s_n.s)) {
                    sw = ABORT;
                    sw_b = true;
                    break;
                }
                type_cx[0] = w_type_c_n.c;
                // A '+' joins the pieces. Each piece but the last is appended to w2 and the loop
                // returns to this stage, so the last piece stays alone in w_s. For
                // "_FIND_CHAR=S+C", w2 holds S and w_s holds C, and the cases below use them as
                // two operands.
                if ('+' == edit_c) {
                    w2_s_n.s += w_s_n.s;
                    sw_exit_i = VAR_i;
                    continue;
                }
                // Reserved names in this switch use w2 and w_s separately and jump to the trace
                // with continue. A break inside a case leaves only the switch, so the sw_b test
                // after it ends the loop.
                switch (z_n.upper_s(w1_s_n.s)) {
                    case "_PART":
                        // _PART accepts only a two-character value, and only when program_c is
                        // 'F'.
                        if ('F' != z_mt_n.program_c || 2 != z_n.length(w_s_n.s)) {
                            sw = ABORT;
                            sw_b = true;
                            break;
                        }
                        w3_s_n.s = z_n.part_s = w_s_n.s;
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_JOB_PART":
                        // The check gets the value plus cmd2_s followed by "{NAME=". A failed
                        // check ends with ERR rather than ABORT, as do the two permission cases
                        // below.
                        if (!z_mt_n.check_part_b(w_s_n.s, cmd2_s + "{" + z_n.upper_s(w1_s_n.s) + "=")) {
                            sw = ERR;
                            sw_b = true;
                            break;
                        }
                        w3_s_n.s = z_mt_n.program_n.job_part_s = w_s_n.s;
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_JOB_PERMISSION":
                        if (!z_mt_n.check_permission_b(w_s_n.s, cmd2_s + "{" + z_n.upper_s(w1_s_n.s) + "=")) {
                            sw = ERR;
                            sw_b = true;
                            break;
                        }
                        w3_s_n.s = z_mt_n.program_n.job_permission_s = w_s_n.s;
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_SQL_PERMISSION":
                        if (!z_mt_n.check_permission_b(w_s_n.s, cmd2_s + "{" + z_n.upper_s(w1_s_n.s) + "=")) {
                            sw = ERR;
                            sw_b = true;
                            break;
                        }
                        w3_s_n.s = z_mt_n.program_n.sql_permission_s = w_s_n.s;
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_WMI":
                        try {
                            // w2 is the management object path and w_s the property name. Any
                            // exception gives an empty string and records no error.
                            w3_s_n.s = new System.Management.ManagementObject(w2_s_n.s)[w_s_n.s].ToString();
                        } catch (System.Exception) {
                            w3_s_n.s = "";
                        }
                        z_mt_n.program_n.wmi_s = w3_s_n.s;
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_REGISTRY":
                        // w2 is the subkey under HKEY_LOCAL_MACHINE and w_s the value name. The
                        // key path is kept in z_n.registry_key_s, where a later _REGISTRY_WRITE
                        // reads it.
                        try {
                            // The key is opened read-only. A missing key or missing value gives an
                            // empty value.
                            registry_key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(w2_s_n.s);
                            obj = null == registry_key ? null : registry_key.GetValue(w_s_n.s);
                            w3_s_n.s = z_n.registry_s = null == obj ? "" : obj.ToString();
                        } catch (System.Exception ex) {
                            // An exception is only recorded as a soft error, and the stored key
                            // path becomes empty.
                            sw_error = z_n.SW_ERROR;
                            error_s = ex.Message;
                            w2_s_n.s = "";
                        }
                        z_n.registry_key_s = w2_s_n.s;
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_REGISTRY_WRITE":
                        // Writing is refused unless sw_setup is 1.
                        if (!(1 == z_n.sw_setup)) {
                            z_n.err_s = "not use (setup)";
                            sw = ABORT;
                            sw_b = true;
                            break;
                        }
                        // Here w2 is the value name and w_s the data, written under the key path
                        // stored by the last _REGISTRY. A value that converts with Convert.ToInt32
                        // is stored as an Int32, which the registry keeps as a DWORD, and anything
                        // else as a string. So "10" becomes DWORD 10 while "10A" stays text.
                        w3_s_n.s = w2_s_n.s + "+" + w_s_n.s;
                        w1_i = 0;
                        try {
                            obj = System.Convert.ToInt32(w_s_n.s);
                        } catch (System.Exception) {
                            obj = w_s_n.s;
                        }
                        try {
                            registry_key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(z_n.registry_key_s);
                            registry_key.SetValue(w2_s_n.s, obj);
                        } catch (System.Exception ex) {
                            sw_error = z_n.SW_ERROR;
                            error_s = ex.Message;
                        }
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_UPPER":
                        // Both parts are converted and then joined, so "ab" plus "Cd" gives
                        // "ABCD".
                        w3_s_n.s = z_mt_n.program_n.upper_s = z_n.upper_s(w2_s_n.s) + z_n.upper_s(w_s_n.s);
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_LOWER":
                        w3_s_n.s = z_mt_n.program_n.lower_s = z_n.lower_s(w2_s_n.s) + z_n.lower_s(w_s_n.s);
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_PERSON":
                        w3_s_n.s = z_n.person_s = w_s_n.s;
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_PASSWORD":
                        // The password is derived only after _PASSWORD64_CHECK has set
                        // sw_ok_password_b, or when job_s is one of the two listed job codes. In
                        // every other case the result is empty.
                        if (sw_ok_password_b || z_n.equal_b(z_n.job_s, "ZZZZ010121", "ZZZZ010124")) w3_s_n.s = z_n.password_s = ii_password_l.pwd_s(w2_s_n.s, z_n.setup_s, w_s_n.s, z_n);
                        else w3_s_n.s = z_n.password_s = "";
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_LANG_SYSTEM":
                        w3_s_n.s = z_n.lang_system_s = w2_s_n.s + w_s_n.s;
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_FIND_CHAR":
                        // Finds the first character of w2 that occurs anywhere in w_s and stores
                        // its 1-based position, or "0" when none does. For w2 "ABCD" and w_s "XC"
                        // the scan stops at index 2 and gives "3".
                        w1_i = 0;
                        while (z_n.length(w2_s_n.s) > w1_i) {
                            w2_i = 0;
                            while (z_n.length(w_s_n.s) > w2_i && z_n.get_c(w2_s_n.s, w1_i) != z_n.get_c(w_s_n.s, w2_i)) w2_i++;
                            if (z_n.length(w_s_n.s) > w2_i) break;
                            w1_i++;
                        }
                        if (z_n.length(w2_s_n.s) == w1_i) w1_i = -1;
                        w3_s_n.s = z_mt_n.program_n.find_char_s = z_n.to_string_s(w1_i + 1);
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_FIND_CHAR_NOT":
                        // Same scan, but it stops at the first character of w2 that is absent from
                        // w_s. For w2 "  AB" and w_s " " the result is "3".
                        w1_i = 0;
                        while (z_n.length(w2_s_n.s) > w1_i) {
                            w2_i = 0;
                            while (z_n.length(w_s_n.s) > w2_i && z_n.get_c(w2_s_n.s, w1_i) != z_n.get_c(w_s_n.s, w2_i)) w2_i++;
                            if (z_n.length(w_s_n.s) == w2_i) break;
                            w1_i++;
                        }
                        if (z_n.length(w2_s_n.s) == w1_i) w1_i = -1;
                        w3_s_n.s = z_mt_n.program_n.find_char_not_s = z_n.to_string_s(w1_i + 1);
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_FIND_CHAR_LAST":
                        // Scans from the end for the last character of w2 found in w_s. When none
                        // matches, w1_i falls to -1 and the result is "0", and an empty w2 gives
                        // "0" at once.
                        w1_i = z_n.length(w2_s_n.s) - 1;
                        while (0 <= w1_i) {
                            w2_i = 0;
                            while (z_n.length(w_s_n.s) > w2_i && z_n.get_c(w2_s_n.s, w1_i) != z_n.get_c(w_s_n.s, w2_i)) w2_i++;
                            if (z_n.length(w_s_n.s) > w2_i) break;
                            w1_i--;
                        }
                        w3_s_n.s = z_mt_n.program_n.find_char_last_s = z_n.to_string_s(w1_i + 1);
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_FIND_CHAR_LAST_NOT":
                        // Reverse scan for the last character not in w_s. For w2 "AB  " and w_s "
                        // " it stops at index 1 and gives "2".
                        w1_i = z_n.length(w2_s_n.s) - 1;
                        while (0 <= w1_i) {
                            w2_i = 0;
                            while (z_n.length(w_s_n.s) > w2_i && z_n.get_c(w2_s_n.s, w1_i) != z_n.get_c(w_s_n.s, w2_i)) w2_i++;
                            if (z_n.length(w_s_n.s) == w2_i) break;
                            w1_i--;
                        }
                        w3_s_n.s = z_mt_n.program_n.find_char_last_not_s = z_n.to_string_s(w1_i + 1);
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_FIND_COUNT":
                        // Counts non-overlapping occurrences, moving past each match by the length
                        // of w_s. "AAAA" with "AA" gives "2", not 3. An empty operand gives "0",
                        // which also keeps an empty w_s from matching at the same place forever.
                        w1_i = 0;
                        if (!z_n.equal_b(w_s_n.s, "") && !z_n.equal_b(w2_s_n.s, "")) {
                            w2_i = 0;
                            while (0 <= (w2_i = z_n.index(w2_s_n.s, w_s_n.s, w2_i))) {
                                w1_i++;
                                w2_i += z_n.length(w_s_n.s);
                            }
                        }
                        w3_s_n.s = z_mt_n.program_n.find_count_s = System.Convert.ToString(w1_i);
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_FIND_STRING":
                        // Gives the 1-based position of the first occurrence. It is "0" when index
                        // returns -1 or when either operand is empty.
                        w3_s_n.s = z_mt_n.program_n.find_string_s = z_n.to_string_s(z_n.equal_b(w_s_n.s, "") || z_n.equal_b(w2_s_n.s, "") ? 0 : z_n.index(w2_s_n.s, w_s_n.s) + 1);
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_FIND_STRING_NOT":
                        // Skips whole repetitions of w_s at the start of w2 and gives the 1-based
                        // position where they end. For w2 "ababX" and w_s "ab", w2_i is 4 and w1_i
                        // steps 0, 2, 4, giving "5". For "abab", w1_i reaches the full length,
                        // becomes -1 and gives "0". An empty w2 gives "0", and an empty or longer
                        // w_s gives "1".
                        if (z_n.equal_b(w2_s_n.s, "")) w1_i = -1;
                        else if (z_n.equal_b(w_s_n.s, "") || z_n.length(w_s_n.s) > z_n.length(w2_s_n.s)) w1_i = 0;
                        else {
                            w2_i = z_n.length(w2_s_n.s) - z_n.length(w_s_n.s) + 1;
                            w1_i = 0;
                            while (w2_i > w1_i) {
                                if (!z_n.equal_b(z_n.substring_s(w2_s_n.s, w1_i, z_n.length(w_s_n.s)), w_s_n.s)) break;
                                w1_i += z_n.length(w_s_n.s);
                            }
                            if (z_n.length(w2_s_n.s) == w1_i) w1_i = -1;
                            else if (z_n.length(w2_s_n.s) < w1_i) w1_i -= z_n.length(w_s_n.s);
                        }
                        w3_s_n.s = z_mt_n.program_n.find_string_not_s = z_n.to_string_s(w1_i + 1);
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_FIND_STRING_LAST":
                        w3_s_n.s = z_mt_n.program_n.find_string_last_s = z_n.to_string_s(z_n.equal_b(w_s_n.s, "") || z_n.equal_b(w2_s_n.s, "") ? 0 : z_n.last_index(w2_s_n.s, w_s_n.s) + 1);
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                    case "_FIND_STRING_LAST_NOT":
                        // Walks back from the end in steps of w_s's length while each window
                        // equals w_s, then gives the 1-based start of the first window that
                        // differs, at least "1". For "abab" with "ab", w1_i goes 2, 0, -2 and
                        // becomes -1, so the result is "0". An empty w2 also gives "0", and an
                        // empty w_s gives the length of w2.
                        if (z_n.equal_b(w_s_n.s, "")) w1_i = z_n.length(w2_s_n.s) - 1;
                        else if (z_n.length(w_s_n.s) > z_n.length(w2_s_n.s)) w1_i = 0;
                        else {
                            w1_i = z_n.length(w2_s_n.s) - z_n.length(w_s_n.s);
                            while (0 <= w1_i) {
                                if (z_n.substring_s(w2_s_n.s, w1_i, z_n.length(w_s_n.s)) != w_s_n.s) break;
                                w1_i -= z_n.length(w_s_n.s);
                            }
                            if (0 == w1_i + z_n.length(w_s_n.s)) w1_i = -1;
                            else if (0 > w1_i) w1_i = 0;
                        }
                        w3_s_n.s = z_mt_n.program_n.find_string_last_not_s = z_n.to_string_s(z_n.equal_b(w2_s_n.s, "") ? 0 : w1_i + 1);
                        sw_exit_i = HENSU_UPDATE_i;
                        continue;
                }
                if (sw_b) break;
                // Past the switch the pieces are joined into one value, so "A=X+Y" stores X
                // followed by Y.
                w2_s_n.s += w_s_n.s;
                // A sw_set of -1 marks a data item rather than a reserved name.
                if (-1 == sw_set) {
                    if (z_n.equal_b(property_s, "")) {
                        // A failing w_data_set_b is recorded only if no soft error was recorded
                        // before it. RET_i then skips the trace for plain data writes.
                        if (0 != w_data_set_b(w2_s_n.s)) if (z_n.SW_OFF == sw_error) {
                            sw_error = z_n.SW_ERROR;
                            error_s = z_n.err_s;
                        }
                        sw_exit_i = RET_i;
                        continue;
                    }
                    // Property writes change the item's attributes rather than its data, and each
                    // accepted case jumps to the trace.
                    w3_s_n.s = w2_s_n.s;
                    switch (z_n.upper_s(property_s)) {
                        case "@MARK2":
                            // Refused when the item's mark2 is 'N' or the value is not one of the
                            // listed marks. An empty value is stored as a space.
                            if ('N' == w_data_n.mark2_c || !z_n.equal_b(w2_s_n.s, "", " ", "/", "!", "O")) {
                                z_n.err_s = "mark2='N' or " + z_n.equal_err_s + " (SET{..@MARK2=..})";
                                sw = ABORT;
                                sw_b = true;
                                break;
                            }
                            w3_s_n.s = z_n.equal_b(w2_s_n.s, "") ? " " : w2_s_n.s;
                            w_data_n.mark2_c = z_n.get_c(w3_s_n.s, 0);
                            sw_exit_i = HENSU_UPDATE_i;
                            continue;
                        case "@MARK3":
                            // A single space is stored as empty, so " " and "" both clear mark3.
                            if (!z_n.equal_b(w2_s_n.s, "", " ", "=", "<", ">", "<=", ">=", "<>")) {
                                z_n.err_s = z_n.equal_err_s + " (SET{..@MARK3=..})";
                                sw = ABORT;
                                sw_b = true;
                                break;
                            }
                            w3_s_n.s = z_n.equal_b(w2_s_n.s, " ") ? "" : w2_s_n.s;
                            w_data_n.mark3_s = w3_s_n.s;
                            sw_exit_i = HENSU_UPDATE_i;
                            continue;
                        case "@MARK4":
                            if (!z_n.equal_b(w2_s_n.s, "", " ", "G")) {
                                z_n.err_s = z_n.equal_err_s + " (SET{..@MARK4=..})";
                                sw = ABORT;
                                sw_b = true;
                                break;
                            }
                            w3_s_n.s = z_n.equal_b(w2_s_n.s, " ") ? "" : w2_s_n.s;
                            w_data_n.mark4_s = w3_s_n.s;
                            sw_exit_i = HENSU_UPDATE_i;
                            continue;
                        case "@TYPE1":
                            // An empty value is stored as a single space, the form @TYPE2 reads
                            // back with get_c.
                            w3_s_n.s = z_n.equal_b(w2_s_n.s, "") ? " " : w2_s_n.s;
                            w_data_n.type1_s = w3_s_n.s;
                            sw_exit_i = HENSU_UPDATE_i;
                            continue;
                        case "@TYPE2":
                            w3_s_n.s = z_n.equal_b(w2_s_n.s, "") ? " " : w2_s_n.s;
                            // When type1 starts with '+' or '-', type2 may only move within the
                            // pair ' ' and 'Z' or within 'C' and 'E'. So 'Z' to ' ' is accepted
                            // but 'Z' to 'C' is refused. Other items accept only a first character
                            // from " ILRK*X", and only that first character is stored.
                            if (z_n.find_char_b(z_n.get_c(w_data_n.type1_s, 0), "+-")) {
                                if (!z_n.find_char_b(w_data_n.type2_c, " Z") || !z_n.find_char_b(z_n.get_c(w3_s_n.s, 0), " Z")) {
                                    if (!z_n.find_char_b(w_data_n.type2_c, "CE") || !z_n.find_char_b(z_n.get_c(w3_s_n.s, 0), "CE")) {
                                        z_n.err_s = "not set (SET{..@TYPE2='" + w3_s_n.s + "')";
                                        sw = ABORT;
                                        sw_b = true;
                                        break;
                                    }
                                }
                            } else if (!z_n.find_char_b(z_n.get_c(w3_s_n.s, 0), " ILRK*X")) {
                                z_n.err_s = "not set (SET{..@TYPE2='" + w3_s_n.s + "')";
                                sw = ABORT;
                                sw_b = true;
                                break;
                            }
                            w_data_n.type2_c = z_n.get_c(w3_s_n.s, 0);
                            sw_exit_i = HENSU_UPDATE_i;
                            continue;
                        case "@LENGTH0":
                            // Only items whose name starts with "W" accept this length. to_int
                            // reports failure through z_n.return_b, which ends the list with
                            // ABORT.
                            if (!z_n.starts_with_b(w_data_n.name_s, "W")) {
                                z_n.err_s = "not use (W..@LENGTH0) (" + w_data_n.name_s + "@LENGTH0)";
                                sw = ABORT;
                                sw_b = true;
                                break;
                            }
                            w_data_n.length0 = z_n.to_int(w2_s_n.s, '+', 0, 1);
                            if (!z_n.return_b) {
                                sw = ABORT;
                                sw_b = true;
                                break;
                            }
                            sw_exit_i = HENSU_UPDATE_i;
                            continue;
                        case "@LENGTH1":
                            if (!z_n.starts_with_b(w_data_n.name_s, "W")) {
                                z_n.err_s = "not use (W..@LENGTH1) (" + w_data_n.name_s + "@LENGTH1)";
                                sw = ABORT;
                                sw_b = true;
                                break;
                            }
                            w_data_n.length1 = z_n.to_int(w2_s_n.s, '+', 0, 1);
                            if (!z_n.return_b) {
                                sw = ABORT;
                                sw_b = true;
                                break;
                            }
                            sw_exit_i = HENSU_UPDATE_i;
                            continue;
                        case "@LENGTH2":
                            // @LENGTH2 is refused when type1 is exactly "+" or "-".
                            if (z_n.equal_b(w_data_n.type1_s, "+", "-")) {
                                z_n.err_s = "not use (type1!='+','-') (" + w_data_n.name_s + "@LENGTH2)";
                                sw = ABORT;
                                sw_b = true;
                                break;
                            }
                            w_data_n.length2 = z_n.to_int(w2_s_n.s, '+', 0, 1);
                            if (!z_n.return_b) {
                                sw = ABORT;
                                sw_b = true;
                                break;
                            }
                            sw_exit_i = HENSU_UPDATE_i;
                            continue;
                        case "@COLOR":
                            // @COLOR is accepted and traced without changing the item.
                            sw_exit_i = HENSU_UPDATE_i;
                            continue;
                        case "@WHERE":
                            w_data_n.where_s = w2_s_n.s;
                            sw_exit_i = HENSU_UPDATE_i;
                            continue;
                        case "@SELECT":
                            w_data_n.select_s = w2_s_n.s;
                            sw_exit_i = HENSU_UPDATE_i;
                            continue;
                        default:
                            // An unknown property ends the whole list.
                            z_n.err_s = "bad (propaty) \"" + property_s + "\"";
                            sw = ABORT;
                            sw_b = true;
                            break;
                    }
                } else {
                    // These reserved names use the joined string w2. A break here leaves the
                    // switch and falls to the sw_b test, then to the trace and the next name.
                    switch (z_n.upper_s(w1_s_n.s)) {
                        case "_AND_SPACE":
                            w3_s_n.s = z_mt_n.program_n.and_space_s = w2_s_n.s;
                            break;
                        case "_CODE":
                            // An empty value gives "1". Otherwise the code comes from kind_code on
                            // the first character only.
                            w3_s_n.s = z_mt_n.program_n.code_s = z_n.equal_b(w2_s_n.s, "") ? "1" : z_n.kind_code(z_n.get_c(w2_s_n.s, 0)).ToString();
                            break;
                        case "_CODE39":
                            w3_s_n.s = z_mt_n.program_n.code39_s = z_n.code39_s(w2_s_n.s);
                            break;
                        case "_DIGIT11":
                            w3_s_n.s = z_mt_n.program_n.digit11_s = z_n.digit11_s(w2_s_n.s);
                            break;
                        case "_DATE":
                            w3_s_n.s = z_mt_n.program_n.date_s = z_n.date_good_s(w2_s_n.s, 0);
                            break;
                        case "_DATE_GOOD":
                            w3_s_n.s = z_mt_n.program_n.date_good_s = z_n.date_good_s(w2_s_n.s, 0);
                            break;
                        case "_DATETIME":
                            w3_s_n.s = z_mt_n.program_n.date_time_s = z_n.date_time_edit_s(w2_s_n.s, 2);
                            break;
                        case "_DATETIME_GOOD":
                            w3_s_n.s = z_mt_n.program_n.date_time_good_s = z_n.date_time_good_s(w2_s_n.s);
                            break;
                        case "_EDIT":
                            // _EDIT records a failing edit as a soft error. _EDIT_ERROR below
                            // stores the edited text the same way but ignores failure.
                            if (!z_mt_n.edit_b(w3_s_n, w2_s_n.s)) {
                                sw_error = z_n.SW_ERROR;
                                error_s = z_n.err_s;
                            }
                            z_mt_n.program_n.edit_s = w3_s_n.s;
                            break;
                        case "_EDIT_ERROR":
                            z_mt_n.edit_b(w3_s_n, w2_s_n.s);
                            z_mt_n.program_n.edit_error_s = w3_s_n.s;
                            break;
                        case "_ENVIRONMENT":
                            w3_s_n.s = z_mt_n.program_n.environment_s = z_n.environment_s(w2_s_n.s);
                            break;
                        case "_ESC":
                            // Only the exact value "1" turns the flag on, and any other value
                            // turns it off.
                            z_mt_n.program_n.sw_esc_b = z_n.equal_b(w2_s_n.s, "1");
                            w3_s_n.s = w2_s_n.s;
                            break;
                        case "_FULL_SIZE":
                            w3_s_n.s = z_mt_n.program_n.full_size_s = z_n.full_size_s(w2_s_n.s);
                            break;
                        case "_VARIABLE":
                            z_mt_n.program_n.variable_s = w2_s_n.s;
                            break;
                        case "_RANDOM":
                            // A value below 1 is recorded as a soft error, and random_i keeps its
                            // previous value.
                            if (1 > (w_i = z_n.to_int(w2_s_n.s))) {
                                sw_error = z_n.SW_ERROR;
                                error_s = w2_s_n.s + " is bad(_RANDOM)";
                            } else z_mt_n.program_n.random_i = w_i;
                            break;
                        case "_RETURN_SQL":
                            z_n.sw_return_sql = (z_n.equal_b(w2_s_n.s, "1")) ? 1 : 0;
                            w3_s_n.s = w2_s_n.s;
                            break;
                        case "_SPACE":
                            w3_s_n.s = "";
                            // Characters below U+0020 are replaced by spaces, so "A\tB" becomes "A
                            // B".
                            for (w1_i = 0; w1_i < z_n.length(w2_s_n.s); w1_i++) w3_s_n.s += '\u0020' > z_n.get_c(w2_s_n.s, w1_i) ? '\u0020' : z_n.get_c(w2_s_n.s, w1_i);
                            z_mt_n.program_n.space_s = w3_s_n.s;
                            break;
                        case "_SPACE_ERASE":
                            w3_s_n.s = z_mt_n.program_n.space_erase_s = z_n.replace_s(w2_s_n.s, " ", "");
                            break;
                        case "_HAVING":
                            w2_s_n.s = z_n.trim_s(w2_s_n.s);
                            // After trimming, "HAVING " is prefixed unless the value is empty or
                            // already starts with it. So "SUM(X)>1" becomes "HAVING SUM(X)>1".
                            w3_s_n.s = z_mt_n.program_n.having_s = (!z_n.equal_b(w2_s_n.s, "") && !z_n.starts_with_b(w2_s_n.s, "HAVING ") ? "HAVING " : "") + w2_s_n.s;
                            break;
                        case "_JAN":
                            w3_s_n.s = z_mt_n.program_n.jan_s = z_n.jan_s(w2_s_n.s);
                            break;
                        case "_NEXT":
                            w3_s_n.s = z_mt_n.program_n.next_s = z_n.next_s(w2_s_n.s);
                            break;
                        case "_REAL_TEST":
                            // "ALTER" flips test_s between "REAL" and "TEST" and reinitialises
                            // through init_fix_b, but only for one listed job code. Other values
                            // take effect only for the listed job prefixes, setup mode or the
                            // "ZZZZ" menu permission. There, "REAL" is accepted only when test_s
                            // is already "REAL", and any other value selects "TEST".
                            if (z_n.equal_b(w2_s_n.s, "ALTER")) {
                                if (z_n.equal_b(z_n.job_s, "ZZZZ010220")) {
                                    if (z_n.equal_b(z_n.test_s, "REAL")) w3_s_n.s = z_n.real_test_s = z_n.test_s = "TEST";
                                    else w3_s_n.s = z_n.real_test_s = z_n.test_s = "REAL";
                                    z_mt_n.init_fix_b();
                                }
                            } else if (z_n.starts_with_b(z_n.job_s, "ZZZZ01") || z_n.starts_with_b(z_n.job_s, "ZZZZ99") || 1 == z_n.sw_setup || z_n.equal_b(z_n.menu_permission_s, "ZZZZ")) if (z_n.equal_b(w2_s_n.s, "REAL")) {
                                if (z_n.equal_b(z_n.test_s, "REAL")) w3_s_n.s = z_n.real_test_s = "REAL";
                            } else w3_s_n.s = z_n.real_test_s = "TEST";
                            break;
                        case "_RESTORE_DB":
                            z_mt_n.program_n.restore_db_s = w2_s_n.s;
                            break;
                        case "_SQL_LIMIT":
                            // The trace shows the raw text, while the stored limit is the
                            // converted number.
                            z_mt_n.program_n.sql_limit_org = z_n.to_int(w2_s_n.s, '+', 0, 0);
                            w3_s_n.s = w2_s_n.s;
                            break;
                        case "_TRACE":
                            // The switch changes only from "0" to "1" or back. A value equal to
                            // the current state, or any other value, leaves it unchanged and
                            // traces an empty value.
                            if (z_n.equal_b(z_n.sw_trace_s, "0") && z_n.equal_b(w2_s_n.s, "1")) w3_s_n.s = z_n.sw_trace_s = "1";
                            else if (z_n.equal_b(z_n.sw_trace_s, "1") && z_n.equal_b(w2_s_n.s, "0")) w3_s_n.s = z_n.sw_trace_s = "0";
                            else w3_s_n.s = "";
                            break;
                        case "_TRIM":
                            z_n.trim_trim_s = z_n.trim_s(w2_s_n.s);
                            break;
                        case "_JOB_CGI":
                            w3_s_n.s = z_n.job_cgi_s = w2_s_n.s;
                            break;
                        case "_JOB":
                            // _JOB is allowed only when program_c is 'M' or 'F'. Otherwise the
                            // ABORT is caught by the sw_b test after the switch.
                            if (z_n.equal_b(z_mt_n.program_c, 'M', 'F')) w3_s_n.s = z_n.job_s = w2_s_n.s;
                            else {
                                z_n.err_s = "not use (not menu-job,file-job) \"_JOB\"";
                                sw = ABORT;
                                sw_b = true;
                            }
                            break;
                        case "_ARG":
                            w3_s_n.s = z_mt_n.program_n.arg_s = z_n.arg_set_s(w2_s_n.s);
                            break;
                        case "_SETUP":
                            // Outside setup mode the value is ignored.
                            if (1 == z_n.sw_setup) w3_s_n.s = z_n.setup_s = w2_s_n.s;
                            break;
                        case "_DB_SOFT":
                            w3_s_n.s = w2_s_n.s;
                            z_mt_n.set_db_soft_v(w3_s_n.s);
                            break;
                        case "_INSTANCE":
                            w3_s_n.s = z_n.instance_s = w2_s_n.s;
                            // Changing the instance closes the current SQL session through
                            // sql_close_v with COMMIT.
                            z_mt_n.sql_n.sql_close_v(z_n.COMMIT, 0);
                            break;
                        case "_LOGIN_PASSWORD":
                            w3_s_n.s = z_mt_n.program_n.login_password_s = w2_s_n.s;
                            break;
                        case "_LOGIN_ID":
                            w3_s_n.s = z_mt_n.program_n.login_id_s = w2_s_n.s;
                            break;
                        case "_SERVER_NAME":
                            w3_s_n.s = z_n.server_name_s = w2_s_n.s;
                            // _SERVER_NAME and _SYSTEM both call set_db_v. _SYSTEM also rebuilds
                            // exe_option_s from server_name_s, so a server name set earlier in the
                            // same list is included. Server "S1" with system "AB" gives
                            // exe_param_s followed by " S1_AB.I".
                            z_mt_n.set_db_v();
                            break;
                        case "_SYSTEM":
                            w3_s_n.s = z_n.system_s = w2_s_n.s;
                            z_mt_n.set_db_v();
                            z_n.exe_option_s = z_n.exe_param_s + " " + z_n.server_name_s + "_" + z_n.system_s + ".I";
                            break;
                        case "_SYSTEM_NAME":
                            w3_s_n.s = z_n.system_name_s = w2_s_n.s;
                            break;
                        case "_PASSWORD_LINK":
                            // The value passes through pwddb_s with the reserved name and "IN"
                            // only in setup mode. Otherwise the stored value is left as it was and
                            // the trace value is empty.
                            if (1 == z_n.sw_setup) w3_s_n.s = z_n.password_link_s = ii_password_l.pwddb_s(w2_s_n.s, w1_s_n.s, z_n, "IN");
                            else w3_s_n.s = "";
                            break;
                        case "_PASSWORD_REAL":
                            if (1 == z_n.sw_setup) w3_s_n.s = z_n.password_real_s = ii_password_l.pwddb_s(w2_s_n.s, w1_s_n.s, z_n, "IN");
                            else w3_s_n.s = "";
                            break;
                        case "_PASSWORD_TEST":
                            if (1 == z_n.sw_setup) w3_s_n.s = z_n.password_test_s = ii_password_l.pwddb_s(w2_s_n.s, w1_s_n.s, z_n, "IN");
                            else w3_s_n.s = "";
                            break;
                        case "_PASSWORD64_CHECK":
                            // In setup mode a non-empty value is padded to 64 characters and
                            // checked by pwd64_s, and any other case gives "NG". An "OK" result
                            // sets sw_ok_password_b, which a later _PASSWORD assignment needs, and
                            // nothing in this method clears it.
                            w3_s_n.s = z_n.password64_check_s = 1 == z_n.sw_setup && !z_n.equal_b(w2_s_n.s, "") ? ii_password_l.pwd64_s(z_n.pad_end_s(w2_s_n.s, 64), z_n) : "NG";
                            if (z_n.equal_b(z_n.password64_check_s, "OK")) sw_ok_password_b = true;
                            break;
                        case "_X":
                            w3_s_n.s = z_n.x_s = w2_s_n.s;
                            break;
                        case "_SET":
                            w3_s_n.s = z_n.set_s = w2_s_n.s;
                            break;
                        default:
                            // A name found in a reserved list but handled by neither switch ends
                            // with this error.
                            z_n.err_s = "program error \"" + z_n.upper_s(w1_s_n.s) + "\"";
                            sw = ABORT;
                            sw_b = true;
                            break;
                    }
                }
            }
            if (sw_b) break;
            if (!(HENSU_UPDATE_i < sw_exit_i)) {
                // Traces each reserved or property assignment as ":" plus w_name_top_s, the name,
                // the property and the quoted value. Any name containing "PASSWORD" shows
                // asterisks in place of the value.
                z_mt_n.trace_v(0, ":" + w_name_top_s + w1_s_n.s + z_n.upper_s(property_s) + "=\"" + (0 <= z_n.index(z_n.upper_s(w1_s_n.s), "PASSWORD") ? "********" : w3_s_n.s) + "\"");
            }
            if (!(RET_i < sw_exit_i)) {
                // A '}' ends the list. Soft errors become rc and z_n.err_s, and sw becomes
                // CHECK_RC.
                if ('}' == edit_c) {
                    rc = sw_error;
                    z_n.err_s = error_s;
                    sw = CHECK_RC;
                    sw_b = true;
                    break;
                }
                // Reads the next name under the same rules as the first one.
                while (true) {
                    if (!edit_word_b(w1_s_n, "+=,}")) {
                        sw = ABORT;
                        return false;
                    }
                    if (z_n.equal_b(edit_c, '+', '=')) break;
                    if (set_bi) {
                        z_n.err_s = "'=' not found";
                        sw = ABORT;
                        return false;
                    }
                    if (z_n.equal_b(edit_c, '}')) {
                        rc = sw_error;
                        z_n.err_s = error_s;
                        sw = CHECK_RC;
                        sw_b = true;
                        return false;
                    }
                }
                // An empty name before '=' or '+=' skips name resolution. The next value then
                // reuses sw_set, property_s and w_data_n from the previous assignment, while
                // w1_s_n is empty.
                if (z_n.equal_b(w1_s_n.s, "")) sw_exit_i = PROPERTY_i;
                else sw_exit_i = SET_i;
            }
        }
        // Callers learn the next step from sw, which each false return path has set.
        if (sw_b) return false;
        return true;
    }
}
