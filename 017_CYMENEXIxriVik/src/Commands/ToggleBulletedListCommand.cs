/*
 * Left-to-right bulleted-list toggle that mirrors the right-to-left command: it hides itself when
 * the paragraph at the selection start is right-to-left, so the two never show together.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Design;
using CYMENEX.IxriVik.Services;


namespace CYMENEX.IxriVik.Commands {
	#region ToggleBulletedListCommand
	public class ToggleBulletedListCommand : ToggleBulletedListCommandBase {
		public ToggleBulletedListCommand(IRichEditControl control)
			: base(control) {
		}
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			if (DocumentModel.ActivePieceTable.FindParagraph(DocumentModel.Selection.Start).RightToLeft)
				state.Visible = false;
		}
	}
	#endregion
}
