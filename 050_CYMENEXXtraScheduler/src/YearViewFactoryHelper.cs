/*
 * Creates the strategies the year view uses. All three grouping modes, none, date and resource,
 * get a new YearViewGroupByNoneStrategy. Appointments are laid out by a
 * YearViewAppointmentsLayoutStrategy built for the given view.
 */
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler {
	public class YearViewFactoryHelper : ViewFactoryHelper {
		public YearViewFactoryHelper() : base() {
		}
		public override ViewGroupTypeStrategy CreateGroupByNoneStrategy() {
			return new YearViewGroupByNoneStrategy();
		}
		public override ViewGroupTypeStrategy CreateGroupByDateStrategy() {
			return new YearViewGroupByNoneStrategy();
		}
		public override ViewGroupTypeStrategy CreateGroupByResourceStrategy() {
			return new YearViewGroupByNoneStrategy();
		}
		public override AppointmentsBaseLayoutStrategy CreateAppointmentsLayoutStrategy(SchedulerViewBase view) {
			return new YearViewAppointmentsLayoutStrategy(view);
		}
	}
}
