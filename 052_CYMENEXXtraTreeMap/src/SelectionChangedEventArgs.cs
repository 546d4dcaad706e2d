/*
 * Passes the selected items and selected groups to selection-change handlers; the constructor
 * keeps the given references and exposes them only as read-only IEnumerable sequences.
 */
using System;
using System.Collections;
namespace CYMENEX.XtraTreeMap
{
    public class SelectionChangedEventArgs : EventArgs
    {
        readonly IEnumerable selectedItems;
        public IEnumerable SelectedItems { get { return selectedItems; } }
        readonly IEnumerable selectedGroups;
        public IEnumerable SelectedGroups { get { return selectedGroups; } }
        public SelectionChangedEventArgs(IList selectedItems, SelectedGroupCollection selectedGroups) {
            this.selectedItems = selectedItems;
            this.selectedGroups = selectedGroups;
        }
    }
}
