/*
 * Records which of a sheet's conditional formattings are painted for a cell, as indexes into its
 * ConditionalFormattings list, and whether values are shown. A negative index means none, so Empty
 * has neither an icon set nor a data bar.
 */
namespace CYMENEX.SyvoRia.Model {
	public struct PaintedConditionalFormattingsInfo {
		public static PaintedConditionalFormattingsInfo Empty = new PaintedConditionalFormattingsInfo(-1, -1, true);
		readonly int iconSetIndex;
		readonly int dataBarIndex;
		readonly bool showValues;
		public PaintedConditionalFormattingsInfo(int iconSetIndex, int dataBarIndex, bool showValues) {
			this.iconSetIndex = iconSetIndex;
			this.dataBarIndex = dataBarIndex;
			this.showValues = showValues;
		}
		public bool ShowValues { get { return showValues; } }
		public int IconSetIndex { get { return iconSetIndex; } }
		public int DataBarIndex { get { return dataBarIndex; } }
		public bool HasIconSet { get { return iconSetIndex >= 0; } }
		public bool HasDataBar { get { return dataBarIndex >= 0; } }
		public bool HasIconSetIndent { get { return HasIconSet && ShowValues; } }
		public IconSetConditionalFormatting GetIconSet(Worksheet sheet) {
			return GetCFCore(sheet, iconSetIndex) as IconSetConditionalFormatting;
		}
		public DataBarConditionalFormatting GetDataBar(Worksheet sheet) {
			return GetCFCore(sheet, dataBarIndex) as DataBarConditionalFormatting;
		}
		/// <summary>
		/// Returns null for a negative index. GetIconSet and GetDataBar also give null when the
		/// entry at that index is of another kind.
		/// </summary>
		ConditionalFormatting GetCFCore(Worksheet sheet, int index) {
			return index >= 0 ? sheet.ConditionalFormattings[index] : null;
		}
	}
}
