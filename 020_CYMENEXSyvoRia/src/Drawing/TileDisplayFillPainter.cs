/*
 * Paints tile-layout cell fills with the graphics cache and document model fixed at construction.
 * Draw uses the gradient when there is one, otherwise the pattern fill; when both are null,
 * nothing is drawn. Gradients are skipped when the built brush is transparent. Patterns of type
 * None are skipped. Solid patterns fill with the skin-adjusted back color unless it is transparent
 * or empty. All other patterns use a hatch brush. Unlike DisplayFillPainter, nothing falls back to
 * a skin background, so empty fills always leave the area as it was.
 */
using System.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Export.Xl;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.View;

namespace CYMENEX.SyvoRia.Drawing {
    public class TileDisplayFillPainter {
        readonly GraphicsCache cache;
        readonly DocumentModel documentModel;
        public bool ShouldExpandBounds { get; set; }

        public TileDisplayFillPainter(WorksheetLayout layout, GraphicsCache cache, DocumentModel documentModel) {
            this.cache = cache;
            this.documentModel = documentModel;
        }
        public void Draw(Rectangle fillBounds, LayoutCellFill fill) {
            if (fillBounds == Rectangle.Empty)
                return;
            DisplayGradientFill gradientFill = fill.GradientFill;
            if (gradientFill != null)
                DrawGradientFill(fillBounds, gradientFill);
            else {
                LayoutCellPatternFill patternFill = fill.PatternFill;
                if (patternFill != null)
                    DrawPatternFill(fillBounds, patternFill);
            }
        }
        void DrawGradientFill(Rectangle fillBounds, DisplayGradientFill fill) {
            fillBounds = ExpandBounds(fillBounds);
            Brush brush = SystemDrawingConverter.CreateBrush(GradientBrushBuilder.Build(documentModel, fill, fillBounds));
            if (brush != Brushes.Transparent) {
                using (brush) {
                    cache.FillRectangle(brush, fillBounds);
                }
            }
        }
        public void DrawPatternFill(Rectangle fillBounds, LayoutCellPatternFill fill) {
            if (fill.PatternType == XlPatternType.None)
                return;
            fillBounds = ExpandBounds(fillBounds);
            if (fill.PatternType == XlPatternType.Solid) {
                // A solid pattern takes its color from the back color, with the document's skin
                // colors applied.
                Color cachedFillColor = fill.GetBackColorByApplyingSkinColors(documentModel);
                if (!DXColor.IsTransparentOrEmpty(cachedFillColor)) {
                    cache.FillRectangle(cachedFillColor, fillBounds);
                    // A transparent or empty solid color paints nothing, because the method ends
                    // without a fallback.
                    return;
                }
            }
            else {
                // GetHatchBrush creates a new brush on each call, so disposing it here is
                // required.
                using (System.Drawing.Brush brush = GetHatchBrush(fill)) {
                    cache.FillRectangle(brush, fillBounds);
                }
            }
        }

        System.Drawing.Brush GetHatchBrush(LayoutCellPatternFill fill) {
            System.Drawing.Color foreColor = fill.GetForeColorByApplyingSkinColors(documentModel);
            System.Drawing.Drawing2D.HatchStyle hatchStyle;
            // A pattern type missing from the hatch-style table is drawn as a solid fill in the
            // fore color.
            if (!PatternBrushBuilder.BrushHatchStyles.TryGetValue(fill.PatternType, out hatchStyle))
                return new System.Drawing.SolidBrush(foreColor);
            System.Drawing.Color backColor = fill.GetBackColorByApplyingSkinColors(documentModel);
            return new System.Drawing.Drawing2D.HatchBrush(hatchStyle, foreColor, backColor);
        }
        /// <summary>
        /// Same one-pixel growth as DisplayFillPainter, e.g. width 30 becomes 31; it is public so
        /// callers can match the painted area.
        /// </summary>
        public Rectangle ExpandBounds(Rectangle bounds) {
            if (!ShouldExpandBounds)
                return bounds;
            return new Rectangle(bounds.Left, bounds.Top, bounds.Width + 1, bounds.Height + 1);
        }
    }
}
