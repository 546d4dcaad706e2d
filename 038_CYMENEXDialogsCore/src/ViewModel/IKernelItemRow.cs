/*
 * A disposable row that wraps one ShellItem.
 */
using System;
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.ViewModel
{
    public interface IKernelItemRow : IDisposable
    {
        ShellItem Item { get; }
        /// <summary>
        /// Takes a factory from ControllersInfo to a controller and returns a controller that
        /// supports extra items.
        /// </summary>
        IShellItemsCollectionControllerWithExtraItems<ShellItem> GetController(
            Func<ControllersInfo, IShellItemsCollectionControllerWithExtraItems<ShellItem>> getController);
    }
}
