/*
 * Builds a TableColumn for the builder's active table during spreadsheet import. Subclasses supply
 * the caption and totals text, and fill in the remaining properties through
 * AssignTableColumnInfoProperties. CreateTableColumnInfo first makes the caption unique within the
 * table and logs a warning if it had to rename it, then hands the new column to the subclass.
 * Shared helpers pick a totals-row label and attach a cell style to one column element by
 * registering a cell format in the document cache and setting that element's apply flag.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
    using CYMENEX.Office.Services;
    using CYMENEX.SyvoRia.Localization;
    using CYMENEX.SyvoRia.Model;
    using CYMENEX.SyvoRia.Import.Xlsb;
    using CYMENEX.Utils;
    using CYMENEX.SyvoRia.Internal;

    public abstract class TableColumnInfoBase {
        int columnsCount;
        public abstract string CaptionName { get; set; }
        public abstract string TotalString { get; set; }
        public bool ShownTotalRow { get; set; }
        public bool HasTotalsRow { get; set; }
        protected internal virtual TableColumn CreateTableColumnInfo(IContentBuilder contentBuilder) {
            Table table = contentBuilder.ActiveTable;
            string caption = this.CaptionName;
            TableColumn result;
            if(!string.IsNullOrEmpty(caption)) {
                string uniqueCaption = GetUniqueColumnCaption(table, caption);
                result = new TableColumn(table, uniqueCaption);
                // A warning is logged only when a clash forced a new name; a null or empty caption
                // skips naming entirely and uses the unnamed constructor.
                if(caption != uniqueCaption) {
                    string message = string.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.Msg_TableColumnNameChanged),
                        caption, table.Name, uniqueCaption);
                    contentBuilder.LogMessage(LogCategory.Warning, message);
                }
            } else
                result = new TableColumn(table);
            // Runs last, once the column already belongs to the table under its final name.
            AssignTableColumnInfoProperties(result, contentBuilder);
            return result;
        }
        protected abstract void AssignTableColumnInfoProperties(TableColumn result, IContentBuilder contentBuilder);
        public int ColumnsCount {
            get { return columnsCount;} set {
                columnsCount =value;
            }
        }
        public static string GetUniqueColumnCaption(Table table, string caption) {
            if(IsUniqueColumnCaption(table, caption))
                return caption;
            // Suffixes start at 2: if "Amount" is taken, "Amount2" is tried, then "Amount3", until
            // no existing column name matches exactly (ordinal, case-sensitive ==).
            int number = 2;
            string uniqueCaption = caption + number;
            while(!IsUniqueColumnCaption(table, uniqueCaption)) {
                number++;
                uniqueCaption = caption + number;
            }
            return uniqueCaption;
        }
        /// <summary>
        /// An explicit TotalString always wins. Otherwise only the first column of a table with
        /// more than one column and ShownTotalRow set gets a label; every other case yields an
        /// empty string.
        /// </summary>
        protected string GetTotalsRowLabel(bool isFirstColumn, CellRange tableRange, IContentBuilder contentBuilder) {
            string function = TotalString;
            if(!string.IsNullOrEmpty(function))
                return function;
            if(isFirstColumn && ColumnsCount > 1 && ShownTotalRow)
                return GetFirstColumnTotalsRowLabel(tableRange, contentBuilder);
            return string.Empty;
        }
        protected int GetCellFormatIndex(CellStyleBase cellStyle) {
            DocumentModel documentModel = cellStyle.DocumentModel;
            CellFormat format = new CellFormat(documentModel);
            format.Style = cellStyle;
            // Each call creates a new CellFormat carrying just the style and returns the cache
            // index that AddItem reports.
            return documentModel.Cache.CellFormatCache.AddItem(format);
        }
        protected void AssignCellStyle(TableColumn info, XlsContentBuilder contentBuilder, string name, int elementIndex) {
            CellStyleBase cellStyle = contentBuilder.StyleSheet.CellStyles.GetCellStyleByName(name);
            this.AssignCellStyleCore(info, cellStyle, elementIndex);
        }
        protected void AssignCellStyle(TableColumn info, XlsContentBuilder contentBuilder, int cellStyleId, int elementIndex) {
            XlsImportStyleSheet styleSheet = contentBuilder.StyleSheet;
            // The incoming id is mapped through XFCellStyleIndexTable to a position in CellStyles
            // rather than used directly.
            int xfIndex = styleSheet.XFCellStyleIndexTable[cellStyleId];
            CellStyleBase cellStyle = styleSheet.CellStyles[xfIndex];
            this.AssignCellStyleCore(info, cellStyle, elementIndex);
        }
        void AssignCellStyleCore(TableColumn columnInfo, CellStyleBase cellStyle, int elementIndex) {
            int formatIndex = this.GetCellFormatIndex(cellStyle);
            columnInfo.AssignCellFormatIndex(elementIndex, formatIndex);
            this.AssignApplyFlagsInfo(columnInfo, elementIndex);
        }
        protected void AssignApplyFlagsInfo(TableColumn columnInfo, int elementIndex) {
            // Works on a clone and sets only this element's flag, so flags already set for other
            // elements survive when the packed value is stored back.
            TableCellStyleApplyFlagsInfo applyFlags = columnInfo.ApplyFlagsInfo.Clone();
            applyFlags.SetApplyCellStyle(elementIndex, true);
            columnInfo.AssignApplyFlagsIndex(applyFlags.PackedValues);
        }
        string GetFirstColumnTotalsRowLabel(CellRange tableRange, IContentBuilder contentBuilder) {
            // When the table has a totals row, the label is the display text of the cell at its
            // bottom-left corner, or empty if that cell is missing; otherwise the localized sum
            // caption is used.
            if(HasTotalsRow) {
                ICell cell = contentBuilder.CurrentWorksheet.TryGetCell(tableRange.LeftColumnIndex, tableRange.BottomRowIndex);
                return cell != null ? cell.DisplayText : string.Empty;
            }
            return SyvoRiaLocalizer.GetString(SyvoRiaStringId.Caption_Subtotal_SumName);
        }
        static bool IsUniqueColumnCaption(Table table, string caption) {
            foreach(TableColumn column in table.Columns) {
                if(column.Name == caption)
                    return false;
            }
            return true;
        }
    }
}
