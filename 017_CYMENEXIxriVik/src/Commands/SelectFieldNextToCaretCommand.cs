/*
 * Field-selection command that keeps the caret where it is. CanChangePosition always allows the
 * change. ChangePosition returns the current log position unchanged, so the field is chosen at the
 * caret itself.
 */
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	#region SelectFieldNextToCaretCommand
	public class SelectFieldNextToCaretCommand : SelectFieldNextPrevToCaretCommand {
		public SelectFieldNextToCaretCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SelectFieldNextToCaret; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SelectFieldNextToCaretDescription; } }
		#endregion
		protected internal override bool CanChangePosition(DocumentModelPosition pos) {
			// Any position is accepted; no check is made.
			return true;
		}
		protected internal override DocumentLogPosition ChangePosition(DocumentModelPosition pos) {
			// Returning the same log position means the caret is not moved before the field is
			// selected.
			return pos.LogPosition;
		}
	}
	#endregion
}
