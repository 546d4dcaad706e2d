/*
 * Undo and redo for a column's info index, setting the old or new index through the info accessor
 * with the stored change actions.
 */
namespace CYMENEX.SyvoRia.Model.History {
	public class ColumnInfoIndexChangeHistoryItem : ColumnHistoryItem {
		public ColumnInfoIndexChangeHistoryItem(Column obj)
			: base(obj) {
		}
		protected override void UndoCore() {
			Object.SetIndexCore(Column.InfoIndexAccessor, OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(Column.InfoIndexAccessor, NewIndex, ChangeActions);
		}
	}
}
