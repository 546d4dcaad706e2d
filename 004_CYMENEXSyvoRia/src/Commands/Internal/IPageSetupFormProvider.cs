/*
 * Shows a page setup form for a given page setup view model.
 */
namespace CYMENEX.SyvoRia.Commands.Internal {
	#region IPageSetupFormProvider
	public interface IPageSetupFormProvider {
		void ShowPageSetupForm(CYMENEX.SyvoRia.Forms.PageSetupViewModel viewModel);
	}
	#endregion
}
