/*
 * Forms the abstract base for the standard date-navigator view infos, which creates
 * DateNavigatorDayNumberCellInfo day cells. It exposes the view, header, first-day offset and cell
 * creation through IDateNavigatorObjectViewInfo by forwarding to protected base members.
 */
using System;
using CYMENEX.XtraEditors;

using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Controls;

using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.Utils;



namespace CYMENEX.XtraScheduler.Drawing {
	public abstract class DateNavigatorBaseInfoArgs : CalendarObjectViewInfo, IDateNavigatorObjectViewInfo {
		protected DateNavigatorBaseInfoArgs(CalendarControl calendar)
			: base(calendar) {
		}
		/// <summary>
		/// Requires Calendar to be a DateNavigatorBase; any other control makes this cast throw.
		/// </summary>
		DateNavigatorBase IDateNavigatorObjectViewInfo.DateNavigator { get { return (DateNavigatorBase)Calendar; } }
		protected override CalendarCellViewInfo CreateDayCell(DateTime date) {
			return CreateDayCellCore(date);
		}
		/// <summary>
		/// Shared by the override and the interface method so both paths create the same cell type.
		/// </summary>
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
			return base.GetFirstDayOffset(date);
		}
		void IDateNavigatorObjectViewInfo.SetShowHeader(bool showHeader) {
			ShowHeader = showHeader;
		}
	}
}
