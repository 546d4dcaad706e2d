/*
 * Declares an enumerator that is notified of insertions and deletions by the affected item's value
 * order.
 */
namespace CYMENEX.SyvoRia.Utils {
	public interface IShiftableEnumerator {
		void OnObjectInserted(int insertedItemValueOrder);
		void OnObjectDeleted(int deletedItemValueOrder);
	}
}
