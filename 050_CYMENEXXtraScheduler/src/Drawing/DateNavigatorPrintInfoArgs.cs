/*
 * Lays out the date navigator for printing so that the output does not depend on selection, today
 * or holidays. It shows only days of the current month and ignores the min and max range.
 */
using System;
using CYMENEX.XtraEditors;

using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Calendar;

namespace CYMENEX.XtraScheduler.Drawing {
	public class DateNavigatorPrintInfoArgs : DateNavigatorBoldedInfoArgs {
		public DateNavigatorPrintInfoArgs(DateNavigator control) : base(control) { }	
		/// <summary>
		/// These four overrides make every printed day look like an ordinary active day.
		/// </summary>
		protected override bool IsDateActive(CalendarCellViewInfo cell) { return true; }
		protected override bool IsDateSelected(CalendarCellViewInfo cell) { return false; }
		protected override bool IsHolidayDate(CalendarCellViewInfo cell) { return false; }
		protected override bool IsToday(CalendarCellViewInfo cell) { return false; }
		public override DateTime GetFirstVisibleDate(DateTime editDate) {
			return DateNavigatorObjectViewInfoHelper.CalculateFirstVisibleDate(this, editDate);
		}
		protected override bool CanAddDate(DateTime date) {
			if (!base.CanAddDate(date)) return false;
			// Drops leading and trailing days whose Month differs from CurrentDate's, after the
			// base checks pass.
			return date.Month == base.CurrentDate.Month;
		}
		protected override bool IsInsideMinMaxRange(DateTime date) {
			return true;
		}
	}
}
