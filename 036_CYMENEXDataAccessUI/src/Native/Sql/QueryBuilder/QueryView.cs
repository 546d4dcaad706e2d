/*
 * Two identical value types each wrap a read-only table name, keeping available and selected
 * tables as separate types.
 */
namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
	using CYMENEX.DataAccess.Native.Sql.QueryBuilder;

	public struct AvailableTable {
		public AvailableTable(string tableName)
			: this() {
			TableName = tableName;
		}

		public string TableName { get; }
	}


	public struct SelectedTable {
		public SelectedTable(string tableName)
			: this() {
			TableName = tableName;
		}
		public string TableName { get; }
	}
}
