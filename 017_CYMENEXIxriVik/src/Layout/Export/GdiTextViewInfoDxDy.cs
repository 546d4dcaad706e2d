/*
 * Adds fixed integer offsets Dx and Dy to the text view info, and doubles the expected number of
 * width entries.
 */
using System;
using CYMENEX.Office.Layout;

namespace CYMENEX.IxriVik.Layout.Export {
    #region GdiTextViewInfoDxDy
    public class GdiTextViewInfoDxDy : GdiTextViewInfo {
        readonly int dx;
        readonly int dy;
        public int Dx { get { return dx; } }
        public int Dy { get { return dy; } }
        /// <summary>
        /// Two entries per glyph: a GlyphCount of 4 gives 8.
        /// </summary>
        public override int CharacterWidthsLength { get { return GlyphCount * 2; } }
        public GdiTextViewInfoDxDy(IntPtr glyphs, int glyphCount, IntPtr characterWidths, IntPtr order, DocumentLayoutUnitConverter converter, int dx, int dy)
            : base(glyphs, glyphCount, characterWidths, order, converter) {
            this.dx = dx;
            this.dy = dy;
        }
    }
    #endregion
}
