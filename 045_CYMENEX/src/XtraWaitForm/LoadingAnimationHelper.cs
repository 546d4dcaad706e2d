/*
 * Supplies a progress panel with its loading animation, choosing between an image-based animator
 * and indicator-driven animators by the panel's animation type. Animator lazily builds the image
 * animator from the lazily loaded, DPI-scaled Image. SetAnimator stops the current animator,
 * replaces it and starts the new one with the panel's delay, and indicator animators repaint the
 * panel through OnInvalidate. Reset and Dispose stop and dispose the animator, release the image
 * and clear both, so the next read rebuilds them.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Animation;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraWaitForm
{
    class LoadingAnimationHelper : IDisposable
    {
        /// <summary>
        /// Null until Animator or SetAnimator creates it, and set back to null by every Dispose
        /// call.
        /// </summary>
        BaseLoadingAnimator animatorCore;
        /// <summary>
        /// Supplies animatorCore for the Line, Ring and Range types, and is null for the image
        /// animator.
        /// </summary>
        BaseWaitingIndicatorInfo customIndicatorInfo;
        Image imageCore;
        public LoadingAnimationHelper(ProgressPanel progressPanel)
        {
            ProgressPanel = progressPanel;
        }
        /// <summary>
        /// Passing false skips stopping and disposing the animator, but the image is still released
        /// and the reference dropped.
        /// </summary>
        ~LoadingAnimationHelper()
        {
            Dispose(false);
        }
        public BaseLoadingAnimator Animator
        {
            get
            {
                // After Reset this builds the image animator, not an indicator type, so
                // SetAnimator must run again to restore one.
                if (animatorCore == null)
                {
                    animatorCore = new CYMENEX.XtraEditors.Drawing.LoadingAnimator(ProgressPanel, Image);
                    animatorCore.Delay = ProgressPanel.AnimationDelay;
                }

                return animatorCore;
            }
        }
        public BaseWaitingIndicatorInfo CustomIndicatorInfo
        {
            get { return customIndicatorInfo; }
        }

        internal void SetAnimator()
        {
            // Stopping first keeps the old animator from running alongside its replacement.
            if (animatorCore != null)
                animatorCore.StopAnimation();


            if (animatorCore is DotAnimator)
                (animatorCore as DotAnimator).Invalidate -= new EventHandler(OnInvalidate);


            // Each indicator branch takes the animator from its info object and subscribes
            // OnInvalidate, so each frame repaints the panel.
            if (ProgressPanel.WaitAnimationType == WaitingAnimatorType.Line)
            {
                customIndicatorInfo = new LineAnimatorInfo(ProgressPanel.WaitingIndicatorProperties, new AsyncSkinInfo(ProgressPanel.LookAndFeel));
                animatorCore = customIndicatorInfo.WaitingAnimator as BaseLoadingAnimator;
                (animatorCore as LineAnimator).Invalidate += new EventHandler(OnInvalidate);
            }
            else if (ProgressPanel.WaitAnimationType == WaitingAnimatorType.Ring)
            {
                customIndicatorInfo = new RingAnimatorInfo(ProgressPanel.WaitingIndicatorProperties, new AsyncSkinInfo(ProgressPanel.LookAndFeel));
                animatorCore = customIndicatorInfo.WaitingAnimator as BaseLoadingAnimator;
                (animatorCore as DotAnimator).Invalidate += new EventHandler(OnInvalidate);
            }
            else if (ProgressPanel.WaitAnimationType == WaitingAnimatorType.Range)
            {
                customIndicatorInfo = new RangeWaitingIndicatorInfo(ProgressPanel.WaitingIndicatorProperties, new AsyncSkinInfo(ProgressPanel.LookAndFeel));
                animatorCore = customIndicatorInfo.WaitingAnimator as BaseLoadingAnimator;
                (animatorCore as CYMENEX.Utils.Animation.LoadingAnimator).Invalidate += new EventHandler(OnInvalidate);
            }
            else
            {
                // Any other type falls back to the image animator, and clearing
                // customIndicatorInfo marks that no indicator is in use.
                animatorCore = new CYMENEX.XtraEditors.Drawing.LoadingAnimator(ProgressPanel, Image);
                customIndicatorInfo = null;
            }
            animatorCore.Delay = ProgressPanel.AnimationDelay;
            animatorCore.StartAnimation();
        }

        void OnInvalidate(object sender, EventArgs e)
        {

            ProgressPanel.Invalidate();
        }
        public Image Image
        {
            get
            {
                // Uses the global ScaleUtils factor when the panel is NoScale, else the panel's
                // horizontal factor, and caches the image until disposal.
                if (imageCore == null)
                    imageCore = LoadingImages.GetImage(ProgressPanel.LookAndFeel, true, ProgressPanel.ScaleDPI == CYMENEX.Utils.DPI.ScaleHelper.NoScale ? ScaleUtils.ScaleFactor.Width : ProgressPanel.ScaleDPI.ScaleFactorHorz);
                return imageCore;
            }
        }
        public ProgressPanel ProgressPanel { get; set; }
        /// <summary>
        /// Same cleanup as Dispose, but the finalizer stays registered and the lazy getters rebuild
        /// the state.
        /// </summary>
        public void Reset()
        {
            Dispose(true);
        }
        protected virtual void Dispose(bool disposing)
        {

            if (disposing && animatorCore != null)
            {

            if (animatorCore is DotAnimator)
                (animatorCore as DotAnimator).Invalidate -= new EventHandler(OnInvalidate);

                animatorCore.StopAnimation();
                animatorCore.Dispose();
            }
            // Runs whether or not disposing is true.
            LoadingImages.DisposeImage(ref imageCore);
            animatorCore = null;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
