/*
 * Describes a pivot zone by its type and per-axis info: formatting, first and last cell flags, and
 * orientation. A style owner supplies the ranges for blank rows, for subtotals and subheadings by
 * level, and for grand totals.
 */
using System;

namespace CYMENEX.SyvoRia.Model {
	#region IPivotZone
	public interface IPivotZone {
		PivotZoneType Type { get; }
		IPivotZoneAxisInfo ColumnAxisInfo { get; }
		IPivotZoneAxisInfo RowAxisInfo { get; }
	}
	#endregion
	#region IPivotZoneAxisInfo
	public interface IPivotZoneAxisInfo {
		PivotFormattingType Formatting { get; }
		bool HasFirstCell { get; }
		bool HasLastCell { get; }
		bool IsVertical { get; }
	}
	#endregion
	#region IPivotZoneStyleOwner
	public interface IPivotZoneStyleOwner {
		CellRangeBase GetBlankRowRange();
		CellRangeBase GetSubtotalColumnRange(int totalLevel);
		CellRangeBase GetSubtotalRowRange(int totalLevel);
		CellRangeBase GetSubheadingColumnRange(int subheadingLevel);
		CellRangeBase GetSubheadingRowRange(int subheadingLevel);
		CellRangeBase GetGrandTotalColumnRange();
		CellRangeBase GetGrandTotalRowRange();
	}
	#endregion
}
