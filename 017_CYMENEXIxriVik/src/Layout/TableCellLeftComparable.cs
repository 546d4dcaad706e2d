/*
 * Orders table cells by their Left edge: one type compares a cell against a fixed position for
 * searches, the other compares two cells for sorting.
 */
using System;
using CYMENEX.IxriVik.Layout.TableLayout;
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Layout {
	#region TableCellLeftComparable
	class TableCellLeftComparable : IComparable<TableCellViewInfo> {
		readonly int pos;
		public TableCellLeftComparable(int pos) {
			this.pos = pos;
		}
		public int CompareTo(TableCellViewInfo cell) {
			// Positive when the cell lies right of pos: pos 100 and Left 120 give 20, Left 80
			// gives -20.
			return cell.Left - pos;
		}
	}
	#endregion
	#region TableCellLeftComparer
	class TableCellLeftComparer : IComparer<TableCellViewInfo> {
		public int Compare(TableCellViewInfo x, TableCellViewInfo y) {
			return x.Left - y.Left;
		}
	}
	#endregion
}
