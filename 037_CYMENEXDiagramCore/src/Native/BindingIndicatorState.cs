/*
 * Four display states for a binding indicator, passed to IBindingIndicatorAdorner.Update.
 */
using System.Windows;
using System.Windows.Controls;

namespace CYMENEX.Diagram.Core.Native {
	public enum BindingIndicatorState {
		Hidden,
		Inactive,
		HoverInactive,
		Active
	}
}
