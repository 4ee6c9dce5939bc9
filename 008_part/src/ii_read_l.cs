/*
 * Reads a text file line by line through a FileStream and StreamReader pair that open_b creates
 * and close_v releases. The file name and the latest line are kept in public fields. Calls must
 * follow the order open_b, read, close_v; a second open_b without close_v fails. Errors go into
 * z_n.err_s and close the file.
 */
using System;
using System.IO;
using System.Text;

/// <summary>読み込み対象</summary>
public class ii_read_l
{
	/// <summary>対象</summary>
	private ii_z_l z_n;

	//オープン
	/// <summary>対象</summary>
	private FileStream FileStream_n = null;

	//レコード
	/// <summary>対象</summary>
	private StreamReader StreamReader_n = null;

	/// <summary>占有</summary>
	public string file_s = ""; //ファイル名

	/// <summary>占有</summary>
	public string data_s = ""; //レコードデータ

	/// <summary>占有</summary>
	public ii_read_l(ii_z_l z_ni)
	{
		z_n = z_ni;
	}
	/// <summary>占有</summary>
	public int read() //0=OK,1=EOF,5=ERROR
	{
		if(FileStream_n == null)
		{
			z_n.err_s = "not open read";
			return 5;
		}
		try
		{
			for(; ; )
			{
				// Returns 1 at end of file, with data_s set to empty rather than null.
				data_s = StreamReader_n.ReadLine();
				if(data_s == null)
				{
					data_s = "";
					return 1; //eof
				}
				// A line holding only character 26 is skipped, and reading continues with the next
				// line.
				if(z_n.length(data_s)==1 && z_n.get_c(data_s,0)==(char)26 )
				{
					continue; //EOF
				}
				break;
			}
	    }
		catch(Exception ex)
		{
			// On a read error the file is closed, so a new open_b can follow.
			z_n.err_s = z_n.message_s(ex);
			close_v();
			return 5;
		}
		return 0;
	}
	/// <summary>占有</summary>
	public bool open_b(string file_si,string encoding_si) 
	{
		if(FileStream_n != null)
		{
			z_n.err_s = "already open read";
			return false;
		}
		file_s = file_si;
		try
		{
			Encoding Encoding_n;
			// "/" is looked up as an empty encoding name.
			Encoding_n = z_n.Encoding_n(z_n.equal_b(encoding_si,"/") ? "" : encoding_si);
			if(Encoding_n == null)
			{
				return false;
			}
			// FileShare.ReadWrite lets other handles keep the file open for reading or writing.
			FileStream_n = File.Open(file_s,FileMode.Open,FileAccess.Read,FileShare.ReadWrite);
			// An empty name, or "/" when os_c is not 'W', uses the default StreamReader encoding.
			if(z_n.equal_b(encoding_si,"") || (z_n.equal_b(encoding_si,"/") && z_n.os_c != 'W'))
			{
				StreamReader_n = new StreamReader(FileStream_n);
			}
			else
			{
				StreamReader_n = new StreamReader(FileStream_n,Encoding_n);
			}
	    }
		catch(Exception ex)
		{
			z_n.err_s = z_n.message_s(ex);
			close_v();
			return false;
		}
		return true;
	}
	/// <summary>占有</summary>
	public void close_v()
	{
		// Close errors are ignored, and both fields are cleared so the reader can be opened again.
		try{if(StreamReader_n != null){StreamReader_n.Close();}}catch(Exception){}
		try{if(FileStream_n != null){FileStream_n.Close();  }}catch(Exception){}
		StreamReader_n = null;
		FileStream_n = null;
	}
}
