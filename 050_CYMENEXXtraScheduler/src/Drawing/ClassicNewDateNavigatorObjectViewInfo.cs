/*
 * Provides two date-navigator view infos, one on the classic new calendar base and one on the
 * fluent base, with near-identical logic. Both mark a day as a holiday when the linked scheduler's
 * WorkDays says it is not a work day, and fall back to the base rule when there is no scheduler or
 * no WorkDays. Both build day cells through one private core method, so the protected override and
 * the IDateNavigatorObjectViewInfo path always produce the same cell type. The remaining interface
 * members only forward to protected base members, which lets date-navigator code reach them
 * through the interface.
 */
using System;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.Utils;



namespace CYMENEX.XtraScheduler.Drawing {
	public class ClassicNewDateNavigatorObjectViewInfo : ClassicNewCalendarObjectViewInfo, IDateNavigatorObjectViewInfo {
		public ClassicNewDateNavigatorObjectViewInfo(CalendarControlBase calendar) : base(calendar) { }
		/// <summary>
		/// Casts the calendar, so the view info must be created for a DateNavigator or this
		/// property throws an InvalidCastException.
		/// </summary>
		DateNavigator DateNavigator { get { return (DateNavigator)Calendar; } }
		DateNavigatorBase IDateNavigatorObjectViewInfo.DateNavigator { get { return DateNavigator; } }
		protected override bool IsHolidayDate(CalendarCellViewInfo cell) {
			SchedulerControl scheduler = DateNavigator.SchedulerControl;
			// For example, if WorkDays does not count Saturday as a work day, every Saturday cell
			// is reported as a holiday.
			if (scheduler != null && scheduler.WorkDays != null)
				return !scheduler.WorkDays.IsWorkDay(cell.Date);
			return base.IsHolidayDate(cell);
		}
		protected override CalendarCellViewInfo CreateDayCell(DateTime date) {
			return CreateDayCellCore(date);
		}
		CalendarCellViewInfo CreateDayCellCore(DateTime date) {
			return new DateNavigatorDayNumberCellInfo(date, this);
		}
		void IDateNavigatorObjectViewInfo.SetView(DateEditCalendarViewType view) {
			View = view;
		}
		CalendarCellViewInfo IDateNavigatorObjectViewInfo.CreateDayCell(DateTime date) {
			return CreateDayCellCore(date);
		}
		int IDateNavigatorObjectViewInfo.GetFirstDayOffset(DateTime date) {
			// Explicit interface implementation that exposes the protected base offset calculation
			// unchanged.
			return base.GetFirstDayOffset(date);
		}
		void IDateNavigatorObjectViewInfo.SetShowHeader(bool showHeader) {
			ShowHeader = showHeader;
		}
    }
    /// <summary>
    /// Fluent day cell that adds a settable HotTrack flag to satisfy IDateNavigatorCellInfo.
    /// </summary>
    public class DateNavigatorFluentCalendarCellViewInfo : FluentCalendarCellViewInfo, IDateNavigatorCellInfo {
		public DateNavigatorFluentCalendarCellViewInfo(DateTime date, CalendarObjectViewInfoBase calendar) : base(date, calendar) { }
		public bool HotTrack { get; set; }
	}
    public class FluentDateNavigatorObjectViewInfo : FluentCalendarObjectViewInfo, IDateNavigatorObjectViewInfo {
		public FluentDateNavigatorObjectViewInfo(CalendarControlBase calendar) : base(calendar) { }
		DateNavigator DateNavigator { get { return (DateNavigator)Calendar; } }
		DateNavigatorBase IDateNavigatorObjectViewInfo.DateNavigator { get { return DateNavigator; } }
		protected override bool IsHolidayDate(CalendarCellViewInfo cell) {
			SchedulerControl scheduler = DateNavigator.SchedulerControl;
			if (scheduler != null && scheduler.WorkDays != null)
				return !scheduler.WorkDays.IsWorkDay(cell.Date);
			return base.IsHolidayDate(cell);
		}
		protected override CalendarCellViewInfo CreateDayCell(DateTime date) {
			return CreateDayCellCore(date);
		}
		CalendarCellViewInfo CreateDayCellCore(DateTime date) {
			// Fluent cells use DateNavigatorFluentCalendarCellViewInfo rather than
			// DateNavigatorDayNumberCellInfo, matching the fluent base class.
			return new DateNavigatorFluentCalendarCellViewInfo(date, this);
		}
		void IDateNavigatorObjectViewInfo.SetView(DateEditCalendarViewType view) {
			View = view;
		}
		CalendarCellViewInfo IDateNavigatorObjectViewInfo.CreateDayCell(DateTime date) {
			return CreateDayCellCore(date);
		}
		int IDateNavigatorObjectViewInfo.GetFirstDayOffset(DateTime date) {
			return base.GetFirstDayOffset(date);
		}
		void IDateNavigatorObjectViewInfo.SetShowHeader(bool showHeader) {
			ShowHeader = showHeader;
		}
	}
}
