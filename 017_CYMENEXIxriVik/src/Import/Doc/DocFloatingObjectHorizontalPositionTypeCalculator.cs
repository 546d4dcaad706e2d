/*
 * Maps a floating object's horizontal-position code to the model's horizontal position type and
 * back. Only 1 (Page) and 2 (Column) are matched, and every other code decodes as Margin.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Util;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocFloatingObjectHorizontalPositionTypeCalculator
	public static class DocFloatingObjectHorizontalPositionTypeCalculator {
		public static DrawingObjectHorizontalPositionType CalcHorizontalPositionType97(int typeCode) {
			switch (typeCode) {
				case 1: return DrawingObjectHorizontalPositionType.Page;
				case 2: return DrawingObjectHorizontalPositionType.Column;
			}
			// Reached by 0 and by any other code that is not 1 or 2.
			return DrawingObjectHorizontalPositionType.Margin;
		}
		public static byte CalcHorizontalPositionTypeCode97(DrawingObjectHorizontalPositionType type) {
			switch (type) {
				case DrawingObjectHorizontalPositionType.Page: return 1;
				case DrawingObjectHorizontalPositionType.Column: return 2;
			}
			// Margin, and any other type that is not Page or Column, is written as 0.
			return 0;
		}
	}
	#endregion
}
