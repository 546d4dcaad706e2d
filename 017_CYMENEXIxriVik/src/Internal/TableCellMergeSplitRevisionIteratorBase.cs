/*
 * Groups table cells that carry equivalent revisions of type T into one rectangular block, and
 * reports that block once. GetRevision and CreateRevisionInfo come from the subclass. From the
 * visited cell, the search expands up and down through cells that start at the same grid column,
 * and left and right by index in the row. It stores the resulting area so that later positions
 * inside it are skipped. Every row in the block then contributes its cells between the column
 * bounds to a SelectedCellsCollection, which is passed to CreateRevisionInfo.
 */
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Tables.Native;
namespace CYMENEX.IxriVik.Internal {
	#region TableCellMergeSplitRevisionIteratorBase
	public abstract class TableCellMergeSplitRevisionIteratorBase<T> : ObjectRevisionIteratorBase, IRevisionIterator where T : RevisionBase {
		Area previousCheckedArea;
		protected TableCellMergeSplitRevisionIteratorBase(PieceTable pieceTable)
			: base(pieceTable) {
			// The empty area covers no cell, since at the start nothing has been
			// reported; every cell, including row 0, column 0, is examined.
			this.previousCheckedArea = new Area(0, 0, -1, -1);
		}
		public IRevisionInfo GetRevisionInfo(RevisionIteratorPosition position, bool canJoin) {
			// Only the most recent area is remembered, so revisiting a cell of an earlier block
			// would report that block again.
			if (position.TableCell == null || IsCheckedForward(position.TableCell))
				return null;
			return GetRevisionInfoCore(position.TableCell);
		}
		IRevisionInfo GetRevisionInfoCore(TableCell cell) {
			T revision = GetRevision(cell);
			if (revision == null)
				return null;
			int startCellRowIndex = FindStartCellRowIndex(cell);
			int startCellColumnIndex = FindStartCellColumnIndex(cell);
			int endCellRowIndex = FindEndCellRowIndex(cell);
			int endCellColumnIndex = FindEndCellColumnIndex(cell);
			// The area uses the in-row index as x and the row index as y. For example, a cell at
			// row 2, index 1, whose neighbours in rows 1 to 3 and indexes 0 to 2 match gives the
			// area (0,1,2,3). A later position at row 3, index 2 is then skipped.
			this.previousCheckedArea = new Area(startCellColumnIndex, startCellRowIndex, endCellColumnIndex, endCellRowIndex);
			Table table = cell.Table;
			SelectedCellsCollection owner = new SelectedCellsCollection();
			for (int i = startCellRowIndex; i <= endCellRowIndex; i++)
				owner.AddSelectedCells(table.Rows[i], startCellColumnIndex, endCellColumnIndex);
			return CreateRevisionInfo(revision, owner);
		}
		int FindStartCellRowIndex(TableCell cell) {
			// The search walks upward until a row has no matching cell at this grid column. If the
			// row directly above differs, the result is the cell's own row.
			int index = cell.RowIndex - 1;
			while (index >= 0) {
				TableCell nextCell = GetNextCell(cell, index);
				if (!HasSameRevision(nextCell, cell))
					break;
				index--;
			}
			return index + 1;
		}
		TableCell GetNextCell(TableCell cell, int rowIndex) {
			// Rows are matched by the cell's grid start column rather than by its index in the
			// row, so vertical expansion follows cells that are aligned in the grid.
			return TableCellVerticalBorderCalculator.GetCellByStartColumnIndex(cell.Table.Rows[rowIndex], cell.GetStartColumnIndexConsiderRowGrid(), false);
		}
		int FindStartCellColumnIndex(TableCell cell) {
			int index = cell.IndexInRow - 1;
			while (index >= 0) {
				if (!HasSameRevision(cell.Row.Cells[index], cell))
					break;
				index--;
			}
			return index + 1;
		}
		int FindEndCellRowIndex(TableCell cell) {
			int index = cell.RowIndex + 1;
			while (index < cell.Table.Rows.Count) {
				TableCell nextCell = GetNextCell(cell, index);
				if (!HasSameRevision(nextCell, cell))
					break;
				index++;
			}
			return index - 1;
		}
		int FindEndCellColumnIndex(TableCell cell) {
			int index = cell.IndexInRow + 1;
			while (index < cell.Row.Cells.Count) {
				if (!HasSameRevision(cell.Row.Cells[index], cell))
					break;
				index++;
			}
			return index - 1;
		}
		bool IsCheckedForward(TableCell cell) {
			if (this.previousCheckedArea.Contains(cell.IndexInRow, cell.RowIndex))
				return true;
			return false;
		}
		bool HasSameRevision(TableCell cell, TableCell currentCell) {
			// A row with no cell starting at the column gives null here, which ends the expansion.
			if (cell == null)
				return false;
			T revision = GetRevision(cell);
			if (revision == null)
				return false;
			// Only the properties compared by AreCommonRevisionPropertiesEqual must match, so
			// separate revision objects can still join one block.
			return AreCommonRevisionPropertiesEqual(revision, GetRevision(currentCell));
		}
		protected abstract T GetRevision(TableCell cell);
		protected abstract IRevisionInfo CreateRevisionInfo(T revision, SelectedCellsCollection owner);
		class Area {
			readonly int left;
			readonly int top;
			readonly int right;
			readonly int bottom;
			public Area(int left, int top, int right, int bottom) {
				this.left = left;
				this.top = top;
				this.right = right;
				this.bottom = bottom;
			}
			public bool Contains(int x, int y) {
				return left <= x && x <= right && top <= y && top <= y && y <= bottom;
			}
		}
	}
	#endregion
}
