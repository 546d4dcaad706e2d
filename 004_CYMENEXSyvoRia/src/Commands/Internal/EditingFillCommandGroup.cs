/*
 * Defines the Fill command group for the spreadsheet menu, with its caption, description, command
 * id and images. It starts from the base class's enabled state and also disables the group while
 * the comment in-place editor is active.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;
namespace CYMENEX.SyvoRia.Commands.Internal {
	public class EditingFillCommandGroup : SpreadsheetCommandGroup {
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_EditingFillCommandGroup; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_EditingFillCommandGroupDescription; } }
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.EditingFillCommandGroup; } }
		public override string ImageName { get { return "EditingFillDown"; } }
		protected override string SvgImageName => "FillDown";
		public EditingFillCommandGroup(ISpreadsheetControl control)
			: base(control) {
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			// The &= keeps any disabling done by the base update, so this line can only turn the
			// group off, never on.
			state.Enabled &= !InnerControl.IsCommentInplaceEditorActive;
		}
	}
}
