/*
 * Converts bubble-size source values into plotted sizes. Zero becomes null, and so do negatives
 * unless they are shown; every other value takes its absolute value, and with area scaling it
 * becomes the diameter of a circle of that area.
 */
using System;
namespace CYMENEX.SyvoRia.Model {
	#region BubbleSizeDataReference
	internal class BubbleSizeDataReference : AbsValuesDataReference {
		readonly bool showNegativeValues;
		readonly bool showAreaOfBubbles;
		public BubbleSizeDataReference(IDataReference dataReference, bool showNegativeValues, bool showAreaOfBubbles) : base(dataReference) {
			this.showNegativeValues = showNegativeValues;
			this.showAreaOfBubbles = showAreaOfBubbles;
		}
		protected override object ConvertNumericValue(double value) {
			if (value == 0 || (value < 0 && !showNegativeValues))
				return null;
			return ConvertValue(value, showAreaOfBubbles);
		}
		internal static double ConvertValue(double value, bool showAreaOfBubbles) {
			double result = Math.Abs(value);
			if (showAreaOfBubbles) {
				// For example, value 4π gives sqrt(4π/π)*2 = 4.
				result = Math.Sqrt(result / Math.PI) * 2;
			}
			return result;
		}
	}
	#endregion
}
