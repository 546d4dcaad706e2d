/*
 * Paints navigation button borders as a two-tone bevel. The left and top borders are two pixels
 * wide, with a dark outer line and a light line inside it, while the right and bottom borders are
 * a single dark line. Every side builds its brushes from the button appearance's border color
 * through CreateBorderBrushes, and background and item drawing come from NavigationButtonPainter.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Drawing {
	public class NavigationButtonFlatPainter : NavigationButtonPainter {
		public NavigationButtonFlatPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		#region BorderPainter overrides
		public override int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) { return 2; }
		public override int GetRightBorderWidth(BorderObjectViewInfo viewInfo) { return 1; }
		public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) { return 2; }
		public override int GetBottomBorderWidth(BorderObjectViewInfo viewInfo) { return 1; }
		protected override void DrawTopBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			BBrushes brushes = CreateBorderBrushes(cache, viewInfo);
			Rectangle r = RectUtils.GetTopSideRect(viewInfo.TopBorderBounds, 1);
			cache.FillRectangle(brushes.Dark, r);
			// Moves the 1-pixel strip down onto the second row of the 2-pixel top border for the
			// light inner line.
			r.Y++;
			cache.FillRectangle(brushes.LightLight, r);
		}
		protected override void DrawBottomBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			BBrushes brushes = CreateBorderBrushes(cache, viewInfo);
			Rectangle r = RectUtils.GetBottomSideRect(viewInfo.BottomBorderBounds, 1);
			cache.FillRectangle(brushes.Dark, r);
		}
		protected override void DrawLeftBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			BBrushes brushes = CreateBorderBrushes(cache, viewInfo);
			Rectangle r = RectUtils.GetLeftSideRect(viewInfo.LeftBorderBounds, 1);
			cache.FillRectangle(brushes.Dark, r);
			r.X++;
			// Shrinks the light column by one pixel at each end so it stays clear of the corners;
			// a 20-pixel-tall border gives an 18-pixel light line.
			r.Inflate(0, -1);
			cache.FillRectangle(brushes.LightLight, r);
		}
		protected override void DrawRightBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			BBrushes brushes = CreateBorderBrushes(cache, viewInfo);
			// Takes the leftmost 1-pixel column of the right border; with a right border width of
			// 1, that column is the whole border.
			Rectangle r = RectUtils.GetLeftSideRect(viewInfo.RightBorderBounds, 1);
			cache.FillRectangle(brushes.Dark, r);
		}
		protected virtual BBrushes CreateBorderBrushes(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			// The cast throws InvalidCastException if the view info is not a NavigationButton.
			NavigationButton button = (NavigationButton)viewInfo;
			return new BBrushes(cache, button.Appearance.BorderColor);
		}
		#endregion
	}
}
