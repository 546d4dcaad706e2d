/*
 * Extension helpers for Infragistics UltraGrid. They add and configure a boolean checkbox column
 * keyed "CHECKED", and show or hide columns by a schema of key-to-caption pairs. They also size
 * columns to their content, stack a band's columns vertically, find the row under a point, build a
 * link label with image buttons, and collect the rows whose checkbox is set. Call order matters:
 * ApplyVisualSchema hides every column not named in the schema, including "CHECKED", and
 * overwrites the position that AddCheckedColumn gave it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.Misc;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinEditors;
using Allabex.Core.ResourceProvider;
using System.Drawing;

namespace Allabex.Smeta.WinViews.Utils
{
    public static class GridUtils2
    {
        #region Checked Column

        /// <summary>
        /// Targets the first band (index 0).
        /// </summary>
        public static void AddCheckedColumn(this UltraGrid grid)
        {
            AddCheckedColumn(grid, 0);
        }

        /// <summary>
        /// Does nothing when bandIndex is past the last band. Otherwise it reuses an existing
        /// "CHECKED" column or adds one, so repeated calls never create a duplicate.
        /// </summary>
        public static void AddCheckedColumn(this UltraGrid grid, int bandIndex)
        {
            if (grid.DisplayLayout.Bands.Count <= bandIndex) return;

            UltraGridBand band = grid.DisplayLayout.Bands[bandIndex];

            if (band == null) return;

            UltraGridColumn checkColumn = band.Columns.Exists("CHECKED") ? band.Columns["CHECKED"] : band.Columns.Add("CHECKED");

            checkColumn.Header.Caption = checkColumn.Header.Caption != "" ? checkColumn.Header.Caption : string.Empty;

            checkColumn.Style = ColumnStyle.CheckBox;
            checkColumn.CellClickAction = CellClickAction.Edit;
            checkColumn.CellActivation = Activation.AllowEdit;
            checkColumn.Width = 30;
            // Only an unbound column is given the bool type; a bound column keeps the type
            // supplied by its data source.
            if (!checkColumn.IsBound)
            {
                checkColumn.DataType = typeof(bool);
            }
            checkColumn.AllowRowFiltering = DefaultableBoolean.False;
            // A locked width also stops AutoSizeColumnsByTextLength from resizing this column,
            // because that method skips locked-width columns.
            checkColumn.LockedWidth = true;
            checkColumn.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
            checkColumn.Header.FixedHeaderIndicator = FixedHeaderIndicator.Button;
            // Position 0 puts the checkbox column first, until ApplyVisualSchema reassigns
            // positions.
            checkColumn.Header.VisiblePosition = 0;
        }

        private delegate void ColumnDelegate(UltraGridColumn column);

        private static void grid_BeforeSortChange(object sender, BeforeSortChangeEventArgs e)
        {
            if (e.Band.SortedColumns.Count != e.SortedColumns.Count) return;

            var columns =
                from column in e.SortedColumns.Cast<UltraGridColumn>()
                where column.SortIndicator == SortIndicator.Ascending
                from originalColumn in e.Band.SortedColumns.Cast<UltraGridColumn>()
                let columnPair = new { column, originalColumn }
                where columnPair.originalColumn.Key == columnPair.column.Key
                where columnPair.originalColumn.SortIndicator == SortIndicator.Descending
                select columnPair.originalColumn;
            foreach (var column in columns)
            {
                e.Cancel = true;
                ((UltraGrid)sender).BeginInvoke(new ColumnDelegate(UnsortColumn), column);
            }
        }

        private static void UnsortColumn(UltraGridColumn column)
        {
            column.SortIndicator = SortIndicator.None;
            column.Band.SortedColumns.RefreshSort(true);
        }

        #endregion

        #region Visual Schema

        public static void ApplyVisualSchema(this UltraGrid grid, Dictionary<string, string> visualSchema)
        {
            ApplyVisualSchema(grid.DisplayLayout, visualSchema, 0);
        }

        /// <summary>
        /// Does nothing for a null schema. Otherwise it first hides every column in the band and
        /// removes it from the column chooser. Then it shows only the columns whose keys are in the
        /// schema, with the value as caption. Schema keys with no matching column are skipped.
        /// bandIndex must name an existing band.
        /// </summary>
        public static void ApplyVisualSchema(this UltraGridLayout layout, Dictionary<string, string> visualSchema, int bandIndex)
        {
            if (visualSchema == null) return;

            ColumnsCollection columns = layout.Bands[bandIndex].Columns;
            foreach (UltraGridColumn column in columns)
            {
                column.Hidden = true;
                column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
            }

            foreach (var item in visualSchema)
            {
                if (columns.Exists(item.Key))
                {
                    UltraGridColumn column = columns[item.Key];

                    column.Hidden = false;
                    column.Header.Caption = visualSchema[item.Key];

                    // The case-insensitive check keeps the checkbox column out of the column
                    // chooser even when the schema shows it.
                    if (column.Key.ToUpper() != "CHECKED")
                        column.ExcludeFromColumnChooser = ExcludeFromColumnChooser.False;

                    // The position is the key's index among all schema keys, including keys
                    // skipped for having no column. For example, a schema A, X, B where X has no
                    // column gives A position 0 and B position 2.
                    column.Header.VisiblePosition = visualSchema.Keys.ToList().IndexOf(item.Key);
                }
            }
        } 
        #endregion

        #region Size

        public static void AutoSizeColumnsByTextLength(UltraGrid grid)
        {
            AutoSizeColumnsByTextLength(grid, true);
        }

        /// <summary>
        /// Under Default or Free column sizing only band 0 is sized, using the caller's
        /// includeHeader. Under any other setting every band is sized and the argument is ignored:
        /// headers are counted for child bands but not for band 0.
        /// </summary>
        public static void AutoSizeColumnsByTextLength(UltraGrid grid, bool includeHeader)
        {
            if ((grid.DisplayLayout.Override.AllowColSizing == AllowColSizing.Default) ||
                (grid.DisplayLayout.Override.AllowColSizing == AllowColSizing.Free))
            {
                AutoSizeColumnsByTextLength(grid.DisplayLayout.Bands[0], includeHeader);
            }
            else
            {
                foreach (UltraGridBand band in grid.DisplayLayout.Bands)
                {
                    AutoSizeColumnsByTextLength(band, (band.Index != 0));
                }
            }
        }

        public static void AutoSizeColumnsByTextLength(UltraGridBand band, bool includeHeader)
        {
            AutoSizeColumnsByTextLength(band, includeHeader, false);
        }

        public static void AutoSizeColumnsByTextLength(UltraGridBand band, bool includeHeader, bool allRows)
        {
            // Hidden and locked-width columns keep their width. Widths are measured over the
            // visible rows unless allRows is true.
            foreach (UltraGridColumn column in band.Columns.Cast<UltraGridColumn>().Where(column => !column.Hidden && !column.LockedWidth))
            {
                column.Width =
                    column.CalculateAutoResizeWidth(
                        allRows ? PerformAutoSizeType.AllRows : PerformAutoSizeType.VisibleRows, includeHeader);
            }
        }

        #endregion

        #region Rows Layout

        /// <summary>
        /// Switches band 0 to a group row layout and stacks the columns top to bottom in collection
        /// order. Each column sits in layout row j at x 0, spans two cells across and has a
        /// one-cell label.
        /// </summary>
        public static void VerticalColumns(this UltraGrid grid)
        {
            UltraGridBand band = grid.DisplayLayout.Bands[0];

            band.RowLayoutStyle = RowLayoutStyle.GroupLayout;
            band.RowLayoutLabelStyle = RowLayoutLabelStyle.WithCellData;
            band.RowLayoutLabelPosition = LabelPosition.LabelOnly;

            ColumnsCollection columns = band.Columns;
            // Every column, including the last, gets a layout position.
            for (int j = 0; j < columns.Count; j++)
            {
                columns[j].RowLayoutColumnInfo.OriginX = 0;
                columns[j].RowLayoutColumnInfo.OriginY = j;
                columns[j].RowLayoutColumnInfo.LabelSpan = 1;
                columns[j].RowLayoutColumnInfo.SpanX = 2;
                columns[j].RowLayoutColumnInfo.SpanY = 1;
            }
        }

        #endregion

        /// <summary>
        /// Returns null when the point hits no UI element, or hits one with no cell context, such
        /// as a header or empty space.
        /// </summary>
        public static UltraGridRow GetRowByPoint(this UltraGrid grid, Point mousePoint)
        {
            UIElement element = grid.DisplayLayout.UIElement.ElementFromPoint(mousePoint);
            UltraGridRow row = null;
            if (element != null)
            {
                UltraGridCell cell = element.GetContext(typeof(UltraGridCell)) as UltraGridCell;
                if (cell != null)
                    row = cell.Row;
            }
            return row;
        }

        /// <summary>
        /// Applies the same checkbox settings as AddCheckedColumn, but with the caller's width, and
        /// also allows row summaries. It leaves the data type, caption and position unchanged.
        /// </summary>
        public static void SetParamCheckedColumn(this UltraGridColumn checkedColumn, int width)
        {
            checkedColumn.Style = ColumnStyle.CheckBox;
            checkedColumn.CellClickAction = CellClickAction.Edit;
            checkedColumn.CellActivation = Activation.AllowEdit;
            checkedColumn.Width = width;
            checkedColumn.AllowRowFiltering = DefaultableBoolean.False;
            checkedColumn.LockedWidth = true;
            checkedColumn.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
            checkedColumn.Header.FixedHeaderIndicator = FixedHeaderIndicator.Button;
            checkedColumn.AllowRowSummaries = AllowRowSummaries.True;
        }

        /// <summary>
        /// A null array adds no buttons on that side. Each name becomes an upper-case button key
        /// and loads its image under the lower-case name, so "Add" gives key "ADD" and image "add".
        /// Buttons keep the array's order.
        /// </summary>
        public static UltraFormattedLinkLabel GetButtons(string[] leftButtons, string[] rightButtons)
        {
            UltraFormattedLinkLabel buttons = new UltraFormattedLinkLabel();

            if (leftButtons != null)
            {
                foreach (string leftButton in leftButtons)
                {
                    buttons.ButtonsLeft.Add(new EditorButton(leftButton.ToUpper()) {Appearance =
                    new Appearance() {Image = ResourceProvider.LoadImage(leftButton.ToLower(), null)}});
                }
            }

            if (rightButtons != null)
            {
                foreach (string rightButton in rightButtons)
                {
                    buttons.ButtonsRight.Add(new EditorButton(rightButton.ToUpper()) {Appearance =
                    new Appearance() {Image = ResourceProvider.LoadImage(rightButton.ToLower(), null)}});
                }
            }

            return buttons;
        }

        /// <summary>
        /// рекурсивный подсчёт включённых чек-боксов
        /// </summary>
        public static List<UltraGridRow> GetCheckedChildRows(this UltraGrid grid, string column, bool includeActiveRow, int bandIndex)
        {
            // When the band has no such column, columnChecked stays null and the filter below
            // keeps no rows.
            UltraGridColumn columnChecked = grid.DisplayLayout.Bands[bandIndex].Columns.Exists(column)
                ? grid.DisplayLayout.Bands[bandIndex].Columns[column]
                : null;
            var checkedRows = new List<UltraGridRow>();
            // Commits pending cell edits, so a checkbox that was just clicked is seen with its new
            // value.
            grid.UpdateData();
            foreach (UltraGridRow row in grid.Rows)
            {
                // Flattens each top-level row together with its descendants into one list.
                checkedRows.AddRange(Allabex.Core.WinViews.Utils.GridUtils.GetAllChildRows(row));
            }
            // Keeps only rows that are in the requested band, not hidden, not disabled, contain
            // the column and have a true checked value.
            List<UltraGridRow> rows = checkedRows.ToArray().Where(
                row => columnChecked != null && row.Cells.IndexOf(columnChecked.Key) >= 0
                && !row.Hidden && row.Band.Index == bandIndex && row.Activation != Activation.Disabled && Allabex.Core.WinViews.Utils.GridUtils.GetCheckedValue(row, columnChecked)).ToList();
            // Falls back to the active row only when nothing is checked and includeActiveRow is
            // set.
            if (rows.Count == 0 & includeActiveRow)
            {
                // Side effect: with exactly one top-level row and no active row, that row becomes
                // the grid's active row.
                if (grid.ActiveRow == null && grid.Rows.Count == 1)
                {
                    grid.ActiveRow = grid.Rows[0];
                }

                UltraGridRow activeRow = grid.ActiveRow;
                // The active row is added only if it is an enabled data row; its band is not
                // compared with bandIndex.
                if (activeRow != null && ((activeRow.IsDataRow) && (activeRow.Activation != Activation.Disabled)))
                {
                    rows.Add(activeRow);
                }
            }


            return rows;
        }
    }
}
