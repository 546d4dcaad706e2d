/*
 * Measures the layout size of a string. It matches the font face through the supplied engine and
 * rescales the font size from the font's unit DPI to the target unit's DPI. It then lays out the
 * text with DXLineFormatter with kerning always on. Finally it adds margins from the string format
 * and a tiny padding to non-zero sizes.
 */
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Fonts;
using System.Drawing;
using CYMENEX.XtraPrinting;

namespace CYMENEX.Drawing.Skia.Internal {
    class SkiaMeasurer : IDXMeasurer {

        readonly DXFontEngine skiaFontEngine;

        internal SkiaMeasurer(DXFontEngine fontEngine) {
            this.skiaFontEngine = fontEngine;
        }

        public SizeF MeasureString(string text, DXFont font, float width, DXStringFormat stringFormat, DXGraphicsUnit pageUnit) {
            // A height of 999999 stands in for an unbounded height when only the width is limited.
            return MeasureString(text, font, new SizeF(width, 999999), stringFormat, pageUnit);
        }

        public SizeF MeasureString(string text, DXFont font, SizeF size, DXStringFormat stringFormat, DXGraphicsUnit graphicsUnit) {
            using var fontFace = skiaFontEngine.MatchFontFace(font.Name, font.Style);
            var screenDpi = DXGraphicsDpi.UnitToDpi(graphicsUnit);
            var fontDpi = DXGraphicsDpi.UnitToDpi(font.Unit);
            var fontSize = GraphicsUnitConverter.Convert(font.Size, fontDpi, screenDpi);
            using var formatterFont = new DXLineFormatterFont(fontFace, fontSize, skiaFontEngine);
            SizeF? maxSize = null;
            // An empty size leaves maxSize null, so the text is measured without a limit.
            if(!size.IsEmpty)
                maxSize = size;
            var result = DXLineFormatter.MeasureText(text, maxSize, formatterFont, stringFormat, DXKerningMode.AlwaysKern);
            var measure = result.Size;

            // Both margins scale with the font size; for example, factors of 1/6 each at fontSize
            // 12 add 4 to the width.
            float resultWidth = measure.Width + (stringFormat.LeadingMarginFactor + stringFormat.TrailingMarginFactor) * fontSize;
            // Only the trailing margin adds height, at three quarters of its width share: 1/6 × 12
            // × 3/4 adds 1.5.
            float resultHeight = measure.Height + stringFormat.TrailingMarginFactor * fontSize * 3 / 4;

            // The padding is added only to non-zero dimensions, so empty text still measures 0 ×
            // 0.
            float dif = GraphicsUnitConverter.Convert(0.0001f, fontDpi, screenDpi);
            if(resultWidth != 0) resultWidth += dif;
            if(resultHeight != 0) resultHeight += dif;

            return new SizeF(resultWidth, resultHeight);
        }

        public void Dispose() { }
    }
}
