/*
 * Moves the agenda view's selection back one time-scale step and shifts the visible intervals back
 * by the same one-day duration.
 */
using System;
using CYMENEX.XtraScheduler.Design;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Commands {
	public class AgendaViewMovePrevInterval : AgendaViewMovePrevIntervalBase {
		public AgendaViewMovePrevInterval(ISchedulerCommandTarget target) : base(target) { }
		protected internal override TimeInterval CalcNewSelectionInterval(TimeInterval selectionInterval) {
			return new TimeInterval(Scale.GetPrevDate(selectionInterval.Start), Scale.GetPrevDate(selectionInterval.End));
		}
		protected internal override TimeSpan CalcVisibleIntervalsOffset() {
			// Negating the shared duration turns the offset backward, one day per step.
			return -TimeScaleDuration;
		}
	}
}
