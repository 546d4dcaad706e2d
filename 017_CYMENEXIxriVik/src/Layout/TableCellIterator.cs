/*
 * Walks the cells of one table row by grid column, reporting the inclusive column range of the
 * current cell. Callers step with MoveNextCell or jump forward with SetStartColumnIndex, which
 * advances cell by cell until the requested column falls inside the current cell. The empty
 * variant is always at the end of its row and rejects column queries.
 */
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;
using System;
using System.Linq;

namespace CYMENEX.IxriVik.Layout {
	public abstract class TableCellIteratorBase {
		public abstract int CurrentStartColumnIndex { get; }
		public abstract int CurrentEndColumnIndex { get; }
		public abstract TableCell CurrentCell { get; }
		public abstract bool EndOfRow { get; }
		public abstract void SetStartColumnIndex(int newStartColumnIndex);
		public abstract bool MoveNextCell();
	}
	public class TableCellIterator : TableCellIteratorBase {
		readonly TableRow row;
		int currentStartColumnIndex;
		int currentEndColumnIndex;
		int currentCellIndex;
		public TableCellIterator(TableRow row) {
			this.row = row;
			// All indexes start at -1, so the iterator sits before the first cell and CurrentCell
			// is null until MoveNextCell runs.
			this.currentStartColumnIndex = -1;
			this.currentEndColumnIndex = -1;
			this.currentCellIndex = -1;
		}
		public override int CurrentStartColumnIndex { get { return currentStartColumnIndex; } }
		public override int CurrentEndColumnIndex { get { return currentEndColumnIndex; } }
		public override TableCell CurrentCell {
			get { return 0 <= currentCellIndex && currentCellIndex < CellCount ? row.Cells[currentCellIndex] : null; }
		}
		public override bool EndOfRow { get { return currentCellIndex >= CellCount; } }
		protected TableRow Row { get { return row; } }
		protected int CellCount { get { return Row.Cells.Count; } }
		public override void SetStartColumnIndex(int newStartColumnIndex) {
			// The start column may only move forward.
			if (newStartColumnIndex < CurrentStartColumnIndex)
				Exceptions.ThrowInternalException();
			// If the row runs out first, the call returns without changing the start column.
			while (newStartColumnIndex > CurrentEndColumnIndex) {
				if (!MoveNextCell())
					return;
			}
			currentStartColumnIndex = newStartColumnIndex;
		}
		public override bool MoveNextCell() {
			if (EndOfRow)
				return false;
			currentCellIndex++;
			// The first cell begins after the GridBefore columns, and each later cell begins right
			// after the previous end. Example: GridBefore 1 with spans 2 and 3 gives columns 1–2
			// and then 3–5.
			currentStartColumnIndex = currentCellIndex == 0 ? Row.LayoutProperties.GridBefore : (CurrentEndColumnIndex + 1);
			if (currentCellIndex < Row.Cells.Count) {
				currentEndColumnIndex = CurrentStartColumnIndex + CurrentCell.LayoutProperties.ColumnSpan - 1;
			}
			else {
				// One step past the last cell gives a single column just after the row, with a
				// null CurrentCell and EndOfRow true; the next MoveNextCell returns false.
				currentEndColumnIndex = currentStartColumnIndex;
			}
			return true;
		}
	}
	public class TableCellEmptyIterator : TableCellIteratorBase {
		public override int CurrentStartColumnIndex { get { throw new NotSupportedException(); } }
		public override int CurrentEndColumnIndex { get { throw new NotSupportedException(); } }
		public override TableCell CurrentCell { get { return null; } }
		public override bool EndOfRow { get { return true; } }
		public override bool MoveNextCell() {
			return false;
		}
		public override void SetStartColumnIndex(int newStartColumnIndex) {
			throw new NotSupportedException();
		}
	}
}
