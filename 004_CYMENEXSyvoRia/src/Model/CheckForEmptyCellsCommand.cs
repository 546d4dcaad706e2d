/*
 * Removes existing cells in the range that have no content and whose format matches the one they
 * would inherit anyway, so removing them does not change how the sheet looks. For each area it
 * first records which columns carry their own style, then walks the existing rows in that area.
 * For a row with its own style, the row's format is the reference. Otherwise the column's recorded
 * format is used, falling back to the workbook default cell format.
 */
using CYMENEX.SyvoRia.Model;
using System;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public class CheckForEmptyCellsCommand : SpreadsheetModelCommand {
		/// <summary>
		/// Maps column index to FormatIndex, only for columns with ApplyStyle set; a column missing
		/// here inherits nothing from its column. Entries from earlier areas stay for later areas
		/// of the same run.
		/// </summary>
		readonly Dictionary<int, int> columnFormatIndexes = new Dictionary<int, int>();
		public CheckForEmptyCellsCommand(CellRangeBase range)
			: base(range.Worksheet as Worksheet) {
			Range = range;
		}
		public CellRangeBase Range { get; }
		protected internal override void ExecuteCore() {
			// Clears entries left over from an earlier Execute on this command.
			columnFormatIndexes.Clear();
			foreach (CellRange range in Range.GetAreasEnumerable()) {
				CollectColumnFormatIndexes(range);
				for (int rowIndex = range.TopRowIndex; rowIndex <= range.BottomRowIndex; rowIndex++) {
					Row row = Worksheet.Rows.TryGetRow(rowIndex);
					// Rows that do not exist hold no cells, so there is nothing to remove.
					if (row == null)
						continue;
					foreach (ICell cell in row.Cells.GetExistingCells(range.LeftColumnIndex, range.RightColumnIndex, true)) {
						if (cell.HasContent)
							continue;
						// A styled row takes precedence over any column style. For example, with
						// row format 4 and column format 7, an empty cell with format 4 is removed
						// and one with format 7 is kept.
						if (row.ApplyStyle) {
							if (cell.FormatIndex == row.FormatIndex)
								RemoveCell(row, cell);
						}
						else {
							int columnFormatIndex;
							if (columnFormatIndexes.TryGetValue(cell.ColumnIndex, out columnFormatIndex)) {
								if (cell.FormatIndex == columnFormatIndex)
									RemoveCell(row, cell);
							}
							else if (cell.FormatIndex == DocumentModel.StyleSheet.DefaultCellFormatIndex)
								RemoveCell(row, cell);
						}
					}
				}
			}
		}
		void CollectColumnFormatIndexes(CellRange range) {
			for (int columnIndex = range.LeftColumnIndex; columnIndex <= range.RightColumnIndex; columnIndex++) {
				Column column = Worksheet.Columns.TryGetColumn(columnIndex);
				if (column != null && column.ApplyStyle)
					columnFormatIndexes[columnIndex] = column.FormatIndex;
			}
		}
		void RemoveCell(Row row, ICell cell) {
			row.Cells.RemoveAtModelIndex(cell.ColumnIndex);
		}
	}
}
