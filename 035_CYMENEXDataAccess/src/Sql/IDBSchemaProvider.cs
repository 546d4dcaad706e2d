/*
 * Schema loading contract in which a mode chooses tables and views, stored procedures or both.
 * Columns are loaded separately, only for the tables passed in.
 */
using System.ComponentModel;
using CYMENEX.Xpo.DB;

namespace CYMENEX.DataAccess.Sql {
	[EditorBrowsable(EditorBrowsableState.Never), DXHelpExclude(true)]
	public enum SchemaLoadingMode {
		TablesAndViews = 1,
		StoredProcedures = 2,
		/// <summary>
		/// Bitwise union of the two modes, value 3, so a flag test matches either one.
		/// </summary>
		All = TablesAndViews | StoredProcedures,
	}

	[EditorBrowsable(EditorBrowsableState.Never), DXHelpExclude(true)]
	public interface IDBSchemaProvider {
		DBSchema GetSchema(SqlDataConnection connection, SchemaLoadingMode schemaLoadingMode);
		void LoadColumns(SqlDataConnection connection, params DBTable[] tables);
	}
}
