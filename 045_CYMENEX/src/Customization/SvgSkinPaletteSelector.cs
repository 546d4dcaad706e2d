/*
 * Shows a full-size overlay over an owner form where the user picks an SVG color palette for the
 * active skin. The overlay draws on a blurred, darkened screenshot of the owner, lists the
 * palettes as check buttons with color-strip glyphs, and previews each pick against a private copy
 * of the skin. Only Apply writes the pick to the live skin. Showing the form starts a fade-in
 * timer on the first paint. When the fade ends, two chained slide animations run, and
 * OnEndAnimation starts the second one when the first finishes. Any close request is cancelled and
 * turned into a fade-out; the final tick of that fade-out performs the real close.
 */
namespace CYMENEX.Customization {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Imaging;
    using System.Linq;
    using System.Reflection;
    using System.Windows.Forms;
    using CYMENEX.LookAndFeel;
    using CYMENEX.Utils;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Utils.Drawing.Animation;
    using CYMENEX.Utils.Svg;
    using CYMENEX.XtraEditors;
    using CYMENEX.XtraEditors.ButtonPanel;
    using CYMENEX.XtraEditors.ButtonsPanelControl;
    using CYMENEX.XtraEditors.Extensions;

    /// <summary>
    /// Represents a fading non-movable and non-resizable form.
    /// </summary>
    public class SvgSkinPaletteSelector: XtraForm, ISupportXtraAnimation, IXtraAnimationListener, IButtonsPanelOwner, IButtonPanelControlAppearanceOwner, IAppearanceOwner {
        /// <summary>
        /// Caption font for the palette buttons in the Normal, Hovered and Pressed states, assigned
        /// in UpdatePaletteListAppearance.
        /// </summary>
        readonly Font font = new Font("Segoe UI", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
        /// <summary>
        /// Filled by FillPaletteList: a clone of the skin's default palette under the key
        /// "Default", plus the skin's custom palettes. Each entry becomes one palette button.
        /// </summary>
        SvgPaletteDictionary palettes;
        /// <summary>
        /// The brush, preview and close-button palettes map SVG style classes to colors. The first
        /// three get their GetCommonSkin set to fakeCommonSkin.
        /// </summary>
        SvgPalette backPalette = new SvgPalette();
        SvgPalette forwardPalette = new SvgPalette();
        SvgPalette previewPalette = new SvgPalette();
        SvgPalette closeButtonPalette = new SvgPalette();
        /// <summary>
        /// Captured once in the constructor. It is used only to decide, through SvgPaletteMapper,
        /// whether WXI or classic color names are looked up.
        /// </summary>
        SvgPalette currentSkinDefaultPalette;
        /// <summary>
        /// paletteList holds the vertical list of palette check buttons. pager holds one check
        /// button per page once the list is split into pages.
        /// </summary>
        IButtonsPanel paletteList;
        IButtonsPanel pager;
        ButtonsPanelControlAppearance appearanceButtonCore;
        Form ownerCore;
        /// <summary>
        /// One 15 ms timer shared by fade-in and fade-out. The Start methods swap which tick
        /// handler is attached.
        /// </summary>
        Timer fadeTimer;
        /// <summary>
        /// Loaded from embedded resources in LoadSvgImages. Their natural SVG sizes drive the
        /// layout in Calc.
        /// </summary>
        CYMENEX.Utils.Svg.SvgBitmap BrushBackSvgBitmap;
        CYMENEX.Utils.Svg.SvgBitmap BrushForwardSvgBitmap;
        CYMENEX.Utils.Svg.SvgBitmap TitleSvgBitmap;
        CYMENEX.Utils.Svg.SvgBitmap PreviewSvgBitmap;
        CYMENEX.Utils.Svg.SvgBitmap ApplyButtonSvgBitmap;
        CYMENEX.Utils.Svg.SvgBitmap CloseButtonSvgBitmap;
        CYMENEX.Utils.Svg.SvgBitmap LoadingSvgBitmap;
        CYMENEX.Utils.Svg.SvgBitmap PagerSvgBitmap;
        /// <summary>
        /// Private copy of the active skin's palettes. Picking a palette recolors only this copy,
        /// so the preview changes while the real skin stays as it was until Apply.
        /// </summary>
        CYMENEX.Skins.Skin fakeCommonSkin;
        /// <summary>
        /// The current slide animation; its runtime type tells which phase is running. Set to null
        /// once the whole sequence finishes or Escape cancels it.
        /// </summary>
        FloatAnimationInfo forwardInfo;
        /// <summary>
        /// Snapshots rendered once by AddStartAnimationLeft and moved during the slides.
        /// ClearImages disposes them.
        /// </summary>
        Bitmap paletteListImage;
        Bitmap backgroundImage;
        /// <summary>
        /// Lets OnClosing pass only after the fade-out has finished; it is reset as soon as it has
        /// been used.
        /// </summary>
        bool isAllowClosing;
        /// <summary>
        /// The 250 ms cross-fade started by a palette pick. Its end disposes backBitmap and
        /// forwardBitmap.
        /// </summary>
        FloatAnimationInfo backInfo;
        /// <summary>
        /// Frames before and after a palette pick, blended by DrawBackAnimation.
        /// </summary>
        Bitmap backBitmap;
        Bitmap forwardBitmap;
        /// <summary>
        /// Black at alpha 200, painted over the blurred screenshot to darken it.
        /// </summary>
        readonly SolidBrush LightBlackBrush = new SolidBrush(Color.FromArgb(200, Color.Black));
        /// <summary>
        /// Created lazily by PagerImages and shared by every pager button.
        /// </summary>
        ImageCollection pagerImagesCore;

        /// <summary>
        /// Animation for the second slide phase, in which the background slides in from the right.
        /// Forward records the direction: true for opening, false for the Apply exit.
        /// </summary>
        class FloatAnimationInfoRight: FloatAnimationInfo {
            public FloatAnimationInfoRight(ISupportXtraAnimation obj, object animationId, int ms, float start, float end): base(obj, animationId, ms, start, end) { }
            public FloatAnimationInfoRight(ISupportXtraAnimation obj, object animationId, int ms, float start, float end, bool useSpline): base(obj, animationId, ms, start, end, useSpline) { }
            public bool Forward { get; set; }
        }
        /// <summary>
        /// Marks the first slide phase, in which the palette list slides from the left. It derives
        /// from the right-phase type so the Forward flag is shared, which means code must test for
        /// this type before the right one.
        /// </summary>
        class FloatAnimationInfoLeft: FloatAnimationInfoRight {
            public FloatAnimationInfoLeft(ISupportXtraAnimation obj, object animationId, int ms, float start, float end): base(obj, animationId, ms, start, end) { }
            public FloatAnimationInfoLeft(ISupportXtraAnimation obj, object animationId, int ms, float start, float end, bool useSpline): base(obj, animationId, ms, start, end, useSpline) { }
        }

        /// <summary>
        /// The order of steps matters. The look-and-feel must be set before anything reads
        /// CommonSkins.GetSkin(LookAndFeel), the panels must exist before FillPaletteList adds
        /// buttons, and SyncSelection needs those buttons.
        /// </summary>
        public SvgSkinPaletteSelector(Form owner) {
            InitializeComponent();
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.ResizeRedraw, true);
            // Turning off the default look-and-feel lets SetSkinStyle give this form its own skin.
            // It follows the owner's skin when the owner supports look-and-feel, and Bezier
            // otherwise.
            LookAndFeel.UseDefaultLookAndFeel = false;
            if(owner is ISupportLookAndFeel) LookAndFeel.SetSkinStyle((owner as ISupportLookAndFeel).LookAndFeel.ActiveSkinName);
            else LookAndFeel.SetSkinStyle(CYMENEX.LookAndFeel.SkinStyle.Bezier);
            currentSkinDefaultPalette = CYMENEX.Skins.CommonSkins.GetSkin(LookAndFeel).SvgPalettes[CYMENEX.Skins.Skin.DefaultSkinPaletteName];
            // Starts invisible. StartFadeInCore sets 0.1 and the fade timer raises it from there.
            Opacity = 0;
            ShowInTaskbar = false;
            FormBorderStyle = FormBorderStyle.None;
            // Copies the owner's size and position so the overlay covers it exactly. The Manual
            // start position makes WinForms honor Location.
            Size = owner.Size;
            StartPosition = FormStartPosition.Manual;
            Location = owner.Location;
            CreateFakeSkin();
            // Not enabled here. The first OnPaint enables it, so the fade starts only once the
            // form is on screen.
            fadeTimer = new Timer { Interval = 15 };
            ownerCore = owner;
            LoadSvgImages();
            CreateButtonPanels();
            UpdatePaletteListAppearance();
            FillBackgroundPalette();
            FillCloseButtonPalette();
            FillPreviewPalette();
            FillPaletteList();
            SyncSelection();
            // Set after Size was copied from the owner, so an owner smaller than 800 by 800 gets a
            // larger overlay.
            MinimumSize = new Size(800, 800);
        }
        /// <summary>
        /// Checks the button that matches the live skin's current custom palette. A null hash code
        /// means no custom palette is set, so the first button, the "Default" entry, is checked.
        /// Otherwise the first button whose Tag palette hash equals that code is checked; "Default"
        /// has no Tag and is skipped by the null test. This runs before the handle exists, so
        /// OnPaletteItemChecked returns early instead of animating.
        /// </summary>
        void SyncSelection() {
            var defaultPalette = CYMENEX.Skins.CommonSkins.GetSkin(LookAndFeel).SvgPalettes[CYMENEX.Skins.Skin.DefaultSkinPaletteName];
            var defaultHashCode = defaultPalette.Get(x => x.GetCustomPaletteHashCode());
            if(defaultHashCode == null) ButtonsPanel.Buttons.FirstOrDefault().Do(x => x.Properties.Checked = true);
            else ButtonsPanel.Buttons.First(x => x.Properties.Tag != null && (x.Properties.Tag as SvgPalette).GetHashCode() == CYMENEX.Skins.CommonSkins.GetSkin(LookAndFeel).SvgPalettes[CYMENEX.Skins.Skin.DefaultSkinPaletteName].GetCustomPaletteHashCode()).Properties.Checked = true;
        }
        /// <summary>
        /// Translates the classic skin color names into WXI names. A palette counts as WXI only
        /// when it has both "Background 0" and "Primary Background 0". Any other palette, including
        /// null, gets the classic name; for example, key paint is "Key Paint" on a classic palette
        /// and "Secondary Background 0" on a WXI one.
        /// </summary>
        public static class SvgPaletteMapper {
            internal static bool IsWXIPalette(SvgPalette svgPalette) {
                return svgPalette != null && svgPalette["Background 0"] != null && svgPalette["Primary Background 0"] != null;
            }
            public static string GetKeyPaintName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Key Paint";
                return "Secondary Background 0";
            }
            public static string GetKeyBrushName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Key Brush";
                return "Secondary Foreground 100";
            }
            public static string GetKeyBrushLightName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Key Brush Light";
                return "Secondary Foreground 25";
            }
            public static string GetPaintName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Paint";
                return "Background 0";
            }
            public static string GetPaintHighName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Paint High";
                return "Edit Background 0";
            }
            public static string GetBrushMajorName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Brush Major";
                return "Line 50";
            }
            public static string GetBrushMinorName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Brush Minor";
                return "Line 25";
            }
            public static string GetBrushLightName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Brush Light";
                return "Foreground 25";
            }
            public static string GetAccentPaintName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Accent Paint";
                return "Primary Background 0";
            }
            public static string GetAccentPaintLightName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Accent Paint Light";
                return "Primary Background 100";
            }
            public static string GetAccentBrushName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Accent Brush";
                return "Primary Foreground 100";
            }
            public static string GetPaintShadowName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Paint Shadow";
                return "Background 100";
            }
            public static string GetBrushName(SvgPalette svgPalette) {
                if(!IsWXIPalette(svgPalette))
                    return "Brush";
                return "Foreground 100";
            }
        }
        /// <summary>
        /// Builds the preview skin: both palette dictionaries are cloned from the active skin. The
        /// live default palette's custom palette is then copied onto the copy, so the preview
        /// starts out matching what the user currently sees.
        /// </summary>
        void CreateFakeSkin() {
            fakeCommonSkin = new CYMENEX.Skins.Skin("PaletteSelector");
            CYMENEX.Skins.Skin currentCommonSkin = CYMENEX.Skins.CommonSkins.GetSkin(LookAndFeel);
            fakeCommonSkin.SvgPalettes.Clone(currentCommonSkin.SvgPalettes);
            fakeCommonSkin.CustomSvgPalettes.Clone(currentCommonSkin.CustomSvgPalettes);
            fakeCommonSkin.SvgPalettes[CYMENEX.Skins.Skin.DefaultSkinPaletteName].Do(x => x.SetCustomPalette(currentCommonSkin.SvgPalettes[CYMENEX.Skins.Skin.DefaultSkinPaletteName].Get(z => z.CustomPalette), false));
        }
        /// <summary>
        /// Both panels use this form as owner. The list stacks its buttons vertically with 40 px
        /// spacing from the top-left; the pager only sets its alignment.
        /// </summary>
        void CreateButtonPanels() {
            palettes = new SvgPaletteDictionary();
            paletteList = new PaletteSelectorButtonsPanel(this);
            paletteList.ButtonInterval = 40;
            paletteList.Orientation = Orientation.Vertical;
            paletteList.ContentAlignment = ContentAlignment.TopLeft;
            pager = new PaletteSelectorButtonsPanel(this);
            pager.ContentAlignment = ContentAlignment.TopLeft;
            paletteList.ButtonChecked += new CYMENEX.XtraBars.Docking2010.BaseButtonEventHandler(OnPaletteItemChecked);
            pager.ButtonChecked += new CYMENEX.XtraBars.Docking2010.BaseButtonEventHandler(OnPagerButtonChecked);
        }
        /// <summary>
        /// Normal captions are white at alpha 10, almost invisible; hovered and pressed captions
        /// are opaque white.
        /// </summary>
        void UpdatePaletteListAppearance() {
            appearanceButtonCore = new ButtonsPanelControlAppearance(this);
            AppearanceButton.Normal.Font = font;
            AppearanceButton.Normal.ForeColor = Color.FromArgb(10, 255, 255, 255);
            AppearanceButton.Normal.Options.UseForeColor = true;
            AppearanceButton.Hovered.Font = font;
            AppearanceButton.Hovered.ForeColor = Color.FromArgb(255, 255, 255);
            AppearanceButton.Pressed.Font = font;
            AppearanceButton.Pressed.ForeColor = Color.FromArgb(255, 255, 255);
        }
        /// <summary>
        /// Semi-transparent white (alpha 112) for class st0. DrawCloseButton uses it only while the
        /// close button is in the Normal state; hot and pressed states render with the SVG's own
        /// colors.
        /// </summary>
        void FillCloseButtonPalette() {
            closeButtonPalette.Colors.Add(new SvgColor("st0", Color.FromArgb(112, Color.White), string.Empty));
        }
        /// <summary>
        /// In the two brush SVGs, class st0 maps to the key-paint color and st1 to the accent-paint
        /// color, each with a fallback color. Both palettes are tied to fakeCommonSkin, which
        /// OnPaletteItemChecked changes before resetting their hash codes.
        /// </summary>
        void FillBackgroundPalette() {
            backPalette.Colors.Add(new SvgColor("st0", Color.FromArgb(71, 71, 71), SvgPaletteMapper.GetKeyPaintName(currentSkinDefaultPalette)));
            backPalette.GetCommonSkin = () => fakeCommonSkin;
            forwardPalette.Colors.Add(new SvgColor("st1", Color.FromArgb(23, 107, 209), SvgPaletteMapper.GetAccentPaintName(currentSkinDefaultPalette)));
            forwardPalette.GetCommonSkin = () => fakeCommonSkin;
        }
        /// <summary>
        /// Maps the preview SVG's twelve style classes to skin color names, each with a fallback
        /// color, using the WXI or classic name set picked by SvgPaletteMapper.
        /// </summary>
        void FillPreviewPalette() {
            previewPalette.GetCommonSkin = () => fakeCommonSkin;
            previewPalette.Colors.Add(new SvgColor("keypaint", Color.FromArgb(71, 71, 71), SvgPaletteMapper.GetKeyPaintName(currentSkinDefaultPalette)));
            previewPalette.Colors.Add(new SvgColor("keybrush", Color.FromArgb(255, 255, 255), SvgPaletteMapper.GetKeyBrushName(currentSkinDefaultPalette)));
            previewPalette.Colors.Add(new SvgColor("keybrushlight", Color.FromArgb(150, 150, 150), SvgPaletteMapper.GetKeyBrushLightName(currentSkinDefaultPalette)));
            previewPalette.Colors.Add(new SvgColor("paint", Color.FromArgb(242, 242, 242), SvgPaletteMapper.GetPaintName(currentSkinDefaultPalette)));
            previewPalette.Colors.Add(new SvgColor("painthigh", Color.FromArgb(255, 255, 255), SvgPaletteMapper.GetPaintHighName(currentSkinDefaultPalette)));
            previewPalette.Colors.Add(new SvgColor("brushmajor", Color.FromArgb(180, 180, 180), SvgPaletteMapper.GetBrushMajorName(currentSkinDefaultPalette)));
            previewPalette.Colors.Add(new SvgColor("brushminor", Color.FromArgb(210, 210, 210), SvgPaletteMapper.GetBrushMinorName(currentSkinDefaultPalette)));
            previewPalette.Colors.Add(new SvgColor("brushlight", Color.FromArgb(150, 150, 150), SvgPaletteMapper.GetBrushLightName(currentSkinDefaultPalette)));
            previewPalette.Colors.Add(new SvgColor("accentpaint", Color.FromArgb(23, 107, 209), SvgPaletteMapper.GetAccentPaintName(currentSkinDefaultPalette)));
            previewPalette.Colors.Add(new SvgColor("accentbrush", Color.FromArgb(255, 255, 255), SvgPaletteMapper.GetAccentBrushName(currentSkinDefaultPalette)));
            previewPalette.Colors.Add(new SvgColor("paintshadow", Color.FromArgb(222, 222, 222), SvgPaletteMapper.GetPaintShadowName(currentSkinDefaultPalette)));
            previewPalette.Colors.Add(new SvgColor("brush", Color.FromArgb(80, 80, 80), SvgPaletteMapper.GetBrushName(currentSkinDefaultPalette)));
        }
        /// <summary>
        /// Maps a page index to the buttons on that page. CalcButtonsPanel fills it once, and only
        /// when the list does not fit.
        /// </summary>
        Dictionary<int, List<BaseButton>> columns = new Dictionary<int, List<BaseButton>>();
        /// <summary>
        /// The pager button's Tag holds the page index set in CreatePagerButton. The list panel's
        /// buttons are swapped for that page's set, and Refresh lays them out again in OnPaint.
        /// </summary>
        void OnPagerButtonChecked(object sender, CYMENEX.XtraBars.Docking2010.BaseButtonEventArgs e) {
            ButtonsPanel.Buttons.Clear();
            var currentButtonSet = columns[(int)e.Button.Properties.Tag];
            ButtonsPanel.Buttons.AddRange(currentButtonSet.ToArray());
            Refresh();
        }
        /// <summary>
        /// Loads every SVG used for drawing from resources embedded in this assembly.
        /// </summary>
        void LoadSvgImages() {
            Assembly asm = typeof(SvgSkinPaletteSelector).Assembly;
            BrushBackSvgBitmap = CYMENEX.Utils.Svg.SvgBitmap.FromStream(asm.GetManifestResourceStream("CYMENEX.XtraEditors.Customization.Images.BrusheBack.svg"));
            BrushForwardSvgBitmap = CYMENEX.Utils.Svg.SvgBitmap.FromStream(asm.GetManifestResourceStream("CYMENEX.XtraEditors.Customization.Images.BrusheForward.svg"));
            TitleSvgBitmap = CYMENEX.Utils.Svg.SvgBitmap.FromStream(asm.GetManifestResourceStream("CYMENEX.XtraEditors.Customization.Images.Title.svg"));
            PreviewSvgBitmap = CYMENEX.Utils.Svg.SvgBitmap.FromStream(asm.GetManifestResourceStream("CYMENEX.XtraEditors.Customization.Images.Preview.svg"));
            ApplyButtonSvgBitmap = CYMENEX.Utils.Svg.SvgBitmap.FromStream(asm.GetManifestResourceStream("CYMENEX.XtraEditors.Customization.Images.ApplyButton.svg"));
            CloseButtonSvgBitmap = CYMENEX.Utils.Svg.SvgBitmap.FromStream(asm.GetManifestResourceStream("CYMENEX.XtraEditors.Customization.Images.CloseButton.svg"));
            LoadingSvgBitmap = CYMENEX.Utils.Svg.SvgBitmap.FromStream(asm.GetManifestResourceStream("CYMENEX.XtraEditors.Customization.Images.Loading.svg"));
            PagerSvgBitmap = CYMENEX.Utils.Svg.SvgBitmap.FromStream(asm.GetManifestResourceStream("CYMENEX.XtraEditors.Customization.Images.Pager.svg"));
        }
        /// <summary>
        /// Both Show and ShowDialog go through the Core methods, which set up the fade-in before
        /// the base form appears.
        /// </summary>
        public void Show() {
            ShowCore();
        }
        public DialogResult ShowDialog() {
            return ShowDialogCore();

        }
        /// <summary>
        /// Sets the starting opacity and attaches the fade-in handler without enabling the timer;
        /// the first OnPaint enables it. Detaching the fade-out handler first keeps both handlers
        /// from running on the shared timer.
        /// </summary>
        protected virtual void StartFadeInCore() {
            Opacity = 0.1;
            fadeTimer.Tick -= FadeOutTimerTickCore;
            fadeTimer.Tick += FadeInTimerTickCore;
        }
        /// <summary>
        /// Swaps to the fade-out handler and starts the timer right away, because the form is
        /// already visible.
        /// </summary>
        protected virtual void StartFadeOutCore() {
            fadeTimer.Tick -= FadeInTimerTickCore;
            fadeTimer.Tick += FadeOutTimerTickCore;
            fadeTimer.Enabled = true;
        }
        /// <summary>
        /// Adds 0.1 per 15 ms tick, so from 0.1 the form reaches full opacity in about nine ticks.
        /// While the timer runs, CalcAndPaint draws only the backdrop. When the fade ends, the 150
        /// ms opening slide of the palette list starts.
        /// </summary>
        protected virtual void FadeInTimerTickCore(object sender, EventArgs e) {
            if(Opacity >= 1) {
                fadeTimer.Enabled = false;
                AddStartAnimationLeft(150, true);
                return;
            }
            Opacity += 0.1;
            Refresh();
        }
        /// <summary>
        /// Shows the spinner and plays the list slide in reverse over 300 ms. The end of that
        /// animation chains the reverse background slide, and the end of that one applies the
        /// palette.
        /// </summary>
        void OnApplyButtonClick() {
            ShowLoading = true;
            AddStartAnimationLeft(300, false);
        }
        /// <summary>
        /// Drives the slide sequence. When a left-phase animation ends, the matching right phase
        /// starts: 450 ms when opening, 400 ms when exiting. Opening then ends with the snapshots
        /// cleared and a normal static paint. Exiting, marked by ShowLoading, applies the palette
        /// and calls Close, which begins the fade-out.
        /// </summary>
        public void OnEndAnimation(BaseAnimationInfo info) {
            // The cross-fade has finished, so OnPaint returns to normal drawing and the two frames
            // are no longer needed.
            if(backInfo == info) {
                backBitmap.Dispose();
                backBitmap = null;
                forwardBitmap.Dispose();
                forwardBitmap = null;
                backInfo = null;
            }
            // Returns here whatever animation ended, as long as a left phase is current, so the
            // right phase always follows the left one.
            if(forwardInfo is FloatAnimationInfoLeft) {
                if((forwardInfo as FloatAnimationInfoLeft).Forward) AddStartAnimationRight(450, (forwardInfo as FloatAnimationInfoLeft).Forward);
                else AddStartAnimationRight(400, (forwardInfo as FloatAnimationInfoLeft).Forward);
                return;
            }
            if(forwardInfo == info && ShowLoading) {
                ClearImages();
                forwardInfo = null;
                Refresh();
                // The chosen palette is the custom palette of the preview skin's default palette.
                // The live skin receives the custom palette whose hash equals that one's. When
                // "Default" was picked, no custom palette matches, so FirstOrDefault passes null
                // and the live skin's custom palette is cleared.
                var selected = fakeCommonSkin.SvgPalettes[CYMENEX.Skins.Skin.DefaultSkinPaletteName];
                if(selected != null) {
                    var skin = CYMENEX.Skins.CommonSkins.GetSkin(LookAndFeel);
                    var hash = selected.GetCustomPaletteHashCode();
                    skin.SvgPalettes[CYMENEX.Skins.Skin.DefaultSkinPaletteName].SetCustomPalette(
                        skin.CustomSvgPalettes.Values.FirstOrDefault(x => x.GetHashCode() == hash), false);
                }
                // Raised after the live palette changes and before Close starts the fade-out.
                CYMENEX.LookAndFeel.LookAndFeelHelper.ForceDefaultLookAndFeelChanged();
                Close();
            }
            // Reached when an opening right phase ends. Clearing forwardInfo makes OnPaint go back
            // to CalcAndPaint.
            if(forwardInfo == info) {
                forwardInfo = null;
                ClearImages();
            }
            Refresh();
        }
        /// <summary>
        /// Disposes the two slide snapshots made by AddStartAnimationLeft.
        /// </summary>
        void ClearImages() {
            backgroundImage.Dispose();
            backgroundImage = null;
            paletteListImage.Dispose();
            paletteListImage = null;
        }
        /// <summary>
        /// Animates 0 to 1 when opening and 1 to 0 when exiting, with spline easing either way. The
        /// list snapshot is as wide as the farther right edge of the list and the title, and as
        /// tall as the form. It holds the title, list and pager, while the full-size background
        /// snapshot holds everything else. The right phase reuses both snapshots.
        /// </summary>
        void AddStartAnimationLeft(int ms, bool forward) {
            if(forward) {
                forwardInfo = new FloatAnimationInfoLeft(this, this, ms, 0, 1, true) { Forward = forward };
            }
            else {
                forwardInfo = new FloatAnimationInfoLeft(this, this, ms, 1, 0, true) { Forward = forward };
            }
            paletteListImage = new Bitmap(Math.Max(ButtonsPanel.ViewInfo.Bounds.Right, titleBounds.Right), Height);
            using(Graphics g = Graphics.FromImage(paletteListImage)) {
                DrawTitle(g);
                using(var cache = new GraphicsCache(g, ScaleDPI)) {
                    DrawPaletteList(cache);
                    DrawPager(cache);
                }
            }
            backgroundImage = new Bitmap(Width, Height);
            using(Graphics g = Graphics.FromImage(backgroundImage)) {
                DrawBackGround(g);
                DrawForwardBackground(g);
                DrawCloseButton(g);
                DrawApplyButton(g);
                DrawPreview(g);
            }
            XtraAnimator.Current.AddAnimation(forwardInfo);
        }
        /// <summary>
        /// Only creates the animation. It draws with the snapshots already made by the left phase;
        /// the exit direction runs without spline easing.
        /// </summary>
        void AddStartAnimationRight(int ms, bool forward) {
            if(forward) {
                forwardInfo = new FloatAnimationInfoRight(this, this, ms, 0, 1, true) { Forward = forward };
            }
            else {
                forwardInfo = new FloatAnimationInfoRight(this, this, ms, 1, 0, false) { Forward = forward };
            }
            XtraAnimator.Current.AddAnimation(forwardInfo);
        }
        protected virtual bool AllowClosing { get { return isAllowClosing; } }
        /// <summary>
        /// Takes 0.1 per tick. At 0.1 or below it stops, forces full transparency, allows closing
        /// and calls Close again, which OnClosing now lets through.
        /// </summary>
        protected virtual void FadeOutTimerTickCore(object sender, EventArgs e) {
            Opacity -= 0.1;
            if(Opacity <= 0.1) {
                fadeTimer.Enabled = false;
                Opacity = 0;
                isAllowClosing = true;
                Close();
            }
        }
        protected virtual void ShowCore() {
            StartFadeInCore();
            base.Show();
        }
        protected virtual DialogResult ShowDialogCore() {
            StartFadeInCore();
            return base.ShowDialog();
        }
        /// <summary>
        /// A close from any source is first cancelled and turned into a fade-out. The flag is reset
        /// when the real close passes, so a later close would fade again.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e) {
            if(AllowClosing) {
                isAllowClosing = false;
                base.OnClosing(e);
            }
            else {
                e.Cancel = true;
                StartFadeOutCore();
            }
        }
        /// <summary>
        /// Disposes the blurred backdrop and removes any animations still registered for this form.
        /// </summary>
        protected override void OnClosed(EventArgs e) {
            base.OnClosed(e);
            ownerCore = null;
            pagerImagesCore = null;
            OwnerFormImage.Dispose();
            XtraAnimator.Current.Animations.Remove(this);
        }
        /// <summary>
        /// Returns early before the handle exists, because there is no backdrop to draw yet.
        /// Buttons on pages outside the panel are unchecked by hand. The old frame must be painted
        /// before the preview skin switches palettes and the new frame after, so DrawBackAnimation
        /// can blend the two. A null Tag, the "Default" entry, clears the preview's custom palette.
        /// </summary>
        void OnPaletteItemChecked(object sender, CYMENEX.XtraBars.Docking2010.BaseButtonEventArgs e) {
            if(!IsHandleCreated) return;
            if(columns.Count > 0)
                foreach(var item in columns)
                    foreach(var current in item.Value)
                        if(current != e.Button) current.Checked = false;
            if(backInfo != null)
                XtraAnimator.Current.Animations.Remove(backInfo);
            backInfo = new FloatAnimationInfo(this, this, 250, 0, 1, true);
            XtraAnimator.Current.AddAnimation(backInfo);
            if(backBitmap != null)
                backBitmap.Dispose();
            // Frames match the backdrop's size. They are 24-bit because no alpha is needed;
            // transparency comes from the color matrix at draw time.
            backBitmap = new Bitmap(OwnerFormImage.Width, OwnerFormImage.Height, PixelFormat.Format24bppRgb);
            using(Graphics g = Graphics.FromImage(backBitmap)) CalcAndPaint(g);
            SvgPalette newPalette = e.Button.Properties.Tag as SvgPalette;
            fakeCommonSkin.SvgPalettes[CYMENEX.Skins.Skin.DefaultSkinPaletteName].SetCustomPalette(newPalette, false);
            // The three palettes tied to the preview skin must recompute their hash codes after
            // its palette changes. closeButtonPalette has fixed colors and is not tied to it.
            ResetPaletteHashCode();
            if(forwardBitmap != null)
                forwardBitmap.Dispose();
            forwardBitmap = new Bitmap(OwnerFormImage.Width, OwnerFormImage.Height, PixelFormat.Format24bppRgb);
            using(Graphics g = Graphics.FromImage(forwardBitmap)) CalcAndPaint(g);
        }
        void ResetPaletteHashCode() {
            backPalette.ResetHashCode();
            forwardPalette.ResetHashCode();
            previewPalette.ResetHashCode();
        }
        /// <summary>
        /// Scale is the DPI factor alone, or the touch factor times the DPI factor when touch UI is
        /// on for this look-and-feel or set to Auto globally. For example, a touch factor of 2 at a
        /// DPI factor of 1.5 gives 3. Of the three glyphs, the first two use the SVG's own colors
        /// and the third forces class st1 to white.
        /// </summary>
        ImageCollection PagerImages {
            get {
                if(pagerImagesCore == null) {
                    bool useTouchUimode = LookAndFeel.GetTouchUI() || WindowsFormsSettings.TouchUIMode == TouchUIMode.Auto;
                    float scale = LookAndFeel.GetTouchUI() ? LookAndFeel.GetTouchScaleFactor() : WindowsFormsSettings.TouchScaleFactor;
                    if(!useTouchUimode) scale = CYMENEX.Skins.DpiProvider.Default.DpiScaleFactor;
                    else scale *= CYMENEX.Skins.DpiProvider.Default.DpiScaleFactor;
                    pagerImagesCore = new ImageCollection();
                    pagerImagesCore.ImageSize = new Size((int)(PagerSvgBitmap.SvgImage.Width * scale), (int)(PagerSvgBitmap.SvgImage.Height * scale));
                    pagerImagesCore.Images.Add(PagerSvgBitmap.Render(null, scale) as Bitmap);
                    pagerImagesCore.Images.Add(PagerSvgBitmap.Render(null, scale) as Bitmap);
                    var selectedPallete = new SvgPalette();
                    selectedPallete.Colors.Add(new SvgColor("st1", Color.White));
                    pagerImagesCore.Images.Add(PagerSvgBitmap.Render(selectedPallete, scale) as Bitmap);
                }
                return pagerImagesCore;
            }
        }
        /// <summary>
        /// The "Default" entry keeps a null Tag. SyncSelection and OnPaletteItemChecked both rely
        /// on that to tell it apart from the custom palettes. All buttons share group 0 and use the
        /// palette key's name as the caption.
        /// </summary>
        void FillPaletteList() {
            CYMENEX.Skins.CommonSkins.GetSkin(LookAndFeel).SvgPalettes[CYMENEX.Skins.Skin.DefaultSkinPaletteName].Do(x => palettes.Add(new SvgPaletteKey(0, "Default"), x.Clone()));
            palettes.Clone(CYMENEX.Skins.CommonSkins.GetSkin(LookAndFeel).CustomSvgPalettes);
            foreach(var current in palettes) {
                var iamges = GetPaletteImage(current.Value);
                BaseButton item = new PaletteItem { GroupIndex = 0, Style = CYMENEX.XtraBars.Docking2010.ButtonStyle.CheckButton, Caption = current.Key.Name };
                item.Glyphs = iamges;
                paletteList.Buttons.Add(item);
                if(current.Key.Name != "Default") item.Tag = current.Value;
            }
        }
        /// <summary>
        /// Builds a 250 by 30 strip of five 50 px swatches: key paint, accent paint, accent paint
        /// light, paint shadow and paint, read from the given palette. Swatch i covers x from 50·i
        /// to 50·i+49, so accent paint fills 50 to 99. A color missing from the palette becomes
        /// Color.Empty, which leaves its swatch transparent. The collection holds a dimmed copy
        /// first, then the full strip twice.
        /// </summary>
        ImageCollection GetPaletteImage(SvgPalette palette) {
            int w = 50;
            int h = 30;
            Bitmap res = new Bitmap(w * 5, h);
            Bitmap icon = new Bitmap(w * 5, h);
            string[] pallettes = new string[] { 
                SvgPaletteMapper.GetKeyPaintName(currentSkinDefaultPalette), 
                SvgPaletteMapper.GetAccentPaintName(currentSkinDefaultPalette), 
                SvgPaletteMapper.GetAccentPaintLightName(currentSkinDefaultPalette), 
                SvgPaletteMapper.GetPaintShadowName(currentSkinDefaultPalette), 
                SvgPaletteMapper.GetPaintName(currentSkinDefaultPalette) };
            using(Graphics g = Graphics.FromImage(icon))
                for(int i = 0; i < pallettes.Length; i++) {
                    var color = palette[pallettes[i]];
                    using(SolidBrush b = new SolidBrush(color != null ? color.Value : Color.Empty))
                        g.FillRectangle(b, new Rectangle(w * i, 0, w, h));
                }
            using(Graphics g = Graphics.FromImage(res)) {
                var cm = new ColorMatrix();
                // Matrix33 scales alpha, so the dimmed copy is drawn at 60 % opacity.
                cm.Matrix33 = 0.6f;
                if(transparentAttributes == null)
                    transparentAttributes = new ImageAttributes();
                transparentAttributes.SetColorMatrix(cm, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
                g.DrawImage(icon, new Rectangle(0, 0, w * 5, h), 0, 0, w * 5, h,
                    GraphicsUnit.Pixel, transparentAttributes);
            }
            ImageCollection rezult = new ImageCollection() { ImageSize = icon.Size };
            rezult.Images.Add(res);
            rezult.Images.Add(icon);
            rezult.Images.Add(icon);
            return rezult;
        }
        /// <summary>
        /// One instance is kept per thread and reused by GetPaletteImage and DrawBackAnimation.
        /// Each caller sets its own color matrix right before drawing.
        /// </summary>
        [ThreadStatic]
        static ImageAttributes transparentAttributes;
        /// <summary>
        /// Copies the screen pixels inside the given bounds into a new 24-bit bitmap.
        /// </summary>
        protected Bitmap GetScreenImage(Rectangle screenBounds) {
            Bitmap BackImage = new Bitmap(screenBounds.Width, screenBounds.Height, PixelFormat.Format24bppRgb);
            using(Graphics G = Graphics.FromImage(BackImage))
                G.CopyFromScreen(screenBounds.X, screenBounds.Y, 0, 0, new Size(BackImage.Width, BackImage.Height));
            return BackImage;
        }
        Bitmap OwnerFormImage;
        /// <summary>
        /// Captures what is on screen where the overlay now sits, which is the owner form.
        /// GaussBlur is then applied with 8, and the dark brush is painted over the result. This
        /// backdrop is what every paint path draws first.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e) {
            base.OnHandleCreated(e);
            OwnerFormImage = GetScreenImage(DesktopBounds);
            GaussBlur.Process(OwnerFormImage, 8);
            using(Graphics g = Graphics.FromImage(OwnerFormImage)) {
                g.FillRectangle(LightBlackBrush, new Rectangle(Point.Empty, Size));
            }
        }
        Rectangle forwardBounds;
        Rectangle backBounds;
        Rectangle titleBounds;
        Rectangle previewBounds;
        Rectangle closeButtonBounds;
        Rectangle applyButtonBounds;
        Rectangle pagerBounds;
        Rectangle loadingBounds;
        float forwardScale;
        float backdScale;
        ObjectState closeButtonState;
        ObjectState applyButtonState;
        protected BaseButtonsPanelWithState ButtonsPanel { get { return paletteList as BaseButtonsPanelWithState; } }
        /// <summary>
        /// Enabling the timer from the first paint makes the fade begin only after the window has
        /// really been shown.
        /// </summary>
        bool isFirstPaint = true;
        /// <summary>
        /// Calc runs on every paint, so layout follows the current size. After that, one of three
        /// modes paints: the cross-fade while backInfo is still under 1, a slide while forwardInfo
        /// exists, and otherwise the full static scene.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            if(isFirstPaint) fadeTimer.Enabled = true;
            isFirstPaint = false;
            using(var cache = new GraphicsCache(e.Graphics, ScaleDPI)) {
                Calc(cache);
            }
            if(backInfo != null && backInfo.Value < 1) {
                DrawBackAnimation(e);
                base.OnPaint(e);
            }
            else if(forwardInfo != null) {
                DrawForwardAnimation(e);
                base.OnPaint(e);
            }
            else {
                CalcAndPaint(e.Graphics);
                base.OnPaint(e);
            }
        }
        /// <summary>
        /// Left phase: the list moves from x = −width to 0 as value goes 0 to 1. With a width of
        /// 400 and a value of 0.25, it sits at −300. When exiting, the background snapshot stays
        /// fixed behind it. Right phase: the full-width background sits at Width·(1−value), off to
        /// the right at 0 and in place at 1. The list is drawn fixed only when opening, because it
        /// has already slid out when exiting.
        /// </summary>
        void DrawForwardAnimation(PaintEventArgs e) {
            e.Graphics.DrawImage(OwnerFormImage, Point.Empty);
            float value = forwardInfo.Value;
            if(forwardInfo is FloatAnimationInfoLeft) {
                if(!(forwardInfo as FloatAnimationInfoLeft).Forward) e.Graphics.DrawImage(backgroundImage, Point.Empty);
                Point location = new Point((int)(paletteListImage.Width * value) - paletteListImage.Width, 0);
                e.Graphics.DrawImage(paletteListImage, location);
            }
            else {
                Point location = new Point(Width - (int)(backgroundImage.Width * value), 0);
                e.Graphics.DrawImage(backgroundImage, location);
                Point loc = new Point(0, 0);
                if((forwardInfo as FloatAnimationInfoRight).Forward) e.Graphics.DrawImage(paletteListImage, loc);
            }
        }
        /// <summary>
        /// Draws the old frame, then the new frame on top with alpha equal to the animation value.
        /// At 0.4 the new frame is 40 % opaque.
        /// </summary>
        void DrawBackAnimation(PaintEventArgs e) {
            e.Graphics.DrawImage(backBitmap, Point.Empty);
            var cm = new ColorMatrix();
            cm.Matrix33 = (float)backInfo.Value;
            if(transparentAttributes == null)
                transparentAttributes = new ImageAttributes();
            transparentAttributes.SetColorMatrix(cm, ColorMatrixFlag.Default, ColorAdjustType.Bitmap);
            e.Graphics.DrawImage(forwardBitmap, new Rectangle(0, 0, Width, Height), 0, 0, Width, Height, GraphicsUnit.Pixel, transparentAttributes);
        }
        /// <summary>
        /// The backdrop is always drawn. While Apply is running only the spinner follows, and while
        /// the fade timer runs nothing follows. Otherwise the order sets the stacking: back brush,
        /// front brush, title, preview, list, pager, close and apply buttons.
        /// </summary>
        void CalcAndPaint(Graphics g) {
            g.DrawImage(OwnerFormImage, Point.Empty);
            using(var cache = new GraphicsCache(g, ScaleDPI)) {
                if(ShowLoading) {
                    DrawLoading(g);
                    return;
                }
                if(fadeTimer.Enabled) return;
                DrawBackGround(g);
                DrawForwardBackground(g);
                DrawTitle(g);
                DrawPreview(g);
                DrawPaletteList(cache);
                DrawPager(cache);
                DrawCloseButton(g);
                DrawApplyButton(g);
            }
        }
        /// <summary>
        /// Centers the spinner SVG in the form at its natural size.
        /// </summary>
        void DrawLoading(Graphics g) {
            Size loadingSize = new Size((int)LoadingSvgBitmap.SvgImage.Width, (int)LoadingSvgBitmap.SvgImage.Height);
            loadingBounds = PlacementHelper.Arrange(loadingSize, new Rectangle(0, 0, Width, Height), ContentAlignment.MiddleCenter);
            var saveState = g.Save();
            g.TranslateTransform(loadingBounds.Location.X, loadingBounds.Location.Y);
            LoadingSvgBitmap.RenderToGraphics(g, null, 1, Utils.DefaultBoolean.Default);
            g.Restore(saveState);
        }
        /// <summary>
        /// Lays everything out from the form size. At 1000 by 800, the back brush band is 700 wide,
        /// the front band 450 and the preview band 600. Each brush scale is the larger of the width
        /// and height ratios, so the brush covers both its band width and the full height; it is
        /// anchored bottom-right. With a 500 by 400 SVG the back scale is max(1.4, 2) = 2, giving
        /// 1000 by 800 at (300, 0).
        /// </summary>
        void Calc(GraphicsCache cache) {
            int backdWidth = (int)(Width * 0.7);
            int forwardWidth = (int)(Width * 0.45);
            int previewWidth = (int)(Width * 0.6);
            Size backdSize = new Size((int)BrushBackSvgBitmap.SvgImage.Width, (int)BrushBackSvgBitmap.SvgImage.Height);
            Size forwardSize = new Size((int)BrushForwardSvgBitmap.SvgImage.Width, (int)BrushForwardSvgBitmap.SvgImage.Height);
            Size closeButtonSize = new Size((int)CloseButtonSvgBitmap.SvgImage.Width, (int)CloseButtonSvgBitmap.SvgImage.Height);
            Size applyButtonSize = new Size((int)ApplyButtonSvgBitmap.SvgImage.Width, (int)ApplyButtonSvgBitmap.SvgImage.Height);
            Size previewSize = new Size((int)PreviewSvgBitmap.SvgImage.Width, (int)PreviewSvgBitmap.SvgImage.Height);
            closeButtonBounds = new Rectangle(new Point(Width - 20 - closeButtonSize.Width, 20), closeButtonSize);
            applyButtonBounds = new Rectangle(new Point(Width - 40 - applyButtonSize.Width, Height - 40 - applyButtonSize.Height), applyButtonSize);
            backdScale = Math.Max(backdWidth / (float)backdSize.Width, Height / (float)backdSize.Height);
            backdSize.Height = (int)Math.Ceiling(backdSize.Height * backdScale);
            backdSize.Width = (int)Math.Ceiling(backdSize.Width * backdScale);
            forwardScale = Math.Max(forwardWidth / (float)forwardSize.Width, Height / (float)forwardSize.Height);
            forwardSize.Height = (int)Math.Ceiling(forwardSize.Height * forwardScale);
            forwardSize.Width = (int)Math.Ceiling(forwardSize.Width * forwardScale);
            titleBounds = new Rectangle(0, 0, (int)(TitleSvgBitmap.SvgImage.Width * 0.7), (int)(TitleSvgBitmap.SvgImage.Height * 0.7));
            // The preview fits inside two thirds of its band width and two thirds of the height,
            // and is centered in the right-hand band.
            float scale = Math.Min((float)(previewWidth / 1.5) / previewSize.Width, (float)(Height / 1.5) / previewSize.Height);
            previewSize.Width = (int)(previewSize.Width * scale);
            previewSize.Height = (int)(previewSize.Height * scale);
            previewBounds = PlacementHelper.Arrange(previewSize, new Rectangle(Width - previewWidth, 0, previewWidth, Height), ContentAlignment.MiddleCenter);
            int height = (int)(Height * 0.5);
            // The list area is half of the left strip's width and half the height, centered in
            // that strip below the title's height. At a width of 1000 the strip is 300 and the
            // list 150 wide.
            Rectangle buttonsBounds = PlacementHelper.Arrange(new Size((Width - backdWidth) / 2, height), new Rectangle(0, titleBounds.Height, Width - backdWidth, Height), ContentAlignment.MiddleCenter);
            // The preview is dropped instead of drawn over the list whenever the two would
            // overlap.
            if(previewBounds.IntersectsWith(buttonsBounds)) previewBounds = Rectangle.Empty;
            CalcButtonsPanel(cache, buttonsBounds);
            backBounds = new Rectangle(new Point(Width - backdWidth, Height - backdSize.Height), backdSize);
            forwardBounds = new Rectangle(new Point(Width - forwardWidth, Height - forwardSize.Height), forwardSize);
            // Placed last because it depends on buttonsBounds, which itself used the title's
            // height. The title sits 43 px above the list area at 70 % size, matching the scale in
            // DrawTitle.
            titleBounds.Location = new Point(buttonsBounds.X, buttonsBounds.Y - 43 - titleBounds.Height);
        }
        /// <summary>
        /// Translate, render, restore: the SVG draws at the origin of its bounds, and the transform
        /// does not reach later drawing.
        /// </summary>
        void DrawApplyButton(Graphics g) {
            var saveState = g.Save();
            g.TranslateTransform(applyButtonBounds.Location.X, applyButtonBounds.Location.Y);
            ApplyButtonSvgBitmap.RenderToGraphics(g, null, 1, Utils.DefaultBoolean.Default);
            g.Restore(saveState);
        }
        void DrawCloseButton(Graphics g) {
            var saveState = g.Save();
            g.TranslateTransform(closeButtonBounds.Location.X, closeButtonBounds.Location.Y);
            // The muted palette applies only in the Normal state; hot or pressed states render
            // with the SVG's own colors.
            CloseButtonSvgBitmap.RenderToGraphics(g, closeButtonState == ObjectState.Normal ? closeButtonPalette : null, 1, Utils.DefaultBoolean.Default);
            g.Restore(saveState);
        }
        /// <summary>
        /// Pager and list draw through a new PaletteSelectorSkinPainter from GetPainter, and only
        /// once their view info exists.
        /// </summary>
        void DrawPager(CYMENEX.Utils.Drawing.GraphicsCache cache) {
            if(pager != null && pager.ViewInfo != null)
                ObjectPainter.DrawObject(cache, GetPainter(), pager.ViewInfo);
        }
        void DrawPaletteList(GraphicsCache cache) {
            if(ButtonsPanel != null && ButtonsPanel.ViewInfo != null)
                ObjectPainter.DrawObject(cache, GetPainter(), ButtonsPanel.ViewInfo);
        }
        void DrawTitle(Graphics g) {
            var saveState = g.Save();
            g.TranslateTransform(titleBounds.Location.X, titleBounds.Location.Y);
            TitleSvgBitmap.RenderToGraphics(g, null, 0.7, Utils.DefaultBoolean.Default);
            g.Restore(saveState);
        }
        void DrawBackGround(Graphics g) {
            var saveState = g.Save();
            g.TranslateTransform(backBounds.Location.X, backBounds.Location.Y);
            BrushBackSvgBitmap.RenderToGraphics(g, backPalette, backdScale, Utils.DefaultBoolean.Default);
            g.Restore(saveState);
        }
        void DrawForwardBackground(Graphics g) {
            var saveState = g.Save();
            g.TranslateTransform(forwardBounds.Location.X, forwardBounds.Location.Y);
            BrushForwardSvgBitmap.RenderToGraphics(g, forwardPalette, forwardScale, Utils.DefaultBoolean.Default);
            g.Restore(saveState);
        }
        /// <summary>
        /// Renders the preview SVG again on each call, at the laid-out size and with the preview
        /// palette.
        /// </summary>
        void DrawPreview(Graphics g) {
            g.DrawImage(PreviewSvgBitmap.Render(previewBounds.Size, previewPalette, Utils.DefaultBoolean.Default, Utils.DefaultBoolean.Default) as Bitmap, previewBounds.Location);
        }
        /// <summary>
        /// While the fade timer or a slide is running, a mouse move first processes pending
        /// messages with Application.DoEvents, then goes on with normal handling.
        /// </summary>
        const int WM_MOUSEMOVE = 0x200;
        protected override void WndProc(ref Message m) {
            if(m.Msg == WM_MOUSEMOVE) {
                if(fadeTimer.Enabled || forwardInfo != null) Application.DoEvents();
            }
            base.WndProc(ref m);
        }
        /// <summary>
        /// Forwards the press to both panels. The close and apply buttons each gain the Pressed
        /// flag when hit; otherwise they go back to Normal.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e) {
            base.OnMouseDown(e);
            if(ButtonsPanel != null) ButtonsPanel.Handler.OnMouseDown(e);
            if(pager != null) pager.Handler.OnMouseDown(e);
            if(closeButtonBounds.Contains(e.Location)) closeButtonState |= ObjectState.Pressed;
            else closeButtonState = ObjectState.Normal;
            if(applyButtonBounds.Contains(e.Location)) applyButtonState |= ObjectState.Pressed;
            else applyButtonState = ObjectState.Normal;
            Invalidate();
        }
        /// <summary>
        /// Moving off the close button resets it to Normal, which also drops a pending press, so
        /// releasing elsewhere won't close. The apply button has no hover state.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            if(ButtonsPanel != null) ButtonsPanel.Handler.OnMouseMove(e);
            if(pager != null) pager.Handler.OnMouseMove(e);
            if(closeButtonBounds.Contains(e.Location)) closeButtonState |= ObjectState.Hot;
            else closeButtonState = ObjectState.Normal;
            Refresh();
        }
        /// <summary>
        /// A click counts only when released inside the same button that recorded the press.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            if(ButtonsPanel != null) ButtonsPanel.Handler.OnMouseUp(e);
            if(pager != null) pager.Handler.OnMouseUp(e);
            if(closeButtonBounds.Contains(e.Location) && (closeButtonState & ObjectState.Pressed) != 0) Close();
            if(applyButtonBounds.Contains(e.Location) && (applyButtonState & ObjectState.Pressed) != 0) OnApplyButtonClick();
        }
        /// <summary>
        /// Set by Apply. It makes CalcAndPaint draw only the spinner and makes the end of the exit
        /// slide apply the palette.
        /// </summary>
        bool ShowLoading { get; set; }
        protected override void OnMouseLeave(EventArgs e) {
            base.OnMouseLeave(e);
            if(ButtonsPanel != null) ButtonsPanel.Handler.OnMouseLeave();
            if(pager != null) pager.Handler.OnMouseLeave();
        }
        /// <summary>
        /// Lays out the list. If fewer buttons fit than exist, the buttons are split into pages of
        /// the visible count, once. For example, 23 palettes with 10 visible gives ceil(2.3) = 3
        /// pages: 0–9, 10–19 and 20–22. The page holding the checked button is shown, or page 0 if
        /// none is checked. The pager goes 40 px below the list. Pages are not rebuilt if the form
        /// is resized later.
        /// </summary>
        protected virtual void CalcButtonsPanel(GraphicsCache cache, Rectangle buttonsBounds) {
            if(ButtonsPanel != null) ButtonsPanel.ViewInfo.Calc(cache, buttonsBounds);
            if(ButtonsPanel.ViewInfo.Buttons.Count < ButtonsPanel.Buttons.Count && columns.Count == 0) {
                var columnCount = (int)Math.Ceiling((double)ButtonsPanel.Buttons.Count / ButtonsPanel.ViewInfo.Buttons.Count);
                for(int column = 0; column < columnCount; column++) {
                    List<BaseButton> newButtonSet = new List<BaseButton>();
                    for(int i = (ButtonsPanel.ViewInfo.Buttons.Count * column); i < ButtonsPanel.ViewInfo.Buttons.Count * (column + 1) && i < ButtonsPanel.Buttons.Count; i++) {
                        newButtonSet.Add(ButtonsPanel.Buttons[i] as BaseButton);
                    }
                    columns.Add(column, newButtonSet);
                }
                var currentColumn = columns.FirstOrDefault(x => x.Value.FirstOrDefault(e => e.Checked) != null);
                var curColumn = currentColumn.Value != null ? currentColumn.Key : 0;
                pagerBounds = new Rectangle(buttonsBounds.Left - 5, ButtonsPanel.Bounds.Bottom + 40, ButtonsPanel.Bounds.Width, 20);
                ButtonsPanel.Buttons.Clear();
                var currentButtonsSet = columns[curColumn].ToArray();
                ButtonsPanel.Buttons.AddRange(currentButtonsSet);
                ButtonsPanel.ViewInfo.Calc(cache, buttonsBounds);
                CreatePagerButton(columnCount, curColumn);
                pager.ViewInfo.Calc(cache, pagerBounds);
            }
            if(previewBounds.IntersectsWith(ButtonsPanel.ViewInfo.Bounds)) previewBounds = Rectangle.Empty;
        }
        /// <summary>
        /// Escape cancels a running slide, disposing its snapshots and removing this form's
        /// animations. It then requests Close, which fades out.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData) {
            if(keyData == Keys.Escape) {
                if(forwardInfo != null) {
                    forwardInfo = null;
                    ClearImages();
                    XtraAnimator.Current.Animations.Remove(this);
                }
                Close();
                return true;
            }
            return base.ProcessDialogKey(keyData);
        }
        /// <summary>
        /// Creates one caption-less check button per page in group 0. Each stores its page index in
        /// Tag for OnPagerButtonChecked, shares the pager glyphs, and starts checked if it is the
        /// current page.
        /// </summary>
        void CreatePagerButton(int columnCount, int currentColumn) {
            for(int i = 0; i < columnCount; i++) {
                var item = new PagerItem { Style = CYMENEX.XtraBars.Docking2010.ButtonStyle.CheckButton, GroupIndex = 0, UseCaption = false };
                if(i == currentColumn)
                    item.Checked = true;
                item.Glyphs = PagerImages;
                item.Tag = i;
                pager.Buttons.Add(item);
            }
        }
        public bool CanAnimate { get { return true; } }
        public Control OwnerControl { get { return this; } }
        /// <summary>
        /// Each animation frame repaints the whole form; OnPaint picks the drawing mode from the
        /// animation fields.
        /// </summary>
        public void OnAnimation(BaseAnimationInfo info) { Refresh(); }
        bool IButtonsPanelOwner.Enabled { get { return Enabled; } }
        void IButtonsPanelOwner.Invalidate() { Invalidate(); }
        public bool EnableImageTransparency { get { return false; } }
        public bool UseButtonBackgroundImages { get { return false; } }
        public bool AllowGlyphSkinning { get { return false; } }
        public bool AllowHtmlDraw { get { return false; } }
        public virtual ButtonsPanelControlAppearance AppearanceButton { get { return appearanceButtonCore; } }
        public object ButtonBackgroundImages { get { return null; } }
        /// <summary>
        /// A new painter is created on each call, so it always uses the form's current
        /// look-and-feel.
        /// </summary>
        public ObjectPainter GetPainter() { return new PaletteSelectorSkinPainter(LookAndFeel); }
        public object Images { get { return null; } }
        public bool IsSelected { get { return false; } }
        public IButtonsPanelControlAppearanceProvider CreateAppearanceProvider() { return new ButtonsPanelControlAppearanceProvider(); }
        public bool IsLoading { get { return false; } }
        /// <summary>
        /// Disposes the designer container before base cleanup.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.svgPaletteKeyBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.svgPaletteKeyBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // svgPaletteKeyBindingSource
            // 
            this.svgPaletteKeyBindingSource.DataSource = typeof(CYMENEX.Utils.Svg.SvgPaletteKey);
            // 
            // SvgPaletteChooser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(387, 437);
            this.Name = "SvgPaletteChooser";
            this.Text = "SvgPaletteChooser";
            ((System.ComponentModel.ISupportInitialize)(this.svgPaletteKeyBindingSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.BindingSource svgPaletteKeyBindingSource;
    }
}
