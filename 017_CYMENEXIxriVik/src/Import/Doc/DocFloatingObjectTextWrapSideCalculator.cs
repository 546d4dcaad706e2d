/*
 * Converts a floating object's text-wrap-side code to the model's wrap side and back. Codes 1 to 3
 * give Left, Right and Largest, and every other code, including 0 and negative values, gives Both.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Util;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocFloatingObjectTextWrapSideCalculator
	public static class DocFloatingObjectTextWrapSideCalculator {
		public static DrawingObjectTextWrapSide CalcTextWrapSide(int typeCode) {
			switch (typeCode) {
				case 1: return DrawingObjectTextWrapSide.Left;
				case 2: return DrawingObjectTextWrapSide.Right;
				case 3: return DrawingObjectTextWrapSide.Largest;
				default: return DrawingObjectTextWrapSide.Both;
			}
		}
		public static byte CalcTextWrapSideTypeCode(DrawingObjectTextWrapSide wrapSide) {
			switch (wrapSide) {
				case DrawingObjectTextWrapSide.Both: return 0;
				case DrawingObjectTextWrapSide.Left: return 1;
				case DrawingObjectTextWrapSide.Right: return 2;
				case DrawingObjectTextWrapSide.Largest: return 3;
			}
			// Only values outside the four listed sides get here, and they are written as 0, the
			// code for Both.
			return 0;
		}
	}
	#endregion
}
