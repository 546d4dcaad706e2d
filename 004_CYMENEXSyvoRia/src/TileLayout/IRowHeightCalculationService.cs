/*
 * Declares row height services. They give the headings height and layout heights for a sheet, a
 * row index or a row. They also give font-based height info for two kinds of font input and
 * convert model values to layout values.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout {
	public interface IRowHeightCalculationService {
		int GetHeadingsLayoutHeight();
		int GetLayoutHeight(Worksheet sheet);
		int GetLayoutHeight(Worksheet sheet, int rowIndex);
		int GetLayoutHeight(Row row);
		RowHeightInfo CalculateFontHeight(RunFontInfo font);
		RowHeightInfo CalculateFontHeight(IFontInfoKey font, FontInfo fontInfo);
		int ModelToLayout(int model);
	}
}
