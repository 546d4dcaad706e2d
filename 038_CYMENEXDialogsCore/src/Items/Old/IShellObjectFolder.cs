/*
 * Folder object: listings of sub-folders and of all items, a parent-folder lookup, and new-folder
 * creation with a CanCreateNewFolder check.
 */
using CYMENEX.Dialogs.Core.Collections.Old;

namespace CYMENEX.Dialogs.Core.Items.Old
{
    internal interface IShellObjectFolder : IShellObject
    {
        ISubItemsInfo<IShellObjectFolder> SubFoldersInfo { get; }

        ISubItemsInfo<IShellObject> AllItemsInfo { get; }

        NewFolderInfo CreateNewFolder();

        bool CanCreateNewFolder { get; }

        bool HasSubFolders { get; }

        IShellObjectFolder GetParentFolder();
    }
}
