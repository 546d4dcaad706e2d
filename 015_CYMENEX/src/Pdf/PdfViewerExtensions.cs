/*
 * Adds saving, form data export and import to any IPdfViewer, working through the document
 * processor helper the viewer returns. Export and import do nothing when there is no helper. They
 * throw InvalidOperationException when the helper has no form data, which means no document is
 * loaded. The file-name overloads wrap the stream and format forms.
 */
using System;
using System.IO;
using CYMENEX.Pdf.Localization;
using CYMENEX.Pdf;

namespace CYMENEX.Pdf {
    public static class PdfViewerExtensions {
        public static PdfDocumentFacade GetDocumentFacade(this IPdfViewer viewer) => viewer.GetDocumentProcessorHelper().DocumentFacade;

        /// <summary>
        /// Returns whatever the helper's Save returns.
        /// </summary>
        public static bool SaveDocument(this IPdfViewer viewer, Stream stream, PdfSaveOptions options) => viewer.GetDocumentProcessorHelper().Save(stream, options);
        public static bool SaveDocument(this IPdfViewer viewer, string path, PdfSaveOptions options) => viewer.GetDocumentProcessorHelper().Save(path, options);

        public static void Export(this IPdfViewer viewer, Stream stream, PdfFormDataFormat format) {
            var helper = viewer.GetDocumentProcessorHelper();
            if(helper != null) {
                var data = helper.GetFormData();
                if(data == null)
                    throw new InvalidOperationException(PdfCoreLocalizer.GetString(PdfCoreStringId.CommonExceptionDocumentNotLoaded));
                data.Save(stream, format);
            }
        }
        /// <summary>
        /// File.Create runs before the helper is checked, so the file is created or truncated even
        /// when nothing is exported.
        /// </summary>
        public static void Export(this IPdfViewer viewer, string fileName, PdfFormDataFormat format) {
            using(Stream stream = System.IO.File.Create(fileName)) {
                viewer.Export(stream, format);
            }
        }
        /// <summary>
        /// The source form data is built from the stream or file before the helper is checked, so
        /// it is read even when nothing is applied.
        /// </summary>
        public static void Import(this IPdfViewer viewer, Stream stream, PdfFormDataFormat format) {
            viewer.DoImport(new PdfFormData(stream, format));
        }
        public static void Import(this IPdfViewer viewer, string fileName, PdfFormDataFormat format) {
            viewer.DoImport(new PdfFormData(fileName, format));
        }
        public static void Import(this IPdfViewer viewer, Stream stream) {
            viewer.DoImport(new PdfFormData(stream));
        }
        public static void Import(this IPdfViewer viewer, string fileName) {
            viewer.DoImport(new PdfFormData(fileName));
        }

        static void DoImport(this IPdfViewer viewer, PdfFormData source) {
            var helper = viewer.GetDocumentProcessorHelper();
            if(helper != null) {
                var data = helper.GetFormData();
                if(data == null)
                    throw new InvalidOperationException(PdfCoreLocalizer.GetString(PdfCoreStringId.CommonExceptionDocumentNotLoaded));
                data.Apply(source);
            }
        }
    }
}
