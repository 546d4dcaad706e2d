/*
 * PageLastPosition pairs a formatter position with a type, and MaxValue holds
 * FormatterPosition.MaxValue with type None. PageLastPositionCollection maps page indices to such
 * positions and keeps a separate list of indices so that RemoveFrom can drop a trailing range of
 * pages.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class PageLastPosition {
		FormatterPosition position;
		readonly PageLastPositionType type;
		public PageLastPosition(FormatterPosition position, PageLastPositionType type) {
			this.position = position;
			this.type = type;
			}
		public FormatterPosition Position { get { return position; } }
		public PageLastPositionType Type { get { return type; } }
		public static PageLastPosition MaxValue = new PageLastPosition(FormatterPosition.MaxValue, PageLastPositionType.None);
		}
	public class PageLastPositionCollection {
		readonly Dictionary<int, PageLastPosition> pageIndexToPosition = new Dictionary<int, PageLastPosition>();
		readonly SortedList<int> pageIndicies = new SortedList<int>();
		public void Add(int pageIndex, PageLastPosition position) {
			// Only a page's first add records its index; a repeated add just replaces the stored
			// position, so no index is listed twice.
			if (!pageIndexToPosition.ContainsKey(pageIndex))
				pageIndicies.Add(pageIndex);
			pageIndexToPosition[pageIndex] = position;
			}
		public void Clear() {
			pageIndexToPosition.Clear();
			pageIndicies.Clear();
			}
		public bool TryGetValue(int pageIndex, out PageLastPosition position) {
			return pageIndexToPosition.TryGetValue(pageIndex, out position);
			}
		public void RemoveFrom(int pageIndex) {
			// Walks the index list from its end and removes entries from both structures until it
			// meets one below pageIndex. With indices 1, 3, 5, 7, RemoveFrom(4) removes 7 and 5
			// and keeps 1 and 3.
			for (int i = pageIndicies.Count - 1; i >= 0; i--) {
				int currentPage = pageIndicies[i];
				if (currentPage < pageIndex)
					break;
				pageIndicies.RemoveAt(i);
				pageIndexToPosition.Remove(currentPage);
				}
			}
		}
	}
