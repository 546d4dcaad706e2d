/*
 * Builds the tables and dictionaries that a web Format Cells dialog receives for its number tab,
 * on top of the shared FormatCellsViewModel. Every sample comes from GetSample, which formats the
 * active cell's value with the number format the view model holds at that moment. To show each
 * alternative, the table builders temporarily change view-model state (the selected index, the
 * thousands-separator flag or the decimal places), take one sample per setting, and then restore
 * the saved value. GetActiveCategorySample is the top-level entry and puts these pieces under the
 * current category's key.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Printing.Native;
using CYMENEX.Web;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.Web.ASPxSpreadsheet.Internal.JSONTypes;
using CYMENEX.Web.ASPxSpreadsheet.Localization;
using CYMENEX.Web.Internal;
using CYMENEX.Web.Internal.JSONData;
using CYMENEX.Web.Internal.JSONTypes;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Internal.NumberConverters;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Native;
using CYMENEX.SyvoRia.Export.DataProviders;
namespace CYMENEX.Web.ASPxSpreadsheet.Internal.Commands {
    public class FormatCellsNumberFormatWebViewModel : FormatCellsViewModel {
        /// <summary>
        /// Exclusive bound for the decimal-places sweep in GetNumberFormatSampleBase, so samples
        /// are taken for 0 through 29 places.
        /// </summary>
        public static int maxDecimalPlaces = 30;
        public FormatCellsNumberFormatWebViewModel(FormatCellsModel model) : base(model) { }
        public bool IsCustomFormat() {
            return (this.NumberFormatViewModel.NumberCategory == FormatNumberCategory.Custom);
        }
        /// <summary>
        /// The Custom category keeps its own selection index, so reads and writes go to
        /// SelectedCustomIndex there and to SelectedTypeIndex otherwise.
        /// </summary>
        public int GetSelectedTypeIndex() {
            if (!this.IsCustomFormat())
                return this.NumberFormatViewModel.SelectedTypeIndex;
            return this.NumberFormatViewModel.SelectedCustomIndex;
        }
        public int SetSelectedTypeIndex(int value) {
            if (!this.IsCustomFormat())
                return this.NumberFormatViewModel.SelectedTypeIndex = value;
            return this.NumberFormatViewModel.SelectedCustomIndex = value;
        }
        public string GetCategoryDescription() {
            if (!this.IsCustomFormat())
                return this.NumberFormatViewModel.CategoryDescription;
            return ASPxSpreadsheetLocalizer.GetString(ASPxSpreadsheetStringId.FormatCells_CustomFormatDescription); 
        }
        public Dictionary<string, object> GetSample() {
            // The result depends on whatever state callers set on the view model just before this
            // call. The casts require the inner control to be an InnerSpreadsheetDocumentServer.
            NumberFormatResult sample = this.NumberFormatViewModel.NumberFormat.Format(((CYMENEX.Spreadsheet.CellRange)this.Control.InnerControl.ActiveApiCell).Value.ModelVariantValue, ((InnerSpreadsheetDocumentServer)this.Control.InnerControl).DocumentModel.DataContext);
            var dic = new Dictionary<string, object>();
            dic["C"] = ColorUtils.FormatRGBAColor(sample.Color);
            dic["T"] = sample.Text;
            return dic;
        }
        public List<NumberSampleFormatJSON> GetNumberFormatCaptions() {
            var list = new List<NumberSampleFormatJSON>();
            foreach (var item in this.NumberFormatViewModel.FormatCaptions) {
                list.Add(new NumberSampleFormatJSON(ColorUtils.FormatRGBAColor(item.Color), item.Text));
            }
            return list;
        }
        public Hashtable GetNumberTypesFormatCaptions() {
            var table = new Hashtable();
            var list = this.NumberFormatViewModel.FormatCaptions;
            // The selection is saved here and restored after the loop, because each pass
            // overwrites it. For three captions the keys are "00", "01" and "02".
            int index = this.GetSelectedTypeIndex();
            for (int i = 0; i < list.Count; i++) {
                var info = new Hashtable();
                info["T"] = list[i].Text;
                this.SetSelectedTypeIndex(i);
                info["S"] = this.GetSample();
                table[i.ToString("00")] = info;
            }
            this.SetSelectedTypeIndex(index);
            return table;
        }
        public Hashtable GetActiveCategorySample() {
            var categoryTable = new Hashtable();
            var infoTable = new Hashtable();
            int category = (int)this.NumberFormatViewModel.NumberCategory;

            // "SL" is added on its own condition, but only the first visible control in the chain
            // below contributes, so a category gets at most one of "FT", "CT" or "NNF".
            if (NumberFormatViewModel.NumberDecimalControlVisible)
                infoTable.Add("SL", GetNumberFormatSample());
            if (this.NumberFormatViewModel.NumberTypeControlVisible)
                infoTable["FT"] = this.GetNumberTypesFormatCaptions();
            else if (this.NumberFormatViewModel.NumberCustomControlVisible)
                infoTable["CT"] = this.GetNumberTypesFormatCaptions();
            else if (this.NumberFormatViewModel.NegativeNumbersVisible)
                infoTable["NNF"] = this.GetNumberFormatCaptions();
            // Keys the result by the category's enum value as two digits, so a value of 4 becomes
            // "04".
            categoryTable[category.ToString("00")] = infoTable;
            return categoryTable;
        }
        public Hashtable GetNumberFormatSample() {
            var table = new Hashtable();
            // Key "0" holds samples without the thousands separator and "1" holds samples with it.
            // The user's own setting is saved first and restored at the end.
            bool useThousands = this.NumberFormatViewModel.UseThousandSeparator;
            this.NumberFormatViewModel.UseThousandSeparator = false;
            table.Add("0", this.GetNumberFormatSampleBase());
            this.NumberFormatViewModel.UseThousandSeparator = true;
            table.Add("1", this.GetNumberFormatSampleBase());
            this.NumberFormatViewModel.UseThousandSeparator = useThousands;
            return table;
        }
        public Hashtable GetNumberFormatSampleBase() {
            var table = new Hashtable();
            Dictionary<string, object> info = null;
            int decimalPlaces = this.NumberFormatViewModel.DecimalPlaces;

            for (int i = 0; i < FormatCellsNumberFormatWebViewModel.maxDecimalPlaces; i++) {
                this.NumberFormatViewModel.DecimalPlaces = i;
                var sample = this.GetSample();
                // While only the zero-places sample is in the table, a later sample is skipped if
                // both its C and T entries match that sample; Union keeps distinct key/value
                // pairs, so the count stays at info.Count only on a full match. For example, if 1
                // and 2 places render like 0 but 3 differs, the keys are "0", "3", "4" and onward.
                if(table.Count == 1 && info != null && info.Union(sample).Count() == info.Count) continue;
                table[i.ToString()] = sample;
                if (i == 0) info = sample;
            }
            this.NumberFormatViewModel.DecimalPlaces = decimalPlaces;
            return table;
        }
    }
}
