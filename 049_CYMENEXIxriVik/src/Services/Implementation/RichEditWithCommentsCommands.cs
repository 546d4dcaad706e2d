/*
 * Adapts the rich-edit dialog and editing commands so they work from a comment editor hosted
 * beside a main rich-edit control. Many of these classes build two plain commands of their own
 * base type, one bound to the comment control and one to its RichEditControl. They show forms
 * through the comment control and then replay the user's choices on both commands, taking UI state
 * from the comment-side command. Where the paired edits move the selection,
 * Lock/UnlockSelectionChangedEvent bracket the work, and RichEditCommentCommandHelper restores
 * selection or copies numbering lists. Inner replace and picture commands mirror every property
 * assignment onto both wrapped commands.
 */
#region Using Directives

using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Commands.Internal;

#endregion

namespace CYMENEX.IxriVik.Services.Implementation {
    #region RichEditCommentShowSymbolFormCommand

    /// <summary>
    /// Symbol command that works only on the comment side: execution, UI-state refresh and the
    /// default UI state all go to a single ShowSymbolFormCommand built over the comment control,
    /// with no counterpart on the main control.
    /// </summary>
    public class RichEditCommentShowSymbolFormCommand : ShowSymbolFormCommand {
        readonly InnerCommentControl commentControl;
        readonly ShowSymbolFormCommand commentCommand;
        public RichEditCommentShowSymbolFormCommand(InnerCommentControl commentControl)
            : base(commentControl) {
            this.commentControl = commentControl;
            this.commentCommand = CreateCommandCore(commentControl);
        }
        ShowSymbolFormCommand CreateCommandCore(InnerCommentControl control) {
            return new ShowSymbolFormCommand(control);
        }
        /// <summary>
        /// ForceExecute replaces the base behaviour outright, so whatever the inherited command
        /// would do on its own control never runs; only the wrapped comment command executes.
        /// </summary>
        public override void ForceExecute(Utils.Commands.ICommandUIState state) {
            this.commentCommand.ForceExecute(state);
        }
        /// <summary>
        /// Overrides the Core hook but calls the public UpdateUIState of the wrapped command, so
        /// the wrapped command's own update pipeline produces the enabled and checked state.
        /// </summary>
        protected override void UpdateUIStateCore(Utils.Commands.ICommandUIState state) {
            this.commentCommand.UpdateUIState(state);
        }
        public override Utils.Commands.ICommandUIState CreateDefaultCommandUIState() {
            return this.commentCommand.CreateDefaultCommandUIState();
        }
    }
    #endregion
    #region RichEditCommentShowPasteSpecialFormCommand

    /// <summary>
    /// Paste Special that shows its dialog through the comment control, then applies the chosen
    /// format first to the comment document and then to the main control's document.
    /// </summary>
    public class RichEditCommentShowPasteSpecialFormCommand : ShowPasteSpecialFormCommand {
        readonly InnerCommentControl commentControl;
        /// <summary>
        /// Paired with commentCommand: this one targets commentControl.RichEditControl, so the same
        /// paste can be replayed in the main document.
        /// </summary>
        readonly ShowPasteSpecialFormCommand commentCommand;
        readonly ShowPasteSpecialFormCommand command;
        public RichEditCommentShowPasteSpecialFormCommand(InnerCommentControl commentControl)
            : base(commentControl) {
            this.commentControl = commentControl;
            this.commentCommand = CreateCommandCore(commentControl);
            this.command = CreateCommandCore(commentControl.RichEditControl);
        }
        ShowPasteSpecialFormCommand CreateCommandCore(IRichEditControl control) {
            return new ShowPasteSpecialFormCommand(control);
        }
        /// <summary>
        /// The dialog is routed to the comment control instead of the base implementation; the
        /// callback passed in later comes back into ShowPasteSpecialFormCallback below.
        /// </summary>
        protected internal override void ShowPasteSpecialForm(Forms.PasteSpecialInfo properties, ShowPasteSpecialFormCallback callback, object callbackData) {
            this.commentControl.ShowPasteSpecialForm(properties, callback, callbackData);
        }
        protected internal override void ShowPasteSpecialFormCallback(Forms.PasteSpecialInfo properties, object callbackData) {
            // The selection is captured before any paste, because pasting into the comment moves
            // it; these saved positions are what the helper later puts back.
            Model.DocumentLogPosition selectionStart = this.commentControl.DocumentModel.Selection.Start;
            Model.DocumentLogPosition selectionEnd = this.commentControl.DocumentModel.Selection.End;
            this.commentControl.LockSelectionChangedEvent();
            this.commentCommand.ShowPasteSpecialFormCallback(properties, callbackData);
            // The helper is handed the pre-paste positions and is called after the comment paste
            // but before the main-side paste, so the main control's callback runs after selection
            // has been reset to the captured start and end.
            RichEditCommentCommandHelper helper = new RichEditCommentCommandHelper(this.commentControl, this.commentControl.RichEditControl);
            helper.RestoreSelectionInCommentControlAndControl(selectionStart, selectionEnd);
            this.command.ShowPasteSpecialFormCallback(properties, callbackData);
            this.commentControl.UnlockSelectionChangedEvent();
        }
        /// <summary>
        /// The default UI state comes from the comment-side command, so both halves of the pair
        /// report as a single comment command.
        /// </summary>
        public override Utils.Commands.ICommandUIState CreateDefaultCommandUIState() {
            return this.commentCommand.CreateDefaultCommandUIState();
        }
    }
    #endregion
    #region RichEditCommentShowFontFormCommand

