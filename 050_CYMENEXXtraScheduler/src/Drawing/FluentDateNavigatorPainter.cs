/*
 * A fluent calendar painter that substitutes the fluent date navigator object painter for calendar
 * content.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	public class FluentDateNavigatorPainter : FluentCalendarPainter {
		protected override CalendarObjectPainterBase GetCalendarPainter() {
			return new FluentDateNavigatorObjectPainter();
		}
	}
}
