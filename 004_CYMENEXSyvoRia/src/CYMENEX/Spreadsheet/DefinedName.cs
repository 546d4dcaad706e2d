/*
 * Extends the read-only ExternalDefinedName by redeclaring Name and RefersTo with setters, and
 * adds a range, a worksheet scope, a comment, a parsed expression and a hidden flag.
 */
namespace CYMENEX.Spreadsheet {
	using System;
	using CYMENEX.Spreadsheet.Formulas;

	public interface DefinedName : ExternalDefinedName {
		new string RefersTo { get; set; }
		CellRange Range { get; set; }
		Worksheet Scope { get; }
		bool IsGlobal { get; }
		new string Name { get; set; }
		string Comment { get; set; }
		ParsedExpression ParsedExpression { get; set; }
		bool Hidden { get; set; }
	}
}
