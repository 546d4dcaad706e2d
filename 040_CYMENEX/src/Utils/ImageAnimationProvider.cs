/*
 * Plays the frames of a multi-frame image for a listener control through XtraAnimator.
 * StartAnimation registers an editor animation whose callback, OnImageAnimation, selects each
 * frame in AnimatedImageHelper and repaints only the image bounds. At the final frame the callback
 * stops and restarts the animation, which makes it loop. When AnimatedImageLoopMode asks for the
 * image's own loop count, looping ends on the last frame once that count is used up. The
 * IAnimatedItem members pass the helper's frame data and the listener's bounds to the animator.
 */
using System;
using System.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using System.Windows.Forms;

namespace CYMENEX.Utils {
    public class ImageAnimationProvider : ISupportXtraAnimation, IAnimatedItem, IDisposable {
        IImageAnimationProviderListener listener;
        AnimatedImageHelper animatedImageHelper;
        public ImageAnimationProvider(IImageAnimationProviderListener listener) {
            this.listener = listener;
        }
        /// <summary>
        /// The key is shared by all instances, but lookups also pass this, so each provider finds
        /// its own animation.
        /// </summary>
        static object PictureAnimationId = new object();
        /// <summary>
        /// listener is cleared first; the helper's image is dropped only if the helper was ever
        /// created.
        /// </summary>
        public void Dispose() {
            listener = null;
            StopAnimation();
            if(animatedImageHelper != null)
                animatedImageHelper.Image = null;
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The helper is created on first use from listener.Image, so listener must still be set
        /// then; SetImage replaces the image later.
        /// </summary>
        public AnimatedImageHelper AnimatedImageHelper {
            get {
                if(animatedImageHelper == null)
                    animatedImageHelper = new AnimatedImageHelper(listener.Image);
                return animatedImageHelper;
            }
        }
        public AnimatedImageLoopMode AnimatedImageLoopMode { get; set; }
        public void SetImage(Image image) {
            AnimatedImageHelper.Image = image;
        }
        public virtual void StopAnimation() {
            XtraAnimator.RemoveObject(this);
        }
        public virtual void StartAnimation() {
            IAnimatedItem item = this;
            // Nothing runs in design mode or for fewer than two frames; reading FramesCount
            // creates the helper if needed.
            if(listener.IsDesignMode || item.FramesCount < 2)
                return;
            XtraAnimator.Current.AddEditorAnimation(null, this, PictureAnimationId, item, OnImageAnimation);
            // The registered info is fetched back to set UseAlternateCurrentFrame; if none was
            // registered the flag is skipped.
            var ei = XtraAnimator.Current.Get(this, PictureAnimationId) as EditorAnimationInfo;
            if(ei != null)
                ei.UseAlternateCurrentFrame = true;
        }
        protected virtual void OnImageAnimation(BaseAnimationInfo animInfo) {
            IAnimatedItem item = this;
            EditorAnimationInfo info = animInfo as EditorAnimationInfo;
            // Steps arriving without an image, a control or editor info are ignored.
            if(listener.Image == null || listener.AnimatedControl == null || info == null)
                return;
            // Once the loop limit is reached, the last frame is shown, the animation stops and the
            // helper finishes its loop state.
            if(ShouldStopImageLoop(animInfo)){
                SetActiveFrame(item, AnimatedImageHelper.FramesCountCore - 1);
                StopAnimation();
                AnimatedImageHelper.FinishLoopAnimation();
                return;
            }
            if(!info.IsFinalFrame) {
                SetActiveFrame(item, info.CurrentFrame);
            }
            else {
                // Reaching the final frame restarts the animation, which makes the image loop.
                StopAnimation();
                StartAnimation();
            }
        }
        /// <summary>
        /// True only in UseSourceImageLoopCount mode with a positive image loop count, once the
        /// completed loops reach it. For example, LoopCount 3 and animInfo.LoopCount 3 give 0 &lt;
        /// 1. A LoopCount of 0 never stops the animation here.
        /// </summary>
        bool ShouldStopImageLoop(BaseAnimationInfo animInfo) {
            return AnimatedImageLoopMode == AnimatedImageLoopMode.UseSourceImageLoopCount 
                && AnimatedImageHelper.LoopCount > 0 && AnimatedImageHelper.LoopCount - animInfo.LoopCount < 1;
        }
        /// <summary>
        /// Invalidates only the image bounds, then Update paints them at once instead of waiting
        /// for the next paint message.
        /// </summary>
        void SetActiveFrame(IAnimatedItem animItem, int activeFrame) {
            AnimatedImageHelper.SetActiveFrame(listener.Image, activeFrame);
            listener.AnimatedControl.Invalidate(animItem.AnimationBounds);
            listener.AnimatedControl.Update();
        }
        #region IAnimatedItem Members
        Rectangle IAnimatedItem.AnimationBounds {
            get { return listener.ImageBounds; }
        }
        int IAnimatedItem.AnimationInterval {
            get { return AnimatedImageHelper.AnimationInterval; }
        }
        int[] IAnimatedItem.AnimationIntervals {
            get { return AnimatedImageHelper.AnimationIntervals; }
        }
        AnimationType IAnimatedItem.AnimationType {
            get { return AnimatedImageHelper.AnimationType; }
        }
        int IAnimatedItem.FramesCount {
            get { return AnimatedImageHelper.FramesCount; }
        } 
        int IAnimatedItem.GetAnimationInterval(int frameIndex) {
            return AnimatedImageHelper.GetAnimationInterval(frameIndex);
        }
        bool IAnimatedItem.IsAnimated {
            get { return AnimatedImageHelper.IsAnimated; }
        }
        void IAnimatedItem.OnStart() {
        }
        void IAnimatedItem.OnStop() {
        }
        object IAnimatedItem.Owner {
            get { return listener.AnimatedControl; }
        }
        void IAnimatedItem.UpdateAnimation(BaseAnimationInfo info) {
            AnimatedImageHelper.UpdateAnimation(info);
        }
        #endregion
        #region ISupportXtraAnimation Members
        bool ISupportXtraAnimation.CanAnimate {
            get { return listener.CanAnimate; }
        }
        Control ISupportXtraAnimation.OwnerControl {
            get { return listener.OwnerControl; }
        }
        #endregion
    }
}
