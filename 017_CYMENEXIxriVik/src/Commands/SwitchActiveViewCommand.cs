/*
 * Base for menu commands that switch the control's active view. Each subclass supplies a ViewType,
 * and executing the command assigns it to the inner control. The menu item is always enabled and
 * visible, and it is shown as checked only while that view is already active.
 */
using CYMENEX.IxriVik.API.Native;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Commands;
namespace CYMENEX.IxriVik.Commands {
	#region SwitchActiveViewCommand
	public abstract class SwitchActiveViewCommand : RichEditMenuItemSimpleCommand {
		protected internal abstract RichEditViewType ViewType { get; }
		protected SwitchActiveViewCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal override void ExecuteCore() {
			InnerControl.ActiveViewType = ViewType;
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			state.Checked = ActiveViewType == ViewType;
			state.Enabled = true;
			state.Visible = true;
		}
	}
	#endregion
}
