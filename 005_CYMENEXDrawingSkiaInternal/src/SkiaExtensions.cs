/*
 * Converts values between SkiaSharp types and System.Drawing or library-specific types, in both
 * directions, as extension methods. Most methods copy fields one to one. The matrix conversions
 * reorder the six affine coefficients. The image and path helpers reach through a wrapper's
 * Implementation to the Skia object underneath and throw when that object is not a Skia one. The
 * slant mappings fall back to upright for any value they do not name.
 */
using System;
using System.Drawing;

using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Fonts;

using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal
{
    [CLSCompliant(false)]
    public static class SkiaExtensions
    {
        /// <summary>
        /// SKRect holds left, top, right and bottom, while RectangleF wants a location plus a size,
        /// so the size comes from the Skia rect's Width and Height; for example SKRect(10, 20, 40,
        /// 60) becomes RectangleF(10, 20, 30, 40).
        /// </summary>
        public static RectangleF ToRectF(this SKRect rect)
        {
            return new RectangleF(rect.Location.X, rect.Location.Y, rect.Width, rect.Height);
        }

        public static Rectangle ToRect(this SKRectI rect)
        {
            return new Rectangle(rect.Location.X, rect.Location.Y, rect.Width, rect.Height);
        }

        public static PointF ToPointF(this SKPoint point)
        {
            return new PointF(point.X, point.Y);
        }

        public static SizeF ToSizeF(this SKSize size)
        {
            return new SizeF(size.Width, size.Height);
        }

        /// <summary>
        /// Color.FromArgb takes alpha first, then red, green and blue, so the channels are passed
        /// in that order.
        /// </summary>
        public static Color ToColor(this SKColor color)
        {
            return Color.FromArgb(color.Alpha, color.Red, color.Green, color.Blue);
        }

        /// <summary>
        /// The six coefficients go in the order ScaleX, SkewY, SkewX, ScaleY, TransX, TransY.
        /// ToSkMatrix reads them back as A, B, C, D, E, F in the same order, so a matrix converted
        /// there and back keeps every coefficient.
        /// </summary>
        public static DXMatrix ToDXMatrix(this SKMatrix matrix)
        {
            return new DXMatrix(
                matrix.ScaleX,
                matrix.SkewY,
                matrix.SkewX,
                matrix.ScaleY,
                matrix.TransX,
                matrix.TransY);
        }

        /// <summary>
        /// System.Drawing rectangles derive Right and Bottom as X + Width and Y + Height, so
        /// RectangleF(10, 20, 30, 40) becomes edges 10, 20, 40, 60.
        /// </summary>
        public static SKRect ToSkRect(this RectangleF rectangle)
        {
            return new SKRect(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom);
        }

        public static SKRect ToSkRect(this Rectangle rectangle)
        {
            return new SKRect(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom);
        }

        public static SKRectI ToSkRectI(this Rectangle rectangle)
        {
            return new SKRectI(rectangle.Left, rectangle.Top, rectangle.Right, rectangle.Bottom);
        }

        public static SKSize ToSkSize(this SizeF size)
        {
            return new SKSize(size.Width, size.Height);
        }

        public static SKSize ToSkSize(this Size size)
        {
            return new SKSize(size.Width, size.Height);
        }

        public static SKSizeI ToSkSizeI(this Size size)
        {
            return new SKSizeI(size.Width, size.Height);
        }

        public static SKPoint ToSkPoint(this PointF point)
        {
            return new SKPoint(point.X, point.Y);
        }

        public static SKPoint ToSkPoint(this Point point)
        {
            return new SKPoint(point.X, point.Y);
        }

        public static SKPointI ToSkPointI(this Point point)
        {
            return new SKPointI(point.X, point.Y);
        }

        public static SKMatrix ToSkMatrix(this DXMatrix matrix)
        {
            // The SKMatrix constructor takes nine values row by row. Row one is ScaleX, SkewX,
            // TransX from A, C, E, and row two is SkewY, ScaleY, TransY from B, D, F. The last row
            // 0, 0, 1 keeps the matrix affine, and each double is narrowed to float.
            return new SKMatrix((float)matrix.A, (float)matrix.C, (float)matrix.E, (float)matrix.B, (float)matrix.D, (float)matrix.F, 0, 0, 1);
        }

        public static SKColor ToSkColor(this Color color)
        {
            // SKColor takes red, green and blue first and alpha last, the reverse of the ordering
            // used by ToColor.
            return new SKColor(color.R, color.G, color.B, color.A);
        }

        /// <summary>
        /// Only an image whose Implementation is a SkiaBitmap can be converted; any other
        /// implementation throws. The SKImage returned here is disposed by its callers in
        /// SkiaGraphics.
        /// </summary>
        public static SKImage ToSkImage(this DXImage image)
        {
            if (image.Implementation is SkiaBitmap bitmap)
                return SKImage.FromBitmap(bitmap.Unwrap(false));

            throw new ArgumentException("Unable to obtain native image.", nameof(image));
        }

        /// <summary>
        /// Builds a SkiaGraphicsPath from the raw points, point types and fill mode, then returns
        /// the Skia path held inside it.
        /// </summary>
        public static SKPath ToSkPath(this DXGraphicsPathData pathData) =>
            SkiaGraphicsPath.Unwrap(new SkiaGraphicsPath(pathData.PathPoints, pathData.PathTypes, pathData.FillMode));

        /// <summary>
        /// A null path gives null back. A path whose implementation is not Skia-backed throws
        /// instead of being converted.
        /// </summary>
        public static SKPath UnwrapSkPath(this DXGraphicsPath graphicsPath)
        {
            if (graphicsPath == null)
                return null;

            if (graphicsPath.Implementation is SkiaGraphicsPath skiaGraphicsPath)
                return SkiaGraphicsPath.Unwrap(skiaGraphicsPath);

            throw new ArgumentException("Unable to obtain native GraphicsPath.", nameof(graphicsPath));
        }

        /// <summary>
        /// Italic and Oblique map to their Skia counterparts; Upright and any other value map to
        /// Upright. ToDXFontSlant applies the same rule in the other direction.
        /// </summary>
        public static SKFontStyleSlant ToSkFontStyleSlant(this DXFontStyleSlant slant) =>
            slant switch
            {
                DXFontStyleSlant.Italic => SKFontStyleSlant.Italic,
                DXFontStyleSlant.Oblique => SKFontStyleSlant.Oblique,
                _ => SKFontStyleSlant.Upright,
            };

        public static DXFontStyleSlant ToDXFontSlant(this SKFontStyleSlant slant) =>
            slant switch
            {
                SKFontStyleSlant.Italic => DXFontStyleSlant.Italic,
                SKFontStyleSlant.Oblique => DXFontStyleSlant.Oblique,
                _ => DXFontStyleSlant.Upright,
            };
    }
}
