/*
 * Column controller for a simple view. It maps every column index to the first column's bounds and
 * keeps spacing-before when a row moves to the next column. It also creates a calculator that
 * produces a single column rectangle.
 */
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class SimpleViewColumnController : ColumnController {
		public SimpleViewColumnController(IDocumentFormattingContext context, PageAreaController pageAreaController)
			: base(context, pageAreaController) {
		}
		public override bool ShouldZeroSpacingBeforeWhenMoveRowToNextColumn { get { return false; } }
		/// <summary>
		/// Whatever index is asked for, the first entry is returned; this needs ColumnsBounds to
		/// hold at least one rectangle, which the single-rectangle calculator below supplies.
		/// </summary>
		protected override System.Drawing.Rectangle CalculateColumnBoundsCore(int columnIndex) {
			return ColumnsBounds[0];
		}
		protected internal override ColumnsBoundsCalculator CreateColumnBoundsCalculator() {
			return new SimpleViewColumnsBoundsCalculator(PageAreaController.PageController.DocumentLayout.DocumentModel.ToDocumentLayoutUnitConverter);
		}
	}
}
