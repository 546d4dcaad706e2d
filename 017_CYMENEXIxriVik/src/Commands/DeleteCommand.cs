/*
 * Builds the Delete command from three sub-commands held in a fixed order: select a field next to
 * the caret, select a content control next to the caret, and the core delete supplied by the
 * document model's creation strategy. The multi-command modes set here choose the first available
 * sub-command on execution and enable the command when any one is available.
 */
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	public class DeleteCommand : MultiCommand {
		public DeleteCommand(IRichEditControl control) : base(control) { }
		[DescriptionAttribute("Gets the ID of the DeleteCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.Delete; } }
		protected internal override MultiCommandExecutionMode ExecutionMode { get { return MultiCommandExecutionMode.ExecuteFirstAvailable; } }
		protected internal override MultiCommandUpdateUIStateMode UpdateUIStateMode { get { return MultiCommandUpdateUIStateMode.EnableIfAnyAvailable; } }
		[DescriptionAttribute("Gets a string resource identifier of a menu caption corresponding to DeleteCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_Delete; } }
		[DescriptionAttribute("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_DeleteDescription; } }
		/// <summary>
		/// The order sets precedence under the first-available mode: the field and content-control
		/// selections come before the core delete.
		/// </summary>
		protected internal override void CreateCommands() {
			Commands.Add(new SelectFieldNextToCaretCommand(Control));
			Commands.Add(new SelectContentControlNextToCaretCommand(Control));
			Commands.Add(DocumentModel.CommandsCreationStrategy.CreateDeleteCoreCommand(Control));
		}
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			// This can only turn the command off: a state the base already disabled is never
			// re-enabled here.
			if(state.Enabled)
				state.Enabled = !IsCommentContentDisableEditing();
		}
	}
}
