/*
 * List-style items view: sets the view mode and the actual item, and brackets data-source
 * calculation with start and end calls.
 */
using System;
using CYMENEX.Dialogs.Core.ContextMenu;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Services;
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.Controllers
{
    public interface IListViewAdapter : IBaseItemsViewAdapter
    {
        void UpdateViewMode(ViewMode mode);

        void RefreshDataSource();

        void SetActualItem(object item);

        void OnStartDataSourceCalculation();

        void OnEndDataSourceCalculation();

        /// <summary>
        /// Raised for filtering an item by its index.
        /// </summary>
        event EventHandler<QueryFilterItemByIndex> QueryFilterItemByIndex;

        event EventHandler ItemsSourcesUpdated;
    }
}
