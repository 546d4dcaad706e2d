/*
 * Extends document selection for text inside a shape text box. Besides the text, it can hold a
 * resizable frame selection for the drawing that owns the text box. Each update or forced empty
 * update first clears the old frame. It then searches again for the owning drawing on the pages
 * the selection spans and registers the frame as a nested item.
 */
namespace CYMENEX.IxriVik.Layout {
	#region TextBoxDocumentSelectionLayout
	public class TextBoxDocumentSelectionLayout : DocumentSelectionLayout {
		RectangularObjectSelectionLayout textBoxFrameSelection;
		public TextBoxDocumentSelectionLayout(SelectionLayout selectionLayout, DocumentLayoutPosition start, DocumentLayoutPosition end, CYMENEX.IxriVik.Model.PieceTable pieceTable) : base(selectionLayout, start, end, pieceTable) { }
		/// <summary>
		/// The frame is added only to the page where its anchor position resolves. This keeps it
		/// from being added to every page the text selection touches.
		/// </summary>
		public override void AddToPageSelection(Page page, PageSelectionLayoutsCollection where) {
			base.AddToPageSelection(page, where);
			if (textBoxFrameSelection != null) {
				DrawingObjectBox drawing = (DrawingObjectBox)textBoxFrameSelection.Box;
				DocumentLayoutPosition layoutPosition = DocumentLayout.CreateLayoutPosition(drawing.PieceTable, textBoxFrameSelection.LogStart, 0);
				// The position must resolve to at least Page detail and to this very page;
				// otherwise the frame is left out.
				if (layoutPosition.Update(DocumentLayout.Pages, DocumentLayoutDetailsLevel.Page) && page == layoutPosition.Page)
					where.Add(textBoxFrameSelection);
			}
		}
		public override void ForceUpdateForEmptySelection() {
			// The frame is cleared before the base update, so a frame from a previous selection is
			// not kept if no drawing is found.
			this.textBoxFrameSelection = null;
			base.ForceUpdateForEmptySelection();
			TryToAddTextBoxFrameSelectionLayout(Start, End);
			// Runs after the frame is added, so the new nested item is included.
			UpdateNestedItems();
		}
		protected override bool UpdateCore() {
			textBoxFrameSelection = null;
			// The frame search runs before the base update, so the base update sees the new nested
			// item.
			TryToAddTextBoxFrameSelectionLayout(Start, End);
			return base.UpdateCore();
		}
		/// <summary>
		/// Does nothing unless the active piece table belongs to a shape text box.
		/// </summary>
		protected virtual void TryToAddTextBoxFrameSelectionLayout(DocumentLayoutPosition start, DocumentLayoutPosition end) {
			CYMENEX.IxriVik.Model.ShapeTextBoxContentType contentType = DocumentModel.ActivePieceTable.ContentType as CYMENEX.IxriVik.Model.ShapeTextBoxContentType;
			if (contentType == null)
				return;
			CYMENEX.IxriVik.Model.IPieceTableObject pieceTableOwner = contentType.PieceTableObject;
			CYMENEX.IxriVik.Model.DocumentModelPosition pieceTableOwnerPosition = pieceTableOwner.GetPosition();
			PageCollection pages = DocumentLayout.Pages;
			int startPageIndex = pages.IndexOf(GetBox(start));
			int endPageIndex = pages.IndexOf(GetBox(end));
			// Walks from the start's page to the end's page inclusive. Only the first page holding
			// the floating object for the owner's anchor run gets a frame.
			for (int pageIndex = startPageIndex; pageIndex <= endPageIndex; pageIndex++) {
				DrawingObjectBox drawingBox = pages[pageIndex].FindFloatingObject(pieceTableOwner.PieceTable.Runs[pieceTableOwnerPosition.RunIndex]);
				if (drawingBox == null)
					continue;
				ResizeableRectangularObjectSelectionLayout textBoxFrameSelection = new ResizeableRectangularObjectSelectionLayout(View, pages[pageIndex], drawingBox, pieceTableOwnerPosition.LogPosition, contentType.PieceTable);
				// The forward transform maps the drawing for display, while the backward transform
				// maps points back for hit testing.
				textBoxFrameSelection.DisplayTransform = drawingBox.CreateTransformUnsafe(); 
				textBoxFrameSelection.HitTestTransform = drawingBox.CreateBackwardTransformUnsafe();
				AddNestedItem(pageIndex, textBoxFrameSelection); 
				this.textBoxFrameSelection = textBoxFrameSelection;
				return;
			}
		}
	}
	#endregion
}
