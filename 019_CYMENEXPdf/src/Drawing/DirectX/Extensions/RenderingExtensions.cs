/*
 * Converts the PDF model's points, rectangles, matrices, colors, stroke styles, blend modes and
 * pixel formats into their Direct2D and WIC counterparts, and converts Direct2D matrices and
 * bounds back into PDF types. The methods are stateless extensions, so they can be called in any
 * order. PDF values held as doubles are narrowed to float or rounded to integers on the way into
 * Direct2D.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using CYMENEX.DirectX.Common.Direct2D;
using CYMENEX.DirectX.Common.WIC;
using CYMENEX.DirectX.NativeInterop.Direct2D;

namespace CYMENEX.Pdf.Drawing.DirectX.Extensions;

static class RenderingExtensions
{
    public static D2D_POINT_2F ToD2DPointF(this PdfPoint point) {
        return new D2D_POINT_2F((float)point.X, (float)point.Y);
    }

    public static D2D_POINT_2F ToD2DPointF(this PointF point) {
        return new D2D_POINT_2F(point.X, point.Y);
    }

    /// <summary>
    /// The arguments are passed in the order Left, Bottom, Right, Top, and each double is narrowed
    /// to float.
    /// </summary>
    public static D2D_RECT_F ToD2DRectF(this PdfRectangle rectangle) {
        return new D2D_RECT_F((float)rectangle.Left, (float)rectangle.Bottom, (float)rectangle.Right, (float)rectangle.Top);
    }

    /// <summary>
    /// Floors the left and bottom edges and ceils the right and top edges, so the integer rectangle
    /// grows outward to cover every partly covered pixel. Only left and bottom are clamped at 0.
    /// For example, Left -2.3, Bottom 4.7, Right 10.1 and Top 20.0 become (0, 4, 11, 20).
    /// </summary>
    public static D2D_RECT_U ToD2DRectU(this PdfRectangle rectangle)
    {
        var bottom = (int)Math.Floor(rectangle.Bottom);
        var left = (int)Math.Floor(rectangle.Left);
        return new D2D_RECT_U(Math.Max(0, left), Math.Max(0, bottom), (int)Math.Ceiling(rectangle.Right), (int)Math.Ceiling(rectangle.Top));
    }

    public static D2D_MATRIX_3X2_F ToD2DMatrix(this PdfTransformationMatrix matrix) {
        return new D2D_MATRIX_3X2_F((float)matrix.A, (float)matrix.B, (float)matrix.C, (float)matrix.D, (float)matrix.E, (float)matrix.F);
    }

    /// <summary>
    /// The RGB components come from PdfRGBColorData built from the color, and the caller supplies
    /// alpha separately.
    /// </summary>
    public static D2D1_COLOR_F ToD2DColorF(this PdfColor color, float alpha) {
        var data = new CYMENEX.Pdf.Native.PdfRGBColorData(color);
        return new D2D1_COLOR_F((float)data.R, (float)data.G, (float)data.B, alpha);
    }

    public static D2D1_CAP_STYLE ToD2DLineCap(this PdfLineCapStyle lineCap) {
        // Projecting becomes Square because both extend the stroke by half the line width past the
        // endpoint. Butt and any other value become Flat.
        return lineCap switch
        {
            PdfLineCapStyle.Projecting => D2D1_CAP_STYLE.Square,
            PdfLineCapStyle.Round => D2D1_CAP_STYLE.Round,
            _ => D2D1_CAP_STYLE.Flat
        };
    }

    /// <summary>
    /// Takes the largest width and the largest height of the image, its SMask and its Mask, one
    /// axis at a time. For example, a 100x50 image with an 80x120 SMask gives 100x120.
    /// </summary>
    public static CYMENEX.Pdf.Native.PdfSize GetImageSizeConsideringMasks(this PdfImage image) {
        double width = image.Width;
        double height = image.Height;
        if(image.SMask != null) {
            width = Math.Max(width, image.SMask.Width);
            height = Math.Max(height, image.SMask.Height);
        }
        if(image.Mask != null) {
            width = Math.Max(width, image.Mask.Width);
            height = Math.Max(height, image.Mask.Height);
        }
        return new CYMENEX.Pdf.Native.PdfSize(width, height);
    }

    public static D2D1_LINE_JOIN ToD2DLineJoin(this PdfLineJoinStyle lineJoin) {
        // Miter becomes MiterOrBevel, so Direct2D bevels the join when the miter limit is
        // exceeded. Bevel and any other value become Bevel.
        return lineJoin switch
        {
            PdfLineJoinStyle.Miter => D2D1_LINE_JOIN.MiterOrBevel,
            PdfLineJoinStyle.Round => D2D1_LINE_JOIN.Round,
            _ => D2D1_LINE_JOIN.Bevel
        };
    }

    public static D2D1_BLEND_MODE ToD2DBlendMode(this PdfBlendMode blendMode) {
        // Each listed mode maps to the Direct2D mode of the same name, and every other value takes
        // the Luminosity arm.
        return blendMode switch
        {
            PdfBlendMode.Multiply => D2D1_BLEND_MODE.Multiply,
            PdfBlendMode.Screen => D2D1_BLEND_MODE.Screen,
            PdfBlendMode.Overlay => D2D1_BLEND_MODE.Overlay,
            PdfBlendMode.Darken => D2D1_BLEND_MODE.Darken,
            PdfBlendMode.Lighten => D2D1_BLEND_MODE.Lighten,
            PdfBlendMode.ColorDodge => D2D1_BLEND_MODE.ColorDodge,
            PdfBlendMode.ColorBurn => D2D1_BLEND_MODE.ColorBurn,
            PdfBlendMode.HardLight => D2D1_BLEND_MODE.HardLight,
            PdfBlendMode.SoftLight => D2D1_BLEND_MODE.SoftLight,
            PdfBlendMode.Difference => D2D1_BLEND_MODE.Difference,
            PdfBlendMode.Exclusion => D2D1_BLEND_MODE.Exclusion,
            PdfBlendMode.Hue => D2D1_BLEND_MODE.Hue,
            PdfBlendMode.Saturation => D2D1_BLEND_MODE.Saturation,
            PdfBlendMode.Color => D2D1_BLEND_MODE.Color,
            _ => D2D1_BLEND_MODE.Luminosity
        };
    }

    public static PdfTransformationMatrix ToPdfTransformationMatrix(this D2D_MATRIX_3X2_F matrix) {
        return new PdfTransformationMatrix(matrix.M11, matrix.M12, matrix.M21, matrix.M22, matrix.Dx, matrix.Dy);
    }

    public static PdfRectangle ToPdfRectangle(this D2D_RECT_F rectangle) {
        return new PdfRectangle(new PdfPoint(rectangle.Left, rectangle.Top), new PdfPoint(rectangle.Right, rectangle.Bottom));
    }

    /// <summary>
    /// Direct2D computes the bounds with the matrix applied, and the result is then read back as a
    /// PDF rectangle.
    /// </summary>
    public static PdfRectangle GetPdfBounds(this D2D1Geometry geometry, D2D_MATRIX_3X2_F matrix) {
        return geometry.GetBounds(matrix).ToPdfRectangle();
    }

    /// <summary>
    /// Each side is scaled and then rounded up. For example, a width of 10 at scale 1.25 gives
    /// 12.5, which becomes 13.
    /// </summary>
    public static D2D_SIZE_U GetRoundedSize(this D2D_RECT_U rect, double scaleFactor) {
        return new D2D_SIZE_U((int)Math.Ceiling(rect.Width * scaleFactor), (int)Math.Ceiling(rect.Height * scaleFactor));
    }

    public static Guid ToWICPixelFormat(this CYMENEX.Pdf.Native.PdfPixelFormat pixelFormat) {
        // 8-bit gray and 24-bit RGB map directly, and every other format is treated as 32-bit
        // BGRA.
        return pixelFormat switch
        {
            CYMENEX.Pdf.Native.PdfPixelFormat.Format8bppGray => WICPixelFormats.PixelFormat8bppGray,
            CYMENEX.Pdf.Native.PdfPixelFormat.Format24bppRGB => WICPixelFormats.PixelFormat24bppRGB,
            _ => WICPixelFormats.PixelFormat32bppBGRA
        };
    }
}
