// Stand-in for IBM's DB2 client (IBM.Data.DB2 / IBM.Data.DB2Types), which is served for no .NET
// Framework and whose server does not run here. It has only the members that ii_sql2i_l calls:
// the connection takes its string and refuses to open, with the DB2Exception that ii_sql2i_l
// reports, so engine 'I' ends in its own error path.
using System;
using System.Data;

namespace IBM.Data.DB2 {
    public class DB2Error {
        public int NativeError;
        public DB2Error(int native_error_i) { NativeError = native_error_i; }
    }

    public class DB2ErrorCollection : System.Collections.Generic.List<DB2Error> { }

    public class DB2Exception : Exception {
        public DB2ErrorCollection Errors = new DB2ErrorCollection();
        public DB2Exception(string message_s, int native_error_i) : base(message_s) { Errors.Add(new DB2Error(native_error_i)); }
    }

    public class DB2Connection : IDbConnection {
        public string ConnectionString { get; set; }
        public int ConnectionTimeout { get { return 0; } }
        public string Database { get { return ""; } }
        public ConnectionState State { get { return ConnectionState.Closed; } }
        public void Open() { throw new DB2Exception("no DB2 client or server on this machine", -30081); }
        public void Close() { }
        public void Dispose() { }
        public void ChangeDatabase(string database_s) { throw new DB2Exception("not open", -30081); }
        public IDbTransaction BeginTransaction() { throw new DB2Exception("not open", -30081); }
        public IDbTransaction BeginTransaction(IsolationLevel level_n) { throw new DB2Exception("not open", -30081); }
        public IDbCommand CreateCommand() { throw new DB2Exception("not open", -30081); }
    }
}

namespace IBM.Data.DB2Types {
    // The namespace that ii_sql_l names; nothing in it is called.
    public struct DB2String { public string Value; }
}
