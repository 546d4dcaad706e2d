/*
 * Converts a line width in document model units to a screen pixel thickness.
 */
using CYMENEX.Drawing;

using CYMENEX.SyvoRia.Model;
using System;

namespace CYMENEX.SyvoRia.Model {
	public static class ChartPropertiesCalculator {
		#region DocumentModelUnit and screen pixels conversion
		/// <summary>
		/// Rounds at the converter's screen DPI and never returns less than 1, so a width that
		/// rounds to 0 pixels is still drawn 1 pixel thick.
		/// </summary>
		public static int GetLineThickness(CYMENEX.Office.DocumentModelUnitConverter unitConverter, int widthInModelUnits) {
			return Math.Max(1, unitConverter.RoundModelUnitsToPixels(widthInModelUnits, unitConverter.ScreenDpi));
		}
		#endregion
	}
}
