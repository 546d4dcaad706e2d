/*
 * Renders a laid-out spreadsheet document into PDF through a shared PdfSpreadsheetGraphics, either
 * every page or only the pages picked by the export's page range. For each sheet it opens a Table
 * accessible object, builds a chart-sheet or worksheet exporter plus an optional header/footer
 * painter, then adds and draws that sheet's pages. Each page is drawn by shifting the graphics
 * transform to the page's client area, painting header, content and footer, then restoring the
 * transform. The page-range path first maps each global page index to its page, sheet and printed
 * number, so header numbering matches a full export. Cancellation is checked before each page, and
 * both progress sinks advance once per exported page.
 */
using CYMENEX.Drawing;
using CYMENEX.Drawing.Printing.Internal;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Services;
using CYMENEX.Printing;
using CYMENEX.Printing.Core.NativePdfExport;
using CYMENEX.Utils;
using CYMENEX.XtraPrinting.Accessibility;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.TileLayout.Print;
using CYMENEX.SyvoRia.Utils;
using System.Drawing;
using System.Linq;

namespace CYMENEX.SyvoRia.Export.Pdf
{
    public class PdfTileDocumentExporter
    {
        readonly DocumentModel documentModel;
        readonly PdfSpreadsheetGraphics graphics;

        public PdfTileDocumentExporter(DocumentModel documentModel, PdfSpreadsheetGraphics graphics)
        {
            Guard.ArgumentNotNull(documentModel, "documentModel");
            Guard.ArgumentNotNull(graphics, "graphics");
            this.documentModel = documentModel;
            this.graphics = graphics;
        }

        public DocumentModel DocumentModel { get { return documentModel; } }
        /// <summary>
        /// Optional second progress sink; when null it is skipped, otherwise it advances alongside
        /// the progress service after each page.
        /// </summary>
        protected internal ProgressIndicationWrapper ProgressIndication { get; set; }

        public void Export(DocumentLayout documentLayout)
        {
            ICancellationTokenProvider tokenProvider = documentModel.GetService<ICancellationTokenProvider>();
            IExportToPdfProgressService progressService = documentModel.GetService<IExportToPdfProgressService>();

            string pageRange = graphics.ExportDocument.PageRange;
            // A null or empty range means every page of every sheet is exported.
            if (string.IsNullOrEmpty(pageRange))
            {
                progressService?.Initialize(documentLayout.GetTotalPagesCount());
                ExportAllLayout(documentLayout, tokenProvider, progressService);
            }
            else
            {
                // The resulting indices are used as zero-based global page indices into the whole
                // layout, and the progress total becomes the count of selected pages rather than
                // the layout total.
                int[] printPageIndices = PageRangeParser.GetIndices(graphics.ExportDocument.PageRange, documentLayout.GetTotalPagesCount(), false);
                progressService?.Initialize(printPageIndices.Length);
                ExportPageRange(documentLayout, printPageIndices, tokenProvider, progressService);
            }
        }

        private void ExportAllLayout(DocumentLayout documentLayout, ICancellationTokenProvider tokenProvider, IExportToPdfProgressService progressService)
        {
            // pageIndex counts pages across all sheets from zero; printablePageIndex is the number
            // shown in headers and footers, starting at 1 and carrying over from sheet to sheet.
            int pageIndex = 0;
            int printablePageIndex = 1;
            for (int i = 0; i < documentLayout.SheetLayouts.Length; i++)
            {
                ISheetLayout sheetLayout = documentLayout.SheetLayouts[i];
                // Null layouts produce no pages and no accessible object.
                if (sheetLayout == null)
                    continue;

                string sheetAccessibleDescription = GetSheetAccessibleDescription(sheetLayout.Sheet.SheetType);
                AccessibleObject graphicsSheetObject = new AccessibleObject(AccessibleRole.Table, sheetAccessibleDescription, null);
                // All pages of a sheet are nested in one Table object; the finally block closes it
                // even when cancellation throws mid-sheet.
                graphics.BeginAccessibleObject(graphicsSheetObject);
                try
                {
                    IPdfSheetExporter sheetExporter = CreateSheetExporter(sheetLayout, documentLayout.FontCache);
                    PdfHeaderFooterPainter headerFooterExporter = CreateHeaderFooterExporter(sheetLayout.HeaderFooter, documentLayout, sheetLayout, sheetExporter);
                    // Example: sheet 1 prints 1, 2, 3; a second sheet with FirstPageNumber 10
                    // prints 10, 11; a third sheet without it continues at 12.
                    printablePageIndex = UpdatePrintablePageIndex(sheetLayout.Sheet, printablePageIndex);
                    foreach (Page page in sheetLayout.Pages)
                    {
                        tokenProvider?.ThrowIfCancellationRequested();

                        // The page must be added before drawing, because ExportPage draws onto the
                        // current page of the graphics.
                        AddNewPage(sheetLayout.PageInfo.Size, sheetExporter.LayoutUnitConverter.Dpi, pageIndex);
                        ExportPage(page, sheetLayout, sheetExporter, headerFooterExporter, pageIndex, printablePageIndex);

                        printablePageIndex++;
                        pageIndex++;
                        progressService?.Increment();
                        ProgressIndication?.Increment();
                    }
                }
                finally
                {
                    graphics.EndAccessibleObject(graphicsSheetObject);
                }
            }
        }

