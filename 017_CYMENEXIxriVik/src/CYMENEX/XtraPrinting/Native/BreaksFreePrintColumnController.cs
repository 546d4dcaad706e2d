/*
 * Lays out one column per page that fills the full page bounds, and widens the reported page and
 * client bounds so they cover the current column.
 */
using System.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;

namespace CYMENEX.XtraPrinting.Native {
	#region BreaksFreePrintColumnController
	class BreaksFreePrintColumnController : ColumnController {
		public BreaksFreePrintColumnController(IDocumentFormattingContext context, PageAreaController pageAreaController)
			: base(context, pageAreaController) {
		}
		protected override Rectangle CalculateColumnBoundsCore(int columnIndex) {
			return PageAreaController.PageController.PageBounds;
		}
		public override Rectangle GetCurrentPageBounds(Page currentPage, Column currentColumn) {
			Rectangle basicBounds = base.GetCurrentPageBounds(currentPage, currentColumn);
			// Rectangle.Union returns the smallest rectangle that holds both inputs. For example,
			// page (0,0,600,400) with column (0,0,600,550) gives (0,0,600,550), so content that
			// outgrows the page stays inside the reported bounds.
			return Rectangle.Union(basicBounds, currentColumn.Bounds);
		}
		public override Rectangle GetCurrentPageClientBounds(Page currentPage, Column currentColumn) {
			Rectangle basicBounds = base.GetCurrentPageClientBounds(currentPage, currentColumn);
			return Rectangle.Union(basicBounds, currentColumn.Bounds);
		}
	}
	#endregion
}
