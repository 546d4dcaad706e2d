/*
 * Defines comment commands for creating, deleting and navigating comments. Context-menu variants
 * hide and disable themselves outside the piece tables they accept or when the Comments capability
 * is not Enabled or Default. Delete commands collapse the selection afterwards. Previous and next
 * navigation differ only in their bounds check and their ±1 index step.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Utils;
namespace CYMENEX.IxriVik.Commands {
	#region NewCommentContentMenuCommand
	public class NewCommentContentMenuCommand : NewCommentCommand {
		public NewCommentContentMenuCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("")]
		public override RichEditCommandId Id {
			get { return RichEditCommandId.NewCommentContentMenu; }
		}
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			// This only defers to the base logic inside the main or a comment piece table with
			// comments allowed. Otherwise the item is both disabled and hidden, so it does not
			// appear in the context menu.
			if ((DocumentModel.ActivePieceTable.IsMain || DocumentModel.ActivePieceTable.IsComment) && (Options.DocumentCapabilities.Comments == DocumentCapability.Enabled || Options.DocumentCapabilities.Comments == DocumentCapability.Default))
				base.UpdateUIStateCore(state);
			else {
				state.Enabled = false;
				state.Visible = false;
			}
		}
	}
	#endregion
	#region DeleteCommentsCommandBase (abstract class)
	public abstract class DeleteCommentsCommandBase : CommentsCommandBase {
		protected DeleteCommentsCommandBase(IRichEditControl control)
			: base(control) {
		}
		/// <summary>
		/// Collapses the selection to a caret by setting Start and End to the same position.
		/// </summary>
		protected void SetSelection(DocumentLogPosition logPosition) {
			DocumentModel.Selection.Start = logPosition;
			DocumentModel.Selection.End = logPosition;
		}
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			// Outside the main or a comment piece table the command stays visible but disabled,
			// unlike the context-menu variants, which also hide.
			if (DocumentModel.ActivePieceTable.IsMain || DocumentModel.ActivePieceTable.IsComment)
				base.UpdateUIStateCore(state);
			else state.Enabled = false;
		}
		protected void DeleteNestedComments(Comment comment) {
			// The helper is built over the main piece table, which owns the comments, even when a
			// comment piece table is active.
			CommentsHelper helper = new CommentsHelper(MainPieceTable);
			helper.DeleteNestedComments(comment);
		}
	}
	#endregion
	#region DeleteCommentCommand
	public class DeleteCommentCommand : DeleteCommentsCommandBase {
		public DeleteCommentCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("")]
		public override RichEditCommandId Id {
			get { return RichEditCommandId.DeleteCommentsPlaceholder; }
		}
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId {
			get { return IxriVikStringId.MenuCmd_DeleteComment; }
		}
		[Description("")]
		public override IxriVikStringId DescriptionStringId {
			get { return IxriVikStringId.MenuCmd_DeleteCommentDescription; }
		}
		[Description("")]
		public override string ImageName { get { return "DeleteComment"; } }
		protected internal override void ExecuteCore() {
		}
		public override string KeyTip { get { return "D"; } }
	}
	#endregion
	#region DeleteOneCommentContentMenuCommand
	public class DeleteOneCommentContentMenuCommand : DeleteOneCommentCommand {
		public DeleteOneCommentContentMenuCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("")]
		public override RichEditCommandId Id {
			get { return RichEditCommandId.DeleteOneCommentContentMenu; }
		}
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			// Unlike the new-comment menu item, this requires the active piece table to be a
			// comment itself, because there must be a current comment to delete.
			if (DocumentModel.ActivePieceTable.IsComment && (Options.DocumentCapabilities.Comments == DocumentCapability.Enabled || Options.DocumentCapabilities.Comments == DocumentCapability.Default))
				base.UpdateUIStateCore(state);
			else {
				state.Enabled = false;
				state.Visible = false;
			}
		}
	}
	#endregion
	#region DeleteAllCommentsCommand
	public class DeleteAllCommentsCommand : DeleteCommentsCommandBase {
		public DeleteAllCommentsCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("Gets the ID of the DeleteAllCommentsCommand.")]
		public override RichEditCommandId Id {
			get { return RichEditCommandId.DeleteAllComments; }
		}
		[Description("Gets a string resource identifier of a menu caption corresponding to DeleteAllCommentsCommand.")]
		public override IxriVikStringId MenuCaptionStringId {
			get { return IxriVikStringId.MenuCmd_DeleteAllComments; }
		}
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId {
			get { return IxriVikStringId.MenuCmd_DeleteAllComments; }
		}
		[Description("Gets the name of the resource image corresponding to DeleteAllCommentsCommand.")]
		public override string ImageName { get { return string.Empty; } }
		protected internal override void ExecuteCore() {
			// The batch update is closed in finally, so an exception during deletion still ends
			// the update.
			DocumentModel.BeginUpdate();
			try {
				// With no comments, nothing changes, not even the selection.
				if (CommentsCount > 0) {
					DocumentLogPosition currentLogPosition = DocumentModel.Selection.End;
					// When editing inside a comment, the comment's end position in the main text
					// is computed first, and the active piece table is switched through history.
					// This moves the caret out of a piece table that the loop is about to remove.
					if (ActivePieceTable.IsComment) {
						int index = ActivePieceTable.FindActiveCommentIndex();
						currentLogPosition = ActivePieceTable.CalculateCommentEnd(index);
						ChangeActivePieceTableViaHistory(currentLogPosition);
					}
					// Deletion runs from the highest index down, so removing one comment never
					// shifts one still to be deleted. For example, three comments are deleted as
					// 2, 1, then 0.
					for (int i = CommentsCount - 1; i >= 0; i--)
						MainPieceTable.DeleteComment(i);
					// The caret lands at the old selection end, or at the end of the formerly
					// active comment.
					SetSelection(currentLogPosition);
				}
			} finally {
				DocumentModel.EndUpdate();
			}
		}
	}
	#endregion
	#region PreviousCommentCommand
	public class PreviousCommentCommand : PreviousNextCommentCommandBase {
		public PreviousCommentCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("Gets the ID of the PreviousCommentCommand.")]
		public override RichEditCommandId Id {
			get { return RichEditCommandId.PreviousComment; }
		}
		[Description("Gets a string resource identifier of a menu caption corresponding to PreviousCommentCommand.")]
		public override IxriVikStringId MenuCaptionStringId {
			get { return IxriVikStringId.MenuCmd_PreviousComment; }
		}
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId {
			get { return IxriVikStringId.MenuCmd_PreviousCommentDescription; }
		}
		[Description("Gets the name of the resource image corresponding to PreviousCommentCommand.")]
		public override string ImageName { get { return "PreviousComment"; } }
		protected internal override bool CanNavigateFrom(int commentIndex) {
			// Index 0 is the first comment, so going back is possible only from index 1 upward.
			return commentIndex > 0;
		}
		protected internal override int CalculateNextCommentIndex(int commentIndex) {
			return commentIndex - 1;
		}
		public override string KeyTip { get { return "V"; } }
	}
	#endregion
	#region NextCommentCommand
	public class NextCommentCommand : PreviousNextCommentCommandBase {
		public NextCommentCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("Gets the ID of the NextCommentCommand.")]
		public override RichEditCommandId Id {
			get { return RichEditCommandId.NextComment; }
		}
		[Description("Gets a string resource identifier of a menu caption corresponding to NextCommentCommand.")]
		public override IxriVikStringId MenuCaptionStringId {
			get { return IxriVikStringId.MenuCmd_NextComment; }
		}
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId {
			get { return IxriVikStringId.MenuCmd_NextCommentDescription; }
		}
		[Description("Gets the name of the resource image corresponding to NextCommentCommand.")]
		public override string ImageName { get { return "NextComment"; } }
		protected internal override bool CanNavigateFrom(int commentIndex) {
			// With three comments, the last valid index is 2, so moving forward is allowed only
			// from 0 or 1.
			return commentIndex < CommentsCount - 1;
		}
		protected internal override int CalculateNextCommentIndex(int commentIndex) {
			return commentIndex + 1;
		}
		public override string KeyTip { get { return "N"; } }
	}
	#endregion
}
