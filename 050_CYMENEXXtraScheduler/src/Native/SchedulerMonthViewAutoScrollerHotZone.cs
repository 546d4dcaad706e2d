/*
 * Base for month-view hot zones: caches the active view's layout as month-view info, which
 * subclasses use for cell containers, grouping and the owning control.
 */
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Portable;
using CYMENEX.XtraScheduler.Services.Implementation;
using CYMENEX.Utils.Colors;

namespace CYMENEX.XtraScheduler.Native {
	public abstract class SchedulerMonthViewAutoScrollerHotZone : SchedulerAutoScrollerHotZone {
		readonly MonthViewInfo viewInfo;
		protected SchedulerMonthViewAutoScrollerHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
			// The cast throws InvalidCastException unless the active view's info is month-view
			// info.
			viewInfo = (MonthViewInfo)mouseHandler.WinControl.ActiveView.ViewInfo;
		}
		public MonthViewInfo ViewInfo { get { return viewInfo; } }
	}
}
