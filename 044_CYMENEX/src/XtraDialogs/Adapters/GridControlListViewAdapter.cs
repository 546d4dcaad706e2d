/*
 * Presents a GridControl as a list view that can switch between a WinExplorer-style view and a
 * grid view, each held in a BaseViewWrapper whose View is registered in the control's view
 * collection. The adapter hands columns, multiselect state and the actual item to every wrapper,
 * re-raises each wrapper event as its own event, and sends selection, focus, rename, batching and
 * hit testing to the one active wrapper picked by an IViewWrapperSelector. Setting a data source
 * pushes column and sort setup into every wrapper. Sort requests that arrive while sorting is
 * locked are stored and replayed when the lock is released. AdapterHelper maps view modes to
 * WinExplorer styles and builds sort strings from sort info lists.
 */
using CYMENEX.Data;
using CYMENEX.Data.Helpers;
using CYMENEX.Data.Server.Linq;
using CYMENEX.Data.PLinq.Helpers;
using CYMENEX.Data.PLinq.Linq;
using CYMENEX.Dialogs.Core;
using CYMENEX.Dialogs.Core.MVVM;
using CYMENEX.Dialogs.Core.View;
using CYMENEX.Dialogs.Core.Controllers;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.DXErrorProvider;
using CYMENEX.XtraGrid;
using CYMENEX.XtraGrid.Base;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.BandedGrid;
using CYMENEX.XtraGrid.Views.BandedGrid.ViewInfo;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Layout;
using CYMENEX.XtraGrid.Views.WinExplorer;
using CYMENEX.XtraGrid.Views.WinExplorer.ViewInfo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraDialogs.Base;
using CYMENEX.Dialogs.Core.Helpers;

namespace CYMENEX.XtraDialogs.Adapters
{
    /// <summary>
    /// Keeps exactly one active wrapper in actualViewWrapper, and most public operations depend on
    /// it, so a wrapper must have been selected before they are called.
    /// </summary>
    public class GridControlListViewAdapter : BaseItemsViewAdapter<GridControl>, IListViewAdapter
    {
        /// <summary>
        /// Overwritten by SyncHelper each time a wrapper is initialized, so it holds the scheduler
        /// captured during the latest AddViewWrapper call.
        /// </summary>
        TaskScheduler uiScheduler;
        /// <summary>
        /// The wrapper list must exist before AddViewWrapper runs. Passing null to
        /// SetViewWrapperSelector installs the default selector and selects Details mode.
        /// SetMultiselectCore is called directly because the MultiSelect setter returns early when
        /// the value is already false.
        /// </summary>
        public GridControlListViewAdapter(GridControl gridControl) : base(gridControl) 
        {
            this.wrappers = new List<BaseViewWrapper>();
            WinExplorerViewWrapper extraLargeWrapper = new WinExplorerViewWrapper(this, gridControl.Views);
            GridViewWrapper gridViewWrapper = new GridViewWrapper(this, gridControl.Views);
            AddViewWrapper(extraLargeWrapper);
            AddViewWrapper(gridViewWrapper);
            SetViewWrapperSelector(null);
            SetMultiselectCore(false);
        }

        /// <summary>
        /// Each view is put into BeginUpdate before the data source is cleared and the wrappers are
        /// removed, so those steps happen inside an update bracket. The list is copied to an array
        /// first because RemoveViewWrapper removes items from wrappers while the loop runs.
        /// </summary>
        protected override void DisposeCore()
        {
            var wrappersArray = wrappers.ToArray();
            foreach (var wrapper in wrappersArray)
            {
                wrapper.View.BeginUpdate();
            }
            // With a null source, the grid's DataSource is cleared first and then the columns are
            // reset. This call also raises ItemsSourcesUpdated.
            SetDataSource(null, null);
            foreach (var wrapper in wrappersArray)
            {
                wrapper.Dispose();
                RemoveViewWrapper(wrapper);
                // Closes the BeginUpdate opened in the first loop, after the wrapper has been
                // disposed and unregistered.
                wrapper.View.EndUpdate();
            }
            base.DisposeCore();
            this.actualItem = null;
            this.currentViewWrapperSelector = null;
            this.actualViewWrapper = null;
            this.postponedColumnsSortInfo = null;
        }

