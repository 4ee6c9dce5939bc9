using System;
using System.Collections;

/// <summary>
/// Lays out the current program's screen when its script has no FORM lines, as fetch_b does
/// for FORM lines: field places, titles, the record block and the list rulers.
/// </summary>
public class ii_format_l {
    /// <summary>
    /// Menus and NOT programs get one form: title and field pairs from the line after the SET
    /// fields, wrapped at X_MAX columns like the SET layout. Other programs get a list: a line of
    /// titles, then one line per record with the fields side by side (from column 13 for INPUT,
    /// 2 for OUTPUT with CONTROL 0), as many records as fit, between rulers of "=".
    /// </summary>
    public static void format(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        ii_program_l program_n = z_mt_ni.program_n;
        ArrayList data_a = program_n.data_a;
        ii_data_l data_n;
        string title_s;
        int title_i;
        if (z_mt_ni.program_c == 'M' || z_ni.equal_b(program_n.program_s, "NOT")) {
            int len  = 1;
            int len2 = program_n.click_set_bottom < program_n.line_start ? 0 : program_n.click_set_bottom - program_n.line_start + 2;
            int base_i = program_n.line_offset + program_n.line_start - 1;
            for (int ix = 1; z_ni.count(data_a) > ix; ix++) {
                data_n = (ii_data_l)z_ni.get_n(data_a, ix);
                if (data_n.mark2_c == 'N') { continue; }
                title_s = z_mt_ni.edit_s(data_n.title_s);
                title_i = z_ni.form_length(title_s);
                if (data_n.length0 == 0) {
                    int width_i = z_ni.X_MAX - (len + title_i); if (1 > width_i) { width_i = z_ni.X_MAX - 1 - title_i; }
                    data_n.length0 = data_n.length1 = width_i;
                }
                if (z_ni.X_MAX < len + title_i + (z_ni.X_MAX + 1 <= title_i + data_n.length0 ? 0 : data_n.length0)) { len2++; len = 1; }
                if (0 < title_i) { program_n.display_v(title_s, base_i + len2, len, title_i, 'N'); }
                len += title_i;
                if (z_ni.X_MAX < len + data_n.length0) { len2++; len = 1; }
                data_n.line   = len2;
                data_n.column = len + (len == 1 ? 0 : 1);
                len += data_n.length0 + 1 + data_n.filler;
                program_n.display_v(1, data_n, base_i, program_n.column_offset);
            }
            program_n.scroll_y_line_top = 4;
            if ((program_n.line_max = program_n.line_start + len2) > program_n.form_y_max) {
                program_n.form_high_v(program_n.line_max);
            } else if (program_n.CONTROL_IX[program_n.C_HIGH] == 0) {
                program_n.form_y_max  = program_n.line_max;
                program_n.sw_resize_b = true;
            }
            return;
        }
        program_n.sw_y_scroll   = 2;
        program_n.sw_resize_b   = true;
        program_n.y_largechange = 0;
        program_n.y_maximum     = 0;
        program_n.line_offset   = 1;
        program_n.column_occurs = 1;
        program_n.line_start     = 4 > program_n.click_set_bottom ? 5 : program_n.click_set_bottom + 2;
        program_n.click_data_top = program_n.line_start - 1;
        // Rows are the free height less the title line, capped by LINE=.
        program_n.line_occurs = (program_n.CONTROL_IX[program_n.C_HIGH] != 0 ? program_n.form_y_max : z_mt_ni.form_y_desktop) - program_n.click_data_top - 2;
        if (program_n.line_default != 0 && program_n.line_occurs > program_n.line_default) { program_n.line_occurs = program_n.line_default; }
        if (1 > program_n.line_occurs) { program_n.line_occurs = 1; }
        ((ii_data_l)z_ni.get_n(data_a, 0)).line = 1;
        int column_i = z_ni.equal_b(program_n.program_s, "INPUT") ? 13
            : (z_ni.equal_b(program_n.program_s, "OUTPUT") && program_n.CONTROL_IX[program_n.C_0] == 1 ? 2 : 1);
        for (int ix = 1; z_ni.count(data_a) > ix; ix++) {
            data_n = (ii_data_l)z_ni.get_n(data_a, ix);
            if (data_n.mark2_c == 'N') { continue; }
            title_s = z_mt_ni.edit_s(data_n.title_s);
            title_i = z_ni.form_length(title_s);
            if (data_n.length0 == 0) { data_n.length0 = data_n.length1 = Math.Max(1, title_i); }
            data_n.line   = 1;
            data_n.column = column_i;
            if (0 < title_i) { program_n.display_v(title_s, program_n.line_start, column_i, title_i, 'N'); }
            column_i += Math.Max(title_i, data_n.length0) + data_n.filler;
        }
        if (program_n.form_x_max < column_i - 1) { program_n.form_width_v(column_i - 1); }
        string rule_s = z_ni.pad_end_s("", z_ni.X_MAX, '=');
        program_n.paint_list_n.add_v(rule_s, program_n.click_data_top, 1, z_ni.X_MAX, z_ni.font_s, z_ni.Font_n, z_ni.Brush_nx[z_mt_ni.BACKCOLOR], z_ni, z_mt_ni);
        program_n.click_data_bottom = program_n.line_start + program_n.line_occurs + 1;
        program_n.form_y_max        = program_n.click_data_bottom + 1;
        program_n.paint_list_n.add_v(rule_s, program_n.click_data_bottom, 1, z_ni.X_MAX, z_ni.font_s, z_ni.Font_n, z_ni.Brush_nx[z_mt_ni.BACKCOLOR], z_ni, z_mt_ni);
    }
}
