public partial class ii_program_l
{
    /// <summary>Draws the current field.</summary>
    public void display_v(int edit_ii)
    {
        display_v(edit_ii, now_n, now_kind_s);
    }

    /// <summary>
    /// Draws a field at its line and column plus the given offsets, length0 wide. Edit 0 draws
    /// data_s as it is in the field's original colour (messages, the status line, emptied fields);
    /// 1 and 2 draw the value edited for display in its current colour.
    /// </summary>
    public void display_v(int edit_ii, ii_data_l data_ni, int line_ii, int column_ii)
    {
        paint_list_n.add_v(0 == edit_ii ? data_ni.data_s : display_edit_s(data_ni),
            data_ni.line + line_ii, data_ni.column + column_ii, data_ni.length0,
            data_ni.font_s, data_ni.Font_n, 0 == edit_ii ? data_ni.org_Brush_n : data_ni.Brush_n, z_n, z_mt_n);
    }

    /// <summary>Draws a text at a fixed place in the colour of a code ('N', 'L', 'R', 'W').</summary>
    public void display_v(string s_si, int line_ii, int column_ii, int length_ii, char color_ci)
    {
        paint_list_n.add_v(s_si, line_ii, column_ii, length_ii, z_n.font_s, z_n.Font_n, z_n.Brush_n(color_ci), z_n, z_mt_n);
    }

    /// <summary>
    /// The value as shown: type2 '*' masks it; numbers (+, -) get a separator per three integer
    /// digits unless type2 is C or E and stand right-aligned; dates and times (D, E, T) take the
    /// display form of date_time_edit_s.
    /// </summary>
    string display_edit_s(ii_data_l data_ni)
    {
        string s = data_ni.data_s;
        if ('*' == data_ni.type2_c) { return z_n.pad_end_s("", z_n.form_length(s), '*'); }
        if (z_n.equal_b(s, "")) { return s; }
        char type_c = z_n.get_c(data_ni.type1_s, 0);
        if (z_n.equal_b(type_c, '+', '-'))
        {
            if (!z_n.equal_b(data_ni.type2_c, 'C', 'E'))
            {
                int dot_i = z_n.index(s, '.');
                if (-1 == dot_i) { dot_i = z_n.length(s); }
                for (int pos = dot_i - 3; (z_n.starts_with_b(s, "-") ? 1 : 0) < pos; pos -= 3)
                {
                    s = z_n.substring_s(s, 0, pos) + "," + z_n.substring_s(s, pos);
                }
            }
            return z_n.pad_start_s(s, data_ni.length0, ' ');
        }
        if (z_n.equal_b(type_c, 'D', 'E', 'T')) { return z_n.date_time_edit_s(s, 1); }
        return s;
    }
}
