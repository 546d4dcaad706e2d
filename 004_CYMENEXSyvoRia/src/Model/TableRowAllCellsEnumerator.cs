/*
 * Enumerates the cells of one row across a sequence of tables, limited to a column window.
 * MoveNext takes the next table whenever there is no cell enumerator yet or the current one is
 * used up. It then enumerates the continuous cells where that table's columns overlap the window.
 * Insert and delete notifications are ignored.
 */
using System;
using System.Collections.Generic;
using CYMENEX.SyvoRia.Utils;
namespace CYMENEX.SyvoRia.Model {
	public class TableRowAllCellsEnumerator : IOrderedEnumerator<ICell>, IEnumerator<ICell>, IShiftableEnumerator {
		private readonly Row row;
		private readonly IEnumerator<ITableBase> tablesEnumerator;
		IEnumerator<ICell> cellsEnumerator;
		private readonly int leftColumnIndex;
		private readonly int rightColumnIndex;
		public TableRowAllCellsEnumerator(Row row, IEnumerator<ITableBase> tablesEnumerator, int leftColumnIndex, int rightColumnIndex) {
			this.row = row;
			this.tablesEnumerator = tablesEnumerator;
			this.leftColumnIndex = leftColumnIndex;
			this.rightColumnIndex = rightColumnIndex;
			Reset();
		}
		#region IEnumerator Members
		/// <summary>
		/// Valid only after MoveNext has returned true; before that the cell enumerator is null.
		/// </summary>
		public ICell Current { get { return cellsEnumerator.Current; } }
		private Worksheet Worksheet { get { return row.Sheet; } }
		#endregion
		#region IDisposable Members
		public void Dispose() {
		}
		#endregion
		#region IEnumerator Members
		object System.Collections.IEnumerator.Current { get { return Current; } }
		public bool MoveNext() {
			// Loops past tables that yield no cells until one yields a cell or the tables run out.
			while (cellsEnumerator == null || !cellsEnumerator.MoveNext()) {
				if (tablesEnumerator.MoveNext() == false)
					return false;
				cellsEnumerator = CreateCellsEnumerator(tablesEnumerator.Current);
			}  
			return true;
		}
		/// <summary>
		/// Only the cell enumerator is cleared. The table enumerator keeps its position, so
		/// enumeration continues with the next table instead of starting over.
		/// </summary>
		public void Reset() {
			cellsEnumerator = null;
		}
		/// <summary>
		/// Window 2..10 and table columns 5..15 give columns 5..10 of this row.
		/// </summary>
		protected virtual IEnumerator<ICell> CreateCellsEnumerator(ITableBase table) {
			CellRangeBase wholeRange = table.WholeRange;
			return row.Cells.GetContinuousCellsEnumerator(
				Math.Max(leftColumnIndex, wholeRange.TopLeft.Column),
				Math.Min(rightColumnIndex, wholeRange.BottomRight.Column),
				false,
				Worksheet,
				row.RowIndex
			);
		}
		#endregion
		#region IOrderedEnumerator Members
		/// <summary>
		/// Reports the current cell's column index as its order.
		/// </summary>
		int IOrderedEnumerator<ICell>.CurrentValueOrder { get { return ((ICellBase)Current).ColumnIndex; } }
		bool IOrderedEnumerator<ICell>.IsReverseOrder {
			get { return false; }
		}
		void IShiftableEnumerator.OnObjectInserted(int insertedItemValueOrder) {
		}
		void IShiftableEnumerator.OnObjectDeleted(int deletedItemValueOrder) {
		}
		#endregion
	}
}
