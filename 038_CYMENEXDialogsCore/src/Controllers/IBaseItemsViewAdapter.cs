using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.DragDrop;
using CYMENEX.Dialogs.Core.Platform;
using CYMENEX.Dialogs.Core.Services;
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.Controllers
{
    /// <summary>
    /// The contract between the items view and the controller; the events flow from the view.
    /// </summary>
    public interface IBaseItemsViewAdapter : IBaseViewAdapter
    {
		/// <summary>
		/// Raised to ask for an item's image.
		/// </summary>
		event System.EventHandler<QueryItemImageEntryEventArgs> QueryItemImageEntry;

		event System.EventHandler MouseCaptureChanged;

        event System.EventHandler<NativeMouseEventArgs> MouseDown;

        event System.EventHandler<NativeMouseEventArgs> MouseUp;

        event System.EventHandler<NativeMouseEventArgs> MouseDoubleClick;

        event System.EventHandler<NativeKeyEventArgs> KeyDown;

        event System.EventHandler<ItemRenamedEventArgs> RequestRename;

        /// <summary>
        /// Raised when the view starts a drag operation.
        /// </summary>
        event System.EventHandler<DoDragDropEventArgs> DoDragDrop;

		event System.EventHandler<SelectedItemsChangedEventArgs> SelectedItemsChanged;

		event System.EventHandler<FocusedItemChangedEventArgs> FocusedItemChanged;

		/// <summary>
		/// Raised to ask for the data of an item.
		/// </summary>
		event System.EventHandler<QueryItemDataEventArgs> QueryItemData;

        event System.EventHandler<QueryShowMenuEventArgs> QueryShowMenu;

        /// <summary>
        /// Raised to ask whether an item is shown; RefreshFilters applies the filter again.
        /// </summary>
        event System.EventHandler<QueryFilterItem> QueryFilterItem;

        event System.EventHandler ScaleFactorChanged;

        /// <summary>
        /// StartSorting and EndSorting bracket a sort; comparisons in between come through
        /// QueryCompareItemsResult.
        /// </summary>
        event System.EventHandler<StartSortingEventArgs> StartSorting;

        event System.EventHandler EndSorting;

        event System.EventHandler<QueryCompareItemsResultEventArgs> QueryCompareItemsResult;

        /// <summary>
        /// Converts the data object into a form the view accepts.
        /// </summary>
        System.Runtime.InteropServices.ComTypes.IDataObject ConvertTo(System.Runtime.InteropServices.ComTypes.IDataObject dataObject);

        SizeF ScaleFactor { get; }

        /// <summary>
        /// Pair with EnableSort; passing true for resort sorts again on enable.
        /// </summary>
        void DisableSort();
        void EnableSort(bool resort);

		/// <summary>
		/// Pair each StartBatchUpdate with EndBatchUpdate.
		/// </summary>
		void StartBatchUpdate();

		void EndBatchUpdate();

		void UpdateItemImage(object item);

        /// <summary>
        /// Returns whether the rename started.
        /// </summary>
        bool ProcessRename(object item);

        /// <summary>
        /// The column provider describes the columns for the data source.
        /// </summary>
        void SetDataSource(object dataSource, IColumnInfoProvider columnsInfoProvider);

        void RefreshFilters();

        void SelectItems(IEnumerable<object> items);
		void UpdateIconSize(SIZE iconSize);
        IContextMenuPlatformProvider CreateContextMenuProvider(System.IServiceProvider serviceProvider);

        IDragDropHandler CreateDragDropHandler();

        IWindowPresenterProvider WindowPresenterProvider { get; }

        /// <summary>
        /// Some UI frameworks has asynchronous messages quque only, 
        /// but the library uses a lot of async operations and needs in synchronous UI.
        /// It's necessary to remove double messages for better UX (when posting the same message many times).
        /// We can use Dispatcher.CheckAccess for example - but in the case UI can freeze when posting a lot messages in a short time.
        /// </summary>
        void DoPostponedAction<TArg>(System.Action<TArg> action, TArg arg);
    }
}
