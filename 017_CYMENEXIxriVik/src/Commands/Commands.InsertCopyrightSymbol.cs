using System.ComponentModel;
using CYMENEX.IxriVik.Commands.Internal;
namespace CYMENEX.IxriVik.Commands {
	#region InsertCopyrightSymbolCommand
	public class InsertCopyrightSymbolCommand : TransactedInsertObjectCommand {
		public InsertCopyrightSymbolCommand(IRichEditControl control)
			: base(control) {
		}
		[Description("Gets the ID of the InsertCopyrightSymbolCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertCopyrightSymbol; } }
		/// <summary>
		/// The core command inserts the symbol; this wrapper makes the insertion one undoable step.
		/// </summary>
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertCopyrightSymbolCoreCommand(Control);
		}
	}
	#endregion
}
