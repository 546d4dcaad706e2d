/*
 * Keeps a view's selection consistent with a focus and selection policy. ProcessSelectionChanged
 * asks the subclass's GetSelectedItems which items should stay selected, then clears the client's
 * selection and selects that set again. A counter blocks re-entry while it does so.
 * ProcessFocusChanged moves the client's focus and then calls an overridable hook. Each subclass
 * decides how an explicit focus-and-selection sync is applied.
 */
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Data;

namespace CYMENEX.XtraDialogs.Adapters {
	abstract class BaseFocusAndSelectionController : IFocusAndSelectionController {
		private int selectionChangedHandlerLocker;


		bool IsSelectionChangedHandlerLocked { get { return selectionChangedHandlerLocker > 0; } }
		void LockSelectionChangedHandler() { selectionChangedHandlerLocker++; }
		void UnlockSelectionChangedHandler() { selectionChangedHandlerLocker--; }
		protected abstract IEnumerable<TItem> GetSelectedItems<TItem>(IFocusAndSelectionControllerClient<TItem> client, IEnumerable<TItem> selectedItems);

		public abstract void ProcessSyncFocusAndSelection<TItem>(IFocusAndSelectionControllerClient<TItem> client, TItem focusedItem, IEnumerable<TItem> selectedItems);
		public void ProcessSelectionChanged<TItem>(IFocusAndSelectionControllerClient<TItem> client, IEnumerable<TItem> selectedItems) {
			// Clearing and reselecting below may make the client report another selection change;
			// such a nested call returns here instead of recursing, and the finally block always
			// releases the counter.
			if (IsSelectionChangedHandlerLocked)
				return;
			LockSelectionChangedHandler();
			try {
				var items = GetSelectedItems(client, selectedItems)?.ToArray();
				client.UnselectAll();
				client.SelectItems(items);
			}
			finally {
				UnlockSelectionChangedHandler();
			}
		}
		public void ProcessFocusChanged<TItem>(IFocusAndSelectionControllerClient<TItem> client, TItem focusedItem) {
			client.FocusItem(focusedItem);
			ProcessFocusChangedCore(client, focusedItem);
		}
		protected virtual void ProcessFocusChangedCore<TItem>(IFocusAndSelectionControllerClient<TItem> client, TItem focusedItem) { }
	}
}
