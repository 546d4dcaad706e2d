/*
 * Source side of navigation binding, raising events for current-item and selection changes.
 */
using System;

namespace CYMENEX.XtraDialogs
{
    public interface INavigationBindingSource
    {
        event EventHandler<FileExplorerExtensions.CurrentItemChangedEventArgs> CurrentItemChanged;
        event EventHandler<FileExplorerExtensions.SelectionChangedEventArgs> SelectionChanged;
    }
}
