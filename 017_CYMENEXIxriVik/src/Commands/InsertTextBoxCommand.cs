/*
 * Inserts a floating text box as a transacted command, uses a move to the start of the paragraph
 * as its delete step, and disables itself where the active piece table cannot hold composite
 * content.
 */
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Internal;
namespace CYMENEX.IxriVik.Commands {
	public class InsertTextBoxCommand  : TransactedInsertObjectCommand{
		public InsertTextBoxCommand(IRichEditControl control)
			: base(control) {
		}
		[System.ComponentModel.Description("Gets the ID of the InsertTextBoxCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertTextBox; } }
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertFloatingObjectTextBoxCoreCommand(this.Control);
		}
		protected internal override Command CreateDeleteCommand() {
			return new MoveSelectionToBeginOfParagraph(Control);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			// Checked after the base update, so it can turn the command off but never turns it
			// back on.
			if (!Control.InnerControl.DocumentModel.ActivePieceTable.CanContainCompositeContent())
				state.Enabled = false;
		}
		public override string KeyTip {
			get { return "X"; }
		}
	}
}
