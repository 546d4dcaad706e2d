/*
 * Picks a font that can draw a given text when font substitution is enabled, and otherwise returns
 * the font unchanged. It asks the document's font cache which characters the font covers. If a
 * character is missing, it looks up a substitute font name and resolves it back to a cached
 * FontInfo with the same size and style flags. When no character set is known for the font, the
 * font is returned as is.
 */
using CYMENEX.Drawing.Text;
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout
{
    public class SubstituteFontBuilder
    {
        readonly DocumentModel documentModel;

        public SubstituteFontBuilder(DocumentModel documentModel, bool useFontSubstitution)
        {
            this.documentModel = documentModel;
            UseFontSubstitution = useFontSubstitution;
        }

        bool UseFontSubstitution { get; }

        public FontInfo SubstituteFont(FontInfo fontInfo, string text)
        {
            if (UseFontSubstitution)
            {
                FontCache fontCache = documentModel.FontCache;

                string fontName = fontInfo.Name;
                string originalFontName = fontName;

                FontCharacterSet characterSet = fontCache.GetFontCharacterSet(fontInfo.FontDescription);
                if (characterSet == null)
                    return fontInfo;

                // Scans from the end of the text and stops at the first uncovered character it
                // meets, so only that character decides the substitute; an empty text leaves the
                // font as it is.
                for (int i = text.Length - 1; i >= 0; i--)
                {
                    char ch = text[i];
                    if (!characterSet.ContainsChar(ch))
                    {
                        fontName = fontCache.FindSubstituteFont(fontInfo.FontDescription, ch);
                        break;
                    }
                }

                if (fontName != originalFontName)
                {
                    // The size passed to CalcNormalFontIndex is the converter's font units,
                    // doubled and truncated to an int.
                    float fontSizeInModelUnits = documentModel.LayoutUnitConverter.PointsToFontUnitsF(fontInfo.SizeInPoints) * 2f;

                    int fontIndex = fontCache.CalcNormalFontIndex(fontName, (int)fontSizeInModelUnits, fontInfo.Bold, fontInfo.Italic, fontInfo.Strikeout, fontInfo.Underline, fontInfo.TextRotation);
                    // A result of -1 means there is no matching cached font, and the original font
                    // is returned.
                    if (fontIndex != -1)
                        fontInfo = fontCache[fontIndex];
                }
            }

            return fontInfo;
        }
    }
}
