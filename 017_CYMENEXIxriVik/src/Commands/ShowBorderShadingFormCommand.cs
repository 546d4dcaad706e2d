/*
 * Menu command that opens the borders and shading dialog for the currently selected table cells.
 * ExecuteCore collects the selected cells and passes them to the control's ShowBorderShadingForm.
 * UpdateUIStateCore enables it only when the whole selection lies in one table, then narrows that
 * by the tables capability on an editable control and by the selected table's protection.
 */
#region Using Directives

using System.ComponentModel;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Tables.Native;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;

#endregion

namespace CYMENEX.IxriVik.Commands {

	#region ShowBorderShadingFormCommand
	public class ShowBorderShadingFormCommand : RichEditMenuItemSimpleCommand {
		public ShowBorderShadingFormCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the ShowBorderShadingFormCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ShowBorderShadingForm; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ShowBorderShadingFormCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowBordersShadingForm; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowBordersShadingFormDescription; } }
		[Description("Gets the name of the resource image corresponding to ShowBorderShadingFormCommand.")]
		public override string ImageName { get { return "BordersAndShading"; } }
		[Description("Gets whether the focus should be set to the command owner after a command is executed.")]
		public override bool ShowsModalDialog { get { return true; } }
		#endregion
		protected internal override void ExecuteCore() {
			SelectedCellsCollection cellCollection = GetSelectedCellsCollection();
			// Without a selected-cells collection the command returns without opening anything.
			if (cellCollection == null)
				return;
			Control.ShowBorderShadingForm(cellCollection);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Set first because the next two calls build on it. The editable-control restriction
			// receives it as its condition, and the protection check is applied last to that
			// result.
			state.Enabled = DocumentModel.Selection.IsWholeSelectionInOneTable();
			ApplyCommandRestrictionOnEditableControl(state, DocumentModel.DocumentCapabilities.Tables, state.Enabled);
			ApplyDocumentProtectionToSelectedTable(state);
		}
	}
	#endregion
}
