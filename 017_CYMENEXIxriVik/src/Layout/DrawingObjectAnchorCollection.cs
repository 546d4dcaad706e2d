/*
 * Keeps a list of floating-object anchor boxes by wrapping a List, with Add skipping anchors
 * already present and Clear(from) trimming anchors from the tail by formatter position. First and
 * Last give null on an empty list instead of throwing. Insert and the indexer setter add nothing
 * beyond the wrapped list's checks, so only Add prevents duplicates.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;

using CYMENEX.IxriVik.Layout.Engine;
using System.Linq;

#endregion

namespace CYMENEX.IxriVik.Layout {
	public class DrawingObjectAnchorCollection : IList<FloatingObjectAnchorBox> {
		readonly List<FloatingObjectAnchorBox> innerCollection = new List<FloatingObjectAnchorBox>();
		public FloatingObjectAnchorBox this[int index] { get { return innerCollection[index]; } set { innerCollection[index] = value; } }
		public int Count { get { return innerCollection.Count; } }
		public bool IsReadOnly { get { return false; } }
		/// <summary>
		/// Contains uses the list's equality check and scans every item, so each Add is linear in
		/// Count.
		/// </summary>
		public void Add(FloatingObjectAnchorBox item) {
			if (!Contains(item))
				innerCollection.Add(item);
		}
		public void Clear() {
			innerCollection.Clear();
		}
		/// <summary>
		/// Walks backwards and removes each anchor whose StartPos is at or after from, stopping at
		/// the first earlier one; this removes every such anchor only if the list is in ascending
		/// StartPos order. Example: starts 1, 5, 9 with from 5 removes 9, then 5, and stops at 1.
		/// </summary>
		public void Clear(FormatterPosition from) {
			for (int i = innerCollection.Count - 1; i >= 0; i--) {
				FloatingObjectAnchorBox item = innerCollection[i];
				if (item.StartPos >= @from)
					RemoveAt(i);
				else
					break;
			}
		}
		public bool Contains(FloatingObjectAnchorBox item) {
			return innerCollection.Contains(item);
		}
		public void CopyTo(FloatingObjectAnchorBox[] array, int arrayIndex) {
			innerCollection.CopyTo(array, arrayIndex);
		}
		public int IndexOf(FloatingObjectAnchorBox item) {
			return innerCollection.IndexOf(item);
		}
		public void Insert(int index, FloatingObjectAnchorBox item) {
			innerCollection.Insert(index, item);
		}
		public bool Remove(FloatingObjectAnchorBox item) {
			return innerCollection.Remove(item);
		}
		public void RemoveAt(int index) {
			innerCollection.RemoveAt(index);
		}
		/// <summary>
		/// Count is checked first because First() would throw on an empty list.
		/// </summary>
		public FloatingObjectAnchorBox First {
			get { return innerCollection.Count > 0 ? innerCollection.First() : null; }
		}
		public FloatingObjectAnchorBox Last {
			get { return innerCollection.Count > 0 ? innerCollection.Last() : null; }
		}
		IEnumerator<FloatingObjectAnchorBox> IEnumerable<FloatingObjectAnchorBox>.GetEnumerator() {
			return innerCollection.GetEnumerator();
		}
		IEnumerator IEnumerable.GetEnumerator() {
			return innerCollection.GetEnumerator();
		}
	}
}
