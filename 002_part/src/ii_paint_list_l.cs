using System;
using System.Collections;
using System.Drawing;

/// <summary>
/// What one program shows on the character grid: items addressed by line and column (1-based),
/// each an ii_data_l holding text, width, font and the brush that fills its cells.
/// </summary>
public class ii_paint_list_l {
    ii_z_mt_l z_mt_n;
    public ArrayList a = new ArrayList();

    public ii_paint_list_l(ii_z_mt_l z_mt_ni) {
        z_mt_n = z_mt_ni;
    }

    /// <summary>
    /// Puts text on the grid. Items of the same line whose cells the new one covers are dropped,
    /// so drawing a field again replaces it.
    /// </summary>
    public void add_v(string s_si, int line_ii, int column_ii, int length_ii,
        string font_si, Font Font_ni, Brush Brush_ni, ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        ii_data_l data_n;
        for (int i = z_ni.count(a) - 1; 0 <= i; i--) {
            data_n = (ii_data_l)z_ni.get_n(a, i);
            if (data_n.line == line_ii && (data_n.column == column_ii
            ||  data_n.column < column_ii + length_ii && column_ii < data_n.column + data_n.length0)) {
                z_ni.remove_v(a, i);
            }
        }
        data_n = new ii_data_l();
        data_n.data_s  = s_si;
        data_n.line    = line_ii;
        data_n.column  = column_ii;
        data_n.length0 = length_ii;
        data_n.font_s  = font_si;
        data_n.Font_n  = Font_ni;
        data_n.Brush_n = Brush_ni;
        z_ni.add_v(a, data_n);
        on_paint_v(z_ni, z_mt_ni);
    }

    /// <summary>Erases every item of a line.</summary>
    public void remove_v(int line_ii, ii_z_l z_ni) {
        for (int i = z_ni.count(a) - 1; 0 <= i; i--) {
            if (((ii_data_l)z_ni.get_n(a, i)).line == line_ii) { z_ni.remove_v(a, i); }
        }
        on_paint_v(z_ni, z_mt_n);
    }

    /// <summary>Has the screen drawn again (paint_v); without a screen nothing happens.</summary>
    public void on_paint_v(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        if (null != z_mt_ni && null != z_mt_ni.sc_n) { z_mt_ni.sc_n.Invalidate(); }
    }

    /// <summary>
    /// Draws the items on cells of cell_w_ii by cell_h_ii pixels, shifted by the current program's
    /// scroll offsets: the brush fills the cells, the text goes on top in black or white, whichever
    /// stands out from the fill, one character per cell (two for full-width ones), cut at the
    /// item's width. Items scrolled above scroll_y_line_top are not drawn.
    /// </summary>
    public void paint_v(Graphics g_ni, int cell_w_ii, int cell_h_ii, ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        ii_program_l program_n = z_mt_ni.program_n;
        for (int i = 0; z_ni.count(a) > i; i++) {
            ii_data_l data_n = (ii_data_l)z_ni.get_n(a, i);
            int y_i = program_n.offset_y_i(data_n.line, data_n.column);
            if (0 != y_i && data_n.line - y_i < program_n.scroll_y_line_top) { continue; }
            int x = (data_n.column - 1 - program_n.offset_x_i(data_n.line)) * cell_w_ii;
            int y = (data_n.line - 1 - y_i) * cell_h_ii;
            if (null != data_n.Brush_n) {
                g_ni.FillRectangle(data_n.Brush_n, x, y, data_n.length0 * cell_w_ii, cell_h_ii);
            }
            if (null == data_n.Font_n) { continue; }
            Brush text_n = text_Brush_n(data_n.Brush_n);
            for (int pos = 0, len = 0; z_ni.length(data_n.data_s) > pos; pos++) {
                char c = z_ni.get_c(data_n.data_s, pos);
                if (data_n.length0 < len + z_ni.form_length(c)) { break; }
                g_ni.DrawString(c.ToString(), data_n.Font_n, text_n, x + len * cell_w_ii, y,
                    StringFormat.GenericTypographic);
                len += z_ni.form_length(c);
            }
        }
    }

    /// <summary>Black, or white on a dark fill (luminance under half).</summary>
    public static Brush text_Brush_n(Brush Brush_ni) {
        if (!(Brush_ni is SolidBrush)) { return Brushes.Black; }
        Color c = ((SolidBrush)Brush_ni).Color;
        return 128 * 1000 > 299 * c.R + 587 * c.G + 114 * c.B ? Brushes.White : Brushes.Black;
    }
}
