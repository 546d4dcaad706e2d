/*
 * Undo step for moving a conditional formatting to another cell range. Redo applies NewRange and
 * undo applies OldRange through SetCellRangeNoHistoryAndRebindComparer. Both directions then
 * increment the workbook content version, so the version changes on every replay.
 */
using CYMENEX.Data.Native;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.SyvoRia.DocumentFormats.Sdm;

namespace CYMENEX.SyvoRia.Model.History {
	public class ConditionalFormattingCellRangeHistoryItem : SpreadsheetCellRangeBaseHistoryItem {
		readonly ConditionalFormatting conditionalFormatting;
		public ConditionalFormattingCellRangeHistoryItem(ConditionalFormatting conditionalFormatting, CellRangeBase oldRange, CellRangeBase newRange)
			: base(conditionalFormatting.Sheet, oldRange, newRange) {
			this.conditionalFormatting = conditionalFormatting;
		}
		public ConditionalFormatting ConditionalFormatting { get { return conditionalFormatting; } }
		protected override void RedoCore() {
			ConditionalFormatting.SetCellRangeNoHistoryAndRebindComparer(NewRange);
			Workbook.IncrementContentVersion();
		}
		protected override void UndoCore() {
			ConditionalFormatting.SetCellRangeNoHistoryAndRebindComparer(OldRange);
			Workbook.IncrementContentVersion();
		}
		public override object GetTargetObject() {
			return conditionalFormatting;
		}
	}
}
