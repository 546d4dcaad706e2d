/*
 * Exports a worksheet page to an image by specializing the print exporter with image graphics and
 * the options' black-and-white, gridline and heading settings. ExportPageContent registers a
 * RangeImageSparklineImageService wrapping the current sparkline service while ExportPage runs,
 * and restores the previous service in a finally block, so the document model is left as it was
 * even if export throws. It also prepares the heading painter for that page first, and
 * ExportHeadings and ExportAreaBorder draw only when that painter exists. The factory overrides
 * give the base exporter image-specific border and text painters.
 */
namespace CYMENEX.SyvoRia.Export.Images {
	using CYMENEX.SyvoRia.Model;
	using CYMENEX.SyvoRia.TileLayout.Print;
	using CYMENEX.SyvoRia.TileLayout;
	using CYMENEX.Office.Layout;
	using CYMENEX.SyvoRia.Export.Pdf;
	using CYMENEX.Drawing;
	using CYMENEX.SyvoRia.Rendering;
	using System.Drawing;
	using CYMENEX.SyvoRia.Services;
	using CYMENEX.Data;
	using CYMENEX.SyvoRia.Export;
	using CYMENEX.Office.Drawing;
	using CYMENEX.XtraPrinting.Native;
	using CYMENEX.SyvoRia.Services.Implementation;
	using CYMENEX.Office;

	public class ImageWorksheetExporter : PrintWorksheetExporter {
		PdfHeadingBorderPainter headingPainter;
		ImageExporterOptions options;
		public ImageWorksheetExporter(WorksheetLayout worksheetLayout, DocumentModel documentModel, ImageGraphics graphics, FontCache fontCache, ImageExporterOptions options)
			: base(worksheetLayout, documentModel, graphics, fontCache) {
			this.options = options;
		}
		internal ImageGraphics Graphics { get { return (ImageGraphics)base.Graphics; } }
		public override bool BlackAndWhiteMode { get { return options.BlackAndWhite; } }
		protected internal override bool PrintGridLines { get { return options.ExportGridlines; } }
		protected Color GridlineColor { get { return options.GridlineColor; } }
		public void ExportPageContent(Page page) {
			// When no sparkline service is registered, nothing is swapped or restored.
			ISparklineImageService oldSparklineImageService = DocumentModel.GetService<ISparklineImageService>();
			try {
				if (oldSparklineImageService != null) {
					RangeImageSparklineImageService newSparklineImageService = new RangeImageSparklineImageService(oldSparklineImageService, options.BlackAndWhite);
					DocumentModel.RemoveService<ISparklineImageService>();
					DocumentModel.AddService<ISparklineImageService>(newSparklineImageService);
				}
				// Recreated for every page because it is bound to that page's bounds; null turns
				// off both heading and area-border drawing.
				headingPainter = options.ExportHeadings ? CreateHeadingPainter(page.Bounds) : null;
				ExportPage(page);
			}
			finally {
				if (oldSparklineImageService != null) {
					DocumentModel.RemoveService<ISparklineImageService>();
					DocumentModel.AddService<ISparklineImageService>(oldSparklineImageService);
				}
			}
		}
		protected virtual PdfHeadingBorderPainter CreateHeadingPainter(Rectangle clientBounds) {
			return new PdfHeadingPainter(Graphics, clientBounds, WorksheetLayout.PageInfo.HeadingSize, WorksheetLayout, 
				WorksheetLayout.LineThicknessTable[CYMENEX.Export.Xl.XlBorderLineStyle.Thin], DocumentModel.Properties.UseR1C1ReferenceStyle);
		}
		/// <summary>
		/// Uses this exporter's own ImageGraphics and the options' gridline color rather than the
		/// passed graphics.
		/// </summary>
		protected override PrintCellBorderPainter CreateCellBorderPainter(CYMENEX.SyvoRia.TileLayout.TileLayout layout, IExportGraphics graphics, DocumentLayoutUnitConverter layoutUnitConverter) {
			return new ImageCellBorderPainter(layout, Graphics, layoutUnitConverter, options.GridlineColor, BlackAndWhiteMode);
		}
		protected override PrintCellTextPainter CreateCellTextPainter(IExportGraphics graphics, bool blackWhiteMode) {
			return new ImageCellTextPainter(Graphics, blackWhiteMode);
		}
		protected override PrintConditionalFormattingPainter CreateCFPainter(Worksheet sheet) {
			// Without an active print layout unit manager, conditional formatting is painted with
			// the screen painter and the document's layout unit converter.
			if (DocumentModel.PrintLayoutUnitManager == null || !DocumentModel.PrintLayoutUnitManager.Active)
				return new ScreenConditionalFormattingPainter(sheet, Graphics, DocumentModel.LayoutUnitConverter);
			return base.CreateCFPainter(sheet);
		}
		protected internal override void ExportHeadings(Pane pane, WorksheetLayout worksheetLayout) {
			if (headingPainter != null)
				headingPainter.DrawHeadings(pane, worksheetLayout);
		}
		protected internal override void ExportAreaBorder() {
			if (headingPainter != null)
				headingPainter.DrawBorder();
		}
		protected override void ExportIconSetAndDataBarCFs(LayoutTileCell layoutCell, LayoutCellTextFormat format, CellPosition position, Rectangle cellBounds) {
			// Icon sets and data bars are left out entirely in black-and-white mode.
			if (!BlackAndWhiteMode)
				base.ExportIconSetAndDataBarCFs(layoutCell, format, position, cellBounds);
		}
	}
}
