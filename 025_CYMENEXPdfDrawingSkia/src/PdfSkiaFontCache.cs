/*
 * Turns embedded PDF font programs into Skia typefaces and answers glyph width and vertical metric
 * queries against them. GetRenderFont from the base storage returns a result built either by one
 * of the Create methods or by SubstituteRenderFont, which asks a system-font matcher instead.
 * TrueType data is checked and loaded directly, CFF data is patched and wrapped as OpenType, and
 * Type 1 data is converted to CFF first.
 */
using CYMENEX.DirectX.Common;
using CYMENEX.Pdf.Drawing.Common;
using CYMENEX.Pdf.Native;
using SkiaSharp;
using System;
using System.IO;

namespace CYMENEX.Pdf.Drawing.Skia {
    public class PdfSkiaFontCache : RenderFontStorage<PdfSkiaFontCachingResult>, IDisposable, IPdfRenderingFontInfoProvider {

        private readonly SkiaFontSubstitutionEngine substitutionEngine;

        public PdfSkiaFontCache() {
            this.substitutionEngine = new SkiaFontSubstitutionEngine();
        }

        public double GetWidth(PdfFont font, int charCode) {
            try {
                var fontFace = GetRenderFont(font);
                var face = fontFace.FontFace;
                if (face is not null) {
                    short[] charCodes = new short[] { (short)charCode };
                    // UpdateCodePoints may rewrite the code in place; when it returns false, the
                    // code is looked up through the typeface's character map instead, with code 0
                    // treated as a space (32).
                    if (!font.FontProgramFacade.UpdateCodePoints(charCodes, !fontFace.IsSubstituted)) {
                        ushort[] glyphs = face.GetGlyphs(new char[] { (char)(charCodes[0] == 0 ? 32 : charCodes[0]) });
                        charCodes = Array.ConvertAll(glyphs, v => (short)v);
                    }
                    using SKPaint paint = new() {
                        Typeface = face,
                        TextSize = 1,
                        TextEncoding = SKTextEncoding.GlyphId,
                        IsAntialias = true,
                        SubpixelText = true
                    };
                    using ArrayMarshaler arrayMarshaler = new(charCodes);
                    // The byte count is two per glyph, matching the short array.
                    var widths = paint.GetGlyphWidths(arrayMarshaler.Pointer, charCodes.Length * sizeof(short));
                    return widths[0] / font.WidthFactor;
                }
            }
            catch {
            }
            // Reached when the typeface is null or any step above throws.
            return 0;
        }

        public PdfFontMetricsMetadata GetMetrics(PdfFont font) {
            try {
                var fontFace = GetRenderFont(font);
                var face = fontFace.FontFace;
                if (face is not null) {
                    using SKPaint paint = new() {
                        Typeface = face,
                        TextSize = 1,
                    };
                    paint.GetFontMetrics(out var metrics);
                    // Skia's Top is negative above the baseline and Bottom is positive below it,
                    // so negating and scaling by 1000 gives ascent and descent in thousandths of
                    // an em: Top -0.9 and Bottom 0.2 give 900 and -200.
                    return new PdfFontMetricsMetadata(-1000 * metrics.Top, -1000 * metrics.Bottom);
                }
            }
            catch { }
            return default;
        }

        /// <summary>
        /// Returns null when Skia cannot parse the data or throws; a result made here is marked as
        /// not substituted.
        /// </summary>
        private PdfSkiaFontCachingResult CreateSkiaFont(byte[] data) {
            try {
                var fontFace = SKTypeface.FromStream(new MemoryStream(data));
                if (fontFace is not null)
                    return new(fontFace, false);
            }
            catch { }
            return null;
        }

        protected override PdfSkiaFontCachingResult SubstituteRenderFont(PdfFont font) {
            return new(this.substitutionEngine.MatchFont(font), true);
        }

        protected override PdfSkiaFontCachingResult CreateTTFRenderFont(PdfFont font, byte[] ttfFile) {
            return this.CreateSkiaFont(RenderFontStorageHelpers.ValidateTTF(font, ttfFile, RenderFontStorageHelpers.CreateFontName()));
        }

        /// <summary>
        /// Parses the CFF top dictionary and writes it again only when something had to change: the
        /// private dictionary is missing, its expansion factor is zero (set to 0.06), or XUID holds
        /// more than 16 entries (cut to the first 16). In every other case the input bytes are
        /// returned as they are.
        /// </summary>
        private static byte[] ValidateCFF(byte[] cffData) {
            var val = PdfType1FontCompactFontProgram.Parse(cffData);;
            bool changed = false;
            if (val.Private is null) {
                changed = true;
            }
            else if (val.Private.ExpansionFactor == 0d) {
                val.Private.ExpansionFactor = 0.06;
                changed = true;
            }
            
            if (val.XUID is not null && val.XUID.Length > 16) {
                var orig = val.XUID;
                val.XUID = new int[16];
                Array.Copy(orig, val.XUID, 16);
                changed = true;
            }
            if (changed)
                cffData = PdfCompactFontFormatTopDictIndexWriter.Write(val);
            return cffData;
        }

        protected override PdfSkiaFontCachingResult CreateCFFRenderFont(PdfFont font, byte[] cffFile) {
            cffFile = ValidateCFF(cffFile);
            // The patched CFF is wrapped into an OpenType file under a newly generated name before
            // Skia loads it.
            cffFile = PdfOpenTypeFontCreator.Create(font, font.FontProgramFacade as PdfCFFFontProgramFacade, RenderFontStorageHelpers.CreateFontName(), cffFile);
            return this.CreateSkiaFont(cffFile);
        }

        protected override PdfSkiaFontCachingResult CreateType1RenderFont(PdfFont font, PdfFontDataType1 type1File) {
            string fontName = RenderFontStorageHelpers.CreateFontName();
            // Type 1 data is converted to CFF first, then wrapped as OpenType like the CFF path.
            return this.CreateSkiaFont(PdfOpenTypeFontCreator.Create(font, PdfType1FontProgram.ConvertToCFF(font.FontName, type1File), fontName));
        }

    }

}
