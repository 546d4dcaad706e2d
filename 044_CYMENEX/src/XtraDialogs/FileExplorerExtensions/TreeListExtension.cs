/*
 * Binds a TreeList to a file-explorer view model and controller, and exposes current item and
 * path, multi-select, auto-expand and root nodes as designer properties. These settings live in a
 * work strategy: before initialization a simple strategy keeps them in fields, and afterwards an
 * initialized strategy forwards them to the view model and adapter and takes over the simple
 * strategy's RootNodes collection. Controller and view-model events are re-raised through the
 * Events list; handlers are attached after the controller is created and detached before it is
 * released. While initialized, edits to RootNodes are turned into view-model calls.
 */
namespace CYMENEX.XtraDialogs.FileExplorerExtensions {
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.Linq;
    using CYMENEX.XtraTreeList;
    using CYMENEX.Dialogs;
    using CYMENEX.Dialogs.Core;
    using CYMENEX.Dialogs.Core.Controllers;
    using CYMENEX.Dialogs.Core.Items;
    using CYMENEX.Dialogs.Core.ViewModel;
    using CYMENEX.Dialogs.Core.FileSystems;
    using CYMENEX.Dialogs.Core.Services;
    using CYMENEX.Dialogs.ContextMenu;
    using CYMENEX.Utils.Design;
    using CYMENEX.XtraDialogs.Adapters;
    using System.Threading.Tasks;

    public sealed class TreeListExtension : BaseItemsControlExtension<TreeList, TreeViewController, TreeListAdapter, TreeViewViewModel>, INavigationBindingSource {
        /// <summary>
        /// Each key is a distinct object, and its identity selects the handler chain in Events.
        /// </summary>
        static readonly object currentItemChangedEventKey = new object();
        static readonly object customLinkFilterEventKey = new object();
        static readonly object beforeExecuteItemCommand = new object();
        public TreeListExtension() {
            this.ItemsType = DataSourceItemsType.FileSystem;
        }
        public TreeListExtension(TreeList treeList)
            : this() {
            Control = treeList;
        }

        protected override TreeViewController CreateControllerCore(TreeListAdapter adapter) {
            // The value returned is whatever UpdateDataSource yields, so it has to be the
            // controller itself for this chain to work.
            return new TreeViewController(adapter).UpdateDataSource();
        }
        protected override TreeListAdapter CreateAdapterCore() {
            return new TreeListAdapter(Control);
        }
        /// <summary>
        /// Both factory methods below return strategies that implement
        /// ITreeListExtensionWorkStrategy, which is what this cast depends on.
        /// </summary>
        ITreeListExtensionWorkStrategy ExtensionWorkStrategy => (ITreeListExtensionWorkStrategy)base.ExtensionWorkStrategy;

