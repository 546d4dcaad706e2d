/*
 * Describes one horizontal border between a cell above and a cell below, spanning an inclusive
 * range of grid columns. The span is stored as a start column plus a count, and EndColumnIndex is
 * computed back from them, so columns 2 to 4 give a span of 3 and an end of 4.
 */
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout {
	public class HorizontalCellBordersInfo {
		readonly int columnSpan;
		readonly int startColumnIndex;
		readonly BorderBase border;
		readonly TableCell aboveCell;
		readonly TableCell belowCell;
		public HorizontalCellBordersInfo(TableCell aboveCell, TableCell belowCell, BorderBase border, int startColumnIndex, int endColumnIndex) {
			// An end before the start is rejected; equal ends give a span of 1.
			if (endColumnIndex < startColumnIndex)
				Exceptions.ThrowArgumentException("endColumnIndex", endColumnIndex);
			this.border = border;
			this.startColumnIndex = startColumnIndex;
			this.columnSpan = endColumnIndex - startColumnIndex + 1;
			this.aboveCell = aboveCell;
			this.belowCell = belowCell;
		}
		public int StartColumnIndex { get { return startColumnIndex; } }
		public int ColumnSpan { get { return columnSpan; } }
		public int EndColumnIndex { get { return StartColumnIndex + ColumnSpan - 1; } }
		public BorderBase Border { get { return border; } }
		public TableCell AboveCell { get { return aboveCell; } }
		public TableCell BelowCell { get { return belowCell; } }
		public bool IsBetweenMergedCells() {
			if (aboveCell == null || belowCell == null)
				return false;
			// True only when the above cell starts or continues a vertical merge and the below
			// cell continues it, so the border falls inside one merged cell; a missing cell gives
			// false.
			return (aboveCell.VerticalMerging == MergingState.Restart || aboveCell.VerticalMerging == MergingState.Continue) && belowCell.VerticalMerging == MergingState.Continue;
		}
	}
}
