/*
 * Event arguments raised when grid sorting starts, passing the read-only list of column and
 * sort-order pairs straight to the generic base.
 */
using System.Collections.Generic;
using CYMENEX.Data;
using CYMENEX.XtraGrid.Columns;

namespace CYMENEX.XtraDialogs.Adapters
{

    public sealed class GridControlAdapterStartSortingEventArgs : AdapterStartSortingEventArgs<GridColumn, ColumnSortOrder, GridControlAdapterSortColumnInfo>
    {

        public GridControlAdapterStartSortingEventArgs(IReadOnlyList<GridControlAdapterSortColumnInfo> columnsSortInfo) : base(columnsSortInfo)
        {

        }
    }
}
