/*
 * Feeds bookmark start and end markers into a document walk over a position range, by filling in
 * the hooks of RangeBasedElementIterator with data from the piece table's Bookmarks list. The base
 * class calls these members with indexes into that list, and every override reads Bookmarks[index]
 * afresh on each call.
 */
using CYMENEX.Office.Internal;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native {
	#region BookmarkIterator
	class BookmarkIterator : RangeBasedElementIterator {
		public BookmarkIterator(PieceTable pieceTable, DocumentLogPosition start, DocumentLogPosition end)
			: base(pieceTable, start, end) {
		}
		protected override string GetInfo(int index) {
			Bookmark bm = this.PieceTable.Bookmarks[index];
			// The string joins name, start and end. The base class keeps these strings from its
			// last Reset and skips any bookmark whose current string is not among them.
			return bm.Name + bm.Start.ToString() + bm.End.ToString();
		}
		protected override int GetAllElementsCount() {
			return this.PieceTable.Bookmarks.Count;
		}
		protected override DocumentLogPosition ElementStartPosition(int index) {
			return this.PieceTable.Bookmarks[index].NormalizedStart;
		}
		protected override DocumentLogPosition ElementEndPosition(int index) {
			return this.PieceTable.Bookmarks[index].NormalizedEnd;
		}
		protected override IDocumentElement GetElementStartPart(int index) {
			var start = ElementStartPosition(index);
			return new DocumentBookmarkStart(start.ToInt(), PieceTable.Bookmarks[index].Name);
		}
		protected override IDocumentElement GetElementEndPart(int index) {
			var end = ElementEndPosition(index);
			return new DocumentBookmarkEnd(end.ToInt(), PieceTable.Bookmarks[index].Name);
		}
		protected override bool IsAppropriateStartType(DocumentElementType elementType) {
			return (elementType & DocumentElementType.BookmarkStart) != 0;
		}
		protected override bool IsAppropriateEndType(DocumentElementType elementType) {
			return (elementType & DocumentElementType.BookmarkEnd) != 0;
		}
		protected override bool IsFartherElement(int elementIndex, DocumentLogPosition position) {
			// Lets the base scans stop early: once a bookmark starts past the position, later ones
			// are taken to start later too.
			return PieceTable.Bookmarks[elementIndex].NormalizedStart > position;
		}
	}
	#endregion
}
