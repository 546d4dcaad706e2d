/*
 * Explorer-style policy: only the last of the reported items stays selected, so a selection of
 * rows 2, 7 and 4 becomes row 4 alone. A null or empty selection becomes an empty array. A sync
 * selects just the focused item.
 */
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.XtraDialogs.Adapters {
	sealed class WinExplorerViewFocusAndSelectionController : BaseFocusAndSelectionController {
		protected override IEnumerable<TItem> GetSelectedItems<TItem>(IFocusAndSelectionControllerClient<TItem> client, IEnumerable<TItem> selectedItems) {
			if (selectedItems == null || !selectedItems.Any())
				return EmptyArray<TItem>.Instance;
			var item = selectedItems.LastOrDefault();
			return new[] { item };
		}
		public override void ProcessSyncFocusAndSelection<TItem>(IFocusAndSelectionControllerClient<TItem> client, TItem focusedItem, IEnumerable<TItem> selectedItems) {
			client.SelectItems(new[] { focusedItem });
		}
	}
}
