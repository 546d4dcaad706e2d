/*
 * Holds, for one layout cell, indices into a worksheet's ConditionalFormattings list for an icon
 * set and a data bar, plus a show-values flag. An index of -1 means none. The Get methods resolve
 * an index against the sheet passed in and downcast it, returning null when the index is negative
 * or the entry is of another type.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.TileLayout {
    public class LayoutCellConditionalFormattingsInfo {
        #region Fields
        bool showValues;
        int iconSetIndex = -1;
        int dataBarIndex = -1;
        #endregion
        public LayoutCellConditionalFormattingsInfo(int iconSetIndex, int dataBarIndex, bool showValues) {
            this.iconSetIndex = iconSetIndex;
            this.dataBarIndex = dataBarIndex;
            this.showValues = showValues;
        }
        #region Properties
        public bool ShowValues { get { return showValues; } }
        public bool HasIconSet { get { return iconSetIndex >= 0; } }
        public bool HasDataBar { get { return dataBarIndex >= 0; } }
        /// <summary>
        /// An icon indent is reported only when an icon set exists and values are also shown beside
        /// it.
        /// </summary>
        public bool HasIconSetIndent { get { return HasIconSet && ShowValues; } }
        #endregion
        public IconSetConditionalFormatting GetIconSet(Worksheet sheet) {
            return GetCFCore(sheet, iconSetIndex) as IconSetConditionalFormatting;
        }
        public DataBarConditionalFormatting GetDataBar(Worksheet sheet) {
            return GetCFCore(sheet, dataBarIndex) as DataBarConditionalFormatting;
        }
        ConditionalFormatting GetCFCore(Worksheet sheet, int index) {
            return index >= 0 ? sheet.ConditionalFormattings[index] : null;
        }
        /// <summary>
        /// Both setters write the one shared showValues flag, so whichever of SetIconSetCF or
        /// SetDataBarCF runs last decides it.
        /// </summary>
        internal void SetIconSetCF(int index, bool showValue) {
            this.iconSetIndex = index;
            this.showValues = showValue;
        }
        internal void SetDataBarCF(int index, bool showValue) {
            this.dataBarIndex = index;
            this.showValues = showValue;
        }
    }
}
