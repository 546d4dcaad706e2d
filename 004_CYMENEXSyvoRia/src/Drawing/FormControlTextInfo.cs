/*
 * Immutable bundle of a form control's plain text and the font name, size and style to draw it
 * with, as produced by CalculateTextInfo.
 */
using CYMENEX.Drawing;

namespace CYMENEX.SyvoRia.Drawing {
    public struct FormControlTextInfo {
        public FormControlTextInfo(string text, string name, float size, DXFontStyle style) {
            Text = text;
            Name = name;
            Size = size;
            Style = style;
        }

        public string Text { get; }
        public string Name { get; }
        public float Size { get; }
        public DXFontStyle Style { get; }
    }
}
