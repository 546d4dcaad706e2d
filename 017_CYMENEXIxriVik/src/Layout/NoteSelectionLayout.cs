/*
 * Base for selection in footnote and endnote text. Subclasses supply how a position is mapped to
 * its note box on a page. Drawing then paints each selected item inside the bounds of the note box
 * that holds it.
 */
using System.Collections.Generic;
using System.Diagnostics;
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	#region NoteSelectionLayout
	public abstract class NoteSelectionLayout : SelectionLayout {
		#region Fields
		readonly PieceTable pieceTable;
		#endregion
		public NoteSelectionLayout(RichEditView view, int preferredPageIndex, PieceTable pieceTable)
			: base(view, preferredPageIndex) {
			this.pieceTable = pieceTable;
		}
		#region Properties
		protected internal PieceTable PieceTable { get { return pieceTable; } }
		#endregion
		/// <summary>
		/// Finds the note box on the page that contains the position; the footnote or endnote
		/// subclass decides where to search.
		/// </summary>
		internal abstract NoteBox GetNoteBox(DocumentLogPosition logPosition, Page page);
		public override void Draw(PageViewInfo viewInfo, IPageSelectionPainter painter) {
			IEnumerable<ISelectionLayoutItem> pageSelection = GetPageSelection(viewInfo.Page);
			if (pageSelection != null) {
				// Each item is drawn on its own, because items on one page can lie in different
				// note boxes with different bounds.
				foreach (ISelectionLayoutItem item in pageSelection) {
					// Only the item's start position is used, so an item is drawn within the box
					// that holds its start.
					NoteBox noteBox = GetNoteBox(item.GetStartLogPosition(), viewInfo.Page);
					Debug.Assert(noteBox != null);
					painter.Draw(viewInfo, new PageSelectionLayoutsCollection() { item }, noteBox.Bounds);
				}
			}
		}
	}
	#endregion
}
