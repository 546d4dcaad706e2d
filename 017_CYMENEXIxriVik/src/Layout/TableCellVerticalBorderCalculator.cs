/*
 * Works out how wide a table cell's left and right vertical borders are, and maps grid column
 * indices to cells in a row. A border's width is the largest among the cell and the cells merged
 * vertically below it. The static helpers walk a row's cells from GridBefore, adding up column
 * spans, and useLayoutProperties picks layout values or model values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout {
	public class TableCellVerticalBorderCalculator {
		readonly TableBorderCalculator borderCalculator;
		readonly Table table;
		public TableCellVerticalBorderCalculator(Table table) {
			this.table = table;
			borderCalculator = new TableBorderCalculator(table.DocumentModel.UnitConverter, table.DocumentModel.LayoutUnitConverter);
		}
		IBorderInfo GetLeftBorder(TableCell cell) {
			// When the row has a positive cell spacing in model units, the neighbouring cell is
			// ignored. Otherwise GetBorderSource decides between this cell's edge and the edge of
			// the cell to its left.
			if (cell.Row.CellSpacing.Type == WidthUnitType.ModelUnits && cell.Row.CellSpacing.Value > 0)
				return cell.GetActualLeftCellBorder().Info;
			int index = cell.Row.Cells.IndexOf(cell);
			if (index > 0) {
				BorderBase previousCellRightBorder = cell.Row.Cells[index - 1].GetActualRightCellBorder();
				return TableBorderCalculator.GetBorderSource(table.DocumentModel, previousCellRightBorder.Info, cell.GetActualLeftCellBorder().Info);
			}
			else
				return cell.GetActualLeftCellBorder().Info;
		}
		IBorderInfo GetRightBorder(TableCell cell) {
			if (cell.Row.CellSpacing.Type == WidthUnitType.ModelUnits && cell.Row.CellSpacing.Value > 0)
				return cell.GetActualRightCellBorder().Info;
			int index = cell.Row.Cells.IndexOf(cell);
			if (index + 1 < cell.Row.Cells.Count) {
				BorderInfo nextCellLeftBorder = cell.Row.Cells[index + 1].GetActualLeftCellBorder().Info;
				return TableBorderCalculator.GetBorderSource(table.DocumentModel, nextCellLeftBorder, cell.GetActualRightCellBorder().Info);
			}
			else
				return cell.GetActualRightCellBorder().Info;
		}
		/// <summary>
		/// The list always holds the cell itself, so this loops at least once. For example, border
		/// widths of 10 and 20 across a merged span return 20.
		/// </summary>
		public int GetLeftBorderWidth(TableCell cell, bool useLayoutProperties) {
			int startColumnIndex = GetStartColumnIndex(cell, useLayoutProperties);
			List<TableCell> cells = GetVerticalSpanCells(cell, startColumnIndex, useLayoutProperties);
			int cellsCount = cells.Count;
			int maxWidth = 0;
			for (int i = 0; i < cellsCount; i++)
				maxWidth = Math.Max(borderCalculator.GetActualWidthInModelUnits(GetLeftBorder(cells[i])), maxWidth);
			return maxWidth;
		}
		/// <summary>
		/// Unlike the left-border version, this always uses layout properties when finding the
		/// column and the merged cells.
		/// </summary>
		public int GetRightBorderWidth(TableCell cell) {
			int startColumnIndex = GetStartColumnIndex(cell, true);
			List<TableCell> cells = GetVerticalSpanCells(cell, startColumnIndex, true);
			int cellsCount = cells.Count;
			int maxWidth = 0;
			for (int i = 0; i < cellsCount; i++)
				maxWidth = Math.Max(borderCalculator.GetActualWidthInModelUnits(GetRightBorder(cells[i])), maxWidth);
			return maxWidth;
		}
		/// <summary>
		/// Adds GridBefore to the spans of the cells before this one. For example, GridBefore 1 and
		/// earlier spans of 2 and 1 give 4. A cell that is not in the row gets the total of all the
		/// spans.
		/// </summary>
		internal static int GetStartColumnIndex(TableCell cell, bool useLayoutProperties) {
			TableRow row = cell.Row;
			int columnIndex = useLayoutProperties ? row.LayoutProperties.GridBefore : row.GridBefore;
			int index = 0;
			TableCellCollection cells = row.Cells;
			int count = cells.Count;
			while (index < count && !ReferenceEquals(cells[index], cell)) {
				TableCell currentCell = cells[index];
				columnIndex += useLayoutProperties ? currentCell.LayoutProperties.ColumnSpan : currentCell.ColumnSpan;
				index++;
			}
			return columnIndex;
		}
		/// <summary>
		/// Only a cell that starts a vertical merge collects followers. Collection stops at the
		/// first row where the cell at the same start column is missing or does not continue the
		/// merge.
		/// </summary>
		internal static List<TableCell> GetVerticalSpanCells(TableCell cell, int startColumnIndex, bool useLayoutProperties) {
			List<TableCell> cells = new List<TableCell>();
			cells.Add(cell);
			if (cell.VerticalMerging != MergingState.Restart)
				return cells;
			Table table = cell.Table;
			for (int i = table.Rows.IndexOf(cell.Row) + 1; i < table.Rows.Count; i++) {
				TableRow row = table.Rows[i];
				TableCell nextCell = GetCellByStartColumnIndex(row, startColumnIndex, useLayoutProperties);
				if (nextCell != null && nextCell.VerticalMerging == MergingState.Continue)
					cells.Add(nextCell);
				else
					break;
			}
			return cells;
		}
		internal static List<TableCell> GetVerticalSpanCells(TableCell cell, bool useLayoutProperties) {
			int startColumnIndex = GetStartColumnIndex(cell, useLayoutProperties);
			return GetVerticalSpanCells(cell, startColumnIndex, useLayoutProperties);
		}
		/// <summary>
		/// Returns the first cell whose running start reaches startColumnIndex, which may lie past
		/// it. For example, with GridBefore 0, spans 2 and 2, and index 1, this returns the second
		/// cell, which starts at 2. It returns null when the walk runs off the row.
		/// </summary>
		internal static TableCell GetCellByStartColumnIndex(TableRow row, int startColumnIndex, bool useLayoutProperties) {
			int index = useLayoutProperties ? row.LayoutProperties.GridBefore : row.GridBefore;
			int colIndex = 0;
			while (index < startColumnIndex && colIndex < row.Cells.Count) {
				TableCell cell = row.Cells[colIndex];
				index += useLayoutProperties ? cell.LayoutProperties.ColumnSpan : cell.ColumnSpan;
				colIndex++;
			}
			if (colIndex < row.Cells.Count)
				return row.Cells[colIndex];
			return null;
		}
		/// <summary>
		/// Returns the cell whose span covers the column. It returns null for columns inside
		/// GridBefore or past the last cell.
		/// </summary>
		internal static TableCell GetCellByColumnIndex(TableRow row, int startColumnIndex) {
			int index = row.GridBefore;
			TableCellCollection cells = row.Cells;
			for (int i = 0; i < cells.Count; i++) {
				TableCell cell = cells[i];
				if (startColumnIndex >= index && startColumnIndex < index + cell.ColumnSpan)
					return cell;
				index += cell.ColumnSpan;
			}
			return null;
		}
		/// <summary>
		/// Start is measured with model values. For example, with spans 2 and 3, end 1 returns the
		/// first cell. End 3 falls inside the second cell (2 to 4), so the cell before it is
		/// returned. That gives null when the covering cell is the first one.
		/// </summary>
		internal static TableCell GetCellByEndColumnIndex(TableRow row, int endColumnIndex) {
			TableCell cell = GetCellByColumnIndex(row, endColumnIndex);
			if (cell == null)
				return null;
			if (GetStartColumnIndex(cell, false) + cell.ColumnSpan - 1 <= endColumnIndex)
				return cell;
			int index = row.Cells.IndexOf(cell);
			if (index != 0)
				return row.Cells[index - 1];
			return null;
		}
		/// <summary>
		/// Jumps past each found cell's whole span. For example, with spans 1, 2 and 1 and an
		/// interval of 1 to 3, this gives the second and third cells. If a column is not covered,
		/// it returns the cells found so far.
		/// </summary>
		internal static List<TableCell> GetCellsByIntervalColumnIndex(TableRow row, int startColumnIndex, int endColumnIndex) {
			List<TableCell> cells = new List<TableCell>();
			while (startColumnIndex <= endColumnIndex) {
				TableCell cell = GetCellByColumnIndex(row, startColumnIndex);
				if (cell == null)
					return cells;
				cells.Add(cell);
				int firstCellColumnIndex = GetStartColumnIndex(cell, false);
				startColumnIndex = firstCellColumnIndex + cell.ColumnSpan;
			}
			return cells;
		}
	}
}
