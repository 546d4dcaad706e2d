/*
 * Fills the Gantt view's visible intervals with the timeline calculator. The owner must be a
 * TimelineView and the interval collection a TimeScaleIntervalCollection, or the casts throw.
 */
using CYMENEX.XtraScheduler.Printing;

namespace CYMENEX.XtraScheduler.Native {
	using System;
	using CYMENEX.XtraScheduler.Drawing;

	#region WinInnerGanttView

	public class WinInnerGanttView : InnerGanttView {
		public WinInnerGanttView(IInnerSchedulerViewOwner owner, IGanttViewProperties properties)
			: base(owner, properties) {
		}

		protected internal override void PopulateVisibleIntervalsCore(DateTime date) {
			// The calculator reads the view's scales and settings and writes into the collection
			// in place.
			TimelineVisibleIntervalCalculator t = new TimelineVisibleIntervalCalculator((TimelineView)Owner, date);
			t.PopulateVisibleIntervals((TimeScaleIntervalCollection)InnerVisibleIntervals);
		}

	}
	#endregion

}
