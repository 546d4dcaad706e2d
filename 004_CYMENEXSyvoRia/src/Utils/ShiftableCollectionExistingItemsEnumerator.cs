/*
 * Yields only the non-null items in a model index range, forward or backward, stepping leaf by
 * leaf and, inside each leaf, only across the span between its first and last occupied slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Drawing.Internal;

namespace CYMENEX.SyvoRia.Utils {
	public class ShiftableCollectionExistingItemsEnumerator<T> : IEnumerator<T> where T : IIndexedObject {
		#region Fields
		readonly ShiftableCollection<T> collection;
		readonly int endIndex;
		readonly int startIndex;
		ShiftableCollectionLeaf<T> currentLeaf;
		int currentLeafIndex;
		T currentItem;
		int currentItemIndex;
		readonly int increment;
		readonly bool reverse;
		#endregion
		public ShiftableCollectionExistingItemsEnumerator(ShiftableCollection<T> collection, int startIndex, int endIndex, bool reverse) {
			this.collection = collection;
			this.startIndex = startIndex;
			this.endIndex = endIndex;
			this.increment = reverse ? -1 : 1;
			this.reverse = reverse;
			this.Reset();
		}
		#region IEnumerator<T> members
		public T Current { get { return currentItem; } }
		#endregion
		#region IEnumerator members
		object IEnumerator.Current { get { return this.Current; } }
		public bool MoveNext() {
			// A null leaf after Reset means no leaf lies in the walking direction, so the range
			// holds nothing.
			if (currentLeaf == null)
				return false;
			do {
				currentItemIndex += increment;
				// Past the current leaf's occupied span, jump to the next leaf's first occupied
				// slot, or to its last one when walking in reverse.
				if (currentItemIndex < (currentLeaf.Offset + currentLeaf.FirstInnerIndex) || currentItemIndex > (currentLeaf.Offset + currentLeaf.LastInnerIndex)) {
					currentLeafIndex += increment;
					currentLeaf = null;
					if (currentLeafIndex < 0 || currentLeafIndex >= collection.Leafs.Count)
						return false;
					currentLeaf = collection.Leafs[currentLeafIndex];
					currentItemIndex = currentLeaf.Offset;
					currentItemIndex += reverse ? currentLeaf.LastInnerIndex : currentLeaf.FirstInnerIndex;
				}
				// Checked after any jump, so the walk stops at the first position beyond the range
				// even if that leaf holds more items.
				if (currentItemIndex < startIndex || currentItemIndex > endIndex)
					return false;
				currentItem = currentLeaf[currentItemIndex];
			} while (currentItem == null);

			return true;
		}
		public void Reset() {
			currentItem = default(T);
			currentLeaf = null;
			int index = reverse ? endIndex : startIndex;
			currentLeafIndex = collection.LookUpLeafBinarySearch(index);
			if (currentLeafIndex < 0) {
				currentLeafIndex = ~currentLeafIndex;
				if (reverse)
					currentLeafIndex--;
				if ((currentLeafIndex < 0) || (currentLeafIndex >= collection.Leafs.Count))
					return;
			}
			currentLeaf = collection.Leafs[currentLeafIndex];
			// Skip the empty slots before the leaf's first occupied slot (after its last one in
			// reverse), then back off one step so that MoveNext lands there.
			if (reverse)
				index = Math.Min(currentLeaf.Offset + currentLeaf.LastInnerIndex, index);
			else
				index = Math.Max(currentLeaf.Offset + currentLeaf.FirstInnerIndex, index);
			currentItemIndex = index - increment;
		}
		#endregion
		public void Dispose() {
		}
	}
}
