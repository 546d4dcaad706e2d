/*
 * Adorner for a binding indicator that tracks mouse hover and updates itself for a given state.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface IBindingIndicatorAdorner {
		bool IsMouseOver { get; set; }
		void Update(BindingIndicatorState state);
	}
}
