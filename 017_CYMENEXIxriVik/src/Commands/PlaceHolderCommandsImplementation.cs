/*
 * Declares two section-level commands, for page margins and page orientation, that mark themselves
 * as IPlaceholderCommand and do nothing in ExecuteCore. Each supplies a caption, description,
 * command id, image name and key tip. Each also works out its enabled state from the active piece
 * table, editability, the Sections capability and section protection.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Localization;
namespace CYMENEX.IxriVik.Commands {
	#region ChangeSectionPageMarginsCommand
	public class ChangeSectionPageMarginsCommand : RichEditMenuItemSimpleCommand, IPlaceholderCommand {
		public ChangeSectionPageMarginsCommand(IRichEditControl control)
			: base(control) {
		}
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeSectionPageMargins; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ChangeSectionPageMarginsDescription; } }
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ChangeSectionPageMargins; } }
		public override string ImageName { get { return "RichEditPageMargins"; } }
		protected internal override void ExecuteCore() {
		}
		/// <summary>
		/// When the active piece table cannot hold composite content, only Enabled is cleared and
		/// Visible is left as it was. Otherwise Enabled starts from IsContentEditable and that
		/// value is passed on, so the restriction and protection calls must run after the
		/// assignment, and each can still change it.
		/// </summary>
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			if (!Control.InnerControl.DocumentModel.ActivePieceTable.CanContainCompositeContent())
				state.Enabled = false;
			else {
				state.Enabled = IsContentEditable;
				state.Visible = true;
				ApplyCommandRestrictionOnEditableControl(state, DocumentModel.DocumentCapabilities.Sections, state.Enabled);
				ApplyDocumentProtectionToSelectedSections(state);
			}
		}
		public override string KeyTip { get { return "M"; } }
	}
	#endregion
	#region ChangeSectionPageOrientationCommand
	public class ChangeSectionPageOrientationCommand : RichEditMenuItemSimpleCommand, IPlaceholderCommand {
		public ChangeSectionPageOrientationCommand(IRichEditControl control)
			: base(control) {
		}
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeSectionPageOrientation; } }
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ChangeSectionPageOrientationDescription; } }
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ChangeSectionPageOrientation; } }
		public override string ImageName { get { return "RichEditPageOrientation"; } }
		protected internal override void ExecuteCore() {
		}
		/// <summary>
		/// Follows the same rule as the margins command: a piece table without composite content
		/// disables it, and otherwise editability, the Sections capability and protection of the
		/// selected sections decide.
		/// </summary>
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			if (!Control.InnerControl.DocumentModel.ActivePieceTable.CanContainCompositeContent())
				state.Enabled = false;
			else {
				state.Enabled = IsContentEditable;
				state.Visible = true;
				ApplyCommandRestrictionOnEditableControl(state, DocumentModel.DocumentCapabilities.Sections, state.Enabled);
				ApplyDocumentProtectionToSelectedSections(state);
			}
		}
		public override string KeyTip { get { return "O"; } }
	}
	#endregion
}
