/*
 * Runs a command on the main control and, when the main document's active piece table is a
 * comment, the same command on the comment control, keeping the two views in step. Comment-control
 * events are suppressed for the whole run and restored afterwards. Outside a comment, an entry may
 * be added to the comment document's history so its count keeps pace with the main document's
 * history. The class can also map a log position in the main document to the matching position in
 * the comment control's document. FakeHistoryItem is a history entry whose undo and redo change
 * nothing.
 */
namespace CYMENEX.IxriVik.Services.Implementation
{
    using System.Runtime.CompilerServices;
    using CYMENEX.Utils.Commands;
    using CYMENEX.IxriVik.Commands;
    using CYMENEX.IxriVik.Commands.Internal;
    using CYMENEX.IxriVik.Localization;
    using CYMENEX.IxriVik.Model;
    using CYMENEX.IxriVik.Model.History;
    using CYMENEX.IxriVik.Services;
    using CYMENEX.Utils;
    using CYMENEX.Office.Services;
    using CYMENEX.Office.Localization;
    using CYMENEX.Office.History;
    using CYMENEX.Office.Internal;
    using CYMENEX.IxriVik.Commands.Internal.StateProviders;
    using CYMENEX.IxriVik.Forms;
    public class RichEditWithCommentsSharedCommand : RichEditCommentBaseCommand
    {
        public RichEditWithCommentsSharedCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service) : base(commentControl, control, commandId, service) { }
        public override IxriVikStringId DescriptionStringId { get { return Command.DescriptionStringId; } }
        public override IxriVikStringId MenuCaptionStringId { get { return Command.MenuCaptionStringId; } }
        public override string ImageName { get { return Command.ImageName; } }
        /// <summary>
        /// Unlike Execute, this runs without a CanExecute check. needUpdate is read before the
        /// comment command runs because SelectionInCommentControlIsUpdated syncs the selection
        /// itself when the comment command cannot run. Otherwise the selection is synced after the
        /// comment command runs.
        /// </summary>
        public override void ForceExecute(ICommandUIState state)
        {
            UnsubscribeCommentControlEvents();
            CommandForceExecute(state);
            if (MainDocumentModel.ActivePieceTable.IsComment)
            {
                bool needUpdate = SelectionInCommentControlIsUpdated();
                CommentCommandForceExecute(state);
                if (!needUpdate)
                {
                    UpdateSelectionInCommentControl();
                }
            }
            else if (this.CanAddFakeHistoryItemInCommentControl())
                InnerCommentControl.AddFakeHistoryItemInCommentControl(this.CommentDocumentModel, this.MainControl.InnerControl.DocumentModel);
            SubscribeCommentControlEvents();
        }
        /// <summary>
        /// Kept empty. The UI state comes from the inherited UpdateUIState, which queries both
        /// wrapped commands.
        /// </summary>
        protected override void UpdateUIStateCore(ICommandUIState state)
        {
        }
        public override ICommandUIState CreateDefaultCommandUIState()
        {
            // The default state comes from the main command, so it matches what that command
            // expects to fill in.
            return this.Command.CreateDefaultCommandUIState();
        }
        protected RichEditCommand CreateCommandCore(RichEditCommandId commandId, IRichEditControl control, RichEditCommandFactoryService service)
        {
            // Looks the command up in the given service's repository, with a constructor lookup
            // that returns null.
            return service.CommandRepository.GetCommand(commandId, control, () => { return null; });
        }
        public override void Execute()
        {
            // Events are unsubscribed before CanExecute is checked and resubscribed even when
            // nothing runs.
            UnsubscribeCommentControlEvents();
            if (CanExecute())
            {
                CommandExecute();
                if (MainDocumentModel.ActivePieceTable.IsComment)
                {
                    bool needUpdate = SelectionInCommentControlIsUpdated();
                    CommentCommandExecute();
                    if (!needUpdate)
                    {
                        UpdateSelectionInCommentControl();
                    }
                }
                else if (this.CanAddFakeHistoryItemInCommentControl())
                    InnerCommentControl.AddFakeHistoryItemInCommentControl(this.CommentDocumentModel, this.MainControl.InnerControl.DocumentModel);
            }
            SubscribeCommentControlEvents();
        }
        /// <summary>
        /// Builds a position on the comment document's active piece table. Update is called after
        /// the log position is set so the position's other fields follow it.
        /// </summary>
        protected virtual DocumentModelPosition CalculateCommentCommandPosition(DocumentModelPosition position)
        {
            DocumentModelPosition commentDocumentModelPosition = new DocumentModelPosition(this.CommentDocumentModel.ActivePieceTable);
            commentDocumentModelPosition.LogPosition = CalculateCommentCommandLogPosition(position.LogPosition);
            commentDocumentModelPosition.Update();
            return commentDocumentModelPosition;
        }
        DocumentLogPosition CalculateCommentCommandLogPosition(DocumentLogPosition logPosition)
        {
            // Only a CommentCaretPosition is mapped. Any other caret position yields
            // DocumentLogPosition.Zero.
            IxriVik.Layout.CommentCaretPosition commentCaretPosition = ((RichEditControl)this.Control).ActiveView.CaretPosition as IxriVik.Layout.CommentCaretPosition;
            if (commentCaretPosition != null)
            {
                Comment comment = this.Control.InnerControl.GetCommentViewInfoFromCaretPosition(commentCaretPosition).Comment;
                ReviewingPaneCommentCreator commentCreator = new ReviewingPaneCommentCreator(CommentControl.IdProvider, this.CommentDocumentModel, CommentControl.Controller);
                int addLogPosition = logPosition - DocumentLogPosition.Zero;
                // The offset of logPosition from zero is added to the comment's start in the
                // comment document. For example, an offset of 7 and a comment starting at 120 give
                // 127.
                return commentCreator.CalculateStartLogPositionCore(comment, false) + addLogPosition;
            }
            return DocumentLogPosition.Zero;
        }
    }

    /// <summary>
    /// Undo and redo of this item leave the document as it is, while it still counts as a history
    /// item.
    /// </summary>
    public class FakeHistoryItem : RichEditHistoryItem
    {
        public FakeHistoryItem(PieceTable pieceTable) : base(pieceTable) { }
        protected override void UndoCore()
        {
            //nothing to undo
        }
        protected override void RedoCore()
        {
            //nothing to redo
        }
    }
}
