/*
 * Windows resource paging commands that, when the active view uses per-pixel resource scrolling,
 * page by the scroll manager's LargeChange instead of the base navigation. Each method reaches the
 * scroll manager through the owning SchedulerControl's active view info. If that manager is absent
 * or per-pixel scrolling is off, the base behavior runs. UpdateUIState hides both buttons when
 * per-pixel scrolling is on and resources are not grouped.
 */
using System;
namespace CYMENEX.XtraScheduler.Commands {
	#region NavigateResourcePageForwardWinCommand
	public class NavigateResourcePageForwardWinCommand : NavigateResourcePageForwardCommand {
		public NavigateResourcePageForwardWinCommand(ISchedulerCommandTarget target) : base(target) { }
		protected internal override void ExecuteCore() {
			SchedulerControl schedulerControl = this.Control?.Owner as SchedulerControl;
			Drawing.Internal.IResourceScrollManager mngr = schedulerControl?.ActiveView?.ViewInfo?.ResourcePerPixelScrollManager;
			// The null check short-circuits before schedulerControl is dereferenced, because a
			// non-null manager implies a non-null control and view.
			if (mngr == null || !schedulerControl.ActiveView.IsPerPixelScroll()) {
				base.ExecuteCore();
				return;
			}
			if (mngr == null) return;
			// Unlike the backward command, the sum is not clamped here. For example, offset 300
			// with LargeChange 200 requests 500.
			int newOffset = mngr.ResourceScrollOffset + mngr.LargeChange;
			schedulerControl?.ActiveView?.SetResourceScrollValue(newOffset);
		}
		protected internal override bool CanScrollForward() {
			SchedulerControl schedulerControl = this.Control?.Owner as SchedulerControl;
			Drawing.Internal.IResourceScrollManager mngr = schedulerControl?.ActiveView?.ViewInfo?.ResourcePerPixelScrollManager;
			if (mngr == null || !schedulerControl.ActiveView.IsPerPixelScroll()) {
				return base.CanScrollForward();
			}
			int offset = mngr.ResourceScrollOffset;
			int maxOffset = mngr.CalcExactlyMaxResourceScrollOffset();
			// The minus one stops forward scrolling one pixel short of the exact maximum. With a
			// maximum of 500, offsets up to 498 still allow it.
			return offset < maxOffset - 1;
		}
		public override void UpdateUIState(Utils.Commands.ICommandUIState state) {
			base.UpdateUIState(state);
			SchedulerControl schedulerControl = this.Control?.Owner as SchedulerControl;
			SchedulerViewBase activeView = schedulerControl?.ActiveView;
			// Visibility is set after the base update, so this rule overrides whatever the base
			// decided.
			if (activeView != null && activeView.IsPerPixelScroll() && schedulerControl.GroupType == SchedulerGroupType.None)
				state.Visible = false;
			else
				state.Visible = true;
		}
	}
	#endregion
	#region NavigateResourcePageBackwardWinCommand
	public class NavigateResourcePageBackwardWinCommand : NavigateResourcePageBackwardCommand {
		public NavigateResourcePageBackwardWinCommand(ISchedulerCommandTarget target) : base(target) { }
		protected internal override void ExecuteCore() {
			SchedulerControl schedulerControl = this.Control?.Owner as SchedulerControl;
			Drawing.Internal.IResourceScrollManager mngr = schedulerControl?.ActiveView?.ViewInfo?.ResourcePerPixelScrollManager;
			if (mngr == null || !schedulerControl.ActiveView.IsPerPixelScroll()) {
				base.ExecuteCore();
				return;
			}
			// Math.Max clamps at zero: offset 100 minus LargeChange 200 gives 0 rather than -100.
			int newOffset = Math.Max(0, mngr.ResourceScrollOffset - mngr.LargeChange);
			schedulerControl?.ActiveView?.SetResourceScrollValue(newOffset);
		}
		protected internal override bool CanScrollBackward() {
			SchedulerControl schedulerControl = this.Control?.Owner as SchedulerControl;
			Drawing.Internal.IResourceScrollManager mngr = schedulerControl?.ActiveView?.ViewInfo?.ResourcePerPixelScrollManager;
			if (mngr == null || !schedulerControl.ActiveView.IsPerPixelScroll()) {
				return base.CanScrollBackward();
			}
			return mngr.ResourceScrollOffset > 0;
		}
		public override void UpdateUIState(Utils.Commands.ICommandUIState state) {
			base.UpdateUIState(state);
			SchedulerControl schedulerControl = this.Control?.Owner as SchedulerControl;
			SchedulerViewBase activeView = schedulerControl?.ActiveView;
			if (activeView != null && activeView.IsPerPixelScroll() && schedulerControl.GroupType == SchedulerGroupType.None)
				state.Visible = false;
			else
				state.Visible = true;
		}
	}
	#endregion
}
