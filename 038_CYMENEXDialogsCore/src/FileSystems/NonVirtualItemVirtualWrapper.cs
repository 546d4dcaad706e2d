/*
 * Presents a ShellItem as a VirtualItemBase so it can sit among virtual items. Names, sizes,
 * attributes, images and Tag reads and writes are forwarded to the wrapped item. A nested system
 * provider forwards shell-level requests to the wrapped item's own provider: paths, notification
 * registration, sub-item enumeration, context processing and search scope. Property changes on the
 * wrapped item are re-raised under the same name, and the handlers are removed when that item is
 * disposed. Disposing the wrapper detaches the handlers, disposes the wrapped item, then runs base
 * cleanup.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Interfaces;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Notifications;
using CYMENEX.Dialogs.Core.SystemLayer;
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.FileSystems {
	internal sealed class NonVirtualItemVirtualWrapper : VirtualItemBase {
		/// <summary>
		/// Reaches the wrapped item's provider through owner.RealItem on each call rather than
		/// holding the provider itself.
		/// </summary>
		private sealed class NonVirtualItemVirtualWrapperSystemProvider : VirtualItemBaseSystemProvider {
			private NonVirtualItemVirtualWrapper owner;

			public NonVirtualItemVirtualWrapperSystemProvider(NonVirtualItemVirtualWrapper owner)
				: base(owner) {
				this.owner = owner;
			}

			public override bool AllowCreateSubItem {
				get { return owner.RealItem.SystemProvider.AllowCreateSubItem; }
			}
			public override bool IsItem(SpecialItem testedItem) {
				return owner.RealItem.SystemProvider.IsItem(testedItem);
			}
			public override string GetFullPath(FullPathType type) {
				return owner.RealItem.SystemProvider.GetFullPath(type);
			}
			public override bool HasFullPath(FullPathType type) {
				return owner.RealItem.SystemProvider.HasFullPath(type);
			}
			public override NewItemInfo TryCreateSubFolder() {
				return owner.RealItem.SystemProvider.TryCreateSubFolder();
			}
			public override IView QueryShellViewInfo() {
				return owner.RealItem.SystemProvider.QueryShellViewInfo();
			}
			public override ITrackedItemInfo RegisterItemInNotificationSystem(SystemEventsType events, ISystemUpdater systemUpdater) {
				return owner.RealItem.SystemProvider.RegisterItemInNotificationSystem(events, systemUpdater);
			}
			public override void UnregisterItemFromNotificationSystem(ITrackedItemInfo key, ISystemUpdater systemUpdater) {
				owner.RealItem.SystemProvider.UnregisterItemFromNotificationSystem(key, systemUpdater);
			}
			public override NativeCollectionEnumeratorInfo CreateSubItemsEnumeratorInfo(EnumeratedObjects enumeratedObjects, IServiceProvider serviceProvider) {
				return owner.RealItem.SystemProvider.CreateSubItemsEnumeratorInfo(enumeratedObjects, serviceProvider);
			}
			public override IContextItemsProcessor GetContextItemsProcessor() {
				return owner.RealItem.SystemProvider.GetContextItemsProcessor();
			}
			public override TScope QuerySearchScope<TScope>() {
				return owner.RealItem.SystemProvider.QuerySearchScope<TScope>();
			}
		}

		/// <summary>
		/// Subscribes at once, so property changes on the wrapped item flow through this wrapper
		/// from construction until either side is disposed.
		/// </summary>
		public NonVirtualItemVirtualWrapper(ShellItem item) {
			RealItem = item;
			SubscribeRealItemEvents();
		}

		public override string Name {
			get { return RealItem.Name; }
		}
		public override string TypeName {
			get { return RealItem.TypeName; }
		}
		public override long? Size {
			get { return RealItem.Size; }
		}
		public override DateTime? DateModified {
			get { return RealItem.DateModified; }
		}
		public override bool Hidden {
			get { return RealItem.Hidden; }
		}
		public override object Tag {
			get { return RealItem.Tag; }
			// Writes go straight to the wrapped item, so a Tag set through the wrapper is also
			// seen on the ShellItem.
			set { RealItem.Tag = value; }
		}
		public override string Identifier {
			get { return RealItem.Identifier; }
		}
		public override bool CanRename {
			get { return RealItem.CanRename; }
		}
		public ShellItem RealItem {
			get;
			private set;
		}

		void SubscribeRealItemEvents() {
			RealItem.Disposed += RealItem_Disposed;
			RealItem.PropertyChanged += RealItem_PropertyChanged;
		}
		void UnsubscribeRealItemEvents() {
			RealItem.Disposed -= RealItem_Disposed;
			RealItem.PropertyChanged -= RealItem_PropertyChanged;
		}
		/// <summary>
		/// Only detaches the handlers. The wrapper itself stays alive when the wrapped item goes
		/// away.
		/// </summary>
		void RealItem_Disposed(object sender, EventArgs e) {
			UnsubscribeRealItemEvents();
		}
		void RealItem_PropertyChanged(object sender, PropertyChangedEventArgs e) {
			RaisePropertyChanged(e.PropertyName);
		}

		internal override SFGAO QueryAttribute(SFGAO mask) {
			return RealItem.QueryAttribute(mask);
		}
		internal override bool GetPathIsEmptyDirectory() {
			return RealItem.GetPathIsEmptyDirectory();
		}
		protected override VirtualItemBaseSystemProvider CreateSystemProvider() {
			return new NonVirtualItemVirtualWrapperSystemProvider(this);
		}
		internal override ShellItem GetParentFolder(bool navigation) {
			// Navigation lookups use the shell item's own parent, while other lookups use the base
			// class's virtual hierarchy.
			return navigation ? RealItem.GetParentFolder(navigation) : base.GetParentFolder(navigation);
		}
		protected override VirtualItemBase CreateClone() {
			// Wraps the result of RealItem.Clone() in a new wrapper, which subscribes to that
			// item's events in its own constructor.
			return new NonVirtualItemVirtualWrapper(RealItem.Clone());
		}
		internal override IAsyncCalculatedImageEntryState QueryImageEntryAsync(SIZE unscaledImageSize, SIZE scaledImageSize, CreateImageTask asyncTaskCreator, IAsyncCalculatedImageEntryState state = null) {
			return RealItem.QueryImageEntryAsync(unscaledImageSize, scaledImageSize, asyncTaskCreator, state);
		}

		/// <summary>
		/// Two wrappers are equal when their wrapped items are equal. Any other object is compared
		/// directly against the wrapped item, so a wrapper can equal a bare ShellItem.
		/// </summary>
		public override bool Equals(object obj) {
			NonVirtualItemVirtualWrapper item = obj as NonVirtualItemVirtualWrapper;
			if(item != null) { 
				return ReferenceEquals(this, item) || RealItem.Equals(item.RealItem); 
			}
			return RealItem.Equals(obj);
		}
		public override int GetHashCode() {
			return base.GetHashCode();
		}

		/// <summary>
		/// Handlers are removed before RealItem.Dispose() so the wrapped item's Disposed event does
		/// not call back into this wrapper during cleanup.
		/// </summary>
		protected override void DisposeManagedResourcesCore() {
			UnsubscribeRealItemEvents();
			RealItem.Dispose();
			base.DisposeManagedResourcesCore();
		}
	}
}
