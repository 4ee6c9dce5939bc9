/*
 * Runs SQL text through an ODBC connection, keeping one connection, one command and at most one
 * transaction open across calls. sql() connects on the first call or after the user id changes,
 * and handles BEGIN TRAN, COMMIT and ROLLBACK locally. Any other statement is executed and read
 * result set by result set into the caller's list, or into a CSV file through ii_write_l. The
 * connection string adds UID and a password passed through sql_char_s to the DSN, server and
 * database set in the constructor. Provider errors become a native code prefixed with db_c, and
 * success returns 0, failure 5.
 */
using System;
using System.Data;
using System.Collections;
using System.Data.Odbc;

public class ii_sql2x_l
{
	/// <summary>
	/// sw_sql is ON while the connection is open and Command_n exists; sw_transaction is 1 while
	/// Transaction_n is active.
	/// </summary>
	private int sw_sql = 0,sw_transaction = 0,
		OFF = 0,ON = 1;			// スイッチ値
	private ii_z_l z_n;
	// ユーザID
	private string user_id_s = "";
	private ii_z_mt_l z_mt_n;
	private string connection_s = "",connection0_s = "";
	/// <summary>
	/// i, column and out_s are fields, so the read loop in sql carries its current row across
	/// passes; i is also reused by the BEGIN scan and the Z_CANCEL search.
	/// </summary>
	private int i,column,sw_file;
	private string out_s;
	private IDbConnection Connection_n;
	private IDbTransaction Transaction_n;
	private IDbCommand Command_n;
	private IDataReader DataReader_n;
	private ii_write_l write_n;
	/// <summary>
	/// Columns whose data type name appears here are read with GetDateTime and formatted by
	/// date_time_s.
	/// </summary>
	private string[] dbtype_sx = { "date",
						"date_time",
						"timestamp",
						"timestamp with time zone",
						"timestamptz",
						"DATE",			// 11.5 ADD
						"DATETIME",
						"TIMESTAMP",
						"DBTYPE_DATE",
						"DBTYPE_DBDATE",
						"DBTYPE_DBTIME",
						"DBTYPE_DBTIMESTAMP",
						"DBTYPE_FILETIME" };
	/// <summary>
	/// rc is set to 5 by error, returned by fin and reset to 0 when each sql call starts;
	/// transaction() uses its own local rc.
	/// </summary>
	int rc = 0;
	private string exception_s = "";
	//----------------------------------------------
	// 機能 : コンストラクタ
	// 引数 : ii_z_l -> ii_n
	// 戻り値: なし
	// 備考 :
	//----------------------------------------------
	public ii_sql2x_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
	{
		z_n = z_ni;
		z_mt_n = z_mt_ni;
		write_n = new ii_write_l(z_n);
		// The ODBC connection object lives as long as this instance; each reconnect only replaces
		// its ConnectionString.
		Connection_n = new OdbcConnection();
		//----- トランザクションのclose
		if (OFF != sw_sql) close_v(z_n.COMMIT);
		//----- コネクション文字列の作成
		// The default data source, which unixODBC gives only when it prompts; server and database come
		// from settings, the user and password are appended when the first call connects.
		connection0_s =
				"DSN=DEFAULT;Server=" + z_n.server_name_s + ";";
		// The database name is system_s exactly as configured.
		connection0_s +=
				"Database=" + z_n.system_s + ";";
		sw_sql = OFF;
	}

	// DB連携 SQL実行
	public int sql(
			ArrayList data_ai,			// SELECT   結果受け取り用
											// FETCH    開始ﾃﾞｰﾀ受け渡し＆結果受け取り
			string command_si,			// SELECT   指定する
											// FETCH    指定する
											// UPDATE   空白
											// FILE     ﾌｧｲﾙ格納先ID(0～4)
			string user_id_si,			// SELECT   指定する
											// FETCH    指定する
											// UPDATE   指定する
											// FILE     指定する
			string passwd_si,			// 値        任意
			string sql_si,				// SQL文     SQL文
			string file_si,				// 値        ﾌｧｲﾙ名
			string add_si,				// 値        ADD/NEW
			string encode_si)			// 値        文字ｺｰﾄﾞ
										// （/-JIS-SJIS-EUC-UTF-16-UTF-8,W-Windows,U-Unix入力[W,U,/]）

