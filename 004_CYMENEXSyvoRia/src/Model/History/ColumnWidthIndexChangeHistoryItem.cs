/*
 * Undo and redo for a column's width index, setting the old or new index through the width
 * accessor with the stored change actions.
 */
namespace CYMENEX.SyvoRia.Model.History {
	public class ColumnWidthIndexChangeHistoryItem : ColumnHistoryItem {
		public ColumnWidthIndexChangeHistoryItem(Column obj)
			: base(obj) {
		}
		protected override void UndoCore() {
			Object.SetIndexCore(Column.WidthIndexAccessor, OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(Column.WidthIndexAccessor, NewIndex, ChangeActions);
		}
	}
}
