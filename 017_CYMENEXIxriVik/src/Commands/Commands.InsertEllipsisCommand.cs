/*
 * Exposes ellipsis insertion as a command with its own ID. The transacted base runs the core
 * command that CreateInsertObjectCommand builds for the current control.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Commands.Internal;
#region Commands
namespace CYMENEX.IxriVik.Commands {
	#region InsertEllipsisCommand
	public class InsertEllipsisCommand : TransactedInsertObjectCommand {
		public InsertEllipsisCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("Gets the ID of the InsertEllipsisCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertEllipsis; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertEllipsisCoreCommand(Control);
		}
	}
	#endregion
}
#endregion
