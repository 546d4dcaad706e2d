/*
 * A Vista-style date edit calendar painter that substitutes the date navigator's object painter
 * for calendar content.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraScheduler.Drawing {
	public class VistaDateNavigatorPainter : VistaDateEditCalendarObjectPainter { 
		protected override CalendarObjectPainterBase GetCalendarPainter() {
			return new DateNavigatorObjectPainter();
		}
	}
}
