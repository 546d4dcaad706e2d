/*
 * Throttles month-view auto-scrolling. PerformAutoScroll is sealed and calls the subclass's
 * Execute only on every third call, then sets the inner control's ForceQueryAppointments flag.
 */
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Portable;
using CYMENEX.Portable.Input;

namespace CYMENEX.XtraScheduler.Native {
	public abstract class SchedulerMonthViewSlowAutoScrollerHotZone : SchedulerMonthViewAutoScrollerHotZone {
		/// <summary>
		/// Counts calls since the last Execute. It is per instance and is reset only after an
		/// Execute runs.
		/// </summary>
		int idleCounter;
		protected SchedulerMonthViewSlowAutoScrollerHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		public sealed override void PerformAutoScroll() {
			idleCounter++;
			// Calls one and two return early. The third resets the counter to zero and runs
			// Execute.
			if (idleCounter < 3) return;
			idleCounter = 0;
			bool fqa = ViewInfo.View.Control.InnerControl.ForceQueryAppointments;
			ViewInfo.View.Control.InnerControl.ForceQueryAppointments = fqa;
			try {
				Execute();
			}
			finally {
				// Inside finally, so the flag is set to true even if Execute throws.
				ViewInfo.View.Control.InnerControl.ForceQueryAppointments = true;
			}
		}
		protected abstract void Execute();
	}
}