        protected override void SubscribeEvents()
        {
            base.SubscribeEvents();
            Control.HandleCreated += Control_HandleCreated;
            
        }

        protected override void UnsubscribeEvents()
        {
            Control.HandleCreated -= Control_HandleCreated;
            base.UnsubscribeEvents();
        }

        /// <summary>
        /// SelectViewWrapper cannot assign MainView before the control has a handle. When the
        /// choice was deferred, it is applied here.
        /// </summary>
        void Control_HandleCreated(object sender, EventArgs e)
        {
            if (this.updateViewPostponed)
            {
                Control.MainView = actualViewWrapper.View;
            }
        }

        /// <summary>
        /// The wrapper is fully initialized before its View joins the control's collection, so it
        /// already has the control, multiselect value, event handlers, current columns and actual
        /// item.
        /// </summary>
        public void AddViewWrapper(BaseViewWrapper wrapper)
        {
            this.InitializeWrapper(wrapper);
            this.wrappers.Add(wrapper);
            this.Control.ViewCollection.Add(wrapper.View);
        }

        /// <summary>
        /// The item is stored so that wrappers added later receive it in InitializeWrapper.
        /// </summary>
        public void SetActualItem(object item)
        {
            this.actualItem = item;
            foreach (var wrapper in this.wrappers)
            {
                wrapper.SetActualItem(item);
            }
        }

        /// <summary>
        /// Reverses AddViewWrapper: the wrapper is dropped from the list and the collection before
        /// its events are unhooked and it is released from the control.
        /// </summary>
        public void RemoveViewWrapper(BaseViewWrapper wrapper)
        {
            this.wrappers.Remove(wrapper);
            this.Control.ViewCollection.Remove(wrapper.View);
            this.UninitializeWrapper(wrapper);
        }

        void InitializeWrapper(BaseViewWrapper wrapper)
        {
            var gridWrapper = wrapper;
            gridWrapper.Initialize(this.Control);

            SetWrapperMultiSelectValue(gridWrapper, this.MultiSelect);
            this.SubscribeWrapperEvents(gridWrapper);
            // Uses the last provider accepted by InitializeColumns, so a wrapper added after a
            // data source was set gets the same columns as the existing wrappers.
            gridWrapper.UpdateColumns(this.lastColumnsInfoProvider);
            gridWrapper.SetActualItem(this.actualItem);
            uiScheduler = SyncHelper.CaptureUITaskScheduler<WindowsFormsSynchronizationContext>(false);
        }

        void UninitializeWrapper(BaseViewWrapper wrapper)
        {
            var gridWrapper = wrapper;
            this.UnsubscribeWrapperEvents(gridWrapper);
            gridWrapper.Release(this.Control);
        }

        internal TaskScheduler GetUITaskScheduler() => uiScheduler;

        #region QueryFilterItemByIndex
        /// <summary>
        /// The key object identifies this event's handlers in the component's Events list.
        /// </summary>
        static readonly object queryFilterItemByIndexEventKey = new object();
        public event EventHandler<QueryFilterItemByIndex> QueryFilterItemByIndex
        {
            add { Events.AddHandler(queryFilterItemByIndexEventKey, value); }
            remove { Events.RemoveHandler(queryFilterItemByIndexEventKey, value); }
        }

        /// <summary>
        /// The handler is looked up by key, and nothing happens when no handler is registered.
        /// </summary>
        protected void RaiseQueryFilterItemByIndex(QueryFilterItemByIndex args)
        {
            (Events[queryFilterItemByIndexEventKey] as EventHandler<QueryFilterItemByIndex>)?.Invoke(this, args);
        }
        #endregion

