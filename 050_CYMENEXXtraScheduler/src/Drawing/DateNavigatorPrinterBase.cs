/*
 * Draws the date-navigator header for printing as the current date's year-month text.
 */
using System.Drawing.Drawing2D;
using CYMENEX.XtraEditors;

using CYMENEX.Utils.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraScheduler.Drawing {
	public class DateNavigatorPrinter : DateNavigatorPrinterBase {
		public DateNavigatorPrinter(DateNavigator control)
			: base(control) {
		}
	}
	public class DateNavigatorPrinterBase : CalendarObjectPainterBase {
		public DateNavigatorPrinterBase(DateNavigatorBase control) {
		}
		protected override void DrawHeader(CalendarControlObjectInfoArgs info) {
			CalendarObjectViewInfo objWithHeader = (CalendarObjectViewInfo)info.ViewInfo;
			// The "Y" standard format gives the culture's year-month pattern taken from
			// DateFormat, drawn into the header's content bounds with the header appearance.
			// ViewInfo must be a CalendarObjectViewInfo or the cast throws.
			objWithHeader.CalendarInfo.PaintStyle.HeaderAppearance.DrawString(info.Cache, objWithHeader.CurrentDate.ToString("Y", objWithHeader.DateFormat), objWithHeader.Header.ContentBounds);
		}
	}
}
