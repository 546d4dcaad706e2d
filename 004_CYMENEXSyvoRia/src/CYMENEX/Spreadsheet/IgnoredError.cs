/*
 * An ignored error: the range it covers and its IgnoredErrorType flags.
 */
namespace CYMENEX.Spreadsheet {
	using System;
	using CYMENEX.Office.Ranges;

	public interface IgnoredError {
		CellRange Range { get; }
		IgnoredErrorType Type { get; }
	}
}
