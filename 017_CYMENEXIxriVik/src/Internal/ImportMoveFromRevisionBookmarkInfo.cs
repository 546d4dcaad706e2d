/*
 * Bookmark for the source side of an imported move revision. Name uniqueness is checked only among
 * one piece table's move-from bookmarks. Pairing succeeds when any piece table from
 * GetPieceTables(true) has a move-to bookmark with the same name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public class ImportMoveFromRevisionBookmarkInfo : ImportRevisionBookmarkInfo {
		public override RevisionBookmarkInfoType Type { get { return RevisionBookmarkInfoType.MoveFrom; } }
		protected override bool CheckBookmarkNameUnique(PieceTable pieceTable) {
			return pieceTable.MoveFromRevisionBookmarks.FindByName(Name) == null;
		}
		public override bool HasPairedBookmark(DocumentModel documentModel) {
			return Enumerable.Any((IEnumerable<PieceTable>)documentModel.GetPieceTables(true),
				pieceTable => pieceTable.MoveToRevisionBookmarks.FindByName(Name) != null);
		}
	}
}
