/*
 * Conditional formatting driven by a string value and an expression condition, with its own
 * formatting.
 */
namespace CYMENEX.Spreadsheet {
	using CYMENEX.Spreadsheet.Services.Serialization;

	public interface ExpressionConditionalFormatting : ConditionalFormatting, ISupportsFormatting {
		string Value { get; set; }
		ConditionalFormattingExpressionCondition Condition { get; set; }
	}
}
