/*
 * Paints a cell's background fill onto an export graphics surface. Draw skips empty bounds, then
 * DrawCore uses the gradient fill when one is set and otherwise the pattern fill. Both paths widen
 * the rectangle by one unit right and down before painting. Pattern fills become a solid color, a
 * hatch brush for the pattern type, or a cached solid fore-color brush when the type has no hatch
 * style, with empty or transparent colors falling back to the document's skin colors.
 */
using CYMENEX.Drawing;
using CYMENEX.Drawing.Drawing2D;
using CYMENEX.Export.Xl;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;
using System.Drawing;

namespace CYMENEX.SyvoRia.Export {
    public class PrintFillPainter {
        readonly IExportGraphics graphics;
        readonly DocumentModel documentModel;
        public PrintFillPainter(IExportGraphics graphics, DocumentModel documentModel) {
            this.graphics = graphics;
            this.documentModel = documentModel;
        }
        protected IExportGraphics Graphics { get { return graphics; } }
        public virtual void Draw(Rectangle fillBounds, LayoutCellFill fill) {
            // Only the exact Rectangle.Empty value is skipped; a zero-size rectangle at another
            // location still goes on to DrawCore.
            if (fillBounds == Rectangle.Empty)
                return;
            DrawCore(fillBounds, fill);
        }
        protected void DrawCore(Rectangle fillBounds, LayoutCellFill fill) {
            DisplayGradientFill gradientFill = fill.GradientFill;
            // When a fill carries both a gradient and a pattern, only the gradient is painted.
            if (gradientFill != null)
                DrawGradientFill(fillBounds, gradientFill);
            else {
                LayoutCellPatternFill patternFill = fill.PatternFill;
                if (patternFill != null)
                    DrawPatternFill(fillBounds, patternFill);
            }
        }
        private void DrawGradientFill(Rectangle fillBounds, DisplayGradientFill fill) {
            fillBounds = ExpandBounds(fillBounds);
            DXBrush brush = GradientBrushBuilder.Build(documentModel, fill, fillBounds);
            // The shared transparent brush is neither painted nor disposed; any brush built for
            // this fill is disposed after filling.
            if (brush != DXBrushes.Transparent) {
                using (brush) {
                    graphics.FillRectangle(brush, fillBounds);
                }
            }
        }
        public void DrawPatternFill(Rectangle fillBounds, LayoutCellPatternFill fill) {
            if (fill.PatternType == XlPatternType.None)
                return;
            fillBounds = ExpandBounds(fillBounds);
            if (fill.PatternType == XlPatternType.Solid) {
                // A solid pattern paints its back color after skin colors are applied, and paints
                // nothing if that color is empty or transparent.
                Color color = fill.GetBackColorByApplyingSkinColors(documentModel);
                if (!DXColor.IsTransparentOrEmpty(color))
                    graphics.FillRectangle(color, fillBounds);
            }
            else {
                DXBrush brush = GetHatchBrush(fill);
                graphics.FillRectangle(brush, fillBounds);
                // Only a newly created hatch brush is disposed here; the solid brush comes from
                // the graphics cache and is left undisposed.
                if (brush is DXHatchBrush)
                    brush.Dispose();
            }
        }
        DXBrush GetHatchBrush(LayoutCellPatternFill fill) {
            System.Drawing.Drawing2D.HatchStyle hatchStyle;
            Color foreColor = GetForeColor(fill.ForeColor);
            // Pattern types without a hatch style entry fall back to a plain brush of the fore
            // color.
            if (!PatternBrushBuilder.BrushHatchStyles.TryGetValue(fill.PatternType, out hatchStyle))
                return graphics.GetCachedSolidBrush(foreColor);
            Color backColor = GetBackColor(fill.BackColor);
            return new DXHatchBrush(hatchStyle, foreColor, backColor);
        }
        /// <summary>
        /// A 100x20 rectangle at (10,5) comes back as 101x21 at (10,5); the position is unchanged.
        /// </summary>
        public Rectangle ExpandBounds(Rectangle bounds) {
            return new Rectangle(bounds.Left, bounds.Top, bounds.Width + 1, bounds.Height + 1);
        }
        /// <summary>
        /// Falls back from the fill's fore color to the document's skin fore color, then to black.
        /// </summary>
        Color GetForeColor(Color foreColor) {
            if (DXColor.IsTransparentOrEmpty(foreColor))
                return DXColor.IsTransparentOrEmpty(documentModel.SkinForeColor) ? Color.Black : documentModel.SkinForeColor;
            return foreColor;
        }
        /// <summary>
        /// Falls back from the fill's back color to the document's skin back color, then to
        /// transparent.
        /// </summary>
        Color GetBackColor(Color backColor) {
            if (DXColor.IsTransparentOrEmpty(backColor))
                return DXColor.IsTransparentOrEmpty(documentModel.SkinBackColor) ? Color.Transparent : documentModel.SkinBackColor;
            return backColor;
        }
    }
}
