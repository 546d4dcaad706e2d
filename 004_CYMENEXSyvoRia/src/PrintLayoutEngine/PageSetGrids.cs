/*
 * Small value types and a container used while laying out page sets. GridPoint holds a grid item
 * position on each axis with hidden flags, PointOffset holds an offset on each axis, and
 * PageSetGrids owns one page-set grid for columns and one for rows.
 */
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public struct GridPoint {
		#region Fields
		int column;
		int row;
		readonly bool columnIsHidden;
		readonly bool rowIsHidden;
		#endregion
		public GridPoint(int column, int row, bool columnIsHidden, bool rowIsHidden) {
			Guard.ArgumentNonNegative(column, "column");
			Guard.ArgumentNonNegative(row, "row");
			this.column = column;
			this.row = row;
			this.columnIsHidden = columnIsHidden;
			this.rowIsHidden = rowIsHidden;
		}
		#region Properties
		/// <summary>
		/// Column and Row are writable so CalculateGridPoints can reorder the corners, but the
		/// hidden flags are fixed at construction and stay with the original anchor.
		/// </summary>
		public int Column { get { return column; } set { column = value; } }
		public int Row { get { return row; } set { row = value; } }
		public bool RowIsHidden { get { return rowIsHidden; } }
		public bool ColumnIsHidden { get { return columnIsHidden; } }
		#endregion
	}
	public struct PointOffset {
		#region Fields
		int column;
		int row;
		#endregion
		public PointOffset(int column, int row) {
			this.column = column;
			this.row = row;
		}
		#region Properties
		public int Column { get { return column; } set { column = value; } }
		public int Row { get { return row; } set { row = value; } }
		#endregion
	}
	public class PageSetGrids {
		readonly PageSetGrid gridColumns = new PageSetGrid();
		public PageSetGrid GridColumns { get { return gridColumns; } }
		readonly PageSetGrid gridRows = new PageSetGrid();
		public PageSetGrid GridRows { get { return gridRows; } }
		/// <summary>
		/// Empty when either axis has no grids, even if the other axis has some.
		/// </summary>
		public bool IsEmpty { get { return gridColumns.Count == 0 || gridRows.Count == 0; } }
	}
}
