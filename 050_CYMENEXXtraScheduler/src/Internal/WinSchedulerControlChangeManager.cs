/*
 * When resizing in async mode, without instant layout updates and outside the work-week view,
 * builds the final layout with appointment calculation suppressed. It then queues a later
 * ApplyChanges for ViewInfo and BoundsChanged. In every other case it uses the base layout.
 */
namespace CYMENEX.XtraScheduler.Internal {
	using System.Collections.Generic;
	using CYMENEX.XtraScheduler.Native;

	public class WinSchedulerControlChangeManager : SchedulerControlChangeManager {
		public WinSchedulerControlChangeManager(SchedulerControl scheduler, List<SchedulerControlChangeType> changeTypes, ChangeActions actions)
			: base(changeTypes, actions) {
			this.Scheduler = scheduler;
		}

		SchedulerControl Scheduler { get; set; }

		protected internal override ChangeActions RecalcFinalLayout() {
			if (!IsResizing || !Scheduler.GetActualUseAsyncMode() || Scheduler.OptionsBehavior.InstantLayoutUpdateOnResize)
				return base.RecalcFinalLayout();
			if (IsResizing && Scheduler.GetActualUseAsyncMode() && Scheduler.ActiveViewType == SchedulerViewType.WorkWeek)
				return base.RecalcFinalLayout();
			// The finally block clears the flag again even if the base layout throws.
			Scheduler.ActiveView.SuppressCalculateAppointments = true;
			try {
				ChangeActions result = base.RecalcFinalLayout();
				Scheduler.ActionQueue.EnqueueAction(ForceApplyChangesBoundsChanged);
				return result;
			} finally {
				Scheduler.ActiveView.SuppressCalculateAppointments = false;
			}
		}
		void ForceApplyChangesBoundsChanged() {
			Scheduler.ApplyChanges(SchedulerControlChangeType.ViewInfo | SchedulerControlChangeType.BoundsChanged);
		}
	}
}
