/*
 * Reads a text file line by line: `open_b`, then `read` until it returns 1 at end of file, then
 * `close_v`. `read` returns 0 for a line, 1 at end of file and 5 when nothing is open or reading
 * fails, and it leaves the line in `data_s`.
 */
using System;
using System.IO;
using System.Text;

public class ii_read_l
{
	private ii_z_l z_n;
	private FileStream FileStream_n = null;
	private StreamReader StreamReader_n = null;
	
	public string file_s = "";
	public string data_s = "";

	public ii_read_l(ii_z_l z_ni)
	{
		z_n = z_ni;
	}
	
	public int read()
	{
		if ( null == FileStream_n )
		{
			z_n.err_s = "not open read";
			return 5;
		}
		try
		{
			while ( true )
			{
				data_s = StreamReader_n.ReadLine();
				if ( null == data_s )
				{
					data_s = "";
					return 1;
				}
				// A line holding only character 26 is skipped, and the next line is read.
				if ( 1 == z_n.length( data_s )
						&& 26 == z_n.get_c( data_s, 0 ) )
				{
					continue;
				}
				break;
			}
		}
		catch ( Exception err1 )
		{
			z_n.err_s = z_n.message_s( err1 );
			// A failed read closes the file, so `open_b` can be called again.
			close_v();
			return 5;
		}
		return 0;
	}
	
	public bool open_b( string file_si, string encoding_si )
	{
		// A second open is refused until `close_v` has run.
		if ( null != FileStream_n )
		{
			z_n.err_s = "already open read";
			return false;
		}
		try
		{
			file_s = file_si;
			// `/` is looked up as an empty encoding name, and a null encoding is refused.
			Encoding enc = z_n.Encoding_n( z_n.equal_b( encoding_si, "/" ) ? "" : encoding_si );
			if ( null == enc )
			{
				z_n.err_s = "Bad Encoding(" + encoding_si + ")";
				return false;
			}
			FileStream_n = new System.IO.FileStream( file_s, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite );
			// `&&` binds first: the default reader encoding is used for an empty name, or for `/`
			// when `os_c` is not `W`; otherwise the looked-up encoding is used.
			if ( z_n.equal_b( encoding_si, "" ) || z_n.equal_b( encoding_si, "/" ) && 'W' != z_n.os_c )
				StreamReader_n = new System.IO.StreamReader( FileStream_n );
			else
				StreamReader_n = new System.IO.StreamReader( FileStream_n, enc );
		}
		catch ( Exception err1 )
		{
			z_n.err_s = z_n.message_s( err1 );
			close_v();
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Errors while closing are ignored, and both fields are set to null, so a later `open_b` is
	/// allowed.
	/// </summary>
	public void close_v()
	{
		try
		{
			if ( null != StreamReader_n )
				StreamReader_n.Close();
		}
		catch ( Exception )
			{}
		try
		{
			if ( null != FileStream_n )
				FileStream_n.Close();
		}
		catch ( Exception )
			{}
		StreamReader_n = null;
		FileStream_n = null;
	}
}
