/*
 * A fill visitor that picks a text color. A solid fill gives its color, a pattern or gradient is
 * blended, and an image fill gives transparent. A base fill gives the prepared style color, except
 * when the fill is empty and a non-transparent background was given; then black or white is chosen
 * from the background's luminance.
 */
using System;
using CYMENEX.Charts.Model;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    public class ChartAppearanceTextColorBuilder : ChartAppearanceBuilderBase, IDrawingFillVisitor {
        /// <summary>
        /// Left at its default by the first constructor, which also leaves invertTextColor false,
        /// so automatic contrast is never used.
        /// </summary>
        readonly ColorARGB backgroundColor;
        readonly bool invertTextColor;

        public ChartAppearanceTextColorBuilder(DrawingColor styleColor)
            : base(styleColor) {
        }
        public ChartAppearanceTextColorBuilder(DrawingColor styleColor, ColorARGB backgroundColor)
            : base(styleColor) {
            this.backgroundColor = backgroundColor;
            invertTextColor = !backgroundColor.IsTransparent;
        }

        public void Visit(DrawingFill fill) {
            // Contrast is chosen only for fills of type Empty, and only when a visible background
            // was supplied.
            if (fill.FillType == DrawingFillType.Empty && invertTextColor)
                ResultColor = GetAutomaticColor();
            else ResultColor = PrepareColor(StyleColor);
        }
        public void Visit(CYMENEX.Office.Drawing.DrawingSolidFill fill) {
            ResultColor = PrepareColor(fill.Color);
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
        /// Computes relative luminance with the sRGB coefficients. Example: white gives 1.0, so the
        /// text is black. Gray 128 gives about 0.216, so the text is white.
        /// </summary>
        System.Drawing.Color GetAutomaticColor() {
            double red = GetLuminance(backgroundColor.R);
            double green = GetLuminance(backgroundColor.G);
            double blue = GetLuminance(backgroundColor.B);
            const double redCoef = 0.2126;
            const double greenCoef = 0.7152;
            const double blueCoef = 0.0722;
            double luminance = redCoef * red + greenCoef * green + blueCoef * blue;
            return luminance >= 0.45 ? System.Drawing.Color.Black : System.Drawing.Color.White;
        }
        double GetLuminance(double val) {
            val /= 255;
            // Channels at or below 0.03928 use the linear segment of the sRGB curve, and higher
            // channels use the power curve.
            if (val <= 0.03928)
                return val / 12.92;
            else return Math.Pow(((val + 0.055) / 1.055), 2.4);
        }
    }
}
