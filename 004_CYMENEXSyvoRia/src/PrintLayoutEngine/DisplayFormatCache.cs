/*
 * Deduplicating store that gives each distinct item an integer index and returns the item by that
 * index later.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region DisplayFormatCache<T>
	public class DisplayFormatCache<T> {
		readonly Dictionary<T, int> innerTable = new Dictionary<T, int>();
		readonly List<T> cacheObjects = new List<T>();
		public T this[int index] { get { return cacheObjects[index]; } }
		/// <summary>
		/// Returns the index of an equal item already present. Otherwise the new index is the
		/// lookup's count before insertion.
		/// </summary>
		public int AddItem(T item) {
			int result;
			if (innerTable.TryGetValue(item, out result))
				return result;
			result = innerTable.Count;
			innerTable.Add(item, result);
			cacheObjects.Add(item);
			return result;
		}
		public void Init(T defaultItem) {
			// Registers defaultItem under index 0 in the lookup only, so a later AddItem of an
			// equal item returns 0 without adding it to the list.
			innerTable.Add(defaultItem, 0);
		}
		/// <summary>
		/// Clears both the lookup table and the stored objects list.
		/// </summary>
		public void Clear() {
			innerTable.Clear();
			cacheObjects.Clear();
		}
	}
	#endregion
}
