/*
 * Draws navigation buttons with the Windows XP theme's tab element. The tab is rendered into a
 * bitmap whose width and height are the button's swapped, then rotated a quarter turn to fit the
 * button and drawn at the button's location. Borders report zero width and draw nothing, so the
 * themed image alone fills the button area.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;


using CYMENEX.Skins;
using CYMENEX.WindowsUI;

using System.Drawing.Imaging;
using CYMENEX.XtraScheduler.Localization;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.WXPaint;



#endregion


namespace CYMENEX.XtraScheduler.Drawing {
    public class NavigationButtonWindowsXPPainter : NavigationButtonPainter {
		/// <summary>
		/// Theme state identifiers for the tab part, written into DrawArgs.StateId before each
		/// draw.
		/// </summary>
		const int TabStateNormal = 1;
		const int TabStateHot = 2;
		const int TabStateDisabled = 4;

		/// <summary>
		/// A single args object is reused for every button this painter draws; DrawBackground
		/// overwrites its bounds, theme handle and state on each call.
		/// </summary>
		WXPPainterArgs drawArgs = new WXPPainterArgs("tab", 1, 1);
		protected WXPPainterArgs DrawArgs { get { return drawArgs; } }

		public NavigationButtonWindowsXPPainter(bool isRightToLeft)
			: base(isRightToLeft) {
		}
		#region res
		public override int GetLeftBorderWidth(BorderObjectViewInfo viewInfo) { return 0; }
		public override int GetRightBorderWidth(BorderObjectViewInfo viewInfo) { return 0; }
		public override int GetTopBorderWidth(BorderObjectViewInfo viewInfo) { return 0; }
		public override int GetBottomBorderWidth(BorderObjectViewInfo viewInfo) { return 0; }
		protected override void DrawBackground(GraphicsCache cache, NavigationButton button) {
			// Bounds are height by width because the tab is drawn upright and then turned 90
			// degrees; e.g. a button 20 wide and 80 high gives an 80×20 tab image, which becomes
			// 20×80 after rotation.
			DrawArgs.Bounds = new Rectangle(0, 0, button.Bounds.Height, button.Bounds.Width);
			DrawArgs.ThemeHandle = IntPtr.Zero;
            if (button.Enabled)
                DrawArgs.StateId = button.HotTracked ? TabStateHot : TabStateNormal;
            else
                DrawArgs.StateId = TabStateDisabled;
			Rectangle oldBounds = DrawArgs.Bounds;
			try {
				using(Bitmap bitmap = CreateBackgroundBitmap(button)) {
					// The next button is rotated 270 degrees and every other button 90, so the two
					// buttons' tab shapes face opposite directions.
					RotateFlipType rotateType = button is NavigationButtonNext ? RotateFlipType.Rotate270FlipNone : RotateFlipType.Rotate90FlipNone;
					bitmap.RotateFlip(rotateType);
					cache.DrawImage(bitmap, button.Bounds.Location);
				}
			}	finally {
				DrawArgs.Bounds = oldBounds;
			}
		}
		protected internal virtual Bitmap CreateBackgroundBitmap(NavigationButton button) {
			// Sized with swapped dimensions to match DrawArgs.Bounds; the caller owns the returned
			// bitmap and must dispose it.
			Bitmap bitmap = new Bitmap(button.Bounds.Height, button.Bounds.Width);
			using(Graphics graphics = Graphics.FromImage(bitmap)) {
				WXPPainter.Default.DrawTheme(DrawArgs, graphics, null);
			}
			return bitmap;
		}
		#endregion

		#region DrawBorder
		protected override void DrawLeftBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected override void DrawTopBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected override void DrawRightBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected override void DrawBottomBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		#endregion
    }
}
