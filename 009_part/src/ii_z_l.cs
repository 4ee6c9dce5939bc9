using System;
using System.Collections;
using System.Globalization;
using System.IO;

public partial class ii_z_l {
    // (j) the machine and the program
    public string main_program_s = "", dir_s = "", os_drive_s = "", os_ver_s = "", computer_s = "",
        exe_name_s = "", exe_path_s = "", exe_param_s = "", exe_option_s = "", service_name_s = "", server_name_s = "";
    // I21SRVCW4 is iv_s + program + os_c + FRAMEWORK_C
    public string iv_s = "I21";
    public char os_c = 'U';
    public readonly int BUFFER_SIZE = 1024, SERVICE_PORT_NO = 20021;
    public readonly char FRAMEWORK_C = '4';
    // kind_code: 0 control, 1 half width, 2 full width
    public readonly int SURROGATE = 3, UNION = 4;
    public string date_ymd_s = "Y", date_sep_s = "-";
    public string sw_trace_s = "0", trace_file_s = "_TRACE.TXT", trace_add_s = "OT", registry_s = "", registry_key_s = "";
    public int sw_beep = 0;

    // The argument is the program: "TIME", "SRVC", "MENU" ...
    public ii_z_l(string main_program_si) {
        main_program_s = main_program_si;
        os_c = PlatformID.Win32NT == Environment.OSVersion.Platform ? 'W' : 'U';
        dir_s = "" + Path.DirectorySeparatorChar;
        os_drive_s = 'W' == os_c ? Path.GetPathRoot(Environment.SystemDirectory).TrimEnd('\\')
                                 : (environment_s("I_DRIVE") ?? "");
        os_ver_s = Environment.OSVersion.ToString();
        computer_s = server_name_s = upper_s(machine_name_s());
        // the service is installed as ixsrvc_l, the runner is ixtime_l
        service_name_s = "ix" + lower_s(main_program_s) + "_l";
        string[] arg_sx = Environment.GetCommandLineArgs();
        exe_name_s = (System.Reflection.Assembly.GetEntryAssembly() ?? typeof(ii_z_l).Assembly).Location;
        exe_path_s = Path.GetDirectoryName(exe_name_s) + dir_s;
        // the parameter after the language, which process_i passes again
        exe_param_s = 2 < count(arg_sx) ? arg_sx[2] : "";
    }

    // (a) strings and arrays
    public bool equal_b(string s_si, params string[] s_sxi) {
        if (null == s_si) return false;
        foreach (string s in s_sxi) if (s_si == s) return true;
        return false;
    }
    public bool equal_b(char c_ci, params char[] c_cxi) {
        foreach (char c in c_cxi) if (c_ci == c) return true;
        return false;
    }
    public bool equal_b(int i_ii, params int[] i_ixi) {
        foreach (int i in i_ixi) if (i_ii == i) return true;
        return false;
    }

    // Out of range gives "" or the rest of the text, never an error.
    public string substring_s(string s_si, int start_ii, int length_ii = int.MaxValue) {
        if (null == s_si) return "";
        if (0 > start_ii) start_ii = 0;
        if (start_ii >= s_si.Length || 0 >= length_ii) return "";
        return s_si.Substring(start_ii, Math.Min(length_ii, s_si.Length - start_ii));
    }
    public char get_c(string s_si, int i_ii) {
        return (null == s_si || 0 > i_ii || i_ii >= s_si.Length) ? '\0' : s_si[i_ii];
    }
    public int count(ArrayList a_ai) { return null == a_ai ? 0 : a_ai.Count; }
    public int count(string[] s_sxi) { return null == s_sxi ? 0 : s_sxi.Length; }
    public int length(string s_si) { return null == s_si ? 0 : s_si.Length; }
    public int length(byte[] s_yxi) { return null == s_yxi ? 0 : s_yxi.Length; }
    public bool starts_with_b(string s_si, string head_si) {
        return null != s_si && null != head_si && s_si.StartsWith(head_si, StringComparison.Ordinal);
    }
    public bool ends_with_b(string s_si, string tail_si) {
        return null != s_si && null != tail_si && s_si.EndsWith(tail_si, StringComparison.Ordinal);
    }
    public string trim_s(string s_si) { return null == s_si ? "" : s_si.Trim(); }
    public string trim_end_s(string s_si) { return null == s_si ? "" : s_si.TrimEnd(); }
    public string upper_s(string s_si) { return null == s_si ? "" : s_si.ToUpperInvariant(); }
    public string lower_s(string s_si) { return null == s_si ? "" : s_si.ToLowerInvariant(); }
    public char to_upper_c(char c_ci) { return char.ToUpperInvariant(c_ci); }
    public string replace_s(string s_si, string old_si, string new_si) {
        if (null == s_si) return "";
        return 0 == length(old_si) ? s_si : s_si.Replace(old_si, new_si ?? "");
    }
    public string replace_s(string s_si, char old_ci, char new_ci) {
        return null == s_si ? "" : s_si.Replace(old_ci, new_ci);
    }
    public string[] split_sx(string s_si, char c_ci) { return (s_si ?? "").Split(c_ci); }
    public string new_line_s() { return "\r\n"; }
    public string pad_start_s(string s_si, int width_ii, char c_ci) { return (s_si ?? "").PadLeft(width_ii, c_ci); }
    public string pad_end_s(string s_si, int width_ii, char c_ci = ' ') { return (s_si ?? "").PadRight(width_ii, c_ci); }
    public int max_value() { return int.MaxValue; }
    public bool find_char_b(char c_ci, string s_si) { return -1 != index(s_si, c_ci); }

