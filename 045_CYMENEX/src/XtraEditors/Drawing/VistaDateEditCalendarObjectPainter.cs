/*
 * Calendar painter that replaces only the header and footer painters with Vista date-edit ones;
 * every other drawing step comes unchanged from CalendarPainter.
 */
using CYMENEX.XtraEditors.Calendar;

namespace CYMENEX.XtraEditors.Drawing {
	#region VistaDateEditCalendarObjectPainter
	public class VistaDateEditCalendarObjectPainter : CalendarPainter {
		public override CalendarHeaderObjectPainter HeaderPainter {
			get {
				return new VistaDateEditCalendarHeaderObjectPainter();
			}
		}
		public override CalendarFooterObjectPainter FooterPainter {
			get {
				return new VistaDateEditCalendarFooterObjectPainter();
			}
		}
	}
	#endregion
}
