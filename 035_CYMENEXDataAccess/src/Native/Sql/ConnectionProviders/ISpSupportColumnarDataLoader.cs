/*
 * Adds stored procedure support to columnar loading: a parameterless CreateCommand beside the
 * query-based one, and preparing a command to call a named procedure with operand parameters.
 */
using System.Data;
using CYMENEX.Data.Filtering;
using CYMENEX.Xpo.DB;
using CYMENEX.Xpo.DB.Helpers;

namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders
{
    public interface ISpSupportColumnarDataLoader : ISupportColumnarDataLoader
    {
        void PrepareCommandForStoredProc(IDbCommand command, string sprocName, params OperandParameter[] parameters);
        IDbCommand CreateCommand();
    }
}
