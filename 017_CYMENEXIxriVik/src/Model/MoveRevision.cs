/*
 * Defines the two sides of a tracked move, a move-from revision and a move-to revision, which
 * share a bookmark name. Equality and hashing are extended with that name. Each side reports its
 * own revision type and its own track-changes color from the document's annotation options.
 */
using System;

namespace CYMENEX.IxriVik.Model {
	#region MoveRevision
	public abstract class MoveRevision : Revision {
		readonly string bookmarkName;
		protected MoveRevision(PieceTable pieceTable, string author, DateTime? dateTime, string bookmarkName)
			: base(pieceTable, author, dateTime) {
			this.bookmarkName = bookmarkName;
		}
		#region Properties
		public string BookmarkName { get { return bookmarkName; } }
		#endregion
		/// <summary>
		/// Combines the base hash with the bookmark name's hash, so revisions that Equals treats as
		/// equal also hash alike.
		/// </summary>
		public override int GetHashCode() {
			return CYMENEX.Utils.HashCodeHelper.Calculate(base.GetHashCode(), BookmarkName.GetHashCode());
		}
		public override bool Equals(object obj) {
			// The cast below accepts either subclass, so this method never checks move-from
			// against move-to itself; that distinction is left to the base comparison.
			if(!base.Equals(obj)) return false;
			MoveRevision other = obj as MoveRevision;
			if(other == null) return false;
			// String == is an ordinal comparison of the two names.
			return BookmarkName == other.BookmarkName;
		}
	}
	#endregion
	#region MoveFromRevision
	public class MoveFromRevision : MoveRevision {
		public MoveFromRevision(PieceTable pieceTable, string author, DateTime? dateTime, string bookmarkName)
			: base(pieceTable, author, dateTime, bookmarkName) {
		}
		#region Properties
		public override RevisionType Type { get { return RevisionType.MoveFrom; } }
		#endregion
		internal override RevisionColor GetColorCore() {
			return DocumentModel.AnnotationOptions.TrackChanges.MovedFromColor;
		}
	}
	#endregion
	#region MoveToRevision
	public class MoveToRevision : MoveRevision {
		public MoveToRevision(PieceTable pieceTable, string author, DateTime? dateTime, string bookmarkName)
			: base(pieceTable, author, dateTime, bookmarkName) {
		}
		#region Properties
		public override RevisionType Type { get { return RevisionType.MoveTo; } }
		#endregion
		internal override RevisionColor GetColorCore() {
			return DocumentModel.AnnotationOptions.TrackChanges.MovedToColor;
		}
	}
	#endregion
}
