/*
 * Defines the drawing surface that exporters paint onto, with a clip area and a page unit. It
 * draws text, rotated text, rectangles, lines, paths and images from either a DXImage or a stream.
 * It also returns solid brushes and pens for a given color and an optional width.
 */
using System.Drawing;
using System.IO;
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Export {
    #region IExportGraphics
    public interface IExportGraphics {
        RectangleF ClipBounds{get;set;}
        DXGraphicsUnit PageUnit { get; set; }
        void DrawString(string text, FontInfo fontInfo, Color color, RectangleF bounds, DXStringFormat stringFormat);
        /// <summary>
        /// Unlike DrawString, rotated text takes an integer angle and an integer Rectangle, so the
        /// caller must round fractional bounds first.
        /// </summary>
        void DrawRotatedString(string text, FontInfo fontInfo, Color textColor, int angle, Rectangle textBounds, DXStringFormat stringFormat);
        void FillRectangle(Color color, RectangleF bounds);
        void FillRectangle(DXBrush brush, RectangleF bounds);
        void DrawRectangle(DXPen pen, Rectangle bounds);
        void DrawRectangle(DXPen pen, RectangleF bounds);

        void DrawLine(DXPen pen, PointF start, PointF end);
        void DrawLine(DXPen pen, float x1, float y1, float x2, float y2);
        void DrawLines(DXPen pen, PointF[] points);
        void FillPath(DXBrush brush, DXGraphicsPath path);
        void DrawImage(DXImage image, RectangleF bounds);
        void DrawImage(Stream imageStream, RectangleF rect);
        DXSolidBrush GetCachedSolidBrush(Color color);
        DXPen GetCachedPen(Color color);
        DXPen GetCachedPen(Color color, float width);
    }
    #endregion
}
