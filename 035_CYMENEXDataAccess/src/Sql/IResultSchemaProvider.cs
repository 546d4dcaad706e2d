/*
 * Produces result schemas for three query kinds: stored procedure, custom SQL and select. Each
 * call gets the connection, its options and the source parameters, and only select queries also
 * take a DBSchema. Results are returned as plain object.
 */
using System.Collections.Generic;
using CYMENEX.Data;

namespace CYMENEX.DataAccess.Sql {
	public interface IResultSchemaProvider {
		object GetStoredProcedureSchema(StoredProcQuery storedProcedureQuery, SqlDataConnection connection, ConnectionOptions connectionOptions, IEnumerable<IParameter> sourceParameters);
		object GetCustomSqlSchema(CustomSqlQuery customSqlQuery, SqlDataConnection connection, ConnectionOptions connectionOptions, IEnumerable<IParameter> sourceParameters);
		object GetSelectQuerySchema(SelectQuery selectQuery, DBSchema dbSchema, SqlDataConnection connection, ConnectionOptions connectionOptions, IEnumerable<IParameter> sourceParameters);
	}
}
