/*
 * Deletes a bookmark as the base item does, but from the piece table's move-to revision bookmark
 * collection.
 */
namespace CYMENEX.IxriVik.Model.History {
    public class DeleteMoveToRevisionBookmarkHistoryItem : DeleteBookmarkHistoryItem {
        public DeleteMoveToRevisionBookmarkHistoryItem(PieceTable pieceTable)
            : base(pieceTable) {
        }

        protected internal override BookmarkBaseCollection<Bookmark> GetBookmarkCollection() {
            return PieceTable.MoveToRevisionBookmarks;
        }
    }
}
