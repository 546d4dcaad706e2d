/*
 * Wraps the rich edit insert-text, insert-symbol, paste and undo/redo commands so each one drives
 * two commands at once: the one returned by CommentCommand and the one returned by Command.
 * Property setters copy each value into CommentCommand first and then into Command. Getters read
 * from Command alone, so the two sides stay in step only while values are set through these
 * wrappers. The undo/redo base detaches the comment control's events before both commands run and
 * reattaches them afterwards.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Utils;
using System.Globalization;

namespace CYMENEX.IxriVik.Services.Implementation {
    #region #RichEditWithCommentsInsertTextCommand
    /// <summary>
    /// Any property set here before execution configures both underlying commands, so the comment
    /// side and the main side insert the same text.
    /// </summary>
    public class RichEditWithCommentsInsertTextCommand : RichEditWithCommentsSharedCommand, IInsertTextCommand {
        public RichEditWithCommentsInsertTextCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service) {
        }
        #region IInsertTextCommand Members
        /// <summary>
        /// The source type is pushed to both commands, but the value read back comes only from
        /// Command.
        /// </summary>
        public override CommandSourceType CommandSourceType {
            get { return ((IInsertTextCommand)Command).CommandSourceType; }
            set {
                ((IInsertTextCommand)CommentCommand).CommandSourceType = value;
                ((IInsertTextCommand)Command).CommandSourceType = value;
            }
        }
        /// <summary>
        /// Both commands receive the same string reference, so a null or empty value reaches each
        /// of them unchanged.
        /// </summary>
        public string Text {
            get { return ((IInsertTextCommand)Command).Text; }
            set {
                ((IInsertTextCommand)CommentCommand).Text = value;
                ((IInsertTextCommand)Command).Text = value;
            }
        }
        public CultureInfo Culture {
            get { return ((IInsertTextCommand)Command).Culture; }
            set {
                ((IInsertTextCommand)CommentCommand).Culture = value;
                ((IInsertTextCommand)Command).Culture = value;
            }
        }
        #endregion
    }
    #endregion #RichEditWithCommentsInsertTextCommand
    #region #RichEditWithCommentsInsertSymbolCommand
    /// <summary>
    /// Symbol properties are shared the same way, so both sides insert an identical symbol.
    /// </summary>
    public class RichEditWithCommentsInsertSymbolCommand : RichEditWithCommentsSharedCommand, IInsertSymbolCommand {
        public RichEditWithCommentsInsertSymbolCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service) {
        }
        #region IInsertSymbolCommand Members
        public SymbolProperties SymbolInfo {
            get { return ((IInsertSymbolCommand)Command).SymbolInfo; }
            set {
                ((IInsertSymbolCommand)CommentCommand).SymbolInfo = value;
                ((IInsertSymbolCommand)Command).SymbolInfo = value;
            }
        }
        #endregion
    }
    #endregion #RichEditWithCommentsInsertSymbolCommand
    #region #RichEditWithCommentsPasteSelectionCommand
    public class RichEditWithCommentsPasteSelectionCommand : RichEditWithCommentsSharedCommand, IPasteSelectionCommand {
        public RichEditWithCommentsPasteSelectionCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service) {
        }
        #region IPasteSelectionCommand Members
        /// <summary>
        /// Copying the format into both commands makes the comment side and the main side paste
        /// using the same document format.
        /// </summary>
        public DocumentFormat Format {
            get { return ((IPasteSelectionCommand)Command).Format; }
            set {
                ((IPasteSelectionCommand)CommentCommand).Format = value;
                ((IPasteSelectionCommand)Command).Format = value;
            }
        }
        #endregion
    }
    #endregion #RichEditWithCommentsPasteSelectionCommand
    #region #RichEditWithCommentsUndoRedoCommandBase
    public class RichEditWithCommentsUndoRedoCommandBase : RichEditWithCommentsSharedCommand {
        public RichEditWithCommentsUndoRedoCommandBase(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service) {
        }
        /// <summary>
        /// Events are detached before either command runs, so changes made by the undo or redo do
        /// not reach the comment control's handlers. They are reattached whether or not CanExecute
        /// let the commands run.
        /// </summary>
        public override void Execute() {
            UnsubscribeCommentControlEvents();
            if (CanExecute()) {
                // The comment command runs before the main command.
                this.CommentCommandExecute();
                this.CommandExecute();
            }
            SubscribeCommentControlEvents();
        }
        /// <summary>
        /// Unlike Execute, this makes no CanExecute check. Both commands are forced with the same
        /// UI state, comment side first, inside the same event bracket.
        /// </summary>
        public override void ForceExecute(ICommandUIState state) {
            UnsubscribeCommentControlEvents();
            this.CommentCommandForceExecute(state);
            this.CommandForceExecute(state);
            SubscribeCommentControlEvents();
        }
    }
    #endregion #RichEditWithCommentsUndoRedoCommandBase
}
