/// <summary>
/// Holds the version numbers and answers a command line of exactly VERSION VERSION, in any letter
/// case, by writing the running program's number to VERSION_&lt;program&gt;.TXT under the I/TMP
/// folder. version_b returns false for any other arguments, and true once it has handled the
/// request, whether or not the file could be opened.
/// </summary>
public class ii_version_l
{
	//---------------------------------------------------------
	//	% 6.0-2 バージョン管理を導入
	// VERSION2     バージョンの値３		非互換
	// VERSION1     バージョンの値２		機能拡張（コマンド、オプション引数追加）
	// VERSION_??   バージョンの値１
	//---------------------------------------------------------
	public static readonly int
		VERSION2 = 1,
		VERSION1 = 17,
		VERSION_PRINT = 9,
		VERSION_CHART = 1;
	//----------------------------------------------
	// 機能 : コンストラクタ
	// 引数 :
	// 戻り値: なし
	// 備考 :
	//----------------------------------------------
	public ii_version_l()
	{
	}
	//----------------------------------------------
	// 機能 : バージョン情報
	// 引数 : ii_z_l
	// 戻り値: arg_si:VERSION VERSION
	// 備考 :
	//----------------------------------------------
	public static bool version_b(string[] arg_sxi,ii_z_l z_ni)
	{
		if (z_ni.count(arg_sxi) != 2) return false;
		if (!z_ni.equal_b(z_ni.upper_s(arg_sxi[0]),"VERSION")
		 || !z_ni.equal_b(z_ni.upper_s(arg_sxi[1]),"VERSION"))
			return false;

		//---------------------------------------------------------
		//	% 3.0-3	ファイル名の拡張子を.TXTに変更
		//---------------------------------------------------------
		string s = z_ni.os_drive_s + z_ni.dir_s + "I" + z_ni.dir_s +
			"TMP" + z_ni.dir_s + "VERSION_" + z_ni.main_program_s + ".TXT";
		ii_write_l write_ln = new ii_write_l(z_ni);
		// OT makes ii_write_l open with FileMode.Create, replacing any earlier version file.
		if (write_ln.open_b(s,"OT","/"))
		{
			if (z_ni.equal_b(z_ni.main_program_s,"ICHART"))
			{
				write_ln.write_b("" + VERSION_CHART);
			}
			else
			{
				//---------------------------------------------------------
				//	% 6.0-2 バージョン管理を導入
				//---------------------------------------------------------
				write_ln.write_b(!z_ni.equal_b(z_ni.main_program_s,"IPRINT") ?
					(VERSION1 + "\t" + VERSION2) : (VERSION_PRINT + ""));
			}
			write_ln.close_v();
		}
		return true;
	}
}
