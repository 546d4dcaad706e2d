/*
 * Timeline hot zone that scrolls backward while the pointer is over or left of the first active
 * cell. Entering the zone from inside locks scrolling: the bounds adjustment sets CanScroll from
 * the unlock test, and scrolling resumes only after the pointer has been seen right of the zone.
 */
using System.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Portable;
using CYMENEX.Portable.Input;

namespace CYMENEX.XtraScheduler.Native {
	public class SchedulerTimelineViewScrollBackwardHotZone : SchedulerTimelineViewAutoScrollerHotZone {
		public SchedulerTimelineViewScrollBackwardHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		public override void PerformAutoScroll() {
			// Does nothing while locked.
			if (!CanScroll) return;
			MouseHandler.ScrollBackward(new PortableMouseEventArgs((PortableMouseButtons)0, 0, 0, 0, 0));
		}
		protected override Rectangle CalculateHotZoneBounds() {
			SchedulerViewCellBaseCollection activeCells = GetActiveCells();
			int count = activeCells.Count;
			if (count == 0)
				return Rectangle.Empty;
			// An empty cell collection gives Rectangle.Empty; otherwise the zone takes the first
			// cell's top and bottom.
			Rectangle firstRectBounds = activeCells[0].Bounds;
			// Covers the first active cell and everything to the left of it.
			return Rectangle.FromLTRB(int.MinValue / 2, firstRectBounds.Top, firstRectBounds.Right, firstRectBounds.Bottom);
		}
		protected override Rectangle AdjustHotZoneBounds(Rectangle bounds, Point mousePosition) {
			// Example: with a zone right edge of 120, a pointer X of 100 gives CanScroll false,
			// and scrolling waits until a CanActivate check sees X above 120.
			CanScroll = CanUnlockHotZone(mousePosition, bounds);
			return bounds;
		}
		protected override bool CanActivateCore(Point mousePosition) {
			// Activates at or left of the first cell's right edge.
			return mousePosition.X <= Bounds.Right;
		}
		protected override bool CanUnlockHotZone(Point mousePosition, Rectangle bounds) {
			return mousePosition.X > bounds.Right;
		}
	}
}
