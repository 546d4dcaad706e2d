/*
 * Marks an inclusive range of imported runs as moved-away text. It uses one shared move-from
 * revision carrying the bookmark name when CanCreateMoveRevision allows it, and one shared delete
 * revision otherwise. The paragraph-mark variant does this only with a present, valid bookmark.
 */
using System;
using System.Diagnostics;
using CYMENEX.IxriVik.Model;
#region ImportMoveFromRevisionInfo
namespace CYMENEX.IxriVik.Internal {
	#region ImportMoveFromRevisionInfo
	public class ImportMoveFromRevisionInfo : ImportMoveRevisionInfo {
		public ImportMoveFromRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		public override void CreateRevision(ImportInputPositionBase position) {
			Debug.Assert(StartRunIndex >= RunIndex.Zero);
			Debug.Assert(EndRunIndex >= StartRunIndex);
			if (CanCreateMoveRevision(PieceTable)) {
				string bookmarkName = BookmarkInfo.Name;
				MoveFromRevision revision = new MoveFromRevision(PieceTable, Author, DateTime, bookmarkName);
				// Bounds are inclusive: StartRunIndex 3 and EndRunIndex 5 give runs 3, 4 and 5 the
				// same revision instance.
				for (RunIndex i = StartRunIndex; i <= EndRunIndex; i++)
					PieceTable.Runs[i].Revisions.MoveFromRevision = revision;
			}
			else {
				// The fallback still marks the runs as removed, but the revision carries no
				// bookmark name.
				DeleteRevision revision = new DeleteRevision(PieceTable, Author, DateTime);
				for (RunIndex i = StartRunIndex; i <= EndRunIndex; i++)
					PieceTable.Runs[i].Revisions.DeleteRevision = revision;
			}
		}
	}
	#endregion
	#region ImportMoveFromRevisionToParagraphMark
	public class ImportMoveFromRevisionToParagraphMark : ImportMoveFromRevisionInfo {
		public ImportMoveFromRevisionToParagraphMark(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		public override void CreateRevision(ImportInputPositionBase position) {
			// Unlike the base, which falls back to a delete revision, this returns without
			// touching any run when the bookmark is absent or invalid.
			if (BookmarkInfo == null || !IsValidBookmark(PieceTable))
				return;
			base.CreateRevision(position);
		}
	}
	#endregion
}
#endregion
