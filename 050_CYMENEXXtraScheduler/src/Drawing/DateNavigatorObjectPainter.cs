/*
 * Draws date-navigator day cells through the base painter, then outlines hot-tracked cells.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Data;
using CYMENEX.Data.Selection;
using CYMENEX.XtraEditors;

using CYMENEX.Utils.Drawing;
using CYMENEX.Drawing;

using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Drawing;

using CYMENEX.XtraEditors.Calendar;
using CYMENEX.Skins;
using CYMENEX.Utils;



namespace CYMENEX.XtraScheduler.Drawing {
	public class DateNavigatorObjectPainter : CalendarObjectPainter {
		protected override void DrawDayCell(CalendarCellObjectInfoArgs e) {
			base.DrawDayCell(e);
			// Only DateNavigatorDayNumberCellInfo cells carry the flag checked here; other cell
			// types get just the base drawing.
			DateNavigatorDayNumberCellInfo cell = e.ViewInfo as DateNavigatorDayNumberCellInfo;
			if(cell!=null && cell.HotTrack)
				DrawCellHotTrack(e.Cache, cell);
		}
		protected void DrawCellHotTrack(GraphicsCache cache, CalendarCellViewInfo c) {
			Rectangle r = c.Bounds;
			Pen p = c.Appearance.GetForePen(cache);
			cache.DrawRectangle(p, r);
			// Rectangle is a struct, so this changes only the local copy. A 20 by 20 cell at 0,0
			// gets a second frame 18 by 18 at 1,1, giving a two-pixel outline.
			r.Inflate(-1, -1);
			cache.DrawRectangle(p, r);
		}
	}
}
