/*
 * Undo step that calls RemoveInsertNoApiInvalidationCore on the worksheet's conditional
 * formattings with the two stored integers. Redo passes them as (OldValue, NewValue), and undo
 * swaps them to (NewValue, OldValue).
 */
using CYMENEX.SyvoRia.DocumentFormats.Sdm;

namespace CYMENEX.SyvoRia.Model.History {
	public class RemoveInsertNoApiInvalidationConditionalFormattingHistoryItem : SpreadsheetIntHistoryItem {
		public RemoveInsertNoApiInvalidationConditionalFormattingHistoryItem(Worksheet sheet, int oldValue, int newValue) : base(sheet, oldValue, newValue) {
		}
		protected override void RedoCore() {
			Worksheet.ConditionalFormattings.RemoveInsertNoApiInvalidationCore(OldValue, NewValue); 
		}
		protected override void UndoCore() {
			Worksheet.ConditionalFormattings.RemoveInsertNoApiInvalidationCore(NewValue, OldValue); 
		}
		public override object GetTargetObject() {
			return Worksheet;
		}
	}
}
