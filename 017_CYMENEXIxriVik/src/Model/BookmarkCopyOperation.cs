/*
 * Copies move-from and move-to revision bookmarks between piece tables: each class gets the source
 * bookmarks lying wholly inside a start/length range, then adds to the target piece table a new
 * bookmark of the same kind spanning start to start + length, keeping name, author and date-time.
 */
namespace CYMENEX.IxriVik.Model {
	#region MoveFromRevisionBookmarkCopyOperation
	public class MoveFromRevisionBookmarkCopyOperation : BookmarkCopyOperationBase<Bookmark> {
		public override System.Collections.Generic.List<Bookmark> GetEntireBookmarks(PieceTable sourcePieceTable, DocumentLogPosition start, int length) {
			return sourcePieceTable.GetEntirMoveFromRevisionBookmarks(start, length);
		}
		public override void InsertBookmark(PieceTable targetPieceTable, DocumentLogPosition start, int length, Bookmark bookmark, int positionOffset) {
			// A bookmark that is not a RevisionBookmark makes this cast throw
			// InvalidCastException, so the source list must hold revision bookmarks only.
			RevisionBookmark bm = (RevisionBookmark)bookmark;
			RevisionBookmark copyBookmark = new MoveFromRevisionBookmark(targetPieceTable, start, start + length, bookmark.Name, bm.Author, bm.DateTime);
			targetPieceTable.MoveFromRevisionBookmarks.Add(copyBookmark);
		}
	}
	#endregion
	#region MoveToRevisionBookmarkCopyOperation
	public class MoveToRevisionBookmarkCopyOperation : BookmarkCopyOperationBase<Bookmark> {
		public override System.Collections.Generic.List<Bookmark> GetEntireBookmarks(PieceTable sourcePieceTable, DocumentLogPosition start, int length) {
			return sourcePieceTable.GetEntirMoveToRevisionBookmarks(start, length);
		}
		public override void InsertBookmark(PieceTable targetPieceTable, DocumentLogPosition start, int length, Bookmark bookmark, int positionOffset) {
			RevisionBookmark bm = (RevisionBookmark)bookmark;
			// The copy is built against the target piece table, so start is read as a target
			// position.
			RevisionBookmark copyBookmark = new MoveToRevisionBookmark(targetPieceTable, start, start + length, bookmark.Name, bm.Author, bm.DateTime);
			targetPieceTable.MoveToRevisionBookmarks.Add(copyBookmark);
		}
	}
	#endregion
}
