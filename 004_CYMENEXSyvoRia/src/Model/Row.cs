/*
 * Row contracts in two layers. IRowBase and IRowCollectionBase give a minimal, non-generic view.
 * IRow and IRowCollection build on them with formatting, typed enumeration and row access without
 * history. IRow merges the base with many format, font, alignment, border, fill and protection
 * interfaces.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office.Spreadsheet.Shared;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Compatibility.Export.Xls;
using CYMENEX.SyvoRia.Compatibility.Import.Xls;
using CYMENEX.SyvoRia.Diagnostics;
using CYMENEX.SyvoRia.History;
using CYMENEX.SyvoRia.Menu;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.Office.History;
namespace CYMENEX.SyvoRia.Model {
	#region IRow
	/// <summary>
	/// Redeclares RowIndex, Sheet and Cells with concrete types. Sheet and Cells differ in type
	/// from the IRowBase versions, so an implementer needs a separate explicit member for one of
	/// each pair. RowIndex has the same type in both, so one member can serve both.
	/// </summary>
	public interface IRow : IRowBase, IStyleOwner, IActualFormat, IActualRunFontInfo, IFontInfo, IFontInfoKey, IActualCellAlignmentInfo, IActualBorderInfo, IActualFillInfo, IActualCellProtectionInfo, 
		IActualGradientFillInfo, IActualConvergenceInfo, IFormatBaseBatchUpdateable, IFormatStringAccessor, IFormatBase, IRunFontInfo, ICellAlignmentInfo, IBorderInfo, 
		IFillInfo, ICellProtectionInfo, IGradientFillInfo, IConvergenceInfo, CYMENEX.Utils.IBatchUpdateable, IActualApplyInfo, ICellFormatFillChanger, IIndexedObjectColumns {
		int RowIndex { get; }
		Worksheet Sheet { get; }
		ICellCollection Cells { get; }
	}
	#endregion
	#region IRowBase
	public interface IRowBase {
		int RowIndex { get; }
		IWorksheet Sheet { get; }
		ICellCollectionBase Cells { get; }
	}
	#endregion
	#region IRowCollection
	/// <summary>
	/// Range methods take top and bottom indexes. Several come in an existing-only and a with-fake
	/// variant. The visible-row enumerators add a reverse-order flag, and the with-fake one also
	/// takes a Row filter.
	/// </summary>
	public interface IRowCollection : IRowCollectionGeneric<Row>, IRowCollectionBase, System.Collections.Generic.IEnumerable<Row>, ISupportsResetState {
		void Clear();
		IEnumerable<Row> GetOrCreateAllRows(int topRow, int bottomRow);
		IEnumerable<Row> GetAllRows(int topRow, int bottomRow);
		IEnumerator<Row> GetAllVisibleRowsEnumerator(int startIndex, int endIndex, bool value);
		Row GetRowWithoutHistory(int targetRowIndex);
		IEnumerable<Row> GetAllRowsWithFake(int topRowIndex, int bottomRow, bool value);
		IEnumerator<Row> GetAllVisibleRowsWithFakeEnumerator(int topRow, int bottomRow, bool reverseOrder, Predicate<Row> filter);
		Row GetRowForReading(int rowIndex);
		List<Row> GetRowsForReading(int topIndex, int bottomIndex);
		void Remove(int index);
		void InsertRowsShiftDown(int rowIndex, int count);
		void CheckForEmptyRows(int startIndex, int endIndex);
		IRowsVisibility RowsVisibility { get; }
		int GetExistingRowsCount();
	}
	#endregion
	#region IRowCollectionBase
	/// <summary>
	/// Non-generic view that returns object enumerables. LastRowIndex and TryGetRow work through
	/// IRowBase, so callers need no concrete row type.
	/// </summary>
	public interface IRowCollectionBase : System.Collections.IEnumerable {
		System.Collections.IEnumerable GetExistingRows(int topRow, int bottomRow, bool reverseOrder);
		System.Collections.IEnumerator GetExistingRowsEnumerator(int topRow, int bottomRow);
		System.Collections.IEnumerator GetExistingRowsEnumerator(int topRow, int bottomRow, bool reverseOrder);
		System.Collections.IEnumerator GetExistingVisibleRowsEnumerator(int topRow, int bottomRow, bool reverseOrder);
		System.Collections.IEnumerable GetExistingVisibleRows(int topRow, int bottomRow, bool reverseOrder);
		IRowBase TryGetRow(int index);
		int LastRowIndex { get; }
	}
	#endregion
}
