/*
 * Maps a System.Drawing FontStyle to DXFontDecorations. Only the underline and strikeout bits
 * carry over, so bold and italic are dropped and a plain style yields None.
 */
using System.Drawing;

namespace CYMENEX.Drawing.Internal.Fonts {
    public static class DXFontExtensions {
        public static DXFontDecorations GetDecorations(this FontStyle style) {
            DXFontDecorations result = DXFontDecorations.None;
            if((style & FontStyle.Underline) != 0)
                result = result | DXFontDecorations.Underline;
            if((style & FontStyle.Strikeout) != 0)
                result = result | DXFontDecorations.Strikeout;
            return result;
        }
    }
}
