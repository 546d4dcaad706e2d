/*
 * Cases for how the source and target ranges overlap, with None as 0.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public enum SourceRangeIntersectsTargetRangeType {
		None,
		SourceRangeIsTheFirst,
		SourceRangeIsTheLast,
		SourceRangeInTheMiddle,
		WithOffset_Case2OrEquals
	}
}
