/*
 * Specializes the shell collection link context for child tree view links and adds nothing beyond
 * forwarding its constructor arguments.
 */
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.Items;
using System;

namespace CYMENEX.Dialogs.Core.ViewModel
{
    internal class ChildItemsTreeViewCollectionLinkInitializer : ShellCollectionLinkContext<ChildTreeViewModelShellItemLink>
    {
        /// <summary>
        /// The link creator takes a shell item and a collection link and returns the child tree
        /// view link to use.
        /// </summary>
        public ChildItemsTreeViewCollectionLinkInitializer(IShellItemsCollectionController<ShellItem> collectionController,
            Func<ShellItem, ShellCollectionLink<ChildTreeViewModelShellItemLink>, ChildTreeViewModelShellItemLink> linkCreator)
            : base(collectionController, linkCreator)
        {
        }
    }
}
