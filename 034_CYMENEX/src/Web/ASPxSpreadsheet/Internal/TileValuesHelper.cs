/*
 * Collects per-cell data for a page. Values and editing texts are both gathered by walking the
 * simple text boxes and then the complex ones. Each result is stored under a "column|row" key. A
 * later box overwrites an earlier one at the same position, so complex boxes win.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.Spreadsheet;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public static class TileValuesHelper {
        public static Hashtable GetValues(Page page) { 
            Hashtable hash = new Hashtable();
            ProcessBoxes(page.Boxes, page, hash, GetCellValue);
            ProcessBoxes(page.ComplexBoxes, page, hash, GetCellValue);
            return hash;
        }
        public static Hashtable GetEditingTexts(Page page) {
            Hashtable hash = new Hashtable();
            ProcessBoxes(page.Boxes, page, hash, GetCellEditingText);
            ProcessBoxes(page.ComplexBoxes, page, hash, GetCellEditingText);
            return hash;
        }
        static void ProcessBoxes(IEnumerable<CellTextBoxBase> textBoxes, Page page, Hashtable hash, Func<ICell, object> getCellValueMethod) {
            foreach (CellTextBoxBase textBox in textBoxes) {
                CellPosition cellPosition = textBox.GetCellPosition(page);
                ICell cell = null;
                // A box without a cell passes null: GetCellValue turns it into an entry with the
                // Empty type, and GetCellEditingText skips it.
                if (textBox.HasCell)
                    cell = page.Sheet[cellPosition];
                object value = getCellValueMethod(cell);
                if (value != null)
                    hash[string.Format("{0}|{1}", cellPosition.Column, cellPosition.Row)] = value;
            }
        }
        static object GetCellValue(ICell cell) {
            CellValueInfo val = new CellValueInfo(cell);
            return val.GetNonDefaultProperties();
        }
        static object GetCellEditingText(ICell cell) {
            if (cell != null) {
                string cellText = CellInplaceEditorHelper.CalculateEditorText(null, cell);
                // Editing text is sent only when it differs from the displayed text.
                if (!string.Equals(cellText, cell.Text)) 
                    return cellText;
            }
            return null;
        }
    }
    [Serializable]
    public class CellValueInfo {
        public string Text { get; private set; }
        public string Type { get; private set; }
        public string Value { get; private set; }
        public CellValueInfo() {
            Type = VariantValueType.Empty.ToString();
        }
        public CellValueInfo(ICell cell) : this() {
            if(cell == null)
                return;
            Type = cell.Value.Type.ToString();
            Text = cell.Text;
            WorkbookDataContext context = cell.DocumentModel.DataContext;
            // Value is formatted with the invariant culture and takes the date-time display check
            // into account, so it can differ from the displayed Text.
            this.Value = new CellValue(cell.Value, context.IsDisplayedAsDateTime(cell), context).ToString(CultureInfo.InvariantCulture);
        }
        public Hashtable GetNonDefaultProperties() {
            Hashtable obj = new Hashtable();
            obj["VT"] = Type;
            obj["T"] = Text;
            // VT and T are always present, with T possibly null; V is added only when it is
            // non-empty and differs from T.
            if (!string.IsNullOrEmpty(Value) && Value != Text)
                obj["V"] = Value;
            return obj;
        }
    }
}
