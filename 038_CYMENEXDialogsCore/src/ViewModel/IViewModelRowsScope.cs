/*
 * A scope of view-model rows. Rows are added from a ShellItem, a path, a GUID or a special folder.
 */
using System;
using System.Collections.Specialized;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.ViewModel
{
    public interface IViewModelRowsScope
    {
        /// <summary>
        /// Each Add overload returns a RowAccessToken, which Remove, IndexOf and FindAccessObject
        /// then use to refer to the row.
        /// </summary>
        RowAccessToken AddWithClone(ShellItem obj);
        RowAccessToken AddWithoutClone(ShellItem obj);
        RowAccessToken Add(string path);
        RowAccessToken Add(Guid g);
        RowAccessToken Add(Environment.SpecialFolder folder);
        bool Remove(RowAccessToken accessObject);
        int IndexOf(RowAccessToken item);
        RowAccessToken FindAccessObject(ShellItem shellObject);
        event EventHandler<NotifyCollectionChangedEventArgs> RowsChanged;
    }
}
