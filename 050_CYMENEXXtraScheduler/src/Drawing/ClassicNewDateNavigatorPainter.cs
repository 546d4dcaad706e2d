/*
 * A classic calendar painter that substitutes the date navigator's object painter for drawing
 * calendar content.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	public class ClassicNewDateNavigatorPainter : ClassicNewCalendarPainter {
		protected override CalendarObjectPainterBase GetCalendarPainter() {
			return new DateNavigatorObjectPainter();
		}
	}
}
