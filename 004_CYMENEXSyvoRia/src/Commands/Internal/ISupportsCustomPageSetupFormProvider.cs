/*
 * Lets a command hold a settable provider for showing the page setup form.
 */
namespace CYMENEX.SyvoRia.Commands.Internal {
	#region ISupportsCustomPageSetupFormProvider
	public interface ISupportsCustomPageSetupFormProvider {
		IPageSetupFormProvider PageSetupFormProvider { get; set; }
	}
	#endregion
}
