/*
 * Extends ObservableCollection so the whole list can be swapped in place with one Reset
 * notification plus Count and indexer property notices, rather than one event per added or removed
 * item.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace LorroNex.Gui.Core.Collections;

/// <summary>
/// ObservableCollection that supports bulk replacement with one notification (Reset), avoiding
/// O(N) UI churn on every poll.
/// </summary>
public sealed class RangeObservableCollection<T> : ObservableCollection<T>
{
    public RangeObservableCollection()
    {
    }

    public RangeObservableCollection(IEnumerable<T> collection) : base(collection)
    {
    }

    public void ReplaceAll(IEnumerable<T> items)
    {
        // CheckReentrancy throws if this is called from inside a CollectionChanged handler while
        // another handler is listening, so the swap cannot run in the middle of a notification.
        CheckReentrancy();
        // Writing to the inner Items list raises no per-item events; a null items argument leaves
        // the collection empty, still followed by the three notifications.
        Items.Clear();
        if (items != null)
        {
            foreach (var item in items)
                Items.Add(item);
        }
        OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
        OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
}
