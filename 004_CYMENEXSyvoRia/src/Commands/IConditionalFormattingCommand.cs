/*
 * Lets a command check a conditional formatting view model with Validate and apply it with
 * ApplyChanges.
 */
using CYMENEX.SyvoRia.Forms;

namespace CYMENEX.SyvoRia.Commands {
	#region IConditionalFormattingCommand
	public interface IConditionalFormattingCommand {
		void ApplyChanges(CYMENEX.SyvoRia.Forms.ConditionalFormattingViewModelBase viewModel);
		bool Validate(ConditionalFormattingViewModelBase viewModel);
	}
	#endregion
}
