/*
 * Base for enumerators that start at a position found by a binary search over the item list
 * instead of at index 0. They stop when the list ends or when the subclass rejects the far index.
 */
namespace CYMENEX.SyvoRia.Layout {
	using System.Collections.Generic;
	using CYMENEX.Utils;
	public abstract class VisibleColumnItemsEnumeratorBase<T> : VisibleWorksheetItemsEnumeratorBase<T>
		where T : class {
		readonly IList<T> items;
		readonly int nearItemIndex;
		readonly int farItemIndex;
		protected VisibleColumnItemsEnumeratorBase(IList<T> items, int nearItemIndex, int farItemIndex) {
			this.items = items;
			this.nearItemIndex = nearItemIndex;
			this.farItemIndex = farItemIndex;
		}
		protected IList<T> Items { get { return items; } }
		protected abstract System.IComparable<T> CreateComparable(int index);
		protected override bool IsValidCurrentIndex { get { return CurrentIndex < items.Count && CheckValidFarItemIndex(farItemIndex); } }
		protected abstract bool CheckValidFarItemIndex(int index);
		protected override int GetFirstIndex() {
			int result = Algorithms.BinarySearchReverseOrder(items, CreateComparable(nearItemIndex));
			// A negative search result is complemented into a usable start index, so -3 becomes 2
			// and enumeration starts there instead of failing.
			if(result < 0)
				result = ~result;
			return result;
		}
		protected override T GetCurrentItem(int currentIndex) {
			return items[currentIndex];
		}
	}
}
