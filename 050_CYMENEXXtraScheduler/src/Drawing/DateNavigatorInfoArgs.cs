/*
 * Extends the base view info with holiday detection based on the scheduler's work days.
 */
using CYMENEX.XtraEditors;

using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Drawing;

using CYMENEX.XtraEditors.Calendar;
namespace CYMENEX.XtraScheduler.Drawing {
	public class DateNavigatorInfoArgs : DateNavigatorBaseInfoArgs {
		public DateNavigatorInfoArgs(DateNavigator control) : base(control) {
		}
		DateNavigator DateNavigator { get { return (DateNavigator)Calendar; } }
		protected override bool IsHolidayDate(CalendarCellViewInfo cell) {
			// Only month views can show holidays; a null cell, a null calendar, or a year or
			// decade view always reports false.
			if (cell == null || cell.Calendar == null || cell.Calendar.View != DateEditCalendarViewType.MonthInfo)
				return false;
			SchedulerControl scheduler = DateNavigator.SchedulerControl;
			if (scheduler != null && scheduler.WorkDays != null)
				return !scheduler.WorkDays.IsWorkDay(cell.Date);
			return base.IsHolidayDate(cell);
		}
	}
}
