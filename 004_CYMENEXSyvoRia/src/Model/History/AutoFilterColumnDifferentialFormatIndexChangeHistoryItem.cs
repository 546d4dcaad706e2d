/*
 * Undo and redo for a change of an auto-filter column's differential format index. Each sets the
 * old or new index through the shared accessor with the stored change actions, then resets the
 * sheet's filtered ranges if the column has a sheet.
 */
namespace CYMENEX.SyvoRia.Model.History {
	#region AutoFilterColumnDifferentialFormatIndexChangeHistoryItem
	public class AutoFilterColumnDifferentialFormatIndexChangeHistoryItem : AutoFilterColumnHistoryItem {
		public AutoFilterColumnDifferentialFormatIndexChangeHistoryItem(AutoFilterColumn obj)
			: base(obj) {
		}
		protected override void UndoCore() {
			Object.SetIndexCore(AutoFilterColumn.DifferentialFormatIndexAccessor, OldIndex, ChangeActions);
			Object.Sheet?.ResetFilteredRanges();
		}
		protected override void RedoCore() {
			Object.SetIndexCore(AutoFilterColumn.DifferentialFormatIndexAccessor, NewIndex, ChangeActions);
			Object.Sheet?.ResetFilteredRanges();
		}
	}
	#endregion
}
