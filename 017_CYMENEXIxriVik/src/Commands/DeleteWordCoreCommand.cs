/*
 * Deletes the word forward of the caret as two steps run in sequence: SelectWordCommand extends
 * the selection to the word end, then DeleteSelectionCommand removes it. All sub-commands execute,
 * and the command is enabled only when every one is available.
 */
using CYMENEX.IxriVik.Commands.Internal;
namespace CYMENEX.IxriVik.Commands {
	#region DeleteWordCoreCommand
	internal class DeleteWordCoreCommand : MultiCommand {
		public DeleteWordCoreCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal override MultiCommandExecutionMode ExecutionMode { get { return MultiCommandExecutionMode.ExecuteAllAvailable; } }
		protected internal override MultiCommandUpdateUIStateMode UpdateUIStateMode { get { return MultiCommandUpdateUIStateMode.EnableIfAllAvailable; } }
		public override IxriVik.Localization.IxriVikStringId MenuCaptionStringId { get { return IxriVik.Localization.IxriVikStringId.MenuCmd_DeleteWordBackCore; } }
		public override IxriVik.Localization.IxriVikStringId DescriptionStringId { get { return IxriVik.Localization.IxriVikStringId.MenuCmd_DeleteWordBackCoreDescription; } }
		/// <summary>
		/// The selection step must come first, because the delete acts on whatever selection exists
		/// when it runs.
		/// </summary>
		protected internal override void CreateCommands() {
			Commands.Add(new SelectWordCommand(Control));
			Commands.Add(new DeleteSelectionCommand(Control, false));
		}
	}
	#endregion
}
