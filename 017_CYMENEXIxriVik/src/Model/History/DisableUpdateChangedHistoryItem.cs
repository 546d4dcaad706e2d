/*
 * Flips the disable-update flag of the field at a fixed index. Undo and redo both call the same
 * toggle, so each cancels the other.
 */
using Field = CYMENEX.IxriVik.Model.Field;
using System.Diagnostics.CodeAnalysis;
namespace CYMENEX.IxriVik.Model.History {
	#region DisableUpdateChangedHistoryItem
	public class DisableUpdateChangedHistoryItem : RichEditHistoryItem {
		readonly int fieldIndex;
		public DisableUpdateChangedHistoryItem(PieceTable pieceTable, int index)
			: base(pieceTable) {
			fieldIndex = index;
		}
		protected override void RedoCore() {
			ToggleDisableUpdate();
		}
		protected override void UndoCore() {
			ToggleDisableUpdate();
		}
		void ToggleDisableUpdate() {
			// The index is taken at construction, so the field list must hold the same field at
			// that position whenever undo or redo runs.
			Field field = PieceTable.Fields[fieldIndex];
			field.ToggleDisableUpdate();
		}
	}
	#endregion
}
