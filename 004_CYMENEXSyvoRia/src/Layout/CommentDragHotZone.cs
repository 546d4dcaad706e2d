/*
 * Turns a press on a comment box into a comment drag: activation first selects the comment by its
 * index on the box's worksheet, then stores the box in the hit-test result and switches the mouse
 * handler to a drag state built from that result at the physical point.
 */
using CYMENEX.Office.Internal;
using CYMENEX.Portable.Input;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Mouse;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Layout {
    public class CommentDragHotZone : CommentHotZoneBase {
        private readonly IDpiProvider dpiProvider;

        public CommentDragHotZone(CommentBox box, IGestureStateIndicator gestureStateIndicator,
                                  IDpiProvider dpiProvider) : base(box, gestureStateIndicator) {
            this.dpiProvider = dpiProvider;
        }

        public override IPortableCursor Cursor {
            // The cursor is loaded anew on every get, with the DPI provider passed in.
            get { return SpreadsheetCursors.LoadCursor(SpreadsheetCursorType.DragRange, dpiProvider); }
        }

        public override void Activate(SpreadsheetMouseHandler handler, SpreadsheetHitTestResult result) {
            SelectComment();

            result.CommentBox = Box;
            MouseHandlerState newState = handler.CreateCommentDragState(result);
            handler.SwitchStateCore(newState, result.PhysicalPoint);
        }

        private void SelectComment() {
            int commentIndex = Box.GetCommentIndex();
            Box.Worksheet.Selection.SelectComment(commentIndex);
        }

        public override void Visit(IHotZoneVisitor visitor) {
            visitor.Visit(this);
        }
    }
}
