/*
 * Sets up filter trees for the items and folders views of each dialog kind: the file dialog and
 * the narrow and wide folder browsers. Each setup has a plain form and an InContext form that also
 * takes a shell item as context.
 */
using CYMENEX.Dialogs.Core.Filtering;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.Dialogs.Core.SystemLayer
{
    internal interface IFilterObjectHelper
    {
        void InitializeFileDialogFoldersFilterTree(FilterObject<ShellItemLink> filterObject);

        void InitializeFileDialogItemsFilterTree(FilterObject<ShellItemLink> filterObject);

        void InitializeNarrowFolderBrowserFoldersFilterTree(FilterObject<ShellItemLink> filterObject);

        void InitializeWideFolderBrowserFoldersFilterTree(FilterObject<ShellItemLink> filterObject);

        /// <summary>
        /// Takes the items filter object and the folders filter object together, after the items
        /// filter changes.
        /// </summary>
        void ProcessItemsFilterChanged(FilterObject<ShellItemLink> itemsFilterObject, FilterObject<ShellItemLink> foldersFilterObject);

        /// <summary>
        /// These forms mirror the four above, with a context shell item added.
        /// </summary>
        void InitializeFileDialogFoldersFilterTreeInContext(ShellItem context, FilterObject<ShellItemLink> filterObject);

        void InitializeFileDialogItemsFilterTreeInContext(ShellItem context, FilterObject<ShellItemLink> filterObject);

        void InitializeNarrowFolderBrowserFoldersFilterTreeInContext(ShellItem context, FilterObject<ShellItemLink> filterObject);

        void InitializeWideFolderBrowserFoldersFilterTreeInContext(ShellItem context, FilterObject<ShellItemLink> filterObject);
    }
}
