/*
 * Defines the two bookmark kinds that mark the source and the destination of moved text. The two
 * kinds mirror each other: each names its own collection in the piece table and the opposite
 * collection as its pair. Deleting one looks up its index by name, records a delete item in the
 * document history and then runs it. Each kind's conversion item rewrites revisions of the partner
 * kind.
 */
using CYMENEX.IxriVik.Model.History;
using System;

namespace CYMENEX.IxriVik.Model {
	public class MoveFromRevisionBookmark : RevisionBookmark {
		public MoveFromRevisionBookmark(PieceTable pieceTable, DocumentLogPosition start, DocumentLogPosition end, string name, string author, DateTime? dateTime) : 
			base(pieceTable, start, end, name, author, dateTime) {
		}
		protected override BookmarkCollection OwnerCollection { get { return PieceTable.MoveFromRevisionBookmarks; } }
		/// <summary>
		/// The pair collection is read from the piece table passed in, not from this bookmark's own
		/// PieceTable.
		/// </summary>
		protected override BookmarkCollection GetPairCollection(PieceTable pieceTable) {
			return pieceTable.MoveToRevisionBookmarks;
		}
		public override void Visit(IDocumentIntervalVisitor visitor) {
			visitor.Visit(this);
		}
		protected override void DeleteCore() {
			DeleteMoveFromRevisionBookmarkHistoryItem item = new DeleteMoveFromRevisionBookmarkHistoryItem(PieceTable);
			// The index is found by Name before the item is recorded or run, so the item carries
			// the position of the entry to delete.
			item.DeletedBookmarkIndex = PieceTable.MoveFromRevisionBookmarks.FindIndexByName(Name);
			// The item is added to the history first and only then executed.
			DocumentModel.History.Add(item);
			item.Execute();
		}
		/// <summary>
		/// Builds the item that replaces a run's MoveTo revision with an InsertRevision.
		/// </summary>
		protected override ConvertMoveRevisionHistoryItemBase CreateConvertHistoryItem() {
			return new ConvertMoveToToInsertRevisionHistoryItem(PieceTable);
		}
	}
	public class MoveToRevisionBookmark : RevisionBookmark {
		public MoveToRevisionBookmark(PieceTable pieceTable, DocumentLogPosition start, DocumentLogPosition end, string name, string author, DateTime? dateTime) : 
			base(pieceTable, start, end, name, author, dateTime) {
		}
		protected override BookmarkCollection OwnerCollection { get { return PieceTable.MoveToRevisionBookmarks; } }
		protected override BookmarkCollection GetPairCollection(PieceTable pieceTable) {
			return pieceTable.MoveFromRevisionBookmarks;
		}
		public override void Visit(IDocumentIntervalVisitor visitor) {
			visitor.Visit(this);
		}
		protected override void DeleteCore() {
			DeleteMoveToRevisionBookmarkHistoryItem item = new DeleteMoveToRevisionBookmarkHistoryItem(PieceTable);
			item.DeletedBookmarkIndex = PieceTable.MoveToRevisionBookmarks.FindIndexByName(Name);
			DocumentModel.History.Add(item);
			item.Execute();
		}
		/// <summary>
		/// Builds the item that replaces a run's MoveFrom revision with a delete revision,
		/// mirroring the MoveFrom bookmark.
		/// </summary>
		protected override ConvertMoveRevisionHistoryItemBase CreateConvertHistoryItem() {
			return new ConvertMoveFromToDeleteRevisionHistoryItem(PieceTable);
		}
	}
}
