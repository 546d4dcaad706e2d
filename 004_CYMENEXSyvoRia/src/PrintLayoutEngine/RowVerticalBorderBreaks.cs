/*
 * Keeps border breaks per row model index in a ChunkedDictionary, merging repeated additions for
 * one row into the breaks object stored first.
 */
using System.Collections.Generic;

using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public class RowVerticalBorderBreaks {
		readonly ChunkedDictionary<int, IBorderBreaks> breaksByRows = new ChunkedDictionary<int, IBorderBreaks>();
		public int Count { get { return breaksByRows.Count; } }
		/// <summary>
		/// A second Add for the same row appends through AddRange instead of replacing, so the
		/// first object given for that row is the one that grows.
		/// </summary>
		public void Add(int rowModelIndex, IBorderBreaks breaks) {
			if (breaksByRows.ContainsKey(rowModelIndex))
				breaksByRows[rowModelIndex].AddRange(breaks);
			else
				breaksByRows.Add(rowModelIndex, breaks);
		}
		public void RemoveContinuousBreaks(int rowModelIndex, int gridColumnIndex) {
			IBorderBreaks rowBreaks = breaksByRows[rowModelIndex];
			rowBreaks.RemoveContinuousBreaks(gridColumnIndex);
		}
		public bool ContainsKey(int rowModelIndex) {
			return breaksByRows.ContainsKey(rowModelIndex);
		}
		public bool TryGetValue(int rowModelIndex, out IBorderBreaks result) {
			return breaksByRows.TryGetValue(rowModelIndex, out result);
		}
		/// <summary>
		/// Returns null for a row with no recorded breaks.
		/// </summary>
		public IBorderBreaks GetValue(int rowModelIndex) {
			if (breaksByRows.ContainsKey(rowModelIndex))
				return breaksByRows[rowModelIndex];
			else return null;
		}
		public void Clear() {
			breaksByRows.Clear();
		}
	}
}
