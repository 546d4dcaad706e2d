/*
 * Holds the control and the before and after snapshots that an animation blends. It draws snapshot
 * bitmaps either through the control's DirectX path or through GDI+ Graphics.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler;
namespace CYMENEX.XtraScheduler.Native {
	public abstract class SchedulerAnimationEffect : AnimationEffect {
		readonly SchedulerControl control;
		readonly SchedulerAnimationInfo prevAnimationInfo;
		readonly SchedulerAnimationInfo currentAnimationInfo;
		protected SchedulerAnimationEffect(SchedulerControl control, SchedulerAnimationInfo prevAnimationInfo, SchedulerAnimationInfo currentAnimationInfo) {
			this.control = control;
			this.prevAnimationInfo = prevAnimationInfo;
			this.currentAnimationInfo = currentAnimationInfo;
		}
		public SchedulerAnimationInfo PrevAnimationInfo { get { return prevAnimationInfo; } }
		public SchedulerAnimationInfo CurrentAnimationInfo { get { return currentAnimationInfo; } }
		public SchedulerControl Control { get { return control; } }
		/// <summary>
		/// Draws the whole snapshot at the top-left corner: the render bitmap when DirectX painting
		/// is on, otherwise the GDI+ bitmap.
		/// </summary>
		protected void DrawImage(GraphicsCache cache, SchedulerControlBitmapInfo bitmapInfo) {
			if (Control.UseDirectXPaintCore)
				Control.DrawWicBitmap(bitmapInfo.RenderBitmap, bitmapInfo.Size, Point.Empty, null);
			else
				cache.Graphics.DrawImage(bitmapInfo.Bitmap, Point.Empty);
		}
		/// <summary>
		/// Copies the bounds region of the snapshot to (left, top) at its own size. For example,
		/// bounds (0,40,200,60) drawn at (0,10) put source rows 40 to 99 at rows 10 to 69.
		/// </summary>
		protected void DrawImage(GraphicsCache cache, SchedulerControlBitmapInfo bitmapInfo, int left, int top, Rectangle bounds) {
			if (Control.UseDirectXPaintCore)
				Control.DrawWicBitmap(bitmapInfo.RenderBitmap, new Rectangle(new Point(left, top), bounds.Size), bounds);
			else
				cache.Graphics.DrawImage(bitmapInfo.Bitmap, left, top, bounds, GraphicsUnit.Pixel);
		}
	}
}
