/*
 * Extends the collapse and expand resource commands for per-pixel timeline scrolling. After the
 * base command has run, it acts only when the active view is a TimelineView that scrolls per pixel
 * and has a resource per-pixel scroll manager. In that case it resynchronizes the resource scroll
 * bar and re-applies the command's ChangeType in one update batch.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Commands {
	public class CollapseResourceWinCommand : CollapseResourceCommand {
		public CollapseResourceWinCommand(ISchedulerCommandTarget target) : base(target) {
		}

		public override void ForceExecute(ICommandUIState state) {
			base.ForceExecute(state);
			SchedulerControl schedulerControl = Control?.Owner as SchedulerControl;
			var timelineView = schedulerControl?.ActiveView as TimelineView;
			if(timelineView == null || !timelineView.IsPerPixelScroll())
				return;
			if(timelineView.ViewInfo?.ResourcePerPixelScrollManager == null)
				return;
			// The scroll bar value is refreshed first and ChangeType is applied second, both
			// inside BeginUpdate. EndUpdate in finally closes the batch even if either call
			// throws.
			schedulerControl.BeginUpdate();
			try {
				schedulerControl.UpdateResourceScrollBarValue();
				schedulerControl.ApplyChanges(ChangeType);
			}
			finally {
				schedulerControl.EndUpdate();
			}
		}

	}

	public class ExpandResourceWinCommand : ExpandResourceCommand {
		public ExpandResourceWinCommand(ISchedulerCommandTarget target) : base(target) {
		}

		/// <summary>
		/// Follows the same steps as CollapseResourceWinCommand.ForceExecute, run after the base
		/// expand.
		/// </summary>
		public override void ForceExecute(ICommandUIState state) {
			base.ForceExecute(state);
			SchedulerControl schedulerControl = Control?.Owner as SchedulerControl;
			var timelineView = schedulerControl?.ActiveView as TimelineView;
			if(timelineView == null || !timelineView.IsPerPixelScroll())
				return;
			if(timelineView.ViewInfo?.ResourcePerPixelScrollManager == null)
				return;
			schedulerControl.BeginUpdate();
			try {
				schedulerControl.UpdateResourceScrollBarValue();
				schedulerControl.ApplyChanges(ChangeType);
			}
			finally {
				schedulerControl.EndUpdate();
			}
		}
	}
}
