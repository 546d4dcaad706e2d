/*
 * Event data carrying the Version of a loaded document.
 */
using System;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramDocumentLoadedEventArgs {
		Version Version { get; }
	}
}
