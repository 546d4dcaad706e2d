/*
 * Routes command creation for a comment editor that works alongside a main rich edit control.
 * CreateCommand first checks that both controls are still alive. It then looks the id up in a
 * static table of comment-specific command types and passes matches to a repository, together with
 * a delegate that resolves the constructor for the mapped type. Ids not in the table go to the
 * base factory. Shared commands are wrapped in RichEditCommentSharedCommand, which runs the
 * comment-side and main-side work with comment control events unsubscribed around the run.
 */
using System;
using System.Collections.Generic;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Services;
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.IxriVik.Forms;
using CYMENEX.IxriVik.Control;

namespace CYMENEX.IxriVik.Services.Implementation
{
	#region RichEditCommentCommandFactoryService
	public class RichEditCommentCommandFactoryService : RichEditCommentCommandFactoryServiceBase
	{
		/// <summary>
		/// Built once by the static initializer and shared by every factory instance.
		/// </summary>
		static readonly Dictionary<RichEditCommandId, Type> richEditCommentCommandTable = CreateRichEdiCommentCommandTable();
		/// <summary>
		/// Several ids share one type: InsertText and OvertypeText both map to
		/// RichEditCommentInsertTextCommand, and four form ids map to
		/// RichEditCommentShowTablePropertiesFormCommandBase. Dictionary.Add throws on a duplicate
		/// key, so each id may appear only once.
		/// </summary>
		static Dictionary<RichEditCommandId, Type> CreateRichEdiCommentCommandTable()
		{
			Dictionary<RichEditCommandId, Type> table = new Dictionary<RichEditCommandId, Type>();
			table.Add(RichEditCommandId.InsertText, typeof(RichEditCommentInsertTextCommand));
			table.Add(RichEditCommandId.OvertypeText, typeof(RichEditCommentInsertTextCommand));
			table.Add(RichEditCommandId.InsertSymbol, typeof(RichEditCommentInsertSymbolCommand));
			table.Add(RichEditCommandId.ShowTablePropertiesForm, typeof(RichEditCommentShowTablePropertiesFormCommandBase));
			table.Add(RichEditCommandId.ShowTablePropertiesFormMenuItem, typeof(RichEditCommentShowTablePropertiesFormCommandBase));
			table.Add(RichEditCommandId.ShowTableOptionsForm, typeof(RichEditCommentShowTablePropertiesFormCommandBase)); 
			table.Add(RichEditCommandId.ShowBorderShadingForm, typeof(RichEditCommentShowTablePropertiesFormCommandBase));
			table.Add(RichEditCommandId.ResizeInlinePicture, typeof(RichEditCommentResizeInlinePictureCommand));
			table.Add(RichEditCommandId.DragCopyContent, typeof(RichEditCommentDisableBaseCommand));
			table.Add(RichEditCommandId.DragMoveContent, typeof(RichEditCommentDisableBaseCommand));
			table.Add(RichEditCommandId.DragCopyExternalContent, typeof(RichEditCommentDisableBaseCommand));
            table.Add(RichEditCommandId.CreateBookmarkForInternalInfrastructure, typeof(RichEditCommentCreateBookmarkCommand));
			table.Add(RichEditCommandId.BackSpaceKey, typeof(RichEditCommentBackSpaceKeyCommand));
			return table;
		}
		/// <summary>
		/// Each factory instance creates its own repository.
		/// </summary>
		readonly RichEditWithCommentCommandRepository commentCommandRepository;
		public RichEditCommentCommandFactoryService(InnerCommentControl commentControl, RichEditControl control, IRichEditAndReviewingPaneCommandFactoryService service)
			: base(commentControl, control, service)
		{
			this.commentCommandRepository = new RichEditWithCommentCommandRepository();
		}
		#region RichEditCommentCommandFactoryServiceBase implementation
		public override RichEditCommand CreateCommand(RichEditCommandId commandId)
		{
			// Returns null instead of a command once either control is disposed, so callers must
			// allow for null.
			if (MainControl.IsDisposed || CommentControl.IsDisposed)
				return null;
			Type commandType;
			if (richEditCommentCommandTable.TryGetValue(commandId, out commandType)) {
				// The anonymous delegate captures commandType, so the constructor lookup uses the
				// type found for this id.
				return commentCommandRepository.GetCommand(CommentControl, MainControl, commandId, Service, delegate() { return GetConstructorInfo(commandType); });
			}
			// Ids missing from the table, such as any command without a comment-specific type, get
			// the base factory's behaviour.
			return base.CreateCommand(commandId);
		}
		public override RichEditCommand CreateSharedCommand(RichEditCommandId commandId)
		{
			// A new wrapper is built on every call; it is not requested from the repository.
			return new RichEditCommentSharedCommand(CommentControl, MainControl, commandId, Service);
		}
		#endregion
	}
	#endregion
	#region RichEditCommentSharedCommand
	public class RichEditCommentSharedCommand : RichEditCommentBaseCommand
	{
		public RichEditCommentSharedCommand(InnerCommentControl commentControl, RichEditControl control, RichEditCommandId commandId, IRichEditAndReviewingPaneCommandFactoryService service)
			: base(commentControl, control, commandId, service)
		{
		}
		/// <summary>
		/// The text for the description and the caption comes from the wrapped comment command.
		/// </summary>
		public override CYMENEX.IxriVik.Localization.IxriVikStringId DescriptionStringId
		{
			get
			{
				return this.CommentCommand.DescriptionStringId;
			}
		}
		public override CYMENEX.IxriVik.Localization.IxriVikStringId MenuCaptionStringId
		{
			get
			{
				return CommentCommand.MenuCaptionStringId;
			}
		}
		/// <summary>
		/// Events are unsubscribed before either execution so that edits made here do not reach the
		/// comment control handlers. The comment command runs before the main command, and then the
		/// selection is set. If allowed, a history item is then added that links the comment and
		/// main document models, and events are resubscribed last.
		/// </summary>
		public override void ForceExecute(CYMENEX.Utils.Commands.ICommandUIState state)
		{
			UnsubscribeCommentControlEvents();
			CommentCommandForceExecute(state);
			CommandForceExecute(state);
			SetSelection();
			if (CanAddFakeHistoryItemInCommentControl())
				InnerCommentControl.AddFakeHistoryItemInCommentControl(CommentDocumentModel, ((InnerRichEditDocumentServer)MainControl.InnerControl).DocumentModel);
			SubscribeCommentControlEvents();
		}
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state)
		{
		}
        public override void UpdateUIState(CYMENEX.Utils.Commands.ICommandUIState state)
        {
            // The command is disabled whenever the comment document is empty. Otherwise the base
            // decides.
            if (!CommentDocumentModel.IsEmpty)
                base.UpdateUIState(state);
            else
                state.Enabled = false;
        }
		public override CYMENEX.Utils.Commands.ICommandUIState CreateDefaultCommandUIState()
		{
			// The default UI state also comes from the comment command.
			return CommentCommand.CreateDefaultCommandUIState();
		}
		public override void Execute()
		{
			UnsubscribeCommentControlEvents();
			// Unlike ForceExecute, this path checks CanExecute first. Events are resubscribed
			// whether or not the command ran.
			if (CanExecute())
			{
				CommentCommandExecute();
				CommandExecute();
                SetSelection();
				if (CanAddFakeHistoryItemInCommentControl())
					InnerCommentControl.AddFakeHistoryItemInCommentControl(CommentDocumentModel, ((InnerRichEditDocumentServer)MainControl.InnerControl).DocumentModel);
			}
			SubscribeCommentControlEvents();
		}
	}
    #endregion
}
