/*
 * Two view infos lay out a DateNavigator's month calendars, one built on the standard calendar
 * view info and one on the classic-new one. Both create per-month objects in CreateCalendar and
 * pick a print object when PrintNavigator is set. Both route IDateNavigatorViewInfo state
 * notifications into the protected OnStateChanging and OnStateChanged overloads. After a view
 * change, the controller's appointment date map is rebuilt when layout is to be updated. The
 * classic-new variant also resyncs the scheduler selection when it returns from month view to day
 * view, and it moves the scheduler start when a month is picked from the month list.
 */
namespace CYMENEX.XtraScheduler {
	using System;
	using CYMENEX.XtraScheduler.Drawing;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.XtraEditors.Calendar;
	using CYMENEX.XtraEditors.Popups;
	using EditCommon = CYMENEX.XtraEditors.Controls;
	public class DateNavigatorViewInfo : EditCommon.CalendarViewInfo, CYMENEX.XtraScheduler.Drawing.Internal.IDateNavigatorViewInfo {
		public DateNavigatorViewInfo(EditCommon.CalendarControlBase owner)
			: base(owner) {
		}
		/// <summary>
		/// Hides the base Calendar with a cast to DateNavigator; an owner of any other type throws
		/// on access.
		/// </summary>
		public new DateNavigator Calendar {
			get { return (DateNavigator)base.Calendar; }
		}
		protected override EditCommon.ViewInfo.CalendarObjectViewInfo CreateCalendar(int index) {
			EditCommon.ViewInfo.CalendarObjectViewInfo res;
			if (Calendar.PrintNavigator)
				res = new DateNavigatorPrintInfoArgs(Calendar);
			else
				res = new DateNavigatorInfoArgs(Calendar);
			XtraScheduler.Internal.CalendarObjectViewInfoHelper.SetShowHeader(res, ShowCalendarHeader(index));
			XtraScheduler.Internal.CalendarObjectViewInfoHelper.SetView(res, Calendar.View);
			return res;
		}
		/// <summary>
		/// The base runs first, so the view state is settled before the appointment map is rebuilt
		/// from it.
		/// </summary>
		protected override void OnStateChanged(EditCommon.DateEditCalendarViewType prevView, EditCommon.DateEditCalendarViewType currView, bool shouldUpdateLayout) {
			base.OnStateChanged(prevView, currView, shouldUpdateLayout);
			// Here the map is rebuilt for any new view, as long as a layout update was requested
			// and a controller is attached.
			if (shouldUpdateLayout && Calendar.Controller != null)
				Calendar.Controller.UpdateAppointmentDatesMap();
		}
		/// <summary>
		/// The interface entry passes false, so the base handles the change without a layout update
		/// and the appointment map is not rebuilt by this path.
		/// </summary>
		void CYMENEX.XtraScheduler.Drawing.Internal.IDateNavigatorViewInfo.OnStateChanged(EditCommon.DateEditCalendarViewType prevView, EditCommon.DateEditCalendarViewType currView) {
			OnStateChanged(prevView, currView, false);
		}
		/// <summary>
		/// The changing notification always forwards true as the layout flag.
		/// </summary>
		void CYMENEX.XtraScheduler.Drawing.Internal.IDateNavigatorViewInfo.OnStateChanging(EditCommon.DateEditCalendarViewType prevView, EditCommon.DateEditCalendarViewType currView) {
			OnStateChanging(prevView, currView, true);
		}
	}
	public class ClassicNewDateNavigatorViewInfo : EditCommon.ClassicNewCalendarViewInfo, CYMENEX.XtraScheduler.Drawing.Internal.IDateNavigatorViewInfo {
		public ClassicNewDateNavigatorViewInfo(EditCommon.CalendarControlBase owner)
			: base(owner) {
		}
		DateNavigator DateNavigator { get { return (DateNavigator)Calendar; } }
		protected override EditCommon.ViewInfo.CalendarObjectViewInfo CreateCalendar(int index) {
			EditCommon.ViewInfo.CalendarObjectViewInfo res;
			if (DateNavigator.PrintNavigator)
				res = new DateNavigatorPrintInfoArgs(DateNavigator);
			else {
				// Interactive cells use the classic-new object, built from the base calendar
				// control rather than as DateNavigatorInfoArgs.
				res = new ClassicNewDateNavigatorObjectViewInfo((EditCommon.CalendarControlBase)Calendar);
			}
			XtraScheduler.Internal.CalendarObjectViewInfoHelper.SetShowHeader(res, ShowCalendarHeader(index));
			XtraScheduler.Internal.CalendarObjectViewInfoHelper.SetView(res, Calendar.View);
			return res;
		}
		protected override void OnStateChanged(EditCommon.DateEditCalendarViewType prevView, EditCommon.DateEditCalendarViewType currView, bool shouldUpdateLayout) {
			base.OnStateChanged(prevView, currView, shouldUpdateLayout);
			// Only the move from MonthInfo back to Default pushes the handler's SelectedDate into
			// the controller's selection.
			if ((prevView == EditCommon.DateEditCalendarViewType.MonthInfo) && (currView == EditCommon.DateEditCalendarViewType.Default))
				DateNavigator.Controller.SyncSelectionWithSelectedDate(DateNavigator.DateNavigatorHandler.SelectedDate);
			// Unlike DateNavigatorViewInfo, this rebuilds the map only when the new view is
			// Default.
			if (shouldUpdateLayout && this.DateNavigator.Controller != null && currView == EditCommon.DateEditCalendarViewType.Default)
				DateNavigator.Controller.UpdateAppointmentDatesMap();
		}
		/// <summary>
		/// Picking a month sets the scheduler's StartDate from GetBeginOfMonth(newDate) first and
		/// then syncs the selection with the picked date itself.
		/// </summary>
		protected override void UpdateSelectionOnMonthListEditChanged(DateTime newDate) {
			DateNavigator.Controller.Owner.StartDate = XtraScheduler.Native.DateTimeHelper.GetBeginOfMonth(newDate);
			DateNavigator.Controller.SyncSelectionWithSelectedDate(newDate);
		}
		void CYMENEX.XtraScheduler.Drawing.Internal.IDateNavigatorViewInfo.OnStateChanged(EditCommon.DateEditCalendarViewType prevView, EditCommon.DateEditCalendarViewType currView) {
			OnStateChanged(prevView, currView, false);
		}
		void CYMENEX.XtraScheduler.Drawing.Internal.IDateNavigatorViewInfo.OnStateChanging(EditCommon.DateEditCalendarViewType prevView, EditCommon.DateEditCalendarViewType currView) {
			OnStateChanging(prevView, currView, true);
		}
	}
}
