/*
 * Multiple-selection policy: any reported selection is kept as is. An explicit sync selects the
 * given items plus the focused item. With no selected items only the focused item is selected;
 * with a null focused item only the selected items are.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraDialogs.Adapters {
	sealed class MultipleFocusAndSelectionController : BaseFocusAndSelectionController {
		protected override IEnumerable<TItem> GetSelectedItems<TItem>(IFocusAndSelectionControllerClient<TItem> client, IEnumerable<TItem> selectedItems) {
			return selectedItems;
		}

		public override void ProcessSyncFocusAndSelection<TItem>(IFocusAndSelectionControllerClient<TItem> client, TItem focusedItem, IEnumerable<TItem> selectedItems) {
			var focusedItems = new[] { focusedItem };
			var items = selectedItems == null ? focusedItems
				: (focusedItem == null ? selectedItems : selectedItems.Concat(focusedItems));
			client.SelectItems(items);
		}
	}
}
