/*
 * Paints a color editor by adjusting the button-edit painting in three places. When the color is
 * center-aligned, the content area is filled with the appearance back color over the base text
 * box. The ordinary text is replaced by the color's display text. A framed color swatch is drawn
 * before the base buttons.
 */
namespace CYMENEX.XtraEditors.Drawing {
	using System.Drawing;
	using CYMENEX.Skins;
	using CYMENEX.Skins.Helpers;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Drawing;
	using CYMENEX.XtraEditors.Drawing;
	using CYMENEX.XtraEditors.ViewInfo;
	public class ColorEditPainter : ButtonEditPainter {
		protected override void DrawTextBoxArea(ControlGraphicsInfoArgs info) {
			// The base text box area is painted first, so the color fill below covers it.
			base.DrawTextBoxArea(info);
			// In center-alignment mode the content rectangle itself shows the color, filled with
			// the appearance back brush.
			if(((ColorEditViewInfo)info.ViewInfo).IsCenterColorAlignment) {
				TextEditViewInfo vi = info.ViewInfo as TextEditViewInfo;
				Brush colorBrush = vi.PaintAppearance.GetBackBrush(info.Cache, vi.Bounds);
				info.Paint.FillRectangle(info.Graphics, colorBrush, vi.ContentRect);
			}
		}
		protected override void DrawText(ControlGraphicsInfoArgs info) {
			DrawColorText(info);
		}
		protected override void DrawButtons(ControlGraphicsInfoArgs info) {
			// The swatch is drawn before the base buttons, so any button that overlaps it paints
			// on top.
			DrawColorBox(info);
			base.DrawButtons(info);
		}
		protected virtual void DrawColorBox(ControlGraphicsInfoArgs info) {
			ColorEditViewInfo vi = info.ViewInfo as ColorEditViewInfo;
			// An empty ColorBoxRect means no swatch was laid out, so nothing is drawn.
			if(vi.ColorBoxRect.IsEmpty) return;
			info.Paint.FillRectangle(info.Graphics, info.Cache.GetSolidBrush(vi.Color), vi.ColorBoxRect);
			// The outline is drawn after the fill so the fill cannot cover it.
			info.Paint.DrawRectangle(info.Graphics, info.Cache.GetPen(vi.GetSystemColor(SystemColors.WindowText)), vi.ColorBoxRect);
		}
		protected virtual void DrawColorText(ControlGraphicsInfoArgs info) {
			ColorEditViewInfo vi = info.ViewInfo as ColorEditViewInfo;
			// An empty ColorTextRect hides the text entirely, as when only the swatch or centered
			// color is shown.
			if(vi.ColorTextRect.IsEmpty) return;
			DrawString(info, vi.ColorTextRect, vi.DisplayText, vi.PaintAppearance);
		}
	}
}
