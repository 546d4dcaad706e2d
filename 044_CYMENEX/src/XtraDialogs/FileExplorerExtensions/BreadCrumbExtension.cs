/*
 * Connects a breadcrumb edit control to a flat tree view model through the extension base, which
 * asks this class for a BreadCrumbAdapter and a FlatTreeViewController. Path and item requests go
 * through a work strategy: the simple strategy keeps CurrentPath in a field, while the initialized
 * strategy reads and writes it on the view model. Once the controller exists, the view model's
 * CurrentActiveItemChanged is re-raised as CurrentItemChanged, and the handler is detached before
 * the controller is released. Event argument types for selection, focused link, current item and
 * link image queries sit alongside.
 */
using System;
using MvvmCore = CYMENEX.XtraDialogs.FileExplorerExtensions.FileExplorerExtensionBase<CYMENEX.XtraEditors.BreadCrumbEdit, CYMENEX.Dialogs.Core.Controllers.FlatTreeViewController, CYMENEX.XtraDialogs.Adapters.BreadCrumbAdapter, CYMENEX.Dialogs.Core.ViewModel.FlatTreeViewViewModel>;
using CYMENEX.XtraDialogs.Adapters;
using System.ComponentModel;
using CYMENEX.Dialogs.Core.Controllers;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.ViewModel;
using CYMENEX.XtraEditors;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions {
    public sealed class BreadCrumbExtension : MvvmCore, INavigationBindingTarget, INavigationBindingSource {
        public BreadCrumbExtension() {
            // Sets the path through the work strategy, matching the DefaultValue of "" declared on
            // CurrentPath.
            CurrentPath = string.Empty;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so CurrentPath is reset before the control is
        /// assigned.
        /// </summary>
        public BreadCrumbExtension(BreadCrumbEdit breadCrumb) : this() {
            Control = breadCrumb;
        }

        protected override FlatTreeViewController CreateControllerCore(BreadCrumbAdapter adapter) {
            return new FlatTreeViewController(adapter);
        }

        protected override BreadCrumbAdapter CreateAdapterCore() {
            return new BreadCrumbAdapter(Control, this);
        }
        /// <summary>
        /// Both strategies this class creates implement IBreadCrumbEditWorkStrategy, so the cast
        /// holds for them.
        /// </summary>
        IBreadCrumbEditWorkStrategy ExtensionWorkStrategy => (IBreadCrumbEditWorkStrategy) base.ExtensionWorkStrategy;

        internal override BaseFileExplorerExtensionSimpleWorkStrategy CreateExtensionSimpleWorkStrategy() {
            return new BreadCrumbEditSimpleWorkStrategy();
        }

        internal override BaseFileExplorerInitializedExtensionWorkStrategy CreateInitializedExtensionWorkStrategy() {
            return new BreadCrumbEditInitializedExtensionWorkStrategy(ViewModel, ExtensionWorkStrategy);
        }
        [DefaultValue("")]
        public string CurrentPath {
            // Returns the simple strategy's stored field or the view model's ActualCurrentPath,
            // depending on which strategy is active.
            get { return ExtensionWorkStrategy.CurrentPath; }
            set { ExtensionWorkStrategy.CurrentPath = value; }
        }
        [Browsable(false)]
        public ShellItem CurrentItem {
            get {
                // Returns null while no view model exists.
                return ViewModel?.ActualItem;
            }
        }
        /// <summary>
        /// A static key object identifies this event's delegate in the base Events list, and all
        /// instances share it.
        /// </summary>
        static readonly object currentItemChangedEventKey = new object();
        public event EventHandler<CurrentItemChangedEventArgs> CurrentItemChanged {
            add { base.Events.AddHandler(currentItemChangedEventKey, value); }
            remove { base.Events.RemoveHandler(currentItemChangedEventKey, value); }
        }
        /// <summary>
        /// Handlers are not stored, so this source never calls a SelectionChanged subscriber.
        /// </summary>
        event EventHandler<SelectionChangedEventArgs> INavigationBindingSource.SelectionChanged {
            add { }
            remove { }
        }
        /// <summary>
        /// Selections pushed from a binding are ignored.
        /// </summary>
        void INavigationBindingTarget.SetSelection(Selection selection) {}
        /// <summary>
        /// The lookup yields null when nothing is subscribed, and ?.Invoke then skips the call.
        /// CurrentItem may itself be null.
        /// </summary>
        void RaiseCurrentItemChanged() {
            ((EventHandler<CurrentItemChangedEventArgs>) base.Events[currentItemChangedEventKey])?.Invoke(this, new CurrentItemChangedEventArgs(CurrentItem));
        }
        protected override void OnAfterControllerCreated() {
            // Paired with the removal in OnBeforeControllerReleased, so a released view model no
            // longer holds this handler or fires it.
            ViewModel.CurrentActiveItemChanged += ViewModel_CurrentActiveItemChanged;
            base.OnAfterControllerCreated();
        }
        protected override void OnBeforeControllerReleased() {
            ViewModel.CurrentActiveItemChanged -= ViewModel_CurrentActiveItemChanged;
            base.OnBeforeControllerReleased();
        }
        void ViewModel_CurrentActiveItemChanged(object sender, System.EventArgs e) {
            RaiseCurrentItemChanged();
        }
        public void SetCurrentPath(string path) {
            ExtensionWorkStrategy.SetCurrentPath(path);
        }
        public void SetCurrentSpecialFolder(Environment.SpecialFolder specialFolder) {
            ExtensionWorkStrategy.SetCurrentSpecialFolder(specialFolder);
        }
        public void SetCurrentItem(ShellItemLink item) {
            // A null link passes a null item on to the strategy.
            SetCurrentItem(item?.Item);
        }
        public void SetCurrentItem(ShellItem item) {
            ExtensionWorkStrategy.SetCurrentItem(item);
        }
        protected override void ApplyViewModelSettingsCore(FlatTreeViewViewModel viewModel) {
            base.ApplyViewModelSettingsCore(viewModel);
            // Runs after the base settings, so the path from the current strategy is applied last.
            viewModel.SetCurrentPathItem(CurrentPath);
        }
        sealed class BreadCrumbEditSimpleWorkStrategy : BaseFileExplorerExtensionSimpleWorkStrategy, IBreadCrumbEditWorkStrategy{
            public string CurrentPath { get; set; } = string.Empty;
            /// <summary>
            /// Pushes the path stored before initialization into the view model.
            /// </summary>
            public override void ApplyViewModelSeetings(FlatTreeViewViewModel viewModel) {
                base.ApplyViewModelSeetings(viewModel);
                viewModel.SetCurrentPathItem(CurrentPath);
            }
            public override void Assign(IBaseExtensionWorkStrategy strategy) {
                base.Assign(strategy);
                // CurrentPath is copied only when the source strategy implements this interface.
                // Otherwise the stored path is kept.
                IBreadCrumbEditWorkStrategy currentStrategy = strategy as IBreadCrumbEditWorkStrategy;
                if(currentStrategy != null) {
                    CurrentPath = currentStrategy.CurrentPath;
                }
            }
        }
        sealed class BreadCrumbEditInitializedExtensionWorkStrategy : BaseFileExplorerInitializedExtensionWorkStrategy, IBreadCrumbEditWorkStrategy {
            public BreadCrumbEditInitializedExtensionWorkStrategy(FlatTreeViewViewModel viewModel, IBaseExtensionWorkStrategy baseStrategy) : base(viewModel, baseStrategy) { }
            public string CurrentPath {
                // Reads the view model's ActualCurrentPath, not a stored copy of the last value
                // set.
                get { return viewModel.ActualCurrentPath; }
                set { viewModel.SetCurrentPathItem(value); }
            }
        }

        interface IBreadCrumbEditWorkStrategy : IBaseExtensionWorkStrategy {
            string CurrentPath { get; set; }
        }
    }

    public sealed class SelectionChangedEventArgs : EventArgs {
        public SelectionChangedEventArgs(Selection selection) {
            Selection = selection;
        }
        public Selection Selection {
            get;
        }
    }
    public sealed class FocusedLinkChangedEventArgs : EventArgs {
        public FocusedLinkChangedEventArgs(ShellItemLink focusedLink) {
            FocusedLink = focusedLink;
        }
        public ShellItemLink FocusedLink {
            get;
        }
    }
    public sealed class CurrentItemChangedEventArgs : System.EventArgs {
        public CurrentItemChangedEventArgs(ShellItem currentItem) {
            CurrentItem = currentItem;
        }
        public ShellItem CurrentItem {
            get;
        }
    }
    /// <summary>
    /// Link and ImageSize are fixed at construction. Image has a public setter, so a handler can
    /// hand back an image sized for ImageSize.
    /// </summary>
    public sealed class QueryLinkImageEventArgs : EventArgs {
        public QueryLinkImageEventArgs(ShellItemLink link, System.Drawing.Size imageSize) {
            Link = link;
            ImageSize = imageSize;
        }
        public ShellItemLink Link {
            get; private set;
        }
        public System.Drawing.Size ImageSize {
            get; private set;
        }
        public System.Drawing.Image Image { get; set; }
    }
}
