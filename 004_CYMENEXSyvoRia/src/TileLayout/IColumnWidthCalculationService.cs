/*
 * Declares column width services. They return layout widths for a column range, for one sheet
 * column or for a whole sheet, convert a column width to a layout width, and expose the max digit
 * width.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout {
	public interface IColumnWidthCalculationService {
		float MaxDigitWidth { get; }

		int GetLayoutWidth(IColumnRange columnRange);
		int GetLayoutWidth(Worksheet sheet, int columnIndex);
		int GetLayoutWidth(Worksheet sheet);
		int ColumnToLayoutWidth(float columnWidth);
	}
}
