/*
 * Base for text boxes whose rectangle is computed once and stored, rather than derived from a
 * single grid cell. GetBounds ignores the grids it is given. The host cell position is fixed at
 * construction, and only ChangeBounds can replace the rectangle. Clip columns are taken from the
 * clip indexes here. Each subclass decides how to keep the clip rows.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
#region ComplexCellTextBox
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public abstract class ComplexCellTextBox : CellTextBoxBase {
		readonly CellPosition hostPosition;
		Rectangle bounds;
		public abstract int ClipFirstRowIndex { get; }
		public abstract int ClipLastRowIndex { get; }
		protected ComplexCellTextBox(CellPosition hostPosition, int displayFormatIndex, Rectangle bounds, 
			ClipGridIndexes clipGridGridBounds, bool hasPivotIndent) 
			: base(displayFormatIndex, hasPivotIndent) {
			this.hostPosition = hostPosition;
			this.bounds = bounds;
			ClipFirstColumnIndex = (short)clipGridGridBounds.Left;
			ClipLastColumnIndex = (short)clipGridGridBounds.Right;
			// This abstract call runs before the subclass constructor body. Overrides therefore
			// may only set fields and must not depend on state the subclass constructor would set.
			InitClipRowIndexes(clipGridGridBounds.Top, clipGridGridBounds.Bottom);
		}
		protected abstract void InitClipRowIndexes(int top, int bottom);
		public CellPosition HostPosition { get { return hostPosition; } }
		public Rectangle Bounds { get { return bounds; } }
		public override bool HasCell { get { return true; } }
		public void ChangeBounds(Rectangle bounds) {
			this.bounds = bounds;
		}
		public override Rectangle GetBounds(PageGrid gridColumns, PageGrid gridRows) {
			return bounds;
		}
		public override CellPosition GetCellPosition(PageGrid gridColumns, PageGrid gridRows) {
			return hostPosition;
		}
	}
	#endregion
}