        private void ExportPageRange(DocumentLayout documentLayout, int[] printPageIndices, ICancellationTokenProvider tokenProvider, IExportToPdfProgressService progressService)
        {
            // Starting at -1 makes the first selected page differ from the tracked sheet, so it
            // opens an accessible object and builds the exporters.
            int sheetId = -1;
            IPdfSheetExporter sheetExporter = null;
            PdfHeaderFooterPainter headerFooterExporter = null;
            AccessibleObject graphicsSheetObject = null;

            // Indexed by global page index, so each selected index looks up its page, sheet and
            // numbering directly.
            SheetExportedInfo[] exportedInfos = CalculatePageRangeExportedInfos(documentLayout, printPageIndices);
            for (int i = 0; i < printPageIndices.Length; i++)
            {
                int pageIndex = printPageIndices[i];
                tokenProvider?.ThrowIfCancellationRequested();

                SheetExportedInfo info = exportedInfos[pageIndex];
                ISheetLayout layout = info.SheetLayout;
                int sheetIndex = layout.Sheet.SheetId;
                // Consecutive pages of the same sheet share one accessible object and one
                // exporter. Example: indices 0, 1, 5 with pages 0 and 1 on sheet A and page 5 on
                // sheet B set up twice; a range that returns to a sheet, such as 5 then 0, sets it
                // up again.
                if (sheetId != sheetIndex)
                {
                    if (graphicsSheetObject != null)
                        graphics.EndAccessibleObject(graphicsSheetObject);

                    string sheetAccessibleDescription = GetSheetAccessibleDescription(layout.Sheet.SheetType);
                    graphicsSheetObject = new AccessibleObject(AccessibleRole.Table, sheetAccessibleDescription, null);
                    graphics.BeginAccessibleObject(graphicsSheetObject);
                }

                if (sheetId != sheetIndex)
                {
                    sheetExporter = CreateSheetExporter(layout, documentLayout.FontCache);
                    headerFooterExporter = CreateHeaderFooterExporter(layout.HeaderFooter, 
                        documentLayout, layout, sheetExporter);
                }

                // AddNewPage receives i, the position in the output, while ExportPage receives the
                // page's global index and printed number. Example: selecting global pages 2 and 3
                // yields output pages 0 and 1 whose headers still use indices 2 and 3.
                AddNewPage(layout.PageInfo.Size, sheetExporter.LayoutUnitConverter.Dpi, i);
                ExportPage(info.Page, layout, sheetExporter, 
                    headerFooterExporter, info.PageIndex, info.PrintablePageIndex);

                sheetId = sheetIndex;

                progressService?.Increment();
                ProgressIndication?.Increment();
            }
            // Closes the object of the last sheet that was visited.
            if (graphicsSheetObject != null)
                graphics.EndAccessibleObject(graphicsSheetObject);
        }

        private string GetSheetAccessibleDescription(SheetType sheetType)
        {
            return (sheetType == SheetType.ChartSheet) ? "Chartsheet" : "Worksheet";
        }

        /// <summary>
        /// Walks sheets exactly as ExportAllLayout does, so indices and printed numbers agree with
        /// a full export. The array holds max index + 1 entries and the walk stops once that index
        /// is recorded; for indices {1, 4} it has length 5 and stops after page 4. LINQ Max throws
        /// InvalidOperationException on an empty array.
        /// </summary>
        private SheetExportedInfo[] CalculatePageRangeExportedInfos(DocumentLayout documentLayout, int[] printPageIndices)
        {
            int pageIndex = 0;
            int printablePageIndex = 1;
            int maxPageIndex = printPageIndices.Max();
            SheetExportedInfo[] exportInfo = new SheetExportedInfo[maxPageIndex + 1];

            foreach (ISheetLayout layout in documentLayout.SheetLayouts)
            {
                if (layout == null)
                    continue;

                printablePageIndex = UpdatePrintablePageIndex(layout.Sheet, printablePageIndex);

                foreach (Page page in layout.Pages)
                {
                    exportInfo[pageIndex] = new SheetExportedInfo(page, layout, pageIndex, printablePageIndex);
                    printablePageIndex++;
                    pageIndex++;

                    if (pageIndex > maxPageIndex)
                        return exportInfo;
                }
            }
            return exportInfo;
        }

