/*
 * Supplies the week view's layout strategies: an appointment layout chosen by the view's actual
 * group type, and one strategy each for date, none and resource grouping.
 */
using CYMENEX.XtraScheduler.Drawing.Appointments;

#region #WeekViewFactoryHelper
namespace CYMENEX.XtraScheduler.Drawing {
	#region WeekViewFactoryHelper
	public class WeekViewFactoryHelper : ViewFactoryHelper {
		public override AppointmentsBaseLayoutStrategy CreateAppointmentsLayoutStrategy(SchedulerViewBase view) {
			// Only Date grouping gets the group-by-date appointment layout; every other group type
			// uses the default week layout.
			if(view.ActualGroupType == SchedulerGroupType.Date)
				return new WeekViewGroupByDateAppointmentsLayoutStrategy(view);
			return new WeekViewAppointmentsLayoutStrategy(view);
		}
		public override ViewGroupTypeStrategy CreateGroupByDateStrategy() {
			return new WeekViewGroupByDateStrategy();
		}
		public override ViewGroupTypeStrategy CreateGroupByNoneStrategy() {
			return new WeekViewGroupByNoneStrategy();
		}
		public override ViewGroupTypeStrategy CreateGroupByResourceStrategy() {
			return new WeekViewGroupByResourceStrategy();
		}
	}
	#endregion
}
#endregion #WeekViewFactoryHelper
