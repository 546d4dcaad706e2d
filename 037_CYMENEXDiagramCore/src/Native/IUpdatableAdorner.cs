/*
 * Wraps an adorner that is refreshed on demand through Update.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IUpdatableAdorner {
		IAdorner Adorner { get; }
		void Update();
	}
}
