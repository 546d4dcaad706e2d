/*
 * View info for the Vista-style DateNavigator. It shows scroll buttons only in ScrollCalendar
 * navigation mode and builds each month object as print or interactive DateNavigator args. After a
 * view change it resyncs the selection when leaving MonthInfo for Default. It rebuilds the
 * appointment dates map when layout is updated and the new view is Default. The interface
 * notifications reach the protected overloads, with changed passing false and changing passing
 * true.
 */
namespace CYMENEX.XtraScheduler {
	using CYMENEX.XtraScheduler.Drawing;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.XtraEditors.ViewInfo;
	using CYMENEX.XtraEditors.Calendar;
	using CYMENEX.XtraEditors.Popups;
	using EditCommon = CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraScheduler.Internal;
	using CYMENEX.XtraEditors;
	public class VistaDateNavigatorViewInfo : EditCommon.VistaCalendarViewInfo, CYMENEX.XtraScheduler.Drawing.Internal.IDateNavigatorViewInfo {
		public VistaDateNavigatorViewInfo(EditCommon.CalendarControlBase owner)
			: base(owner) {
		}
		DateNavigator DateNavigator { get { return (DateNavigator)Calendar; } }
		protected override bool AutoShowScrollButtons { get { return DateNavigator.NavigationMode == DateNavigationMode.ScrollCalendar; } }
		protected override EditCommon.ViewInfo.CalendarObjectViewInfo CreateCalendar(int index) {
			EditCommon.ViewInfo.CalendarObjectViewInfo res;
			if (DateNavigator.PrintNavigator)
				res = new DateNavigatorPrintInfoArgs(DateNavigator);
			else
				res = new DateNavigatorInfoArgs(DateNavigator);
			// Each month copies header visibility and the current view, so all months draw at the
			// same view level.
			XtraScheduler.Internal.CalendarObjectViewInfoHelper.SetShowHeader(res, ShowCalendarHeader(index));
			XtraScheduler.Internal.CalendarObjectViewInfoHelper.SetView(res, Calendar.View);
			return res;
		}
		protected override void OnStateChanged(EditCommon.DateEditCalendarViewType prevView, EditCommon.DateEditCalendarViewType currView, bool shouldUpdateLayout) {
			base.OnStateChanged(prevView, currView, shouldUpdateLayout);
			// The selection is taken from the navigator handler's SelectedDate, the date chosen
			// while in month view.
			if ((prevView == EditCommon.DateEditCalendarViewType.MonthInfo) && (currView == EditCommon.DateEditCalendarViewType.Default))
				DateNavigator.Controller.SyncSelectionWithSelectedDate(DateNavigator.DateNavigatorHandler.SelectedDate);
			// Under the false flag that the interface OnStateChanged passes, this map rebuild
			// never runs.
			if (shouldUpdateLayout && this.DateNavigator.Controller != null && currView == EditCommon.DateEditCalendarViewType.Default)
				DateNavigator.Controller.UpdateAppointmentDatesMap();
		}
		void CYMENEX.XtraScheduler.Drawing.Internal.IDateNavigatorViewInfo.OnStateChanged(EditCommon.DateEditCalendarViewType prevView, EditCommon.DateEditCalendarViewType currView) {
			OnStateChanged(prevView, currView, false);
		}
		void CYMENEX.XtraScheduler.Drawing.Internal.IDateNavigatorViewInfo.OnStateChanging(EditCommon.DateEditCalendarViewType prevView, EditCommon.DateEditCalendarViewType currView) {
			OnStateChanging(prevView, currView, true);
		}
	}
}
