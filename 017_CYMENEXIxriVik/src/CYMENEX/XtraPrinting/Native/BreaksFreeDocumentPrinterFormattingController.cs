/*
 * Supplies the breaks-free layout pipeline by creating page, page area, column and row controllers
 * that replace the paged defaults. It routes column position and size straight to the page
 * controller, so the single column and the page share one rectangle. Floating tables use the
 * simple-view controller.
 */
using System.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
using CYMENEX.IxriVik.Native;

namespace CYMENEX.XtraPrinting.Native {
	#region BreaksFreeDocumentPrinterFormattingController
	class BreaksFreeDocumentPrinterFormattingController : DocumentPrinterFormattingController {
		public BreaksFreeDocumentPrinterFormattingController(IDocumentFormattingContext context)
			: base(context) {
		}
		public override Point ColumnLocation {
			get { return PageController.Location; }
			// Assigning an equal value returns early. Any change moves the page controller and
			// calls Reset(false), so layout is redone with the new origin; the ColumnSize setter
			// works the same way.
			set {
				if (ColumnLocation == value)
					return;
				PageController.Location = value;
				Reset(false);
			}
		}
		public override Size ColumnSize {
			get { return PageController.Size; }
			set {
				if (ColumnSize == value)
					return;
				PageController.Size = value;
				Reset(false);
			}
		}
		/// <summary>
		/// Gives typed access to the Location and Size properties that ColumnLocation and
		/// ColumnSize read and write.
		/// </summary>
		public new BreaksFreePrintPageController PageController {
			get { return (BreaksFreePrintPageController)base.PageController; }
		}
		protected internal override PageController CreatePageController() {
			return new BreaksFreePrintPageController(Context);
		}
		protected internal override ColumnController CreateColumnController() {
			return new BreaksFreePrintColumnController(Context, PageAreaController);
		}
		protected internal override PageAreaController CreatePageAreaController() {
			return new BreaksFreePageAreaController(Context, PageController);
		}
		/// <summary>
		/// Rows take their view options from the print layout view, wrapped in the breaks-free
		/// provider.
		/// </summary>
		protected internal override RowsController CreateRowController() {
			return new RowsController(this, ColumnController, new BreaksFreeViewLayoutOptionsProvider(DocumentModel.LayoutOptions.PrintLayoutView));
		}
		public override FloatingTableDocumentFormattingController CreateFloatingTableDocumentFormattingController(FloatingTableFormattingContext context) {
			return new SimpleViewFloatingTableDocumentFormattingController(context);
		}
	}
	#endregion
}
