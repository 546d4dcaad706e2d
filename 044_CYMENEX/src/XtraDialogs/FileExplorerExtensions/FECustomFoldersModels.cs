/*
 * Defines designer-editable node models that, when visited, build virtual shell folders and items.
 * A VirtualFolderNode holds a NodesCollection of child INodes. Visiting it creates a
 * WinVirtualFolder, visits each child through a wrapping visitor that attaches the resulting
 * ShellItems as sub-items, and then hands the folder to the outer visitor. NodesCollection raises
 * change notices and forwards them to its owner, so a nested folder re-raises changes on the
 * collection that holds it and notices climb the tree. GuidUITypeEditor offers a drop-down of
 * KNOWNFOLDERID fields for choosing a folder Guid at design time.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Windows.Forms.Design;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.FileSystems;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Services;
using CYMENEX.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.XtraDialogs.Annotations;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions
{
    public sealed class VirtualFolderNode : VirtualItemNode, INode, INodeCollectionOwner
    {
        /// <summary>
        /// Created lazily by the Nodes getter. DisposeCore disposes it and resets it to null, so a
        /// later read of Nodes yields a fresh empty collection.
        /// </summary>
        private NodesCollection nodes;

        /// <summary>
        /// The collection that currently holds this folder. NodesCollection sets it on insert and
        /// clears it on remove, and it is the route by which change notices travel upward.
        /// </summary>
        private NodesCollection ownerCollection;

        /// <summary>
        /// Passed to the outer visitor together with the built folder; leaf items always pass false
        /// instead.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoExpand { get; set; } = true;

        /// <summary>
        /// Null while the folder sits in no collection.
        /// </summary>
        internal INodeCollectionOwner Owner => ownerCollection?.Owner;

        #region Constructors
        public VirtualFolderNode()
            : base(string.Empty)
        {
        }

        public VirtualFolderNode([NotNull] string name)
            : base(name)
        {
        }

        public VirtualFolderNode([NotNull] string name, [NotNull] string typeName)
            : base(name, typeName)
        {
        }

        public VirtualFolderNode([NotNull] string name, [NotNull] string typeName, long? size)
            : base(name, typeName, size)
        {
        }

        public VirtualFolderNode([NotNull] string name, [NotNull] string typeName, long? size, DateTime? dateModified)
            : base(name, typeName, size, dateModified)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// The designer's collection editor offers the five node types listed here as new entries.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DXCollectionEditorBase), typeof(UITypeEditor))]
        [DXCollectionEditorItemInfo(typeof(EnvironmentSpecialFolderNode),
            DisplayName = "EnvironmentSpecialFolderNode")]
        [DXCollectionEditorItemInfo(typeof(PathNode), DisplayName = "PathNode")]
        [DXCollectionEditorItemInfo(typeof(GuidNode), DisplayName = "GuidNode")]
        [DXCollectionEditorItemInfo(typeof(VirtualItemNode), DisplayName = "VirtualItem")]
        [DXCollectionEditorItemInfo(typeof(VirtualFolderNode), DisplayName = "VirtualFolder")]
        public NodesCollection Nodes
        {
            get
            {
                if (nodes == null)
                {
                    nodes = new NodesCollection();

                    // The owner is set at creation so that changes among the children reach this
                    // folder's OnCollectionChanged.
                    nodes.Owner = this;
                }

                return nodes;
            }
        }

        /// <summary>
        /// Id of the WinVirtualFolder built by the latest CreateObjectCore call; it keeps its
        /// default value until the folder is first visited.
        /// </summary>
        internal Guid Guid { get; private set; }
        #endregion

        #region

        /// <summary>
        /// Adds nothing when the visitor offers no IItemFactoryService. Children are visited before
        /// visitor.AddNode is called, so the folder already holds its sub-items when the outer
        /// visitor receives it.
        /// </summary>
        void INode.Visit(INodeVisitor visitor)
        {
            var service = visitor.GetService<IItemFactoryService>();

            if (service == null)
            {
                return;
            }

            var folder = CreateObjectCore();

            VisitChildNodesCore(visitor, service, folder);

            visitor.AddNode(folder, Tag, AutoExpand);
        }
        #endregion

        #region Implementation

        /// <summary>
        /// Wraps the caller's visitor so that each child's AddNode call becomes a ShellItem
        /// attached to node rather than a call on the outer visitor. A nested VirtualFolderNode
        /// child repeats this with its own folder, so the tree is built depth first.
        /// </summary>
        internal void VisitChildNodesCore(INodeVisitor visitor, IItemFactoryService service,
            WinVirtualFolder node)
        {
            var virtualNodeVisitor = new VirtualNodeNodeVisitor(visitor, node, service);

            foreach (var node1 in Nodes)
            {
                node1.Visit(virtualNodeVisitor);
            }
        }

        /// <summary>
        /// Copies name, type, size, date, visibility, image options and tag into a new folder. Each
        /// call stores the new folder's Id in Guid, overwriting the Id from any earlier visit.
        /// </summary>
        private WinVirtualFolder CreateObjectCore()
        {
            var folder = new WinVirtualFolder(Name, TypeName, Size, DateModified);

            folder.InternalHidden = !Visible;

            folder.ImageOptions.Assign(ImageOptions);

            folder.Tag = Tag;

            Guid = folder.Id;

            return folder;
        }
        #endregion

        #region Nested Types
        /// <summary>
        /// Visitor handed to child nodes. Its four AddNode overloads differ only in how their
        /// argument is turned into a ShellItem.
        /// </summary>
        private struct VirtualNodeNodeVisitor : INodeVisitor
        {
            private readonly INodeVisitor parentVisitor;

            private readonly WinVirtualFolder virtualShellFolder;

            private readonly IItemFactoryService itemFactoryService;

            public VirtualNodeNodeVisitor(INodeVisitor parentVisitor, WinVirtualFolder virtualShellFolder,
                IItemFactoryService itemFactoryService)
            {
                this.parentVisitor = parentVisitor;
                this.virtualShellFolder = virtualShellFolder;
                this.itemFactoryService = itemFactoryService;
            }

            #region INodeVisitor Implementation

            public void AddNode(Environment.SpecialFolder specialFolder, object tag, bool autoExpand)
            {
                AddNodeCore(specialFolder, tag, autoExpand, (sf, ifs) => ifs.CreateItem(sf));
            }

            public void AddNode(string path, object tag, bool autoExpand)
            {
                AddNodeCore(path, tag, autoExpand, (p, ifs) => ifs.CreateItem(p));
            }

            public void AddNode(Guid guid, object tag, bool autoExpand)
            {
                AddNodeCore(guid, tag, autoExpand, (g, ifs) => ifs.CreateItem(g));
            }

            /// <summary>
            /// The given item is passed through Clone. A null argument yields null and is skipped.
            /// </summary>
            public void AddNode(ShellItem @object, object tag, bool autoExpand)
            {
                AddNodeCore(@object, tag, autoExpand, (o, ifs) => o?.Clone());
            }
            #endregion

            #region Implementation
            /// <summary>
            /// When itemFactory returns null, nothing is added and no error is raised. Otherwise
            /// the child's tag is copied onto the item before it joins the folder.
            /// </summary>
            private void AddNodeCore<TParam>(TParam obj, object tag, bool autoExpand,
                Func<TParam, IItemFactoryService, ShellItem> itemFactory)
            {
                var item = itemFactory(obj, itemFactoryService);

                if (item != null)
                {
                    item.Tag = tag;

                    virtualShellFolder.AddSubItem(item);
                }
            }

            /// <summary>
            /// Delegates upward, so visitors at any depth resolve services from the same root
            /// visitor.
            /// </summary>
            public TService GetService<TService>()
                where TService : class
            {
                return parentVisitor.GetService<TService>();
            }
            #endregion
        }
        #endregion

        #region INodeCollectionOwner Implementation
        /// <summary>
        /// Whatever happened among the children, this folder's own collection is told that this
        /// folder Changed; the original action and node are not passed on. For example, an Add two
        /// levels down arrives as Changed at each level above it.
        /// </summary>
        void INodeCollectionOwner.OnCollectionChanged(CollectionChangedAction action, INode node)
        {
            ownerCollection?.RaiseCollectionChanged(CollectionChangedAction.Changed, this);
        }

        void INodeCollectionOwner.SetOwnerCollection(NodesCollection collection)
        {
            ownerCollection = collection;
        }

        Guid INodeCollectionOwner.Id => Guid;
        #endregion

        #region IDisposable Overridden Implementation

        /// <summary>
        /// Disposes the children first, then the base class disposes ImageOptions.
        /// </summary>
        protected override void DisposeCore()
        {
            if (nodes != null)
            {
                nodes.Dispose();

                nodes = null;
            }

            base.DisposeCore();
        }
        #endregion
    }

    /// <summary>
    /// Leaf node that yields one WinVirtualItem when visited. It is also the base of
    /// VirtualFolderNode, which reuses its data properties and its dispose path.
    /// </summary>
    public class VirtualItemNode : BaseNode, INode, IDisposable
    {
        private bool disposedValue;

        [DefaultValue("")]
        [DXCategory("Data")]
        public string Name { get; set; } = string.Empty;

        [DefaultValue("")]
        [DXCategory("Data")]
        public string TypeName { get; set; } = string.Empty;

        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ImageOptions ImageOptions { get; private set; } = new ImageOptions();

        #region Cnostructors
        public VirtualItemNode()
            : this(string.Empty)
        {
        }

        public VirtualItemNode([NotNull] string name)
            : this(name, string.Empty)
        {
        }

        public VirtualItemNode([NotNull] string name, [NotNull] string typeName)
            : this(name, typeName, null)
        {
        }

        public VirtualItemNode([NotNull] string name, [NotNull] string typeName, long? size)
            : this(name, typeName, size, null)
        {
        }

        public VirtualItemNode([NotNull] string name, [NotNull] string typeName, long? size, DateTime? dateModified)
        {
            Name = name;

            TypeName = typeName;

            Size = size;

            DateModified = dateModified;
        }
        #endregion

        #region Properties
        [DefaultValue(null)]
        [DXCategory("Data")]
        public long? Size { get; set; }

        [DefaultValue(null)]
        [DXCategory("Data")]
        public DateTime? DateModified { get; set; }
        #endregion

        #region INode Implementation
        /// <summary>
        /// Like the folder version, this adds nothing when the visitor lacks an
        /// IItemFactoryService. The item itself is built without the service and is always added
        /// with autoExpand set to false.
        /// </summary>
        void INode.Visit(INodeVisitor visitor)
        {
            var service = visitor.GetService<IItemFactoryService>();

            if (service == null)
            {
                return;
            }

            var item = CreateObjectCore();

            visitor.AddNode(item, Tag, false);
        }
        #endregion

        #region Implementation

        private WinVirtualItem CreateObjectCore()
        {
            var item = new WinVirtualItem(Name, TypeName, Size, DateModified) { InternalHidden = !Visible };

            item.ImageOptions.Assign(ImageOptions);

            return item;
        }
        #endregion

        #region IDisposable Implementation
        /// <summary>
        /// DisposeCore runs at most once; repeat calls only suppress finalization.
        /// </summary>
        public void Dispose()
        {
            if (!disposedValue)
            {
                DisposeCore();

                disposedValue = true;
            }

            GC.SuppressFinalize(this);
        }

        protected virtual void DisposeCore()
        {
            ImageOptions.Dispose();
        }
        #endregion
    }

    /// <summary>
    /// Ordered child list that reports Add, Remove and Clear to subscribers and to its owner, and
    /// tells folder items which collection holds them.
    /// </summary>
    public sealed class NodesCollection : Collection<INode>, IDisposable
    {
        public event EventHandler<CollectionChangedEventArgs<INode>> CollectionChanged;
        internal INodeCollectionOwner Owner { get; set; }

        internal void RaiseCollectionChanged(CollectionChangedAction action, INode node)
        {
            // Event subscribers are notified first, then the owner.
            CollectionChanged?.Invoke(this, new CollectionChangedEventArgs<INode>(action, node));

            Owner?.OnCollectionChanged(action, node);
        }

        protected override void InsertItem(int index, INode item)
        {
            // The Add notice is raised before the ownership link is set. During that notice, an
            // inserted folder's Owner still reflects its previous collection, or is null if it had
            // none.
            base.InsertItem(index, item);
            RaiseCollectionChanged(CollectionChangedAction.Add, item);

            (item as INodeCollectionOwner)?.SetOwnerCollection(this);
        }

        protected override void RemoveItem(int index)
        {
            // The item is read before removal, because its index no longer refers to it
            // afterwards; its owner link is cleared only after the Remove notice.
            var item = Items[index];
            base.RemoveItem(index);
            RaiseCollectionChanged(CollectionChangedAction.Remove, item);
            (item as INodeCollectionOwner)?.SetOwnerCollection(null);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            // Clear raises a single notice whose node is null.
            RaiseCollectionChanged(CollectionChangedAction.Clear, null);
        }

        protected override void SetItem(int index, INode item)
        {
        }

        #region IDisposable Nested
        /// <summary>
        /// Detaches the owner after the items pass to NodesCollectionHelper.DisposeItems, so later
        /// changes no longer reach the owner.
        /// </summary>
        public void Dispose()
        {
            NodesCollectionHelper.DisposeItems(this);
            Owner = null;
        }
        #endregion
    }

    /// <summary>
    /// Drop-down editor listing known folder Guids by name. The list closes as soon as a selection
    /// changes.
    /// </summary>
    internal sealed class GuidUITypeEditor : UITypeEditor
    {
        private IWindowsFormsEditorService editorService;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Kept in a field so that the selection handler can close the drop-down.
            editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            // Reads every public static field of KNOWNFOLDERID in declaration order; the cast
            // expects each of those fields to hold a Guid.
            var guids = typeof(KNOWNFOLDERID)
                .GetFields(BindingFlags.Public | BindingFlags.Static)
                .Select(x => new FolderGuidInfo(x.Name, (Guid)x.GetValue(null)))
                .ToList();
            
            using (var listbox = new ListBoxControl())
            {
                // Takes the designer's look and feel when that service is available, so the list
                // matches the surrounding UI.
                if (provider.GetService(typeof(CYMENEX.LookAndFeel.DesignService.ILookAndFeelService))
                    is CYMENEX.LookAndFeel.DesignService.ILookAndFeelService lookAndFeel)
                {
                    listbox.LookAndFeel.ParentLookAndFeel = lookAndFeel.LookAndFeel;
            }

                listbox.SelectionMode = System.Windows.Forms.SelectionMode.One;
                listbox.SelectedValueChanged += OnListBoxSelectedValueChanged;

                foreach (var guidInfo in guids)
                {
                    var index = listbox.Items.Add(guidInfo);

                    // value arrives boxed as object, so only a Guid with the same value counts as
                    // a match.
                    if (guidInfo.Guid.Equals(value))
                    {
                        listbox.SelectedIndex = index;
            }
                }

                // Blocks until the drop-down closes, whether by a selection or by the user
                // dismissing it.
                editorService.DropDownControl(listbox);

                // With nothing selected, the incoming value is returned unchanged.
                return listbox.SelectedItem != null ? ((FolderGuidInfo)listbox.SelectedItem).Guid : value;
            }
        }

        private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            editorService.CloseDropDown();
        }
    }

    /// <summary>
    /// Pairs a KNOWNFOLDERID field name with its Guid; ToString returns the name, which is the text
    /// shown for the item.
    /// </summary>
    internal struct FolderGuidInfo
    {
        public FolderGuidInfo(string displayText, Guid guid)
            : this()
        {
            DisplayText = displayText;

            Guid = guid;
        }

        public string DisplayText { get; private set; }

        public Guid Guid { get; private set; }
        #region Overridden Methods
        public override string ToString()
        {
            return DisplayText;
        }
        #endregion
    }
}
