/*
 * Wraps an adorner used temporarily; Finish ends that use.
 */
namespace CYMENEX.Diagram.Core.Native {
	public interface ITemporaryAdorner {
		IAdorner Adorner { get; }
		void Finish();
	}
}
