/*
 * Holds the extra data needed to lay out a floating table: the page it is laid out from, whether
 * that page was empty, the first page's offset, a section index and where the first page sits. The
 * layout and piece table go to the base context, and every value is fixed at construction.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
	using CYMENEX.IxriVik.Layout;
	using CYMENEX.IxriVik.Model;
	using System.Drawing;

	#region FloatingTableFormattingContext
	public class FloatingTableFormattingContext : DocumentFormattingContext {
		/// <summary>
		/// When the caller omits it, site defaults to FloatingTableSite.ParentPage.
		/// </summary>
		public FloatingTableFormattingContext(DocumentLayout documentLayout, Page parentPage, PieceTable pieceTable, Point firstPageOffset, bool parentPageIsEmpty, SectionIndex sectionIndex, FloatingTableSite site = FloatingTableSite.ParentPage)
		: base(documentLayout, pieceTable) {
			ParentPage = parentPage;
			FirstPageOffset = firstPageOffset;
			ParentPageIsEmpty = parentPageIsEmpty;
			SectionIndex = sectionIndex;
			FirstPageSite = site;
		}
		public Page ParentPage { get; }
		public bool ParentPageIsEmpty { get; }
		public Point FirstPageOffset { get; }
		public SectionIndex SectionIndex { get; }
		public FloatingTableSite FirstPageSite { get; }
	}
	#endregion
}
