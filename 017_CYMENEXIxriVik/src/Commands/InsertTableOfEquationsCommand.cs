/*
 * Inserts a table of equations through the base class's transacted insert-object flow, while
 * InsertTableOfEquationsCoreCommand performs the insertion itself.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands.Internal;
namespace CYMENEX.IxriVik.Commands {
	public class InsertTableOfEquationsCommand : TransactedInsertObjectCommand {
		public InsertTableOfEquationsCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.Description("Gets the ID of the InsertTableOfEquationsCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertTableOfEquations; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertTableOfEquationsCoreCommand(this.Control);
		}
	}
}