    // -1 = not found
    public int index(string s_si, char c_ci, int start_ii = 0) {
        return (null == s_si || 0 > start_ii || start_ii > s_si.Length) ? -1 : s_si.IndexOf(c_ci, start_ii);
    }
    public int index(string s_si, string find_si, int start_ii = 0) {
        return (null == s_si || null == find_si || 0 > start_ii || start_ii > s_si.Length) ? -1
            : s_si.IndexOf(find_si, start_ii, StringComparison.Ordinal);
    }
    public int index(ArrayList a_ai, string s_si) {
        for (int i = 0; count(a_ai) > i; i++) if (s_si == a_ai[i] as string) return i;
        return -1;
    }
    public int index(string[] s_sxi, string s_si) { return null == s_sxi ? -1 : Array.IndexOf(s_sxi, s_si); }
    public int index_any(string s_si, char[] c_cxi, int start_ii = 0) {
        return (null == s_si || 0 > start_ii || start_ii > s_si.Length) ? -1 : s_si.IndexOfAny(c_cxi, start_ii);
    }
    public int last_index(string s_si, char c_ci) { return null == s_si ? -1 : s_si.LastIndexOf(c_ci); }
    public int last_index(string s_si, string find_si) {
        return (null == s_si || null == find_si) ? -1 : s_si.LastIndexOf(find_si, StringComparison.Ordinal);
    }
    // searches backwards from start_ii
    public int last_index(string s_si, char c_ci, int start_ii) {
        if (null == s_si || 0 > start_ii || 0 == s_si.Length) return -1;
        return s_si.LastIndexOf(c_ci, Math.Min(start_ii, s_si.Length - 1));
    }

    // The name after the last '.': "T.QTY" gives "QTY".
    public string dot_string_s(string s_si) { return trim_s(substring_s(s_si, last_index(s_si, '.') + 1)); }

    public object get_n(ArrayList a_ai, int i_ii) { return (0 > i_ii || count(a_ai) <= i_ii) ? null : a_ai[i_ii]; }
    public void add_v(ArrayList a_ai, object n_ni) { a_ai.Add(n_ni); }
    public void set_v(ArrayList a_ai, int i_ii, object n_ni) { a_ai[i_ii] = n_ni; }
    public void insert_v(ArrayList a_ai, int i_ii, object n_ni) { a_ai.Insert(i_ii, n_ni); }
    public void remove_v(ArrayList a_ai, int i_ii) { a_ai.RemoveAt(i_ii); }
    public void clear_v(ArrayList a_ai) { a_ai.Clear(); }

    // Splits at the commas outside quotes and brackets, as in a list of SQL values.
    public ArrayList split_comma_a(string s_si) {
        ArrayList a_a = new ArrayList();
        int depth_i = 0, start_i = 0;
        bool quote_b = false;
        for (int i = 0; length(s_si) >= i; i++) {
            char c = get_c(s_si, i);
            if ('\'' == c) quote_b = !quote_b;
            else if (quote_b) continue;
            else if ('(' == c) depth_i++;
            else if (')' == c) depth_i--;
            if (length(s_si) == i || (',' == c && 0 == depth_i && !quote_b)) {
                add_v(a_a, trim_s(substring_s(s_si, start_i, i - start_i)));
                start_i = i + 1;
            }
        }
        return a_a;
    }

