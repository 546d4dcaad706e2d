/*
 * Computes and holds the layout of a fluent splash screen: the texts to show, the appearance for
 * each text element, and the rectangles of the title, subtitle, loading indicator, logo and both
 * footers inside the client area. Texts come from the splash options and fall back to application
 * info when an option is null. Appearances layer each option appearance over a shared static
 * default. Calculate clears earlier results, centres the title block with the loading indicator
 * below it, places the logo at the top and the footers in the bottom corners, then sets IsReady.
 * The painter and custom-draw arguments read the resulting rectangles, and every indent is scaled
 * by the cache's DPI helper.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Animation;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Animation;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Extensions;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Controls;
using CYMENEX.LookAndFeel.Design;

namespace CYMENEX.XtraSplashScreen {
    public class FluentSplashScreenViewInfo {
        /// <summary>
        /// Builds the shared defaults once per type. All text is white Segoe UI based on the
        /// default font size: the title is 12 points larger and the subtitle 6 larger, both
        /// centred, wrapped and trimmed with an ellipsis. The footers are 1 point larger, use the
        /// semi-transparent colour and keep default alignment.
        /// </summary>
        static FluentSplashScreenViewInfo() {
            DefaultAppearanceTitle = new FrozenAppearance();
            DefaultAppearanceSubtitle = new FrozenAppearance();
            DefaultAppearanceLeftFooter = new FrozenAppearance();
            DefaultAppearanceRightFooter = new FrozenAppearance();
            SegoeUIFont = new Font("Segoe UI", AppearanceObject.DefaultFont.Size);

            DefaultForeColor = Color.White;
            // Alpha 128 makes the footer text roughly half-opaque white.
            DefaultDisabledForeColor = Color.FromArgb(128, 255, 255, 255);
            DefaultAppearanceTitle.FontSizeDelta = 12;
            DefaultAppearanceTitle.Font = SegoeUIFont;
            DefaultAppearanceTitle.ForeColor = DefaultForeColor;
            DefaultAppearanceTitle.TextOptions.HAlignment = HorzAlignment.Center;
            DefaultAppearanceTitle.TextOptions.WordWrap = WordWrap.Wrap;
            DefaultAppearanceTitle.TextOptions.Trimming = Trimming.EllipsisCharacter;

            DefaultAppearanceSubtitle.FontSizeDelta = 6;
            DefaultAppearanceSubtitle.Font = SegoeUIFont;
            DefaultAppearanceSubtitle.ForeColor = DefaultForeColor;
            DefaultAppearanceSubtitle.TextOptions.HAlignment = HorzAlignment.Center;
            DefaultAppearanceSubtitle.TextOptions.WordWrap = WordWrap.Wrap;
            DefaultAppearanceSubtitle.TextOptions.Trimming = Trimming.EllipsisCharacter;

            DefaultAppearanceLeftFooter.Font = SegoeUIFont;
            DefaultAppearanceLeftFooter.FontSizeDelta = 1;
            DefaultAppearanceLeftFooter.ForeColor = DefaultDisabledForeColor;
            DefaultAppearanceLeftFooter.TextOptions.WordWrap = WordWrap.Wrap;
            DefaultAppearanceLeftFooter.TextOptions.Trimming = Trimming.EllipsisCharacter;

            DefaultAppearanceRightFooter.Font = SegoeUIFont;
            DefaultAppearanceRightFooter.FontSizeDelta = 1;
            DefaultAppearanceRightFooter.ForeColor = DefaultDisabledForeColor;
            DefaultAppearanceRightFooter.TextOptions.WordWrap = WordWrap.Wrap;
            DefaultAppearanceRightFooter.TextOptions.Trimming = Trimming.EllipsisCharacter;
        }

        private static FrozenAppearance DefaultAppearanceTitle;
        private static FrozenAppearance DefaultAppearanceSubtitle;
        private static FrozenAppearance DefaultAppearanceLeftFooter;
        private static FrozenAppearance DefaultAppearanceRightFooter;
        private static Font SegoeUIFont;
        private static Color DefaultForeColor;
        private static Color DefaultDisabledForeColor;

        private readonly FluentSplashScreen splashScreen;

        /// <summary>
        /// Created lazily by the PaintAppearance getters and cleared by Reset, so option appearance
        /// changes take effect from the next Calculate.
        /// </summary>
        private AppearanceObject paintAppearanceTitle;
        private AppearanceObject paintAppearanceSubtitle;
        private AppearanceObject paintAppearanceLeftFooter;
        private AppearanceObject paintAppearanceRightFooter;

        public FluentSplashScreenViewInfo(FluentSplashScreen splashScreen) {
            this.splashScreen = splashScreen;
        }

        /// <summary>
        /// Set to true only at the end of Calculate; Reset does not clear it.
        /// </summary>
        public bool IsReady {
            get;
            set;
        }

        FluentSplashScreenOptions Options { get { return splashScreen.Options; } }

        /// <summary>
        /// Reads the splash screen's current client rectangle on every access; Calculate uses
        /// whatever value it has at that moment.
        /// </summary>
        public Rectangle Bounds {
            get { return splashScreen.ClientRectangle; }
        }
        static string DefaultTitle { get => SplashScreenApplicationInfo.Title; }
        static string DefaultSubtitle { get => SplashScreenApplicationInfo.Company; }
        static string DefaultLeftFooter { get => SplashScreenApplicationInfo.Copyright; }
        static string DefaultRightFooter { get => SplashScreenApplicationInfo.Version; }

        /// <summary>
        /// Only null selects the application-info default; an empty option string is kept and shows
        /// no text. The same rule applies to the other three texts.
        /// </summary>
        public string Title {
            get { return splashScreen.Options.Title != null ? splashScreen.Options.Title : DefaultTitle; }
        }

        public string Subtitle {
            get { return splashScreen.Options.Subtitle != null ? splashScreen.Options.Subtitle : DefaultSubtitle; }
        }

        public string LeftFooter {
            get { return splashScreen.Options.LeftFooter != null ? splashScreen.Options.LeftFooter : DefaultLeftFooter; }
        }

        public string RightFooter {
            get { return splashScreen.Options.RightFooter != null ? splashScreen.Options.RightFooter : DefaultRightFooter; }
        }

        public FluentLoadingAnimator Animator {
            get { return splashScreen.Animator; }
        }

        /// <summary>
        /// For FluentPointAnimator this width is derived from the dot count, dot width and padding.
        /// </summary>
        public Size LoadingIndicatorSize {
            get { return Animator.AnimationSize; }
        }

        public Rectangle TitleBounds {
            get;
            set;
        }

        public Rectangle SubtitleBounds {
            get;
            set;
        }

        public Rectangle LoadingIndicatorBounds {
            get;
            set;
        }

        public Rectangle LogoBounds {
            get;
            set;
        }

        public Rectangle LeftFooterBounds {
            get;
            set;
        }

        public Rectangle RightFooterBounds {
            get;
            set;
        }

        /// <summary>
        /// Values set in the options override the frozen default; the combined object is reused
        /// until Reset.
        /// </summary>
        public AppearanceObject PaintAppearanceTitle {
            get {
                if(paintAppearanceTitle == null) {
                    paintAppearanceTitle = new AppearanceObject(Options.AppearanceTitle, DefaultAppearanceTitle);
                }
                return paintAppearanceTitle;
            }
        }

        public AppearanceObject PaintAppearanceSubtitle {
            get {
                if(paintAppearanceSubtitle == null) {
                    paintAppearanceSubtitle = new AppearanceObject(Options.AppearanceSubtitle, DefaultAppearanceSubtitle);
                }
                return paintAppearanceSubtitle;
            }
        }

        public AppearanceObject PaintAppearanceLeftFooter {
            get {
                if(paintAppearanceLeftFooter == null) {
                    paintAppearanceLeftFooter = new AppearanceObject(Options.AppearanceLeftFooter, DefaultAppearanceLeftFooter);
                }
                return paintAppearanceLeftFooter;
            }
        }

        public AppearanceObject PaintAppearanceRightFooter {
            get {
                if(paintAppearanceRightFooter == null) {
                    paintAppearanceRightFooter = new AppearanceObject(Options.AppearanceRightFooter, DefaultAppearanceRightFooter);
                }
                return paintAppearanceRightFooter;
            }
        }

        /// <summary>
        /// The cache's scale factor is forced on the logo options only inside the using block, so
        /// the image is fetched at the current DPI in its normal state.
        /// </summary>
        public Image GetLogoImage(GraphicsCache cache) {
            using(SafeForcedImageOptionsDpiChange.Create(Options.LogoImageOptions, cache.ScaleFactor)) {
                return Options.LogoImageOptions.GetImage(splashScreen.LookAndFeel, ObjectState.Normal);
            }
        }

        /// <summary>
        /// Reset must run first, so appearances are rebuilt from current options and a skipped logo
        /// leaves an empty LogoBounds rather than a stale one.
        /// </summary>
        public void Calculate(GraphicsCache cache) {
            Reset();
            CalculateTitleAndLoading(cache);
            CalculateLogoImageBounds(cache);
            CalculateLeftFooterAndRightFooter(cache);
            IsReady = true;
        }

        void CalculateLeftFooterAndRightFooter(GraphicsCache cache) {
            int verticalIndent = cache.ScaleDPI.ScaleVertical(30);
            int horizontalIndent = cache.ScaleDPI.ScaleVertical(40);
            // Each footer is measured against half the client width, padded with the indents into
            // a region anchored at a bottom corner, and then placed at that region's top inner
            // corner. Example at 96 DPI: client 600×400 and left text 100×20 give a 140×50 region
            // at (0,350) and text at (40,350); the indents become the gaps from the side and
            // bottom edges.
            var leftFooterSize = PaintAppearanceLeftFooter.CalcTextSizeInt(cache, LeftFooter, Bounds.Width / 2);
            var leftFooterRegionSize = Size.Add(leftFooterSize, new Size(horizontalIndent, verticalIndent));
            var leftFooterRegionBounds = ImageLayoutHelper.GetImageBounds(Bounds, leftFooterRegionSize, ImageLayoutMode.BottomLeft);
            LeftFooterBounds = ImageLayoutHelper.GetImageBounds(leftFooterRegionBounds, leftFooterSize, ImageLayoutMode.TopRight);

            var rightFooterSize = PaintAppearanceRightFooter.CalcTextSizeInt(cache, RightFooter, Bounds.Width / 2);
            var rightFooterRegionSize = Size.Add(rightFooterSize, new Size(horizontalIndent, verticalIndent));
            var rightFooterRegionBounds = ImageLayoutHelper.GetImageBounds(Bounds, rightFooterRegionSize, ImageLayoutMode.BottomRight);
            RightFooterBounds = ImageLayoutHelper.GetImageBounds(rightFooterRegionBounds, rightFooterSize, ImageLayoutMode.TopLeft);
        }

        void CalculateTitleAndLoading(GraphicsCache cache) {
            int horizontalIndent = cache.ScaleDPI.ScaleHorizontal(40);
            // Text wraps within the client width minus a scaled 40 px on each side, and the next
            // line caps the height at two default-size lines.
            var titleSize = PaintAppearanceTitle.CalcTextSizeInt(cache, Title, Bounds.Width - 2 * horizontalIndent);
            titleSize.Height = Math.Min(PaintAppearanceTitle.CalcDefaultTextSize(cache).Height * 2, titleSize.Height);
            var subtitleSize = PaintAppearanceSubtitle.CalcTextSizeInt(cache, Subtitle, Bounds.Width - 2 * horizontalIndent);
            subtitleSize.Height = Math.Min(PaintAppearanceSubtitle.CalcDefaultTextSize(cache).Height * 2, subtitleSize.Height); ;
            int spaceBetweenTitleAndSubtitle = cache.ScaleDPI.ScaleVertical(6);
            int spaceBetweenTextAndLoading = cache.ScaleDPI.ScaleVertical(40);
            // Title and subtitle stack with a 6 px gap, and the loading indicator sits 40 px below
            // them. Example: title 300×60, subtitle 200×30 and indicator 32×8 give a 300×96 text
            // region and a 300×144 block centred in the client area. The title is at the block's
            // top, the subtitle at the bottom of the text region and the indicator at the block's
            // bottom.
            var titleRegionSize = new Size(Math.Max(titleSize.Width, subtitleSize.Width), titleSize.Height + spaceBetweenTitleAndSubtitle + subtitleSize.Height);
            var titleRegionAndLoadingRegionSize = new Size(Math.Max(titleRegionSize.Width, LoadingIndicatorSize.Width), titleRegionSize.Height + spaceBetweenTextAndLoading + LoadingIndicatorSize.Height);
            var titleRegionAndLoadingRegion = ImageLayoutHelper.GetImageBounds(Bounds, titleRegionAndLoadingRegionSize, ImageLayoutMode.MiddleCenter);
            var titleRegion = ImageLayoutHelper.GetImageBounds(titleRegionAndLoadingRegion, titleRegionSize, ImageLayoutMode.TopCenter);
            TitleBounds = ImageLayoutHelper.GetImageBounds(titleRegion, titleSize, ImageLayoutMode.TopCenter);
            SubtitleBounds = ImageLayoutHelper.GetImageBounds(titleRegion, subtitleSize, ImageLayoutMode.BottomCenter);
            LoadingIndicatorBounds = ImageLayoutHelper.GetImageBounds(titleRegionAndLoadingRegion, LoadingIndicatorSize, ImageLayoutMode.BottomCenter);
        }

        /// <summary>
        /// A block of logo height plus a scaled 30 px is placed at top centre and the logo at its
        /// bottom, which leaves a 30 px gap above the logo. A null logo returns early and leaves
        /// LogoBounds empty.
        /// </summary>
        void CalculateLogoImageBounds(GraphicsCache cache) {
            int verticalIndent = cache.ScaleDPI.ScaleVertical(30);
            var logoImage = GetLogoImage(cache);
            if(logoImage == null) return;
            var logoImageAndTextSize = new Size(logoImage.Width, logoImage.Height + verticalIndent);
            var logoImageAndTextBounds = ImageLayoutHelper.GetImageBounds(Bounds, logoImageAndTextSize, ImageLayoutMode.TopCenter);
            LogoBounds = ImageLayoutHelper.GetImageBounds(logoImageAndTextBounds, logoImage.Size, ImageLayoutMode.BottomCenter);
        }

        /// <summary>
        /// Clearing the cached appearances forces the getters to rebuild them from current options,
        /// and every rectangle returns to empty before layout starts.
        /// </summary>
        protected void Reset() {
            paintAppearanceTitle = null;
            paintAppearanceSubtitle = null;
            paintAppearanceLeftFooter = null;
            paintAppearanceRightFooter = null;
            LogoBounds = TitleBounds = SubtitleBounds = LoadingIndicatorBounds = LeftFooterBounds = RightFooterBounds = Rectangle.Empty;
        }
    }
}
