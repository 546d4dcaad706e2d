/*
 * Right-to-left version of the bulleted-list toggle: it keeps the base UI state but hides itself
 * when the paragraph at the selection start is not right-to-left.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Services;

namespace CYMENEX.IxriVik.Commands
{
	#region RtlToggleBulletedListCommand
	public class RtlToggleBulletedListCommand : ToggleBulletedListCommandBase
	{
		public RtlToggleBulletedListCommand(IRichEditControl control)
			: base(control)
		{
		}
		[DescriptionResourceAttribute(IxriVikStringId.Caption_RtlToggleBulletedList)]
		public override RichEditCommandId Id { get { return RichEditCommandId.RtlToggleBulletedListItem; } }
		[DescriptionResourceAttribute(IxriVikStringId.MenuCmd_RtlBulletedListMenuItem)]
		public override string ImageName { get { return "ListBullets_RightToLeft"; } }
		public override void UpdateUIState(ICommandUIState state)
		{
			base.UpdateUIState(state);
			// Only the paragraph holding the selection start is tested, so a selection that spans
			// paragraphs of mixed direction follows its first one.
			if (!DocumentModel.ActivePieceTable.FindParagraph(DocumentModel.Selection.Start).RightToLeft)
				state.Visible = false;
		}
	}
	#endregion
}
