/*
 * Runs one SQL statement per call against a Firebird database through the FirebirdClient ADO.NET
 * provider and returns the rows either as a flat list of strings or as CSV lines written through
 * ii_write_l. The connection opens on the first sql call and stays open while sw_sql is ON, until
 * close_v or a change of user closes it. BEGIN TRAN, COMMIT and ROLLBACK texts are caught and
 * mapped onto one ADO.NET transaction tracked by sw_transaction, which transaction and close_v
 * finish. Every exit of sql goes through fin, which closes the writer and reader and returns rc,
 * while error details go into fields of z_n.
 */
using System;
using System.Collections;
using System.Data;
using FirebirdSql.Data.FirebirdClient;

public class ii_sql2d_l {
  private ii_z_l z_n;                            // class
  private ii_z_mt_l z_mt_n;                      // inheritance
  private int i;                                // work
  private int column;                           // work
  private int sw_file;                          // work
  private string out_s;                         // work
  IDbConnection Connection_n;                   // C#
  IDbTransaction Transaction_n;                 // C#
  IDbCommand Command_n;                         // C#
  IDataReader DataReader_n;                     // C#
  ii_write_l  write_n;                          // Program Class
  /// <summary>
  /// Becomes ON once the connection is open and the command is created; sql reconnects whenever it
  /// finds it OFF.
  /// </summary>
  private int sw_sql = 0;                       // write control ('0':OFF,'1':ON)
  /// <summary>
  /// 1 while a transaction begun by a BEGIN TRAN statement is open; transaction resets it to 0.
  /// </summary>
  private int sw_transaction = 0;
  private int OFF = 0;                          // ='0'
  private int ON = 1;                           // ='1'
  private string user_id_s = "";                // ID
  private string connection_s = "";             // connection
  /// <summary>
  /// Server and database part of the connection string, built once in the constructor; sql appends
  /// the credentials when it connects.
  /// </summary>
  private string connection0_s = "";            // connection ***
  /// <summary>
  /// Provider type names whose values are read with GetDateTime and formatted by date_time_s
  /// instead of being converted with ToString.
  /// </summary>
  private string[] dbtype_sx ={                 // DBTYPE
    "date",                                     // DBTYPE_DATE           
    "date_time",                                // DBTYPE_DBDATE
    "timestamp",                                // DBTYPE_DBTIMESTAMP
    "timestamp with time zone",                 // DBTYPE_DBTIMESTAMP
    "timestamptz",                              // DBTYPE_DBTIMESTAMP
    "DATE",                                     // DATE
    "DATETIME",                                 // DATETIME
    "TIMESTAMP",                                // TIMESTAMP
    "DBTYPE_DATE",                              // DBTYPE_DATE
    "DBTYPE_DBDATE",                            // DBTYPE_DBDATE
    "DBTYPE_DBTIME",                            // DBTYPE_DBTIME
    "DBTYPE_DBTIMESTAMP",                       // DBTYPE_DBTIMESTAMP
    "DBTYPE_FILETIME"                           // DBTYPE_DBTIMESTAMP
  };
  /// <summary>
  /// Set to 0 at the start of sql and to 5 by error; fin returns it.
  /// </summary>
  private int rc = 0;                           // return code
  /// <summary>
  /// Name of the step in progress, used as the prefix of err_s when a non-Firebird exception is
  /// caught, e.g. Open():message.
  /// </summary>
  private string exception_s = "";              // for exception C#
#region function_0 constructor ******************
  public ii_sql2d_l( ii_z_l z_ni,ii_z_mt_l z_mt_ni ) {
    z_n = z_ni;
    z_mt_n = z_mt_ni;
    write_n  = new ii_write_l( z_n );
    Connection_n = new FbConnection();          // C#
    if( OFF != sw_sql ) close_v( z_n.COMMIT );
    connection0_s = "Server="+z_n.server_name_s + ";";
    // Picks the path separator from the instance path: a leading slash gives forward slashes,
    // anything else gives backslashes; e.g. instance /db with system ABC yields
    // Database=/db/I/DATABASE_DAT_D/I_ABC.FDB.
    string delimiter_s =  (z_n.equal_b( z_n.substring_s( z_n.instance_s,0,1 ),"/" ))? "/": @"\";
    connection0_s += ";Database="+z_n.instance_s + delimiter_s + "I"
                                +delimiter_s + "DATABASE_DAT_D"  +delimiter_s + "I_"
                                + z_n.system_s + ".FDB"
                                +";connect timeout="+z_n.timeout_connect+ ";Charset=UTF8;";
    sw_sql = OFF;
  }
#endregion constructor

#region function_1 sql ******************
  /// <summary>
  /// Returns 0 on success or 5 on error; a command starting with FILE sends rows to file_si instead
  /// of data_ai.
  /// </summary>
  public int sql( ArrayList data_ai,string command_si,string user_id_si,string passwd_si,string sql_si,string file_si,string add_si,string encode_si ) {
    rc = 0;
    // Reset so that no Z_CANCEL index or error text from the previous call survives.
    z_n.db_cancel = -1;
    z_n.db_error_s = "";
    z_n.db_i_error_s = "";
    try {
      if( z_n.equal_b( command_si,"SQL" ) ) z_n.clear_v( data_ai );
      // A different user id cannot reuse the open connection, so the pending transaction is
      // committed and the connection closed, which forces the reconnect below with the new
      // credentials.
      if(OFF != sw_sql) 
        if( !z_n.equal_b( user_id_si,user_id_s ) ) close_v( z_n.COMMIT,"(CHANGE USER)" );
      user_id_s = user_id_si;
      z_mt_n.trace_v(0,"#sql("+user_id_s+"):"+sql_si);
      if( OFF == sw_sql ) {                     // 1st call
        // Credentials come from connection_user_s and are appended to the fixed server and
        // database part.
        connection_s = connection0_s + z_mt_n.connection_user_s( user_id_s,passwd_si );
        exception_s = "ConnectionString";
        Connection_n.ConnectionString = connection_s;
        exception_s = "Open()";
        Connection_n.Open();
        exception_s = "CreateComand()";
        Command_n = Connection_n.CreateCommand();
        Command_n.CommandTimeout = z_n.timeout_sql;
        sw_sql = ON;
      }
      if( z_n.starts_with_b( command_si,"FILE" ) ) {       // file write
        sw_file = ON;
        // The writer opens before the BEGIN, COMMIT and ROLLBACK checks, and fin closes it again
        // on every exit.
        if( !write_n.open_b( file_si,add_si,encode_si ) ) return error( sql_si );
      } else { sw_file = OFF; }
      string sql_s = z_n.upper_s( sql_si );
      if( z_n.starts_with_b( sql_s,"BEGIN " ) ) {           // transaction start
        // Skips the spaces after BEGIN, so BEGIN   TRANSACTION leaves i at 8 and the rest starts
        // with TRAN; BEGIN followed by anything else runs as ordinary SQL.
        for( i=6; z_n.length( sql_si )>i; i++ )
          if( z_n.get_c( sql_si,i ) != ' ' ) break;
        if( z_n.starts_with_b( z_n.substring_s( sql_s,i ),"TRAN" ) ) {
          // A second BEGIN TRAN while one is open is accepted without starting a nested
          // transaction.
          if( sw_transaction==0 ) {                         // helf-open
            z_mt_n.trace_v( 0,"#####(BEGIN TRANSACTION)#####" );
            exception_s = "BeginTransaction()";
            Transaction_n = Connection_n.BeginTransaction();    // C#
            // Binding the transaction to the shared command makes later statements run under it.
            Command_n.Transaction = Transaction_n;              // C#
            sw_transaction=1;
          }
          return fin();
        }
      }
      // The trailing space in the prefix means a bare COMMIT with nothing after it is not caught
      // here and goes to ExecuteReader.
      if( z_n.starts_with_b( sql_s,"COMMIT " ) ) {        // transaction commit
        if( 0 != transaction( z_n.COMMIT,"" ) ) return error( sql_si );
        return fin();
      }
      if( z_n.starts_with_b( sql_s,"ROLLBACK " ) ) {      // transaction rollback
        if( 0 != transaction( z_n.ROLLBACK,"" ) ) return error( sql_si );
        return fin();
      }
      // The previous and current statement texts are stored before execution, so they are set even
      // if execution fails.
      z_n.sql_old_s = z_n.sql_s;
      z_n.sql_s = sql_si;
      Command_n.CommandText = sql_si;               // C#
      Command_n.Connection = Connection_n;          // C#
      exception_s = "ExecuteReader()";
      DataReader_n = Command_n.ExecuteReader();     // C#
      z_n.db_record_cnt = z_n.db_column_cnt = z_n.db_affected_cnt = 0;
      z_n.db_error_s = "";
      z_n.db_i_error_s = "";
      // step drives a small state machine: loop0 reads result-set metadata, loop1 fetches a row
      // and loop2 converts the next column; a lower step also runs the stages after it, so loop0
      // falls through to a row fetch and a column conversion.
      int loop0=0, loop1=1, loop2=2, step=loop0;
      z_n.db_column_cnt = 0;
      // column_count keeps the width of the first result set that has columns; a later result set
      // of another width ends the call with an error. Example: 3 columns and 2 rows put 6 strings
      // into data_ai, row by row.
      for( int column_count=0; ; ) {
        if( loop0 >= step ) {
          z_n.db_column_cnt = DataReader_n.FieldCount;
          if( column_count==0 ) column_count = z_n.db_column_cnt;
          else if( column_count!=z_n.db_column_cnt ) {
            z_n.err_s = "column count error (" + column_count + "!=" +
            z_n.db_column_cnt + ")";
            return error( sql_si );
          }
          exception_s = "getGetName(...)";
          z_n.db_cancel = -1;
          // Finds the first column named Z_CANCEL in any letter case and stores its index, leaving
          // -1 when there is none.
          for( i=0; z_n.db_column_cnt>i; i++ )
            if( z_n.equal_b( z_n.upper_s( DataReader_n.GetName( i ) ),"Z_CANCEL") ) {
              z_n.db_cancel = i;
              break;
            }
          // Negative RecordsAffected values, which ADO.NET reports for SELECT, are counted as 0.
          z_n.db_affected_cnt += (0<=DataReader_n.RecordsAffected)?
                                 DataReader_n.RecordsAffected:0;
        }
        exception_s = "Read()";
        if( loop1 >= step ) {
          // With a nonzero sql_limit, no further row is read once that many rows have been
          // counted; fin resets the limit to 0, so it holds for one call. Example: sql_limit 10
          // stops after the tenth row.
          if( z_n.sql_limit!=0 && z_n.sql_limit <= z_n.db_record_cnt )
            return fin();
          bool read_b = DataReader_n.Read(); 
          if( !read_b ) {
            exception_s = "NextResult()";
            // Moves to the next result set of a multi-statement batch and goes back to the
            // metadata stage.
            if( DataReader_n.NextResult() ) {         // acquisition of the next result
              step = loop0;
              continue;
            }
            return fin();
          }
          z_n.db_record_cnt++;
          column = 0;
          out_s = "";
        }
        // After the last column of a row, go back to fetch the next row.
        if( column >= z_n.db_column_cnt ) {
          step = loop1;
          continue;
        }
        // A NULL becomes an empty string, so it cannot be told apart from an empty text value.
        if( DataReader_n.IsDBNull( column ) ) {   // NULL
          sql_s = "";
        } else if( z_n.index( dbtype_sx,DataReader_n.GetDataTypeName( column ) ) != -1 ) {   // date and time
          sql_s = z_n.date_time_s( DataReader_n.GetDateTime( column ),0 );
          // For a column whose type name is DATE, only the first 8 characters of the formatted
          // text are kept.
          if( z_n.equal_b( DataReader_n.GetDataTypeName( column ),"DATE" ) ) sql_s = z_n.substring_s( sql_s,0,8 );
        } else {
          sql_s = z_n.trim_end_s(DataReader_n.GetValue( column ).ToString());
          // Object.ToString on a byte array yields its type name, so that text marks binary
          // columns, whose bytes are then joined as to_string_s texts with no separator between
          // them.
          if (z_n.equal_b(sql_s, "System.Byte[]")) {
            sql_s = ""; 
            byte[] db = (byte[])DataReader_n.GetValue( column );
            for(int lb = 0;  lb < z_n.length(db); lb++) {
              sql_s = sql_s + z_n.to_string_s((int)db[lb]);
            }
          }
        }
        column++;
        // In list mode each value becomes one element of data_ai.
        if( OFF == sw_file ) {
          z_n.add_v( data_ai,sql_s );
          step = loop2;
          continue;
        }
        // A fresh ii_zz_l is made per value; after csv_out_s, its s field is appended as the
        // separator between values of a row.
        ii_zz_l zz_n = new ii_zz_l();
        out_s += z_n.csv_out_s( zz_n,sql_s,file_si );     // translation from data to csv format
        // The line is written once the last column of the row is added, so each row becomes one
        // write_b call.
        if( column != z_n.db_column_cnt ) { out_s += zz_n.s; }
        else if( !write_n.write_b( out_s ) ) return error( sql_si );
        step = loop2;
      }
    } catch( FbException e ) {                  // C#
      // Firebird errors are decoded into codes by sql_error; other exceptions keep the step name
      // from exception_s.
      sql_error( e );
      return error( sql_si );
    } catch( Exception e ) {                    // C#
      z_n.err_s = exception_s + ":" + z_n.message_s( e );
      return error( sql_si );
    }
  }
#endregion function_1 sql

#region function_101 error_set
  /// <summary>
  /// Marks the error as db_c followed by ? with class ERROR, then takes the common error exit.
  /// </summary>
  private int error_set( string sql_si ) {
    z_n.db_error_s = "" + z_n.db_c + "?";
    z_n.db_i_error_s = "ERROR";
    return error( sql_si );
  }
#endregion function_101 error_set

#region function_102 error
  private int error( string sql_si ) {
    rc = 5;
    // The failing statement is kept in err3_s when sw_cgi is 0 and blanked otherwise.
    if( z_n.sw_cgi == 0 ) z_n.err3_s = sql_si;
    else z_n.err3_s = "";
    return fin();
  }
#endregion function_102 error

#region function_112 fin
  private int fin() {
    // Runs on every exit of sql, so the writer is closed and sql_limit cleared even after errors.
    write_n.close_v();
    z_n.sql_limit=0;
    try {
      // Wrapped because the reader may be null or left from an earlier call when sql stops before
      // ExecuteReader; failures here are ignored.
      DataReader_n.Close();                 // C#
    } catch( Exception ) { }
    return rc;
  }
#endregion function_112 fin

#region function_103 sql_error
  /// <summary>
  /// Turns a Firebird exception into err_s, a D-prefixed code in db_error_s and a class in
  /// db_i_error_s: ERROR, EXIST, NOT_EXIST or DUPLICATE_KEY.
  /// </summary>
  private void sql_error( FbException e_ni ) {
    z_n.err_s = "";
    z_n.db_i_error_s = "ERROR";
    z_n.db_error_s = "D-?";
    z_n.err_s = e_ni.Message;
    z_n.err_s = z_n.replace_s(z_n.replace_s(z_n.err_s,"\r\n"," "),"\n"," ");
    // Drops everything up to and including the 18-character Dynamic SQL Error prefix.
    if ((i=z_n.index(z_n.err_s,"Dynamic SQL Error "))!=-1)z_n.err_s = z_n.substring_s(z_n.err_s,i+18);
    if (z_n.index(z_n.err_s, "SQL error code = ")!=-1) {
      // Takes the fifth space-separated token as the code; for SQL error code = -204 Table unknown
      // that token is -204, giving D-204.
      string [] list = z_n.split_sx(z_n.err_s,' ');
      z_n.db_error_s = "D"+list[4];
    }
    if( z_n.index( z_n.err_s," already exists" ) != -1 ) {
      z_n.db_i_error_s = "EXIST";
    } else if( z_n.index( z_n.err_s," does not exist" ) != -1 ||
               z_n.index( z_n.err_s," not found" ) != -1 ) {
      z_n.db_i_error_s = "NOT_EXIST";
    } else if( z_n.index( z_n.err_s,"violation of PRIMARY or UNIQUE KEY constrain" ) != -1 ) {
      z_n.db_i_error_s = "DUPLICATE_KEY";
    }
    // This code check runs last, so it overrides the class chosen from the message text.
    if( z_n.equal_b( z_n.db_error_s,"D-204","D-607" ) ) {
      z_n.db_i_error_s = "NOT_EXIST";
    }
  }
#endregion function_103 sql_error

#region function_3 client_sdtd
/*#####################################################################*/
  public int transaction( int commit_ii,string s_i ) {
    // Returns 5 if the commit or rollback fails, with details in z_n.err_s, and the transaction is
    // marked closed anyway.
    int transaction_i = 0;
    // NOT_TRANSACTION leaves any open transaction untouched and reports success.
    if( z_n.NOT_TRANSACTION == commit_ii ) return 0;
    // Without an open transaction there is nothing to finish, and 0 is returned.
    if( sw_transaction == 1 ) {
      try {
        if( z_n.COMMIT == commit_ii ) {
          z_mt_n.trace_v( 0,"#####(COMMIT TRANSACTION)"+s_i+"#####" );
          Transaction_n.Commit();                      // C#
        } else {
          z_mt_n.trace_v( 0,"#####(ROLLBACK TRANSACTION)"+s_i+"#####" );
          Transaction_n.Rollback();                    // C#
        }
      } catch( Exception e ) {
        z_n.err_s = z_n.message_s( e );
        transaction_i = 5;
      }
      sw_transaction=0;
    }
    return transaction_i;
  } /* client function 1 */
#endregion function_3 client_sdtd

#region function_4 close
/*#####################################################################*/
  public void close_v( int commit_ii ) {
    close_v( commit_ii,"" );
  }
  public void close_v( int commit_ii,string s_i ) {
    // The transaction is finished before closing, so commit_ii decides its outcome; its return
    // code is not passed on.
    transaction( commit_ii,s_i );
    if( OFF!=sw_sql ) {
      try {
        Connection_n.Close();                        // C#
      } catch( Exception ) {
      }
    }
    // Reset even when Close fails, so the next sql call opens a fresh connection.
    sw_sql=OFF;
  } /* client function 1 */
#endregion function_4 close
} /* class ii_sql2d_l ends */
