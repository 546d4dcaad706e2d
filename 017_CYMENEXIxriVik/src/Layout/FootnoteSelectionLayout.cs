/*
 * Handles selection in footnote text, the same way the endnote variant does. Layout positions are
 * built as footnote positions. Note boxes are looked up among the page's footnote boxes for this
 * layout's piece table.
 */
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	#region FootnoteSelectionLayout
	public class FootnoteSelectionLayout : NoteSelectionLayout {
		public FootnoteSelectionLayout(RichEditView view, int preferredPageIndex, PieceTable pieceTable)
			: base(view, preferredPageIndex, pieceTable) {
		}
		public override DocumentLayoutPosition CreateDocumentLayoutPosition(DocumentLogPosition logPosition) {
			return new FootnoteDocumentLayoutPosition(DocumentLayout, (Note)DocumentLayout.DocumentModel.Selection.PieceTable.ContentType, logPosition, PreferredPageIndex);
		}
		internal override NoteBox GetNoteBox(DocumentLogPosition logPosition, Page page) {
			// Searches the page for the footnote box holding the position within this layout's
			// piece table.
			return page.FindFootnoteBox(logPosition, PieceTable);
		}
	}
	#endregion
}
