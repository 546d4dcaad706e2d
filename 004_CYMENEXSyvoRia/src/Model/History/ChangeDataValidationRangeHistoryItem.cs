/*
 * Undo and redo for moving a data validation to another cell range: each sets the old or new
 * range, then applies the ResetInvalidDataCircles change action to the workbook.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class ChangeDataValidationRangeHistoryItem : SpreadsheetCellRangeBaseHistoryItem {
		readonly DataValidation validation;
		public ChangeDataValidationRangeHistoryItem(DataValidation validation, CellRangeBase oldRange, CellRangeBase newRange)
			: base(validation.Sheet, oldRange, newRange) {
			this.validation = validation;
		}
		protected override void UndoCore() {
			validation.SetRangeCore(OldRange);
			Workbook.InnerApplyChanges(DocumentModelChangeActions.ResetInvalidDataCircles);
		}
		protected override void RedoCore() {
			validation.SetRangeCore(NewRange);
			Workbook.InnerApplyChanges(DocumentModelChangeActions.ResetInvalidDataCircles);
		}
		public override object GetTargetObject() {
			return validation;
		}
	}
}
