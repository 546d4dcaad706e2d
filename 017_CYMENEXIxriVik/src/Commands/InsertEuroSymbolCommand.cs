/*
 * Inserts a euro symbol as a transacted insertion. This class only names its ID and supplies
 * InsertEuroSymbolCoreCommand as the step that adds the character.
 */
using CYMENEX.IxriVik.Commands.Internal;

namespace CYMENEX.IxriVik.Commands {
	using System.ComponentModel;
	public class InsertEuroSymbolCommand : TransactedInsertObjectCommand {
		public InsertEuroSymbolCommand(IRichEditControl control)
			: base(control) {
		}
		[ 
#region Obfuscation
		DescriptionAttribute("CYMENEX.IxriVik.Core")
#endregion Obfuscation
		]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertEuroSymbol; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertEuroSymbolCoreCommand(Control);
		}
	}
}
