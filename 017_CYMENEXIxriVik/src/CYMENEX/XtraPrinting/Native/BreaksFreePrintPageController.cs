/*
 * Lays out pages as stacked strips of one preferred rectangle. Each new page starts at Location
 * with Size, and page and client bounds are that same rectangle whatever the section settings.
 * Once formatting of the whole document ends, every page is shrunk to its content and moved so
 * that it starts where the previous page ends.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Native;
using CYMENEX.IxriVik.Layout.Export;

namespace CYMENEX.XtraPrinting.Native {
	#region BreaksFreePrintPageController
	class BreaksFreePrintPageController : PageController {
		public BreaksFreePrintPageController(IDocumentFormattingContext context)
			: base(context) {
		}
		public Point Location { get; set; }
		public Size Size { get; set; }
		Rectangle PreferredBounds { get { return new Rectangle(Location, Size); } }
		protected internal override PageBoundsCalculator CreatePageBoundsCalculator() {
			return new PageBoundsCalculator(DocumentLayout.DocumentModel.ToDocumentLayoutUnitConverter);
		}
		protected internal override BoxHitTestCalculator CreateHitTestCalculator(RichEditHitTestRequest request, RichEditHitTestResultCore result) {
			return new PrintLayoutViewBoxHitTestCalculator(request, result);
		}
		protected internal override Rectangle CalculatePageBounds(Section section) {
			return PreferredBounds;
		}
		protected internal override Rectangle CalculatePageClientBounds(Section section) {
			return PreferredBounds;
		}
		protected internal override void FinalizePagePrimaryFormatting(Page page, bool documentEnded) {
			base.FinalizePagePrimaryFormatting(page, documentEnded);
			// Recalculation runs only once, after the last page, when all pages exist.
			if (documentEnded && PageCount > 0)
				RecalcPagesBounds();
		}
		/// <summary>
		/// Example: page 0 at top 0 with content ending at 300 gets height 300. Page 1, also at top
		/// 0 with content ending at 180, gets height 180. Then a deltaY of 300 moves it and its
		/// paragraph frames down to span 300 to 480.
		/// </summary>
		void RecalcPagesBounds() {
			for (int i = 0; i < PageCount; i++) {
				Page page = Pages[i];
				Rectangle bounds = page.Bounds;
				int contentBottom = CalculatePageContentBottomPosition(page);
				int height = contentBottom - bounds.Top;
				bounds.Height = height;
				page.Bounds = bounds;
				if (i > 0) {
					int deltaY = Pages[i - 1].Bounds.Bottom - bounds.Top;
					if (deltaY != 0) {
						page.MoveVertically(deltaY);
						MovePagragraphFramesVertically(page.ParagraphFrames, deltaY);
					}
				}
			}
		}
		void MovePagragraphFramesVertically(List<ParagraphFrameBox> paragraphFrames, int deltaY) {
			int count = paragraphFrames.Count;
			for (int i = 0; i < count; i++)
				paragraphFrames[i].MoveVertically(deltaY);
		}
		protected internal override Page GetNextPageCore() {
			Page page = new Page();
			page.Bounds = PreferredBounds;
			page.ClientBounds = PreferredBounds;
			return page;
		}
	}
	#endregion
}
