/*
 * Measures, lays out and supplies paint data for one content block of a step progress bar item: an
 * optional image stacked above a caption and a description. Callers measure first with
 * CalcBestSize or CalcMinSize, then call CalcViewInfo, which places the three parts top to bottom
 * inside the given bounds using those measured sizes; RotateRects can then remap every rectangle
 * against owner bounds. Caption and description text are measured and drawn by one text worker
 * each, chosen as HTML or plain in PrecalcViewInfo. Paint appearance is merged lazily from block,
 * item, position-specific and control-level appearances plus skin and font defaults, and is
 * rebuilt only after SetAppearanceDirty.
 */
namespace CYMENEX.XtraEditors.ViewInfo {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using CYMENEX.LookAndFeel;
    using CYMENEX.Skins;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Design;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Extensions;
    using CYMENEX.Utils.Text;
    using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.XtraEditors.Helpers;

    /// <summary>
    /// Also acts as the image provider for HTML text by forwarding image lookups to the owner
    /// control's HtmlImages collection.
    /// </summary>
    public class StepProgressBarItemContentBlockViewInfo
        : IStringSvgImageProvider, IStringImageProvider {
        readonly StepProgressBarItemContentBlock block;
        Rectangle bounds;
        Size bestSize;
        Size minSize;
        Rectangle captionBounds;
        Size captionBestSize;
        Rectangle descriptionBounds;
        Size descriptionBestSize;
        Rectangle imageBounds;
        Size imageBestSize;
        readonly StepProgressBarContentBlockAppearance paintAppearance;
        /// <summary>
        /// Starts true so the first read of PaintAppearance performs the merge;
        /// UpdatePaintAppearance clears it.
        /// </summary>
        bool paintAppearanceDirty;

        BaseTextWorker captionTextWorker;
        BaseTextWorker descriptionTextWorker;


        public StepProgressBarItemContentBlockViewInfo(StepProgressBarItemContentBlock block) {
            this.block = block;
            bounds = Rectangle.Empty;
            bestSize = Size.Empty;
            minSize = Size.Empty;
            captionBounds = Rectangle.Empty;
            captionBestSize = Size.Empty;
            descriptionBounds = Rectangle.Empty;
            descriptionBestSize = Size.Empty;
            imageBounds = Rectangle.Empty;
            imageBestSize = Size.Empty;
            paintAppearance = CreatePaintAppearance();
            paintAppearanceDirty = true;
            // Both fields share one EmptyTextWorker, so any measuring done before PrecalcViewInfo
            // yields Size.Empty for the text parts.
            captionTextWorker = descriptionTextWorker = new EmptyTextWorker();
        }

        /// <summary>
        /// CalcRects reads captionBestSize, descriptionBestSize and imageBestSize, so CalcBestSize
        /// or CalcMinSize must have run first; otherwise the text rectangles get zero height.
        /// </summary>
        public virtual void CalcViewInfo(Rectangle bounds) {
            this.bounds = bounds;
            CalcRects();
        }

        /// <summary>
        /// Rebuilds both workers from the owner's current AllowHtmlText, so a change to that option
        /// takes effect only after this is called again; it must precede measuring for text sizes
        /// to be non-empty.
        /// </summary>
        public virtual void PrecalcViewInfo() {
            captionTextWorker = CreateCaptionTextWorker();
            descriptionTextWorker = CreateDescriptionTextWorker();
        }

        BaseTextWorker CreateCaptionTextWorker() {
            // Only DefaultBoolean.True selects the HTML worker; False and Default both give the
            // plain worker. The lambdas read caption, appearance and bounds from the view info
            // when invoked, so the worker always sees current values.
            return OwnerControl.AllowHtmlText == DefaultBoolean.True
                ? (BaseTextWorker)new HtmlTextWorker(this
                    , i => i.Block.Caption
                    , i => i.GetActualCaptionPaintAppearance()
                    , i => i.CaptionBounds)
                : new SimpleTextWorker(this
                    , i => i.Block.Caption
                    , i => i.GetActualCaptionPaintAppearance()
                    , i => i.CaptionBounds);
        }

        BaseTextWorker CreateDescriptionTextWorker() {
            return OwnerControl.AllowHtmlText == DefaultBoolean.True
                ? (BaseTextWorker)new HtmlTextWorker(this
                    , i => i.Block.Description
                    , i => i.GetActualDescriptionPaintAppearance()
                    , i => i.DescriptionBounds)
                : new SimpleTextWorker(this
                    , i => i.Block.Description
                    , i => i.GetActualDescriptionPaintAppearance()
                    , i => i.DescriptionBounds);
        }

        void CalcContentBestSizes(int availableWidth) {
            captionBestSize = CalcCaptionTextSize(availableWidth);
            descriptionBestSize = CalcDescriptionTextSize(availableWidth);
            imageBestSize = Block.ImageOptions.GetMaxImageSize();
        }
        /// <summary>
        /// Width comes from GetMaxSize over the three widths; height comes from ApplyIndent over
        /// the three heights and ElementsIndent.
        /// </summary>
        Size CalcSizeCore(Size captionSize, Size descriptionSize, Size imageSize) {
            int maxSize = StepProgressBarLayoutHelper.GetMaxSize(captionSize.Width
                , descriptionSize.Width, imageSize.Width);
            int height = StepProgressBarLayoutHelper.ApplyIndent(ElementsIndent, imageSize.Height, captionSize.Height, descriptionSize.Height);
            return new Size(maxSize, height);
        }

        public Size CalcBestSize() {
            // Measures with an available width of zero.
            return CalcBestSize(0);
        }
        public Size CalcBestSize(int availableWidth) {
            CalcContentBestSizes(availableWidth);
            bestSize = CalcSizeCore(captionBestSize, descriptionBestSize, imageBestSize);
            return bestSize;
        }
        /// <summary>
        /// Keeps the measured heights but zeroes both text widths, so the minimum width rests on
        /// the image width alone. Passing false reuses sizes from the last CalcBestSize, including
        /// one measured at a specific width.
        /// </summary>
        public Size CalcMinSize(bool recalculateContentBestSizes = true) {
            if(recalculateContentBestSizes)
                CalcContentBestSizes(0);
            minSize = CalcSizeCore(new Size(0, captionBestSize.Height)
                , new Size(0, descriptionBestSize.Height), imageBestSize);
            return minSize;
        }

        Size CalcCaptionTextSize(int width) {
            // Both active and inactive caption appearances are passed so the measurement can cover
            // the item in either state.
            return CalcTextSizeCore(captionTextWorker, width, GetAvailableCaptionPaintAppearances());
        }
        AppearanceObject[] GetAvailableCaptionPaintAppearances() {
            return new[] { PaintAppearance.CaptionActive, PaintAppearance.CaptionInactive };
        }
        Size CalcDescriptionTextSize(int width) {
            return CalcTextSizeCore(descriptionTextWorker, width, GetAvailableDescriptionPaintAppearances());
        }
        AppearanceObject[] GetAvailableDescriptionPaintAppearances() {
            return new[] { PaintAppearance.DescriptionActive, PaintAppearance.DescriptionInactive };
        }
        /// <summary>
        /// Max is applied before Min, so MinTextWidth wins when the two conflict: a measured width
        /// of 180 with MaxTextWidth 120 and MinTextWidth 150 becomes 120, then 150. Zero turns
        /// either limit off; height is never clamped.
        /// </summary>
        Size CalcTextSizeCore(ITextCalculationStrategy strategy, int width, params AppearanceObject[] appearances) {
            GraphicsCache cache = ItemViewInfo.ControlViewInfo.GInfo.Cache;
            Size textSize = strategy.CalcTextBestSize(cache, width, appearances);

            StepProgressBarCommonItemOptions options = OwnerControl.ItemOptions;
            // The clamp also runs on an empty text's Size.Empty, so a nonzero MinTextWidth gives
            // an empty text that width with height zero.
            if(options.MaxTextWidth != 0)
                textSize.Width = Math.Min(textSize.Width, options.MaxTextWidth);
            if(options.MinTextWidth != 0)
                textSize.Width = Math.Max(textSize.Width, options.MinTextWidth);
            return textSize;
        }

        /// <summary>
        /// Order matters: the caption's top depends on imageBounds and the description's top on
        /// captionBounds.
        /// </summary>
        protected virtual void CalcRects() {
            imageBounds = CalcImageBounds();
            captionBounds = CalcCaptionBounds();
            descriptionBounds = CalcDescriptionBounds();

            GraphicsCache cache = ItemViewInfo.ControlViewInfo.GInfo.Cache;
            // The workers are measured again against the final rectangles; the returned sizes are
            // not used here.
            captionTextWorker.CalcTextBestSize(cache, captionBounds, GetAvailableCaptionPaintAppearances());
            descriptionTextWorker.CalcTextBestSize(cache, descriptionBounds, GetAvailableDescriptionPaintAppearances());
        }
        protected Rectangle CalcImageBounds() {
            // The image keeps its best size, is placed at the top of Bounds, and takes its X from
            // Bounds.GetCenterRect for that size.
            return new Rectangle(new Point(Bounds.GetCenterRect(imageBestSize).X, Bounds.Y), imageBestSize);
        }
        protected Rectangle CalcCaptionBounds() {
            // Example: Bounds.Y 10, a 32-pixel-high image and an indent of 4 put the caption at Y
            // 46; with no image it starts at Bounds.Y. The caption spans the full block width.
            int y = !imageBestSize.IsEmpty ? imageBounds.Bottom + ElementsIndent : Bounds.Y;
            return new Rectangle(new Point(Bounds.X, y)
                , new Size(Bounds.Width, captionBestSize.Height));
        }
        protected Rectangle CalcDescriptionBounds() {
            int y = captionBounds.Bottom + ElementsIndent;
            // IsEmpty holds only when both caption width and height are zero; then the description
            // takes the caption's slot instead of sitting one indent below a zero-height caption.
            // A MinTextWidth-widened empty caption is not IsEmpty, so the description still gets
            // that extra indent.
            if(captionBestSize.IsEmpty) {
                y = !imageBestSize.IsEmpty ? imageBounds.Bottom + ElementsIndent : Bounds.Y;
            }
            return new Rectangle(new Point(Bounds.X, y)
                , new Size(Bounds.Width, descriptionBestSize.Height));
        }

        public StepProgressBarContentBlockAppearance PaintAppearance {
            get {
                if(paintAppearanceDirty)
                    UpdatePaintAppearance();
                return paintAppearance;
            }
        }

        StepProgressBarContentBlockAppearance CreatePaintAppearance() {
            return new StepProgressBarContentBlockAppearance();
        }

        /// <summary>
        /// Call whenever a source appearance changes; the merge is redone on the next
        /// PaintAppearance read.
        /// </summary>
        protected internal void SetAppearanceDirty() {
            paintAppearanceDirty = true;
        }

        void UpdatePaintAppearance() {
            // Sources are passed from the block's own appearance, through item and
            // position-specific ones, to control-level appearance and the generated defaults.
            paintAppearance.Combine(BlockAppearance, Item.Appearance.ContentBlockAppearance
                , GetAlignmentAppearance(), OwnerControl.Appearances.ItemAppearance.ContentBlockAppearance, CreateAppearanceDefaultInfo());
            // UpdateDefaults runs after the merge, filling in trimming and alignment still left at
            // Default.
            paintAppearance.Apply(UpdateDefaults);
            paintAppearanceDirty = false;
        }

        StepProgressBarContentBlockAppearance GetAlignmentAppearance() {
            return !IsSecondBlock ? OwnerControl.Appearances.FirstContentBlockAppearance
                : OwnerControl.Appearances.SecondContentBlockAppearance;
        }

        protected virtual void UpdateDefaults(AppearanceObject app) {
            if(app.TextOptions.Trimming == Trimming.Default)
                app.TextOptions.Trimming = Trimming.EllipsisCharacter;
            if(app.TextOptions.HAlignment == HorzAlignment.Default)
                app.TextOptions.HAlignment = GetDefaultTextHAlignment();
            // Unlike trimming and alignment, right-to-left is overwritten on every rebuild from
            // the owner control.
            app.TextOptions.RightToLeft = Block.Item.OwnerControl.IsRightToLeft;
        }

        /// <summary>
        /// Horizontal bars centre text; in other orientations the second block aligns Near and the
        /// first Far.
        /// </summary>
        HorzAlignment GetDefaultTextHAlignment() {
            if(OwnerControl.Orientation == Orientation.Horizontal)
                return HorzAlignment.Center;
            return IsSecondBlock ? HorzAlignment.Near : HorzAlignment.Far;
        }

        internal AppearanceObject GetActualCaptionPaintAppearance() {
            // Picked from the item's active state at call time; the text workers call this through
            // their appearance lambda when drawing.
            return !ItemViewInfo.IsActive ? PaintAppearance.CaptionInactive
                : PaintAppearance.CaptionActive;
        }
        AppearanceObject GetActualDescriptionPaintAppearance() {
            return !ItemViewInfo.IsActive ? PaintAppearance.DescriptionInactive
                : PaintAppearance.DescriptionActive;
        }
        /// <summary>
        /// Active and inactive variants get identical font and color defaults, so any difference
        /// between states comes from the other merged appearances.
        /// </summary>
        protected AppearanceDefaultInfo[] CreateAppearanceDefaultInfo() {
            Color captionForeColor = GetCaptionDefaultForeColor();
            Font captionFont = GetCaptionDefaultFont();
            Color descriptionForeColor = GetDescriptionDefaultForeColor();
            Font descriptionFont = GetDescriptionDefaultFont();

            return new[] {
                CreateAppearanceDefaultInfo("CaptionActive", captionFont, captionForeColor), 
                CreateAppearanceDefaultInfo("CaptionInactive", captionFont, captionForeColor), 
                CreateAppearanceDefaultInfo("DescriptionActive", descriptionFont, descriptionForeColor), 
                CreateAppearanceDefaultInfo("DescriptionInactive", descriptionFont, descriptionForeColor)
            };
        }
        AppearanceDefaultInfo CreateAppearanceDefaultInfo(string name, Font font, Color foreColor) {
            return new AppearanceDefaultInfo(name, new AppearanceDefault {
                Font = font, ForeColor = foreColor
            });
        }

        internal Color GetCaptionDefaultForeColor() {
            // Uses the skin color when the skin supplies one, otherwise falls back to the given
            // system color.
            return ItemViewInfo.GetSkinColor(EditorsSkins.OptStepProgressBarItemCaptionColor, SystemColors.ControlText);
        }
        internal Font GetCaptionDefaultFont() {
            // Example: a default size of 8.25 gives a caption font of 10.25, in the default font's
            // size unit.
            float fontSz = AppearanceObject.DefaultFont.Size + 2;
            return CreateDefaultFont(fontSz);
        }

        internal Color GetDescriptionDefaultForeColor() {
            return ItemViewInfo.GetSkinColor(EditorsSkins.OptStepProgressBarItemDescriptionColor, SystemColors.GrayText);
        }
        internal Font GetDescriptionDefaultFont() {
            float fontSz = AppearanceObject.DefaultFont.Size;
            return CreateDefaultFont(fontSz);
        }
        /// <summary>
        /// Creates a new Font on every call, so each appearance rebuild allocates fresh fonts.
        /// </summary>
        Font CreateDefaultFont(float fontSz) {
            return new Font(AppearanceObject.DefaultFont.FontFamily, fontSz);
        }

        /// <summary>
        /// The block is recorded even when no part is hit. Caption is tested before description,
        /// then image, and the first ContainsSet that reports a hit ends the search.
        /// </summary>
        internal StepProgressBarHitInfo CalcHitInfo(StepProgressBarHitInfo hitInfo) {
            hitInfo.ContentBlock = Block;
            if(hitInfo.ContainsSet(CaptionBounds, StepProgressBarHitTest.Caption))
                return hitInfo;
            if(hitInfo.ContainsSet(DescriptionBounds, StepProgressBarHitTest.Description))
                return hitInfo;
            hitInfo.ContainsSet(ImageBounds, StepProgressBarHitTest.Image);
            return hitInfo;
        }
        protected internal Image GetActualImage() {
            return Block.ImageOptions.GetImage(Item.State, OwnerControl.LookAndFeel);
        }

        #region Rotation
        /// <summary>
        /// Must run after CalcViewInfo, since a later CalcRects overwrites the remapped rectangles;
        /// each call applies GetRTLRect once more.
        /// </summary>
        internal void RotateRects(Rectangle ownerBounds) {
            bounds = bounds.GetRTLRect(ownerBounds);
            captionBounds = captionBounds.GetRTLRect(ownerBounds);
            descriptionBounds = descriptionBounds.GetRTLRect(ownerBounds);
            imageBounds = imageBounds.GetRTLRect(ownerBounds);
        }
        #endregion

        public Rectangle Bounds { get { return bounds; } }
        public Size BestSize { get { return bestSize; } }
        public Size MinSize { get { return minSize; } }
        public Rectangle CaptionBounds { get { return captionBounds; } }
        public Rectangle DescriptionBounds { get { return descriptionBounds; } }
        public Rectangle ImageBounds { get { return imageBounds; } }
        /// <summary>
        /// Reference comparison with the item's ContentBlock2; any other block counts as the first
        /// one.
        /// </summary>
        internal bool IsSecondBlock { get { return Block == Item.ContentBlock2; } }

        StepProgressBarViewInfo ControlInfo { get { return Block.Item.OwnerControl.ViewInfo; } }
        StepProgressBar OwnerControl { get { return Item.OwnerControl; } }
        StepProgressBarItem Item { get { return Block.Item; } }
        int ElementsIndent { get { return OwnerControl.DistanceBetweenContentBlockElements; } }
        StepProgressBarContentBlockAppearance BlockAppearance { get { return Block.Appearance; } }
        StepProgressBarItemViewInfo ItemViewInfo { get { return Block.Item.ViewInfo; } }
        internal UserLookAndFeel LookAndFeel { get { return OwnerControl.LookAndFeel; } }
        internal StepProgressBarItemContentBlock Block { get { return block; } }
        internal IStepProgressBarCustomDraw CustomDrawOwner { get { return OwnerControl; } }


        #region Text Calculation

        /// <summary>
        /// Returns the shared EmptyTextWorker until PrecalcViewInfo has run.
        /// </summary>
        public ITextPaintProxy GetCaptionPaintProxy() {
            return captionTextWorker;
        }
        public ITextPaintProxy GetDescriptionPaintProxy() {
            return descriptionTextWorker;
        }

        public ITextCalculationStrategy GetCaptionTextCalculationStrategy() {
            return captionTextWorker;
        }
        public ITextCalculationStrategy GetDescriptionTextCalculationStrategy() {
            return descriptionTextWorker;
        }

        /// <summary>
        /// Returns null when there is no owner control or it has no HtmlImages.
        /// </summary>
        public Image GetImage(string id, ISvgPaletteProvider palette) {
            if(OwnerControl?.HtmlImages == null) {
                return null;
            }
            return OwnerControl.HtmlImages.GetImage(id, palette);
        }

        public Image GetImage(string id) {
            if(OwnerControl?.HtmlImages == null) {
                return null;
            }
            return OwnerControl.HtmlImages.GetImage(id);
        }
        #endregion
    }

}

