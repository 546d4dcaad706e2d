/*
 * Converts between chart text field type names and ChartTextFieldType values in both directions.
 */
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	public static class ChartTextFieldTypeConverter {
		/// <summary>
		/// Names are matched ignoring case under the invariant culture, so "cellrange" and
		/// "CellRange" both give CellRange. Any name not in the list gives Unknown.
		/// </summary>
		public static ChartTextFieldType ConvertToChartTextFieldType(string fieldType) {
			if (fieldType.CompareInvariantCultureIgnoreCase("CELLRANGE") == 0) return ChartTextFieldType.CellRange;
			if (fieldType.CompareInvariantCultureIgnoreCase("SERIESNAME") == 0) return ChartTextFieldType.SeriesName;
			if (fieldType.CompareInvariantCultureIgnoreCase("CATEGORYNAME") == 0) return ChartTextFieldType.CategoryName;
			if (fieldType.CompareInvariantCultureIgnoreCase("VALUE") == 0) return ChartTextFieldType.Value;
			if (fieldType.CompareInvariantCultureIgnoreCase("XVALUE") == 0) return ChartTextFieldType.XValue;
			if (fieldType.CompareInvariantCultureIgnoreCase("YVALUE") == 0) return ChartTextFieldType.YValue;
			if (fieldType.CompareInvariantCultureIgnoreCase("PERCENTAGE") == 0) return ChartTextFieldType.Percentage;
			if (fieldType.CompareInvariantCultureIgnoreCase("BUBBLESIZE") == 0) return ChartTextFieldType.BubbleSize;
			return ChartTextFieldType.Unknown;
		}
		/// <summary>
		/// Writes the same upper-case names the reader accepts, so converting a known type to a
		/// name and back returns the original type.
		/// </summary>
		public static string ConvertToFieldType(ChartTextFieldType chartFieldType) {
			switch(chartFieldType) {
				case ChartTextFieldType.CellRange:
					return "CELLRANGE";
				case ChartTextFieldType.SeriesName:
					return "SERIESNAME";
				case ChartTextFieldType.CategoryName:
					return "CATEGORYNAME";
				case ChartTextFieldType.Value:
					return "VALUE";
				case ChartTextFieldType.XValue:
					return "XVALUE";
				case ChartTextFieldType.YValue:
					return "YVALUE";
				case ChartTextFieldType.Percentage:
					return "PERCENTAGE";
				case ChartTextFieldType.BubbleSize:
					return "BUBBLESIZE";
			}
			// Unknown, or any value without a case above, gives an empty string.
			return string.Empty;
		}
	}
}
