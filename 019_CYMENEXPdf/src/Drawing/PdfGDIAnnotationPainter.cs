/*
 * Paints PDF annotations by sending bitmap and form drawing to a PdfViewerCommandInterpreter. The
 * interpreter and the annotation states come from the constructor and are reused by every draw
 * call. Plain drawing passes each state to the inherited DrawAnnotationState with no highlight.
 * Viewer drawing, when a controller is given, first tries a PdfAnnotationStatePainter for each
 * state and falls back to the inherited drawing with the highlight color if that fails. The two
 * overrides carry a transformation for bitmaps and forms through to the interpreter.
 */
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Pdf.Native;
using System.Collections.Generic;

namespace CYMENEX.Pdf.Drawing
{
    public class PdfGDIAnnotationPainter : PdfAnnotationPainter
    {
        #region Fields

        private readonly PdfViewerCommandInterpreter interpreter;
        /// <summary>
        /// Enumerated afresh on each draw call, so a lazily built sequence is evaluated again each
        /// time.
        /// </summary>
        private readonly IEnumerable<IPdfAnnotationState> annotationsStates;

        #endregion
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfGDIAnnotationPainter"/> class.
        /// </summary>
        /// <param name="interpreter">The command interpreter.</param>
        /// <param name="renderMode">The rendering mode.</param>
        /// <param name="annotationsStates">The annotations states.</param>
        /// <param name="viewState">The optional content visibility.</param>
        public PdfGDIAnnotationPainter(PdfViewerCommandInterpreter interpreter, PdfRenderMode renderMode,
            IEnumerable<IPdfAnnotationState> annotationsStates, PdfOptionalContentVisibility viewState) : base(renderMode, viewState)
        {
            this.interpreter = interpreter;
            this.annotationsStates = annotationsStates;
        }


        #region PdfAnnotationPainter Members

        /// <summary>
        /// A null highlight color means states are painted without highlighting.
        /// </summary>
        public void DrawAnnotations()
        {
            foreach (IPdfAnnotationState state in annotationsStates)
                DrawAnnotationState(state, null);
        }

        /// <summary>
        /// Draws the viewer annotations.
        /// </summary>
        /// <param name="highlightColor">Highligh color.</param>
        /// <param name="controller">The controller.</param>
        public void DrawViewerAnnotations(PdfRgbaColor highlightColor, IPdfViewerController controller)
        {
            // Without a controller, viewer drawing is the same as DrawAnnotations, and
            // highlightColor is ignored.
            if (controller != null)
            {
                // One painter is built per call and shared by all the states in the loop.
                PdfAnnotationStatePainter painter = new PdfAnnotationStatePainter(this, RenderMode, controller,
                    highlightColor);
                foreach (var state in annotationsStates)
                {
                    // Any exception from the state painter is swallowed for that state only. The
                    // state is then redrawn through the inherited path with the highlight, and the
                    // loop continues with the next state.
                    try
                    {
                        painter.DrawAnnotationState(state);
                    }
                    catch
                    {
                        DrawAnnotationState(state, highlightColor);
                    }
                }
            }
            else
                DrawAnnotations();
        }


        protected override void DrawBitmap(PdfTransformationMatrix matrix, PdfEditorSettings settings,
            IPdfViewerController controller, PdfRectangle annotationRect)
        {
            // Whenever the editor image cannot be taken as a System.Drawing.Bitmap, the cast gives
            // null and nothing is drawn.
            var bitmap = SystemDrawingConverter.UnwrapImage(controller.GetEditorBitmap(settings), true) as System.Drawing.Bitmap;
            if (bitmap is not null)
            {
                // Saving and restoring around the matrix update keeps the annotation's
                // transformation from affecting later drawing through the same interpreter.
                interpreter.SaveGraphicsState();
                interpreter.UpdateTransformationMatrix(matrix);
                interpreter.DrawBitmap(bitmap, annotationRect);
                interpreter.RestoreGraphicsState();
            }
        }

        protected override void DrawForm(PdfTransformationMatrix matrix, PdfForm form)
        {
            interpreter.DrawForm(matrix, form);
        }
        
        #endregion
    }
}