    // A .CSV file is comma separated with "quotes", any other file tab separated.
    public string csv_out_s(ii_zz_l sep_ni, string s_si, string file_si) {
        s_si = s_si ?? "";
        if (!ends_with_b(upper_s(file_si), ".CSV")) {
            sep_ni.s = "\t";
            return s_si;
        }
        sep_ni.s = ",";
        return -1 == index_any(s_si, new char[] { ',', '"', '\r', '\n' }) ? s_si : "\"" + replace_s(s_si, "\"", "\"\"") + "\"";
    }
    public void csv_in_v(ArrayList a_ai, string s_si, string file_si) {
        clear_v(a_ai);
        if (!ends_with_b(upper_s(file_si), ".CSV")) {
            foreach (string s in split_sx(s_si, '\t')) add_v(a_ai, s);
            return;
        }
        string data_s = "";
        bool quote_b = false;
        for (int i = 0; length(s_si) > i; i++) {
            char c = get_c(s_si, i);
            if (quote_b) {
                if ('"' != c) data_s += c;
                else if ('"' == get_c(s_si, i + 1)) { data_s += c; i++; }
                else quote_b = false;
            } else if ('"' == c) quote_b = true;
            else if (',' == c) { add_v(a_ai, data_s); data_s = ""; }
            else data_s += c;
        }
        add_v(a_ai, data_s);
    }

    // 0 when the relation asked for (greater_ii, equal_ii, less_ii) holds, 1 when not, 9 when a
    // number can't be read. op_ni.s gets the operator.
    public int compare(ii_zz_l op_ni, string s1_si, char type_ci, int greater_ii, int equal_ii, int less_ii, string s2_si) {
        op_ni.s = (1 == less_ii ? "<" : "") + (1 == greater_ii ? ">" : "") + (1 == equal_ii ? "=" : "");
        int rc;
        if (equal_b(type_ci, '+', '-', 'F')) {
            s1_si = equal_b(trim_s(s1_si), "") ? "0" : trim_s(s1_si);
            s2_si = equal_b(trim_s(s2_si), "") ? "0" : trim_s(s2_si);
            if ('F' == type_ci) {
                double o1 = to_double_o(s1_si, 0, 1);
                if (!return_b) return 9;
                rc = o1.CompareTo(to_double_o(s2_si, 0, 1));
            } else {
                decimal d1 = to_decimal_d(s1_si, '-', 0, 1);
                if (!return_b) return 9;
                rc = d1.CompareTo(to_decimal_d(s2_si, '-', 0, 1));
            }
            if (!return_b) return 9;
        } else rc = string.CompareOrdinal(s1_si ?? "", s2_si ?? "");
        return ((0 < rc && 1 == greater_ii) || (0 == rc && 1 == equal_ii) || (0 > rc && 1 == less_ii)) ? 0 : 1;
    }

    // 0-15, -1 for a character that is no hex digit
    public int hex(char c_ci) {
        return ('0' <= c_ci && '9' >= c_ci) ? c_ci - '0' : ('A' <= to_upper_c(c_ci) && 'F' >= to_upper_c(c_ci)) ? to_upper_c(c_ci) - 'A' + 10 : -1;
    }

