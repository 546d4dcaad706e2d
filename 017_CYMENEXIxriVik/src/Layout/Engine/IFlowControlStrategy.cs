/*
 * Answers whether a column can be rolled back to its start and whether it holds orphaned floating
 * objects, and finds the topmost orphaned object.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	#region IFlowControlStrategy
	public interface IFlowControlStrategy {
		bool CanRollbackToStartOfColumn(Page pageToRollback, Column columnToRollback);
		bool ContainsOrphanedObjects(Page page, Column column, int rollbackRowIndex);
		ILayoutRectangularFloatingObject FindMostTopOrphanedObject(Page page, CYMENEX.IxriVik.Model.RunIndex pageLastRunIndex);
	}
	#endregion
}
