/*
 * Declares a generic two-dimensional R-tree that stores values under integer bounds, with
 * entry-count limits, deletion by bounds and value, and rectangle searches.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Utils.Trees {
	public interface IRtree2D<T> : IEnumerable<T> {
		int Count { get; }

		int MaxEntriesCount { get; }
		int MinEntriesCount { get; }

		void Insert(int left, int top, int right, int bottom, T value);
		bool Delete(Rectangle bounds, T value, bool exactMatch);
		void Clear();
		T Search(Rectangle bounds);
		List<T> SearchAll(Rectangle bounds);
	}
}
