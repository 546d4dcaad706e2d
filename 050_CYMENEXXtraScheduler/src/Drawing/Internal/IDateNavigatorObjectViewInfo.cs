/*
 * Exposes what calendar drawing needs from a date navigator view info: the owning navigator, a
 * factory for day cells, the earliest date, an offset for the first day of a given date, and
 * setters for the view type and header visibility.
 */
#region Using Directives
using CYMENEX.Utils.Utils;
using CYMENEX.Utils.Drawing;
using System;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraScheduler.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.XtraScheduler.Native;
#endregion
namespace CYMENEX.XtraScheduler.Drawing.Internal {
	internal interface IDateNavigatorObjectViewInfo {
		CYMENEX.XtraScheduler.DateNavigatorBase DateNavigator { get; }
		CYMENEX.XtraEditors.Calendar.CalendarCellViewInfo CreateDayCell(DateTime date);
		DateTime MinValue { get; }
		int GetFirstDayOffset(DateTime date);
		void SetView(DateEditCalendarViewType view);
		void SetShowHeader(bool showHeader);
	}
}
