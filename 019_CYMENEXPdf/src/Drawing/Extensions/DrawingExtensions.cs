/*
 * Converts PDF page sizes into GDI+ pixel sizes, either by a scale factor or fitted inside a
 * maximum box, and adds small point-arithmetic and rectangle-drawing helpers.
 */
using CYMENEX.Pdf.Native;
using System;
using System.Drawing;

namespace CYMENEX.Pdf.Drawing.Extensions;

internal static class DrawingExtensions {
    public static Size ToGDISizeI(this PdfSize size, float scale = 1) {
        // Convert.ToInt32 rounds to the nearest integer, and each side is kept at least 1, so a
        // 0.4-wide page gives width 1.
        return new Size(Math.Max(1, Convert.ToInt32(size.Width * scale)), Math.Max(1, Convert.ToInt32(size.Height * scale)));
    }
    public static Size ToGDISizeI(this PdfSize size, Size maximumSize) {
        // Taking the smaller ratio keeps the aspect ratio and fits both maximum sides.
        return ToGDISizeI(size, Math.Min(maximumSize.Width / (float)PdfMathUtils.Max(1d, size.Width), maximumSize.Height / (float)PdfMathUtils.Max(1d, size.Height)));
    }
    public static SizeF ToGDISizeF(this PdfSize size, float scale = 1f) {
        // Sides are floored at 1 but not rounded.
        return new SizeF((float)Math.Max(1d, size.Width * scale), (float)Math.Max(1d, size.Height * scale));
    }
    public static PointF Div(this PointF point, float value) {
        return new PointF(point.X / value, point.Y / value);
    }
    public static PointF Mul(this PointF point, float value) {
        return new PointF(point.X * value, point.Y * value);
    }
    public static void DrawRectangle(this Graphics graphics, Pen pen, RectangleF rectangle) {
        graphics.DrawRectangle(pen, rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
    }
}
