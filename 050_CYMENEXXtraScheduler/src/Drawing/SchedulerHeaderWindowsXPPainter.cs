/*
 * Paints scheduler headers through WXPPainter themed drawing. The background is a single themed
 * header draw, so the four border methods draw nothing, CaptionLineWidth is 0 and the bottom
 * content padding is 4 pixels.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.WXPaint;
using CYMENEX.XtraScheduler.Native;
namespace CYMENEX.XtraScheduler.Drawing {
	public class SchedulerHeaderWindowsXPPainter : SchedulerHeaderPainter {
		/// <summary>
		/// One argument object is built per painter and reused by every DrawBackground call, which
		/// overwrites its bounds, handle and state each time.
		/// </summary>
		WXPPainterArgs drawArgs;
		public SchedulerHeaderWindowsXPPainter(bool isRightToLeft)
			: base(isRightToLeft) {
			this.drawArgs = new WXPPainterArgs(@"header", 1, 0);
		}
		private WXPPainterArgs DrawArgs { get { return drawArgs; } }
		protected internal override void DrawBackground(GraphicsCache cache, SchedulerHeader header) {
			DrawArgs.Bounds = header.ScrollBounds;
			DrawArgs.ThemeHandle = IntPtr.Zero;
			// State id 3 is used for a selected header unless HideSelection is set; otherwise the
			// id is 2 for an alternate header and 1 for the rest.
			if(header.Selected && !HideSelection) {
				DrawArgs.StateId = 3;
			}
			else {
				DrawArgs.StateId = header.Alternate ? 2 : 1;
			}
			// Bounds are saved and restored in finally, so DrawArgs keeps the scroll bounds even
			// if DrawTheme changes them or throws.
			Rectangle oldBounds = DrawArgs.Bounds;
			try {
				WXPPainter.Default.DrawTheme(DrawArgs, cache.Graphics, (Brush)null);
			}
			finally {
				DrawArgs.Bounds = oldBounds;
			}
		}
		public override int CaptionLineWidth {
			get { return 0; }
		}
		protected override void DrawLeftBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected override void DrawTopBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected override void DrawRightBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		protected override void DrawBottomBorder(CYMENEX.Utils.Drawing.GraphicsCache cache, BorderObjectViewInfo viewInfo) {
		}
		public override int GetContentBottomPadding(SchedulerHeader header) {
			return 4;
		}
	}
}
