/*
 * Reads a text file one line at a time. Call open_b first, then call read until it returns 1 at
 * end of file or 5 on error, then call close_v; opening a second time without closing fails.
 */
using System;
using System.IO;
using System.Text;

public class ii_read_l {
	private ii_z_l z_n;
	public string file_s = "", data_s = "";
	private FileStream FileStream_n = null;
	private StreamReader StreamReader_n = null;

	public ii_read_l(ii_z_l z_ni) {
		z_n = z_ni;
	}
	/// <returns>
	/// 0:延長
	/// 1:終了
	/// 5:エラー
	/// </returns>
	public int read() {
		if (FileStream_n == null) {
			z_n.err_s = "not open read";   return 5;
		}

		try {
			while (true) {
				data_s = StreamReader_n.ReadLine();

				// A line holding only the single character 26 is skipped, and the loop reads the
				// next line instead of returning it.
				if (data_s == null) {
					data_s = "";   return 1;
				} else if (z_n.length(data_s) == 1 && z_n.get_c(data_s, 0) == 26) {
				} else {
					break;
				}
			}
		} catch (System.Exception e) {
			// On a read error the streams are closed, so the instance can be opened again.
			z_n.err_s = (z_n.message_s(e));   this.close_v();   return 5;
		}

		return 0;
	}
	public bool open_b(string file_si, string encoding_si) {
		if (FileStream_n != null) {
			z_n.err_s = ("already open read");   return false;
		}

		file_s = file_si;

		try {
			// An encoding of "/" is looked up as the empty name; if the lookup returns null,
			// open_b fails before any file is opened.
			Encoding encoding_n = z_n.Encoding_n(!z_n.equal_b(encoding_si, "/") ? encoding_si : "");
			if (encoding_n == null) {
				z_n.err_s = ("Bad Encoding(" + encoding_si + ")");   return false;
			}

			FileStream_n = (File.Open(file_s, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
			// An empty encoding, or "/" when os_c is not 'W', uses the StreamReader default;
			// otherwise the looked-up encoding is passed in. For example, "/" with os_c 'W' uses
			// the encoding returned for the empty name.
			if (z_n.equal_b(encoding_si, "") || (z_n.equal_b(encoding_si, "/") && z_n.os_c != 'W')) {
				StreamReader_n = new StreamReader(FileStream_n);
			} else {
				StreamReader_n = new StreamReader(FileStream_n, encoding_n);
			}
		} catch (System.Exception e) {
			z_n.err_s = (z_n.message_s(e));   this.close_v();   return false;
		}

		return true;
	}
	public void close_v() {
		try {
			if (StreamReader_n != null) {
				StreamReader_n.Close();
			}
		} catch (System.Exception) {
		}
		try {
			if (FileStream_n != null) {
				FileStream_n.Close();
			}
		} catch (System.Exception) {
		}

		StreamReader_n = null;   FileStream_n = null;
	}
}
