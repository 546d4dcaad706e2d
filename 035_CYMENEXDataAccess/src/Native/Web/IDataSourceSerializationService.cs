/*
 * Converts SQL data source objects to and from strings. Restore methods turn a JSON string into a
 * data source, connection, query, database schema or data preview. Pack methods turn these back
 * into strings, along with a result schema and connection parameters.
 */
#nullable enable

using System;
using CYMENEX.DataAccess.ConnectionParameters;
using CYMENEX.DataAccess.Sql;

namespace CYMENEX.DataAccess.Native.Web{
    public interface IDataSourceSerializationService {
        SqlDataSource RestoreDataSource(String json);
        SqlDataConnection RestoreConnection(String json);
        /// <summary>
        /// This overload writes the connection into an existing data source instead of returning a
        /// new one.
        /// </summary>
        void RestoreConnection(String json, SqlDataSource destination);
        SqlQuery RestoreQuery(String json);
        DBSchema RestoreDBSchema(String json);
        ColumnarData RestoreDataPreview(String json);
        String PackDataSource(SqlDataSource instance);
        String PackConnection(SqlDataConnection instance);
        String PackConnection(SqlDataSource dataSource);
        String PackQuery(SqlQuery instance);
        String PackDBSchema(DBSchema instance);
        String PackDataPreview(ColumnarData instance);
        string PackResultSchema(SqlDataSource source);
        string PackConnectionParameters(DataConnectionParametersBase instance);
    }
}
