/*
 * Fluent calendar view info for the date navigator. It chooses print or screen calendar objects,
 * computes the end date of the visible grid, and supplies the header that shows year ranges. After
 * a state change it syncs the selection and refreshes the appointment date map. It exposes state
 * changes through IDateNavigatorViewInfo for the common handler.
 */
using System;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
namespace CYMENEX.XtraScheduler {
	public class FluentDateNavigatorViewInfo : FluentCalendarViewInfo, Drawing.Internal.IDateNavigatorViewInfo {
		public FluentDateNavigatorViewInfo(CalendarControlBase owner)
			: base(owner) {
		}
		DateNavigator DateNavigator { get { return (DateNavigator)Calendar; } }
		internal DateTime CalcEndDate() {
			// One calendar per grid cell, so 2 rows by 3 columns means six IncrementDate steps
			// from StartDate.
			int rowColumnCount = ActualRowCount * ActualColumnCount;
			DateTime dateTo = Calendar.StartDate;
			for (int i = 0; i < rowColumnCount; i++) {
				dateTo = IncrementDate(dateTo);
			}
			return dateTo;
		}
		protected override CalendarObjectViewInfo CreateCalendar(int index) {
			CalendarObjectViewInfo result;
			// The navigator's PrintNavigator flag selects print info args; otherwise the fluent
			// object view info is used.
			if (DateNavigator.PrintNavigator) {
				result = new Drawing.DateNavigatorPrintInfoArgs(DateNavigator);
			} else {
				result = new Drawing.FluentDateNavigatorObjectViewInfo(Calendar);
			}
			// Every calendar gets its header visibility and current view before it is returned.
			Internal.CalendarObjectViewInfoHelper.SetShowHeader(result, ShowCalendarHeader(index));
			Internal.CalendarObjectViewInfoHelper.SetView(result, Calendar.View);
			return result;
		}
		protected override void OnStateChanged(DateEditCalendarViewType prevView, DateEditCalendarViewType currView, bool shouldUpdateLayout) {
			base.OnStateChanged(prevView, currView, shouldUpdateLayout);
			// Going from Month back to Day view reapplies the handler's selected date to the
			// selection.
			if (prevView == DateEditCalendarViewType.Month && currView == DateEditCalendarViewType.Day) {
				DateNavigator.Controller.SyncSelectionWithSelectedDate(DateNavigator.DateNavigatorHandler.SelectedDate);
			}
			// Layout updates rebuild the appointment date map only in Day view and only when a
			// controller exists.
			if (shouldUpdateLayout && DateNavigator.Controller != null && currView == DateEditCalendarViewType.Day)
				DateNavigator.Controller.UpdateAppointmentDatesMap();
		}
		protected override CalendarHeaderViewInfoBase CreateHeaderInfo() {
			return new FluentDateNavigatorHeaderViewInfo(this);
		}
		#region Drawing.Internal.IDateNavigatorViewInfo Members
		void Drawing.Internal.IDateNavigatorViewInfo.OnStateChanged(DateEditCalendarViewType prevView, DateEditCalendarViewType currView) {
			// Passes false, so a change started through the interface does not trigger the layout
			// branch above.
			OnStateChanged(prevView, currView, false);
		}
		void Drawing.Internal.IDateNavigatorViewInfo.OnStateChanging(DateEditCalendarViewType prevView, DateEditCalendarViewType currView) {
			OnStateChanging(prevView, currView, true);
		}
		#endregion
	}
}
