/*
 * Represents footnote and endnote custom marks as text elements that also hold the note's own
 * piece table, so a caller can open a separate DocumentIterator over the note body. The footnote
 * and endnote classes differ only in their element type and in which Visit overload they call.
 */
using System;
using CYMENEX.Office.API.Internal;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native {
	#region DocumentNoteCustomMark
	public abstract class DocumentNoteCustomMark : DocumentText {
		readonly PieceTable notePieceTable;
		readonly UnitConverter unitConverter;
		protected DocumentNoteCustomMark(int position, int length, string text, ReadOnlyTextProperties textProperties, PieceTable notePieceTable, UnitConverter unitConverter) : base(position, length, text, textProperties) {
			this.notePieceTable = notePieceTable;
			this.unitConverter = unitConverter;
		}
		public DocumentIterator GetIterator(bool visibleTextOnly = false) {
			// End is the position just past the note: the last paragraph's offset from zero plus
			// its length. For example, a last paragraph at 40 with length 6 gives 46, and the walk
			// covers 0 to 46.
			int end = this.notePieceTable.Paragraphs.Last.LogPosition - DocumentLogPosition.Zero + this.notePieceTable.Paragraphs.Last.Length;
			return new DocumentIterator(this.notePieceTable, this.unitConverter, 0, end, visibleTextOnly);
		}
	}
	#endregion
	#region DocumentFootnoteCustomMark
	public class DocumentFootnoteCustomMark : DocumentNoteCustomMark {
		internal DocumentFootnoteCustomMark(int position, int length, string text, ReadOnlyTextProperties textProperties, PieceTable notePieceTable, UnitConverter unitConverter) : base(position, length, text, textProperties, notePieceTable, unitConverter) {
		}

		public override DocumentElementType Type { get { return DocumentElementType.FootnoteCustomMark; } }

		/// <summary>
		/// Overridden here so that overload resolution binds visitor.Visit to this class's own
		/// overload rather than a base one.
		/// </summary>
		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
	#region DocumentEndnoteCustomMark
	public class DocumentEndnoteCustomMark : DocumentNoteCustomMark {
		internal DocumentEndnoteCustomMark(int position, int length, string text, ReadOnlyTextProperties textProperties, PieceTable notePieceTable, UnitConverter unitConverter)
			: base(position, length, text, textProperties, notePieceTable, unitConverter) {
		}

		public override DocumentElementType Type { get { return DocumentElementType.EndnoteCustomMark; } }

		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
