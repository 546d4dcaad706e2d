/*
 * Calculates the layout, appearances and hit areas for an information panel control. CalcViewInfo
 * takes a Graphics and bounds, then builds the paint appearances from the defaults for the current
 * view style, picks the close image, and derives the content, caption, close and description
 * rectangles that the painter and hit testing read. CalcBestSize reuses the stored bounds width
 * and the description text to report the height the control needs. Graphics are held only between
 * AddGraphics and ReleaseGraphics inside each of these calls.
 */
using CYMENEX.Skins;
using CYMENEX.Utils.Extensions;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils.Win;
using CYMENEX.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils {
    public class InformationPanelControlViewInfo : IDisposable {
        /// <summary>
        /// The 46-pixel top padding is the caption band: the caption rectangle takes that height,
        /// and the close image is centred vertically within it.
        /// </summary>
        static readonly Padding ContentPadding = new Padding(5, 46, 5, 5);

        private readonly InformationPanelControl control;
        private Rectangle captionRect;
        private Rectangle descriptionRect;
        private Rectangle closeButtonImageRect;
        private Rectangle bounds;
        private Rectangle contentRect;
        private AppearanceObject appearance;
        private AppearanceObject captionAppearance;
        private AppearanceObject paintAppearance;
        private AppearanceObject paintCaptionAppearance;
        private AppearanceDefault defaultAppearance;
        private AppearanceDefault defaultCaptionAppearance;
        private Drawing.GraphicsInfo gInfo;
        private Image closeButtonImage;
        private Lazy<Image> defaultCloseButtonImageLazy;

        public InformationPanelControlViewInfo(InformationPanelControl control) {
            this.control = control;
            this.closeButtonImage = null;
            this.gInfo = new Drawing.GraphicsInfo();
            this.appearance = new FrozenAppearance();
            this.captionAppearance = new FrozenAppearance();
            this.paintAppearance = new FrozenAppearance();
            this.paintCaptionAppearance = new FrozenAppearance();
            this.defaultAppearance = null;
            this.defaultCaptionAppearance = null;
            // The default close image is loaded and rendered from the embedded SVG only the first
            // time it is needed, and then reused.
            this.defaultCloseButtonImageLazy = new Lazy<Image>(LoadDefaultImage);
        }

        /// <summary>
        /// Appearances and the image must be resolved before CalcRects, because the caption and
        /// close rectangles read the close image's size.
        /// </summary>
        public void CalcViewInfo(Graphics graphics, Rectangle bounds) {
            this.bounds = bounds;
            this.GInfo.AddGraphics(graphics, control?.ScaleDPI);
            try {
                UpdatePaintAppearance();
                UpdateImages();
                CalcRects();
            } finally {
                this.GInfo.ReleaseGraphics();
            }
        }
        protected virtual Rectangle CalcContentRect() {
            return bounds.ApplyPadding(ContentPadding);
        }
        /// <summary>
        /// The content rectangle is computed first, because the caption, close and description
        /// rectangles are all derived from it.
        /// </summary>
        protected virtual void CalcRects() {
            this.contentRect = CalcContentRect();
            this.captionRect = CalcCaptionRect();
            this.closeButtonImageRect = CalcCloseButtonImageRect();
            this.descriptionRect = CalcDescriptionRect();
        }

        private Rectangle CalcCaptionRect() {
            Rectangle captionBounds = new Rectangle();
            // Example: if the content rectangle runs from X 5 to Right 295, a 16-pixel image with
            // a horizontal close padding of 8 puts the caption at X 29 with Width 266; Y stays 0.
            captionBounds.X = this.contentRect.X + this.closeButtonImage.Width + Control.CloseButtonPadding.Horizontal;
            captionBounds.Width = this.contentRect.Right - captionBounds.X;
            captionBounds.Height = ContentPadding.Top;
            return captionBounds;
        }
        private Rectangle CalcCloseButtonImageRect() {
            Rectangle closeButtonImageBounds = new Rectangle();
            closeButtonImageBounds.Size = this.closeButtonImage.Size;
            closeButtonImageBounds.X = this.contentRect.X + Control.CloseButtonPadding.Left;
            // Example: a 16-pixel-high image gets Y = 46 / 2 - 16 / 2 = 15, so it sits centred in
            // the caption band.
            closeButtonImageBounds.Y = ContentPadding.Top / 2 - closeButtonImageBounds.Height / 2;
            return closeButtonImageBounds;
        }
        private Rectangle CalcDescriptionRect() {
            return contentRect.ApplyPadding(Control.DescriptionPadding);
        }

        public InformationPanelControlHitInfo CalcHitInfo(Point point) {
            return new InformationPanelControlHitInfo(point, CalcHitTest(point));
        }
        /// <summary>
        /// Only the close image rectangle is a distinct zone; any other point, even one outside the
        /// bounds, reports Content.
        /// </summary>
        protected virtual InformationPanelControlHitTest CalcHitTest(Point point) {
            if(CloseButtonImageRect.Contains(point)) {
                return InformationPanelControlHitTest.CloseButton;
            }
            return InformationPanelControlHitTest.Content;
        }

        void UpdateImages() {
            // A custom image set on the control takes priority, and the embedded default is used
            // only when GetImage returns null.
            this.closeButtonImage = control.CloseButtonImageOptions.GetImage() ?? defaultCloseButtonImageLazy.Value;
        }

        Image LoadDefaultImage() {
            using(var sourceStream = GetType().Assembly.GetManifestResourceStream("CYMENEX.Utils.Images.CloseButton2.svg")) {
                return SvgBitmap.FromStream(sourceStream).Render();
            }
        }

        public void UpdatePaintAppearance() {
            // The cached defaults are cleared first so that a change of view style or skin colour
            // is picked up on the next combine.
            ResetDefaultAppearance();
            ResetDefaultCaptionAppearance();
            AppearanceHelper.Combine(paintAppearance, new[] { appearance }, DefaultAppearance);
            AppearanceHelper.Combine(paintCaptionAppearance, new[] { captionAppearance }, DefaultCaptionAppearance);
            paintAppearance.TextOptions.WordWrap = WordWrap.Wrap;
            // Word wrap is forced only for the description appearance; right-to-left is applied to
            // both the description and the caption.
            paintAppearance.TextOptions.RightToLeft = paintCaptionAppearance.TextOptions.RightToLeft = this.IsRightToLeft;
        }

        protected virtual AppearanceDefault CreateDefaultAppearance() {
            // The body text uses the default font enlarged by one size step, and the back colour
            // depends on the view style.
            return new AppearanceDefault(GetDefaultForeColor(), GetDefaultBackColor(), AppearanceObject.DefaultFont) { FontSizeDelta = 1 };
        }
        protected virtual Color GetDefaultForeColor() {
            return SystemColors.WindowText;
        }
        protected virtual Color GetDefaultBackColor() {
           return GetDefaultBackColor(this.ViewStyle);
        }
        internal Color GetDefaultBackColor(InformationPanelViewStyle viewStyle) {
            switch (viewStyle) {
                case InformationPanelViewStyle.Critical:
                    return CommonColors.GetCriticalColor(LookAndFeel);
                case InformationPanelViewStyle.Warning:
                    return CommonColors.GetWarningColor(LookAndFeel);
                case InformationPanelViewStyle.Information:
                    return CommonColors.GetInformationColor(LookAndFeel);
                default:
                    // ViewStyle maps Default to Critical first, so this branch is reached only
                    // when an unlisted value is passed.
                    throw new InvalidOperationException("viewStyle");
            }
        }
        protected bool IsRightToLeft => WindowsFormsSettings.GetIsRightToLeft(this.Control);
        public AppearanceDefault DefaultAppearance {
            get { return defaultAppearance ?? (defaultAppearance = CreateDefaultAppearance()); }
        }
        void ResetDefaultAppearance() {
            defaultAppearance = null;
        }
        public AppearanceDefault DefaultCaptionAppearance {
            get { return defaultCaptionAppearance ?? (defaultCaptionAppearance = CreateDefaultCaptionAppearance()); }
        }
        void ResetDefaultCaptionAppearance() {
            defaultCaptionAppearance = null;
        }
        /// <summary>
        /// The caption appearance has the same colours as the body but is enlarged by three size
        /// steps instead of one.
        /// </summary>
        protected virtual AppearanceDefault CreateDefaultCaptionAppearance() {
            AppearanceDefault defaultAppearance = CreateDefaultAppearance();
            defaultAppearance.FontSizeDelta = 3;
            return defaultAppearance;
        }

        /// <summary>
        /// The width is taken from the bounds stored by the last CalcViewInfo, so that call should
        /// run first or the result will be based on empty bounds.
        /// </summary>
        public Size CalcBestSize(Graphics graphics) {
            this.UpdatePaintAppearance();
            graphics = this.GInfo.AddGraphics(graphics, Control?.ScaleDPI);
            try {
                return new Size(CalcBestWidth(), CalcBestHeight());
            } finally {
                this.GInfo.ReleaseGraphics();
            }
        }

        int CalcBestWidth() {
            return this.Bounds.Width;
        }
        int CalcBestHeight() {
           // Example: if the top and bottom padding total 51, the description padding totals 10
           // and the measured text is 40 high, the best height is 101.
           return ContentPadding.Vertical + Control.DescriptionPadding.Vertical + PaintAppearance.CalcTextSizeInt(this.GInfo.Cache, Description, CalcMaximumTextWidth()).Height;
        }
        int CalcMaximumTextWidth() {
            int availableWidth = bounds.Width - ContentPadding.Horizontal - Control.DescriptionPadding.Horizontal;
            // The width is clamped at zero, so narrow bounds never pass a negative wrap width to
            // text measuring.
            return Math.Max(0, availableWidth);
        }

        public Drawing.GraphicsInfo GInfo => gInfo;
        public LookAndFeel.UserLookAndFeel LookAndFeel => CYMENEX.LookAndFeel.UserLookAndFeel.Default;
        /// <summary>
        /// A control left at Default is painted with the Critical colours.
        /// </summary>
        public InformationPanelViewStyle ViewStyle => Control.ViewStyle == InformationPanelViewStyle.Default ? InformationPanelViewStyle.Critical : Control.ViewStyle;

        public string Caption => Control.Caption;
        public string Description => Control.Description;

        public Rectangle DescriptionRect => descriptionRect;
        public Rectangle CaptionRect => captionRect;
        public Rectangle CloseButtonImageRect => closeButtonImageRect;
        public Rectangle Bounds => bounds;
        public Rectangle ContentRect => contentRect;
        public Image CloseButtonImage => closeButtonImage;
        public bool ShouldDrawCloseImage => CloseButtonImage != null;
        public bool ShouldDrawCaption => !String.IsNullOrEmpty(Caption);
        public bool ShouldDrawDescription => !String.IsNullOrEmpty(Description);

        /// <summary>
        /// Each field is passed by reference to DisposeHelper, and the lazy holder of the default
        /// close image is included.
        /// </summary>
        public virtual void Dispose() {
            DisposeHelper.Dispose(ref paintAppearance);
            DisposeHelper.Dispose(ref captionAppearance);
            DisposeHelper.Dispose(ref paintCaptionAppearance);
            DisposeHelper.Dispose(ref defaultCloseButtonImageLazy);
        }

        public InformationPanelControl Control => control;
        public AppearanceObject PaintAppearance => paintAppearance;
        public AppearanceObject PaintCaptionAppearance => paintCaptionAppearance;
    }
}
