/*
 * Exposes em dash insertion as a command with its own ID. The transacted base runs the core
 * command that CreateInsertObjectCommand builds for the current control.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Commands.Internal;
#region Commands
namespace CYMENEX.IxriVik.Commands {
	#region InsertEmDashCommand
	public class InsertEmDashCommand : TransactedInsertObjectCommand {
		public InsertEmDashCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("Gets the ID of the InsertEmDashCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertEmDash; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertEmDashCoreCommand(Control);
		}
	}
	#endregion
}
#endregion
