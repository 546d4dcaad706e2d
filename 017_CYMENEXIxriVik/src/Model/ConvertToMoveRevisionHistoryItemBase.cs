/*
 * Extends a revision-conversion history item so that redo also creates a move bookmark over the
 * converted runs and undo removes it. The bookmark name is "move" followed by the id passed to the
 * constructor. The author and time come from the first non-null old revision. If there is none,
 * the author falls back to the document's annotation author and no time is given.
 */
using CYMENEX.IxriVik.Core;
using System;
using System.Linq;

namespace CYMENEX.IxriVik.Model {
	public abstract class ConvertToMoveRevisionHistoryItemBase<TSourceRevision, TDestinationRevision> : ConvertMoveRevisionHistoryItemBase<TSourceRevision, TDestinationRevision>
		where TSourceRevision : Revision
		where TDestinationRevision : Revision {
		protected ConvertToMoveRevisionHistoryItemBase(PieceTable pieceTable, int id) : base(pieceTable) {
			BookmarkName = "move" + id.ToString();
		}
		protected string BookmarkName { get; }
		protected override void RedoCore() {
			base.RedoCore();
			TSourceRevision oldValue = OldValues.FirstOrDefault(value => value != null);
			CreateMoveBookmark(oldValue?.Author ?? DocumentModel.AnnotationOptions.Author, oldValue?.DateTime);
		}
		protected override void UndoCore() {
			base.UndoCore();
			RemoveMoveBookmark();
		}
		void CreateMoveBookmark(string author, DateTime? dateTime) {
			var pos = PieceTable.GetRunLogPosition(StartRunIndex);
			var endPos = pos;
			// The end position adds each run's length from StartRunIndex onward. For example, runs
			// of length 3 and 5 starting at position 10 give an end of 18. A RunCount of zero
			// leaves start and end equal.
			for(int i = 0; i < RunCount; i++) endPos += PieceTable.Runs[StartRunIndex + i].Length;
			CreateMoveBookmark(pos, endPos, author, dateTime);
		}
		protected abstract void CreateMoveBookmark(DocumentLogPosition start, DocumentLogPosition end, string author, DateTime? dateTime);
		protected abstract void RemoveMoveBookmark();
	}
}
