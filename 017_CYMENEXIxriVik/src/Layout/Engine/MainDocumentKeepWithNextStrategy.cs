/*
 * Keep-with-next variant of main document flow control, whose rollback rule depends on the
 * compatibility mode.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	public class MainDocumentKeepWithNextStrategy : MainDocumentFlowControlStrategy {
		public MainDocumentKeepWithNextStrategy(PageController pageController) : base(pageController) { }
		public override bool CanRollbackToStartOfColumn(Page pageToRollback, Column columnToRollback) {
			// In V15 or earlier modes only pages with more than one area allow rollback, and the
			// column index is ignored.
			if (PieceTable.DocumentModel.CompatibilitySettings.CompatibilityMode <= UICompatibilityMode.V15)
				return pageToRollback.Areas.Count > 1;
			else
				return base.CanRollbackToStartOfColumn(pageToRollback, columnToRollback);
		}
	}
}
