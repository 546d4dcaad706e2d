/*
 * Draws the base day cell, then adds a hot-track overlay only for fluent navigator cell view infos
 * whose HotTrack is set.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.Calendar;

namespace CYMENEX.XtraScheduler.Drawing {
	public class FluentDateNavigatorObjectPainter : DateNavigatorObjectPainter {
		protected override void DrawDayCell(CalendarCellObjectInfoArgs e) {
			base.DrawDayCell(e);
			// Other view info types cast to null and keep base drawing only.
			DateNavigatorFluentCalendarCellViewInfo cviFluent = e.ViewInfo as DateNavigatorFluentCalendarCellViewInfo;
			if(cviFluent != null && cviFluent.HotTrack)
				DrawCellHotTrack(e.Cache, cviFluent);
		}
	}
}
