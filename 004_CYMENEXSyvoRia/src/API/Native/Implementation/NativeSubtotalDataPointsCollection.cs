/*
 * Exposes a model collection of integer indices through the public subtotal data point collection
 * interface. Every member other than the constructor calls CheckValid, either directly or through
 * Impl, before touching the model collection. Add keeps entries sorted without duplicates, and the
 * other members pass straight through to the model.
 */
using CYMENEX.Office;
using CYMENEX.Spreadsheet.Charts;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	internal class NativeSubtotalDataPointsCollection : NativeObjectBase, SubtotalDataPointCollection {
		readonly ChartExIdxUndoableCollection modelCollection;

		public NativeSubtotalDataPointsCollection(ChartExIdxUndoableCollection modelCollection) {
			this.modelCollection = modelCollection;
		}
		#region Properties
		ChartExIdxUndoableCollection Impl { get { CheckValid(); return modelCollection; } }
		public int this[int index] { get { return Impl[index]; } }
		public int Count { get { return Impl.Count; } }		
		object ICollection.SyncRoot { get { return ((ICollection)Impl.InnerList).SyncRoot; } }
		bool ICollection.IsSynchronized { get { return ((ICollection)Impl.InnerList).IsSynchronized; } }	
		#endregion

		/// <summary>
		/// Returns the item's position whether it was added or already present, e.g. with {2,5,9},
		/// Add(7) inserts at 2 giving {2,5,7,9}, while Add(5) returns 1 and changes nothing.
		/// </summary>
		public int Add(int item) {
			CheckValid();
			// The binary search is only correct while InnerList is in ascending order.
			int index = Algorithms.BinarySearch<int, int>((IList<int>)modelCollection.InnerList, item);
			if (index < 0) {
				// A negative result is the complement of the insertion point that keeps the list
				// sorted.
				index = ~index;
				modelCollection.Insert(index, item);
			}
			return index;
		}
		public void Clear() { Impl.Clear(); }
		public bool Contains(int item) { return Impl.Contains(item); }
		void ICollection.CopyTo(Array array, int index) { ((ICollection)Impl.InnerList).CopyTo(array, index); }
		public IEnumerator<int> GetEnumerator() { return Impl.GetEnumerator(); }
		public int IndexOf(int item) { return Impl.IndexOf(item); }
		public bool Remove(int item) { return Impl.Remove(item); }
		public void RemoveAt(int index) { Impl.RemoveAt(index); }	
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return ((IEnumerable)Impl).GetEnumerator(); }
	}
}
