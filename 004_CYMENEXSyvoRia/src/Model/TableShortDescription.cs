/*
 * Immutable description of a table: name, id, range, header and total flags, and a map from column
 * index to column name. Lookup by index returns null for an unknown index. Lookup by name scans
 * the map with a case-insensitive invariant-culture comparison and returns the first matching key,
 * or -1.
 */
using System.Collections.Generic;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	public class TableShortDescription {
		readonly CellRange range;
		readonly IDictionary<int, string> columnIndices;
		readonly bool hasHeaders;
		readonly bool hasTotals;
		readonly string tableName;
		readonly int tableId;
		public TableShortDescription(string tableName, CellRange range, IDictionary<int, string> columnIndices, bool hasHeaders, bool hasTotals, int tableId) {
			this.tableName = tableName;
			this.range = range;
			// The dictionary is stored by reference, so later changes made by the caller show
			// through ColumnIndices.
			this.columnIndices = columnIndices;
			this.hasHeaders = hasHeaders;
			this.hasTotals = hasTotals;
			this.tableId = tableId;
		}
		public CellRange Range { get { return range; } }
		public bool HasHeadersRow { get { return hasHeaders; } }
		public bool HasTotalsRow { get { return hasTotals; } }
		public string TableName { get { return tableName; } }
		public IDictionary<int, string> ColumnIndices { get { return columnIndices; } }
		public int TableId { get { return tableId; } }
		public string GetColumnNameByIndex(int columnIndex) {
			string result;
			if(columnIndices.TryGetValue(columnIndex, out result))
				return result;
			return null;
		}
		/// <summary>
		/// With duplicate names, which key is returned depends on the dictionary's enumeration
		/// order.
		/// </summary>
		public int TryGetKeyByName(string columnName) {
			foreach(KeyValuePair<int, string> column in columnIndices)
				if(column.Value.CompareInvariantCultureIgnoreCase(columnName) == 0)
					return column.Key;
			return -1;
		}
	}
}
