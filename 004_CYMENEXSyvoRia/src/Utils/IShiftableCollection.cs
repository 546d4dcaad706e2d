/*
 * Declares an indexed collection of IIndexedObject items held in leaves. It supports lookup,
 * enumeration of existing items or of all items over index ranges, setting and clearing single
 * indexes, and clearing ranges. It can also copy ranges from another leaf and shift items up or
 * down by a count.
 */
namespace CYMENEX.SyvoRia.Utils {
	using System.Collections.Generic;
	using CYMENEX.SyvoRia.Utils.Trees;

	public interface IShiftableCollection<T> : IEnumerable<T> where T : IIndexedObject {
		T this[int index] { get; set; }
		T First { get; }
		T Last { get; }
		bool IsEmpty { get; }

		ShiftableCollectionLeafs<T> Leafs { get; }

		void Clear();
		bool Contains(T item);
		bool Contains(int index);
		void CopyTo(T[] array, int arrayIndex);
		/// <summary>
		/// createItem maps an int index to a T, while the existing-item enumerators take no such
		/// factory.
		/// </summary>
		IEnumerator<T> GetAllItemsEnumerator(int startIndex, int endIndex, System.Func<int, T> createItem);
		IEnumerable<T> GetExistingItems(int startIndex, int endIndex);
		/// <summary>
		/// This overload adds a direction and a Predicate filter on top of the start and end index
		/// range.
		/// </summary>
		IEnumerable<T> GetExistingItems(int startIndex, int endIndex, bool reverse, System.Predicate<T> filter);
		IEnumerator<T> GetExistingItemsEnumerator();
		IEnumerator<T> GetExistingItemsEnumerator(int startIndex, int endIndex);
		IEnumerator<T> GetExistingItemsEnumerator(int startIndex, int endIndex, bool reverse);
		IEnumerator<T> GetExistingItemsEnumerator(int startIndex, int endIndex, bool reverse, System.Predicate<T> filter);
		IEnumerable<T> GetAllItems(int startIndex, int endIndex, bool reverse);
		IEnumerator<T> GetAllItemsEnumerator(int startIndex, int endIndex, bool reverse);
		T GetItem(int modelItemIndex);
		int IndexOf(T item);
		void SetItem(int index, T item);
		void ClearItem(int index);
		void ShiftDown(int modelItemIndex, int count);
		void ShiftUp(int index, int count);
		void ForEach(System.Action<T> action);
		int LookUpLeafBinarySearch(int startIndex);
		void ClearRange(int startIndex, int count);
		void CopyRangeFrom(ShiftableCollectionLeaf<T> otherLeaf, int index, int count);
	}
}