        /// <summary>
        /// Chart sheets get a chart-sheet exporter; every other sheet type gets a worksheet
        /// exporter that also receives the document model.
        /// </summary>
        private IPdfSheetExporter CreateSheetExporter(ISheetLayout layout, FontCache fontCache)
        {
            if (layout.Sheet.SheetType == SheetType.ChartSheet)
                return new PdfChartsheetExporter(layout as ChartsheetLayout, graphics, fontCache);
            else
                return new PdfWorksheetExporter(layout as WorksheetLayout, DocumentModel, graphics, fontCache);
        }

        /// <summary>
        /// Returns null when the sheet has no header/footer layout; callers use null-conditional
        /// calls, so such pages are drawn without them.
        /// </summary>
        private PdfHeaderFooterPainter CreateHeaderFooterExporter(HeaderFooterLayout headerFooterLayout, 
            DocumentLayout documentLayout, ISheetLayout sheetLayout, IPdfSheetExporter sheetExporter)
        {
            if (headerFooterLayout == null)
                return null;

            PdfHeaderFooterPainter exporter = new PdfHeaderFooterPainter(graphics, headerFooterLayout, sheetExporter.LayoutUnitConverter, documentLayout.LayoutUnitManager);
            // With ScaleWithDoc, the header/footer follows the sheet scale (for example 0.5 draws
            // it at half size); otherwise it stays at 1.0.
            exporter.ScaleFactor = headerFooterLayout.HeaderFooter.ScaleWithDoc ? sheetLayout.ScaleFactor : 1.0f;
            exporter.BlackAndWhiteMode = sheetExporter.BlackAndWhiteMode;
            // The total is the whole layout's page count, even when only a page range is exported.
            if (headerFooterLayout.HasTotalPages)
                exporter.TotalPagesCount = documentLayout.GetTotalPagesCount();
            return exporter;
        }

        /// <summary>
        /// Returns the sheet's FirstPageNumber when UseFirstPageNumber is set, otherwise keeps the
        /// running number unchanged.
        /// </summary>
        private int UpdatePrintablePageIndex(InternalSheetBase sheet, int printablePageIndex)
        {
            PrintSetupBase setup = sheet.Properties.PrintSetup;
            return setup.UseFirstPageNumber ? setup.FirstPageNumber : printablePageIndex;
        }

        private void ExportPage(Page page, ISheetLayout sheetLayout, IPdfSheetExporter sheetExporter,
            PdfHeaderFooterPainter headerFooterPainter, int pageIndex, int printablePageIndex)
        {
            // The saved matrix is restored in the finally block by resetting to identity and
            // multiplying it back, so the offset never leaks into the next page even if drawing
            // throws.
            DXMatrix savedTransform = graphics.Transform;
            try
            {
                Point pageClientLocation = sheetLayout.PageInfo.ClientBounds.Location;
                // Prepending applies the client-area offset in page coordinates before any
                // transform already set on the graphics.
                graphics.TranslateTransform(pageClientLocation.X, pageClientLocation.Y, DXMatrixOrder.Prepend);
                // Header, content and footer are drawn in that order under the same offset.
                headerFooterPainter?.DrawHeader(pageIndex, printablePageIndex);
                sheetExporter.ExportPageContent(page);
                headerFooterPainter?.DrawFooter(pageIndex, printablePageIndex);
            }
            finally
            {
                graphics.ResetTransform();
                graphics.MultiplyTransform(savedTransform, DXMatrixOrder.Append);
            }
        }

        private void AddNewPage(SizeF pageSize, float dpi, int pageIndex)
        {
            graphics.AddPage(pageSize, pageIndex, dpi, false);
        }
    }

    /// <summary>
    /// Describes one global page for the page-range path: the page, its sheet layout, its
    /// zero-based global index and the number printed in its header and footer.
    /// </summary>
    struct SheetExportedInfo
    {
        internal SheetExportedInfo(Page page, ISheetLayout sheetLayout, int pageIndex, int printablePageIndex)
        {
            Page = page;
            SheetLayout = sheetLayout;
            PageIndex = pageIndex;
            PrintablePageIndex = printablePageIndex;
        }

        internal Page Page { get; private set; }
        internal ISheetLayout SheetLayout { get; private set; }
        internal int PageIndex { get; private set; }
        internal int PrintablePageIndex { get; private set; }
    }
}
