/*
 * A visitor that turns node descriptions into root nodes of a TreeViewViewModel, with one AddNode
 * overload for each key kind: special folder, path, Guid or shell item. It also finds existing
 * virtual items by Guid, either among the view model's roots or inside a WinVirtualFolder, for
 * rebuilding a changed virtual folder node. As a struct holding only the view model reference, a
 * new one can be created for each operation.
 */
using System;
using static System.Environment;
using CYMENEX.Dialogs.Core;
using CYMENEX.Dialogs.Core.FileSystems;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Services;
using CYMENEX.Dialogs.Core.ViewModel;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions {
    struct ViewModelNodeVisitor : INodeVisitor {
        readonly TreeViewViewModel viewModel;
        public ViewModelNodeVisitor(TreeViewViewModel viewModel) {
            this.viewModel = viewModel;
        }
        public void AddNode(SpecialFolder specialFolder, object tag, bool autoExpand) {
            viewModel.AddRootNode(specialFolder, tag, autoExpand);
        }

        public void AddNode(string path, object tag, bool autoExpand) {
            viewModel.AddRootNode(path, tag, autoExpand);
        }
        public void AddNode(Guid guid, object tag, bool autoExpand) {
            viewModel.AddRootNode(guid, tag, autoExpand);
        }
        public void AddNode(ShellItem @object, object tag, bool autoExpand) {
            // When a VirtualFileSystem is available, the item is also added under its root. The
            // clone-based root node is added in either case.
            VirtualFileSystem vfs = viewModel.GetService<CYMENEX.Dialogs.Core.Services.IFileSystemProvider>()?.GetFileSystem(FileSystemKind.Virtual) as VirtualFileSystem;
            if(vfs != null)
                vfs.Root.AddSubItem(@object);
            viewModel.AddRootNodeWithCloneItem(@object, tag, autoExpand);
        }
        /// <summary>
        /// A linear scan over the roots returns the first virtual item whose Id matches, or null
        /// when none does.
        /// </summary>
        internal VirtualItemBase GetChildNode(Guid id) {
            var nodes = viewModel.RootNodes;
            for(int i = 0; i < nodes.Count; i++) {
                VirtualItemBase item = nodes[i].Item as VirtualItemBase;
                if(item != null && item.Id == id)
                    return item;
            }
            return null;
        }
        internal VirtualItemBase GetChildNode(WinVirtualFolder folder, Guid id) {
            var nodes = folder.Items;
            for(int i = 0; i < nodes.Count; i++) {
                VirtualItemBase item = nodes[i];
                if(item != null && item.Id == id)
                    return item;
            }
            return null;
        }
        /// <summary>
        /// This lookup is recursive. A node whose Owner is not a VirtualFolderNode is matched among
        /// the roots; a nested node first resolves its parent folder. For C owned by B owned by A,
        /// it finds A among the roots, B in A's Items and C in B's Items. It returns null when any
        /// level is missing or is not a WinVirtualFolder.
        /// </summary>
        internal VirtualItemBase FindNode(VirtualFolderNode node) {
            var parent = node.Owner as VirtualFolderNode;
            if(parent == null) {
                return GetChildNode(node.Guid);
            }
            var parentFolder = FindNode(parent) as WinVirtualFolder;
            if(parentFolder == null) return null;
            return GetChildNode(parentFolder, node.Guid);
        }

        public TService GetService<TService>() where TService : class {
            return viewModel.GetService<TService>();
        }
    }
}
