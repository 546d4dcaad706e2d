/*
 * Marks an inclusive range of imported runs as moved-in text. It uses one shared move-to revision
 * tied to the bookmark name when CanCreateMoveRevision allows it, and one shared insert revision
 * otherwise. The paragraph-mark variant acts only with a present, valid bookmark.
 */
using System;
using System.Diagnostics;
using CYMENEX.IxriVik.Model;
#region ImportMoveToRevisionInfo
namespace CYMENEX.IxriVik.Internal {
	#region ImportMoveToRevisionInfo
	public class ImportMoveToRevisionInfo : ImportMoveRevisionInfo {
		public ImportMoveToRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		public override void CreateRevision(ImportInputPositionBase position) {
			Debug.Assert(StartRunIndex >= RunIndex.Zero);
			Debug.Assert(EndRunIndex >= StartRunIndex);
			if (CanCreateMoveRevision(PieceTable)) {
				string bookmarkName = BookmarkInfo.Name;
				MoveToRevision revision = new MoveToRevision(PieceTable, Author, DateTime, bookmarkName);
				// Every run from StartRunIndex through EndRunIndex receives the same revision
				// object. A range of 2..2 marks just run 2.
				for (RunIndex i = StartRunIndex; i <= EndRunIndex; i++)
					PieceTable.Runs[i].Revisions.MoveToRevision = revision;
			}
			else {
				// The fallback keeps the runs flagged as added, but without the bookmark name that
				// a move revision holds.
				InsertRevision revision = new InsertRevision(PieceTable, Author, DateTime);
				for (RunIndex i = StartRunIndex; i <= EndRunIndex; i++)
					PieceTable.Runs[i].Revisions.InsertRevision = revision;
			}
		}
	}
	#endregion
	#region ImportMoveToRevisionToParagraphMark
	public class ImportMoveToRevisionToParagraphMark : ImportMoveToRevisionInfo {
		public ImportMoveToRevisionToParagraphMark(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		public override void CreateRevision(ImportInputPositionBase position) {
			// A missing or invalid bookmark leaves all runs unmarked here, rather than getting the
			// base's insert revision.
			if (BookmarkInfo == null || !IsValidBookmark(PieceTable))
				return;
			base.CreateRevision(position);
		}
	}
	#endregion
}
#endregion
