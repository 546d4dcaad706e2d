/*
 * Controls a list view: it creates a ListViewViewModel, registers a navigation service on it and
 * builds a recent-places history. It then keeps the view adapter in step with view-model events
 * for data source, view mode, batch updates and data-source calculation. The adapter asks the
 * controller row by row whether an item is visible, and that query handler stays attached only
 * while the view model has items. Selection changes are locked while a data source or view mode is
 * pushed to the adapter. The Back key and mouse side buttons navigate the history, and drag-drop
 * can fall back to the view model's actual item as the drop target.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Dialogs.Core.Base;
using CYMENEX.Dialogs.Core.DragDrop;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Platform;
using CYMENEX.Dialogs.Core.Services;
using CYMENEX.Dialogs.Core.View;
using CYMENEX.Dialogs.Core.ViewModel;
using CYMENEX.Dialogs.Core.ContextMenu;
using CYMENEX.Dialogs.Core.ViewModel.Extensions;

namespace CYMENEX.Dialogs.Core.Controllers
{
    public class ListViewController : BaseItemsViewModelController<ListViewViewModel, IListViewAdapter>
    {
        /// <summary>
        /// Counts attachments of the filter-by-index handler but never goes above one, because
        /// subscribing requires zero and unsubscribing requires a value above zero. Repeated
        /// data-source changes with items therefore attach the handler only once.
        /// </summary>
        private int filterItemByIndexSubscribeCount;
        /// <summary>
        /// Cleared when adapter events are unsubscribed, so no later data-source change can
        /// reattach the filter handler.
        /// </summary>
        private bool allowSubscribeFilterItemByIndex = true;
        public ListViewController(IListViewAdapter listViewAdapter) : base(listViewAdapter)
        {
            // Runs after the base constructors have already created the view model and subscribed
            // its events and the adapter's events.
            ViewModel.AddService<INavigationProviderService>(new NavigationProviderService(ViewModel));
            RecentPlacesController = new RecentPlacesController(ViewModel);
        }

        public RecentPlacesController RecentPlacesController { get; private set;}
        protected override ShellItemLink GetPasteTargetItem()
        {
            return new ShellItemLink(ViewModel.ActualItem, null);
        }

        protected override Dictionary<NativeKeys, Func<bool>> GetAcceleratorsTable()
        {
            var table = base.GetAcceleratorsTable();
            table.Add(NativeKeys.Back, DoBack);
            return table;
        }

        bool DoBack()
        {
            // Prefers back, then up, then forward, and takes the first move that is available,
            // returning true. False means no move was possible.
            if (RecentPlacesController.CanGoBack)
            {
                RecentPlacesController.GoBack();
                return true;
            }
            else if (RecentPlacesController.CanGoUp)
            {
                RecentPlacesController.GoUp();
                return true;
            }
            else if (RecentPlacesController.CanGoForward)
            {
                RecentPlacesController.GoForward();
                return true;
            }
            return false;
        }

        protected override void SubscribeAdapterEvents()
        {
            base.SubscribeAdapterEvents();
            SubscribeQueryFilterItemByIndex();
            Adapter.ItemsSourcesUpdated += OnAdapterItemsSourcesUpdated;
        }

        protected override void UnsubscribeAdapterEvents()
        {
            Adapter.ItemsSourcesUpdated -= OnAdapterItemsSourcesUpdated;
            UnsubscribeQueryFilterItemByIndex();
            allowSubscribeFilterItemByIndex = false;
            base.UnsubscribeAdapterEvents();
        }

        void SubscribeQueryFilterItemByIndex()
        {
            if (filterItemByIndexSubscribeCount == 0 && allowSubscribeFilterItemByIndex)
            {
                Adapter.QueryFilterItemByIndex += Adapter_QueryFilterItemByIndex;
                ++filterItemByIndexSubscribeCount;
            }
        }

        void UnsubscribeQueryFilterItemByIndex()
        {
            if (filterItemByIndexSubscribeCount > 0)
            {
                Adapter.QueryFilterItemByIndex -= Adapter_QueryFilterItemByIndex;
                --filterItemByIndexSubscribeCount;
            }
        }

        private void Adapter_QueryFilterItemByIndex(object sender, QueryFilterItemByIndex e)
        {
            if (ViewModel.Items == null)
                return;
            // The index comes from the adapter's row number, and a null entry there is reported as
            // hidden.
            var item = ViewModel.Items[e.Index];
            if (item != null)
            {
                var args = new CustomLinkFilterEventArgs(item);
                RaiseCustomItemFilter(args);
                // A custom filter handler that sets Handled decides visibility. If it leaves
                // Handled false, ViewModel.Match(item) decides instead.
                e.Visible = args.Handled ? args.Visible : ViewModel.Match(item);
            }
            else
                e.Visible = false;
        }

        protected override void SubscribeViewModelEvents()
        {
            base.SubscribeViewModelEvents();
            ViewModel.CurrentActiveItemChanged += ViewModel_CurrentActiveItemChanged;
            ViewModel.ViewModeChanged += ViewController_ViewModeChanged;
            ViewModel.DataSourceChanged += ViewModel_DataSourceChanged;
            ViewModel.BeginBatchUpdate += ViewModel_BeginBatchUpdate;
            ViewModel.EndBatchUpdate += ViewModel_EndBatchUpdate;
            ViewModel.DataSourceCalculationStart += ViewModel_DataSourceCalculationStart;
            ViewModel.DataSourceCalculationEnd += ViewModel_DataSourceCalculationEnd;
        }

        protected override void UnsubscribeViewModelEvents()
        {
            ViewModel.CurrentActiveItemChanged -= ViewModel_CurrentActiveItemChanged;
            ViewModel.ViewModeChanged -= ViewController_ViewModeChanged;
            ViewModel.DataSourceChanged -= ViewModel_DataSourceChanged;
            ViewModel.BeginBatchUpdate -= ViewModel_BeginBatchUpdate;
            ViewModel.EndBatchUpdate -= ViewModel_EndBatchUpdate;
            ViewModel.DataSourceCalculationStart -= ViewModel_DataSourceCalculationStart;
            ViewModel.DataSourceCalculationEnd -= ViewModel_DataSourceCalculationEnd;
            base.UnsubscribeViewModelEvents();
        }

        void ViewModel_CurrentActiveItemChanged(object sender, EventArgs e)
        {
            Adapter.SetActualItem(ViewModel.ActualItem);

        }

        private void ViewController_ViewModeChanged(object sender, EventArgs e)
        {
            OnViewModeChanged();
        }

        void OnViewModeChanged()
        {
            // The lock brackets both the view-mode update and the reselection of the view model's
            // selected items. It is released directly here, not by the adapter event used for
            // data-source changes.
            LockSelectionChange();
            Adapter.UpdateViewMode(ViewModel.ViewMode);
            Adapter.SelectItems(ViewModel.SelectedItems);
            UnlockSelectionChange();
        }

        protected override void OnInitialIconSizeChanged()
        {
            // A new initial icon size is applied by reusing the view-mode path before the base
            // handler runs.
            OnViewModeChanged();
            base.OnInitialIconSizeChanged();
        }

        void ViewModel_DataSourceChanged(object sender, EventArgs e)
        {
            // The lock is released only in OnAdapterItemsSourcesUpdated, so it covers the whole
            // replacement until the adapter reports its new items sources.
            LockSelectionChange();
            if (ViewModel.Items == null)
                UnsubscribeQueryFilterItemByIndex();
            else
            {
                if (ViewModel.ItemsHasError)
                {
                    // When loading items failed, the controller goes back in history. The
                    // current-item-changed state is cleared for the GoBack call and restored in
                    // finally, even if GoBack throws.
                    var cacheState = ViewModel.GetCurrentItemChangedState();
                    try
                    {
                        ViewModel.ResetCurrentItemChangedState();
                        RecentPlacesController.GoBack();
                    }
                    finally
                    {
                        ViewModel.RestoreCurrentItemChangedState(cacheState);
                    }
                }
                SubscribeQueryFilterItemByIndex();
            }
            // Reached for both null and non-null items, so a cleared data source also reaches the
            // adapter, along with the columns info.
            Adapter.SetDataSource(GetDataSource(), ViewModel.ColumnsInfoProvider);
        }

        protected void OnAdapterItemsSourcesUpdated(object sender, EventArgs args)
        {
            UnlockSelectionChange();
        }

        protected virtual object GetDataSource()
        {
            return ViewModel.Items;
        }

        void ViewModel_EndBatchUpdate(object sender, EventArgs e)
        {
            Adapter.EndBatchUpdate();
        }

        void ViewModel_BeginBatchUpdate(object sender, EventArgs e)
        {
            Adapter.StartBatchUpdate();
        }

        void ViewModel_DataSourceCalculationEnd(object sender, EventArgs e)
        {
            // Mirrors the start handler in reverse: sorting is re-enabled before the end
            // notification and disabled after the start notification, so sorting stays off for the
            // whole calculation.
            Adapter.EnableSort();
            Adapter.OnEndDataSourceCalculation();
        }

        void ViewModel_DataSourceCalculationStart(object sender, EventArgs e)
        {
            Adapter.OnStartDataSourceCalculation();
            Adapter.DisableSort();
        }

        protected override ListViewViewModel CreateViewModelCore()
        {
            // Called from the base constructor through CreateViewModel, before this class's
            // constructor body runs.
            return new ListViewViewModel(null);
        }

        protected override DragDropController CreateDragDropController(IDragDropHandler handler, IServiceProvider serviceProvider)
        {
            return new ItemsViewerDragDropController(this, handler, serviceProvider);
        }

        protected override void OnNewItemPostponedRename(ViewModelSingleItemChangedEventArgs e)
        {
            // The adapter defers the rename and later calls PostponedRename with the same event
            // args.
            Adapter.DoPostponedAction<ViewModelSingleItemChangedEventArgs>(PostponedRename, e);
        }

        void PostponedRename(ViewModelSingleItemChangedEventArgs e)
        {
            // Refreshing first brings the adapter's rows up to date before it starts renaming the
            // item.
            Adapter.RefreshDataSource();
            Adapter.ProcessRename(e.Item);
        }

        protected override void OnAdapterMouseUp(NativeMouseEventArgs e)
        {
            base.OnAdapterMouseUp(e);
            // Each side button is tested separately, so when both bits are set, back runs and then
            // forward.
            if ((e.Buttons & MouseButtons.XButton1) != 0)
                RecentPlacesController.GoBack();
            if ((e.Buttons & MouseButtons.XButton2) != 0)
                RecentPlacesController.GoForward();
        }

        protected override void OnStartSorting(StartSortingEventArgs e)
        {
            base.OnStartSorting(e);
            var sortInfoList = ViewModel.ColumnsInfoProvider.SortInfoList;
            // Replaces the contents of the columns provider's sort list with the adapter's entries
            // while keeping the same list instance.
            sortInfoList.Clear();
            foreach (var info in e.SortInfoList)
                sortInfoList.Add(info);
        }

        public override void CreateSubFolder()
        {
            ViewModel.CreateSubFolder();
        }

        protected override void ShowViewContextMenu(IContextMenuPlatformProvider platformProvider, IContextMenuCommandsHelper commandsProvider)
        {
            var service = ViewModel.GetService<IContextMenuManagerService>();
            // A missing context-menu service or a null menu ends the call without showing
            // anything.
            if (service == null)
                return;
            var contextMenu = ViewModel.GetViewContextMenu();
            if (contextMenu == null)
                return;

            service.ShowContextMenu(contextMenu, platformProvider, commandsProvider);
        }

        protected override void DisposeManagedResources()
        {
            // Released before base disposal, which disposes and nulls ViewModel. The adapter's
            // data source is cleared first if the adapter has not already been released.
            RecentPlacesController.Dispose();
            if (Adapter != null)
                Adapter.SetDataSource(null, null);
            base.DisposeManagedResources();
        }
    }

    internal sealed class ItemsViewerDragDropController : DragDropController
    {
        /// <summary>
        /// Holds the list view controller and is read only to get the view model's actual item.
        /// </summary>
        readonly ListViewController adapter;

        public ItemsViewerDragDropController(ListViewController adapter, IDragDropHandler handler, IServiceProvider serviceProvider)
            : base(handler, serviceProvider)
        {
            this.adapter = adapter;
        }

        protected override ShellDragDropTargetInfo UpdateTargetInfo(ShellDragDropTargetInfo targetInfo)
        {
            var info = base.UpdateTargetInfo(targetInfo);
            // When the base finds no shell object under the point, an internal drag keeps that
            // result. An external drag instead targets the view model's actual item, at the same
            // point and window presenter.
            if (info.ShellObject == null)
            {
                if (IsInternalDragDrop)
                    return info;
                var actualItem = adapter.ViewModel.ActualItem;
                return new ShellDragDropTargetInfo(targetInfo.WindowPresenterProvider, actualItem, targetInfo.Point);
            }
            return info;
        }
    }
}
