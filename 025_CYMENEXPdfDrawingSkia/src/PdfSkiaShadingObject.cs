/*
 * Graphics command that paints a shading. Its box comes from the shading's bounding box and its
 * opacity from the non-stroking alpha constant. Render hands the shading and the state's
 * transformation matrix to the interpreter.
 */
using CYMENEX.Pdf;
using CYMENEX.Pdf;
using CYMENEX.Pdf.Native;
using SkiaSharp;

namespace CYMENEX.Pdf.Drawing.Skia
{
    /// <summary>
    /// Represents a command that draws a shading object.
    /// </summary>
    internal class PdfSkiaShadingObject : GraphicsObject
    {
        private readonly PdfShading shading;

        public override float Alpha { get; }

        public override void Render(SKCanvas canvas, PdfSkiaInterpreter interpreter)
        {
            interpreter.DrawShading(shading, this.GraphicsState.TransformationMatrix, false);
        }

        public PdfSkiaShadingObject(PdfShading shading, PdfGraphicsState graphicsState) : base(shading.BoundingBox, graphicsState)
        {
            this.shading = shading;
            this.Alpha = (float)graphicsState.NonStrokingAlphaConstant;
        }
    }
}
