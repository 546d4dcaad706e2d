/*
 * Connects a file-explorer list view to a GridControl. It builds an adapter around the grid and a
 * controller over that adapter, and exposes the current path, view mode, multi-selection, default
 * sorting and back/up/forward navigation as component properties. Every setting goes through a
 * work strategy held by the base class. One strategy keeps plain values and reports that no
 * navigation is possible; the other reads and writes the live view model and adapter. Events from
 * the view model, the controller, its recent-places controller and the adapter are re-raised from
 * this component's Events list. Handlers are attached right after the controller or adapter is
 * created and detached just before it is released.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Dialogs.ContextMenu;
using CYMENEX.Dialogs.Core;
using CYMENEX.Dialogs.Core.View;
using CYMENEX.Dialogs.Core.ViewModel;
using CYMENEX.Img;
using CYMENEX.XtraDialogs.Adapters;
using CYMENEX.XtraDialogs.FileExplorerExtensions;
using CYMENEX.XtraGrid;
using CYMENEX.XtraTreeList;
using CYMENEX.Dialogs.Core.Controllers;
using CYMENEX.Dialogs.Core.Operations;
using CYMENEX.Dialogs.Core.Items;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions
{
    /// <summary>
    /// Properties do not store values themselves. They read and write whichever work strategy the
    /// base currently holds, so the same property works before and after the controller exists.
    /// </summary>
    public sealed class GridControlExtension : BaseItemsControlExtension<GridControl, ListViewController, GridControlListViewAdapter, ListViewViewModel>, INavigationBindingSource
    {
        //events
        static readonly object currentItemChangedEventKey = new object();
        static readonly object allowGoBackChangedEventKey = new object();
        static readonly object allowGoUpChangedEventKey = new object();
        static readonly object allowGoForwardChangedEventKey = new object();
        static readonly object customLinkFilterEventKey = new object();
        static readonly object beforeExecuteItemCommand = new object();

        public GridControlExtension()
        {
        }

        public GridControlExtension(GridControl grid)
            : this()
        {
            // CreateAdapterCore later wraps this same grid, so the grid should be assigned before
            // the adapter is created.
            this.Control = grid;
        }

        /// <summary>
        /// Both strategy classes in this file implement IGridControlExtensionWorkStrategy, so the
        /// cast holds for any strategy created by the two factory methods below.
        /// </summary>
        IGridControlExtensionWorkStrategy ExtensionWorkStrategy => (IGridControlExtensionWorkStrategy)base.ExtensionWorkStrategy;

        internal override BaseFileExplorerExtensionSimpleWorkStrategy CreateExtensionSimpleWorkStrategy() => new GridControlExtensionSimpleWorkStrategy();

        /// <summary>
        /// The new strategy gets both this extension and the strategy currently held. Its base
        /// constructor receives that strategy together with the extension's view model.
        /// </summary>
        internal override BaseFileExplorerInitializedExtensionWorkStrategy CreateInitializedExtensionWorkStrategy() => new GridControlInitializedExtensionWorkStrategy(this, this.ExtensionWorkStrategy);

        /// <summary>
        /// Returns the nested GridControlListViewController, which ties the view model's UI task
        /// scheduler to the grid adapter.
        /// </summary>
        protected override ListViewController CreateControllerCore(GridControlListViewAdapter adapter) => new GridControlListViewController(adapter);

        protected override GridControlListViewAdapter CreateAdapterCore() => new GridControlListViewAdapter(this.Control);


        [DefaultValue("")]
        public string CurrentPath
        {
            get => ExtensionWorkStrategy.CurrentPath;

            set => ExtensionWorkStrategy.CurrentPath = value;
        }

        [DefaultValue(ViewMode.Details)]
        public ViewMode ViewMode
        {
            get => ExtensionWorkStrategy.ViewMode;

            set => ExtensionWorkStrategy.ViewMode = value;
        }

        [DefaultValue(false)]
        public bool MultiSelect
        {
            get => ExtensionWorkStrategy.MultiSelect;

            set => ExtensionWorkStrategy.MultiSelect = value;
        }

        [DefaultValue(ViewModeBehavior.Default)]
        public ViewModeBehavior ViewModeBehavior
        {
            get => ExtensionWorkStrategy.ViewModeBehavior;

            set => ExtensionWorkStrategy.ViewModeBehavior = value;
        }

        [DefaultValue("")]
        [Category("Data")]
        [Description("")]
        [Editor("CYMENEX.Design.FileExplorerAssistantDefaultSortingEditor, CYMENEX.Design, Culture=neutral", typeof(System.Drawing.Design.UITypeEditor))]
        public string DefaultSorting
        {
            get => ExtensionWorkStrategy.DefaultSorting;

            set => ExtensionWorkStrategy.DefaultSorting = value;
        }

        /// <summary>
        /// This is null while no view model exists, or when the view model has no actual item.
        /// </summary>
        [Browsable(false)]
        public ShellItem CurrentItem => this.ViewModel?.ActualItem;

        [Browsable(false)]
        public bool CanGoBack
        {
            get => this.ExtensionWorkStrategy.CanGoBack;
        }

        [Browsable(false)]
        public bool CanGoUp
        {
            get => this.ExtensionWorkStrategy.CanGoUp;
        }

        [Browsable(false)]
        public bool CanGoForward
        {
            get => this.ExtensionWorkStrategy.CanGoForward;
        }

        /// <summary>
        /// GoBack returns false when there is no controller yet. Otherwise it returns whatever the
        /// recent-places controller reports. GoUp and GoForward follow the same pattern.
        /// </summary>
        public bool GoBack()
        {
            if (this.Controller is null)
                return false;
            return this.Controller.RecentPlacesController.GoBack();
        }

        public bool GoUp()
        {
            if (this.Controller is null)
                return false;
            return this.Controller.RecentPlacesController.GoUp();
        }

        public bool GoForward()
        {
            if (this.Controller is null)
                return false;
            return this.Controller.RecentPlacesController.GoForward();
        }

        internal override bool CalcCanCreateNewFolder(OperationsHelper helper)
        {
            // Wraps the single current item and the single NewFolder operation in one-element
            // arrays and takes the first result. If there is no view model, a null item is passed
            // as is.
            return helper.CalcCanDoOperation(new ShellItem[] { this.ViewModel?.ActualItem }, new OperationType[] { OperationType.NewFolder })[0];
        }

        /// <summary>
        /// A new folder is always created inside the item the view is currently showing.
        /// </summary>
        internal override ShellItem GetCreateNewFolderDestination() => this.CurrentItem;

        /// <summary>
        /// Raised whenever the view model's current active item changes. The arguments carry
        /// CurrentItem as read at the moment the event is raised.
        /// </summary>
        public event EventHandler<CurrentItemChangedEventArgs> CurrentItemChanged
        {
            add => this.Events.AddHandler(currentItemChangedEventKey, value);

            remove => Events.RemoveHandler(currentItemChangedEventKey, value);
        }

        /// <summary>
        /// The handler is stored under BaseViewWrapper's key. Adapter_QueryView reads it back from
        /// there and invokes it with this extension as the sender.
        /// </summary>
        public event EventHandler<QueryViewEventArgs> QueryView
        {
            add => this.Events.AddHandler(BaseViewWrapper.queryViewEventKey, value);

            remove => Events.RemoveHandler(BaseViewWrapper.queryViewEventKey, value);
        }

        public event EventHandler<ViewEventArgs> InitializeView
        {
            add => this.Events.AddHandler(BaseViewWrapper.initializeViewEventKey, value);

            remove => Events.RemoveHandler(BaseViewWrapper.initializeViewEventKey, value);
        }

        public event EventHandler<ViewEventArgs> ReleaseView
        {
            add => this.Events.AddHandler(BaseViewWrapper.releaseViewEventKey, value);

            remove => Events.RemoveHandler(BaseViewWrapper.releaseViewEventKey, value);
        }

        public event EventHandler<CustomLinkFilterEventArgs> CustomLinkFilter
        {
            add => this.Events.AddHandler(customLinkFilterEventKey, value);

            remove => Events.RemoveHandler(customLinkFilterEventKey, value);
        }

        public event EventHandler<BeforeExecuteItemCommandEventArgs> BeforeExecuteItemCommand
        {
            add => this.Events.AddHandler(beforeExecuteItemCommand, value);

            remove => Events.RemoveHandler(beforeExecuteItemCommand, value);
        }

        [Browsable(false)]
        public event EventHandler AllowGoBackChanged
        {
            add => this.Events.AddHandler(allowGoBackChangedEventKey, value);

            remove => this.Events.RemoveHandler(allowGoBackChangedEventKey, value);
        }

        [Browsable(false)]
        public event EventHandler AllowGoUpChanged
        {
            add => this.Events.AddHandler(allowGoUpChangedEventKey, value);

            remove => this.Events.RemoveHandler(allowGoUpChangedEventKey, value);
        }

        [Browsable(false)]
        public event EventHandler AllowGoForwardChanged
        {
            add => this.Events.AddHandler(allowGoForwardChangedEventKey, value);

            remove => this.Events.RemoveHandler(allowGoForwardChangedEventKey, value);
        }

        /// <summary>
        /// Invokes the chain only when it is stored as a plain EventHandler. This covers the three
        /// Allow*Changed events, which carry EventArgs.Empty.
        /// </summary>
        void RaiseEvent(object key)
        {
            if (this.Events[key] is EventHandler eh)
                eh(this, EventArgs.Empty);
        }

        void RaiseCurrentItemChanged()
        {
            if (this.Events[currentItemChangedEventKey] is EventHandler<CurrentItemChangedEventArgs> eh)
                eh(this, new CurrentItemChangedEventArgs(this.CurrentItem));
        }

        void RaiseCustomLinkFilter(CustomLinkFilterEventArgs args)
        {
            if (this.Events[customLinkFilterEventKey] is EventHandler<CustomLinkFilterEventArgs> eh)
                eh(this, args);
        }

        void RaiseBeforeExecuteItemCommand(BeforeExecuteItemCommandEventArgs args)
        {
            // The same args instance the controller created is passed on, so anything a handler
            // sets on it is visible to the controller once this returns.
            if (this.Events[beforeExecuteItemCommand] is EventHandler<BeforeExecuteItemCommandEventArgs> eh)
                eh(this, args);
        }

        /// <summary>
        /// The base runs first so that the controller and view model exist before this code
        /// subscribes to their events.
        /// </summary>
        protected override void OnAfterControllerCreated()
        {
            base.OnAfterControllerCreated();
            this.ViewModel.CurrentActiveItemChanged += this.ViewModel_CurrentActiveItemChanged;
            this.Controller.RecentPlacesController.PropertyChanged += RecentPlacesController_PropertyChanged;
            this.Controller.CustomItemFilter += Controller_CustomItemFilter;
            this.Controller.BeforeExecuteItemCommand += Controller_BeforeExecuteItemCommand;
            this.Controller.ContextMenuShowing += Controller_ContextMenuShowing;
        }

        /// <summary>
        /// Detaches the same five handlers before the base releases the controller, while
        /// Controller and ViewModel can still be reached.
        /// </summary>
        protected override void OnBeforeControllerReleased()
        {
            this.Controller.CustomItemFilter -= Controller_CustomItemFilter;
            this.Controller.RecentPlacesController.PropertyChanged -= RecentPlacesController_PropertyChanged;
            this.ViewModel.CurrentActiveItemChanged -= this.ViewModel_CurrentActiveItemChanged;
            this.Controller.BeforeExecuteItemCommand -= Controller_BeforeExecuteItemCommand;
            this.Controller.ContextMenuShowing -= Controller_ContextMenuShowing;
            base.OnBeforeControllerReleased();
        }

        void ViewModel_CurrentActiveItemChanged(object sender, EventArgs e)
        {
            this.RaiseCurrentItemChanged();
        }

        /// <summary>
        /// Each nameof yields only the member name. For example, a change to "CanGoUp" raises
        /// AllowGoUpChanged and neither of the other two events. Names that match none of the three
        /// are ignored.
        /// </summary>
        void RecentPlacesController_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(this.Controller.RecentPlacesController.CanGoBack))
                RaiseEvent(allowGoBackChangedEventKey);
            if (e.PropertyName == nameof(this.Controller.RecentPlacesController.CanGoUp))
                RaiseEvent(allowGoUpChangedEventKey);
            if (e.PropertyName == nameof(this.Controller.RecentPlacesController.CanGoForward))
                RaiseEvent(allowGoForwardChangedEventKey);
        }

        void Controller_CustomItemFilter(object sender, CustomLinkFilterEventArgs e)
        {
            RaiseCustomLinkFilter(e);
        }

        void Controller_BeforeExecuteItemCommand(object sender, BeforeExecuteItemCommandEventArgs e)
        {
            RaiseBeforeExecuteItemCommand(e);
        }

        void Controller_ContextMenuShowing(object sender, ContextMenuShowingEventArgs e)
        {
            // Passes the controller's context-menu arguments on through RaiseContextMenuShowing.
            RaiseContextMenuShowing(e);
        }

        /// <summary>
        /// The base runs first, then the three view-lifecycle events of the adapter are routed to
        /// this component's handlers.
        /// </summary>
        protected override void OnAfterAdapterCreated()
        {
            base.OnAfterAdapterCreated();
            this.Adapter.QueryView += Adapter_QueryView;
            this.Adapter.InitializeView += Adapter_InitializeView;
            this.Adapter.ReleaseView += Adapter_ReleaseView;
        }

        /// <summary>
        /// Unsubscribes before the base releases the adapter, mirroring OnAfterAdapterCreated.
        /// </summary>
        protected override void OnBeforeAdapterReleased()
        {
            this.Adapter.QueryView -= Adapter_QueryView;
            this.Adapter.InitializeView -= Adapter_InitializeView;
            this.Adapter.ReleaseView -= Adapter_ReleaseView;
            base.OnBeforeAdapterReleased();
        }

        /// <summary>
        /// The adapter's sender is replaced with this extension. The arguments object passes
        /// through unchanged.
        /// </summary>
        void Adapter_QueryView(object sender, QueryViewEventArgs e)
        {
            if (this.Events[BaseViewWrapper.queryViewEventKey] is EventHandler<QueryViewEventArgs> eh)
                eh(this, e);
        }

        void Adapter_InitializeView(object sender, ViewEventArgs e)
        {
            if (this.Events[BaseViewWrapper.initializeViewEventKey] is EventHandler<ViewEventArgs> eh)
                eh(this, e);
        }

        void Adapter_ReleaseView(object sender, ViewEventArgs e)
        {
            if (this.Events[BaseViewWrapper.releaseViewEventKey] is EventHandler<ViewEventArgs> eh)
                eh(this, e);
        }

        /// <summary>
        /// Returns false when there is no controller. Otherwise it returns the controller's rename
        /// result.
        /// </summary>
        internal override bool RenameLastSelectedItemCore()
        {
            if (this.Controller == null)
                return false;
            return this.Controller.DoRename();
        }

        /// <summary>
        /// The view model gets a delegate instead of a scheduler. It asks the adapter for its UI
        /// task scheduler only when called, and yields null if the adapter is not a
        /// GridControlListViewAdapter.
        /// </summary>
        sealed class GridControlListViewController : ListViewController
        {
            public GridControlListViewController(GridControlListViewAdapter adapter)
                : base(adapter)
            {
            }

            GridControlListViewAdapter GridAdapter => this.Adapter as GridControlListViewAdapter;

            protected override ListViewViewModel CreateViewModelCore() =>
                new ListViewViewModel(() => this.GridAdapter?.GetUITaskScheduler());
        }

        /// <summary>
        /// Holds settings as plain auto-properties. CurrentPath and DefaultSorting start empty,
        /// ViewMode starts as Details, and CanGo* are always false because no navigation history
        /// exists here.
        /// </summary>
        sealed class GridControlExtensionSimpleWorkStrategy : BaseItemsExtensionSimpleWorkStrategy, IGridControlExtensionWorkStrategy
        {
            public GridControlExtensionSimpleWorkStrategy()
            {
            }

            public string CurrentPath { get; set; } = string.Empty;

            public string DefaultSorting { get; set; } = string.Empty;

            public ViewMode ViewMode { get; set; } = ViewMode.Details;

            public bool MultiSelect { get; set; }

            public ViewModeBehavior ViewModeBehavior { get; set; }

            public bool CanGoBack => false;

            public bool CanGoUp => false;

            public bool CanGoForward => false;

            /// <summary>
            /// The view mode and the resolved behavior are set before the base settings are
            /// applied. The current path is set last, after the base call.
            /// </summary>
            public override void ApplyViewModelSeetings(ListViewViewModel viewModel)
            {
                viewModel.PredefinedViewMode = this.ViewMode;
                // GetActualViewModeBehavior turns Default, or any value other than OuterView, into
                // InnerView.
                viewModel.ViewModeBehavior = SettingsHelper.GetActualViewModeBehavior(this.ViewModeBehavior);
                base.ApplyViewModelSeetings(viewModel);
                viewModel.SetCurrentPathItem(this.CurrentPath);
            }

            /// <summary>
            /// MultiSelect and DefaultSorting are applied after the base adapter settings.
            /// </summary>
            public override void ApplyAdapterSettings(GridControlListViewAdapter adapter)
            {
                base.ApplyAdapterSettings(adapter);
                adapter.MultiSelect = this.MultiSelect;
                adapter.DefaultSorting = this.DefaultSorting;
            }

            /// <summary>
            /// The base settings are always copied. The five grid-specific values are copied only
            /// when the source also implements IGridControlExtensionWorkStrategy; otherwise they
            /// keep their current values.
            /// </summary>
            public override void Assign(IItemsExtensionWorkStrategy strategy)
            {
                base.Assign(strategy);
                if (strategy is IGridControlExtensionWorkStrategy gcews)
                    this.Assign(gcews);
            }

            void Assign(IGridControlExtensionWorkStrategy strategy)
            {
                this.CurrentPath = strategy.CurrentPath;
                this.DefaultSorting = strategy.DefaultSorting;
                this.ViewMode = strategy.ViewMode;
                this.MultiSelect = strategy.MultiSelect;
                this.ViewModeBehavior = strategy.ViewModeBehavior;
            }
        }

        /// <summary>
        /// Holds no values of its own. Each property goes straight to the extension's adapter or to
        /// the view model field inherited from the base, so changes take effect on the live grid at
        /// once.
        /// </summary>
        sealed class GridControlInitializedExtensionWorkStrategy : BaseItemsInitializedExtensionWorkStrategy, IGridControlExtensionWorkStrategy
        {
            readonly GridControlExtension extension;

            public GridControlInitializedExtensionWorkStrategy(GridControlExtension extension, IGridControlExtensionWorkStrategy baseStrategy)
                : base(extension.ViewModel, baseStrategy)
            {
                this.extension = extension;
            }

            public string DefaultSorting { get => this.extension.Adapter.DefaultSorting; set => this.extension.Adapter.DefaultSorting = value; }

            public bool MultiSelect { get => this.extension.Adapter.MultiSelect; set => this.extension.Adapter.MultiSelect = value; }

            /// <summary>
            /// Reading returns the view model's ActualCurrentPath, and writing goes through
            /// SetCurrentPathItem. What is read back comes from the view model rather than being
            /// the stored string that was written.
            /// </summary>
            public string CurrentPath { get => this.viewModel.ActualCurrentPath; set => this.viewModel.SetCurrentPathItem(value); }

            public ViewMode ViewMode { get => this.viewModel.ViewMode; set => this.viewModel.ViewMode = value; }

            public ViewModeBehavior ViewModeBehavior { get => this.viewModel.ViewModeBehavior; set => this.viewModel.ViewModeBehavior = value; }

            /// <summary>
            /// Each CanGo* property reads the extension controller's recent-places state on every
            /// access.
            /// </summary>
            public bool CanGoBack => this.extension.Controller.RecentPlacesController.CanGoBack;

            public bool CanGoUp => this.extension.Controller.RecentPlacesController.CanGoUp;

            public bool CanGoForward => this.extension.Controller.RecentPlacesController.CanGoForward;

            /// <summary>
            /// MultiSelect and DefaultSorting are read from the extension's current adapter and
            /// written to the adapter passed in.
            /// </summary>
            public override void ApplyAdapterSettings(GridControlListViewAdapter adapter)
            {
                base.ApplyAdapterSettings(adapter);
                adapter.MultiSelect = this.MultiSelect;
                adapter.DefaultSorting = this.DefaultSorting;
            }
        }


        /// <summary>
        /// The settings and navigation flags shared by both strategies. GridControlExtension's
        /// public properties are written against this contract.
        /// </summary>
        interface IGridControlExtensionWorkStrategy : IItemsExtensionWorkStrategy
        {
            string CurrentPath { get; set; }

            string DefaultSorting { get; set; }

            ViewMode ViewMode { get; set; }

            bool MultiSelect { get; set; }

            ViewModeBehavior ViewModeBehavior { get; set; }

            bool CanGoBack { get; }

            bool CanGoUp { get; }

            bool CanGoForward { get; }
        }
    }
}
