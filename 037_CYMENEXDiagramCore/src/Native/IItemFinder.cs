/*
 * Looks up an item on demand; it is covariant, so a finder widens to base types.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface IItemFinder<out T> {
		T FindItem();
	}
}