        internal override BaseFileExplorerExtensionSimpleWorkStrategy CreateExtensionSimpleWorkStrategy() {
            return new TreeListExtensionSimpleWorkStrategy();
        }
        internal override BaseFileExplorerInitializedExtensionWorkStrategy CreateInitializedExtensionWorkStrategy() {
            // The current strategy is passed in so the initialized one can take its RootNodes
            // collection and base settings.
            return new TreeListInitializedExtensionWorkStrategy(this, ExtensionWorkStrategy);
        }
        #region Events
        public event EventHandler<CurrentItemChangedEventArgs> CurrentItemChanged {
            add { Events.AddHandler(currentItemChangedEventKey, value); }
            remove { Events.RemoveHandler(currentItemChangedEventKey, value); }
        }
        public event EventHandler<CustomLinkFilterEventArgs> CustomLinkFilter {
            add { Events.AddHandler(customLinkFilterEventKey, value); }
            remove { Events.RemoveHandler(customLinkFilterEventKey, value); }
        }
        public event EventHandler<BeforeExecuteItemCommandEventArgs> BeforeExecuteItemCommand {
            add { Events.AddHandler(beforeExecuteItemCommand, value); }
            remove { Events.RemoveHandler(beforeExecuteItemCommand, value); }
        }
        void RaiseBeforeExecuteItemCommand(BeforeExecuteItemCommandEventArgs args) {
            // Looking up a key with no subscribers gives null, which the null-conditional Invoke
            // then skips.
            var handler = (EventHandler<BeforeExecuteItemCommandEventArgs>)Events[beforeExecuteItemCommand];
            handler?.Invoke(this, args);
        }
        void RaiseCurrentItemChanged() {
            var handler = (EventHandler<CurrentItemChangedEventArgs>)Events[currentItemChangedEventKey];
            // CurrentItem is read when the event fires, so handlers see the selection after the
            // change.
            handler?.Invoke(this, new CurrentItemChangedEventArgs(CurrentItem));
        }
        void RaiseCustomLinkFilter(CustomLinkFilterEventArgs args) {
            var handler = (EventHandler<CustomLinkFilterEventArgs>)Events[customLinkFilterEventKey];
            handler?.Invoke(this, args);
        }
        #endregion
        [Browsable(false)]
        public ShellItem CurrentItem {
            // Returns the item of the last selected entry, or null when there is no view model, no
            // selection list or an empty selection.
            get { return ViewModel?.SelectedItems?.LastOrDefault()?.Item; }
        }
        [DefaultValue("")]
        public string CurrentPath {
            get { return ExtensionWorkStrategy.CurrentPath; }
            set { ExtensionWorkStrategy.CurrentPath = value; }
        }
        [DefaultValue(false)]
        public bool AutoExpandToCurrent {
            get { return ExtensionWorkStrategy.AutoExpandToCurrent; }
            set { ExtensionWorkStrategy.AutoExpandToCurrent = value; }
        }
        [DefaultValue(false)]
        public bool MultiSelect {
            get { return ExtensionWorkStrategy.MultiSelect; }
            set { ExtensionWorkStrategy.MultiSelect = value; }
        }
        [DefaultValue(DataSourceItemsType.FileSystem)]
        public override DataSourceItemsType ItemsType {
            get { return base.ItemsType; }
            set { base.ItemsType = value; }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(DXCollectionEditorBase), typeof(UITypeEditor))]
        [DXCollectionEditorItemInfo(typeof(EnvironmentSpecialFolderNode), DisplayName = nameof(EnvironmentSpecialFolderNode))]
        [DXCollectionEditorItemInfo(typeof(PathNode), DisplayName = nameof(PathNode))]
        [DXCollectionEditorItemInfo(typeof(GuidNode), DisplayName = nameof(GuidNode))]
        [DXCollectionEditorItemInfo(typeof(VirtualFolderNode), DisplayName = "VirtualFolder")]
        public NodesCollection RootNodes {
            // There is no setter; the Content serialization visibility makes the designer write
            // the collection's items rather than replace the collection.
            get { return ExtensionWorkStrategy.RootNodes; }
        }
        protected override void OnAfterControllerCreated() {
            // These four subscriptions are undone one for one in OnBeforeControllerReleased; keep
            // both lists in step so handlers are not left attached to a released controller.
            ViewModel.SelectionChanged += ViewModel_SelectionChanged;
            Controller.CustomItemFilter += Controller_CustomItemFilter;
            Controller.BeforeExecuteItemCommand += Controller_BeforeExecuteItemCommand;
            Controller.ContextMenuShowing += Controller_ContextMenuShowing;
            base.OnAfterControllerCreated();
        }
        protected override void OnBeforeControllerReleased() {
            Controller.CustomItemFilter -= Controller_CustomItemFilter;
            ViewModel.SelectionChanged -= ViewModel_SelectionChanged;
            Controller.BeforeExecuteItemCommand -= Controller_BeforeExecuteItemCommand;
            Controller.ContextMenuShowing -= Controller_ContextMenuShowing;
            base.OnBeforeControllerReleased();
        }

