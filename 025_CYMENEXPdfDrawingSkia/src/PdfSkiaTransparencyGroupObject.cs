/*
 * Graphics command that draws a transparency group form. Its box comes from the form's BBox and
 * its opacity from the non-stroking alpha constant, and an isolated group forces a separate layer.
 * Render passes the form to the interpreter with a graphics state cloned for group rendering.
 */
using CYMENEX.Pdf;
using CYMENEX.Pdf;
using CYMENEX.Pdf.Native;
using SkiaSharp;

namespace CYMENEX.Pdf.Drawing.Skia
{
    /// <summary>
    /// Represents a command that draws a transparency group.
    /// </summary>
    internal class PdfSkiaTransparencyGroupObject : GraphicsObject
    {
        private readonly PdfGroupForm form;

        public override float Alpha { get; }

        public override bool ForceRenderToSeparateLayer { get; }

        public PdfSkiaTransparencyGroupObject(PdfGroupForm form, PdfGraphicsState graphicsState) : base(form.BBox, graphicsState)
        {
            this.form = form;
            this.Alpha = (float)graphicsState.NonStrokingAlphaConstant;
            this.ForceRenderToSeparateLayer = form.Group.Isolated;
        }

        public override void Render(SKCanvas canvas, PdfSkiaInterpreter interpreter)
        {
            interpreter.RenderForm(form, this.GraphicsState.CloneForTransparencyGroupRendering());
        }
    }
}
