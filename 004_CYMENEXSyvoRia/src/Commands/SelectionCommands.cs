/*
 * Defines one small command class per selection action on the spreadsheet. Each class reports its
 * own SpreadsheetCommandId and implements ChangeSelection by calling one method of the inherited
 * Selection object, returning that method's bool unchanged. All other behaviour lives in the base
 * classes SpreadsheetSelectionCommand and SpreadsheetSelectionExpandCommand, including when
 * ChangeSelection runs and what its result leads to. The classes keep no state of their own.
 * Adding an action means adding another subclass with a new Id and a one-line ChangeSelection.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Internal;


namespace CYMENEX.SyvoRia.Commands {
    #region SelectionMoveActiveCellLeftCommand
    /// <summary>
    /// Moves the active cell left through MoveActiveCellLeft, a Selection method distinct from
    /// MoveLeft, which SelectionMoveLeftCommand below uses; the two are kept as separate commands
    /// with separate Ids.
    /// </summary>
    public class SelectionMoveActiveCellLeftCommand : SpreadsheetSelectionCommand {
        public SelectionMoveActiveCellLeftCommand(ISpreadsheetControl control)
            : base(control) {
        }
        /// <summary>
        /// Id ties the class to its SpreadsheetCommandId entry, and every class in this file
        /// returns a different entry, so the enum and the class must stay in step when a command is
        /// added or renamed.
        /// </summary>
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveActiveCellLeft; } }
        /// <summary>
        /// The bool from the Selection call is passed back as is; the command adds no check or side
        /// effect of its own around it.
        /// </summary>
        protected internal override bool ChangeSelection() {
            return Selection.MoveActiveCellLeft();
        }
    }
    #endregion

    #region SelectionMoveActiveCellRightCommand
    public class SelectionMoveActiveCellRightCommand : SpreadsheetSelectionCommand {
        public SelectionMoveActiveCellRightCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveActiveCellRight; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveActiveCellRight();
        }
    }
    #endregion

    #region SelectionMoveActiveCellToNextCornerCommand
    /// <summary>
    /// Delegates to MoveActiveCellToNextCorner; which corner counts as next is worked out inside
    /// Selection, not in this class.
    /// </summary>
    public class SelectionMoveActiveCellToNextCornerCommand : SpreadsheetSelectionCommand {
        public SelectionMoveActiveCellToNextCornerCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveActiveCellToNextCorner; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveActiveCellToNextCorner();
        }
    }
    #endregion

    #region SelectionMoveActiveCellUpCommand
    public class SelectionMoveActiveCellUpCommand : SpreadsheetSelectionCommand {
        public SelectionMoveActiveCellUpCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveActiveCellUp; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveActiveCellUp();
        }
    }
    #endregion

    #region SelectionMoveDownCommand
    /// <summary>
    /// Uses the plain MoveDown; this file has no MoveActiveCellDown command, so the only other
    /// downward command here is the data-edge variant below.
    /// </summary>
    public class SelectionMoveDownCommand : SpreadsheetSelectionCommand {
        public SelectionMoveDownCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveDown; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveDown();
        }
    }
    #endregion

    #region SelectionMoveDownToDataEdgeCommand
    /// <summary>
    /// Same shape as SelectionMoveDownCommand, but the destination comes from MoveDownToDataEdge,
    /// so where the move stops is decided entirely by that Selection method.
    /// </summary>
    public class SelectionMoveDownToDataEdgeCommand : SpreadsheetSelectionCommand {
        public SelectionMoveDownToDataEdgeCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveDownToDataEdge; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveDownToDataEdge();
        }
    }
    #endregion

    #region SelectionMoveLeftCommand
    /// <summary>
    /// Left, Right and Up each appear here in three forms, MoveActiveCell*, Move* and
    /// Move*ToDataEdge, each mapped to its own Id and its own Selection method.
    /// </summary>
    public class SelectionMoveLeftCommand : SpreadsheetSelectionCommand {
        public SelectionMoveLeftCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveLeft; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveLeft();
        }
    }
    #endregion

    #region SelectionMoveLeftToDataEdgeCommand
    public class SelectionMoveLeftToDataEdgeCommand : SpreadsheetSelectionCommand {
        public SelectionMoveLeftToDataEdgeCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveLeftToDataEdge; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveLeftToDataEdge();
        }
    }
    #endregion

    #region SelectionMoveRightCommand
    /// <summary>
    /// Mirror of SelectionMoveLeftCommand, forwarding to MoveRight with its own Id.
    /// </summary>
    public class SelectionMoveRightCommand : SpreadsheetSelectionCommand {
        public SelectionMoveRightCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveRight; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveRight();
        }
    }
    #endregion

    #region SelectionMoveRightToDataEdgeCommand
    public class SelectionMoveRightToDataEdgeCommand : SpreadsheetSelectionCommand {
        public SelectionMoveRightToDataEdgeCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveRightToDataEdge; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveRightToDataEdge();
        }
    }
    #endregion

    #region SelectionMoveToLastUsedCellCommand
    /// <summary>
    /// Moves to the cell that Selection reports as last used; the command itself keeps no record of
    /// used ranges.
    /// </summary>
    public class SelectionMoveToLastUsedCellCommand : SpreadsheetSelectionCommand {
        public SelectionMoveToLastUsedCellCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveToLastUsedCell; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveToLastUsedCell();
        }
    }
    #endregion

    #region SelectionMoveToLeftColumnCommand
    /// <summary>
    /// Calls MoveToLeftColumn on Selection; the column it lands in is chosen there.
    /// </summary>
    public class SelectionMoveToLeftColumnCommand : SpreadsheetSelectionCommand {
        public SelectionMoveToLeftColumnCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveToLeftColumn; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveToLeftColumn();
        }
    }
    #endregion

    #region SelectionMoveToTopLeftCellCommand
    public class SelectionMoveToTopLeftCellCommand : SpreadsheetSelectionCommand {
        public SelectionMoveToTopLeftCellCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveToTopLeftCell; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveToTopLeftCell();
        }
    }
    #endregion

    #region SelectionMoveUpCommand
    public class SelectionMoveUpCommand : SpreadsheetSelectionCommand {
        public SelectionMoveUpCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveUp; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveUp();
        }
    }
    #endregion

    #region SelectionMoveUpToDataEdgeCommand
    public class SelectionMoveUpToDataEdgeCommand : SpreadsheetSelectionCommand {
        public SelectionMoveUpToDataEdgeCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionMoveUpToDataEdge; } }
        protected internal override bool ChangeSelection() {
            return Selection.MoveUpToDataEdge();
        }
    }
    #endregion

    #region SelectActiveCellCommand
    /// <summary>
    /// Calls SelectActiveCell, so the resulting selection depends on where the active cell is at
    /// the moment the command executes.
    /// </summary>
    public class SelectActiveCellCommand : SpreadsheetSelectionCommand {
        public SelectActiveCellCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectActiveCell; } }
        protected internal override bool ChangeSelection() {
            return Selection.SelectActiveCell();
        }
    }
    #endregion

    #region SelectActiveColumnCommand
    /// <summary>
    /// Although the class is named for the active column, it calls SelectEntireColumns, so what
    /// gets selected is whatever that method covers for the current selection.
    /// </summary>
    public class SelectActiveColumnCommand : SpreadsheetSelectionCommand {
        public SelectActiveColumnCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectActiveColumn; } }
        protected internal override bool ChangeSelection() {
            return Selection.SelectEntireColumns();
        }
    }
    #endregion

    #region SelectActiveRowCommand
    /// <summary>
    /// Row counterpart of SelectActiveColumnCommand: it calls SelectEntireRows rather than a
    /// single-row method.
    /// </summary>
    public class SelectActiveRowCommand : SpreadsheetSelectionCommand {
        public SelectActiveRowCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectActiveRow; } }
        protected internal override bool ChangeSelection() {
            return Selection.SelectEntireRows();
        }
    }
    #endregion

    #region SelectAllCommand
    /// <summary>
    /// The only class in this file derived from SpreadsheetSelectionExpandCommand instead of
    /// SpreadsheetSelectionCommand.
    /// </summary>
    public class SelectAllCommand : SpreadsheetSelectionExpandCommand {
        public SelectAllCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectAll; } }
        protected internal override bool ChangeSelection() {
            return Selection.SelectAll();
        }
        /// <summary>
        /// Overridden with an empty body, so the base version of this step does not run for
        /// SelectAll; removing the override would restore the base behaviour.
        /// </summary>
        protected override void RecalculateLayoutEnsureActiveCellVisible() {
        }
    }
    #endregion

    #region SelectionNextRangeCommand
    /// <summary>
    /// Calls SelectNextActiveRange; SelectionPreviousRangeCommand below is its counterpart and
    /// calls SelectPreviousActiveRange.
    /// </summary>
    public class SelectionNextRangeCommand : SpreadsheetSelectionCommand {
        public SelectionNextRangeCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionNextRange; } }
        protected internal override bool ChangeSelection() {
            return Selection.SelectNextActiveRange();
        }
    }
    #endregion

    #region SelectionPreviousRangeCommand
    public class SelectionPreviousRangeCommand : SpreadsheetSelectionCommand {
        public SelectionPreviousRangeCommand(ISpreadsheetControl control)
            : base(control) {
        }
        public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.SelectionPreviousRange; } }
        protected internal override bool ChangeSelection() {
            // Returns the bool from SelectPreviousActiveRange unchanged, like every other
            // ChangeSelection in this file.
            return Selection.SelectPreviousActiveRange();
        }
    }
    #endregion
}
