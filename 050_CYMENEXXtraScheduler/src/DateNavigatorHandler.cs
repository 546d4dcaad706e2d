/*
 * Standard calendar handler for the date navigator. When the navigator is bound to a scheduler
 * control, today clicks and date changes go to the shared common handler; otherwise the base
 * calendar handler runs. Double clicks do nothing, and cells are ignored during marquee selection.
 * The explicit interface members expose the calendar, view info and date arithmetic that the
 * common handler needs.
 */
using System;
using System.Globalization;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Internal;
namespace CYMENEX.XtraScheduler {
	public class DateNavigatorHandler : CalendarControlHandler, ICalendarControlHandler {
		public DateNavigatorHandler(CalendarControlBase calendar)
			: base(calendar) {
			// Passes itself so the common handler reaches Calendar and ViewInfo through the
			// interface members below.
			DateNavigatorImplementation = new DateNavigatorCommonHandler(this);
		}
		#region Properties
		/// <summary>
		/// Auto-scroll is on when there is no navigator or its AutoScroll is set.
		/// </summary>
		protected override bool EnableAutoScroll { get { return DateNavigatorImplementation.AutoScroll; } }
		DateNavigatorCommonHandler DateNavigatorImplementation { get; }
		#endregion
		/// <summary>
		/// Left empty, so a double click takes no action.
		/// </summary>
		public override void OnDoubleClick(EventArgs e) { }
		protected override void OnTodayButtonClick(object sender, EventArgs e) {
			if (DateNavigatorImplementation.CanUse) {
				DateNavigatorImplementation.TodayButtonClick();
			}
			else {
				base.OnTodayButtonClick(sender, e);
			}
		}
		protected override void ChangeSelectedDateCore(int yearOffset, int monthOffset, int daysOffset, bool updateLayout, bool forceChangeState, int direction) {
			if (DateNavigatorImplementation.CanUse) {
				DateNavigatorImplementation.ChangeSelectedDateCore(yearOffset, monthOffset, daysOffset, updateLayout, forceChangeState, direction);
			}
			else {
				base.ChangeSelectedDateCore(yearOffset, monthOffset, daysOffset, updateLayout, forceChangeState, direction);
			}
		}
		/// <summary>
		/// Clicks during marquee selection are not processed as cell clicks, so the drag selection
		/// stays as it is.
		/// </summary>
		protected override bool CanProcessCellClick(CalendarCellViewInfo cell) {
			if (cell == null)
				return false;
			if (SelectionManager.IsMarqueeSelection)
				return false;
			return true;
		}
		#region ICalendarControlHandler Members
		/// <summary>
		/// Forwards to the inherited UpdateDateTime so the common handler can shift a date without
		/// access to protected members.
		/// </summary>
		DateTime ICalendarControlHandler.UpdateDateTime(DateTime dateTime, int yearOffset, int monthOffset, int daysOffset) {
			return UpdateDateTime(dateTime, yearOffset, monthOffset, daysOffset);
		}
		CalendarControl ICalendarControlHandler.Calendar { get { return Calendar; } }
		CalendarViewInfoBase ICalendarControlHandler.ViewInfo { get { return ViewInfo; } }
		#endregion
	}
}
