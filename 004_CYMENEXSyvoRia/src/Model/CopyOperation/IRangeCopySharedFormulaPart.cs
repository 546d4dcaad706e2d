/*
 * Shared formula steps for a range copy: change the range of an existing shared formula or reuse
 * one by index, create a target one, remove a source one, and drop the cells of an affected range.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopySharedFormulaPart {
		void ModifyExistingSharedFormulaRange(SharedFormula sourceSharedFormula, CellRange newRange);
		void UseExistingSharedFormula(SharedFormula sourceSharedFormula, int existingSharedFormulaIndex);
		void CreateTargetSharedFormula(SharedFormula sourceSharedFormula, CellRange targetSharedFormulaRange, CellRange cellRange);
		void RemoveSourceSharedFormula(CellRangeBase sourceSharedFormulaRange, int existingSharedFormulaIndex);
		/// <summary>
		/// Returns the ranges on the source worksheet that are found for the given shared formula
		/// and its range.
		/// </summary>
		List<CellRange> SharedFormulaGetReferencedRangesInSourceWorksheet(SharedFormula sourceSharedFormula, CellRange sourceSharedFormulaRange);
		void RemoveCellsFromAffectedRange(SharedFormula sourceSharedFormula, CellRangeBase affectedRange);
	}
}
