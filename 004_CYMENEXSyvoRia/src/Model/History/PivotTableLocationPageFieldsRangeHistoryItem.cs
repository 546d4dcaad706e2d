/*
 * Records a change of a pivot table location's page fields range. Undo and redo set the old or new
 * range through SetPageFieldsRangeCore, and the base receives the location's worksheet and both
 * ranges as CellRangeBase values.
 */
namespace CYMENEX.SyvoRia.Model.History
{
    public class PivotTableLocationPageFieldsRangeHistoryItem : SpreadsheetCellRangeBaseHistoryItem
    {
        readonly PivotTableLocation location;

        public PivotTableLocationPageFieldsRangeHistoryItem(PivotTableLocation location, CellRangeBase oldRange, CellRangeBase newRange) :
            base(location.Worksheet, oldRange, newRange)
        {
            this.location = location;
        }

        protected override void UndoCore()
        {
            location.SetPageFieldsRangeCore(OldRange);
        }

        protected override void RedoCore()
        {
            location.SetPageFieldsRangeCore(NewRange);
        }

        public override object GetTargetObject()
        {
            return location;
        }
    }
}
