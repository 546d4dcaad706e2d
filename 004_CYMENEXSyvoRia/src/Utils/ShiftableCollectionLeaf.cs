/*
 * Stores one block of a shiftable collection: an array whose slot i holds the item for model index
 * Offset + i. The first and last non-null slots are tracked so scans skip empty ends, with
 * int.MaxValue and int.MinValue marking an empty leaf. Inserting, clearing, copying, resizing and
 * removing slots each repair those two bounds, and the shift and remove paths rewrite each moved
 * item's Index from its new slot. CompareTo and the comparable class tell whether a model index
 * falls inside a leaf, or on which side of it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Utils {
	public class ShiftableCollectionLeaf<T> where T : IIndexedObject {
		T[] array;
		int firstInnerIndex;
		int lastInnerIndex;
		int offset = -1;
		public ShiftableCollectionLeaf(int position, int leafSize) {
			this.offset = position;
			this.array = new T[leafSize];
			this.firstInnerIndex = int.MaxValue;
			this.lastInnerIndex = int.MinValue;
		}
		protected internal T[] InnerArray { get { return array; } }
		public int Size { get { return InnerArray.Length; } }
		public int Offset { get { return offset; } }
		/// <summary>
		/// An empty leaf keeps firstInnerIndex at int.MaxValue, which is above Size, so First
		/// yields default.
		/// </summary>
		public T First { get { return firstInnerIndex > Size ? (default(T)) : GetItemByInnerIndex(firstInnerIndex); } }
		public T Last { get { return lastInnerIndex < 0 ? (default(T)) : GetItemByInnerIndex(lastInnerIndex); } }
		public T this[int index] { get { return GetItem(index); } set { Insert(value, index); } }
		public bool IsEmpty { get { return firstInnerIndex == int.MaxValue && lastInnerIndex == int.MinValue; } }
		public int LastInnerIndex { get { return lastInnerIndex; } internal set { lastInnerIndex = value; } }
		public int FirstInnerIndex { get { return firstInnerIndex; } internal set { firstInnerIndex = value; } }
		T GetItem(int modelIndex) {
			return array[modelIndex - offset];
		}
		T GetItemByInnerIndex(int innerIndex) {
			return array[innerIndex];
		}
		/// <summary>
		/// Takes a model index: with Offset 32, index 35 writes slot 3. Returns true when the slot
		/// was empty; a null item clears the slot.
		/// </summary>
		public bool Insert(T item, int modelItemIndex) {
			int innerIndex = modelItemIndex - offset;
			bool result = InnerArray[innerIndex] == null;
			InnerArray[innerIndex] = item;
			ActualizeBoundaryIndices(item, innerIndex);
			return result;
		}
		/// <summary>
		/// Storing an item widens the bounds, while clearing a bound slot rescans inward. First is
		/// fixed before last, so removing a lone item sets first to int.MaxValue; the last scan
		/// then runs no steps and sets int.MinValue.
		/// </summary>
		void ActualizeBoundaryIndices(T item, int innerIndex) {
			if (item == null) {
				if (innerIndex == firstInnerIndex)
					UpdateFirstBoundaryIndex(firstInnerIndex);
				if (innerIndex == lastInnerIndex)
					UpdateLastBoundaryIndex(lastInnerIndex);
			}
			else {
				if (innerIndex < firstInnerIndex)
					firstInnerIndex = innerIndex;
				if (innerIndex > lastInnerIndex)
					lastInnerIndex = innerIndex;
			}
		}
		void UpdateFirstBoundaryIndex(int startIndex) {
			for (int i = startIndex; i <= lastInnerIndex; i++)
				if (array[i] != null) {
					this.firstInnerIndex = i;
					return;
				}
			this.firstInnerIndex = int.MaxValue;
		}
		void UpdateLastBoundaryIndex(int startIndex) {
			for (int i = startIndex; i >= firstInnerIndex; i--) {
				if (array[i] != null) {
					this.lastInnerIndex = i;
					return;
				}
			}
			this.lastInnerIndex = int.MinValue;
		}
		/// <summary>
		/// Moves the items from the model index onward count slots toward higher indices and leaves
		/// the vacated slots empty. The array grows by count when the last item would fall off:
		/// size 16, last slot 14 and count 3 give 17 ≥ 16 and a 19-slot array.
		/// </summary>
		internal void ShiftDownItems(int modelItemIndex, int count) {
			Guard.ArgumentPositive(count, "Count have to be positive");
			if (!ContainsItemsAfter(modelItemIndex))
				return;
			int oldSize = this.Size;
			int innerItemIndex = modelItemIndex - offset;
			int newSize = oldSize;
			if (lastInnerIndex + count >= oldSize) {
				Array.Resize(ref array, oldSize + count);
				newSize += count;
			}
			Array.Copy(InnerArray, innerItemIndex, InnerArray, innerItemIndex + count, lastInnerIndex - innerItemIndex + 1);
			Array.Clear(InnerArray, innerItemIndex, count);
			if (innerItemIndex <= firstInnerIndex)
				firstInnerIndex += count;
			if (innerItemIndex <= lastInnerIndex)
				lastInnerIndex += count;
			ShiftItemIndices(innerItemIndex, count);
		}
		/// <summary>
		/// Moves the whole leaf by count model indices, so each stored item's Index moves by the
		/// same count.
		/// </summary>
		public void ShiftOffset(int count) {
			this.offset += count;
			ShiftItemIndices(count);
		}
		void ShiftItemIndices(int count) {
			foreach (T item in GetExistingItems()) {
				item.Index += count;
			}
		}
		/// <summary>
		/// Sets each item's Index from its slot, from startIndex up to the last occupied slot, so
		/// it equals Offset plus the slot after a move.
		/// </summary>
		void ShiftItemIndices(int startIndex, int count) {
			for (int i = startIndex; i <= lastInnerIndex; i++) {
				T item = array[i];
				if (item != null)
					item.Index = i + offset;
			}
		}
		public IEnumerable<T> GetExistingItems() {
			for (int i = firstInnerIndex; i <= lastInnerIndex; i++) {
				T item = array[i];
				if (item != null)
					yield return item;
			}
		}
		public IEnumerable<T> GetExistingItems(int startIndex, int endIndex) {
			int startInnerIndex = Math.Max(startIndex - Offset, FirstInnerIndex);
			int endInnerIndex = Math.Min(endIndex - Offset, LastInnerIndex);
			for (int i = startInnerIndex; i <= endInnerIndex; i++) {
				T item = array[i];
				if (item != null)
					yield return item;
			}
		}
		/// <summary>
		/// Copies slots from another leaf and then repairs the bounds. Into an empty leaf, first is
		/// set to the block start, last is found by scanning down from the block end, and first by
		/// scanning up; if every copied slot is null, both end on their empty markers.
		/// </summary>
		public void CopyFrom(ShiftableCollectionLeaf<T> leaf, int sourceIndex, int destinationIndex, int count) {
			Array.Copy(leaf.InnerArray, sourceIndex, InnerArray, destinationIndex, count);
			if (firstInnerIndex >= destinationIndex) {
				if (lastInnerIndex < destinationIndex + count) {
					this.firstInnerIndex = destinationIndex;
					UpdateLastBoundaryIndex(destinationIndex + count - 1);
				}
				UpdateFirstBoundaryIndex(destinationIndex);
			}
			else if (lastInnerIndex < destinationIndex + count)
				UpdateLastBoundaryIndex(destinationIndex + count - 1);
			ShiftItemIndices(destinationIndex, count);
		}
		public void Resize(int newSize) {
			int oldSize = this.Size;
			// When no item sits below the new size, the leaf becomes empty; otherwise a shrink
			// rescans last from the new end, and growing keeps both bounds.
			if (firstInnerIndex >= newSize) {
				this.firstInnerIndex = int.MaxValue;
				this.lastInnerIndex = int.MinValue;
			}
			else if (newSize < oldSize) {
				UpdateLastBoundaryIndex(newSize - 1);
			}
			Array.Resize(ref this.array, newSize);
		}
		/// <summary>
		/// Clears slots index through index + count - 1 only where they meet the occupied span.
		/// When that span lies wholly inside the range, the leaf is marked empty, and a range
		/// outside the span changes nothing.
		/// </summary>
		public void Clear(int index, int count) {
			if (firstInnerIndex >= index) {
				if (firstInnerIndex < index + count) {
					if (lastInnerIndex >= index + count) {
						Array.Clear(InnerArray, index, count);
						UpdateFirstBoundaryIndex(index + count - 1);
					}
					else {
						Array.Clear(InnerArray, firstInnerIndex, lastInnerIndex - firstInnerIndex + 1);
						this.lastInnerIndex = int.MinValue;
						this.firstInnerIndex = int.MaxValue;
						count = 0;
					}
				}
			}
			else if (lastInnerIndex >= index) {
				Array.Clear(InnerArray, index, count);
				if (lastInnerIndex < index + count)
					UpdateLastBoundaryIndex(index);
			}
		}
		/// <summary>
		/// Deletes count slots at an inner index and closes the gap by shrinking the array: size
		/// 16, index 4 and count 3 copy slots 7–15 to 4–12 and leave 13 slots. Returns 0 in every
		/// case.
		/// </summary>
		public int RemoveAndResize(int index, int count) {
			if (count == 0)
				return 0;

			int oldSize = this.Size;
			int newSize = oldSize - count;
			if (index + count < Size)
				Array.Copy(array, index + count, array, index, newSize - index);
			Array.Resize(ref this.array, newSize);

			UpdateBoundaryIndicesAfterRemoveRange(index, count);
			ShiftItemIndices(index, -count);
			return 0;
		}
		/// <summary>
		/// Slots at and after index + count have moved down by count. A bound there drops by count,
		/// a bound inside the removed run is rescanned, and an occupied span wholly inside the run
		/// leaves the leaf empty.
		/// </summary>
		void UpdateBoundaryIndicesAfterRemoveRange(int index, int count) {
			if ((firstInnerIndex >= index) && (firstInnerIndex != int.MaxValue)) {
				lastInnerIndex -= count;
				if (lastInnerIndex >= 0) {
					if (firstInnerIndex < index + count)
						UpdateFirstBoundaryIndex(index);
					else
						firstInnerIndex -= count;
					if (lastInnerIndex < index)
						UpdateLastBoundaryIndex(index - 1);
				}
				else {
					this.lastInnerIndex = int.MinValue;
					this.firstInnerIndex = int.MaxValue;
				}
			}
			else {
				if ((lastInnerIndex >= index) && (lastInnerIndex != int.MinValue)) {
					if (lastInnerIndex < index + count)
						UpdateLastBoundaryIndex(index - 1);
					else
						lastInnerIndex -= count;
				}
			}
		}
		public bool ContainsItemsAfter(int modelItemIndex) {
			int innerItemIndex = modelItemIndex - offset;
			return lastInnerIndex >= innerItemIndex;
		}
		/// <summary>
		/// Returns zero when the index lies between Offset and Offset + Size - 1. Otherwise it is
		/// positive when the leaf starts after the index and negative when the leaf lies before it.
		/// </summary>
		public int CompareTo(int index) {
			if (index >= Offset && index < Offset + Size)
				return 0;
			else
				return Offset - index;
		}
		public override string ToString() {
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			builder.AppendFormat("Leaf (si={0}, count={1}): ", Offset, Size);
			foreach (T item in InnerArray) {
				if (item == null)
					builder.Append("e, ");
				else
					builder.Append(item.Index.ToString() + ", ");
			}
			return builder.ToString();
		}
	}
	#region ShiftableCollectionLeafComparable
	/// <summary>
	/// Same comparison as the leaf's CompareTo, wrapped as an IComparable of a leaf so that a leaf
	/// list can be searched with a model index.
	/// </summary>
	class ShiftableCollectionLeafComparable<T> : IComparable<ShiftableCollectionLeaf<T>> where T : IIndexedObject {
		readonly int index;
		public ShiftableCollectionLeafComparable(int index) {
			this.index = index;
		}
		public int CompareTo(ShiftableCollectionLeaf<T> other) {
			if (index >= other.Offset && index < other.Offset + other.Size)
				return 0;
			else
				return other.Offset - index;
		}
	}
	#endregion
}
