/*
 * Builds the full week view's strategies. Grouping by none, date or resource reuses the work-week
 * strategies, and only appointment layout is full-week specific.
 */
namespace CYMENEX.XtraScheduler.Drawing {
	#region FullWeekViewFactoryHelper
	public class FullWeekViewFactoryHelper : ViewFactoryHelper {
		public override ViewGroupTypeStrategy CreateGroupByNoneStrategy() {
			return new WorkWeekViewGroupByNoneStrategy();
		}
		public override ViewGroupTypeStrategy CreateGroupByDateStrategy() {
			return new WorkWeekViewGroupByDateStrategy();
		}
		public override ViewGroupTypeStrategy CreateGroupByResourceStrategy() {
			return new WorkWeekViewGroupByResourceStrategy();
		}
		/// <summary>
		/// The cast throws if the view given is not a FullWeekView.
		/// </summary>
		public override AppointmentsBaseLayoutStrategy CreateAppointmentsLayoutStrategy(SchedulerViewBase view) {
			return new FullWeekViewDispatchAppointmentsLayoutStrategy((FullWeekView)view);
		}
	}
	#endregion
}
