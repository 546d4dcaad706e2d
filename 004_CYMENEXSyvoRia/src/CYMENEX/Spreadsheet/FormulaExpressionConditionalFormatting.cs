/*
 * Conditional formatting driven by a formula expression string, with its own formatting.
 */
namespace CYMENEX.Spreadsheet {
	using CYMENEX.Office.Ranges;
	using CYMENEX.Spreadsheet.Services.Serialization;

	public interface FormulaExpressionConditionalFormatting : ConditionalFormatting, ISupportsFormatting {
		string Expression { get; set; }
	}
}
