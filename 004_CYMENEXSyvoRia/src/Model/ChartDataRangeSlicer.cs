/*
 * Splits a cell range into one sub-range per row when horizontal, or per column otherwise. Each
 * sub-range is the range's intersection with a whole row or column of the same worksheet. Because
 * the method is an iterator, the null check only runs when enumeration starts.
 */
using System.Collections.Generic;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public static class ChartDataRangeSlicer {
		public static IEnumerable<CellRangeBase> Slices(this CellRangeBase range, bool horizontalDirection) {
			Guard.ArgumentNotNull(range, "range");
			if (horizontalDirection) {
				// For a range covering rows 3 to 5, three row intervals are built, and up to three
				// slices are yielded.
				for (int i = range.TopLeft.Row; i <= range.BottomRight.Row; i++) { 
					CellIntervalRange sliceRange = CellIntervalRange.CreateRowInterval(range.Worksheet, i, PositionType.None, i, PositionType.None);
					VariantValue slice = range.IntersectionWith(sliceRange);
					// Intersections that are not a cell range are skipped, so there can be fewer
					// slices than rows or columns.
					if (slice.IsCellRange)
						yield return slice.CellRangeValue;
				}
			}
			else {
				for (int i = range.TopLeft.Column; i <= range.BottomRight.Column; i++) {
					CellIntervalRange sliceRange = CellIntervalRange.CreateColumnInterval(range.Worksheet, i, PositionType.None, i, PositionType.None);
					VariantValue slice = range.IntersectionWith(sliceRange);
					if (slice.IsCellRange)
						yield return slice.CellRangeValue;
				}
			}
		}
	}
}
