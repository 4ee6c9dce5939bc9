/*
 * Runs SQL text against a database through ADO.NET: ii_sql2i_l uses the IBM DB2 provider and
 * ii_sql2l_l uses the MySQL provider, with otherwise matching logic. Each sql() call reuses one
 * open connection and command, and reopens them only after close_v() or a change of user ID. BEGIN
 * TRAN, COMMIT and ROLLBACK statements are handled locally through one IDbTransaction. Other
 * statements are executed, and every column value of every row is turned into a string, either
 * appended to a list or written as delimited lines through ii_write_l. Each path ends in fin(),
 * and failures set error fields on z_n and return 5.
 */
using System;				// InvalidOperationException
using System.Data;			// ConnectionState
using System.Collections.Specialized;  // NameValueCollection
using System.Collections;		// ArrayList
							
public class ii_sql2i_l
{
	ii_z_l z_n;
	ii_z_mt_l z_mt_n;
	/// <summary>
	/// sw_sql is ON while Connection_n is open with a usable Command_n; sw_transaction is 1 while
	/// Transaction_n is active and attached to the command.
	/// </summary>
	int sw_sql=0, sw_transaction=0;
	int i, column, sw_file;
	int OFF=0, ON=1;
	string connection_s="", connection0_s="", user_id_s="", out_s;
	IDbConnection Connection_n;
	IDbTransaction Transaction_n;
	IDbCommand     Command_n;
	IDataReader    DataReader_n;
	ii_write_l write_n;
	
