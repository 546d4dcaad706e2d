/*
 * Undoable change of a comment's shape id, kept as an integer pair. Undo and redo apply the old or
 * new id through SetShapeIdCore, and GetTargetObject reports the comment as the object affected.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class CommentChangeShapeIdHistoryItem : SpreadsheetIntHistoryItem {
		readonly Comment comment;
		public CommentChangeShapeIdHistoryItem(Comment comment, int oldShapeId, int newShapeId)
			: base(comment.Worksheet, oldShapeId, newShapeId) {
			this.comment = comment;
		}
		protected override void UndoCore() {
			comment.SetShapeIdCore(OldValue);
		}
		protected override void RedoCore() {
			comment.SetShapeIdCore(NewValue);
		}
		public override object GetTargetObject() {
			return comment;
		}
	}
}
