/*
 * Picks the expanded range for a custom cell in-place editor when cells shift down. It first takes
 * the range added by the shift, collapsing a union into one range when merging allows. Otherwise
 * it falls back to the corrected calculated range.
 */
namespace CYMENEX.SyvoRia.Internal {
	using CYMENEX.SyvoRia.Model;

	public class CustomCellInplaceEditorNotificationsShiftDownProcessor : CustomCellInplaceEditorNotificationsProcessorBase {
		public CustomCellInplaceEditorNotificationsShiftDownProcessor(CustomCellInplaceEditorNotificationInfo info, InsertRangeNotificationContext context)
			: base(info, context) {
		}
		protected override CellRangeBase GetExpandedRange(CellRangeBase actionRange, CellRange calculatedRange, CellRangeBase originRange, Worksheet worksheet) {
			CellRangeBase addedInsertRange = NotificationsShiftDownProcessorHelper.GetAddedRange(actionRange, calculatedRange, worksheet);
			addedInsertRange = ConvertRange(addedInsertRange);
			// A non-null added range wins, and the corrected calculated range is only a fallback.
			if (addedInsertRange != null)
				return addedInsertRange;
			return NotificationContextExpandTableRangeHelper.CorrectNewRange(calculatedRange, originRange, worksheet, Context);
		}
		CellRangeBase ConvertRange(CellRangeBase range) {
			if (range == null)
				return null;
			if (range.RangeType == CellRangeType.UnionRange) {
				// Merging with a copy of its first inner range may give one non-union range; if
				// not, the original union is returned.
				CellRangeBase tmp = range.MergeWithRange(range.GetFirstInnerCellRange().Clone());
				if (tmp.RangeType != CellRangeType.UnionRange)
					return tmp;
			}
			return range;
		}
	}
}