namespace CYMENEX.XtraEditors.ViewInfo {
    using System;
    using System.Drawing;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Text.Internal;
    using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.XtraEditors.Helpers;

    /// <summary>
    /// Placeholder worker with no view info: it measures every text as Size.Empty, draws nothing
    /// and finds no links.
    /// </summary>
    internal sealed class EmptyTextWorker : BaseTextWorker {
        public EmptyTextWorker()
            : base(null, i => string.Empty, i => null, i => Rectangle.Empty) {
        }

        public override Size CalcTextBestSize(GraphicsCache cache, int availableWidth, params AppearanceObject[] appearances) {
            return Size.Empty;
        }

        public override Size CalcTextBestSize(GraphicsCache cache, Rectangle bounds, params AppearanceObject[] appearances) {
            return Size.Empty;
        }

        public override void Draw(ControlGraphicsInfoArgs info) {
        }

        public override StringBlock GetLinkByPoint(Point pt) {
            return null;
        }
    }

    /// <summary>
    /// Measures and draws the text as plain text, with no link support.
    /// </summary>
    internal sealed class SimpleTextWorker : BaseTextWorker {
        public SimpleTextWorker(StepProgressBarItemContentBlockViewInfo info
            , Func<StepProgressBarItemContentBlockViewInfo, string> textGetter
            , Func<StepProgressBarItemContentBlockViewInfo, AppearanceObject> activeAppearanceGetter
            , Func<StepProgressBarItemContentBlockViewInfo, Rectangle> boundsGetter)
            : base(info, textGetter, activeAppearanceGetter, boundsGetter) { }

