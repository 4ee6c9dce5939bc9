// Stand-in for Hitachi's HiRDB client (Hitachi.HiRDB), which is served for no .NET Framework and
// whose server does not run here. It has only the members that ii_sql2h_l calls: the connection
// takes its string and refuses to open, with the HiRDBException that ii_sql2h_l reports, so
// engine 'H' ends in its own error path.
using System;
using System.Data;

namespace Hitachi.HiRDB {
    public class HiRDBException : Exception {
        public int ErrorCode;
        public HiRDBException(string message_s, int error_code_i) : base(message_s) { ErrorCode = error_code_i; }
    }

    public class HiRDBConnection : IDbConnection {
        public string ConnectionString { get; set; }
        public int ConnectionTimeout { get { return 0; } }
        public string Database { get { return ""; } }
        public ConnectionState State { get { return ConnectionState.Closed; } }
        public void Open() { throw new HiRDBException("no HiRDB client or server on this machine", -722); }
        public void Close() { }
        public void Dispose() { }
        public void ChangeDatabase(string database_s) { throw new HiRDBException("not open", -722); }
        public IDbTransaction BeginTransaction() { throw new HiRDBException("not open", -722); }
        public IDbTransaction BeginTransaction(IsolationLevel level_n) { throw new HiRDBException("not open", -722); }
        public IDbCommand CreateCommand() { throw new HiRDBException("not open", -722); }
    }
}
