/*
 * Pairs two commands built from the same command id, one bound to the main rich edit control and
 * one to the inner comment control, so that one action can be applied to both documents. The
 * constructor asks the factory service for both commands, and derived commands run them through
 * the Execute and ForceExecute helpers. Derived commands bracket those runs with
 * UnsubscribeCommentControlEvents and SubscribeCommentControlEvents, which keeps the comment
 * control's reviewing-pane and selection-changed events quiet while both sides change. Selection
 * syncing and table property copying go through a new RichEditCommentCommandHelper on each call.
 * The UI state is the main command's state, narrowed by the comment command's state when the
 * active piece table is a comment.
 */
namespace CYMENEX.IxriVik.Services.Implementation
{
    #region using
    using CYMENEX.Utils.Commands;
    using CYMENEX.IxriVik.Commands;
    using CYMENEX.IxriVik.ConditionalFormatting;
    using CYMENEX.IxriVik.Localization;
    using CYMENEX.IxriVik.Model;
    using CYMENEX.IxriVik.Services;
    #endregion
    abstract public class RichEditCommentBaseCommand : RichEditCommand
    {
        /// <summary>
        /// Built against the comment control from the same command id as the main command.
        /// </summary>
        readonly RichEditCommand commentCommand;
        readonly RichEditCommand command;
        readonly InnerCommentControl commentControl;
        readonly RichEditControl control;
        protected RichEditCommentBaseCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service) : base(control)
        {
            this.commentControl = commentControl;
            this.control = control;
            // Both commands come from the same service and id, so they differ only in the control
            // they act on.
            this.commentCommand = CreateCommandCore(commandId, commentControl, service);
            this.command = CreateCommandCore(commandId, control, service);
        }
        protected internal RichEditCommand CommentCommand { get { return commentCommand; } }
        protected internal RichEditCommand Command { get { return command; } }
        protected InnerCommentControl CommentControl { get { return commentControl; } }
        protected RichEditControl MainControl { get { return control; } }
        protected DocumentModel MainDocumentModel { get { return MainControl.ActiveView.DocumentModel; } }
        protected DocumentModel CommentDocumentModel { get { return CommentControl.DocumentModel; } }
        /// <summary>
        /// The wrapper reports the main command's id, so it can stand in for that command wherever
        /// the id is looked up.
        /// </summary>
        public override RichEditCommandId Id { get { return Command.Id; } }

        RichEditCommand CreateCommandCore(RichEditCommandId commandId, IRichEditControl control, IRichEditAndReviewingPaneCommandFactoryService service)
        {
            return service.CreateCommand(commandId, control);
        }
        /// <summary>
        /// Pane events are unsubscribed before the selection event is locked, and
        /// SubscribeCommentControlEvents undoes these in reverse order, so callers should pair the
        /// two calls around any change.
        /// </summary>
        protected internal virtual void UnsubscribeCommentControlEvents()
        {
            CommentControl.UnsubscribeShowReviewingPaneEvents();
            CommentControl.LockSelectionChangedEvent();
        }
        protected internal virtual void SubscribeCommentControlEvents()
        {
            CommentControl.UnlockSelectionChangedEvent();
            CommentControl.SubscribeShowReviewingPaneEvents();
        }
        protected internal virtual void CommandForceExecute(ICommandUIState state)
        {
            Command.ForceExecute(state);
        }
        protected internal virtual void CommentCommandForceExecute(ICommandUIState state)
        {
            CommentCommand.ForceExecute(state);
        }
        protected internal virtual void CommandExecute()
        {
            Command.Execute();
        }
        protected internal virtual void CommentCommandExecute()
        {
            CommentCommand.Execute();
        }
        protected internal virtual void SetSelectionInCommentControl()
        {
            // The helper is created for each call and keeps nothing between calls.
            RichEditCommentCommandHelper helper = new RichEditCommentCommandHelper(CommentControl, MainControl);
            helper.SetSelectionInCommentControl();
        }
        protected internal virtual void UpdateSelectionInCommentControl()
        {
            RichEditCommentCommandHelper helper = new RichEditCommentCommandHelper(CommentControl, MainControl);
            helper.UpdateSelectionInCommentControl();
        }
        protected internal virtual void SetSelection()
        {
            RichEditCommentCommandHelper helper = new RichEditCommentCommandHelper(CommentControl, MainControl);
            helper.SetSelection();
        }
        /// <summary>
        /// oldHistoryItemCount is the history count the caller captured before running its command.
        /// Table properties are copied only when the helper reports that the history has changed
        /// since then.
        /// </summary>
        protected internal void CopyTablePropertiesFromCommentControl(int oldHistoryItemCount)
        {
            RichEditCommentCommandHelper helper = new RichEditCommentCommandHelper(CommentControl, MainControl);
            if (helper.HistoryIsChanged(oldHistoryItemCount))
                helper.CopyTablePropertiesFromCommentControl();
        }
        /// <summary>
        /// When the comment command cannot execute, the selection is synced here and the method
        /// returns true, so callers skip their own update after running the comment command. When
        /// it returns false, the caller must do that update itself.
        /// </summary>
        protected internal virtual bool SelectionInCommentControlIsUpdated()
        {
            if (!CommentCommand.CanExecute())
            {
                UpdateSelectionInCommentControl();
                return true;
            }
            return false;
        }
        /// <summary>
        /// The state is narrowed with AND. For example, if the main state is enabled and the
        /// comment state is disabled, the result is disabled. Outside a comment, the main command
        /// alone decides the state.
        /// </summary>
        public override void UpdateUIState(ICommandUIState state)
        {
            Command.UpdateUIState(state);
            if (MainDocumentModel.ActivePieceTable.IsComment)
            {
                ICommandUIState commentState = CommentCommand.CreateDefaultCommandUIState();
                CommentCommand.UpdateUIState(commentState);
                state.Enabled = state.Enabled && commentState.Enabled;
                state.Visible = state.Visible && commentState.Visible;
            }
        }
        /// <summary>
        /// Returns true when the main and comment history counts differ. An open transaction on the
        /// comment model that already holds items counts as one extra entry. For example, a main
        /// count of 5 and a comment count of 4 with a non-empty open transaction gives 4 + 1 = 5,
        /// so the result is false.
        /// </summary>
        protected bool CanAddFakeHistoryItemInCommentControl()
        {
            int addItem = 0;
            if (this.CommentDocumentModel.History.TransactionLevel > 0 && this.CommentDocumentModel.History.Transaction != null && this.CommentDocumentModel.History.Transaction.Items.Count > 0)
                addItem = 1;
            return this.MainControl.InnerControl.DocumentModel.History.Count != this.CommentDocumentModel.History.Count + addItem;
        }
    }
}
