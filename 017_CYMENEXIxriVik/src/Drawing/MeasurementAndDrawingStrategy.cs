/*
 * Chooses how the layout engine measures text and builds painters: each
 * MeasurementAndDrawingStrategy subclass supplies a BoxMeasurer, a FontCacheManager and a Painter
 * for one platform. The platforms are a cross-platform font engine, an injected text render
 * service, or Windows GDI/GDI+. The Windows strategy does not create these objects itself but
 * takes a WindowsPlatformMeasurementAndDrawingDependencies object, which owns the measuring
 * Graphics, the layout-unit modifier and the measurer; the base constructor initializes it before
 * reading the measurer from it. Layout unit changes flow from the strategy to the dependencies,
 * which rebuild their unit modifiers and then notify the measurer. The Windows font infos
 * recompute ascent, descent and line spacing from GDI outline metrics for rotated text, with
 * optional CJK line-spacing correction.
 */
namespace CYMENEX.IxriVik.Drawing {
    #region Using Directives

    using System;
    using System.Drawing;
    using System.Linq;
    using System.Security;

    using CYMENEX.Drawing;
    using CYMENEX.Drawing.Internal.Fonts;
    using CYMENEX.Office.Drawing;
    using CYMENEX.Office.Layout;
    using CYMENEX.Office.Utils;
    using CYMENEX.Utils;
    using CYMENEX.IxriVik.Layout.Engine;
    using CYMENEX.IxriVik.Model;
    using PInvoke = CYMENEX.Office.PInvoke;
    using static CYMENEX.Office.PInvoke.Win32;
    #endregion

    #region MeasurementAndDrawingStrategy
    /// <summary>
    /// Holds the document model and the measurer that layout uses; a subclass either creates the
    /// measurer through CreateBoxMeasurer or receives it from injected dependencies.
    /// </summary>
    public abstract class MeasurementAndDrawingStrategy : IDisposable {
        #region Fields

        /// <summary>
        /// Set by Dispose before DisposeCore runs and never cleared, so IsDisposed stays true even
        /// if DisposeCore throws.
        /// </summary>
        bool isDisposed;
        readonly DocumentModel documentModel;

        #endregion

        #region Abstract Methods

        public abstract BoxMeasurer CreateBoxMeasurer();
        public abstract Painter CreateDocumentPainter(IDrawingSurface surface);
        public abstract FontCacheManager CreateFontCacheManager();

        #endregion

        /// <summary>
        /// documentModel is assigned before Initialize because Initialize calls the virtual
        /// CreateBoxMeasurer, and overrides such as the cross-platform one read DocumentModel
        /// there; the override runs before the subclass constructor body, so it cannot rely on
        /// subclass fields.
        /// </summary>
        protected MeasurementAndDrawingStrategy(DocumentModel documentModel) {
            Guard.ArgumentNotNull(documentModel, "documentModel");
            this.documentModel = documentModel;
            Initialize();
        }
        /// <summary>
        /// Initialize is not called on this path, so CreateBoxMeasurer is skipped and Measurer is
        /// taken from the dependencies after their Initialize has built it; a null model or null
        /// dependencies throws before anything is initialized.
        /// </summary>
        protected MeasurementAndDrawingStrategy(DocumentModel documentModel, IMeasurementAndDrawingDependencies dependencies) {
            Guard.ArgumentNotNull(documentModel, "documentModel");
            this.documentModel = documentModel;
            Guard.ArgumentNotNull(dependencies, "dependencies");
            dependencies.Initialize(documentModel);
            Measurer = dependencies.Measurer;
        }

        #region Properties

        /// <summary>
        /// Runs once, from the single-argument constructor; an override that skips the base call
        /// leaves Measurer null unless it sets it.
        /// </summary>
        protected virtual void Initialize() {
            Measurer = CreateBoxMeasurer();
        }
        public DocumentModel DocumentModel { get { return documentModel; } }
        /// <summary>
        /// Null after DisposeCore; the protected setter lets subclasses replace or clear it.
        /// </summary>
        public BoxMeasurer Measurer { get; protected set; }

        public bool IsDisposed { get { return isDisposed; } }
        #endregion

