/*
 * Fluent-style calendar handler for the date navigator. It uses the shared common handler only
 * when bound to a scheduler control and, for most paths, only in Day view. Month, Year and
 * YearInfo views use the base calendar logic with selected-date changes suppressed. It scales
 * month navigation by the number of visible calendars and their cells. When a scheduler is
 * attached, the calendar date follows the scheduler's Start.
 */
using System;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler {
	public class FluentDateNavigatorHandler : FluentCalendarControlHandler, ICalendarControlHandler {
		public FluentDateNavigatorHandler(CalendarControlBase calendar)
			: base(calendar) {
			DateNavigatorImplementation = new DateNavigatorCommonHandler(this);
		}
		#region Properties
		protected override bool EnableAutoScroll { get { return DateNavigatorImplementation.AutoScroll; } }
		/// <summary>
		/// The month step for navigation depends on the current view and layout, as computed by
		/// CalcMonthToNavigateCount.
		/// </summary>
		protected override int MonthDelta { get { return CalcMonthToNavigateCount(ViewInfo.Calendars); } }
		DateNavigator DateNavigator { get { return (DateNavigator)Calendar; } }
		DateNavigatorCommonHandler DateNavigatorImplementation { get; }
		#endregion
		public override void OnDoubleClick(EventArgs e) { }
		protected override void NavigateNextView(int dir, int dir2) {
			// Scales the incoming direction, e.g. -1 becomes -24 when the count is 24.
			dir = CalcMonthToNavigateCount(ViewInfo.Calendars) * dir;
			// In Day view dir2 is passed as the first argument; other views pass 0 there.
			if (View == DateEditCalendarViewType.Day)
				ChangeSelectedDate(dir2, dir, 0, false);
			else
				ChangeSelectedDate(0, dir, 0, false);
		}
		protected override void OnTodayButtonClick(object sender, EventArgs e) {
			// Outside Day view the base today handling runs even when a scheduler is attached.
			if (DateNavigatorImplementation.CanUse && Calendar.View == DateEditCalendarViewType.Day) {
				DateNavigatorImplementation.TodayButtonClick();
			}
			else {
				base.OnTodayButtonClick(sender, e);
			}
		}
		/// <summary>
		/// While a scheduler is attached its Start is the calendar's reference date.
		/// </summary>
		protected override DateTime GetCalendarDateTime() {
			SchedulerControl control = DateNavigator.SchedulerControl;
			if (control != null)
				return control.Start;
			return base.GetCalendarDateTime();
		}
		/// <summary>
		/// Selection moves with navigation only in Day view.
		/// </summary>
		protected override bool CanUpdateSelectionWhenNavigating() {
			return Calendar.View == DateEditCalendarViewType.Day;
		}
		/// <summary>
		/// Offsets are applied to the navigator's start date rather than a selected date.
		/// </summary>
		protected override DateTime UpdateDateTime(int yearOffset, int monthOffset, int daysOffset) {
			return UpdateDateTime(Calendar.GetStartDate(), yearOffset, monthOffset, daysOffset);
		}
		protected override void ChangeSelectedDateCore(int yearOffset, int monthOffset, int daysOffset, bool updateLayout, bool forceChangeState, int direction) {
			if (DateNavigatorImplementation.CanUse) {
				if (Calendar.View == DateEditCalendarViewType.Day) {
					DateNavigatorImplementation.ChangeSelectedDateCore(yearOffset, monthOffset, daysOffset, updateLayout, forceChangeState, direction);
				}
				else {
					// Saves the flag and sets it so the base navigation in Month, Year or YearInfo
					// view does not change the selected date, then restores the saved value.
					bool suppressChangeSelectedDate = SuppressChangeSelectedDate;
					SuppressChangeSelectedDate = true;
					base.ChangeSelectedDateCore(yearOffset, monthOffset, daysOffset, updateLayout, forceChangeState, direction);
					SuppressChangeSelectedDate = suppressChangeSelectedDate;
				}
			}
			else {
				base.ChangeSelectedDateCore(yearOffset, monthOffset, daysOffset, updateLayout, forceChangeState, direction);
			}
		}
		protected override bool CanProcessCellClick(CalendarCellViewInfo cell) {
			if (cell == null)
				return false;
			if (SelectionManager.IsMarqueeSelection)
				return false;
			return true;
		}
		/// <summary>
		/// Day view keeps the default 1. With 12 day cells and 2 calendars the result is 24 in
		/// Month view, 288 in Year view and 2880 in YearInfo view.
		/// </summary>
		int CalcMonthToNavigateCount(CalendarCollection calendars) {
			int monthToNavigateCount = 1;
			switch (Calendar.View) {
				case DateEditCalendarViewType.Month:
					monthToNavigateCount = calendars[0].DayCells.Count * calendars.Count;
					break;
				case DateEditCalendarViewType.Year:
					monthToNavigateCount = calendars[0].DayCells.Count * 12 * calendars.Count;
					break;
				case DateEditCalendarViewType.YearInfo:
					monthToNavigateCount = calendars[0].DayCells.Count * 12 * 10 * calendars.Count;
					break;
			}
			return monthToNavigateCount;
		}
		#region ICalendarControlHandler Members
		DateTime ICalendarControlHandler.UpdateDateTime(DateTime dateTime, int yearOffset, int monthOffset, int daysOffset) {
			return UpdateDateTime(dateTime, yearOffset, monthOffset, daysOffset);
		}
		CalendarControl ICalendarControlHandler.Calendar { get { return Calendar; } }
		CalendarViewInfoBase ICalendarControlHandler.ViewInfo { get { return ViewInfo; } }
		#endregion
	}
}
