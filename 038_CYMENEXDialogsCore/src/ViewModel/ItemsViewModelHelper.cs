/*
 * Provides shared helpers for item view models: two fixed sub-item lists, a walk up an item's
 * parent chain, and the choice of which calculation helpers back a data source. GetAncestors reads
 * the item from a RowAccessToken's KernelRow and collects its parents.
 * GetCollectionControllerHelper pulls the item and folder helpers from the token's
 * AccessController and pairs them according to the requested DataSourceItemsType.
 */
using System.ComponentModel;
using System.Collections.Generic;

using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.SystemLayer;


namespace CYMENEX.Dialogs.Core.ViewModel
{
    internal static class ItemsViewModelHelper
    {
        /// <summary>
        /// Both lists are static, so every caller shares the same instance and any change to one is
        /// seen by all; this one holds a single EmptyShellItemLink, the other holds nothing.
        /// </summary>
        public static readonly BindingList<ShellItemLink> NonExpandedNodeSubItems;
        public static readonly BindingList<ShellItemLink> EmptyNodeSubItems;

        static ItemsViewModelHelper()
        {
            NonExpandedNodeSubItems = new BindingList<ShellItemLink>() { new EmptyShellItemLink() };
            EmptyNodeSubItems = new BindingList<ShellItemLink>() { };
        }
        public static Stack<ShellItem> GetAncestors(RowAccessToken accessObject, bool navigation)
        {
            var item = accessObject.KernelRow.Item;
            return GetAncestors(item, navigation);
        }

        /// <summary>
        /// The item itself is not included, and the walk stops when a parent is null or equals its
        /// child. Example: C's parent is B, B's is A, A's is null; B then A are pushed, so popping
        /// yields A first, then B.
        /// </summary>
        private static Stack<ShellItem> GetAncestors(ShellItem obj, bool navigation)
        {
            var stack = new Stack<ShellItem>();
            var currentObj = obj;
            while (true)
            {
                var item = currentObj;
                currentObj = item.GetParentFolder(navigation);
                if (currentObj == null || item.Equals(currentObj))
                {
                    break;
                }

                stack.Push(currentObj);
            }

            return stack;
        }

        public static CollectionControllerHelper GetCollectionControllerHelper(RowAccessToken rowKey, DataSourceItemsType itemsType)
        {
            var isRecentLink = rowKey.KernelRow.Item.SystemProvider.IsItem(SpecialItem.RecentItems);
            // For the recent-items location the folders helper stays null, so a Folders request
            // gets a helper with no folder part.
            IItemsCalculationHelper foldersHepler = isRecentLink ? null : rowKey.AccessController.GetHelper(x => x.FoldersController);
            IItemsCalculationHelper itemsHepler = rowKey.AccessController.GetHelper(x => x.ItemsController);

            switch (itemsType)
            {
                case DataSourceItemsType.Items:
                    return new CollectionControllerHelper(itemsHepler, null);
                case DataSourceItemsType.Folders:
                    return new CollectionControllerHelper(null, foldersHepler);
                case DataSourceItemsType.All:
                    return new CollectionControllerHelper(itemsHepler, foldersHepler);
                default:
                    // Any enum value other than the three handled ones throws.
                    throw new System.NotSupportedException("Not supported DataSource ItemsType");
            }
        }
    }
}
