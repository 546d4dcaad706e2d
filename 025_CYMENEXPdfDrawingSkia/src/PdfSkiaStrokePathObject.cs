/*
 * Graphics command that strokes a path with a brush. Its bounding box is enlarged by the graphics
 * state's line width, while the stroke itself uses the width passed in. Render updates the
 * interpreter's matrix and then delegates to the brush.
 */
using CYMENEX.Pdf;
using CYMENEX.Pdf.Native;
using SkiaSharp;

namespace CYMENEX.Pdf.Drawing.Skia
{
    internal class PdfSkiaStrokePathObject : PdfSkiaPathObject
    {
        private readonly float lineWidth;

        public PdfSkiaStrokePathObject(PdfSkiaBrush brush, SkiaPathWrapper path, PdfGraphicsState graphicsState, float lineWidth) :
            base(path, graphicsState.LineWidth, brush, graphicsState)
        {
            this.lineWidth = lineWidth;
        }

        public override void Render(SKCanvas canvas, PdfSkiaInterpreter interpreter)
        {
            interpreter.UpdateMatrix();
            Brush.StrokePath(canvas, interpreter, Path, lineWidth, GraphicsState);
        }
    }
}
