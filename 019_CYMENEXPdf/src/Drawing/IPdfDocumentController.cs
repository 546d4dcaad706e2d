/*
 * Defines the document-level controller through which a viewer reaches pages and shared state,
 * tracks the focused and selected annotation, and issues editing and interaction commands; its
 * owner must dispose it.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing;

public interface IPdfDocumentController : IDisposable {
    IReadOnlyList<IPdfPageController> Pages { get; }
    PdfDocumentState DocumentState { get; }
    PdfSelectionState SelectionState { get; }
    IPdfViewerController ViewerController { get; }
    PdfCursor CurrentCursor { get; }
    IPdfAnnotationController FocusedAnnotation { get; set; }
    IPdfAnnotationController SelectedAnnotation { get; set; }
    PdfTabNavigationController TabNavigationController { get; }
    PdfTextSearch TextSearch { get; }

    void AddTextMarkupAnnotation(PdfTextMarkupAnnotationType type);
    void AddStickyNoteAnnotation(PdfDocumentPosition position);

    /// <summary>
    /// The owner passed here is the key that HideToolTip takes to hide the same tooltip.
    /// </summary>
    void ShowToolTip(object owner, PdfToolTipSettings toolTipSettings, int delay);
    void HideToolTip(object owner);
    void ExecuteInteractiveOperation(PdfInteractiveOperation interactiveOperation);
    /// <summary>
    /// Selects an annotation by page index and name, not by controller.
    /// </summary>
    void SelectAnnotation(int pageIndex, string annotationName);
    void ClearContentSelection();
}
