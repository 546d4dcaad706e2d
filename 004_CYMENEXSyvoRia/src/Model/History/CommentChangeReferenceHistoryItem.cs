/*
 * Undoable move of a comment to another cell. The base item keeps the old and new cell positions,
 * and undo or redo push one of them back into the comment through SetReferenceCore.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class CommentChangeReferenceHistoryItem : SpreadsheetCellPositionHistoryItem {
		readonly Comment comment;
		public CommentChangeReferenceHistoryItem(Comment comment, CellPosition oldReference, CellPosition newReference)
			: base(comment.Worksheet, oldReference, newReference) {
			this.comment = comment;
		}
		public Comment Comment { get { return comment; } }
		protected override void UndoCore() {
			comment.SetReferenceCore(OldValue);
		}
		protected override void RedoCore() {
			comment.SetReferenceCore(NewValue);
		}
		public override object GetTargetObject() {
			return comment;
		}
	}
}
