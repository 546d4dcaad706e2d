/*
 * Paints each of the four borders of a navigation button as a solid rectangle filled with the
 * border brush from the button's appearance, so every edge gets the same color; only border
 * drawing is overridden and the rest comes from the base navigation button painter.
 */
#region Using Directives

using System.Drawing;
using System.Drawing.Drawing2D;


using CYMENEX.Skins;
using CYMENEX.WindowsUI;

using CYMENEX.XtraScheduler.Localization;
using CYMENEX.Utils.Drawing;
using SystemIcons = System.Drawing.SystemIcons;



#endregion


namespace CYMENEX.XtraScheduler.Drawing {
    public class NavigationButtonUltraFlatPainter : NavigationButtonPainter {
		public NavigationButtonUltraFlatPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}

		#region DrawBorder
		protected override void DrawLeftBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			// The view info is cast to NavigationButton, so these overrides expect the bordered
			// object to be a navigation button; any other type throws an InvalidCastException.
			Brush brush = ((NavigationButton)viewInfo).Appearance.GetBorderBrush(cache);
			cache.FillRectangle(brush, viewInfo.LeftBorderBounds);
		}
		protected override void DrawTopBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			Brush brush = ((NavigationButton)viewInfo).Appearance.GetBorderBrush(cache);
			cache.FillRectangle(brush, viewInfo.TopBorderBounds);
		}
		protected override void DrawRightBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			Brush brush = ((NavigationButton)viewInfo).Appearance.GetBorderBrush(cache);
			cache.FillRectangle(brush, viewInfo.RightBorderBounds);
		}
		protected override void DrawBottomBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			Brush brush = ((NavigationButton)viewInfo).Appearance.GetBorderBrush(cache);
			cache.FillRectangle(brush, viewInfo.BottomBorderBounds);
		}
		#endregion
    }
}
