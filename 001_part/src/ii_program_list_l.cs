/*
 * Keeps the stack of ii_program_l instances in a, and after the constructor and after each add or
 * delete call, z_mt_n.program_n points at the top entry, or is null once the stack is empty.
 * add_last_v pushes a new entry built with the previous top, and del_last_v closes the top's
 * channels before popping it.
 */
using System.Collections;

public class ii_program_list_l {
	private ii_z_l z_n;
	private ii_z_mt_l z_mt_n;
	public ArrayList a = new ArrayList();

	public ii_program_list_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
		z_n = z_ni;   z_mt_n = z_mt_ni;
		add_last_v();
	}
	public void del_last_v() {
		if (0 < z_n.count(a)) {
			// Closes both read and write streams and any serial port in slots 0 and 1 of the
			// current top entry, then nulls the serial ports.
			for (int i = 0; 2 > i; i++) {
				z_mt_n.program_n.read_nx[i].close_v();   z_mt_n.program_n.write_nx[i].close_v();
				if (z_mt_n.program_n.serialport_nx[i] != null) {
					z_mt_n.program_n.serialport_nx[i].close_v();
				}
				z_mt_n.program_n.serialport_nx[i] = null;
			}

			z_n.remove_v(a, z_n.count(a) - 1);
		}
		z_mt_n.program_n = (0 >= z_n.count(a) ? null : (ii_program_l)z_n.get_n(a, z_n.count(a) - 1));
	}
	public void add_last_v() {
		z_mt_n.program_n = new ii_program_l(z_n, z_mt_n, (0 >= z_n.count(a) ? null : (ii_program_l)z_n.get_n(a, z_n.count(a) - 1)));
		z_n.add_v(a, z_mt_n.program_n);
	}
}
