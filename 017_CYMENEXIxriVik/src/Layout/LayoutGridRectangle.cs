/*
 * Holds one table cell's place in a layout grid: its row and column indexes, how many columns and
 * rows it spans, and its pixel bounds. The constructor checks the column values and fixes the row
 * index; the span and bounds stay open to change later.
 */
using System.Drawing;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Layout {
	#region LayoutGridRectangle
	public class LayoutGridRectangle {
		#region Fields
		Rectangle bounds;
		int columnIndex;
		int columnSpan;
		int rowSpan;
		readonly int rowIndex;
		#endregion
		/// <summary>
		/// Column index must be zero or more and column span at least one; the row index is not
		/// checked, row span starts at zero and bounds start empty until set.
		/// </summary>
		public LayoutGridRectangle(int rowIndex, int columnIndex, int columnSpan) {
			Guard.ArgumentNonNegative(columnIndex, "columnIndex");
			Guard.ArgumentPositive(columnSpan, "columnSpan");
			this.columnIndex = columnIndex;
			this.columnSpan = columnSpan;
			this.rowIndex = rowIndex;
		}
		#region Properties
		public Rectangle Bounds { get { return this.bounds; } set { this.bounds = value; } }
		/// <summary>
		/// The setters below do not repeat the constructor's checks.
		/// </summary>
		public int ColumnIndex {
			get { return this.columnIndex; }
			set { this.columnIndex = value; }
		}
		public int ColumnSpan {
			get { return this.columnSpan; }
			set { this.columnSpan = value; }
		}
		public int RowIndex {
			get { return this.rowIndex; }
		}
		public int RowSpan {
			get { return this.rowSpan; }
			set { this.rowSpan = value; }
		}
		#endregion
	}
	#endregion
}