    public int kind_code(char c_ci) {
        if (char.IsSurrogate(c_ci)) return SURROGATE;
        UnicodeCategory category_n = char.GetUnicodeCategory(c_ci);
        if (UnicodeCategory.NonSpacingMark == category_n || UnicodeCategory.EnclosingMark == category_n
         || UnicodeCategory.SpacingCombiningMark == category_n || '\u200D' == c_ci) return UNION;
        if (' ' > c_ci || '\u007F' == c_ci) return 0;
        return (0x80 > c_ci || ('\uFF61' <= c_ci && '\uFFDC' >= c_ci) || ('\uFFE8' <= c_ci && '\uFFEE' >= c_ci)) ? 1 : 2;
    }
    // Display width: half width 1, full width 2; a pair counts on its first half, a UNION character 0.
    public int form_length(char c_ci) {
        int kind_i = kind_code(c_ci);
        return SURROGATE == kind_i ? (char.IsHighSurrogate(c_ci) ? 2 : 0) : UNION == kind_i ? 0 : 0 == kind_i ? 1 : kind_i;
    }
    public int form_length(ii_zz_l i_ni, char c_ci) { return form_length(c_ci); }
    public int form_length(string s_si) {
        int i_i = 0;
        foreach (char c in s_si ?? "") i_i += form_length(c);
        return i_i;
    }
    // Cut to at most length_ii display units; shorter text comes back unchanged.
    public string set_form_length_s(string s_si, int length_ii) {
        int i = 0, w_i = 0;
        for (; length(s_si) > i && length_ii >= w_i + form_length(get_c(s_si, i)); i++) w_i += form_length(get_c(s_si, i));
        return substring_s(s_si, 0, i);
    }
    // Characters as a reader sees them: a pair and its UNION characters are one.
    public int unicode_length(string s_si) { return new StringInfo(s_si ?? "").LengthInTextElements; }
    // NAME[position;length]: position from 1, or from the end when negative; length -1 = to the end.
    // unicode_sw 1 counts characters as unicode_length does, 0 as length does.
    public string set_unicode_s(string s_si, int position_ii, int length_ii, int unicode_sw_ii) {
        StringInfo info_n = new StringInfo(s_si ?? "");
        int count_i = 1 == unicode_sw_ii ? info_n.LengthInTextElements : length(s_si);
        int start_i = 0 < position_ii ? position_ii - 1 : count_i + position_ii;
        if (0 > start_i) start_i = 0;
        if (start_i >= count_i || 0 == length_ii) return "";
        int n_i = (0 > length_ii || start_i + length_ii > count_i) ? count_i - start_i : length_ii;
        return 1 == unicode_sw_ii ? info_n.SubstringByTextElements(start_i, n_i) : substring_s(s_si, start_i, n_i);
    }

    // One argument of a command line as process runs it: on Linux /bin/sh takes it in single quotes
    // (a pass or a name may hold $, ' or ;); on Windows it is quoted when it holds a blank or a quote.
    public string arg_set_s(string s_si) {
        s_si = s_si ?? "";
        if ('U' == os_c) return shell_s(s_si);
        return -1 == index_any(s_si, new char[] { ' ', '\t', '"' }) ? s_si : "\"" + replace_s(s_si, "\"", "\\\"") + "\"";
    }
    // Code 39 text between its start and stop marks "*"; "" when a character is not in Code 39.
    public string code39_s(string s_si) {
        s_si = upper_s(s_si);
        foreach (char c in s_si) if (-1 == index("0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%", c)) return "";
        return "*" + s_si + "*";
    }
    // JAN (EAN) code of 8 or 13 digits: 7 or 12 digits get their check digit, 8 or 13 get it put right.
    public string jan_s(string s_si) {
        s_si = trim_s(s_si);
        foreach (char c in s_si) if ('0' > c || '9' < c) return "";
        if (equal_b(length(s_si), 8, 13)) s_si = substring_s(s_si, 0, length(s_si) - 1);
        if (!equal_b(length(s_si), 7, 12)) return "";
        int sum_i = 0;
        for (int i = 0; length(s_si) > i; i++) sum_i += (get_c(s_si, length(s_si) - 1 - i) - '0') * (0 == i % 2 ? 3 : 1);
        return s_si + (10 - sum_i % 10) % 10;
    }
    // Modulus 11 check digit (weights 2 to 7 from the right, remainder 0 or 1 gives 0) appended.
    public string digit11_s(string s_si) {
        s_si = trim_s(s_si);
        if (0 == length(s_si)) return "";
        int sum_i = 0;
        for (int i = 0; length(s_si) > i; i++) {
            char c = get_c(s_si, length(s_si) - 1 - i);
            if ('0' > c || '9' < c) return "";
            sum_i += (c - '0') * (2 + i % 6);
        }
        return s_si + (1 >= sum_i % 11 ? 0 : 11 - sum_i % 11);
    }
    // The next code: the last digit or letter counts up and carries, "A09" gives "A10", "Z9" gives "AA0".
    public string next_s(string s_si) {
        char[] c_cx = (s_si ?? "").ToCharArray();
        int i = c_cx.Length - 1;
        for (; 0 <= i; i--) {
            char c = c_cx[i];
            if ('9' == c) c_cx[i] = '0';
            else if ('Z' == c) c_cx[i] = 'A';
            else if ('z' == c) c_cx[i] = 'a';
            else if (('0' <= c && '8' >= c) || ('A' <= c && 'Y' >= c) || ('a' <= c && 'y' >= c)) { c_cx[i]++; break; }
            else continue;
            if (0 == i || !char.IsLetterOrDigit(c_cx[i - 1])) {
                string s = new string(c_cx);
                return s.Insert(i, '0' == c_cx[i] ? "1" : 'A' == c_cx[i] ? "A" : "a");
            }
        }
        return new string(c_cx);
    }
    // Half width to full width: ASCII, the blank and the half-width kana (with their sound marks).
    public string full_size_s(string s_si) {
        System.Text.StringBuilder s_n = new System.Text.StringBuilder();
        for (int i = 0; length(s_si) > i; i++) {
            char c = get_c(s_si, i);
            if (' ' == c) s_n.Append('\u3000');
            else if ('!' <= c && '~' >= c) s_n.Append((char)(c + 0xFEE0));
            else if ('\uFF61' <= c && '\uFF9F' >= c) {
                int n_i = equal_b(get_c(s_si, i + 1), '\uFF9E', '\uFF9F') ? 2 : 1;
                s_n.Append(substring_s(s_si, i, n_i).Normalize(System.Text.NormalizationForm.FormKC));
                i += n_i - 1;
            } else s_n.Append(c);
        }
        return s_n.ToString();
    }

