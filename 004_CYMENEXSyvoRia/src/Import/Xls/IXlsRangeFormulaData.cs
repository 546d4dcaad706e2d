/*
 * Formula data covering a cell range, with its parsed expression.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Import.Xls {
	public interface IXlsRangeFormulaData {
		CellRangeInfo Range { get; }
		ParsedExpression ParsedExpression { get; }
	}
}