    /// <summary>
    /// Font dialog command that applies the chosen character formatting to the comment document and
    /// a colour-adjusted copy of it to the main control's document.
    /// </summary>
    public class RichEditCommentShowFontFormCommand : ShowFontFormCommand {
        readonly InnerCommentControl commentControl;
        readonly ShowFontFormCommand commentCommand;
        readonly ShowFontFormCommand command;
        public RichEditCommentShowFontFormCommand(InnerCommentControl commentControl)
            : base(commentControl) {
            this.commentControl = commentControl;
            this.commentCommand = CreateCommandCore(commentControl);
            this.command = CreateCommandCore(commentControl.RichEditControl);
        }
        ShowFontFormCommand CreateCommandCore(IRichEditControl control) {
            return new ShowFontFormCommand(control);
        }
        /// <summary>
        /// The font dialog is shown by the comment control; its callback returns to
        /// ShowFontFormCallback below.
        /// </summary>
        protected internal override void ShowFontForm(Model.MergedCharacterProperties characterProperties, ShowFontFormCallback callback, object callbackData) {
            this.commentControl.ShowFontForm(characterProperties, callback, callbackData);
        }
        /// <summary>
        /// The comment side receives the properties exactly as the dialog produced them; the main
        /// side receives a clone whose colour indices have been translated for its own document.
        /// </summary>
        protected internal override void ShowFontFormCallback(Model.MergedCharacterProperties properties, object callbackData) {
            this.commentCommand.ShowFontFormCallback(properties, callbackData);
            this.command.ShowFontFormCallback(CreatePropertiesClone(properties), callbackData);
        }
        /// <summary>
        /// Colour fields hold indices into a document model's colour cache, not colours, so an
        /// index only makes sense for the model it came from. Each colour is looked up in the
        /// comment command's cache and re-indexed in the main command's cache. For example, fore
        /// colour index 4 in the comment model becomes whatever index GetItemIndex gives for that
        /// same ColorModelInfo in the main model, perhaps 1.
        /// </summary>
        Model.MergedCharacterProperties CreatePropertiesClone(Model.MergedCharacterProperties properties) {
            // The clone keeps every other Info and Options value as it is; only the three colour
            // indices are rewritten below.
            Model.MergedCharacterProperties result = new Model.MergedCharacterProperties(properties.Info, properties.Options);
            // mainCache here is the comment command's cache, the source of the incoming indices;
            // targetcache belongs to the command bound to the main control.
            Model.RichEditColorModelInfoCache mainCache = this.commentCommand.ActivePieceTable.DocumentModel.Cache.ColorModelInfoCache;
            Model.RichEditColorModelInfoCache targetcache = this.command.ActivePieceTable.DocumentModel.Cache.ColorModelInfoCache;
            Office.Model.ColorModelInfo foreColor = mainCache[(properties.Info.ForeColorIndex)];
            result.Info.ForeColorIndex = targetcache.GetItemIndex(foreColor);

            // Highlight and underline colours are remapped the same way as the fore colour, so all
            // three colour indices refer to the target cache.
            Office.Model.ColorModelInfo highlightColor = mainCache[(properties.Info.HighlightColorIndex)];
            result.Info.HighlightColorIndex = targetcache.GetItemIndex(highlightColor);

            Office.Model.ColorModelInfo underlineColor = mainCache[(properties.Info.UnderlineColorIndex)];
            result.Info.UnderlineColorIndex = targetcache.GetItemIndex(underlineColor);
            return result;
        }
        public override Utils.Commands.ICommandUIState CreateDefaultCommandUIState() {
            return this.commentCommand.CreateDefaultCommandUIState();
        }
        /// <summary>
        /// Both UpdateUIState and the default state go to the comment command, so the button's
        /// availability follows the comment context.
        /// </summary>
        public override void UpdateUIState(Utils.Commands.ICommandUIState state) {
            this.commentCommand.UpdateUIState(state);
        }
    }
    #endregion
    #region RichEditCommentShowParagraphFormCommand

