/*
 * Defines the font size range 1.0 to 409.55 and rejects values outside it with a localized
 * message.
 */
using System;
using System.Text;
using CYMENEX.Office.Localization;

namespace CYMENEX.SyvoRia.Utils {
	public static class XlLimits {
		public const double MinFontSize = 1.0;
		public const double MaxFontSize = 409.55;
		public static void CheckFontSize(double value) {
			// Both bounds are inclusive, so 1.0 and 409.55 pass.
			if ((value < MinFontSize) || (value > MaxFontSize))
				throw new ArgumentOutOfRangeException(string.Format(OfficeLocalizer.GetString(OfficeStringId.FontSizeOutOfRangeException), MinFontSize, MaxFontSize));
		}
	}
}