        #region Events and handlers
        /// <summary>
        /// Each subscription here has a matching removal in UnsubscribeWrapperEvents. Adding an
        /// event to one list without the other leaves a handler attached after the wrapper is
        /// removed.
        /// </summary>
        void SubscribeWrapperEvents(BaseViewWrapper wrapper)
        {
            wrapper.SelectedItemsChanged += this.Wrapper_SelectedItemsChanged;
            wrapper.FocusedItemChanged += this.Wrapper_FocusedItemChanged;
            wrapper.DrawDataItemImage += Wrapper_DrawDataItemImage;
            wrapper.ViewMouseUp += this.Wrapper_ViewMouseUp;
            wrapper.MouseDoubleClick += this.Wrapper_MouseDoubleClick;
            wrapper.DoDragDrop += this.Wrapper_DragDrop;
            wrapper.KeyDown += this.Wrapper_KeyDown;
            wrapper.QueryItemData += this.Wrapper_QueryItemData;
            wrapper.QueryCompareItemsResult += this.Wrapper_QueryCompareItemsResult;
            wrapper.StartSorting += this.Wrapper_StartSorting;
            wrapper.EndSorting += this.Wrapper_EndSorting;
            wrapper.QueryView += this.Wrapper_QueryView;
            wrapper.InitializeView += this.Wrapper_InitializeView;
            wrapper.ReleaseView += this.Wrapper_ReleaseView;
            wrapper.QueryFilterItem += this.Wrapper_QueryFilterItem;
            wrapper.QueryFilterItemByIndex += this.Wrapper_QueryFilterItemByIndex;
            wrapper.ItemRenamed += Wrapper_ItemRenamed;
        }

        void UnsubscribeWrapperEvents(BaseViewWrapper wrapper)
        {
            wrapper.SelectedItemsChanged -= this.Wrapper_SelectedItemsChanged;
            wrapper.FocusedItemChanged -= this.Wrapper_FocusedItemChanged;
            wrapper.DrawDataItemImage -= Wrapper_DrawDataItemImage;
            wrapper.ViewMouseUp -= this.Wrapper_ViewMouseUp;
            wrapper.MouseDoubleClick -= this.Wrapper_MouseDoubleClick;
            wrapper.DoDragDrop -= this.Wrapper_DragDrop;
            wrapper.KeyDown -= this.Wrapper_KeyDown;
            wrapper.QueryItemData -= this.Wrapper_QueryItemData;
            wrapper.QueryCompareItemsResult -= this.Wrapper_QueryCompareItemsResult;
            wrapper.StartSorting -= this.Wrapper_StartSorting;
            wrapper.EndSorting -= this.Wrapper_EndSorting;
            wrapper.QueryView -= this.Wrapper_QueryView;
            wrapper.InitializeView -= this.Wrapper_InitializeView;
            wrapper.ReleaseView -= this.Wrapper_ReleaseView;
            wrapper.QueryFilterItem -= this.Wrapper_QueryFilterItem;
            wrapper.QueryFilterItemByIndex -= this.Wrapper_QueryFilterItemByIndex;
            wrapper.ItemRenamed -= Wrapper_ItemRenamed;
        }

        /// <summary>
        /// The selection is read from the active wrapper, not from the sender, so an event from any
        /// wrapper copies the active wrapper's selection.
        /// </summary>
        void Wrapper_SelectedItemsChanged(object sender, EventArgs e)
        {
            this.SelectedItems = actualViewWrapper.SelectedItems;
        }

        void Wrapper_FocusedItemChanged(object sender, EventArgs e)
        {
            this.FocusedItem = this.actualViewWrapper.FocusedItem;
        }

        private void Wrapper_DrawDataItemImage(object sender, DrawDataItemImageEventArgs e)
        {
            this.DrawDataItemImage(e.DataItem, e.Cache, e.Bounds);
        }

