/*
 * Event data holding the items being deleted in an IList.
 */
using System.Collections.Generic;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramItemsDeletingInternalEventArgs {
		IList<IDiagramItem> Items { get; }
	}
}
