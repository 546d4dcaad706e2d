/*
 * Lays out a progress panel: the animation image sits at the left of the padded content area, with
 * the caption and description stacked to its right and centered vertically. CalcRects fills the
 * image, caption, description and union rectangles. When a label is shown, it shifts them together
 * according to the panel's ContentAlignment, then mirrors them for right-to-left. Text is measured
 * with cached appearances inside EnsureGraphics, which supplies a temporary Graphics when none is
 * attached. The same measurements feed PreferredWidth and PreferredHeight for auto-sizing, while
 * OriginalSize keeps the size used for non-auto axes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.LookAndFeel;

namespace CYMENEX.XtraWaitForm {
    public class ProgressPanelViewInfo : BaseStyleControlViewInfo {
        /// <summary>
        /// Baseline size for axes that are not auto-sized. It is captured in the constructor and
        /// updated per axis by UpdateOriginalSize.
        /// </summary>
        private Size originalSizeCore;
        private Rectangle imageBounds;
        private Rectangle captionBounds;
        private Rectangle descriptionBounds;
        /// <summary>
        /// Union of image, caption and description bounds; it is used to align the whole group
        /// inside ContentRect.
        /// </summary>
        private Rectangle contentBoundRect;
        /// <summary>
        /// Lazily built appearances, cleared by UpdateStyle so the next access rebuilds them.
        /// </summary>
        private AppearanceObject captionPaintAppearanceCore;
        private AppearanceObject descriptionPaintAppearance;

        public ProgressPanelViewInfo(BaseStyleControl control)
            : base(control) {
            // Takes the control's size at construction as the baseline for non-auto axes.
            OriginalSize = OwnerControl.Size;
        }
        /// <summary>
        /// Example: bounds 200x50 with padding 10 on each side gives (10,10,180,30). Width and
        /// height are clamped at 0 when the padding exceeds the bounds.
        /// </summary>
        protected override void CalcContentRect(Rectangle bounds) {
            Padding padding = OwnerControl.Padding;
            Rectangle rectangle = bounds;
            rectangle.X += padding.Left;
            rectangle.Y += padding.Top;
            rectangle.Width = Math.Max(rectangle.Width - padding.Horizontal, 0);
            rectangle.Height = Math.Max(rectangle.Height - padding.Vertical, 0);
            fContentRect = rectangle;
        }
        /// <summary>
        /// The order matters: the union rectangle needs the three element bounds first, and the
        /// offset must be applied to all four before any right-to-left mirroring.
        /// </summary>
        protected override void CalcRects() {
            base.CalcRects();
            imageBounds = CalcImageBounds();
            captionBounds = CalcCaptionBounds(GInfo.Graphics);
            descriptionBounds = CalcDescriptionBounds(GInfo.Graphics);
            contentBoundRect = CalcContentBoundRect();
            // With no label, the image is already centered by CalcImageBounds, so no alignment
            // shift is applied.
            if(AnyLabelSpecified) {
                Point offset = CalcContentElementOffset();
                imageBounds.Offset(offset);
                captionBounds.Offset(offset);
                descriptionBounds.Offset(offset);
                contentBoundRect.Offset(offset);
            }
            // Only the three drawn rectangles are mirrored; contentBoundRect keeps its
            // left-to-right position.
            if(RightToLeft) {
                imageBounds = RotateRect(ImageBounds, ContentRect);
                captionBounds = RotateRect(CaptionBounds, ContentRect);
                descriptionBounds = RotateRect(DescriptionBounds, ContentRect);
            }
        }
        /// <summary>
        /// The left edge extends back by ImageHorzOffset so that the image's leading gap is part of
        /// the aligned group. X, Width and Height are clamped at 0.
        /// </summary>
        protected Rectangle CalcContentBoundRect() {
            Rectangle result = Rectangle.Empty;
            result.X = Math.Max(0, ImageBounds.X - ImageHorzOffset);
            result.Y = Math.Min(ImageBounds.Y, Math.Min(CaptionBounds.Y, DescriptionBounds.Y));
            result.Width = Math.Max(0, Math.Max(ImageBounds.Right, Math.Max(CaptionBounds.Right, DescriptionBounds.Right)) - result.X);
            result.Height = Math.Max(0, Math.Max(ImageBounds.Bottom, Math.Max(CaptionBounds.Bottom, DescriptionBounds.Bottom)) - result.Y);
            return result;
        }
        protected Point CalcContentElementOffset() {
            // The shift is the location PlacementHelper.Arrange returns for the union's size
            // inside ContentRect under the panel's ContentAlignment, minus the union's current
            // location.
            return CalcContentElementOffset(ContentBoundRect, ContentRect, OwnerControl.ContentAlignment);
        }
        /// <summary>
        /// Keeps the distance from the left edge of bounds as the distance from its right edge.
        /// Example: bounds X 10 width 180 (Right 190), rect X 20 width 30: 190 - 10 - 30 = 150.
        /// </summary>
        static Rectangle RotateRect(Rectangle rect, Rectangle bounds) {
            Rectangle result = rect;
            result.X = bounds.Right - (rect.Left - bounds.Left) - rect.Width;
            return result;
        }
        static Point CalcContentElementOffset(Rectangle contentRect, Rectangle bounds, ContentAlignment alignment) {
            Point location = PlacementHelper.Arrange(contentRect.Size, bounds, alignment, RoundMode.Standard).Location;
            return new Point(location.X - contentRect.X, location.Y - contentRect.Y);
        }
        public Rectangle ImageBounds { get { return imageBounds; } }
        public Rectangle CaptionBounds { get { return captionBounds; } }
        public Rectangle DescriptionBounds { get { return descriptionBounds; } }
        public Rectangle ContentBoundRect { get { return contentBoundRect; } }
        public Size OriginalSize { get { return originalSizeCore; } set { originalSizeCore = value; } }
        /// <summary>
        /// Auto-sized axes keep their stored value, since their size comes from CalcPreferredSize
        /// instead.
        /// </summary>
        protected internal virtual void UpdateOriginalSize(Size size) {
            if(!OwnerControl.AutoWidth)
                originalSizeCore.Width = size.Width;
            if(!OwnerControl.AutoHeight)
                originalSizeCore.Height = size.Height;
        }
        protected override BorderPainter GetBorderPainterCore() {
            // A Default border style, or a missing ProgressPanel owner, draws no border.
            if(OwnerControl == null || OwnerControl.BorderStyle == BorderStyles.Default)
                return EmptyBorderPainter.Instance;
            return base.GetBorderPainterCore();
        }
        /// <summary>
        /// Without a description, the caption is centered alone. Example: ContentRect top 10 height
        /// 30, caption height 16: 15 - 8 + 10 = 17. Otherwise caption, gap and description are
        /// centered as one block, raised by 1 and clamped so the block never starts above
        /// ContentRect.Top.
        /// </summary>
        protected internal virtual Point GetCaptionCorner(Graphics g) {
            if (!ShouldDrawDescription)
                return new Point(GetTextOffsetX(), ContentRect.Height / 2 - GetCaptionSize().Height / 2 + ContentRect.Top);
            int height = GetCaptionSize().Height + GetDescriptionSize().Height + CaptionToDescriptionDistance;
            return new Point(GetTextOffsetX(), ContentRect.Top + Math.Max((ContentRect.Height - height) / 2 - 1, 0));
        }
        /// <summary>
        /// Without a caption, the description is centered alone. Otherwise it sits below the
        /// caption's corner by the caption height plus the scaled gap.
        /// </summary>
        protected virtual Point GetDescriptionCorner(Graphics g) {
            if (!ShouldDrawCaption)
                return new Point(GetTextOffsetX(), ContentRect.Height / 2 - GetDescriptionSize().Height / 2 + ContentRect.Top);
            Point captionCorner = GetCaptionCorner(g);
            return new Point(GetTextOffsetX(), captionCorner.Y + GetCaptionSize().Height + CaptionToDescriptionDistance);
        }
        protected virtual Rectangle CalcCaptionBounds(Graphics graphics) {
            Rectangle result = new Rectangle(GetCaptionCorner(graphics), GetCaptionSize());
            // Clipping to ContentRect keeps the caption out of the padding.
            return Rectangle.Intersect(ContentRect, result);
        }
        protected virtual Rectangle CalcDescriptionBounds(Graphics graphics) {
            // The unclipped rectangle is measured against the control's full width from its X;
            // only then is it cut to ContentRect.
            return Rectangle.Intersect(ContentRect, CalcDescriptionClipRectangle(graphics));
        }
        protected Rectangle CalcImageBounds() {
            var result = GetImageBounds();
            // Without labels, the image is centered horizontally. Example: ContentRect left 10
            // width 180, image width 40: 90 - 20 + 10 = 80.
            if(!AnyLabelSpecified)
                return new Rectangle(ContentRect.Width / 2 - ImageWidth / 2 + ContentRect.Left, result.Y, result.Width, result.Height);
            return result;
        }
        public bool AnyLabelSpecified {
            get {
                return ShouldDrawCaption || ShouldDrawDescription;
            }
        }
        public string Caption {
            get {
                // Only a null caption falls back to the default. An empty string stays empty, so
                // ShouldDrawCaption turns false and the label is hidden.
                return GetOwnerControlProperty(x => x.Caption, () => ProgressPanel.DefaultCaption);
            }
        }
        public string Description {
            get {
                return GetOwnerControlProperty(x => x.Description, () => ProgressPanel.DefaultDescription);
            }
        }
        public bool ShouldDrawCaption {
            get {
                // Needs a ProgressPanel owner, ShowCaption on, and non-empty text; all three are
                // checked in that order.
                return OwnerControl != null
                    && OwnerControl.ShowCaption
                    && !string.IsNullOrEmpty(Caption);
            }
        }
        public bool ShouldDrawDescription {
            get {
                return OwnerControl != null
                    && OwnerControl.ShowDescription
                    && !string.IsNullOrEmpty(Description);
            }
        }
        public void UpdateStyle() {
            // Marks the layout for recalculation and drops both cached appearances, so changed
            // appearances or RightToLeft take effect on the next access.
            IsReady = false;
            captionPaintAppearanceCore = null;
            descriptionPaintAppearance = null;
        }
        public AppearanceObject CaptionPaintAppearance {
            get {
                // Built once from the panel's caption appearance merged over its default, with
                // RightToLeft taken at creation time.
                if(captionPaintAppearanceCore == null) {
                    captionPaintAppearanceCore = new FrozenAppearance();
                    captionPaintAppearanceCore.TextOptions.RightToLeft = RightToLeft;
                    AppearanceHelper.Combine(captionPaintAppearanceCore, new AppearanceObject[] { OwnerControl.AppearanceCaption }, OwnerControl.DefaultAppearanceCaption);
                }
                return captionPaintAppearanceCore;
            }
        }
        public AppearanceObject DescriptionPaintAppearance {
            get {
                if(descriptionPaintAppearance == null) {
                    descriptionPaintAppearance = new FrozenAppearance();
                    descriptionPaintAppearance.TextOptions.RightToLeft = RightToLeft;
                    AppearanceHelper.Combine(descriptionPaintAppearance, new AppearanceObject[] { OwnerControl.AppearanceDescription }, OwnerControl.DefaultAppearanceDescription);
                }
                return descriptionPaintAppearance;
            }
        }
        public Brush GetLabelForeBrush(AppearanceObject appearance) {
            // An empty fore color resolves through the form's transparency manager, or the panel
            // itself when the form does not implement one.
            return EnsureGraphics(() => {
                if(appearance.ForeColor.IsEmpty) {
                    var transparencyManagerProvider = ITransparentBackgroundManagerImplementer;
                    return GInfo.Cache.GetSolidBrush(transparencyManagerProvider.GetForeColor(OwnerControl));
                }
                return GInfo.Cache.GetSolidBrush(appearance.ForeColor);
            });
        }
        protected Rectangle CalcDescriptionClipRectangle(Graphics graphics) {
            Point topLeftPt = GetDescriptionCorner(graphics);
            return new Rectangle(topLeftPt, CalcDescriptionClipRectSize(topLeftPt));
        }
        protected Size CalcDescriptionClipRectSize(Point topLeftPt) {
            // The width limit is the control's full width minus the text's X, clamped at 0, not
            // the ContentRect width.
            int maxWidth = Math.Max(OwnerControl.Width - topLeftPt.X, 0);
            return EnsureGraphics(() => DescriptionPaintAppearance.CalcTextSizeInt(GInfo.Cache, Description, maxWidth));
        }
        protected internal Size GetCaptionSize() {
            // With AutoWidth, 0 is passed instead of the space right of the text, since the
            // panel's width is then derived from this measurement.
            int maxWidth = OwnerControl.AutoWidth ? 0 : Math.Max(0, ContentRect.Right - GetTextOffsetX());
            return EnsureGraphics(() => CaptionPaintAppearance.CalcTextSizeInt(GInfo.Cache, Caption, maxWidth));
        }
        protected internal Size GetDescriptionSize() {
            int maxWidth = OwnerControl.AutoWidth ? 0 : Math.Max(0, ContentRect.Right - GetTextOffsetX());
            return EnsureGraphics(() => DescriptionPaintAppearance.CalcTextSizeInt(GInfo.Cache, Description, maxWidth));
        }
        internal Size CalcPreferredSize() {
            // Each axis is chosen on its own: measured size when auto, stored OriginalSize
            // otherwise.
            int height = OwnerControl.AutoHeight ? PreferredHeight : OriginalHeight;
            return new Size(OwnerControl.AutoWidth ? PreferredWidth : OriginalWidth, height);
        }
        /// <summary>
        /// These owner distances pass through ScaleInteger before use in any layout arithmetic.
        /// </summary>
        protected internal int AnimationToTextDistance { get { return ScaleInteger(OwnerControl.AnimationToTextDistance); } }
        protected internal int ImageHorzOffset { get { return ScaleInteger(OwnerControl.ImageHorzOffset); } }
        protected internal int CaptionToDescriptionDistance { get { return ScaleInteger(OwnerControl.CaptionToDescriptionDistance); } }
        protected int PreferredHeight {
            get {
                // Example: image height 40, caption 16, description 14, gap 4: max(40, 34) = 40,
                // plus padding 10 and 10 plus 2 gives 62. The description height and gap are added
                // even when a label is hidden.
                return Math.Max(ImageHeight, GetCaptionSize().Height + GetDescriptionSize().Height + CaptionToDescriptionDistance) +
                    OwnerControl.Padding.Top + OwnerControl.Padding.Bottom + 2;
            }
        }
        protected int PreferredWidth {
            get {
                // Example: widest text 100, image 40, offset 5, distance 8, padding 10 and 10,
                // plus 2 gives 175.
                return Math.Max(GetCaptionSize().Width, GetDescriptionSize().Width) + ImageWidth + ImageHorzOffset
                    + AnimationToTextDistance + OwnerControl.Padding.Left + OwnerControl.Padding.Right + 2;

            }
        }
        protected int OriginalWidth { get { return OriginalSize.Width; } }
        protected int OriginalHeight { get { return OriginalSize.Height; } }
        protected int GetHeight() {
            if (!OwnerControl.AutoHeight)
                return OriginalHeight;
            return CalcPreferredSize().Height;
        }
        protected int GetWidth() {
            if(!OwnerControl.AutoWidth)
                return OriginalWidth;
            return CalcPreferredSize().Width;
        }
        internal Color GetForeColor() {
            return ITransparentBackgroundManagerImplementer.GetForeColor(OwnerControl);
        }
        CYMENEX.LookAndFeel.ITransparentBackgroundManager ITransparentBackgroundManagerImplementer {
            get {
                // Falls back to the panel when the hosting form does not implement the
                // transparency interface or when there is no form.
                var transparencyManagerProvider = OwnerControl.FindForm() as CYMENEX.LookAndFeel.ITransparentBackgroundManager;
                return transparencyManagerProvider ?? OwnerControl;
            }
        }
        protected internal virtual int ImageWidth {
            get {
                // Image size comes from the animation helper's current image, so layout follows
                // whichever animator image is active.
                return OwnerControl.AnimationHelper.Image.Size.Width;
            }
        }
        protected internal virtual int ImageHeight {
            get {
                return OwnerControl.AnimationHelper.Image.Size.Height;
            }
        }
        protected int GetTextOffsetX() {
            // Example: ContentRect left 10, offset 5, image 40, distance 8 gives text starting at
            // X 63.
            return ImageWidth + ImageHorzOffset + AnimationToTextDistance + ContentRect.Left;
        }
        protected Rectangle GetImageBounds() {
            // The image is vertically centered, offset from the left by ImageHorzOffset, and
            // clipped to ContentRect.
            return Rectangle.Intersect(new Rectangle(ImageHorzOffset + ContentRect.Left,
                                                    ContentRect.Height / 2 - ImageHeight / 2 + ContentRect.Top,
                                                    ImageWidth,
                                                    ImageHeight), ContentRect);
        }
        public new ProgressPanel OwnerControl {
            get {
                // Yields null when the owner is not a ProgressPanel, which is why several members
                // check for null.
                return base.OwnerControl as ProgressPanel;
            }
        }
        /// <summary>
        /// Returns the owner's value, or the fallback's result when there is no owner or the value
        /// is null.
        /// </summary>
        TProperty GetOwnerControlProperty<TProperty>(Func<ProgressPanel, TProperty> getValue, Func<TProperty> nullValueFallback = null) where TProperty : class {
            TProperty result;
            result = null;
            if(OwnerControl != null)
                result = getValue(OwnerControl);
            if(result == null && nullValueFallback != null)
                result = nullValueFallback();
            return result;
        }
        T EnsureGraphics<T>(Func<T> getResult) {
            T result;
            bool graphicsWasCreated = false;
            // Only the call that attaches a Graphics releases it. Nested measurement calls reuse
            // it, and the finally block frees it even when measurement throws.
            if(GInfo.Graphics == null) {
                GInfo.AddGraphics(null, OwnerControl?.ScaleDPI);
                graphicsWasCreated = true;
            }
            try {
                result = getResult();
            }
            finally {
                if(graphicsWasCreated)
                    GInfo.ReleaseGraphics();
            }

            return result;
        }
    }
}
