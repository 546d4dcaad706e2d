/*
 * Inserts a table of figures through the base class's transacted insert-object flow, while
 * InsertTableOfFiguresCoreCommand performs the insertion itself.
 */
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	public class InsertTableOfFiguresCommand : TransactedInsertObjectCommand {
		public InsertTableOfFiguresCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.Description("Gets the ID of the InsertTableOfFiguresCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertTableOfFigures; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertTableOfFiguresCoreCommand(this.Control);
		}
	}
}
