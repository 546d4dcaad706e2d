using System;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Layout.Engine {
	/// <summary>
	/// Orders the boxes of a line for visual display.
	/// </summary>
	class BoxOrdering {
		/// <summary>
		/// Initializes a new instance of the <see cref="BoxOrdering"/> class.
		/// </summary>
		/// <param name="boxStart">The start index of line boxes.</param>
		/// <param name="boxCount">The number of boxes in the line.</param>
		/// <param name="indexToBidiLevel">A function to retrieve the bidi-level for the
		/// box at the given index.</param>
		public BoxOrdering(int boxStart, int boxCount, Func<int, IHasBidiLevel> indexToBidiLevel) {
			this.boxStart = boxStart;
			this.boxCount = boxCount;
			this.indexToBidiLevel = indexToBidiLevel;
			int end = boxStart + boxCount;
			IHasBidiLevel currentBox = null;
			// Finds the first box that has a bidi level, because a null result carries no level.
			for (int i = boxStart; currentBox == null && i < end; i++) {
				currentBox = indexToBidiLevel(i);
			}
			if (currentBox != null) {
				spans.Add(boxStart);
				spanBidiLevel.Add(currentBox.BidiLevel);
				// A new span starts whenever the analyzer run index changes, and a null box counts
				// as part of the current run. For example, run indices 0,0,1,1,0 with boxStart 10
				// give spans starting at 10, 12 and 14.
				for (int i = 1; i < boxCount; i++) {
					IHasBidiLevel box = indexToBidiLevel(boxStart + i);
					if (box == null)
						box = currentBox;
					if (box.AnalyzerRunIndex != currentBox.AnalyzerRunIndex) {
						spans.Add(boxStart + i);
						spanBidiLevel.Add(box.BidiLevel);
						currentBox = box;
					}
				}
			}
		}
		#region Fields
		readonly int boxStart;
		readonly int boxCount;
		readonly Func<int, IHasBidiLevel> indexToBidiLevel;
		readonly List<int> spans = new List<int>();
		readonly List<int> spanBidiLevel = new List<int>();
		#endregion
		/// <summary>
		/// Produces the ordering of the boxes for visual display.
		/// </summary>
		/// <returns>Box indices of visual display order.</returns>
		public int[] Produce() {
			int[] result = new int[boxCount];
			// Spans are reordered as whole units by their bidi levels, while the boxes inside a
			// span keep their logical order.
			int[] spanIndices = new BidiOrdering(0, spans.Count, (i) => spanBidiLevel[i]).Produce();
			int j = 0;
			for (int si = 0; si < spanIndices.Length; si++) {
				int spanIndex = spanIndices[si];
				int start = spans[spanIndex];
				// The last span runs to the end of the line.
				int end = spanIndex < spans.Count - 1 ? spans[spanIndex + 1] : (boxStart + boxCount);
				for (int i = start; i < end; i++) {
					result[j++] = i;
				}
			}
			return result;
		}
	}
}
