/*
 * Shared date-change and today-button logic for the standard and fluent navigator handlers. It
 * reaches the navigator and its view info through the ICalendarControlHandler passed in. It moves
 * either the selection or the start date, then raises a state change when the start date moved.
 */
using System;
using CYMENEX.XtraScheduler.Internal;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraScheduler.Drawing.Internal;
namespace CYMENEX.XtraScheduler {
	class DateNavigatorCommonHandler {
		public DateNavigatorCommonHandler(ICalendarControlHandler handler) {
			CalendarHandler = handler;
		}
		#region Properties
		/// <summary>
		/// Reads DateNavigator.SchedulerControl directly; callers test this before using the other
		/// members here.
		/// </summary>
		public bool CanUse { get { return DateNavigator.SchedulerControl != null; } }
		/// <summary>
		/// With no navigator the answer is true.
		/// </summary>
		public bool AutoScroll { get { return DateNavigator == null || DateNavigator.AutoScroll; } }
		ICalendarControlHandler CalendarHandler { get; }
		DateNavigator DateNavigator { get { return (DateNavigator)CalendarHandler.Calendar; } }
		CalendarViewInfo ViewInfo { get { return (CalendarViewInfo)CalendarHandler.ViewInfo; } }
		#endregion
		public void TodayButtonClick() {
			DateNavigator.SchedulerControl.GoToToday();
			DateNavigator.RaiseTodayClick();
		}
		/// <summary>
		/// Only the three offsets drive this method; the other parameters are passed through by
		/// both handlers unchanged.
		/// </summary>
		public void ChangeSelectedDateCore(int yearOffset, int monthOffset, int daysOffset, bool updateLayout, bool forceChangeState, int direction) {
			DateTime startDate = DateNavigator.GetStartDate();
			// In MoveSelection mode the scheduler's visible intervals shift and the start date
			// follows from that.
			if (DateNavigator.NavigationMode == DateNavigationMode.MoveSelection) {
				DateNavigator.Controller.ShiftVisibleIntervals(yearOffset, monthOffset, daysOffset);
			}
			else {
				DateNavigator.StartDate = CalendarHandler.UpdateDateTime(DateNavigator.GetStartDate(), yearOffset, monthOffset, daysOffset);
				// Tests the day before SelectionEnd, together with SelectionStart, against the new
				// visible range.
				DateTime selectionEnd = DateNavigator.SelectionEnd.AddDays(-1);
				DateTime selectionStart = DateNavigator.SelectionStart;
				DateTime firstVisibleDate = DateNavigator.GetFirstVisibleDate();
				DateTime lastVisibleDate = DateNavigator.GetLastVisibleDate();
				// Shifts the intervals only when part of the selection left the visible range and
				// UpdateDateTimeWhenNavigating is on.
				if (((selectionEnd < firstVisibleDate || selectionEnd >= lastVisibleDate) || selectionStart < firstVisibleDate) && DateNavigator.UpdateDateTimeWhenNavigating) {
					DateNavigator.Controller.ShiftVisibleIntervals(yearOffset, monthOffset, daysOffset);
				}
			}
			// Raising changing and changed with the same view on both sides refreshes the
			// navigator without switching views.
			if (startDate != DateNavigator.GetStartDate()) {
				((IDateNavigatorViewInfo)ViewInfo).OnStateChanging(DateNavigator.View, DateNavigator.View);
				((IDateNavigatorViewInfo)ViewInfo).OnStateChanged(DateNavigator.View, DateNavigator.View);
			}
		}
	}
}
