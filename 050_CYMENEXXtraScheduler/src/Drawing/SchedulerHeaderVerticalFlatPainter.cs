/*
 * Paints flat header borders for vertical headers by turning the horizontal bevel on its side, so
 * the dark and light lines run along the left edge of the top border and the top edge of the side
 * borders. DrawBorders calls each side only when its strip has length, in the order top, bottom,
 * left, right, so later sides paint over shared pixels.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraScheduler.Properties;
namespace CYMENEX.XtraScheduler.Drawing {
	public class SchedulerHeaderVerticalFlatPainter : SchedulerHeaderFlatPainter {
		public SchedulerHeaderVerticalFlatPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		public override void DrawBorders(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			// Top and bottom strips are tested by width, and left and right by height; a zero or
			// negative length skips that side.
			if(viewInfo.TopBorderBounds.Width > 0)
				DrawTopBorder(cache, viewInfo);
			if(viewInfo.BottomBorderBounds.Width > 0)
				DrawBottomBorder(cache, viewInfo);
			if(viewInfo.LeftBorderBounds.Height > 0)
				DrawLeftBorder(cache, viewInfo);
			if(viewInfo.RightBorderBounds.Height > 0)
				DrawRightBorder(cache, viewInfo);
		}
		protected override void DrawTopBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			BBrushes brushes = CreateBorderBrushes(cache, viewInfo);
			Rectangle r = RectUtils.GetLeftSideRect(viewInfo.TopBorderBounds, 1);
			cache.FillRectangle(brushes.Dark, r);
			// Moves to the second column for the light line beside the dark one.
			r.X++;
			cache.FillRectangle(brushes.LightLight, r);
		}
		protected override void DrawBottomBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			BBrushes brushes = CreateBorderBrushes(cache, viewInfo);
			Rectangle r = RectUtils.GetRightSideRect(viewInfo.BottomBorderBounds, 1);
			cache.FillRectangle(brushes.Dark, r);
		}
		protected override void DrawLeftBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			BBrushes brushes = CreateBorderBrushes(cache, viewInfo);
			Rectangle r = RectUtils.GetTopSideRect(viewInfo.LeftBorderBounds, 1);
			cache.FillRectangle(brushes.Dark, r);
			r.Y++;
			// The light row is narrowed by one pixel on each side so it stays off the corners.
			r.Inflate(-1, 0);
			cache.FillRectangle(brushes.LightLight, r);
		}
		protected override void DrawRightBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			BBrushes brushes = CreateBorderBrushes(cache, viewInfo);
			Rectangle r = RectUtils.GetTopSideRect(viewInfo.RightBorderBounds, 1);
			r.Inflate(-1, 0);
			cache.FillRectangle(brushes.LightLight, r);
			// After the narrowed light row, moves down one row and widens back to full width for
			// the dark line.
			r.Y++;
			r.Inflate(1, 0);
			cache.FillRectangle(brushes.Dark, r);
		}
	}
}
