/*
 * Exports a rich-edit document to a PDF stream. The constructors wrap the stream in a
 * PdfExportDocument. ExportToPdf first lays out the printed pages, and a callback run during that
 * layout creates a PdfExportHelper and writes those pages. It then lays out the comments at the
 * width of the first page area and, if they have content, appends them after the main pages with
 * the same helper. BeforeCalculateDocumentLayout must run before AfterCalculateDocumentLayout and
 * PrepareFieldsForExport, because it sets the flag they read.
 */
using CYMENEX.Drawing.Printing.Internal;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Printing;
using CYMENEX.Office.Utils;
using CYMENEX.Pdf;
using CYMENEX.Pdf.Native;
using CYMENEX.Printing.Core.NativePdfExport;
using CYMENEX.XtraPrinting;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;
using System;
using System.IO;
namespace CYMENEX.IxriVik.Printing
{
    public class PdfRichEditPrinter : RichEditPrinter, IDisposable
    {
        readonly PdfExportDocument document;
        /// <summary>
        /// This stays null when the printer is built with the constructor that takes creation and
        /// save options.
        /// </summary>
        readonly string pageRange;
        readonly CancellationProvider cancellationProvider;
        /// <summary>
        /// Set by BeforeCalculateDocumentLayout. When it is false, layout runs on the live model
        /// instead of a separate export model.
        /// </summary>
        bool shouldCreateModelForExport;
        public PdfRichEditPrinter(InnerRichEditDocumentServer server, Stream stream, PdfCreationOptions creationOptions, PdfSaveOptions saveOptions)
            : base(server)
        {
            this.document = new PdfExportDocument(stream, creationOptions, saveOptions);
            this.cancellationProvider = new CancellationProvider(server.DocumentModel);
        }
        public PdfRichEditPrinter(InnerRichEditDocumentServer server, Stream stream, PdfExportOptions options)
            : base(server)
        {
            PdfExportOptions newOptions = MergeWithDocumentProperties(options, stream as FileStream);
            this.document = new PdfExportDocument(stream, newOptions, false);
            this.pageRange = newOptions.PageRange;
            this.cancellationProvider = new CancellationProvider(server.DocumentModel);
        }
        /// <summary>
        /// Fills empty metadata in the returned options. The title comes from the options first,
        /// then the file stream's name without extension ("C:\out\Report.pdf" gives "Report"), then
        /// the model's Title, then the current file name. Subject, keywords and application are
        /// copied from the model only when empty, and an empty Author is taken from the model's
        /// Creator.
        /// </summary>
        PdfExportOptions MergeWithDocumentProperties(PdfExportOptions pdfExportOptions, FileStream stream)
        {
            PdfExportOptions result = (PdfExportOptions)pdfExportOptions.CloneOptions();
            PdfDocumentOptions resultDocumentOptions = result.DocumentOptions;
            DocumentProperties modelProperties = DocumentModel.DocumentProperties;
            if (string.IsNullOrEmpty(resultDocumentOptions.Title))
            {
                if (stream != null && !string.IsNullOrEmpty(stream.Name))
                    resultDocumentOptions.Title = Path.GetFileNameWithoutExtension(stream.Name);
                else
                {
                    if (string.IsNullOrEmpty(modelProperties.Title))
                        resultDocumentOptions.Title = Path.GetFileNameWithoutExtension(DocumentModel.DocumentSaveOptions.CurrentFileName);
                    else
                        resultDocumentOptions.Title = modelProperties.Title;
                }
            }
            if (string.IsNullOrEmpty(resultDocumentOptions.Subject))
                resultDocumentOptions.Subject = modelProperties.Subject;
            if (string.IsNullOrEmpty(resultDocumentOptions.Keywords))
                resultDocumentOptions.Keywords = modelProperties.Keywords;
            if (string.IsNullOrEmpty(resultDocumentOptions.Author))
                resultDocumentOptions.Author = modelProperties.Creator;
            if (string.IsNullOrEmpty(resultDocumentOptions.Application))
                resultDocumentOptions.Application = modelProperties.Application;
            return result;
        }
        protected override DocumentModel BeforeCalculateDocumentLayout()
        {
            // A separate export model is built only when the server forces it or a field is shown
            // in code view; otherwise the live model is returned and no field preparation runs.
            shouldCreateModelForExport = Server.ForceCreateModelForExport || ContainsFieldsInCodeView();
            if (!shouldCreateModelForExport)
                return this.DocumentModel;
            return base.BeforeCalculateDocumentLayout();
        }
        bool ContainsFieldsInCodeView()
        {
            // The check walks the fields of every piece table from GetPieceTables and stops at the
            // first field in code view.
            PieceTableCollection pieceTables = DocumentModel.GetPieceTables(false);
            foreach (PieceTable pieceTable in pieceTables)
            {
                FieldCollectionBase pieceTableFields = pieceTable.Fields;
                foreach (Field pieceTableField in pieceTableFields)
                    if (pieceTableField.IsCodeView)
                        return true;
            }
            return false;
        }
        protected override void AfterCalculateDocumentLayout(DocumentLayoutUnit oldUnit)
        {
            // When layout ran on the live model, its layout unit is set back to oldUnit.
            if (!shouldCreateModelForExport)
                DocumentModel.LayoutUnit = oldUnit;
        }
        protected override void PrepareFieldsForExport(DocumentModel model)
        {
            if (!shouldCreateModelForExport)
                return;
            base.PrepareFieldsForExport(model);
        }
        protected internal override DocumentPrinter CreateDocumentPrinter(DocumentModel documentModel)
        {
            return new BrickDocumentPrinter(documentModel,
                new BrickDocumentPrinterMeasurementAndDrawingStrategyProvider(UseGdiPlus),
                this.cancellationProvider);
        }
        public void ExportToPdf()
        {
            // Declared outside the try so the finally block can dispose it; it stays null until
            // the layout callback runs.
            PdfExportHelper helper = null;
            try
            {
                // Runs during layout calculation: it creates the helper over the finished print
                // layout and writes the main pages selected by pageRange.
                Action<DocumentLayout> adjustLayoutAction = (DocumentLayout layout) =>
                {
                    helper = new PdfExportHelper(layout, this.document, Server);
                    helper.ExportToPdf(this.pageRange);
                };
                DocumentLayout printDocumentLayout = CalculatePrintDocumentLayout(adjustLayoutAction);
                Action<DocumentLayout> commentAdjustLayoutAction = (DocumentLayout layout) =>
                {
                    // The comment model counts as having content when its main piece table ends
                    // past position zero.
                    bool documentModelHasComments = layout.DocumentModel.MainPieceTable.DocumentEndLogPosition >
                        DocumentLogPosition.Zero;
                    // The page range is checked against the main page count plus any comment
                    // pages. With 3 main and 2 comment pages it is resolved against 5; a range
                    // that selects nothing throws an ArgumentException naming
                    // PdfExportOptions.PageRange.
                    int pagesCount = printDocumentLayout.Pages.Count;
                    if (documentModelHasComments)
                        pagesCount += layout.Pages.Count;
                    int[] pageRangeIndices = PageRangeParser.GetIndices(pageRange, pagesCount, false);
                    if (pageRangeIndices.Length == 0)
                        Exceptions.ThrowArgumentException("PdfExportOptions.PageRange", pageRange);
                    if (!documentModelHasComments)
                        return;
                    // The same helper is pointed at the comment layout and model, so comment pages
                    // are written into the same PDF, numbered after the main pages.
                    helper.Painter.DocumentLayout = layout;
                    helper.Exporter.DocumentModel = layout.DocumentModel;
                    // The model's font cache manager is saved here and restored in finally, even
                    // if the comment export throws.
                    FontCacheManager fontCacheManager = layout.DocumentModel.FontCacheManager;
                    try
                    {
                        InternalRichEditDocumentServer server = new InternalRichEditDocumentServer(layout.DocumentModel);
                        helper.NativeDocument = server.InnerServer.NativeDocument;
                        // The callback that always returns false means the comment export is never
                        // cancelled from here.
                        helper.ExportCommentsContentToPdf(pageRange, () => { return false; }, printDocumentLayout.Pages.Count);
                    }
                    finally
                    {
                        layout.DocumentModel.SetFontCacheManager(fontCacheManager);
                    }
                };
                // The comment column width is the width of the first area on the first printed
                // page, converted to hundredths of an inch, so the layout needs at least one page
                // with an area.
                PageArea area = printDocumentLayout.Pages[0].Areas[0];
                int columnWidth = DocumentModel.LayoutUnitConverter.LayoutUnitsToHundredthsOfInch(area.Bounds.Width);
                CalculatePrintCommentDocumentLayout(printDocumentLayout, columnWidth, commentAdjustLayoutAction);
            }
            finally
            {
                if (helper != null)
                    helper.Dispose();
            }
        }
        #region Dispose
        /// <summary>
        /// Disposing the printer disposes its PdfExportDocument; finalization is suppressed because
        /// only managed disposal is done here.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true); GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                document.Dispose();
        }
        #endregion
    }
}
