/*
 * Defines the menu group for border commands, with fixed caption, description and image names,
 * whose enabled state depends on the selection, in-place editing and sheet protection.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Commands.Internal {
	#region FormatBordersCommandGroup
	public class FormatBordersCommandGroup : SpreadsheetCommandGroup {
		public FormatBordersCommandGroup(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatBordersCommandGroup; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatBordersCommandGroup; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatBordersCommandGroupDescription; } }
		public override string ImageName { get { return "BordersAll"; } }
		protected override string SvgImageName { get { return "AllBorders"; } }
		/// <summary>
		/// Replaces the base rule without calling it, so the sheet's ReadOnly flag is not consulted
		/// here. Protection then gets a flag that is true only when a protection object exists and
		/// cell formatting is not locked.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, ActiveSheet != null && !ActiveSheet.Selection.IsDrawingSelected && !InnerControl.IsAnyInplaceEditorActive);
			ApplyActiveSheetProtection(state, Protection != null && !Protection.FormatCellsLocked);
		}
	}
	#endregion
}
