/*
 * Per-call settings: the command timeout, an optional database command timeout, whether to close
 * the connection, and the isolation level.
 */
using CYMENEX.DataAccess.Sql;

namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders {
    public interface IConnectionOptions {
        int CommandTimeout { get; }
        int? DbCommandTimeout { get; }
        bool CloseConnection { get; }
        SqlIsolationLevel IsolationLevel { get; }
    }
}
