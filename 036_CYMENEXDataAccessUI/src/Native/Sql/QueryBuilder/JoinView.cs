/*
 * Builds the table and column entries for a look-up editor, where a null table or column stands
 * for "all tables" or "all columns" and is shown with a localized caption. The aliased subclass
 * asks a display-name provider for friendlier captions and falls back to the raw names.
 */
namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
	using CYMENEX.XtraEditors;
	using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.Data;
	using CYMENEX.DataAccess.Localization;

	public class ColumnLookUpDataItem {
		public ColumnLookUpDataItem(string table, string column) {
			Table = table;
			TableDisplayName = table ?? DataAccessLocalizer.GetString(DataAccessStringId.LookUpEditAllTables);
			Column = column;
			ColumnDisplayName = column ?? DataAccessLocalizer.GetString(DataAccessStringId.LookUpEditAllColumns);
		}
		public string Table { get; }
		public string TableDisplayName { get; protected set; }
		public string Column { get; }
		public string ColumnDisplayName { get; protected set; }

		public ColumnDataItem ColumnData {
			get {
				// A null column yields the all-columns syntax item for the table; otherwise a
				// plain table-column item is built.
				return Column == null ? new ColumnDataItem(ColumnDataItem.Kind.AllColumnsSyntax, Table, null) : new ColumnDataItem(Table, Column);
			}
		}
	}

	public class AliasedColumnLookUpDataItem : ColumnLookUpDataItem {
		public AliasedColumnLookUpDataItem(string table, string column, IDisplayNameProvider displayNameProvider) : base(table, column) {
			string allTables = table ?? DataAccessLocalizer.GetString(DataAccessStringId.LookUpEditAllTables);
			try {
				// When table is null, the provider gets the localized all-tables caption rather
				// than null; an empty result or an exception sets the display name back to table,
				// which may be null.
				TableDisplayName = displayNameProvider.GetFieldDisplayName(allTables);
				if (string.IsNullOrEmpty(TableDisplayName))
					TableDisplayName = table;
			}
			catch {
				TableDisplayName = table;
			}
			try {
				string allColumns = column ?? DataAccessLocalizer.GetString(DataAccessStringId.LookUpEditAllColumns);
				// The column lookup is keyed by the same substituted table name, so a null column
				// is resolved as the all-columns caption within it.
				ColumnDisplayName = displayNameProvider.GetFieldDisplayName(allTables, allColumns);
				if (string.IsNullOrEmpty(ColumnDisplayName))
					ColumnDisplayName = column;
			}
			catch {
				ColumnDisplayName = column;
			}
		}
	}
}
