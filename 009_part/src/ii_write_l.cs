using System;
using System.IO;
using System.Text;

/// <summary>
/// Writes one file at a time; a second open_b fails until close_v is called.
/// </summary>
public class ii_write_l
{
	//	% 11.3  改行 バグ対応
	private readonly string UNIX_RECORD_END_S = "\n";
	private readonly string WINDOWS_RECORD_END_S = "\r\n";
	//----- % 3.0-3
	public  string        file_s = "";
	private System.IO.FileStream FileStream_n = null;
	private System.IO.StreamWriter StreamWriter_n = null;
	private string record_end_s;
	private ii_z_l z_n;
	//----------------------------------------------
	// 機能 :
	// 引数 :ii_write_l
	// 戻り値: なし
	// 備考 :
	//----------------------------------------------
	public ii_write_l(ii_z_l z_ni)
	{
		z_n = z_ni;
	}
	//----------------------------------------------
	// 機能 :
	// 引数 :ii_write_l
	// 戻り値: なし
	// 備考 :
	//----------------------------------------------
	public bool write_b(string data_si)
	{
		if (FileStream_n == null)
		{
			z_n.err_s = "not open write";
			return false;
		}
		try
		{
			// Each call writes one record followed by the line ending chosen in open_b.
			StreamWriter_n.Write(data_si + record_end_s);
		}
		catch (Exception e)
		{
			z_n.err_s = z_n.message_s(e);
			// A failed write closes the file, so later writes fail with "not open write".
			close_v();
			return false;
		}
		return true;
	}
	//----------------------------------------------
	// 機能 :
	// 引数 :ii_write_l
	// 戻り値: なし
	// 備考 :
	//----------------------------------------------
	public bool open_b(string file_si,string append_si,string encoding_si)
	{
		//----- WINDOWSかどうかの判定 encoding_si = UTF-16,U or UTF-16,W or UTF-16
		//----- U POSIX merge LF
		//----- W WINDOWS merge CR LF
		//----- add 2007/05/31
		string[] ss = z_n.split_sx(encoding_si,',');
		string os_s = "";
		// The text after a comma picks the line ending, so "UTF-8,U" gives UTF-8 with LF.
		if (z_n.count(ss) > 1)
		{
			encoding_si = z_n.trim_s(ss[0]);
			os_s = z_n.trim_s(z_n.upper_s(ss[1]));
		}
		if (FileStream_n != null)
		{
			z_n.err_s = "already open write";
			return false;
		}
		//----- システム依存：windows CRLF/posix LF判定用の値で判定
		record_end_s = (!z_n.equal_b(os_s,"") || z_n.os_c == 'W') && !z_n.equal_b(os_s,"U") ? WINDOWS_RECORD_END_S : UNIX_RECORD_END_S;
		file_s = file_si;
		Encoding encoding;
		if ((encoding = z_n.Encoding_n(!z_n.equal_b(encoding_si,"/") ? encoding_si : "")) == null) return false;
		try
		{
			// "ADD" appends, "OT" overwrites, and anything else uses CreateNew, which fails when
			// the file already exists.
			FileStream_n = File.Open(file_s,!z_n.equal_b(append_si,"ADD") ? (z_n.equal_b(append_si,"OT") ? FileMode.Create : FileMode.CreateNew) : FileMode.Append,FileAccess.Write,FileShare.Read);
			// An empty encoding, or "/" when os_c is not 'W', uses StreamWriter's default
			// encoding; "/" when os_c is 'W' uses the encoding from Encoding_n("").
			if (z_n.equal_b(encoding_si,"") || z_n.equal_b(encoding_si,"/") && z_n.os_c != 'W')
				StreamWriter_n = new StreamWriter(FileStream_n);
			else
				StreamWriter_n = new StreamWriter(FileStream_n,encoding);
			// Each record reaches the file as write_b writes it, so a full disk fails that write and
			// nothing is left for close_v, which ignores errors.
			StreamWriter_n.AutoFlush = true;
		}
		catch (Exception e)
		{
			z_n.err_s = z_n.message_s(e);
			close_v();
			return false;
		}
		return true;
	}
	//----------------------------------------------
	// 機能 :
	// 引数 :ii_write_l
	// 戻り値: なし
	// 備考 :
	//----------------------------------------------
	public void close_v()
	{
		//----- 移植版は、ドライブ名（O:等）設定前は、エラーの場合があるが、正常終了とする！
		try{    if (StreamWriter_n != null) StreamWriter_n.Close();    } catch (Exception)
		{}
		try{    if (   FileStream_n != null)    FileStream_n.Close();  } catch (Exception)
		{}
		// Both fields return to null even if Close threw, so open_b can run again.
		StreamWriter_n = null; FileStream_n = null;
	}
}
