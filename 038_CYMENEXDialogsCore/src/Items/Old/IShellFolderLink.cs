/*
 * Folder link that keeps its contents current: sub-items and folders are added, removed, renamed
 * or updated by PIDL.
 */
using System;
using CYMENEX.Dialogs.Core.Collections.Old;

namespace CYMENEX.Dialogs.Core.Items.Old
{
    internal interface IShellFolderLink<out T> : IShellItemLink<T>, IShellObjectFolder where T : IShellObjectFolder
    {
        void UpdateSubItem(UpdateItemInfo info);

        void RemoveFolder(IntPtr subFolderPidl);

        void AddItem(IntPtr newItemPidl);

        void AddFolder(IntPtr newFolderPidl);

        /// <summary>
        /// Both PIDLs are absolute; folder says whether the renamed item is a folder.
        /// </summary>
        void RenameSubItem(IntPtr subItemAbsolutePidl, IntPtr newAbsolutePidl, bool folder);

        void RemoveItem(IntPtr subItemPidl);
    }
}
