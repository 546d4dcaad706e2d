/*
 * Scroll-delta grids for the week view: the base grid scrolls vertically in fixed steps with a tap
 * zone of 2 and ignores horizontal offsets. Resource grouping adds fixed-step horizontal
 * scrolling, and date grouping inherits that behaviour unchanged.
 */
namespace CYMENEX.XtraScheduler.Native {
	public class WeekViewGrid : ViewLogicalGrid {
		const int DefaultTapZoneSize = 2;
		public WeekViewGrid(WeekView view)
			: base(view) {
			// Created once here and shared with the subclasses through the protected property.
			FixedStepDeltaCalculator = new FixedStepScrollDeltaCalculator(DefaultTapZoneSize);
		}
		protected WeekView View { get { return (WeekView)this.ViewBase; } }
		protected FixedStepScrollDeltaCalculator FixedStepDeltaCalculator { get; private set; }
		protected override ScrollDeltaInfo CalculateVerticalDelta(int physicalOffset) {
			return FixedStepDeltaCalculator.CalculateDelta(physicalOffset);
		}
		protected override ScrollDeltaInfo CalculateHorizontalDelta(int physicalOffset) {
			return new ScrollDeltaInfo();
		}
	}
	public class WeekViewGroupByResourceGrid : WeekViewGrid {
		public WeekViewGroupByResourceGrid(WeekView view)
			: base(view) {
		}
		protected override ScrollDeltaInfo CalculateHorizontalDelta(int physicalOffset) {
			return FixedStepDeltaCalculator.CalculateDelta(physicalOffset);
		}
	}
	public class WeekViewGroupByDateGrid : WeekViewGroupByResourceGrid {
		public WeekViewGroupByDateGrid(WeekView view)
			: base(view) {
		}
	}
}
