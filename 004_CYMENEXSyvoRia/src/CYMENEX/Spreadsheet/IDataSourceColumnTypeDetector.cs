/*
 * Reports a column's type and name from an index, an offset and a cell range.
 */
namespace CYMENEX.Spreadsheet {
	using System;

	public interface IDataSourceColumnTypeDetector {
		Type GetColumnType(int index, int offset, CellRange range);
		string GetColumnName(int index, int offset, CellRange range);
	}
}
