/*
 * Makes the date-navigator calendar painter use DateNavigatorObjectPainter for its object drawing.
 * DateNavigatorPainter adds nothing to this.
 */
using System.Drawing.Drawing2D;
using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;

using CYMENEX.Utils.Drawing;
using CYMENEX.Drawing;

using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraLayout;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Skins;

namespace CYMENEX.XtraScheduler.Drawing {
	public class DateNavigatorPainterBase : CalendarPainter {
		protected override CalendarObjectPainterBase GetCalendarPainter() {
			return new DateNavigatorObjectPainter();
		}
	}
	public class DateNavigatorPainter : DateNavigatorPainterBase {
	}
}
