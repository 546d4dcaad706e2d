/*
 * Converts the byte that names a width's unit to the model's WidthUnitType and back. Unknown codes
 * decode as Nil, and unknown units encode as 0, the code for Nil.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	#region WidthUnitCalculator
	public static class WidthUnitCalculator {
		public static WidthUnitType CalcWidthUnitType(byte typeCode) {
			switch (typeCode) {
				case 0x0: return WidthUnitType.Nil;
				case 0x1: return WidthUnitType.Auto;
				case 0x2: return WidthUnitType.FiftiethsOfPercent;
				case 0x3: return WidthUnitType.ModelUnits;
				// 0x13 also reads as ModelUnits, but ModelUnits is always written as 0x3, so 0x13
				// does not survive a round trip.
				case 0x13 : return WidthUnitType.ModelUnits;
				// Any code not listed above, such as 0x4, is treated as Nil.
				default: return WidthUnitType.Nil;
			}
		}
		public static byte CalcWidthUnitTypeCode(WidthUnitType unitType) {
			switch (unitType) {
				case WidthUnitType.Auto: return 0x1;
				case WidthUnitType.FiftiethsOfPercent: return 0x2;
				case WidthUnitType.ModelUnits: return 0x3;
				case WidthUnitType.Nil: return 0x0;
				default: return 0x0;
			}
		}
	}
	#endregion
}
