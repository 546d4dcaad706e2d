/*
 * Maps text-direction codes to the model's TextDirection values and back. Six codes are matched:
 * 0, 1, 3, 4, 5 and 7. Every other code reads as LeftToRightTopToBottom, the direction for 0. The
 * decoder takes a byte, but the encoder returns a short.
 */
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Util;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	#region TextDirectionCalculator
	public static class TextDirectionCalculator {
		public static TextDirection CalcTextDirection(byte typeCode) {
			switch (typeCode) {
				case 0x0: return TextDirection.LeftToRightTopToBottom;
				case 0x1: return TextDirection.TopToBottomRightToLeft;
				// Code 2 has no case, so it decodes as LeftToRightTopToBottom and is written back
				// as 0.
				case 0x3: return TextDirection.BottomToTopLeftToRight;
				case 0x4: return TextDirection.LeftToRightTopToBottomRotated;
				case 0x5: return TextDirection.TopToBottomRightToLeftRotated;
				case 0x7: return TextDirection.TopToBottomLeftToRightRotated;
				// Codes 2, 6 and anything above 7 reach this default.
				default: return TextDirection.LeftToRightTopToBottom;
			}
		}
		/// <summary>
		/// Returns a short even though the decoder reads a byte, and every value it returns fits in
		/// a byte.
		/// </summary>
		public static short CalcTextDirectionCode(TextDirection textDirection) {
			switch (textDirection) {
				case TextDirection.LeftToRightTopToBottom: return 0;
				case TextDirection.TopToBottomRightToLeft: return 1;
				case TextDirection.BottomToTopLeftToRight: return 3;
				case TextDirection.LeftToRightTopToBottomRotated: return 4;
				case TextDirection.TopToBottomRightToLeftRotated: return 5;
				case TextDirection.TopToBottomLeftToRightRotated: return 7;
				// Values outside the six listed directions are written as 0, the code for
				// LeftToRightTopToBottom.
				default: return 0;
			}
		}
	}
	#endregion
}
