/*
 * Draws the header of one month block in the calendar control, choosing between a full header
 * painter and a plain caption based on the calendar's active view.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Popup;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.Skins;

namespace CYMENEX.XtraEditors.Calendar {
	#region CalendarObjectPainter
	public class CalendarObjectPainter : CalendarObjectPainterBase {
		protected override void DrawHeader(CalendarControlObjectInfoArgs e) {
			CalendarObjectViewInfo vi = (CalendarObjectViewInfo)e.ViewInfo;
			// Classic and ClassicNew views get the paint style's header painter with the whole
			// header view info; every other view draws only the caption text inside ContentBounds
			// with the header appearance.
			if(vi.Calendar.ActualCalendarView == CYMENEX.XtraEditors.Repository.CalendarView.Classic ||
				vi.Calendar.ActualCalendarView == CYMENEX.XtraEditors.Repository.CalendarView.ClassicNew) {
				vi.CalendarInfo.PaintStyle.HeaderPainter.Draw(new CalendarHeaderInfoArgs() { Cache = e.Cache, Header = vi.Header });
			}
			else
				vi.CalendarInfo.PaintStyle.CalendarHeaderAppearance.DrawString(e.Cache, vi.Header.Caption, vi.Header.ContentBounds);
		}
	}
	#endregion
}
