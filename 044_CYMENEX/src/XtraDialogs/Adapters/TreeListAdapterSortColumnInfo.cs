/*
 * Pairs a tree list column with a Windows Forms SortOrder by closing the generic base over those
 * types; it adds no members.
 */
using CYMENEX.XtraTreeList.Columns;

using System.Windows.Forms;

namespace CYMENEX.XtraDialogs.Adapters
{
    public sealed class TreeListAdapterSortColumnInfo : AdapterSortColumnInfo<TreeListColumn, SortOrder>
    {
        public TreeListAdapterSortColumnInfo(TreeListColumn column, SortOrder sortOrder) : base(column, sortOrder)
        { }
    }
}
