/*
 * Undoable edit of the text of one comment run, scoped to the run's sheet. The base item holds the
 * old and new strings, and undo or redo restore one of them through the run's SetTextCore.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class CommentChangeRunTextHistoryItem : SpreadsheetStringHistoryItem {
		readonly CommentRun commentRun;
		public CommentChangeRunTextHistoryItem(CommentRun commentRun, string oldText, string newText)
			: base(commentRun.Sheet, oldText, newText) {
			this.commentRun = commentRun;
		}
		public CommentRun CommentRun { get { return commentRun; } }
		protected override void UndoCore() {
			commentRun.SetTextCore(OldValue);
		}
		protected override void RedoCore() {
			commentRun.SetTextCore(NewValue);
		}
		public override object GetTargetObject() {
			return commentRun;
		}
	}
}
