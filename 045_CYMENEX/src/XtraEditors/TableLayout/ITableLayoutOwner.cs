/*
 * Contract for a table layout owner: it holds the row, column and span definitions, a list of
 * selected cells and a settable edit-mode flag, and it exposes events for selection changes and
 * splitter drops.
 */
using System;
using System.Collections.Generic;
using CYMENEX.XtraEditors.Controls;
namespace CYMENEX.XtraEditors.TableLayout
{
    public interface ITableLayoutOwner
    {
        TableRowDefinitionCollection Rows { get; }
        TableColumnDefinitionCollection Columns { get; }
        TableSpanCollection Spans { get; }
        List<TableCell> SelectedCells { get; }
        bool IsTableEditMode { get; set; }
        event EventHandler SelectedChanged;
        event EventHandler SplitterDrop;
    }
}
