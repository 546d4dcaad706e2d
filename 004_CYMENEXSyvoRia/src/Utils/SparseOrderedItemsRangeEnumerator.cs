/*
 * Limits an ordered range enumeration over a list that may have no items for some indexes. It
 * finds the actual first and last list positions by binary search. The searches compare against
 * objects that subclasses build from the near and far item indexes.
 */
using System.Collections.Generic;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Utils {
	#region SparseOrderedItemsRangeEnumerator<T>
	public abstract class SparseOrderedItemsRangeEnumerator<T> : OrderedItemsRangeEnumerator<T> {
		protected abstract internal System.IComparable<T> CreateComparable(int itemIndex);
		protected SparseOrderedItemsRangeEnumerator(IList<T> items, int nearItemIndex, int farItemIndex, bool reverseOrder, System.Predicate<T> filter)
			: base(items, nearItemIndex, farItemIndex, reverseOrder, filter) {
		}
		protected override int CalculateActualFirstIndex() {
			return Algorithms.BinarySearchReverseOrder<T>(this.Items, CreateComparable(NearItemIndex));
		}
		protected override int CalculateActualLastIndex() {
			// Searches from ActualFirstIndex + 1 to the list's end, so the first index must
			// already be worked out when this runs.
			return Algorithms.BinarySearchReverseOrder<T>(this.Items, CreateComparable(FarItemIndex), this.ActualFirstIndex + 1, this.Items.Count - 1);
		}
		protected override int ValidateActualLastIndex(int farItemIndex, int actualLastIndex) {
			// A position past the end, or one where the far comparable compares greater than the
			// item there, moves the end back one; with Count 5, an index of 5 becomes 4.
			if (actualLastIndex >= Items.Count || CreateComparable(farItemIndex).CompareTo(Items[actualLastIndex]) > 0)
				return actualLastIndex - 1;
			return actualLastIndex;
		}
	}
	#endregion
}
