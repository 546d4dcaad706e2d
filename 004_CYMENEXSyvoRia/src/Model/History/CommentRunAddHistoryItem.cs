/*
 * Undoable append of a run to a comment's run list. Redo adds the run at the end and undo removes
 * whatever run is last, so the pair only stays correct while undo and redo run in strict stack
 * order. For history serialization the run is always registered, but its contents are written only
 * in the undone state, when it sits outside the comment.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class CommentRunAddHistoryItem : SpreadsheetHistoryItem {
		readonly CommentRun commentRun;
		readonly Comment comment;
		public CommentRunAddHistoryItem(Comment comment, CommentRun commentRun) : base(comment.Worksheet) {
			this.comment = comment;
			this.commentRun = commentRun;
		}
		public CommentRun CommentRun { get { return commentRun; } }
		public Comment Comment { get { return comment; } }
		protected override void UndoCore() {
			comment.Runs.RemoveAtCore(comment.Runs.Count - 1);
		}
		protected override void RedoCore() {
			comment.Runs.AddCore(commentRun);
		}
		public override object GetTargetObject() {
			return comment;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(commentRun);
		}
		public override void WriteObjects(IHistoryWriter writer, bool undone) {
			base.WriteObjects(writer, undone);
			if (undone)
				writer.WriteObject(commentRun);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(commentRun));
		}
	}
}
