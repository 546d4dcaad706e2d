/*
 * Focus and selection handling is split between a controller and a client. Each controller method
 * takes the client it acts on, and the methods are generic, so one controller can serve clients of
 * any item type. The client offers paired begin and end selection calls, unselect, select, focus
 * and a query for the focused item.
 */
using System.Collections.Generic;

namespace CYMENEX.XtraDialogs.Adapters
{
    internal interface IFocusAndSelectionController
    {
        void ProcessSelectionChanged<TItem>(IFocusAndSelectionControllerClient<TItem> client, IEnumerable<TItem> selectedItems);
        void ProcessFocusChanged<TItem>(IFocusAndSelectionControllerClient<TItem> client, TItem focusedItem);
        void ProcessSyncFocusAndSelection<TItem>(IFocusAndSelectionControllerClient<TItem> client, TItem focusedItem, IEnumerable<TItem> selectedItems);
    }

    /// <summary>
    /// Operations on one item type that a controller can invoke on a client.
    /// </summary>
    internal interface IFocusAndSelectionControllerClient<TItem>
    {
        void BeginSelection();
        void EndSelection();
        void UnselectAll();
        void SelectItems(IEnumerable<TItem> items);
        void FocusItem(TItem item);
        TItem GetFocusedItem();
    }
}
