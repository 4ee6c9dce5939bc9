/*
 * Holds part of a per-program class and three helper classes. The ii_program_l methods turn page,
 * line and column counters into a record number and screen position, and run a named section while
 * saving and restoring the current kind, array and count. They also evaluate a one-operator
 * integer expression over data names, read and write per-computer keep values in a database table,
 * and check version numbers in the fixed data. ii_program_list_l keeps a stack of programs with
 * z_mt_n.program_n set to its top, ii_read_l reads a text file line by line, and ii_scroll_l wraps
 * a WinForms scroll bar whose Scroll event goes to the current program.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using System.Net.Sockets;
using System.Media;
using System.IO.Ports;// IO.Ports.SerialPort
using System.IO.Compression;

	public partial class ii_program_l
	{
		/// <summary>
		/// Record number is the rows on earlier pages plus line_now; for example form_max 10,
		/// page_now 3, line_now 2 gives 22. With sw_ii 0 the line and column counters reset to 1;
		/// otherwise, with line_cnt 2, column_cnt 3 and line_occurs 4, it adds 1 + 8 for 31.
		/// </summary>
		void set_record_cnt_v(int sw_ii)
		{
			record_cnt
			= form_max * (page_now - 1)
			+ line_now
			 ;
			if (0 == sw_ii)
			{
				line_cnt = column_cnt = 1;
			}
			else
			{
				record_cnt
				+= ((line_cnt - 1))
				+ ((column_cnt - 1) * line_occurs)
				 ;
			}
		}

		/// <summary>
		/// Only runs while the current kind is DATA, SQL or START, returning 0 otherwise; the kind
		/// and both switches are restored after the COLOR section runs, so the caller's state is
		/// unchanged.
		/// </summary>
		public int section_color()
		{
			if (!z_n.equal_b(now_kind_s, "DATA", "SQL", "START"))
			{
				return 0;
			}
			string save_s = now_kind_s;
			string real_test_s = z_n.real_test_s;
			string sw_trace_s = z_n.sw_trace_s;
			now_kind_s = "COLOR";
			z_n.sw_trace_s = "0";
			int i = section_n.section("COLOR", (ii_data_l)z_n.get_n(etc_a, COLOR), 0);
			now_kind_s = save_s;
			z_n.real_test_s = real_test_s;
			z_n.sw_trace_s = sw_trace_s;
			return i;
		}

		/// <summary>
		/// Shifts a click point by the scroll offsets in place and returns false when it lands
		/// outside the scrolled area. For example, with line top 5 and y offset 3, y 4 is above the
		/// top and is kept unchanged (true), while y 7 becomes 4 and gives false.
		/// </summary>
		public bool scroll_set_b(ii_zz_l x_ni, ii_zz_l y_ni)
		{
			if (1 == sw_y_scroll)
			{
				if (y_ni.i < scroll_y_line_top)
				{
					return true;
				}
				y_ni.i -= scroll_y_offset;
				if (y_ni.i < scroll_y_line_top)
				{
					return false;
				}
			}
			// Horizontal adjustment applies only when horizontal scrolling is on and the point is
			// below click_set_bottom.
			if (0 == sw_x_scroll || y_ni.i <= click_set_bottom)
			{
				return true;
			}
			x_ni.i -= scroll_x_offset;
			if (x_ni.i > form_x_max)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The returned value is the query status; set_keep_b reads the fetched columns from
		/// z_mt_n.sql_n.sql_a afterwards.
		/// </summary>
		public int get_keep(string name_si)
		{
            return z_mt_n.sql_n.sql_dbo_zzzz_real_test(
                "SELECT ZZZZZZ_KEEP,Z_CANCEL FROM "
                                    + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
                                    + "_KEEP_TABLE WHERE ZZZZZZ_COMPUTER=" + z_mt_n.sql_char_s(z_n.computer_s)
                                    + " AND ZZZZZZ_NAME=" + z_mt_n.sql_nchar_s(name_si)
             );
        
        }

		public bool set_keep_b(string name_si,string data_si)
		{
			// Name is capped at 30 and value at 80 by form_length, with err_s set and nothing
			// written when either is exceeded.
			if (30 < z_n.form_length(name_si))
			{
				z_n.err_s = "over (from length(NAME)>30) (!" + name_si + ")";
				return false;
			}
			if (80 < z_n.form_length(data_si))
			{
				z_n.err_s = "over (from length(VALUE)>80) (!" + name_si + ")";
				return false;
			}
			get_keep(name_si);
			// Two entries in sql_a after get_keep mean a row already exists and is updated;
			// otherwise a new row is inserted. Any nonzero status from the statement makes the
			// method return false.
			if (2 != z_n.count(z_mt_n.sql_n.sql_a))
			{
				if (0 != z_mt_n.sql_n.sql_dbo_zzzz_real_test(
					 "INSERT INTO "
					+ z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
					+ "_KEEP_TABLE("
					+ z_mt_n.z_insert_name_s()
					+ ",ZZZZZZ_COMPUTER,ZZZZZZ_NAME,ZZZZZZ_KEEP)VALUES("
					+ z_mt_n.z_insert_value_s()
					+ "," + z_mt_n.sql_char_s(z_n.computer_s)
					+ "," + z_mt_n.sql_nchar_s(name_si)
					+ "," + z_mt_n.sql_nchar_s(data_si)
					+ ")"
				)) return false;
			}
			else
			{
				if (0 !=  z_mt_n.sql_n.sql_dbo_zzzz_real_test(
					 "UPDATE "
					+ z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
					+ "_KEEP_TABLE SET "
					+ z_mt_n.z_update_s(z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 1), "") ? "CHANGE" : "ADD", "", "")
					+ ",ZZZZZZ_KEEP=" + z_mt_n.sql_nchar_s(data_si)
					+ " WHERE ZZZZZZ_COMPUTER=" + z_mt_n.sql_char_s(z_n.computer_s)
					+ " AND ZZZZZZ_NAME=" + z_mt_n.sql_nchar_s(name_si)
				)) return false;
			}
			return true;
		}

		/// <summary>
		/// Accepts either one data name or "name op name" with exactly one of + - * / %. Both
		/// values must parse as integers and the result must not be negative; for example A=7, B=2
		/// gives 1 for "A%B", but "B-A" gives -5 and fails. i_ni.i is written only on success.
		/// </summary>
		public bool compute_b(ii_zz_l i_ni, string s_si)
		{
			char[] opr_c = new char[]{'+', '-', '*', '/', '%'};

			int opr_i = 0;
			int left_i = 0;
			int right_i = 0;
			String[] dataname_sx = { "", "" };
			ii_zz_l temp_zz_n;
			ii_zz_l data_n;
			temp_zz_n = new ii_zz_l();
			data_n = new ii_zz_l();

			if (-1 == (opr_i = z_n.index_any(s_si, opr_c)))
			{
				if (!set_data_b(temp_zz_n, data_n, s_si))
				{
					z_n.err_s = "not found (data name) (" + s_si + ") ";
					return false;
				}
				left_i = z_n.to_int(z_n.trim_s(temp_zz_n.s), '-', 0, 0);
				if (!z_n.return_b)
				{
					z_n.err_s = "not numeric (" + z_n.trim_s(temp_zz_n.s) + ")";
					return false;
				}
			}
			else
			{// name1 operate name2 ? nara name1 ari de atai no settei
				// A second operator after the first is rejected, so "A-B-C" fails before any
				// lookup.
				if(-1 != z_n.index_any(z_n.substring_s(s_si, opr_i + 1), opr_c))
				{
					z_n.err_s = "only one (+-*/%)";
					return false;
				}
				dataname_sx = z_n.split_sx(s_si, z_n.get_c(s_si,opr_i));
				if (!set_data_b(temp_zz_n, data_n, dataname_sx[0]))
				{
					z_n.err_s = "not found (data name) (" + dataname_sx[0] + ") ";
					return false;
				}
				left_i
 					= z_n.to_int(z_n.trim_s(temp_zz_n.s), '-', 0, 0);

				if (!z_n.return_b)
				{
					z_n.err_s = "not numeric (" + z_n.trim_s(temp_zz_n.s)+ ")";
					return false;
				}
				if (!set_data_b(temp_zz_n, data_n, dataname_sx[1]))
				{
					z_n.err_s = "not found (data name) (" + dataname_sx[1] + ") ";
					return false;
				}
				right_i
					= z_n.to_int(z_n.trim_s(temp_zz_n.s), '-', 0, 0);
				if (!z_n.return_b)
				{
					z_n.err_s = "not numeric (" + z_n.trim_s(temp_zz_n.s) + ")";
					return false;
				}
				if ('+' == z_n.get_c(s_si,opr_i)) { left_i += right_i; }
				else if ('-' == z_n.get_c(s_si,opr_i)) { left_i -= right_i; }
				else if ('*' == z_n.get_c(s_si,opr_i)) { left_i *= right_i; }
				else if (0 == right_i)
				{
					z_n.err_s = "zero divide (" + s_si + ")";
					return false;
				}
				else if ('%' == z_n.get_c(s_si,opr_i)) { left_i %= right_i; }
				else left_i /= right_i;
			}
			if (0 > left_i)
			{
				z_n.err_s = "not plus (" + s_si + "=" + left_i + ")";
				return false;
			}
			i_ni.i = left_i;
			return true;
		}

		/// <summary>
		/// Swaps in kind_si, etc_a and cnt_ii for the call and puts back the earlier values
		/// afterwards. A trace line is written only when the kind differs from the last traced one.
		/// </summary>
		public int section(string kind_si,int cnt_ii)
		{
			save_now_kind_s = now_kind_s;
			save_now_a = now_a;
			save_now_cnt = now_cnt;
			now_kind_s = kind_si;
			now_a = etc_a;
			now_cnt = cnt_ii;
			if(!z_n.equal_b(section_nld_kind_s,now_kind_s))
			{
				z_mt_n.trace_v(0 ,"*=("+ z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a)) + "," + now_kind_s + ")=*");
				section_nld_kind_s = now_kind_s;
			}
			z_n.set_s = z_n.equal_b(now_kind_s,"SET")? "S":"";
			// modori_prog is consumed here and reset to 0; when the section leaves sw_program at
			// -2, the program index and kind are stored for the next call.
			int i =section_n.section(modori_prog);
			modori_prog = 0;
			if (-2 == z_n.sw_program)
			{
				modori_prog = z_n.prog_n.i;
				modori_now_kind_s = kind_si;
			}
			now_kind_s = save_now_kind_s;
			now_a = save_now_a;
			now_cnt = save_now_cnt;
			return i;
		}

		public void set_line_column_v()
		{
			//cnt 1, offset 2, Occurs 1 -->1-1 1st time offset 0 2nd offset 0
			//cnt 2, offset 2, Occurs 2 -->3-4 1st time offset 0 2nd offset 2
			//cnt 3, offset 2, Occurs 3 -->5-7 1st time offset 0 2nd offset 4
			line = line_start + (line_offset * (line_cnt - 1));
			// Columns have no start value, so column_offset 10 with column_cnt 3 gives 20.
			column = column_offset * (column_cnt - 1);
		}

		/// <summary>
		/// VERSION1 must match exactly; VERSION2 may be lower but not higher, and is not checked at
		/// all for the four listed job names.
		/// </summary>
		public bool read_etc_b()
		{
			find_name_i = 0;
			int i = 0;

			if (!z_mt_n.init_sw_b()) return false;

			if (!z_mt_n.init_fix_b()) return false;

			if (!find_name_b("ZZZZZZ_VERSION1", z_n.fix_a))
			{
				z_n.err_s = "not found (data name) (@ZZZZZZ_VERSION1)";
				return false;
			}
			i = z_n.to_int(find_name_data_n.data_s, '+', 0, 0);
			if (!z_n.return_b)
			{
				z_n.err_s = "not numeric (@ZZZZZZ_VERSION1)";
				return false;
			}
			if (i != ii_version_l.VERSION1)
			{
				z_n.err_s = "not equal (@ZZZZZZ_VERSION1(" + i + ") != " + ii_version_l.VERSION1 + ")";
				return false;
			}
			if (!z_n.equal_b(z_n.job_s, "ZZZZ010511", "ZZZZ010531", "ZZZZ010121", "ZZZZ010137"))
			{
			if (!find_name_b("ZZZZZZ_VERSION2", z_n.fix_a))
			{
				z_n.err_s = "not found (data name) (@ZZZZZZ_VERSION2)";
				return false;
			}
			i = z_n.to_int(find_name_data_n.data_s, '+', 0, 0);
			if (!z_n.return_b)
			{
				z_n.err_s = "not numeric (@ZZZZZZ_VERSION2)";
				return false;
			}
			if (i > ii_version_l.VERSION2)
			{
				z_n.err_s = "over (version) (@ZZZZZZ_VERSION2(" + i + ") > " + ii_version_l.VERSION2 + ")" + " old version ok (ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531)";
				return false;
			}
			}
			return true;
		}
	}

	public class ii_program_list_l
	{
		ii_z_l z_n;
		ii_z_mt_l z_mt_n;
		public ArrayList a = new ArrayList();

		/// <summary>
		/// The first program is pushed at once, so program_n is set as soon as the list exists.
		/// </summary>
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
				// Read, write and serial-port slots 0 and 1 of the top program are closed before
				// it is removed.
				for (int i = 0; 2 > i; i++)
				{
					z_mt_n.program_n.read_nx[i].close_v();
					z_mt_n.program_n.write_nx[i].close_v();
                    if (null != z_mt_n.program_n.serialport_nx[i]) z_mt_n.program_n.serialport_nx[i].close_v();
                    z_mt_n.program_n.serialport_nx[i] = null;
				}
				z_n.remove_v(a, z_n.count(a) - 1);

                z_mt_n.mouse_paint_n = null;

				z_mt_n.socket_n.receive_cancel();
            }
			// After a pop, program_n becomes the new top, or null once the list is empty.
			z_mt_n.program_n = 0 < z_n.count(a) ? (ii_program_l)z_n.get_n(a, z_n.count(a) - 1) : null;
		}

		public void add_last_v()
		{
			// The new program receives the previous top, or null for the first one.
			z_mt_n.program_n = new ii_program_l(
						z_n, 
						z_mt_n, 
						0 < z_n.count(a)
						? (ii_program_l)z_n.get_n(a, z_n.count(a) - 1)
						: null);

			z_n.add_v(a, z_mt_n.program_n);

			z_mt_n.mouse_paint_n = null;

			z_mt_n.socket_n.receive_cancel();
		}
	}

	public class ii_read_l
		{
			ii_z_l z_n;
			FileStream FileStream_n = null;
			StreamReader StreamReader_n = null;
			public string file_s = "";
			public string data_s = "";

			public ii_read_l(ii_z_l z_ni)
			{
				z_n = z_ni;
			}

			/// <summary>
			/// Returns 0 with a line in data_s, 1 at end of file with data_s empty, and 5 when not
			/// open or on an exception, which also closes the file.
			/// </summary>
			public int read()
			{
				if (null == FileStream_n)
				{
					z_n.err_s = "not open read";
					return 5;
				}
				try
				{
// 2011/12/12 error 26( Hex 1A ) 1 char return
					while (true)
					{
						data_s = StreamReader_n.ReadLine();
						if (null == (object)data_s)
						{
							data_s = "";
							return 1;
						}
						// Such one-character lines are skipped and the loop reads on.
						if (1 == z_n.length(data_s)
						&& 0x1a == z_n.get_c(data_s,0) )
						{
						}
						else
						{
							break;
						}
					}
				}
				catch (Exception e_ni)
				{
					z_n.err_s = z_n.message_s(e_ni);
					close_v();
					return 5;
				}
				return 0;
			}

			public bool open_b(string file_si, string encoding_si)
			{
				// A second open fails without touching the file already open.
				if (null != FileStream_n)
				{
					z_n.err_s = "already open read";
					return false;
				}
				file_s = file_si;
				try
				{
					Encoding Encoding2_n
					= z_n.Encoding_n("" == encoding_si || "/" == encoding_si ? "" : encoding_si);
					if(null == Encoding2_n)
					{
						z_n.err_s = "Bad Encoding("+ encoding_si +")";
						return false;
					}

					FileStream_n = File.Open(file_s, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
					// The reader's default encoding is used for "", and for "/" when os_c is not
					// 'W'; otherwise the resolved Encoding is passed.
					StreamReader_n = "" == encoding_si || ( "/" == encoding_si && 'W' != z_n.os_c) 
					? new StreamReader(FileStream_n) : new StreamReader(FileStream_n, Encoding2_n);
				}
				catch (Exception e_ni)
				{
					z_n.err_s = z_n.message_s(e_ni);
					close_v();
					return false;
				}
				return true;
			}

			public void close_v()
			{
				// Each close has its own catch so the stream is still closed and both fields
				// cleared, letting open_b run again.
				try
				{
					if (null != StreamReader_n) StreamReader_n.Close();
				}
				catch (Exception) { }
				try
				{
					if (null != FileStream_n) FileStream_n.Close();
				}
				catch (Exception) { }
				StreamReader_n = null;
				FileStream_n = null;
			}
		}

	
	public class ii_scroll_l
	{
		ii_z_mt_l z_mt_n;
		ii_z_l z_n;
		char xy_c;
		public ScrollBar scroll_n;

		public ii_scroll_l(char xy_ci, ii_z_mt_l z_mt_ni,ii_z_l z_ni)
		{
			xy_c = xy_ci;
			z_mt_n = z_mt_ni;
			z_n = z_ni;
			// 'X' gives a horizontal bar; any other character gives a vertical one.
			if ('X' == xy_c)
			{
				scroll_n = new HScrollBar();
				scroll_n.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			}
			else
			{
				scroll_n = new VScrollBar();
				scroll_n.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
			}
			scroll_n.Scroll += new ScrollEventHandler(scroll_v);
		}

		public void show_v()
		{
			z_mt_n.sc_n.Controls.Add(scroll_n);
		}

		public void hide_v()
		{
			try
			{
				z_mt_n.sc_n.Controls.Remove(scroll_n);
				// After removal, LargeChange and Maximum are reset to 0; any exception is ignored.
				scroll_n.LargeChange = 0;
				scroll_n.Maximum = 0;
			}
			catch (Exception) { }
		}

		public void set_value_v(int ii)
		{
			scroll_n.Value = ii;
		}

		public void set_max_large_v(int max_ii, int large_ii)
		{
			scroll_n.Maximum = max_ii;
			scroll_n.LargeChange = large_ii;
		}

		public int get_value()
		{
			return scroll_n.Value;

		}

		public int get_large()
		{
			return scroll_n.LargeChange;

		}

		public int get_max()
		{
			return scroll_n.Maximum;

		}

		/// <summary>
		/// Vertical scrolls pass the value plus one with mode 2, then finish the screen when that
		/// left sw_err at SW_ABORT.
		/// </summary>
		void scroll_v(Object o_ni, ScrollEventArgs e_ni)
		{
			if ('X' == xy_c) z_mt_n.program_n.scroll_x_v(get_value());
			else
			{
				z_mt_n.program_n.scroll_y_v(get_value() + 1,2);
				if(z_n.SW_ABORT == z_mt_n.sw_err) z_mt_n.sc_n.fin_v();
			}
		}
	}
