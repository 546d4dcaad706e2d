/*
 * Declares conversions of int and float scalars and of rectangles into float values. Each
 * conversion also has an overload that takes an extra scale factor.
 */
using System.Drawing;

namespace CYMENEX.SyvoRia.TileLayout {
	public interface IConverter {
		RectangleF Convert(Rectangle value);
		RectangleF Convert(Rectangle value, float scaleFactor);
		RectangleF Convert(RectangleF value);
		RectangleF Convert(RectangleF value, float scaleFactor);
		float Convert(int value);
		float Convert(int value, float scaleFactor);
		float Convert(float value);
		float Convert(float value, float scaleFactor);
	}
}
