/*
 * Adds cloned shell items to a controller's extra-items collection without duplicates, and removes
 * items from it for single-holder scopes.
 */
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.Items;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Dialogs.Core.ViewModel
{
    internal static class CalculationHelperExtensions
    {
        public static void AddExtraItem(this IShellItemsCollectionControllerWithExtraItems<ShellItem> controller, ShellItem item)
        {
            // The collection keeps the clone; when Contains finds an equal item, the lambda
            // returns true and the unused clone is disposed.
            var clone = item.Clone();
            if(controller.DoExtraItemsCollectionFunc<ShellItem, ShellItem, bool>((collection, iclone) =>
            {
                if (collection.Contains(iclone))
                    return true;
                collection.Add(iclone);
                return false;
            }, clone))
            {
                clone.Dispose();
            }
        }

        public static void RemoveExtraItem(this CollectionControllerHelper controllerHelper, ShellItem item)
        {
            // Skips removal unless the scope's only holder is the current holder, compared by
            // reference.
            if (controllerHelper?.foldersHelper is IItemsCalculationHelper f && f.ScopeInfo.Holders.Count == 1 && (object)f.ScopeInfo.Holder == (object)f.ScopeInfo.Holders[0])
                f.ScopeInfo.Controller.DoExtraItemsCollectionAction<ShellItem, ShellItem>((collection, i) =>
                {
                    collection.Remove(i);
                }, item);
        }
    }
}
