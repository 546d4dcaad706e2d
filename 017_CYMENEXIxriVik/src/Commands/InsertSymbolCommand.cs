/*
 * Inserts a symbol as a transacted insertion whose core step is InsertSymbolCoreCommand.
 * SymbolInfo reads and writes the settings directly on that core step, so it must be set before
 * the command executes.
 */
namespace CYMENEX.IxriVik.Commands {
	using CYMENEX.IxriVik.Commands.Internal;
	using CYMENEX.IxriVik.Utils;
	#region IInsertSymbolCommand
	public interface IInsertSymbolCommand {
		SymbolProperties SymbolInfo { get; set; }
	}
	#endregion
	#region InsertSymbolCommand
	public class InsertSymbolCommand : TransactedInsertObjectCommand, IInsertSymbolCommand {
		public InsertSymbolCommand(IRichEditControl control)
			: base(control) {
		}
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertSymbol; } }
		public SymbolProperties SymbolInfo {
			get {
				// The cast relies on InsertObjectCommand having been created by
				// CreateInsertObjectCommand below.
				InsertSymbolCoreCommand command = (InsertSymbolCoreCommand)InsertObjectCommand;
				return command.SymbolInfo;
			}
			set {
				InsertSymbolCoreCommand command = (InsertSymbolCoreCommand)InsertObjectCommand;
				command.SymbolInfo = value;
			}
		}
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertSymbolCoreCommand(Control);
		}
	}
	#endregion
}
