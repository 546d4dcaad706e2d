/*
 * Keeps the shell items prepared for sorting so their sort setup can be undone later:
 * PreProcessItem adds each item and initializes it with its owner, a disposed item removes itself,
 * and ReleaseResources releases the rest.
 */
using CYMENEX.Dialogs.Core.Items;
using System;
using System.Collections.Generic;

namespace CYMENEX.Dialogs.Core.ViewModel
{
    internal sealed class SortHelper : ISortHelper
    {
        private readonly List<ShellItem> sortItems;

        public SortHelper()
        {
            this.sortItems = new List<ShellItem>();
        }

        public void PreProcessItem(PreprocessSortInfo[] infos)
        {
            foreach (PreprocessSortInfo info in infos)
            {
                if (info.Items != null)
                {
                    foreach (ShellItem item in info.Items)
                    {
                        // An item that appears in several infos is added, initialized and
                        // subscribed once for each appearance.
                        sortItems.Add(item);
                        item.InitSortSystem(info.Owner);
                        SubscribeItemEvents(item);
                    }
                }
            }
        }
        private void SubscribeItemEvents(ShellItem item)
        {
            item.Disposed += Item_Disposed;
        }

        private void UnsubscribeItemEvents(ShellItem item)
        {
            item.Disposed -= Item_Disposed;
        }

        private void Item_Disposed(object sender, EventArgs e)
        {
            ShellItem item = (ShellItem)sender;
            UnsubscribeItemEvents(item);
            // A disposed item leaves the list without ReleaseSortSystem being called on it.
            sortItems.Remove(item);
        }

        public void ReleaseResources()
        {
            foreach (ShellItem item in sortItems)
            {
                UnsubscribeItemEvents(item);
                item.ReleaseSortSystem();
            }
            // Clearing after the loop means a repeated call finds nothing to release.
            sortItems.Clear();
        }
    }
}
