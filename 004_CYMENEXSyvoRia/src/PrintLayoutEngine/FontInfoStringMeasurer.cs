/*
 * Measures text widths for number formatting with whatever FontInfo is currently assigned, passing
 * the work to a FontInfoMeasurer. FontInfo must be set before MaxDigitWidth or MeasureStringWidth
 * is used, and both the measurer and the font reject null.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.PrintLayoutEngine {
	public class FontInfoStringMeasurer : INumberFormatStringMeasurer {
		readonly FontInfoMeasurer measurer;
		FontInfo fontInfo;
		public FontInfoStringMeasurer(FontInfoMeasurer measurer) {
			Guard.ArgumentNotNull(measurer, "measurer");
			this.measurer = measurer;
		}
		public FontInfo FontInfo { get { return fontInfo; }
			set { Guard.ArgumentNotNull(value, "fontInfo"); fontInfo = value; } }
		public float MaxDigitWidth { get { return FontInfo.MaxDigitWidth; } }
		public virtual int MeasureStringWidth(string text) {
			return measurer.MeasureString(text, FontInfo).Width;
		}
	}
}
