/*
 * Combines history items with an optional syntax highlighting transaction. Undo reverses the
 * highlighting first and then the base items. Redo runs in the opposite order, so each direction
 * mirrors the other.
 */
using CYMENEX.Office.History;
namespace CYMENEX.IxriVik.Model.History {
	#region RichEditCompositeHistoryItem
	public class RichEditCompositeHistoryItem : CompositeHistoryItem {
		SyntaxHighlightHistoryItem syntaxHighlightTransaction;
		public RichEditCompositeHistoryItem(DocumentModel documentModel)
			: base(documentModel.MainPieceTable) {
		}
		public SyntaxHighlightHistoryItem SyntaxHighlightTransaction { get { return syntaxHighlightTransaction; } set { syntaxHighlightTransaction = value; } }
		protected override void UndoCore() {
			if (syntaxHighlightTransaction != null)
				syntaxHighlightTransaction.Undo();
			base.UndoCore();
		}
		protected override void RedoCore() {
			base.RedoCore();
			if (syntaxHighlightTransaction != null)
				syntaxHighlightTransaction.Redo();
		}
	}
	#endregion
}
