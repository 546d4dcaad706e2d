/*
 * Measures a substring, given by start index and length, in a font, either as a full size or as
 * width alone.
 */
using System.Drawing;
using CYMENEX.Office.Drawing;

namespace CYMENEX.SyvoRia.Layout {
	public interface ITextMeasurer {
		Size MeasureString(int startIndex, int length, FontInfo fontInfo);
		int MeasureWidth(int startIndex, int length, FontInfo fontInfo);
	}
}
