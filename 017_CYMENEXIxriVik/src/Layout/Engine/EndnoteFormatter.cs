/*
 * Specializes the note formatter for endnotes. It uses the endnote counter and creates endnote
 * boxes bound to the last page of the layout. Content is formatted with an endnote content
 * formatter. The main content bottom is taken from the bound column under the document's
 * compatibility settings.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Layout.Engine {
	public class EndnoteFormatter : NoteFormatter {
		public EndnoteFormatter(IDocumentFormattingContext parentContext, Note note, FormatterPosition position,
				SectionIndex noteSectionIndex)
			: base(parentContext, note, position, noteSectionIndex) {
		}
		protected override string NoteCounterId { get { return Endnote.EndnoteCounterId; } }
		protected override NoteBox CreateNoteBoxCore() {
			return new EndnoteBox(Note, NoteContentFormatter.Context.DocumentLayout.Pages.Last);
		}
		protected override NoteContentFormatter CreateNoteContentFormatter(NoteFormattingContext context) {
			return new EndnoteContentFormatter(context);
		}
		protected override int CalculateMainDocumentContentBottom(Column boundColumn) {
			return boundColumn.GetContentBottom(DocumentModel.CompatibilitySettings);
		}
	}
}
