/*
 * Supplies the endnote-specific steps of the shared note import: it creates Endnote objects,
 * registers separator notes on the document's endnote collection and inserts endnote reference
 * runs at the importer's current position.
 */
using CYMENEX.Common;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.WordML {
	#region EndnoteDestination
	public class EndnoteDestination : NoteDestination<Endnote> {
		public EndnoteDestination(WordProcessingMLBaseImporter importer, RunDestination runDestination)
			: base(importer, runDestination) {
		}
		/// <summary>
		/// Leaves custom note runs alone when the owning run destination already has a note
		/// attached, so that run keeps the note it has.
		/// </summary>
		protected override void ProcessCustomNoteRun(Endnote note) {
			if (RunDestination?.AssociatedNote != null)
				return;
			base.ProcessCustomNoteRun(note);
		}
		protected override void AddNoteSeparator(Endnote note) {
			DocumentModel.Endnotes.SetSeparator(note);
		}
		protected override void InsertNoteRun(Endnote note) {
			PieceTable.InsertEndnoteRun(Importer.Position, note);
		}
		protected internal override Endnote CreateNote(NoteType type) {
			return new Endnote(DocumentModel, type);
		}
	}
	#endregion
}
