/*
 * Inserts a table of tables through the base class's transacted insert-object flow, while
 * InsertTableOfTablesCoreCommand performs the insertion itself.
 */
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	public class InsertTableOfTablesCommand : TransactedInsertObjectCommand {
		public InsertTableOfTablesCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.Description("Gets the ID of the InsertTableOfTablesCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertTableOfTables; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertTableOfTablesCoreCommand(this.Control);
		}
	}
}
