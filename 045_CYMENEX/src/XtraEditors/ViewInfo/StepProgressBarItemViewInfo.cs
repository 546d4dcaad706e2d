/*
 * Holds the layout and paint state of one step progress bar item. A sizing pass comes first:
 * CalcBestSize or CalcMinSize refreshes IndicatorSize and the content block best sizes, and the
 * layout strategy turns them into a size. CalcViewInfo then stores the bounds and asks the same
 * strategy, taken from the control's view info, to place the indicator, the two blocks and the
 * connection points, in that order. RotateRects mirrors the stored geometry afterwards. Options
 * and indicator colors are computed lazily and cached until SetOptionsDirty or SetAppearanceDirty
 * clears them.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.XtraEditors.Helpers;

namespace CYMENEX.XtraEditors.ViewInfo {
    public class StepProgressBarItemViewInfo {
        private readonly StepProgressBarItem item;
        
        /// <summary>
        /// Color.Empty here means the color is not yet computed; see ActiveIndicatorPaintColor.
        /// </summary>
        private Color activeIndicatorPaintColor;
        private Color inactiveIndicatorPaintColor;
        private Rectangle bounds;
        private Size indicatorSize;
        private Rectangle indicatorBounds;
        private Size bestSize;
        private Point firstConnectionPoint;
        private Point secondConnectionPoint;
        /// <summary>
        /// Set from outside through ProgressConnectionPoint. CalcRects never writes it, but
        /// RotateRects mirrors it.
        /// </summary>
        private Point progressConnectionPoint;
        /// <summary>
        /// Created once and recombined in place whenever isOptionsDirty is set.
        /// </summary>
        private readonly StepProgressBarItemOptions options;
        private bool isOptionsDirty;
        
        public StepProgressBarItemViewInfo(StepProgressBarItem item) {
            this.item = item;
            this.activeIndicatorPaintColor = Color.Empty;
            this.inactiveIndicatorPaintColor = Color.Empty;
            this.bounds = Rectangle.Empty;
            this.indicatorSize = Size.Empty;
            this.indicatorBounds = Rectangle.Empty;
            this.bestSize = Size.Empty;
            this.firstConnectionPoint = Point.Empty;
            this.secondConnectionPoint = Point.Empty;
            this.progressConnectionPoint = Point.Empty;
            this.options = CreateOptions();
            // Starts dirty so the first Options read combines the control, item and default
            // options.
            this.isOptionsDirty = true;
        }

        /// <summary>
        /// Needs a prior sizing pass, because the strategy reads IndicatorSize and the blocks'
        /// BestSize.
        /// </summary>
        public void CalcViewInfo(Rectangle bounds) {
            this.bounds = bounds;
            CalcRects();
        }

        public void PrecalcViewInfo() {
            FirstBlockInfo.PrecalcViewInfo();
            SecondBlockInfo.PrecalcViewInfo();
        }

        /// <summary>
        /// The indicator comes first because the block locations and connection points are derived
        /// from IndicatorBounds. With InversedProgressDirection, the two points are swapped only
        /// after both are computed.
        /// </summary>
        protected virtual void CalcRects() {
            indicatorBounds = CalcIndicatorBounds();
            FirstBlockInfo.CalcViewInfo(CalcFirstContentBlockBounds());
            SecondBlockInfo.CalcViewInfo(CalcSecondContentBlockBounds());
            firstConnectionPoint = CalcFirstConnectionPoint();
            secondConnectionPoint = CalcSecondConnectionPoint();
            if(OwnerControl.InversedProgressDirection) {
                FlipConnectionPoints();
            }
        }

        protected Rectangle CalcIndicatorBounds() {
            return LayoutStrategy.CalcIndicatorBounds(this);
        }
        
        /// <summary>
        /// The shadow uses the current active or inactive paint color and the shrunken drawing
        /// rectangle, not the full IndicatorBounds.
        /// </summary>
        internal ShadowBitmap GetIndicatorShadow() {
            return ControlViewInfo.IndicatorShadowsHelper.GetElementShadow(GetIndicatorPaintColor(),
                GetIndicatorBoundsForDraw().Size,
                OwnerControl.ShadowSize);
        }

        protected Rectangle CalcFirstContentBlockBounds() {
            return LayoutStrategy.CalcFirstContentBlockBounds(this);
        }
        
        protected Rectangle CalcSecondContentBlockBounds() {
            return LayoutStrategy.CalcSecondContentBlockBounds(this);
        }
        
        protected virtual Point CalcFirstConnectionPoint() {
            return LayoutStrategy.CalcFirstConnectionPoint(this);
        }

        protected virtual Point CalcSecondConnectionPoint() {
            return LayoutStrategy.CalcSecondConnectionPoint(this);
        }

        /// <summary>
        /// Treats Progress as a percentage of the connector length and truncates: length 150 at
        /// progress 40 gives 60, and length 10 at 33 gives 3.
        /// </summary>
        public int GetProgressLength(int connectorLength) {
            return (int)((connectorLength / 100.0) * Progress);
        }

        protected internal virtual Size CalcBestSize() {
            return CalcBestSize(0);
        }

        /// <summary>
        /// IndicatorSize is refreshed here because the strategy's size calculation reads it right
        /// after.
        /// </summary>
        private void CalcContentBestSizes(int availableItemsWidth) {
            indicatorSize = GetIndicatorSize();
            FirstBlockInfo.CalcBestSize(availableItemsWidth);
            SecondBlockInfo.CalcBestSize(availableItemsWidth);
        }

        protected internal virtual Size CalcBestSize(int availableItemsWidth) {
            CalcContentBestSizes(availableItemsWidth);
            bestSize = LayoutStrategy.CalcBestSize(this);
            return bestSize;
        }

        /// <summary>
        /// Each block gets its half minus DistanceToBlock and half the indicator width, with a
        /// floor of 1. Halfs (100, 60), distance 8 and indicator width 24 give a delta of 20 and
        /// widths of 80 and 40; a half of 15 would give 1. This reverses GetHalfWidth.
        /// </summary>
        protected internal virtual Size CalcBestSize(Tuple<int, int> availableHalfs) {
            indicatorSize = GetIndicatorSize();
            int delta = DistanceToBlock + (indicatorSize.Width / 2);
            FirstBlockInfo.CalcBestSize(Math.Max(availableHalfs.Item1 - delta, 1));
            SecondBlockInfo.CalcBestSize(Math.Max(availableHalfs.Item2 - delta, 1));
            bestSize = LayoutStrategy.CalcBestSize(this);
            return bestSize;
        }

        /// <summary>
        /// By default, first recomputes the indicator size and best block sizes with 0 available
        /// width, then sizes from the blocks' minimum sizes. Pass false when a sizing pass has just
        /// run.
        /// </summary>
        protected internal Size CalcMinSize(bool recalculateContentBestSizes = true) {
            if (recalculateContentBestSizes) {
                CalcContentBestSizes(0);
            }

            return LayoutStrategy.CalcMinSize(this);
        }

        /// <summary>
        /// Starts from the combined indicator width. The image size counts only when there is an
        /// image and neither the item's nor the control's item options set a width.
        /// </summary>
        protected Size GetIndicatorSize() {
            int indicatorSize = Options.Indicator.Width;
            if (Options.Indicator.ImageOptions.HasImage() && IsDefautlIndicatorWidth()) {
                Size imageSize = Options.Indicator.ImageOptions.GetMaxImageContentSize(AutoFitImage);

                // The field is already combined by the Options reads above. When neither state
                // draws a default indicator, the image's own size, possibly not square, becomes
                // the indicator size.
                if(options.Indicator.ActiveStateDrawMode == IndicatorDrawMode.None &&
                    options.Indicator.InactiveStateDrawMode == IndicatorDrawMode.None) {
                    return imageSize;
                }
                // Otherwise the indicator is a square large enough for the image: width 24 and a
                // 32x20 image give 32x32.
                indicatorSize = Math.Max(indicatorSize, Math.Max(imageSize.Width, imageSize.Height));
            }
            return new Size(indicatorSize, indicatorSize);
        }

        /// <summary>
        /// Returns Rectangle.Empty when there is no image. An image whose centred rectangle would
        /// not fit in IndicatorBounds gets the whole IndicatorBounds instead.
        /// </summary>
        internal Rectangle GetIndicatorImageBounds() {
            Image image = GetIndicatorImage();
            if (image == null) {
                return Rectangle.Empty;
            }

            Size imageSize = AutoFitImage
                ? StepProgressBarLayoutHelper.GetSymmetrySize(IndicatorBounds.Size, image.Size)
                : image.Size;
            Rectangle centerRect = IndicatorBounds.GetCenterRect(imageSize);
            return IndicatorBounds.Contains(centerRect) ? centerRect : IndicatorBounds;
        }

        internal Rectangle GetIndicatorBoundsForDraw() {
            // Passes a negative padding of half the indicator line thickness, using integer
            // division, so thickness 3 gives 1.
            Rectangle result = IndicatorBounds.WithInflate(new Padding(-OwnerControl.IndicatorLineThickness / 2));
            // A GDI+ outline on a rectangle covers Width + 1 by Height + 1 pixels, so one pixel is
            // taken off each size.
            result.Width -= 1;
            result.Height -= 1;
            return result;
        }

        /// <summary>
        /// Checks the raw item and control options, not the combined Options, whose width may come
        /// from defaults.
        /// </summary>
        bool IsDefautlIndicatorWidth() {
            return Item.Options.Indicator.Width == 0 && OwnerControl.ItemOptions.Indicator.Width == 0;
        }

        /// <summary>
        /// Accumulates over items by returning the element-wise maximum of the incoming halfs and
        /// this item's halfs from the blocks' minimum heights. Incoming (30, 20) and own (40, 10)
        /// give (40, 20).
        /// </summary>
        internal Tuple<int, int> GetMinHalfsHeight(Tuple<int, int> halfsHeight) {
            Tuple<int, int> result = GetHalfsHeight(GetHalfHeight(FirstBlockInfo.MinSize.Height), GetHalfHeight(SecondBlockInfo.MinSize.Height));
            return new Tuple<int, int>(Math.Max(halfsHeight.Item1, result.Item1), Math.Max(halfsHeight.Item2, result.Item2));
        }

        /// <summary>
        /// Same accumulation as GetMinHalfsHeight, but from the blocks' best heights.
        /// </summary>
        internal Tuple<int, int> GetMaxHalfsHeight(Tuple<int, int> halfsHeight) {
            Tuple<int, int> result = GetHalfsHeight();
            return new Tuple<int, int>(Math.Max(halfsHeight.Item1, result.Item1), Math.Max(halfsHeight.Item2, result.Item2));
        }

        Tuple<int, int> GetHalfsHeight() {
            return GetHalfsHeight(GetFirstHalfHeight(), GetSecondHalfHeight());
        }

        Tuple<int, int> GetHalfsHeight(int firstHalfHeight, int secondHalfHeight) {
            return new Tuple<int, int>(firstHalfHeight , secondHalfHeight);
        }

        internal int GetFirstHalfHeight() {
            return GetHalfHeight(FirstBlockInfo.BestSize.Height);
        }

        int GetSecondHalfHeight() {
            return GetHalfHeight(SecondBlockInfo.BestSize.Height);
        }

        /// <summary>
        /// Gives the distance from the item's outer edge to the indicator's centre line on one
        /// side. Block 30, distance 8 and indicator height 24 give 50; an empty block gives just
        /// 12.
        /// </summary>
        int GetHalfHeight(int blockHeight) {
            if (blockHeight > 0) {
                return blockHeight + OwnerControl.IndicatorToContentBlockDistance + (IndicatorSize.Height / 2);
            }
            return IndicatorSize.Height / 2;
        }

        /// <summary>
        /// Width counterparts of the height accumulators, used the same way with block widths.
        /// </summary>
        internal Tuple<int, int> GetMinHalfsWidth(Tuple<int, int> halfsWidth) {
            Tuple<int, int> result = GetHalfsWidth(GetHalfWidth(FirstBlockInfo.MinSize.Width), GetHalfWidth(SecondBlockInfo.MinSize.Width));
            return new Tuple<int, int>(Math.Max(halfsWidth.Item1, result.Item1), Math.Max(halfsWidth.Item2, result.Item2));
        }

        internal Tuple<int, int> GetMaxHalfsWidth(Tuple<int, int> halfsWidth) {
            Tuple<int, int> result = GetHalfsWidth();
            return new Tuple<int, int>(Math.Max(halfsWidth.Item1, result.Item1), Math.Max(halfsWidth.Item2, result.Item2));
        }

        private Tuple<int, int> GetHalfsWidth() {
            return GetHalfsWidth(GetFirstHalfWidth(), GetHalfWidth(SecondBlockInfo.BestSize.Width));
        }

        private Tuple<int, int> GetHalfsWidth(int firstHalfWidth, int secondHalfWidth) {
            return new Tuple<int, int>(firstHalfWidth, secondHalfWidth);
        }

        internal int GetFirstHalfWidth() {
            return GetHalfWidth(FirstBlockInfo.BestSize.Width);
        }

        int GetHalfWidth(int blockWidth) {
            if (blockWidth > 0) {
                return blockWidth + OwnerControl.IndicatorToContentBlockDistance + (IndicatorSize.Width / 2);
            }
            return IndicatorSize.Width / 2;
        }

        /// <summary>
        /// Hot only while the control's hot info points at this item and at one of its visual
        /// elements.
        /// </summary>
        public ObjectState State {
            get {
                if(ControlViewInfo.HotInfo.Item == Item && ControlViewInfo.HotInfo.InItemVisualElements) {
                    return ObjectState.Hot;
                }
                return ObjectState.Normal;
            }
        }
        
        public Image GetIndicatorImage() {
            return Options.Indicator.ImageOptions.GetContentImage(Item.State, GetIndicatorImagePallete(), AutoFitImage);
        }

        ISvgPaletteProvider GetIndicatorImagePallete() {
            // The palette state is inverted: an item in ItemState.Normal takes the Selected
            // palette, and any other state takes Normal.
            ObjectState state = Item.State == ItemState.Normal ? ObjectState.Selected : ObjectState.Normal;
            UserLookAndFeel laf = OwnerControl.LookAndFeel.ActiveLookAndFeel;

            // A filled indicator uses the palette of the step progress bar item skin element for
            // that state; other draw modes use the general palette.
            if(IndicatorDrawMode == IndicatorDrawMode.Full) {
                return GetSkinElementIndicatorPalette(laf, state);
            }
            return SvgPaletteHelper.GetSvgPalette(laf, state);
        }

        ISvgPaletteProvider GetSkinElementIndicatorPalette(UserLookAndFeel laf, ObjectState state) {
            string element = EditorsSkins.SkinStepProgressBarItem;
            return SvgPaletteHelper.GetElementSvgPalette(laf, state.ToString(), SkinProductId.Editors, element);
        }

        internal Color GetIndicatorPaintColor() {
            if(!IsActive) {
                return InactiveIndicatorPaintColor;
            }
            return ActiveIndicatorPaintColor;
        }
        
        /// <summary>
        /// Inactive items and single-step progress mode both draw with the inactive connector pen.
        /// </summary>
        internal Pen GetConnectorPen(ControlGraphicsInfoArgs info) {
            if(!IsActive || ControlViewInfo.IsSingleStepProgressMode) {
                return GetInactiveConnectorPen(info.Cache);
            }
            return GetActiveConnectorPen(info.Cache);
        }

        internal Pen GetInactiveConnectorPen(GraphicsCache cache) {
            return GetConnectorPenCore(ControlViewInfo.InactiveConnectorPaintColor, cache);
        }

        internal Pen GetActiveConnectorPen(GraphicsCache cache) {
            return GetConnectorPenCore(ControlViewInfo.ActiveConnectorPaintColor, cache);
        }

        private Pen GetConnectorPenCore(Color color, GraphicsCache cache) {
            return cache.GetPen(color, OwnerControl.ConnectorLineThickness);
        }

        internal Pen GetIndicatorPen(GraphicsCache cache) {
            return cache.GetPen(GetIndicatorPaintColor(), OwnerControl.IndicatorLineThickness);
        }

        internal Brush GetIndicatorBrush(GraphicsCache cache) {
            return cache.GetSolidBrush(GetIndicatorPaintColor());
        }

        internal Color GetSkinColor(string colorName, Color defaultColor) {
            return ControlViewInfo.GetSkinColor(colorName, defaultColor);
        }

        /// <summary>
        /// Computed on first read and then cached. If the combination itself yields Color.Empty, it
        /// is recomputed on every read.
        /// </summary>
        public Color ActiveIndicatorPaintColor {
            get {
                if (this.activeIndicatorPaintColor == Color.Empty) {
                    this.activeIndicatorPaintColor = CreateActiveIndicatorPaintColor();
                }
                return this.activeIndicatorPaintColor;
            }
        }
        
        public Color InactiveIndicatorPaintColor {
            get {
                if(this.inactiveIndicatorPaintColor == Color.Empty) {
                    this.inactiveIndicatorPaintColor = CreateInactiveIndicatorPaintColor();
                }
                return this.inactiveIndicatorPaintColor;
            }
        }

        /// <summary>
        /// Merges the control's default active color with the item, control item and common
        /// appearance colors through CombineColors.
        /// </summary>
        protected virtual Color CreateActiveIndicatorPaintColor() {
            return StepProgressBarAppearanceHelper.CombineColors(ControlViewInfo.DefaultActiveColor,
                Item.Appearance.ActiveIndicatorColor,
                OwnerControl.Appearances.ItemAppearance.ActiveIndicatorColor,
                OwnerControl.Appearances.CommonActiveColor);
        }

        protected virtual Color CreateInactiveIndicatorPaintColor() {
            return StepProgressBarAppearanceHelper.CombineColors(ControlViewInfo.DefaultInactiveColor,
                Item.Appearance.InactiveIndicatorColor,
                OwnerControl.Appearances.ItemAppearance.InactiveIndicatorColor,
                OwnerControl.Appearances.CommonInactiveColor);
        }
        
        /// <summary>
        /// Clearing to Color.Empty makes the next color read recompute, and both content blocks are
        /// reset as well.
        /// </summary>
        internal void SetAppearanceDirty() {
            this.activeIndicatorPaintColor = this.inactiveIndicatorPaintColor = Color.Empty;
            Item.ContentBlock1.ViewInfo.SetAppearanceDirty();
            Item.ContentBlock2.ViewInfo.SetAppearanceDirty();
        }
        
        /// <summary>
        /// Content blocks are tested before the indicator, and the first block before the second; a
        /// match delegates to that block. Otherwise hitInfo is returned after the indicator test.
        /// </summary>
        internal StepProgressBarHitInfo CalcHitInfo(StepProgressBarHitInfo hitInfo) {
            if(hitInfo.ContainsSet(FirstBlockInfo.Bounds, StepProgressBarHitTest.ContentBlock)) {
                return FirstBlockInfo.CalcHitInfo(hitInfo);
            }
            if(hitInfo.ContainsSet(SecondBlockInfo.Bounds, StepProgressBarHitTest.ContentBlock)) {
                return SecondBlockInfo.CalcHitInfo(hitInfo);
            }
            hitInfo.ContainsSet(IndicatorBounds, StepProgressBarHitTest.Indicator);
            return hitInfo;
        }
        
        /// <summary>
        /// Swaps the two connection points, so calling it twice restores them. CalcRects calls it
        /// after every recalculation when the progress direction is inversed.
        /// </summary>
        internal void FlipConnectionPoints() {
            Point temp = FirstConnectionPoint;
            firstConnectionPoint = SecondConnectionPoint;
            secondConnectionPoint = temp;
        }

        /// <summary>
        /// Mirrors every stored rectangle and point against ownerBounds, including the progress
        /// point and both blocks. It must follow CalcViewInfo, and the next CalcViewInfo replaces
        /// the mirrored values.
        /// </summary>
        internal void RotateRects(Rectangle ownerBounds) {
            bounds = bounds.GetRTLRect(ownerBounds);
            indicatorBounds = indicatorBounds.GetRTLRect(ownerBounds);
            firstConnectionPoint = firstConnectionPoint.GetRTLPoint(ownerBounds);
            secondConnectionPoint = secondConnectionPoint.GetRTLPoint(ownerBounds);
            progressConnectionPoint = progressConnectionPoint.GetRTLPoint(ownerBounds);
            FirstBlockInfo.RotateRects(ownerBounds);
            SecondBlockInfo.RotateRects(ownerBounds);
        }
        
        /// <summary>
        /// Recombines on the first read after SetOptionsDirty.
        /// </summary>
        public StepProgressBarItemOptions Options {
            get {
                if (isOptionsDirty) {
                    UpdateOptions();
                }

                return options;
            }
        }

        private StepProgressBarItemOptions CreateOptions() {
            return new StepProgressBarItemOptions(Item, false);
        }

        internal void SetOptionsDirty() {
            isOptionsDirty = true;
        }

        private void UpdateOptions() {
            // The flag is cleared first because the next lines read Options again, and that getter
            // would otherwise call UpdateOptions without end.
            isOptionsDirty = false;
            // The horizontal DPI scale factor is applied before the three option sets are
            // combined.
            Options.SetDpiScaleFactor(OwnerControl.ScaleDPI.ScaleFactorHorz);
            CombineOptions(OwnerControl.ItemOptions, Item.Options, OwnerControl.DefaultOptions);
        }

        void CombineOptions(StepProgressBarItemOptions controlOptions, StepProgressBarItemOptions itemOptions, DefaultStepProgressBarItemOptions defaultOptions) {
            Options.Combine(controlOptions, itemOptions, defaultOptions);
        }
        
        private bool IsHot { get { return State == ObjectState.Hot; } }
        private bool AutoFitImage { get { return Options.Indicator.AutoFitImage == DefaultBoolean.True; } }
        public Rectangle Bounds { get { return bounds; } }
        public Size IndicatorSize { get { return indicatorSize; } }
        /// <summary>
        /// Chosen by IsActive: inactive items use InactiveStateDrawMode and active ones use
        /// ActiveStateDrawMode. ShouldFillIndicator and ShouldDrawDefaultIndicator derive from this
        /// value.
        /// </summary>
        public IndicatorDrawMode IndicatorDrawMode { get {
            if(!IsActive) {
                return Options.Indicator.InactiveStateDrawMode;
            }
            return Options.Indicator.ActiveStateDrawMode;
        } }
        public bool ShouldFillIndicator { get { return IndicatorDrawMode == IndicatorDrawMode.Full; } }
        public bool ShouldDrawDefaultIndicator { get { return IndicatorDrawMode != IndicatorDrawMode.None; } }
        public Rectangle IndicatorBounds { get { return indicatorBounds; } }
        public Point FirstConnectionPoint { get { return firstConnectionPoint; } }
        public Point SecondConnectionPoint { get { return secondConnectionPoint; } }

        public Point ProgressConnectionPoint {
            get { return progressConnectionPoint; }
            set { progressConnectionPoint = value; }
        }

        protected internal Size BestSize { get { return bestSize; } }
        public StepProgressBarItem Item { get { return item; } }
        public bool IsActive { get { return Item.IsActive; } }
        public bool InProgress { get { return Item.IsInProgress; } }

        public bool ShouldDrawConnectorInProgress() {
            return InProgress && !ControlViewInfo.IsSingleStepProgressMode;
        }

        public int Progress { get { return Item.Progress; } }
        /// <summary>
        /// The strategy belongs to the control's view info, so all items of one control share it.
        /// </summary>
        private IStepProgressBarItemLayoutStrategy LayoutStrategy { get { return ControlViewInfo.ItemLayoutStrategy; } }
        internal StepProgressBarItemContentBlockViewInfo FirstBlockInfo { get { return Item.ContentBlock1.ViewInfo; } }
        internal StepProgressBarItemContentBlockViewInfo SecondBlockInfo { get { return Item.ContentBlock2.ViewInfo; } }
        /// <summary>
        /// Same value as OwnerControl.IndicatorToContentBlockDistance, which the half-size helpers
        /// read directly.
        /// </summary>
        internal int DistanceToBlock { get { return OwnerControl.IndicatorToContentBlockDistance; } }

        protected internal StepProgressBarViewInfo ControlViewInfo { get { return OwnerControl.ViewInfo; } }
        protected internal StepProgressBar OwnerControl { get { return Item.OwnerControl; } }
        internal IStepProgressBarCustomDraw CustomDrawOwner { get { return OwnerControl; } }
    }
}
