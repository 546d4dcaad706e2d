/*
 * Small value types for table layout. ColumnIndexParameters is a mutable pair of a column index
 * and an exactness flag. TableCellParameters is an immutable record of a cell's index within its
 * row, its row index and its start and end column indices, readable only inside the assembly.
 * DistanceCollection is a plain list of ints with no added behavior.
 */
#region Using Directives

using CYMENEX.IxriVik.Model;

#endregion

#pragma warning disable 1591

namespace CYMENEX.IxriVik.Internal {
	public struct ColumnIndexParameters {
		int columnIndex;
		bool isExect;
		public ColumnIndexParameters(int columnIndex, bool isExact) {
			this.columnIndex = columnIndex;
			isExect = isExact;
		}
		public int ColumnIndex { get { return columnIndex; } set { columnIndex = value; } }
		public bool IsExactly { get { return isExect; } set { isExect = value; } }
	}
	public struct TableCellParameters {
		readonly int indexInRow;
		readonly int rowIndex;
		readonly int startColumnIndex;
		readonly int endColumnIndex;
		public TableCellParameters(int indexInRow, int rowIndex, int startColumnIndex, int endColumnIndex) {
			this.indexInRow = indexInRow;
			this.rowIndex = rowIndex;
			this.startColumnIndex = startColumnIndex;
			this.endColumnIndex = endColumnIndex;
		}
		internal int IndexInRow { get { return indexInRow; } }
		internal int RowIndex { get { return rowIndex; } }
		internal int StartColumnIndex { get { return startColumnIndex; } }
		internal int EndColumnIndex { get { return endColumnIndex; } }
	}
	public class DistanceCollection : System.Collections.Generic.List<int> {
	}
}

#pragma warning restore 1591
