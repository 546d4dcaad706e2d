/*
 * A fill visitor that reduces a drawing fill to one border color in ResultColor. Image fills and
 * base fills give a transparent color. Pattern and gradient fills are blended through the base
 * class. Solid fills go through PrepareBorderDrawingColor, which behaves differently when
 * autoColor is set.
 */
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    public class ChartAppearanceBorderColorBuilder : ChartAppearanceBuilderBase, IDrawingFillVisitor {
        readonly bool autoColor;
        public ChartAppearanceBorderColorBuilder(DrawingColor styleColor, bool autoColor)
            : base(styleColor) {
                this.autoColor = autoColor;
        }
        public void Visit(DrawingFill fill) {
            SetTransparent();
        }
        public void Visit(DrawingSolidFill fill) {
            DrawingColor color = PrepareBorderDrawingColor(fill.Color);
            ResultColor = color.FinalColor;
        }
        public void Visit(DrawingPatternFill fill) {
            SetSolidFillCore(fill.ForegroundColor, fill.BackgroundColor, GetPatternAmount(fill.PatternType));
        }
        public void Visit(DrawingGradientFill fill) {
            SetGradientColor(fill);
        }
        public void Visit(DrawingBlipFill fill) {
            SetTransparent();
        }

        /// <summary>
        /// Only solid fills use this. With autoColor set, a Background1 scheme color becomes the
        /// plain style color and drops its own transforms. Otherwise the base class keeps those
        /// transforms on a copy of the style color.
        /// </summary>
        protected DrawingColor PrepareBorderDrawingColor(DrawingColor color) {
            if (!autoColor)
                return PrepareDrawingColor(color);
            return IsStyleSchemeColor(color) ? StyleColor : color;
        }
    }
}
