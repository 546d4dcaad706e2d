/*
 * Holds unmanaged pointers to the glyphs, character widths and order array of a text run, together
 * with its glyph count. CharacterWidthsLength gives the expected number of width entries, one per
 * glyph here. Dispose runs the base disposal, then suppresses finalization; otherwise the
 * finalizer calls Dispose(false).
 */
using System;
using CYMENEX.Office.Layout;
using CYMENEX.IxriVik.Layout.Engine;

namespace CYMENEX.IxriVik.Layout.Export {
    #region GdiTextViewInfo
    public partial class GdiTextViewInfo : TextViewInfo {
        IntPtr glyphs;
        readonly int glyphCount;
        IntPtr characterWidths;
        IntPtr order;
        public IntPtr Glyphs { get { return glyphs; } }
        public int GlyphCount { get { return glyphCount; } }
        public IntPtr CharacterWidths { get { return characterWidths; } set { characterWidths = value; } }
        public IntPtr Order { get { return order; } }
        /// <summary>
        /// This is virtual so subclasses that store more width entries per glyph can report a
        /// larger count.
        /// </summary>
        public virtual int CharacterWidthsLength { get { return glyphCount; } }
        public GdiTextViewInfo(IntPtr glyphs, int glyphCount, IntPtr characterWidths, IntPtr order, DocumentLayoutUnitConverter converter)
            : base() {
            this.glyphs = glyphs;
            this.glyphCount = glyphCount;
            this.characterWidths = characterWidths;
            this.order = order;
        }
        #region Disposable support
        public override void Dispose() {
            base.Dispose();
            GC.SuppressFinalize(this);
        }
        ~GdiTextViewInfo() {
            Dispose(false);
        }
        #endregion
    }
    #endregion
}
