/*
 * Graphics object that, when rendered, refreshes the interpreter's matrix and fills its path with
 * its brush; with no brush it draws nothing.
 */
namespace CYMENEX.Pdf.Drawing.Skia
{
    using CYMENEX.Pdf.Native;
    using SkiaSharp;

    internal class PdfSkiaFillPathObject : PdfSkiaPathObject
    {
        public PdfSkiaFillPathObject(PdfSkiaBrush brush, SkiaPathWrapper path, PdfGraphicsState graphicsState)
            : base(path, 0, brush, graphicsState)
        {
        }

        public override void Render(SKCanvas canvas, PdfSkiaInterpreter interpreter)
        {
            interpreter.UpdateMatrix();
            this.Brush?.FillPath(canvas, interpreter, this.Path);
        }
    }
}
