/*
 * Carries out the removal shared by both table removal commands. It notifies slicers, drops any
 * backing query table and its connection, and removes the table at the index supplied by the
 * caller.
 */
using CYMENEX.Export.Xls;

namespace CYMENEX.SyvoRia.Model
{
	class TableRemoveCommandBase : SpreadsheetModelCommand
	{
		readonly Table table;
		readonly int index;

		public TableRemoveCommandBase(Table table, int index)
			: base(table.Worksheet)
		{
			this.table = table;
			this.index = index;
		}

		protected internal override void ExecuteCore()
		{
			// Slicers are notified while the table is still in the collection.
			SlicerNotifications.OnTableRemoved(table);
			RemoveQueryTable();
			table.Worksheet.Tables.RemoveAt(index);
		}

		private void RemoveQueryTable()
		{
			// Only query tables have a query table entry and connection to remove.
			if (table.TableType != TableType.QueryTable)
				return;
			var worksheet = table.Worksheet;
			var queryTable = worksheet.QueryTables[table.QueryTableContentId];
			worksheet.QueryTables.Remove(queryTable);
			// The workbook connection is removed along with the query table that uses it.
			worksheet.Workbook.Connections.Remove(queryTable.Connection);
		}
	}
}
