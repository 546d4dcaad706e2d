/*
 * Enumerates a row's existing cells between two column indexes and skips cells that lie in hidden
 * columns. Three enumerators move in step: the row's cells, the hidden column ranges and the
 * visible column ranges. Each has a flag that turns false once it runs out. After advancing the
 * cell, MoveNextCore walks past hidden ranges while any remain. Once none remain, it only checks
 * cells whose IsVisible() is false. HiddenColumnsEnumerator supplies the hidden ranges by reusing
 * the visible-column enumerator with a filter for hidden columns.
 */
using System.Collections;
using System.Collections.Generic;

using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	#region VisibleRowCellsEnumerator
	public class  VisibleRowCellsEnumerator : IEnumerator<ICell> {
		readonly IEnumerator<ICell> rowCells;
		readonly HiddenColumnsEnumerator hiddenColumns;
		readonly VisibleColumnsEnumerator visibleColumns;
		Model.Column currentHiddenColumn;
		Model.Column currentVisibleColumn;
		/// <summary>
		/// Each flag is true while its enumerator still has a current item. A false hidden flag
		/// switches MoveNextCore to the path that ignores hidden ranges.
		/// </summary>
		bool shouldMoveRowCells;
		bool shouldMoveHiddenColumn;
		bool shouldMoveVisibleColumn;
		public VisibleRowCellsEnumerator(Row row, int left, int right) {
			this.rowCells = row.Cells.GetExistingCellsEnumerator(left, right);
			this.hiddenColumns = new HiddenColumnsEnumerator(row.Sheet.Columns, left, right);
			this.visibleColumns = new VisibleColumnsEnumerator(row.Sheet.Columns, left, right);
			this.shouldMoveRowCells = true;
			this.shouldMoveHiddenColumn = true;
			this.shouldMoveVisibleColumn = true;
		}
		#region Properties
		/// <summary>
		/// When set, the path used after the hidden ranges run out returns cells whose IsVisible()
		/// is false without checking columns. The hidden-column path never reads it.
		/// </summary>
		public bool HasCustomRowFormat { get; set; }
		public ICell Current { get; set; }
		#endregion
		#region IEnumerator implementation
		object IEnumerator.Current { get { return Current; } }
		bool ChangeHiddenColumn() {
			shouldMoveHiddenColumn = hiddenColumns.MoveNext();
			if (!shouldMoveHiddenColumn)
				return false;
			currentHiddenColumn = hiddenColumns.Current;
			return true;
		}
		bool ChangeVisibleColumn() {
			shouldMoveVisibleColumn = visibleColumns.MoveNext();
			if (!shouldMoveVisibleColumn)
				return false;
			currentVisibleColumn = visibleColumns.Current;
			return true;
		}
		/// <summary>
		/// Moves to the next existing cell; when none remain, Current becomes null and false is
		/// returned.
		/// </summary>
		bool ChangeCurrentCell() {
			shouldMoveRowCells = rowCells.MoveNext();
			if (shouldMoveRowCells) {
				Current = rowCells.Current;
				return true;
			}
			else {
				Current = null;
				return false;
			}
		}
		/// <summary>
		/// A cell whose IsVisible() is true is accepted at once. Otherwise it is accepted under a
		/// custom row format or when its column lies in a visible range, and skipped when neither
		/// holds.
		/// </summary>
		bool MoveNextWithoutHiddenColumns() {
			while (!Current.IsVisible()) {
				if (HasCustomRowFormat)
					return true;
				if (CheckVisibleColumnByCellColumn(Current.ColumnIndex))
					return true;
				if (!ChangeCurrentCell())
					return false;
			}
			return true;
		}
		/// <summary>
		/// Moves the visible-range cursor past ranges that end before the cell. It returns true
		/// when the cell lies in the current range or the ranges ran out while advancing, and false
		/// when there were no ranges left on entry.
		/// </summary>
		bool CheckVisibleColumnByCellColumn(int cellColumnIndex) {
			if (!shouldMoveVisibleColumn)
				return false;
			while (cellColumnIndex > currentVisibleColumn.EndIndex && ChangeVisibleColumn()) {
			}
			return !shouldMoveVisibleColumn || CheckEntireColumn(cellColumnIndex, currentVisibleColumn);
		}
		bool CheckEntireColumn(int cellColumnIndex, Model.Column column) {
			return cellColumnIndex >= column.StartIndex && cellColumnIndex <= column.EndIndex;
		}
		void SkipHiddenColumns(int endColumnIndex) {
			while (endColumnIndex > currentHiddenColumn.EndIndex && ChangeHiddenColumn()) {
			}
		}
		bool CheckVisibleCurrentCellPosition(int cellColumnIndex) {
			return !shouldMoveHiddenColumn || cellColumnIndex < currentHiddenColumn.StartIndex;
		}
		/// <summary>
		/// A visible cell before the current hidden range, or after all hidden ranges, is returned;
		/// one inside the range is skipped. Example: hidden columns 3–4 and visible cells at 2, 3
		/// and 5. Cell 2 lies before 3 and is returned. Cell 3 lies inside 3–4 and is skipped. For
		/// cell 5, SkipHiddenColumns moves past 3–4, no hidden range is left, and cell 5 is
		/// returned.
		/// </summary>
		bool MoveNextWithHiddenColumns() {
			int cellColumnIndex = Current.ColumnIndex;
			bool currentCellIsVisible = Current.IsVisible();
			for (; ; ) {
				// A cell whose IsVisible() is false is returned only when its column falls in a
				// visible range; otherwise it is skipped as the hidden ranges advance.
				while (!currentCellIsVisible) {
					if (CheckVisibleColumnByCellColumn(cellColumnIndex))
						return true;
					if (CheckVisibleCurrentCellPosition(cellColumnIndex)) {
						if (!ChangeCurrentCell())
							return false;
						cellColumnIndex = Current.ColumnIndex;
						currentCellIsVisible = Current.IsVisible();
						continue;
					}
					if (CheckEntireColumn(cellColumnIndex, currentHiddenColumn)) {
						if (!ChangeCurrentCell())
							return false;
						cellColumnIndex = Current.ColumnIndex;
						currentCellIsVisible = Current.IsVisible();
					}
					SkipHiddenColumns(cellColumnIndex);
				}
				if (CheckVisibleCurrentCellPosition(cellColumnIndex))
					return true;
				if (CheckEntireColumn(cellColumnIndex, currentHiddenColumn)) {
					if (!ChangeCurrentCell())
						return false;
					cellColumnIndex = Current.ColumnIndex;
					currentCellIsVisible = Current.IsVisible();
				}
				SkipHiddenColumns(cellColumnIndex);
			}
		}
		bool MoveNextCore() {
			if (shouldMoveHiddenColumn)
				return MoveNextWithHiddenColumns();
			else
				return MoveNextWithoutHiddenColumns();
		}
		void InitCurrentHiddenColumn() {
			shouldMoveHiddenColumn = hiddenColumns.MoveNext();
			if (shouldMoveHiddenColumn)
				currentHiddenColumn = hiddenColumns.Current;
		}
		void InitCurrentVisibleColumn() {
			shouldMoveVisibleColumn = visibleColumns.MoveNext();
			if (shouldMoveVisibleColumn)
				currentVisibleColumn = visibleColumns.Current;
		}
		public bool MoveNext() {
			// The first call, with Current null, sets up the visible-range cursor before reading
			// the first cell and the hidden-range cursor after it. Later calls only advance the
			// cell.
			if (Current == null) {
				InitCurrentVisibleColumn();
				if (!ChangeCurrentCell())
					return false;
				InitCurrentHiddenColumn();
				return MoveNextCore();
			}
			else {
				if (!ChangeCurrentCell())
					return false;
				return MoveNextCore();
			}
		}
		public void Dispose() {
			rowCells.Dispose();
			hiddenColumns.Dispose();
			visibleColumns.Dispose();
		}
		/// <summary>
		/// Rewinds the cells and the hidden ranges and clears Current, so the next MoveNext takes
		/// the first-call path.
		/// </summary>
		public void Reset() {
			rowCells.Reset();
			hiddenColumns.Reset();
			this.Current = null;
			this.currentHiddenColumn = null;
			this.currentVisibleColumn = null;
			this.shouldMoveHiddenColumn = true;
			this.shouldMoveRowCells = true;
		}
		#endregion
	}
	#endregion
	#region HiddenColumnsEnumerator
	/// <summary>
	/// Reuses the base enumerator over the same bounds, accepting an item only when its IsVisible
	/// is false.
	/// </summary>
	public class HiddenColumnsEnumerator : VisibleColumnsEnumerator {
		public HiddenColumnsEnumerator(Model.ColumnCollection items, int nearItemIndex, int farItemIndex)
			: base(items, nearItemIndex, farItemIndex) {
		}
		protected override bool IsValidCurrentItem {
			get { return !Current.IsVisible; }
		}
	}
	#endregion
}
