/*
 * Flow control for endnote content: rolling back to the start of a column is always allowed, and
 * orphaned floating objects are never reported.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class EndnoteFlowControlStrategy : IFlowControlStrategy {
		public bool CanRollbackToStartOfColumn(Page pageToRollback, Column columnToRollback) {
			return true;
		}
		public bool ContainsOrphanedObjects(Page page, Column column, int rollbackRowIndex) {
			return false;
		}
		public ILayoutRectangularFloatingObject FindMostTopOrphanedObject(Page page, RunIndex pageLastRunIndex) {
			return null;
		}
	}
}
