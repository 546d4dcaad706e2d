/*
 * Walks a cells chain and marks a cell for calc-chain recalculation when its formula reports, for
 * the given document model, that it is marked for recursive recalculation.
 */
namespace CYMENEX.SyvoRia.Model
{
	#region PrepareDirtyCellsForCellsChainWalker
	public class PrepareDirtyCellsForCellsChainWalker
	{
		CellsChain cellsChain;
		DocumentModel documentModel;
		public PrepareDirtyCellsForCellsChainWalker(DocumentModel documentModel, CellsChain cellsChain)
		{
			this.documentModel = documentModel;
			this.cellsChain = cellsChain;
		}
		public void Walk()
		{
			foreach (ICell cell in this.cellsChain)
				if (cell.FormulaInfo.MarkedForRecalculationRecursive(documentModel))
					cell.FormulaInfo.MarkUpForRecalculationCalcChain();
		}
	} 
	#endregion
}
