/*
 * Base for character-formatting commands shown as on/off: after the base UI update, the command is
 * checked when a current property value is obtained and the subclass accepts it.
 */
using CYMENEX.Utils.Commands;

namespace CYMENEX.IxriVik.Commands {
	public abstract class ToggleChangeCharacterFormattingCommandBase<T> : ChangeCharacterFormattingCommandBase<T> where T : struct {
		protected internal abstract bool IsCheckedValue(T value);
		protected ToggleChangeCharacterFormattingCommandBase(IRichEditControl control)
			: base(control) {
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			state.Checked = IsChecked();
		}
		protected internal virtual bool IsChecked() {
			T value;
			// When no current value is obtained, the command shows unchecked and IsCheckedValue is
			// not called.
			if (GetCurrentPropertyValue(out value))
				return IsCheckedValue(value);
			else
				return false;
		}
	}
}
