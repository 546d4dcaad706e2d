/*
 * Wraps a watermark font size as a list box item whose ToString shows it: 0 shows a localized
 * automatic caption and each other listed size shows its digits, read from one shared static
 * table.
 */
using System;
using CYMENEX.IxriVik.Localization;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Forms {
	#region FontSizeWatermarkListBoxItem
	public class FontSizeWatermarkListBoxItem {
		static readonly Dictionary<int, string> stringIdTable = CreateStringTable();
		readonly int fontSizeWatermarkItemSize;
		public FontSizeWatermarkListBoxItem(int fontSizeWatermarkItemCount) {
			fontSizeWatermarkItemSize = fontSizeWatermarkItemCount;
		}
		public int FontSizeWatermarkItemSize { get { return fontSizeWatermarkItemSize; } }
		string String {
			// A size missing from the table, such as 50, throws KeyNotFoundException here, so
			// callers must pass only the keys added below.
			get { return stringIdTable[FontSizeWatermarkItemSize]; } 
		}
		static Dictionary<int, string> CreateStringTable() {
			Dictionary<int, string> result = new Dictionary<int, string>();
			// The caption is fetched once, when the static table is built, not at each ToString.
			result.Add(0, IxriVikLocalizer.GetString(IxriVikStringId.Caption_WatermarkFontSizeAuto));
			result.Add(36, "36");
			result.Add(40, "40");
			result.Add(44, "44");
			result.Add(48, "48");
			result.Add(54, "54");
			result.Add(60, "60");
			result.Add(66, "66");
			result.Add(72, "72");
			result.Add(80, "80");
			result.Add(90, "90");
			result.Add(96, "96");
			result.Add(105, "105");
			result.Add(120, "120");
			result.Add(144, "144");
			return result;
		}
		public override string ToString() {
			return String;
		}
	}
	#endregion
}
