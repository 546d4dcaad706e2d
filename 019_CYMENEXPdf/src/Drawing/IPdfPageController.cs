/*
 * Defines a page-level controller that links back to its document controller and lists its
 * annotations.
 */
using System.Collections.Generic;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing;

public interface IPdfPageController {
    PdfDocumentController DocumentController { get; }
    IReadOnlyList<IPdfAnnotationController> Annotations { get; }

    /// <summary>
    /// Each Add method takes a builder for one annotation kind and returns the new annotation's
    /// controller.
    /// </summary>
    IPdfAnnotationController AddTextMarkupAnnotation(IPdfTextMarkupAnnotationBuilder builder);
    IPdfAnnotationController AddStickyNoteAnnotation(IPdfTextAnnotationBuilder builder);
    IPdfAnnotationController AddInkAnnotation(IPdfInkAnnotationBuilder builder);
    IPdfAnnotationController AddSquareAnnotation(IPdfShapeAnnotationBuilder builder);
    IPdfAnnotationController AddCircleAnnotation(IPdfShapeAnnotationBuilder builder);
    IPdfAnnotationController AddFreeTextAnnotation(PdfFreeTextAnnotationBuilder builder);
}
