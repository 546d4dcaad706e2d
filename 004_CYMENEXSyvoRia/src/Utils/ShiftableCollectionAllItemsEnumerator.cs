/*
 * Walks a model index range of a ShiftableCollection one index at a time, including indices that
 * no leaf holds. The abstract enumerator keeps the leaf under the current index and the next leaf
 * in the walking direction, switching between them as the index crosses leaf bounds. Subclasses
 * choose what a missing or rejected index yields. The create enumerator instead reads every index
 * through the collection and creates and stores an item wherever the slot is empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Utils {
	#region ShiftableCollectionAllItemsEnumerator
	public abstract class ShiftableCollectionAllItemsEnumerator<T> : IEnumerator<T> where T : IIndexedObject {
		#region Fields
		readonly ShiftableCollection<T> collection;
		readonly int endIndex;
		readonly int startIndex;
		/// <summary>
		/// Leaf that holds currentItemIndex, or null while the index sits in a gap between leaves.
		/// </summary>
		ShiftableCollectionLeaf<T> currentLeaf;
		/// <summary>
		/// Leaf the walk enters next, or null when Leafs has no more leaves in that direction.
		/// </summary>
		ShiftableCollectionLeaf<T> nextLeaf;
		/// <summary>
		/// Position in Leafs of currentLeaf, or of nextLeaf while currentLeaf is null.
		/// </summary>
		int currentLeafIndex;
		T currentItem;
		int currentItemIndex;
		readonly int increment;
		readonly bool reverse;
		#endregion
		protected ShiftableCollectionAllItemsEnumerator(ShiftableCollection<T> collection, int startIndex, int endIndex, bool reverse) {
			this.collection = collection;
			this.startIndex = startIndex;
			this.endIndex = endIndex;
			this.increment = reverse ? -1 : 1;
			this.reverse = reverse;
			this.Reset();
		}
		#region IEnumerator<T> members
		public T Current { get { return GetCurrent(); } }
		#endregion
		#region IEnumerator members
		object IEnumerator.Current { get { return this.Current; } }
		#endregion
		protected abstract T GetNotExistingItem(int index);
		protected virtual bool IsValidItem(T item) {
			return true;
		}
		protected virtual T PrepareExistingItem(T item, int index) {
			return item;
		}
		T GetCurrent() {
			// An index counts as existing only when its slot is not default and IsValidItem
			// accepts it; anything else goes to GetNotExistingItem with the index.
			return ((!Equals(currentItem, default(T)) && IsValidItem(currentItem))) ? PrepareExistingItem(currentItem, currentItemIndex) : GetNotExistingItem(currentItemIndex);
		}
		public bool MoveNext() {
			currentItemIndex += increment;
			if (currentItemIndex < startIndex || currentItemIndex > endIndex)
				return false;
			if (currentLeaf != null) {
				// Once the index leaves the current leaf, the next leaf in Leafs is loaded; the
				// check below can pick it up at once when it starts right after the old one.
				if (currentItemIndex < currentLeaf.Offset || (currentItemIndex >= currentLeaf.Offset + currentLeaf.Size)) {
					currentLeaf = null;
					this.currentLeafIndex += increment;
					PrepareNextLeaf(currentLeafIndex);
				}
			}
			if (currentLeaf == null && nextLeaf != null)
				if (currentItemIndex >= nextLeaf.Offset && currentItemIndex < nextLeaf.Offset + nextLeaf.Size)
					currentLeaf = nextLeaf;
			if (currentLeaf != null)
				currentItem = currentLeaf[currentItemIndex];
			else
				currentItem = default(T);
			return true;
		}
		void PrepareNextLeaf(int nextLeafIndex) {
			if (nextLeafIndex >= 0 && nextLeafIndex < collection.Leafs.Count)
				nextLeaf = collection.Leafs[nextLeafIndex];
			else
				nextLeaf = null;
		}
		public void Reset() {
			currentItem = default(T);
			currentLeaf = null;
			int index = reverse ? endIndex : startIndex;
			// A negative result is the complement of the position where a leaf holding the index
			// would sit. If leaves cover 0–15 and 32–47 and the search for 20 gives position 1, a
			// forward walk waits for Leafs[1], while a reverse walk steps back to Leafs[0].
			currentLeafIndex = collection.LookUpLeafBinarySearch(index);
			if (currentLeafIndex < 0) {
				currentLeafIndex = ~currentLeafIndex;
				if (reverse)
					currentLeafIndex--;
				PrepareNextLeaf(currentLeafIndex);
			}
			else {
				currentLeaf = collection.Leafs[currentLeafIndex];
				PrepareNextLeaf(currentLeafIndex + increment);
			}
			// Start one step before the first index so that the first MoveNext lands on it: a
			// forward walk from 5 starts at 4.
			currentItemIndex = index - increment;
		}
		public void Dispose() {
		}
	}
	#endregion
	#region ShiftableCollectionAllItemsNULLEnumerator
	public class ShiftableCollectionAllItemsNULLEnumerator<T> : ShiftableCollectionAllItemsEnumerator<T> where T : IIndexedObject {
		public ShiftableCollectionAllItemsNULLEnumerator(ShiftableCollection<T> collection, int startIndex, int endIndex, bool reverse)
			: base(collection, startIndex, endIndex, reverse) { 
		}
		protected override T GetNotExistingItem(int index) {
			return default(T);
		}
		protected override bool IsValidItem(T item) {
			return true;
		}
	}
	#endregion
	#region ShiftableCollectionAllItemsCreateEnumerator
	public class ShiftableCollectionAllItemsCreateEnumerator<T> : IEnumerator<T> where T : IIndexedObject {
		#region Fields
		readonly Func<int, T> createItem;
		readonly IShiftableCollection<T> collection;
		readonly int startIndex;
		readonly int endIndex;
		int currentIndex;
		#endregion
		public ShiftableCollectionAllItemsCreateEnumerator(IShiftableCollection<T> collection, Func<int, T> createItem, int startIndex, int endIndex) {
			this.collection = collection;
			this.startIndex = startIndex;
			this.endIndex = endIndex;
			this.createItem = createItem;
			this.Reset();
		}
		#region IEnumerator<T> members
		/// <summary>
		/// Every read of Current goes through PrepareItem. For an empty index it calls createItem
		/// and passes the result to collection.SetItem, which for the undoable collection in normal
		/// history mode records a history item.
		/// </summary>
		public T Current { get { return PrepareItem(currentIndex); } }
		#endregion
		#region IEnumerator members
		object IEnumerator.Current { get { return this.Current; } }
		#endregion
		T PrepareItem(int index) {
			T cell = collection.GetItem(index);
			if (cell == null) {
				cell = createItem(index);
				collection.SetItem(index, cell);
			}
			return cell;
		}
		public void Dispose() {
		}
		public bool MoveNext() {
			this.currentIndex++;
			return currentIndex <= endIndex;
		}
		public void Reset() {
			this.currentIndex = startIndex - 1;
		}
	}
	#endregion
}
