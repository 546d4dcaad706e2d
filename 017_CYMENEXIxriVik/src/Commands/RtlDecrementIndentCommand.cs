/*
 * Right-to-left counterpart of the decrement-indent command, with its own command ID and image. It
 * hides itself unless the paragraph at the selection start is right-to-left.
 */
using System.ComponentModel;
using CYMENEX.Utils.Commands;
namespace CYMENEX.IxriVik.Commands {
	public class RtlDecrementIndentCommand : DecrementIndentCommandBase {
		public RtlDecrementIndentCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.RtlDecreaseIndent; } }
		[Description("")]
		public override string ImageName { get { return "IndentDecrease_RightToLeft"; } }
		#endregion
		public override void UpdateUIState(ICommandUIState state) {
			base.UpdateUIState(state);
			if (!DocumentModel.ActivePieceTable.FindParagraph(DocumentModel.Selection.Start).RightToLeft)
				state.Visible = false;
		}
	}
}
