/*
 * Exports a spreadsheet document model to PDF in two phases. First it builds a tile print layout
 * by walking the sheets to print. Then it hands that layout to PdfTileDocumentExporter, which
 * draws it onto PDF graphics. During layout this class is passed to IPrintDocumentLayout.Visit as
 * the visitor, and the tile-layout Visit overloads store each sheet's layout in the slot named by
 * currentSheetIndex. Chart, shape and sparkline image services on the model are swapped for
 * printing wrappers while work runs and put back in finally blocks. The fields server,
 * currentSheetIndex, progressIndication and supportsTransparency carry state between these calls.
 */
namespace CYMENEX.SyvoRia.Export.Pdf {
	using System;
	using System.IO;
	using System.Collections.Generic;
	using CYMENEX.Spreadsheet;
	using CYMENEX.SyvoRia;
	using CYMENEX.SyvoRia.Localization;
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.Internal;
	using CYMENEX.SyvoRia.Printing;
	using CYMENEX.SyvoRia.Services.Implementation;
	using CYMENEX.SyvoRia.TileLayout.Print;
	using CYMENEX.SyvoRia.Utils;
	using CYMENEX.SyvoRia.Services;
	using CYMENEX.XtraPrinting;
	using CYMENEX.XtraPrinting.Native;
	using CYMENEX.Printing.Core.NativePdfExport;
	using CYMENEX.Office.Utils;
	public class PdfExporter : IPrintLayoutVisitor {
		InnerSpreadsheetDocumentServer server;
		int currentSheetIndex;
		ProgressIndicationWrapper progressIndication;
		#region Properties
		/// <summary>
		/// False when there is no server, as in the layout-only Export, or when the server's print
		/// sequence is empty; it then switches sheet selection to "all sheets, filtered by
		/// visibility".
		/// </summary>
		protected internal bool HasSpecificSheetsToPrint { get { return server != null ? server.PrintSheetSequence.Count > 0 : false; } }
		#endregion
		/// <summary>
		/// Read from the PDF graphics before the layout is calculated, because the worksheet visit
		/// copies it into the shape image service; the layout-only Export never sets it.
		/// </summary>
		private bool supportsTransparency = false;
		public void Export(Stream stream, PdfExportOptions options, InnerSpreadsheetDocumentServer server) {
			this.server = server;
			// The progress range is provisional: 100 units are reserved for layout work, then
			// rescaled to page counts once the layout is known.
			progressIndication = new ProgressIndicationWrapper(new ProgressIndication(server.DocumentModel).ProgressLimit(100));
			progressIndication.ItemsToExport = 100;
			progressIndication.Begin(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_Exporting));
			try {
				using (PdfExportDocument nativeDocument = new PdfExportDocument(stream, options, false)) {
					using (PdfSpreadsheetGraphics graphics = new PdfSpreadsheetGraphics(nativeDocument)) {
						// Must run before CalculatePrintDocumentLayout so that worksheet visits
						// see the real transparency support.
						this.supportsTransparency = graphics.ExportDocument.SupportsTransparency;
						IPrintDocumentLayout layout = CalculatePrintDocumentLayout(server.DocumentModel);
						Export(stream, graphics, layout);
					}
				}
			}
			finally {
				// Nulling the field means a later call through the layout-only overload skips
				// progress rescaling and passes no progress object on.
				progressIndication.End();
				progressIndication = null;
			}
		}
		/// <summary>
		/// Draws an already calculated layout, with no progress reporting and no sheet selection or
		/// layout work.
		/// </summary>
		public void Export(Stream stream, PdfExportOptions options, IPrintDocumentLayout documentLayout) {
			using (PdfExportDocument nativeDocument = new PdfExportDocument(stream, options, false)) {
				using (PdfSpreadsheetGraphics graphics = new PdfSpreadsheetGraphics(nativeDocument))
					Export(stream, graphics, documentLayout);
			}
		}
		void Export(Stream stream, PdfSpreadsheetGraphics graphics, IPrintDocumentLayout documentLayout) {
			DocumentLayout layout = documentLayout as DocumentLayout;
			// Any layout other than the tile DocumentLayout is ignored, and the PDF is closed with
			// nothing drawn.
			if (layout == null) return;
			if (progressIndication != null) {
				int totalPagesCount = layout.GetTotalPagesCount();
				// Converts layout progress into page units so that the work already done keeps its
				// share. Example: after layout ItemCount is 30 of 100, so 70 remain; with 14 pages
				// ItemCount becomes 14*30/70 = 6 and the total becomes 20, which is still 30
				// percent. When fewer than 50 units remain, the layout share is dropped to 0,
				// which also avoids dividing by zero.
				int mergeFunction = progressIndication.ItemsToExport - progressIndication.ItemCount;
				progressIndication.ItemCount = mergeFunction < 50 ? 0 : totalPagesCount * progressIndication.ItemCount / mergeFunction;
				progressIndication.ItemsToExport = progressIndication.ItemCount + totalPagesCount;
			}
			// Drawing must use the same unit converter as the layout so that the computed bounds
			// map correctly.
			graphics.UnitConverter = layout.FontCache.UnitConverter;
			ExportTileLayout(graphics, layout);
		}
		private void ExportTileLayout(PdfSpreadsheetGraphics graphics, DocumentLayout layout) {
			DocumentModel model = layout.DocumentModel;
			// The sparkline service is replaced only when one exists, and the original is restored
			// even if the export throws.
			ISparklineImageService currentService = model.GetService<ISparklineImageService>();
			try {
				if (currentService != null) {
					PrintingSparklineImageService service = new PrintingSparklineImageService(currentService);
					model.RemoveService<ISparklineImageService>();
					model.AddService<ISparklineImageService>(service);
				}
				PdfTileDocumentExporter exporter = new PdfTileDocumentExporter(model, graphics);
				exporter.ProgressIndication = progressIndication;
				exporter.Export(layout);
			}
			finally {
				if (currentService != null) {
					model.RemoveService<ISparklineImageService>();
					model.AddService<ISparklineImageService>(currentService);
				}
			}
		}
		IPrintDocumentLayout CalculatePrintDocumentLayout(DocumentModel documentModel) {
			// CreateDocumentLayout installs the print layout manager on the model; the finally
			// below removes it whether or not layout succeeds.
			IPrintDocumentLayout layout = CreateDocumentLayout(documentModel);
			try {
				// The counter is the position in the print sequence, not the workbook index, and
				// picks the SheetLayouts slot. It advances even when a sheet is skipped, so a
				// skipped sheet leaves its slot unfilled. Example: with sequence "B","A" the sheet
				// B is stored in slot 0 whatever its workbook index is.
				currentSheetIndex = 0;
				IEnumerable<PrintSheetInfo> printSheetSequence = GetPrintSheetSequence(documentModel.SheetOrderCollection);
				foreach (PrintSheetInfo exportInfo in printSheetSequence) {
					InternalSheetBase internalSheet = exportInfo.Sheet;
					if (internalSheet.SheetType == SheetType.ChartSheet)
						CalculateChartsheetLayout(internalSheet as Chartsheet, exportInfo.SheetIndex, layout);
					else
						CalculateSheetLayout(internalSheet as Worksheet, exportInfo.SheetIndex, layout);
					currentSheetIndex++;
				}
			}
			finally {
				documentModel.RemovePrintLayoutManager();
			}
			return layout;
		}
		protected IPrintDocumentLayout CreateDocumentLayout(DocumentModel documentModel) {
			// Stamps the print time on the document properties and notifies the server that the
			// properties changed.
			documentModel.DocumentCoreProperties.LastPrinted = DateTime.Now;
			if (server != null)
				server.RaiseDocumentPropertiesChanged(true, false);
			documentModel.SetPrintLayoutManager();
			// Sized for every workbook sheet, or for the print sequence when that is longer.
			int layoutCount = documentModel.SheetOrderCollection.Count;
			if (HasSpecificSheetsToPrint)
				layoutCount = Math.Max(layoutCount, server.PrintSheetSequence.Count);
			return new DocumentLayout(documentModel, layoutCount);
		}
		protected IEnumerable<PrintSheetInfo> GetPrintSheetSequence(SheetOrderCollection sheets) {
			if (HasSpecificSheetsToPrint) {
				// Names are used in sequence order; a duplicate name yields the sheet again, and a
				// name not found in the workbook is dropped without taking a slot.
				foreach (string sheetName in server.PrintSheetSequence) {
					int sheetIndex = sheets.GetSheetIndexByName(sheetName);
					if (sheetIndex < 0)
						continue;
					yield return new PrintSheetInfo(sheets[sheetIndex], sheetIndex);
				}
			}
			else {
				// Without a sequence, every sheet is yielded in workbook order.
				for (int i = 0; i < sheets.Count; i++)
					yield return new PrintSheetInfo(sheets[i], i);
			}
		}
		protected void CalculateChartsheetLayout(Chartsheet chartsheet, int index, IPrintDocumentLayout layout) {
			// A null chartsheet here means the cast in CalculatePrintDocumentLayout failed.
			if (chartsheet == null || !ShouldPrintChartsheet(chartsheet, index))
				return;
			layout.Visit(chartsheet, index, this);
		}
		private bool ShouldPrintChartsheet(Chartsheet chartsheet, int index) {
			DocumentModel documentModel = chartsheet.Workbook;
			// The visibility filter applies only to whole-workbook printing; explicitly named
			// sheets print whatever their visible state. The two enums are compared by integer
			// value.
			if (!HasSpecificSheetsToPrint && (int)documentModel.PrintOptions.PrintSheetVisibility != (int)chartsheet.VisibleState)
				return false;
			if (!documentModel.DocumentCapabilities.ChartsAllowed)
				return false;
			// When there is a server, the BeforePrintSheet handler's result decides whether the
			// sheet prints.
			if (server != null) {
				BeforePrintSheetEventArgs args = new BeforePrintSheetEventArgs(chartsheet.Name, index);
				return server.RaiseBeforePrintSheet(args);
			}
			return true;
		}
		protected void CalculateSheetLayout(Worksheet sheet, int sheetIndex, IPrintDocumentLayout layout) {
			if (sheet == null)
				return;
			layout.Visit(sheet, sheetIndex, this);
		}
		#region IPrintLayoutVisitor Members
		/// <summary>
		/// The PrintLayoutEngine overloads have empty bodies, so visits with that layout type
		/// produce no sheet layouts.
		/// </summary>
		public void Visit(PrintingSystemBase printingSystem, CYMENEX.SyvoRia.PrintLayoutEngine.DocumentLayout layout) {
		}
		public void Visit(Chartsheet chartsheet, int index, CYMENEX.SyvoRia.PrintLayoutEngine.DocumentLayout layout) {
		}
		public void Visit(Worksheet sheet, int index, CYMENEX.SyvoRia.PrintLayoutEngine.DocumentLayout layout) {
		}
		public void Visit(CYMENEX.XtraPrinting.PrintingSystemBase printingSystem, CYMENEX.SyvoRia.TileLayout.Print.DocumentLayout layout) {
		}
		public void Visit(CYMENEX.SyvoRia.Model.Chartsheet chartsheet, int index, CYMENEX.SyvoRia.TileLayout.Print.DocumentLayout layout) {
			DocumentModel model = layout.DocumentModel;
			IChartImageService currentService = model.GetService<IChartImageService>();
			try {
				if (currentService != null) {
					PrintingChartImageService service = new PrintingChartImageService(currentService);
					model.RemoveService<IChartImageService>();
					model.AddService<IChartImageService>(service);
				}
				CYMENEX.SyvoRia.TileLayout.Print.ChartsheetLayout chartsheetLayout = new CYMENEX.SyvoRia.TileLayout.Print.ChartsheetLayout(chartsheet);
				CYMENEX.SyvoRia.TileLayout.Print.ChartsheetLayoutCalculator calculator = new CYMENEX.SyvoRia.TileLayout.Print.ChartsheetLayoutCalculator(chartsheetLayout);
				// If calculation fails the slot stays unfilled; the finally still restores the
				// chart service.
				if (!calculator.Calculate())
					return;
				layout.SheetLayouts[currentSheetIndex] = chartsheetLayout;
			}
			finally {
				if (currentService != null) {
					model.RemoveService<IChartImageService>();
					model.AddService<IChartImageService>(currentService);
				}
			}
		}
		public void Visit(CYMENEX.SyvoRia.Model.Worksheet sheet, int index, CYMENEX.SyvoRia.TileLayout.Print.DocumentLayout layout) {
			DocumentModel model = layout.DocumentModel;
			IChartImageService currentChartService = model.GetService<IChartImageService>();
			IShapeImageService currentShapeService = model.GetService<IShapeImageService>();
			// While a BeforePrintSheet handler is attached, PrintContent is forced to
			// EntireWorkbook for this sheet and the previous value is restored in finally.
			bool beforePrintSheetHandlerAssigned = server == null ? false : server.HasBeforePrintSheet;
			SpreadsheetPrintContent prevPrintContent = model.PrintOptions.PrintContent;
			// Saved so that the finally block can restore the flag, which is set on the caller's
			// own service object.
			bool prevShapeServiceImageSupportValue = currentShapeService == null ? false : currentShapeService.SupportsImageStream;
			try {
				if (beforePrintSheetHandlerAssigned) {
					model.PrintOptions.PrintContent = SpreadsheetPrintContent.EntireWorkbook;
				}
				if (currentChartService != null) {
					PrintingChartImageService service = new PrintingChartImageService(currentChartService);
					model.RemoveService<IChartImageService>();
					model.AddService<IChartImageService>(service);
				}
				if (currentShapeService != null) {
					// Set on the original service before it is wrapped, using the transparency
					// support read from the PDF graphics.
					currentShapeService.SupportsImageStream = supportsTransparency;
					PrintingShapeImageService service = new PrintingShapeImageService(currentShapeService);
					// Whether unsupported shapes are drawn follows the PrintPlaceholders print
					// option.
					service.RenderUnsupportedItems = model.PrintOptions.PrintPlaceholders;
					model.RemoveService<IShapeImageService>();
					model.AddService<IShapeImageService>(service);
				}
				CYMENEX.SyvoRia.TileLayout.Print.WorksheetLayout worksheetLayout = new CYMENEX.SyvoRia.TileLayout.Print.WorksheetLayout(sheet);
				CYMENEX.SyvoRia.TileLayout.Print.WorksheetLayoutCalculator calculator = new CYMENEX.SyvoRia.TileLayout.Print.WorksheetLayoutCalculator(worksheetLayout, layout.FontCache);
				calculator.ProgressIndication = progressIndication;
				// The visibility check, print-range preparation and BeforePrintSheet event all run
				// before Calculate, so a rejected sheet costs no layout work.
				if (!ShouldPrintTileSheetLayout(sheet, index, calculator))
					return;
				calculator.Calculate();
				layout.SheetLayouts[currentSheetIndex] = worksheetLayout;
			}
			finally {
				if (beforePrintSheetHandlerAssigned) {
					model.PrintOptions.PrintContent = prevPrintContent;
				}
				if (currentChartService != null) {
					model.RemoveService<IChartImageService>();
					model.AddService<IChartImageService>(currentChartService);
				}
				if (currentShapeService != null) {
					model.RemoveService<IShapeImageService>();
					// The flag is restored only after the wrapper has been removed, and before the
					// original service is re-added.
					currentShapeService.SupportsImageStream = prevShapeServiceImageSupportValue;
					model.AddService<IShapeImageService>(currentShapeService);
				}
			}
		}
		private bool ShouldPrintTileSheetLayout(Worksheet sheet, int sheetIndex, WorksheetLayoutCalculator calculator) {
			if (!HasSpecificSheetsToPrint && (int)sheet.Workbook.PrintOptions.PrintSheetVisibility != (int)sheet.VisibleState)
				return false;
			// A false result from PreparePrintRange skips the sheet before the event is raised.
			if (!calculator.PreparePrintRange())
				return false;
			if (server != null) {
				BeforePrintSheetEventArgs args = new BeforePrintSheetEventArgs(sheet.Name, sheetIndex);
				return server.RaiseBeforePrintSheet(args);
			}
			return true;
		}
		#endregion
	}
}
