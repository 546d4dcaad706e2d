/*
 * Records a row's run of boxes as an inclusive index range plus its bounding rectangle;
 * RowBoxRangeCollection is a plain list of these ranges.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Collections.Generic;

#endregion

namespace CYMENEX.IxriVik.Layout {
	public class RowBoxRange {
		int firstBoxIndex;
		int lastBoxIndex;
		Rectangle bounds;
		public RowBoxRange(int firstBoxIndex, int lastBoxIndex, Rectangle bounds) {
			this.firstBoxIndex = firstBoxIndex;
			this.lastBoxIndex = lastBoxIndex;
			this.bounds = bounds;
		}
		public int FirstBoxIndex { get { return firstBoxIndex; } set { firstBoxIndex = value; } }
		public int LastBoxIndex { get { return lastBoxIndex; } set { lastBoxIndex = value; } }
		public Rectangle Bounds { get { return bounds; } set { bounds = value; } }
		/// <summary>
		/// The range is inclusive, so indices 3 through 5 give 5 - 3 + 1 = 3, and equal indices
		/// give 1.
		/// </summary>
		public int BoxCount { get { return lastBoxIndex - firstBoxIndex + 1; } }
		public override string ToString() {
			return String.Format("[{0},{1}] {2}", firstBoxIndex, lastBoxIndex, bounds);
		}
	}
	public class RowBoxRangeCollection : List<RowBoxRange> {
	}
}
