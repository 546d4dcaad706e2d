/*
 * Two enumerators that walk columns inside an index window. ColumnsLayoutVisibleCellsEnumerator
 * turns a sequence of column ranges into one placeholder cell per column index for a row, and
 * stops past the last index. VisibleColumnRangesEnumerator walks the stored columns between a near
 * and a far index. It fills the gaps between them with new Column objects and skips hidden stored
 * columns. Its constructor calls Reset, so it is ready to enumerate at once.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region ColumnsLayoutVisibleCellsEnumerator
	public class ColumnsLayoutVisibleCellsEnumerator : IOrderedEnumerator<ICell>, IShiftableEnumerator {
		readonly IEnumerator<IColumnRange> columnEnumerator;
		readonly Row row;
		readonly int firstColumnIndex;
		readonly int lastColumnIndex;
		ICell currentCell;
		IColumnRange currentColumnRange;
		int currentColumnIndex;
		public ColumnsLayoutVisibleCellsEnumerator(IEnumerator<IColumnRange> columnEnumerator, Row row, int firstColumnIndex, int lastColumnIndex) {
			this.columnEnumerator = columnEnumerator;
			this.row = row;
			this.firstColumnIndex = firstColumnIndex;
			this.lastColumnIndex = lastColumnIndex;
			this.currentColumnIndex = 0;
		}
		public int CurrentValueOrder { get { return currentCell.ColumnIndex; } }
		public bool IsReverseOrder { get { return false; } }
		public ICell Current { get { return currentCell; } }
		public void Dispose() {
			IDisposable disposable = columnEnumerator;
			if(disposable != null)
				disposable.Dispose();
		}
		object System.Collections.IEnumerator.Current { get { return currentCell; } }
		/// <summary>
		/// EndIndex counts as inclusive: the enumerator moves to the next range only once the index
		/// has reached it. For a range 2..4 with firstColumnIndex 3, it yields cells 3 and 4 and
		/// then moves on. The first index beyond lastColumnIndex ends the whole enumeration, not
		/// just the current range.
		/// </summary>
		public bool MoveNext() {
			if (currentColumnRange == null || currentColumnIndex >= currentColumnRange.EndIndex) {
				if(!columnEnumerator.MoveNext())
					return false;
				currentColumnRange = columnEnumerator.Current;
				currentColumnIndex = Math.Max(currentColumnRange.StartIndex, firstColumnIndex);
			}
			else
				currentColumnIndex++;
			if(currentColumnIndex > lastColumnIndex)
				return false;
			currentCell = new FakeCellWithColumnFormatting(currentColumnRange, currentColumnIndex, row.RowIndex);
			return true;
		}
		public void Reset() {
			columnEnumerator.Reset();
			currentCell = null;
			currentColumnRange = null;
			currentColumnIndex = 0;
		}
		void IShiftableEnumerator.OnObjectInserted(int insertedItemValueOrder) {
		}
		void IShiftableEnumerator.OnObjectDeleted(int deletedItemValueOrder) {
		}
	}
	#endregion
	#region VisibleColumnRangesEnumerator
	public class VisibleColumnRangesEnumerator : IEnumerator<Column>, IDisposable {
		readonly ColumnCollection columns;
		readonly int nearItemIndex;
		readonly int farItemIndex;
		int actualFirstIndex;
		int currentIndex;
		Column current;
		public VisibleColumnRangesEnumerator(ColumnCollection columns, int nearItemIndex, int farItemIndex) {
			this.columns = columns;
			this.nearItemIndex = nearItemIndex;
			this.farItemIndex = farItemIndex;
			Reset();
		}
		#region IEnumerator<Column> Members
		public Column Current { get { return current; } }
		#endregion
		#region IEnumerator Members
		object System.Collections.IEnumerator.Current { get { return current; } }
		#endregion
		#region IDisposable Members
		public void Dispose() {
		}
		#endregion
		/// <summary>
		/// Each pass produces one segment starting at currentIndex. A hidden stored column sets
		/// current to null, so the loop tries again. With one visible stored column 5..6, near 2
		/// and far 8, the calls return a new column 2..4, then the stored 5..6 itself, then a new
		/// column 7..8, then false.
		/// </summary>
		public bool MoveNext() {
			do {
				if(currentIndex > farItemIndex)
					return false;
				if(actualFirstIndex < columns.InnerList.Count) {
					Column currentItem = columns.InnerList[actualFirstIndex];
					int currentItemStartIndex = currentItem.StartIndex;
					if(currentIndex < currentItemStartIndex) {
						int endIndex = Math.Min(farItemIndex, currentItemStartIndex - 1);
						current = new Column(columns.Sheet, currentIndex, endIndex);
						currentIndex = currentItemStartIndex;
					}
					else {
						if(currentItem.IsVisible) {
							if(currentIndex == currentItemStartIndex && currentItem.EndIndex <= farItemIndex)
								current = currentItem;
							else {
								current = new Column(columns.Sheet, currentIndex, Math.Min(farItemIndex, currentItem.EndIndex));
								currentItem.CloneCore(current);
							}
						}
						else
							current = null;
						currentIndex = currentItem.EndIndex + 1;
						actualFirstIndex++;
					}
				}
				else {
					current = new Column(columns.Sheet, currentIndex, farItemIndex);
					currentIndex = farItemIndex + 1;
				}
			} while (current == null);
			return true;
		}
		public void Reset() {
			// Finds where in InnerList to start for nearItemIndex. A negative result is a
			// complemented insertion point, which ~ turns back into an index.
			actualFirstIndex = Algorithms.BinarySearchReverseOrder(columns.InnerList, CreateComparable(nearItemIndex));
			if (actualFirstIndex < 0)
				 actualFirstIndex = ~actualFirstIndex;
			current = null;
			currentIndex = nearItemIndex;
		}
		IComparable<Column> CreateComparable(int itemIndex) {
			return new ColumnComparable(itemIndex);
		}
	}
	#endregion
}
