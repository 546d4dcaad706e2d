/*
 * Inserts whole rows by supplying the row-specific parts to InsertRowsColumnsCommandBase, with
 * existing cells shifted down. When the insert point falls inside the data rows of exactly one
 * table with a header row, the nested insert is told to grow that table.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Spreadsheet;
using CYMENEX.SyvoRia.Model;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public class InsertRowsCommand : InsertRowsColumnsCommandBase {
		public InsertRowsCommand(Worksheet sheet, int index, int count, InsertCellsFormatMode formatMode, IErrorHandler errorHandler)
			: base(sheet, index, count, formatMode, errorHandler) {
		}
		protected override InsertCellMode Mode { get { return InsertCellMode.ShiftCellsDown; } }
		protected override bool RaiseExecutingEvent(int index, int count) {
			RowsChangingEventArgs e = new RowsChangingEventArgs(Worksheet.Name, index, count);
			DocumentModel.RaiseRowsInserting(e);
			return !e.Cancel;
		}
		protected override CellIntervalRange CreateRange(int index, int count) {
			// The last row is index + count - 1; for example, index 5 and count 2 give rows 5 and
			// 6.
			return CellIntervalRange.CreateRowInterval(Worksheet, index, PositionType.Left, index + count - 1, PositionType.Left);
		}
		protected override InsertRangeCommand CreateCommand(CellIntervalRange range) {
			InsertRangeCommand command = base.CreateCommand(range);
			List<Table> tables = Worksheet.Tables.GetItems(range, true);
			// With zero tables, or two or more tables, ExpandTable is left as the base command set
			// it.
			if (tables.Count == 1) {
				Table table = tables[0];
				int actualInsertRowIndex = range.TopRowIndex;
				CellRange datarange = table.GetDataRange();
				// For example, with table data rows 5 to 10, inserting at row 5 or row 10 expands
				// the table; inserting at row 11 does not.
				command.ExpandTable = table.HasHeadersRow && (datarange.TopRowIndex <= actualInsertRowIndex) && (datarange.BottomRowIndex >= actualInsertRowIndex);
			}
			return command;
		}
	}
}
