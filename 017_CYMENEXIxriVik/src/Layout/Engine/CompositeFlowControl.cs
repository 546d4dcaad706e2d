/*
 * Decides whether any registered flow controller wants layout rolled back to an earlier row, and
 * performs that rollback. CompositeFlowControl builds a FlowControlCheckPosition at the last row
 * of the current column and consults the controllers in registration order. Each accepted
 * FlowControlRollbackPosition becomes the check position for the next controller, so later
 * controllers can push the rollback point further back. The controller that produced the last
 * accepted position performs the Rollback. A rollback position either names a concrete target
 * (page, column, row index, model and formatter positions) or is a bare marker for cancel or
 * column-balancing abort.
 */
namespace CYMENEX.IxriVik.Layout.Engine {
    using System;
    using CYMENEX.Utils;
    using System.Collections.Generic;
    using CYMENEX.IxriVik.Layout;
    using CYMENEX.IxriVik.Layout.TableLayout;
    using CYMENEX.IxriVik.Model;

    public class CompositeFlowControl {
        readonly ParagraphFormatter paragraphFormatter;
        /// <summary>
        /// Registration order is the order in which Apply consults the controllers. Each controller
        /// checks the position produced by the ones before it.
        /// </summary>
        readonly List<FlowControlBaseController> flowControllers = new List<FlowControlBaseController>();

        public CompositeFlowControl(ParagraphFormatter formatter) {
            Guard.ArgumentNotNull(formatter, "formatter");
            this.paragraphFormatter = formatter;
        }

        /// <summary>
        /// True when the document's compatibility mode value is 14 or lower. In that case Apply
        /// also gives up when the column's last position is marked as an orphaned floating object
        /// caused by flow control.
        /// </summary>
        bool UseWord2010Behavior { get { return (int)paragraphFormatter.DocumentModel.CompatibilitySettings.CompatibilityMode <= 14; } }

        public void RegisterFlowController(FlowControlBaseController controller) {
            this.flowControllers.Add(controller);
        }
        /// <summary>
        /// Returns null when nothing is registered, flow controls are disallowed, the position
        /// cannot be checked, no controller applies, or an accepted cancel stops the pass. Returns
        /// an abort result as soon as any controller asks to abort column balancing, even if an
        /// earlier controller already chose a rollback. Otherwise returns the Rollback result of
        /// the last controller that gave a non-cancelled position.
        /// </summary>
        public InnerParagraphFormatResult Apply() {
            int flowControllerCount = flowControllers.Count;
            if(flowControllerCount == 0 || !paragraphFormatter.Controller.FlowControlsAllowed)
                return null;
            if(UseWord2010Behavior && paragraphFormatter.ColumnController.PageLastPosition.Type == PageLastPositionType.OrphanedFloatingObjectDueFlowControl)
                return null;
            // LastRowIndex is -1 when the current column has no rows, and CanCheck then rejects
            // the position.
            FlowControlCheckPosition position = FlowControlCheckPosition.Create(paragraphFormatter.Controller.RowsController);
            if(!CanCheck(position))
                return null;
            FlowControlRollbackPosition newRollbackPosition = null;
            FlowControlBaseController rollbackFlowControl = null;

            for(int i = 0; i < flowControllerCount; i++) {
                FlowControlRollbackPosition controllerNewRollbackPosition = flowControllers[i].ShouldApply(position);
                if(controllerNewRollbackPosition == null)
                    continue;
                if(controllerNewRollbackPosition.ShouldAbortColumnBalancing)
                    return InnerParagraphFormatResult.AbortColumnBalancing();
                // A cancel ends the pass only if an earlier controller has already chosen a
                // rollback and that controller accepts it through CanCancel. A cancel seen before
                // any rollback, or a refused cancel, is skipped.
                if(controllerNewRollbackPosition.Canceled) {
                    if(CanCancel(rollbackFlowControl, newRollbackPosition))
                        return null;
                    continue;
                }

                rollbackFlowControl = flowControllers[i];
                newRollbackPosition = controllerNewRollbackPosition;
                // Example: a rollback to row 3 yields a check position with LastRowIndex 2, so the
                // next controller inspects the rows before the rollback point.
                position = FlowControlCheckPosition.FromRollbackPosition(controllerNewRollbackPosition);
                // A rollback to row 0 leaves no earlier row in that column, so the chain stops and
                // the current choice is used.
                if(position.LastRowIndex < 0)
                    break;
            }

            // Both are assigned together in the loop, so either both are set or neither is.
            if(rollbackFlowControl != null && newRollbackPosition != null)
                return rollbackFlowControl.Rollback(newRollbackPosition);
            return null;
        }

        /// <summary>
        /// Returns false while no rollback has been chosen, so a cancel from the first applying
        /// controller never ends the pass.
        /// </summary>
        bool CanCancel(FlowControlBaseController flowControl, FlowControlRollbackPosition position) {
            if(flowControl == null || position == null)
                return false;
            return flowControl.CanCancel(position);
        }

        /// <summary>
        /// Rejects an empty column and a last row that contains an explicit column or page break.
        /// </summary>
        bool CanCheck(FlowControlCheckPosition position) {
            if(position.LastRowIndex < 0)
                return false;
            Row lastRow = position.Column.Rows[position.LastRowIndex];
            return !lastRow.ContainsColumnBreak && !lastRow.ContainsPageBreak;
        }
    }

