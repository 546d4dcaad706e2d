/*
 * Removes the custom mark at a stored index from the piece table and puts it back on undo, raising
 * the matching document events. Redo must run before undo, because only redo captures the mark.
 */
using System.Diagnostics.CodeAnalysis;
using CYMENEX.Office.History;

#region IxriVikDeleteCustomMarkHistoryItem
namespace CYMENEX.IxriVik.Model.History {
	#region DeleteCustomMarkHistoryItem
	public class DeleteCustomMarkHistoryItem : RichEditHistoryItem {
		#region Fields
		CustomMark deletedCustomMark;
		int customMarkIndex;
		#endregion
		public DeleteCustomMarkHistoryItem(PieceTable pieceTable) : base(pieceTable) {
		}
		public int CustomMarkIndex { get { return customMarkIndex; } set { customMarkIndex = value; } }
		protected override void RedoCore() {
			CustomMarkCollection customMarks = PieceTable.CustomMarks;
			// Captured before removal so that undo can reinsert the same object at the same index.
			deletedCustomMark = customMarks[customMarkIndex];
			customMarks.RemoveAt(customMarkIndex);
			DocumentModel.RaiseCustomMarkDeleted(PieceTable, customMarkIndex);
		}
		protected override void UndoCore() {
			// Relies on the mark list being in the same state as right after redo, so that the
			// index still points to the original slot.
			PieceTable.CustomMarks.Insert(customMarkIndex, deletedCustomMark);
			DocumentModel.RaiseCustomMarkInserted(PieceTable, customMarkIndex);
		}
	}
	#endregion
}
#endregion
