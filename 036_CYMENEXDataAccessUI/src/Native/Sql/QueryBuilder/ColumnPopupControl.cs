/*
 * Drop-down list of column lookup items whose Value property maps a ColumnDataItem to the focused,
 * selected grid row and back. Reading Value returns the ColumnData of the current row, or null
 * when there is none. Writing it looks for the row whose Column and Table both match a Column-kind
 * item, then focuses and selects it; otherwise it focuses the first row and selects nothing.
 */
using CYMENEX.Data.Extensions;
using CYMENEX.DataAccess.Native.Sql.QueryBuilder;
using CYMENEX.Utils;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.Grid;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder
{
    class ColumnPopupControl : ColumnPopupControlBase<ColumnLookUpDataItem>
    {
        public ColumnPopupControl(IList<ColumnLookUpDataItem> data)
            : base(data)
        {
        }

        public ColumnDataItem? Value
        {
            get
            {
                if(CurrentRowIndex < 0)
                    return null;
                else
                    return Data[CurrentRowIndex].ColumnData;
            }
            set
            {
                // Only Column-kind items are matched; null and other kinds set the index to -1.
                if (value != null && value.Value.ColumnKind == ColumnDataItem.Kind.Column)
                {
                    CurrentRowIndex = Data.FindIndex(d => d.Column == value.Value.Column && d.Table == value.Value.Table);
                }
                else
                {
                    CurrentRowIndex = -1;
                }

                // Clearing first leaves at most the one row selected below.
                View.ClearSelection();

                if (CurrentRowIndex < 0)
                    View.FocusedRowHandle = 0;
                else
                {
                    int rowHandle = View.GetRowHandle(CurrentRowIndex);
                    View.FocusedRowHandle = rowHandle;
                    View.SelectRow(rowHandle);
                }
            }
        }
    }
}
