/*
 * Paints a brush through an image used as a stencil: a filled unit square carries the brush and
 * the image supplies the mask. Render either composites the fill with DstIn against the image or
 * pushes the image onto the interpreter's mask stack around the fill.
 */
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing.Skia {
    internal class ImageMaskObject : GraphicsObject {

        private readonly PdfSkiaFillPathObject fillObject;
        private readonly PdfSkiaImageObject imageObject;

        public override float Alpha => this.fillObject.Alpha;
        /// <summary>
        /// True exactly when Render takes the DstIn path, which multiplies whatever is already
        /// drawn by the image's alpha.
        /// </summary>
        public override bool ForceRenderToSeparateLayer => this.fillObject.SupportRenderingWithLayer;

        public ImageMaskObject(
            PdfImage image,
            PdfSkiaBrush brush,
            PdfGraphicsState graphicsState)
            : base(PdfSkiaImageObject.ImageRectangle, graphicsState) {

            // create a filled rect object
            var path = new SkiaPathWrapper(new PdfGraphicsPath[] { new PdfRectangularGraphicsPath(0, 0, 1, 1) }, true);
            this.fillObject = new PdfSkiaFillPathObject(brush, path, graphicsState);
            this.imageObject = new PdfSkiaImageObject(image, graphicsState.CloneForTransparencyGroupRendering());
        }

        public override void Render(SkiaSharp.SKCanvas canvas, PdfSkiaInterpreter interpreter) {
            if (this.fillObject.SupportRenderingWithLayer) {
                this.fillObject.Render(canvas, interpreter);
                interpreter.RenderWithMask(SkiaSharp.SKBlendMode.DstIn, 1, false, null, this.imageObject, null);
            }
            else {
                interpreter.PushMask(this.imageObject);
                // The finally keeps PushMask and PopMask paired even when drawing the fill throws.
                try {
                    this.fillObject.Render(canvas, interpreter);
                }
                finally {
                    interpreter.PopMask();
                }
            }
        }

        public override void Dispose() {
            base.Dispose();
            this.fillObject.Dispose();
            this.imageObject.Dispose();
        }

    }

}
