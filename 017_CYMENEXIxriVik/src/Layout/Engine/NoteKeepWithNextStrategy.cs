/*
 * Flow control for keep-with-next inside notes: rolling back to a column start is never allowed
 * and no orphaned objects are ever reported.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class NoteKeepWithNextStrategy : IFlowControlStrategy {
		public bool CanRollbackToStartOfColumn(Page pageToRollback, Column columnToRollback) {
			return false;
		}
		public bool ContainsOrphanedObjects(Page page, Column column, int rollbackRowIndex) {
			return false;
		}
		public ILayoutRectangularFloatingObject FindMostTopOrphanedObject(Page page, RunIndex pageLastRunIndex) {
			return null;
		}
	}
}
