/*
 * Supplies the footnote-specific steps of the shared note import: it creates Footnote objects,
 * registers separators on the document's footnote collection and inserts footnote reference runs
 * at the importer's position; custom note runs always go to the base handling.
 */
using CYMENEX.Common;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.WordML {
	#region FootnoteDestination
	public class FootnoteDestination : NoteDestination<Footnote> {
		public FootnoteDestination(WordProcessingMLBaseImporter importer, RunDestination runDestination)
			: base(importer, runDestination) {
		}
		protected override void AddNoteSeparator(Footnote note) {
			DocumentModel.Footnotes.SetSeparator(note);
		}
		protected override void InsertNoteRun(Footnote note) {
			PieceTable.InsertFootnoteRun(Importer.Position, note);
		}
		protected internal override Footnote CreateNote(NoteType type) {
			return new Footnote(DocumentModel, type);
		}
	}
	#endregion
}
