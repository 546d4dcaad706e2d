/*
 * Measures format-string text in a cell's actual font, resolved once on first use, through the
 * workbook font cache's measurer, and returns widths adjusted for the font's text rotation.
 */
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout.Engine {

	public class CellFormatStringMeasurer : INumberFormatStringMeasurer {
		readonly ICell cell;
		FontInfo fontInfo;
		public CellFormatStringMeasurer(ICell cell) {
			Guard.ArgumentNotNull(cell, "cell");
			this.cell = cell;
		}
		FontInfo FontInfo { get { if (fontInfo == null) fontInfo = cell.ActualFont.GetFontInfo(); return fontInfo; } }
		public float MaxDigitWidth { get { return FontInfo.MaxDigitWidth; } }
		public int MeasureStringWidth(string text) {
			Size resultSize = cell.Worksheet.Workbook.FontCache.Measurer.MeasureString(text, FontInfo);
			// The field is read directly, relying on the FontInfo access just above having already
			// filled it.
			return RotatedTextUtils.ApplyRotationRelativeHorizon(resultSize, fontInfo.TextRotation).Width;
		}
	}
}
