/*
 * Sets the range of a ScenarioCollection: undo applies the base item's old range and redo the new
 * range. The item is tied to the collection's sheet.
 */
namespace CYMENEX.SyvoRia.Model.History {
    #region ScenarioRangeChangedHistoryItem
    public class ScenarioRangeChangedHistoryItem : SpreadsheetCellRangeBaseHistoryItem {
        readonly ScenarioCollection scenarios;
        public ScenarioRangeChangedHistoryItem(ScenarioCollection scenarios, CellRangeBase oldRange, CellRangeBase newRange)
            : base(scenarios.Sheet, oldRange, newRange) {
            this.scenarios = scenarios;
        }
        protected override void UndoCore() {
            scenarios.SetRangeCore(OldRange);
        }
        protected override void RedoCore() {
            scenarios.SetRangeCore(NewRange);
        }
        public override object GetTargetObject() {
            return scenarios;
        }
    }
    #endregion
}
