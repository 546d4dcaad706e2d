/*
 * Base class for drawable path commands. It holds a Skia path, a brush and a new SKPaint, and
 * reports a bounding box enlarged by the given extent on every side. Subclasses supply Render;
 * Dispose frees the path and the paint, but not the brush.
 */
using CYMENEX.Pdf;
using CYMENEX.Pdf.Native;
using SkiaSharp;

namespace CYMENEX.Pdf.Drawing.Skia
{
    internal abstract class PdfSkiaPathObject : GraphicsObject
    {
        /// <summary>
        /// Pads the path's Skia bounds by extend on each side, so a stroke that reaches past the
        /// geometry still falls inside the box.
        /// </summary>
        private static PdfRectangle GetBBox(SkiaPathWrapper path, double extend)
        {
            var bbox = path.Path.Bounds;
            return new PdfRectangle(bbox.Left - extend, bbox.Top - extend, bbox.Right + extend, bbox.Bottom + extend);
        }

        /// <summary>
        /// When there is no brush, layered rendering is allowed.
        /// </summary>
        public override bool SupportRenderingWithLayer => Brush?.SupportAutoTiling ?? true;

        protected SkiaPathWrapper Path { get; }

        protected SKPaint Paint { get; }

        protected PdfSkiaBrush Brush { get; }

        public override float Alpha { get; }

        protected PdfSkiaPathObject(SkiaPathWrapper path, double bboxExtend, PdfSkiaBrush brush, PdfGraphicsState graphicsState)
            : base(GetBBox(path, bboxExtend), graphicsState)
        {
            Path = path;
            Brush = brush;
            Paint = new SKPaint();
            // When there is no brush, the command is fully opaque.
            Alpha = brush == null ? 1 : brush.Alpha;
        }

        public override void Dispose()
        {
            Path.Dispose();
            Paint.Dispose();
        }
    }
}
