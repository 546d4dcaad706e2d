/*
 * Footnote and endnote destinations share FootNoteDestinationBase and differ in which note
 * collection they use and how the reference run is tied to the note: footnotes link the existing
 * run to the note through NoteMapper, while endnotes insert a new endnote run at the importer's
 * position.
 */
#region Using Directives


using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Model;

#endregion

namespace CYMENEX.IxriVik.Import.Rtf {
	public class FootNoteDestination : FootNoteDestinationBase<Footnote> {
		public FootNoteDestination(RtfImporter importer, Footnote note)
			: base(importer, note) {
		}
		protected override DestinationBase CreateClone() {
			return new FootNoteDestination(Importer, Note);
		}
		protected internal override NoteCollection GetNoteCollection() {
			return DocumentModel.Footnotes;
		}
		protected override void AssignNoteToReferenceRun(PieceTable pieceTable, FootnoteRun footNoteRun) {
			pieceTable.DocumentModel.NoteMapper.Link(footNoteRun, Note);
		}
	}
	public class EndNoteDestination : FootNoteDestinationBase<Endnote> {
		public EndNoteDestination(RtfImporter importer, Endnote note)
			: base(importer, note) {
		}
		protected override DestinationBase CreateClone() {
			return new EndNoteDestination(Importer, Note);
		}
		protected internal override NoteCollection GetNoteCollection() {
			return DocumentModel.Endnotes;
		}
		protected override void AssignNoteToReferenceRun(PieceTable pieceTable, FootnoteRun footNoteRun) {
			// The end position is taken before the insert; one position there is then deleted with
			// forced run removal.
			DocumentLogPosition addedRunLogPosition = pieceTable.DocumentEndLogPosition - 1;
			InputPosition Position = Importer.Position;
			pieceTable.InsertEndnoteRun(Importer.Position.LogPosition, Note);
			pieceTable.DeleteContent(addedRunLogPosition, 1, DeleteContentFlags.ForceRunsRemoving);
		}
	}
}
