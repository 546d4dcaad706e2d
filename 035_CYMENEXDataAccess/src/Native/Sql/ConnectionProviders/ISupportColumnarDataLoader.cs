/*
 * Exposes what a columnar loader needs from a provider: an object to synchronize on, the
 * connection, command creation for a query, and whether skip and take run natively.
 */
using System.Data;
using System.Data.Common;
using CYMENEX.Xpo.DB.Helpers;

namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders
{
    public interface ISupportColumnarDataLoader
    {
        object SyncRoot { get; }
        IDbCommand CreateCommand(Query query);
        bool NativeSkipTakeSupported { get; }
        IDbConnection Connection { get; }
    }
}
