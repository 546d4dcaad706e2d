/*
 * Undoable removal of every run from a comment. Redo snapshots the comment's current runs into a
 * private list before clearing them, and undo appends that list back, so the saved runs are always
 * those present at the latest redo. Write stores the run count and then each run's object id, and
 * Read rebuilds the list in the same order.
 */
using System.Collections.Generic;
using CYMENEX.Office.Extensions;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History {
	public class CommentRunClearHistoryItem : SpreadsheetHistoryItem {
		readonly List<CommentRun> runs;
		readonly Comment comment;
		public CommentRunClearHistoryItem(Comment comment)
			: base(comment.Worksheet) {
			this.comment = comment;
			runs = new List<CommentRun>();
		}
		public List<CommentRun> Runs { get { return runs; } }
		public Comment Comment { get { return comment; } }
		protected override void UndoCore() {
			comment.Runs.AddCore(runs);
		}
		protected override void RedoCore() {
			// Emptied first so that redoing again after an undo does not collect the same runs
			// twice.
			runs.Clear();
			runs.AddRange(comment.Runs.InnerList);
			comment.Runs.ClearCore();
		}
		public override object GetTargetObject() {
			return comment;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			foreach (CommentRun run in runs)
				writer.RegisterObject(run);
		}
		public override void WriteObjects(IHistoryWriter writer, bool undone) {
			base.WriteObjects(writer, undone);
			// When the item is not undone, the runs have been cleared out of the comment and exist
			// only in this list, so their contents must be written here.
			if (!undone) {
				foreach (CommentRun run in runs)
					writer.WriteObject(run);
			}
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(runs.Count);
			foreach (CommentRun run in runs)
				writer.Write(writer.GetObjectId(run));
		}
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			int count = reader.ReadInt32();
			for (int i = 0; i < count; i++) {
				int id = reader.ReadInt32();
				CommentRun run = reader.GetObject(id) as CommentRun;
				runs.Add(run);
			}
		}
	}
}
