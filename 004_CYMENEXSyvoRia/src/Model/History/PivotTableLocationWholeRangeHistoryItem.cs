/*
 * Records a change of a pivot table location's whole range. Undo and redo set the old or new
 * CellRangeBase through SetWholeRangeCore, and the base receives the location's worksheet and both
 * ranges.
 */
namespace CYMENEX.SyvoRia.Model.History
{
    public class PivotTableLocationWholeRangeHistoryItem : SpreadsheetCellRangeBaseHistoryItem
    {
        readonly PivotTableLocation location;

        public PivotTableLocationWholeRangeHistoryItem(PivotTableLocation location, CellRangeBase oldRange, CellRangeBase newRange) :
            base(location.Worksheet, oldRange, newRange)
        {
            this.location = location;
        }

        protected override void UndoCore()
        {
            location.SetWholeRangeCore(OldRange);
        }

        protected override void RedoCore()
        {
            location.SetWholeRangeCore(NewRange);
        }

        public override object GetTargetObject()
        {
            return location;
        }
    }
}
