/*
 * Marks the cells that depend on a range for recalculation in the workbook's calculation chain, as
 * one history step. Undo and redo make the same call, so the step restores no old state and
 * repeats the marking in either direction. Write stores the range and then the flag.
 */
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;

namespace CYMENEX.SyvoRia.Model.History
{
    public class MarkupDependentsForRecalculationHistoryItem : SpreadsheetHistoryItem
    {
        readonly CellRangeBase cellRange;
        /// <summary>
        /// Passed unchanged to the calculation chain on every undo and redo.
        /// </summary>
        readonly bool markupRangeCells;

        public MarkupDependentsForRecalculationHistoryItem(DocumentModel documentModel, CellRangeBase cellRange, bool markupRangeCells)
            : base(documentModel)
        {
            this.cellRange = cellRange;
            this.markupRangeCells = markupRangeCells;
        }

        protected override void RedoCore()
        {
            Workbook.CalculationChain.MarkupDependentsForRecalculation(cellRange, markupRangeCells);
        }

        protected override void UndoCore()
        {
            Workbook.CalculationChain.MarkupDependentsForRecalculation(cellRange, markupRangeCells);
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            writer.WriteCellRangeBase(this.cellRange);
            writer.Write(this.markupRangeCells);
        }
    }
}
