/*
 * Records, per model row, lists of grid column indices where vertical borders break. It has
 * helpers to merge new breaks in and to drop runs of consecutive breaks.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Drawing;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.Layout.Engine
{
	public class BorderBreaksInfo
	{
		readonly List<int> breaks = new List<int>();
		public List<int> Breaks { get { return breaks; } }
		/// <summary>
		/// Sorts, then removes adjacent equal values, so [3, 1, 3] becomes [1, 3].
		/// </summary>
		public void Normalize() {
			breaks.Sort();
			int i = 1;
			while (i < breaks.Count) {
				if (breaks[i - 1] == breaks[i])
					breaks.RemoveAt(i);
				else
					i++;
			}
		}
	}
	public class RowVerticalBorderBreaks
	{
		readonly ChunkedDictionary<int, List<int>> breaksByRows = new ChunkedDictionary<int, List<int>>();
		public int Count { get { return breaksByRows.Count; } }
		public void Add(int rowModelIndex, List<int> breaks) {
			if (breaksByRows.ContainsKey(rowModelIndex)) {
				breaksByRows[rowModelIndex].AddRange(breaks);
			}
			else {
				breaksByRows.Add(rowModelIndex, breaks);
			}
		}
		/// <summary>
		/// Merges newBreaks into the stored list, assuming both ascend, and inserts only values not
		/// already present: [2, 5] plus [3, 5, 9] gives [2, 3, 5, 9], with 9 appended after the
		/// loop.
		/// </summary>
		public void AddWithoutDublication(int rowModelIndex, List<int> newBreaks) {
			if (!breaksByRows.ContainsKey(rowModelIndex))
				breaksByRows.Add(rowModelIndex, newBreaks);
			else {
				List<int> breaks = breaksByRows[rowModelIndex];
				int indexBreaks = 0;
				int indexNewBreaks = 0;
				while (indexBreaks < breaks.Count && indexNewBreaks < newBreaks.Count) {
					int currentBreaks = breaks[indexBreaks];
					int newBreak = newBreaks[indexNewBreaks];
					if (currentBreaks >= newBreak) {
 						if (currentBreaks > newBreak)
							breaks.Insert(indexBreaks, newBreak);
						indexNewBreaks++;
					}
					indexBreaks++;
				}
				if (indexNewBreaks < newBreaks.Count)
					breaks.AddRange(newBreaks.GetRange(indexNewBreaks, newBreaks.Count - indexNewBreaks));
			}
		}
		/// <summary>
		/// Removes gridColumnIndex and each directly following value that rises by one: on [1, 4,
		/// 5, 6, 9] with column 4, the result is [1, 9].
		/// </summary>
		public void RemoveContinuousBreaks(int rowModelIndex, int gridColumnIndex) {
			if (!breaksByRows[rowModelIndex].Contains(gridColumnIndex))
				return;
			List<int> breaks = breaksByRows[rowModelIndex];
			int startIndex = breaks.IndexOf(gridColumnIndex);
			int tempIndex = startIndex;
			while (breaks.Count - 1 > tempIndex && breaks[tempIndex + 1] - breaks[tempIndex] == 1)
				tempIndex++;
			breaks.RemoveRange(startIndex, tempIndex - startIndex + 1);
		}
		public bool ContainsKey(int rowModelIndex) {
			return breaksByRows.ContainsKey(rowModelIndex);
		}
		public bool TryGetValue(int rowModelIndex, out List<int> result) {
			return breaksByRows.TryGetValue(rowModelIndex, out result);
		}
		public List<int> GetValue(int rowModelIndex) {
			// Returns null when the row has no entry.
			return breaksByRows.ContainsKey(rowModelIndex) ? breaksByRows[rowModelIndex] : null;
		}
	}
}
