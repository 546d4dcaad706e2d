/*
 * Flags that compare an object's range with the source range for each copy direction, plus a gap
 * check and the object's own Direction.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface ISourceObjectRangeInfo {
		bool EqualsWidthIfVerticalOrEqualsHeightIfHorizontalOrEqualsIfBoth { get; }
		bool ObjectRangeWiderIfVerticalOrLongerIfHorizontal { get; }
		bool SourceObjectRangeNotWiderSourceRangeInVerticalDirectionOrNotLongerIfHoriz { get; }
		bool ObjectRangeWiderIfVerticalAndLongerIfHorizBothSides { get; }
		bool ObjectRangeWiderOrLongerAtOneSide { get; }
		bool NoGaps { get; }
		Direction ObjectDirection { get; }
	}
}
