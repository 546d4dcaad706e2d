/*
 * Implements the same column-width contract by passing nearly every computation to
 * ColumnWidthCalculationUtils, including the per-column and default widths. Its own logic is
 * limited to choosing which max digit width is handed on. The pixel conversion obtains its digit
 * width through the virtual CalculateMaxDigitWidthInPixels. The two-argument CalculateColumnWidth
 * derives both digit widths the same way and forwards them to the four-argument overload.
 */
#region Using Directives

using CYMENEX.Office;
using CYMENEX.Office.Layout;
using CYMENEX.Printing;
using CYMENEX.Office.Utilities;
using CYMENEX.Drawing;
using CYMENEX.IO;
using CYMENEX.Pdf;
using CYMENEX.Printing.Native;
using CYMENEX.Printing.PageLayoutModel;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Model;
using System.Drawing.Text;
using CYMENEX.Office.Commands;

using CYMENEX.SyvoRia.Model.History;

using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Internal;
#endregion

namespace CYMENEX.SyvoRia.Layout.Engine {
	public class PreciseColumnWidthCalculationService : RowsDimensionCalculatorBase, IColumnWidthCalculationService {
		/// <summary>
		/// Goes through the virtual CalculateMaxDigitWidthInPixels, so a subclass override changes
		/// this conversion as well.
		/// </summary>
		public int ConvertCharactersToPixels(Worksheet sheet, float widthInCharacters) {
			float maxDigitWidthInPixels = CalculateMaxDigitWidthInPixels(sheet.Workbook);
			return ColumnWidthCalculationUtils.GetWidth(widthInCharacters, maxDigitWidthInPixels);
		}
		/// <summary>
		/// Takes the digit width straight from ColumnWidthCalculationUtils instead of the virtual
		/// CalculateMaxDigitWidthInLayoutUnits, so overriding that method has no effect here. No
		/// margin is subtracted within this method itself.
		/// </summary>
		public float ConvertLayoutsToCharacters(Worksheet sheet, float widthInLayouts) {
			float maxDigitWidthInLayouts = ColumnWidthCalculationUtils.GetMaxDigitWidthInLayoutUnitsF(sheet.Workbook);
			return ColumnWidthCalculationUtils.GetWidthInCharsNoGaps(widthInLayouts, maxDigitWidthInLayouts);
		}
		/// <summary>
		/// Passes the pixel digit width straight through and ignores any stored default here;
		/// deciding between the stored and derived value is left to ColumnWidthCalculationUtils.
		/// </summary>
		public float CalculateDefaultColumnWidthInChars(Worksheet sheet, float maxDigitWidthInPixels) {
			return ColumnWidthCalculationUtils.CalcDefColumnWidthInChars(sheet, maxDigitWidthInPixels);
		}
		public int CalculateDefaultColumnWidth(Worksheet sheet, float maxDigitWidthInLayouts, float maxDigitWidthInPixels) {
			return ColumnWidthCalculationUtils.CalcDefColumnWidthInLayouts(sheet, maxDigitWidthInLayouts, maxDigitWidthInPixels);
		}
		public int CalculateDefaultColumnWidthInPixels(Worksheet sheet, float maxDigitWidthInPixels) {
			return ColumnWidthCalculationUtils.CalcDefColumnWidthInPixels(sheet, maxDigitWidthInPixels);
		}
		public int CalculateColumnWidth(Worksheet sheet, int columnIndex) {
			float maxDigitWitdhInLayouts = CalculateMaxDigitWidthInLayoutUnits(sheet.Workbook);
			float maxDigitWidthInPixels = CalculateMaxDigitWidthInPixels(sheet.Workbook);
			return CalculateColumnWidth(sheet, columnIndex, maxDigitWitdhInLayouts, maxDigitWidthInPixels);
		}
		/// <summary>
		/// The choice between hidden, default and stored widths is made in
		/// ColumnWidthCalculationUtils. Both digit widths are passed through unchanged, so a caller
		/// that computes them once can reuse them across many columns.
		/// </summary>
		public int CalculateColumnWidth(Worksheet sheet, int columnIndex, float maxDigitWitdhInLayouts, float maxDigitWidthInPixels) {
			return ColumnWidthCalculationUtils.CalculateColumnWidth(sheet, columnIndex, maxDigitWitdhInLayouts, maxDigitWidthInPixels);
		}
		/// <summary>
		/// Same pass-through as CalculateColumnWidth, relying on the utility's variant that does
		/// not return zero for hidden columns.
		/// </summary>
		public int CalculateColumnWidthIgnoreHidden(Worksheet sheet, int columnIndex, float maxDigitWitdhInLayouts, float maxDigitWidthInPixels) {
			return ColumnWidthCalculationUtils.CalculateColumnWidthIgnoreHidden(sheet, columnIndex, maxDigitWitdhInLayouts, maxDigitWidthInPixels);
		}
		public int CalculateColumnWidthInPixels(Worksheet sheet, int columnIndex) {
			return ColumnWidthCalculationUtils.CalculateColumnWidthInPixels(sheet, columnIndex);
		}
		/// <summary>
		/// Overriding this affects widths computed through the two-argument CalculateColumnWidth
		/// but not ConvertLayoutsToCharacters, which bypasses it.
		/// </summary>
		public virtual float CalculateMaxDigitWidthInLayoutUnits(DocumentModel documentModel) {
			return ColumnWidthCalculationUtils.GetMaxDigitWidthInLayoutUnitsF(documentModel);
		}
		public virtual float CalculateMaxDigitWidthInPixels(DocumentModel documentModel) {
			return ColumnWidthCalculationUtils.GetMaxDigitWidthInPixels(documentModel);
		}
		public float AddGaps(float widthInCharacters, float maxDigitWidthInPixels) {
			return ColumnWidthCalculationUtils.AddGaps(widthInCharacters, maxDigitWidthInPixels);
		}
		public float RemoveGaps(Worksheet sheet, float widthInCharacters) {
			return ColumnWidthCalculationUtils.RemoveGaps(sheet, widthInCharacters);
		}
		public float RemoveGaps(int widthInPixels, float maxDigitWidthInPixels) {
			return ColumnWidthCalculationUtils.RemoveGaps(widthInPixels, maxDigitWidthInPixels);
		}
	}
}
