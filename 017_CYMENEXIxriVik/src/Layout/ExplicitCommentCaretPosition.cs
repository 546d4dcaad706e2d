using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.Utils;


namespace CYMENEX.IxriVik.Layout {
	/// <summary>
	/// Caret position pinned to an explicit log position. The position is clamped to the range from
	/// zero to the end of the active piece table; for example, a negative input becomes zero. It
	/// always reports box-bounds positioning, and it never falls back to the previous box's bounds.
	/// </summary>
	public class ExplicitCommentCaretPosition : CommentCaretPosition {
		readonly DocumentLogPosition logPosition;
		public ExplicitCommentCaretPosition(RichEditView view, DocumentLogPosition logPosition, int preferredPageIndex, PieceTable pieceTable)
			: base(view, preferredPageIndex, pieceTable) {
			this.logPosition = Algorithms.Max(DocumentLogPosition.Zero, Algorithms.Min(DocumentModel.ActivePieceTable.DocumentEndLogPosition, logPosition));
		}
		protected internal override DocumentLogPosition LogPosition { get { return logPosition; } }
		protected internal override DocumentLogPosition VirtualLogPosition { get { return logPosition; } }
		protected internal override CaretPositionType CaretPositionType { get { return CaretPositionType.BoxBounds; } }
		protected internal override bool UpdatePositionTrySetUsePreviousBoxBounds(DocumentLayoutDetailsLevel detailsLevel) {
			return false;
		}
	}
}
