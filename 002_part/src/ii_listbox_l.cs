using System;
using System.Collections;
using System.Windows.Forms;

/// <summary>
/// The list under the current field for its check2_s: either "code,label,..." pairs (CHECK2,
/// sw 1) or a SELECT of code[,comment] built for the LISTBOX dictionary kinds (sw 2). data_a
/// holds the entries, offset values each; sw 0 means no list is shown.
/// </summary>
public class ii_listbox_l {
    ii_z_l z_n;
    ii_z_mt_l z_mt_n;
    public int sw = 0;
    public ArrayList data_a = new ArrayList();
    public int offset = 2;
    public string comment_s = "";
    public int select_i = -1;
    public int top_i = 0;
    public readonly int LINE_MAX = 8;
    public ii_paint_list_l paint_list_n;
    ii_data_l list_data_n = null;
    int line;
    int column;

    public ii_listbox_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        z_n = z_ni;
        z_mt_n = z_mt_ni;
        paint_list_n = new ii_paint_list_l(z_mt_ni);
    }

    /// <summary>
    /// Shows the list of the current field below it (above it when the form ends first), placed
    /// at the field plus the offsets. keys_ni is the key the field was reached with; Keys.None
    /// redraws the list already shown for the field. The entry equal to the field's value is
    /// selected, and comment_s gets its label (or the label of a single entry). Answers 9 when
    /// the SELECT fails, else 0.
    /// </summary>
    public int listbox(int line_ii, int column_ii, Keys keys_ni) {
        ii_data_l data_n = z_mt_n.program_n.now_n;
        string s = z_n.trim_s(data_n.check2_s);
        if (Keys.None != keys_ni || 0 == sw || list_data_n != data_n) {
            clear_v();
            list_data_n = data_n;
            if (z_n.equal_b(s, "")) { return 0; }
            if (z_n.starts_with_b(z_n.upper_s(s), "SELECT ")) {
                if (0 != z_mt_n.sql_n.sql_usr(data_a, z_mt_n.edit_s(s), z_n.inp_out_s)) { return 9; }
                offset = 1 > z_n.db_column_cnt ? 1 : z_n.db_column_cnt;
                sw = 2;
            } else {
                string[] sx = z_n.split_sx(s, ',');
                offset = 2;
                for (int i = 0; z_n.count(sx) > i; i++) { z_n.add_v(data_a, z_n.trim_s(sx[i])); }
                if (1 == z_n.count(data_a) % 2) { z_n.add_v(data_a, ""); }
                sw = 1;
            }
            if (0 == z_n.count(data_a)) { sw = 0; return 0; }
            select_v(data_n.data_s);
            comment_s = comment_s_of(-1 != select_i ? select_i : (offset == z_n.count(data_a) ? 0 : -1));
        }
        line   = data_n.line + line_ii + 1;
        column = data_n.column + column_ii;
        int rows_i = Math.Min(LINE_MAX, z_n.count(data_a) / offset);
        if (line + rows_i - 1 > z_mt_n.program_n.form_y_max && rows_i < line - 1) { line -= rows_i + 1; }
        display_v();
        return 0;
    }

    /// <summary>
    /// Takes a key while the list is shown. Up, Down, PageUp and PageDown move the selection and
    /// answer false. Return and Tab put the selected code into the field (comment_s gets its
    /// label) and end the field through the keyboard. Any other key goes to the keyboard, and typed
    /// characters come through key_press_v. True means the field has ended.
    /// </summary>
    public bool key_down_b(Keys keys_ni) {
        Keys code_n = keys_ni & Keys.KeyCode;
        int max_i = z_n.count(data_a) / offset - 1;
        switch (code_n) {
        case Keys.Up:       select_i = 0 < select_i ? select_i - 1 : 0;                        break;
        case Keys.Down:     select_i = max_i > select_i ? select_i + 1 : max_i;                break;
        case Keys.PageUp:   select_i = LINE_MAX < select_i ? select_i - LINE_MAX : 0;          break;
        case Keys.PageDown: select_i = max_i > select_i + LINE_MAX ? select_i + LINE_MAX : max_i; break;
        case Keys.Return: case Keys.Tab:
            comment_s = comment_s_of(select_i);
            if (-1 != select_i) {
                z_mt_n.program_n.keyboard_n.auto_v(1, (string)z_n.get_n(data_a, select_i * offset));
            }
            clear_v();
            return 0 == z_mt_n.program_n.keyboard_n.key_down_v(code_n, false, false);
        default:
            // An edited text moves the selection to the entry it equals.
            if (0 != z_mt_n.program_n.keyboard_n.key_down_v(code_n, false, false)) {
                select_v(z_mt_n.program_n.keyboard_n.data_s);
                display_v();
                return false;
            }
            clear_v();
            return true;
        }
        if (select_i < top_i) { top_i = select_i; }
        if (select_i >= top_i + LINE_MAX) { top_i = select_i - LINE_MAX + 1; }
        display_v();
        return false;
    }

    /// <summary>
    /// Takes a typed character (KeyPress) while the list is shown: it goes to the keyboard, and the
    /// selection moves to the entry the text equals.
    /// </summary>
    public void key_press_v(char c_ci) {
        z_mt_n.program_n.keyboard_n.key_press_v(c_ci);
        select_v(z_mt_n.program_n.keyboard_n.data_s);
        display_v();
    }

    /// <summary>Takes the list off the screen.</summary>
    public void clear_v() {
        sw = 0;
        z_n.clear_v(data_a);
        z_n.clear_v(paint_list_n.a);
        paint_list_n.on_paint_v(z_n, z_mt_n);
    }

    // Up to LINE_MAX rows "code label" from top_i, the selected one in 'L', the others in 'W'.
    void display_v() {
        int width_i = 1;
        for (int i = 0; z_n.count(data_a) > i; i += offset) {
            int len_i = z_n.form_length(text_s(i / offset));
            if (width_i < len_i) { width_i = len_i; }
        }
        z_n.clear_v(paint_list_n.a);
        for (int i = top_i; z_n.count(data_a) / offset > i && top_i + LINE_MAX > i; i++) {
            paint_list_n.add_v(text_s(i), line + i - top_i, column, width_i, z_n.font_s, z_n.Font_n,
                z_n.Brush_n(i == select_i ? 'L' : 'W'), z_n, z_mt_n);
        }
    }

    void select_v(string s_si) {
        select_i = -1;
        top_i = 0;
        for (int i = 0; z_n.count(data_a) > i; i += offset) {
            if (z_n.equal_b((string)z_n.get_n(data_a, i), s_si)) { select_i = i / offset; break; }
        }
        if (select_i >= LINE_MAX) { top_i = select_i - LINE_MAX + 1; }
    }

    string comment_s_of(int i_ii) {
        return (-1 == i_ii || 2 > offset) ? "" : (string)z_n.get_n(data_a, i_ii * offset + 1);
    }

    string text_s(int i_ii) {
        return (string)z_n.get_n(data_a, i_ii * offset)
            + (1 < offset ? " " + (string)z_n.get_n(data_a, i_ii * offset + 1) : "");
    }
}
