/*
 * Refresh data with old and new item counts, ungroup item indexes and visitor support.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IPivotCacheItemRefreshInfo {
		int OldItemCount { get; }
		int NewItemCount { get; }
		void AddUngroupItem(int newItemIndex);
		void Visit(PivotCacheItemRefreshInfoVisitor visitor);
		void AfterVisit();
	}
}