        /// <summary>
        /// Multi-click releases are ignored entirely. A single right-button release asks for a
        /// context menu with the current focus and selection before MouseUp is re-raised.
        /// </summary>
        void Wrapper_ViewMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Clicks > 1)
                return;
            if (e.Button == MouseButtons.Right)
                this.RaiseQueryShowMenu(new QueryShowMenuEventArgs(this.FocusedItem, this.SelectedItems));
            this.RaiseMouseUp(e);
        }

        void Wrapper_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.RaiseMouseDoubleClick(e);
        }

        void Wrapper_DragDrop(object sender, DoDragDropEventArgs e)
        {
            this.RaiseDoDragDrop(e.Effects, e.DataItems);
        }

        /// <summary>
        /// The menu is requested only when Shift is the sole modifier held and F10 is down. The
        /// true flag and the location from the active wrapper go with the request, and KeyDown is
        /// always re-raised afterward.
        /// </summary>
        void Wrapper_KeyDown(object sender, KeyEventArgs e)
        {
            if (System.Windows.Forms.Control.ModifierKeys == Keys.Shift && KeyboardAndMouseHelper.IsKeyDown(e.KeyData, Keys.F10))
                this.RaiseQueryShowMenu(new QueryShowMenuEventArgs(this.FocusedItem, this.SelectedItems, true, actualViewWrapper.GetContextMenuLocation()));
            this.RaiseKeyDown(e);
        }

        void Wrapper_QueryItemData(object sender, QueryItemDataEventArgs e)
        {
            this.RaiseQueryItemData(e);
        }

        void Wrapper_QueryCompareItemsResult(object sender, QueryCompareItemsResultEventArgs e)
        {
            this.RaiseQueryCompareItemsResult(e);
        }

        /// <summary>
        /// While sorting is locked, the requested columns are kept, the flag for a deferred sort is
        /// set, and the active view's sorting is cleared so nothing is applied now; EnableSort
        /// replays it later. Otherwise each column's Tag is cast to IColumnInfo, which gives null
        /// when the Tag is not one, and paired with its sort order.
        /// </summary>
        void Wrapper_StartSorting(object sender, GridControlAdapterStartSortingEventArgs e)
        {
            if (!this.AllowSort)
            {
                this.doPostponedSort = true;
                postponedColumnsSortInfo = e.ColumnsSortInfo;
                actualViewWrapper.ClearSorting();
            }
            else
            {
                var sortInfoList = e.ColumnsSortInfo.Select(x => new SortInfo(x.Column.Tag as IColumnInfo, x.SortOrder)).ToArray();
                this.RaiseStartSorting(new StartSortingEventArgs(sortInfoList));
            }
        }

        void Wrapper_EndSorting(object sender, EventArgs e)
        {
            this.RaiseEndSorting();
        }

        void Wrapper_QueryView(object sender, FileExplorerExtensions.QueryViewEventArgs e)
        {
            this.RaiseQueryView(e);
        }

        void Wrapper_InitializeView(object sender, FileExplorerExtensions.ViewEventArgs e)
        {
            this.RaiseInitializeView(e);
        }

        void Wrapper_ReleaseView(object sender, FileExplorerExtensions.ViewEventArgs e)
        {
            this.RaiseReleaseView(e);
        }

        void Wrapper_QueryFilterItem(object sender, QueryFilterItem e)
        {
            this.RaiseQueryFilterItem(e);
        }

        void Wrapper_ItemRenamed(object sender, ItemRenamedEventArgs e)
        {
            this.RaiseRequestRename(e);
        }

        void Wrapper_QueryFilterItemByIndex(object sender, QueryFilterItemByIndex e)
        {
            this.RaiseQueryFilterItemByIndex(e);
        }
        #endregion

        /// <summary>
        /// A null argument creates a new default selector each time, so it never matches the
        /// current one by reference and always causes reselection. Any change of selector resets
        /// the view to Details mode, whatever mode was in use before.
        /// </summary>
        public void SetViewWrapperSelector(IViewWrapperSelector viewWrapperSelector)
        {
            IViewWrapperSelector current = this.currentViewWrapperSelector;
            this.currentViewWrapperSelector = viewWrapperSelector ?? this.GetDefaultViewWrapperSelector();
            if (!object.ReferenceEquals(current, this.currentViewWrapperSelector))
                this.SelectViewWrapper(ViewMode.Details);
        }

        IViewWrapperSelector GetDefaultViewWrapperSelector()
        {
            return new DefaultViewWrapperSelector();
        }

        /// <summary>
        /// The selector may return only a wrapper registered with this adapter; anything else
        /// throws. If the control has no handle yet, the MainView switch waits for
        /// Control_HandleCreated.
        /// </summary>
        void SelectViewWrapper(ViewMode mode)
        {
            BaseViewWrapper viewWrapper = this.currentViewWrapperSelector.GetViewWrapper(new ViewWrapperSelectorInfo(mode, this.wrappers));
            if (!this.wrappers.Contains(viewWrapper)) throw new ArgumentOutOfRangeException(null, "wrapper");
            this.actualViewWrapper = viewWrapper;
            viewWrapper.UpdateViewModeInfo(mode);
            if (Control.IsHandleCreated)
                Control.MainView = viewWrapper.View;
            else
                this.updateViewPostponed = true;
        }

        /// <summary>
        /// Assigning the current value does nothing; a new value is pushed to every wrapper.
        /// </summary>
        public bool MultiSelect {
            get { return multiSelectCore; }
            set {
                if (value == this.MultiSelect)
                    return;
                this.SetMultiselectCore(value);
            } 
        }

        /// <summary>
        /// When this holds non-blank text, InitializeColumns uses it instead of the sort string
        /// built from the column provider's SortInfoList.
        /// </summary>
        public string DefaultSorting { get; set; }

        void SetMultiselectCore(bool value)
        {
            multiSelectCore = value;
            this.SetWrappersMultiselectValue(value);
        }

        void SetWrappersMultiselectValue(bool value)
        {
            foreach(BaseViewWrapper wrapper in this.wrappers)
                    SetWrapperMultiSelectValue(wrapper, value);
        }

        static void SetWrapperMultiSelectValue(BaseViewWrapper wrapper, bool value)
        {
            wrapper.MultiSelect = value;
        }

        /// <summary>
        /// Inside the BeginInit/EndInit bracket, any views already in the collection are removed
        /// and dropping is enabled on the control.
        /// </summary>
        protected override void InitializeControl()
        {
            base.InitializeControl();
            this.Control.BeginInit();
            this.Control.SuspendLayout();
            this.Control.ViewCollection.Clear();
            this.Control.AllowDrop = true;
            this.Control.EndInit();
            this.Control.ResumeLayout(false);
        }

        public override void SelectItems(IEnumerable<object> items)
        {
            actualViewWrapper.SelectDataItems(items);
        }

        /// <summary>
        /// Drag coordinates are given in screen space, so they are converted to client coordinates
        /// before the active wrapper's hit test.
        /// </summary>
        protected override object CalcHitItem(GridControl control, DragEventArgs args)
        {
            Point p = control.PointToClient(new Point(args.X, args.Y));
            return actualViewWrapper.GetDataItemFromPoint(p);
        }

        protected override UserLookAndFeel GetLookAndFeel()
        {
            return this.Control.LookAndFeel;
        }

        protected override void FocusItem(object dataItem)
        {
            actualViewWrapper.FocusDataItem(dataItem);
        }

        /// <summary>
        /// The rename is passed to the active wrapper, and true is returned whatever the wrapper
        /// does.
        /// </summary>
        protected override bool ProcessRename()
        {
            actualViewWrapper.ProcessRename();
            return true;
        }

        /// <summary>
        /// The refresh is bracketed by BeginSelection and EndSelection on the active view.
        /// </summary>
        public override void RefreshFilters()
        {
            actualViewWrapper.View.BeginSelection();
            this.RefreshDataSource();
            actualViewWrapper.View.EndSelection();
        }

        /// <summary>
        /// A counter rather than a flag, so IsDataSourceChanging stays true through nested
        /// SetDataSource calls until the outermost one finishes.
        /// </summary>
        int dataSourceChanged = 0;
        public bool IsDataSourceChanging
        {
            get => dataSourceChanged > 0;
        }
        /// <summary>
        /// The order of the steps depends on the source: a null source is assigned before the
        /// columns are rebuilt, and a non-null source after. The finally block lowers the counter
        /// and raises ItemsSourcesUpdated even when a step throws.
        /// </summary>
        public override void SetDataSource(object dataSource, IColumnInfoProvider columnsInfoProvider)
        {
            this.dataSourceChanged++;
            try
            {
                if (dataSource == null)
                {
                    //column creation should be performed when datasource is null!  
                    //CYMENEX.XtraGrid.Columns.GridView column infrastructure performance optimization.
                    Control.DataSource = dataSource;
                    this.InitializeColumns(columnsInfoProvider);
                }
                else
                {
                    this.InitializeColumns(columnsInfoProvider);
                    Control.DataSource = dataSource;
                }
            }
            finally
            {
                this.dataSourceChanged--;
                RaiseItemSourceUpdated();
            }
        }

        /// <summary>
        /// Skipped when both the old and new providers are null, or when the old one Equals the new
        /// one. For example, a SortInfoList of Name Ascending and Size Descending, with a blank
        /// DefaultSorting, gives "Name ASC; Size DESC" to GetSortingDescriptors. The provider is
        /// stored only after every wrapper has been updated.
        /// </summary>
        void InitializeColumns(IColumnInfoProvider columnsInfoProvider)
        {
            if(lastColumnsInfoProvider == null && columnsInfoProvider == null)
                return;
            if (lastColumnsInfoProvider != null && lastColumnsInfoProvider.Equals(columnsInfoProvider))
                return;
            var list = columnsInfoProvider?.SortInfoList;
            var filterServer = PLinqServerModeCore.GetSortingDescriptors(string.IsNullOrWhiteSpace(this.DefaultSorting) ? AdapterHelper.CreateSortStrFromSortInfo(list) : this.DefaultSorting);
            foreach (var wrapper in this.wrappers)
            {
                wrapper.UpdateColumns(columnsInfoProvider);
                wrapper.ApplySorting(filterServer);
            }
            lastColumnsInfoProvider = columnsInfoProvider;
        }

        /// <summary>
        /// Only the active wrapper is put into batch mode; the other wrappers are not affected.
        /// </summary>
        public override void StartBatchUpdate()
        {
            actualViewWrapper.BeginBatchUpdate();
        }

        public override void EndBatchUpdate()
        {
            actualViewWrapper.EndBatchUpdate();
        }

        public void RefreshDataSource()
        {
            Control.RefreshDataSource();
        }

        public void OnStartDataSourceCalculation()
        {
            actualViewWrapper.OnStartDataSourceCalculation();
        }

        public void OnEndDataSourceCalculation()
        {
            actualViewWrapper.OnEndDataSourceCalculation();
        }

        public void UpdateViewMode(ViewMode mode)
        {
            SelectViewWrapper(mode);
        }

        /// <summary>
        /// The new icon size goes to every wrapper, not only the active one, so switching views
        /// keeps the size.
        /// </summary>
        protected override void OnIconSizeChanged()
        {
            base.OnIconSizeChanged();
            foreach (var wrapper in wrappers)
                wrapper.UpdateIconSize(IconSize);
        }

        #region ItemsSourcesUpdated

        static readonly object itemsSourcesUpdated = new object();

        public event EventHandler ItemsSourcesUpdated {
            add { Events.AddHandler(itemsSourcesUpdated, value); }
            remove { Events.RemoveHandler(itemsSourcesUpdated, value); }
        }
        
        /// <summary>
        /// Called from SetDataSource's finally block, so subscribers are notified after every data
        /// source change, including failed ones.
        /// </summary>
        protected void RaiseItemSourceUpdated()
        {
           EventHandler handler = Events[itemsSourcesUpdated] as EventHandler;
            if(handler != null)
                handler(this, EventArgs.Empty);
        }

        #endregion Events

        /// <summary>
        /// DisableSort and EnableSort nest: each DisableSort needs a matching EnableSort before
        /// AllowSort becomes true again.
        /// </summary>
        public override void DisableSort()
        {
            this.sortLocked++;
        }

        /// <summary>
        /// The stored sort is replayed only when resort is true, a sort was deferred, and the lock
        /// count is back at zero. With resort false, the deferred sort stays pending for a later
        /// EnableSort(true).
        /// </summary>
        public override void EnableSort(bool resort)
        {
            this.sortLocked--;
            if (resort && this.doPostponedSort && this.AllowSort)
            {
                this.doPostponedSort = false;
                actualViewWrapper.Sort(postponedColumnsSortInfo);
            }
        }

        bool AllowSort
        {
            get { return sortLocked == 0; }
        }

        /// <summary>
        /// The wrapper that receives selection, focus, rename, batch, hit-test and sort calls; its
        /// View is the control's MainView once a handle exists.
        /// </summary>
        BaseViewWrapper actualViewWrapper;
        IViewWrapperSelector currentViewWrapperSelector;
        object actualItem;
        readonly List<BaseViewWrapper> wrappers;
        /// <summary>
        /// Set when a view was chosen before the control had a handle; read in
        /// Control_HandleCreated.
        /// </summary>
        bool updateViewPostponed;
        bool multiSelectCore;
        /// <summary>
        /// The last provider applied to the wrappers; used to skip repeated setups and to configure
        /// wrappers added later.
        /// </summary>
        IColumnInfoProvider lastColumnsInfoProvider;
        int sortLocked = 0;
        bool doPostponedSort = false;
        /// <summary>
        /// The columns from the latest sort request that came in while sorting was locked; replayed
        /// by EnableSort.
        /// </summary>
        IReadOnlyList<GridControlAdapterSortColumnInfo> postponedColumnsSortInfo;
    }

    static class AdapterHelper
    {
        /// <summary>
        /// Modes without a case here, such as Details, map to WinExplorerViewStyle.Default.
        /// </summary>
        public static WinExplorerViewStyle ConvertToWinExplorerView(ViewMode value)
        {
            switch(value)
            {
                case ViewMode.ExtraLargeIcon:
                    return WinExplorerViewStyle.ExtraLarge;
                case ViewMode.LargeIcon:
                    return WinExplorerViewStyle.Large;
                case ViewMode.MediumIcons:
                    return WinExplorerViewStyle.Medium;
                case ViewMode.SmallIcon:
                    return WinExplorerViewStyle.Small;
                case ViewMode.List:
                    return WinExplorerViewStyle.List;
                case ViewMode.Tiles:
                    return WinExplorerViewStyle.Tiles;
                case ViewMode.Content:
                    return WinExplorerViewStyle.Content;
                default:
                    return WinExplorerViewStyle.Default;
            }
        }

        /// <summary>
        /// A null list gives null and an empty list gives an empty string. The separator "; " is
        /// written before every item that comes after the first one with a SortColumn, and items
        /// whose SortColumn is null add no field name. For example, Name Ascending followed by Size
        /// None gives "Name ASC; Size".
        /// </summary>
        public static string CreateSortStrFromSortInfo(IList<SortInfo> list)
        {
            if (list == null)
                return null;
            var res = new StringBuilder();
            bool b = false;
            foreach (var item in list)
            {
                if(b)
                    res.Append("; ");
                if(item.SortColumn != null)
                {
                    b = true;
                    res.Append(item.SortColumn.FieldName);
                    res.Append(ConvertSortModeToStr(item.SortOrder));
                }
            }
            return res.ToString();
        }

        /// <summary>
        /// None, and any value without a case, gives an empty suffix, so only the field name is
        /// written.
        /// </summary>
        static string ConvertSortModeToStr(ColumnSortOrder sortOrder)
        {
            switch(sortOrder)
            {
                case ColumnSortOrder.Ascending: return " ASC";
                case ColumnSortOrder.Descending: return " DESC";
                case ColumnSortOrder.None:
                default:
                    return String.Empty;
            }
        }
    }
}