	/// <summary>
	/// Type names that GetDataTypeName() may report for date or time columns; these columns are
	/// read with GetDateTime() instead of GetValue().
	/// </summary>
	string[] dbtype_sx={"date","date_time","timestamp","timestamp with time zone","timestamptz","DATE","DATETIME","TIMESTAMP","DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME","DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};
	int  rc=0;
	/// <summary>
	/// Names the step in progress, so a non-provider exception reports where it happened, e.g.
	/// "Open():" followed by the message.
	/// </summary>
	string exception_s="";
	///constructor(): 
	public ii_sql2i_l (ii_z_l z_ni,ii_z_mt_l z_mt_ni)
	{
		z_n=z_ni;	z_mt_n=z_mt_ni;
		write_n=new ii_write_l(z_n);
		Connection_n=new IBM.Data.DB2.DB2Connection();
		if (OFF!=sw_sql)
		{
			close_v(z_n.COMMIT);
		}
		// The port falls back to 50000 when instance_s is empty; the server, port, database and
		// timeout part is built once here and the user part is added when a connection opens.
		connection0_s="Server="+z_n.server_name_s+";";
		connection0_s="Server="+z_n.server_name_s+":"
			+(!z_n.equal_b(z_n.instance_s,"")?z_n.instance_s:"50000")
			+";Database=I_"+z_n.system_s+";Connect Timeout="+z_n.timeout_connect+";";
		sw_sql=OFF;
	}
	/// sql(): 
	public int sql (ArrayList data_ai,string command_si,string user_id_si,string passwd_si,string sql_si,string file_si,string add_si,string encode_si)
	{
		// rc is 0 for success and 5 after error(); fin() returns whatever it holds.
		rc=0;
		z_n.db_cancel=-1;
		z_n.db_error_s="";	z_n.db_i_error_s="";
		try
		{
			if (z_n.equal_b(command_si,"SQL")) { z_n.clear_v(data_ai); }
			// When the connection is open under another user, any open transaction is committed
			// and the connection is closed, so the block below reopens it with the new
			// credentials.
			if (OFF!=sw_sql && !z_n.equal_b(user_id_si,user_id_s)) { close_v(z_n.COMMIT,"(CHANGE USER)"); }	user_id_s=user_id_si;
			z_mt_n.trace_v(0,"#sql("+user_id_s+"):"+sql_si);
			// The connection and command are created once and reused across calls until close_v()
			// runs. sw_sql is set only once Open() and CreateCommand() have succeeded, so a failed
			// open is retried on the next call.
			if (OFF==sw_sql)
			{
				// The user ID and password are quoted before they go into the connection string.
				connection_s=connection0_s+z_mt_n.connection_user_s(user_id_si,passwd_si);
				exception_s="ConnectionString";		Connection_n.ConnectionString=connection_s;
				exception_s="Open()";	Connection_n.Open();
				exception_s="CreateComand()";	Command_n=Connection_n.CreateCommand();
				Command_n.CommandTimeout=z_n.timeout_sql;
				sw_sql=ON;
			}
			// A command starting with FILE sends rows to the writer instead of data_ai; the writer
			// is opened before any statement runs, and fin() closes it on every exit.
			if (z_n.starts_with_b(command_si,"FILE"))
			{
				sw_file=ON;
				if (!write_n.open_b(file_si,add_si,encode_si)) { return error(sql_si); }
			}
			else
			{
				sw_file=OFF;
			}
			string upper_s=z_n.upper_s(sql_si);
			if (z_n.starts_with_b(upper_s,"BEGIN "))
			{
				// Skips spaces after "BEGIN " so "BEGIN   TRAN" is still recognised; a BEGIN
				// without TRAN falls through and is sent to the server as ordinary SQL.
				for (i=6;z_n.length(sql_si)>i;i++) { if (z_n.get_c(sql_si,i)!=' ') break; }
				if (z_n.starts_with_b(z_n.substring_s(upper_s,i),"TRAN"))
				{
					// A second BEGIN TRAN while a transaction is open is ignored rather than
					// nested.
					if (sw_transaction==0)
					{
						z_mt_n.trace_v(0,"#####(BEGIN TRANSACTION)#####");
						exception_s="BeginTransaction()";	Transaction_n=Connection_n.BeginTransaction();
						Command_n.Transaction=Transaction_n;
						sw_transaction=1;
					}
					return fin();
				}
			}
			// The trailing space is part of the match, so a bare "COMMIT" or "ROLLBACK" with
			// nothing after it is executed as ordinary SQL instead.
			if (z_n.starts_with_b(upper_s,"COMMIT "))
			{
				if (0!=transaction(z_n.COMMIT,"")) { return error(sql_si); }
				return fin();
			}
			if (z_n.starts_with_b(upper_s,"ROLLBACK "))
			{
				if (0!=transaction(z_n.ROLLBACK,"")) { return error(sql_si); }
				return fin();
			}
			z_n.sql_old_s=z_n.sql_s;
			z_n.sql_s=sql_si;
			Command_n.CommandText=sql_si;	Command_n.Connection=Connection_n;
			exception_s="ExecuteReader()";	DataReader_n=Command_n.ExecuteReader();
			z_n.db_record_cnt=z_n.db_column_cnt=z_n.db_affected_cnt=0;
			z_n.db_error_s="";	z_n.db_i_error_s="";
			z_n.db_column_cnt=0;
			int column_0=0;
			// State 0 starts a result set, state 1 fetches the next row, and state 2 emits the
			// next column of the current row. For two rows of three columns: state 0 sets the
			// count to 3, row 1 emits columns 0 to 2, column 3 moves to state 1, row 2 follows,
			// and a failed Read() with no next result set ends in fin() with six values added.
			for (int state=0;;)
			{
				if (state==0)
				{
					z_n.db_column_cnt=DataReader_n.FieldCount;
					// All result sets of one call must have the column count of the first, since
					// the output is one flat sequence of values; a mismatch ends the call with rc
					// 5.
					if (column_0==0)
					{ column_0=z_n.db_column_cnt; }
					else if (column_0!=z_n.db_column_cnt)
					{ z_n.err_s="column count error ("+column_0+"!="+z_n.db_column_cnt+")";	return error(sql_si); }
					exception_s="getGetName(...)";
					z_n.db_cancel=-1;
					// db_cancel holds the index of the first column named Z_CANCEL in any letter
					// case, or stays -1 when there is none.
					for (i=0; z_n.db_column_cnt>i; i++)
					{
						if (z_n.equal_b(z_n.upper_s(DataReader_n.GetName(i)),"Z_CANCEL"))
						{
							z_n.db_cancel=i;
							break;
						}
					}
					// RecordsAffected is negative when it does not apply, so only non-negative
					// values are added across result sets.
					z_n.db_affected_cnt+=(0<=DataReader_n.RecordsAffected?DataReader_n.RecordsAffected:0);
				}
				exception_s="Read()";
				if (state<=1)
				{
					// sql_limit of 0 means no limit; otherwise reading stops once that many rows
					// are counted, and fin() resets it to 0 so it holds for this call only.
					if (0!=z_n.sql_limit && z_n.db_record_cnt>=z_n.sql_limit)
					{
						return fin();
					}
					if (!DataReader_n.Read())
					{
						exception_s="NextResult()";
						if (DataReader_n.NextResult()) { state=0; continue; }
						return fin();
					}
					z_n.db_record_cnt++;
					column=0;
					out_s="";
				}
				if (column>=z_n.db_column_cnt)
				{
					state=1;
					continue;
				}
				string out0_s;
				if (DataReader_n.IsDBNull(column))
				{
					out0_s="";
				}
				else if (-1==z_n.index(dbtype_sx,DataReader_n.GetDataTypeName(column)))
				{
					out0_s=z_n.trim_end_s(DataReader_n.GetValue(column).ToString());
					// A byte array's ToString() gives its type name, so that text is replaced by
					// the concatenated to_string_s() form of each byte.
					if (z_n.equal_b(out0_s,"System.Byte[]"))
					{
						out0_s="";
						byte[] b=(byte [])(DataReader_n.GetValue(column));
						for (int j=0;z_n.length(b)>j;j++)
						{
							out0_s+=z_n.to_string_s(b[j]);
						}
					}
				}
				else
				{
					out0_s=z_n.date_time_s(DataReader_n.GetDateTime(column),0);
					if (z_n.equal_b(DataReader_n.GetDataTypeName(column),"DATE"))
					{
						// Only the first eight characters of the formatted value are kept for a
						// DATE column.
						out0_s=z_n.substring_s(out0_s,0,8);	// remove time
					}
				}
				column++;
				state=2;
				if (OFF==sw_file)
				{
					// Without a file, values go into data_ai in row order, so a caller splits them
					// by db_column_cnt.
					z_n.add_v(data_ai,out0_s);
					continue;
				}
				ii_zz_l zz_ln=new ii_zz_l();
				// csv_out_s() formats the value and puts the separator for file_si in zz_ln.s; the
				// separator is added after each column but the last, and the finished line is
				// written only once the last column is done.
				out_s+=z_n.csv_out_s(zz_ln,out0_s,file_si);
				if (column!=z_n.db_column_cnt)
				{
					out_s+=zz_ln.s;
				}
				else
				{
					if (!write_n.write_b(out_s)) { return error(sql_si); }
				}
			}
		}
		catch (IBM.Data.DB2.DB2Exception ecx_i)
		{
			sql_error(ecx_i);
			return error(sql_si);
		}
		catch (Exception ex_i)
		{
			z_n.err_s=exception_s+":"+z_n.message_s(ex_i);
			return error(sql_si);
		}
	}
	/// error_set(): 
	int error_set (string sql_si)
	{
		// Sets a generic error code and the ERROR category before the usual error exit.
		z_n.db_error_s=""+z_n.db_c+"?";
		z_n.db_i_error_s="ERROR";
		return error(sql_si);
	}
	/// error(): 
	int error (string sql_si)
	{
		rc=5;
		// The failing SQL text is kept in err3_s only when sw_cgi is 0; otherwise err3_s is
		// cleared.
		if (z_n.sw_cgi==0)
			{ z_n.err3_s=sql_si; }
		else
			{ z_n.err3_s=""; }
		return fin();
	}
	/// fin(): 
	int fin ()
	{
		write_n.close_v();
		z_n.sql_limit=0;
		// The reader may not exist yet, or may already be closed, on early exits, so any exception
		// from Close() is ignored.
		try { DataReader_n.Close(); }
		catch (Exception) { }
		return rc;
	}
	/// sql_error(): 
	void sql_error (IBM.Data.DB2.DB2Exception e_ni)
	{
		z_n.err_s="";
		z_n.db_i_error_s="ERROR";
		z_n.err_s=e_ni.Message;
		// The error code is taken from the first provider error only; when there is none,
		// db_error_s keeps its earlier value.
		if (0<e_ni.Errors.Count)
		{
			z_n.db_error_s=""+z_n.db_c+e_ni.Errors[0].NativeError;
		}
		// Maps selected native codes to the categories EXIST, NOT_EXIST and DUPLICATE_KEY; any
		// other code stays ERROR.
		if (z_n.equal_b(z_n.db_error_s,"I-454","I-601"))
		{
			z_n.db_i_error_s="EXIST";
		}
		else if (z_n.equal_b(z_n.db_error_s,"I-204"))
		{
			z_n.db_i_error_s="NOT_EXIST";
		}
		else if (z_n.equal_b(z_n.db_error_s,"I-803"))
		{
			z_n.db_i_error_s="DUPLICATE_KEY";
		}
	}
	/// transaction(): 
	public int transaction (int commit_ii,string s_i)
	{
		int rc0=0;
		// NOT_TRANSACTION leaves an open transaction untouched and reports success.
		if (z_n.NOT_TRANSACTION==commit_ii) { return 0; }
		if (1==sw_transaction)
		{
			try
			{
				if (z_n.COMMIT==commit_ii)
				{
					z_mt_n.trace_v(0,"#####(COMMIT TRANSACTION)"+s_i+"#####");
					Transaction_n.Commit();
				}
				else
				{
					z_mt_n.trace_v(0,"#####(ROLLBACK TRANSACTION)"+s_i+"#####");
					Transaction_n.Rollback();
				}
			}
			catch (Exception e) { z_n.err_s=z_n.message_s(e);	rc0=5; }
			// The flag is cleared even when Commit() or Rollback() throws, so the next BEGIN TRAN
			// starts a fresh transaction; the failure is reported only by the return value 5 and
			// err_s.
			sw_transaction=0;
		}
		return rc0;
	}
	/// close_v(): 
	public void close_v (int commit_ii)
	{
		close_v(commit_ii,"");
	}
	/// close_v(): 
	public void close_v (int commit_ii,string s_i)
	{
		// Any open transaction is ended first, with commit_ii choosing commit or rollback, then
		// close errors are ignored and sw_sql is reset so the next sql() call reconnects.
		transaction(commit_ii,s_i);
		if (OFF!=sw_sql) { try { Connection_n.Close(); } catch (Exception) { } }
		sw_sql=OFF;
	}
}


/// <summary>
/// Same connection reuse, transaction handling and row output as ii_sql2i_l, but through the MySQL
/// provider and with MySQL error numbers.
/// </summary>
public class ii_sql2l_l
{
	ii_z_l z_n;
	ii_z_mt_l z_mt_n;
	int sw_sql=0, sw_transaction=0;
	int i, column, sw_file;
	int OFF=0, ON=1;
	string connection_s="", connection0_s="", user_id_s="", out_s;
	IDbConnection Connection_n;
	IDbTransaction Transaction_n;
	IDbCommand     Command_n;
	IDataReader    DataReader_n;
	ii_write_l write_n;
	
