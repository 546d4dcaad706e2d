/*
 * Adds markup state and a factory for a properties form view model.
 */
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing;

public interface IPdfMarkupAnnotationController : IPdfAnnotationController {
    IPdfMarkupAnnotationState MarkupAnnotationState { get; }

    PdfMarkupAnnotationPropertiesFormViewModel CreatePropertiesForm();
}
