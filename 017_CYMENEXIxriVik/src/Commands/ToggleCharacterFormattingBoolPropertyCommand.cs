/*
 * Character toggle for bool properties, where the current value itself is the checked state.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Commands {
	public abstract class ToggleCharacterFormattingBoolPropertyCommand : ToggleChangeCharacterFormattingCommandBase<bool> {
		protected ToggleCharacterFormattingBoolPropertyCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal override bool IsCheckedValue(bool value) {
			// True shows checked, false shows unchecked.
			return value;
		}
	}
}
