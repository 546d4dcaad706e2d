/*
 * Extension methods on IBorderInfo compare two borders field by field, test whether a border is
 * visible or empty, and turn a border's stored width into a layout width. IsEmpty relies on
 * IsEqual against BorderInfo.Empty. GetActualLayoutWidth relies on GetActualWidth before
 * converting units and letting the table border calculator adjust for the line style.
 */
using System;
using System.Drawing;
using CYMENEX.Office;
using CYMENEX.IxriVik.Layout;
namespace CYMENEX.IxriVik.Model {
	#region IBorderInfoExtensions
	public static class IBorderInfoExtensions {
		public static bool IsEqual(this IBorderInfo self, IBorderInfo other) {
			// The same reference, including both being null, counts as equal before the null
			// check.
			if (self == other)
				return true;
			if (self == null || other == null)
				return false;
			return self.Style == other.Style &&
				self.Width == other.Width &&
				self.Frame == other.Frame &&
				self.Shadow == other.Shadow &&
				self.ColorIndex == other.ColorIndex &&
				self.Offset == other.Offset;
		}
		public static Color GetColor(this IBorderInfo self, IColorProvider colorProvider) {
			return colorProvider.GetColor(self.ColorIndex);
		}
		public static bool IsVisible(this IBorderInfo self) {
			return self.Style != BorderLineStyle.None;
		}
		public static bool IsEmpty(this IBorderInfo self) {
			// A null border counts as empty; otherwise all six compared fields must match
			// BorderInfo.Empty.
			return self == null || IsEqual(self, BorderInfo.Empty);
		}
		public static int GetActualWidth(this IBorderInfo self) {
			// With no line style the width is zero whatever Width holds; a visible style with zero
			// or negative Width falls back to 15.
			if (self.Style == BorderLineStyle.None)
				return 0;
			else if (self.Width <= 0)
				return 15;
			else
				return (int)self.Width;
		}
		public static int GetActualLayoutWidth(this IBorderInfo self, DocumentModelUnitToLayoutUnitConverter converter, TableBorderCalculator borderCalculator) {
			int actualWidth = self.GetActualWidth();
			// Clamped so that a width converting to 0 layout units still yields 1.
			int documentLayoutWidth = Math.Max(1, converter.ToLayoutUnits(actualWidth));
			return (int)Math.Round(borderCalculator.GetActualWidthInLayoutUnits(self.Style, documentLayoutWidth));
		}
	}
	#endregion
}
