/*
 * When built with shouldBeRecalculated set, marks each non-dirty cell of the chain for calc-chain
 * recalculation. When the flag is false, Walk changes nothing, and dirty cells are never touched
 * here.
 */
namespace CYMENEX.SyvoRia.Model
{
	#region ResetCellContentVersionCellsWalkerCellsChain
	public class ResetCellContentVersionCellsWalkerCellsChain
	{
		CellsChain cellsChain;
		bool shouldBeRecalculated;
		public ResetCellContentVersionCellsWalkerCellsChain(CellsChain cellsChain, bool shouldBeRecalculated)
		{
			this.cellsChain = cellsChain;
			this.shouldBeRecalculated = shouldBeRecalculated;
		}
		public void Walk()
		{
			foreach (ICell cell in this.cellsChain)
				if (!cell.FormulaInfo.Dirty && shouldBeRecalculated)
					cell.FormulaInfo.MarkUpForRecalculationCalcChain();
		}
	}
	#endregion
}
