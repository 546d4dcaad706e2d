/*
 * Plugs a WorkTimeRuleCollection into DeleteCommandBase, supplying the collection and a hook that
 * puts a WorkTimeRule at a given index.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    public class DeleteWorkTimeRuleCommand : DeleteCommandBase<WorkTimeRule> {
        readonly WorkTimeRuleCollection workTimeRuleCollection;

        protected override ChartCollectionBase ChartCollection {
            get { return workTimeRuleCollection; }
        }

        public DeleteWorkTimeRuleCommand(CommandManager commandManager, WorkTimeRuleCollection workTimeRuleCollection) 
            : base(commandManager) {
            this.workTimeRuleCollection = workTimeRuleCollection;
        }

        /// <summary>
        /// Uses Insert rather than Add, so the rule goes to the given index instead of the end of
        /// the collection.
        /// </summary>
        protected override void InsertIntoCollection(int index, WorkTimeRule chartElement) {
            workTimeRuleCollection.Insert(index, chartElement);
        }
    }
}