    // (b) conversion
    // mode_ci '+' digits (0 allowed), '-' with a sign, '0' digits above 0. A bad text gives
    // default_ii and return_b false; report_ii 1 also puts the message in err_s.
    public int to_int(string s_si, char mode_ci, int default_ii, int report_ii) {
        int i;
        return_b = int.TryParse(s_si, '-' == mode_ci ? NumberStyles.AllowLeadingSign : NumberStyles.None,
            CultureInfo.InvariantCulture, out i) && ('0' != mode_ci || 0 < i);
        if (return_b) return i;
        if (1 == report_ii) err_s = "not numeric(" + s_si + ")";
        return default_ii;
    }
    public int to_int(string s_si) { return to_int(trim_s(s_si), '-', 0, 0); }
    // the digit '0' to '9'
    public int to_int(char c_ci) { return to_int("" + c_ci, '+', 0, 0); }
    public int to_int(string s_si, int base_ii) {
        try {
            return_b = true;
            return Convert.ToInt32(s_si, base_ii);
        } catch (Exception) {
            return_b = false;
            return 0;
        }
    }
    // mode_ci '-' allows a sign, '+' does not. An empty text gives the default (PROGRAM's read of no
    // row, a short CSV line or SQL row set numeric names from "").
    public decimal to_decimal_d(string s_si, char mode_ci, decimal default_di, int report_ii) {
        decimal d;
        if (return_b = equal_b(trim_s(s_si), "")) return default_di;
        return_b = decimal.TryParse(s_si, NumberStyles.AllowDecimalPoint | ('-' == mode_ci ? NumberStyles.AllowLeadingSign : 0),
            CultureInfo.InvariantCulture, out d);
        if (return_b) return d;
        if (1 == report_ii) err_s = "not numeric(" + s_si + ")";
        return default_di;
    }
    public double to_double_o(string s_si, double default_oi, int report_ii) {
        double o;
        if (return_b = equal_b(trim_s(s_si), "")) return default_oi;
        return_b = double.TryParse(s_si, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | NumberStyles.AllowExponent,
            CultureInfo.InvariantCulture, out o) && !double.IsInfinity(o);
        if (return_b) return o;
        if (1 == report_ii) err_s = "not numeric(" + s_si + ")";
        return default_oi;
    }
    public decimal decimal_d(int i_ii) { return i_ii; }
    public string to_string_s(int i_ii) { return i_ii.ToString(CultureInfo.InvariantCulture); }
    // zero-padded to width_ii digits
    public string to_string_s(int i_ii, int width_ii) { return i_ii.ToString("D" + Math.Max(0, width_ii), CultureInfo.InvariantCulture); }
    public string to_string_s(char c_ci) { return "" + c_ci; }
    public string to_string_s(double o_oi) { return o_oi.ToString(CultureInfo.InvariantCulture); }
    public string to_string_s(decimal d_di) { return d_di.ToString(CultureInfo.InvariantCulture); }
    // Drops the zeros after the decimal point: "1.50" gives "1.5", "2.00" gives "2".
    public string numeric_revision_s(string s_si) {
        if (-1 == index(s_si, '.')) return s_si;
        s_si = s_si.TrimEnd('0').TrimEnd('.');
        return equal_b(s_si, "", "-") ? "0" : s_si;
    }
    public System.Text.Encoding Encoding_n(string encoding_si) {
        try {
            return equal_b(trim_s(encoding_si), "") ? System.Text.Encoding.Default
                                                    : System.Text.Encoding.GetEncoding(trim_s(encoding_si));
        } catch (Exception) {
            return null;
        }
    }
    public string to_utf8_s(byte[] s_yxi, int start_ii, int count_ii) {
        return 0 >= count_ii ? "" : System.Text.Encoding.UTF8.GetString(s_yxi, start_ii, count_ii);
    }
    public byte[] to_utf8_yx(string s_si) { return System.Text.Encoding.UTF8.GetBytes(s_si ?? ""); }

