/*
 * Walks a cells chain and starts recursive recalculation marking, against the given document
 * model, from each cell whose formula is dirty. Clean cells are skipped.
 */
namespace CYMENEX.SyvoRia.Model
{
	#region PrepareDirtyCellsForRecursiveWalker
	public class PrepareDirtyCellsForRecursiveWalker
	{
		CellsChain cellsChain;
		DocumentModel documentModel;
		public PrepareDirtyCellsForRecursiveWalker(DocumentModel documentModel, CellsChain cellsChain)
		{
			this.documentModel = documentModel;
			this.cellsChain = cellsChain;
		}
		public void Walk()
		{
			foreach (ICell cell in this.cellsChain)
				if (cell.FormulaInfo.Dirty)
					cell.FormulaInfo.MarkUpForRecalculationRecursive(documentModel);
		}
	}
	#endregion
}
