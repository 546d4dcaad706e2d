/*
 * Inserts a table of contents through the transacted insert-object flow of the base class, with
 * InsertTableOfContentsCoreCommand doing the insertion, and offers the single-letter key tip T.
 */
using CYMENEX.IxriVik.Services.Implementation;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	public class InsertTableOfContentsCommand : TransactedInsertObjectCommand {
		public InsertTableOfContentsCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.Description("Gets the ID of the InsertTableOfContentsCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertTableOfContents; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertTableOfContentsCoreCommand(this.Control);
		}
		public override string KeyTip {
			get { return "T"; }
		}
	}
}
