/*
 * Lays out and paints a waiting indicator made of a ring beside a caption and description.
 * RingAnimatorInfo creates a RingAnimator with a square ring sized from the diameter property, and
 * a RingAnimatorPainter to draw it. CalcBounds fits ring and text into the padded control bounds
 * and stores the caption, description and image rectangles, while GetBestSize measures the size
 * that content needs.
 */
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
using System;
using System.Drawing;

namespace CYMENEX.Utils.Animation {
    using System.Drawing.Text;

    public class RingAnimatorPainter : DotAnimatorPainter {
        public RingAnimatorPainter(DotAnimator animator, ISkinProvider skinProvider) : base(animator, skinProvider) { }

        /// <summary>
        /// Anti-aliasing is forced only for autonomous animators; the previous hint is saved first
        /// and restored after base drawing, so the shared cache keeps its own setting.
        /// </summary>
        protected override void DrawContent(ObjectInfoArgs e) {
            var hint = e.Cache.TextRenderingHint;
            if (Animator.Autonomous)
                e.Cache.TextRenderingHint = TextRenderingHint.AntiAlias;
            base.DrawContent(e);
            e.Cache.TextRenderingHint = hint;
        }
    }

    public class RingAnimatorInfo : BaseDotAnimatorInfo {
        public RingAnimatorInfo(IWaitingIndicatorProperties properties, AsyncSkinInfo skinInfo) : base(properties, skinInfo) { }

        public RingAnimatorInfo(IWaitingIndicatorProperties properties, AsyncSkinInfo skinInfo, bool isAutonome) : base(properties, skinInfo, isAutonome) { }

        protected override DotAnimator CreateAnimator() {
            RingAnimator animator = new RingAnimator();
            // The as-cast gives null for any other properties type, so ring-specific properties
            // are required here.
            RingWaitingIndicatorProperties properties = Properties as RingWaitingIndicatorProperties;
            animator.RingSize = new Size(properties.RingAnimationDiameter, properties.RingAnimationDiameter);
            return animator;
        }
        protected override WaitingIndicatorPainter CreatePainter(AsyncSkinInfo info) {
            return new RingAnimatorPainter(Animator, info.LookAndFeel);
        }
        /// <summary>
        /// The ring-to-text gap counts only when a caption or description is shown, so a lone ring
        /// gets no trailing space.
        /// </summary>
        bool UseRingToTextInterval { get { return Animator.IsCaptionVisible || Animator.IsDescriptionVisible; } }
        /// <summary>
        /// Hides the base member with the animator typed as RingAnimator, or null for another
        /// animator type.
        /// </summary>
        new RingAnimator RingAnimator { get { return Animator as RingAnimator; } }

        public override Rectangle CalcBounds(GraphicsCache cache, Rectangle controlBounds) {
            // Empty bounds return unchanged, and no caption, description or image rectangles are
            // set.
            if (controlBounds.IsEmpty)
                return controlBounds;
            Rectangle result = new Rectangle();
            var padding = Animator.BaseProperties.Padding;
            controlBounds = new Rectangle(
                controlBounds.X + padding.Left,
                controlBounds.Y + padding.Top,
                controlBounds.Width - padding.Horizontal,
                controlBounds.Height - padding.Vertical);
            // Text gets a base gap of 2, plus the caption-to-description distance when that
            // interval applies.
            int textInterval = UseCaptionToDescriptionInterval ? ((IWaitingIndicatorProperties)RingAnimator.Properties).CaptionToDescriptionDistance + 2 : 2;
            int ringToTextInterval = UseRingToTextInterval ? ((IWaitingIndicatorProperties)RingAnimator.Properties).ImageToTextDistance : 0;
            // Text may use whatever width remains after the ring and its gap; for example, 200
            // wide with ring 40 and gap 10 leaves 150.
            int captionWidth = controlBounds.Width - RingAnimator.RingSize.Width - ringToTextInterval;
            Size captionSize = GetCaptionSize(cache, captionWidth);
            Size descriptionSize = GetDescriptionSize(cache, captionWidth);
            int height = captionSize.Height + descriptionSize.Height + textInterval;
            captionWidth = Math.Max(captionSize.Width, descriptionSize.Width);
            Size txtSize = new Size(captionWidth, height);
            // With text 120 wide, the content is 40+120+10 = 170 wide and as tall as the taller of
            // the ring and the text block.
            result.Size = new Size(RingAnimator.RingSize.Width + captionWidth + ringToTextInterval,
                Math.Max(RingAnimator.RingSize.Height, height));
            controlBounds.X += Properties.ImageOffset;
            controlBounds.Width -= Properties.ImageOffset;
            result = PlacementHelper.Arrange(result.Size, controlBounds, ((IDotWaitingIndicatorProperties)RingAnimator.Properties).ContentAlignment);
            // The text block sits at the right of the content and the ring at its left; the
            // caption takes the block's top-left, and the description takes its bottom-left,
            // rounding up.
            Rectangle descriptionRect = PlacementHelper.Arrange(txtSize, result, ContentAlignment.MiddleRight);
            CaptionBounds = PlacementHelper.Arrange(captionSize, descriptionRect, ContentAlignment.TopLeft);
            DescriptionBounds = PlacementHelper.Arrange(descriptionSize, descriptionRect, ContentAlignment.BottomLeft, RoundMode.Up);
            ImageBounds = PlacementHelper.Arrange(RingAnimator.RingSize, result, ContentAlignment.MiddleLeft);
            return result;
        }
        public override Size GetBestSize(DPI.ScaleHelper scaleDpi, int maxWidth = 0) {
            Size result = Size.Empty;
            var cache = GraphicsInfo.Default.AddGraphicsCache(null, scaleDpi);
            try {
                // A maxWidth of zero is passed to measuring as is; otherwise the ring width and
                // any ring-to-text distance are subtracted first.
                if (maxWidth != 0)
                    maxWidth = maxWidth - RingAnimator.RingSize.Width - (UseRingToTextInterval ? ((IWaitingIndicatorProperties)RingAnimator.Properties).ImageToTextDistance : 0);
                Size captionSize = GetCaptionSize(cache, maxWidth);
                Size descriptionSize = GetDescriptionSize(cache, maxWidth);

                int textInterval = UseCaptionToDescriptionInterval ? ((IWaitingIndicatorProperties)RingAnimator.Properties).CaptionToDescriptionDistance : 0;
                int height = captionSize.Height + descriptionSize.Height + textInterval;
                int width = Math.Max(captionSize.Width, descriptionSize.Width);
                Size txtSize = new Size(width, height);

                // Here the extra 2 goes on the ring gap instead: ring 40, text 120, distance 10
                // and offset 0 give width 172 before padding.
                int ringToTextInterval = UseRingToTextInterval ? ((IWaitingIndicatorProperties)RingAnimator.Properties).ImageToTextDistance + 2 : 2;

                result = new Size(RingAnimator.RingSize.Width + width + ringToTextInterval + Properties.ImageOffset, Math.Max(RingAnimator.RingSize.Height, height));
                result.Width = result.Width + ((IDotWaitingIndicatorProperties)RingAnimator.Properties).Padding.Horizontal;
                result.Height = result.Height + ((IDotWaitingIndicatorProperties)RingAnimator.Properties).Padding.Vertical;
            } finally {
                // The cache is released even if measuring throws.
                GraphicsInfo.Default.ReleaseGraphics();
            }
            return result;
        }
    }
}
