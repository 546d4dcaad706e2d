/*
 * Wraps a chart's model axes as public axis objects and splits them at construction into a primary
 * set and a secondary set. Each accessor checks validity before reading the inner list, and
 * invalidating the collection also invalidates every axis it holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	class NativeAxisExCollection : NativeObjectBase, CYMENEX.Spreadsheet.Charts.AxisCollection {
		readonly List<NativeAxisEx> innerList = new List<NativeAxisEx>();
		public NativeAxisExCollection(AxisExCollection modelCollection, NativeWorkbook nativeWorkbook, bool isPrimary) {
			// The primary set takes model indices 0 and 1 and the secondary set takes 2 onward.
			// With ActualAxisCount 4, primary gets 0–1 and secondary gets 2–3. With a count of 1,
			// primary gets only 0 and secondary stays empty.
			int start = (isPrimary) ? 0 : 2;
			int minCount = Math.Min(modelCollection.Parent.ActualAxisCount, (isPrimary) ? 2 : int.MaxValue);
			for (int i = start; i < minCount; i++) {
				var axis = new NativeAxisEx(modelCollection[i], nativeWorkbook);
				innerList.Add(axis);
			}
		}
		#region AxisCollection
		public CYMENEX.Spreadsheet.Charts.Axis this[int index] { get { CheckValid(); return innerList[index]; } }
		public int Count { get { CheckValid(); return innerList.Count; } }
		object ICollection.SyncRoot { get { CheckValid(); return ((ICollection)innerList).SyncRoot; } }
		bool ICollection.IsSynchronized { get { CheckValid(); return ((ICollection)innerList).IsSynchronized; } }
		public bool Contains(CYMENEX.Spreadsheet.Charts.Axis axis) => IndexOf(axis) != -1;
		public void CopyTo(Array array, int index) {
			CheckValid();
			Array.Copy(innerList.ToArray(), 0, array, index, innerList.Count);
		}
		public IEnumerator<CYMENEX.Spreadsheet.Charts.Axis> GetEnumerator() { CheckValid(); return new CYMENEX.Office.Utils.EnumeratorAdapter<CYMENEX.Spreadsheet.Charts.Axis, NativeAxisEx>(innerList.GetEnumerator()); }
		public int IndexOf(CYMENEX.Spreadsheet.Charts.Axis axis) {
			CheckValid();
			NativeAxisEx item = axis as NativeAxisEx;
			// Axes of another type, or ones already invalidated, return -1 without a search.
			return (item == null || !item.IsValid) ?
				-1 : innerList.IndexOf(item);
		}
		#endregion
		IEnumerator IEnumerable.GetEnumerator() { CheckValid(); return ((IEnumerable)innerList).GetEnumerator(); }
		/// <summary>
		/// Passes the flag down so that axes handed out earlier stop working along with the
		/// collection.
		/// </summary>
		protected override void SetIsValid(bool value) {
			base.SetIsValid(value);
			foreach (NativeAxisEx item in innerList)
				item.IsValid = value;
		}
	}
}
