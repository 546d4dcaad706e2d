/*
 * Wraps a control in a new ControlPresenterProvider and exposes that one instance as Provider for
 * the adapter's whole lifetime.
 */
using System.Windows.Forms;
using CYMENEX.Dialogs.Core.Services;

namespace CYMENEX.XtraDialogs.Adapters {
	sealed class ControlWrapperWindowPresenterProviderStrategy : IWindowPresenterProviderStrategy {
		readonly ControlPresenterProvider subclasser;
		public ControlWrapperWindowPresenterProviderStrategy(Control control) {
			subclasser = new ControlPresenterProvider(control);
		}
		
		public IWindowPresenterProvider Provider { get { return subclasser; } }
	}
}
