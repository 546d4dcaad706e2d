/*
 * Single-selection policy: any non-empty selection collapses to the client's focused item, so with
 * rows 3 and 5 selected and row 5 focused only row 5 stays selected. An empty or null selection
 * becomes an empty array. A sync selects only the focused item.
 */
using System.Collections.Generic;

namespace CYMENEX.XtraDialogs.Adapters {
	using System.Linq;

	sealed class SingleFocusAndSelectionController : BaseFocusAndSelectionController {
		protected override IEnumerable<TItem> GetSelectedItems<TItem>(IFocusAndSelectionControllerClient<TItem> client, IEnumerable<TItem> selectedItems) {
			return selectedItems != null && selectedItems.Any() ? new TItem[] { client.GetFocusedItem() } : EmptyArray<TItem>.Instance;
		}

		public override void ProcessSyncFocusAndSelection<TItem>(IFocusAndSelectionControllerClient<TItem> client, TItem focusedItem, IEnumerable<TItem> selectedItems) {
			client.SelectItems(new[] { focusedItem });
		}
	}
}
