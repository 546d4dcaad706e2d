/*
 * Produces date-navigator view info whose day cells come from
 * DateNavigatorObjectViewInfoHelper.CreateBoldedCell rather than the plain day-number cells of its
 * base.
 */
using System;
using CYMENEX.XtraEditors;

using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Utils;



namespace CYMENEX.XtraScheduler.Drawing {
	public class DateNavigatorBoldedInfoArgs : DateNavigatorInfoArgs {
		public DateNavigatorBoldedInfoArgs(DateNavigator control) : base(control) { }
		protected override CalendarCellViewInfo CreateDayCell(DateTime date) {
			return DateNavigatorObjectViewInfoHelper.CreateBoldedCell(this, date);
		}
	}
}
