/*
 * Gives scheduler code a calendar control, its view info, and a method that returns a date
 * computed from a date plus year, month and day offsets.
 */
#region using
using CYMENEX.Utils.Utils;
using CYMENEX.XtraEditors.Controls;
using System;
#endregion
namespace CYMENEX.XtraScheduler.Internal {
	internal interface ICalendarControlHandler {
		CalendarControl Calendar { get; }
		CalendarViewInfoBase ViewInfo { get; }
		DateTime UpdateDateTime(DateTime dateTime, int yearOffset, int monthOffset, int daysOffset);
	}
}
