/*
 * Places copies of one threaded comment at the target positions of a range copy, mapping its cell
 * through the owner's target-range calculation.
 */
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public class ThreadedCommentProcessorForRangeCopyOperation {
		readonly ITargetRangeCalculatorOwner owner;
		readonly IRangeCopyThreadedCommentPart rangeCopy;

		public ThreadedCommentProcessorForRangeCopyOperation(ITargetRangeCalculatorOwner owner, IRangeCopyThreadedCommentPart rangeCopy) {
			this.owner = owner;
			this.rangeCopy = rangeCopy;
		}
		public void Execute(RangeCopyInfo rangeInfo, ThreadedComment sourceThreadedComment) {
			// Nothing is placed when source and target coincide.
			if (rangeInfo.SourceAndTargetEquals)
				return;
			CellPosition position = sourceThreadedComment.Position;
			CellRange sourceCommentRange = new CellRange(sourceThreadedComment.Worksheet, position, position);
			CellRange intersection = rangeInfo.SourceRange.Intersection(rangeInfo.TargetBigRange);
			// In this overlap case, a comment whose cell lies in the shared area gets a single
			// copy mapped into TargetBigRange instead of one per target range.
			if (rangeInfo.IntersectionType == SourceRangeIntersectsTargetRangeType.WithOffset_Case2OrEquals && intersection != null && intersection.Includes(sourceCommentRange)) {
				CellPosition targetPosition = owner.GetTargetObjectRange(sourceCommentRange, rangeInfo.TargetBigRange).TopLeft;
				rangeCopy.CreateTargetThreadedComment(sourceThreadedComment, targetPosition);
			}
			else {
				foreach (CellRange targetRange in rangeInfo.TargetRanges) {
					CellPosition targetPosition = owner.GetTargetObjectRange(sourceCommentRange, targetRange).TopLeft;
					// Skips a target that maps back onto the comment's own cell on the same
					// worksheet.
					if (owner.IsEqualWorksheets && sourceCommentRange.TopLeft.EqualsPosition(targetPosition))
						continue;
					rangeCopy.CreateTargetThreadedComment(sourceThreadedComment, targetPosition);
				}
			}
		}
	}
}
