/*
 * Picks how an in-place edit is committed, choosing one of six strategies from three factors:
 * array-formula entry, whether a multi-cell selection should be filled, and whether the value is a
 * formula.
 */
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Internal
{
	#region ReplacingCellInplaceEditorCommitController
	public class ReplacingCellInplaceEditorCommitController : CellInplaceEditorCommitController
	{
		public ReplacingCellInplaceEditorCommitController(ICellInplaceEditorCommitControllerOwner owner, ICell cell)
			: base(owner, cell)
		{
		}
		/// <summary>
		/// Array entry takes precedence over filling. Only the array-formula strategy receives the
		/// Cell itself, while the others receive the CellPosition. Filling with a selection of one
		/// cell falls through to the single-cell strategies.
		/// </summary>
		protected override InplaceEditorCommitStrategy CreateCommitStrategy(FormattedInplaceEditorValue value, bool fillSelection, bool enterArrayFormula)
		{
			Worksheet worksheet = DocumentModel.ActiveSheet;
			CellRangeBase selectionRange = worksheet.Selection.AsRange();
			bool isFormula = value.IsFormula;
			if (enterArrayFormula)
			{
				if (isFormula)
					return new ReplacingArrayFormulaInplaceEditorCommitStrategy(Owner, worksheet, Cell);
				else
					return new MultipleCellsArrayValueInplaceEditorCommitStrategy(Owner, worksheet, CellPosition);
			}
			else
				if (fillSelection && selectionRange.CellCount > 1)
				{
					if (isFormula)
						return new MultipleCellsFormulaInplaceEditorCommitStrategy(Owner, worksheet, CellPosition);
					else
						return new MultipleCellsValueInplaceEditorCommitStrategy(Owner, worksheet, CellPosition);
				}
				else
				{
					if (isFormula)
						return new SingleCellFormulaInplaceEditorCommitStrategy(Owner, worksheet, CellPosition);
					else
						return new SingleCellValueInplaceEditorCommitStrategy(Owner, worksheet, CellPosition);
				}
		}
	}
	#endregion
}
