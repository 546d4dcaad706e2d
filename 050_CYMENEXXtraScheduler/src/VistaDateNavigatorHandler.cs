/*
 * Navigation handler for a Vista-style DateNavigator. In the Default view, today clicks and
 * selection changes go to a DateNavigatorCommonHandler when its CanUse is true; other cases fall
 * back to the base calendar. The current calendar date comes from the attached SchedulerControl's
 * Start when one exists. Arrow clicks move by a step of 1 in Default view or by CalendarsCount
 * otherwise, with the sign flipped for right-to-left layout.
 */
namespace CYMENEX.XtraScheduler {
	using System;
	using CYMENEX.XtraScheduler.Internal;
	using EditCommon = CYMENEX.XtraEditors.Controls;
	using VistaCalendar = CYMENEX.XtraEditors.Controls.VistaCalendarControlHandler;
	using CYMENEX.XtraEditors.Popup;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraScheduler.Native;
	public class VistaDateNavigatorHandler : VistaCalendar, ICalendarControlHandler {
		public VistaDateNavigatorHandler(EditCommon.CalendarControlBase calendar) : base(calendar) {
			// The common handler is created once here; the property has only a getter, so the same
			// instance serves for the handler's lifetime.
			DateNavigatorImplementation = new DateNavigatorCommonHandler(this);
		}
		DateNavigator DateNavigator { get { return (DateNavigator)Calendar; } }
		DateNavigatorCommonHandler DateNavigatorImplementation { get; }
		/// <summary>
		/// Empty override, so double clicks do nothing in the navigator.
		/// </summary>
		public override void OnDoubleClick(EventArgs e) {
		}
		protected override void OnTodayButtonClick(object sender, EventArgs e) {
			if (DateNavigatorImplementation.CanUse && Calendar.View == EditCommon.DateEditCalendarViewType.Default)
				DateNavigatorImplementation.TodayButtonClick();
			else
				base.OnTodayButtonClick(sender, e);
		}
		protected override DateTime GetCalendarDateTime() {
			SchedulerControl control = DateNavigator.SchedulerControl;
			// Without an attached scheduler, the base calendar's own date is used.
			if (control != null)
				return control.Start;
			return base.GetCalendarDateTime();
		}
		protected override bool CanUpdateSelectionWhenNavigating() {
			return this.Calendar.View == EditCommon.DateEditCalendarViewType.Default;
		}
		/// <summary>
		/// Offsets are applied to the calendar's start date, not to a selected date.
		/// </summary>
		protected override DateTime UpdateDateTime(int yearOffset, int monthOffset, int daysOffset) {
			return base.UpdateDateTime(Calendar.GetStartDate(), yearOffset, monthOffset, daysOffset);
		}
		protected override void ChangeSelectedDateCore(int yearOffset, int monthOffset, int daysOffset, bool updateLayout, bool forceChangeState, int direction) {
			if (DateNavigatorImplementation.CanUse && Calendar.View == EditCommon.DateEditCalendarViewType.Default)
				DateNavigatorImplementation.ChangeSelectedDateCore(yearOffset, monthOffset, daysOffset, updateLayout, forceChangeState, direction);
			else
				base.ChangeSelectedDateCore(yearOffset, monthOffset, daysOffset, updateLayout, forceChangeState, direction);
		}
		/// <summary>
		/// A click on no cell, or one made during a marquee selection, is not processed as a cell
		/// click.
		/// </summary>
		protected override bool CanProcessCellClick(CYMENEX.XtraEditors.Calendar.CalendarCellViewInfo cell) {
			if (cell == null)
				return false;
			if (SelectionManager.IsMarqueeSelection)
				return false;
			return true;
		}
		/// <summary>
		/// Forward and backward arrows pass the step as the first argument and the Arrow2 buttons
		/// as the second; right-to-left negates it, so a step of 3 becomes -3.
		/// </summary>
		protected override void OnForwardArrowClick(object sender, EventArgs e) {
			int step = GetArrowNavigationStep();
			OnArrowClick(IsRightToLeft ? -step : step, 0);
		}
		protected override void OnForwardArrow2Click(object sender, EventArgs e) {
			int step = GetArrowNavigationStep();
			OnArrowClick(0, IsRightToLeft ? -step : step);
		}
		protected override void OnBackwardArrowClick(object sender, EventArgs e) {
			int step = GetArrowNavigationStep();
			OnArrowClick(IsRightToLeft ? step : -step, 0);
		}
		protected override void OnBackwardArrow2Click(object sender, EventArgs e) {
			int step = GetArrowNavigationStep();
			OnArrowClick(0, IsRightToLeft ? step : -step);
		}
		DateTime ICalendarControlHandler.UpdateDateTime(DateTime dateTime, int yearOffset, int monthOffset, int daysOffset) {
			return UpdateDateTime(dateTime, yearOffset, monthOffset, daysOffset);
		}
		EditCommon.CalendarControl ICalendarControlHandler.Calendar { get { return base.Calendar; } }
		EditCommon.CalendarViewInfoBase ICalendarControlHandler.ViewInfo { get { return base.ViewInfo; } }
		/// <summary>
		/// For example, Default view gives a step of 1, and any other view with three visible
		/// calendars gives 3.
		/// </summary>
		int GetArrowNavigationStep() { 
			if(DateNavigator.View == EditCommon.DateEditCalendarViewType.Default)
				return 1;
			return CalendarsCount;
		}
	}
}
