/*
 * Text box for merged cells. The clip area is the whole grid rectangle from the top-left to the
 * bottom-right clip indexes. The background fill covers that same rectangle, so merged cells fill
 * as one block.
 */
using System.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public class MergedCellsTextBox : ComplexCellTextBox {
		int clipFirstRowIndex;
		int clipLastRowIndex;
		public MergedCellsTextBox(CellPosition hostPosition, int displayFormatIndex, Rectangle bounds, 
			ClipGridIndexes clipGridGridBounds, bool HasPivotIndent) 
			: base(hostPosition, displayFormatIndex, bounds, clipGridGridBounds, HasPivotIndent) {
		}
		public override int ClipFirstRowIndex { get { return clipFirstRowIndex; } }
		public override int ClipLastRowIndex { get { return clipLastRowIndex; } }
		/// <summary>
		/// Keeps both row bounds, unlike LongTextCellBox, which keeps only the top row.
		/// </summary>
		protected override void InitClipRowIndexes(int top, int bottom) {
			clipFirstRowIndex = top;
			clipLastRowIndex = bottom;
		}
		public override Rectangle GetClipBounds(PageGrid gridColumns, PageGrid gridRows) {
			PageGridItem columnItem0 = gridColumns[ClipFirstColumnIndex];
			PageGridItem columnItem1 = gridColumns[ClipLastColumnIndex];
			PageGridItem rowItem0 = gridRows[clipFirstRowIndex];
			PageGridItem rowItem1 = gridRows[clipLastRowIndex];
			return new Rectangle(columnItem0.Near, rowItem0.Near, columnItem1.Far - columnItem0.Near, rowItem1.Far - rowItem0.Near);
		}
		public override Rectangle GetFillBounds(PageGrid gridColumns, PageGrid gridRows) {
			return GetClipBounds(gridColumns, gridRows);
		}
	}
}