    /// <summary>
    /// Paragraph dialog command: the dialog opens in the comment control and the result is applied
    /// to both documents.
    /// </summary>
    public class RichEditCommentShowParagraphFormCommand : ShowParagraphFormCommand {
        readonly InnerCommentControl commentControl;
        readonly ShowParagraphFormCommand commentCommand;
        readonly ShowParagraphFormCommand command;

        public RichEditCommentShowParagraphFormCommand(InnerCommentControl commentControl)
            : base(commentControl) {
            this.commentControl = commentControl;
            this.commentCommand = CreateCommandCore(commentControl);
            this.command = CreateCommandCore(commentControl.RichEditControl);
        }
        ShowParagraphFormCommand CreateCommandCore(IRichEditControl control) {
            return new ShowParagraphFormCommand(control);
        }
        internal override void ShowParagraphForm(Model.MergedParagraphProperties paragraphProperties, ShowParagraphFormCallback callback, object callbackData, TabsClickCallback tabsClickCallback = null) {
            this.commentControl.ShowParagraphForm(paragraphProperties, callback, callbackData, tabsClickCallback);
        }
        /// <summary>
        /// Unlike the font command, the same properties object goes to both sides without any
        /// remapping; the comment document is updated first.
        /// </summary>
        protected internal override void ShowParagraphFormCallback(Model.MergedParagraphProperties properties, object callbackData) {
            this.commentCommand.ShowParagraphFormCallback(properties, callbackData);
            this.command.ShowParagraphFormCallback(properties, callbackData);
        }
        public override Utils.Commands.ICommandUIState CreateDefaultCommandUIState() {
            return this.commentCommand.CreateDefaultCommandUIState();
        }
        public override void UpdateUIState(Utils.Commands.ICommandUIState state) {
            this.commentCommand.UpdateUIState(state);
        }
    }
    #endregion
    #region RichEditCommentShowNumberingListFormCommand

    /// <summary>
    /// Numbering-list dialog command that runs only on the comment side, then copies the numbering
    /// list to the main control if that run recorded any history.
    /// </summary>
    public class RichEditCommentShowNumberingListFormCommand : ShowNumberingListFormCommand {
        readonly InnerCommentControl commentControl;
        readonly ShowNumberingListFormCommand commentCommand;
        public RichEditCommentShowNumberingListFormCommand(InnerCommentControl commentControl)
            : base(commentControl) {
            this.commentControl = commentControl;
            this.commentCommand = CreateCommandCore(commentControl);
        }
        /// <summary>
        /// The comment control's RichEditControl is the main control that the helper later copies
        /// numbering into.
        /// </summary>
        protected RichEditControl RichEditControl { get { return commentControl.RichEditControl; } }
        Model.DocumentModel CommentDocumentModel { get { return commentControl.DocumentModel; } }
        ShowNumberingListFormCommand CreateCommandCore(RichEditControl control) {
            return new ShowNumberingListFormCommand(control);
        }
        public override void Execute() {
            // The comment model's history count is taken before execution, so the count after
            // execution shows whether the dialog actually changed anything.
            int commentCount = this.CommentDocumentModel.History.Items.Count;
            this.commentCommand.Execute();
            RichEditCommentCommandHelper helper = new RichEditCommentCommandHelper(this.commentControl, this.commentControl.RichEditControl);
            // If the dialog is cancelled or changes nothing, the history count stays the same and
            // no numbering list is copied.
            if (helper.HistoryIsChanged(commentCount))
                helper.CopyNumberingListFromCommentControl();
        }
        public override Utils.Commands.ICommandUIState CreateDefaultCommandUIState() {
            return this.commentCommand.CreateDefaultCommandUIState();
        }
        public override void UpdateUIState(Utils.Commands.ICommandUIState state) {
            this.commentCommand.UpdateUIState(state);
        }
    }
    #endregion

