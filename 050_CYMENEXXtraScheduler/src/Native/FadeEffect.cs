/*
 * Cross-fades from the previous scheduler snapshot to the current one across the whole control
 * area.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraScheduler.Native {
	public class FadeEffect : SchedulerAnimationEffect {
		public FadeEffect(SchedulerControl control, SchedulerAnimationInfo prevAnimationInfo, SchedulerAnimationInfo currentAnimationInfo)
			: base(control, prevAnimationInfo, currentAnimationInfo) {
		}
		/// <summary>
		/// Starts at the origin and spans the control's size, so both snapshots are drawn at the
		/// same place.
		/// </summary>
		Rectangle FadeBounds { get { return new Rectangle(Point.Empty, Control.Size); } }
		public override void OnPaint(GraphicsCache cache, float t) {
			// Each frame draws the previous snapshot with a fixed transparency argument of 1, then
			// draws the current snapshot over it with the argument t.
			AnimationDrawHelper.DrawImageWithTransparency(cache, PrevAnimationInfo.BitmapInfo, 1, FadeBounds.Left, FadeBounds.Top, FadeBounds, Control);
			AnimationDrawHelper.DrawImageWithTransparency(cache, CurrentAnimationInfo.BitmapInfo, t, FadeBounds.Left, FadeBounds.Top, FadeBounds, Control);
		}
	}
}
