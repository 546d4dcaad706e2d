/*
 * Context-menu variant of the clear-contents command with its own id; it reuses the base enabling
 * rule.
 */
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;

namespace CYMENEX.SyvoRia.Commands.Internal {
	public class FormatClearContentsContextMenuItemCommand : FormatClearContentsCommand {
		public FormatClearContentsContextMenuItemCommand(ISpreadsheetControl control)
			: base(control) {
		}
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.FormatClearContentsContextMenuItem; } }
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			// Hides the item whenever the base rule disables it, so the context menu shows no
			// greyed-out entry.
			state.Visible = state.Enabled;
		}
	}
}
