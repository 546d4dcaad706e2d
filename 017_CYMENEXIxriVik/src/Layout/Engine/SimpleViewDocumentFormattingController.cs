/*
 * Configures layout for the simple view. It keeps the SimpleView it serves and creates simple-view
 * page, column and rows controllers, the simple-view floating-table and tables controllers, and
 * empty footnote and endnote controllers.
 */
using CYMENEX.Office.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Native;

namespace CYMENEX.IxriVik.Layout.Engine {
	#region SimpleViewDocumentFormattingController
	public class SimpleViewDocumentFormattingController : DocumentFormattingController {
		#region Fields
		/// <summary>
		/// Read by SimpleViewCurrentHorizontalPositionController, through
		/// SimpleViewRowsController.Controller, to check whether word wrap is on.
		/// </summary>
		readonly SimpleView view;
		#endregion
		public SimpleViewDocumentFormattingController(SimpleView view, IDocumentFormattingContext context)
			: base(context) {
			this.view = view;
		}
		#region Properties
		public SimpleView View { get { return view; } }
		#endregion
		protected internal override PageController CreatePageController() {
			return new SimpleViewPageController(Context);
		}
		protected internal override ColumnController CreateColumnController() {
			return new SimpleViewColumnController(Context, PageAreaController);
		}
		protected internal override RowsController CreateRowController() {
			return new SimpleViewRowsController(this, ColumnController);
		}
		/// <summary>
		/// Footnotes and endnotes are handled by the empty controller variants.
		/// </summary>
		protected override IFootnoteController CreateFootNoteController() {
			return new EmptyFootnoteController();
		}
		protected override IEndnoteController CreateEndNoteController() {
			return new EmptyEndnoteController();
		}
		public override FloatingTableDocumentFormattingController CreateFloatingTableDocumentFormattingController(FloatingTableFormattingContext context) {
			return new SimpleViewFloatingTableDocumentFormattingController(context);
		}
		protected override TablesController CreateTablesController() {
			return new SimpleViewTablesController(this);
		}
	}
	#endregion
}
