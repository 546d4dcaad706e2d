/*
 * Event data naming the container whose header visibility changed.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramContainerShowHeaderChangedEventArgs {
		IDiagramContainer Item { get; }
	}
}
