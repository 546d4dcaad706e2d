/*
 * Converts the tracked-change revisions on a range of text runs into move revisions and back, as
 * undoable history steps. The generic base walks RunCount runs starting at StartRunIndex in the
 * piece table. On redo it records each run's old revision and, where one exists, attaches a new
 * revision built from it and clears the old one. Undo puts the recorded revisions back. Two
 * concrete items implement the same hooks for the delete-to-move-from and insert-to-move-to cases,
 * and add or remove a move bookmark named BookmarkName in the matching bookmark collection.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Model {
	#region ConvertMoveRevisionHistoryItemBase<TOldRevision, TNewRevision>
	public abstract class ConvertMoveRevisionHistoryItemBase<TOldRevision, TNewRevision> : ConvertMoveRevisionHistoryItemBase where TOldRevision : Revision where TNewRevision : Revision {
		/// <summary>
		/// Holds one entry per run in the range, in run order, with null for runs that had no old
		/// revision; UndoCore reads it by the same offset, so redo must have run before undo.
		/// </summary>
		protected List<TOldRevision> OldValues { get; set; } = new List<TOldRevision>();
		protected abstract TOldRevision GetOldRevision(TextRunBase run);
		protected abstract void SetOldRevision(TextRunBase run, TOldRevision sourceRevision);
		protected ConvertMoveRevisionHistoryItemBase(PieceTable pieceTable) : base(pieceTable) {
		}
		protected override void RedoCore() {
			// Cleared first so a repeated redo does not append a second set and shift the
			// positions that undo relies on.
			OldValues.Clear();
			for (int i = 0; i < RunCount; i++) {
				TextRunBase textRun = PieceTable.Runs[StartRunIndex + i];
				TOldRevision oldRevision = GetOldRevision(textRun);
				OldValues.Add(oldRevision);
				// Runs without an old revision are left untouched, but their null entry is still
				// stored to keep the list aligned with the runs.
				if (oldRevision != null) {
					SetNewRevision(textRun, CreateNewRevision(oldRevision));
					SetOldRevision(textRun, null);
				}
			}
		}
		protected abstract TNewRevision CreateNewRevision(TOldRevision sourceRevision);
		protected abstract void SetNewRevision(TextRunBase run, TNewRevision moveRevision);
		protected override void UndoCore() {
			for (int i = 0; i < RunCount; i++) {
				TextRunBase textRun = PieceTable.Runs[StartRunIndex + i];
				TOldRevision oldRevision = OldValues[i];
				// Only runs converted on redo are reverted; the new revision is cleared before the
				// recorded old one is restored.
				if (oldRevision != null) {
					SetNewRevision(textRun, null);
					SetOldRevision(textRun, oldRevision);
				}
			}
		}
	}
	#endregion
	#region ConvertDeleteRevisionToMoveFromHistoryItem
	public class ConvertDeleteRevisionToMoveFromHistoryItem : ConvertToMoveRevisionHistoryItemBase<DeleteRevision, MoveFromRevision> {
		public ConvertDeleteRevisionToMoveFromHistoryItem(PieceTable pieceTable, int id)
			: base(pieceTable, id) {
		}
		protected override DeleteRevision GetOldRevision(TextRunBase run) {
			return run.InnerRevisions?.DeleteRevision;
		}
		protected override MoveFromRevision CreateNewRevision(DeleteRevision sourceRevision) {
			// The move-from revision keeps the deletion's author and time and is tied to the move
			// through BookmarkName.
			return new MoveFromRevision(sourceRevision.PieceTable, sourceRevision.Author, sourceRevision.DateTime, BookmarkName);
		}
		protected override void SetNewRevision(TextRunBase run, MoveFromRevision moveRevision) {
			run.Revisions.MoveFromRevision = moveRevision;
		}
		protected override void SetOldRevision(TextRunBase run, DeleteRevision sourceRevision) {
			run.Revisions.DeleteRevision = sourceRevision;
		}
		protected override void CreateMoveBookmark(DocumentLogPosition start, DocumentLogPosition end, string author, System.Nullable<System.DateTime> dateTime) {
			PieceTable.MoveFromRevisionBookmarks.Add(new MoveFromRevisionBookmark(PieceTable, start, end,
				BookmarkName, author, dateTime));
		}
		protected override void RemoveMoveBookmark() {
			// Removal does nothing when no bookmark with this name is found.
			int index = PieceTable.MoveFromRevisionBookmarks.FindIndexByName(BookmarkName);
			if(index != -1)
				PieceTable.MoveFromRevisionBookmarks.RemoveAt(index);
		}
	}
	#endregion
	#region ConvertInsertRevisionToMoveToHistoryItem
	public class ConvertInsertRevisionToMoveToHistoryItem : ConvertToMoveRevisionHistoryItemBase<InsertRevision, MoveToRevision> {
		public ConvertInsertRevisionToMoveToHistoryItem(PieceTable pieceTable, int id)
			: base(pieceTable, id) {
		}
		protected override InsertRevision GetOldRevision(TextRunBase run) {
			return run.InnerRevisions?.InsertRevision;
		}
		protected override MoveToRevision CreateNewRevision(InsertRevision sourceRevision) {
			// The move-to revision keeps the insertion's author and time and is tied to the move
			// through BookmarkName.
			return new MoveToRevision(sourceRevision.PieceTable, sourceRevision.Author, sourceRevision.DateTime, BookmarkName);
		}
		protected override void SetNewRevision(TextRunBase run, MoveToRevision moveRevision) {
			run.Revisions.MoveToRevision = moveRevision;
		}
		protected override void SetOldRevision(TextRunBase run, InsertRevision sourceRevision) {
			run.Revisions.InsertRevision = sourceRevision;
		}
		protected override void CreateMoveBookmark(DocumentLogPosition start, DocumentLogPosition end, string author, System.Nullable<System.DateTime> dateTime) {
			PieceTable.MoveToRevisionBookmarks.Add(new MoveToRevisionBookmark(PieceTable, start, end,
				BookmarkName, author, dateTime));
		}
		protected override void RemoveMoveBookmark() {
			int index = PieceTable.MoveToRevisionBookmarks.FindIndexByName(BookmarkName);
			if(index != -1)
				PieceTable.MoveToRevisionBookmarks.RemoveAt(index);
		}
	}
	#endregion
}