    /// <summary>
    /// Read-only snapshot given to ShouldApply: page, column, paragraph, index of the last row to
    /// inspect, and table-cell context. It is built only through Create or FromRollbackPosition.
    /// </summary>
    public class FlowControlCheckPosition {
        FlowControlCheckPosition() { }

        public Page Page { get; private set; }
        public Column Column { get; private set; }
        public Paragraph Paragraph { get; private set; }
        public bool IsFirstParagraphRow { get; private set; }
        public int LastRowIndex { get; private set; }
        public TableCellViewInfo CellViewInfo { get; private set; }
        public bool IsInsideTable { get { return CellViewInfo != null; } }
        public bool ContainsOrphanedObject { get; private set; }

        public static FlowControlCheckPosition Create(RowsController controller) {
            FlowControlCheckPosition result = new FlowControlCheckPosition();
            // The page defaults to the last layout page. When the current row is inside a table
            // cell, it is replaced by the page index that the table view info records.
            PageCollection pages = controller.Context.DocumentLayout.Pages;
            result.Page = pages.Last;
            result.Column = controller.CurrentColumn;
            result.Paragraph = controller.Paragraph;
            // Equals -1 for an empty column; IsFirstParagraphRow then keeps its default of false.
            result.LastRowIndex = result.Column.Rows.Count - 1;
            if(result.LastRowIndex >= 0)
                result.IsFirstParagraphRow = result.Column.Rows[result.LastRowIndex].IsLastParagraphRow;
            TableCellViewInfo cellViewInfo = controller.CurrentRow.GetCellViewInfo();
            result.CellViewInfo = cellViewInfo;
            if(cellViewInfo != null)
                result.Page = pages[cellViewInfo.TableViewInfo.PageIndex];
            // Only FromRollbackPosition can carry a true value here.
            result.ContainsOrphanedObject = false;
            return result;
        }

        public static FlowControlCheckPosition FromRollbackPosition(FlowControlRollbackPosition position) {
            FlowControlCheckPosition result = new FlowControlCheckPosition();
            result.Page = position.RollbackPage;
            result.Column = position.RollbackColumn;
            result.Paragraph = position.RollbackModelPosition.Paragraph;
            result.IsFirstParagraphRow = position.RollbackFromParagraphStart;
            // The row at RollbackRowIndex is the first row being moved, so checking continues from
            // the row just before it.
            result.LastRowIndex = position.RollbackRowIndex - 1;
            result.CellViewInfo = position.CellViewInfo;
            result.ContainsOrphanedObject = position.ContainsOrphanedObject;
            return result;
        }
    }

    /// <summary>
    /// Result of a controller's ShouldApply. Create builds a concrete rollback target. Cancel and
    /// AbortColumnBalancing build markers whose page, column and positions stay null, so callers
    /// must test the flags before using the location.
    /// </summary>
    public class FlowControlRollbackPosition {
        FlowControlRollbackPosition() { }

        public Page RollbackPage { get; private set; }
        public Column RollbackColumn { get; private set; }
        public int RollbackRowIndex { get; private set; }
        public DocumentModelPosition RollbackModelPosition { get; private set; }
        public FormatterPosition RollbackFormatterPosition { get; private set; }
        public bool RollbackFromParagraphStart { get; private set; }
        public TableCellViewInfo CellViewInfo { get; private set; }
        public bool IsInsideTable { get { return CellViewInfo != null; } }
        /// <summary>
        /// These flags are settable after construction by whichever controller builds the position;
        /// Apply reads ShouldAbortColumnBalancing before anything else.
        /// </summary>
        public bool ContainsOrphanedObject { get; set; }
        public bool ShouldMoveToNextPage { get; set; }
        public bool ShouldAbortColumnBalancing { get; set; }
        public bool ForceRestartNestedTable { get; set; }
        public bool Canceled { get; private set; }

        public static FlowControlRollbackPosition AbortColumnBalancing() {
            return new FlowControlRollbackPosition() { ShouldAbortColumnBalancing = true };
        }

        /// <summary>
        /// rowIndex must be a valid index into column.Rows. When that row starts its paragraph, the
        /// model position is the paragraph start and the formatter position is the paragraph's
        /// first run at offsets 0, 0. Otherwise both positions come from the row's own first
        /// position, so re-layout resumes mid-paragraph.
        /// </summary>
        public static FlowControlRollbackPosition Create(PieceTable pieceTable, Page page, Column column, int rowIndex) {
            Row row = column.Rows[rowIndex];
            FlowControlRollbackPosition result = new FlowControlRollbackPosition();
            result.RollbackPage = page;
            result.RollbackColumn = column;
            result.RollbackRowIndex = rowIndex;
            result.RollbackFromParagraphStart = row.IsFirstParagraphRow;
            result.CellViewInfo = row.GetCellViewInfo();
            if(result.RollbackFromParagraphStart) {
                result.RollbackModelPosition = DocumentModelPosition.FromParagraphStart(pieceTable, row.Paragraph.Index);
                result.RollbackFormatterPosition = new FormatterPosition(row.Paragraph.FirstRunIndex, 0, 0);
            } else {
                result.RollbackModelPosition = row.GetFirstPosition(pieceTable);
                result.RollbackFormatterPosition = row.GetFirstFormatterPosition();
            }
            return result;
        }

        public static FlowControlRollbackPosition Cancel() {
            return new FlowControlRollbackPosition() { Canceled = true };
        }
    }
}
