/*
 * Shows an SVG preview whose elements are tied to skin palette colors by style name, and describes
 * each palette color for an editor. PalettePreview reloads the preview image whenever the skin
 * palette changes. While reloading, it renames element styles to exact palette color names, so
 * later selection and SelectedStyleName lookups match them. Clicks can select only elements whose
 * style is a palette color. A polling timer zooms in while Ctrl is held. SvgColorEntry and the
 * category classes carry color rows for display, and SvgPaletteDescription maps color names to
 * category captions, descriptions and sort indices, picking a per-skin singleton by skin name or
 * template.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using CYMENEX.Utils.Colors;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraEditors.Helpers;

namespace CYMENEX.XtraEditors.OtherDialogs.PaletteEditor {
    /// <summary>
    /// Hidden from the toolbox and from editor browsing. The constructor turns off the viewer's own
    /// drag, transparency, fit, multiselection and zoom-change behaviour, so the only zoom left is
    /// the Ctrl-driven one below.
    /// </summary>
    [ToolboxItem(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class PalettePreview : SvgImageViewer {
        /// <summary>
        /// Manifest resource names, loaded from the executing assembly by OnSkinPaletteChanged
        /// through GetPalettePreviewSvg; each must match an embedded resource name exactly.
        /// </summary>
        const string AccentPaintDarkSkinPalettePreviewSvg = "CYMENEX.XtraEditors.OtherDialogs.PaletteEditor.PreviewImages.AccentPaintDarkSkinPalettePreview.svg";
        const string WXIPreviewSvg = "CYMENEX.XtraEditors.OtherDialogs.PaletteEditor.PreviewImages.WXIPreview.svg";
        const string CommonSkinPalettePreviewSvg = "CYMENEX.XtraEditors.OtherDialogs.PaletteEditor.PreviewImages.CommonSkinPalettePreview.svg";
        /// <summary>
        /// Backing field for SelectedStyleName; the setter compares against it and returns early
        /// when the value is unchanged.
        /// </summary>
        string selectedStyleNameCore;
        /// <summary>
        /// Polls Control.ModifierKeys on each tick instead of relying on key events, so Ctrl works
        /// without the control having focus. No Interval is set, so the WinForms default of 100 ms
        /// applies. The timer is released from its own tick once the control is disposed.
        /// </summary>
        Timer zoomCheckTimer;
        /// <summary>
        /// True while the Ctrl zoom is applied. It makes MakeZoom run once per Ctrl press instead
        /// of multiplying the zoom on every tick, and it hides the hint.
        /// </summary>
        bool zoomed;
        /// <summary>
        /// The timer starts before the control has a handle; CheckZoom ignores ticks until
        /// IsHandleCreated is true.
        /// </summary>
        public PalettePreview() {
            AllowDragIcon = false;
            AllowDrawTransparentBackground = false;
            AllowFitSvgImage = false;
            AllowMultiselectionByControlKey = false;
            AllowZoomChange = false;
            zoomCheckTimer = new Timer();
            zoomCheckTimer.Tick += CheckZoom;
            zoomCheckTimer.Start();
            // Palette-color-only selection is enforced through this event rather than in
            // OnMouseUp.
            SelectedElementChanging += OnSelectedElementChanging;
        }
        /// <summary>
        /// Places the hint as a 36-pixel band along the bottom of the centred image, shifted 38
        /// pixels right. Example: control 500x400 and image 400x300 give x = (500-400)/2+38 = 88
        /// and y = (400-300)/2+300-36 = 314, so the result is (88, 314, 400, 36). The band keeps
        /// the full image width, so it ends 38 pixels past the image's right edge. ImageSvgBitmap
        /// must be non-null; DrawHint checks this first.
        /// </summary>
        Rectangle CalcHintBounds() {
            int hintOffsetX = 38;
            int hintHeight = 36;

            Size imageSize = Size.Round(ImageSvgBitmap.GetBounds(true).Size);
            int x = (Width - imageSize.Width) / 2 + hintOffsetX;
            int y = (Height - imageSize.Height) / 2 + imageSize.Height - hintHeight;
            return new Rectangle(x, y, imageSize.Width, hintHeight);
        }
        void CheckZoom(object sender, EventArgs e) {
            // The timer keeps firing after disposal, so the first tick on a disposed control stops
            // it, detaches this handler and disposes it.
            if (IsDisposed) {
                zoomCheckTimer.Stop();
                zoomCheckTimer.Tick -= CheckZoom;
                zoomCheckTimer.Dispose();
                return;
            }
            // PointToClient needs a window handle, so ticks before handle creation do nothing.
            if (!IsHandleCreated)
                return;
            // Zoom starts only when Ctrl is down and the cursor is inside the client rectangle.
            // Pressing Ctrl outside the control and then moving in triggers it on a later tick.
            if (Control.ModifierKeys.HasFlag(Keys.Control)) {
                var boundaries = new Rectangle(Point.Empty, Size);
                var mousePos = PointToClient(Cursor.Position);
                if (!zoomed && boundaries.Contains(mousePos)) {
                    zoomed = true;
                    // Quadruples the current zoom around the cursor, for example 1.0 to 4.0. The
                    // zoomed flag stops the next tick from going on to 16.0.
                    MakeZoom(4 * Zoom, mousePos);
                    Refresh();
                }
            }
            else if (zoomed) {
                zoomed = false;
                CalcZoomAndImageBounds();
                Refresh();
            }
        }
        /// <summary>
        /// Skipped in the designer, while zoomed, and before an image is loaded, because
        /// CalcHintBounds reads ImageSvgBitmap.
        /// </summary>
        void DrawHint(PaintEventArgs e) {
            if (DesignMode || zoomed || ImageSvgBitmap == null)
                return;
            var hintText = "Press Ctrl to zoom in";
            var hintRect = CalcHintBounds();
            // The clip keeps the text inside the band. It stays set on this Graphics, which works
            // only because OnPaint calls DrawHint after base.OnPaint has finished drawing.
            e.Graphics.SetClip(hintRect);
            e.Graphics.DrawString(hintText, Font, Brushes.White, hintRect, new StringFormat() {
                Alignment = StringAlignment.Near,
                LineAlignment = StringAlignment.Center
            });
        }
        /// <summary>
        /// A null element, meaning the selection is being cleared, is always allowed. Any other
        /// element is cancelled unless its StyleName equals a palette color name exactly, which
        /// depends on the renaming done in OnSkinPaletteChanged.
        /// </summary>
        void OnSelectedElementChanging(object sender, ElementSelectionEventArgs e) {
            if (e.SvgElement == null)
                return;
            e.Cancel = true;
            foreach (var color in SkinPalette.Colors) {
                if (e.SvgElement.StyleName == color.Name) {
                    e.Cancel = false;
                    return;
                }
            }
        }
        /// <summary>
        /// selectedItem is the viewer's item under the last click. Copying its Element to
        /// SelectedElement sends the change through OnSelectedElementChanging, and a null item
        /// clears the selection.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e) {
            base.OnMouseUp(e);
            SelectedElement = selectedItem?.Element;
            Refresh();
        }
        /// <summary>
        /// Rebuilds the preview on every palette change. The SVG chosen for the current palette is
        /// loaded and cloned, and the clone callback can override per-element properties through
        /// propertiesSvg. Elements whose style name equals a palette color name with spaces removed
        /// get the real name: "AccentPaint" in the SVG becomes "Accent Paint". Exact-name
        /// comparisons elsewhere then match.
        /// </summary>
        protected override void OnSkinPaletteChanged() {
            base.OnSkinPaletteChanged();
            // Mid-gray fallback, used as BackColor when no element under a parent with Id
            // "Background" supplies a fill.
            Color skinBackColor = Color.FromArgb(128, 128, 128);
            SvgImage svgImage = SvgImage.FromResources(GetPalettePreviewSvg(), Assembly.GetExecutingAssembly());
            ImageSvgBitmap = new SvgBitmap(svgImage.Clone((SvgElement element, System.Collections.Hashtable propertiesSvg) => {
                foreach (var color in SkinPalette.Colors) {
                    if (element.StyleName == color.Name.Replace(" ", string.Empty))
                        propertiesSvg["StyleName"] = color.Name;
                    // Any element whose parent has Id "Background" writes its fill into
                    // skinBackColor. This runs inside the color loop, so it repeats for each
                    // palette color, and the last such element visited decides the final
                    // BackColor.
                    if (element.Parent != null && element.Parent.Id == "Background")
                        CYMENEX.Utils.Colors.ColorConverter.GetColorValueHex(element.Fill, out skinBackColor);
                }
            }));
            // Clears the bitmap's render cache when palette color values are edited, so the next
            // paint uses the new colors without reloading the SVG.
            SkinPalette.Changed += (s, e) => { ImageSvgBitmap.ClearCache(true); };
            BackColor = skinBackColor;
        }
        /// <summary>
        /// Checked in order: a palette with "Accent Paint Dark" gets its own preview. Otherwise a
        /// palette with both "Background 0" and "Primary Background 0" gets the second one.
        /// Everything else uses the common preview. A missing key reads as null.
        /// </summary>
        string GetPalettePreviewSvg() {
            if (SkinPalette["Accent Paint Dark"] != null)
                return AccentPaintDarkSkinPalettePreviewSvg;
            if (SkinPalette["Background 0"] != null && SkinPalette["Primary Background 0"] != null)
                return WXIPreviewSvg;
            return CommonSkinPalettePreviewSvg;
        }
        /// <summary>
        /// The hint is painted last so it sits over the image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            DrawHint(e);
        }
        /// <summary>
        /// Selects every element whose StyleName matches, and SelectedElement becomes the last
        /// match, or null if none match. Setting the same value does nothing. A null or empty value
        /// only clears the selection and redraws. A non-empty value requires ImageSvgBitmap to be
        /// loaded. StopHighlight runs before the field changes.
        /// </summary>
        public string SelectedStyleName {
            get {
                return selectedStyleNameCore;
            }
            set {
                if (selectedStyleNameCore == value) return;
                StopHighlight();
                selectedStyleNameCore = value;
                Selection.Clear();
                if (!string.IsNullOrEmpty(selectedStyleNameCore)) {
                    SvgElement element = null; 
                    foreach (var item in ImageSvgBitmap.Elements.Where((item) => { return item.Element.StyleName == selectedStyleNameCore; })){
                        // Items are added to Selection directly and are not filtered through
                        // OnSelectedElementChanging; only the final SelectedElement assignment
                        // goes through that event.
                        Selection.Add(item, true);
                        element = item.Element;
                    }
                    SelectedElement = element;
                }
                Refresh();
            }
        }
    }

    class SvgColorEntry {
        SvgColor color;
        public SvgColorEntry(SvgColor color, string caption, string description, SvgColorCategory category) {
            this.color = color;
            Category = category;
            Caption = caption;
            Description = description;
        }
        [DisplayAttribute(AutoGenerateField = false)]
        public string Caption { get; }
        [DisplayAttribute(AutoGenerateField = false)]
        public SvgColorCategory Category { get; }
        /// <summary>
        /// Reads through Category, so a row built with a null category throws here.
        /// </summary>
        public int CategoryID { get { return Category.ID; } }
        [DisplayAttribute(AutoGenerateField = false)]
        public string Description { get; }
        public string Name { get { return color.Name; } }
        [DisplayAttribute(AutoGenerateField = false)]
        public SvgColor SvgColor { get { return color; } }
        /// <summary>
        /// The setter assigns only when the color actually differs, so setting an equal value
        /// leaves the wrapped SvgColor untouched.
        /// </summary>
        public Color Value {
            get { return color.Value; }
            set {
                if (color.Value != value)
                    color.Value = value;
            }
        }
    }
    /// <summary>
    /// Immutable category record; its ID is exposed per row through SvgColorEntry.CategoryID.
    /// </summary>
    class SvgColorCategory {
        public SvgColorCategory(int id, string caption, string description) {
            ID = id;
            Caption = caption;
            Description = description;
        }
        public string Caption { get; }
        public string Description { get; }
        public int ID { get; }
    }

    /// <summary>
    /// The caption and description constants are the values that SvgPaletteDescription's lookups
    /// return. The last five captions have no matching description constants, and
    /// GetCategoryDescription never returns text for them.
    /// </summary>
    class PaletteColorCategory {
        public const string SurfacesColors = "Surfaces colors";
        public const string SurfacesColorsDescription = "Colors that fill large control surfaces.";
        public const string MinorUIElementsColors = "Minor UI elements colors";
        public const string MinorUIElementsColorsDescription = "Colors for minor UI elements (text, icons, borders, etc.).";
        public const string ActiveColors = "Active colors";
        public const string ActiveColorsDescription = "Active color used to paint selected elements.";
        public const string AccentSkinColors = "Accent skin colors";
        public const string AccentSkinColorsDescription = "Accent skin colors that create skins' unique appearances.";
        public const string IconColors = "Icon colors";
        public const string IconColorsDescription = "These colors fill shapes inside SVG icons and can be used for regular skin elements when the skin needs this specific color (for instance, the \"Close\" window button is filled with red).";
        public const string AltIconColors = "Alternative Icon colors";
        public const string AltIconColorsDescription = "When regular Red, Green, Blue, etc. colors are all set to the same color to achieve a monochrome UI look, \"alt\" Colors serve as backups that can bring \"true\" colors back to required UI elements (for instance, Conditional Formatting icons).";
        public const string BackgroundAndForeground = "Background & Foreground";
        public const string Edit = "Edit";
        public const string Line = "Line";
        public const string Primary = "Primary";
        public const string Secondary = "Secondary";
        public PaletteColorCategory(int id, string caption, string description) {
            ID = id;
            Caption = caption;
            Description = description;
        }
        public int ID { get; }
        public string Caption { get; }
        public string Description { get; }
    }
    /// <summary>
    /// Per-skin help text for palette colors, kept in virtual properties so subclasses can replace
    /// individual texts. GetCategoryCaption, GetCategoryDescription and GetCategoryIndex are
    /// separate switches over exact, case-sensitive color names. A name added to one group needs
    /// adding to the others, or it falls to their defaults.
    /// </summary>
    abstract class SvgPaletteDescription {
        static TheBezierPaletteDescription theBezierPaletteDescription;
        static BasicPaletteDescription basicPaletteDescription;
        static Office2019PaletteDescription office2019PaletteDescription;
        static Office2019WhitePaletteDescription office2019WhitePaletteDescription;
        static Office2019BlackPaletteDescription office2019BlackPaletteDescription;
        static Office2019DarkGrayPaletteDescription office2019DarkGrayPaletteDescription;

        /// <summary>
        /// An empty string is returned for colors with no text of their own; it is not treated as
        /// missing.
        /// </summary>
        public virtual string PaintDescription { get { return "The main control color."; } }
        public virtual string PaintDarkDescription { get { return ""; } }
        public virtual string PaintHighDescription { get { return "Editable controls' main color (editors, lists, etc.)."; } }
        public virtual string PaintShadowDescription { get { return "Applied to areas between controls to create depth effects and additional contrast."; } }
        public virtual string PaintDeepShadowDescription { get { return "Adds depth to elements located on light surfaces."; } }
        public virtual string BrushDescription { get { return "The color applied to text and small elements (beaks, drop-down button icons, etc.) on surfaces whose main color is <b>Paint</b>."; } }
        public virtual string BrushAddlDescription { get { return "The color applied to small text and elements (beaks, drop-down button icons, etc.) on surfaces whose main color is <b>Accent Paint Light</b>."; } }
        public virtual string BrushHighDescription { get { return "The color applied to small elements on surfaces whose main color is <b>Paint High</b>."; } }
        public virtual string BrushLightDescription { get { return "The secondary color."; } }
        public virtual string BrushMajorDescription { get { return "The primary border color."; } }
        public virtual string BrushMinorDescription { get { return "The secondary border color, primarily applied to inner control borders."; } }
        public virtual string BrushShadowDescription { get { return ""; } }


        public virtual string AccentPaintDescription { get { return "The fill color, most commonly used for the \"selected\" item state."; } }
        public virtual string AccentPaintLightDescription { get { return "The secondary fill color usually applied to \"hovered\" (hot-tracked) elements."; } }
        public virtual string AccentBrushDescription { get { return "The primary text and glyph color for elements filled with the <b>Accent Paint</b> color."; } }
        public virtual string AccentBrushLightDescription { get { return "The secondary text and glyph color for elements filled with the <b>Accent Paint</b> color. Usually applied to \"disabled\" elements."; } }
        public virtual string AlternateAccentPaintLightDescription { get { return "The secondary fill color usually applied to \"hovered\" (hot-tracked) elements."; } }
        public virtual string AlternateAccentPaintLighterDescription { get { return ""; } }
        public virtual string AccentBrushDarkDescription { get { return "Adds contrast to highlight elements (for instance, \"pressed\" elements located on contrasting surfaces)."; } }

        public virtual string KeyPaintDescription { get { return "Applied to form and panel headers."; } }
        public virtual string KeyBrushDescription { get { return "The text and glyph color for elements painted using the <b>Key Paint</b> color."; } }
        public virtual string KeyBrushLightDescription { get { return "The secondary text and glyph color for elements painted using the <b>Key Paint</b> color. Typically applied to \"disabled\" items."; } }

        public virtual string IconColorDescription { get { return "Can be applied to text strings and icons."; } }
        public virtual string AltIconColorDescription { get { return "Can be applied to text strings and icons."; } }

        /// <summary>
        /// Unlisted names, including any casing variant, return "Misc".
        /// </summary>
        public virtual string GetCategoryCaption(string colorName) {
            switch(colorName) {
                case "Paint":
                case "Paint Dark":               
                case "Paint High":
                case "Paint Shadow":
                case "Paint Deep Shadow":
                return PaletteColorCategory.SurfacesColors;

                case "Brush":
                case "Brush High":
                case "Brush Shadow":
                case "Brush (addl)":
                case "Brush Light":
                case "Brush Major":
                case "Brush Minor":
                return PaletteColorCategory.MinorUIElementsColors;

                case "Accent Brush":
                case "Accent Paint":
                case "Accent Paint Dark":
                case "Accent Brush Light":
                case "Accent Paint Light":
                case "Accent Paint Lighter":
                case "Alternate Accent Paint Light":
                case "Alternate Accent Paint Lighter":
                return PaletteColorCategory.ActiveColors;

                case "Key Paint":
                case "Key Brush":
                case "Key Brush Light":
                return PaletteColorCategory.AccentSkinColors;

                //Icon colors
                case "Green":
                case "Black":
                case "White":
                case "Blue Light":
                case "Gray Light":
                case "Yellow Light":
                case "Green Light":
                case "Black Light":
                case "White Light":
                case "Red Light":
                case "Red":
                case "Blue":
                case "Gray":
                case "Yellow":
                return PaletteColorCategory.IconColors;

                case "altYellow":
                case "altRed":
                case "altGreen":
                case "altBlack":
                case "altWhite":
                case "altBlue":
                case "altGray":
                return PaletteColorCategory.AltIconColors;

                case "Background 0":
                case "Background -100":
                case "Background -200":
                case "Background 200":
                case "Background 100":
                case "Foreground 100":
                case "Foreground 50":
                case "Foreground 25":
                return PaletteColorCategory.BackgroundAndForeground;

                case "Edit Background 0":
                case "Edit Foreground 50":
                case "Edit Foreground 25":
                case "Edit Background -100":
                case "Edit Background -200":
                case "Edit Background -50":
                case "Edit Foreground 100":
                return PaletteColorCategory.Edit;


                case "Line Gradient 100":
                case "Line 100":
                case "Line 50":
                case "Line 25":
                case "Line Gradient 50":
                return PaletteColorCategory.Line;

                case "Primary Background 0":
                case "Primary Background 100":
                case "Primary Foreground 100":
                case "Primary Background -100":
                case "Primary Background -200":
                case "Primary Foreground 25":
                return PaletteColorCategory.Primary;

                case "Secondary Background 0":
                case "Secondary Foreground 25":
                case "Secondary Background -100":
                case "Secondary Background -200":
                case "Secondary Foreground 100":
                return PaletteColorCategory.Secondary;

                default: return "Misc";
            }
        }
        /// <summary>
        /// Covers fewer names than GetCategoryCaption. Names such as "Paint Dark", "Brush Shadow"
        /// or "Blue Light" have a caption but get the default "Miscellaneous colors" here.
        /// </summary>
        public virtual string GetCategoryDescription(string colorName) {
            switch(colorName) {
                case "Paint":                
                case "Paint High":
                case "Paint Shadow":                
                return PaletteColorCategory.SurfacesColorsDescription;

                case "Brush":
                case "Brush High":
                case "Brush (addl)":
                case "Brush Light":
                case "Brush Major":
                case "Brush Minor":
                return PaletteColorCategory.MinorUIElementsColorsDescription;

                case "Accent Brush":
                case "Accent Paint":
                case "Accent Brush Light":
                case "Accent Paint Light":
                return PaletteColorCategory.ActiveColorsDescription;

                case "Key Paint":
                case "Key Brush":
                case "Key Brush Light":
                return PaletteColorCategory.AccentSkinColorsDescription;

                //Icon colors
                case "Green":
                case "Black":
                case "White":                
                case "Red":
                case "Blue":
                case "Gray":
                case "Yellow":
                return PaletteColorCategory.IconColorsDescription;

                case "altYellow":
                case "altRed":
                case "altGreen":
                case "altBlack":
                case "altWhite":
                case "altBlue":
                case "altGray":
                return PaletteColorCategory.AltIconColorsDescription;

                default:
                    return "Miscellaneous colors";                
            }
        }
        /// <summary>
        /// Sort keys for grouping. The main groups use 0 to 8, icon colors use 40 and alternate
        /// icon colors use 50, so both come after every other known group. Unknown names get 10000
        /// and sort last. Example: "Key Brush" (3) comes before "Background 0" (4).
        /// </summary>
        public virtual int GetCategoryIndex(string colorName) {
            switch(colorName) {
                case "Paint":
                case "Paint High":
                case "Paint Dark":
                case "Paint Shadow":
                case "Paint Deep Shadow":
                return 0;

                case "Brush":
                case "Brush High":
                case "Brush Shadow":
                case "Brush (addl)":
                case "Brush Light":
                case "Brush Major":
                case "Brush Minor":
                return 1;

                case "Accent Brush":
                case "Accent Paint":
                case "Accent Paint Dark":
                case "Accent Brush Light":
                case "Accent Paint Light":
                case "Accent Paint Lighter":
                case "Alternate Accent Paint Light":
                case "Alternate Accent Paint Lighter":
                
                return 2;

                case "Key Paint":
                case "Key Brush":
                case "Key Brush Light":
                return 3;

                //Icon colors
                case "Green":
                case "Black":
                case "White":
                case "Blue Light":
                case "Gray Light":
                case "Yellow Light":
                case "Green Light":
                case "Black Light":
                case "White Light":
                case "Red Light":
                case "Red":
                case "Blue":
                case "Gray":
                case "Yellow":
                return 40;

                case "altYellow":
                case "altRed":
                case "altGreen":
                case "altBlack":
                case "altWhite":
                case "altBlue":
                case "altGray":
                return 50;

                case "Background 0":
                case "Background -100":
                case "Background -200":
                case "Background 200":
                case "Background 100":
                case "Foreground 100":
                case "Foreground 50":
                case "Foreground 25":
                return 4;

                case "Edit Background 0":
                case "Edit Foreground 50":
                case "Edit Foreground 25":
                case "Edit Background -100":
                case "Edit Background -200":
                case "Edit Background -50":
                case "Edit Foreground 100":
                return 5;


                case "Line Gradient 100":
                case "Line 100":
                case "Line 50":
                case "Line 25":
                case "Line Gradient 50":
                return 6;

                case "Primary Background 0":
                case "Primary Background 100":
                case "Primary Foreground 100":
                case "Primary Background -100":
                case "Primary Background -200":
                case "Primary Foreground 25":
                return 7;

                case "Secondary Background 0":
                case "Secondary Foreground 25":
                case "Secondary Background -100":
                case "Secondary Background -200":
                case "Secondary Foreground 100":
                return 8;

                default: return 10000;
            }
        }
        /// <summary>
        /// Routes each name to a virtual property, so a subclass that overrides one property
        /// changes the text only for the names routed to it. Unknown names get "Color has no
        /// description."
        /// </summary>
        public virtual string GetColorDescription(string colorName) {
            switch(colorName) {
                case "Paint": return PaintDescription;
                case "Paint Dark": return PaintDarkDescription;
                case "Paint High": return PaintHighDescription;
                case "Paint Shadow": return PaintShadowDescription;
                case "Paint Deep Shadow": return PaintDeepShadowDescription;

                case "Brush": return BrushDescription;
                case "Brush (addl)": return BrushAddlDescription;
                case "Brush High": return BrushHighDescription;
                case "Brush Light": return BrushLightDescription;
                case "Brush Major": return BrushMajorDescription;
                case "Brush Minor": return BrushMinorDescription;
                case "Brush Shadow": return BrushShadowDescription;

                case "Accent Brush": return AccentBrushDescription;
                case "Accent Brush Light": return AccentBrushLightDescription;
                case "Accent Paint": return AccentPaintDescription;
                case "Accent Paint Light": return AccentPaintLightDescription;
                // "Accent Paint Lighter" and "Accent Paint Dark" route to
                // AccentPaintLightDescription as well, so overriding that property changes the
                // text for all three names.
                case "Accent Paint Lighter": return AccentPaintLightDescription;
                case "Accent Paint Dark": return AccentPaintLightDescription;
                case "Alternate Accent Paint Light": return AlternateAccentPaintLightDescription;
                case "Alternate Accent Paint Lighter": return AlternateAccentPaintLighterDescription;




                case "Key Paint": return KeyPaintDescription;
                case "Key Brush": return KeyBrushDescription;
                case "Key Brush Light": return KeyBrushLightDescription;

                //Icon colors
                case "Green":
                case "Black":
                case "White":
                case "Blue Light":
                case "Gray Light":
                case "Yellow Light":
                case "Green Light":
                case "Black Light":
                case "White Light":
                case "Red Light":
                case "Red":
                case "Blue":
                case "Gray":
                case "Yellow":
                return IconColorDescription;

                case "altYellow":
                case "altRed":
                case "altGreen":
                case "altBlack":
                case "altWhite":
                case "altBlue":
                case "altGray":
                return AltIconColorDescription;

                default:
                    return "Color has no description.";
            }
        }
        /// <summary>
        /// Created on first access and then reused; the other five accessors follow the same
        /// pattern.
        /// </summary>
        public static TheBezierPaletteDescription TheBezier {
            get {
                if(theBezierPaletteDescription == null)
                    theBezierPaletteDescription = new TheBezierPaletteDescription();
                return theBezierPaletteDescription;
            }
        }
        public static BasicPaletteDescription Basic {
            get {
                if(basicPaletteDescription == null)
                    basicPaletteDescription = new BasicPaletteDescription();
                return basicPaletteDescription;
            }
        }
        public static Office2019PaletteDescription Office2019 {
            get {
                if(office2019PaletteDescription == null)
                    office2019PaletteDescription = new Office2019PaletteDescription();
                return office2019PaletteDescription;
            }
        }
        public static Office2019WhitePaletteDescription Office2019White {
            get {
                if(office2019WhitePaletteDescription == null)
                    office2019WhitePaletteDescription = new Office2019WhitePaletteDescription();
                return office2019WhitePaletteDescription;
            }
        }
        public static Office2019BlackPaletteDescription Office2019Black {
            get {
                if(office2019BlackPaletteDescription == null)
                    office2019BlackPaletteDescription = new Office2019BlackPaletteDescription();
                return office2019BlackPaletteDescription;
            }
        }
        public static Office2019DarkGrayPaletteDescription Office2019DarkGray {
            get {
                if(office2019DarkGrayPaletteDescription == null)
                    office2019DarkGrayPaletteDescription = new Office2019DarkGrayPaletteDescription();
                return office2019DarkGrayPaletteDescription;
            }
        }

        /// <summary>
        /// First tries the skin name itself. Failing that, it looks up the skin container and, if
        /// that skin is not embedded and names a template, uses the template's description.
        /// Example: a non-embedded skin with Template "The Bezier" gets TheBezier. Anything still
        /// unmatched returns Basic, so the result is never null.
        /// </summary>
        public static SvgPaletteDescription GetPaletteDescription(string skinName) {
            SvgPaletteDescription description = GetPaletteDescriptionCore(skinName);
            if(description == null) {
                var skinContainer = CYMENEX.Skins.SkinManager.Default.Skins[skinName];
                if(skinContainer != null && !skinContainer.IsEmbedded && !string.IsNullOrEmpty(skinContainer.Template))
                    description = GetPaletteDescriptionCore(skinContainer.Template);
            }
            return description ?? Basic;
        }

        /// <summary>
        /// Null here means no exact match, and the caller then tries the template.
        /// </summary>
        static SvgPaletteDescription GetPaletteDescriptionCore(string skinName) {
            switch(skinName) {
                case "The Bezier": return TheBezier;
                case "Office 2019 Colorful": return Office2019;
                case "Office 2019 White": return Office2019White;
                case "Office 2019 Black": return Office2019Black;
                case "Basic": return Basic;
                case "Office 2019 Dark Gray": return Office2019DarkGray;
                default:
                    return null;
            }
        }
    }
    /// <summary>
    /// Uses every base text unchanged.
    /// </summary>
    class TheBezierPaletteDescription : SvgPaletteDescription {
    }
    /// <summary>
    /// Overrides only the AccentPaintLightDescription text. Through GetColorDescription this also
    /// changes "Accent Paint Lighter" and "Accent Paint Dark".
    /// </summary>
    class Office2019PaletteDescription : SvgPaletteDescription {
        public override string AccentPaintLightDescription { get { return "The secondary fill color usually applied to \"pressed\" (pressed-tracked) elements."; } }
    }

    /// <summary>
    /// Basic and the three skins below add nothing and inherit the overridden
    /// AccentPaintLightDescription text.
    /// </summary>
    class BasicPaletteDescription : Office2019PaletteDescription {
    }
    class Office2019WhitePaletteDescription : Office2019PaletteDescription {
    }
    class Office2019BlackPaletteDescription : Office2019PaletteDescription {
    }
    class Office2019DarkGrayPaletteDescription : Office2019PaletteDescription {
    }

}
