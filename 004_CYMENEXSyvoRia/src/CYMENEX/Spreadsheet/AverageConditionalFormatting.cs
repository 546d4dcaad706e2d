/*
 * Contract for an above- or below-average conditional format with a standard-deviation count.
 */
using CYMENEX.Office;

namespace CYMENEX.Spreadsheet {
	#region AverageConditionalFormatting
	public interface AverageConditionalFormatting : ConditionalFormatting, ISupportsFormatting {
		ConditionalFormattingAverageCondition Condition { get; set; }
		int StdDev { get; set; }
	}
	#endregion
}
