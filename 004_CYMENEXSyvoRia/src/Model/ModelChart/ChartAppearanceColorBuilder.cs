/*
 * A fill visitor that yields a series color. Solid fills can be darkened with a shade transform,
 * while pattern and gradient fills are blended by the base class without shading. Image fills and
 * base fills give transparent.
 */
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    public class ChartAppearanceColorBuilder : ChartAppearanceBuilderBase, IDrawingFillVisitor {
        /// <summary>
        /// Only solid fills are affected by this flag.
        /// </summary>
        readonly bool darkenColor;
        public ChartAppearanceColorBuilder(DrawingColor styleColor, bool darkenColor)
            : base(styleColor) { 
            this.darkenColor = darkenColor;
        }
        public void Visit(DrawingFill fill) {
            SetTransparent();
        }
        public void Visit(DrawingSolidFill fill) {
            DrawingColor color = PrepareDrawingColor(fill.Color);
            if (darkenColor) {
                // The shade goes on a copy, so the fill's or the style's own color is not darkened.
                color = color.CloneTo(color.DocumentModel);
                color.Transforms.AddCore(new ShadeColorTransform(60500));
            }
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
    }
}
