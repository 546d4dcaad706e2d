/*
 * Exposes en dash insertion as a command with its own ID. The transacted base runs the core
 * command that CreateInsertObjectCommand builds for the current control.
 */
using System.ComponentModel;
using CYMENEX.IxriVik.Commands.Internal;
#region Commands
namespace CYMENEX.IxriVik.Commands {
	#region InsertEnDashCommand
	public class InsertEnDashCommand : TransactedInsertObjectCommand {
		public InsertEnDashCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("Gets the ID of the InsertEnDashCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertEnDash; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertEnDashCoreCommand(Control);
		}
	}
	#endregion
}
#endregion
