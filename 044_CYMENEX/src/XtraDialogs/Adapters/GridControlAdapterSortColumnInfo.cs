/*
 * Binds the generic sort-column info to grid columns and their sort order, and adds no behavior of
 * its own.
 */
using CYMENEX.Data;
using CYMENEX.XtraGrid.Columns;

namespace CYMENEX.XtraDialogs.Adapters
{

    public sealed class GridControlAdapterSortColumnInfo : AdapterSortColumnInfo<GridColumn, ColumnSortOrder>
    {

        public GridControlAdapterSortColumnInfo(GridColumn column, ColumnSortOrder sortOrder) : base(column, sortOrder)
        {

        }
    }
}
