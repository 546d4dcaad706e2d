/*
 * Keeps a list of vertical cell anchors indexed by position, growing with null slots on write.
 * Callers can remove or shift ranges, and can find the anchor that covers a vertical point through
 * a binary search over the list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Layout {
	#region TableCellVerticalAnchorCollection
	public class TableCellVerticalAnchorCollection {
		readonly List<TableCellVerticalAnchor> anchors;
		public TableCellVerticalAnchorCollection() {
			this.anchors = new List<TableCellVerticalAnchor>();
		}
		public int Count { get { return this.anchors.Count; } }
		public TableCellVerticalAnchor this[int index] {
			// Reading past the end returns null instead of throwing; writing past the end first
			// pads the list with nulls up to the index.
			get { return index < Count ? this.anchors[index] : null; }
			set {
				EnsureCapacity(index);
				this.anchors[index] = value;
			}
		}
		public ITableCellVerticalAnchor First { get { return Count > 0 ? this[0] : null; } } 
		public ITableCellVerticalAnchor Last { get { return Count > 0 ? this[Count - 1] : null; } }
		protected internal List<TableCellVerticalAnchor> Items { get { return anchors; } }
		void EnsureCapacity(int index) {
			int count = this.anchors.Count;
			for (int i = count; i <= index; i++)
				this.anchors.Add(null);
		}
		public void RemoveAnchors(int startAnchorIndex, int anchorCount) {
			// Removes from the highest index down so the lower indexes still to be removed do not
			// move; indexes at or past Count are skipped.
			for (int j = startAnchorIndex + anchorCount - 1; j >= startAnchorIndex; j--) {
				if (j < this.anchors.Count)
					this.anchors.RemoveAt(j);
			}
		}
		/// <summary>
		/// Opens delta empty slots at from and moves later anchors up. With [a,b,c], from 1 and
		/// delta 2: two nulls are appended, c goes to 4, b to 3, and slots 1 and 2 become null,
		/// giving [a,null,null,b,c].
		/// </summary>
		public void ShiftForward(int from, int delta) {
			Guard.ArgumentNonNegative(delta, "delta");
			int initialCount = this.anchors.Count;
			for (int i = 0; i < delta; i++)
				this.anchors.Add(null);
			Debug.Assert(from < initialCount);
			// Copies from the end backwards so no anchor is overwritten before it is moved.
			for (int i = initialCount - 1; i >= from; i--) {
				this.anchors[i + delta] = this.anchors[i];
			}
			for (int i = 0; i < delta; i++)
				this.anchors[i + from] = null;
		}
		public int GetAnchorIndex(int logicalVerticalPoint) {
			int anchorIndex = Algorithms.BinarySearchReverseOrder<TableCellVerticalAnchor, TableCellVerticalAnchorYComparable>(this.anchors, new TableCellVerticalAnchorYComparable(logicalVerticalPoint));
			// A negative result is read as the complement of an insertion point; one less picks
			// the anchor before it, so an insertion point of 2 gives index 1, and an index past
			// the end is clamped to the last anchor.
			if (anchorIndex < 0) {
				anchorIndex = ~anchorIndex - 1;
				if (anchorIndex >= this.anchors.Count)
					return this.anchors.Count - 1;
			}
			return anchorIndex;
		}
	}
	#endregion
}
