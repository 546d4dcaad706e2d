namespace CYMENEX.SyvoRia.Model.CopyOperation {
	#region MergedRangeProcessorForRangeCutOperation
	public class MergedRangeProcessorForRangeCutOperation : MergedRangeProcessorForRangeCopyOperation {
		#region Constructors
		public MergedRangeProcessorForRangeCutOperation(ITargetRangeCalculatorOwner rangeCopyOperation, IRangeCopyMergedRangePart rangeCopy)
			: base(rangeCopyOperation, rangeCopy) {
		}
		#endregion
		#region Public methods
		/// <summary>
		/// Merged range cut: a target that would hit a table or other merged cells is skipped
		/// entirely.
		/// </summary>
		public override void Execute(RangeCopyInfo rangeInfo, CellRange sourceMergedRange) {
			CellRange targetMergedRange = Owner.GetTargetObjectRange(sourceMergedRange, rangeInfo.TargetBigRange) as CellRange;
			if (this.IntersectsTableOrMergedCells(targetMergedRange))
				return;
			if (rangeInfo.IntersectionType == SourceRangeIntersectsTargetRangeType.WithOffset_Case2OrEquals && rangeInfo.SourceRange.Includes(sourceMergedRange)) {
				bool sourceRangeIncludesTargetMergedRange = rangeInfo.SourceRange.Includes(targetMergedRange);
				bool targetBigRangeIntersectsSourceMergedRange = rangeInfo.TargetBigRange.Intersects(sourceMergedRange);
				bool mustUnmerge = sourceRangeIncludesTargetMergedRange ||
					!rangeInfo.TargetBigRange.Intersects(sourceMergedRange);
				// When the target merged range sits inside the source, or the target does not overlap
				// the old range, the old range is unmerged first; in the latter case no new merge follows.
				if (mustUnmerge) {
					this.RangeCopy.UnmergeWholeMergedRangesInTargetRange(sourceMergedRange);
					if (!targetBigRangeIntersectsSourceMergedRange)
						return;
				}
			}
			this.RangeCopy.CreateTargetMergedRange(targetMergedRange);
		}
		#endregion
	}
	#endregion
}
