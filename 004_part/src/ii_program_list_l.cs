/*
 * Keeps a stack of ii_program_l screens in a, with the top entry published as z_mt_n.program_n;
 * each push or pop also clears mouse_paint_n and cancels any pending socket receive.
 */
using System.Data.Common;
using System.Data.Odbc;
using System.Drawing.Text;
using System.IO.Compression;
using System.IO.Ports;
using System.Management;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Windows.Forms;
using System.Collections;

public class ii_program_list_l
{
    private ii_z_l z_n;
    private ii_z_mt_l z_mt_n;
    public ArrayList a = new ArrayList();
    public ii_program_list_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
    {
        this.z_n = z_ni;
        this.z_mt_n = z_mt_ni;
        add_last_v();
    }
    /// <summary>
    /// Closes the current program's two read and write channels and any serial ports before popping
    /// it, then makes the new top current, or null when the list is empty.
    /// </summary>
    public void del_last_v()
    {
        if (0 < z_n.count(this.a))
        {
            for (int i = 0; 2 > i; i++)
            {
                this.z_mt_n.program_n.read_nx[i].close_v();
                this.z_mt_n.program_n.write_nx[i].close_v();
                if (z_mt_n.program_n.serialport_nx[i] != null)
                {
                    z_mt_n.program_n.serialport_nx[i].close_v();
                }
                z_mt_n.program_n.serialport_nx[i] = null;
            }
            z_n.remove_v(this.a, z_n.count(this.a) - 1);
            this.z_mt_n.mouse_paint_n = null;
            this.z_mt_n.socket_n.receive_cancel();
        }
        this.z_mt_n.program_n = 0 >= z_n.count(this.a) ? null : (ii_program_l)z_n.get_n(this.a, z_n.count(this.a) - 1);
    }
    /// <summary>
    /// Creates a program whose parent is the current top, or null for the first, and pushes it; the
    /// constructor pushes one at once.
    /// </summary>
    public void add_last_v()
    {
        this.z_mt_n.program_n = new ii_program_l(this.z_n, this.z_mt_n, 0 >= z_n.count(this.a) ? null : (ii_program_l)z_n.get_n(this.a, z_n.count(this.a) - 1));
        z_n.add_v(this.a, this.z_mt_n.program_n);
        this.z_mt_n.mouse_paint_n = null;
        z_mt_n.socket_n.receive_cancel();
    }
}