    #region RichEditCommentShowHyperlinkFormCommand

    /// <summary>
    /// Hyperlink dialog command whose only override is the list of sub-commands it runs; the
    /// hyperlink work itself is done by the comment-aware core command.
    /// </summary>
    public class RichEditCommentShowHyperlinkFormCommand : ShowHyperlinkFormCommand {
        readonly InnerCommentControl commentControl;
        readonly ShowHyperlinkFormCommand commentCommand;

        public RichEditCommentShowHyperlinkFormCommand(InnerCommentControl commentControl) : base(commentControl) {
            this.commentControl = commentControl;
            this.commentCommand = CreateCommandCore(commentControl);
        }

        ShowHyperlinkFormCommand CreateCommandCore(InnerCommentControl commentControl) {
            return new ShowHyperlinkFormCommand(commentControl);
        }

        /// <summary>
        /// Text is selected first, and then the core command shows the form and applies the
        /// hyperlink to both documents.
        /// </summary>
        protected internal override void CreateCommands() {
            Commands.Add(new SelectTextForHyperlinkCommand(Control));
            // The cast requires Control to be an InnerCommentControl; any other control type
            // throws InvalidCastException when the command list is built.
            Commands.Add(new RichEditCommentShowHyperlinkFormCoreCommand((InnerCommentControl)Control));
        }
    }

    /// <summary>
    /// Differs from the base comment hyperlink command only in reporting the EditHyperlink id.
    /// </summary>
    public class RichEditCommentEditHyperlinkCommand : RichEditCommentShowHyperlinkFormCommand {
        public RichEditCommentEditHyperlinkCommand(InnerCommentControl commentControl) : base(commentControl) { }
        public override RichEditCommandId Id { get { return RichEditCommandId.EditHyperlink; } }
    }
    /// <summary>
    /// Differs from the base comment hyperlink command only in reporting the CreateHyperlink id.
    /// </summary>
    public class RichEditCommentCreateHyperlinkContextMenuItemCommand : RichEditCommentShowHyperlinkFormCommand {
        public RichEditCommentCreateHyperlinkContextMenuItemCommand(InnerCommentControl commentControl) : base(commentControl) { }
        public override RichEditCommandId Id { get { return RichEditCommandId.CreateHyperlink; } }
    }
    #endregion
    #region RichEditCommentShowHyperlinkFormCoreCommand

    /// <summary>
    /// Hyperlink core command that creates or changes a hyperlink in both the main control's
    /// document and the comment document.
    /// </summary>
    public class RichEditCommentShowHyperlinkFormCoreCommand : ShowHyperlinkFormCoreCommand {
        readonly InnerCommentControl commentControl;
        readonly RichEditControl control;
        readonly ShowHyperlinkFormCoreCommand commentCommand;
        readonly ShowHyperlinkFormCoreCommand command;
        public RichEditCommentShowHyperlinkFormCoreCommand(InnerCommentControl commentControl) : base(commentControl) {
            this.commentControl = commentControl;
            this.control = commentControl.RichEditControl;
            this.commentCommand = CreateCommandCore(commentControl);
            this.command = CreateCommandCore(control);
        }
        ShowHyperlinkFormCoreCommand CreateCommandCore(RichEditControl control) {
            return new ShowHyperlinkFormCoreCommand(control);
        }
        /// <summary>
        /// The main-side command runs first and uses the main control's current selection interval
        /// in place of runInfo, because runInfo describes a range in the comment document; the
        /// comment command then receives the original runInfo.
        /// </summary>
        protected internal override void CreateHyperlink(Model.HyperlinkInfo hyperlinkInfo, Model.TextToDisplaySource source, Model.RunInfo runInfo, string text) {            
            this.command.CreateHyperlink(hyperlinkInfo, source, this.control.DocumentModel.Selection.Interval, text);
            this.commentCommand.CreateHyperlink(hyperlinkInfo, source, runInfo, text);
        }
        /// <summary>
        /// Same order and selection substitution as CreateHyperlink: the main control is edited at
        /// its own selection, then the comment at the given runInfo.
        /// </summary>
        protected internal override void ChangeHyperlink(Model.HyperlinkInfo hyperlinkInfo, Model.TextToDisplaySource source, Model.RunInfo runInfo, string text) {
            this.command.ChangeHyperlink(hyperlinkInfo, source, control.DocumentModel.Selection.Interval, text);
            this.commentCommand.ChangeHyperlink(hyperlinkInfo, source, runInfo, text);

        }
        /// <summary>
        /// Enabled and checked state is taken only from the comment-side command.
        /// </summary>
        public override void UpdateUIState(Utils.Commands.ICommandUIState state) {
            this.commentCommand.UpdateUIState(state);
        }
    }
    #endregion

