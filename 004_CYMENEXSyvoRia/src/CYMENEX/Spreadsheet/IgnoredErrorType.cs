/*
 * Combinable flags for ignorable errors, each on its own bit; All is 0x1FF, the sum 1+2+4+...+256
 * of all nine flags, which is 511.
 */
namespace CYMENEX.Spreadsheet {
	using System;

	[Flags]
	public enum IgnoredErrorType {
		None = 0,
		InconsistentColumnFormula = 0x00001,
		InconsistentFormula = 0x00002,
		FormulaRange = 0x00004,
		TextDate = 0x00008,
		EmptyCellReferences = 0x00010,
		ListDataValidation = 0x00020,
		EvaluateToError = 0x00040,
		NumberAsText = 0x00080,
		UnlockedFormula = 0x00100,
		All = 0x001FF
	}
}
