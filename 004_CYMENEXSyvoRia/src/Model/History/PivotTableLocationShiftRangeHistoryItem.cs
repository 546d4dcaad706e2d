/*
 * Records a shift of a pivot table location's range. Undo and redo pass the old or new range to
 * ShiftRangeCore rather than SetRangeCore, and the base receives the location's worksheet and both
 * ranges.
 */
namespace CYMENEX.SyvoRia.Model.History
{
    public class PivotTableLocationShiftRangeHistoryItem : SpreadsheetCellRangeHistoryItem
    {
        readonly PivotTableLocation location;

        public PivotTableLocationShiftRangeHistoryItem(PivotTableLocation location, CellRange oldRange, CellRange newRange) :
            base(location.Worksheet, oldRange, newRange)
        {
            this.location = location;
        }

        protected override void UndoCore()
        {
            location.ShiftRangeCore(OldRange);
        }

        protected override void RedoCore()
        {
            location.ShiftRangeCore(NewRange);
        }

        public override object GetTargetObject()
        {
            return location;
        }
    }
}
