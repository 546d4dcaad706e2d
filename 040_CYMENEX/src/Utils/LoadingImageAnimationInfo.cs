/*
 * Cycles an animated image's frames using the helper's intervals and frame count, and after each
 * frame step asks the owning AsyncImageLoader to repaint the items tied to this animation's id.
 */
using CYMENEX.Utils.Drawing.Animation;

namespace CYMENEX.Utils {
	public class LoadingImageAnimationInfo : CustomAnimationInfo {
		AsyncImageLoader loader;
		AnimatedImageHelper helper;
        public LoadingImageAnimationInfo(ISupportXtraAnimation obj, object animObj, AnimatedImageHelper helper)
            : base(obj, animObj, helper.AnimationIntervals, helper.FramesCount, null) {
			this.AnimationType = AnimationType.Cycle;
			this.loader = obj as AsyncImageLoader;
			this.helper = helper;
		}
		protected internal AnimatedImageHelper Helper { get { return helper; } }
		public override void FrameStep() {
			base.FrameStep();
			Invalidate();
		}
		protected void Invalidate() {
			loader.ForceRefreshAnimatedItems(AnimationId);
		}
	}
}
