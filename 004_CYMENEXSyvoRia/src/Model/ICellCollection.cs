/*
 * Declares a collection of cells addressed by column, built in three layers. The first is a
 * non-generic base with object-typed lookups. The second is a generic layer over T that retypes
 * those lookups and adds indexing, span enumeration and insertion. The third is the ICell form,
 * which adds further enumerators and range edits. Most enumeration members take a left and a right
 * column, and many also take a reverseOrder flag, so one call walks a column span in either
 * direction.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface ICellCollection : ICellCollectionGeneric<ICell> {
		System.Collections.Generic.IEnumerable<ICell> GetAllCellsWithFakeCellsAsNullInRow(Row modelRow, int near, int far, bool reverseOrder);
		System.Collections.Generic.IEnumerator<ICell> GetAllCellsProvideFakeActualBorderEnumerator(int leftColumn, int rightColumn, bool reverseOrder, int rowIndex, IActualBorderInfo baseActualBorder);
		System.Collections.Generic.IEnumerator<ICell> GetContinuousCellsEnumerator(int nearItemIndex, int farItemIndex, bool reverseOrder, Worksheet sheet, int rowIndex);
		System.Collections.Generic.IEnumerator<ICell> GetExistingVisibleAndFakeCellWithRowFormattingEnumerator(Row sheetRow, int leftColumn, int rightColumn);
		System.Collections.Generic.IEnumerator<ICell> GetExistingVisibleAndColumnLayoutVisibleCellsAndTableEnumerator(Row row, int leftColumn, int rightColumn, System.Collections.Generic.IEnumerator<IColumnRange> layoutVisibleColumns, System.Collections.Generic.IList<ITableBase> tables);
		System.Collections.Generic.IEnumerator<ICell> GetExistingVisibleAndTableCellsEnumerator(Row sheetRow, int leftColumn, int rightColumn, System.Collections.Generic.IList<ITableBase> tables);
		System.Collections.Generic.IEnumerator<ICell> GetExistingAndContinuousCellsEnumerator(int near, int far, Worksheet worksheet, int index);
		ICell TryGetFirstCellWith(System.Func<ICell, bool> condition);
		/// <summary>
		/// Unlike TryGetFirstCellWith, this also takes two column indices that bound a span, passed
		/// alongside the predicate.
		/// </summary>
		ICell TryGetLastCellWith(System.Func<ICell, bool> condition, int firstColumnIndexWhereCellsNotCanBe, int lastColumnIndexWhereCellsNotCanBe);
		ICell GetCellAssumeSequential(int index);
		#region range operations
		/// <summary>
		/// Each range edit starts at a left column index and takes a count, or a width in the case
		/// of CopyRangeFrom.
		/// </summary>
		void InsertCellsShiftRight(int leftColumnIndex, int count);
		void RemoveCellsShiftLeft(int leftColumnIndex, int count);
		void ClearItemFromCollection(int index);
		void ClearRange(int leftColumnIndex, int count);
		void CopyRangeFrom(ICellCollection cells, int leftColumnIndex, int width);
		#endregion
	} 
	/// <summary>
	/// This is the non-generic root, where TryGetCell returns object, so callers at this level must
	/// cast.
	/// </summary>
	public interface ICellCollectionBase : System.Collections.IEnumerable {
		System.Collections.IEnumerable GetExistingVisibleCells(int leftColumn, int rightColumn, bool reverseOrder);
		System.Collections.IEnumerable GetExistingNonEmptyVisibleCells(int leftColumn, int rightColumn, bool reverseOrder);
		System.Collections.IEnumerator GetExistingCellsEnumerator(int leftColumn, int rightColumn, bool reverseOrder);
		object TryGetCell(int columnIndex);
	}
	/// <summary>
	/// Redeclares four base members with typed results in place of object or non-generic ones.
	/// Because the parameters match, these hide the base members, so an implementing class must
	/// implement one side of each pair explicitly.
	/// </summary>
	public interface ICellCollectionGeneric<T> : ICellCollectionBase, System.Collections.Generic.IEnumerable<T> {
		T this[int index] { get; }
		bool IsEmpty { get; }
		T First { get; }
		T Last { get; }
		T GetCell(int index);
		T TryGetCell(int columnIndex);
		void RemoveAtModelIndex(int index);
		T CreateNewCell(int columnIndex);
		void ForEach(System.Action<T> action);
		bool Contains(int index);
		#region GetEnumerator
		System.Collections.Generic.IEnumerable<T> GetExistingCells(int leftColumn, int rightColumn, bool reverseOrder);
		System.Collections.Generic.IEnumerable<T> GetExistingVisibleCells(int leftColumn, int rightColumn, bool reverseOrder);
		System.Collections.Generic.IEnumerable<T> GetExistingNonEmptyVisibleCells(int leftColumn, int rightColumn, bool reverseOrder);
		System.Collections.Generic.IEnumerator<T> GetExistingCellsEnumerator(int leftColumn, int rightColumn, bool reverseOrder);
		/// <summary>
		/// This overload has no reverseOrder argument; the three-argument form above takes the
		/// direction explicitly.
		/// </summary>
		System.Collections.Generic.IEnumerator<T> GetExistingCellsEnumerator(int leftColumn, int rightColumn);
		System.Collections.Generic.IEnumerator<T> GetExistingNonEmptyVisibleCellsEnumerator(int leftColumn, int rightColumn, bool reverseOrder);
		CYMENEX.SyvoRia.Utils.IOrderedEnumerator<T> GetExistingCellsEnumeratorOrdered(int leftColumn, int rightColumn, bool reverseOrder);
		#endregion
		/// <summary>
		/// InsertInternal returns nothing, while TryToInsertCell returns a bool the caller can
		/// check.
		/// </summary>
		void InsertInternal(T item);
		bool TryToInsertCell(T cell);
	}
}
