/*
 * Keeps the stack of nested program objects in ArrayList a, with z_mt_n.program_n always set to
 * its last entry. add_last_v creates a program linked to the previous top and pushes it.
 * del_last_v closes the read, write and serial slots of z_mt_n.program_n and pops the top;
 * program_n then becomes the new top, or null. Both methods clear the mouse paint target and
 * cancel socket receiving.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Web;
using System.Net.Sockets;
using System.IO.Ports;
using System.Security.Principal; //WindowsIdentity
using System.Management; //add reference
using System.Net.Http;
using System.Security.Cryptography;
using System.Resources;
using FirebirdSql.Data.FirebirdClient;

/// <summary>プログラムリスト</summary>
public class ii_program_list_l
{
	/// <summary>占有</summary>
	public ArrayList a = new ArrayList();
	/// <summary>占有</summary>
	private ii_z_l z_n;
	/// <summary>占有</summary>
	private ii_z_mt_l z_mt_n;
	/// <summary>占有</summary>
	public ii_program_list_l(ii_z_l z_ni , ii_z_mt_l z_mt_ni)
	{
		z_n = z_ni;
		z_mt_n = z_mt_ni;
		// The constructor pushes the first program, so the list starts with one entry.
		add_last_v();
	}
	/// <summary>占有</summary>
	public void del_last_v()
	{
		if(0 < z_n.count(a))
		{
			for(int i = 0; 2 > i; i++)
			{
				// The two slots of each kind are closed, and the serial ports are set to null.
				z_mt_n.program_n.read_nx[i].close_v();
				z_mt_n.program_n.write_nx[i].close_v();
				if(z_mt_n.program_n.serialport_nx[i] != null)
				{
					z_mt_n.program_n.serialport_nx[i].close_v();
				}
				z_mt_n.program_n.serialport_nx[i] = null;
			}
			z_n.remove_v(a,z_n.count(a)-1);
			z_mt_n.mouse_paint_n = null;
			z_mt_n.socket_n.receive_cancel();
		}
		z_mt_n.program_n = (0 >= z_n.count(a)) ? null : (ii_program_l)z_n.get_n(a,z_n.count(a)-1);
	}
	/// <summary>占有</summary>
	public void add_last_v()
	{
		z_mt_n.program_n = new ii_program_l(z_n,z_mt_n,
		 (0 >= z_n.count(a)) ? null : (ii_program_l)z_n.get_n(a,z_n.count(a)-1)
		);
		z_n.add_v(a, z_mt_n.program_n);
		z_mt_n.mouse_paint_n = null;
		z_mt_n.socket_n.receive_cancel();
	}
}
