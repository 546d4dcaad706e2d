/*
 * Converts PDF and System.Drawing values into Skia ones for the renderers: points, colors scaled
 * from 0–1 or 0–255 ranges into bytes, rectangles, blend modes and transformation matrices. A
 * paint helper also applies a constant opacity through a color matrix. Each method is a stateless
 * conversion of a single value.
 */
using CYMENEX.Pdf;
using CYMENEX.Pdf.Native;
using SkiaSharp;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CYMENEX.Pdf.Drawing.Skia
{
    static class SkiaRendererExtenstions
    {
        public static SKPoint ToSkPoint(this PdfPoint point)
        {
            return new SKPoint((float)point.X, (float)point.Y);
        }

        /// <summary>
        /// The color is first turned into RGB components in the 0–1 range, then each component and
        /// alpha is multiplied by 255 and turned into a byte by PdfMathUtils.ToByte. For example,
        /// alpha 0.5 gives 127.5 before that step.
        /// </summary>
        public static SKColor ToSkColor(this PdfColor color, float alpha)
        {
            var rgbColor = new PdfRGBColorData(color);
            return new SKColor(PdfMathUtils.ToByte(rgbColor.R * 255), PdfMathUtils.ToByte(rgbColor.G * 255), PdfMathUtils.ToByte(rgbColor.B * 255), PdfMathUtils.ToByte(alpha * 255));
        }
        /// <summary>
        /// Passes Bottom as Skia's top edge and Top as its bottom, so when a PDF rectangle's Bottom
        /// is the smaller y, the Skia rectangle's top is not greater than its bottom.
        /// </summary>
        public static SKRect ToSKRect(this PdfRectangle rectangle)
        {
            return new SKRect((float)rectangle.Left, (float)rectangle.Bottom, (float)rectangle.Right, (float)rectangle.Top);
        }
        public static PdfRectangle ToPdfRect(this SKRectI rectangle)
        {
            return new PdfRectangle(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom);
        }

        /// <summary>
        /// Each PDF blend mode listed maps to the Skia mode of the same name. Compatible, Normal
        /// and any unlisted value fall back to SrcOver, plain source-over compositing.
        /// </summary>
        public static SKBlendMode ToSkiaBlendMode(this PdfBlendMode blendMode)
        {
            switch (blendMode)
            {
                case PdfBlendMode.Compatible:
                case PdfBlendMode.Normal:
                    return SKBlendMode.SrcOver;
                case PdfBlendMode.Multiply:
                    return SKBlendMode.Multiply;
                case PdfBlendMode.Screen:
                    return SKBlendMode.Screen;
                case PdfBlendMode.Overlay:
                    return SKBlendMode.Overlay;
                case PdfBlendMode.Darken:
                    return SKBlendMode.Darken;
                case PdfBlendMode.Lighten:
                    return SKBlendMode.Lighten;
                case PdfBlendMode.ColorDodge:
                    return SKBlendMode.ColorDodge;
                case PdfBlendMode.ColorBurn:
                    return SKBlendMode.ColorBurn;
                case PdfBlendMode.HardLight:
                    return SKBlendMode.HardLight;
                case PdfBlendMode.SoftLight:
                    return SKBlendMode.SoftLight;
                case PdfBlendMode.Difference:
                    return SKBlendMode.Difference;
                case PdfBlendMode.Exclusion:
                    return SKBlendMode.Exclusion;
                case PdfBlendMode.Hue:
                    return SKBlendMode.Hue;
                case PdfBlendMode.Saturation:
                    return SKBlendMode.Saturation;
                case PdfBlendMode.Color:
                    return SKBlendMode.Color;
                case PdfBlendMode.Luminosity:
                    return SKBlendMode.Luminosity;
                default:
                    return SKBlendMode.SrcOver;
            }
        }

        /// <summary>
        /// A PDF matrix [a b c d e f] maps (x, y) to (a·x + c·y + e, b·x + d·y + f). So a, c and e
        /// fill Skia's first row, b, d and f fill the second, and the last row is the identity
        /// perspective 0 0 1. A pure translation with e = 10, f = 20 becomes TransX 10, TransY 20.
        /// </summary>
        public static SKMatrix ToSkMatrix(this PdfTransformationMatrix matrix)
        {
            return new SKMatrix((float)matrix.A, (float)matrix.C, (float)matrix.E,
                                (float)matrix.B, (float)matrix.D, (float)matrix.F,
                                0, 0, 1);
        }

        /// <summary>
        /// Leaves the paint untouched when alpha is exactly 1. Otherwise it replaces any color
        /// filter with a 4×5 matrix that keeps red, green and blue and multiplies alpha, so alpha
        /// 0.5 turns a pixel alpha of 200 into 100. Returns the same paint so calls can be chained.
        /// </summary>
        public static SKPaint SetAlphaMatrixEffect(this SKPaint paint, float alpha)
        {
            if (alpha != 1.0f)
            {
                var colorMatrix = new float[]
                {
                    1,0,0,0,0,
                    0,1,0,0,0,
                    0,0,1,0,0,
                    0,0,0,alpha,0,
                };
                paint.ColorFilter = SKColorFilter.CreateColorMatrix(colorMatrix);
            }
            return paint;
        }

        public static SKColor ToSkColor(this Color color)
        {
            return new SKColor(color.R, color.G, color.B, color.A);
        }
        /// <summary>
        /// Scales 0–255 channels into 0–1 floats: 255 becomes 1.0 and 128 about 0.502.
        /// </summary>
        public static PdfColorF ToColorF(this Color color)
        {
            return new PdfColorF(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
        }
        /// <summary>
        /// Reads X, Y, Z and W as red, green, blue and alpha in the 0–1 range and scales them back
        /// to bytes, the reverse of ToColorF.
        /// </summary>
        public static SKColor ToSkColor(this PdfColorF color)
        {
            return new SKColor(PdfMathUtils.ToByte(color.X * 255), PdfMathUtils.ToByte(color.Y * 255), PdfMathUtils.ToByte(color.Z * 255), PdfMathUtils.ToByte(color.W * 255));
        }
        public static SKPoint ToSkPoint(this PointF point)
        {
            return new SKPoint(point.X, point.Y);
        }
    }
}
