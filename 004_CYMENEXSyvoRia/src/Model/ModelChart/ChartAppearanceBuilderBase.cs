/*
 * Shared helpers for fill visitors that turn a drawing fill into a single System.Drawing.Color in
 * ResultColor. The Background1 scheme color is swapped for the style color given to the
 * constructor, with any transforms reapplied. Two colors can be blended by weight, and pattern
 * types map to a foreground weight. Subclasses run one Visit method and the caller then reads
 * ResultColor or ResultColorARGB.
 */
using CYMENEX.Charts.Model;
using CYMENEX.Office.Drawing;
using System;

namespace CYMENEX.SyvoRia.Model.ModelChart {
    public abstract class ChartAppearanceBuilderBase {
        readonly DrawingColor styleColor;

        protected ChartAppearanceBuilderBase(DrawingColor styleColor) {
            this.styleColor = styleColor;
        }
        /// <summary>
        /// Keeps its default empty Color until a Visit method sets it.
        /// </summary>
        public System.Drawing.Color ResultColor { get; protected set; }
        public ColorARGB ResultColorARGB { get { return ResultColor.ToChartModelColor(); } }
        protected DrawingColor StyleColor { get { return styleColor; } }
        /// <summary>
        /// Colors other than Background1 come back unchanged. Without transforms, the shared style
        /// color instance itself is returned. Otherwise a clone of the style color gets the
        /// original transforms, and it is made while the document model's history is disabled. The
        /// finally block re-enables history even if cloning throws.
        /// </summary>
        protected DrawingColor PrepareDrawingColor(DrawingColor color) {
            if (!IsStyleSchemeColor(color))
                return color;
            ColorTransformCollection transforms = color.Transforms;
            if (transforms.Count == 0)
                return styleColor;

            CYMENEX.Office.IDocumentModel documentModel = color.DocumentModel;
            documentModel.History.DisableHistory();
            try {
                DrawingColor result = styleColor.CloneTo(documentModel);
                result.Transforms.AddRangeCore(transforms);
                return result;
            }
            finally {
                documentModel.History.EnableHistory();
            }
        }
        protected System.Drawing.Color PrepareColor(DrawingColor color) {
            return PrepareDrawingColor(color).FinalColor;
        }
        /// <summary>
        /// Only the Background1 scheme color counts as a style color.
        /// </summary>
        protected bool IsStyleSchemeColor(DrawingColor color) {
            return color.ColorType == DrawingColorType.SchemeColor &&
                color.OriginalColor.Scheme == CYMENEX.Office.Model.SchemeColorValues.Background1;
        }
        protected void SetTransparent() {
            ResultColor = System.Drawing.Color.Transparent;
        }
        /// <summary>
        /// An empty stop list gives transparent, and matching end colors give that color. Otherwise
        /// the first and last stops are mixed equally, and any middle stops are ignored.
        /// </summary>
        protected void SetGradientColor(DrawingGradientFill fill) {
            GradientStopCollection gradientStops = fill.GradientStops;
            if (gradientStops.Count == 0) {
                SetTransparent();
                return;
            }
            DrawingColor color1 = gradientStops.First.Color;
            DrawingColor color2 = gradientStops.Last.Color;
            if (color1.Equals(color2))
                ResultColor = PrepareColor(color1);
            else SetSolidFillCore(color1, color2, 0.5f);
        }
        /// <summary>
        /// amount weights the first color and 1 - amount weights the second. Each channel is
        /// clamped to 0..255, then truncated by the byte cast. Example: amount 0.3, first R 255,
        /// second R 0 gives 76.5, which becomes 76.
        /// </summary>
        protected void SetSolidFillCore(DrawingColor first, DrawingColor second, float amount) {
            System.Drawing.Color first_actual = PrepareDrawingColor(first).FinalColor;
            System.Drawing.Color second_actual = PrepareDrawingColor(second).FinalColor;
            byte a = (byte)Math.Max(0, Math.Min(255, (first_actual.A * amount + second_actual.A * (1f - amount))));
            byte r = (byte)Math.Max(0, Math.Min(255, (first_actual.R * amount + second_actual.R * (1f - amount))));
            byte g = (byte)Math.Max(0, Math.Min(255, (first_actual.G * amount + second_actual.G * (1f - amount))));
            byte b = (byte)Math.Max(0, Math.Min(255, (first_actual.B * amount + second_actual.B * (1f - amount))));
            ResultColor = System.Drawing.Color.FromArgb(a, r, g, b);
        }
        /// <summary>
        /// Returns the weight of the foreground color. Percentage patterns return their percentage,
        /// the named patterns listed here get fixed weights, and every other pattern gets 0.5.
        /// </summary>
        protected float GetPatternAmount(DrawingPatternType patternType) {
            switch (patternType) {
                case DrawingPatternType.Pct5:
                    return 0.05f;
                case DrawingPatternType.Pct10:
                    return 0.1f;
                case DrawingPatternType.Pct20:
                    return 0.2f;
                case DrawingPatternType.Pct25:
                    return 0.25f;
                case DrawingPatternType.Pct30:
                    return 0.3f;
                case DrawingPatternType.Pct40:
                    return 0.4f;
                case DrawingPatternType.Pct50:
                    return 0.5f;
                case DrawingPatternType.Pct60:
                    return 0.6f;
                case DrawingPatternType.Pct70:
                    return 0.7f;
                case DrawingPatternType.Pct75:
                    return 0.75f;
                case DrawingPatternType.Pct80:
                    return 0.8f;
                case DrawingPatternType.Pct90:
                    return 0.9f;
                case DrawingPatternType.LtVert:
                case DrawingPatternType.LtHorz:
                    return 0.3f;
                case DrawingPatternType.LgConfetti:
                case DrawingPatternType.DashDnDiag:
                    return 0.6f;
                case DrawingPatternType.Dkvert:
                case DrawingPatternType.Dots:
                    return 0.25f;
                case DrawingPatternType.Horz:
                case DrawingPatternType.Vert:
                case DrawingPatternType.Dnmd:
                case DrawingPatternType.Upmd:
                    return 0.15f;
                case DrawingPatternType.WdDnDiag:
                case DrawingPatternType.Weave:
                    return 0.2f;
                case DrawingPatternType.DkHorz:
                case DrawingPatternType.DkVert:
                case DrawingPatternType.Grid:
                case DrawingPatternType.Trellis:
                case DrawingPatternType.NarDiag:
                    return 0.6f;
                case DrawingPatternType.LgCheck:
                    return 0.8f;
                default:
                    return 0.5f;
            }
        }
    }
}
