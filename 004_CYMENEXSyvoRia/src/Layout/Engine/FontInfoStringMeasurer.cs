/*
 * Measures format-string text with a caller-supplied measurer and font, both required non-null,
 * returning the measured width after adjusting for the font's text rotation; MaxDigitWidth comes
 * straight from that font.
 */
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout.Engine {
	public class FontInfoStringMeasurer : INumberFormatStringMeasurer {
		readonly FontInfoMeasurer measurer;
		readonly FontInfo fontInfo;
		public FontInfoStringMeasurer(FontInfoMeasurer measurer, FontInfo fontInfo) {
			Guard.ArgumentNotNull(measurer, "measurer");
			Guard.ArgumentNotNull(fontInfo, "fontInfo");
			this.measurer = measurer;
			this.fontInfo = fontInfo;
		}
		FontInfo FontInfo { get { return fontInfo; } }
		public float MaxDigitWidth { get { return FontInfo.MaxDigitWidth; } }
		/// <summary>
		/// Unlike the cell-based measurer, the font is fixed at construction, so every call
		/// measures with the same font.
		/// </summary>
		public int MeasureStringWidth(string text) {
			Size resultSize = measurer.MeasureString(text, FontInfo);
			return RotatedTextUtils.ApplyRotationRelativeHorizon(resultSize, FontInfo.TextRotation).Width;
		}
	}
}
