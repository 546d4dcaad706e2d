/*
 * Edits a table's name through the defined-name dialog model, sending validation and saving to a
 * table-specific command, and forbids both reference changes and deletion.
 */
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms {
	public class TableNameViewModel : DefineNameViewModel {
		public TableNameViewModel(ISpreadsheetControl control)
			: base(control) {
		}
		public override DefineNameViewModel Clone() {
			// The copy is bound to the same control before state is copied from this instance.
			TableNameViewModel result = new TableNameViewModel(Control);
			result.CopyFrom(this);
			return result;
		}
		public override bool Validate() {
			TableNameCommand command = new TableNameCommand(Control);
			return command.Validate(this);
		}
		public override void ApplyChanges() {
			TableNameCommand command = new TableNameCommand(Control);
			command.ApplyChanges(this);
		}
		public override bool IsReferenceChangeAllowed { get { return false; } }
		public override bool IsDeleteAllowed { get { return false; } }
	}
}
