/*
 * Records an item as recently used.
 */
namespace CYMENEX.XtraEditors {
	public interface IRecentlyUsedItems {
		void RememberItem(object item);
	}
}
