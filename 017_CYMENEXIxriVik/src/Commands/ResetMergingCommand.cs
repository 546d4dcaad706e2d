/*
 * Command that resets the document model's merging state by calling DocumentModel.ResetMerging
 * when executed.
 */
#region Using Directives


using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Services;
#endregion

namespace CYMENEX.IxriVik.Commands {
	#region ResetMergingCommand
	public class ResetMergingCommand : RichEditMenuItemSimpleCommand {
		public ResetMergingCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		public override RichEditCommandId Id { get { return RichEditCommandId.ResetMerging; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.Msg_InternalError; } }
		#endregion
		protected internal override void ExecuteCore() {
			// Called directly, with no BeginUpdate/EndUpdate batch around it.
			DocumentModel.ResetMerging();
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Always enabled and visible. Unlike the track-changes commands, no capability,
			// protection or compatibility check applies.
			state.Enabled = true;
			state.Visible = true;
		}
	}
	#endregion
}
