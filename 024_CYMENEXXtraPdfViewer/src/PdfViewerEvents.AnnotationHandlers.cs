/*
 * Declares the delegate types for the viewer's annotation events. Each delegate pairs the sender
 * with its own event-args type.
 */
namespace CYMENEX.XtraPdfViewer {
    /// <summary>
    /// Handlers come in pairs whose names end in -ing and -ed for change, creation and deletion,
    /// plus one for focus.
    /// </summary>
    public delegate void PdfAnnotationChangedEventHandler(object sender, PdfAnnotationChangedEventArgs e);
    public delegate void PdfAnnotationChangingEventHandler(object sender, PdfAnnotationChangingEventArgs e);
    public delegate void PdfAnnotationCreatedEventHandler(object sender, PdfAnnotationCreatedEventArgs e);
    public delegate void PdfAnnotationCreatingEventHandler(object sender, PdfAnnotationCreatingEventArgs e);
    public delegate void PdfAnnotationDeletedEventHandler(object sender, PdfAnnotationDeletedEventArgs e);
    public delegate void PdfAnnotationDeletingEventHandler(object sender, PdfAnnotationDeletingEventArgs e);
    public delegate void PdfAnnotationGotFocusEventHandler(object sender, PdfAnnotationGotFocusEventArgs e);
}
