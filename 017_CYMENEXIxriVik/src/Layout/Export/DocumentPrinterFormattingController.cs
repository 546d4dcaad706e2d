/*
 * Sets up the layout engine to format a document into columns stacked down from a caller-set
 * location and size, instead of into real pages. The formatting controller builds print-specific
 * page, page-area, column, row and table controllers. After the first page and page area exist,
 * the page and page-area controllers keep handing those back, so all content lands on one page.
 * That page's bounds are widened to cover the current column. Footnotes and endnotes go to empty
 * controllers. The text-box and comment variants swap in their own page or rows controllers, and
 * the text-box variant can tie floating-object placement to a parent rows controller.
 */
#region Using Directives


using CYMENEX.PlatformSupport.Services;

using CYMENEX.Data.Native;
using CYMENEX.IxriVik.Api.Native;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.TableLayout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Model.FloatingObjects;
using System.Drawing;
using CYMENEX.IxriVik.Native;

#endregion
namespace CYMENEX.IxriVik.Layout.Export {
	#region DocumentPrinterFormattingController
	public class DocumentPrinterFormattingController : DocumentFormattingController {
		protected DocumentPrinterFormattingController() : base() { }
		public DocumentPrinterFormattingController(IDocumentFormattingContext context)
			: base(context) {
		}
		/// <summary>
		/// The cast holds because CreateColumnController always builds a PrintColumnController.
		/// Setting an equal value returns early; a new value is stored on the column controller,
		/// and Reset(false) then redoes the layout with it.
		/// </summary>
		public virtual Point ColumnLocation {
			get {
				PrintColumnController columnController = (PrintColumnController)ColumnController;
				return columnController.ColumnLocation;
			}
			set {
				if (value == ColumnLocation)
					return;
				PrintColumnController columnController = (PrintColumnController)ColumnController;
				columnController.ColumnLocation = value;
				Reset(false);
			}
		}
		/// <summary>
		/// Works like ColumnLocation: the cast relies on CreateColumnController, and only a changed
		/// size triggers Reset(false).
		/// </summary>
		public virtual Size ColumnSize {
			get {
				PrintColumnController columnController = (PrintColumnController)ColumnController;
				return columnController.Size;
			}
			set {
				if (value == ColumnSize)
					return;
				PrintColumnController columnController = (PrintColumnController)ColumnController;
				columnController.Size = value;
				Reset(false);
			}
		}
		protected internal override PageController CreatePageController() {
			return new PrintPageController(Context);
		}
		protected internal override ColumnController CreateColumnController() {
			return new PrintColumnController(Context, PageAreaController);
		}
		protected internal override PageAreaController CreatePageAreaController() {
			return new PrintPageAreController(Context, PageController);
		}
		protected internal override RowsController CreateRowController() {
			return new RowsController(this, ColumnController, new ViewLayoutOptionsProvider(DocumentModel.LayoutOptions.PrintLayoutView));
		}
		protected override IFootnoteController CreateFootNoteController() {
			return new EmptyFootnoteController();
		}
		protected override IEndnoteController CreateEndNoteController() {
			return new EmptyEndnoteController();
		}
		protected override TablesController CreateTablesController() {
			return new PrintTablesController(this);
		}
	}
	#endregion
	#region PrintTablesController
	/// <summary>
	/// Differs from the base tables controller only in the view-info manager it creates for each
	/// table.
	/// </summary>
	class PrintTablesController : TablesController {
		public PrintTablesController(DocumentFormattingController controller)
			: base(controller) {
		}
		protected internal override TableViewInfoManager CreateTableViewInfoManager(TableViewInfoManager parentTableViewInfoManager) {
			return new PrintTableViewInfoManager(parentTableViewInfoManager, this);
		}
	}
	#endregion
	#region PrintTableViewInfoManager
	class PrintTableViewInfoManager : TableViewInfoManager {
		public PrintTableViewInfoManager(TableViewInfoManager parentTableViewInfoManager, TablesController tablesController)
			: base(parentTableViewInfoManager, tablesController) {
		}
	  /// <summary>
	  /// In this layout, a table row counts as first on the page when it is first in its column,
	  /// because columns stack within a single page.
	  /// </summary>
	  protected override bool IsFirstTableRowViewInfoInPageCore(TableViewInfo tableViewInfo, int topAnchorIndex) {
			return IsFirstTableRowViewInfoInColumn(tableViewInfo, topAnchorIndex);
		}
	}
	#endregion
	#region TextBoxDocumentPrinterFormattingController
	public class TextBoxDocumentPrinterFormattingController : DocumentPrinterFormattingController {
		readonly RowsController parentRowsController;
		/// <summary>
		/// Uses the protected parameterless base constructor so that parentRowsController can be
		/// stored before Initialize runs; CreateRowController reads that field to pick its rows
		/// controller type.
		/// </summary>
		public TextBoxDocumentPrinterFormattingController(IDocumentFormattingContext context, RowsController parentRowsController = null) {
			this.parentRowsController = parentRowsController;
			Initialize(context);
		}
		protected internal override PageController CreatePageController() {
			return new TextBoxPrintPageController(Context);
		}
		/// <summary>
		/// With a parent rows controller, rows go through TextBoxPrintRowsController so floating
		/// objects can be placed relative to the parent; without one, a plain RowsController is
		/// used.
		/// </summary>
		protected internal override RowsController CreateRowController() {
			ViewLayoutOptionsProvider viewLayoutOptionsProvider = new ViewLayoutOptionsProvider(DocumentModel.LayoutOptions.PrintLayoutView);
			if (parentRowsController != null)
				return new TextBoxPrintRowsController(this, ColumnController, viewLayoutOptionsProvider, parentRowsController);
			else
				return new RowsController(this, ColumnController, viewLayoutOptionsProvider);
		}
	}
	#endregion
	#region CommentPrinterFormattingController
	/// <summary>
	/// Comment text is formatted with CommentRowsController on an ordinary print page controller.
	/// </summary>
	public class CommentPrinterFormattingController : DocumentPrinterFormattingController {
		public CommentPrinterFormattingController(IDocumentFormattingContext context) : base(context) {
		}
		protected internal override RowsController CreateRowController() {
			return new CommentRowsController(this, ColumnController);
		}
		protected internal override PageController CreatePageController() {
			return new PrintPageController(Context);
		}
	}
	#endregion
	#region PrintPageController
	public class PrintPageController : PageController {
		public PrintPageController(IDocumentFormattingContext context)
			: base(context) {
		}
		/// <summary>
		/// Pages are kept even when they end up empty.
		/// </summary>
		protected override bool CanRemoveEmptyPage { get { return false; } }
		protected internal override PageBoundsCalculator CreatePageBoundsCalculator() {
			return new PageBoundsCalculator(DocumentLayout.DocumentModel.ToDocumentLayoutUnitConverter);
		}
		protected internal override BoxHitTestCalculator CreateHitTestCalculator(RichEditHitTestRequest request, RichEditHitTestResultCore result) {
			return new PrintLayoutViewBoxHitTestCalculator(request, result);
		}
		/// <summary>
		/// Before any page exists there is nothing to complete, so it reports Success without
		/// calling the base.
		/// </summary>
		public override ColumnFormattingResult CompleteCurrentPageFormatting() {
			if (Pages.Count > 0)
				return base.CompleteCurrentPageFormatting();
			else
				return ColumnFormattingResult.Success;
		}
		/// <summary>
		/// Once a page exists, that last page is returned again. This keeps every column on one
		/// page; only the first request reaches the base and creates a page.
		/// </summary>
		public override Page GetNextPage(bool keepFloatingObjects) {
			if (Pages.Count > 0)
				return Pages.Last;
			else
				return base.GetNextPage(keepFloatingObjects);
		}
	}
	#endregion
	#region TextBoxPrintPageController
	public class TextBoxPrintPageController : PrintPageController {
		public TextBoxPrintPageController(IDocumentFormattingContext context)
			: base(context) {
		}
		/// <summary>
		/// Text-box pages get no floating objects appended, and none are treated as orphaned.
		/// </summary>
		internal override void AppendFloatingObjectsToPage(Page page) {
		}
		protected override bool ContainsOrphanedObjects(Page page) {
			return false;
		}
	}
	#endregion
	#region TextBoxPrintRowsController
	public class TextBoxPrintRowsController : RowsController {
		readonly RowsController parentRowsController;
		public TextBoxPrintRowsController(DocumentFormattingController documentFormattingController, ColumnController columnController,
			IViewLayoutOptionsProvider viewLayoutOptionsProvider, RowsController parentRowsController)
			: base(documentFormattingController, columnController, viewLayoutOptionsProvider) {
			this.parentRowsController = parentRowsController;
		}
		/// <summary>
		/// A parent rows controller switches floating-object sizing and positioning to the
		/// paragraph-frame controller, which is given that parent.
		/// </summary>
		protected internal override FloatingObjectSizeAndPositionController CreateFloatingObjectSizeAndPositionController() {
			if (parentRowsController != null)
				return new ParagraphFrameFloatingObjectSizeAndPositionController(this, parentRowsController);
			else
				return new FloatingObjectSizeAndPositionController(this);
		}
	}
	#endregion
	#region PrintPageAreController
	public class PrintPageAreController : PageAreaController {
		public PrintPageAreController(IDocumentFormattingContext context, PageController pageController) : base(context, pageController) { }
		/// <summary>
		/// After the page and an area exist, completing the area is a no-op Success, so the single
		/// area stays open for the next column.
		/// </summary>
		public override ColumnFormattingResult CompleteCurrentAreaFormatting() {
			if (PageController.Pages.Count > 0 && Areas.Count > 0)
				return ColumnFormattingResult.Success;
			return base.CompleteCurrentAreaFormatting();
		}
		/// <summary>
		/// Like PrintPageController.GetNextPage: the last area is reused once a page and an area
		/// exist, and only the first request creates one.
		/// </summary>
		public override PageArea GetNextPageArea(bool keepFloatingObjects) {
			if (PageController.Pages.Count > 0 && Areas.Count > 0)
				return Areas.Last;
			else
				return base.GetNextPageArea(keepFloatingObjects);
		}
	}
	#endregion
	#region PrintColumnController
	public class PrintColumnController : ColumnController {
		#region Fields
		/// <summary>
		/// Both values are set by DocumentPrinterFormattingController before formatting, and every
		/// column is placed from them.
		/// </summary>
		Point columnLocation;
		Size size;
		#endregion
		public PrintColumnController(IDocumentFormattingContext context, PageAreaController pageAreaController)
			: base(context, pageAreaController) {
		}
		#region Properties
		public Point ColumnLocation {
			get { return columnLocation; }
			set { columnLocation = value; }
		}
		public Size Size {
			get { return size; }
			set { size = value; }
		}
		#endregion
		/// <summary>
		/// Index continues from the previous column, or starts at 0. The first column, or one after
		/// an empty column, sits at columnLocation. Any other column starts at the bottom of the
		/// previous column's last row. Example: location (10,20), size 100x50, previous last row
		/// bottom 70 gives bounds (10,70,100,50).
		/// </summary>
		protected internal override Column GetNextColumnCore(Column column) {
			Column result = new Column(column != null ? column.Index + 1 : 0);
			if (column == null || column.IsEmpty)
				result.Bounds = new Rectangle(columnLocation.X, columnLocation.Y, size.Width, size.Height);
			else
				result.Bounds = new Rectangle(columnLocation.X, column.Rows.Last.Bounds.Bottom, size.Width, size.Height);
			return result;
		}
		/// <summary>
		/// The page is judged by its last column alone, since earlier columns on the one page are
		/// already filled.
		/// </summary>
		public override bool IsCurrentPageEmpty() {
			return Columns.Last.IsEmpty;
		}
		/// <summary>
		/// Bounds come from the stored list by index, so columnIndex must be within ColumnsBounds.
		/// </summary>
		protected override Rectangle CalculateColumnBoundsCore(int columnIndex) {
			return ColumnsBounds[columnIndex];
		}
		/// <summary>
		/// Widens the base page bounds to cover the column. Example: page (0,0,100,100) and column
		/// (0,80,100,50) give (0,0,100,130).
		/// </summary>
		public override Rectangle GetCurrentPageBounds(Page currentPage, Column currentColumn) {
			Rectangle result = base.GetCurrentPageBounds(currentPage, currentColumn);
			return Rectangle.Union(result, currentColumn.Bounds);
		}
		/// <summary>
		/// Client bounds are widened the same way, so content in a column running past the page
		/// stays inside them.
		/// </summary>
		public override Rectangle GetCurrentPageClientBounds(Page currentPage, Column currentColumn) {
			Rectangle result = base.GetCurrentPageClientBounds(currentPage, currentColumn);
			return Rectangle.Union(result, currentColumn.Bounds);
		}
	}
	#endregion
}
