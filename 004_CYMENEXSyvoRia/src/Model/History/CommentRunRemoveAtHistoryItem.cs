/*
 * Undoable removal of the run at a fixed index in a comment. The removed run is not passed in:
 * redo reads it from the list just before removing it, and undo reinserts that same object at the
 * same index, so a redo must run before any undo. Read restores the run from its object id so that
 * undo also works on a loaded item.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class CommentRunRemoveAtHistoryItem : SpreadsheetHistoryItem {
		readonly Comment comment;
		readonly int index;
		CommentRun commentRun;
		public CommentRunRemoveAtHistoryItem(Comment comment, int index) : base(comment.Worksheet) {
			this.comment = comment;
			this.index = index;
		}
		public Comment Comment { get { return comment; } }
		public int Index { get { return index; } }
		public CommentRun CommentRun { get { return commentRun; } }
		protected override void UndoCore() {
			comment.Runs.InsertCore(index, commentRun);
		}
		protected override void RedoCore() {
			// Must be read before RemoveAtCore, because after the removal this index points at the
			// following run or past the end.
			commentRun = comment.Runs[index];
			comment.Runs.RemoveAtCore(index);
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
			if (!undone)
				writer.WriteObject(commentRun);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(index);
			writer.Write(writer.GetObjectId(commentRun));
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			int id = reader.ReadInt32();
			commentRun = reader.GetObject(id) as CommentRun;
		}
	}
}
