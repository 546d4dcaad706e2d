/*
 * Maps a source object range to a target range and offset for the current target range, tries to
 * give a range to clear after cut, and reports same-sheet and same-workbook flags.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface ITargetRangeCalculatorOwner {
		CellRangeBase GetTargetObjectRange(CellRangeBase sourceObjectRange, CellRange currentTargetRange);
		CellPositionOffset GetTargetRangeOffset(CellRange currentTargetRange);
		CellRangeBase TryGetRangeToClearAfterCut();
		bool IsEqualWorksheets { get; }
		bool IsEqualWorkbook { get; }
	}
}