	string[] dbtype_sx={"date","date_time","timestamp","timestamp with time zone","timestamptz","DATE","DATETIME","TIMESTAMP","DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME","DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};
	int  rc=0;
	string exception_s="";
	///constructor(): 
	public ii_sql2l_l (ii_z_l z_ni,ii_z_mt_l z_mt_ni)
	{
		z_n=z_ni;	z_mt_n=z_mt_ni;
		write_n=new ii_write_l(z_n);
		Connection_n=new MySql.Data.MySqlClient.MySqlConnection();
		if (OFF!=sw_sql)
		{
			close_v(z_n.COMMIT);
		}
		connection0_s="Server="+z_n.server_name_s+";";
		// Unlike the DB2 class, no port is added, the server name is lowercased, the database is
		// fixed to mysql and the character set is utf8.
		connection0_s="Server="+z_n.lower_s(z_n.server_name_s)+";Database=mysql;Connect Timeout="+z_n.timeout_connect+";Charset=utf8;";
		sw_sql=OFF;
	}
	/// sql(): 
	public int sql (ArrayList data_ai,string command_si,string user_id_si,string passwd_si,string sql_si,string file_si,string add_si,string encode_si)
	{
		rc=0;
		z_n.db_cancel=-1;
		z_n.db_error_s="";	z_n.db_i_error_s="";
		try
		{
			if (z_n.equal_b(command_si,"SQL")) { z_n.clear_v(data_ai); }
			if (OFF!=sw_sql && !z_n.equal_b(user_id_si,user_id_s)) { close_v(z_n.COMMIT,"(CHANGE USER)"); }	user_id_s=user_id_si;
			z_mt_n.trace_v(0,"#sql("+user_id_s+"):"+sql_si);
			if (OFF==sw_sql)
			{
				connection_s=connection0_s+z_mt_n.connection_user_s(user_id_si,passwd_si);
				exception_s="ConnectionString";		Connection_n.ConnectionString=connection_s;
				exception_s="Open()";	Connection_n.Open();
				exception_s="CreateComand()";	Command_n=Connection_n.CreateCommand();
				Command_n.CommandTimeout=z_n.timeout_sql;
				sw_sql=ON;
			}
			if (z_n.starts_with_b(command_si,"FILE"))
			{
				sw_file=ON;
				if (!write_n.open_b(file_si,add_si,encode_si)) { return error(sql_si); }
			}
			else
			{
				sw_file=OFF;
			}
			string upper_s=z_n.upper_s(sql_si);
			if (z_n.starts_with_b(upper_s,"BEGIN "))
			{
				for (i=6;z_n.length(sql_si)>i;i++) { if (z_n.get_c(sql_si,i)!=' ') break; }
				if (z_n.starts_with_b(z_n.substring_s(upper_s,i),"TRAN"))
				{
					if (sw_transaction==0)
					{
						z_mt_n.trace_v(0,"#####(BEGIN TRANSACTION)#####");
						exception_s="BeginTransaction()";	Transaction_n=Connection_n.BeginTransaction();
						Command_n.Transaction=Transaction_n;
						sw_transaction=1;
					}
					return fin();
				}
			}
			if (z_n.starts_with_b(upper_s,"COMMIT "))
			{
				if (0!=transaction(z_n.COMMIT,"")) { return error(sql_si); }
				return fin();
			}
			if (z_n.starts_with_b(upper_s,"ROLLBACK "))
			{
				if (0!=transaction(z_n.ROLLBACK,"")) { return error(sql_si); }
				return fin();
			}
			z_n.sql_old_s=z_n.sql_s;
			z_n.sql_s=sql_si;
			Command_n.CommandText=sql_si;	Command_n.Connection=Connection_n;
			exception_s="ExecuteReader()";	DataReader_n=Command_n.ExecuteReader();
			z_n.db_record_cnt=z_n.db_column_cnt=z_n.db_affected_cnt=0;
			z_n.db_error_s="";	z_n.db_i_error_s="";
			z_n.db_column_cnt=0;
			int column_0=0;
			for (int state=0;;)
			{
				if (state==0)
				{
					z_n.db_column_cnt=DataReader_n.FieldCount;
					if (column_0==0)
					{ column_0=z_n.db_column_cnt; }
					else if (column_0!=z_n.db_column_cnt)
					{ z_n.err_s="column count error ("+column_0+"!="+z_n.db_column_cnt+")";	return error(sql_si); }
					exception_s="getGetName(...)";
					z_n.db_cancel=-1;
					for (i=0; z_n.db_column_cnt>i; i++)
					{
						if (z_n.equal_b(z_n.upper_s(DataReader_n.GetName(i)),"Z_CANCEL"))
						{
							z_n.db_cancel=i;
							break;
						}
					}
					z_n.db_affected_cnt+=(0<=DataReader_n.RecordsAffected?DataReader_n.RecordsAffected:0);
				}
				exception_s="Read()";
				if (state<=1)
				{
					if (0!=z_n.sql_limit && z_n.db_record_cnt>=z_n.sql_limit)
					{
						return fin();
					}
					if (!DataReader_n.Read())
					{
						exception_s="NextResult()";
						if (DataReader_n.NextResult()) { state=0; continue; }
						return fin();
					}
					z_n.db_record_cnt++;
					column=0;
					out_s="";
				}
				if (column>=z_n.db_column_cnt)
				{
					state=1;
					continue;
				}
				string out0_s;
				if (DataReader_n.IsDBNull(column))
				{
					out0_s="";
				}
				else if (-1==z_n.index(dbtype_sx,DataReader_n.GetDataTypeName(column)))
				{
					out0_s=z_n.trim_end_s(DataReader_n.GetValue(column).ToString());
					if (z_n.equal_b(out0_s,"System.Byte[]"))
					{
						out0_s="";
						byte[] b=(byte [])(DataReader_n.GetValue(column));
						for (int j=0;z_n.length(b)>j;j++)
						{
							out0_s+=z_n.to_string_s(b[j]);
						}
					}
				}
				else
				{
					out0_s=z_n.date_time_s(DataReader_n.GetDateTime(column),0);
					if (z_n.equal_b(DataReader_n.GetDataTypeName(column),"DATE"))
					{
						out0_s=z_n.substring_s(out0_s,0,8);	// remove time
					}
				}
				column++;
				state=2;
				if (OFF==sw_file)
				{
					z_n.add_v(data_ai,out0_s);
					continue;
				}
				ii_zz_l zz_ln=new ii_zz_l();
				out_s+=z_n.csv_out_s(zz_ln,out0_s,file_si);
				if (column!=z_n.db_column_cnt)
				{
					out_s+=zz_ln.s;
				}
				else
				{
					if (!write_n.write_b(out_s)) { return error(sql_si); }
				}
			}
		}
		catch (MySql.Data.MySqlClient.MySqlException ecx_i)
		{
			sql_error(ecx_i);
			return error(sql_si);
		}
		catch (Exception ex_i)
		{
			z_n.err_s=exception_s+":"+z_n.message_s(ex_i);
			return error(sql_si);
		}
	}
	/// error_set(): 
	int error_set (string sql_si)
	{
		z_n.db_error_s=""+z_n.db_c+"?";
		z_n.db_i_error_s="ERROR";
		return error(sql_si);
	}
	/// error(): 
	int error (string sql_si)
	{
		rc=5;
		if (z_n.sw_cgi==0)
			{ z_n.err3_s=sql_si; }
		else
			{ z_n.err3_s=""; }
		return fin();
	}
	/// fin(): 
	int fin ()
	{
		write_n.close_v();
		z_n.sql_limit=0;
		try { DataReader_n.Close(); }
		catch (Exception) { }
		return rc;
	}
	/// sql_error(): 
	void sql_error (MySql.Data.MySqlClient.MySqlException e_ni)
	{
		z_n.err_s="";
		z_n.db_i_error_s="ERROR";
		z_n.err_s=e_ni.Message;
		// MySQL reports one error number directly, so no error collection is read and db_error_s
		// is always set.
		z_n.db_error_s=""+z_n.db_c+e_ni.Number;
		// Code 1396 is split by message text: a CREATE operation maps to EXIST and a DROP
		// operation to NOT_EXIST.
		if (z_n.equal_b(z_n.db_error_s,"L1050") || (z_n.equal_b(z_n.db_error_s,"L1396") && -1!=z_n.index(z_n.err_s,"Operation CREATE ")))
		{
			z_n.db_i_error_s="EXIST";
		}
		else if (z_n.equal_b(z_n.db_error_s,"L1008","L1051","L1091","L1146","L1305","L1360") || (z_n.equal_b(z_n.db_error_s,"L1396") && -1!=z_n.index(z_n.err_s,"Operation DROP ")))
		{
			z_n.db_i_error_s="NOT_EXIST";
		}
		else if (z_n.equal_b(z_n.db_error_s,"L1062"))
		{
			z_n.db_i_error_s="DUPLICATE_KEY";
		}
	}
	/// transaction(): 
	public int transaction (int commit_ii,string s_i)
	{
		int rc0=0;
		if (z_n.NOT_TRANSACTION==commit_ii) { return 0; }
		if (1==sw_transaction)
		{
			try
			{
				if (z_n.COMMIT==commit_ii)
				{
					z_mt_n.trace_v(0,"#####(COMMIT TRANSACTION)"+s_i+"#####");
					Transaction_n.Commit();
				}
				else
				{
					z_mt_n.trace_v(0,"#####(ROLLBACK TRANSACTION)"+s_i+"#####");
					Transaction_n.Rollback();
				}
			}
			catch (Exception e) { z_n.err_s=z_n.message_s(e);	rc0=5; }
			// As in the DB2 class, a failed commit or rollback still ends the local transaction
			// state.
			sw_transaction=0;
		}
		return rc0;
	}
	/// close_v(): 
	public void close_v (int commit_ii)
	{
		close_v(commit_ii,"");
	}
	/// close_v(): 
	public void close_v (int commit_ii,string s_i)
	{
		transaction(commit_ii,s_i);
		// Closing errors are ignored so that sw_sql is always reset to OFF.
		if (OFF!=sw_sql) { try { Connection_n.Close(); } catch (Exception) { } }
		sw_sql=OFF;
	}
}
