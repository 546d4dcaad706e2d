/*
 * Mouse state for dragging a comment box. It shows the drag-range cursor and draws feedback
 * shifted by the pointer offset. On commit it moves the comment on the active sheet by that same
 * offset.
 */
using System.Drawing;
using CYMENEX.Portable.Input;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Layout.Engine;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Mouse {
	#region CommentDragMouseHandlerState
	public class CommentDragMouseHandlerState : CommentMouseHandlerStateBase {
		public CommentDragMouseHandlerState(SpreadsheetMouseHandler mouseHandler, SpreadsheetHitTestResult hitTestResult)
			: base(mouseHandler, hitTestResult) {
		}
		protected internal override IPortableCursor CalculateMouseCursor() {
			return SpreadsheetCursors.LoadCursor(SpreadsheetCursorType.DragRange, Control.InnerControl.Owner);
		}
		protected internal override Rectangle CalculateVisualFeedbackBounds(Rectangle originalBounds, int offsetX, int offsetY) {
			// Rectangle is a struct, so only the local copy moves. For example, bounds at (10,20)
			// with offset (5,-3) are returned at (15,17).
			originalBounds.Offset(offsetX, offsetY);
			return originalBounds;
		}
		protected internal override void CommitChanges(Point point) {
			// The move is bracketed by BeginUpdate and EndUpdate. EndUpdate sits in finally, so it
			// runs even if MoveComment throws.
			Control.BeginUpdate();
			try {
				// The point argument is ignored; the offset comes from StartPoint and
				// CurrentPoint. For example, start (100,50) and current (130,40) move the comment
				// by (30,-10).
				int offsetX = CurrentPoint.X - StartPoint.X;
				int offsetY = CurrentPoint.Y - StartPoint.Y;

				int commentIndex = Box.GetCommentIndex();
				DocumentModel.ActiveSheet.MoveComment(commentIndex, offsetX, offsetY);
			}
			finally {
				Control.EndUpdate();
			}
		}
	}
	#endregion
}
