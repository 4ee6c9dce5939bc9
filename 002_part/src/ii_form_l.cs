using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The screen: a window whose client area is a grid of character cells, cell_w by cell_h pixels,
/// measured on z_n.Font_n. It is both z_mt_n.form_n and z_mt_n.sc_n, and shows the paint list of
/// the current program, the list box and the caret, with the program's scroll bars on its
/// right and bottom edges. Only the screen program creates it.
/// </summary>
public class ii_form_l : Form {
    ii_z_l z_n;
    ii_z_mt_l z_mt_n;
    public int cell_w;
    public int cell_h;
    public ii_scroll_l x_scroll_n;
    public ii_scroll_l y_scroll_n;

    public ii_form_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        z_n = z_ni;
        z_mt_n = z_mt_ni;
        z_mt_n.form_n = z_mt_n.sc_n = this;
        DoubleBuffered = true;
        KeyPreview = true;
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        using (Graphics g = CreateGraphics()) {
            cell_w = Math.Max(1, (int)Math.Ceiling(g.MeasureString("0000000000", z_n.Font_n,
                PointF.Empty, StringFormat.GenericTypographic).Width / 10));
        }
        cell_h = Math.Max(1, z_n.Font_n.Height);
        z_mt_n.font_org_i = (int)Math.Round(z_n.Font_n.SizeInPoints);
        x_scroll_n = new ii_scroll_l('X', z_mt_n, z_n);
        y_scroll_n = new ii_scroll_l('Y', z_mt_n, z_n);
        x_scroll_n.scroll_n.TabStop = y_scroll_n.scroll_n.TabStop = false;
        ClientSize = new Size(z_n.X_MAX * cell_w, z_n.Y_MAX * cell_h);
        // The desktop in cells is the working area less the frame and both bars.
        Rectangle area_n = Screen.PrimaryScreen.WorkingArea;
        z_mt_n.form_x_desktop = (area_n.Width - (Width - ClientSize.Width) - SystemInformation.VerticalScrollBarWidth) / cell_w;
        z_mt_n.form_y_desktop = (area_n.Height - (Height - ClientSize.Height) - SystemInformation.HorizontalScrollBarHeight) / cell_h;
    }

    /// <summary>
    /// Sizes the window to the current program's form_x_max by form_y_max cells and shows the
    /// bars it scrolls with (sw_x_scroll, sw_y_scroll). sw_ii non-zero (a new layout) sets the
    /// bars back to the top and left.
    /// </summary>
    public void resize_v(int sw_ii) {
        ii_program_l program_n = z_mt_n.program_n;
        int w = program_n.form_x_max * cell_w;
        int h = program_n.form_y_max * cell_h;
        int bar_w = 0 != program_n.sw_y_scroll ? SystemInformation.VerticalScrollBarWidth : 0;
        int bar_h = 0 != program_n.sw_x_scroll ? SystemInformation.HorizontalScrollBarHeight : 0;
        // The size first: an anchored bar placed beyond the old edge would move with the new one.
        ClientSize = new Size(w + bar_w, h + bar_h);
        if (0 != program_n.sw_y_scroll) {
            y_scroll_n.scroll_n.SetBounds(w, 0, bar_w, h);
            if (1 == program_n.sw_y_scroll) { y_scroll_n.set_max_large_v(program_n.y_maximum, program_n.y_largechange); }
            if (0 != sw_ii) { y_scroll_n.set_value_v(0); }
            y_scroll_n.show_v();
        } else {
            y_scroll_n.hide_v();
        }
        if (0 != program_n.sw_x_scroll) {
            x_scroll_n.scroll_n.SetBounds(0, h, w, bar_h);
            x_scroll_n.set_max_large_v(program_n.form_right_max, program_n.form_x_max);
            if (0 != sw_ii) { x_scroll_n.set_value_v(0); }
            x_scroll_n.show_v();
        } else {
            x_scroll_n.hide_v();
        }
        Invalidate();
    }

    /// <summary>Scrolls the caret of the edited field into view.</summary>
    public void keyboard_scroll_v() {
        ii_program_l program_n = z_mt_n.program_n;
        ii_keyboard_l keyboard_n = program_n.keyboard_n;
        if (null == keyboard_n.data_n) { return; }
        if (1 == program_n.sw_x_scroll && keyboard_n.line > program_n.click_set_bottom) {
            int c = keyboard_n.caret_column();
            if (c > program_n.scroll_x_offset + program_n.form_x_max) {
                program_n.scroll_x_v(c - program_n.form_x_max);
            } else if (c <= program_n.scroll_x_offset) {
                program_n.scroll_x_v(c - 1);
            }
        }
        if (1 == program_n.sw_y_scroll && keyboard_n.line >= program_n.scroll_y_line_top) {
            if (keyboard_n.line - program_n.scroll_y_offset > program_n.form_y_max) {
                program_n.scroll_y_v(keyboard_n.line - program_n.form_y_max + 1, 1);
            } else if (keyboard_n.line - program_n.scroll_y_offset < program_n.scroll_y_line_top) {
                program_n.scroll_y_v(keyboard_n.line - program_n.scroll_y_line_top + 1, 1);
            }
        }
    }

    /// <summary>
    /// The field of the page (now_a) under a point of the window whose data has a CLICK section,
    /// or null: each stands where display_v draws it, on the screen if scroll_set_b says so.
    /// </summary>
    public ii_data_l click_data_n(int x_ii, int y_ii) {
        ii_program_l program_n = z_mt_n.program_n;
        bool data_b = z_n.equal_b(program_n.now_kind_s, "DATA", "START");
        ii_zz_l x_n = new ii_zz_l(), y_n = new ii_zz_l();
        foreach (ii_data_l data_n in program_n.now_a) {
            if (z_n.equal_b(data_n.click_s, "")) { continue; }
            x_n.i = data_n.column + (data_b ? program_n.column : 0);
            y_n.i = data_n.line + (data_b ? program_n.line : 0);
            if (program_n.scroll_set_b(x_n, y_n) && y_n.i == y_ii / cell_h + 1
            && x_n.i <= x_ii / cell_w + 1 && x_ii / cell_w + 1 < x_n.i + data_n.length0) {
                return data_n;
            }
        }
        return null;
    }

    /// <summary>Draws the whole window again.</summary>
    public void repaint_v() {
        Invalidate();
    }

    /// <summary>Closes the screen.</summary>
    public void fin_v() {
        Close();
    }

    // Tab, Return, Escape and the arrows are the screen's keys and reach KeyDown.
    protected override bool ProcessDialogKey(Keys keys_ni) {
        return false;
    }

    protected override void OnPaint(PaintEventArgs e_ni) {
        base.OnPaint(e_ni);
        e_ni.Graphics.FillRectangle(z_n.Brush_nx[z_mt_n.BACKCOLOR], ClientRectangle);
        ii_program_l program_n = z_mt_n.program_n;
        if (null == program_n) { return; }
        program_n.paint_list_n.paint_v(e_ni.Graphics, cell_w, cell_h, z_n, z_mt_n);
        if (0 != z_mt_n.listbox_n.sw) {
            z_mt_n.listbox_n.paint_list_n.paint_v(e_ni.Graphics, cell_w, cell_h, z_n, z_mt_n);
        }
        ii_keyboard_l keyboard_n = program_n.keyboard_n;
        if (0 != keyboard_n.sw_caret && null != keyboard_n.data_n) {
            e_ni.Graphics.FillRectangle(ii_paint_list_l.text_Brush_n(keyboard_n.data_n.Brush_n),
                (keyboard_n.caret_column() - 1 - program_n.offset_x_i(keyboard_n.line)) * cell_w,
                (keyboard_n.line - 1 - program_n.offset_y_i(keyboard_n.line, keyboard_n.column)) * cell_h,
                2, cell_h);
        }
    }
}
