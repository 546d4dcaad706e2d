/*
 * Graphics object that draws a bitmap obtained from the viewer controller's editor into its
 * bounding box on the Skia canvas. It first sets the interpreter's matrix to the one captured at
 * construction. Its alpha is fixed at one.
 */
namespace CYMENEX.Pdf.Drawing.Skia
{
    using CYMENEX.Drawing;
    using CYMENEX.Drawing.Internal;
    using CYMENEX.Pdf;
    using CYMENEX.Pdf.Native;
    using SkiaSharp;

    internal class PdfSkiaComboBoxObject : GraphicsObject
    {
        private readonly PdfTransformationMatrix matrix;
        private readonly PdfEditorSettings settings;
        private readonly IPdfViewerController controller;
        private readonly PdfRectangle boundingBox;

        #region Properties

        public override float Alpha => 1.0f;

        #endregion

        #region PdfSkiaComboBoxObject Members

        public PdfSkiaComboBoxObject(PdfTransformationMatrix matrix, PdfEditorSettings settings, IPdfViewerController controller, 
                                     PdfRectangle boundingBox, PdfGraphicsState graphicsState)
            : base(boundingBox, graphicsState)
        {
            this.matrix = matrix;
            this.settings = settings;
            this.controller = controller;
            this.boundingBox = boundingBox;
        }

        #endregion

        #region GraphicsObject Members

        public override void Render(SKCanvas canvas, PdfSkiaInterpreter interpreter)
        {
            // The matrix is updated even when the controller returns no bitmap, so the canvas
            // transform is the same either way. The bitmap is disposed after drawing.
            using (var bitmap = this.controller.GetEditorBitmap(this.settings))
            {
                interpreter.UpdateMatrix(this.matrix);
                if (bitmap != null)
                {
                    using (var bitmapData = bitmap.GetBitmapData(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), DXImageLockMode.ReadOnly, bitmap.PixelFormat))
                    {
                        // The SKBitmap reads the locked pixels as 32-bit BGRA with unpremultiplied
                        // alpha. It is disposed before the lock is released, so the pointer it
                        // uses stays valid for the whole draw.
                        using (var skBitmap = new SKBitmap(bitmap.Width, bitmap.Height, SKColorType.Bgra8888, SKAlphaType.Unpremul))
                        {
                            skBitmap.SetPixels(bitmapData.DataPointer);
                            // The whole bitmap is scaled to fill the bounding box.
                            canvas.DrawBitmap(skBitmap, this.boundingBox.ToSKRect());
                        }
                    }
                }
            }
        }

        #endregion
    }
}
