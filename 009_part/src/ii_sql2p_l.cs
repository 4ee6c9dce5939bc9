/*
 * Runs SQL text against a PostgreSQL database through Npgsql for one user at a time. One
 * connection, one command and at most one transaction stay open across calls. sql() connects on
 * the first call, or again after the user id changes. It handles BEGIN TRAN, COMMIT and ROLLBACK
 * itself; any other text is executed and every result set is walked cell by cell, either appending
 * each value to the caller's list or writing CSV records through ii_write_l. Counts and error
 * codes go into fields of the shared ii_z_l object, the return value is 0 on success and 5 on
 * failure, and every exit passes through fin().
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using Npgsql;					// PostgreSQL

public class ii_sql2p_l
{
	/// <summary>
	/// sw_sql is ON while Connection_n is open and Command_n exists; sw_transaction is 1 between a
	/// handled BEGIN TRAN and the next commit or rollback.
	/// </summary>
	private int sw_sql = 0,sw_transaction = 0,
		OFF = 0,ON = 1;			// スイッチ値
	private ii_z_l z_n;
	// ユーザID
	private string user_id_s = "";
	private ii_z_mt_l z_mt_n;
	/// <summary>
	/// connection0_s is built once in the constructor; connection_s adds the user part each time a
	/// new connection is opened.
	/// </summary>
	private string connection_s = "",connection0_s = "";
	/// <summary>
	/// i, column and out_s are fields, so the cell loop in sql keeps its row position across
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
	/// A column whose data type name is found here is read with GetDateTime and formatted by
	/// date_time_s instead of ToString.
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
	/// rc is shared by error and fin: error sets it to 5, fin returns it, and sql resets it to 0 at
	/// the start of every call.
	/// </summary>
	int rc = 0;
	/// <summary>
	/// exception_s names the step in progress, so a non-Npgsql exception is reported as, for
	/// example, "Open():" followed by the message.
	/// </summary>
	private string exception_s = "";
	//----------------------------------------------
	// 機能 : コンストラクタ
	// 引数 : ii_z_l -> ii_n
	// 戻り値: なし
	// 備考 :
	//----------------------------------------------
	public ii_sql2p_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
	{
		z_n = z_ni;
		z_mt_n = z_mt_ni;
		write_n = new ii_write_l(z_n);
		// The connection object is created once and reused; only its ConnectionString changes
		// between opens.
		Connection_n = new NpgsqlConnection();
		//----- トランザクションのclose
		if (OFF != sw_sql) close_v(z_n.COMMIT);
		//----- コネクション文字列の作成
		connection0_s =
				"Server=" + z_n.server_name_s + ";";
		// The database name is i_ plus the lowercased system name, so system_s "ABC" gives
		// Database=i_abc.
		connection0_s =
				"Server=" + z_n.server_name_s + ";" +
				"Database=" + "i_" + z_n.lower_s(z_n.system_s) + ";" +
				"Encoding=UTF8;" +
				"Timeout=" + z_n.timeout_connect + ";";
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
			string encode_si)			// 値        文字ｺｰﾄﾞ（/-JIS-SJIS-EUC-UTF-16-UTF-8）

	{
		//----- 初期化
		rc = 0;
		// db_cancel -1 means no Z_CANCEL column; it is reset before anything can fail so a
		// previous call's index is not reported.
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
				// A different user id commits any open transaction and closes the connection, so
				// the block below reconnects with the new credentials.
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
				// The switch is set only after Open() and CreateCommand() succeed, so a failed
				// open is retried on the next call.
                //データベースへの接続文字列作成
                connection_s = connection0_s + z_mt_n.connection_user_s(user_id_si,passwd_si);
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
				// In FILE mode the output file is opened before any SQL runs; if the open fails
				// the call returns 5 without executing sql_si.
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
					// For "BEGIN   TRAN" the scan starts at index 6 and stops at 8, where TRAN
					// begins; BEGIN followed by anything other than TRAN falls through and is
					// executed as SQL.
					if (z_n.get_c(sql_si,i) != ' ') break;
				}
				if (z_n.starts_with_b(z_n.substring_s(s,i),"TRAN"))
				{
					// A second BEGIN TRAN while one is active is ignored rather than nested.
					if (sw_transaction == 0)
					{
						z_mt_n.trace_v(0,"#####(BEGIN TRANSACTION)#####");
						exception_s = "BeginTransaction()";
						Transaction_n = Connection_n.BeginTransaction();
						// The command is enlisted so that every later statement on it runs inside
						// the transaction.
						Command_n.Transaction = Transaction_n;
						sw_transaction = 1;
					}
					return fin();
				}
			}
			//----- "COMMIT"
			if (z_n.starts_with_b(s,"COMMIT "))
			{
				// transaction() does nothing and returns 0 when no BEGIN TRAN is active, so a
				// COMMIT without one still succeeds.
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
			// ExecuteReader is used for every statement, including updates; their counts are
			// collected from RecordsAffected in the loop.
			DataReader_n = Command_n.ExecuteReader();
			//----- 結果、SQLステートメントの初期化
			z_n.db_record_cnt = z_n.db_column_cnt = z_n.db_affected_cnt = 0;
			z_n.db_error_s = "";
			z_n.db_i_error_s = "";
			//----- 結果ステートメントの初期化
			z_n.db_column_cnt = 0;
			// column_cnt0 holds the first result set's width, and each later result set must have
			// the same width because all values go into one flat list or one file.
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
						// The first column named Z_CANCEL in any letter case sets db_cancel to its
						// index; with columns ID, z_cancel, NAME it becomes 1.
						if (z_n.equal_b(z_n.upper_s(DataReader_n.GetName(i)),"Z_CANCEL"))
						{
							z_n.db_cancel = i;
							break;
						}
					}
					// A negative RecordsAffected, as reported for a query, counts as zero, so
					// db_affected_cnt adds up only real update counts.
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
						// When a result set is exhausted the next one starts with sw_init set, so
						// its width and Z_CANCEL are checked again; when there are no more result
						// sets, the call ends with success.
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
				// After the last column of a row, sw_read makes the next pass fetch a row; a
				// result set with zero columns goes straight to the next Read.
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
					// Other values use ToString with trailing spaces trimmed; a byte array's
					// ToString is its type name, which is how the branch below detects it.
					s = z_n.trim_end_s(DataReader_n.GetValue(column).ToString());
					//----- バイト配列を文字列にして返すように修正
					if (z_n.equal_b(s,"System.Byte[]"))
					{
						s = "";
						byte[] bu = (byte[])DataReader_n.GetValue(column);
						for(int k = 0; k < z_n.length(bu); k ++)
						{
							// Each byte's int value goes through to_string_s and is appended with
							// no separator between bytes.
							s += z_n.to_string_s((int)bu[k]);
						}
					}
				}
				column++;
				sw_init = false;
				sw_read = false;
				// In list mode each cell is one entry, row after row: two rows of three columns
				// give six entries, with the second row's first value at index 3 when data_ai
				// started empty.
				if (OFF == sw_file)
				{
					//----- 画面に出力
					z_n.add_v(data_ai,s);
					continue;
				}
				//----- csv形式のﾃﾞｰﾀを区切りを付けて１レコ分にして書き込む
				ii_zz_l zz_ln = new ii_zz_l();
				// csv_out_s returns the field text and leaves the separator in zz_ln.s; separators
				// go between fields, and the record is written once, after its last column.
				out_s += z_n.csv_out_s(zz_ln,s,file_si);
				if (column != z_n.db_column_cnt) out_s += zz_ln.s;
				else if (!write_n.write_b(out_s))
				{
					return error(sql_si);
				}
			}
		}
		catch (NpgsqlException e)
        {
			// Provider errors go to sql_error for codes; any other exception is reported with the
			// step name held in exception_s.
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
		// Marks a generic failure as db_c followed by "?" with db_i_error_s ERROR, then takes the
		// usual error path.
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
			// err3_s receives the failing SQL text only when sw_cgi is 0.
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
			// Exceptions from Close are ignored, which also covers the case where no reader has
			// been created yet.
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
	private void sql_error(NpgsqlException e_ni)
	{
		z_n.err_s = "";
		z_n.db_i_error_s = "ERROR";
		PostgresException p_n = e_ni as PostgresException;
		// Only PostgresException carries an error position; other Npgsql exceptions show (0)
		// before the message.
		z_n.err_s = "(" + (null != p_n ? p_n.Position : 0).ToString() + ")" + e_ni.Message;
		// db_error_s is db_c followed by the SQLSTATE. The P-prefixed literals below match only
		// when db_c is 'P': SqlState 23505 then gives P23505 and DUPLICATE_KEY. Codes in none of
		// the lists leave db_i_error_s as ERROR.
		z_n.db_error_s = "" + z_n.db_c + (null != p_n ? p_n.SqlState : "");
		if (z_n.equal_b(z_n.db_error_s,
			//----- EXIST
			"P42710",
			"P42P06",
			"P42P07"))
		{
			z_n.db_i_error_s = "EXIST";
		}
		else
		if (z_n.equal_b(z_n.db_error_s,
			//----- NOT_EXIST
			"P3F000",
			"P42704",
			"P42883",
			"P42P01"))
		{
			z_n.db_i_error_s = "NOT_EXIST";
		}
		else
		if (z_n.equal_b(z_n.db_error_s,
			//----- DUPLICATE_KEY
			"P23505"))
		{
			z_n.db_i_error_s = "DUPLICATE_KEY";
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
		// Returns 5 when Commit or Rollback throws, otherwise 0.
		int rc = 0;
		// NOT_TRANSACTION leaves an open transaction as it is.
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
			// The flag is cleared even when Commit or Rollback threw, so the next BEGIN TRAN
			// starts a new transaction.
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
		// Any open transaction is ended first; with sw_sql OFF afterwards, the next sql call opens
		// a new connection.
		transaction(commit_ii,s_i);
		if (OFF != sw_sql)
		{
			try{Connection_n.Close();}
			catch (Exception) { }
		}
		sw_sql = OFF;
	}
}
