using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace LorroNex.Gui.Core.Collections;

/// <summary>
/// A collection supporting bulk range replacement operations that fire NotifyCollectionChangedAction.Reset.
/// This ensures ItemsControl and other bindings update their layout in a single pass without flickering.
/// </summary>
public class RangeObservableCollection<T> : ObservableCollection<T>
{
    public RangeObservableCollection() : base() { }
    public RangeObservableCollection(IEnumerable<T> collection) : base(collection) { }

    /// <summary>
    /// Removes all items from the collection and replaces them with the specified collection.
    /// Raises a single NotifyCollectionChangedAction.Reset event.
    /// </summary>
    public void ReplaceAll(IEnumerable<T> items)
    {
        if (items == null) ArgumentNullException.ThrowIfNull(items);

        // Items.Clear on the inner list raises nothing, so bound views see only the final Reset.
        Items.Clear();
        if (items is ICollection<T> collection)
        {
            if (collection is List<T> list)
            {
                foreach (var item in list)
                {
                    Items.Add(item);
                }
            }
            else
            {
                foreach (var item in collection)
                {
                    Items.Add(item);
                }
            }
        }
        else
        {
            foreach (var item in items)
            {
                Items.Add(item);
            }
        }

        OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
        OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
        OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }
    /// <summary>
    /// Removes all items from the collection that satisfy the specified predicate.
    /// Raises a single NotifyCollectionChangedAction.Reset event.
    /// </summary>
    public void RemoveAll(Func<T, bool> predicate)
    {
        // A null predicate throws ArgumentNullException before anything is removed.
        if (predicate == null) ArgumentNullException.ThrowIfNull(predicate);

        var removed = false;
        // Collect items to remove first
        var toRemove = new List<T>();
        // Matches are collected first because removing from Items while enumerating it would
        // throw. Each match is listed once, so duplicates that match are all removed.
        foreach (var item in Items)
        {
            if (predicate(item)) toRemove.Add(item);
        }

        // No match means no events at all, so callers can filter repeatedly without forcing a view
        // reset.
        if (toRemove.Count == 0) return;

        foreach (var item in toRemove)
        {
            Items.Remove(item);
            removed = true;
        }

        if (removed)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(nameof(Count)));
            OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }
    }
}
