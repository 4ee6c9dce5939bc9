using System;
using System.IO;
using System.Net;

public class ii_url_l
{
	private ii_z_l z_n;
	private int rc = 0;
	public ii_url_l(ii_z_l z_ni)
	{
		z_n = z_ni;
	}
	public int url(
		string url_si,							// $URL URLアドレス
		string proxy_si)						// $PROXY Proxyアドレス
	{
		// The file is named after the text following the last '/' before any query; a URL ending
		// in '/' saves as INDEX.HTML in the temp folder.
		string i_s = z_n.get_tmp_path_s(z_n.dir_s),
			q_s = url_si.Split('?')[0],
			p_s = z_n.substring_s(q_s,z_n.last_index(q_s,"/") + 1),
			x_s = i_s + (!z_n.equal_b(p_s,"") ? p_s : "INDEX.HTML");
		rc = 0;
		byte[] readBytes = new byte[2048];
		try
		{
			// The loop runs once and only gives break a target.
			for (;;)
			{
				//----- HttpWebRequestの作成
				z_n.err_s = "WebRequest.Create(" + url_si + ")";
				System.Net.HttpWebRequest req = (System.Net.HttpWebRequest)System.Net.WebRequest.Create(url_si);
				//----- PROXY サーバを設定
				if (!z_n.equal_b(proxy_si,""))
				{
					z_n.err_s = "WebProxy(" + proxy_si + ")";
					System.Net.WebProxy proxy = new System.Net.WebProxy(proxy_si, true);
					req.Proxy = proxy;
				}
				//----- サーバーからの応答を受信するためのWebResponseを取得
				z_n.err_s = "GetResponse()";
				// GetResponse throws on an HTTP error status, and the catch returns 1.
				System.Net.HttpWebResponse res = (System.Net.HttpWebResponse)req.GetResponse();
				//----- 応答データを受信するためのStreamを取得
				z_n.err_s = "GetResponseStream()";
				System.IO.Stream st = res.GetResponseStream();
				//----- 書き込み先ファイルを作成
				z_n.err_s = "FileStream(" + x_s + ")";
				// FileMode.Create overwrites an earlier download of the same name.
				System.IO.FileStream sr = new System.IO.FileStream(x_s, System.IO.FileMode.Create);
				//----- 読み取りと書き込み
				z_n.err_s = "Read & Write";
				for (;;)
				{
				   int iRead;
				   iRead = st.Read(readBytes,0,2048);
				   if (iRead == 0) break;
				   sr.Write(readBytes,0,iRead); 
			   }
				//----- リソースを解放
				z_n.err_s = "Colse()";		
				st.Close();
				res.Close();
				sr.Close();

				break;
			}
		}
		catch (Exception e) 
		{
			// err_s holds the last step reached, so the message shows which call failed.
			z_n.err_s += ":" + z_n.message_s(e);
			rc = 1;
		}
		return rc;
	}
}
