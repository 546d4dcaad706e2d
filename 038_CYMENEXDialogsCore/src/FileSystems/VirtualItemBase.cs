/*
 * Base for items of a virtual file system that appear as ShellItems. Each item has a Guid Id and
 * an IdList path of Guids; the constructor starts the list with the item's own Id, and
 * UpdateInfoFromParent rebuilds it as the parent's list plus that Id. Names are split into a short
 * name and an extension, and Name shows one or the other depending on the system ShowExtensions
 * setting. Serialization stores the IdList, Id and file-system id; deserialization looks the item
 * up by IdList through an IFileSystemProvider and returns a clone. Nested types supply fixed
 * defaults: a details view, a no-op context menu and forbidden subfolder creation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.Collections;
using CYMENEX.Dialogs.Core.ContextMenu;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Notifications;
using CYMENEX.Dialogs.Core.Platform;
using CYMENEX.Dialogs.Core.PropertiesSystem;
using CYMENEX.Dialogs.Core.Services;
using CYMENEX.Dialogs.Core.SystemLayer;
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.FileSystems
{
	internal abstract class VirtualItemBase : ShellItem
	{
		#region Nested types	

		/// <summary>
		/// The default provider has no full path, forbids creating subfolders and has no search
		/// scope; subclasses decide creation permission, special-item tests, notification
		/// registration and sub-item enumeration.
		/// </summary>
		protected abstract class VirtualItemBaseSystemProvider : IShellObjectSystemProvider
		{
			protected readonly VirtualItemBase owner;

			public VirtualItemBaseSystemProvider(VirtualItemBase owner)
			{
				this.owner = owner;
			}

			public virtual string GetFullPath(FullPathType type)
			{
				return String.Empty;
			}

			public virtual bool HasFullPath(FullPathType type)
			{
				// With the default empty GetFullPath, HasFullPath is false for every path type.
				return !String.IsNullOrWhiteSpace(GetFullPath(type));
			}

			public abstract bool AllowCreateSubItem { get; }

			public virtual NewItemInfo TryCreateSubFolder()
			{
				return new NewItemInfo(CreatingState.Forbidden, 0, String.Empty, FileAttributes.Normal);
			}

			public virtual IView QueryShellViewInfo()
			{
				return new VirtualItemBaseShellViewInfo();
			}

			public virtual IContextItemsProcessor GetContextItemsProcessor()
			{
				return new ContextItemsProcessor();
			}

			public virtual TScope QuerySearchScope<TScope>()
			where TScope 			: class
			{
				return null;
			}

			public abstract bool IsItem(SpecialItem testedItem);

			public virtual IContextMenu CreateItemContextMenu()
			{
				return new VirtualItemBaseContextMenu();
			}

			public abstract ITrackedItemInfo RegisterItemInNotificationSystem(SystemEventsType events, ISystemUpdater systemUpdater);

			public abstract void UnregisterItemFromNotificationSystem(ITrackedItemInfo key, ISystemUpdater systemUpdater);

			public abstract NativeCollectionEnumeratorInfo CreateSubItemsEnumeratorInfo(EnumeratedObjects enumeratedObjects, IServiceProvider serviceProvider);

			public virtual void Destroy()
			{
			}

			public ILnkInfo GetLnkInfo(string lnkFile)
			{
				return null;
			}
		}

		private struct VirtualItemSerializeInfoBase : ISerializeInfo
		{
			#region Constructors

			public VirtualItemSerializeInfoBase(IReadOnlyList<Guid> idList, Guid id, int fileSystemId)
			{
				this.idList = idList;
				this.id = id;
				this.fileSystemId = fileSystemId;
			}

			#endregion

			#region ISerializeInfo Members

			public ShellItem Deserialize(IServiceProvider serviceProvider)
			{
				// Returns null when the provider, the file system or the item is missing;
				// otherwise the clone's IdList, Id and file-system id are overwritten with the
				// stored values.
				VirtualItemBase result = CreateItem(serviceProvider);
				if (result != null)
				{
					result.UpdateIdList(idList.ToArray());
					result.Id = id;
					result.FileSystemIdInternal = fileSystemId;
				}
				return result;
			}

			#endregion

			#region Private methods

			private VirtualItemBase CreateItem(IServiceProvider serviceProvider)
			{
				IFileSystemProvider fileSystemProvider = serviceProvider?.GetService(typeof(IFileSystemProvider))
										as IFileSystemProvider;
				if (fileSystemProvider == null)
				{
					return null;
				}
				VirtualFileSystem fileSystem = fileSystemProvider.GetFileSystem(fileSystemId) as VirtualFileSystem;
				if (fileSystem == null)
				{
					return null;
				}
				VirtualItemBase item = fileSystem.FindItem(idList);
				 // The item is cloned, so the caller gets a separate instance rather than the one
				 // held by the file system.
				 return (VirtualItemBase)item?.Clone();
			}

			#endregion

			#region Equals & GetHashCode

			public override bool Equals(object obj)
			{
				if (obj is VirtualItemSerializeInfoBase)
				{
					VirtualItemSerializeInfoBase info = (VirtualItemSerializeInfoBase)obj;
					// Equality depends only on the id path; Id and fileSystemId are not compared.
					return idList.SequenceEqual(info.idList);
				}
				return base.Equals(obj);
			}

			public override int GetHashCode()
			{
				return base.GetHashCode();
			}

			#endregion

			private readonly IReadOnlyList<Guid> idList;
			private readonly Guid id;
			private readonly int fileSystemId;
		}

		/// <summary>
		/// Always reports the Details view and a 16-pixel icon size; both setters ignore assigned
		/// values.
		/// </summary>
		private struct VirtualItemBaseShellViewInfo : IView
		{
			public void Destroy()
			{
			}

			public IContextMenu QueryContextMenu()
			{
				return new VirtualItemBaseContextMenu();
			}

			public ViewMode? ViewMode
			{
				get
				{
					return CYMENEX.Dialogs.Core.View.ViewMode.Details;
				}
				set
				{
				}
			}

			public int? IconSize
			{
				get
				{
					return 16;
				}
				set
				{
				}
			}

			public void SaveState()
			{
			}
		}

		private struct VirtualItemBaseContextMenu : IContextMenu
		{
			public bool DoAction(string commandName, IContextMenuPlatformProvider platformProvider, IContextMenuCommandsHelper commandsProvider)
			{
				// DoAction reports success without performing any command, and Show displays
				// nothing.
				return true;
			}

			public void Show(IContextMenuPlatformProvider platformProvider,
									IContextMenuCommandsHelper commandsProvider)
			{
			}
		}

		private struct ContextItemsProcessor : IContextItemsProcessor
		{
			#region IContextItemsProcessor implementation

			public CurrentContextPreparedInfo<TItem> Process<TItem>(TItem[] workItems,
				Func<IEnumerable<Tuple<TItem, string>>, IEnumerable<string>, IEnumerable<Tuple<TItem, string>>> filter,
				Func<TItem, string> converter)
			{
				// Returns an unprepared result with an undefined context; because Select is lazy,
				// the converter runs only when the names are enumerated.
				return new CurrentContextPreparedInfo<TItem>(
											new CurrentFolderContextInfo(AcceptContext.Undefined, String.Empty),
											PreparedState.Unprepared,
											workItems.Select(x => converter(x)),
											workItems);
			}

			#endregion
		}

		#endregion

		#region Constructors

		protected VirtualItemBase()
			: this(Guid.NewGuid())
		{

		}

		protected VirtualItemBase(Guid id)
		{
			// CreateSystemProvider is called from the base constructor, so a subclass override
			// runs before that subclass's constructor body and sees only its field initializers.
			systemProviderCore = CreateSystemProvider();
			Id = id;
			// A new item's path holds just its own Id, as for a root-level item, until
			// UpdateInfoFromParent extends it.
			idListCore = new List<Guid>();
			idListCore.Add(id);
		}

		#endregion

		#region Public properties

		public IReadOnlyList<Guid> IdList
		{
			get
			{
				return idListCore;
			}
		}

		internal protected virtual void UpdateIdList(IReadOnlyList<Guid> newIdList)
		{
			// The list is cleared in place and IdList exposes this same list. Callers therefore
			// pass a copied array, because clearing first would also empty a source list that is
			// this list.
			idListCore.Clear();
			idListCore.AddRange(newIdList);
		}

		internal override bool AllowAddToExraItems
		{
			get
			{
				return false;
			}
		}

		public Guid Id
		{
			get;
			private set;
		}

		public VirtualFileSystem FileSystem
		{
			get
			{
				return fileSystemCore;
			}
			internal set
			{
				// This setter and FileSystemIdInternal fire their change hooks only when the value
				// actually changes.
				if (FileSystem == value)
				{
					return;
				}
				fileSystemCore = value;
				OnFileSystemChanged();
			}
		}

		protected virtual void OnFileSystemChanged()
		{
		}

		internal override int FileSystemId
		{
			get
			{
				return FileSystemIdInternal;
			}
		}

		internal int FileSystemIdInternal
		{
			get
			{
				return fileSystemIdInternalCore;
			}
			set
			{
				if (FileSystemIdInternal == value)
				{
					return;
				}
				fileSystemIdInternalCore = value;
				OnFileSystemIdChanged();
			}
		}

		protected virtual void OnFileSystemIdChanged()
		{
		}

		public override string Name
		{
			get
			{
				return DisplayName;
			}
		}

		public override string TypeName
		{
			get
			{
				return InternalTypeName;
			}
		}

		public override long? Size
		{
			get
			{
				return InternalSize;
			}
		}

		public override DateTime? DateModified
		{
			get
			{
				return InternalDateModified;
			}
		}

		public override bool Hidden
		{
			get
			{
				return InternalHidden;
			}
		}

		public override string Extension
		{
			get
			{
				return extension;
			}
		}

		public string InternalName
		{
			get
			{
				return internalNameCore;
			}
			set
			{
				SetInternalName(value, rename: false);
			}
		}

		private void SetInternalName(string value, bool rename)
		{
			if (value == InternalName)
			{
				return;
			}
			string oldName = InternalName;
			// The new name is stored before Parse runs, because on a rename Parse may replace it
			// with the name plus the stored extension. The notification is raised for Name, the
			// public property that changes with it.
			internalNameCore = value;
			Parse(oldName, value, rename);
			RaisePropertyChanged("Name");
		}

		private void Parse(string oldName, string newName, bool rename)
		{
			// On a rename with extensions hidden, the user typed only the short part, so the whole
			// text becomes the short name and the stored extension is kept; InternalName becomes
			// the typed text followed by the stored extension.
			if (rename && !SystemLayer.Layer.GetSystemSettings().ShowExtensions)
			{
				shortName = newName;
				internalNameCore = newName + extension;
				return;
			}

			// If the path helper returns ".txt" for "report.txt", the short name is "report" and
			// the extension is ".txt".
			ParseNameInfo parseInfo = GetParseNameInfo(newName);
			shortName = parseInfo.ShortName;
			extension = parseInfo.Extension;
		}

		private ParseNameInfo GetParseNameInfo(string name)
		{
			string extensionToMark = SystemLayer.Layer.GetPathHelper().GetExtension(name, ignoreHidden: false);
			// The short name is the name with the extension's length removed from its end.
			return new ParseNameInfo(
							name.Substring(0, name.Length - extensionToMark.Length),
							extensionToMark);
		}

		private string DisplayName
		{
			get
			{
				// The setting is read on every access, so Name follows the current ShowExtensions
				// value.
				if (SystemLayer.Layer.GetSystemSettings().ShowExtensions)
				{
					return InternalName;
				}
				return shortName;
			}
		}

		public string InternalTypeName
		{
			get
			{
				return internalTypeNameCore;
			}
			set
			{
				if (InternalTypeName == value)
				{
					return;
				}
				internalTypeNameCore = value;
				// Each Internal* setter raises the notification for the matching public property
				// (TypeName, Size, DateModified, Hidden).
				RaisePropertyChanged("TypeName");
			}
		}

		public long? InternalSize
		{
			get
			{
				return internalSizeCore;
			}
			set
			{
				if (InternalSize == value)
				{
					return;
				}
				internalSizeCore = value;
				RaisePropertyChanged("Size");
			}
		}

		public DateTime? InternalDateModified
		{
			get
			{
				return internalDateModifiedCore;
			}
			set
			{
				if (InternalDateModified == value)
				{
					return;
				}
				internalDateModifiedCore = value;
				RaisePropertyChanged("DateModified");
			}
		}

		public bool InternalHidden
		{
			get
			{
				return internalHiddenCore;
			}
			set
			{
				if (value == InternalHidden)
				{
					return;
				}
				internalHiddenCore = value;
				RaisePropertyChanged("Hidden");
			}
		}

		#endregion

		#region Public overrides

		public override string Identifier
		{
			get
			{
				// The identifier is the full stored name, extension included, whatever the display
				// setting.
				return InternalName;
			}
		}

		public override bool CanRename
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region Internal properties

		internal override IShellObjectSystemProvider SystemProvider
		{
			get
			{
				return systemProviderCore;
			}
		}

		#endregion

		#region IItemProperties implementation

		public override object GetPropertyValue(PropertyKey key)
		{
			if (key == PredefinedProperties.ItemNameDisplay)
			{
				return Name;
			}
			else if (key == PredefinedProperties.ItemType)
			{
				return TypeName;
			}
			else if (key == PredefinedProperties.Size)
			{
				return Size;
			}
			else if (key == PredefinedProperties.DateModified)
			{
				return DateModified;
			}
			else if (key == PredefinedProperties.FullText)
			{
				return Identifier;
			}
			else if (key == PredefinedProperties.Extension)
			{
				return extension;
			}
			// Unknown keys return String.Empty, not null.
			return String.Empty;
		}

		#endregion

		#region ShellItem class overriden methods

		public override ShellItem Clone()
		{
			// CreateClone supplies a fresh subclass instance. Setting InternalName re-parses the
			// short name and extension without rename rules, and the clone's Id and path are
			// overwritten with this item's. Tag is copied by reference.
			VirtualItemBase item = CreateClone();
			item.InternalName = InternalName;
			item.InternalTypeName = TypeName;
			item.InternalSize = Size;
			item.InternalDateModified = DateModified;
			item.InternalHidden = Hidden;
			item.UpdateIdList(IdList.ToArray());
			item.Id = Id;
			item.FileSystemIdInternal = FileSystemId;
			item.FileSystem = FileSystem;
			item.Tag = Tag;
			return item;
		}

		#endregion

		#region Equals & GetHashCode

		public override bool Equals(object obj)
		{
			VirtualItemBase other = obj as VirtualItemBase;
			if (other != null)
			{
				// Two items are equal when their paths match and they show the same Name; because
				// Name depends on ShowExtensions, the result can change with that setting.
				return IdList.SequenceEqual(other.IdList) && other.Name == Name;
			}
			return base.Equals(obj);
		}

		public override int GetHashCode()
		{
			return Id.GetHashCode();
		}

		#endregion

		internal override int Compare(ShellItem obj, PropertyKey property)
		{
			// Every virtual item compares equal under any property, and the sort hooks below do
			// nothing.
			return 0;
		}

		internal override void InitSortSystem(ShellItem owner)
		{
		}

		internal override void ReleaseSortSystem()
		{
		}

		internal override void InitSortOwnerInfo(IReadOnlyList<SortInfo> sortInfoList)
		{
		}

		internal override void ReleaseSortOwnerInfo()
		{
		}

		public virtual void UpdateInfoFromParent(VirtualFolder parent)
		{
			// For a parent with IdList [A, B] and an item Id of C, the new path is [A, B, C]; the
			// file system and its id are taken from the parent.
			FileSystemIdInternal = parent.FileSystemId;
			FileSystem = parent.FileSystem;
			UpdateIdList(parent.IdList.Concat(new[] { Id }).ToArray());
		}

		protected abstract VirtualItemBaseSystemProvider CreateSystemProvider();

		internal override void Refresh()
		{
		}

		internal override void Rename(string newName)
		{
			// With extensions hidden and a stored ".txt", renaming to "draft" gives a short name
			// of "draft" and an InternalName of "draft.txt".
			SetInternalName(newName, rename: true);
		}

		internal override void Assign(object item)
		{
		}

		internal override ShellItem GetParentFolder(bool navigation)
		{
			// Returns a clone of the parent that the file system finds, or null when there is no
			// file system or no parent.
			return FileSystem?.FindParent(this)?.Clone();
		}

		internal override ISerializeInfo GetSerializeInfo()
		{
			return CreateSerializeInfo();
		}

		private VirtualItemSerializeInfoBase CreateSerializeInfo()
		{
			return new VirtualItemSerializeInfoBase(IdList, Id, FileSystemId);
		}

		internal override IAsyncCalculatedImageEntryState QueryImageEntryAsync(SIZE unscaledImageSize,
						SIZE scaledImageSize, CreateImageTask asyncTaskCreator, IAsyncCalculatedImageEntryState state = null)
		{
			// The image is computed immediately by GetImage and wrapped as an already-completed
			// state; the default GetImage returns null.
			return new PrecalculatedImageEmptyAsyncCalculatedImageEntryState(GetImage(unscaledImageSize,
																						scaledImageSize));
		}

		protected virtual Image GetImage(SIZE unscaledImageSize, SIZE scaledImageSize)
		{
			return null;
		}

		protected abstract VirtualItemBase CreateClone();

		protected override void DisposeManagedResources()
		{
			// Disposal runs the base, then the provider's Destroy, then the subclass hook, and
			// finally detaches the file system, which fires OnFileSystemChanged if one was set.
			base.DisposeManagedResources();
			systemProviderCore.Destroy();
			DisposeManagedResourcesCore();
			FileSystem = null;
		}

		protected virtual void DisposeManagedResourcesCore()
		{
		}

		#region Private fields

		private readonly List<Guid> idListCore;
		private readonly VirtualItemBaseSystemProvider systemProviderCore;
		private VirtualFileSystem fileSystemCore;
		private string internalNameCore;
		private string shortName;
		private string extension;
		private string internalTypeNameCore;
		private long? internalSizeCore;
		private DateTime? internalDateModifiedCore;
		private bool internalHiddenCore;
		/// <summary>
		/// -1 is the file-system id until one is assigned by deserialization, Clone or
		/// UpdateInfoFromParent.
		/// </summary>
		private int fileSystemIdInternalCore = -1;

		#endregion

		abstract internal override SFGAO QueryAttribute(SFGAO mask);
	}

	/// <summary>
	/// Carries an item whose parent is requested; Item is fixed at construction, while Parent is
	/// left settable for whoever answers.
	/// </summary>
	internal class VirtualItemQueryParentEventArgs : EventArgs
	{
		public VirtualItemQueryParentEventArgs(VirtualItemBase item)
		{
			Item = item;
		}

		public VirtualItemBase Item
		{
			get;
			private set;
		}
		public VirtualFolder Parent
		{
			get;
			set;
		}
	}

	/// <summary>
	/// Pairs a name without its extension with that extension, as produced by GetParseNameInfo.
	/// </summary>
	internal struct ParseNameInfo
	{
		public ParseNameInfo(string shortName, string extension)
		{
			ShortName = shortName;
			Extension = extension;
		}

		public string ShortName
		{
			get;
			private set;
		}

		public string Extension
		{
			get;
			private set;
		}
	}
}
