/*
 * Layout boxes for footnote and endnote references. NoteBox holds the note, the page its content
 * was laid out on, and that page's first and last document positions, read once in the
 * constructor. Boxes can be chained through Next and Previous and tagged with area and column
 * indexes. FootnoteBox places notes below the text or at the page bottom by the section's footnote
 * setting, EndnoteBox always below the text, and neither supports export or hit testing.
 */
using System;
using Point = System.Drawing.Point;
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Drawing;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
namespace CYMENEX.IxriVik.Layout {
	#region NoteBox
	public abstract class NoteBox : SinglePositionBox {
		readonly Note note;
		readonly Page contentPage;
		/// <summary>
		/// The note and page fields are set first because PieceTable reads the note and the
		/// positions read the page; both positions stay fixed for the box's lifetime.
		/// </summary>
		protected NoteBox(Note note, Page contentPage) {
			this.note = note;
			this.contentPage = contentPage;
			// Continuation notices start hidden; MakeVisible is the only way to show one, and
			// nothing here hides a box again.
			this.isVisible = !(note.Type == NoteType.ContinuationNotice);
			this.contentStartLogPosition = ContentPage.GetFirstPosition(PieceTable).LogPosition;
			this.contentEndLogPosition = ContentPage.GetLastPosition(PieceTable).LogPosition;
		}
		public override RowBoxType RowBoxType { get { return RowBoxType.Other; } }
		public override bool IsVisible { get { return this.isVisible; } }
		public override bool IsWhiteSpaceBox { get { return false; } }
		public override bool IsLineBreak { get { return false; } }
		public Page ContentPage { get { return contentPage; } }
		public NoteBox Next { get; set; }
		public NoteBox Previous { get; set; }
		public NoteType Type { get { return Note.Type; } }
		public int BoundAreaIndex { get; set; }
		public int BoundColumnIndex { get; set; }
		public Note Note { get { return note; } }
		public PieceTable PieceTable { get { return Note.PieceTable; } }
		bool isVisible;
		readonly DocumentLogPosition contentStartLogPosition;
		public DocumentLogPosition ContentStartLogPosition { get { return contentStartLogPosition; } }
		readonly DocumentLogPosition contentEndLogPosition;
		public DocumentLogPosition ContentEndLogPosition { get { return contentEndLogPosition; } }
		public void MakeVisible() {
			this.isVisible = true;
		}
		public abstract NoteLocation GetLocation(Section section);
	}
	#endregion
	#region FootnoteBox
	public class FootnoteBox : NoteBox {
		#region Ctors
		public FootnoteBox(Note note, Page page) : base(note, page) {
		}
		#endregion
		#region CreateBox
		/// <summary>
		/// The copy is built from the same note and page, so it rereads the content positions and a
		/// continuation notice starts hidden again even if this box was made visible.
		/// </summary>
		public override Box CreateBox() {
			return new FootnoteBox(this.Note, this.ContentPage);
		}
		#endregion
		#region CreateHitTestManager
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			throw new NotSupportedException();
		}
		#endregion
		#region ExportTo
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			throw new NotSupportedException();
		}
		#endregion
		#region GetLocation
		public override NoteLocation GetLocation(Section section) {
			// A section whose footnote position is BelowText gives BottomOfText; any other
			// position gives BottomOfPage.
			return section.Footnotes.Position == NotePosition.BelowText ? NoteLocation.BottomOfText : NoteLocation.BottomOfPage;
		}
		#endregion
	}
	#endregion
	#region EndnoteBox
	public class EndnoteBox : NoteBox {
		public EndnoteBox(Note note, Page page) : base(note, page) {
		}
		#region CreateBox
		public override Box CreateBox() {
			return new EndnoteBox(this.Note, this.ContentPage);
		}
		#endregion
		#region CreateHitTestManager
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			throw new NotSupportedException();
		}
		#endregion
		#region ExportTo
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			throw new NotSupportedException();
		}
		#endregion
		#region GetLocation
		public override NoteLocation GetLocation(Section section) {
			return NoteLocation.BottomOfText;
		}
		#endregion
	}
	#endregion
}
