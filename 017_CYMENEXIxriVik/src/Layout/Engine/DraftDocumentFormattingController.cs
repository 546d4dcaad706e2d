/*
 * Configures layout for the draft view. The factory methods plug in draft-specific page, column
 * and rows controllers, empty footnote and endnote controllers and the simple-view tables
 * controller. The column bounds calculator collapses each section to one column, and the page
 * bounds calculator measures the page client area with no right margin.
 */
using System.Collections.Generic;
using CYMENEX.Office.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Tables.Native;
using Rectangle = System.Drawing.Rectangle;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Native;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class DraftViewDocumentFormattingController : DocumentFormattingController {
		public DraftViewDocumentFormattingController(IDocumentFormattingContext context)
			: base(context) {
		}
		protected internal override PageController CreatePageController() {
			return new DraftViewPageController(Context);
		}
		protected internal override ColumnController CreateColumnController() {
			return new DraftViewColumnController(Context, PageAreaController);
		}
		protected internal override RowsController CreateRowController() {
			return new DraftViewRowsController(this, ColumnController);
		}
		protected override IFootnoteController CreateFootNoteController() {
			return new EmptyFootnoteController();
		}
		protected override IEndnoteController CreateEndNoteController() {
			return new EmptyEndnoteController();
		}
		public override FloatingTableDocumentFormattingController CreateFloatingTableDocumentFormattingController(FloatingTableFormattingContext context) {
			return new DraftViewFloatingTableDocumentFormattingController(context);
		}
		protected override TablesController CreateTablesController() {
			return new SimpleViewTablesController(this);
		}
	}
	public class DraftViewRowsController : SimpleViewRowsControllerBase {
		/// <summary>
		/// Rows use the draft-view layout options from the document model.
		/// </summary>
		public DraftViewRowsController(DocumentFormattingController documentFormattingController, ColumnController columnController)
			: base(documentFormattingController, columnController, new ViewLayoutOptionsProvider(documentFormattingController.DocumentModel.LayoutOptions.DraftView)) {
		}
		protected internal override LineNumberingRestart GetEffectiveLineNumberingRestartType(Section section) {
			// Skips the simple-view override in the base class that turns a page restart into a
			// section restart, so draft view keeps the restart type computed by RowsController.
			return GetEffectiveLineNumberingRestartTypeBase(section);
		}
		public override TableGridCalculator CreateTableGridCalculator(Table table, TableWidthsCalculator widthsCalculator, int maxTableWidth) {
			// Passes false as the last argument where SimpleViewRowsControllerBase passes true,
			// and keeps the given maximum table width instead of widening it.
			return new TableGridCalculator(table, widthsCalculator, maxTableWidth, false);
		}
	}
	public class DraftViewColumnController : ColumnController {
		public DraftViewColumnController(IDocumentFormattingContext context, PageAreaController pageAreaController)
			: base(context, pageAreaController) {
		}
		/// <summary>
		/// Spacing before a row is not zeroed when the row moves to the next column.
		/// </summary>
		public override bool ShouldZeroSpacingBeforeWhenMoveRowToNextColumn { get { return false; } }
		protected override Rectangle CalculateColumnBoundsCore(int columnIndex) {
			// Every column index maps to the first bounds, because the calculator below produces a
			// single column.
			return ColumnsBounds[0];
		}
		protected internal override ColumnsBoundsCalculator CreateColumnBoundsCalculator() {
			return new DraftViewColumnsBoundsCalculator(PageAreaController.PageController.DocumentLayout.DocumentModel.ToDocumentLayoutUnitConverter);
		}
	}
	public class DraftViewColumnsBoundsCalculator : ColumnsBoundsCalculator {
		public DraftViewColumnsBoundsCalculator(Office.DocumentModelUnitToLayoutUnitConverter unitConverter) : base(unitConverter) {
		}
		protected internal override void PopulateColumnsBounds(List<Rectangle> result, Rectangle bounds, ColumnInfoCollection columnInfoCollection, IDirection direction) {
			Rectangle columnBounds = bounds;
			// Keeps the position and height of the section bounds but takes the width of the first
			// column definition, converted to layout units; any other column definitions are
			// ignored.
			columnBounds.Width = UnitConverter.ToLayoutUnits(columnInfoCollection[0].Width);
			result.Add(columnBounds);
		}
		protected internal override void PopulateEqualWidthColumnsBoundsCore(List<Rectangle> result, Rectangle[] columnRects, int spaceBetweenColumns, IDirection direction) {
			// Only the first of the equal-width rectangles is kept.
			result.Add(columnRects[0]);
		}
	}
	public class DraftPageBoundsCalculator : PageBoundsCalculator {
		public DraftPageBoundsCalculator(Office.DocumentModelUnitToLayoutUnitConverter unitConverter) : base(unitConverter) {
		}
		protected internal override Rectangle CalculatePageBounds(Section section) {
			SectionPage page = section.Page;
			SectionMargins margins = section.Margins;
			int marginLeft = margins.GetActualLeft();
			int marginTop = margins.GetActualTop();
			// The right margin is passed as 0, so text reaches the page's right edge. Left and top
			// use the actual margins, and bottom uses the stored Bottom value.
			return CalculatePageClientBoundsCore(page.Width, page.Height, marginLeft, marginTop, 0, margins.Bottom);
		}
		protected internal override Rectangle CalculatePageClientBoundsCore(int pageWidth, int pageHeight, int marginLeft, int marginTop, int marginRight, int marginBottom) {
			int width = UnitConverter.ToLayoutUnits(pageWidth);
			int height = UnitConverter.ToLayoutUnits(pageHeight);
			int left = UnitConverter.ToLayoutUnits(marginLeft);
			int top = UnitConverter.ToLayoutUnits(marginTop);
			int right = UnitConverter.ToLayoutUnits(marginRight);
			int bottom = UnitConverter.ToLayoutUnits(marginBottom);
			// Client bounds start at the origin. For a page 816 wide and 1056 high, with left 96,
			// right 0, top 96 and bottom 96 layout units, the result is 720 by 864.
			return Rectangle.FromLTRB(0, 0, width - right - left, height - bottom - top);
		}
	}
}
