using System;

using CYMENEX.Drawing.Internal.Fonts;

using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal
{
    /// <summary>
    /// Wraps a matched font face with a size and style; the face is owned by this object and
    /// disposed with it.
    /// </summary>
    public class SkiaFont : IDisposable
    {
        private readonly SkiaFontFace fontFace;

        public float FontSize { get; }

        public DXFontStyle FontStyle { get; }

        public DXFontMetrics Metrics => fontFace.Metrics;

        public DXFontSimulations Simulations => fontFace.Simulations;

        internal SKTypeface Typeface => fontFace.Typeface;

        /// <summary>
        /// Underline and strikeout are taken from the requested style, not from the matched face,
        /// so they apply even when the face lacks them.
        /// </summary>
        public bool Underline => (FontStyle & DXFontStyle.Underline) != 0;

        public bool Strikeout => (FontStyle & DXFontStyle.Strikeout) != 0;

        // We cannot rely solely on font file names as some fonts are named the same, like Carlito.
        // So we track the font name to identify fonts that we want to force auto-hinting for to work around issues.
        internal bool ForceAutoHint { get; } = false;

        public SkiaFont(string fontFamily, DXFontStyle fontStyle, float fontSize)
        {
            // The cast assumes the shared font engine returns Skia faces; any other face type
            // throws InvalidCastException here.
            fontFace = (SkiaFontFace)SkiaGraphicsObjectsFactory.FontEngine.MatchFontFace(fontFamily, fontStyle);
            FontStyle = fontStyle;
            FontSize = fontSize;

            // Matched by family name rather than file name, case-insensitively, so "carlito" also
            // sets the flag.
            if (fontFamily.Equals("Carlito", StringComparison.OrdinalIgnoreCase))
                ForceAutoHint = true;
        }

        public DXLineFormatterFont CreateFormatterFont() =>
            new((DXFontFace)fontFace, FontSize, SkiaGraphicsObjectsFactory.FontEngine);

        public void Dispose()
        {
            fontFace.Dispose();
        }
    }
}
