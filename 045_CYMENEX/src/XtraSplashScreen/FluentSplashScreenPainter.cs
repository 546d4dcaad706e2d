/*
 * Paints a fluent splash screen from view info that has already been laid out, and provides the
 * loading animations it shows. The painter draws title, subtitle, both footers, logo and loading
 * indicator in that order, each at a rectangle read from the view info, using the view info's
 * appearances and animator. FluentLoadingAnimator animates an image whose frame count and delay
 * are read from the default skin's big loading element, and EmptyFluentLoadingAnimator draws
 * nothing. FluentPointAnimator has no image and instead draws a row of white dots whose opacity
 * follows a cosine wave driven by animation ticks.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Animation;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.Text;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.Controls;

namespace CYMENEX.XtraSplashScreen {
    /// <summary>
    /// Bundles the cache and view info so every draw step takes a single argument.
    /// </summary>
    public class FluentSplashScreenObjectInfoArgs {
        public FluentSplashScreenObjectInfoArgs(GraphicsCache cache, FluentSplashScreenViewInfo viewInfo) {
            this.viewInfo = viewInfo;
            this.cache = cache;
        }
        private readonly GraphicsCache cache;
        private readonly FluentSplashScreenViewInfo viewInfo;

        public GraphicsCache Cache {
            get { return cache; }
        }

        public FluentSplashScreenViewInfo ViewInfo {
            get { return viewInfo;  }
        }
    }

    public class FluentSplashScreenPainter {
        /// <summary>
        /// Later steps paint over earlier ones wherever their rectangles overlap, so the logo and
        /// loading indicator end up above the text.
        /// </summary>
        public void DrawObject(FluentSplashScreenObjectInfoArgs args) {
            DrawTitle(args);
            DrawSubTitle(args);
            DrawLeftFooter(args);
            DrawRightFooter(args);
            DrawLogo(args);
            DrawLoading(args);
        }

        protected internal void DrawRightFooter(FluentSplashScreenObjectInfoArgs args) {
            args.ViewInfo.PaintAppearanceRightFooter.DrawString(args.Cache, args.ViewInfo.RightFooter, args.ViewInfo.RightFooterBounds);
        }

        protected internal void DrawLeftFooter(FluentSplashScreenObjectInfoArgs args) {
            args.ViewInfo.PaintAppearanceLeftFooter.DrawString(args.Cache, args.ViewInfo.LeftFooter, args.ViewInfo.LeftFooterBounds);
        }

        protected internal void DrawLogo(FluentSplashScreenObjectInfoArgs args) {
            // A null logo skips drawing; in that case CalculateLogoImageBounds also returned early
            // and left LogoBounds empty.
            var logoImage = args.ViewInfo.GetLogoImage(args.Cache);
            if(logoImage == null) return;
            args.Cache.DrawImage(logoImage, args.ViewInfo.LogoBounds);
        }

        protected internal void DrawLoading(FluentSplashScreenObjectInfoArgs args) {
            // With FluentPointAnimator, the first call starts the animation instead of drawing, so
            // the dots first appear on a later repaint.
            args.ViewInfo.Animator.DrawAnimatedItem(args.Cache, args.ViewInfo.LoadingIndicatorBounds);
        }

        protected internal void DrawTitle(FluentSplashScreenObjectInfoArgs args) {
            args.ViewInfo.PaintAppearanceTitle.DrawString(args.Cache, args.ViewInfo.Title, args.ViewInfo.TitleBounds);
        }

        protected internal void DrawSubTitle(FluentSplashScreenObjectInfoArgs args) {
            args.ViewInfo.PaintAppearanceSubtitle.DrawString(args.Cache, args.ViewInfo.Subtitle, args.ViewInfo.SubtitleBounds);
        }
    }

    public class EmptyFluentLoadingAnimator : FluentLoadingAnimator {
        public EmptyFluentLoadingAnimator(Image image) : base(image) {
        }
        /// <summary>
        /// Leaves the loading indicator area blank, although layout still reserves AnimationSize
        /// for it.
        /// </summary>
        public override void DrawAnimatedItem(GraphicsCache cache, Rectangle bounds) {
        }
    }

    public class FluentLoadingAnimator : LoadingAnimator {
        public FluentLoadingAnimator(Image image) : base(image, true) {
        }

        public Image Internal {
            get { return Image; }
        }

        /// <summary>
        /// The view info reads this size to place and centre the loading indicator under the text.
        /// </summary>
        public virtual Size AnimationSize {
            get { return Image.Size; }
        }

        /// <summary>
        /// Frame count and delay come from the default skin provider, not from the splash screen's
        /// look and feel. They reach the base helper through image.Tag, which replaces any Tag the
        /// image already had.
        /// </summary>
        protected override AnimatedImageHelper CreateAnimatedImageHelper(Image image) {
            int count = CommonSkins.GetSkin(DefaultSkinProvider.Default)[CommonSkins.SkinLoadingBig].Properties.GetInteger(CommonSkins.OptFrameCount);
            int delay = CommonSkins.GetSkin(DefaultSkinProvider.Default)[CommonSkins.SkinLoadingBig].Properties.GetInteger(CommonSkins.OptFrameDelay);
            image.Tag = new SkinAnimatedImageParameters(count, delay);
            return base.CreateAnimatedImageHelper(image);
        }
    }

    public class FluentPointAnimator : FluentLoadingAnimator {
        readonly int pointCount;
        readonly Size pointSize;
        readonly int paddingBetweenPoints;

        /// <summary>
        /// No image is passed; CreateAnimatedImageHelper returns null, so the dots are drawn by
        /// hand rather than from frames.
        /// </summary>
        public FluentPointAnimator(int pointCount, int paddingBetweenPoints, Size pointSize) : base(null) {
            this.pointCount = pointCount;
            this.paddingBetweenPoints = paddingBetweenPoints;
            this.pointSize = pointSize;
        }

        /// <summary>
        /// Size.Empty marks the size as not yet computed; the AnimationSize getter fills it on
        /// first use.
        /// </summary>
        Size animationSize = Size.Empty;
        CustomAnimationInfo animationInfo;
        /// <summary>
        /// Written by OnImageAnimation and read by DrawAnimatedItem as the cosine phase. It is zero
        /// at the start and only grows more negative as ticks elapse.
        /// </summary>
        double Progress;

        /// <summary>
        /// Animation is allowed only after the first DrawAnimatedItem call has set
        /// AnimationInProgress.
        /// </summary>
        protected override bool CanAnimateCore {
            get { return AnimationInProgress; }
        }

        protected override AnimatedImageHelper CreateAnimatedImageHelper(Image image) {
            return null;
        }

        public override void StopAnimation() {
            base.StopAnimation();
            XtraAnimator.Current.Animations.Remove(animationInfo);
        }

        public override Size AnimationSize {
            get {
                if(animationSize == Size.Empty) {
                    // The padding after the last dot is subtracted. Example: 3 dots 8 px wide with
                    // 4 px padding give 3 * (8 + 4) - 4 = 32 by 8.
                    animationSize = new Size(pointCount * (pointSize.Width + paddingBetweenPoints) - paddingBetweenPoints, pointSize.Height);
                }
                return animationSize;
            }
        }

        public override void DrawAnimatedItem(GraphicsCache cache, Rectangle bounds) {
            if(IsInDelayAnimation) return;
            // The first draw only starts the animation and sets the flag; painting begins with the
            // next call.
            if(!AnimationInProgress) {
                StartAnimation();
                SetAnimationInProgress(true);
            } else {
                // Graphics state is saved and restored in finally, so changes made while filling
                // cannot leak into later painting, even if an exception is thrown.
                GraphicsState state = cache.Graphics.Save();
                try {
                    int pointSpace = paddingBetweenPoints + pointSize.Width;
                    for(int i = 0; i < pointCount; i++) {
                        // position lies between 0 and 1, and each dot lags by π·i/pointCount, so
                        // alpha runs from 55 to 255. Example: with Progress 0 and 4 dots, dot 0
                        // gives cos 0 = 1 → alpha 55, and dot 2 gives cos(π/2) = 0 → position 0.5
                        // → alpha 155.
                        var position = (Math.Cos(Math.PI * Progress + Math.PI * (i / (double)pointCount)) + 1) / 2;
                        cache.FillEllipse(Color.FromArgb((int)Math.Round(255 - 200 * position), Color.White),
                            new Rectangle(bounds.X + i * pointSpace, bounds.Y, pointSize.Width, pointSize.Height));
                    }
                }
                finally {
                    cache.Graphics.Restore(state);
                }
            }
        }

        protected override void OnImageAnimation(BaseAnimationInfo info) {
            if(!AnimationInProgress) return;
            var timePassed = info.CurrentTick - info.BeginTick;
            // Elapsed ticks become whole frames through the int cast, are negated and are divided
            // by FrameCount. Example: 125 ticks at DeltaTick 10 give 12 frames; with FrameCount 24
            // that is -0.5, a phase shift of -π/2. RaiseInvalidate then triggers the repaint that
            // draws it.
            Progress = -(int)(timePassed / info.DeltaTick) / (double)info.FrameCount;
            RaiseInvalidate();
        }
    }
}
