/*
 * Abstracts the surface a PDF page is painted onto, so rendering code can issue transforms, fills,
 * images, gradients and shading meshes without depending on one graphics backend.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CYMENEX.Drawing;

namespace CYMENEX.Pdf.Drawing;

public interface INativeRenderer {
    InterpolationMode InterpolationMode { get; set; }
    SmoothingMode SmoothingMode { get; set; }

    void Clear(Color color);
    void TranslateTransform(float locationX, float locationY);
    void RotateTransform(float value);
    void PerformIsolatedOperation(Action action);
    void FillRectangle(Color color, Rectangle rectangle);
    void DrawCircle(Color color, float x, float y, float diameter);
    void FillPath(Color color, DXGraphicsPath graphicsPath);
    /// <summary>
    /// Raw pixel data is described by width, height and stride, where stride is the byte length of
    /// one row and can exceed width times bytes per pixel because of row padding.
    /// </summary>
    void DrawImage(byte[] bitmapData, int bitmapWidth, int bitmapHeight, int stride, Point offset);
    void DrawWithPalette(int bitmapWidth, int bitmapHeight, Color[] pallete, Action<INativeRenderer> action);

    void DrawNonlinearGradientLine(byte[] brushBitmapData, int brushBitmapWidth, int stride, PdfTransformationMatrix brushMatrix, PointF startPoint, PointF endPoint, float gradientBrushPenWidth);
    void FillTriangles(PdfRenderingTriangle[] triangles);
    void FillPatches(System.Collections.Generic.IList<PdfTensorProductBezierSurfaceInfo> patches, PdfRectangle bbox);
    void DrawGradient(ColorBlend blend, PointF centerPoint, float radius);
}
