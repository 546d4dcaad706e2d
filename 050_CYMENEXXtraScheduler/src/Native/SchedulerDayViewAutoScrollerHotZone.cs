/*
 * Base for hot zones that auto-scroll in a day view. The constructor casts the active view's
 * layout to day-view info and caches the painter's right-to-left flag, so subclasses can read both
 * without querying the control again.
 */
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Portable;
using CYMENEX.Portable.Input;

namespace CYMENEX.XtraScheduler.Native {
	public abstract class SchedulerDayViewAutoScrollerHotZone : SchedulerAutoScrollerHotZone {
		readonly DayViewInfo viewInfo;
		bool isRightToLeft;
		protected SchedulerDayViewAutoScrollerHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
			// The cast throws InvalidCastException unless the active view's info is day-view info.
			viewInfo = (DayViewInfo)mouseHandler.WinControl.ActiveView.ViewInfo;
			// Read once here, so a later change of layout direction is not seen.
			isRightToLeft = ViewInfo.Painter.IsRightToLeft;
		}
		public DayViewInfo ViewInfo { get { return viewInfo; } }
		protected bool IsRightToLeft { get { return isRightToLeft; } }
	}
}
