/*
 * Lets a handler produce ImageSource from raw ImageData, within the root transaction provided.
 */
using System.Windows;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramCustomLoadImageEventArgs {
		IDiagramImage Image { get; }
		object ImageData { get; }
		object ImageSource { get; set; }
		TransactionWithContext RootTransaction { get; }
	}
}
