/*
 * Base for paired bookmarks that carry an author and a date and find their partner by the shared
 * name. Each subclass supplies the collection in which the partner is looked up. Delete removes
 * both bookmarks in one document update batch. First this bookmark removes itself and the partner
 * is located across the track-changes piece tables. Then a history item converts the partner's
 * revisions over its run range, and finally the partner is removed.
 */
using System;

namespace CYMENEX.IxriVik.Model {
	public abstract class RevisionBookmark : Bookmark {
		readonly string author;
		readonly DateTime? dateTime;
		public RevisionBookmark(PieceTable pieceTable, DocumentLogPosition start, DocumentLogPosition end, string name, string author, DateTime? dateTime)
			: base(pieceTable, start, end) {
			this.author = author;
			this.dateTime = dateTime;
			this.Name = name;
		}
		#region Properties
		protected abstract BookmarkCollection OwnerCollection { get; }
		public string Author { get { return author; } }
		public DateTime? DateTime { get { return dateTime; } }
		#endregion
		protected abstract BookmarkCollection GetPairCollection(PieceTable pieceTable);
		public RevisionBookmark FindPairBookmark() {
			// Piece tables without track changes are skipped. The first same-named bookmark found
			// in a pair collection is cast to RevisionBookmark and returned.
			foreach(PieceTable pieceTable in DocumentModel.GetPieceTables(true)) {
				if(!pieceTable.SupportsTrackChanges) continue;
				BookmarkCollection pairCollection = GetPairCollection(pieceTable);
				Bookmark bookmark = pairCollection.FindByName(this.Name);
				if(bookmark != null) return (RevisionBookmark)bookmark;
			}
            // This point is reached only when no pair collection holds the name; if the helper
            // returns instead of throwing, null is returned.
            CYMENEX.Office.Utils.CatchableExceptions.ThrowInvalidOperationException("A paired bookmark should have a pair");
			return null; 
		}
		protected internal override void Delete(int index) {
			// The try/finally makes sure EndUpdate runs for every BeginUpdate, even if a step
			// throws or no pair is found.
			DocumentModel.BeginUpdate();
			try {
				DeleteCore();
				RevisionBookmark pairBookmark = FindPairBookmark();
                if (pairBookmark == null)
                    return;
				ConvertPairMoveRevision(pairBookmark);
				pairBookmark.DeleteCore();
			} finally {
				DocumentModel.EndUpdate();
			}
		}
		protected abstract void DeleteCore();
		private void ConvertPairMoveRevision(RevisionBookmark pairBookmark) {
			ConvertMoveRevisionHistoryItemBase historyItem = CreateConvertHistoryItem();
			RunIndex startRunIndex = pairBookmark.Interval.NormalizedStart.RunIndex;
			historyItem.StartRunIndex = startRunIndex;
			// Run count is the end run index minus the start run index. For example, a pair
			// spanning runs 4 to 7 gives a count of 3.
			historyItem.RunCount = pairBookmark.Interval.NormalizedEnd.RunIndex - startRunIndex;
			DocumentModel.History.Add(historyItem);
			historyItem.Execute();
		}
		protected abstract ConvertMoveRevisionHistoryItemBase CreateConvertHistoryItem();
	}
}
