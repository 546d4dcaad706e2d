/*
 * Minimal drawing surface that the viewer paints through: clip bounds, smoothing mode, scaled or
 * unscaled image drawing, and path stroke and fill.
 */
using System.Drawing;
using CYMENEX.Drawing;

namespace CYMENEX.Pdf.Drawing
{
    public interface IPdfViewerGraphics
    {
        RectangleF ClipBounds { get; }
        DXSmoothingMode SmoothingMode { get; set; }

        void DrawImage(DXBitmap image, RectangleF rect);
        void DrawImageUnscaled(DXBitmap image, Point point);
        void DrawPath(DXPen pen, DXGraphicsPath path);
        void FillPath(DXBrush brush, DXGraphicsPath path);

    }
}
