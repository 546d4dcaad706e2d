/*
 * Adapts first, last, next and previous resource navigation to views that scroll resources per
 * pixel. Each command reads the active view's ResourcePerPixelScrollManager. When that manager is
 * missing or per-pixel scrolling is off, the base command logic runs unchanged. Otherwise
 * navigation works from the manager's pixel offset and its fractional first visible index, and
 * changes are pushed through ApplyChanges inside BeginUpdate/EndUpdate. With per-pixel scrolling
 * and resource grouping together, all four commands hide themselves.
 */
using System;
using System.Linq;
using CYMENEX.Utils.Commands;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Commands {
	#region NavigateFirstResourceWinCommand

	public class NavigateFirstResourceWinCommand : NavigateFirstResourceCommand {
		public NavigateFirstResourceWinCommand(ISchedulerCommandTarget target)
			: base(target) {
		}

		#region ExecuteCore, CanScrollBackward
		protected internal override void ExecuteCore() {
			SchedulerControl schedulerControl = Control?.Owner as SchedulerControl;
			var scrollManager = schedulerControl?.ActiveView?.ViewInfo?.ResourcePerPixelScrollManager;
			// A non-null scrollManager implies that schedulerControl and ActiveView are non-null,
			// so the second test can dereference them directly.
			if(scrollManager == null || !schedulerControl.ActiveView.IsPerPixelScroll()) {
				base.ExecuteCore();
				return;
			}
			schedulerControl.BeginUpdate();
			try {
				// Both the index and the pixel offset are reset to zero. Then the scroll bar value
				// and the resource-per-page layout are applied, in that order.
				schedulerControl.ActiveView.FirstVisibleResourceIndex = 0;
				scrollManager.ResourceScrollOffset = 0;
				schedulerControl.ApplyChanges(SchedulerControlChangeType.SetResourceScrollBarValue);
				schedulerControl.ApplyChanges(SchedulerControlChangeType.ResourcePerPageChange);
			}
			finally {
				schedulerControl.EndUpdate();
			}
		}

		protected internal override bool CanScrollBackward() {
			SchedulerControl schedulerControl = Control?.Owner as SchedulerControl;
			var scrollManager = schedulerControl?.ActiveView?.ViewInfo?.ResourcePerPixelScrollManager;

			if(scrollManager == null || !schedulerControl.ActiveView.IsPerPixelScroll()) {
				return base.CanScrollBackward();
			}
			// Backward movement is possible only while the view is scrolled down by some pixels;
			// an offset of 0 means the top is already shown.
			return scrollManager.ResourceScrollOffset > 0;

		}
		#endregion
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			var schedulerControl = Control?.Owner as SchedulerControl;
			var view = schedulerControl?.ActiveView;
			// The command is hidden only when per-pixel scrolling and resource grouping coincide.
			// In every other case, including a missing view, it is shown, overriding the base-set
			// visibility.
			if(view != null && view.IsPerPixelScroll() && schedulerControl.GroupType == SchedulerGroupType.Resource) {
				state.Visible = false;
				return;
			}
			state.Visible = true;
		}
	}
	#endregion
	#region NavigateLastResourceWinCommand
	public class NavigateLastResourceWinCommand : NavigateLastResourceCommand {
		public NavigateLastResourceWinCommand(ISchedulerCommandTarget target)
			: base(target) {
		}
		protected internal override void ExecuteCore() {
			SchedulerControl schedulerControl = Control?.Owner as SchedulerControl;
			var scrollManager = schedulerControl?.ActiveView?.ViewInfo?.ResourcePerPixelScrollManager;
			if(scrollManager == null || !schedulerControl.ActiveView.IsPerPixelScroll()) {
				base.ExecuteCore();
				return;
			}
			schedulerControl.BeginUpdate();
			try {
				// The offset is set to the exact maximum before the fractional first index is
				// computed. It is written again after FirstVisibleResourceIndex is set, so the
				// final offset is the maximum whatever that write does. The (int) cast truncates,
				// so 7.4 becomes 7.
				int offset = scrollManager.CalcExactlyMaxResourceScrollOffset();
				scrollManager.ResourceScrollOffset = offset;
				schedulerControl.ActiveView.FirstVisibleResourceIndex = (int)scrollManager.CalcExactlyFirstVisibleIndex();
				scrollManager.ResourceScrollOffset = offset;
				schedulerControl.ApplyChanges(SchedulerControlChangeType.SetResourceScrollBarValue);
				schedulerControl.ApplyChanges(SchedulerControlChangeType.ResourcePerPageChange);
			}
			finally {
				schedulerControl.EndUpdate();
			}
		}
		protected internal override bool CanScrollForward() {
			SchedulerControl schedulerControl = Control?.Owner as SchedulerControl;
			var scrollManager = schedulerControl?.ActiveView?.ViewInfo?.ResourcePerPixelScrollManager;

			if(scrollManager == null || !schedulerControl.ActiveView.IsPerPixelScroll()) {
				return base.CanScrollForward();
			}
			var offset = scrollManager.ResourceScrollOffset;
			int max = scrollManager.CalcExactlyMaxResourceScrollOffset();
			// Forward movement is possible while the offset is strictly below the exact maximum
			// offset.
			return offset < max;

		}
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			var schedulerControl = Control?.Owner as SchedulerControl;
			var view = schedulerControl?.ActiveView;
			if(view != null && view.IsPerPixelScroll() && schedulerControl.GroupType == SchedulerGroupType.Resource) {
				state.Visible = false;
				return;
			}
			state.Visible = true;
		}
	}
	#endregion
	#region NavigateNextResourceWinCommand
	public class NavigateNextResourceWinCommand : NavigateNextResourceCommand {
		public NavigateNextResourceWinCommand(ISchedulerCommandTarget target)
			: base(target) {
		}

		protected internal override void ExecuteCore() {
			SchedulerControl schedulerControl = Control?.Owner as SchedulerControl;
			var scrollManager = schedulerControl?.ActiveView?.ViewInfo?.ResourcePerPixelScrollManager;
			if(scrollManager == null || !schedulerControl.ActiveView.IsPerPixelScroll()) {
				base.ExecuteCore();
				return;
			}
			schedulerControl.BeginUpdate();
			try {
				// The fractional first index is floored and then stepped by one. A view starting
				// at 2.6 (resource 2 partly scrolled away) moves to 3, and one starting exactly at
				// 2.0 also moves to 3.
				double index = scrollManager.CalcExactlyFirstVisibleIndex();
				FirstResourceIndex = (int)(Math.Floor(index) + 1);
				schedulerControl.ApplyChanges(SchedulerControlChangeType.ResourcePerPageChange);
			}
			finally {
				schedulerControl.EndUpdate();
			}
		}
		protected internal override bool CanScrollForward() {
			SchedulerControl schedulerControl = Control?.Owner as SchedulerControl;
			var scrollManager = schedulerControl?.ActiveView?.ViewInfo?.ResourcePerPixelScrollManager;

			if(scrollManager == null || !schedulerControl.ActiveView.IsPerPixelScroll()) {
				return base.CanScrollForward();
			}
			var offset = scrollManager.ResourceScrollOffset;
			int max = scrollManager.CalcExactlyMaxResourceScrollOffset();
			// The comparison is against max - 1, not max as in the last-resource command, so an
			// offset one short of the maximum already counts as the end.
			return offset < max - 1;
		}
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			var schedulerControl = Control?.Owner as SchedulerControl;
			var view = schedulerControl?.ActiveView;
			if(view != null && view.IsPerPixelScroll() && schedulerControl.GroupType == SchedulerGroupType.Resource) {
				state.Visible = false;
				return;
			}
			state.Visible = true;
		}
	}
	#endregion
	#region NavigatePrevResourceWinCommand
	public class NavigatePrevResourceWinCommand : NavigatePrevResourceCommand {
		public NavigatePrevResourceWinCommand(ISchedulerCommandTarget target)
			: base(target) {
		}
		protected internal override void ExecuteCore() {
			SchedulerControl schedulerControl = Control?.Owner as SchedulerControl;
			IResourceScrollManager scrollManager = schedulerControl?.ActiveView?.ViewInfo?.ResourcePerPixelScrollManager;
			if(scrollManager == null || !schedulerControl.ActiveView.IsPerPixelScroll()) {
				base.ExecuteCore();
				return;
			}
			schedulerControl.BeginUpdate();
			try {
				// Ceiling minus one targets the resource above. From 2.6 this gives 2, bringing
				// the partly hidden resource fully into view, and from exactly 2.0 it gives 1.
				// Math.Max keeps the result at 0 or above, so 0.4 gives 0.
				int index = (int)(Math.Ceiling(scrollManager.CalcExactlyFirstVisibleIndex()) - 1);
				index = Math.Max(0, index);
				// When the target equals the current FirstResourceIndex (as when 2.6 yields 2),
				// the manager is moved to that index directly and the scroll bar is resynchronized
				// before the assignment below.
				if(FirstResourceIndex == index) {
					scrollManager.SetFirstVisibleResourceIndex(index);
					schedulerControl.UpdateResourceScrollBarValue();
				}
				FirstResourceIndex = index;
				schedulerControl.ApplyChanges(SchedulerControlChangeType.ResourcePerPageChange);
			}
			finally {
				schedulerControl.EndUpdate();
			}
		}
		protected internal override bool CanScrollBackward() {
			SchedulerControl schedulerControl = Control?.Owner as SchedulerControl;
			var scrollManager = schedulerControl?.ActiveView?.ViewInfo?.ResourcePerPixelScrollManager;
			if(scrollManager == null || !schedulerControl.ActiveView.IsPerPixelScroll()) {
				return base.CanScrollBackward();
			}
			// Uses the same offset-above-zero rule as the first-resource command.
			return scrollManager.ResourceScrollOffset > 0;
		}
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			var schedulerControl = Control?.Owner as SchedulerControl;
			var view = schedulerControl?.ActiveView;
			if(view != null && view.IsPerPixelScroll() && schedulerControl.GroupType == SchedulerGroupType.Resource) {
				state.Visible = false;
				return;
			}
			state.Visible = true;
		}
	}
	#endregion

}
