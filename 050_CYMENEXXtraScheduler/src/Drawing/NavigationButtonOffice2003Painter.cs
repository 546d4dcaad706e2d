/*
 * Paints each navigation button border by filling the whole border rectangle with the appearance's
 * border brush. Widths, padding, background and items are left to NavigationButtonPainter, whose
 * border widths are one pixel per side.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraScheduler.Drawing {
	public class NavigationButtonOffice2003Painter : NavigationButtonPainter {
		public NavigationButtonOffice2003Painter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		#region BorderPainter overrides
		/// <summary>
		/// All four sides cast the view info to NavigationButton, so any other BorderObjectViewInfo
		/// throws InvalidCastException; the brush is obtained from the appearance for this cache.
		/// </summary>
		protected override void DrawLeftBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			Brush brush = ((NavigationButton)viewInfo).Appearance.GetBorderBrush(cache);
			cache.FillRectangle(brush, viewInfo.LeftBorderBounds);
		}
		protected override void DrawTopBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			Brush brush = ((NavigationButton)viewInfo).Appearance.GetBorderBrush(cache);
			cache.FillRectangle(brush, viewInfo.TopBorderBounds);
		}
		protected override void DrawRightBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			Brush brush = ((NavigationButton)viewInfo).Appearance.GetBorderBrush(cache);
			cache.FillRectangle(brush, viewInfo.RightBorderBounds);
		}
		protected override void DrawBottomBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			Brush brush = ((NavigationButton)viewInfo).Appearance.GetBorderBrush(cache);
			cache.FillRectangle(brush, viewInfo.BottomBorderBounds);
		}
		#endregion
	}
}
