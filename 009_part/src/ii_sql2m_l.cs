/*
 * Runs SQL text against a SqlClient connection and either returns the result values as a flat list
 * or writes them as delimited lines to a file. The constructor builds only the server part of the
 * connection string. sql() opens the connection when it is first needed, adds per-user
 * credentials, and reuses it until the user changes or close_v is called. BEGIN TRAN, COMMIT and
 * ROLLBACK are handled through one explicit transaction object, and all other text goes to
 * ExecuteReader. Counts and error codes are reported through the shared z_n object, and every
 * return of sql() passes through fin().
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Threading;
public class ii_sql2m_l {
  int OFF = 0;
  int ON = 1;
  ii_z_l z_n;
  ii_z_mt_l z_mt_n;
  int sw_sql = 0;
  int sw_transaction = 0;
  string user_id_s = "";
  string connection_s = "";
  string connection0_s = "";
  int rc = 0;
  int i;
  int column;
  int sw_file;
  string out_s;
  string exception_s = "";
  IDbConnection Connection_n;
  IDbTransaction Transaction_n;
  IDbCommand Command_n;
  IDataReader DataReader_n;
  ii_write_l write_n;
  /// <summary>
  /// Type names treated as date or time columns; a value is formatted by z_n.date_time_s only when
  /// its type name matches here and its field type is DateTime.
  /// </summary>
  string[] dbtype_sx = {"date","date_time","timestamp","timestamp with time zone","timestamptz","DATE","DATETIME","TIMESTAMP","DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME","DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};
  public ii_sql2m_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni) {
    z_n = z_ni;
    z_mt_n = z_mt_ni;
    write_n = new ii_write_l(z_n);
    Connection_n = new SqlConnection();
    if (OFF != sw_sql) close_v(z_n.COMMIT);
    connection0_s = "Server=" + z_n.server_name_s + ";";
    // Gives Data Source=server, or server\instance when instance_s is non-empty, then the connect
    // timeout; sql() appends the user part.
    connection0_s = "Data Source=" + z_n.server_name_s + ((z_n.equal_b(z_n.instance_s, "") ? "" : @"\" + z_n.instance_s) + ";");
    connection0_s = connection0_s + "Connect Timeout=" + z_n.timeout_connect + ";";
    sw_sql = OFF;
  }
  /// <summary>
  /// Returns 0 on success or 5 on failure, with details in z_n.err_s, db_error_s and db_i_error_s.
  /// Only the command SQL clears data_ai first; a command starting with FILE sends rows to file_si
  /// instead.
  /// </summary>
  public int sql(ArrayList data_ai,string command_si,string user_id_si,string passwd_si,string sql_si,string file_si,string add_si,string encode_si) {
    rc = 0;
    z_n.db_cancel = -1;
    z_n.db_error_s = "";
    z_n.db_i_error_s = "";
    try {
      if (z_n.equal_b(command_si, "SQL")) z_n.clear_v(data_ai);
      // A different user id commits any open transaction and reconnects, because the credentials
      // are part of the connection string.
      if (OFF != sw_sql && !z_n.equal_b(user_id_si, user_id_s)) close_v(z_n.COMMIT, "(CHANGE USER)");
      user_id_s = user_id_si;
      z_mt_n.trace_v(0, "#sql(" + user_id_s + "):" + sql_si);
      if (OFF == sw_sql) {
        connection_s = connection0_s + z_mt_n.connection_user_s(user_id_s, passwd_si);

        // exception_s names the step in progress, so an error that is not a SqlException is
        // reported as step:message.
        exception_s = "ConnectionString";
        Connection_n.ConnectionString = connection_s;

        exception_s = "Open()";
        Connection_n.Open();

        exception_s = "CreateComand()";
        Command_n = Connection_n.CreateCommand();
        Command_n.CommandTimeout = z_n.timeout_sql;
        sw_sql = ON;
      }
      if (z_n.starts_with_b(command_si, "FILE")) {
        sw_file = ON;
        if (!write_n.open_b(file_si, add_si, encode_si)) return error(sql_si);
      }
      else sw_file = OFF;
      // This local out_s shadows the field of the same name: below, out_s is the current column
      // value and this.out_s is the file line being built.
      string out_s = z_n.upper_s(sql_si);
      if (z_n.starts_with_b(out_s, "BEGIN ")) {
        // Skips the spaces after BEGIN, so both BEGIN   TRAN and BEGIN TRANSACTION match.
        for (i = 6; z_n.length(sql_si) > i; i++) if (z_n.get_c(sql_si, i) != ' ') break;
        if (z_n.starts_with_b(z_n.substring_s(out_s, i), "TRAN")) {
          // A BEGIN while a transaction is open is accepted and ignored; no nesting is kept.
          if (sw_transaction == 0) {
            z_mt_n.trace_v(0, "#####(BEGIN TRANSACTION)#####");
            exception_s = "BeginTransaction()";
            Transaction_n = Connection_n.BeginTransaction();
            Command_n.Transaction = Transaction_n;
            sw_transaction = 1;
          }
          return fin();
        }
      }
      // The prefix needs a space after the keyword, so a bare COMMIT is executed as ordinary SQL.
      if (z_n.starts_with_b(out_s, "COMMIT ")) {
        if (transaction(z_n.COMMIT, "") != 0) return error(sql_si);
        return fin();
      }
      if (z_n.starts_with_b(out_s, "ROLLBACK ")) {
        if (transaction(z_n.ROLLBACK, "") != 0) return error(sql_si);
               return fin();
      }
      z_n.sql_old_s = z_n.sql_s;
      z_n.sql_s = sql_si;
      Command_n.CommandText = sql_si;
      Command_n.Connection = Connection_n;
      exception_s = "ExecuteReader()";
      DataReader_n = Command_n.ExecuteReader();
      z_n.db_record_cnt = z_n.db_column_cnt = z_n.db_affected_cnt = 0;
      z_n.db_error_s = "";
      z_n.db_i_error_s = "";
      // j drives the loop: 0 reads a new result set's metadata, 1 reads the next row, 2 emits the
      // next column. For one row of two columns the states run 0, 2, 2, 1; then Read and
      // NextResult both fail and fin() returns. k keeps the first result set's column count.
      int j = 0, k = 0;
      while (true) {
        if (0 >= j) {
          z_n.db_column_cnt = DataReader_n.FieldCount;
          if (k == 0) k = z_n.db_column_cnt;
          else if (k != z_n.db_column_cnt) {
            z_n.err_s = "column count error (" + k + "!=" + z_n.db_column_cnt + ")";
            return error(sql_si);
          }

          exception_s = "getGetName(...)";
          z_n.db_cancel = -1;
          // db_cancel is the index of the first column named Z_CANCEL in any case, or -1.
          for (i = 0; z_n.db_column_cnt > i; i++) {
            if (z_n.equal_b(z_n.upper_s(DataReader_n.GetName(i)), "Z_CANCEL")) {
              z_n.db_cancel = i;
              break;
            }
          }
          // RecordsAffected is -1 for a SELECT, so only non-negative values are summed across
          // result sets.
          z_n.db_affected_cnt += 0 <= DataReader_n.RecordsAffected ? DataReader_n.RecordsAffected : 0;
        }
        exception_s = "Read()";
        if (1 >= j) {
          // A non-zero sql_limit stops once that many rows are counted across all result sets;
          // fin() resets it, so it applies to one call.
          if (0 != z_n.sql_limit && z_n.sql_limit <= z_n.db_record_cnt) return fin();
          bool b = DataReader_n.Read();
          if (!b) {
            exception_s = "NextResult()";
            if (DataReader_n.NextResult()) {
              j = 0;
              continue;
            }
            return fin();
          }
          z_n.db_record_cnt++;
          column = 0;
          this.out_s = "";
        }
        if (column >= z_n.db_column_cnt) {
          j = 1;
          continue;
        }
        if (DataReader_n.IsDBNull(column)) out_s = "";
        else if (z_n.index(dbtype_sx, DataReader_n.GetDataTypeName(column)) != -1 && DataReader_n.GetFieldType(column) == typeof(DateTime)) {
          out_s = z_n.date_time_s(DataReader_n.GetDateTime(column), 0);
          if (z_n.equal_b(DataReader_n.GetDataTypeName(column), "DATE")) out_s = z_n.substring_s(out_s, 0, 8);
        }
        else {
          out_s = z_n.trim_end_s(DataReader_n.GetValue(column).ToString());
          // ToString on a byte array yields its type name, which marks binary values; the bytes
          // are converted one by one and joined with no separator.
          if (z_n.equal_b(out_s, "System.Byte[]")) {
            out_s = "";
            byte[] ib = (byte[])DataReader_n.GetValue(column);
            for (int ai = 0; ai < z_n.length(ib); ai++) out_s += z_n.to_string_s((int)ib[ai]);
          }
        }
        column++;
        // Values are appended row after row, so z_n.db_column_cnt gives the row width.
        if (OFF == sw_file) {
          z_n.add_v(data_ai, out_s);
          j = 2;
          continue;
        }
        ii_zz_l ii_zz_n = new ii_zz_l();
        // csv_out_s formats the value for file_si and fills ii_zz_n.s, which goes between columns;
        // the line is written after the last column.
        this.out_s = this.out_s + z_n.csv_out_s(ii_zz_n, out_s, file_si);
        if (column != z_n.db_column_cnt) this.out_s += ii_zz_n.s;
        else if (!write_n.write_b(this.out_s)) return error(sql_si);
        j = 2;
      }
    }
    catch (SqlException e) {
      sql_error(e);
      return error(sql_si);
    }
    catch (Exception e) {
      z_n.err_s = exception_s + ":" + z_n.message_s(e);
      return error(sql_si);
    }
  }
  int error_set(string sql_si) {
    z_n.db_error_s = "" + z_n.db_c + "?";
    z_n.db_i_error_s = "ERROR";
    return error(sql_si);
  }
  /// <summary>
  /// Keeps the failing SQL in z_n.err3_s only when sw_cgi is 0.
  /// </summary>
  int error(string sql_si) {
    rc = 5;
    if (z_n.sw_cgi == 0) z_n.err3_s = sql_si;
    else z_n.err3_s = "";
    return fin();
  }
  /// <summary>
  /// Reader failures are ignored, including a null reader before any query has run.
  /// </summary>
  int fin() {
    write_n.close_v();
    z_n.sql_limit = 0;
    try {
      DataReader_n.Close();
    }
    catch (Exception e) {
    }
    return rc;
  }
  void sql_error(SqlException e) {
    z_n.err_s = "";
    z_n.db_i_error_s = "ERROR";
    // Joins every server error as (line)message; db_error_s takes the last error's Number.
    for (i = 0; i < e.Errors.Count; i++) z_n.err_s = z_n.err_s + "(" + e.Errors[i].LineNumber + ")" + e.Errors[i].Message;
    z_n.db_error_s = "" + z_n.db_c + e.Errors[i - 1].Number;
    // Known numbers set a category, otherwise db_i_error_s stays ERROR; with an M prefix, number
    // 2627 becomes M2627 and maps to DUPLICATE_KEY.
    if (z_n.equal_b(z_n.db_error_s, "M2714", "M1801", "M15023", "M15025", "M15026", "M15061")) z_n.db_i_error_s = "EXIST";
    else if (z_n.equal_b(z_n.db_error_s, "M208", "M3701", "M3727") || z_n.equal_b(z_n.db_error_s, "M15001", "M15007", "M15008", "M15009", "M15010", "M15012", "M15015")) z_n.db_i_error_s = "NOT_EXIST";
    else if (z_n.equal_b(z_n.db_error_s, "M2627", "M3621")) z_n.db_i_error_s = "DUPLICATE_KEY";
  }
  /// <summary>
  /// Returns 0 without action for NOT_TRANSACTION or when no BEGIN TRAN is open.
  /// </summary>
  public int transaction(int commit_ii, string s_i) {
    int rc = 0;
    if (z_n.NOT_TRANSACTION == commit_ii) return 0;
    if (sw_transaction == 1) {
      try {
        if (z_n.COMMIT == commit_ii) {
          z_mt_n.trace_v(0, "#####(COMMIT TRANSACTION)" + s_i + "#####");
          Transaction_n.Commit();
        }
        else {
          z_mt_n.trace_v(0, "#####(ROLLBACK TRANSACTION)" + s_i + "#####");
          Transaction_n.Rollback();
        }
      }
      catch (Exception e) {
        z_n.err_s = z_n.message_s(e);
        rc = 5;
      }
      // Cleared even when Commit or Rollback throws, so the next BEGIN TRAN starts fresh; a
      // failure returns 5.
      sw_transaction = 0;
    }
    return rc;
  }
  public void close_v(int commit_ii) {
    close_v(commit_ii, "");
  }
  /// <summary>
  /// Ends any open transaction, closes the connection and ignores errors, then marks it closed so
  /// the next sql() call reopens it.
  /// </summary>
  public void close_v(int commit_ii, string s_i) {
    transaction (commit_ii, s_i);
    if (OFF != sw_sql) {
      try {
        Connection_n.Close();
      }
      catch (Exception e) {
      }
    }
    sw_sql = OFF;
  }
}
