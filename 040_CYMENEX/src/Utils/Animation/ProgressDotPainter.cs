/*
 * Holds per-dot motion settings for a progress-dot animation and paints a waiting indicator made
 * of a skinned background, a caption and description, and an animated image.
 * DotAnimatorPainter.DrawObject runs one fixed sequence: it merges the appearances, computes the
 * animator's bounds, and then draws the background, the text and the animation in that order, each
 * layer over the last. Every drawing step reads its rectangles from the animator's ViewInfo, so
 * the layout computed there is state shared by all of them. BaseProgressDotPainter passes the args
 * on to a DrawProgressDot hook, which draws nothing until a subclass overrides it.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.Animation
{
    public class BaseProgressDotInfoArgs : ObjectInfoArgs
    {
        /// <summary>
        /// A fixed distance of 100, exposed to subclasses only through ScalingDistance.
        /// </summary>
        const int scalingDistance = 100;

        internal double Acceleration
        {
            get;
            set;
        }
        internal double AccelerationTime
        {
            get;
            set;
        }
        internal bool AllowDraw
        {
            get;
            set;
        }
        internal Color Color
        {
            get;
            set;
        }
        internal double InitialSpeed
        {
            get;
            set;
        }

        internal Image Image
        {
            get;
            set;
        }

        protected int ScalingDistance
        {
            get { return scalingDistance; }
        }

        internal double Period
        {
            get;
            set;
        }

        /// <summary>
        /// Color starts as white. AllowDraw, Period and AccelerationTime keep their defaults
        /// (false, 0, 0) until a subclass or caller sets them.
        /// </summary>
        public BaseProgressDotInfoArgs(double acceleration, double initialSpeed, Image image)
        {
            Acceleration = acceleration;
            InitialSpeed = initialSpeed;
            Color = Color.White;
            Image = image;
        }
        
        /// <summary>
        /// Empty hooks: subclasses override Calc to place the dot for a frame and CalcPeriod to set
        /// Period from the bounds.
        /// </summary>
        public virtual void Calc(Rectangle bounds, double frameCount)
        {
        }

        public virtual void CalcPeriod(Rectangle bounds)
        {
            
        }
    }


    public class DotAnimatorPainter : WaitingIndicatorSkinPainter
    {
        private DotAnimator animatorCore;

        /// <summary>
        /// Initializes a new instance of the <see cref="DotAnimatorPainter"/> class.
        /// </summary>
        /// <param name="animator">The animator.</param>
        public DotAnimatorPainter(DotAnimator animator, ISkinProvider provider)
            : base(provider)
        {
            animatorCore = animator;
        }

        /// <summary>
        /// Gets or sets the animator.
        /// </summary>
        /// <value>The animator.</value>
        public DotAnimator Animator
        {
            get { return animatorCore; }
            set { animatorCore = value; }
        }

        /// <summary>
        /// Draws the indicator.
        /// </summary>
        /// <param name="e">The <see cref="ObjectInfoArgs"/> instance containing the event data.</param>
        public override void DrawObject(ObjectInfoArgs e)
        {
            // The appearances are merged before any drawing, so that the caption and description
            // below paint with the combined settings.
            var defViewInfo = Animator.ViewInfo;
            UpdatePaintAppearance(defViewInfo);

            // Animator.Bounds must be set here, before DrawBackground, because the background
            // rectangle is inflated from it.
            Animator.Bounds = Animator.ViewInfo.CalcBounds(e.Cache, e.Bounds);
            DrawBackground(e);
            DrawContent(e);
            DrawAnimation(e);
        }

        /// <summary>
        /// Draws the background.
        /// </summary>
        /// <param name="e">The <see cref="ObjectInfoArgs"/> instance containing the event data.</param>
        protected virtual void DrawBackground(ObjectInfoArgs e)
        {
            // The background is skipped entirely when the indicator properties turn it off.
            if (!((IWaitingIndicatorProperties)Animator.BaseProperties).AllowBackground) return;
            Rectangle r = Animator.Bounds;
            SkinElement skin = GetWindow();
            // The window is padded by 10 plus the skin's radius grow on each side. For example, a
            // grow of 4 widens the rectangle by 14 per side, 28 in total.
            int grow = GetContentRadiusGrow(skin);
            r.Inflate(10 + grow, 10 + grow);
            ObjectPainter.DrawObject(e.Cache, SkinElementPainter.Default, new SkinElementInfo(skin, r));
        }

        /// <summary>
        /// Draws the animation.
        /// </summary>
        /// <param name="e">The <see cref="ObjectInfoArgs"/> instance containing the event data.</param>
        protected virtual void DrawAnimation(ObjectInfoArgs e)
        {
            // Drawn last so that the animated item lies on top of the background and the text.
            Animator.DrawAnimatedItem(e.Cache, Animator.ViewInfo.ImageBounds);
        }

        /// <summary>
        /// Draws the content.
        /// </summary>
        /// <param name="e">The <see cref="ObjectInfoArgs"/> instance containing the event data.</param>
        protected virtual void DrawContent(ObjectInfoArgs e)
        {
            BaseWaitingIndicatorInfo viewInfo = Animator.ViewInfo;

            // Caption and description are each drawn only when visible, into the bounds that
            // CalcBounds computed earlier.
            if (Animator.IsCaptionVisible)
                viewInfo.PaintAppearanceCaption.DrawString(e.Cache, ((IWaitingIndicatorProperties)Animator.BaseProperties).Caption, viewInfo.CaptionBounds);
            if (Animator.IsDescriptionVisible)
                viewInfo.PaintAppearanceDescription.DrawString(e.Cache, ((IWaitingIndicatorProperties)Animator.BaseProperties).Description, viewInfo.DescriptionBounds);
        }
        /// <summary>
        /// Fills each of the three paint appearances from the properties' appearance and its
        /// matching default.
        /// </summary>
        private void UpdatePaintAppearance(BaseWaitingIndicatorInfo viewInfo)
        {
            AppearanceHelper.Combine(viewInfo.PaintAppearance, Animator.BaseProperties.Appearance, DefaultAppearance);
            AppearanceHelper.Combine(viewInfo.PaintAppearanceCaption, ((IWaitingIndicatorProperties)Animator.BaseProperties).AppearanceCaption, DefaultAppearanceCaption);
            AppearanceHelper.Combine(viewInfo.PaintAppearanceDescription, ((IWaitingIndicatorProperties)Animator.BaseProperties).AppearanceDescription, DefaultAppearanceDescription);
        }

        /// <summary>
        /// Supplies an AppearanceDefault with no values set.
        /// </summary>
        protected override AppearanceDefault CreateDefaultAppearance()
        {
            return new AppearanceDefault();
        }
    }

    /// <summary>
    /// Base class for drawing indicator.
    /// </summary>
    public class BaseProgressDotPainter : ObjectPainter
    {
        public override void DrawObject(ObjectInfoArgs e)
        {
            base.DrawObject(e);
            // The "as" cast passes null to DrawProgressDot when e is not a
            // BaseProgressDotInfoArgs.
            DrawProgressDot(e.Cache, e as BaseProgressDotInfoArgs);
        }

        public virtual void DrawProgressDot(GraphicsCache cache, BaseProgressDotInfoArgs info) { }
    }
}
