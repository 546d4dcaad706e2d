/*
 * A fill visitor that fills in a chart FillStyle (mode and options) and sets ResultColor from a
 * drawing fill. Linear gradients keep both end colors as a gradient fill. Other gradients and
 * pattern fills are blended into one solid color. Image fills and base fills give an empty,
 * transparent fill.
 */
using CYMENEX.Charts.Model;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    public class ChartAppearanceFillBuilder : ChartAppearanceBuilderBase, IDrawingFillVisitor {
        /// <summary>
        /// Visit methods change this object directly, so the caller sees the new mode and options.
        /// </summary>
        readonly FillStyle fillStyle;
        /// <summary>
        /// The first boundary of eight 45-degree sectors around the multiples of 45, ending at
        /// 337.5.
        /// </summary>
        const double threshold = 22.5;

        public ChartAppearanceFillBuilder(FillStyle fillStyle, DrawingColor styleColor)
            : base(styleColor) {
            this.fillStyle = fillStyle;
        }
        public void Visit(DrawingFill fill) {
            SetTransparentFill();
        }
        public void Visit(DrawingSolidFill fill) {
            SetSolidFill(fill.Color);
        }
        public void Visit(DrawingPatternFill fill) {
            SetSolidFill(fill.ForegroundColor, fill.BackgroundColor, GetPatternAmount(fill.PatternType));
        }
        public void Visit(DrawingGradientFill fill) {
            // With no stops, only ResultColor becomes transparent, and fillStyle is not changed on
            // this path.
            GradientStopCollection gradientStops = fill.GradientStops;
            if (gradientStops.Count == 0) {
                SetTransparent();
                return;
            }
            DrawingColor color1 = gradientStops.First.Color;
            DrawingColor color2 = gradientStops.Last.Color;

            if (color1.Equals(color2))
                SetSolidFill(color1);
            else if (fill.GradientType == GradientType.Linear) {
                // ResultColor holds the first end color, and FillOptions.Color2 holds the last.
                ResultColor = PrepareColor(color1);
                // The converted angle is compared in GetGradientMode against bounds in degrees.
                double angle = DrawingValueConverter.FromPositiveFixedAngle(fill.Angle);
                fillStyle.FillMode = FillMode.Gradient;
                fillStyle.Options = new FillOptions() {
                    Color2 = PrepareColor(color2).ToChartModelColor(),
                    GradientMode = GetGradientMode(angle)
                };
            }
            else SetSolidFill(color1, color2, 0.5f);
        }
        public void Visit(DrawingBlipFill fill) {
            SetTransparentFill();
        }

        protected void SetTransparentFill() {
            fillStyle.FillMode = FillMode.Empty;
            SetTransparent();
        }
        void SetSolidFill(DrawingColor color) {
            fillStyle.FillMode = FillMode.Solid;
            ResultColor = PrepareColor(color);
        }
        void SetSolidFill(DrawingColor first, DrawingColor second, float amount) {
            fillStyle.FillMode = FillMode.Solid;
            SetSolidFillCore(first, second, amount);
        }
        /// <summary>
        /// Example: 45 gives DiagonalUp, 90 gives Horizontal, and 350 wraps back to Vertical.
        /// </summary>
        GradientMode GetGradientMode(double angle) {
            if (angle <= threshold)
                return GradientMode.Vertical;
            else if (angle <= 67.5)
                return GradientMode.DiagonalUp;
            else if (angle <= 112.5)
                return GradientMode.Horizontal;
            else if (angle <= 157.5)
                return GradientMode.DiagonalDown;
            else if (angle <= 202.5)
                return GradientMode.VerticalInverted;
            else if (angle <= 247.5)
                return GradientMode.DiagonalUpInverted;
            else if (angle <= 292.5)
                return GradientMode.HorizontalInverted;
            else if (angle <= 337.5)
                return GradientMode.DiagonalDownInverted;
            else
                return GradientMode.Vertical;
        }
    }
}
