/*
 * History step that invalidates the format cache of a pivot table collection for one cell range.
 * Undo and redo both call InvalidateFormatCache with the stored range, so nothing is restored and
 * the invalidation is repeated in either direction. Write appends the range to the base data.
 */
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Model.History
{
    public class MarkupPivotTablesForInvalidateFormatCacheHistoryItem : SpreadsheetHistoryItem
    {
        readonly PivotTableCollection pivotTables;
        readonly CellRange range;

        public MarkupPivotTablesForInvalidateFormatCacheHistoryItem(PivotTableCollection pivotTables, CellRange range)
            : base(pivotTables.DocumentModelPart)
        {
            this.pivotTables = pivotTables;
            this.range = range;
        }

        public PivotTableCollection PivotTables { get { return pivotTables; } }
        public CellRange Range { get { return range; } }

        protected override void RedoCore()
        {
            pivotTables.InvalidateFormatCache(range);
        }

        protected override void UndoCore()
        {
            pivotTables.InvalidateFormatCache(range);
        }

        public override object GetTargetObject()
        {
            return pivotTables;
        }

        public override void Write(IHistoryWriter writer)
        {
            base.Write(writer);
            writer.Write(range);
        }
    }
}
