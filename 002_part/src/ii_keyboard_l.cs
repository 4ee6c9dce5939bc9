using System;
using System.Collections;
using System.Windows.Forms;

/// <summary>
/// The one-field editor of a program: keyboard_v starts editing a field, key_down_v takes the
/// keys. The text is kept in data_s and written to the field when a key ends the field.
/// </summary>
public class ii_keyboard_l {
    ii_z_l z_n;
    ii_z_mt_l z_mt_n;
    public ii_data_l data_n = null;
    public string data_s = "";
    public string kind_s = "";
    public int line;
    public int column;
    public int line_offset;
    public int column_offset;
    public int caret_i = 0;
    public int sw_caret = 0;

    public ii_keyboard_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        z_n = z_ni;
        z_mt_n = z_mt_ni;
    }

    /// <summary>
    /// Starts editing data_ni at its place plus the line and column offsets, with the caret at
    /// caret_ii. sw_caret_keep_ii non-zero (back after an error) keeps the text and caret that
    /// were refused.
    /// </summary>
    public void keyboard_v(ii_data_l data_ni, int line_ii, int column_ii, int caret_ii,
        int sw_caret_keep_ii, string kind_si) {
        int sw_keep_i = (0 != sw_caret_keep_ii && data_n == data_ni) ? 1 : 0;
        if (0 == sw_keep_i) {
            data_s  = data_ni.data_s;
            caret_i = caret_ii;
        }
        data_n = data_ni;
        kind_s = kind_si;
        line_offset   = line_ii;
        column_offset = column_ii;
        line   = data_ni.line + line_ii;
        column = data_ni.column + column_ii;
        if (caret_i > z_n.length(data_s)) { caret_i = z_n.length(data_s); }
        z_mt_n.sw_keyboard = 1;
        z_mt_n.sw_on_keyboard = sw_keep_i;
        display_v();
        caret_v(1);
    }

    /// <summary>
    /// Takes a key. Editing keys change the text and answer 1 (the field waits for more); the
    /// characters come through key_press_v. Return, Tab, Escape, Up, Down, PageUp, PageDown, and
    /// Left, Right, Home, End when the caret cannot move, end the field and answer 0: a changed
    /// text is checked with set_i and written to the field (Escape drops it); a refused text sets
    /// sw_err and err_s.
    /// </summary>
    public int key_down_v(Keys keys_ni, bool shift_bi, bool control_bi) {
        if (null == data_n || 0 == z_mt_n.sw_keyboard) { return 1; }
        switch (keys_ni) {
        case Keys.Return: case Keys.Tab: case Keys.Escape: case Keys.Up: case Keys.Down:
        case Keys.PageUp: case Keys.PageDown:
            break;
        case Keys.Left:
            if (0 < caret_i) { caret_i--; caret_v(1); return 1; }
            break;
        case Keys.Right:
            if (z_n.length(data_s) > caret_i) { caret_i++; caret_v(1); return 1; }
            break;
        case Keys.Home:
            if (0 < caret_i) { caret_i = 0; caret_v(1); return 1; }
            break;
        case Keys.End:
            if (z_n.length(data_s) > caret_i) { caret_i = z_n.length(data_s); caret_v(1); return 1; }
            break;
        case Keys.Back:
            if (0 < caret_i) { caret_i--; edit_v(z_n.substring_s(data_s, 0, caret_i) + z_n.substring_s(data_s, caret_i + 1)); }
            return 1;
        case Keys.Delete:
            if (z_n.length(data_s) > caret_i) { edit_v(z_n.substring_s(data_s, 0, caret_i) + z_n.substring_s(data_s, caret_i + 1)); }
            return 1;
        default:
            return 1;
        }
        caret_v(0);
        z_mt_n.sw_keyboard = 0;
        if (Keys.Escape == keys_ni || 0 == z_mt_n.sw_on_keyboard) { return 0; }
        if (0 != data_n.set_i(data_s, z_n)) {
            z_mt_n.sw_err = z_n.SW_ERROR;
        } else if (!z_n.equal_b(z_n.get_c(data_n.type1_s, 0), '+', '-', 'F')
        && 0 < data_n.length2 && 0 < z_n.length(data_s) && data_n.length2 > z_n.length(data_s)) {
            z_n.err_s = "length under[" + data_n.name_s + "=" + data_s + "]" + data_n.length2;
            z_mt_n.sw_err = z_n.SW_ERROR;
        }
        return 0;
    }

    /// <summary>Shows (non-zero) or hides (0) the caret.</summary>
    public void caret_v(int sw_ii) {
        sw_caret = sw_ii;
        if (null != z_mt_n.sc_n) { z_mt_n.sc_n.Invalidate(); }
    }

    /// <summary>
    /// Types a text into the field: sw_ii 1 replaces the text, 0 inserts at the caret. The field
    /// takes it as it is.
    /// </summary>
    public void auto_v(int sw_ii, string s_si) {
        if (null == data_n) { return; }
        caret_i = (1 == sw_ii ? 0 : caret_i) + z_n.length(s_si);
        edit_v(1 == sw_ii ? s_si : z_n.substring_s(data_s, 0, caret_i - z_n.length(s_si)) + s_si + z_n.substring_s(data_s, caret_i - z_n.length(s_si)));
        data_n.data_s = data_s;
    }

    /// <summary>The caret's cell: the field's place plus the width of the text before it.</summary>
    public int caret_column() {
        return column + z_n.form_length(z_n.substring_s(data_s, 0, caret_i));
    }

    /// <summary>
    /// Takes the character that a key typed, as Windows Forms gives it (KeyPress), whatever the
    /// layout or input method; control characters belong to key_down_v. It goes in at the caret
    /// while the text fits the field's cells. Answers 1, as the field waits for more.
    /// </summary>
    public int key_press_v(char c_ci) {
        if (null == data_n || 0 == z_mt_n.sw_keyboard || char.IsControl(c_ci)) { return 1; }
        // The first character typed at the start of the field replaces its text.
        string s = (0 == z_mt_n.sw_on_keyboard && 0 == caret_i) ? "" : data_s;
        s = z_n.substring_s(s, 0, caret_i) + c_ci + z_n.substring_s(s, caret_i);
        if (length_max() < z_n.form_length(s)) { return 1; }
        caret_i++;
        edit_v(s);
        return 1;
    }

    // Numbers are typed with sign and point, so they may fill the display width.
    int length_max() {
        if (z_n.equal_b(z_n.get_c(data_n.type1_s, 0), '+', '-') || 0 == data_n.length1) { return data_n.length0; }
        return data_n.length1;
    }

    void edit_v(string s_si) {
        data_s = s_si;
        z_mt_n.sw_on_keyboard = 1;
        display_v();
        caret_v(1);
    }

    // The text in the field's cells, masked for type2 '*'.
    void display_v() {
        if (null == z_mt_n.program_n) { return; }
        z_mt_n.program_n.paint_list_n.add_v(
            '*' == data_n.type2_c ? z_n.pad_end_s("", z_n.form_length(data_s), '*') : data_s,
            line, column, data_n.length0, data_n.font_s, data_n.Font_n, data_n.Brush_n, z_n, z_mt_n);
    }
}
