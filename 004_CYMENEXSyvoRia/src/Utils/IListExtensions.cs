/*
 * Removes and inserts ranges on any IList one element at a time.
 */
using System.Collections;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Utils {
	static class IListExtensions {
		public static void RemoveRange<T>(this IList<T> list, int startIndex, int count) {
			// Removing from the end backwards keeps earlier indexes from shifting; startIndex 2
			// with count 3 removes 4, then 3, then 2.
			for (int i = startIndex + count - 1; i >= startIndex; i--)
				list.RemoveAt(i);
		}
		public static void InsertRange<T>(this IList<T> list, int index, IList<T> items) {
			int count = items.Count;
			for (int i = 0; i < count; i++)
				list.Insert(index + i, items[i]);
		}
	}
}
