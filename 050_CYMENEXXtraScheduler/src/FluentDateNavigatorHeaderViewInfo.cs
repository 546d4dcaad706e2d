/*
 * Builds the header caption for the fluent date navigator from the calendar's start date. Outside
 * Day view it shows a year or a year range up to the computed end date.
 */
using System;
using System.Globalization;
using CYMENEX.Utils.Localization.Internal;
using CYMENEX.XtraEditors.Controls;
namespace CYMENEX.XtraScheduler {
	public class FluentDateNavigatorHeaderViewInfo : FluentCalendarHeaderViewInfo {
		public FluentDateNavigatorHeaderViewInfo(CalendarViewInfoBase viewInfo)
			: base(viewInfo) {
		}
		FluentDateNavigatorViewInfo DateNavigatorViewInfo { get { return (FluentDateNavigatorViewInfo)ViewInfo; } }
		protected override DateTime DateTime {
			get {
				return Calendar.StartDate;
			}
		}
		protected override string GetMonthCaption() {
			if (Calendar.View != DateEditCalendarViewType.Day) {
				DateTime dateFrom = Calendar.StartDate;
				DateTime dateTo = DateNavigatorViewInfo.CalcEndDate();
				// Shows a range only when the years differ by more than one; AddTicks(-1) moves an
				// end at the very start of a year back into the year before.
				if (dateTo.Year - dateFrom.Year > 1)
					return string.Format("{0:yyyy} - {1:yyyy}", dateFrom, dateTo.AddTicks(-1));
				else
					return DateTime.ToString("yyyy", ViewInfo.Calendar.DateFormat);
			} else {
				return base.GetMonthCaption();
			}
		}
	}
}