	{
		//----- 初期化
		rc = 0;
		// These are cleared first, so a call that fails before executing still reports no stale
		// error codes or cancel column.
		z_n.db_cancel = -1;
		z_n.db_error_s = "";
		z_n.db_i_error_s = "";
		string s;
		bool result_b;
		try
		{
			//----- 配列数クリア
			if (z_n.equal_b(command_si,"SQL")) z_n.clear_v(data_ai);
			//----- 再結合か
			if (OFF != sw_sql)
			{
				// When the user id changes, any open transaction is committed and the connection
				// is closed, forcing a reconnect below.
				if (!(z_n.equal_b(user_id_si,user_id_s)))
				{
					close_v(z_n.COMMIT,"(CHANGE USER)");
				}
			}
			//----- ユーザ名の退避
			user_id_s = user_id_si;
			z_mt_n.trace_v(0,"#sql(" + user_id_s + "):" + sql_si);
			//----- DB接続、初回のみ
			if (OFF == sw_sql)
			{
				//データベースへの接続文字列作成
				connection_s = connection0_s + "UID=" + user_id_si + ";"+
											"Password=" + z_mt_n.sql_char_s(passwd_si) + ";";
				// UID is inserted as given, while the password goes through sql_char_s first.
				exception_s = "ConnectionString";
				Connection_n.ConnectionString = connection_s;
				exception_s = "Open()";
				Connection_n.Open();
				exception_s = "CreateComand()";
				Command_n = Connection_n.CreateCommand();
				//----- SQL コマンドタイムアウト c# default 30秒
				Command_n.CommandTimeout = z_n.timeout_sql;
				sw_sql = ON;
			}
			//----- "FILE"
			if (z_n.starts_with_b(command_si,"FILE"))
			{
				// The output file is opened before the SQL runs; if it cannot be opened, sql_si is
				// not executed.
				sw_file = ON;
				if (!write_n.open_b(file_si,add_si,encode_si))
				{
					return error(sql_si);
				}
			}
			else sw_file = OFF;
			//----- "BEGIN","COMMIT","ROLLBACK" はここで処理
			//----- "BEGIN TRAN" ---------------------
			s = z_n.upper_s(sql_si);
			if (z_n.starts_with_b(s,"BEGIN "))
			{
				//----- 最初のスペースを外す
				for (i=6;z_n.length(sql_si)>i;i++)
				{
					// Extra spaces after BEGIN are skipped: for "BEGIN  TRAN" the scan stops at
					// index 7; text other than TRAN after BEGIN is executed as ordinary SQL.
					if (z_n.get_c(sql_si,i) != ' ') break;
				}
				if (z_n.starts_with_b(z_n.substring_s(s,i),"TRAN"))
				{
					// While a transaction is active, a repeated BEGIN TRAN changes nothing.
					if (sw_transaction == 0)
					{
						z_mt_n.trace_v(0,"#####(BEGIN TRANSACTION)#####");
						exception_s = "BeginTransaction()";
						Transaction_n = Connection_n.BeginTransaction();
						// Enlisting the command makes later statements part of the transaction
						// until COMMIT or ROLLBACK.
						Command_n.Transaction = Transaction_n;
						sw_transaction = 1;
					}
					return fin();
				}
			}
			//----- "COMMIT"
			if (z_n.starts_with_b(s,"COMMIT "))
			{
				// Without an active transaction this COMMIT is a no-op that returns 0.
				if (0 != transaction(z_n.COMMIT,""))
				{
					return error(sql_si);
				}
				return fin();
			}
			//----- "ROLLBACK"
			if (z_n.starts_with_b(s,"ROLLBACK "))
			{
				if (0 != transaction(z_n.ROLLBACK,""))
				{
					return error(sql_si);
				}
				return fin();
			}
			//----- コマンド設定
			z_n.sql_old_s = z_n.sql_s;
			z_n.sql_s = sql_si;
			Command_n.CommandText = sql_si;
			Command_n.Connection = Connection_n;
			exception_s = "ExecuteReader()";
			// Every statement goes through ExecuteReader; update counts are taken from
			// RecordsAffected per result set.
			DataReader_n = Command_n.ExecuteReader();
			//----- 結果、SQLステートメントの初期化
			z_n.db_record_cnt = z_n.db_column_cnt = z_n.db_affected_cnt = 0;
			z_n.db_error_s = "";
			z_n.db_i_error_s = "";
			//----- 結果ステートメントの初期化
			z_n.db_column_cnt = 0;
			// The first result set's width is kept, and any later result set with a different
			// width ends the call with a column count error.
			int column_cnt0 = 0;
			bool sw_init = true,sw_read = true;
			for (;;)
			{
				//----- 読み込み列数の初期化
				if (sw_init)
				{
					z_n.db_column_cnt = DataReader_n.FieldCount;
					if (0 == column_cnt0) column_cnt0 = z_n.db_column_cnt;
					else if (column_cnt0 != z_n.db_column_cnt)
					{
						z_n.err_s = "column count error (" + column_cnt0 + "!=" +z_n.db_column_cnt + ")";
						return error(sql_si);
					}

					//----- Zキャンセルフィールドを探します。
					exception_s = "getGetName(...)";
					z_n.db_cancel = -1;
					for (i=0;z_n.db_column_cnt>i;i++)
					{
						// The column name is uppercased before comparing, so z_cancel or Z_Cancel
						// also sets db_cancel.
						if (z_n.equal_b(z_n.upper_s(DataReader_n.GetName(i)),"Z_CANCEL"))
						{
							z_n.db_cancel = i;
							break;
						}
					}
					// Negative RecordsAffected values, as for queries, add nothing to
					// db_affected_cnt.
					z_n.db_affected_cnt += DataReader_n.RecordsAffected >= 0 ? DataReader_n.RecordsAffected : 0;
				}
				exception_s = "Read()";
				if (sw_read)
				{
					//----- 読み取り件数制限
					if (z_n.sql_limit != 0 && z_n.sql_limit <= z_n.db_record_cnt) return fin();
					//----- 読み取り完了後は次の結果へ
					result_b = DataReader_n.Read();
					if (result_b == false)
					{
						exception_s = "NextResult()";
						// A following result set restarts the width and Z_CANCEL checks; when none
						// is left, the call returns success.
						if (DataReader_n.NextResult() == true)
						{
							sw_init = true;
							sw_read = true;
							continue;
						}
						return fin();
					}
					z_n.db_record_cnt++;
					column = 0;
					out_s = "";
				}
				// Once every column of the current row is consumed, the next pass reads another
				// row.
				if (column >= z_n.db_column_cnt)
				{
					sw_init = false;
					sw_read = true;
					continue;
				}
				//----- データベースnullの場合は、空白にします。
				if (true == DataReader_n.IsDBNull(column))
				{
					s = "";
				}
				else if (-1 != z_n.index(dbtype_sx,DataReader_n.GetDataTypeName(column)))
				{
					s = z_n.date_time_s(DataReader_n.GetDateTime(column),0);
					//----- DATE型は時刻を外します。
					if (z_n.equal_b(DataReader_n.GetDataTypeName(column),"DATE"))
					{
						//----- YYYYMMDD
						s = z_n.substring_s(s,0,8);
					}
				}
				else
				{
					// Remaining types use ToString with trailing spaces trimmed; a byte array
					// prints as its type name, which triggers the conversion below.
					s = z_n.trim_end_s(DataReader_n.GetValue(column).ToString());
					//----- バイト配列を文字列にして返すように修正
					if (z_n.equal_b(s,"System.Byte[]"))
					{
						s = "";
						byte[] bu = (byte[])DataReader_n.GetValue(column);
						for(int k = 0; k < z_n.length(bu); k ++)
						{
							s += z_n.to_string_s((int)bu[k]);
						}
					}
				}
				column++;
				sw_init = false;
				sw_read = false;
				// Outside FILE mode each cell becomes one list entry, so rows are flattened: row
				// r, column c lands at r times the column count plus c when the list started
				// empty.
				if (OFF == sw_file)
				{
					//----- 画面に出力
					z_n.add_v(data_ai,s);
					continue;
				}
				//----- csv形式のﾃﾞｰﾀを区切りを付けて１レコ分にして書き込む
				ii_zz_l zz_ln = new ii_zz_l();
				// Fields are joined with the separator that csv_out_s leaves in zz_ln.s, and the
				// whole record is written after its last column.
				out_s += z_n.csv_out_s(zz_ln,s,file_si);
				if (column != z_n.db_column_cnt) out_s += zz_ln.s;
				else if (!write_n.write_b(out_s))
				{
					return error(sql_si);
				}
			}
		}
		catch (OdbcException e)
        {
			// ODBC errors are decoded by sql_error; other exceptions are prefixed with the step
			// named in exception_s.
			sql_error(e);
			return error(sql_si);
		}
		catch (Exception e)
		{
			z_n.err_s = exception_s + ":" + z_n.message_s(e);
			return error(sql_si);
		}
	}
	//---------------------------------------------------------
	//	エラーをセットします。
	//---------------------------------------------------------
	private int error_set(string sql_si)
	{
		// Generic failure: db_c plus "?" and ERROR, then the normal error path.
		z_n.db_error_s = "" + z_n.db_c + "?";
		z_n.db_i_error_s = "ERROR";
		return error(sql_si);
	}
	//---------------------------------------------------------
	//	エラー処理
	//---------------------------------------------------------
	private int error(string sql_si)
	{
		rc = 5;
		//---------------------------------------------------------
		//	% 3.0-2 通信障害対策
		//---------------------------------------------------------
		if(z_n.sw_cgi == 0)
		{
			// The failing SQL text is kept in err3_s only when sw_cgi is 0.
			z_n.err3_s = sql_si;
		}
		else
		{
			//---------------------------------------------------------
			//	% 5.0-2 CGI化対応
			//---------------------------------------------------------
			z_n.err3_s = "";
		}
		return fin();
	}
	//---------------------------------------------------------
	//	終了
	//---------------------------------------------------------
	private int fin()
	{
		write_n.close_v();
		z_n.sql_limit = 0;
		try
		{
			// Close errors are swallowed, including when no reader exists yet.
			DataReader_n.Close();
		}
		catch (Exception)
		{}
		return rc;
	}
	//----------------------------------------------
	// 機能 :エラーステータス取得
	// 引数 : 
	// 戻り値: なし
	// 備考 :
	//----------------------------------------------
	private void sql_error(OdbcException e_ni)
	{
		z_n.err_s = "";
		z_n.db_i_error_s = "ERROR";
		z_n.err_s = e_ni.Message;
		if (0 < e_ni.Errors.Count)
			z_n.db_error_s = "" + z_n.db_c + e_ni.Errors[0].NativeError.ToString();
		// A native code of 0 with a message starting ORA- falls back to the number in the message
		// text.
		if (z_n.equal_b(("" + z_n.db_c + "0"),z_n.db_error_s) && z_n.starts_with_b(e_ni.Message,"ORA-"))
		{
			int i;
			// Leading zeros after the prefix are skipped: for "ORA-00942: x" the scan stops at
			// index 6 and the colon is at 9, so the substring "942" gives db_c followed by 942. A
			// message of only zeros, or one with no colon, leaves the 0 code.
			for (i=4;;i++)
			{
				if (e_ni.Message.Length <= i) return;
				if (e_ni.Message[i] != '0') break;
			}
			int i_cnt;
			if ((i_cnt = z_n.index(e_ni.Message,':',i)) == -1) return;
			z_n.db_error_s = "" + z_n.db_c + z_n.substring_s(e_ni.Message,i,i_cnt-i);
		}
	}
	//----------------------------------------------
	// 機能 :コミット
	// 引数 : ii_COMMIT_INT,ii_ROLLBACK_INT
	// 戻り値: なし
	// 備考 :
	//----------------------------------------------
	public int transaction(int commit_ii,string s_i)
	{
		int rc = 0;
		// NOT_TRANSACTION leaves any open transaction untouched.
		if (z_n.NOT_TRANSACTION == commit_ii) return 0;
		if (sw_transaction == 1)
		{
			try
			{
				if (z_n.COMMIT == commit_ii)
				{
					z_mt_n.trace_v(0,"#####(COMMIT TRANSACTION)" + s_i + "#####");
					Transaction_n.Commit();
				}
				else
				{
					z_mt_n.trace_v(0,"#####(ROLLBACK TRANSACTION)" + s_i + "#####");
					Transaction_n.Rollback();
				}
			}
			catch (Exception e)
			{
				z_n.err_s = z_n.message_s(e);
				rc = 5;
			}
			// The transaction is treated as finished even if Commit or Rollback threw.
			sw_transaction = 0;
		}
		return rc;
	}

	//----------------------------------------------
	// 機能 :close
	// 引数 : ii_COMMIT_INT,ii_ROLLBACK_INT
	// 戻り値: なし
	// 備考 :
	//----------------------------------------------
	public void close_v(int commit_ii)
	{
		close_v(commit_ii,"");
	}
	public void close_v(int commit_ii,string s_i)
	{
		// Any open transaction is ended first; clearing sw_sql makes the next sql call reconnect.
		transaction(commit_ii,s_i);
		if (OFF != sw_sql)
		{
			try{Connection_n.Close();}
			catch (Exception) { }
		}
		sw_sql = OFF;
	}
}