    #region RichEditCommentShowEditStyleFormCommand
    /// <summary>
    /// Edit-style command that runs the style dialog from the comment side and then copies styles
    /// from the selected comment's content into the comment control's document model.
    /// </summary>
    public class RichEditCommentShowEditStyleFormCommand : ShowEditStyleFormCommand {
        readonly InnerCommentControl commentControl;
        readonly ShowEditStyleFormCommand commentCommand;
        readonly ShowEditStyleFormCommand command;

        public RichEditCommentShowEditStyleFormCommand(InnerCommentControl commentControl)
            : base(commentControl) {
            this.commentControl = commentControl;
            this.commentCommand = CreateCommandCore(commentControl);
            this.command = CreateCommandCore(commentControl.RichEditControl);
        }
        protected RichEditControl RichEditControl { get { return commentControl.RichEditControl; } }
        ShowEditStyleFormCommand CreateCommandCore(RichEditControl commentControl) {
            return new ShowEditStyleFormCommand(commentControl);
        }
        /// <summary>
        /// All work happens inside a BeginUpdate/EndUpdate pair on the main control's document
        /// model; the finally block ends the update even when a bookmark or comment lookup returns
        /// early.
        /// </summary>
        public override void ForceExecute(Utils.Commands.ICommandUIState state) {
            this.RichEditControl.DocumentModel.BeginUpdate();
            try {
                this.commentCommand.ForceExecute(state);
                // With no bookmark under the selection, or no comment for that bookmark, the
                // method returns after the dialog and copies no styles.
                Model.Bookmark bookmark = commentControl.GetBookmarkFromSelection();
                if (bookmark == null)
                    return;
                Model.Comment comment = commentControl.FindCommentFromSelection(bookmark);
                if (comment == null)
                    return;
                Model.DocumentModel source = comment.Content.PieceTable.DocumentModel;
                Model.DocumentModel target = commentControl.DocumentModel;
                // Styles flow from the found comment's content model into
                // commentControl.DocumentModel; the third argument is passed as true.
                Model.DocumentModelCopyCommand.CopyStyles(source, target, true);
            }
            finally {
                this.RichEditControl.DocumentModel.EndUpdate();
            }
        }
        /// <summary>
        /// The edited style is applied only through the comment-side command; the main-side command
        /// built in the constructor is not used here.
        /// </summary>
        protected internal override void ShowEditStyleFormCallback(Model.IStyle sourceStyle, Model.IStyle targetStyle) {
            commentCommand.ShowEditStyleFormCallback(sourceStyle, targetStyle);
        }
        public override void UpdateUIState(Utils.Commands.ICommandUIState state) {
            this.commentCommand.UpdateUIState(state);
        }
    }
    #endregion
    #region RichEditCommentFindCommand
    /// <summary>
    /// Find command that ignores the usual search form and opens the comment control's search form
    /// instead.
    /// </summary>
    public class RichEditCommentFindCommand : FindCommand {
        readonly InnerCommentControl commentControl;
        readonly FindCommand commentCommand;
        readonly FindCommand command;
        public RichEditCommentFindCommand(InnerCommentControl commentControl)
            : base(commentControl) {
            this.commentControl = commentControl;
            this.commentCommand = CreateCommandCore(commentControl);
            this.command = CreateCommandCore(commentControl.RichEditControl);
        }
        protected RichEditControl RichEditControl { get { return commentControl.RichEditControl; } }
        FindCommand CreateCommandCore(RichEditControl commentControl) {
            return new FindCommand(commentControl);
        }
        /// <summary>
        /// searchString is not passed on; ShowSearchForm takes no arguments.
        /// </summary>
        protected override void ShowForm(string searchString) {
            commentControl.ShowSearchForm();
        }
    }
    #endregion
    #region RichEditCommentReplaceCommand
    /// <summary>
    /// Replace command that opens the comment control's replace form and ignores the search string
    /// it is given.
    /// </summary>
    public class RichEditCommentReplaceCommand : ReplaceCommand {
        readonly InnerCommentControl commentControl;
        readonly ReplaceCommand commentCommand;
        public RichEditCommentReplaceCommand(InnerCommentControl commentControl)
            : base(commentControl) {
            this.commentControl = commentControl;
            this.commentCommand = CreateCommandCore(commentControl);
        }
        protected RichEditControl RichEditControl { get { return commentControl.RichEditControl; } }
        ReplaceCommand CreateCommandCore(InnerCommentControl commentControl) {
            return new ReplaceCommand(commentControl);
        }
        protected override void ShowForm(string searchString) {
            commentControl.ShowReplaceForm();
        }
    }
    #endregion
    #region RichEditCommentReplaceInnerCommand
    /// <summary>
    /// Replace step that performs the same replacement in the comment document and in the main
    /// control's document.
    /// </summary>
    public class RichEditCommentReplaceInnerCommand : ReplaceInnerCommand {
        readonly InnerCommentControl commentControl;
        readonly ReplaceInnerCommand commentCommand;
        readonly ReplaceInnerCommand command;
        public RichEditCommentReplaceInnerCommand(InnerCommentControl commentControl)
            : base(commentControl) {
            this.commentControl = commentControl;
            this.commentCommand = CreateCommandCore(commentControl);
            this.command = CreateCommandCore(commentControl.RichEditControl);
        }
        protected RichEditControl RichEditControl { get { return commentControl.RichEditControl; } }
        /// <summary>
        /// Reads come from the comment command, while writes go to both wrapped commands, so the
        /// values a caller sets are applied on each side.
        /// </summary>
        public override Model.DocumentLogPosition StartPosition {
            get { return commentCommand.StartPosition; } 
            set {
                commentCommand.StartPosition = value;
                command.StartPosition = value;
            } 
        }
        public override int Length {
            get {  return commentCommand.Length; }
            set {
                commentCommand.Length = value;
                command.Length = value;
            }
        }
        public override string Replacement {
            get { return commentCommand.Replacement; }
            set {
                commentCommand.Replacement = value;
                command.Replacement = value;
            }
        }
        ReplaceInnerCommand CreateCommandCore(RichEditControl commentControl) {
            return new ReplaceInnerCommand(commentControl);
        }
        public override void Execute() {
            this.commentControl.LockSelectionChangedEvent();
            RichEditCommentCommandHelper helper = new RichEditCommentCommandHelper(this.commentControl, this.commentControl.RichEditControl);
            // Passing StartPosition as both start and end collapses the selection to a caret at
            // the replacement start before the comment-side replace runs.
            helper.RestoreSelectionInCommentControlAndControl(this.commentCommand.StartPosition, this.commentCommand.StartPosition);
            this.commentCommand.Execute();
            // The main command's start position set through the property is overwritten with the
            // main control's current selection start, so the main replace happens wherever that
            // selection now begins.
            command.StartPosition = this.RichEditControl.DocumentModel.Selection.Start;
            command.Execute();
            this.commentControl.UnlockSelectionChangedEvent();
        }
    }
    #endregion

