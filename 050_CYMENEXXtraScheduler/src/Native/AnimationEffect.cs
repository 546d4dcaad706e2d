/*
 * Base type for an animation frame that paints itself onto a graphics cache at progress t.
 */
using CYMENEX.Utils.Drawing;
namespace CYMENEX.XtraScheduler.Native {
	public abstract class AnimationEffect {
		protected AnimationEffect() {
		}
		public abstract void OnPaint(GraphicsCache cache, float t);
	}
}
