/*
 * Supplies month-view strategies: each override returns a new month-specific object for grouping
 * by none, by date or by resource, or for appointment layout with the given view.
 */
using CYMENEX.XtraScheduler.Internal;

namespace CYMENEX.XtraScheduler.Drawing {
	public class MonthViewFactoryHelper : ViewFactoryHelper {
		public override ViewGroupTypeStrategy CreateGroupByNoneStrategy() {
			return new MonthViewGroupByNoneStrategy();
		}
		public override ViewGroupTypeStrategy CreateGroupByDateStrategy() {
			return new MonthViewGroupByDateStrategy();
		}
		public override ViewGroupTypeStrategy CreateGroupByResourceStrategy() {
			return new MonthViewGroupByResourceStrategy();
		}
		public override AppointmentsBaseLayoutStrategy CreateAppointmentsLayoutStrategy(SchedulerViewBase view) {
			return new MonthViewAppointmentsLayoutStrategy(view);
		}
	}
}
