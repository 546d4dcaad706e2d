/*
 * Declares the sizing service for columns, rows and headers on a worksheet. Widths convert between
 * characters, layout units and pixels, with gaps added or removed. Many overloads take the max
 * digit width in layouts and in pixels as arguments, while the two CalculateMaxDigitWidth members
 * derive these values from a DocumentModel. ResetCachedValues clears any cached state.
 */
namespace CYMENEX.SyvoRia.Model {
	public interface IColumnWidthCalculationService {
		int ConvertCharactersToPixels(Worksheet sheet, float widthInCharactersWithGaps);
		float ConvertLayoutsToCharacters(Worksheet sheet, float widthInLayouts);
		float AddGaps(float widthInCharacters, float maxDigitWidthInPixels);
		float RemoveGaps(Worksheet sheet, float widthInCharacters);
		float RemoveGaps(int widthInPixels, float maxDigitWidthInPixels);
		float CalculateDefaultColumnWidthInChars(Worksheet sheet, float maxDigitWidthInPixels);
		int CalculateDefaultColumnWidth(Worksheet sheet, float maxDigitWidthInLayouts, float maxDigitWidthInPixels);
		int CalculateDefaultColumnWidthInPixels(Worksheet sheet, float maxDigitWidthInPixels);
		int CalculateColumnWidth(Worksheet sheet, int columnIndex);
		int CalculateColumnWidth(Worksheet sheet, int columnIndex, float maxDigitWitdhInLayouts, float maxDigitWidthInPixels);
		/// <summary>
		/// Takes the same parameters as the four-argument CalculateColumnWidth above; the two
		/// differ as their names state.
		/// </summary>
		int CalculateColumnWidthIgnoreHidden(Worksheet sheet, int columnIndex, float maxDigitWitdhInLayouts, float maxDigitWidthInPixels);
		int CalculateColumnWidthInPixels(Worksheet sheet, int columnIndex);
		int CalculateRowHeight(Worksheet sheet, int rowIndex);
		/// <summary>
		/// Row height comes as int, as float in the F forms, and in points. This overload also
		/// takes a default row height.
		/// </summary>
		int CalculateRowHeight(Worksheet sheet, int rowIndex, int defaultRowHeight);
		int CalculateRowHeight(Worksheet sheet, Row row);
		float CalculateRowHeightF(Worksheet sheet, int rowIndex);
		int CalculateDefaultRowHeight(Worksheet sheet);
		float CalculateDefaultRowHeightF(Worksheet sheet);
		float CalculateDefaultRowHeightInPoints(Worksheet sheet);
		float CalculateRowMaxCellHeight(Row row);
		float CalculateMaxDigitWidthInLayoutUnits(DocumentModel documentModel);
		float CalculateMaxDigitWidthInPixels(DocumentModel documentModel);
		int CalculateHeaderHeight(Worksheet sheet);
		void ResetCachedValues();
		int MultilineTextPaddingInPixels { get; set; }
	}
}
