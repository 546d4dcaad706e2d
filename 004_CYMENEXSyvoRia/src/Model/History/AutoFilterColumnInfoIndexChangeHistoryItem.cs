/*
 * Undo and redo for a change of an auto-filter column's info index, done like the differential
 * format item: set the old or new index, then reset filtered ranges if a sheet is attached.
 */
namespace CYMENEX.SyvoRia.Model.History {
	#region AutoFilterColumnInfoIndexChangeHistoryItem
	public class AutoFilterColumnInfoIndexChangeHistoryItem : AutoFilterColumnHistoryItem {
		public AutoFilterColumnInfoIndexChangeHistoryItem(AutoFilterColumn obj)
			: base(obj) {
		}
		protected override void UndoCore() {
			Object.SetIndexCore(AutoFilterColumn.AutoFilterColumnInfoIndexAccessor, OldIndex, ChangeActions);
			Object.Sheet?.ResetFilteredRanges();
		}
		protected override void RedoCore() {
			Object.SetIndexCore(AutoFilterColumn.AutoFilterColumnInfoIndexAccessor, NewIndex, ChangeActions);
			Object.Sheet?.ResetFilteredRanges();
		}
	}
	#endregion
}
