/*
 * Handles a calendar's today, caption and arrow button clicks and its scroll steps. The today
 * button clamps the current date into the allowed range and selects it, setting a sideways switch
 * direction when the shown month changes, or moves to month view from a higher view when that view
 * is allowed. Arrow clicks step by the number of calendars shown, with the sign flipped for
 * right-to-left layout.
 */
using System;
using System.Windows.Forms;
using System.Security.Permissions;
namespace CYMENEX.XtraEditors.Controls {
	public class VistaCalendarControlHandler : CalendarControlHandler {
		public VistaCalendarControlHandler(CalendarControlBase calendar) : base(calendar) { }
		/// <summary>
		/// True when dt falls in a later month than today, checking the year first; month 5 against
		/// month 3 of the same year gives true, which selects SwitchToLeft.
		/// </summary>
		bool GetDateChangeDirection(DateTime dt, DateTime today) {
			if(dt.Year > today.Year) return true;
			if(dt.Year == today.Year && dt.Month > today.Month) return true;
			return false;
		}
		protected internal virtual void OnTodayCaptionButtonClick(object sender, EventArgs e) {
			if(View == DateEditCalendarViewType.MonthInfo) {
				// Only the Month numbers are compared; a match selects the date and raises the
				// event with no state change.
				if(SelectedDate.Month == Calendar.GetTodayDate().Month) {
					SelectedDate = GetTodayButtonValue();
					Calendar.RaiseTodayClick();
					return;
				}
				if(GetDateChangeDirection(SelectedDate, Calendar.GetTodayDate()))
					ViewInfo.SwitchType = SwitchStateType.SwitchToLeft;
				else ViewInfo.SwitchType = SwitchStateType.SwitchToRight;
				ViewInfo.OnStateChanging(View, View, true);
				SelectedDate = GetTodayButtonValue();
				ViewInfo.OnStateChanged(View, View, true);
			}
			else if(Calendar.IsAllowedView(DateEditCalendarViewType.MonthInfo)) {
				ViewInfo.OnViewChanging(View, DateEditCalendarViewType.MonthInfo, false);
				SelectedDate = GetTodayButtonValue();
				Calendar.SetViewCore(DateEditCalendarViewType.MonthInfo);
				ViewInfo.OnViewChanged(View, DateEditCalendarViewType.MonthInfo, true);
			}
			// Reached after a month switch, after moving from a higher view, and also when month
			// view is not allowed, in which case nothing else changes.
			Calendar.RaiseTodayClick();
		}
		DateTime GetTodayButtonValue() {
			DateTime res = Calendar.GetTodayDateTime();
			// Clamps today into the range from MinValue to MaxValue.
			return res > Calendar.MaxValue ? Calendar.MaxValue : (res < Calendar.MinValue ? Calendar.MinValue : res);
		}
		/// <summary>
		/// With 2 rows and 3 columns, one arrow click moves by 6.
		/// </summary>
		protected int CalendarsCount { get { return ViewInfo.ActualRowCount * ViewInfo.ActualColumnCount; } }
		protected internal virtual void OnForwardArrowClick(object sender, EventArgs e) {
			OnArrowClick(IsRightToLeft ? -CalendarsCount : CalendarsCount, 0); 
		}
		protected internal virtual void OnForwardArrow2Click(object sender, EventArgs e) {
			OnArrowClick(0, IsRightToLeft ? -CalendarsCount : CalendarsCount);
		}
		protected internal virtual void OnBackwardArrowClick(object sender, EventArgs e) {
			OnArrowClick(IsRightToLeft ? CalendarsCount : -CalendarsCount, 0); 
		}
		protected internal virtual void OnBackwardArrow2Click(object sender, EventArgs e) {
			OnArrowClick(0, IsRightToLeft ? CalendarsCount : -CalendarsCount);
		}
		protected internal virtual void OnCaptionButtonClick(object sender, EventArgs e) {
			Calendar.CheckViewInfo();
			Calendar.IncView();
		}
		protected virtual DateTime GetDateTimeAfterNavigating(int dir, int dir2) {
			// Month view passes dir2 before dir; year-based views scale the step, by 10 in the
			// years view and 100 in the years-group view, and any other view keeps SelectedDate.
			if(View == DateEditCalendarViewType.MonthInfo) return UpdateDateTime(dir2, dir, 0);
			else if(View == DateEditCalendarViewType.QuarterInfo) return UpdateDateTime(dir, 0, 0);
			else if(View == DateEditCalendarViewType.YearInfo) return UpdateDateTime(dir, 0, 0);
			else if(View == DateEditCalendarViewType.YearsInfo) return UpdateDateTime(dir * 10, 0, 0);
			else if(View == DateEditCalendarViewType.YearsGroupInfo) return UpdateDateTime(dir * 100, 0, 0);
			return SelectedDate;
		}
		protected virtual void OnArrowClick(int dir, int dir2) {
			NavigateNextView(dir, dir2);
		}
		/// <summary>
		/// Scrolling moves a single step, whatever the number of calendars shown.
		/// </summary>
		protected override void OnScrollLeft() {
			OnArrowClick(-1, 0);
		}
		protected override void OnScrollRight() {
			OnArrowClick(1, 0);
		}
	}
}
