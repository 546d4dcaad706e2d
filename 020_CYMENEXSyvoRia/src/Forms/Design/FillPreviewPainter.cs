/*
 * Paints a preview of a merged cell fill into a rectangle with GDI+. DrawFill picks the pattern or
 * the gradient route from the fill type. The pattern route looks up a hatch style and builds a
 * HatchBrush or a SolidBrush. The gradient route fills with a linear or a path gradient brush.
 * Both routes first write PatternStyleComboBoxEditProvider.DrawComboBoxEditColor, a shared static
 * value that the private GetPatternStyleBrush reads as the hatch foreground, so that write must
 * happen before the brush is built.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Export.Xl;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms.Design {
    #region FillPreviewPainter
    public static class FillPreviewPainter {
        public static void DrawFill(DocumentModel documentModel, MergedFillInfo fill, Graphics graphics, Rectangle rectangle) {
            ModelFillType? fillType;
            fillType = fill.FillType;
            // A null fill type draws nothing, and any type other than Pattern goes to the gradient
            // route.
            if (fillType != null) {
                if (fillType.Value == ModelFillType.Pattern)
                    DrawPatternFill(documentModel, fill.PatternFill, graphics, rectangle);
                else
                    DrawGradientFill(documentModel, fill.GradientFill, graphics, rectangle);
            }
        }
        static void DrawPatternFill(DocumentModel documentModel, MergedPatternFill patternFill, Graphics graphics, Rectangle rectangle) {
            XlPatternType? patternType = patternFill.PatternType;
            Color? foreColor = patternFill.ForeColor;
            Color? backColor = patternFill.BackColor;
            // The shared color is set before the null checks, so it changes even when nothing is
            // painted. The brush built below reads it.
            PatternStyleComboBoxEditProvider.DrawComboBoxEditColor = GetPatternStyleColor(documentModel.SkinForeColor, foreColor);
            if (patternType != null) {
                // Both colors must be present, yet the hatch foreground comes from the shared
                // color, which falls back to the skin color when foreColor is transparent or
                // empty.
                if (patternType != XlPatternType.None && (foreColor != null && backColor != null))
                {
                    Brush fillBrush = GetPatternStyleBrush((XlPatternType)patternType, (Color)backColor);
                    graphics.FillRectangle(fillBrush, rectangle);
                }
            }
        }
        static Brush GetPatternStyleBrush(XlPatternType patternType, Color backColor) {
            if (patternType != XlPatternType.Solid) {
                HatchStyle hatchstyle;
                // When the type has no entry, TryGetValue leaves hatchstyle at the enum's zero
                // value, HatchStyle.Horizontal, and the brush is still built with it.
                PatternBrushBuilder.CreateBrushHatchStyleTable().TryGetValue(patternType, out hatchstyle);
                return new HatchBrush(hatchstyle, PatternStyleComboBoxEditProvider.DrawComboBoxEditColor, backColor);
            }
            else
                return new SolidBrush(backColor);
        }
        /// <summary>
        /// Works like the private overload, but takes the foreground as an argument instead of
        /// reading the shared static color.
        /// </summary>
        public static Brush GetPatternStyleBrush(XlPatternType patternType, Color foreColor, Color backColor) {
            if (patternType != XlPatternType.Solid) {
                HatchStyle hatchstyle;
                PatternBrushBuilder.CreateBrushHatchStyleTable().TryGetValue(patternType, out hatchstyle);
                return new HatchBrush(hatchstyle, foreColor, backColor);
            }
            else
                return new SolidBrush(backColor);
        }
        /// <summary>
        /// For example, a null, transparent or empty foreColor returns skinForeColor, while an
        /// opaque red returns red.
        /// </summary>
        public static Color GetPatternStyleColor(Color skinForeColor, Color? foreColor) {
            if (foreColor != null) {
                Color foreColorValue = (Color)foreColor;
                if (!DXColor.IsTransparentOrEmpty(foreColorValue))
                    return foreColorValue;
            }
            return skinForeColor;
        }
        static void DrawGradientFill(DocumentModel documentModel, MergedGradientFill gradientFill ,Graphics graphics, Rectangle rectangle) {
            // Gradients reset the shared color to the skin foreground, so a later hatch preview
            // does not reuse a color left over from an earlier pattern.
            PatternStyleComboBoxEditProvider.DrawComboBoxEditColor= documentModel.SkinForeColor;
            Color firstColor= gradientFill.GetFirstStopColor(documentModel); 
            Color secondColor=gradientFill.GetSecondStopColor(documentModel);
            GradientVariantInfo gradientInfo = new GradientVariantInfo(gradientFill);
            DrawGradientFill(graphics, gradientInfo, rectangle, firstColor, secondColor, false);
        }
        /// <summary>
        /// Returns without drawing when gradientInfo is null. Rectangle is a struct, so the inset
        /// below changes only the local copy.
        /// </summary>
        public static void DrawGradientFill(Graphics graphics, GradientVariantInfo gradientInfo, Rectangle rectangle, Color firstColor, Color secondColor, bool useOffset) {
            if (gradientInfo == null)
                return;
            // With useOffset, the area shrinks by 5 pixels on each side: a 100x40 rectangle at
            // (0,0) becomes 90x30 at (5,5).
            if (useOffset)
                rectangle.Inflate(-5, -5);
            LinearGradientBrush gradientBrush;
            if (gradientInfo.GradientType == ModelGradientFillType.Linear) {
                // The final true lets the angle scale with the rectangle's aspect ratio instead of
                // staying fixed in degrees.
                gradientBrush = new LinearGradientBrush(rectangle, firstColor, secondColor, (float)gradientInfo.Degree, true);
                // SetBlendTriangularShape(0.5f) puts the second color at the middle and brings the
                // first color back at both edges.
                if (gradientInfo.IsSingleColorBothEnds)
                    gradientBrush.SetBlendTriangularShape(0.5f);
                graphics.FillRectangle(gradientBrush, rectangle);
            }
            else {
                // Any type other than Linear is drawn as a path gradient over the rectangle's four
                // corners, centered by the convergence values.
                IConvergenceInfo convergence = gradientInfo.Convergence;
                RectangleF rectF = rectangle;
                PathGradientBrush fillBrush = new PathGradientBrush(new PointF[] {
                    new PointF(rectF.Left, rectF.Top),
                    new PointF(rectF.Right, rectF.Top),
                    new PointF(rectF.Right, rectF.Bottom),
                    new PointF(rectF.Left, rectF.Bottom)
                });
                fillBrush.CenterColor = firstColor;
                // A single surround color applies to all four corners.
                fillBrush.SurroundColors = new Color[] { secondColor };
                // The center is the midpoint of the convergence edges, taken as fractions of the
                // size. For example, Left 0 and Right 1 on a rectangle at x 10 that is 100 wide
                // gives x = 10 + 100 * (0 + 1) / 2 = 60.
                fillBrush.CenterPoint = new PointF(rectangle.Left + rectangle.Width * (convergence.Left + convergence.Right) / 2.0f, rectangle.Top + rectangle.Height * (convergence.Top + convergence.Bottom) / 2.0f);
                graphics.FillRectangle(fillBrush, rectangle);
            }
        }
    }
    #endregion
}
