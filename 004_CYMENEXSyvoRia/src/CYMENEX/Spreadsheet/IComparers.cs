/*
 * Supplies ascending and descending CellValue comparers.
 */
namespace CYMENEX.Spreadsheet {
	using System.Collections.Generic;

	public interface IComparers {
		IComparer<CellValue> Ascending { get; }
		IComparer<CellValue> Descending { get; }
	}
}
