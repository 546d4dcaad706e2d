/*
 * Provider support for stored procedures: it reads procedure descriptions for the listed names,
 * and the result set schema of one procedure called with the given parameters.
 */
using CYMENEX.Data;
using CYMENEX.Xpo.DB;

namespace CYMENEX.DataAccess.Native.Sql.ConnectionProviders
{
    public interface ISupportStoredProc
    {
        DBStoredProcedure[] GetStoredProcedures(IConnectionOptions connectionOptions, params string[] procedureNames);
        DBStoredProcedureResultSet GetStoredProcedureTableSchema(string procedureName, System.Collections.Generic.IEnumerable<IParameter> parameters, IConnectionOptions connectionOptions);
    }
}
