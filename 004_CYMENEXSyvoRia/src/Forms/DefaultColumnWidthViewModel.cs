/*
 * Holds the default column width typed into a dialog and forwards it to the format command for
 * validation and for applying. Validate and ApplyChanges each obtain their own command instance,
 * so no command is kept between calls.
 */
using CYMENEX.Utils.DataBinding;
using CYMENEX.SyvoRia.Services;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Forms {
	public class DefaultColumnWidthViewModel : ViewModelBase {
		readonly ISpreadsheetControl control;
		float val;
		public DefaultColumnWidthViewModel(ISpreadsheetControl control) {
			Guard.ArgumentNotNull(control, "control");
			this.control = control;
		}
		public ISpreadsheetControl Control { get { return control; } }
		public float Value {
			get { return val; }
			set {
				if (Value == value)
					return;
				val = value;
				OnPropertyChanged("Value");
			}
		}
		public bool Validate() {
			ShowDefaultColumnWidthFormCommand command = CreateCommand();
			return command.Validate(Value);
		}
		public void ApplyChanges() {
			ShowDefaultColumnWidthFormCommand command = CreateCommand();
			command.ApplyChanges(Value);
		}
		ShowDefaultColumnWidthFormCommand CreateCommand() {
			// Builds the command directly when the control offers none of this type for the id.
			ShowDefaultColumnWidthFormCommand command = Control.CreateCommand(SpreadsheetCommandId.FormatDefaultColumnWidth) as ShowDefaultColumnWidthFormCommand;
			if (command == null)
				command = new ShowDefaultColumnWidthFormCommand(Control);
			return command;
		}
	}
}
