/*
 * Resolves parsed range data within a workbook data context, either into a CellRangeBase or into a
 * FormulaReferencedRange.
 */
using CYMENEX.SyvoRia.Compatibility.Import.Xls;
using CYMENEX.SyvoRia.Compatibility.Export.Xls;

namespace CYMENEX.SyvoRia.Model {
	#region IRangeParsedData
	public interface IRangeParsedData {
		CellRangeBase GetCellRange(WorkbookDataContext context);
		FormulaReferencedRange GetReferencedRange(WorkbookDataContext context);
	}
	#endregion
}
