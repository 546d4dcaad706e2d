/*
 * Orders table breaks by page index and then by column index. TableBreak holds that pair plus a
 * Value, BreakPairComparer sorts two breaks in ascending order, and BreakComparer compares a break
 * against one fixed pair.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout {
	public class BreakComparer : IComparable<TableBreak> {
		readonly int pageIndex;
		readonly int columnIndex;
		public BreakComparer(int pageIndex, int columnIndex) {
			this.pageIndex = pageIndex;
			this.columnIndex = columnIndex;
		}
		/// <summary>
		/// The result is the sign of the other break relative to the stored key, not the usual
		/// reverse. For example, with a stored key of (2, 1) and another break of (2, 3), the
		/// result is positive.
		/// </summary>
		public int CompareTo(TableBreak other) {
			int pageIndexCompareResult = other.PageIndex.CompareTo(pageIndex);
			if (pageIndexCompareResult != 0)
				return pageIndexCompareResult;
			return other.ColumnIndex.CompareTo(columnIndex);
		}
	}
	#region BreakPairComparer
	public class BreakPairComparer : IComparer<TableBreak> {
		public int Compare(TableBreak val1, TableBreak val2) {
			int pageIndexCompareResult = val1.PageIndex.CompareTo(val2.PageIndex);
			if (pageIndexCompareResult != 0)
				return pageIndexCompareResult;
			return val1.ColumnIndex.CompareTo(val2.ColumnIndex);
		}
	}
	#endregion
	public struct TableBreak {
		public TableBreak(int pageIndex, int columnIndex, int value) {
			PageIndex = pageIndex;
			ColumnIndex = columnIndex;
			Value = value;
		}
		#region Properties
		public int PageIndex { get; }
		public int ColumnIndex { get; }
		public int Value { get; }
		#endregion
	}
}
