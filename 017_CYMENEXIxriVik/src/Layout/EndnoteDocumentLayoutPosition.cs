/*
 * Endnote form of a note layout position: the base class does the positioning, and these overrides
 * keep clones endnote-typed and send page lookups to endnote boxes.
 */
using CYMENEX.Office.Core;
using CYMENEX.Drawing;
using CYMENEX.Office.Core.Rendering;
using CYMENEX.Office.Core.Utils;
using CYMENEX.Office.Core.Utils.ExpressionParser;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;
using CYMENEX.Printing;

namespace CYMENEX.IxriVik.Layout {
	public class EndnoteDocumentLayoutPosition : NoteDocumentLayoutPosition {
		public EndnoteDocumentLayoutPosition(DocumentLayout documentLayout, Note note, DocumentLogPosition logPosition, int preferredPageIndex)
			: base(documentLayout, note, logPosition, preferredPageIndex) {
		}
		/// <summary>
		/// Rebuilt from only the four constructor values, so the clone stays an endnote position.
		/// </summary>
		protected internal override DocumentLayoutPosition CreateEmptyClone() {
			return new EndnoteDocumentLayoutPosition(DocumentLayout, Note, LogPosition, PreferredPageIndex);
		}
		/// <summary>
		/// Asks the page for its endnote box, keyed by LogPosition and this position's PieceTable.
		/// </summary>
		protected internal override NoteBox GetNoteBox(Page page) {
			return page.FindEndnoteBox(LogPosition, PieceTable);
		}
	}
}
