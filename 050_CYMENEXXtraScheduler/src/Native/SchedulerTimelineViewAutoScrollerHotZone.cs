/*
 * Base for timeline-view hot zones. It caches the timeline layout and right-to-left flag, and
 * picks active cells from the selection bar when it is visible, otherwise from the first
 * container. CanActivate is sealed: it combines the base check with the subclass's
 * CanActivateCore. While CanScroll is false, every call also re-checks CanUnlockHotZone so a
 * subclass can release the lock.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Portable;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
	public abstract class SchedulerTimelineViewAutoScrollerHotZone : SchedulerAutoScrollerHotZone {
		/// <summary>
		/// Starts true. Subclasses clear it to suppress scrolling until the unlock test passes.
		/// </summary>
		protected internal bool CanScroll { get; set; } = true;
		protected SchedulerTimelineViewAutoScrollerHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
			// The cast throws InvalidCastException unless the active view's info is timeline-view
			// info.
			this.ViewInfo = (TimelineViewInfo)mouseHandler.WinControl.ActiveView.ViewInfo;
			this.IsRightToLeft = ViewInfo.Painter.IsRightToLeft;
		}
		public TimelineViewInfo ViewInfo { get; }
		protected bool IsRightToLeft { get; }
		public override bool Initialize(Point mousePosition) {
			return base.Initialize(mousePosition);
		}
		protected internal virtual SchedulerViewCellBaseCollection GetActiveCells() {
			// A visible selection bar takes priority over the cell containers.
			if (ViewInfo.View.SelectionBar.Visible)
				return ViewInfo.SelectionBar.Cells;
			if (ViewInfo.CellContainers.Count <= 0)
				return new SchedulerViewCellBaseCollection();
			return ViewInfo.CellContainers[0].Cells;
		}
		protected abstract bool CanActivateCore(Point mousePosition);
		public sealed override bool CanActivate(Point mousePosition) {
			bool canActivateStatus = base.CanActivate(mousePosition);
			if (canActivateStatus)
				canActivateStatus = CanActivateCore(mousePosition);
			// Runs even when activation failed, so the pointer moving away can unlock the zone.
			if (!CanScroll)
				CanScroll = CanUnlockHotZone(mousePosition, Bounds);
			return canActivateStatus;
		}
		/// <summary>
		/// By default the lock is released on the first check.
		/// </summary>
		protected virtual bool CanUnlockHotZone(Point mousePosition, Rectangle bounds) {
			return true;
		}
	}
}
