/*
 * Feeds the base interval boundary iterator with the move-from revision bookmarks and then the
 * move-to revision bookmarks of one piece table.
 */
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Export.OpenXml {
	public class RevisionBoundaryIterator : VisitableDocumentIntervalBoundaryIterator {
		public RevisionBoundaryIterator(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected internal override void PopulateBoundariesCore() {
			PopulateBoundariesCore<Bookmark>(PieceTable.MoveFromRevisionBookmarks.InnerList);
			PopulateBoundariesCore<Bookmark>(PieceTable.MoveToRevisionBookmarks.InnerList);
		}
	}
}
