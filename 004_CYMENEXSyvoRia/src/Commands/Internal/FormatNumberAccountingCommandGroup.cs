/*
 * Defines the menu group for accounting number formats, with fixed caption and description ids and
 * image names.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Commands.Internal {
	#region FormatNumberAccountingCommandGroup
	public class FormatNumberAccountingCommandGroup : SpreadsheetCommandGroup {
		public FormatNumberAccountingCommandGroup(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatNumberAccountingCommandGroup; } }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatNumberAccountingCommandGroup; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_FormatNumberAccountingCommandGroupDescription; } }
		public override string ImageName { get { return "FormatNumberCurrency"; } }
		protected override string SvgImageName { get { return "Currency"; } }
		/// <summary>
		/// Replaces the base rule without calling it, so the sheet's ReadOnly flag is not
		/// consulted. The group needs an editable control, an active sheet, no selected drawing and
		/// no open in-place editor. Protection then gets a flag that is true only when a protection
		/// object exists and cell formatting is not locked.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			ApplyCommandRestrictionOnEditableControl(state, DocumentCapability.Default, ActiveSheet != null && !ActiveSheet.Selection.IsDrawingSelected && !InnerControl.IsAnyInplaceEditorActive);
			ApplyActiveSheetProtection(state, Protection != null && !Protection.FormatCellsLocked);
		}
	}
	#endregion
}
