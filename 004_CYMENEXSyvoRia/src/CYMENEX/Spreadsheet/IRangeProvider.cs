/*
 * Builds cell ranges from reference strings, from coordinates or as unions, and converts column
 * headings to indices and back. Parsing and reference validation each come with and without an
 * explicit reference style.
 */
namespace CYMENEX.Spreadsheet {
	using System.Collections.Generic;
	using CYMENEX.Office.Ranges;

	public interface IRangeProvider {
		CellRange this[string reference] { get; }
		/// <summary>
		/// The arguments alternate column, row, column, row, giving the left, top, right and bottom
		/// edges.
		/// </summary>
		CellRange FromLTRB(int leftColumnIndex, int topRowIndex, int rightColumnIndex, int bottomRowIndex);
		CellRange Parse(string reference);
		CellRange Parse(string reference, ReferenceStyle style);
		CellRange Union(params CellRange[] ranges);
		CellRange Union(IEnumerable<CellRange> enumerable);
		int GetColumnIndexByName(string columnHeading);
		string GetColumnNameByIndex(int index);
		bool ValidateReference(string reference, ReferenceStyle style);
		bool ValidateReference(string reference);
	}
}
