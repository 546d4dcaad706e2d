/*
 * Paints a cell's display fill into a rectangle through a GraphicsCache. The first Draw takes the
 * gradient path when the fill has a gradient and the pattern path otherwise. Both paths may first
 * widen the bounds by one pixel, then try a built brush. The pattern path falls back to the fill's
 * back color when it can. Either path ends at the document's skin back color, but that last step
 * paints only when ForcePaintEmptyCellBackground is set, so by default an invisible fill leaves
 * the area untouched.
 */
using System.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Drawing {
    public class DisplayFillPainter {
        public bool ForcePaintEmptyCellBackground { get; set; }
        public bool ShouldExpandBounds { get; set; }
        public void Draw(DocumentModel documentModel, Rectangle fillBounds, DisplayFill fill, GraphicsCache cache) {
            // Only the exact Rectangle.Empty value is skipped; a zero-size rectangle at a non-zero
            // position still goes on to the brushes.
            if (fillBounds == Rectangle.Empty)
                return;
            DisplayGradientFill gradientFill = fill.GradientFill;
            if (gradientFill != null)
                Draw(documentModel, fillBounds, gradientFill, cache);
            else
                Draw(documentModel, fillBounds, fill.PatternFill, cache);
        }
        public void Draw(DocumentModel documentModel, Rectangle fillBounds, DisplayGradientFill fill, GraphicsCache cache) {
            fillBounds = ExpandBounds(fillBounds);
            Brush brush = SystemDrawingConverter.CreateBrush(GradientBrushBuilder.Build(documentModel, fill, fillBounds));
            // Brushes.Transparent is a shared system brush, so it is compared by reference and
            // kept out of the using block; a transparent gradient goes to the skin-color fallback
            // instead.
            if (brush == Brushes.Transparent) {
                DrawCore(documentModel, fillBounds, cache);
            }
            else {
                using (brush) {
                    cache.FillRectangle(brush, fillBounds);
                }
            }
        }
        public void Draw(DocumentModel documentModel, Rectangle fillBounds, DisplayPatternFill fill, GraphicsCache cache) {
            fillBounds = ExpandBounds(fillBounds);
            // The pattern brush is tried only when the fill uses its fore color; otherwise, or
            // when that brush comes back transparent, the back color decides.
            if (fill.ShouldUseForeColor) {
                Brush brush = SystemDrawingConverter.CreateBrush(PatternBrushBuilder.Build(fill));
                if (brush != Brushes.Transparent) {
                    using (brush) {
                        cache.FillRectangle(brush, fillBounds);
                    }
                    return;
                }
            }
            DrawCore(documentModel, fill.BackColor, fillBounds, cache);
        }
        private void DrawCore(DocumentModel documentModel, Color backColor, Rectangle fillBounds, GraphicsCache cache) {
            // A transparent or empty back color is treated as no fill, which leaves the optional
            // skin background.
            if (DXColor.IsTransparentOrEmpty(backColor))
                DrawCore(documentModel, fillBounds, cache);
            else
                cache.FillRectangle(backColor, fillBounds);
        }
        void DrawCore(DocumentModel documentModel, Rectangle fillBounds, GraphicsCache cache) {
            if (ForcePaintEmptyCellBackground)
                cache.FillRectangle(documentModel.SkinBackColor, fillBounds);
        }
        Rectangle ExpandBounds(Rectangle bounds) {
            if (!ShouldExpandBounds)
                return bounds;
            // Grows only the right and bottom edges, e.g. (10, 20, 30, 15) becomes (10, 20, 31,
            // 16).
            return new Rectangle(bounds.Left, bounds.Top, bounds.Width + 1, bounds.Height + 1);
        }
    }
}
