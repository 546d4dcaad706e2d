/*
 * Builds header/footer layout positions from the current selection's piece table. That piece table
 * is passed as is, with no content-type cast.
 */
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	#region HeaderFooterSelectionLayout
	public class HeaderFooterSelectionLayout : SelectionLayout {
		public HeaderFooterSelectionLayout(RichEditView view, int preferredPageIndex)
			: base(view, preferredPageIndex) {
		}
		public override DocumentLayoutPosition CreateDocumentLayoutPosition(DocumentLogPosition logPosition) {
			return new HeaderFooterDocumentLayoutPosition(DocumentLayout, DocumentLayout.DocumentModel.Selection.PieceTable, logPosition, PreferredPageIndex);
		}
	}
	#endregion
}