        void ViewModel_SelectionChanged(object sender, EventArgs e) {
            RaiseCurrentItemChanged();
        }
        void Controller_BeforeExecuteItemCommand(object sender, BeforeExecuteItemCommandEventArgs e) {
            RaiseBeforeExecuteItemCommand(e);
        }
        void Controller_ContextMenuShowing(object sender, ContextMenuShowingEventArgs e) {
            RaiseContextMenuShowing(e);
        }
        void Controller_CustomItemFilter(object sender, CustomLinkFilterEventArgs e) {
            RaiseCustomLinkFilter(e);
        }

        /// <summary>
        /// Returns false when no controller exists yet; otherwise the controller's DoRename result
        /// is returned.
        /// </summary>
        internal override bool RenameLastSelectedItemCore() {
            if(Controller == null)
                return false;
            return Controller.DoRename();
        }

        /// <summary>
        /// Without a view model, a completed task holding null is returned instead of throwing.
        /// </summary>
        public Task<ShellItemLink> GetParentAsync(ShellItemLink link) {
            if(ViewModel != null)
                return ViewModel.GetParentAsync(link);
            return Task.FromResult<ShellItemLink>(null);
        }
        public Task<IReadOnlyBindingList<ShellItemLink>> GetChildrenAsync(ShellItemLink link) {
            if(ViewModel != null)
                return ViewModel.GetChildrenAsync(link);
            return Task.FromResult<IReadOnlyBindingList<ShellItemLink>>(null);
        }
        interface ITreeListExtensionWorkStrategy : IItemsExtensionWorkStrategy {
            bool AutoExpandToCurrent { get; set; }
            bool MultiSelect { get; set; }
            string CurrentPath { get; set; }
            NodesCollection RootNodes { get; }
        }
        sealed class TreeListExtensionSimpleWorkStrategy : BaseItemsExtensionSimpleWorkStrategy, ITreeListExtensionWorkStrategy {
            public bool AutoExpandToCurrent { get; set; }
            public bool MultiSelect { get; set; }
            public string CurrentPath { get; set; } = String.Empty;
            public NodesCollection RootNodes { get; } = new NodesCollection();
            public override void ApplyAdapterSettings(TreeListAdapter adapter) {
                base.ApplyAdapterSettings(adapter);
                adapter.MultiSelect = MultiSelect;
            }
            /// <summary>
            /// AllowAutoExpand is set first, then every root node is added through the visitor, and
            /// the current path is applied last, after the roots exist.
            /// </summary>
            public override void ApplyViewModelSeetings(TreeViewViewModel viewModel) {
                base.ApplyViewModelSeetings(viewModel);
                viewModel.AllowAutoExpand = AutoExpandToCurrent;
                ViewModelNodeVisitor visitor = new ViewModelNodeVisitor(viewModel);
                foreach(INode node in RootNodes) {
                    node.Visit(visitor);
                }
                viewModel.SetCurrentPathItem(CurrentPath);
            }
            /// <summary>
            /// Base settings are always copied, while the tree-specific ones are copied only when
            /// the source strategy implements ITreeListExtensionWorkStrategy.
            /// </summary>
            public override void Assign(IItemsExtensionWorkStrategy strategy) {
                base.Assign(strategy);
                var concreteStrategy = strategy as ITreeListExtensionWorkStrategy;
                if(concreteStrategy != null)
                    Assign(concreteStrategy);
            }
            /// <summary>
            /// RootNodes is not copied here, because it is getter-only.
            /// </summary>
            void Assign(ITreeListExtensionWorkStrategy strategy) {
                AutoExpandToCurrent = strategy.AutoExpandToCurrent;
                CurrentPath = strategy.CurrentPath;
                MultiSelect = strategy.MultiSelect;
            }
        }
        sealed class TreeListInitializedExtensionWorkStrategy : BaseItemsInitializedExtensionWorkStrategy, ITreeListExtensionWorkStrategy {
            readonly TreeListExtension extension;
            public TreeListInitializedExtensionWorkStrategy(TreeListExtension extension, ITreeListExtensionWorkStrategy baseStrategy)
                : base(extension.ViewModel, baseStrategy) {
                this.extension = extension;
                // The simple strategy's collection instance is reused rather than copied, so the
                // CollectionChanged subscription below sees every later edit to it.
                RootNodes = baseStrategy.RootNodes;
                SubscribeNodesEvents();
            }
            void SubscribeNodesEvents() {
                RootNodes.CollectionChanged += RootNodes_CollectionChanged;
            }
            void UnsubscribeNodesEvents() {
                RootNodes.CollectionChanged -= RootNodes_CollectionChanged;
            }
            void RootNodes_CollectionChanged(object sender, Utils.CollectionChangedEventArgs<INode> e) {
                // An Add visits only the new element, so it becomes one more root. A Change
                // rebuilds virtual folder content, and a Clear empties the view model's roots.
                switch(e.Action) {
                    case Utils.CollectionChangedAction.Add:
                        ViewModelNodeVisitor visitor = new ViewModelNodeVisitor(viewModel);
                        e.Element.Visit(visitor);
                        break;
                    case Utils.CollectionChangedAction.Change:
                        UpdateNode(e.Element);
                        break;
                    case Utils.CollectionChangedAction.Clear:
                        viewModel.ClearRootNodes();
                        break;
                }
            }
            /// <summary>
            /// Only VirtualFolderNode changes matter. The matching WinVirtualFolder is found by
            /// walking the node's Owner chain, and the node's children are visited into that
            /// folder. Every root link's data-source cache is then reset so the tree reloads. The
            /// method returns early when the folder or the item factory service is missing.
            /// </summary>
            void UpdateNode(INode node) {
                VirtualFolderNode virtualNode = node as VirtualFolderNode;
                if(virtualNode == null) return;
                ViewModelNodeVisitor visitor = new ViewModelNodeVisitor(viewModel);
                WinVirtualFolder folder = visitor.FindNode(virtualNode) as WinVirtualFolder;
                IItemFactoryService itemFactory = visitor.GetService<IItemFactoryService>();
                if(folder == null || itemFactory == null)
                    return;
                virtualNode.VisitChildNodesCore(visitor, itemFactory, folder);
                foreach(TreeViewShellItemLink link in viewModel.RootNodes) {
                    viewModel.ResetDataSourceCache(link.Item);
                }
            }
            public bool AutoExpandToCurrent {
                get { return viewModel.AllowAutoExpand; }
                set { viewModel.AllowAutoExpand = value; }
            }
            public bool MultiSelect {
                get { return extension.Adapter.MultiSelect; }
                set { extension.Adapter.MultiSelect = value; }
            }
            public string CurrentPath {
                // Reads back the last selected path, not the value last assigned, and gives null
                // when SelectedPaths is null.
                get { return viewModel.SelectedPaths?.LastOrDefault(); }
                set { viewModel.SetCurrentPathItem(value); }
            }
            public NodesCollection RootNodes { get; }
            public override void ApplyAdapterSettings(TreeListAdapter adapter) {
                base.ApplyAdapterSettings(adapter);
                adapter.MultiSelect = MultiSelect;
            }
            /// <summary>
            /// Unsubscribing comes first, so the Clear below does not reach
            /// RootNodes_CollectionChanged and call ClearRootNodes. Items are then disposed and
            /// removed from the collection the simple strategy also held.
            /// </summary>
            public override void Release() {
                UnsubscribeNodesEvents();
                NodesCollectionHelper.DisposeItems(RootNodes);
                RootNodes.Clear();
                base.Release();
            }
        }
    }
}
