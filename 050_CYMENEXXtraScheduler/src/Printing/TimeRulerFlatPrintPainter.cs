/*
 * Makes the flat time-ruler painter suitable for printing by overriding the current-time area and
 * current-time line drawing with empty bodies, so neither marker appears on printed pages.
 */
using System.Drawing;

using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Printing {
	public class TimeRulerFlatPrintPainter : TimeRulerFlatPainter {
		public TimeRulerFlatPrintPainter(bool isRightToLeft) : base(isRightToLeft) { }
		protected override void DrawCurrentTimeArea(GraphicsCache cache, TimeRulerViewInfo ruler, Rectangle viewPortBounds) { }
		protected override void DrawCurrentTimeline(GraphicsCache cache, TimeRulerViewInfo ruler, Rectangle viewPortBounds) { }
	}
}
