/*
 * Gives comment code document and viewer state and a way to report selection changes.
 */
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing;

public interface IPdfDocumentCommentController {
    PdfDocumentState DocumentState { get; }
    IPdfViewerController ViewerController { get; }

    void NotifySelectedCommentChanged(IPdfAnnotationStateComment comment);
}
