/*
 * Base for menu groups that only hold other commands: forcing one to execute does nothing.
 */
using CYMENEX.Utils.Commands;

namespace CYMENEX.SyvoRia.Commands.Internal {
	#region SpreadsheetCommandGroup
	public abstract class SpreadsheetCommandGroup : SpreadsheetCommand {
		protected SpreadsheetCommandGroup(ISpreadsheetControl control) : base(control) { }
		public override void ForceExecute(ICommandUIState state) { }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			// Enabled only for editable content with an active sheet that is not read-only; always
			// visible and never checked.
			state.Enabled = IsContentEditable && ActiveSheet != null && !ActiveSheet.ReadOnly;
			state.Visible = true;
			state.Checked = false;
		}
	}
	#endregion
}
