/*
 * Defines the menu group for clear commands, with fixed caption, description and image name; it
 * keeps the base enabling rule and adds one more condition to it.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Commands.Internal {
	#region FormatClearCommandGroup
	public class FormatClearCommandGroup : SpreadsheetCommandGroup {
		public FormatClearCommandGroup(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatClearCommandGroup; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatClearCommandGroup; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatClearCommandGroupDescription; } }
		public override string ImageName { get { return "ClearAll"; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// The base rule runs first: editable content and an active sheet that is not
			// read-only. The group is then disabled while the comment in-place editor is active,
			// even if the base enabled it.
			base.UpdateUIStateCore(state);
			state.Enabled = state.Enabled && !InnerControl.IsCommentInplaceEditorActive;
		}
	}
	#endregion
}
