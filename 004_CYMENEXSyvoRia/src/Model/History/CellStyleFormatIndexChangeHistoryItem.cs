/*
 * Undo and redo for a cell style's format index, writing the old or new index through the style's
 * format accessor with the stored change actions; nothing else is refreshed.
 */
namespace CYMENEX.SyvoRia.Model.History {
	#region CellStyleFormatIndexChangeHistoryItem
	public class CellStyleFormatIndexChangeHistoryItem : CellStyleHistoryItem {
		public CellStyleFormatIndexChangeHistoryItem(CellStyleBase obj)
			: base(obj) {
		}
		protected override void UndoCore() {
			Object.SetIndexCore(CellStyleBase.CellStyleFormatIndexAccessor, OldIndex, ChangeActions);
		}
		protected override void RedoCore() {
			Object.SetIndexCore(CellStyleBase.CellStyleFormatIndexAccessor, NewIndex, ChangeActions);
		}
	}
	#endregion
}
