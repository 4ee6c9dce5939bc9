using System.Windows.Forms;
using Xunit;

// The screen layer without a window: field editing, and the layout of a script without FORM lines.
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
        ii_keyboard_l keyboard_n = program_n.keyboard_n;
        ii_data_l qty_n = new ii_data_l("QTY", "12", "+", 5, 10, 4, 3, 0, z_n);
        keyboard_n.keyboard_v(qty_n, 1, 0, 0, 0, "DATA");
        keyboard_n.key_press_v('3');
        keyboard_n.key_press_v('4');
        Assert.Equal(1, keyboard_n.key_down_v(Keys.Back, false, false));
        foreach (char c in "5678\r9") keyboard_n.key_press_v(c);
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
        keyboard_n.key_press_v('1');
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

    [Fact]
    public void the_list_box_offers_check2_pairs_and_fills_the_field() {
        ii_data_l rank_n = field_n("RANK", "Rank", " ", 1);
        rank_n.line = 1; rank_n.column = 20; rank_n.check2_s = "A,GOLD,B,SILVER,C";
        program_n.now_n = rank_n;
        program_n.form_y_max = 4;
        program_n.keyboard_n.keyboard_v(rank_n, 3, 0, 0, 0, "DATA");
        ii_listbox_l list_n = z_mt_n.listbox_n;
        Assert.Equal(0, list_n.listbox(3, 0, Keys.Tab));
        Assert.Equal(new object[] { "A", "GOLD", "B", "SILVER", "C", "" }, list_n.data_a.ToArray());
        // Below the field (line 5) there is no room in 4 lines: the list stands above it.
        Assert.Equal("A GOLD", ((ii_data_l)list_n.paint_list_n.a[0]).data_s);
        Assert.Equal(new int[] { 1, 20 }, new int[] { ((ii_data_l)list_n.paint_list_n.a[0]).line, ((ii_data_l)list_n.paint_list_n.a[0]).column });
        Assert.False(list_n.key_down_b(Keys.Down));
        Assert.Equal(0, list_n.select_i);
        list_n.key_press_v('B');                      // typed text selects its entry
        Assert.Equal(1, list_n.select_i);
        Assert.True(list_n.key_down_b(Keys.Return));
        Assert.Equal(new object[] { "B", "SILVER", 0 }, new object[] { rank_n.data_s, list_n.comment_s, list_n.sw });
    }
}
