/*
 * Declares a loader that runs SQL and reads results column by column. It selects data or schema
 * for a query, passes the reader for a query or stored procedure to a callback, runs a stored
 * procedure into columnar data, and runs raw commands with or without a result. Every call takes
 * connection options.
 */
namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders {
    using DataAccessExceptions;
    using CYMENEX.Data.Filtering;
    using CYMENEX.Utils.Extensions;
    using Xpo.DB.Helpers;
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Threading;
    using Filtering;
    using Utils;
    using Xpo.DB;

    public interface IColumnarDataLoader {
        /// <summary>
        /// Settable callback that receives an IDbCommand, so callers can adjust commands the loader
        /// creates.
        /// </summary>
        Action<IDbCommand> AfterCommandCreated { get; set; }
        ColumnarData SelectData(CancellationToken cancellationToken, Query query, ColumnDescription[] columns, IConnectionOptions connectionOptions);

        ColumnDescription[] SelectSchema(Query query, string[] columns, IConnectionOptions connectionOptions);

        /// <summary>
        /// The callback gets the reader together with the cancellation token, so long reads can
        /// watch for cancellation.
        /// </summary>
        void ProcessQuery(CancellationToken cancellationToken, Query query, Action<IDataReader, CancellationToken> action, IConnectionOptions connectionOptions);
        void ProcessStoredProc(CancellationToken cancellationToken, string sprocName, Action<IDataReader, CancellationToken> action, IConnectionOptions connectionOptions, params OperandParameter[] parameters);

        ColumnarData ExecuteStoredProcedure(CancellationToken cancellationToken, string sprocName, IConnectionOptions connectionOptions, params OperandParameter[] parameters);

        void ExecuteDbCommand(IConnectionOptions connectionOptions, Action<IDbCommand> action);
        T ExecuteDbCommand<T>(IConnectionOptions connectionOptions, Func<IDbCommand, T> func);
    }
}