        public override Size CalcTextBestSize(GraphicsCache cache, int availableWidth, params AppearanceObject[] appearances) {
            // Turns the width into a zero-height rectangle; only its Width is used by the
            // rectangle overload.
            return CalcTextBestSize(cache, new Rectangle(0, 0, availableWidth, 0), appearances);
        }

        public override Size CalcTextBestSize(GraphicsCache cache, Rectangle bounds, params AppearanceObject[] appearances) {
            Size textSize = Size.Empty;
            string text = textGetter.Invoke(info);
            // Null or empty text returns Size.Empty before any appearance is used.
            if(string.IsNullOrEmpty(text))
                return textSize;
            return StepProgressBarLayoutHelper.GetMaxTextSize(cache, text, bounds.Width, appearances);
        }

        /// <summary>
        /// The parameter named info shadows the field, so the view info is reached through
        /// this.info. Drawing uses the active-state appearance and the current bounds.
        /// </summary>
        public override void Draw(ControlGraphicsInfoArgs info) {
            var bounds = boundsGetter.Invoke(this.info);
            var appearance = activeAppearanceGetter.Invoke(this.info);
            var text = textGetter.Invoke(this.info);
            appearance.DrawString(info.Cache, text, bounds);
        }

        public override StringBlock GetLinkByPoint(Point pt) {
            return null;
        }
    }
}
