/*
 * Scroll-delta grids for the timeline view: horizontal scrolling snaps to whole base-scale cells,
 * and vertical scrolling yields an empty delta except when grouped by date, where a fixed-step
 * calculator with a tap zone of 2 handles it.
 */
namespace CYMENEX.XtraScheduler.Native {
	public class TimelineViewGrid : ViewLogicalGrid {
		const int DefaultTapZoneSize = 2;
		public TimelineViewGrid(TimelineView view)
			: base(view) {
			FixedStepDeltaCalculator = new FixedStepScrollDeltaCalculator(DefaultTapZoneSize);
		}
		protected TimelineView View { get { return (TimelineView)this.ViewBase; } }
		protected FixedStepScrollDeltaCalculator FixedStepDeltaCalculator { get; private set; }
		protected override ScrollDeltaInfo CalculateVerticalDelta(int physicalOffset) {
			return new ScrollDeltaInfo();
		}
		protected override ScrollDeltaInfo CalculateHorizontalDelta(int physicalOffset) {
			ScrollDeltaInfo deltaInfo = new ScrollDeltaInfo();
			int baseScaleWidth = View.ViewInfo.BaseScale.Width;
			// Integer division truncates toward zero and the sign flips: with width 50 and offset
			// 120, the logical delta is -2 and the physical delta is -100, so the 20-pixel
			// remainder is not scrolled.
			deltaInfo.LogicalDelta = -physicalOffset / baseScaleWidth;
			deltaInfo.PhysicalDelta = deltaInfo.LogicalDelta * baseScaleWidth;
			return deltaInfo;
		}
	}
	public class TimelineViewGroupByDateGrid : TimelineViewGrid {
		public TimelineViewGroupByDateGrid(TimelineView view)
			: base(view) {
		}
		protected override ScrollDeltaInfo CalculateVerticalDelta(int physicalOffset) {
			return FixedStepDeltaCalculator.CalculateDelta(physicalOffset);
		}
	}
}
