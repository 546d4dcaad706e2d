/*
 * Describes a run of cells in one table row by a start and an end cell index, which may be in
 * either order, so a selection dragged right to left keeps its direction. The normalized members
 * give the lower and upper index, while StartCell and EndCell keep the stored order.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Tables.Native
{
	#region SelectedCellsIntervalInRow
	public class SelectedCellsIntervalInRow
	{
		readonly TableRow row;
		int startCellIndex;
		int endCellIndex;
		public SelectedCellsIntervalInRow(TableRow row, int startCellIndex, int endCellIndex)
		{
			this.row = row;
			this.startCellIndex = startCellIndex;
			this.endCellIndex = endCellIndex;
		}
		public TableRow Row { get { return row; } }
		public int NormalizedStartCellIndex { get { return Math.Min(startCellIndex, endCellIndex); } }
		public int NormalizedEndCellIndex { get { return Math.Max(startCellIndex, endCellIndex); } }
		public TableCell NormalizedStartCell { get { return Row.Cells[NormalizedStartCellIndex]; } }
		public TableCell NormalizedEndCell { get { return Row.Cells[NormalizedEndCellIndex]; } }
		internal int StartCellIndex { get { return startCellIndex; } set { startCellIndex = value; } }
		internal int EndCellIndex { get { return endCellIndex; } set { endCellIndex = value; } }
		/// <summary>
		/// Unlike the normalized accessors, these return null when the stored index lies past the
		/// row's last cell.
		/// </summary>
		internal TableCell StartCell { get { return StartCellIndex < Row.Cells.Count ? Row.Cells[StartCellIndex] : null; } }
		internal TableCell EndCell { get { return EndCellIndex < Row.Cells.Count ? Row.Cells[EndCellIndex] : null; } }
		internal bool IsContainsOnlyOneCell { get { return StartCellIndex == EndCellIndex; } }
		public TableCell LeftCell { get { return startCellIndex < endCellIndex ? Row.Cells[StartCellIndex] : row.Cells[EndCellIndex]; } }
		/// <summary>
		/// Counts index steps, so a one-cell interval has length 0.
		/// </summary>
		public int NormalizedLength { get { return Math.Abs(EndCellIndex - StartCellIndex); } }
		public Table Table { get { return Row.Table; } }
		/// <summary>
		/// Sums ColumnSpan over the normalized range; for example, cells spanning 2 and 1 give 3
		/// grid columns.
		/// </summary>
		public int GetNormalizedColumnSpan()
		{
			int normalizedStartCellIndex = NormalizedStartCellIndex;
			int normalizedEndCellIndex = NormalizedEndCellIndex;
			int result = 0;
			TableCellCollection cells = row.Cells;
			for (int i = normalizedStartCellIndex; i <= normalizedEndCellIndex; i++)
			{
				TableCell cell = cells[i];
				result += cell.ColumnSpan;
			}
			return result;
		}
		/// <summary>
		/// Scans the normalized range, comparing each cell with ==.
		/// </summary>
		public virtual bool ContainsCell(TableCell cell)
		{
			int normalizedEndCellIndex = NormalizedEndCellIndex;
			TableCellCollection cells = Row.Cells;
			for (int i = NormalizedStartCellIndex; i <= normalizedEndCellIndex; i++)
				if (cells[i] == cell)
					return true;
			return false;
		}
	}
	#endregion
}
