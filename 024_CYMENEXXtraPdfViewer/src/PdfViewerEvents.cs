/*
 * Argument classes for the viewer's events. Each one is built through an internal constructor, so
 * handlers receive instances and never create them. Classes derived from CancelEventArgs let a
 * handler veto the action through Cancel. Some also carry a Handled flag, a replaceable NewValue,
 * or dialog placement values the handler may change before the dialog is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Pdf;
using CYMENEX.XtraBars;

namespace CYMENEX.XtraPdfViewer {
    /// <summary>
    /// Cancel starts false through the CancelEventArgs default constructor; the builder is fixed at
    /// construction.
    /// </summary>
    public class PdfAnnotationCreatingEventArgs : CancelEventArgs {
        public IPdfViewerAnnotationBuilder Builder { get; }
        internal PdfAnnotationCreatingEventArgs(IPdfViewerAnnotationBuilder builder) {
            Builder = builder;
        }
    }
    public class PdfFileAttachmentOpeningEventArgs : CancelEventArgs {
        readonly PdfFileAttachment fileAttachment;
        /// <summary>
        /// Separate from Cancel and reset to false in the constructor; the handler sets it.
        /// </summary>
        bool handled;

        public PdfFileAttachment FileAttachment { get { return fileAttachment; } }
        public bool Handled { get { return handled; } set { handled = value; } }

        internal PdfFileAttachmentOpeningEventArgs(PdfFileAttachment attachment) {
            fileAttachment = attachment;
            handled = false;
        }
    }
    public class PdfDocumentClosingEventArgs : CancelEventArgs {
        /// <summary>
        /// Set once at construction; a handler can read it when deciding whether to set Cancel.
        /// </summary>
        readonly bool isDocumentModified;

        public bool IsDocumentModified { get { return isDocumentModified; } }

        internal PdfDocumentClosingEventArgs(bool isDocumentModified) {
            this.isDocumentModified = isDocumentModified;
        }
    }
    public class PdfFindDialogVisibilityChangedEventArgs : EventArgs {
        readonly bool visible;
        public bool Visible { get { return visible; } }

        internal PdfFindDialogVisibilityChangedEventArgs(bool visible) {
            this.visible = visible;
        }
    }

    /// <summary>
    /// A read-only snapshot of the field name and its old and new values.
    /// </summary>
    public class PdfFormFieldValueChangedEventArgs : EventArgs {
        readonly string fieldName;
        readonly object oldValue;
        readonly object newValue;

        public string FieldName { get { return fieldName; } }
        public object OldValue { get { return oldValue; } }
        public object NewValue { get { return newValue; } }

        internal PdfFormFieldValueChangedEventArgs(string fieldName, object oldValue, object newValue) {
            this.fieldName = fieldName;
            this.oldValue = oldValue;
            this.newValue = newValue;
        }
    }
    /// <summary>
    /// Unlike the changed variant, NewValue has a setter, so a handler can replace the value that
    /// will be used or set Cancel. OldValue stays fixed.
    /// </summary>
    public class PdfFormFieldValueChangingEventArgs : CancelEventArgs {
        readonly string fieldName;
        readonly object oldValue;
        object newValue;

        public string FieldName { get { return fieldName; } }
        public object OldValue { get { return oldValue; } }
        public object NewValue { get { return newValue; } set { newValue = value; } }

        internal PdfFormFieldValueChangingEventArgs(string fieldName, object oldValue, object value) {
            this.fieldName = fieldName;
            this.oldValue = oldValue;
            this.newValue = value;
        }
    }

    public class PdfNavigationPaneVisibilityChangedEventArgs : EventArgs {
        readonly PdfNavigationPaneVisibility navigationPaneVisibility;
        readonly PdfNavigationPaneVisibility previousNavigationPaneVisibility;

        public PdfNavigationPaneVisibility NavigationPaneVisibility { get { return navigationPaneVisibility; } }
        public PdfNavigationPaneVisibility PreviousNavigationPaneVisibility { get { return previousNavigationPaneVisibility; } }

        /// <summary>
        /// The constructor takes the previous visibility first and the new one second, the reverse
        /// of the property order.
        /// </summary>
        internal PdfNavigationPaneVisibilityChangedEventArgs(PdfNavigationPaneVisibility previousNavigationPaneVisibility, PdfNavigationPaneVisibility navigationPaneVisibility) {
            this.previousNavigationPaneVisibility = previousNavigationPaneVisibility;
            this.navigationPaneVisibility = navigationPaneVisibility;
        }
    }
    /// <summary>
    /// Each instance creates its own PdfPrinterSettings. FormStartPosition starts as
    /// WindowsDefaultLocation, while location and sizes start empty. Handlers can change the
    /// placement, but MinimumFormSize can be set only inside the assembly.
    /// </summary>
    public class PdfPageSetupDialogShowingEventArgs : EventArgs {
        readonly PdfPrinterSettings printerSettings;
        FormStartPosition formStartPosition = FormStartPosition.WindowsDefaultLocation;
        Point formLocation;
        Size formSize;
        Size minimumFormSize;

        public PdfPrinterSettings PrinterSettings { get { return printerSettings; } }
        public FormStartPosition FormStartPosition { get { return formStartPosition; } set { formStartPosition = value; } }
        public Point FormLocation { get { return formLocation; } set { formLocation = value; } }
        public Size FormSize { get { return formSize; } set { formSize = value; } }
        public Size MinimumFormSize { get { return minimumFormSize; } internal set { minimumFormSize = value; } }

        internal PdfPageSetupDialogShowingEventArgs() {
            printerSettings = new PdfPrinterSettings();
        }
    }
    /// <summary>
    /// Exposes the item links handlers edit. The obsolete Menu property is non-null only when the
    /// PopupMenu constructor was used.
    /// </summary>
    public class PdfPopupMenuShowingEventArgs : EventArgs {
        readonly BarItemLinkCollection itemLinks;
        readonly PopupMenu menu;
        readonly PdfPopupMenuKind popupMenuKind;

        public BarItemLinkCollection ItemLinks { get { return itemLinks; } }
        public PdfPopupMenuKind PopupMenuKind { get { return popupMenuKind; } }

        [Obsolete("Use the ItemLinks property instead.")]
        public PopupMenu Menu { get { return menu; } }

        internal PdfPopupMenuShowingEventArgs(BarItemLinkCollection itemLinks, PdfPopupMenuKind popupMenuKind) {
            this.itemLinks = itemLinks;
            this.popupMenuKind = popupMenuKind;
        }
        /// <summary>
        /// Takes ItemLinks from the menu before the body runs, so a null menu throws a
        /// NullReferenceException before any field is set.
        /// </summary>
        internal PdfPopupMenuShowingEventArgs(PopupMenu menu, PdfPopupMenuKind popupMenuKind)
            : this(menu.ItemLinks, popupMenuKind) {
            this.menu = menu;
        }
    }
    public class PdfReferencedDocumentOpeningEventArgs : CancelEventArgs {
        readonly string documentFilePath;
        readonly bool openInNewWindow;

        public string DocumentFilePath { get { return documentFilePath; } }
        public bool OpenInNewWindow { get { return openInNewWindow; } }

        internal PdfReferencedDocumentOpeningEventArgs(string documentFilePath, bool openInNewWindow)
            : base(false) {
            this.documentFilePath = documentFilePath;
            this.openInNewWindow = openInNewWindow;
        }
    }
    /// <summary>
    /// Carries the two scroll coordinates as floats, fixed at construction.
    /// </summary>
    public class PdfScrollPositionChangedEventArgs : EventArgs {
        readonly float horizontalPosition;
        readonly float verticalPosition;
        public float HorizontalPosition { get { return horizontalPosition; } }
        public float VerticalPosition { get { return verticalPosition; } }

        internal PdfScrollPositionChangedEventArgs(float horizontalPosition, float verticalPosition) {
            this.horizontalPosition = horizontalPosition;
            this.verticalPosition = verticalPosition;
        }
    }
    public class PdfSelectionEventArgs : EventArgs {
        readonly PdfDocumentPosition documentPosition;
        public PdfDocumentPosition DocumentPosition { get { return documentPosition; } }

        internal PdfSelectionEventArgs(PdfDocumentPosition documentPosition) {
            this.documentPosition = documentPosition;
        }
    }
    public class PdfUriOpeningEventArgs : CancelEventArgs {
        readonly Uri uri;
        bool handled;

        public Uri Uri { get { return uri; } }
        public bool Handled { get { return handled; } set { handled = value; } }

        internal PdfUriOpeningEventArgs(Uri uri)
            : base(false) {
            this.uri = uri;
            this.handled = false;
        }
    }
    /// <summary>
    /// Pairs the zoom factor with the zoom mode, both fixed at construction.
    /// </summary>
    public class PdfZoomChangedEventArgs : EventArgs {
        readonly float zoomFactor;
        readonly PdfZoomMode zoomMode;

        public float ZoomFactor { get { return zoomFactor; } }
        public PdfZoomMode ZoomMode { get { return zoomMode; } }

        internal PdfZoomChangedEventArgs(float zoomFactor, PdfZoomMode zoomMode) {
            this.zoomFactor = zoomFactor;
            this.zoomMode = zoomMode;
        }
    }
}
