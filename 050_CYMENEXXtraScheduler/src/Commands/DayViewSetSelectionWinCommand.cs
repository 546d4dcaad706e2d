/*
 * Sets the selection to an interval and resource with selection painting suspended, and scrolls a
 * requested interval into view by running a day-view move-to-time command.
 */
#region Using Directives

using System.Windows.Forms;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Native;

#endregion

namespace CYMENEX.XtraScheduler.Commands {
	public class DayViewSetSelectionWinCommand : SetSelectionCommand {
		public DayViewSetSelectionWinCommand(ISchedulerCommandTarget target, TimeInterval interval, Resource resource)
			: base(target, interval, resource) {
		}
		protected internal override void ExecuteCore() {
			SchedulerControl control = (SchedulerControl)InnerControl.Owner;
			control.SuspendSelectionPaint();
			// The finally block resumes selection painting even if setting the selection throws.
			try {
				PerformSetSelection(Interval, Resource);
			}
			finally {
				control.ResumeSelectionPaint();
			}
		}
		protected internal override void EnsureIntervalVisible(TimeInterval interval) {
			new DayViewMoveToTimeCommand(InnerControl, interval).Execute();
		}
	}
}
