/*
 * Places the caret inside a shape's text box. The base caret and drag-caret classes position it
 * first, and the rectangles then pass through a text box helper that is refreshed on each
 * successful Update. The layout-position class binds the caret to the text box content of the
 * active piece table, or to an anchor piece table when one is set. It also forces formatting of
 * the paragraph that holds the text box's anchoring object. The explicit variant fixes the caret
 * at a clamped log position while keeping every text box adjustment.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Layout.TableLayout;

namespace CYMENEX.IxriVik.Layout {
	#region TextBoxCaretPosition
	/// <summary>
	/// Caret for text being edited inside a text box. The helper built from the target piece table
	/// supplies the bounds adjustment and, through its box, any table cell view info used for
	/// vertical cells.
	/// </summary>
	public class TextBoxCaretPosition : CaretPosition {
		readonly TextBoxCaretPositionHelper textBoxCaretPositionHelper;
		public TextBoxCaretPosition(RichEditView view, CYMENEX.IxriVik.Model.PieceTable targetPieceTable, int preferredPageIndex)
			: base(view, targetPieceTable, preferredPageIndex) {
			this.textBoxCaretPositionHelper = new TextBoxCaretPositionHelper(targetPieceTable);
		}
		internal TextBoxCaretPositionHelper TextBoxCaretPositionHelper { get { return textBoxCaretPositionHelper; } }
		/// <summary>
		/// Refreshes the helper only after the base update succeeds, since it reads PageViewInfo;
		/// on failure the helper keeps its previous state.
		/// </summary>
		public override bool Update(DocumentLayoutDetailsLevel detailsLevel) {
			if (!base.Update(detailsLevel))
				return false;
			return this.textBoxCaretPositionHelper.Update(this.DocumentModel, this.PageViewInfo);
		}
		/// <summary>
		/// Caret bounds and row bounds both go through the same helper, so they stay in one
		/// coordinate space.
		/// </summary>
		public override Rectangle CalculateCaretBounds() {
			Rectangle result = base.CalculateCaretBounds();
			return textBoxCaretPositionHelper.CalculateCaretBounds(result);
		}
		protected internal override Rectangle GetRowBoundsRelativeToPage() {
			Rectangle result = base.GetRowBoundsRelativeToPage();
			return textBoxCaretPositionHelper.CalculateCaretBounds(result);
		}
		/// <summary>
		/// Two separate adjustments can stack. When the caret sits in a table cell, the base
		/// adjusts for that vertical cell first. Then, when the helper's box has a table cell view
		/// info, the result is shifted by the offset that cell computes for rotated content from
		/// the box bounds. With neither, the bounds come back unchanged.
		/// </summary>
		public override Rectangle TryChangeCaretBoundsInVerticalCell(Rectangle bounds) {
			if (this.CaretBoundsPosition.TableCell != null)
				bounds = base.TryChangeCaretBoundsInVerticalCell(bounds);
			TableCellViewInfo tableCellViewInfo = textBoxCaretPositionHelper.Box.TableCellViewInfo;
			if (tableCellViewInfo != null)
				return Office.Utils.RectangleUtils.Offset(bounds, tableCellViewInfo.CalculateBoundsOffsetForRotatedContentInVerticalCell(textBoxCaretPositionHelper.Box.Bounds));
			else
				return bounds;
		}
		protected internal override DocumentLayoutPosition CreateCaretDocumentLayoutPosition(CYMENEX.IxriVik.Model.PieceTable targetPieceTable) {
			return new TextBoxCaretDocumentLayoutPosition(this.View, targetPieceTable, this.PreferredPageIndex);
		}
		protected internal override CaretPosition CreateExplicitCaretPosition(CYMENEX.IxriVik.Model.DocumentLogPosition logPosition) {
			return new ExplicitTextBoxCaretPosition(this.View, textBoxCaretPositionHelper.PieceTable, logPosition, this.PreferredPageIndex);
		}
		protected internal override DragCaretPosition CreateDragCaretPosition(CYMENEX.IxriVik.Model.PieceTable pieceTable) {
			return new TextBoxDragCaretPosition(this.View, pieceTable, this.PreferredPageIndex);
		}
	}
	#endregion
	#region TextBoxDragCaretPosition
	/// <summary>
	/// Drag counterpart of TextBoxCaretPosition with the same helper steps. Unlike the note drag
	/// carets, it builds its explicit caret on the helper's piece table.
	/// </summary>
	public class TextBoxDragCaretPosition : DragCaretPosition {
		readonly TextBoxCaretPositionHelper textBoxCaretPositionHelper;
		public TextBoxDragCaretPosition(RichEditView view, CYMENEX.IxriVik.Model.PieceTable pieceTable, int preferredPageIndex)
			: base(view, pieceTable, preferredPageIndex) {
			this.textBoxCaretPositionHelper = new TextBoxCaretPositionHelper(pieceTable);
		}
		internal TextBoxCaretPositionHelper TextBoxCaretPositionHelper { get { return textBoxCaretPositionHelper; } }
		protected internal override DocumentLayoutPosition CreateCaretDocumentLayoutPosition(CYMENEX.IxriVik.Model.PieceTable targetPieceTable) {
			return new TextBoxCaretDocumentLayoutPosition(this.View, targetPieceTable, this.PreferredPageIndex);
		}
		protected internal override CaretPosition CreateExplicitCaretPosition(CYMENEX.IxriVik.Model.DocumentLogPosition logPosition) {
			return new ExplicitTextBoxCaretPosition(this.View, textBoxCaretPositionHelper.PieceTable, logPosition, this.PreferredPageIndex);
		}
		public override Rectangle CalculateCaretBounds() {
			Rectangle result = base.CalculateCaretBounds();
			return textBoxCaretPositionHelper.CalculateCaretBounds(result);
		}
		protected internal override Rectangle GetRowBoundsRelativeToPage() {
			Rectangle result = base.GetRowBoundsRelativeToPage();
			return textBoxCaretPositionHelper.CalculateCaretBounds(result);
		}
		public override bool Update(DocumentLayoutDetailsLevel detailsLevel) {
			if (!base.Update(detailsLevel))
				return false;
			return this.textBoxCaretPositionHelper.Update(this.DocumentModel, this.PageViewInfo);
		}
	}
	#endregion
	#region TextBoxCaretDocumentLayoutPosition
	/// <summary>
	/// The public constructor casts the piece table's content type to ShapeTextBoxContentType, so
	/// it throws InvalidCastException for other content. The position starts at log position zero.
	/// </summary>
	public class TextBoxCaretDocumentLayoutPosition : TextBoxDocumentLayoutPosition {
		readonly RichEditView view;
		readonly CYMENEX.IxriVik.Model.ShapeTextBoxContentType textBoxContentType;
		public TextBoxCaretDocumentLayoutPosition(RichEditView view, CYMENEX.IxriVik.Model.PieceTable activePieceTable, int preferredPageIndex)
			: this(view, (CYMENEX.IxriVik.Model.ShapeTextBoxContentType)activePieceTable.ContentType, preferredPageIndex) {
		}
		TextBoxCaretDocumentLayoutPosition(RichEditView view, CYMENEX.IxriVik.Model.ShapeTextBoxContentType textBoxPieceTable, int preferredPageIndex)
			: base(view.DocumentLayout, textBoxPieceTable, CYMENEX.IxriVik.Model.DocumentLogPosition.Zero, preferredPageIndex) {
			Guard.ArgumentNotNull(view, "view");
			this.view = view;
			this.textBoxContentType = textBoxPieceTable;
		}
		/// <summary>
		/// An anchor piece table, when set, takes precedence over the text box's own piece table.
		/// </summary>
		public override CYMENEX.IxriVik.Model.PieceTable PieceTable { get { return AnchorPieceTable != null ? AnchorPieceTable : textBoxContentType.PieceTable; } }
		protected internal override bool Update(PageCollection pages, DocumentLayoutDetailsLevel detailsLevel) {
			// Content that is no longer referenced has nothing to lay out, so Update fails early.
			// IsValid checks something different: whether the anchoring object is missing.
			if (textBoxContentType == null || !textBoxContentType.IsReferenced)
				return false;
			return base.Update(pages, detailsLevel);
		}
		protected internal override void EnsureFormattingComplete() {
			// Finds the paragraph holding the text box's anchoring object in the piece table that
			// owns that object, then completes formatting through the end of that paragraph.
			CYMENEX.IxriVik.Model.ParagraphIndex paragraphIndex = textBoxContentType.PieceTableObject.GetPosition().ParagraphIndex;
			CYMENEX.IxriVik.Model.PieceTable pieceTable = textBoxContentType.PieceTableObject.PieceTable;
			view.EnsureFormattingCompleteForLogPosition(pieceTable.Paragraphs[paragraphIndex].EndLogPosition);
		}
		protected internal override DocumentLayoutPosition CreateEmptyClone() {
			// The clone keeps the same text box content by going through the private constructor,
			// which skips the cast from a piece table.
			return new TextBoxCaretDocumentLayoutPosition(view, textBoxContentType, this.PreferredPageIndex);
		}
		public override bool IsValid(DocumentLayoutDetailsLevel detailsLevel) {
			if (textBoxContentType == null || textBoxContentType.PieceTableObject == null)
				return false;
			return base.IsValid(detailsLevel);
		}
	}
	#endregion
	#region ExplicitTextBoxCaretPosition
	/// <summary>
	/// Fixed-position text box caret; it inherits the helper and the vertical cell handling of
	/// TextBoxCaretPosition.
	/// </summary>
	public class ExplicitTextBoxCaretPosition : TextBoxCaretPosition {
		readonly CYMENEX.IxriVik.Model.DocumentLogPosition logPosition;
		public ExplicitTextBoxCaretPosition(RichEditView view, CYMENEX.IxriVik.Model.PieceTable pieceTable, CYMENEX.IxriVik.Model.DocumentLogPosition logPosition, int preferredPageIndex)
			: base(view, pieceTable, preferredPageIndex) {
			// Clamps the request to the range from zero to the end of the model's active piece
			// table. With an end of 120, a request of 200 is stored as 120.
			this.logPosition = Algorithms.Max(CYMENEX.IxriVik.Model.DocumentLogPosition.Zero, Algorithms.Min(DocumentModel.ActivePieceTable.DocumentEndLogPosition, logPosition));
		}
		protected internal override CYMENEX.IxriVik.Model.DocumentLogPosition LogPosition { get { return this.logPosition; } }
		protected internal override CYMENEX.IxriVik.Model.DocumentLogPosition VirtualLogPosition { get { return this.logPosition; } }
		protected internal override CYMENEX.IxriVik.Model.CaretPositionType CaretPositionType { get { return CYMENEX.IxriVik.Model.CaretPositionType.BoxBounds; } }
		/// <summary>
		/// Returning false keeps the fixed caret from reusing the previous box bounds.
		/// </summary>
		protected internal override bool UpdatePositionTrySetUsePreviousBoxBounds(DocumentLayoutDetailsLevel detailsLevel) {
			return false;
		}
	}
	#endregion
}