    #region RichEditWithCommentsInsertPictureCommand
    /// <summary>
    /// Shared insert-picture command whose comment-side hooks are empty, so none of the
    /// comment-specific execution steps run for it.
    /// </summary>
    public class RichEditWithCommentsInsertPictureCommand : RichEditWithCommentsSharedCommand {
        public RichEditWithCommentsInsertPictureCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, Services.IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service) {
        }
        protected internal override void CommentCommandExecute() {
        }
        protected internal override void CommentCommandForceExecute(Utils.Commands.ICommandUIState state) {
        }
    }
    #endregion
    #region RichEditCommentInsertPictureInnerCommand
    /// <summary>
    /// Inner insert-picture command that inserts the same image into the comment document and into
    /// the main control's document.
    /// </summary>
    public class RichEditCommentInsertPictureInnerCommand : InsertPictureInnerCommand {
        readonly InnerCommentControl commentControl;
        readonly InsertPictureInnerCommand commentCommand;
        readonly InsertPictureInnerCommand command;
        public RichEditCommentInsertPictureInnerCommand(InnerCommentControl commentControl)
            : base(commentControl) {
            this.commentControl = commentControl;
            this.commentCommand = CreateCommandCore(commentControl);
            this.command = CreateCommandCore(commentControl.RichEditControl);
        }
        protected RichEditControl RichEditControl { get { return commentControl.RichEditControl; } }
        /// <summary>
        /// Each setter below writes to both wrapped commands while getters read the comment-side
        /// one; StartPosition is still replaced in Execute.
        /// </summary>
        public override Model.DocumentLogPosition StartPosition {
            get { return commentCommand.StartPosition; }
            set {
                commentCommand.StartPosition = value;
                command.StartPosition = value;
            }
        }
        public override System.Drawing.Size ActualSize {
            get { return commentCommand.ActualSize; }
            set {
                commentCommand.ActualSize = value;
                command.ActualSize = value;
            }
        }
        /// <summary>
        /// Scale is hidden from editor browsing but still mirrored onto both commands like the
        /// other properties.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public override int Scale {
            get { return commentCommand.Scale; }
            set {
                commentCommand.Scale = value;
                command.Scale = value;
            }
        }
        public override Office.Utils.OfficeImage NewImage {
            get { return commentCommand.NewImage; }
            set {
                commentCommand.NewImage = value;
                command.NewImage = value;
            }
        }
        InsertPictureInnerCommand CreateCommandCore(RichEditControl control) {
            return new InsertPictureInnerCommand(control);
        }
        /// <summary>
        /// Whatever StartPosition was set beforehand, each side inserts at the end of its own
        /// current selection.
        /// </summary>
        public override void Execute() {
            this.commentControl.LockSelectionChangedEvent();
            // The comment document's selection end is read immediately before its insertion, so
            // the position refers to the comment model.
            this.commentCommand.StartPosition = this.commentControl.DocumentModel.Selection.End;
            this.commentCommand.Execute();
            // The main insertion position is read from the main control's selection and is
            // independent of where the comment picture went.
            this.command.StartPosition = this.RichEditControl.DocumentModel.Selection.End;
            this.command.Execute();
            this.commentControl.UnlockSelectionChangedEvent();
        }
    }
    #endregion
    #region RichEditWithCommentsInsertTableCommand
    /// <summary>
    /// Shared insert-table command that also implements IInsertTableCommand so callers can pass
    /// explicit row and column counts.
    /// </summary>
    public class RichEditWithCommentsInsertTableCommand : RichEditWithCommentsSharedCommand, Commands.IInsertTableCommand {
        public RichEditWithCommentsInsertTableCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, Services.IRichEditAndReviewingPaneCommandFactoryService service)
            : base(commentControl, control, commandId, service) {
        }
        /// <summary>
        /// The counts go to the wrapped Command through IInsertTableCommand; if that command does
        /// not implement the interface, the cast throws InvalidCastException. For rows 3 and
        /// columns 2, a 3-by-2 table is requested.
        /// </summary>
        public void InsertTable(int rows, int columns) {
            ((Commands.IInsertTableCommand)this.Command).InsertTable(rows, columns);
            // When the main document's active piece table is not a comment, a FakeHistoryItem is
            // added to the comment document model's history, so that history also gains an entry
            // for the insertion; inside a comment, no entry is added.
            if (!MainDocumentModel.ActivePieceTable.IsComment)
                this.CommentDocumentModel.History.Add(new FakeHistoryItem(this.CommentDocumentModel.ActivePieceTable));
        }
        /// <summary>
        /// Both comment-side hooks are empty, so the table is inserted only through InsertTable and
        /// the shared command's own handling.
        /// </summary>
        protected internal override void CommentCommandExecute() {}
        protected internal override void CommentCommandForceExecute(Utils.Commands.ICommandUIState state) {
        }
    }
    #endregion
}
