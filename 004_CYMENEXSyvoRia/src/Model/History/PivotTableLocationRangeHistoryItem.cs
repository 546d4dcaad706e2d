/*
 * Records a change of a pivot table location's range. Undo and redo set the old or new CellRange
 * through SetRangeCore, and the base receives the location's worksheet and both ranges.
 */
namespace CYMENEX.SyvoRia.Model.History
{
    public class PivotTableLocationRangeHistoryItem : SpreadsheetCellRangeHistoryItem
    {
        readonly PivotTableLocation location;

        public PivotTableLocationRangeHistoryItem(PivotTableLocation location, CellRange oldRange, CellRange newRange) :
            base(location.Worksheet, oldRange, newRange)
        {
            this.location = location;
        }

        protected override void UndoCore()
        {
            location.SetRangeCore(OldRange);
        }

        protected override void RedoCore()
        {
            location.SetRangeCore(NewRange);
        }

        public override object GetTargetObject()
        {
            return location;
        }
    }
}
