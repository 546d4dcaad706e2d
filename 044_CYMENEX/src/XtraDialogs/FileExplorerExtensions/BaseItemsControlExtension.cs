/*
 * Wraps a view-model-backed items view with a component-style surface that tracks the current
 * selection and focused item, exposes Can* flags for file operations and runs those operations
 * through a short-lived OperationsHelper. When the controller is created, the extension subscribes
 * to the view model's selection and focus events. A selection change rebuilds Selection,
 * recomputes every Can* flag (raising a per-flag event only on a real change) and then raises
 * SelectionChanged. Settings such as icon size, item type and file filters go through a work
 * strategy: the simple strategy keeps values in its own properties and pushes them into a view
 * model in ApplyViewModelSeetings, while the initialized strategy reads and writes the view model
 * directly.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using CYMENEX.Dialogs.ContextMenu;
using CYMENEX.Dialogs.Core;
using CYMENEX.Dialogs.Core.Base;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.Controllers;
using CYMENEX.Dialogs.Core.Filtering;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Operations;
using CYMENEX.Dialogs.Core.ViewModel;
using CYMENEX.XtraDialogs.Base;

namespace CYMENEX.XtraDialogs.FileExplorerExtensions {
    public abstract class BaseItemsControlExtension<TControl, TViewModelController, TViewAdapter, TViewModel> :
        FileExplorerExtensionBase<TControl, TViewModelController, TViewAdapter, TViewModel>, INavigationBindingTarget
        where TControl : Control
        where TViewModelController : BaseViewModelController
        where TViewAdapter : class, IBaseItemsViewAdapter
        where TViewModel : BaseItemsViewModel {
        /// <summary>
        /// Used as the designer default for IconSize by ShouldSerializeIconSize and ResetIconSize,
        /// and matches the simple strategy's own initial IconSize.
        /// </summary>
        static readonly Size defaultIconSize = new Size(16, 16);
        /// <summary>
        /// Each key object below identifies one event in the inherited Events list, so handlers are
        /// stored only for events that have subscribers.
        /// </summary>
        static readonly object selectionChangedEventKey = new object();
        static readonly object focusedLinkChangedEventKey = new object();
        static readonly object queryLinkImageEventKey = new object();
        static readonly object contextMenuShowingEventKey = new object();

        static readonly object canDoDefaultActionChangedEventKey = new object();
        static readonly object canCopySelectionChangedEventKey = new object();
        static readonly object canMoveSelectionChangedEventKey = new object();
        static readonly object canCreateNewFolderChangedEventKey = new object();
        static readonly object canDeleteSelectionChangedEventKey = new object();
        static readonly object canRenameSelectionChangedEventKey = new object();
        /// <summary>
        /// The order of this array fixes the order of the flags returned by CalcCanDoOperation,
        /// which UpdateProperties reads by index: 0 Copy, 1 Move, 2 Delete, 3 DoDefaultAction, 4
        /// Rename. Reordering it without changing UpdateProperties would assign flags to the wrong
        /// properties.
        /// </summary>
        static readonly OperationType[] operationsWithSelection = new[] { OperationType.Copy, OperationType.Move, OperationType.Delete, OperationType.DoDefaultAction, OperationType.Rename };
        static readonly OperationType[] createSubFolderOperations = new[] { OperationType.CreateSubFolder };
        /// <summary>
        /// Backing fields for the Can* properties, written only through their private setters so
        /// the change events stay in step with the stored values.
        /// </summary>
        bool canDoDefaultActionCore;
        bool canCopySelectionCore;
        bool canMoveSelectionCore;
        bool canCreateNewFolderCore;
        bool canDeleteSelectionCore;
        bool canRenameCore;

        [Browsable(false)]
        public Selection Selection { get; private set; } = new Selection(EmptyArray<ShellItemLink>.Instance);

        protected BaseItemsControlExtension() : base() { }
        /// <summary>
        /// Casts the base strategy to the items interface; both strategies created below implement
        /// it, so the cast holds for either one.
        /// </summary>
        IItemsExtensionWorkStrategy ExtensionWorkStrategy { get => (IItemsExtensionWorkStrategy)base.ExtensionWorkStrategy; }
        internal override BaseFileExplorerExtensionSimpleWorkStrategy CreateExtensionSimpleWorkStrategy() => new BaseItemsExtensionSimpleWorkStrategy();
        /// <summary>
        /// Hands the current strategy to the new one as its base, so values set before
        /// initialization can be copied across in CopyPropertiesFromBaseStrategy.
        /// </summary>
        internal override BaseFileExplorerInitializedExtensionWorkStrategy CreateInitializedExtensionWorkStrategy() => new BaseItemsInitializedExtensionWorkStrategy(ViewModel, ExtensionWorkStrategy);

        #region Settings
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Settings Settings { get => ExtensionWorkStrategy.Settings; }
        public Size IconSize {
            get => ExtensionWorkStrategy.IconSize;
            set => ExtensionWorkStrategy.IconSize = value;
        }
        /// <summary>
        /// Designer serialization hooks found by name: IconSize is written to designer code only
        /// when it differs from 16x16, and Reset restores that size.
        /// </summary>
        bool ShouldSerializeIconSize() => IconSize != defaultIconSize;
        void ResetIconSize() => IconSize = defaultIconSize;

        [DefaultValue(DataSourceItemsType.Both)]
        public virtual DataSourceItemsType ItemsType {
            get => ExtensionWorkStrategy.ItemsType;
            set => ExtensionWorkStrategy.ItemsType = value;
        }
        [DefaultValue(false)]
        public bool SupportMultiDottedExtensions
        {
            get => ExtensionWorkStrategy.SupportMultiDottedExtensions;
            set => ExtensionWorkStrategy.SupportMultiDottedExtensions = value;
        }
        /// <summary>
        /// FilterString and FilterIndex are parsed together by FiltersHelper into the items filter
        /// tree; FilterIndex is one-based on this surface while the filter tree stores a zero-based
        /// index.
        /// </summary>
        [DefaultValue("")]
        public string FilterString {
            get => ExtensionWorkStrategy.FilterString;
            set => ExtensionWorkStrategy.FilterString = value;
        }

        [DefaultValue(0)]
        public int FilterIndex
        {
            get => ExtensionWorkStrategy.FilterIndex;
            set => ExtensionWorkStrategy.FilterIndex = value;
        }

        [Browsable(false)]
        internal FilterObject<ShellItemLink> FoldersFilterTree { get => ExtensionWorkStrategy.FoldersFilterTree; }
        [Browsable(false)]
        internal FilterObject<ShellItemLink> ItemsFilterTree { get => ExtensionWorkStrategy.ItemsFilterTree; }
        #endregion

        #region Events
        [Browsable(false)]
        public ShellItemLink FocusedItem { get; private set; }
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged {
            add { Events.AddHandler(selectionChangedEventKey, value); }
            remove { Events.RemoveHandler(selectionChangedEventKey, value); }
        }
        public event EventHandler<FocusedLinkChangedEventArgs> FocusedLinkChanged {
            add { Events.AddHandler(focusedLinkChangedEventKey, value); }
            remove { Events.RemoveHandler(focusedLinkChangedEventKey, value); }
        }
        public event EventHandler<QueryLinkImageEventArgs> QueryLinkImage {
            add { Events.AddHandler(queryLinkImageEventKey, value); }
            remove { Events.RemoveHandler(queryLinkImageEventKey, value); }
        }
        public event EventHandler<ContextMenuShowingEventArgs> ContextMenuShowing {
            add { Events.AddHandler(contextMenuShowingEventKey, value); }
            remove { Events.RemoveHandler(contextMenuShowingEventKey, value); }
        }


        [Browsable(false)]
        public event EventHandler CanDoDefaultActionChanged {
            add { Events.AddHandler(canDoDefaultActionChangedEventKey, value); }
            remove { Events.RemoveHandler(canDoDefaultActionChangedEventKey, value); }
        }

        [Browsable(false)]
        public event EventHandler CanCopySelectionChanged {
            add { Events.AddHandler(canCopySelectionChangedEventKey, value); }
            remove { Events.RemoveHandler(canCopySelectionChangedEventKey, value); }
        }
        [Browsable(false)]
        public event EventHandler CanMoveSelectionChanged {
            add { Events.AddHandler(canMoveSelectionChangedEventKey, value); }
            remove { Events.RemoveHandler(canMoveSelectionChangedEventKey, value); }
        }
        [Browsable(false)]
        public event EventHandler CanCreateNewFolderChanged {
            add { Events.AddHandler(canCreateNewFolderChangedEventKey, value); }
            remove { Events.RemoveHandler(canCreateNewFolderChangedEventKey, value); }
        }
        [Browsable(false)]
        public event EventHandler CanDeleteSelectionChanged {
            add { Events.AddHandler(canDeleteSelectionChangedEventKey, value); }
            remove { Events.RemoveHandler(canDeleteSelectionChangedEventKey, value); }
        }
        [Browsable(false)]
        public event EventHandler CanRenameSelectionChanged {
            add { Events.AddHandler(canRenameSelectionChangedEventKey, value); }
            remove { Events.RemoveHandler(canRenameSelectionChangedEventKey, value); }
        }

        /// <summary>
        /// Raisers look up the stored delegate by key and do nothing when no handler is attached;
        /// SelectionChanged and FocusedLinkChanged send the current property values.
        /// </summary>
        void RaiseSelectionChanged() => (Events[selectionChangedEventKey] as EventHandler<SelectionChangedEventArgs>)?.Invoke(this, new SelectionChangedEventArgs(Selection));
        void RaiseFocusedLinkChanged() => (Events[focusedLinkChangedEventKey] as EventHandler<FocusedLinkChangedEventArgs>)?.Invoke(this, new FocusedLinkChangedEventArgs(FocusedItem));
        void RaiseQueryItemImage(QueryLinkImageEventArgs args) => (Events[queryLinkImageEventKey] as EventHandler<QueryLinkImageEventArgs>)?.Invoke(this, args);
        protected void RaiseContextMenuShowing(ContextMenuShowingEventArgs args) => (Events[contextMenuShowingEventKey] as EventHandler<ContextMenuShowingEventArgs>)?.Invoke(this, args);
        /// <summary>
        /// Shared raiser for the parameterless Can*Changed events, which all use the plain
        /// EventHandler type.
        /// </summary>
        void RaiseEvent(object key) => (Events[key] as EventHandler)?.Invoke(this, EventArgs.Empty);
        #endregion
        /// <summary>
        /// Subscribes after the base has created the controller, so ViewModel is available here;
        /// the matching unsubscribe happens before the base releases it.
        /// </summary>
        protected override void OnAfterControllerCreated() {
            base.OnAfterControllerCreated();
            ViewModel.SelectionChanged += ViewModel_SelectionChanged;
            ViewModel.FocusedItemChanged += ViewModel_FocusedItemChanged;
        }
        /// <summary>
        /// Unsubscribes before calling the base so the handlers are detached while ViewModel is
        /// still reachable.
        /// </summary>
        protected override void OnBeforeControllerReleased() {
            ViewModel.SelectionChanged -= ViewModel_SelectionChanged;
            ViewModel.FocusedItemChanged -= ViewModel_FocusedItemChanged;
            base.OnBeforeControllerReleased();
        }

        /// <summary>
        /// The adapter image query is forwarded to QueryLinkImage subscribers; the hook follows the
        /// adapter's lifetime just as the view model hooks follow the controller's.
        /// </summary>
        protected override void OnAfterAdapterCreated() {
            base.OnAfterAdapterCreated();
            Adapter.QueryItemImageEntry += Adapter_QueryItemImageEntry;
        }

        protected override void OnBeforeAdapterReleased() {
            Adapter.QueryItemImageEntry -= Adapter_QueryItemImageEntry;
            base.OnBeforeAdapterReleased();
        }


        void ViewModel_SelectionChanged(object sender, EventArgs e) {
            OnSelectionChanged();
        }
        void ViewModel_FocusedItemChanged(object sender, EventArgs e) {
            OnFocusedItemChanged();
        }

        /// <summary>
        /// Only ShellItemLink items are offered to subscribers. The native SIZE cx and cy become a
        /// Size, so a 32x32 request arrives as Size(32, 32).
        /// </summary>
        void Adapter_QueryItemImageEntry(object sender, QueryItemImageEntryEventArgs e) {
            if (e.Item is ShellItemLink item) {
                var args = new QueryLinkImageEventArgs(item, new Size(e.ImageSize.cx, e.ImageSize.cy));
                RaiseQueryItemImage(args);
                // The adapter's entry is replaced only when a handler supplied an image; otherwise
                // whatever entry the adapter already had stays in place.
                if(args.Image != null) {
                    e.ImageEntry = new ImageImageEntry(args.Image);
                }
            }
        }

        /// <summary>
        /// Order matters: Selection is rebuilt first, UpdateProperties then recomputes the Can*
        /// flags from it and raises their events, and SelectionChanged is raised last, so its
        /// handlers already see the updated flags.
        /// </summary>
        void OnSelectionChanged() {
            // ViewModel is read with a null-conditional, so when it is absent the Selection
            // constructor receives null.
            Selection = new Selection(ViewModel?.SelectedItems);
            UpdateProperties();
            RaiseSelectionChanged();
        }
        void OnFocusedItemChanged() {
            // Copies the focused link into FocusedItem before raising the event, so handlers can
            // read either the property or the event argument.
            FocusedItem = ViewModel?.FocusedItem;
            RaiseFocusedLinkChanged();
        }

        /// <summary>
        /// One helper evaluates all selection-based operations in a single call and is disposed
        /// when done. Each setter compares against the current value, so a flag that stays the same
        /// raises no event.
        /// </summary>
        void UpdateProperties() {
            using (var helper = new OperationsHelper(ViewModel)) {
                var values = helper.CalcCanDoOperation(Selection, operationsWithSelection);
                CanCopySelection = values[0];
                CanMoveSelection = values[1];
                CanDeleteSelection = values[2];
                CanDoDefaultAction = values[3];
                CanRename = values[4];
                CanCreateNewFolder = CalcCanCreateNewFolder(helper);
            }
        }
        /// <summary>
        /// Checks sub-folder creation against the last selected link only. With an empty selection
        /// LastOrDefault yields null, so the array passed holds one null entry. Derived types can
        /// override this to pick a different target.
        /// </summary>
        internal virtual bool CalcCanCreateNewFolder(OperationsHelper helper) => helper.CalcCanDoOperation(new ShellItemLink[] { Selection.LastOrDefault() }, createSubFolderOperations)[0];

        /// <summary>
        /// These navigation calls go straight to the active strategy, so their effect depends on
        /// whether the simple or the initialized strategy is current.
        /// </summary>
        public void RefreshData() => ExtensionWorkStrategy.RefreshDataSource();
        public void SetCurrentPath(string path) => ExtensionWorkStrategy.SetCurrentPath(path);
        public void SetCurrentSpecialFolder(Environment.SpecialFolder specialFolder) => ExtensionWorkStrategy.SetCurrentSpecialFolder(specialFolder);
        public void SetCurrentItem(ShellItemLink item) => ExtensionWorkStrategy.SetCurrentItem(item);
        public void SetCurrentItem(ShellItem item) => ExtensionWorkStrategy.SetCurrentItem(item);

        void INavigationBindingTarget.SetSelection(Selection selection) {
        }

        #region Operations
        /// <summary>
        /// Read-only from outside; the private setter raises CanDoDefaultActionChanged only when
        /// the stored value actually flips.
        /// </summary>
        [Browsable(false)]
        public bool CanDoDefaultAction {
            get => canDoDefaultActionCore;
            private set {
                if (value == CanDoDefaultAction) return;
                canDoDefaultActionCore = value;
                RaiseEvent(canDoDefaultActionChangedEventKey);
            }
        }
        [Browsable(false)]
        public bool CanCopySelection {
            get => canCopySelectionCore;
            private set {
                if (value == CanCopySelection) return;
                canCopySelectionCore = value;
                RaiseEvent(canCopySelectionChangedEventKey);
            }
        }
        [Browsable(false)]
        public bool CanMoveSelection {
            get => canMoveSelectionCore;
            private set {
                if (value == CanMoveSelection) return;
                canMoveSelectionCore = value;
                RaiseEvent(canMoveSelectionChangedEventKey);
            }
        }

        /// <summary>
        /// Unlike the other flags, computed through CalcCanCreateNewFolder from the last selected
        /// item rather than from the whole selection.
        /// </summary>
        [Browsable(false)]
        public bool CanCreateNewFolder {
            get => canCreateNewFolderCore;
            private set {
                if (value == CanCreateNewFolder) return;
                canCreateNewFolderCore = value;
                RaiseEvent(canCreateNewFolderChangedEventKey);
            }
        }
        [Browsable(false)]
        public bool CanDeleteSelection {
            get => canDeleteSelectionCore;
            private set {
                if (value == CanDeleteSelection) return;
                canDeleteSelectionCore = value;
                RaiseEvent(canDeleteSelectionChangedEventKey);
            }
        }

        /// <summary>
        /// Its change event is named CanRenameSelectionChanged even though the property is
        /// CanRename.
        /// </summary>
        [Browsable(false)]
        public bool CanRename {
            get => canRenameCore;
            private set {
                if (value == CanRename) return;
                canRenameCore = value;
                RaiseEvent(canRenameSelectionChangedEventKey);
            }
        }
        /// <summary>
        /// Each operation checks its Can* flag first and returns false without creating a helper
        /// when the flag is off; otherwise the helper's result is returned and the helper is
        /// disposed.
        /// </summary>
        public bool DoDefaultAction() {
            if (!CanDoDefaultAction)
                return false;
            using (var helper = new OperationsHelper(ViewModel))
                return helper.DoItemsDefaultAction(Selection);
        }

        /// <summary>
        /// The string and ShellItem overloads share the same guard and differ only in how the
        /// destination reaches the helper.
        /// </summary>
        public bool CopySelection(string destination) {
            if (!CanCopySelection)
                return false;
            using (var helper = new OperationsHelper(ViewModel))
                return helper.CopyItems(Selection, destination);
        }
        public bool CopySelection(ShellItem destination) {
            if (!CanCopySelection)
                return false;
            using (var helper = new OperationsHelper(ViewModel))
                return helper.CopyItems(Selection, destination);
        }

        public bool MoveSelection(string destination) {
            if (!CanMoveSelection)
                return false;
            using (var helper = new OperationsHelper(ViewModel))
                return helper.MoveItems(Selection, destination);
        }
        public bool MoveSelection(ShellItem destination) {
            if (!CanMoveSelection)
                return false;
            using (var helper = new OperationsHelper(ViewModel))
                return helper.MoveItems(Selection, destination);
        }
        public bool DeleteSelection() {
            if (!CanDeleteSelection)
                return false;
            using (var helper = new OperationsHelper(ViewModel))
                return helper.DeleteItems(Selection);
        }
        /// <summary>
        /// The destination comes from GetCreateNewFolderDestination, which derived types can
        /// override alongside CalcCanCreateNewFolder.
        /// </summary>
        public bool CreateNewFolder() {
            if (!CanCreateNewFolder)
                return false;
            using (var helper = new OperationsHelper(ViewModel))
                return helper.CreateNewFolder(GetCreateNewFolderDestination());
        }
        /// <summary>
        /// Yields the shell item of the last selected link, or null when the selection is empty.
        /// </summary>
        internal virtual ShellItem GetCreateNewFolderDestination() => Selection.LastOrDefault()?.Item;
        /// <summary>
        /// Parameterless rename hands off to RenameLastSelectedItemCore, which returns false here
        /// unless a derived type overrides it.
        /// </summary>
        public bool Rename() {
            if (!CanRename)
                return false;
            return RenameLastSelectedItemCore();
        }
        internal virtual bool RenameLastSelectedItemCore() => false;
        /// <summary>
        /// Passes the whole selection together with the supplied names to the helper in one call.
        /// </summary>
        public bool Rename(System.Collections.Generic.IReadOnlyList<string> newNames) {
            if (!CanRename)
                return false;
            using (var helper = new OperationsHelper(ViewModel))
                return helper.RenameItem(Selection, newNames);
        }
        #endregion
        /// <summary>
        /// Runs the base teardown first, then resets Selection to empty and FocusedItem to null
        /// through their private setters, so no SelectionChanged or FocusedLinkChanged event is
        /// raised.
        /// </summary>
        protected override void DisposeCore() {
            base.DisposeCore();
            Selection = new Selection(EmptyArray<ShellItemLink>.Instance);
            FocusedItem = null;
        }

        /// <summary>
        /// Holds settings in its own auto-properties, with the same defaults as the outer
        /// attributes: 16x16 icons, both item types, empty filter string and index 0.
        /// </summary>
        internal class BaseItemsExtensionSimpleWorkStrategy : BaseFileExplorerExtensionSimpleWorkStrategy, IItemsExtensionWorkStrategy {
            public Size IconSize { get; set; } = new Size(16, 16);
            public DataSourceItemsType ItemsType { get; set; } = DataSourceItemsType.Both;
            public bool SupportMultiDottedExtensions { get; set; }
            public string FilterString { get; set; } = string.Empty;
            public int FilterIndex { get; set; }


            public FilterObject<ShellItemLink> FoldersFilterTree { get; } = new FilterObject<ShellItemLink>();
            public FilterObject<ShellItemLink> ItemsFilterTree { get; } = new FilterObject<ShellItemLink>();
            public BaseItemsExtensionSimpleWorkStrategy() : base() {
            }
            /// <summary>
            /// Pushes the stored settings into the given view model. The filter string and index
            /// are parsed into the items filter tree, and both trees are then assigned to the view
            /// model before the base applies its own settings.
            /// </summary>
            public override void ApplyViewModelSeetings(TViewModel viewModel) {
                viewModel.ItemsType = ItemsType;
                viewModel.IconSize = (SIZE)IconSize;
                var filtersInfo = FiltersHelper.GetFiltersInfo(FilterString, FilterIndex, SupportMultiDottedExtensions, false);
                ItemsFilterTree.Filters = filtersInfo.Filters;
                ItemsFilterTree.FiltersIndex = filtersInfo.ZeroBasedFilterIndex;
                viewModel.FoldersFilters.Assign(FoldersFilterTree);
                viewModel.ItemsFilters.Assign(ItemsFilterTree);
                base.ApplyViewModelSeetings(viewModel);
            }
            /// <summary>
            /// After the base copy, a null source leaves every items setting unchanged. The filter
            /// trees are assigned into the existing instances, since those properties have no
            /// setters.
            /// </summary>
            public virtual void Assign(IItemsExtensionWorkStrategy strategy) {
                base.Assign(strategy);
                if (strategy == null) return;
                IconSize = strategy.IconSize;
                ItemsType = strategy.ItemsType;
                SupportMultiDottedExtensions = strategy.SupportMultiDottedExtensions;
                FilterString = strategy.FilterString;
                FilterIndex = strategy.FilterIndex;
                FoldersFilterTree.Assign(strategy.FoldersFilterTree);
                ItemsFilterTree.Assign(strategy.ItemsFilterTree);
            }

        }
        /// <summary>
        /// Keeps only the multi-dotted flag and the filter string in fields; every other setting
        /// reads and writes the view model, so a change takes effect on it at once.
        /// </summary>
        internal class BaseItemsInitializedExtensionWorkStrategy : BaseFileExplorerInitializedExtensionWorkStrategy, IItemsExtensionWorkStrategy {
            bool supportMultiDottedExtensionsCore;
            string filterStringCore;
            public BaseItemsInitializedExtensionWorkStrategy(TViewModel viewModel, IItemsExtensionWorkStrategy baseStrategy) : base(viewModel, baseStrategy) {
            }
            /// <summary>
            /// Copies the two field-backed values from a base strategy that implements the items
            /// interface; for any other strategy only the base copy happens.
            /// </summary>
            protected override void CopyPropertiesFromBaseStrategy(IBaseExtensionWorkStrategy baseStrategy) {
                base.CopyPropertiesFromBaseStrategy(baseStrategy);
                if (!(baseStrategy is IItemsExtensionWorkStrategy strategy)) return;
                supportMultiDottedExtensionsCore = strategy.SupportMultiDottedExtensions;
                filterStringCore = strategy.FilterString;
            }

            public Size IconSize {
                get => (Size)viewModel.IconSize;
                set => viewModel.IconSize = (SIZE)value;
            }
            public DataSourceItemsType ItemsType {
                get => viewModel.ItemsType;
                set => viewModel.ItemsType = value;
            }
            /// <summary>
            /// A setter that receives its current value returns early; any other value triggers a
            /// reparse of the filters through UpdateFilters. FilterString works the same way.
            /// </summary>
            public bool SupportMultiDottedExtensions {
                get => supportMultiDottedExtensionsCore;
                set {
                    if (value == SupportMultiDottedExtensions) return;
                    supportMultiDottedExtensionsCore = value;
                    UpdateFilters();
                }
            }
            public string FilterString {
                get => filterStringCore;
                set {
                    if (value == FilterString) return;
                    filterStringCore = value;
                    UpdateFilters();
                }
            }

            /// <summary>
            /// FilterIndex is read, as one-based, from the view model's current index before the
            /// new filters replace the old ones, so the selected position carries over into the
            /// reparsed list. Because ItemsFilterTree is the view model's own object, the two
            /// Filters assignments already write into the view model.
            /// </summary>
            void UpdateFilters() {
                var filtersInfo = FiltersHelper.GetFiltersInfo(FilterString, FilterIndex, SupportMultiDottedExtensions, false);
                ItemsFilterTree.Filters = filtersInfo.Filters;
                ItemsFilterTree.FiltersIndex = filtersInfo.ZeroBasedFilterIndex;
                viewModel.FoldersFilters.Assign(FoldersFilterTree);
                viewModel.ItemsFilters.Assign(ItemsFilterTree);
            }
            /// <summary>
            /// The setter converts against the current Filters length, so assigning FilterString
            /// before FilterIndex lets the index be checked against the new list.
            /// </summary>
            public int FilterIndex {
                get => FiltersHelper.ConvertToOneBasedIndex(viewModel.ItemsFilters.FiltersIndex);
                set => viewModel.ItemsFilters.FiltersIndex = FiltersHelper.ConvertToZeroBasedIndex(viewModel.ItemsFilters.Filters.Length, value);
            }

            public FilterObject<ShellItemLink> FoldersFilterTree => viewModel.FoldersFilters;
            public FilterObject<ShellItemLink> ItemsFilterTree => viewModel.ItemsFilters;
        }
        /// <summary>
        /// The shared contract both strategies implement, allowing the outer properties to forward
        /// to whichever one is active without knowing its type.
        /// </summary>
        internal interface IItemsExtensionWorkStrategy : IBaseExtensionWorkStrategy {
            Size IconSize { get; set; }
            bool SupportMultiDottedExtensions { get; set; }
            DataSourceItemsType ItemsType { get; set; }
            string FilterString { get; set; }
            int FilterIndex { get; set; }

            FilterObject<ShellItemLink> FoldersFilterTree { get; }
            FilterObject<ShellItemLink> ItemsFilterTree { get; }
        }
    }
}
