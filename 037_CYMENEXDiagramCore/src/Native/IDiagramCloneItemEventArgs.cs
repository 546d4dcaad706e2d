/*
 * Per-item clone data; handlers may assign Store and Restore callbacks that take a diagram item.
 */
using System;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramCloneItemEventArgs {
		IDiagramItem Item { get; }

		Action<IDiagramItem> Store { get; set; }
		Action<IDiagramItem> Restore { get; set; }
	}
}
