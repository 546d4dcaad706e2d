/*
 * Base for bookmarks that mark move revisions, carrying the author, time and kind, and caching the
 * validation result.
 */
using System;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Internal {
	public abstract class ImportRevisionBookmarkInfo : ImportBookmarkInfo {
		public abstract RevisionBookmarkInfoType Type { get; }
		public abstract bool HasPairedBookmark(DocumentModel documentModel);
		public string Author { get; set; }
		public DateTime? DateTime { get; set; }
		public bool? IsValid { get; private set; }
		/// <summary>
		/// The first call runs the base validation and stores its result. Later calls return the
		/// stored value, whatever piece table is passed.
		/// </summary>
		public override bool Validate(PieceTable pieceTable) {
			if(IsValid.HasValue)
				return IsValid.Value;
			bool result = base.Validate(pieceTable);
			IsValid = result;
			return result;
		}
	}
}
