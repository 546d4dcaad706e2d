/*
 * Commands that act on the control's in-place cell editor. The base class gives every subclass no
 * menu caption or description and exposes the control's editor. It enables a command only while
 * content is editable and the editor is active. Subclasses put their action in ExecuteCore;
 * InplaceToggleEditModeCommand asks the editor to switch its edit mode.
 */
using System.ComponentModel;
using CYMENEX.Localization;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Localization;
namespace CYMENEX.SyvoRia.Commands {
	#region InplaceEditorSimpleCommand (abstract class)
	public abstract class InplaceEditorSimpleCommand : SpreadsheetMenuItemSimpleCommand {
		protected InplaceEditorSimpleCommand(ISpreadsheetControl control) : base(control) { }
		public override SyvoRiaStringId MenuCaptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
		public override SyvoRiaStringId DescriptionStringId { get { return SyvoRiaStringId.MenuCmd_None; } }
		protected InnerCellInplaceEditor InplaceEditor { get { return InnerControl.InplaceEditor; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			// Both conditions must hold; subclasses that override this method may relax them.
			state.Enabled = IsContentEditable && InnerControl.IsInplaceEditorActive;
		}
	}
	#endregion
	#region InplaceToggleEditModeCommand
	public class InplaceToggleEditModeCommand : InplaceEditorSimpleCommand {
		public InplaceToggleEditModeCommand(ISpreadsheetControl control) : base(control) { }
		#region Properties
		[Description("")]
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.InplaceToggleEditMode; } }
		#endregion
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			InplaceEditor.ToggleEditMode();
		}
	}
	#endregion
}
