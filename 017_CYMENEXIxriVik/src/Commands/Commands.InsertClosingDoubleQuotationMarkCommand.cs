/*
 * Inserts a closing double quotation mark as a transacted command. CreateInsertObjectCommand gives
 * the base class the core command for the current control.
 */
using CYMENEX.IxriVik.Commands.Internal;
#region Commands
namespace CYMENEX.IxriVik.Commands {
	#region InsertClosingDoubleQuotationMarkCommand
	public class InsertClosingDoubleQuotationMarkCommand : TransactedInsertObjectCommand {
		public InsertClosingDoubleQuotationMarkCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertClosingDoubleQuotationMarkCoreCommand(Control);
		}
	}
	#endregion
}
#endregion
