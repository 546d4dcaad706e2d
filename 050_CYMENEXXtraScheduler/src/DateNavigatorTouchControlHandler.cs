/*
 * Adapts the touch-style date edit calendar so it can serve as the handler and view info of a
 * DateNavigator. The handler exposes its calendar and view info through ICalendarControlHandler.
 * It ignores double clicks and returns dates unchanged. The view info builds each month object as
 * a print or an interactive scheduler calendar object, depending on the navigator's PrintNavigator
 * flag.
 */
namespace CYMENEX.XtraScheduler {
	using System;
	using CYMENEX.XtraScheduler.Internal;
	using CYMENEX.XtraScheduler.Drawing;
	using EditCommon = CYMENEX.XtraEditors.Controls;
	using TouchCalendarControl = CYMENEX.XtraEditors.Popup.DateEditTouchCalendarHandler;
	using CYMENEX.XtraEditors.Popup;
	using CYMENEX.XtraEditors.Popups;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraScheduler.Native;
	public class TouchDateNavigatorHandler : TouchCalendarControl, ICalendarControlHandler {
		public TouchDateNavigatorHandler(IDateTouchCalendarControl calendar) : base(calendar) { }
		/// <summary>
		/// The cast assumes the calendar given to the constructor is a CalendarControl; any other
		/// type throws InvalidCastException here.
		/// </summary>
		EditCommon.CalendarControl ICalendarControlHandler.Calendar { get { return (EditCommon.CalendarControl)base.Calendar; } }
		EditCommon.CalendarViewInfoBase ICalendarControlHandler.ViewInfo { 
			get { return ((ITouchCalendarControl)base.Calendar).CalendarViewInfo; } 
		}
		public override void OnDoubleClick(EventArgs e) {
		}
		/// <summary>
		/// No offsets are applied, so UpdateDateTime(d, 1, 2, 3) returns d itself.
		/// </summary>
		DateTime ICalendarControlHandler.UpdateDateTime(DateTime dateTime, int yearOffset, int monthOffset, int daysOffset) {
			return dateTime;
		}
	}
	internal class TouchDateNavigatorViewInfo : TouchCalendarViewInfo {
		public TouchDateNavigatorViewInfo(BaseStyleControl calendar)
			: base(calendar) {
		}
		public new DateNavigator Calendar {
			get { return (DateNavigator)base.Calendar; }
		}
		protected override EditCommon.ViewInfo.CalendarObjectViewInfo CreateCalendar(int index) {
			EditCommon.ViewInfo.CalendarObjectViewInfo res;
			if (Calendar.PrintNavigator)
				res = new DateNavigatorPrintInfoArgs(Calendar);
			else
				res = new DateNavigatorInfoArgs(Calendar);
			// Header visibility and the navigator's current view are copied onto each new object,
			// so every month draws with the same view level as the owner.
			XtraScheduler.Internal.CalendarObjectViewInfoHelper.SetShowHeader(res, ShowCalendarHeader(index));
			XtraScheduler.Internal.CalendarObjectViewInfoHelper.SetView(res, Calendar.View);
			return res;
		}
	}
}
