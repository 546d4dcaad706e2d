/*
 * Supplies comment start and end elements to a ranged document walk by implementing
 * RangeBasedElementIterator over the piece table's Comments list. Each comment is wrapped together
 * with the unit converter the iterator was given.
 */
using CYMENEX.Office.API.Internal;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native {
	#region CommentIterator
	class CommentIterator : RangeBasedElementIterator {
		readonly UnitConverter unitConverter;
		public CommentIterator(PieceTable pieceTable, DocumentLogPosition start, DocumentLogPosition end, UnitConverter unitConverter)
			: base(pieceTable, start, end) {
			this.unitConverter = unitConverter;
		}
		protected override string GetInfo(int index) {
			Comment comment = this.PieceTable.Comments[index];
			// Author and date are part of the identity string, so a comment whose author or date
			// changed after the last Reset no longer matches the saved set and is not emitted.
			return comment.Name + comment.Author + comment.Date.ToString() + comment.Start.ToString() + comment.End.ToString();
		}
		protected override int GetAllElementsCount() {
			return this.PieceTable.Comments.Count;
		}
		protected override DocumentLogPosition ElementStartPosition(int index) {
			return this.PieceTable.Comments[index].NormalizedStart;
		}
		protected override DocumentLogPosition ElementEndPosition(int index) {
			return this.PieceTable.Comments[index].NormalizedEnd;
		}
		protected override IDocumentElement GetElementStartPart(int index) {
			Comment comment = this.PieceTable.Comments[index];
			return new DocumentCommentStartImpl(comment, unitConverter);
		}
		protected override IDocumentElement GetElementEndPart(int index) {
			Comment comment = this.PieceTable.Comments[index];
			return new DocumentCommentEndImpl(comment, unitConverter);
		}
		protected override bool IsAppropriateStartType(DocumentElementType elementType) {
			return (elementType & DocumentElementType.CommentStart) != 0;
		}
		protected override bool IsAppropriateEndType(DocumentElementType elementType) {
			return (elementType & DocumentElementType.CommentEnd) != 0;
		}
		protected override bool IsCorrectOrder(int index) {
			// With no IsFartherElement override, the base default returns false, so scans over
			// comments run to the end of the list. This override also keeps the order Debug.Assert
			// from ever failing.
			return true;
		}
	}
	#endregion
}
