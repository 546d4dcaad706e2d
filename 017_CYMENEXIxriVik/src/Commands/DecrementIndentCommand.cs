/*
 * Decrease-indent command that runs the base UI-state update first and then hides itself when the
 * paragraph at the selection start is right-to-left.
 */
using CYMENEX.IxriVik.Localization;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	public class DecrementIndentCommand : DecrementIndentCommandBase {
		public DecrementIndentCommand(IRichEditControl control)
			: base(control) {
		}
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			if (DocumentModel.ActivePieceTable.FindParagraph(DocumentModel.Selection.Start).RightToLeft)
				state.Visible = false;
		}
	}
}
