/*
 * Carries one annotation to event handlers; only code in this assembly can construct it, and the
 * stored reference never changes.
 */
using System;
using CYMENEX.Pdf;

namespace CYMENEX.XtraPdfViewer {
    public class PdfAnnotationCreatedEventArgs : EventArgs {
        readonly IPdfViewerAnnotation annotation;
        public IPdfViewerAnnotation Annotation { get { return annotation; } }

        internal PdfAnnotationCreatedEventArgs(IPdfViewerAnnotation annotation) {
            this.annotation = annotation;
        }
    }
}
