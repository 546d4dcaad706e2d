/*
 * Supplies sort orders for cell ranges. Two comparers put ranges in descending order of the
 * bottom-right column or row of the range that GetFirstInnerCellRange returns. A third puts ranges
 * in ascending order of left column index.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	#region CellRangeRightSortComparer
	public class CellRangeRightSortComparer : IComparer<CellRangeBase> {
		public int Compare(CellRangeBase x, CellRangeBase y) {
			CellRange firstCellRange = x.GetFirstInnerCellRange();
			CellRange secondCellRange = y.GetFirstInnerCellRange();
			// A smaller right column yields 1, so that range sorts later. For columns 3 and 5 this
			// gives 1, and the column-5 range comes first; equal columns give 0.
			if(firstCellRange.BottomRight.Column < secondCellRange.BottomRight.Column)
				return 1;
			else if(firstCellRange.BottomRight.Column > secondCellRange.BottomRight.Column)
				return -1;
			else
				return 0;
		}
	}
	#endregion
	#region CellRangeBottomSortComparer
	public class CellRangeBottomSortComparer : IComparer<CellRangeBase> {
		public int Compare(CellRangeBase x, CellRangeBase y) {
			CellRange firstCellRange = x.GetFirstInnerCellRange();
			CellRange secondCellRange = y.GetFirstInnerCellRange();
			if(firstCellRange.BottomRight.Row < secondCellRange.BottomRight.Row)
				return 1;
			else if(firstCellRange.BottomRight.Row > secondCellRange.BottomRight.Row)
				return -1;
			else
				return 0;
		}
	}
	#endregion
	public class CellRangeLeftSortComparer : IComparer<CellRange> {
		public int Compare(CellRange x, CellRange y) {
			return x.LeftColumnIndex.CompareTo(y.LeftColumnIndex);
		}
	}

}
