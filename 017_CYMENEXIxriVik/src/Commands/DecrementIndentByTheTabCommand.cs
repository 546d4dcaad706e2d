/*
 * Decreases indentation by creating a new DecrementParagraphIndentCommand and running it through
 * ForceExecute with a default UI state instead of the caller's state.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Commands {
	public class DecrementIndentByTheTabCommand : DecrementIndentCommandBase {
		public DecrementIndentByTheTabCommand(IRichEditControl control)
			: base(control) {
		}
		protected internal override void DecrementParagraphIndent() {
			DecrementParagraphIndentCommand decrementParagraphIndentCommand = CreateDecrementParagraphIndentCommand();
			decrementParagraphIndentCommand.ForceExecute(CreateDefaultCommandUIState());
		}
		/// <summary>
		/// Virtual so that a subclass can substitute the inner command.
		/// </summary>
		protected internal virtual DecrementParagraphIndentCommand CreateDecrementParagraphIndentCommand() {
			return new DecrementParagraphIndentCommand(Control);
		}
	}
}
