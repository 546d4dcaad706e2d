/*
 * Keeps the timeline's date unchanged when a new selection starts within the visible range, and
 * otherwise defers to the base selection command's rule.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Commands {
	#region TimelineViewSetSelectionWinCommand
	public class TimelineViewSetSelectionWinCommand : SetSelectionCommand {
		public TimelineViewSetSelectionWinCommand(ISchedulerCommandTarget target, TimeInterval interval, Resource resource)
			: base(target, interval, resource) {
		}
		protected internal override bool ShouldChangeDate(TimeInterval interval) {
			TimeIntervalCollection visibleIntervals = InnerControl.ActiveView.InnerVisibleIntervals;
			// Only the start instant is tested, as a zero-length interval.
			if (visibleIntervals.Contains(new TimeInterval(interval.Start, TimeSpan.Zero)))
				return false;
			if (visibleIntervals.Count == 0)
				return base.ShouldChangeDate(interval);
			int last = visibleIntervals.Count - 1;
			// Starts that fall in gaps between the first and last visible intervals also count as
			// visible.
			if (visibleIntervals[0].Start < interval.Start && visibleIntervals[last].End > interval.Start)
				return false;
			return base.ShouldChangeDate(interval);
		}
	}
	#endregion
}
