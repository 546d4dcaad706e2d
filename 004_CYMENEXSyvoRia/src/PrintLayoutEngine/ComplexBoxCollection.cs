/*
 * Groups boxes into lists keyed by an integer index. AddBox creates a list the first time a key is
 * seen. RemoveBox deletes one box from an existing key's list but keeps the key even when its list
 * becomes empty, so TryGetValue can still return an empty list.
 */
using System.Collections.Generic;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Utils;
using System.Diagnostics;
namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region ComplexBoxCollection
	[DebuggerDisplay("Count = {innerCollection.Count}")]
	public class ComplexBoxCollection<TBox> {
		readonly ChunkedDictionary<int, ChunkedList<TBox>> innerCollection = new ChunkedDictionary<int, ChunkedList<TBox>>();
		public void AddBox(int rowIndex, TBox box) {
			ChunkedList<TBox> boxList;
			if (TryGetValue(rowIndex, out boxList))
				boxList.Add(box);
			else {
				boxList = new ChunkedList<TBox>();
				boxList.Add(box);
				innerCollection.Add(rowIndex, boxList);
			}
		}
		public void RemoveBox(int index, TBox box) {
			innerCollection[index].Remove(box);
		}
		public bool TryGetValue(int index, out ChunkedList<TBox> result) {
			return innerCollection.TryGetValue(index, out result);
		}
		public void Clear() {
			innerCollection.Clear();
		}
	}
	#endregion
}
