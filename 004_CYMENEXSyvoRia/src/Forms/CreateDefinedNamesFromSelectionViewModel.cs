/*
 * Holds the four edge choices of a dialog that creates defined names from the selected cells, and
 * hands them to the command that does the work. Each flag setter raises a change notification only
 * when the new value differs from the stored one. ApplyChanges passes the whole view model to the
 * command, which reads the flags from it.
 */
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils.DataBinding;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Commands;

namespace CYMENEX.SyvoRia.Forms {
	public class CreateDefinedNamesFromSelectionViewModel : ViewModelBase {
		readonly ISpreadsheetControl control;
		bool useTopRow;
		bool useBottomRow;
		bool useLeftColumn;
		bool useRightColumn;
		public CreateDefinedNamesFromSelectionViewModel(ISpreadsheetControl control) {
			Guard.ArgumentNotNull(control, "control");
			this.control = control;
		}
		public ISpreadsheetControl Control { get { return control; } }
		protected internal DocumentModel DocumentModel { get { return control.InnerControl.DocumentModel; } }
		public bool UseTopRow {
			get { return useTopRow; }
			set {
				if (UseTopRow == value)
					return;
				useTopRow = value;
				OnPropertyChanged("UseTopRow");
			}
		}
		public bool UseBottomRow {
			get { return useBottomRow; }
			set {
				if(UseBottomRow == value)
					return;
				useBottomRow = value;
				OnPropertyChanged("UseBottomRow");
			}
		}
		public bool UseLeftColumn {
			get { return useLeftColumn; }
			set {
				if (UseLeftColumn == value)
					return;
				useLeftColumn = value;
				OnPropertyChanged("UseLeftColumn");
			}
		}
		public bool UseRightColumn {
			get { return useRightColumn; }
			set {
				if (UseRightColumn == value)
					return;
				useRightColumn = value;
				OnPropertyChanged("UseRightColumn");
			}
		}
		public void ApplyChanges() {
			// If the control returns nothing for this id, or returns a command of another type,
			// the cast yields null and a new command is built over the same control.
			CreateDefinedNamesFromSelectionCommand command = Control.CreateCommand(SpreadsheetCommandId.FormulasCreateDefinedNamesFromSelection) as CreateDefinedNamesFromSelectionCommand;
			if (command == null)
				command = new CreateDefinedNamesFromSelectionCommand(Control);
			command.ApplyChanges(this);
		}
	}
}
