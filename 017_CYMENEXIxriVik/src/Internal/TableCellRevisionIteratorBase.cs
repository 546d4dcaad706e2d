/*
 * Reports a horizontal run of cells in one row whose revisions of type T are equivalent. The
 * subclass supplies GetRevision and CreateRevisionInfo. The dictionary keeps, per row, the end
 * index of that row's latest reported run. Later cells in that row at or below the stored index
 * are skipped, while other rows keep independent entries.
 */
using CYMENEX.IxriVik.Model;
using System.Collections.Generic;
namespace CYMENEX.IxriVik.Internal {
	#region TableCellRevisionIteratorBase
	public abstract class TableCellRevisionIteratorBase<T> : ObjectRevisionIteratorBase, IRevisionIterator where T : RevisionBase {
		#region Fields
		readonly Dictionary<TableRow, int> lastCheckedTableCellIndexInRowMap;
		#endregion
		protected TableCellRevisionIteratorBase(PieceTable pieceTable)
			: base(pieceTable) {
			this.lastCheckedTableCellIndexInRowMap = new Dictionary<TableRow, int>();
		}
		public IRevisionInfo GetRevisionInfo(RevisionIteratorPosition position, bool canJoin) {
			if (position.TableCell == null || IsCheckedForward(position.TableCell))
				return null;
			return GetRevisionInfoCore(position.TableCell);
		}
		IRevisionInfo GetRevisionInfoCore(TableCell cell) {
			T revision = GetRevision(cell);
			if (revision == null)
				return null;
			int startIndex = GetStartCellIndex(cell);
			int endIndex = GetEndCellIndex(cell);
			// For example, if cells 0 to 2 match and cell 1 is visited, 2 is stored. Cells 1 and 2
			// are then skipped, and cell 0 would be skipped too because 0 is at or below 2.
			this.lastCheckedTableCellIndexInRowMap[cell.Row] = endIndex;
			return CreateRevisionInfo(revision, cell.Row, startIndex, endIndex);
		}
		int GetStartCellIndex(TableCell cell) {
			int index = cell.IndexInRow - 1;
			while (index >= 0) {
				if (!HasSameRevision(cell.Row.Cells[index], cell))
					break;
				index--;
			}
			return index + 1;
		}
		int GetEndCellIndex(TableCell cell) {
			int index = cell.IndexInRow + 1;
			while (index < cell.Row.Cells.Count) {
				if (!HasSameRevision(cell.Row.Cells[index], cell))
					break;
				index++;
			}
			return index - 1;
		}
		bool HasSameRevision(TableCell cell, TableCell currentCell) {
			// No null check on the cell is made here, because the callers only pass indexes inside
			// the row's bounds.
			RevisionBase revision = (RevisionBase)GetRevision(cell);
			if (revision == null)
				return false;
			return AreCommonRevisionPropertiesEqual(revision, (RevisionBase)GetRevision(currentCell));
		}
		protected abstract T GetRevision(TableCell cell);
		protected abstract IRevisionInfo CreateRevisionInfo(T revision, TableRow row, int start, int end);
		bool IsCheckedForward(TableCell cell) {
			int lastCheckedCellIndexInRow;
			if (!this.lastCheckedTableCellIndexInRowMap.TryGetValue(cell.Row, out lastCheckedCellIndexInRow))
				return false;
			if (cell.IndexInRow <= lastCheckedCellIndexInRow)
				return true;
			return false;
		}
	}
	#endregion
}
