/*
 * Keeps the stack of program levels and points `z_mt_n.program_n` at the top entry, or at null
 * once the list is empty. The constructor pushes the first level.
 */
using System.Collections;
using System.Windows.Forms;
public class ii_program_list_l
{
	public ArrayList a = new ArrayList();
	private ii_z_l z_n = null;
	private ii_z_mt_l z_mt_n = null;

	public ii_program_list_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
	{
		z_n = z_ni;
		z_mt_n = z_mt_ni;
		add_last_v();
	}

	public void del_last_v()
	{
		if (0 < z_n.count(a))
		{
			// The files and ports closed here are those of `z_mt_n.program_n`, which is taken to
			// be the last entry.
			for (int i = 0; 2 > i; i++)
			{
				z_mt_n.program_n.read_nx[i].close_v();
				z_mt_n.program_n.write_nx[i].close_v();
				if (null != z_mt_n.program_n.serialport_nx[i])
				    z_mt_n.program_n.serialport_nx[i].close_v();
				z_mt_n.program_n.serialport_nx[i] = null;
			}
			z_n.remove_v(a, z_n.count(a) - 1);
		}
		z_mt_n.program_n = (0 < z_n.count(a) ? (ii_program_l)z_n.get_n(a, z_n.count(a) - 1) : null);
	}
	
	public void add_last_v()
	{
		z_mt_n.program_n = new ii_program_l( z_n, z_mt_n, (0 < z_n.count(a) ? (ii_program_l)z_n.get_n(a, z_n.count(a) - 1) : null) );
		z_n.add_v( a, z_mt_n.program_n );
	}
}
