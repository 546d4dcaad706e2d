/*
 * Turns a single 0-to-1 spline animation run by XtraAnimator into a progress value for one
 * control. StartAnimation registers the animation, and each frame step stores CurrentFrame as that
 * step's share of FrameCount and invalidates the control. The control's paint code can then read
 * CurrentFrame and IsInAnimation. StopAnimation or the end callback clears IsInAnimation.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils.Drawing.Animation;
using System.Windows.Forms;

namespace CYMENEX.Utils {
    public class ControlAnimationProvider : ISupportXtraAnimationEx, ISupportXtraAnimation, IDisposable {
        Control control;
        bool isInAnimation;
        float currentFrame;
        public ControlAnimationProvider(Control control) : this(control, 300) { }
        /// <summary>
        /// Each instance has its own key, so the XtraAnimator lookup finds only this provider's
        /// animation.
        /// </summary>
        readonly object AnimationId = new object();
        public ControlAnimationProvider(Control control, int animationTime) {
            this.control = control;
            AnimationTime = animationTime;
        }
        /// <summary>
        /// control is cleared first, so callbacks that still arrive no longer invalidate it.
        /// </summary>
        public void Dispose() {
            control = null;
            StopAnimation();
            GC.SuppressFinalize(this);
        }
        public int AnimationTime { get; set; }
        public bool IsInAnimation { get { return isInAnimation; } }
        public float CurrentFrame { get { return currentFrame; } }
        public void StopAnimation() {
            isInAnimation = false;
            var animInfo = XtraAnimator.Current.Get(this, AnimationId) as DoubleSplineAnimationInfo;
            if(animInfo != null) XtraAnimator.Current.Animations.Remove(animInfo);
        }
        public void StartAnimation() {
            currentFrame = 0;
            isInAnimation = true;
            XtraAnimator.Current.AddAnimation(new DoubleSplineAnimationInfo(this, AnimationId, 0, 1, AnimationTime));
        }
        protected void Invalidate() {
            if(control != null)
                control.Invalidate();
        }
        #region ISupportXtraAnimation Members
        bool ISupportXtraAnimation.CanAnimate { get { return true; } }
        Control ISupportXtraAnimation.OwnerControl { get { return null; } }
        void ISupportXtraAnimationEx.OnEndAnimation(BaseAnimationInfo info) {
            isInAnimation = false;
            Invalidate();
        }
        void ISupportXtraAnimationEx.OnFrameStep(BaseAnimationInfo info) {
            // Frame 15 of 30, for example, gives 0.5.
            currentFrame = (float)info.CurrentFrame / (float)info.FrameCount;
            Invalidate();
        }
        #endregion
    }
}
