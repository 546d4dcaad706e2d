/*
 * Handles selection in endnote text. Layout positions are built as endnote positions. The note box
 * for a position is found among the page's endnote boxes for this layout's piece table.
 */
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	#region EndnoteSelectionLayout
	public class EndnoteSelectionLayout : NoteSelectionLayout {
		public EndnoteSelectionLayout(RichEditView view, int preferredPageIndex, PieceTable pieceTable)
			: base(view, preferredPageIndex, pieceTable) {
		}
		public override DocumentLayoutPosition CreateDocumentLayoutPosition(DocumentLogPosition logPosition) {
			// The cast requires the selection's piece table content to be a Note.
			return new EndnoteDocumentLayoutPosition(DocumentLayout, (Note)DocumentLayout.DocumentModel.Selection.PieceTable.ContentType, logPosition, PreferredPageIndex);
		}
		internal override NoteBox GetNoteBox(DocumentLogPosition logPosition, Page page) {
			return page.FindEndnoteBox(logPosition, PieceTable);
		}
	}
	#endregion
}
