/*
 * Inserts a field through a transacted wrapper around InsertFieldCoreCommand, which
 * CreateInsertObjectCommand creates for the current control.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Commands.Internal;
#region Commands
namespace CYMENEX.IxriVik.Commands {
	#region InsertFieldCommand
	public class InsertFieldCommand : TransactedInsertObjectCommand {
		public InsertFieldCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("Gets or sets the field code for the field that the command inserts.")]
		public string FieldCode {
			get {
				InsertFieldCoreCommand command = (InsertFieldCoreCommand)InsertObjectCommand;
				return command.FieldCode;
			}
			set {
				InsertFieldCoreCommand command = (InsertFieldCoreCommand)InsertObjectCommand;
				command.FieldCode = value;
			}
		}
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertFieldCoreCommand(Control);
		}
	}
	#endregion
}
#endregion
