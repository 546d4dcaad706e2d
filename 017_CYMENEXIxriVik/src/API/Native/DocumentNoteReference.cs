/*
 * Models footnote and endnote reference marks for the document walk in two tiers. Empty references
 * carry only a position and text properties, while full references also hold the note's piece
 * table and can open a DocumentIterator over the note body. Each concrete class fixes its
 * DocumentElementType and dispatches to its own visitor overload.
 */
using System;
using CYMENEX.Office.API.Internal;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native {
	#region DocumentNoteEmptyReference
	/// <summary>
	/// Shared base of every note reference here; it only adds the text properties to the position
	/// held by DocumentElementBase.
	/// </summary>
	public abstract class DocumentNoteEmptyReference : DocumentElementBase {
		readonly ReadOnlyTextProperties textProperties;

		protected DocumentNoteEmptyReference(int position, ReadOnlyTextProperties textProperties) : base(position) {
			Guard.ArgumentNotNull(textProperties, "textProperties");
			this.textProperties = textProperties;
		}
		public ReadOnlyTextProperties TextProperties { get { return this.textProperties; } }
	}
	#endregion
	#region DocumentFootnoteEmptyReference
	public class DocumentFootnoteEmptyReference : DocumentNoteEmptyReference {
		internal DocumentFootnoteEmptyReference(int position, ReadOnlyTextProperties textProperties) : base(position, textProperties) {
		}

		public override DocumentElementType Type { get { return DocumentElementType.FootnoteEmptyReference; } }

		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
	#region DocumentEndnoteEmptyReference
	public class DocumentEndnoteEmptyReference : DocumentNoteEmptyReference {
		internal DocumentEndnoteEmptyReference(int position, ReadOnlyTextProperties textProperties) : base(position, textProperties) {
		}

		public override DocumentElementType Type { get { return DocumentElementType.EndnoteEmptyReference; } }

		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
	#region DocumentNoteReference
	/// <summary>
	/// Derives from the empty reference, so code that handles DocumentNoteEmptyReference also
	/// receives full references. The two are told apart by Type or by which Visit overload is
	/// called.
	/// </summary>
	public abstract class DocumentNoteReference : DocumentNoteEmptyReference {
		readonly PieceTable notePieceTable;
		readonly UnitConverter unitConverter;
		protected DocumentNoteReference(int position, ReadOnlyTextProperties textProperties, PieceTable notePieceTable, UnitConverter unitConverter)
			: base(position, textProperties) {
			Guard.ArgumentNotNull(textProperties, "textProperties");

			this.notePieceTable = notePieceTable;
			this.unitConverter = unitConverter;
		}
		public DocumentIterator GetIterator(bool visibleTextOnly = false) {
			// The walk spans from position 0 to just past the note's last paragraph, found as that
			// paragraph's offset from zero plus its length.
			int end = this.notePieceTable.Paragraphs.Last.LogPosition - DocumentLogPosition.Zero + this.notePieceTable.Paragraphs.Last.Length;
			return new DocumentIterator(this.notePieceTable, this.unitConverter, 0, end, visibleTextOnly);
		}
	}
	#endregion
	#region DocumentFootnoteReference
	public class DocumentFootnoteReference : DocumentNoteReference {
		internal DocumentFootnoteReference(int position, ReadOnlyTextProperties textProperties, PieceTable notePieceTable, UnitConverter unitConverter) : base(position, textProperties, notePieceTable, unitConverter) {
		}
		public override DocumentElementType Type { get { return DocumentElementType.FootnoteReference; } }

		/// <summary>
		/// Each concrete class overrides Accept so that the call binds at compile time to the Visit
		/// overload for its own type.
		/// </summary>
		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
	#region DocumentEndnoteReference
	public class DocumentEndnoteReference : DocumentNoteReference {
		internal DocumentEndnoteReference(int position, ReadOnlyTextProperties textProperties, PieceTable notePieceTable, UnitConverter unitConverter) : base(position, textProperties, notePieceTable, unitConverter) {
		}
		public override DocumentElementType Type { get { return DocumentElementType.EndnoteReference; } }

		public override void Accept(IDocumentVisitor visitor) {
			visitor.Visit(this);
		}
	}
	#endregion
}
