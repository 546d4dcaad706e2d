/*
 * A popup list of ColumnLookUpDataItem rows whose Value maps the current row to and from a
 * ColumnDataItem.
 */
using System.Collections.Generic;
using CYMENEX.Data.Extensions;

namespace CYMENEX.DataAccess.UI.Native.DataFederation
{
    class ColumnPopupControl : Sql.QueryBuilder.ColumnPopupControlBase<ColumnLookUpDataItem>
    {
        public ColumnPopupControl(IList<ColumnLookUpDataItem> data) : base(data)
        {
        }
        public CYMENEX.DataAccess.Native.DataFederation.QueryBuilder.ColumnDataItem? Value
        {
            get
            {
                if (CurrentRowIndex < 0)
                    return null;

                return Data[CurrentRowIndex].ColumnData;
            }
            set
            {
                // Only plain Column values are searched, matched on both Column and Table. A null,
                // all-columns or row-count value gives -1, so the popup focuses row 0 with nothing
                // selected.
                CurrentRowIndex = value.HasValue && value.Value.ColumnKind == CYMENEX.DataAccess.Native.DataFederation.QueryBuilder.ColumnDataItem.Kind.Column
                    ? Data.FindIndex(d => d.Column == value.Value.Column && d.Table == value.Value.Table) : -1;

                View.ClearSelection();

                if (CurrentRowIndex < 0)
                    View.FocusedRowHandle = 0;
                else
                {
                    // CurrentRowIndex is a position in Data, so it is converted to the view's row
                    // handle before focusing and selecting.
                    var rowHandle = View.GetRowHandle(CurrentRowIndex);
                    View.FocusedRowHandle = rowHandle;
                    View.SelectRow(rowHandle);
                }

            }
        }
    }
}
