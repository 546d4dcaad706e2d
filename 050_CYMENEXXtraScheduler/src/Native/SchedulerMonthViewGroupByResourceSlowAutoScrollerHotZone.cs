/*
 * Two abstract month-view slow hot zones that add a grouping check on top of the base activation.
 * One activates only when the view's actual grouping is by resource, the other only when it is by
 * date. Concrete forward and backward zones derive from whichever matches their layout.
 */
using System.Drawing;
using CYMENEX.Portable;
using CYMENEX.Portable.Input;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Drawing;

namespace CYMENEX.XtraScheduler.Native {
	public abstract class SchedulerMonthViewGroupByResourceSlowAutoScrollerHotZone : SchedulerMonthViewSlowAutoScrollerHotZone {
		protected SchedulerMonthViewGroupByResourceSlowAutoScrollerHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		public override bool CanActivate(Point mousePosition) {
			if (!base.CanActivate(mousePosition)) return false;
			// Compares ActualGroupType, not a configured value, so the effective grouping decides
			// which zones can fire.
			return ViewInfo.View.ActualGroupType == SchedulerGroupType.Resource;
		}
	}
	public abstract class SchedulerMonthViewGroupByDateSlowAutoScrollerHotZone : SchedulerMonthViewSlowAutoScrollerHotZone {
		protected SchedulerMonthViewGroupByDateSlowAutoScrollerHotZone(WinFormsSchedulerMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		public override bool CanActivate(Point mousePosition) {
			if (!base.CanActivate(mousePosition)) return false;
			// Only date-grouped layouts pass, so these zones and the resource-grouped ones never
			// activate together.
			return ViewInfo.View.ActualGroupType == SchedulerGroupType.Date;
		}
	}
}
