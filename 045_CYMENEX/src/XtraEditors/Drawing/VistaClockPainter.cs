/*
 * Paints the calendar's right-area clock, but only when time editing is explicitly enabled. It
 * fills the clock bounds, calls the empty text hook, draws the skin clock face, draws the second,
 * minute and hour hands as antialiased lines, and draws the glass element last over the hands. The
 * hand endpoints come from the Vista right-area view info. Their colors come from the skin clock
 * face, and their thicknesses are scaled by the view info. Each color and thickness has its own
 * overridable getter.
 */
namespace CYMENEX.XtraEditors.Drawing {
	using System.Drawing;
	using System.Drawing.Drawing2D;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.Calendar;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.Skins;
	using CYMENEX.Skins.Helpers;
	using CYMENEX.Utils.Drawing.Animation;
	public class VistaClockPainter : CalendarRightAreaObjectPainter {
		public override void Draw(CalendarControlInfoArgs info) {
			// Only DefaultBoolean.True draws the clock; False and Default both skip it.
			if(info.ViewInfo.Calendar.CalendarTimeEditing != DefaultBoolean.True) return;
			DrawBackground(info);
			DrawClockText(info);
			// The face goes under the hands, and the glass is drawn after them so it overlays
			// them.
			DrawClockFace(info);
			DrawArrows(info);
			DrawClockGlass(info);
		}
		/// <summary>
		/// Assumes the right area is a VistaCalendarRightAreaViewInfo; the cast throws otherwise.
		/// </summary>
		VistaCalendarRightAreaViewInfo RightArea(CalendarControlInfoArgs e) { return (VistaCalendarRightAreaViewInfo)e.ViewInfo.RightArea; }
		protected virtual void DrawClockFace(CalendarControlInfoArgs e) {
			ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, RightArea(e).GetClockFaceInfo());
		}
		protected virtual void DrawClockGlass(CalendarControlInfoArgs e) {
			ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, RightArea(e).GetClockGlassInfo());
		}
		protected virtual Color GetSecArrowColor(CalendarControlInfoArgs e) {
			Color res = EditorsSkins.GetSkin(e.ViewInfo.Calendar.LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinDateEditClockFace].Color.GetForeColor();
			// If the skin's hand color equals the background, the hand would not show, so the day
			// cell fore color is used instead.
			if(res == e.ViewInfo.PaintAppearance.BackColor) {
				res = e.ViewInfo.PaintStyle.DayCellAppearance.ForeColor;
			}
			return res;
		}
		protected virtual Color GetMinArrowColor(CalendarControlInfoArgs e) {
			// Same rule as the second hand, kept separate so each hand can be overridden on its
			// own.
			Color res = EditorsSkins.GetSkin(e.ViewInfo.Calendar.LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinDateEditClockFace].Color.GetForeColor();
			if(res == e.ViewInfo.PaintAppearance.BackColor) {
				res = e.ViewInfo.PaintStyle.DayCellAppearance.ForeColor;
			}
			return res;
		}
		protected virtual Color GetHourArrowColor(CalendarControlInfoArgs e) {
			// Same rule as the second hand.
			Color res = EditorsSkins.GetSkin(e.ViewInfo.Calendar.LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinDateEditClockFace].Color.GetForeColor();
			if(res == e.ViewInfo.PaintAppearance.BackColor) {
				res = e.ViewInfo.PaintStyle.DayCellAppearance.ForeColor;
			}
			return res;
		}
		protected virtual int GetSecArrowThickness(CalendarControlInfoArgs e) {
			// The second hand is one unit thick, and the minute and hour hands are two, each
			// scaled by the view info.
			return e.ViewInfo.ScaleInteger(1);
		}
		protected virtual int GetMinArrowThickness(CalendarControlInfoArgs e) {
			return e.ViewInfo.ScaleInteger(2);
		}
		protected virtual int GetHourArrowThickness(CalendarControlInfoArgs e) {
			return e.ViewInfo.ScaleInteger(2);
		}
		protected virtual void DrawArrows(CalendarControlInfoArgs e) {
			// The cache's smoothing mode is saved and restored afterward, so later drawing on the
			// shared cache is not forced to antialias.
			SmoothingMode mode = e.Cache.SmoothingMode;
			e.Cache.SmoothingMode = SmoothingMode.AntiAlias;
			VistaCalendarRightAreaViewInfo vi = RightArea(e);
			// Each hand array holds the line's start point at index 0 and its end point at index
			// 1.
			e.Cache.DrawLine(vi.SecArrow[0], vi.SecArrow[1], GetSecArrowColor(e), GetSecArrowThickness(e));
			e.Cache.DrawLine(vi.MinArrow[0], vi.MinArrow[1], GetMinArrowColor(e), GetMinArrowThickness(e));
			e.Cache.DrawLine(vi.HourArrow[0], vi.HourArrow[1], GetHourArrowColor(e), GetHourArrowThickness(e));
			e.Cache.SmoothingMode = mode;
		}
		protected virtual void DrawBackground(CalendarControlInfoArgs e) {
			// Fills ClockBounds with the calendar's back brush before the face is drawn.
			e.Cache.FillRectangle(e.ViewInfo.PaintAppearance.GetBackBrush(e.Cache), RightArea(e).ClockBounds);
		}
		/// <summary>
		/// Draws nothing here; subclasses override it to add clock text.
		/// </summary>
		protected virtual void DrawClockText(CalendarControlInfoArgs e) {
		}
	}
}
