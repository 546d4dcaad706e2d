/*
 * Year view appointments use the month view layout strategy unchanged, passing only the view.
 */
using CYMENEX.Data.Selection;
using CYMENEX.Utils;

namespace CYMENEX.XtraScheduler.Drawing {
	#region YearViewAppointmentsLayoutStrategy
	public class YearViewAppointmentsLayoutStrategy : MonthViewAppointmentsLayoutStrategy {
		public YearViewAppointmentsLayoutStrategy(SchedulerViewBase view)
			: base(view) {
		}
	}
	#endregion
}
