/*
 * Merged range steps: create a merged range in the target, or unmerge whole merged ranges for a
 * source range.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyMergedRangePart {
		void CreateTargetMergedRange(CellRange newTargetMergedRange);
		void UnmergeWholeMergedRangesInTargetRange(CellRange sourceMergedRange);
	}
}
