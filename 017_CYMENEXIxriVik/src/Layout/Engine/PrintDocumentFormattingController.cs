/*
 * Configures layout for the print layout view, where flow control, footnotes, endnotes and
 * multiple columns are in effect. The factory methods create print-layout page, page area, column
 * and rows controllers. The page area controller returns to its default state whenever formatting
 * is reset or restarted for a section.
 */
using CYMENEX.IxriVik.Layout;
using CYMENEX.Office.Layout;
using Rectangle = System.Drawing.Rectangle;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Native;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class PrintLayoutViewDocumentFormattingController : DocumentFormattingController {
		public PrintLayoutViewDocumentFormattingController(IDocumentFormattingContext context)
			: base(context) {
		}
		public override bool FlowControlsAllowed { get { return true; } }
		/// <summary>
		/// Balancing needs the compatibility flag off, and it also needs both continuous section
		/// breaks and column balancing allowed in the engine options.
		/// </summary>
		public override bool ColumnBalancingAllowed {
			get {
				if (DocumentModel.CompatibilitySettings.NoColumnBalance)
					return false;
				LayoutEngineOptions options = DocumentModel.LayoutEngineOptions;
				return options.ContinuousSectionBreakAllowed && options.ColumnBalanceAllowed;
			}
		}
		public override bool RepeatHeaderRowAllowed { get { return DocumentModel.LayoutEngineOptions.RepeatHeaderRowAllowed; } }
		protected internal override PageController CreatePageController() {
			return new PrintLayoutViewPageController(Context);
		}
		protected internal override ColumnController CreateColumnController() {
			return new PrintLayoutViewColumnController(Context, PageAreaController);
		}
		protected internal override PageAreaController CreatePageAreaController() {
			return new PrintLayoutViewPageAreaController(Context, PageController);
		}
		protected internal override RowsController CreateRowController() {
			// Rows use the print-layout view options from the document model.
			return new RowsController(this, ColumnController, new ViewLayoutOptionsProvider(Context.DocumentModel.LayoutOptions.PrintLayoutView));
		}
		protected override IFootnoteController CreateFootNoteController() {
			return new FootnoteController(Context);
		}
		protected override IEndnoteController CreateEndNoteController() {
			return new EndnoteController(Context);
		}
		public override FloatingTableDocumentFormattingController CreateFloatingTableDocumentFormattingController(FloatingTableFormattingContext context) {
			return new PrintLayoutViewFloatingTableDocumentFormattingController(context);
		}
		internal override void ShiftEvenPagesToGutter() {
			PageController.ShiftEvenPagesToGutter();
		}
	}
	#region PrintLayoutViewColumnController
	public class PrintLayoutViewColumnController : ColumnController {
		public PrintLayoutViewColumnController(IDocumentFormattingContext context, PageAreaController pageAreaController)
			: base(context, pageAreaController) {
		}
		protected override Rectangle CalculateColumnBoundsCore(int columnIndex) {
			// Each column gets its own computed bounds, unlike draft view, which always uses the
			// first.
			return ColumnsBounds[columnIndex];
		}
	}
	#endregion
	#region PrintLayoutViewPageAreaController
	public class PrintLayoutViewPageAreaController : PageAreaController {
		public PrintLayoutViewPageAreaController(IDocumentFormattingContext context, PageController pageController)
			: base(context, pageController) {
		}
		/// <summary>
		/// Switching to the default state first makes the base reset start from it rather than from
		/// the state left by earlier formatting.
		/// </summary>
		public override void Reset(Section section) {
			SwitchToDefaultState();
			base.Reset(section);
		}
		public override void RestartFormattingFromTheStartOfSection(Section section, int currentAreaIndex) {
			SwitchToDefaultState();
			// When ShouldApplyNewColumnSectionBreak holds for the section, the fresh state takes
			// over the bounds of the area at currentAreaIndex before the base restart runs.
			if (PageAreaControllerState.ShouldApplyNewColumnSectionBreak(section))
				State.RestoreCurrentAreaBounds(Areas[currentAreaIndex].Bounds);
			base.RestartFormattingFromTheStartOfSection(section, currentAreaIndex);
		}
		public override void RestartFormattingFromTheMiddleOfSection(Section section, int currentAreaIndex) {
			SwitchToDefaultState();
			if (PageAreaControllerState.ShouldApplyNewColumnSectionBreak(section))
				State.RestoreCurrentAreaBounds(Areas[currentAreaIndex].Bounds);
			base.RestartFormattingFromTheMiddleOfSection(section, currentAreaIndex);
		}
		/// <summary>
		/// Builds a state through CreateState with argument 0 and makes it current; Reset and both
		/// restart methods call this before their base versions.
		/// </summary>
		protected internal virtual void SwitchToDefaultState() {
			PageAreaControllerState newState = CreateState(0);
			SwitchToState(newState);
		}
	}
	#endregion
}