        #region IDisposable implementation
        /// <summary>
        /// A second call does nothing more in the base class, because DisposeCore nulls Measurer
        /// after disposing it.
        /// </summary>
        public void Dispose() {
            isDisposed = true;
            DisposeCore(true);
        }

        /// <summary>
        /// Only the disposing branch does work: it disposes the measurer and clears the property.
        /// </summary>
        protected virtual void DisposeCore(bool disposing) {
            if (disposing) {
                if (Measurer != null) {
                    Measurer.Dispose();
                    Measurer = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Must not be called once Measurer has been cleared by disposal.
        /// </summary>
        protected internal virtual void OnLayoutUnitChanged() {
            Measurer.OnLayoutUnitChanged();
        }
    }
    #endregion

    #region CrossPlatformMeasurementAndDrawingStrategy
    /// <summary>
    /// Measures with the platform-independent font engine and returns an EmptyPainter, so it
    /// measures but draws nothing.
    /// </summary>
    public class CrossPlatformMeasurementAndDrawingStrategy : MeasurementAndDrawingStrategy {
        public CrossPlatformMeasurementAndDrawingStrategy(DocumentModel documentModel) : base(documentModel) {
        }

        public override Painter CreateDocumentPainter(IDrawingSurface surface) {
            return new EmptyPainter();
        }
        /// <summary>
        /// Reached from the base constructor through Initialize, with DocumentModel already set.
        /// </summary>
        public override BoxMeasurer CreateBoxMeasurer() {
            return new CrossPlatformBoxMeasurer(DocumentModel);
        }
        public override FontCacheManager CreateFontCacheManager() {
            return new CrossPlatformFontCacheManager(DocumentModel.LayoutUnitConverter, DocumentModel.AllowCjkCorrection, DocumentModel.UseSystemFontQuality);
        }
    }
    #endregion

    #region CrossPlatformBoxMeasurer
    /// <summary>
    /// Measures text boxes from the shaped glyph widths of CrossPlatformFontInfo fonts and converts
    /// the point sizes to layout units.
    /// </summary>
    public class CrossPlatformBoxMeasurer : BoxMeasurer {
        [SecuritySafeCritical]
        public CrossPlatformBoxMeasurer(DocumentModel documentModel) : base(documentModel) {
            var fontInfoCache = new CrossPlatformFontCacheManager(DocumentModel.LayoutUnitConverter, DocumentModel.AllowCjkCorrection, DocumentModel.UseSystemFontQuality);
        }

        /// <summary>
        /// Scales first, then adds spacing converted from twips, and clamps at zero. Example: width
        /// 10, ScaleFactor 0.5 and Spacing 40 twips (2 points) give 5 + 2 = 7; Spacing -200 twips
        /// gives 5 - 10 = -5, returned as 0. Empty options, or zero spacing with scaling off,
        /// return the width unchanged.
        /// </summary>
        float TryApplyCharacterSpacingAndScale(float widthInPoint, AdvancedCharacterMeasuringOptions options) {
            if (options.IsEmpty || (options.Spacing == 0 && !options.UseScale))
                return widthInPoint;
            float spacingInPoint = Office.Utils.Units.TwipsToPointsFRound(options.Spacing);
            float scaledWidth = widthInPoint * options.ScaleFactor;
            float widthAfterSpacing = scaledWidth + spacingInPoint;
            return Math.Max(0, widthAfterSpacing);
        }
        /// <summary>
        /// fontInfo must be a CrossPlatformFontInfo, or the cast throws. Zero-width glyphs stay
        /// zero, so spacing is not added to them. Height is the font's em line spacing scaled to
        /// its point size; for example, 2400/2048 of a 12 point font is about 14.06 points.
        /// </summary>
        [SecuritySafeCritical]
        protected internal override TextViewInfo CreateTextViewInfo(BoxInfo boxInfo, string text, FontInfo fontInfo, AdvancedCharacterMeasuringOptions options) {
            CrossPlatformFontInfo crossPlatformInfo = (CrossPlatformFontInfo)fontInfo;
            DXShapedGlyphInfo shapedGlyphsInfo = crossPlatformInfo.InternalFont.GetShapedGlyphsInfo(text);
            float widthInPoint = shapedGlyphsInfo.Widths.Sum(w => w != 0 ? TryApplyCharacterSpacingAndScale(w, options) : w);

            float emLineHeightInPoint = (float)crossPlatformInfo.InternalFont.Metrics.EmLineSpacing / (float)crossPlatformInfo.InternalFont.Metrics.UnitsPerEm * crossPlatformInfo.InternalFont.SizeInPoints;
            // The point size is converted into the font's own unit before it is divided by the
            // document's font size scale.
            SizeF sizeInPoint = XtraPrinting.GraphicsUnitConverter.Convert(new SizeF(widthInPoint, emLineHeightInPoint), System.Drawing.GraphicsUnit.Point, crossPlatformInfo.FontUnit);
            TextViewInfo info = new TextViewInfo();
            float scaleFactor = (float)DocumentModel.LayoutUnitConverter.FontSizeScale;
            // Both sides are rounded up, so a measured 14.06 becomes 15 with a scale of 1.
            info.Size = new Size(
                (int)Math.Ceiling((float)sizeInPoint.Width / scaleFactor), 
                (int)Math.Ceiling((float)sizeInPoint.Height / scaleFactor)
            );
            return info;
        }
        public override Rectangle[] MeasureCharactersBounds(string text, FontInfo fontInfo, Rectangle bounds, bool isRtl, AdvancedCharacterMeasuringOptions options) {
            return null;
        }
    }
    #endregion

    #region ServiceBasedMeasurementStrategy
    /// <summary>
    /// Delegates font caching and, through its measurer, text measuring to the text render service
    /// registered in PlatformShapeRenderDependencies; it draws nothing.
    /// </summary>
    public class ServiceBasedMeasurementStrategy : MeasurementAndDrawingStrategy {
        /// <summary>
        /// Read once per instance when it is constructed, so a later change to the registered
        /// service is not seen by this instance.
        /// </summary>
        readonly Office.Services.IPlatformTextRenderService service = Office.Services.PlatformShapeRenderDependencies.Instance.TextRender;

        public ServiceBasedMeasurementStrategy(DocumentModel documentModel) : base(documentModel) {
        }

        public override Painter CreateDocumentPainter(IDrawingSurface surface) {
            return new EmptyPainter();
        }
        public override BoxMeasurer CreateBoxMeasurer() {
            return new ServiceBasedBoxMeasurer(DocumentModel);
        }
        public override FontCacheManager CreateFontCacheManager() {
            return service.CreateFontCacheManager(DocumentModel.LayoutUnitConverter, DocumentModel.AllowCjkCorrection, DocumentModel.UseSystemFontQuality);
        }
    }
    #endregion

    #region ServiceBasedBoxMeasurer
    public class ServiceBasedBoxMeasurer : BoxMeasurer {
        readonly Office.Services.IPlatformTextRenderService service = Office.Services.PlatformShapeRenderDependencies.Instance.TextRender;

        [SecuritySafeCritical]
        public ServiceBasedBoxMeasurer(DocumentModel documentModel) : base(documentModel) {
        }

        /// <summary>
        /// The service's size is used without any unit conversion here; each dimension is only
        /// rounded up to a whole unit.
        /// </summary>
        [SecuritySafeCritical]
        protected internal override TextViewInfo CreateTextViewInfo(BoxInfo boxInfo, string text, FontInfo fontInfo, AdvancedCharacterMeasuringOptions options) {
            SizeF size = service.MeasureText(text, fontInfo, options);
            TextViewInfo info = new TextViewInfo();
            info.Size = new Size((int)Math.Ceiling((float)size.Width), (int)Math.Ceiling((float)size.Height));
            return info;
        }
        public override Rectangle[] MeasureCharactersBounds(string text, FontInfo fontInfo, Rectangle bounds, bool isRtl, AdvancedCharacterMeasuringOptions options) {
            return null;
        }
    }
    #endregion

    #region RichEditWindowsPlatformFontCacheManager
    /// <summary>
    /// Its caches create RichEditWindowsPlatformFontInfo objects, and it keeps the GDI or GDI+
    /// cache type passed in.
    /// </summary>
    public class RichEditWindowsPlatformFontCacheManager : WindowsPlatformFontCacheManager {
        public RichEditWindowsPlatformFontCacheManager(DocumentLayoutUnitConverter unitConverter, bool allowCjkCorrection, bool useSystemFontQuality, FontCacheType cacheType) : base(unitConverter, allowCjkCorrection, useSystemFontQuality, cacheType) { }
        public override FontCache CreateFontCache() {
            return new RichEditWindowsPlatformFontCache(CacheType, UnitConverter, AllowCjkCorrection, UseSystemFontQuality);
        }
        /// <summary>
        /// Takes the new unit and font settings but keeps the current CacheType.
        /// </summary>
        public override FontCacheManager Clone(DocumentLayoutUnitConverter unitConverter, bool allowCjkCorrection, bool useSystemFontQuality) {
            return new RichEditWindowsPlatformFontCacheManager(unitConverter, allowCjkCorrection, useSystemFontQuality, CacheType);
        }
    }
    #endregion

    #region RichEditWindowsPlatformFontCache
    public class RichEditWindowsPlatformFontCache : WindowsPlatformFontCache {
        public RichEditWindowsPlatformFontCache(FontCacheType cacheType, DocumentLayoutUnitConverter unitConverter, bool allowCjkCorrection, bool useSystemFontQuality)
            : base(cacheType, unitConverter, allowCjkCorrection, useSystemFontQuality) {
        }
        /// <summary>
        /// Each font info gets this cache's measurer together with its CJK and system font quality
        /// settings.
        /// </summary>
        protected override FontInfo CreateFontInfoCore(string fontName, int doubleFontSize, bool fontBold, bool fontItalic, bool fontStrikeout, bool fontUnderline, int textRotation, FontInfo baselineFontInfo) {
            return new RichEditWindowsPlatformFontInfo(Measurer, fontName, doubleFontSize, fontBold, fontItalic, fontStrikeout, fontUnderline, AllowCjkCorrection, textRotation, UseSystemFontQuality, baselineFontInfo);
        }
    }
    #endregion

    #region RichEditWindowsPlatformFontInfo
    /// <summary>
    /// Replaces the vertical metrics of rotated text with values from GDI outline text metrics.
    /// </summary>
    public class RichEditWindowsPlatformFontInfo : WindowsPlatformFontInfo {
        /// <summary>
        /// Tested against the font's fsSelection value to detect a font that asks for its
        /// typographic ascent, descent and line gap to be used.
        /// </summary>
        const uint UseTypoMetricsSelectionFlag = 0x80;
        /// <summary>
        /// Any overlap with the measurer's supported code page bits marks the font as CJK.
        /// </summary>
        const long CjkCodePageBitsMask = 0x3E0000L;

        public RichEditWindowsPlatformFontInfo(FontInfoMeasurer measurer, string fontName, int doubleFontSize, bool fontBold, bool fontItalic, bool fontStrikeout, bool fontUnderline, bool allowCjkCorrection, int textRotation, bool useSystemFontQuality, FontInfo baselineFontInfo) 
            : base(measurer, fontName, doubleFontSize, fontBold, fontItalic, fontStrikeout, fontUnderline, allowCjkCorrection, textRotation, useSystemFontQuality, baselineFontInfo) {
        }

        /// <summary>
        /// Rotation 0 or any multiple of 360, including negative ones such as -360, uses the base
        /// calculation; for 90, for example, metrics come from the outline metrics. On that path
        /// the measurer must be a GdiFontInfoMeasurer, or the cast throws.
        /// </summary>
        protected override void CalculateFontVerticalParameters(FontInfoMeasurer measurer, bool allowCjkCorrection) {
            if (TextRotation == 0 || (TextRotation % 360 == 0))
                base.CalculateFontVerticalParameters(measurer, allowCjkCorrection);
            else {
                CalculateCjkUnderlineSize(measurer);
                GdiFontInfoMeasurer gdiMeasurer = (GdiFontInfoMeasurer)measurer;

                PInvoke.Win32.FontCharset fontCharsetInfo;
                OUTLINETEXTMETRIC? otm = GetOutlineTextMetrics(((GdiPlusFontInfoMeasurer)gdiMeasurer).MeasureGraphics, out fontCharsetInfo);
                // A font without outline metrics keeps the base calculation.
                if (!otm.HasValue) {
                    base.CalculateFontVerticalParameters(measurer, allowCjkCorrection);
                    return;
                }
                // Line spacing is ascent plus descent with no external leading, and
                // CalculatedLineSpacing starts equal to it.
                Ascent = otm.Value.otmTextMetrics.tmAscent;
                Descent = otm.Value.otmTextMetrics.tmDescent;
                LineSpacing = Ascent + Descent;
                CalculatedLineSpacing = LineSpacing;

                // When CJK correction is off or does not apply, GdiOffset is reset to 0.
                if (otm.HasValue && !ApplyCjkCorrectionIfPossible(gdiMeasurer, otm, allowCjkCorrection, fontCharsetInfo))
                    GdiOffset = 0;
            }
        }
        /// <summary>
        /// Locks the shared Graphics so that only one thread holds its HDC at a time. It selects
        /// this font, reads the charset and outline metrics, then restores the previous font before
        /// releasing the HDC; the finally blocks keep that order even when a call throws.
        /// </summary>
        OUTLINETEXTMETRIC? GetOutlineTextMetrics(Graphics gr, out PInvoke.Win32.FontCharset fontCharsetInfo) {
            lock (gr) {
                IntPtr hdc = gr.GetHdc();
                try {
                    IntPtr hOldFont = PInvoke.Win32.SelectObject(hdc, GdiFontHandle);
                    try {
                        PInvoke.Win32.FONTSIGNATURE fontSignature = new PInvoke.Win32.FONTSIGNATURE();
                        fontCharsetInfo = PInvoke.Win32.GetFontCharsetInfo(hdc, ref fontSignature);
                        return GetOutlineTextMetrics(hdc);
                    }
                    finally {
                        PInvoke.Win32.SelectObject(hdc, hOldFont);
                    }
                }
                finally {
                    gr.ReleaseHdc(hdc);
                }
            }
        }

        #region private bool SetCJKTextMetrics
        [SecuritySafeCritical]
        OUTLINETEXTMETRIC? GetOutlineTextMetrics(IntPtr hdc) {
            // The call with zero size and no buffer returns the buffer size needed; 0 means no
            // outline metrics, and null is returned.
            uint result = GetOutlineTextMetrics(hdc, 0, IntPtr.Zero);
            if (result == 0)
                return null;
            // The buffer is freed in the finally block; any exception from allocation or
            // marshaling is swallowed and null is returned.
            try {
                IntPtr pOutLineTextmetricInfo = System.Runtime.InteropServices.Marshal.AllocHGlobal((int)result);
                try {
                    if (GetOutlineTextMetrics(hdc, result, pOutLineTextmetricInfo) != 0)
                        return (OUTLINETEXTMETRIC)System.Runtime.InteropServices.Marshal.PtrToStructure(pOutLineTextmetricInfo, typeof(OUTLINETEXTMETRIC));
                }
                finally {
                    System.Runtime.InteropServices.Marshal.FreeHGlobal(pOutLineTextmetricInfo);
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// A font counts as CJK when its charset is not DEFAULT_CHARSET and its code page bits
        /// overlap CjkCodePageBitsMask. The result is stored in CjkMetrics and returned; false is
        /// returned when correction is not allowed.
        /// </summary>
        bool ApplyCjkCorrectionIfPossible(GdiPlusFontInfoMeasurer gdiPlusMeasurer, OUTLINETEXTMETRIC? otm, bool allowCjkCorrection, PInvoke.Win32.FontCharset fontCharset) {
            if (allowCjkCorrection && otm.HasValue) {
                long codePageBits = CalculateSupportedCodePagesBits(gdiPlusMeasurer);
                if (otm.HasValue) {
                    bool cjkFont = fontCharset != PInvoke.Win32.FontCharset.DEFAULT_CHARSET && ((codePageBits & CjkCodePageBitsMask) != 0);
                    CjkMetrics = SetCJKTextMetrics(otm.Value, cjkFont);
                    return CjkMetrics;
                }
            }
            return false;
        }

        /// <summary>
        /// Typographic metrics take precedence over the CJK rule. With tmAscent 20, otmAscent 16,
        /// otmDescent -4 and line gap 3, the result is Ascent 16, Descent 4, LineSpacing 23 and
        /// DrawingOffset 4.
        /// </summary>
        bool SetCJKTextMetrics(OUTLINETEXTMETRIC otm, bool cjkFont) {
            TEXTMETRIC tm = otm.otmTextMetrics;
            if ((GetOtmfsSelection(otm) & UseTypoMetricsSelectionFlag) != 0) {
                Ascent = otm.otmAscent;
                Descent = -otm.otmDescent;
                LineSpacing = Ascent + Descent + (int)GetOtmLineGap(otm);
                DrawingOffset = otm.otmTextMetrics.tmAscent - Ascent;
                UseTypoMetrics = true;
                return true;
            }
            else if (cjkFont) {
                // A CJK font gets 1.3 times its line height, split between ascent and descent.
                // With Ascent 17 and Descent 4, the underline is ceiling(22.95) = 23 and the
                // spacing is ceiling(27.3) = 28. The extra 7 splits into 3 for ascent and 4 for
                // descent, giving Ascent 20, Descent 8 and underline position 23 - 20 = 3.
                CjkUnderlinePosition = (int)Math.Ceiling(Ascent * 1.15 + Descent * 0.85);
                int cjkLineSpacing = (int)Math.Ceiling(1.3 * (Ascent + Descent));
                int diff = cjkLineSpacing - (Ascent + Descent);
                int diff2 = diff / 2;
                int diff3 = diff - diff2;
                Ascent += diff2;
                Descent += diff3;
                LineSpacing = cjkLineSpacing;
                CjkUnderlinePosition -= Ascent;
                ApplyCjkUnderline = true;
                // gdiOffset equals the new ascent (28 - 8 = 20); with tmAscent 17, DrawingOffset
                // becomes -3.
                int gdiOffset = LineSpacing - Descent;
                DrawingOffset = otm.otmTextMetrics.tmAscent - gdiOffset;
                return true;
            }
            else
                return false;
        }
        #endregion
    }
    #endregion

    #region WindowsPlatformMeasurementAndDrawingDependencies
    /// <summary>
    /// Owns a screen Graphics (made from the desktop window handle) used for measuring, and a
    /// modifier that maps it to the document's layout units. Initialize must run before Measurer or
    /// OnLayoutUnitChanged is used; the strategy's base constructor calls it.
    /// </summary>
    public abstract class WindowsPlatformMeasurementAndDrawingDependencies : IMeasurementAndDrawingDependencies, IDisposable {
        GraphicsToLayoutUnitsModifier graphicsModifier;
        Graphics measureGraphics;

        public abstract BoxMeasurer Measurer { get; }
        public abstract FontCacheType CacheType { get; }

        public abstract Painter CreateDocumentPainter(IDrawingSurface surface, DocumentLayoutUnitConverter unitConverter);

        protected WindowsPlatformMeasurementAndDrawingDependencies() {
        }

        protected Graphics MeasureGraphics { get => this.measureGraphics; }

        public virtual void Initialize(DocumentModel documentModel) {
            measureGraphics = Graphics.FromHwnd(IntPtr.Zero);
            graphicsModifier = new GraphicsToLayoutUnitsModifier(measureGraphics, documentModel.LayoutUnitConverter);
        }
        /// <summary>
        /// The modifier is rebuilt for the new converter first, and only then is the measurer
        /// notified.
        /// </summary>
        public virtual void OnLayoutUnitChanged(DocumentLayoutUnitConverter unitConverter) {
            graphicsModifier.Dispose();
            graphicsModifier = new GraphicsToLayoutUnitsModifier(measureGraphics, unitConverter);
            Measurer.OnLayoutUnitChanged();
        }

        /// <summary>
        /// The modifier is disposed before the Graphics it wraps; clearing the fields makes a
        /// second call do nothing.
        /// </summary>
        public virtual void Dispose() {
            if (graphicsModifier != null) {
                graphicsModifier.Dispose();
                graphicsModifier = null;
            }
            if (measureGraphics != null) {
                measureGraphics.Dispose();
                measureGraphics = null;
            }
        }
    }
    #endregion

    #region GdiPlusMeasurementAndDrawingDependenciesBase
    /// <summary>
    /// GDI+ variant: its measurer uses the base class's measuring Graphics, and fonts are cached as
    /// GdiPlus.
    /// </summary>
    public abstract class GdiPlusMeasurementAndDrawingDependenciesBase : WindowsPlatformMeasurementAndDrawingDependencies {
        CYMENEX.IxriVik.Layout.Export.GdiPlusBoxMeasurer measurer;

        public override BoxMeasurer Measurer => this.measurer;
        public override FontCacheType CacheType => FontCacheType.GdiPlus;

        /// <summary>
        /// base.Initialize must run first so that MeasureGraphics exists when the measurer is
        /// created.
        /// </summary>
        public override void Initialize(DocumentModel documentModel) {
            base.Initialize(documentModel);
            this.measurer = new CYMENEX.IxriVik.Layout.Export.GdiPlusBoxMeasurer(documentModel, MeasureGraphics);
        }

        /// <summary>
        /// The measurer is disposed before base.Dispose releases the Graphics it uses.
        /// </summary>
        public override void Dispose() {
            if (measurer != null) {
                measurer.Dispose();
                measurer = null;
            }
            base.Dispose();
        }
    }
    #endregion

    #region GdiMeasurementAndDrawingDependenciesBase
    /// <summary>
    /// GDI variant: alongside the base Graphics it keeps a second screen Graphics, with its own
    /// unit modifier, whose HDC the measurer caches.
    /// </summary>
    public abstract class GdiMeasurementAndDrawingDependenciesBase : WindowsPlatformMeasurementAndDrawingDependencies {
        CYMENEX.IxriVik.Layout.Export.GdiBoxMeasurerLockHdc measurer;
        GraphicsToLayoutUnitsModifier hdcGraphicsModifier;
        Graphics hdcMeasureGraphics;

        public override BoxMeasurer Measurer => this.measurer;
        public override FontCacheType CacheType => FontCacheType.Gdi;

        public override void Initialize(DocumentModel documentModel) {
            base.Initialize(documentModel);
            hdcMeasureGraphics = Graphics.FromHwnd(IntPtr.Zero);
            hdcGraphicsModifier = new GraphicsToLayoutUnitsModifier(hdcMeasureGraphics, documentModel.LayoutUnitConverter);
            this.measurer = new CYMENEX.IxriVik.Layout.Export.GdiBoxMeasurerLockHdc(documentModel, MeasureGraphics, hdcMeasureGraphics);
        }
        /// <summary>
        /// The cached HDC is released before its modifier is replaced and obtained again
        /// afterwards, so no HDC is held while the swap happens; base.OnLayoutUnitChanged then
        /// rebuilds the other modifier and notifies the measurer.
        /// </summary>
        public override void OnLayoutUnitChanged(DocumentLayoutUnitConverter unitConverter) {
            measurer.ReleaseCachedHdc();
            hdcGraphicsModifier.Dispose();
            hdcGraphicsModifier = new GraphicsToLayoutUnitsModifier(hdcMeasureGraphics, unitConverter);
            measurer.ObtainCachedHdc();
            base.OnLayoutUnitChanged(unitConverter);
        }

        /// <summary>
        /// The cached HDC is released first, then the measurer, the modifier and the Graphics are
        /// disposed in that order.
        /// </summary>
        public override void Dispose() {
            if (measurer != null) {
                measurer.ReleaseCachedHdc();
                measurer.Dispose();
                measurer = null;
            }
            if (hdcGraphicsModifier != null) {
                hdcGraphicsModifier.Dispose();
                hdcGraphicsModifier = null;
            }
            if (hdcMeasureGraphics != null) {
                hdcMeasureGraphics.Dispose();
                hdcMeasureGraphics = null;
            }
            base.Dispose();
        }
    }
    #endregion

    #region ServerGdiMeasurementAndDrawingDependencies
    /// <summary>
    /// Measuring-only GDI dependencies: every painter is an EmptyPainter, so nothing is drawn.
    /// </summary>
    public class ServerGdiMeasurementAndDrawingDependencies : GdiMeasurementAndDrawingDependenciesBase {
        public ServerGdiMeasurementAndDrawingDependencies() {
        }

        public override Painter CreateDocumentPainter(IDrawingSurface surface, DocumentLayoutUnitConverter unitConverter) {
            return new EmptyPainter();
        }
    }
    #endregion

    #region ServerGdiPlusMeasurementAndDrawingDependencies
    /// <summary>
    /// Measuring-only GDI+ dependencies: every painter is an EmptyPainter, so nothing is drawn.
    /// </summary>
    public class ServerGdiPlusMeasurementAndDrawingDependencies : GdiPlusMeasurementAndDrawingDependenciesBase {
        public ServerGdiPlusMeasurementAndDrawingDependencies() {
        }

        public override Painter CreateDocumentPainter(IDrawingSurface surface, DocumentLayoutUnitConverter unitConverter) {
            return new EmptyPainter();
        }
    }
    #endregion

    #region WindowsPlatformMeasurementAndDrawingStrategy
    /// <summary>
    /// Built on injected Windows dependencies, which it owns and disposes.
    /// </summary>
    public class WindowsPlatformMeasurementAndDrawingStrategy : MeasurementAndDrawingStrategy {
        WindowsPlatformMeasurementAndDrawingDependencies dependencies;

        /// <summary>
        /// The base constructor has already initialized the dependencies and taken their Measurer
        /// before this field is assigned.
        /// </summary>
        public WindowsPlatformMeasurementAndDrawingStrategy(DocumentModel documentModel, WindowsPlatformMeasurementAndDrawingDependencies dependencies) : base(documentModel, dependencies) {
            this.dependencies = dependencies;
        }

        protected WindowsPlatformMeasurementAndDrawingDependencies Dependencies { get => this.dependencies; }

        protected internal override void OnLayoutUnitChanged() {
            dependencies.OnLayoutUnitChanged(DocumentModel.LayoutUnitConverter);
        }

        /// <summary>
        /// Returns the dependencies' measurer instead of making a new one; the base constructor
        /// does not call it on this path.
        /// </summary>
        public override BoxMeasurer CreateBoxMeasurer() {
            return dependencies.Measurer;
        }

        public override Painter CreateDocumentPainter(IDrawingSurface surface) {
            return dependencies.CreateDocumentPainter(surface, DocumentModel.LayoutUnitConverter);
        }

        public override FontCacheManager CreateFontCacheManager() {
            // Uses the dependencies' cache type, so cached fonts match the GDI or GDI+ measurer.
            return new RichEditWindowsPlatformFontCacheManager(DocumentModel.LayoutUnitConverter, DocumentModel.AllowCjkCorrection, DocumentModel.UseSystemFontQuality, dependencies.CacheType);
        }

        /// <summary>
        /// In the shown dependency classes, disposing the dependencies also disposes the measurer,
        /// so Measurer is only cleared here, even if that call throws. base.DisposeCore is not
        /// called, so the measurer is disposed once, by its owner.
        /// </summary>
        protected override void DisposeCore(bool disposing) {
            if (!disposing)
                return;
            try {
                if (dependencies != null) {
                    dependencies.Dispose();
                    dependencies = null;
                }
            }
            finally {
                Measurer = null;
            }
        }
    }
    #endregion 

    #region SimpleIGraphicsPainter
    /// <summary>
    /// Painter over an IGraphicsBase whose string hooks do nothing; subclasses can override them.
    /// </summary>
    public class SimpleIGraphicsPainter : IGraphicsPainter {
        public SimpleIGraphicsPainter(XtraPrinting.IGraphicsBase graphics) : base(graphics) {
        }

        public virtual void BeforeDrawString(string uri) {
        }
        public virtual void AfterDrawString(string uri) {
        }
    }
    #endregion
}
