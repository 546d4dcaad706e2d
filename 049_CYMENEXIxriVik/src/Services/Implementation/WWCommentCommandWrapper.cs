/*
 * Wraps rich-edit commands so each one acts on both the main editor and an inner comment control,
 * with each class adding only the step its command needs on top of its shared base. Property
 * setters for drop position, data object and bookmark name push one value to both the main Command
 * and the CommentCommand, while getters read only the main Command. Table commands read the
 * comment history size before running and pass it to CopyTablePropertiesFromCommentControl
 * afterwards. Keyboard and protection commands detach the comment control's events before the run
 * and reattach them once it returns.
 */
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.Utils.Commands;
namespace CYMENEX.IxriVik.Services.Implementation
{
    public class RichEditCommentShowTablePropertiesFormCommandBase : RichEditCommentSharedCommand
    {
        public RichEditCommentShowTablePropertiesFormCommandBase(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service)
        {
        }
        public override void Execute()
        {
            // The count is read before CommentCommandExecute, so it gives the history size as it
            // stood before anything the run adds; for example, 5 items before a run that adds 2
            // passes 5, not 7.
            int historyCount = CommentDocumentModel.History.Items.Count;
            CommentCommandExecute();
            CopyTablePropertiesFromCommentControl(historyCount);
        }
    }
    /// <summary>
    /// Only forwards its constructor arguments to the base and adds no members of its own.
    /// </summary>
    public class RichEditWithCommentsChangeTableCellsBorderAndShadingCommandBase : RichEditWithCommentsSharedCommand
    {
        public RichEditWithCommentsChangeTableCellsBorderAndShadingCommandBase(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service)
        {
        }
    }
    public class RichEditWithCommentsChangeTableStyleCommand : RichEditWithCommentsSharedCommand
    {
        public RichEditWithCommentsChangeTableStyleCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service)
        {
        }
        protected internal override void CommentCommandForceExecute(ICommandUIState state)
        {
            // Read before BeginUpdate and before the style copy, so it precedes every history item
            // this method and the base run can add.
            int historyCount = CommentDocumentModel.History.Items.Count;
            CommentDocumentModel.BeginUpdate();
            try
            {
                // Table styles are copied between the comment and main models' collections inside
                // the update block, before the base command runs, and the finally block ends the
                // update even if either step throws.
                DocumentModelCopyCommand.CopyStylesCore(CommentDocumentModel.TableStyles, MainDocumentModel.TableStyles, true);
                base.CommentCommandForceExecute(state);
            }
            finally
            {
                CommentDocumentModel.EndUpdate();
            }
            // Runs after EndUpdate, so the comment model's update block is closed before table
            // properties are copied from the comment control.
            CopyTablePropertiesFromCommentControl(historyCount);
        }
    }
    public class RichEditWithCommentsToggleRowColumnCommandBase : RichEditWithCommentsSharedCommand
    {
        public RichEditWithCommentsToggleRowColumnCommandBase(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service)
        {
        }
    }
    public class RichEditWithCommentsProtectUnprotectDocumentCommandBase : RichEditWithCommentsSharedCommand
    {
        public RichEditWithCommentsProtectUnprotectDocumentCommandBase(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service)
        {
        }
        public override void Execute()
        {
            // The comment control's events stay detached while the history item is added and the
            // command runs, and are reattached only after CommandExecute returns.
            UnsubscribeCommentControlEvents();
            AddReadOnlyPropertyChangedHistoryItem();
            CommandExecute();
            SubscribeCommentControlEvents();
        }
        /// <summary>
        /// Adds the item only when the main model's active piece table is a comment. The item is
        /// built on the comment model's active piece table and goes into the comment model's
        /// history.
        /// </summary>
        void AddReadOnlyPropertyChangedHistoryItem()
        {
            if (!MainDocumentModel.ActivePieceTable.IsComment)
                return;
            ReadOnlyPropertyChangedHistoryItem historyItem = new ReadOnlyPropertyChangedHistoryItem(CommentDocumentModel.ActivePieceTable);
            CommentDocumentModel.History.Add(historyItem);
        }
    }
    public class RichEditWithCommentsSomeKeyboardCommandBase : RichEditWithCommentsSharedCommand
    {
        public RichEditWithCommentsSomeKeyboardCommandBase(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service)
        {
        }
        public override void Execute()
        {
            // Only the main Command is executed here, and the comment control's event handlers are
            // not subscribed while it runs.
            UnsubscribeCommentControlEvents();
            Command.Execute();
            SubscribeCommentControlEvents();
        }
    }
    public class RichEditWithCommentsDragCopyContentCommandBase : RichEditWithCommentsSharedCommand, IDragMoveContentCommand
    {
        public RichEditWithCommentsDragCopyContentCommandBase(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service)
        {
        }
        /// <summary>
        /// The main command gets the position unchanged and the comment command gets it converted
        /// by CalculateCommentCommandPosition; the getter reports only the main command's value.
        /// </summary>
        public DocumentModelPosition Position { get { return ((IDragMoveContentCommand)Command).Position; } set { ((IDragMoveContentCommand)Command).Position = value; ((IDragMoveContentCommand)CommentCommand).Position = CalculateCommentCommandPosition(value); } }
    }
    public class RichEditWithCommentsDragCopyExternalContentCommand : RichEditWithCommentsSharedCommand, IDragCopyExternalContentCommand
    {
        public RichEditWithCommentsDragCopyExternalContentCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service)
        {
        }
        /// <summary>
        /// The same data object is handed to both commands without conversion, unlike the position
        /// below.
        /// </summary>
        public Portable.Input.IPortableDataObject DataObject { get { return ((IDragCopyExternalContentCommand)Command).DataObject; } set { ((IDragCopyExternalContentCommand)Command).DataObject = value; ((IDragCopyExternalContentCommand)CommentCommand).DataObject = value; } }
        /// <summary>
        /// Both commands are reached through IDragMoveContentCommand; as in the drag-copy wrapper,
        /// only the comment command's position goes through CalculateCommentCommandPosition.
        /// </summary>
        public DocumentModelPosition Position { get { return ((IDragMoveContentCommand)Command).Position; } set { ((IDragMoveContentCommand)Command).Position = value; ((IDragMoveContentCommand)CommentCommand).Position = CalculateCommentCommandPosition(value); } }
    }
    public class RichEditWithCommentsCreateBookmarkCommand : RichEditWithCommentsSharedCommand, ICreateBookmarkCommand
    {
        public RichEditWithCommentsCreateBookmarkCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service)
        {
        }
        /// <summary>
        /// The same name is written to both commands so they create matching bookmarks; reading
        /// returns the main command's name.
        /// </summary>
        public string BookmarkName { get { return ((ICreateBookmarkCommand)Command).BookmarkName; } set { ((ICreateBookmarkCommand)Command).BookmarkName = value; ((ICreateBookmarkCommand)CommentCommand).BookmarkName = value; } }
    }
    public class RichEditCommentCreateBookmarkCommand : RichEditCommentSharedCommand, ICreateBookmarkCommand
    {
        public RichEditCommentCreateBookmarkCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service)
        {
        }
        /// <summary>
        /// Same dual write as the wrapper above, but built on the comment-shared base instead.
        /// </summary>
        public string BookmarkName { get { return ((ICreateBookmarkCommand)Command).BookmarkName; } set { ((ICreateBookmarkCommand)Command).BookmarkName = value; ((ICreateBookmarkCommand)CommentCommand).BookmarkName = value; } }
    }
    public class RichEditCommentBackSpaceKeyCommand : RichEditCommentSharedCommand
    {
        public RichEditCommentBackSpaceKeyCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service)
        {
        }
        /// <summary>
        /// With an empty comment selection the base decides the state; any selected text, such as a
        /// length of 3, disables backspace outright without consulting the base.
        /// </summary>
        public override void UpdateUIState(ICommandUIState state)
        {
            if (CommentDocumentModel.Selection.Length == 0)
                base.UpdateUIState(state);
            else
                state.Enabled = false;
        }
    }
}
