/*
 * SingleCellTextBox places text in one grid cell, addressed by settable grid column and row
 * indexes. Its clip area can widen across the clip columns but stays on that row.
 * CellTextBoxGridInfo maps a merged cell range in model coordinates to the grid items present on a
 * page. It yields the grid index rectangle used for bounds and clip indexes, or null when no grid
 * item falls inside the range.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public class SingleCellTextBox : CellTextBoxBase {
		int gridRowIndex;
		short gridColumnIndex;
		readonly bool hasCell;
		public SingleCellTextBox(int displayFormatIndex, bool hasCell, bool hasPivotIndent) : base(displayFormatIndex, hasPivotIndent) {
			this.hasCell = hasCell;
		}
		public int GridRowIndex { get { return gridRowIndex; } set { gridRowIndex = value; } }
		public short GridColumnIndex { get { return gridColumnIndex; } set { gridColumnIndex = value; } }
		public override bool HasCell { get { return hasCell; } }
		public override Rectangle GetBounds(PageGrid gridColumns, PageGrid gridRows) {
			PageGridItem column = gridColumns[GridColumnIndex];
			PageGridItem row = gridRows[GridRowIndex];
			// Bounds and fill are the same rectangle: the near edges and extents of one column and
			// one row.
			return new Rectangle(column.Near, row.Near, column.Extent, row.Extent);
		}
		public override Rectangle GetFillBounds(PageGrid gridColumns, PageGrid gridRows) {
			return GetBounds(gridColumns, gridRows);
		}
		public override Rectangle GetClipBounds(PageGrid gridColumns, PageGrid gridRows) {
			PageGridItem columnItem0 = gridColumns[ClipFirstColumnIndex];
			PageGridItem columnItem1 = gridColumns[ClipLastColumnIndex];
			PageGridItem rowItem = gridRows[GridRowIndex];
			return new Rectangle(columnItem0.Near, rowItem.Near, columnItem1.Far - columnItem0.Near, rowItem.Extent);
		}
		public override CellPosition GetCellPosition(PageGrid gridColumns, PageGrid gridRows) {
			PageGridItem column = gridColumns[GridColumnIndex];
			PageGridItem row = gridRows[GridRowIndex];
			// The result is converted back from grid indexes to model indexes, so it names the
			// worksheet cell rather than its page position.
			return new CellPosition(column.ModelIndex, row.ModelIndex);
		}
	}
	public class CellTextBoxGridInfo {
		readonly short firstColumn;
		readonly int firstRow;
		public static CellTextBoxGridInfo TryCreate(CellRange mergedRange, PageGrid gridColumns, PageGrid gridRows) {
			CellPosition topLeft = mergedRange.TopLeft;
			CellPosition bottomRight = mergedRange.BottomRight;
			// A negative result or an item whose model index is past the range's last column both
			// mean the range has no column on this grid, so null is returned. For example, with a
			// range of columns 4..6, a returned item with model index 5 passes and one with model
			// index 8 fails.
			short firstColumn = (short)gridColumns.CalculateExactOrFarItem(topLeft.Column);
			if(firstColumn < 0 || gridColumns[firstColumn].ModelIndex > bottomRight.Column)
				return null;
			int firstRow = gridRows.CalculateExactOrFarItem(topLeft.Row);
			if(firstRow < 0 || gridRows[firstRow].ModelIndex > bottomRight.Row)
				return null;
			CellTextBoxGridInfo result = new CellTextBoxGridInfo(firstColumn, firstRow);
			// A range reaching or passing the last grid item's model index is clamped to the final
			// item. Otherwise the lookup result is raised to at least firstColumn, so LastColumn
			// is never less than FirstColumn.
			if(bottomRight.Column >= gridColumns.Last.ModelIndex)
				result.LastColumn = (short)(gridColumns.Count - 1);
			else
				result.LastColumn = Math.Max(firstColumn, (short)gridColumns.CalculateExactOrNearItem(bottomRight.Column));
			if(bottomRight.Row >= gridRows.Last.ModelIndex)
				result.LastRow = gridRows.Count - 1;
			else
				result.LastRow = Math.Max(firstRow, gridRows.CalculateExactOrNearItem(bottomRight.Row));
			return result;
		}
		CellTextBoxGridInfo(short firstColumn, int firstRow) {
			Guard.ArgumentNonNegative(firstColumn, "firstColumn");
			Guard.ArgumentNonNegative(firstRow, "firstRow");
			this.firstColumn = firstColumn;
			this.firstRow = firstRow;
		}
		public short FirstColumn { get { return firstColumn; } }
		public int FirstRow { get { return firstRow; } }
		/// <summary>
		/// LastColumn and LastRow stay -1 until TryCreate sets them. CreateBounds and
		/// CreateClipGridIndexes need them set first.
		/// </summary>
		short lastColumn = -1;
		public short LastColumn { get { return lastColumn; } set { lastColumn = value; } }
		int lastRow = -1;
		public int LastRow { get { return lastRow; } set { lastRow = value; } }
		/// <summary>
		/// Spans from the near edges of the first items to the far edges of the last items, so a
		/// single-item range gives exactly one cell.
		/// </summary>
		public Rectangle CreateBounds(PageGrid gridColumns, PageGrid gridRows) {
			int left = gridColumns[firstColumn].Near;
			int top = gridRows[firstRow].Near;
			int right = gridColumns[lastColumn].Far;
			int bottom = gridRows[lastRow].Far;
			return new Rectangle(left, top, right - left, bottom - top);
		}
		public ClipGridIndexes CreateClipGridIndexes() {
			return ClipGridIndexes.FromLTRB(firstColumn, firstRow, lastColumn, lastRow);
		}
	}
}
