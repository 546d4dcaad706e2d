/*
 * Maps a floating object's vertical-position code to the model's vertical position type and back.
 * Only 1 (Page) and 2 (Paragraph) are matched, and every other code decodes as Margin.
 */
using CYMENEX.Office.Utils;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Util;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Doc {
	#region DocFloatingObjectVerticalPositionTypeCalculator
	public static class DocFloatingObjectVerticalPositionTypeCalculator {
		public static DrawingObjectVerticalPositionType CalcVerticalPositionType97(int typeCode) {
			switch (typeCode) {
				case 1: return DrawingObjectVerticalPositionType.Page;
				case 2: return DrawingObjectVerticalPositionType.Paragraph;
			}
			// Reached by 0 and by any other code that is not 1 or 2.
			return DrawingObjectVerticalPositionType.Margin;
		}
		public static byte CalcVerticalPositionTypeCode97(DrawingObjectVerticalPositionType type) {
			switch (type) {
				case DrawingObjectVerticalPositionType.Page: return 1;
				case DrawingObjectVerticalPositionType.Paragraph: return 2;
			}
			// Margin, and any other type that is not Page or Paragraph, is written as 0.
			return 0;
		}
	}
	#endregion
}
