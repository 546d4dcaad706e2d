/*
 * Supplies the footnote-specific hooks for the generic note-reference base: looking up a footnote
 * by id in the importer's footnote dictionary and inserting a footnote run at the importer's
 * current position.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml
{
	public class FootNoteReferenceDestination : NoteReferenceDestinationBase<Footnote>
	{
		public FootNoteReferenceDestination(WordProcessingMLBaseImporter importer, RunDestination runDestination) : base(importer, runDestination)
		{
		}

		protected override void ProcessNoteRun(Footnote note)
		{
			PieceTable.InsertFootnoteRun(Importer.Position, note);
		}

		protected override bool TryGetNote(string id, out Footnote note)
		{
			// Footnotes is reached through OpenXmlImporter, so any other importer type here throws
			// InvalidCastException.
			OpenXmlImporter importer = (OpenXmlImporter)Importer;
			return importer.Footnotes.TryGetValue(id, out note);
		}
	}
}
