/*
 * Base for commands that work on selection items. Each helper forwards the allowSelectionExpanding
 * flag to the item's own start or end calculation. Because the helpers are virtual, derived
 * commands can replace how either boundary is computed.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	#region SelectionBasedCommandBase (abstarct class)
	public abstract class SelectionBasedCommandBase : RichEditCommand {
		protected SelectionBasedCommandBase(IRichEditControl control)
			: base(control) {
		}
		protected internal virtual DocumentModelPosition CalculateStartPosition(SelectionItem item, bool allowSelectionExpanding) {
			return item.CalculateStartPosition(allowSelectionExpanding);
		}
		protected internal virtual DocumentModelPosition CalculateEndPosition(SelectionItem item, bool allowSelectionExpanding) {
			return item.CalculateEndPosition(allowSelectionExpanding);
		}
	}
	#endregion
}
