/*
 * Adapts the flat day-view column painter for printing by removing the all-day separator margin
 * and drawing a one-pixel black line across the top of each all-day cell.
 */
using System.Drawing;

using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;

using CYMENEX.XtraScheduler.Drawing;


namespace CYMENEX.XtraScheduler.Printing {
	public class DayViewColumnFlatPrintPainter : DayViewColumnFlatPainter {
		public DayViewColumnFlatPrintPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		public override int AllDayAreaSeparatorVerticalMargin { get { return 0; } }
		public override void DrawAllDayAreaCell(GraphicsCache cache, DayViewColumn column, AllDayAreaCell cell) {
			base.DrawAllDayAreaCell(cache, column, cell);
			// The line is drawn after the base call so it sits on top of the cell's own painting.
			cache.FillRectangle(cache.GetSolidBrush(Color.Black), cell.Bounds.GetTopSideRect(1));
		}
	}
}
