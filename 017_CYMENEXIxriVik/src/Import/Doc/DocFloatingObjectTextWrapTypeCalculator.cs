/*
 * Converts between the Doc format's integer wrap codes and DrawingObjectTextWrapType, one method
 * per direction. Codes 1 to 5 map to five wrap types, including a behind-text value that has no
 * named member. Any other code becomes None, and any other type writes 0.
 */
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	public static class DocFloatingObjectTextWrapTypeCalculator {
		/// <summary>
		/// The behind-text value is the enum cast from -1. It has to be a const so that it can
		/// serve as the case label in CalcTextWrapTypeCode, where the property would not compile.
		/// </summary>
		const DrawingObjectTextWrapType wrapTypeBehindText = (DrawingObjectTextWrapType)(-1);
		public static DrawingObjectTextWrapType WrapTypeBehindText { get { return wrapTypeBehindText; } }
		public static DrawingObjectTextWrapType CalcTextWrapType(int typeCode) {
			switch (typeCode) {
				case 1:
					return DrawingObjectTextWrapType.TopAndBottom;
				case 2:
					return DrawingObjectTextWrapType.Square;
				case 3:
					return WrapTypeBehindText;
				case 4:
					return DrawingObjectTextWrapType.Tight;
				case 5:
					return DrawingObjectTextWrapType.Through;
				default:
					return DrawingObjectTextWrapType.None;
			}
		}
		public static byte CalcTextWrapTypeCode(DrawingObjectTextWrapType type) {
			switch (type) {
				case DrawingObjectTextWrapType.TopAndBottom:
					return 1;
				case DrawingObjectTextWrapType.Square:
					return 2;
				case wrapTypeBehindText:
					return 3;
				case DrawingObjectTextWrapType.Tight:
					return 4;
				case DrawingObjectTextWrapType.Through:
					return 5;
				default:
					return 0;
			}
		}
	}
}
