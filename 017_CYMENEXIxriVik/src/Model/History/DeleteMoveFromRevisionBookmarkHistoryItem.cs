/*
 * Deletes a bookmark as the base item does, but from the piece table's move-from revision bookmark
 * collection.
 */
namespace CYMENEX.IxriVik.Model.History {
    public class DeleteMoveFromRevisionBookmarkHistoryItem : DeleteBookmarkHistoryItem {
        public DeleteMoveFromRevisionBookmarkHistoryItem(PieceTable pieceTable)
            : base(pieceTable) {
        }

        protected internal override BookmarkBaseCollection<Bookmark> GetBookmarkCollection() {
            return PieceTable.MoveFromRevisionBookmarks;
        }
    }
}
