/*
 * Exposes line break insertion as a command with its own ID. The transacted base runs the core
 * command that CreateInsertObjectCommand builds for the current control.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Commands.Internal;
#region Commands
namespace CYMENEX.IxriVik.Commands {
	#region InsertLineBreakCommand
	public class InsertLineBreakCommand : TransactedInsertObjectCommand {
		public InsertLineBreakCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("Gets the ID of the InsertLineBreakCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertLineBreak; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertLineBreakCoreCommand(Control);
		}
	}
	#endregion
}
#endregion
