/*
 * Base for imported move revisions, holding a run range and the revision bookmark that marks the
 * move. PerformDeferredUpdate takes both indices and the bookmark from the importer's current
 * state. Derived classes call CanCreateMoveRevision, which requires a bookmark that has a partner
 * of the opposite kind and passes validation.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public abstract class ImportMoveRevisionInfo : ImportRunRevisionInfo {
		protected ImportMoveRevisionInfo(PieceTable pieceTable, string author, DateTime? dateTime)
			: base(pieceTable, author, dateTime) {
		}
		/// <summary>
		/// Both ends stay DontCare until they are set or PerformDeferredUpdate runs.
		/// </summary>
		RunIndex startRunIndex = RunIndex.DontCare;
		RunIndex endRunIndex = RunIndex.DontCare;

		public RunIndex StartRunIndex { get { return startRunIndex; } set { startRunIndex = value; } }
		public RunIndex EndRunIndex { get { return endRunIndex; } set { endRunIndex = value; } }
		public ImportRevisionBookmarkInfo BookmarkInfo { get; set; }

		public override bool Equals(object obj) {
			ImportMoveRevisionInfo info = obj as ImportMoveRevisionInfo;
			if(info == null)
				return false;
			return StartRunIndex == info.StartRunIndex && EndRunIndex == info.EndRunIndex && BookmarkInfo == info.BookmarkInfo;
		}
		/// <summary>
		/// Hashes the same three values that Equals compares; a missing bookmark contributes 0.
		/// </summary>
		public override int GetHashCode() {
			return HashCodeHelper.Calculate(
				StartRunIndex.GetHashCode(),
				EndRunIndex.GetHashCode(),
				BookmarkInfo?.GetHashCode() ?? 0);
		}
		/// <summary>
		/// Start and end both get the current run index, so the range is a single point until
		/// changed.
		/// </summary>
		public void PerformDeferredUpdate(WordProcessingMLBaseImporter importer) {
			startRunIndex = importer.Position.CurrentRunIndex;
			endRunIndex = importer.Position.CurrentRunIndex;
			BookmarkInfo = importer.CurrentRevisionBookmark;
		}
		/// <summary>
		/// No model revision is attached for a move at this stage.
		/// </summary>
		protected override void CreateRevisionCore(ImportInputPositionBase position) {
			//Do nothing
		}
		protected bool CanCreateMoveRevision(PieceTable pieceTable) {
			if(BookmarkInfo == null || !BookmarkInfo.HasPairedBookmark(pieceTable.DocumentModel))
				return false;
			return IsValidBookmark(pieceTable);
		}
		/// <summary>
		/// Reuses a cached validation result if there is one; otherwise Validate computes it and
		/// caches it. BookmarkInfo must be non-null, which CanCreateMoveRevision checks first.
		/// </summary>
		protected bool IsValidBookmark(PieceTable pieceTable) {
			if(BookmarkInfo.IsValid.HasValue)
				return BookmarkInfo.IsValid.Value;
			return BookmarkInfo.Validate(pieceTable);
		}
	}
}
