/*
 * Defines an exception type for cancelling a save and argument classes for page and document
 * changes, plus an immutable struct that bundles selected content with its type. All the argument
 * values are fixed through internal constructors.
 */
using System;
using System.Drawing;
using System.IO;

namespace CYMENEX.XtraPdfViewer {
    /// <summary>
    /// Adds no members; it builds a plain exception through the base constructor.
    /// </summary>
    public class PdfCancelSaveOperationException : Exception {
        public PdfCancelSaveOperationException()
            : base() {
        }
    }
    public class PdfCurrentPageChangedEventArgs : EventArgs {
        readonly int pageNumber;
        readonly int pageCount;

        public int PageNumber { get { return pageNumber; } }
        public int PageCount { get { return pageCount; } }

        internal PdfCurrentPageChangedEventArgs(int pageNumber, int pageCount) {
            this.pageNumber = pageNumber;
            this.pageCount = pageCount;
        }
    }
    /// <summary>
    /// Carries both a file path and a stream; either may be null, depending on how the document was
    /// supplied.
    /// </summary>
    public class PdfDocumentChangedEventArgs : EventArgs {
        readonly string documentFilePath;
        readonly Stream documentFileStream;

        public string DocumentFilePath { get { return documentFilePath; } }
        public Stream DocumentFileStream { get { return documentFileStream; } }

        internal PdfDocumentChangedEventArgs(string documentFilePath, Stream documentFileStream) {
            this.documentFilePath = documentFilePath;
            this.documentFileStream = documentFileStream;
        }
    }
    /// <summary>
    /// A default instance has null image and text and the zero value of the content type.
    /// </summary>
    public struct PdfSelectionContent {
        readonly PdfSelectionContentType contentType;
        readonly Bitmap image;
        readonly string text;

        public PdfSelectionContentType ContentType { get { return contentType; } }
        public Bitmap Image { get { return image; } }
        public string Text { get { return text; } }

        internal PdfSelectionContent(PdfSelectionContentType contentType, Bitmap image, string text) {
            this.contentType = contentType;
            this.image = image;
            this.text = text;
        }
    }
}
