/*
 * Conditional formatting steps: reuse the source formatting over a new range, or create a target
 * formatting for the current target range.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyConditionalFormattingPart {
		void UseSourceConditionalFormatting(ConditionalFormatting sourceConditionalFormatting, CellRangeBase newRange, CellRange targetRange);
		void CreateTargetConditionalFormatting(CellRange currentTargetRange, CellRangeBase targetCFrange, ConditionalFormatting sourceConditionalFormatting);
	}
}
