/*
 * Mouse handler strategy factory for the web control in which every factory method returns null.
 * It creates no general mouse strategy, and none for dragging floating objects or ranges, resizing
 * columns, rows or rectangular objects, or comments.
 */
using CYMENEX.SyvoRia.Mouse;
using CYMENEX.SyvoRia;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public class WebSpreadsheetMouseHandlerStrategyFactory : SpreadsheetMouseHandlerStrategyFactory {
        public override DragFloatingObjectManuallyMouseHandlerStateStrategy CreateDragFloatingObjectManuallyMouseHandlerStateStrategy(DragFloatingObjectManuallyMouseHandlerState state) {
            return null;
        }
        public override DragRangeManuallyMouseHandlerStateStrategy CreateDragRangeManuallyMouseHandlerStateStrategy(DragRangeManuallyMouseHandlerStateBase state) {
            return null;
        }
        /// <summary>
        /// Returning null here means the factory supplies no strategy for the mouse handler itself,
        /// not only for its individual states.
        /// </summary>
        public override SpreadsheetMouseHandlerStrategy CreateMouseHandlerStrategy(SpreadsheetMouseHandler mouseHandler) {
            return null;
        }
        public override ResizeColumnMouseHandlerStateStrategy CreateResizeColumnMouseHandlerStateStrategy(ContinueResizeColumnsMouseHandlerState state) {
            return null;
        }
        public override ResizeRowMouseHandlerStateStrategy CreateResizeRowMouseHandlerStateStrategy(ContinueResizeRowsMouseHandlerState state) {
            return null;
        }
        public override SpreadsheetRectangularObjectResizeMouseHandlerStateStrategy CreateSpreadsheetRectangularObjectResizeMouseHandlerStateStrategy(SpreadsheetRectangularObjectResizeMouseHandlerState state) {
            return null;
        }
        public override CommentMouseHandlerStateStrategy CreateCommentMouseHandlerStateStrategy(CommentMouseHandlerStateBase state) {
            return null;
        }
    }
}
