/*
 * Declares begin and end hooks around a whole calculation, around each single cell calculation,
 * and around circular-reference calculation. The begin hooks for the whole calculation and for
 * circular references return booleans, and the cell end hook receives the start and end values.
 */
using System.Collections.Generic;
using CYMENEX.Spreadsheet;
using CYMENEX.Spreadsheet.Formulas;

namespace CYMENEX.SyvoRia.Services {
	public interface ICustomCalculationService {
		bool OnBeginCalculation();
		bool ShouldMarkupCalculateAlwaysCells();
		void OnEndCalculation();

		void OnBeginCellCalculation(CellCalculationArgs args);
		void OnEndCellCalculation(CellKey cellKey, CellValue startValue, CellValue endValue);

		bool OnBeginCircularReferencesCalculation();
		void OnEndCircularReferencesCalculation(IList<CellKey> cellKeys);
	}
}
