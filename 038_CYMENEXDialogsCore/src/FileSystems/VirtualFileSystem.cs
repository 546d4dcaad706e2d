/*
 * Keeps a tree of virtual folders under a fixed root and looks items up by paths of Guid ids. The
 * first id names the root and each later id names a child of the previous folder. When the root is
 * disposed, its file system id is reset to -1.
 */
using System;
using System.Linq;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Interfaces;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Notifications;
using CYMENEX.Dialogs.Core.SystemLayer;

namespace CYMENEX.Dialogs.Core.FileSystems {
	internal sealed class VirtualFileSystem : FileSystemBase {
		public VirtualFileSystem() {
			Root = new VirtualFolder("VirtualFileSystemRootFolder", string.Empty, default(long?), default(DateTime?), Guid.Empty);
			Root.FileSystemIdInternal = Id;
			Root.FileSystem = this;
			SubscribeNodeEvents(Root);
		}

		public VirtualFolder FindParent(VirtualItemBase item) {
			// A one-id list names the root, which has no parent. Example: for [root, a, b], step 0
			// matches the root, step 1 matches a, and a is returned. An id missing at any step
			// yields null.
			if(item == null || item.IdList.Count == 1) {
				return null;
			}
			VirtualFolder parent = Root;
			VirtualFolder[] items = new VirtualFolder[] { Root };
			for(int i = 0; i < item.IdList.Count - 1; i++) {
				parent = items.FirstOrDefault(x => x.Id == item.IdList[i]);
				if(parent == null) {
					break;
				}
				items = parent.Items.OfType<VirtualFolder>().ToArray();
			}
			return parent;
		}
		public VirtualItemBase FindItem(System.Collections.Generic.IReadOnlyList<Guid> idPath) {
			if(idPath == null) {
				return null;
			}
			VirtualFolder parent = null;
			VirtualFolder[] items = new VirtualFolder[] { Root };
			// All ids but the last are matched against folders only. The last id is then matched
			// against any item in the final parent. A one-id path leaves parent null, so null is
			// returned.
			for(int i = 0; i < idPath.Count - 1; i++) {
				parent = items.OfType<VirtualFolder>().FirstOrDefault(x => x.Id == idPath[i]);
				if(parent == null) {
					break;
				}
				items = parent.Items.OfType<VirtualFolder>().ToArray();
			}
			if(parent == null) {
				return null;
			}
			return parent.Items.FirstOrDefault(x => x.Id == idPath.LastOrDefault());
		}

		public VirtualFolder Root {
			get;
			private set;
		}

		protected override int GetUniqueId() {
			return 1;
		}

		void SubscribeNodeEvents(VirtualFolder node) {
			node.Disposed += RootNode_Disposed;
		}
		void UnsubscribeNodeEvents(VirtualFolder node) {
			node.Disposed -= RootNode_Disposed;
		}

		void RootNode_Disposed(object sender, EventArgs e) {
			VirtualFolder node = (VirtualFolder)sender;
			node.FileSystemIdInternal = -1;
			UnsubscribeNodeEvents(node);
		}

		protected override void DisposeManagedResources() {
			Root.Dispose();
			base.DisposeManagedResources();
		}
	}
}
