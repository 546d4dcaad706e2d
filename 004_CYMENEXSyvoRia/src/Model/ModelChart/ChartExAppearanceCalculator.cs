/*
 * Merges a series' model shape properties with the actual style resolved from a chart style entry.
 * It returns the merged properties together with a flag telling whether the style's fill and
 * outline colors are equal.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using System;

namespace CYMENEX.SyvoRia.Model.ModelChart {
	public static class ChartExAppearanceCalculator {
		public static Tuple<ShapeProperties, bool> GetActualShapeProperties(ChartExStyleEntry styleEntry, ShapeProperties modelProperties) {
			ChartExActualStyleInfo info = styleEntry.GetActualStyle();
			ChartExMergedActualStyleCalculator calculator = new ChartExMergedActualStyleCalculator(info);
			ShapeProperties mergedModelProperties = calculator.GetMergedShapeProperties(modelProperties);
			bool styleFillColorEqualsOutlineColor = calculator.StyleFillColorEqualsOutlineColor;
			return new Tuple<ShapeProperties, bool>(mergedModelProperties, styleFillColorEqualsOutlineColor);
		}
	}
}
