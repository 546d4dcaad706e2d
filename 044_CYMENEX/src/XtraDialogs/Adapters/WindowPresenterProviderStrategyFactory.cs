/*
 * Uses a control that already implements IWindowPresenterProvider as its own provider, otherwise
 * wraps it in a subclasser, and always returns a self-hosted strategy.
 */
using CYMENEX.XtraDialogs.Base;
using System.Windows.Forms;
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.XtraDialogs.Adapters {
	static class WindowPresenterProviderStrategyFactory {
		public static IWindowPresenterProviderStrategy Create(Control control) {
			IWindowPresenterProvider provider = (control is IWindowPresenterProvider) ?
				(IWindowPresenterProvider)control : new ControlWindowProviderSubclasser(control);
			return new SelfHostedWindowPresenterProviderStrategy(provider);
		}
	}
}
