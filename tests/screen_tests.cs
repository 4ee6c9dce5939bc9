using System.Windows.Forms;
using Xunit;

// The screen layer without a window: key mapping and field editing, and the layout of a script
// without FORM lines.
public class screen_tests {
    ii_z_l z_n = new ii_z_l("MENU");
    ii_z_mt_l z_mt_n;
    ii_program_l program_n;

    public screen_tests() {
        z_mt_n = new ii_z_mt_l(z_n);
        z_mt_n.program_list_n = new ii_program_list_l(z_n, z_mt_n);
        program_n = z_mt_n.program_n;
    }

    ii_data_l field_n(string name_si, string title_si, string type_si, int length_ii) {
        ii_data_l data_n = new ii_data_l(name_si, "", type_si, 0, 0, length_ii, length_ii, 0, z_n);
        data_n.title_s = title_si;
        z_n.add_v(program_n.data_a, data_n);
        return data_n;
    }

    string text_at_s(int line_ii, int column_ii) {
        foreach (ii_data_l data_n in program_n.paint_list_n.a)
            if (data_n.line == line_ii && data_n.column == column_ii) return data_n.data_s;
        return null;
    }

    [Fact]
    public void keys_type_characters_and_end_fields() {
        Assert.Equal(new char[] { 'a', 'A', '2', '@', '5', '_', '.', '\0' }, new char[] {
            ii_keyboard_l.key_c(Keys.A, false), ii_keyboard_l.key_c(Keys.A, true), ii_keyboard_l.key_c(Keys.D2, false),
            ii_keyboard_l.key_c(Keys.D2, true), ii_keyboard_l.key_c(Keys.NumPad5, false), ii_keyboard_l.key_c(Keys.OemMinus, true),
            ii_keyboard_l.key_c(Keys.Decimal, false), ii_keyboard_l.key_c(Keys.F1, false) });
        ii_keyboard_l keyboard_n = program_n.keyboard_n;
        ii_data_l qty_n = new ii_data_l("QTY", "12", "+", 5, 10, 4, 3, 0, z_n);
        keyboard_n.keyboard_v(qty_n, 1, 0, 0, 0, "DATA");
        foreach (Keys k in new Keys[] { Keys.D3, Keys.D4, Keys.Back, Keys.D5, Keys.D6, Keys.D7, Keys.D8, Keys.D9 })
            Assert.Equal(1, keyboard_n.key_down_v(k, false, false));
        Assert.Equal("3567", text_at_s(6, 10));       // the first key replaced "12"; 4 columns at most
        Assert.Equal(1, keyboard_n.key_down_v(Keys.Left, false, false));
        Assert.Equal(0, keyboard_n.key_down_v(Keys.Tab, false, false));
        Assert.Equal(z_n.SW_ERROR, z_mt_n.sw_err);     // 4 digits over length1 3
        z_mt_n.sw_err = z_n.SW_OFF;
        keyboard_n.keyboard_v(qty_n, 1, 0, 0, 1, "DATA");
        Assert.Equal("3567", keyboard_n.data_s);      // kept after the error
        keyboard_n.key_down_v(Keys.Back, false, false);   // the caret stayed left of the 7
        Assert.Equal(0, keyboard_n.key_down_v(Keys.Return, false, false));
        Assert.Equal("357", qty_n.data_s);
        keyboard_n.keyboard_v(qty_n, 1, 0, 0, 0, "DATA");
        keyboard_n.key_down_v(Keys.D1, false, false);
        Assert.Equal(0, keyboard_n.key_down_v(Keys.Escape, false, false));
        Assert.Equal("357", qty_n.data_s);
    }

    [Fact]
    public void format_lays_out_a_list_or_a_menu_form() {
        ii_data_l code_n = field_n("CODE", "Code", " ", 6), name_n = field_n("NAME", "Customer name", " ", 20);
        field_n("HIDE", "Hidden", " ", 5).mark2_c = 'N';
        program_n.program_s = "INPUT";
        program_n.click_set_bottom = 2;
        z_mt_n.program_c = 'J';
        ii_format_l.format(z_n, z_mt_n);
        Assert.Equal(new int[] { 1, 13, 1, 20, 1, 5, 19, 25, 26, 2 }, new int[] { code_n.line, code_n.column, name_n.line,
            name_n.column, ((ii_data_l)program_n.data_a[0]).line, program_n.line_start, program_n.line_occurs,
            program_n.click_data_bottom, program_n.form_y_max, program_n.sw_y_scroll });
        Assert.Equal(new string[] { "Code", "Customer name", null, z_n.pad_end_s("", 80, '=') },
            new string[] { text_at_s(5, 13), text_at_s(5, 20), text_at_s(5, 41), text_at_s(25, 1) });

        ii_data_l note_n = field_n("NOTE", "Note", " ", 40);
        z_mt_n.program_c = 'M';
        program_n.line_start = 4;
        ii_format_l.format(z_n, z_mt_n);
        Assert.Equal(new int[] { 0, 6, 0, 27, 1, 6, 5 }, new int[] { code_n.line, code_n.column, name_n.line,
            name_n.column, note_n.line, note_n.column, program_n.form_y_max });
        Assert.Equal(new string[] { "Code", "Customer name", "Note" }, new string[] { text_at_s(4, 1), text_at_s(4, 13), text_at_s(5, 1) });
    }
}
