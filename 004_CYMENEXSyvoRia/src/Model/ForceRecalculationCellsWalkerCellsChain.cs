/*
 * Marks every cell of a cells chain for calc-chain recalculation, without testing whether the cell
 * is dirty.
 */
namespace CYMENEX.SyvoRia.Model
{
    #region ForceRecalculationCellsWalkerCellsChain
    public class ForceRecalculationCellsWalkerCellsChain
    {
        CellsChain cellsChain;
        public ForceRecalculationCellsWalkerCellsChain(CellsChain cellsChain)
        {
            this.cellsChain = cellsChain;
        }
        public void Walk()
        {
            foreach (ICell cell in this.cellsChain)
                cell.FormulaInfo.MarkUpForRecalculationCalcChain();
        }
    }
    #endregion
}
