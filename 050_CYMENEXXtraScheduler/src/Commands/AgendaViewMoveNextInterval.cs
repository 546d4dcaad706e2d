/*
 * Moves the agenda view's selection forward one time-scale step and shifts the visible intervals
 * ahead by the same one-day duration.
 */
using System;
using CYMENEX.XtraScheduler.Design;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Commands {
	public class AgendaViewMoveNextInterval : AgendaViewMovePrevIntervalBase {
		public AgendaViewMoveNextInterval(ISchedulerCommandTarget target) : base(target) { }
		protected internal override TimeInterval CalcNewSelectionInterval(TimeInterval selectionInterval) {
			// Each end goes to the scale's next date on its own, rather than being shifted by a
			// fixed span.
			return new TimeInterval(Scale.GetNextDate(selectionInterval.Start), Scale.GetNextDate(selectionInterval.End));
		}
		protected internal override TimeSpan CalcVisibleIntervalsOffset() {
			return TimeScaleDuration;
		}
	}
}
