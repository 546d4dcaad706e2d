/*
 * Drawing surface that SVG rendering goes through, covering stroke, fill, images, clipping and
 * transforms, plus text measuring and path creation; it is disposable.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

using CYMENEX.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Native;
using CYMENEX.Utils.Text;

namespace CYMENEX.Utils.Svg {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ISvgGraphics: IDisposable {
        bool IsGdiPlusGraphics { get; }
        SmoothingMode SmoothingMode { get; set; }

        void DrawPath(DXPen pen, IDxGraphicsPath path);
        void FillPath(DXBrush brush, IDxGraphicsPath path);
        void DrawLine(DXPen pen, float x1, float y1, float x2, float y2);
        void DrawImage(DXImage image, RectangleF destRect, RectangleF srcRect);
        /// <summary>
        /// Save returns a value typed only as object, so callers can do nothing with it but pass it
        /// back to Restore.
        /// </summary>
        object Save();
        void Restore(object graphicsState);
        void IntersectClip(IDxGraphicsPath path);
        /// <summary>
        /// default(MatrixOrder) is Prepend, so leaving out the order applies the new step before
        /// the existing transform.
        /// </summary>
        void TranslateTransform(float dx, float dy, MatrixOrder order = default);
        void ScaleTransform(float sx, float sy, MatrixOrder order = default);
        IDxMatrix DxTransform { get; set; }

        SizeF MeasureString(string text, DXFont font);
        IDxGraphicsPath CreatePath();
        float GetFontAscent(DXFont font);
    }


}
