using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using CYMENEX.IxriVik.Internal.PrintLayout;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Layout {
	#region TextBoxSelectionLayout
	/// <summary>
	/// Selection layout for text edited inside a shape text box. Each update rebuilds two things:
	/// the text box's content bounds, within which the text selection is drawn, and a resizable
	/// frame around the owning drawing on the page where the selection starts. Draw paints the text
	/// selection limited to those bounds, and the frame only on its own page.
	/// </summary>
	public class TextBoxSelectionLayout : SelectionLayout {
		#region Fields
		RectangularObjectSelectionLayout textBoxFrameSelection;
		Rectangle contentBounds;
		#endregion
		public TextBoxSelectionLayout(RichEditView view, int preferredPageIndex)
			: base(view, preferredPageIndex) {
		}
		#region Properties
		internal RectangularObjectSelectionLayout TextBoxFrameSelection { get { return textBoxFrameSelection; } }
		internal Rectangle ContentBounds { get { return contentBounds; } }
		#endregion
		/// <summary>
		/// The cast requires the selection's piece table content to be a shape text box.
		/// </summary>
		public override DocumentLayoutPosition CreateDocumentLayoutPosition(DocumentLogPosition logPosition) {
			return new TextBoxDocumentLayoutPosition(DocumentLayout, (ShapeTextBoxContentType)DocumentLayout.DocumentModel.Selection.PieceTable.ContentType,
				logPosition, PreferredPageIndex);
		}
		public override void Draw(PageViewInfo viewInfo, IPageSelectionPainter painter) {
			IEnumerable<ISelectionLayoutItem> pageSelection = GetPageSelection(viewInfo.Page);
			if (pageSelection != null)
				painter.Draw(viewInfo, pageSelection, contentBounds);
			// The frame belongs to one page, so it is drawn only when painting that page.
			if (textBoxFrameSelection != null && viewInfo.Page == textBoxFrameSelection.Page)
				painter.Draw(viewInfo, new ISelectionLayoutItem[] { textBoxFrameSelection });
		}
		protected override void UpdateCore() {
			// The frame and bounds are reset before any early return, so stale values from a
			// previous update never survive.
			textBoxFrameSelection = null;
			contentBounds = Rectangle.Empty;
			base.UpdateCore();
			ShapeTextBoxContentType contentType = DocumentLayout.DocumentModel.Selection.PieceTable.ContentType as ShapeTextBoxContentType;
			Debug.Assert(contentType != null);
			IPieceTableObject pieceTableOwner = contentType.PieceTableObject;
			if (pieceTableOwner == null)
				return;
			DocumentModelPosition pieceTableOwnerPosition = pieceTableOwner.GetPosition();
			// The frame needs a page; if the start could not be resolved down to Page detail,
			// nothing more is computed.
			if (StartLayoutPosition.DetailsLevel < DocumentLayoutDetailsLevel.Page) 
				return;
			TextRunBase firstRunInTextbox = pieceTableOwner.PieceTable.Runs[pieceTableOwnerPosition.RunIndex];
			Page page = StartLayoutPosition.Page;
			DrawingObjectBox drawingBox = page.FindFloatingObject(firstRunInTextbox);
			// When the drawing is missing from the page, the assert expects a non-print-layout
			// view showing header/footer content.
			if (drawingBox == null) {
				Debug.Assert(View.Type != RichEditViewType.PrintLayout && pieceTableOwner.PieceTable.IsHeaderFooter);
				return;
			}
			// The bounds are set before the inline-picture check, so text selection keeps its
			// bounds even when no frame is built.
			contentBounds = drawingBox.ContentBounds;
			// With an inline picture selected, no text box frame is created.
			if (DocumentLayout.DocumentModel.Selection.IsInlinePictureSelected())
				return;
			// IsSelectionInside marks that the selection is within the text box, not on the frame
			// itself.
			textBoxFrameSelection = new ResizeableRectangularObjectSelectionLayout(View, page, drawingBox, pieceTableOwnerPosition.LogPosition, contentType.PieceTable) { IsSelectionInside = true };
			textBoxFrameSelection.HitTestTransform = drawingBox.CreateBackwardTransformUnsafe();
			textBoxFrameSelection.DisplayTransform = drawingBox.CreateTransformUnsafe(); 
			// Update runs after both transforms are set, so it uses them.
			textBoxFrameSelection.Update();
		}
	}
	#endregion
}
