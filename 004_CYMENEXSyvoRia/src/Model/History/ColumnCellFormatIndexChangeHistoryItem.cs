/*
 * Undo and redo for a column's cell format index, setting the old or new index through the
 * column's format accessor with the stored change actions.
 */
namespace CYMENEX.SyvoRia.Model.History {
	public class ColumnCellFormatIndexChangeHistoryItem : ColumnHistoryItem {
		public ColumnCellFormatIndexChangeHistoryItem(Column obj)
			: base(obj) {
		}
		protected override void UndoCore() {
			Object.SetIndexCore(Column.CellFormatIndexAccessor, OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(Column.CellFormatIndexAccessor, NewIndex, ChangeActions);
		}
	}
}
