/*
 * Text box for cell text that overflows across neighbouring columns but stays within one row. Only
 * the top clip row is kept, so the clip area runs from the first to the last clip column on that
 * single row. The fill area is the host cell alone, located on the page grids within the clip
 * range.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public class LongTextCellBox : ComplexCellTextBox {
		int clipRowIndex;
		public LongTextCellBox(CellPosition hostPosition, int displayFormatIndex, Rectangle bounds, 
			ClipGridIndexes clipGridBounds, bool hasPivotIndent) 
			: base(hostPosition, displayFormatIndex, bounds, clipGridBounds, hasPivotIndent) {
		}
		public override int ClipFirstRowIndex { get { return clipRowIndex; } }
		public override int ClipLastRowIndex { get { return clipRowIndex; } }
		protected override void InitClipRowIndexes(int top, int bottom) {
			// bottom is ignored, which collapses the clip to one row.
			clipRowIndex = top;
		}
		public override Rectangle GetClipBounds(PageGrid gridColumns, PageGrid gridRows) {
			PageGridItem columnItem0 = gridColumns[ClipFirstColumnIndex];
			PageGridItem columnItem1 = gridColumns[ClipLastColumnIndex];
			PageGridItem rowItem0 = gridRows[clipRowIndex];
			PageGridItem rowItem1 = gridRows[clipRowIndex];
			return new Rectangle(columnItem0.Near, rowItem0.Near, columnItem1.Far - columnItem0.Near, rowItem1.Far - rowItem0.Near);
		}
		public override Rectangle GetFillBounds(PageGrid gridColumns, PageGrid gridRows) {
			int columnIndex = HostPosition.Column;
			int rowIndex = HostPosition.Row;
			PageGridItem column = gridColumns[ClipFirstColumnIndex];
			PageGridItem row = gridRows[clipRowIndex];
			// Fast path: when the first clip column and the clip row are the host's own model
			// column and row, the host is that grid cell, so no lookup is needed.
			if (column.ModelIndex == columnIndex && row.ModelIndex == rowIndex)
				return new Rectangle(column.Near, row.Near, column.Extent, row.Extent);
			else {
				// Searches for the host column only between the clip columns. If it is not found
				// there, the host is not on this page and the fill area is empty.
				int columnGridIndex = gridColumns.LookupItem(columnIndex, ClipFirstColumnIndex, ClipLastColumnIndex);
				if (columnGridIndex < 0)
					return Rectangle.Empty;
				int rowGridIndex = gridRows.LookupItem(rowIndex, clipRowIndex, clipRowIndex);
				if (rowGridIndex < 0)
					return Rectangle.Empty;
				column = gridColumns[columnGridIndex];
				row = gridRows[rowGridIndex];
				return new Rectangle(column.Near, row.Near, column.Extent, row.Extent);
			}
		}
	}
}
