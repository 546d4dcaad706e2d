/*
 * Connects the shared annotation painting logic to a Skia interpreter by forwarding the two
 * drawing hooks the base class calls to that interpreter.
 */
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing.Skia {

    public class PdfSkiaAnnotationPainter : PdfAnnotationPainter {

        private readonly PdfSkiaInterpreter interpreter;

        public PdfSkiaAnnotationPainter(PdfRenderMode renderMode, PdfSkiaInterpreter interpreter, PdfOptionalContentVisibility viewState)
            : base(renderMode, viewState) {
            this.interpreter = interpreter;
        }

        protected override void DrawBitmap(PdfTransformationMatrix matrix, PdfEditorSettings settings, IPdfViewerController controller, PdfRectangle annotationRect) {
            // Bitmap requests are drawn by the interpreter as a combo box, using the annotation
            // rectangle and the editor settings.
            this.interpreter.DrawComboBox(matrix, settings, controller, annotationRect);
        }

        /// <summary>
        /// The form is drawn through the interpreter typed as its PdfCommandInterpreter base.
        /// </summary>
        protected override void DrawForm(PdfTransformationMatrix matrix, PdfForm form) {
            ((PdfCommandInterpreter)this.interpreter).DrawForm(matrix, form);
        }

    }

}
