/*
 * Puts one grid view behind a common surface that the list adapter can drive: find or build the
 * view, track selection and focus, sort, rename, and forward view input as events. The view is
 * resolved lazily on first access to View and then cached. Handlers for every public event live in
 * one EventHandlerList, keyed by private static objects. Initialize wires the grid control, then
 * the view, then raises InitializeView. Release undoes this in reverse, and Dispose calls Release
 * on the view's own GridControl before disposing the handler list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using CYMENEX.Dialogs.Core;
using CYMENEX.Dialogs.Core.View;
using CYMENEX.Data;
using CYMENEX.XtraDialogs.FileExplorerExtensions;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Extensions;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.EditorRepositories;
using CYMENEX.XtraGrid.Extensions;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Card;
using CYMENEX.XtraGrid.Views.Card.ViewInfo;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.XtraGrid.Views.Layout;
using CYMENEX.XtraGrid.Views.Layout.ViewInfo;
using CYMENEX.XtraGrid.Views.Tile;
using CYMENEX.XtraGrid.Views.Tile.ViewInfo;
using CYMENEX.XtraTreeList;
using CYMENEX.XtraTreeList.Enumeration;

namespace CYMENEX.XtraDialogs.Adapters {
    /// <summary>
    /// Generic base that looks up its view by type in the shared view collection and exposes it
    /// strongly typed through InternalView.
    /// </summary>
    public abstract class BaseViewWrapper<TView> : BaseViewWrapper where TView : BaseView {
        protected BaseViewWrapper(GridControlListViewAdapter gridAdapter, GridControlViewCollection views)
            : base(gridAdapter, views) {
        }

        /// <summary>
        /// Returns null when the collection holds no TView; the View getter then offers null to
        /// QueryView handlers and falls back to CreateView.
        /// </summary>
        protected override BaseView ResolveView() {
            return views.OfType<TView>().FirstOrDefault();
        }
        /// <summary>
        /// The cast assumes View really is a TView; if a QueryView handler supplies a view of
        /// another type, this getter throws InvalidCastException.
        /// </summary>
        protected TView InternalView {
            get { return (TView)View; }
        }
    }

    public abstract class BaseViewWrapper : IDisposable {
        /// <summary>
        /// Each key is a distinct object instance used only as a lookup key in Events, so reference
        /// identity alone tells the events apart.
        /// </summary>
        private static readonly object selectedItemsChangedEventKey = new object();
        private static readonly object focusedItemChangedEventKey = new object();
        private static readonly object drawDataItemImageEventKey = new object();
        private static readonly object viewMouseUpEventKey = new object();
        private static readonly object doDragDropEventKey = new object();
        private static readonly object mouseDoubleClickEventKey = new object();
        private static readonly object keyDownEventKey = new object();
        private static readonly object queryItemDataEventKey = new object();
        private static readonly object queryCompareItemsResultEventKey = new object();
        private static readonly object startSortingEventKey = new object();
        private static readonly object endSortingEventKey = new object();
        private static readonly object itemRenamedEventKey = new object();
        /// <summary>
        /// These three keys are internal rather than private, so other types in the same assembly
        /// can reach the view lifecycle handlers by key.
        /// </summary>
        internal static readonly object queryViewEventKey = new object();
        internal static readonly object initializeViewEventKey = new object();
        internal static readonly object releaseViewEventKey = new object();
        private static readonly object queryFilterItemEventKey = new object();
        private static readonly object queryFilterItemByIndexEventKey = new object();

        /// <summary>
        /// Holds the handlers for every event declared below; the add and remove accessors combine
        /// or strip delegates under the matching key.
        /// </summary>
        protected readonly EventHandlerList Events = new EventHandlerList();

        protected readonly GridControlViewCollection views;
        protected readonly GridControlListViewAdapter gridAdapter;

        /// <summary>
        /// Filled on first access to View and never reset here, so the first resolved view is used
        /// for the wrapper's whole lifetime.
        /// </summary>
        private BaseView viewCore;
        private IEnumerable<object> selectedItemsCore;
        private object focusedItemCore;

        protected BaseViewWrapper(GridControlListViewAdapter gridAdapter, GridControlViewCollection views) {
            this.gridAdapter = gridAdapter;
            this.views = views;
        }

        protected abstract BaseView ResolveView();

        /// <summary>
        /// On first access, ResolveView runs, QueryView handlers may replace or supply the view,
        /// and CreateView is used only if the result is still null. For example, with no TView in
        /// the collection and no handler, CreateView builds the view. BeginBatchUpdate, Initialize,
        /// Release and DisposeCore all read View, so any of them can trigger this creation.
        /// </summary>
        public BaseView View {
            get {
                if(viewCore == null) {
                    viewCore = RaiseQueryView(ResolveView()) ?? CreateView();
                }
                return viewCore;
            }
        }
        /// <summary>
        /// The check is by reference, not by content. Assigning a new sequence with the same items
        /// raises SelectedItemsChanged, while reassigning the same instance, or null over null,
        /// does not.
        /// </summary>
        public IEnumerable<object> SelectedItems {
            get { return selectedItemsCore; }
            protected set {
                if(SelectedItems == value)
                    return;
                selectedItemsCore = value;
                RaiseSelectedItemsChanged();
            }
        }
        /// <summary>
        /// The == here compares object references. Two boxed copies of an equal value therefore
        /// count as a change and raise FocusedItemChanged.
        /// </summary>
        public object FocusedItem {
            get { return focusedItemCore; }
            protected set {
                if(focusedItemCore == value)
                    return;
                focusedItemCore = value;
                RaiseFocusedItemChanged();
            }
        }
        public abstract bool MultiSelect { get; set; }

        protected abstract BaseView CreateView();

        /// <summary>
        /// Forwards to the view's data-update bracket; callers pair it with EndBatchUpdate around
        /// bulk changes.
        /// </summary>
        public void BeginBatchUpdate() {
            View.BeginDataUpdate();
        }
        public void EndBatchUpdate() {
            View.EndDataUpdate();
        }

        public abstract void FocusDataItem(object dataItem);
        public abstract void SelectDataItems(IEnumerable<object> dataItems);
        public abstract object GetDataItemFromPoint(Point p);
        public abstract void ProcessRename();
        public abstract void ClearSorting();
        public abstract void Sort(IReadOnlyList<GridControlAdapterSortColumnInfo> sortColumnInfos);
        /// <summary>
        /// The grid-control steps are skipped when gridControl is null, but view events are still
        /// subscribed and InitializeView is still raised. Grid events are hooked before
        /// OnInitializeView runs. View events are hooked before InitializeView is raised, so its
        /// handlers see a fully wired view.
        /// </summary>
        public void Initialize(GridControl gridControl) {
            if (gridControl != null) {
                SubscribeGridControlEvents(gridControl);
                OnInitializeView(gridControl);
            }
            SubscribeViewEvents();
            RaiseInitializeView(View);
        }
        /// <summary>
        /// Mirrors Initialize in reverse. ReleaseView is raised first, while the view is still
        /// subscribed. View events come off next, and grid-control cleanup runs last, only when
        /// gridControl is not null.
        /// </summary>
        public void Release(GridControl gridControl) {
            RaiseReleaseView(View);
            UnsubscribeViewEvents();
            if(gridControl != null) {
                UnsubscribeGridControlEvents(gridControl);
                OnReleaseView(gridControl);
            }
        }
        public abstract void UpdateColumns(IColumnInfoProvider columnsInfoProvider);
        public abstract void OnStartDataSourceCalculation();
        public abstract void OnEndDataSourceCalculation();
        protected virtual void SubscribeGridControlEvents(GridControl gridControl) { }
        protected virtual void UnsubscribeGridControlEvents(GridControl gridControl) { }
        public virtual void UpdateViewModeInfo(ViewMode mode) { }
        public virtual void UpdateIconSize(Size iconSize) { }
        protected virtual void OnInitializeView(GridControl gridControl) { }
        protected virtual void OnReleaseView(GridControl gridControl) { }
        /// <summary>
        /// The base class subscribes only KeyDown. Overrides should call base and undo the same
        /// subscriptions in UnsubscribeViewEvents, or KeyDown forwarding stops or handlers are left
        /// attached.
        /// </summary>
        protected virtual void SubscribeViewEvents() {
            View.KeyDown += InternalView_KeyDown;
        }
        protected virtual void UnsubscribeViewEvents() {
            View.KeyDown -= InternalView_KeyDown;
        }
        /// <summary>
        /// Goes through the virtual OnViewKeyDown rather than raising directly, so subclasses can
        /// intercept keys.
        /// </summary>
        private void InternalView_KeyDown(object sender, KeyEventArgs e) {
            OnViewKeyDown(e);
        }
        /// <summary>
        /// Overrides can handle a key themselves and decide whether to still call base, which
        /// raises the public KeyDown event.
        /// </summary>
        protected virtual void OnViewKeyDown(KeyEventArgs e) {
            RaiseKeyDown(e);
        }
        public abstract System.Drawing.Point GetContextMenuLocation();
        /// <summary>
        /// Every public event uses custom accessors that store handlers in Events rather than in
        /// delegate fields.
        /// </summary>
        public event EventHandler SelectedItemsChanged {
            add { Events.AddHandler(selectedItemsChangedEventKey, value); }
            remove { Events.RemoveHandler(selectedItemsChangedEventKey, value); }
        }
        public event EventHandler FocusedItemChanged {
            add { Events.AddHandler(focusedItemChangedEventKey, value); }
            remove { Events.RemoveHandler(focusedItemChangedEventKey, value); }
        }
        public event EventHandler<DrawDataItemImageEventArgs> DrawDataItemImage {
            add { Events.AddHandler(drawDataItemImageEventKey, value); }
            remove { Events.RemoveHandler(drawDataItemImageEventKey, value); }
        }
        public event EventHandler<MouseEventArgs> ViewMouseUp {
            add { Events.AddHandler(viewMouseUpEventKey, value); }
            remove { Events.RemoveHandler(viewMouseUpEventKey, value); }
        }
        public event EventHandler<MouseEventArgs> MouseDoubleClick {
            add { Events.AddHandler(mouseDoubleClickEventKey, value); }
            remove { Events.RemoveHandler(mouseDoubleClickEventKey, value); }
        }
        public event EventHandler<DoDragDropEventArgs> DoDragDrop {
            add { Events.AddHandler(doDragDropEventKey, value); }
            remove { Events.RemoveHandler(doDragDropEventKey, value); }
        }
        public event EventHandler<KeyEventArgs> KeyDown {
            add { Events.AddHandler(keyDownEventKey, value); }
            remove { Events.RemoveHandler(keyDownEventKey, value); }
        }
        public event EventHandler<QueryItemDataEventArgs> QueryItemData {
            add { Events.AddHandler(queryItemDataEventKey, value); }
            remove { Events.RemoveHandler(queryItemDataEventKey, value); }
        }
        public event EventHandler<QueryCompareItemsResultEventArgs> QueryCompareItemsResult {
            add { Events.AddHandler(queryCompareItemsResultEventKey, value); }
            remove { Events.RemoveHandler(queryCompareItemsResultEventKey, value); }
        }
        public event EventHandler<GridControlAdapterStartSortingEventArgs> StartSorting {
            add { Events.AddHandler(startSortingEventKey, value); }
            remove { Events.RemoveHandler(startSortingEventKey, value); }
        }
        public event EventHandler EndSorting {
            add { Events.AddHandler(endSortingEventKey, value); }
            remove { Events.RemoveHandler(endSortingEventKey, value); }
        }
        public event EventHandler<ItemRenamedEventArgs> ItemRenamed {
            add { Events.AddHandler(itemRenamedEventKey, value); }
            remove { Events.RemoveHandler(itemRenamedEventKey, value); }
        }
        public event EventHandler<QueryViewEventArgs> QueryView {
            add { Events.AddHandler(queryViewEventKey, value); }
            remove { Events.RemoveHandler(queryViewEventKey, value); }
        }
        public event EventHandler<ViewEventArgs> InitializeView {
            add { Events.AddHandler(initializeViewEventKey, value); }
            remove { Events.RemoveHandler(initializeViewEventKey, value); }
        }
        public event EventHandler<ViewEventArgs> ReleaseView {
            add { Events.AddHandler(releaseViewEventKey, value); }
            remove { Events.RemoveHandler(releaseViewEventKey, value); }
        }
        public event EventHandler<QueryFilterItem> QueryFilterItem {
            add { Events.AddHandler(queryFilterItemEventKey, value); }
            remove { Events.RemoveHandler(queryFilterItemEventKey, value); }
        }
        public event EventHandler<QueryFilterItemByIndex> QueryFilterItemByIndex {
            add { Events.AddHandler(queryFilterItemByIndexEventKey, value); }
            remove { Events.RemoveHandler(queryFilterItemByIndexEventKey, value); }
        }
        /// <summary>
        /// Each Raise method follows the same pattern: look up the key, cast to the delegate type,
        /// and invoke if a handler exists. With no handlers the lookup yields null and nothing
        /// runs.
        /// </summary>
        protected void RaiseSelectedItemsChanged() {
            (Events[selectedItemsChangedEventKey] as EventHandler)?.Invoke(this, EventArgs.Empty);
        }
        protected void RaiseFocusedItemChanged() {
            (Events[focusedItemChangedEventKey] as EventHandler)?.Invoke(this, EventArgs.Empty);
        }
        protected void RaiseDrawDataItemImage(DrawDataItemImageEventArgs args) {
            (Events[drawDataItemImageEventKey] as EventHandler<DrawDataItemImageEventArgs>)?.Invoke(this, args);
        }
        protected void RaiseViewMouseUp(MouseEventArgs args) {
            (Events[viewMouseUpEventKey] as EventHandler<MouseEventArgs>)?.Invoke(this, args);
        }
        protected void RaiseMouseDoubleClick(MouseEventArgs args) {
            (Events[mouseDoubleClickEventKey] as EventHandler<MouseEventArgs>)?.Invoke(this, args);
        }
        /// <summary>
        /// Because of the ?. operator, the DoDragDropEventArgs is only constructed when a handler
        /// is registered.
        /// </summary>
        protected void RaiseDoDragDrop(DragDropEffects effects, IEnumerable<object> dataItems) {
            (Events[doDragDropEventKey] as EventHandler<DoDragDropEventArgs>)?.Invoke(this, new DoDragDropEventArgs(effects, dataItems));
        }
        protected void RaiseKeyDown(KeyEventArgs args) {
            (Events[keyDownEventKey] as EventHandler<KeyEventArgs>)?.Invoke(this, args);
        }
        protected void RaiseQueryItemData(QueryItemDataEventArgs args) {
            (Events[queryItemDataEventKey] as EventHandler<QueryItemDataEventArgs>)?.Invoke(this, args);
        }
        protected void RaiseQueryCompareItemsResult(QueryCompareItemsResultEventArgs args) {
            (Events[queryCompareItemsResultEventKey] as EventHandler<QueryCompareItemsResultEventArgs>)?.Invoke(this, args);
        }
        protected void RaiseStartSorting(GridControlAdapterStartSortingEventArgs args) {
            (Events[startSortingEventKey] as EventHandler<GridControlAdapterStartSortingEventArgs>)?.Invoke(this, args);
        }
        protected void RaiseEndSorting() {
            (Events[endSortingEventKey] as EventHandler)?.Invoke(this, EventArgs.Empty);
        }
        protected void RaiseItemRenamed(ItemRenamedEventArgs args) {
            (Events[itemRenamedEventKey] as EventHandler<ItemRenamedEventArgs>)?.Invoke(this, args);
        }
        /// <summary>
        /// The args object is built before any handler runs. With no handlers, the passed view
        /// comes back unchanged, null included. With several handlers, each runs in turn on the
        /// same args, so the last one to set View decides the result.
        /// </summary>
        protected BaseView RaiseQueryView(BaseView view) {
            EventHandler<QueryViewEventArgs> handler = Events[queryViewEventKey] as EventHandler<QueryViewEventArgs>;
            QueryViewEventArgs args = new QueryViewEventArgs(view);
            handler?.Invoke(this, args);
            return args.View;
        }
        /// <summary>
        /// Raised by Initialize after subscriptions are in place, carrying the resolved view.
        /// </summary>
        protected void RaiseInitializeView(BaseView view) {
            (Events[initializeViewEventKey] as EventHandler<ViewEventArgs>)?.Invoke(this, new ViewEventArgs(view));
        }
        /// <summary>
        /// Raised by Release before any unsubscription, so handlers can still use the view's
        /// wiring.
        /// </summary>
        protected void RaiseReleaseView(BaseView view) {
            (Events[releaseViewEventKey] as EventHandler<ViewEventArgs>)?.Invoke(this, new ViewEventArgs(view));
        }
        protected void RaiseQueryFilterItem(QueryFilterItem args) {
            (Events[queryFilterItemEventKey] as EventHandler<QueryFilterItem>)?.Invoke(this, args);
        }
        protected void RaiseQueryFilterItemByIndex(QueryFilterItemByIndex args) {
            (Events[queryFilterItemByIndexEventKey] as EventHandler<QueryFilterItemByIndex>)?.Invoke(this, args);
        }
        /// <summary>
        /// Empty by default; only subclasses that support server-mode ordering override it.
        /// </summary>
        public virtual void ApplySorting(CYMENEX.Data.ServerModeOrderDescriptor[] descriptors) {
        }

        /// <summary>
        /// Set only through SetActualItem and cleared during disposal.
        /// </summary>
        protected object ActualItem { get; private set; }
        public void SetActualItem(object actualItem) {
            ActualItem = actualItem;
        }
        //DISPOSABLE CODE -> START
        private bool disposedValue = false;
        /// <summary>
        /// The disposedValue guard makes repeated Dispose calls no-ops. ActualItem is cleared
        /// whether or not disposing is true. In the shown code this is only reached with true.
        /// </summary>
        private void Dispose(bool disposing) {
            if(!disposedValue) {
                if(disposing) {
                    DisposeCore();
                }
                ActualItem = null;
                disposedValue = true;
            }
        }
        /// <summary>
        /// Reading View here can create a view if none was resolved yet, and Release then raises
        /// ReleaseView for it. Events is disposed last, so ReleaseView handlers still run during
        /// disposal.
        /// </summary>
        protected virtual void DisposeCore() {
            Release(View.GridControl);
            Events.Dispose();
        }
        /// <summary>
        /// Runs the managed cleanup once, then calls GC.SuppressFinalize, following the standard
        /// IDisposable pattern.
        /// </summary>
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        //DISPOSABLE CODE -> END
    }

}
