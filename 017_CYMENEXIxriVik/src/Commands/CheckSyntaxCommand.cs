/*
 * Offers a menu command that resets the document's spell-check state over the full run range, from
 * RunIndex.Zero to RunIndex.MaxValue. The command is enabled only while an ISyntaxCheckService is
 * registered with the document model.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Localization;
namespace CYMENEX.IxriVik.Commands {
	public class CheckSyntaxCommand : RichEditMenuItemSimpleCommand {
		public CheckSyntaxCommand(IRichEditControl control) : base(control) {
		}
		public override IxriVikStringId DescriptionStringId {
			get { return IxriVikStringId.Msg_InternalError; }
		}
		public override IxriVikStringId MenuCaptionStringId {
			get { return IxriVikStringId.Msg_InternalError; }
		}
		protected internal override void ExecuteCore() {
			DocumentModel.ResetSpellCheck(RunIndex.Zero, RunIndex.MaxValue);
		}
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			state.Enabled = DocumentModel.GetService<Services.ISyntaxCheckService>() != null;
		}
	}
}
