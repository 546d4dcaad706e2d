/*
 * Mouse handler whose TryProcessHyperlinkClick creates an OpenHyperlinkContextMenuItemCommand for
 * its control and executes it at once, with no CanExecute check first.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Mouse {
	#region HyperlinkMouseClickHandler
	public class HyperlinkMouseClickHandler : SpreadsheetMouseHandler {
		public HyperlinkMouseClickHandler(ISpreadsheetControl control)
			: base(control) {
		}
		protected internal void TryProcessHyperlinkClick() {
			OpenHyperlinkContextMenuItemCommand command = new OpenHyperlinkContextMenuItemCommand(Control);
			command.Execute();
		}
	}
	#endregion
}
