/*
 * Base for printers that lay a document out in columns at a set location and size and then measure
 * the height that results. The location and size are stored here and copied onto the formatting
 * controller when the base printer asks for one, so they must be set before formatting starts.
 * GetEffectiveHeight reports 0 for a layout holding nothing but an empty paragraph, and otherwise
 * the bottom of the last page's content. Export sends only the columns to the exporter.
 */
using System.Drawing;
using CYMENEX.IxriVik.Api.Native;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
using System.Runtime.CompilerServices;
namespace CYMENEX.IxriVik.Layout.Export {
	public abstract class SimpleDocumentPrinter : DocumentPrinter {
		Point columnLocation;
		Size columnSize;
		protected SimpleDocumentPrinter(DocumentModel documentModel, IMeasurementAndDrawingStrategyProvider measurementAndDrawingStrategyProvider)
			: base(documentModel, measurementAndDrawingStrategyProvider, null) {
		}
		/// <summary>
		/// Null until a formatting controller exists.
		/// </summary>
		public ColumnCollection Columns { get { return Controller == null ? null : Controller.ColumnController.Columns; } }
		public Size ColumnSize {
			get { return columnSize; }
			set { columnSize = value; }
		}
		public Point ColumnLocation {
			get { return columnLocation; }
			set { columnLocation = value; }
		}
		protected internal override DocumentFormattingController CreateDocumentFormattingController(IDocumentFormattingContext context) {
			DocumentPrinterFormattingController result = CreateDocumentPrinterFormattingController(context);
			// Assigning these on the controller calls Reset(false) whenever they differ from its
			// current values.
			result.ColumnLocation = ColumnLocation;
			result.ColumnSize = ColumnSize;
			return result;
		}
		protected internal virtual DocumentPrinterFormattingController CreateDocumentPrinterFormattingController(IDocumentFormattingContext context) {
			return new DocumentPrinterFormattingController(context);
		}
		/// <summary>
		/// Needs a controller, because Columns is null without one. Example: one page, one column,
		/// only a paragraph mark, no floating objects or frames, gives 0.
		/// </summary>
		public int GetEffectiveHeight() {
			int pagesCount = Pages.Count;
			int columnsCount = Columns.Count;
			Column lastColumn = Columns.Last;
			if ((pagesCount == 1) && (columnsCount == 1) && ColumnHasNoContent(lastColumn) && !PageHasFloatingObjects(Pages.Last) && !PageHasParagraphFrames(Pages.Last))
				return 0;
			return CalculateEffectiveHeight();
		}
		protected virtual int CalculateEffectiveHeight() {
			return Controller.PageController.CalculateLastPageContentBottomPosition();
		}
		bool ColumnHasNoContent(Column column) {
			int rowsCount = column.Rows.Count;
			Row row = column.Rows.Last;
			// An empty document lays out as one row holding a single ParagraphMarkBox, which
			// counts as no content.
			return rowsCount == 0 || (rowsCount == 1 && row.Boxes.Count == 1 && (row.Boxes[0] is ParagraphMarkBox));
		}
		bool PageHasFloatingObjects(Page page) {
			return page.BackgroundFloatingObjects.Count > 0 || page.FloatingObjects.Count > 0 || page.ForegroundFloatingObjects.Count > 0;
		}
		bool PageHasParagraphFrames(Page page) {
			return page.ParagraphFrames.Count > 0;
		}
		protected override void Export(IDocumentLayoutExporter exporter) {
			var cols = Columns;
			if (cols != null)
				cols.ExportTo(exporter);
		}
	}
}
