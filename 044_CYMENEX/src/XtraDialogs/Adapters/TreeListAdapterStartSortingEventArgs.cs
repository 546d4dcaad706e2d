/*
 * Event arguments that carry a read-only list of per-column sort info for a tree list. The class
 * only fixes the base class's three type parameters to the tree list column, SortOrder and
 * TreeListAdapterSortColumnInfo.
 */
using CYMENEX.XtraTreeList.Columns;

using System.Collections.Generic;
using System.Windows.Forms;

namespace CYMENEX.XtraDialogs.Adapters
{
    public sealed class TreeListAdapterStartSortingEventArgs
        : AdapterStartSortingEventArgs<
            TreeListColumn,
            SortOrder,
            TreeListAdapterSortColumnInfo>
    {
        public TreeListAdapterStartSortingEventArgs(IReadOnlyList<TreeListAdapterSortColumnInfo> columnsSortInfo)
            : base(columnsSortInfo)
        { }
    }
}
