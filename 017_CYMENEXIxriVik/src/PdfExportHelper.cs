/*
 * Writes a laid-out document to PDF one page at a time. The constructor builds a PdfPainter over
 * the layout and the output document, and a layout exporter that draws through it. ExportToPdf
 * turns a page-range string into indices and wraps the work in optional progress reporting; for
 * each index it either calls Painter.AddNewPage or paints the page through ExportPage. ExportPage
 * builds a PagePainter, lets the server's BeforePagePaint handlers see or replace it, and then
 * draws. Dispose releases the exporter and then the painter.
 */
using System;
using System.IO.Compression;
using CYMENEX.Data.Serialization;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Printing;
using CYMENEX.IxriVik.Import.Html;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Fields;
using CYMENEX.Drawing.Printing.Internal;
using CYMENEX.Printing.Core.NativePdfExport;
using CYMENEX.XtraPrinting;
using CYMENEX.IxriVik.Internal;
using SR = CYMENEX.IxriVik.Localization.IxriVikStringId;

namespace CYMENEX.IxriVik {
	public class PdfExportHelper : IDisposable {
		PdfPainter painter;
		PdfGraphicsDocumentLayoutExporter exporter;
		readonly InnerRichEditDocumentServer server;
		public PdfExportHelper(DocumentLayout layout, PdfExportDocument document, InnerRichEditDocumentServer server) {
			this.painter  = new PdfPainter(layout, document);
			this.exporter = new PdfGraphicsDocumentLayoutExporter(this.painter);
			this.server = server;
			this.NativeDocument = server.NativeDocument;
		}
		internal PdfPainter Painter { get { return this.painter; } }
		internal PdfGraphicsDocumentLayoutExporter Exporter { get { return this.exporter; } }
		internal ProgressReflector ProgressReflector { get; set; }
		internal NativeDocument NativeDocument { get => nativeDocument; set => nativeDocument = value; }

		NativeDocument nativeDocument;
		public void ExportToPdf(string pageRange) {
			ExportToPdf(pageRange, () => false, -1, false);
		}
		public void ExportToPdf(string pageRange, Func<bool> cancelPendingCheck, int pagesCount = -1, bool documentHasPartialyHiddenComments = false) {
			PageCollection pages = Painter.DocumentLayout.Pages;
			// The total counts the last page's NumSkippedPages on top of the Page objects, because
			// output page numbers can run past pages.Count.
			if(pagesCount == -1)
				pagesCount = pages.Count + pages.Last.NumSkippedPages;
			int[] indices = PageRangeParser.GetIndices(pageRange, pagesCount, false);
			// The export is passed as a delegate so that the progress range is set up before any
			// page is written.
			DoExportWithProgress(() => ExportToPdf(indices, cancelPendingCheck), indices, documentHasPartialyHiddenComments);
		}
		public void DoExportWithProgress(Action action, int[] indices, bool documentHasPartialyHiddenComments) {
			if(ProgressReflector == null) {
				action();
				return;
			}
			ProgressReflector.InitializeRange(indices.Length);
			try {
				action();
			}
			finally {
				// When comments are partly hidden, the range is not maximized here;
				// ExportCommentsContentToPdf maximizes it at its own end.
				if(!documentHasPartialyHiddenComments)
					ProgressReflector.MaximizeRange();
			}
		}
		public void ExportToPdf(int[] indices, Func<bool> cancelPendingCheck) {
			PageCollection pages = Painter.DocumentLayout.Pages;
			int skippedPages = 0;
			for(int i = 0; i < indices.Length; i++) {
				// NumSkippedPages acts as a running count. For example, with pages A (0) and B
				// (1), indices 0, 1 and 2 are handled like this: 0 paints A; 1 maps to B, and
				// since 1-0>0, AddNewPage is called; 2 maps to 2-1=1, B again, and since 1-1=0, B
				// is painted.
				int pageIndex = indices[i] - skippedPages;
				// Cancellation is checked before each page, and pages already written stay in the
				// document.
				if(cancelPendingCheck()) {
					break;
				}
				Page page = pages[pageIndex];
				bool newPage = page.NumSkippedPages - skippedPages > 0;
				if(newPage)
					Painter.AddNewPage(page, i);
				else
					ExportPage(page, i);
				skippedPages = newPage ? skippedPages + 1 : page.NumSkippedPages;
				if(ProgressReflector != null)
					ProgressReflector.RangeValue++;
				// Background items are cleared after every page, while the shape caches below are
				// cleared once after the loop, including after a cancel.
				this.exporter.ClearBackgroundItems();
			}
			this.exporter.ClearFloatingObjectShapeCache();
			this.exporter.ClearShapeTextObjectCache();
		}
		public void ExportCommentsContentToPdf(string pageRange, Func<bool> cancelPendingCheck, int startPageIndex) {
			PageCollection pages = Painter.DocumentLayout.Pages;
			// An empty range exports every page with no cancel check and no progress steps.
			if(String.IsNullOrEmpty(pageRange)) {
				foreach(Page page in pages)
					ExportPage(page, page.PageIndex + startPageIndex);
			}else {
				// The indices use numbering offset by startPageIndex. With startPageIndex 5, index
				// 6 maps to pages[1] and is painted as PageIndex+5; indices below 5 are skipped.
				int[] indices = PageRangeParser.GetIndices(pageRange, pages.Count + startPageIndex, false);
				foreach(int index in indices) {
					if(cancelPendingCheck()) {
						break;
					}
					if(index < startPageIndex) { continue; }
					ExportPage(pages[index - startPageIndex], pages[index - startPageIndex].PageIndex + startPageIndex);
					if(ProgressReflector != null)
						ProgressReflector.RangeValue++;
				}
			}
			if(ProgressReflector != null)
				ProgressReflector.MaximizeRange();
		}
		void ExportPage(Page page, int pageIndex) {
			PagePainter pagePainter = new PagePainter();
			LayoutPage layoutPage = new LayoutPage(page, NativeDocument);
			PdfPageRenderer renderer = GetPageRenderer(pageIndex);
			pagePainter.Initialize(this.exporter, layoutPage, Painter.DocumentLayout.Measurer, renderer);
			var args = new BeforePagePaintEventArgs(pagePainter, layoutPage, this.exporter, CanvasOwnerType.Printer);
			// Handlers may replace args.Painter or set it to null, and a null painter skips
			// drawing this page.
			server.RaiseBeforePagePaint(args);
			if (args.Painter != null)
				args.Painter.Draw();
		}
		PdfPageRenderer GetPageRenderer(int pageIndex) {
			// Tagged output gets the accessible renderer, and untagged output gets the plain one.
			if (this.exporter.Tagged)
				return new PdfAccessiblePageRenderer(pageIndex);
			return new PdfPageRenderer(pageIndex);
		}
		/// <summary>
		/// Setting each field to null after disposing it makes repeated Dispose calls do nothing.
		/// </summary>
		public void Dispose() {
			if(exporter != null) {
				exporter.Dispose();
				exporter = null;
			}
			if(painter != null) {
				painter.Dispose();
				painter = null;
			}
		}
	}
}
