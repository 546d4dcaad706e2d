/*
 * Describes a text markup builder with selected text, a settable style and covered quadrilaterals.
 */
using System.Collections.Generic;

namespace CYMENEX.Pdf;

public interface IPdfViewerTextMarkupAnnotationBuilder : IPdfViewerMarkupAnnotationBuilder, IPdfViewerAnnotationBuilder {
    string SelectedText { get; }
    PdfTextMarkupAnnotationType Style { get; set; }
    IList<PdfQuadrilateral> Quads { get; }
}
