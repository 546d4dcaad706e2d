/*
 * Adapts a cached typeface to the glyph-run interface. It maps string codes to glyph IDs through
 * the typeface's character map, measures widths with a paint at size 1, and turns per-glyph
 * advances into positioned runs that carry the graphics state and both brushes. The paint is
 * created once in the constructor and reused by every width query.
 */
using CYMENEX.DirectX.Common;
using CYMENEX.Pdf.ContentGeneration.Extensions;
using CYMENEX.Pdf.Native;
using SkiaSharp;
using System;

namespace CYMENEX.Pdf.Drawing.Skia {

    internal class PdfSkiaRenderGlyphRunFont : IRenderGlyphRunFont<PdfSkiaGlyphRun>, IDisposable {

        private readonly SKPaint paint;
        private readonly PdfSkiaFontCachingResult fontFace;
        private readonly PdfGraphicsState graphicsState;
        private readonly PdfSkiaBrush fillBrush;
        private readonly PdfSkiaBrush strokeBrush;

        public bool IsSubstituted => this.fontFace.IsSubstituted;

        public PdfSkiaRenderGlyphRunFont(PdfSkiaFontCachingResult font, PdfGraphicsState graphicsState, PdfSkiaBrush fillBrush, PdfSkiaBrush strokeBrush) {
            this.fontFace = font;
            this.graphicsState = graphicsState;
            this.fillBrush = fillBrush;
            this.strokeBrush = strokeBrush;
            this.paint = new SKPaint {
                Typeface = this.fontFace.FontFace,
                TextSize = 1,
                TextEncoding = SKTextEncoding.GlyphId,
                IsAntialias = true,
                SubpixelText = true
            };
        }

        public short[] GetGlyphIndices(PdfStringData data) {
            // Codes of 0 become spaces (32) before lookup, and glyph IDs are narrowed from ushort
            // to short to fit the interface.
            char[] chCodes = Array.ConvertAll(data.Str, (c) => c == 0 ? (char)32 : (char)c);
            return Array.ConvertAll(this.fontFace.FontFace.GetGlyphs(chCodes), val => (short)val);
        }

        public double[] GetGlyphWidths(short[] str, double fontSize) {
            float[] values;
            using(ArrayMarshaler arrayMarshaler = new(str)) {
                // Widths come back for text size 1, so multiplying by fontSize scales them: a
                // width of 0.6 at size 12 gives 7.2.
                values = this.paint.GetGlyphWidths(arrayMarshaler.Pointer, str.Length * sizeof(ushort));
            }
            var widths = new double[values.Length];
            for (int i = 0; i < values.Length; i++)
                widths[i] = values[i] * fontSize;
            return widths;
        }

        public PdfSkiaGlyphRun CreateGlyphRun(short[] glyphIndices, float[] glyphAdvances, PdfTransformationMatrix textTransform) {
            SKPoint[] positions = new SKPoint[glyphAdvances.Length];
            float next = 0;
            // Each glyph sits on the x axis at the sum of the advances before it: advances 5, 3
            // and 4 give positions 0, 5 and 8, and the last advance goes unused.
            for (int i = 0; i < glyphAdvances.Length; i++) {
                positions[i] = new(next, 0);
                next += glyphAdvances[i];
            }
            return new PdfSkiaGlyphRun(
                this.fontFace.FontFace,
                Array.ConvertAll(glyphIndices, val => (UInt16)val),
                positions,
                textTransform,
                this.graphicsState,
                this.fillBrush,
                this.strokeBrush);
        }

        /// <summary>
        /// The caching result's typeface is not disposed here.
        /// </summary>
        public void Dispose() {
            this.paint.Dispose();
        }

    }

}
