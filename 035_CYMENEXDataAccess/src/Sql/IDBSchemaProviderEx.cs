/*
 * Schema contract that fetches tables, views and procedures by lists of names instead of a loading
 * mode, and also loads columns for given tables.
 */
using CYMENEX.Xpo.DB;

namespace CYMENEX.DataAccess.Sql {
	public interface IDBSchemaProviderEx {
		DBTable[] GetTables(SqlDataConnection connection, params string[] tableList);
		DBTable[] GetViews(SqlDataConnection connection, params string[] viewList);
		DBStoredProcedure[] GetProcedures(SqlDataConnection connection, params string[] procedureList);
		void LoadColumns(SqlDataConnection connection, params DBTable[] tables);
	}
}
