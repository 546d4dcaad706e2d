/*
 * Enumerates the items of a ShiftableCollection leaf by leaf over an index range, and merges two
 * index-ordered item enumerators into one sequence. The direct enumerator locates the first leaf
 * through the collection's binary search and then chains each later leaf's GetExistingItems
 * enumerator. The combined enumerator steps two sources in lockstep, always yielding the smaller
 * Index first. Modification event arguments carry the start index and count of a change.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Utils {
	#region ShiftableCollectionExistingItemsDirectEnumerator
	public class ShiftableCollectionExistingItemsDirectEnumerator<T> : IEnumerator<T> where T : IIndexedObject {
		readonly ShiftableCollection<T> collection;
		readonly int endIndex;
		readonly int startIndex;
		/// <summary>
		/// Stays null when no leaf lies at or after startIndex, so MoveNext returns false at once.
		/// </summary>
		IEnumerator<T>? currentleafEnumerator;
		int currentLeafIndex;
		public ShiftableCollectionExistingItemsDirectEnumerator(ShiftableCollection<T> collection, int startIndex, int endIndex) {
			this.collection = collection;
			this.startIndex = startIndex;
			this.endIndex = endIndex;
			Reset();
		}
		#region IEnumerator<T> implementation
		public T Current { get { return currentleafEnumerator!.Current; } }
		#endregion
		#region IEnumerator implementation
		object? System.Collections.IEnumerator.Current { get { return Current; } }
		public bool MoveNext() {
			if (currentleafEnumerator == null)
				return false;
			if (currentleafEnumerator.MoveNext())
				return true;
			// The current leaf is exhausted, so move to the next one. Every later leaf is visited
			// with the same startIndex and endIndex, and range filtering is left to
			// GetExistingItems.
			currentLeafIndex++;
			if (currentLeafIndex >= collection.Leafs.Count)
				return false;
			currentleafEnumerator = collection.Leafs[currentLeafIndex].GetExistingItems(startIndex, endIndex).GetEnumerator();
			return currentleafEnumerator.MoveNext();
		}
		public void Reset() {
			int index = startIndex;
			currentLeafIndex = collection.LookUpLeafBinarySearch(index);
			// A negative result is the complement of the insertion point, so ~ gives the first
			// leaf after startIndex, or Leafs.Count when none follows.
			if (currentLeafIndex < 0) {
				currentLeafIndex = ~currentLeafIndex;
				if (currentLeafIndex >= collection.Leafs.Count)
					return;
			}
			ShiftableCollectionLeaf<T> currentLeaf = collection.Leafs[currentLeafIndex];
			// startIndex lies beyond the last absolute index this leaf holds (Offset +
			// LastInnerIndex), so enumeration starts from the following leaf.
			if (index > currentLeaf.Offset + currentLeaf.LastInnerIndex) {
				currentLeafIndex++;
				if (currentLeafIndex >= collection.Leafs.Count)
					return;
				currentLeaf = collection.Leafs[currentLeafIndex];
			}
			currentleafEnumerator = currentLeaf.GetExistingItems(startIndex, endIndex).GetEnumerator();
		}
		#endregion
		#region IDisposable implementation
		public void Dispose() {
		}
		#endregion
	}
	#endregion
	#region ShiftableCollectionCombinedEnumerator
	public class ShiftableCollectionCombinedEnumerator<T> : IEnumerator<T> where T : IIndexedObject {
		readonly IEnumerator<T> primaryEnumerator;
		readonly IEnumerator<T> secondaryEnumerator;
		#region Fields
		IEnumerator<T>? activeEnumerator;
		/// <summary>
		/// A skip flag holds an enumerator in place when its current item has not been yielded yet,
		/// so the next MoveNext reuses its last result instead of advancing it.
		/// </summary>
		bool skipMovePrimary;
		bool skipMoveSecondary;
		bool lastMovePrimaryResult;
		bool lastMoveSecondaryResult;
		#endregion
		public ShiftableCollectionCombinedEnumerator(IEnumerator<T> primaryEnumerator, IEnumerator<T> secondaryEnumerator) {
			Guard.ArgumentNotNull(primaryEnumerator, "primaryEnumerator");
			Guard.ArgumentNotNull(secondaryEnumerator, "secondaryEnumerator");
			this.primaryEnumerator = primaryEnumerator;
			this.secondaryEnumerator = secondaryEnumerator;
		}
		#region IEnumerator<T> implementation
		public T Current { get { return GetCurrent(); } }
		#endregion
		#region IDisposable
		public void Dispose() {
			IDisposable? temp = primaryEnumerator;
			if(temp != null)
				temp.Dispose();
			temp = secondaryEnumerator;
			if (temp != null)
				temp.Dispose();
		}
		#endregion
		#region IEnumerator implementation
		object? System.Collections.IEnumerator.Current { get { return GetCurrent(); } }
		public bool MoveNext() {
			lastMovePrimaryResult = skipMovePrimary ? lastMovePrimaryResult : primaryEnumerator.MoveNext();
			lastMoveSecondaryResult = skipMoveSecondary ? lastMoveSecondaryResult : secondaryEnumerator.MoveNext();
			if (!lastMovePrimaryResult && !lastMoveSecondaryResult)
				return false;
			skipMovePrimary = false;
			skipMoveSecondary = false;
			if (!lastMovePrimaryResult) {
				activeEnumerator = secondaryEnumerator;
				skipMovePrimary = true;
				return lastMoveSecondaryResult;
			}
			if (!lastMoveSecondaryResult) {
				activeEnumerator = primaryEnumerator;
				skipMoveSecondary = true;
				return lastMovePrimaryResult;
			}
			// Example: primary Index 1,3 and secondary 2,3 yield 1 (primary), 2 (secondary), then
			// 3 from primary. This gives ascending order only if both inputs are ascending.
			int difference = primaryEnumerator.Current.Index - secondaryEnumerator.Current.Index;
			// On equal Index both flags stay cleared, so the next call advances both and the
			// secondary's item is dropped in favour of the primary's.
			if (difference == 0)
				activeEnumerator = primaryEnumerator;
			else if (difference < 0) {
				activeEnumerator = primaryEnumerator;
				skipMoveSecondary = true;
			}
			else {
				activeEnumerator = secondaryEnumerator;
				skipMovePrimary = true;
			}
			return true;
		}
		public void Reset() {
			primaryEnumerator.Reset();
			secondaryEnumerator.Reset();
			// Clearing the flags makes the next MoveNext advance both enumerators from their
			// start.
			skipMovePrimary = false;
			skipMoveSecondary = false;
		}
		#endregion
		T GetCurrent() {
			return activeEnumerator!.Current;
		}
	}
	#endregion
	#region ShiftableCollectionAfterModificationEventArgs
	/// <summary>
	/// Reports where a modification began and how many items it covered.
	/// </summary>
	public class ShiftableCollectionAfterModificationEventArgs : EventArgs {
		public int StartIndex { get; private set; }
		public int Count { get; private set; }
		internal ShiftableCollectionAfterModificationEventArgs(int startIndex, int count) {
			StartIndex = startIndex;
			Count = count;
		}
	}
	#endregion
}
