/*
 * Array formula steps during range copy: a flag that gates copying, removal of a source formula by
 * object or, for cut, by range, retrieval, and creation at a target range.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public interface IRangeCopyArrayFormulaPart {
		bool ShouldCopyArrayFormulas { get; }
		void RemoveSourceArrayFormula(ArrayFormula sourceArrayFormula);
		void RemoveSourceArrayFormulaCut(CellRange sourceArrayFormulaRange);
		void RetrieveSourceArrayFormula(ArrayFormula sourceArrayFormula);
		void CreateTargetArrayFormula(ArrayFormula sourceArrayFormula, CellRange currentTargetRange);
	}
}
