/*
 * Event data with per-item adding information and a settable Cancel flag for handlers.
 */
using System.Collections.Generic;
using CYMENEX.Diagram.Core.InteractiveLayout;

namespace CYMENEX.Diagram.Core.Native {
	public interface IDiagramBeforeAddItemsEventArgs {
		IList<AddingItemInfo> ItemsMoveInfo { get; }
		bool Cancel { get; set; }
	}
}
