/*
 * Records a change of a comment's author id as an old/new integer pair on the comment's worksheet.
 * Undo and redo write the stored value back through the comment's SetAuthorIdCore.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class CommentChangeAuthorIdHistoryItem : SpreadsheetIntHistoryItem {
		readonly Comment comment;
		public CommentChangeAuthorIdHistoryItem(Comment comment, int oldAuthorId, int newAuthorId)
			: base(comment.Worksheet, oldAuthorId, newAuthorId) {
			this.comment = comment;
		}
		public Comment Comment { get { return comment; } }
		protected override void UndoCore() {
			comment.SetAuthorIdCore(OldValue);
		}
		protected override void RedoCore() {
			comment.SetAuthorIdCore(NewValue);
		}
		public override object GetTargetObject() {
			return comment;
		}
	}
}
