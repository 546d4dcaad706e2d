/*
 * Command that toggles the field codes of all fields by delegating to the document model.
 * ToggleAllFieldsCommandBase supplies the UI state, and this class supplies only identifiers and
 * the action.
 */
using System.ComponentModel;
namespace CYMENEX.IxriVik.Commands {
	#region ToggleAllFieldsCommand
	public class ToggleAllFieldsCommand : ToggleAllFieldsCommandBase {
		public ToggleAllFieldsCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the ToggleAllFieldsCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ToggleAllFields; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ToggleAllFieldsCommand.")]
		public override Localization.IxriVikStringId MenuCaptionStringId { get { return Localization.IxriVikStringId.MenuCmd_ToggleAllFields; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override Localization.IxriVikStringId DescriptionStringId { get { return Localization.IxriVikStringId.MenuCmd_ToggleAllFieldsDescription; } }
		[Description("Gets the name of the resource image assigned to the command.")]
		public override string ImageName {
			get { return string.Empty; }
		}
		#endregion
		/// <summary>
		/// The single model call acts on all fields at once and reads no selection or caret
		/// position.
		/// </summary>
		protected internal override void ExecuteCore() {
			DocumentModel.ToggleAllFieldCodes();
		}
	}
	#endregion
}
