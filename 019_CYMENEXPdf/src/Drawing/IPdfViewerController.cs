/*
 * Host contract through which viewer logic drives the surrounding UI control. Viewer code calls it
 * to map document positions to client points, scroll and change pages, manage editors and
 * tooltips, show menus and dialogs, confirm links and attachments, and fetch annotation defaults.
 * The Raise members forward selection, annotation, reply and form-field notifications to the host.
 * The bool-returning ones carry the host's answer for the Creating, Changing, Deleting and Showing
 * steps. It also extends the printing callbacks and exposes view state such as zoom, DPI scale,
 * current page and read-only mode.
 */
using System;
using System.Drawing;
using System.Threading;
using CYMENEX.Drawing;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing
{
    public interface IPdfViewerController : IPdfPrintingCallbackProvider
    {
        /// <summary>
        /// Converts a position inside the document to a point in the control's client coordinates.
        /// </summary>
        PdfPoint GetClientPoint(PdfDocumentPosition position);

        /// <summary>
        /// Scrolls so the given bounds on the page become visible, placing them in the center when
        /// inCenter is true.
        /// </summary>
        void EnsureVisible(int pageIndex, PdfRectangle bounds, bool inCenter);

        void SynchronizeWithMousePosition();
        void ResetCursorToLastCommonCursor();

        void CloseEditor();
        void CommitEditor();

        /// <summary>
        /// Selection is reported in three stages, each carrying the document position reached at
        /// that moment.
        /// </summary>
        void RaiseSelectionStartedEvent(PdfDocumentPosition position);
        void RaiseSelectionContinuedEvent(PdfDocumentPosition position);
        void RaiseSelectionEndedEvent(PdfDocumentPosition position);

        bool RaiseAnnotationCreatingEvent(IPdfViewerAnnotationBuilder builder);
        void RaiseAnnotationCreatedEvent(IPdfViewerAnnotation info);

        void RaiseAnnotationChangedEvent(IPdfViewerAnnotation info);
        /// <summary>
        /// Receives both the old and the new state so the host can compare them; the bool is the
        /// host's response.
        /// </summary>
        bool RaiseAnnotationChangingEvent(IPdfViewerAnnotation oldState, IPdfViewerAnnotation newState);

        void RaiseAnnotationGotFocusEvent(IPdfViewerAnnotation info);
        void RaiseAnnotationLostFocusEvent(IPdfViewerAnnotation info);

        bool RaiseAnnotationDeletingEvent(IPdfViewerAnnotation info);
        void RaiseAnnotationDeletedEvent(IPdfViewerAnnotation info);

        void RaiseFormFieldGotFocus(string fieldName);
        void RaiseFormFieldLostFocus(string fieldName);

        /// <summary>
        /// The bool is the host's response before an editor for the named field and its current
        /// value is shown.
        /// </summary>
        bool RaiseFormFieldEditorShowing(string fieldName, object fieldValue);
        void RaiseFormFieldEditorShown(string fieldName, object fieldValue);

        void RaiseFormFieldValueChanging(PdfInteractiveFormFieldValueChangingEventArgs e);
        void RaiseFormFieldValueChanged(PdfInteractiveFormFieldValueChangedEventArgs e);

        void RaiseReplyCreatedEvent(IPdfViewerReply info);
        void RaiseReplyChangedEvent(IPdfViewerReply info);
        void RaiseReplyDeletedEvent(IPdfViewerReply info);

        void ShowDocumentPosition(PdfTarget target);
        void GoToPreviousPage();
        void GoToNextPage();
        void GoToFirstPage();
        void GoToLastPage();
        void ShowTooltip(PdfToolTipSettings tooltipSettings);
        void HideTooltip();
        DXBitmap GetEditorBitmap(PdfEditorSettings settings);
        /// <summary>
        /// Launches a file through the host with the given parameters; the bool reports the host's
        /// outcome.
        /// </summary>
        bool ShellExecute(string filePath, string defaultDictionary, string parameters);
        bool OpenDocument(string documentPath, PdfTarget target, bool openInNewWindow);

        bool PromptURIConfirmation(Uri uri);
        bool PromptFileAttachmentConfirmation(PdfFileAttachment attachment);

        void StartTrustedProcess(string appName);

        string SaveFileAttachment(PdfFileAttachment attachment);

        /// <summary>
        /// One default-settings getter per annotation kind; text markup variants are selected by
        /// type, and squares and circles share one settings type.
        /// </summary>
        public PdfMarkupAnnotationDefaultSettings GetTextMarkupAnnotationSettings(PdfTextMarkupAnnotationType type);
        PdfStickyNoteDefaultSettings GetStickyNoteAnnotationSettings();
        PdfInkAnnotationDefaultSettings GetInkAnnotationSettings();
        PdfShapeAnnotationDefaultSettings GetSquareAnnotationSettings();
        PdfShapeAnnotationDefaultSettings GetCircleAnnotationSettings();
        PdfFreeTextAnnotationDefaultSettings GetFreeTextAnnotationSettings();

        void ShowPopupMenu(PdfPopupMenuContext context);
        /// <summary>
        /// The callback lets the shown editor post, validate or hide its value.
        /// </summary>
        void ShowEditor(PdfEditorSettings editorSettings, IPdfViewerValueEditingCallBack editorCallback);

        void ShowCommentEditor(IPdfDocumentCommentViewModel comment);
        void ShowPrintDialog();
        bool ShowMarkupAnnotationPropertiesDialog(ViewModel.IPdfMarkupAnnotationPropertiesFormViewModel viewModel);

        event EventHandler CurrentPageIndexChanged;
        event EventHandler EnsureVisibleCompleted;

        bool ReadOnly { get; }

        bool SupportsRotatedEditors { get; }
        bool SupportsSemiTransparentEditors { get; }
        bool ResetSearchOnPageChange { get; }

        int CurrentPageIndex { get; }

        Native.PdfViewerTool ViewerTool { get; }
        /// <summary>
        /// Lets callers post work back to the host's synchronization context.
        /// </summary>
        SynchronizationContext SynchronizationContext { get; }

        string DocumentFilePath { get; }
        bool ShowPrintStatusDialog { get; }
        Color SelectionColor { get; }

        float DpiScale { get; }
        float ZoomFactor { get; }

        /// <summary>
        /// Invalidation requests for the main view, one thumbnail page and the selection.
        /// </summary>
        void InvalidateView();
        void InvalidateThumbnailsPage(int pageIndex);
        void UpdateSelection();
    }
}
