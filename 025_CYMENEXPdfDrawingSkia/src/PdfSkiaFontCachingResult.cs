/*
 * Pairs a Skia typeface with a flag that tells whether it came from system-font substitution;
 * disposing releases the typeface, which may be null.
 */
using CYMENEX.Drawing.Internal.Fonts;
using SkiaSharp;
using System;

namespace CYMENEX.Pdf.Drawing.Skia {

    public class PdfSkiaFontCachingResult : IDisposable {

        public bool IsSubstituted { get; }
        internal SKTypeface FontFace { get; }

        internal PdfSkiaFontCachingResult(SKTypeface face, bool isSubstituted) {
            this.FontFace = face;
            this.IsSubstituted = isSubstituted;
        }

        public void Dispose() {
            this.FontFace?.Dispose();
        }

    }

}