    // (c) date and time: date_time_s(..., 0) is the 17-character stamp yyyyMMddHHmmssfff
    public string date_time_now_s() {
        return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
    }
    public string date_time_s(DateTime DateTime_ni, int mode_ii) {
        return DateTime_ni.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
    }
    public string date_time_s(string s_si, int mode_ii) {
        DateTime DateTime_n;
        return DateTime.TryParse(s_si, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime_n)
            ? date_time_s(DateTime_n, mode_ii) : "";
    }
    // "HHmmss" one second earlier; 000000 gives 235959.
    public string before_one_sec_s(string hhmmss_si) {
        DateTime DateTime_n;
        if (!DateTime.TryParseExact(hhmmss_si, "HHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime_n))
            return hhmmss_si;
        return DateTime_n.AddSeconds(-1).ToString("HHmmss", CultureInfo.InvariantCulture);
    }
    // A stamp of 8 to 17 digits, or numbers between separators (year first when it has 4 digits,
    // else in the order of date_ymd_s), as the 17-character stamp; null when it is no real date.
    // time_bo tells whether a time was given.
    string stamp_s(string s_si, out bool time_bo) {
        string[] s_sx = System.Text.RegularExpressions.Regex.Split(trim_s(s_si), "[^0-9]+");
        time_bo = false;
        if (1 == count(s_sx)) {
            if (8 > length(s_sx[0]) || 17 < length(s_sx[0])) return null;
            time_bo = 8 < length(s_sx[0]);
            s_si = pad_end_s(s_sx[0], 17, '0');
        } else {
            if (3 > count(s_sx) || 7 < count(s_sx)) return null;
            int y = 4 == length(s_sx[0]) || equal_b(date_ymd_s, "Y") ? 0 : 2, m = 0 == y ? 1 : equal_b(date_ymd_s, "M") ? 0 : 1;
            s_si = pad_start_s(s_sx[y], 4, '0') + pad_start_s(s_sx[m], 2, '0') + pad_start_s(s_sx[3 - y - m], 2, '0');
            for (int i = 3; 6 > i; i++) s_si += pad_start_s(count(s_sx) > i ? s_sx[i] : "", 2, '0');
            s_si += pad_end_s(count(s_sx) > 6 ? s_sx[6] : "", 3, '0');
            time_bo = 3 < count(s_sx);
        }
        DateTime DateTime_n;
        return 17 == length(s_si) && DateTime.TryParseExact(s_si, "yyyyMMddHHmmssfff", CultureInfo.InvariantCulture,
            DateTimeStyles.None, out DateTime_n) ? s_si : null;
    }
    // mode 1 shows the date in the order of date_ymd_s with date_sep_s ("2024-01-31 12:34:56");
    // mode 2 is the text SQL takes ("2024-01-31 12:34:56.789"). Text that is no date stays as it is.
    public string date_time_edit_s(string s_si, int mode_ii) {
        bool time_b;
        string s = stamp_s(s_si, out time_b);
        if (null == s) return s_si ?? "";
        string y = substring_s(s, 0, 4), m = substring_s(s, 4, 2), d = substring_s(s, 6, 2),
            time_s = substring_s(s, 8, 2) + ":" + substring_s(s, 10, 2) + ":" + substring_s(s, 12, 2);
        if (1 != mode_ii) return y + "-" + m + "-" + d + " " + time_s + "." + substring_s(s, 14, 3);
        return (equal_b(date_ymd_s, "M") ? m + date_sep_s + d + date_sep_s + y : equal_b(date_ymd_s, "D")
            ? d + date_sep_s + m + date_sep_s + y : y + date_sep_s + m + date_sep_s + d) + (time_b ? " " + time_s : "");
    }
    // yyyyMMdd, or "" when it is no real date
    public string date_good_s(string s_si, int mode_ii) {
        bool time_b;
        return substring_s(stamp_s(s_si, out time_b), 0, 8);
    }
    // the 17-character stamp, or "" when it is no real date and time
    public string date_time_good_s(string s_si) {
        bool time_b;
        return stamp_s(s_si, out time_b) ?? "";
    }

    // (d) files, paths, processes
    public string environment_s(string name_si) { return Environment.GetEnvironmentVariable(name_si); }
    public string machine_name_s() { return Environment.MachineName; }
    public string user_name_s() { return Environment.UserName; }
    public string drives_s() { return string.Join(",", Environment.GetLogicalDrives()); }
    public void sleep_v(int milli_ii) { System.Threading.Thread.Sleep(milli_ii); }
    public void beep_v() {
        try {
            Console.Beep();
        } catch (Exception) {
        }
    }

    // The installation root <drive>/I, without a separator at the end.
    public string server_file_path_s() { return os_drive_s + dir_s + "I"; }
    // The root of the SHARE names, which have no _REAL/_TEST folder of their own.
    public string server_i_file_path_s() { return server_file_path_s(); }
    public string get_bin_path_s() { return server_file_path_s() + dir_s + "BIN" + dir_s; }

    // The temporary folder of a program (made when missing) followed by tail_si; null when it can't be made.
    public string get_tmp_path_s(string tail_si, string program_si = null) {
        string path_s = server_file_path_s() + dir_s + "TMP" + dir_s + (program_si ?? main_program_s);
        try {
            Directory.CreateDirectory(path_s);
        } catch (Exception e) {
            err_s = message_s(e);
            return null;
        }
        return path_s + tail_si;
    }

    public void log_file_v(int level_ii, string message_si, string file_si) {
        string path_s = get_tmp_path_s(dir_s);
        if (null == path_s) return;
        lock (this) {
            try {
                File.AppendAllText(path_s + file_si, date_time_s(date_time_now_s(), 0) + " " + level_ii + " "
                    + message_si + Environment.NewLine);
            } catch (Exception) {
            }
        }
    }

    // Writes one line: mode_si "ADD" appends, "OT" overwrites, else the file must be new;
    // encoding_si "<name>,W" ends the line with CR LF, ",U" with LF.
    public bool write_b(string file_si, string mode_si, string encoding_si, string s_si) {
        string[] s_sx = split_sx(encoding_si, ',');
        string name_s = trim_s(s_sx[0]), end_s = 1 < count(s_sx) ? upper_s(trim_s(s_sx[1])) : "";
        System.Text.Encoding Encoding_u = Encoding_n(equal_b(name_s, "/") ? "" : name_s);
        if (null == Encoding_u) {
            err_s = "Bad Encoding(" + encoding_si + ")";
            return false;
        }
        try {
            using (StreamWriter StreamWriter_n = new StreamWriter(File.Open(file_si, equal_b(mode_si, "ADD") ? FileMode.Append
                : equal_b(mode_si, "OT") ? FileMode.Create : FileMode.CreateNew, FileAccess.Write, FileShare.Read), Encoding_u))
                StreamWriter_n.Write(s_si + (equal_b(end_s, "U") || (equal_b(end_s, "") && 'W' != os_c) ? "\n" : "\r\n"));
        } catch (Exception e) {
            err_s = message_s(e);
            return false;
        }
        return true;
    }

    // false when the text holds "..", so that no path can leave its folder.
    public bool dot_dot_check_b(string s_si) {
        if (-1 == index(s_si ?? "", "..")) return true;
        err_s = "../ found(" + s_si + ")";
        return false;
    }

    // err_si ("COMMAND{") starts the message in err_s.
    public bool delete_file_b(string file_si, string err_si) {
        try {
            File.Delete(file_si);
        } catch (Exception e) {
            err_s = err_si + file_si + "}" + message_s(e);
            return false;
        }
        return true;
    }
    public bool delete_dir_b(string dir_si, string err_si) {
        try {
            if (Directory.Exists(dir_si)) Directory.Delete(dir_si, true);
        } catch (Exception e) {
            err_s = err_si + dir_si + "}" + message_s(e);
            return false;
        }
        return true;
    }
    public bool make_directory_b(string dir_si, string err_si) {
        try {
            Directory.CreateDirectory(dir_si);
        } catch (Exception e) {
            err_s = err_si + dir_si + "}" + message_s(e);
            return false;
        }
        return true;
    }
    public bool copy_file_b(string from_si, string to_si, string err_si) {
        try {
            File.Copy(from_si, to_si, true);
        } catch (Exception e) {
            err_s = err_si + from_si + "," + to_si + "}" + message_s(e);
            return false;
        }
        return true;
    }

    // A command line through the shell: cmd.exe /c on 'W', /bin/sh -c on 'U'. 0 = OK.
    public int command(string command_si) {
        return run('W' == os_c ? "cmd.exe" : "/bin/sh", ('W' == os_c ? "/c " + command_si : "-c " + shell_s(command_si)), true, null);
    }
    // Starts exe_si (a .EXE under mono on 'U') through the shell; waits for its end when wait_bi.
    public int process(string exe_si, string args_si, bool wait_bi) {
        string s = ('U' == os_c && ends_with_b(upper_s(exe_si), ".EXE") ? "mono " : "") + "\"" + exe_si + "\" " + args_si;
        return run('W' == os_c ? "cmd.exe" : "/bin/sh", 'W' == os_c ? "/c \"" + s + "\"" : "-c " + shell_s(s), wait_bi, null);
    }

    // Runs <name>.BAT (cmd.exe) or <name>.sh (/bin/sh) from the BIN folder; command_si is the name
    // and its arguments. The output goes to <work>.TXT in the TIME temporary folder, which
    // SERVER_GET TMP can fetch.
    public int server_bat(string work_si, string command_si) {
        int i = index(command_si, ' ');
        string name_s = -1 == i ? command_si : substring_s(command_si, 0, i),
            arg_s = -1 == i ? "" : substring_s(command_si, i + 1);
        string bat_s = get_bin_path_s() + name_s + ('W' == os_c ? ".BAT" : ".sh");
        if (!File.Exists(bat_s)) {
            err_s = "not found(" + bat_s + ")";
            return 5;
        }
        string out_s = get_tmp_path_s(dir_s, "TIME");
        return run('W' == os_c ? "cmd.exe" : "/bin/sh",
            'W' == os_c ? "/c \"\"" + bat_s + "\" " + arg_s + "\"" : shell_s(bat_s) + " " + arg_s, true,
            null == out_s ? null : out_s + work_si + ".TXT");
    }

    // one argument for /bin/sh in single quotes
    string shell_s(string s_si) { return "'" + replace_s(s_si, "'", "'\\''") + "'"; }

    // Starts file_si with args_si; waits for its end when wait_bi. 0 = OK, 5 = error in err_s.
    int run(string file_si, string args_si, bool wait_bi, string out_si) {
        try {
            System.Diagnostics.ProcessStartInfo info_n = new System.Diagnostics.ProcessStartInfo(file_si, args_si);
            info_n.UseShellExecute = false;
            info_n.RedirectStandardOutput = info_n.RedirectStandardError = wait_bi;
            using (System.Diagnostics.Process process_n = System.Diagnostics.Process.Start(info_n)) {
                if (!wait_bi) return 0;
                System.Threading.Tasks.Task<string> out_n = process_n.StandardOutput.ReadToEndAsync();
                string error_s = process_n.StandardError.ReadToEnd();
                process_n.WaitForExit();
                if (null != out_si) File.WriteAllText(out_si, out_n.Result + error_s);
                if (0 == process_n.ExitCode) return 0;
                err_s = "rc=" + process_n.ExitCode + " " + trim_s(error_s);
                return 5;
            }
        } catch (Exception e) {
            err_s = file_si + " " + message_s(e);
            return 5;
        }
    }
}
